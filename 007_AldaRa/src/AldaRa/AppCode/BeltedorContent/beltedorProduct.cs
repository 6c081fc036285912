namespace AldaRa.AppCode.BeltedorContent
{
    /// <summary>
    /// The product column model of Adminproduct.aspx. Products are content rows like news (the page
    /// handles the product's own spec fields itself), so every view comes from the news model.
    /// </summary>
    public class beltedorProduct : HdhContent.hdhNews
    {
    }
}

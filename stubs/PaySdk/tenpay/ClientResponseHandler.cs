// Stand-in for the Tenpay SDK (billing is not rebuilt): reads the XML answer of a gateway call
// (the child elements of its root) and checks its signature with the merchant key.
using System.Collections.Generic;
using System.Xml;

namespace tenpay
{
    public class ClientResponseHandler
    {
        private string key = "";
        private string content = "";
        private readonly SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

        public void setContent(string content)
        {
            this.content = content ?? "";
            parameters.Clear();
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(this.content);
            }
            catch (XmlException)
            {
                return;
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                if (node.NodeType == XmlNodeType.Element) parameters[node.Name] = node.InnerText;
        }

        public void setKey(string key) { this.key = key ?? ""; }

        public string getParameter(string parameter)
        {
            string v;
            return parameter != null && parameters.TryGetValue(parameter, out v) ? v : "";
        }

        public bool isTenpaySign()
        {
            return TenpaySign.Check(parameters, key, "utf-8");
        }

        public string getDebugInfo()
        {
            return "content:" + content;
        }
    }
}

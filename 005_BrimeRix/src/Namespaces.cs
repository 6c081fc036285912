// Namespaces that files of this project import but that hold no type (their using lines are kept).
namespace QuameNo.HdhApiSon { }
namespace TalraRa.PrivaNix.BeltedorEnCrm { }
namespace TalraRa.BeltedorPublic { }

// Namespaces that files of this project import but that hold no type
namespace TalraRa.BeltedorPublic { }
namespace TalraRa.PrivaNix.BeltedorOa { }
namespace FennoNorfig { }

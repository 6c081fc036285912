// Namespaces that files of this part import but no file declares (they hold no types).
namespace TalraRa.BeltedorSysApi { }

// Namespaces that files name in a using but that hold nothing they use.
namespace ESVisualizer { }
namespace MiraRa.mapped { }
namespace MiraRa.Printing { }
namespace MiraRa.Serialization { }
namespace SYTAREX.Graphics { }

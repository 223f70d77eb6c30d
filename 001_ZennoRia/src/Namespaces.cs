// Namespaces that the program's files name in a using but that hold nothing they use.
namespace SYTAREX.Common { }
namespace SYTAREX.Data { }
namespace SYTAREX.Import { }
namespace SYTAREX.Licensing { }
namespace SYTAREX.ShapeModification { }
namespace SYTAREX.UI.Controls { }
namespace SYTAREX.UI.Forms { }
namespace SYTAREX.UI.Misc { }
namespace SYTAREX.UI.Misc_Forms { }

// Stand-in for the CAD system (no CAD program here): namespaces the plug-ins import and use
// nothing from. A namespace exists only with a type in it.
namespace Autodesk.AutoCAD.BoundaryRepresentation { internal class Placeholder { } }
namespace Autodesk.Civil.DataShortcuts { internal class Placeholder { } }
namespace Autodesk.Civil.DatabaseServices { internal class Placeholder { } }
namespace AeccLandLib { internal class Placeholder { } }
namespace AeccUiLand { internal class Placeholder { } }
namespace AcadGeometry { internal class Placeholder { } }

// Stand-in for Revit's API: namespaces that the add-in's files name in using lines but take no type from.
namespace Autodesk.Revit.DB.Analysis { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Mechanical { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.IFC { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Plumbing { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Electrical { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Visual { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Steel { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Macros { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Structure.StructuralSections { static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Structure.Visitors { static class NamespaceMarker { } }
namespace Autodesk.Revit.UI.Events { static class NamespaceMarker { } }

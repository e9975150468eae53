// Stand-in for Revit's API: filled in by the Revit stand-in work.
namespace Autodesk.Revit.DB { }

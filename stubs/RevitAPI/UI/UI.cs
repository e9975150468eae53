// Stand-in for Revit's API (Autodesk.Revit.UI: applications, documents, external commands, task dialogs, posted commands), written from the add-in's callers.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }
    public enum PostableCommand { Grid, Beam, StructuralColumn, ModelLine, StructuralFloor, StructuralWall }

    public interface IExternalCommand { Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements); }
    public interface IExternalApplication { Result OnStartup(UIControlledApplication application); Result OnShutdown(UIControlledApplication application); }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication app) { Application = app; }
        public UIApplication Application { get; }
        public IDictionary<string, string> JournalData { get; } = new Dictionary<string, string>();
        public View View => Application.ActiveUIDocument?.ActiveView;
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application app) { Application = app; }
        public ApplicationServices.Application Application { get; }
        /// <summary>The document the user works in; the host sets it (or opens one with OpenAndActivateDocument).</summary>
        public UIDocument ActiveUIDocument { get; set; }
        /// <summary>The commands posted so far, in order.</summary>
        public static List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();
        public void PostCommand(RevitCommandId id) => PostedCommands.Add(id);
        public bool CanPostCommand(RevitCommandId id) => id != null;
        public UIDocument OpenAndActivateDocument(string path) => ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(path));
    }

    public class RevitCommandId
    {
        RevitCommandId(PostableCommand c) { Name = "ID_" + c; Command = c; }
        public string Name { get; }
        public PostableCommand Command { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand c) => new RevitCommandId(c);
        public override string ToString() => Name;
    }

    public class UIDocument
    {
        public UIDocument(Document doc) { Document = doc; Selection = new Selection.Selection(doc); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }
        public int RefreshCount { get; private set; }
        public void RefreshActiveView() => RefreshCount++;
        public void ShowElements(ElementId id) { }
        public void ShowElements(ICollection<ElementId> ids) { }
        public void ShowElements(Element e) { }
    }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public static TaskDialogResult Show(string title, string text)
        {
            System.Windows.Forms.MessageBox.Show(text, title); return TaskDialogResult.Close;
        }
        public TaskDialogResult Show() => Show(Title, (MainInstruction + Environment.NewLine + MainContent).Trim());
    }
}

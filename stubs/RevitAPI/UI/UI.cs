// Stand-in for Revit's API (Autodesk.Revit.UI: applications, documents, external commands, task dialogs, posted commands), written from the add-in's callers.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
    public enum TaskDialogResult { Close = 8 }
    public enum PostableCommand { Grid, Beam, StructuralColumn, ModelLine, StructuralFloor, StructuralWall }

    public interface IExternalCommand { Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements); }
    public interface IExternalApplication { Result OnStartup(UIControlledApplication application); Result OnShutdown(UIControlledApplication application); }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication app) { Application = app; }
        public UIApplication Application { get; }
        public View View => Application.ActiveUIDocument?.ActiveView;
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application app) { Application = app; }
        public ApplicationServices.Application Application { get; }
        /// <summary>The document the user works in; the host sets it.</summary>
        public UIDocument ActiveUIDocument { get => m_active; set { m_active = value; if (value != null) value.m_app = this; } }
        UIDocument m_active;
        /// <summary>The commands posted so far, in order.</summary>
        public static List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();
        /// <summary>
        /// This stub only adds the command to the list, while Revit runs the posted command once
        /// the add-in's code returns control to it.
        /// </summary>
        public void PostCommand(RevitCommandId id) => PostedCommands.Add(id);
        /// <summary>Revit's main window: a hidden form of this process, owner of the add-in's windows; none without a display.</summary>
        public IntPtr MainWindowHandle => MainWindow;
        static System.Windows.Forms.Form s_main;
        internal static IntPtr MainWindow
        {
            get { try { return (s_main ?? (s_main = new MainForm { Text = "Autodesk Revit", ShowInTaskbar = false })).Handle; } catch (Exception) { return IntPtr.Zero; } }
        }
        /// <summary>Esc (WM_KEYDOWN 27) reaching the main window cancels the pick in progress.</summary>
        class MainForm : System.Windows.Forms.Form
        {
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                if (m.Msg == 0x100 && (int)m.WParam == 27) Selection.Selection.Escaped = true;
                base.WndProc(ref m);
            }
        }
    }

    public class RevitCommandId
    {
        RevitCommandId(PostableCommand c) { Name = "ID_" + c; }
        public string Name { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand c) => new RevitCommandId(c);
        public override string ToString() => Name;
    }

    public class UIDocument
    {
        public UIDocument(Document doc) { Document = doc; Selection = new Selection.Selection(doc); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        internal UIApplication m_app;
        public UIApplication Application => m_app ?? (m_app = new UIApplication(Document.Application) { ActiveUIDocument = this });
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }
        /// <summary>
        /// This is an empty body, while Revit's RefreshActiveView redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
    }

    public class TaskDialog
    {
        public static TaskDialogResult Show(string title, string text)
        {
            System.Windows.Forms.MessageBox.Show(text, title); return TaskDialogResult.Close;
        }
    }
}

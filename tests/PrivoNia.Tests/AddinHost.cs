using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("PrivoNia.Tests.ByName", "PrivoNia.Tests")]

namespace PrivoNia.Tests
{
    /// <summary>The test classes share the add-in's static state: one fixed order for every build.</summary>
    public sealed class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> c) => c.OrderByDescending(x => x.DisplayName);
    }

    /// <summary>
    /// Revit's part in a test: a new document, the add-in started through PrivoNia.addin, and its
    /// ribbon commands run with picks; modal dialogs are answered by the test's own actions.
    /// </summary>
    public sealed class AddinHost
    {
        static readonly string s_dir = Path.GetDirectoryName(typeof(AddinHost).Assembly.Location);
        public readonly Autodesk.Revit.ApplicationServices.Application App = new Autodesk.Revit.ApplicationServices.Application();
        public Document Doc;
        public readonly UIApplication UiApp;
        public readonly UIControlledApplication Ctrl;
        public readonly Assembly Addin;
        public readonly Result StartResult;
        readonly Dictionary<Type, Action<Form>> m_answers = new Dictionary<Type, Action<Form>>();
        public readonly List<string> Shown = new List<string>();

        public AddinHost()
        {
            string work = Path.Combine(Path.GetTempPath(), "privonia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            Environment.CurrentDirectory = work;
            Doc = App.NewProjectDocument(null);
            UiApp = new UIApplication(App) { ActiveUIDocument = new UIDocument(Doc) };
            XElement addin = XDocument.Load(Path.Combine(s_dir, "PrivoNia.addin")).Root.Element("AddIn");
            Addin = Assembly.LoadFrom(Path.Combine(s_dir, addin.Element("Assembly").Value));
            Ctrl = new UIControlledApplication(App);
            StartResult = ((IExternalApplication)Addin.CreateInstance(addin.Element("FullClassName").Value)).OnStartup(Ctrl);
            UIApplication.PostedCommands.Clear();
        }

        public IEnumerable<PushButton> Buttons => Ctrl.Ribbon.Values.SelectMany(p => p).SelectMany(p => p.Items).OfType<PushButton>();

        /// <summary>Answers the next modal dialog of type T with the given action.</summary>
        public void Answer<T>(Action<T> action) where T : Form => m_answers[typeof(T)] = f => action((T)f);

        /// <summary>Runs the ribbon button's command with the picks queued (XYZ, ElementId, PickedBox).</summary>
        public Result Run(string button, params object[] picks)
        {
            string message = "";
            return Run(button, ref message, picks);
        }

        public Result Run(string button, ref string message, params object[] picks)
        {
            PushButton b = Buttons.Single(x => x.Name == button);
            Selection.Picks.Clear();
            foreach (object p in picks)
                Selection.Picks.Enqueue(p);
            var command = (IExternalCommand)Activator.CreateInstance(Addin.GetType(b.ClassName), true);
            string said = message;
            Result result = Result.Failed;
            Answering(() => result = command.Execute(new ExternalCommandData(UiApp), ref said, new ElementSet()));
            message = said;
            return result;
        }

        /// <summary>Runs the work with the modal dialogs it opens answered (unanswered ones cancelled), then hides modeless ones.</summary>
        public void Answering(Action work)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
            try { work(); }
            finally { timer.Stop(); timer.Dispose(); CloseModeless(); }
        }

        void AnswerDialogs()
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                Shown.Add(f.GetType().Name + ":" + f.Text);
                if (m_answers.TryGetValue(f.GetType(), out Action<Form> a)) { m_answers.Remove(f.GetType()); a(f); }
                if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
            }
        }

        static void CloseModeless()
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                f.Hide();
        }

        /// <summary>Saves the document and goes on with it opened from the file, as a user does with a model.</summary>
        public void Reopen()
        {
            Doc.SaveAs(Path.GetFullPath("reopened.rvt"));
            Doc = App.OpenDocumentFile(Path.GetFullPath("reopened.rvt"));
            UiApp.ActiveUIDocument = new UIDocument(Doc);
        }

        public static XYZ Mm(double x, double y, double z = 0) => new XYZ(x / 304.8, y / 304.8, z / 304.8);

        public IEnumerable<T> All<T>() where T : Element => new FilteredElementCollector(Doc).OfClass(typeof(T)).Cast<T>();
    }
}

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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivoNia.Tests
{
    /// <summary>
    /// Revit's part in a test: a new document, the add-in started through PrivoNia.addin, and its
    /// ribbon commands run with picks; modal dialogs are answered by the test's own actions.
    /// </summary>
    public sealed class AddinHost
    {
        static readonly string s_dir = Path.GetDirectoryName(typeof(AddinHost).Assembly.Location);
        public readonly Autodesk.Revit.ApplicationServices.Application App = new Autodesk.Revit.ApplicationServices.Application();
        public readonly Document Doc;
        public readonly UIApplication UiApp;
        public readonly UIControlledApplication Ctrl;
        public readonly Assembly Addin;
        public readonly Result StartResult;
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly FieldInfo s_boxText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", Any);
        readonly Dictionary<string, Action<Form>> m_answers = new Dictionary<string, Action<Form>>();
        readonly HashSet<Form> m_busy = new HashSet<Form>();
        /// <summary>The modal dialogs shown (type name:title) and the texts of the message boxes among them.</summary>
        public readonly List<string> Shown = new List<string>(), Said = new List<string>();
        /// <summary>What unanswered message boxes get; other unanswered modal dialogs are cancelled.</summary>
        public DialogResult BoxResult = DialogResult.Cancel;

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
        public void Answer<T>(Action<T> action) where T : Form => Answer(typeof(T).Name, f => action((T)f));

        /// <summary>Answers the next modal dialog of the type name or the next message box of the text (an action may queue further answers).</summary>
        public void Answer(string name, Action<Form> action) => m_answers[name] = action;

        /// <summary>Types the path into the next file dialog and presses its Open/Save button.</summary>
        public void AnswerFile(string path) => Answer("DialogForm", f =>
        {
            object d = f.GetType().GetField("owner", Any).GetValue(f);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(d)).Text = path;
            ((System.Windows.Forms.Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(d)).PerformClick();
        });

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
            string m = message;
            try { return Answering(() => command.Execute(new ExternalCommandData(UiApp), ref m, new ElementSet())); }
            finally { message = m; }
        }

        /// <summary>Runs the code while a timer answers its modal dialogs, also those opened from inside an answer.</summary>
        public T Answering<T>(Func<T> run)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialog();
            timer.Start();
            try { return run(); }
            finally { timer.Dispose(); CloseModeless(); }
        }

        // The answer is posted, not run in the tick, so the timer ticks on in the modal loops it opens
        void AnswerDialog()
        {
            Form f = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
            if (f == null || f.DialogResult != DialogResult.None || !m_busy.Add(f)) return;
            string text = f.GetType() == s_boxText.DeclaringType ? (string)s_boxText.GetValue(f) : null;
            Shown.Add(f.GetType().Name + ":" + f.Text);
            if (text != null) Said.Add(text);
            string key = text != null && m_answers.ContainsKey(text) ? text : f.GetType().Name;
            if (m_answers.TryGetValue(key, out Action<Form> a)) m_answers.Remove(key);
            f.BeginInvoke((Action)(() =>
            {
                a?.Invoke(f);
                if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = text != null ? BoxResult : DialogResult.Cancel;
                m_busy.Remove(f);
            }));
        }

        static void CloseModeless()
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                f.Hide();
        }

        public static XYZ Mm(double x, double y, double z = 0) => new XYZ(x / 304.8, y / 304.8, z / 304.8);

        public IEnumerable<T> All<T>() where T : Element => new FilteredElementCollector(Doc).OfClass(typeof(T)).Cast<T>();
    }
}

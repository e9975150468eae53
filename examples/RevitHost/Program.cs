// The host's part of Revit: creates the stand-in application and a document, loads the add-in
// named by PrivoNia.addin, runs the commands given on the command line and lists the document.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

/// <summary>
/// Reads its options first, then builds one document, loads the add-in named in the manifest and
/// runs OnStartup. It then runs each command given on the command line, prints posted commands,
/// lists the document and saves it if asked.
/// </summary>
static class Program
{
    const string Usage = "RevitHost [--open file] [--save file] [--view name] [--link file] command [pick ...] ...\n" +
        "  command: a ribbon button or command class name\n" +
        "  pick: x,y[,z] a point in mm | #id an element | x1,y1:x2,y2 a box in mm | wait (until a click in the main window)";

    static int Main(string[] args)
    {
        // With no arguments only the usage is printed, and the exit code is 1.
        if (args.Length == 0) { Console.WriteLine(Usage); return 1; }
        var app = new Application();
        // Each Option call takes its flag and value out of args. After all the calls, args holds
        // only command names and picks, and the loop below reads just those.
        string open = Option(ref args, "--open"), save = Option(ref args, "--save"), view = Option(ref args, "--view");
        // Without --open a new project document is made, with null passed as its template.
        Document doc = open != null ? app.OpenDocumentFile(open) : app.NewProjectDocument(null);
        string link = Option(ref args, "--link");
        if (link != null) RevitLinkInstance.Create(doc, link);
        if (view != null)
            doc.ActiveView = new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().First(v => v.Name == view);
        var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };

        // Start the add-in as Revit does: the manifest names the assembly and the application class.
        string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        // The manifest sits beside the host. Its root holds an AddIn element whose Assembly path
        // is taken relative to the host's directory.
        XElement addin = XDocument.Load(Path.Combine(dir, "PrivoNia.addin")).Root.Element("AddIn");
        Assembly asm = Assembly.LoadFrom(Path.Combine(dir, addin.Element("Assembly").Value));
        var ext = (IExternalApplication)asm.CreateInstance(addin.Element("FullClassName").Value);
        var ctrl = new UIControlledApplication(app);
        Console.WriteLine("OnStartup: " + ext.OnStartup(ctrl));
        // Buttons are read from the ribbon only after OnStartup has run, so they are the ones the
        // add-in created there. Panels are flattened to their items, and only push buttons are
        // kept.
        var buttons = ctrl.Ribbon.Values.SelectMany(p => p).SelectMany(p => p.Items).OfType<PushButton>().ToList();

        // Every argument that is not a pick names a command, and the picks that follow it are
        // queued for it. For example, "Foo 100,200 #5 Bar" runs Foo with two picks and Bar with
        // none.
        for (int i = 0; i < args.Length; i++)
        {
            string name = args[i];
            // The queue is emptied for each command, so picks one command did not use never reach
            // the next.
            Selection.Picks.Clear();
            while (i + 1 < args.Length && IsPick(args[i + 1]))
                Selection.Picks.Enqueue(Pick(args[++i]));
            PushButton button = buttons.FirstOrDefault(b => b.Name == name || b.ItemText == name);
            // A button matched by Name or ItemText gives its class name. Otherwise the argument is
            // taken as a class name in the PrivoNia namespace.
            Type type = asm.GetType(button != null ? button.ClassName : "PrivoNia." + name);
            if (type == null) { Console.WriteLine(name + ": no such command"); continue; }
            // Passing true lets a command class with a non-public parameterless constructor be
            // created.
            var command = (IExternalCommand)Activator.CreateInstance(type, true);
            string message = "";
            Result result;
            // An exception is printed and the loop goes on with the next command. The document is
            // still listed and saved at the end.
            try { result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()); }
            catch (Exception e) { Console.WriteLine(name + ": " + e); continue; }
            Console.WriteLine(name + ": " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
        }
        // Commands posted during the run are only printed here, never executed.
        foreach (RevitCommandId id in UIApplication.PostedCommands)
            Console.WriteLine("posted: " + id.Name);
        List(doc);
        if (save != null) doc.SaveAs(save);
        return 0;
    }

    static string Option(ref string[] args, string name)
    {
        // Only the first occurrence of the flag counts. For ["--open","a.rvt","Cmd"] the result is
        // "a.rvt" and args becomes ["Cmd"]. A flag with no value after it returns null and args is
        // left as it was.
        int i = Array.IndexOf(args, name);
        if (i < 0 || i + 1 >= args.Length) return null;
        string value = args[i + 1];
        args = args.Take(i).Concat(args.Skip(i + 2)).ToArray();
        return value;
    }

    /// <summary>
    /// A point must begin with a digit or '-' and contain a comma, so "-5,3" is a pick while a
    /// command name with a comma that begins with a letter is not.
    /// </summary>
    static bool IsPick(string s) => s == "wait" || s.StartsWith("#") || (s.Length > 0 && (char.IsDigit(s[0]) || s[0] == '-') && s.Contains(","));

    /// <summary>
    /// Each pick is returned as an object whose kind depends on the text. "wait" gives an Action,
    /// "#12" gives ElementId 12, "0,0:1000,500" gives a PickedBox from its two corners, and
    /// anything else gives a single point.
    /// </summary>
    static object Pick(string s)
    {
        if (s == "wait") return (Action)Wait;
        if (s.StartsWith("#")) return new ElementId(int.Parse(s.Substring(1)));
        string[] corners = s.Split(':');
        if (corners.Length == 2) return new PickedBox(Point(corners[0]), Point(corners[1]));
        return Point(s);
    }

    // The user works in the add-in's windows while the pick waits: Revit's main window shows and the message loop
    // runs until the user clicks in the main window.
    static void Wait()
    {
        // The window is found from the main-window handle of a UIApplication built without an
        // application.
        var main = (System.Windows.Forms.Form)System.Windows.Forms.Control.FromHandle(new UIApplication(null).MainWindowHandle);
        bool clicked = false;
        main.MouseDown += (o, e) => clicked = true;
        main.Show();
        // The loop pumps the message queue and sleeps 20 ms between checks until the MouseDown
        // handler sets clicked.
        while (!clicked) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
    }

    static XYZ Point(string s)
    {
        // Millimetres become feet at 304.8 mm to the foot, so "3048,0" gives (10,0,0). The
        // invariant culture makes '.' the decimal sign whatever the machine's locale, and a
        // missing z is 0.
        double[] v = s.Split(',').Select(t => double.Parse(t, System.Globalization.CultureInfo.InvariantCulture) / 304.8).ToArray();
        return new XYZ(v[0], v[1], v.Length > 2 ? v[2] : 0);
    }

    // Elements with their category, type, level, location and the parameters that hold a value.
    static void List(Document doc)
    {
        // Element types are left out, so only instances are listed.
        foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType())
        {
            Element type = doc.GetElement(e.GetTypeId());
            Element level = doc.GetElement(e.LevelId);
            // The location column shows a point for point-based elements, both ends for
            // curve-based ones, and the two boundary-rectangle corners for openings. Any other
            // element gets an empty column.
            string where = e.Location is LocationPoint lp ? Mm(lp.Point)
                : e.Location is LocationCurve lc ? Mm(lc.Curve.GetEndPoint(0)) + " - " + Mm(lc.Curve.GetEndPoint(1))
                : e is Opening o && o.BoundaryRect != null ? Mm(o.BoundaryRect[0]) + " - " + Mm(o.BoundaryRect[1]) : "";
            Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", e.Id.IntegerValue, e.GetType().Name, e.Category?.Name, e.Name,
                type?.Name, level?.Name, where);
            foreach (Parameter p in e.Parameters)
                if (p.HasValue && !p.IsReadOnly)
                    Console.WriteLine("\t\t{0} = {1}", p.Definition.Name, p.StorageType == StorageType.String ? p.AsString() : p.AsValueString());
        }
    }

    /// <summary>
    /// Feet are turned back into whole millimetres, so (10,0,0) prints as "(3048,0,0)".
    /// </summary>
    static string Mm(XYZ p) => string.Format("({0:0},{1:0},{2:0})", p.X * 304.8, p.Y * 304.8, p.Z * 304.8);
}

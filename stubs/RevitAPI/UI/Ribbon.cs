// Stand-in for Revit's API (Autodesk.Revit.UI ribbon: tabs, panels, push buttons kept in lists the host reads), written from the add-in's callers.
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        public UIControlledApplication(ApplicationServices.Application app) { ControlledApplication = app; }
        public ApplicationServices.Application ControlledApplication { get; }
        public System.IntPtr MainWindowHandle => UIApplication.MainWindow;
        /// <summary>The ribbon: tab name to its panels, in the order made.</summary>
        public Dictionary<string, List<RibbonPanel>> Ribbon { get; } = new Dictionary<string, List<RibbonPanel>>();
        public void CreateRibbonTab(string name) { if (Ribbon.ContainsKey(name)) throw new Exceptions.ArgumentException("The tab " + name + " already exists."); Ribbon[name] = new List<RibbonPanel>(); }
        public RibbonPanel CreateRibbonPanel(string name) => CreateRibbonPanel("Add-Ins", name);
        /// <summary>
        /// Unlike Revit, which throws when the tab already holds a panel of that name, this stub
        /// adds a second panel with the same name.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tab, string name)
        {
            if (!Ribbon.TryGetValue(tab, out var l)) { if (tab != "Add-Ins") throw new Exceptions.ArgumentException("The tab " + tab + " does not exist."); Ribbon[tab] = l = new List<RibbonPanel>(); }
            var p = new RibbonPanel(name); l.Add(p); return p;
        }
        /// <summary>
        /// A tab that does not exist gives an empty list here, while Revit throws an
        /// ArgumentException.
        /// </summary>
        public List<RibbonPanel> GetRibbonPanels(string tab) => Ribbon.TryGetValue(tab, out var l) ? l.ToList() : new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public string Title { get; set; }
        public bool Enabled { get; set; } = true;
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
        /// <summary>
        /// Items are added here without checking their names, while Revit throws when the panel
        /// already holds an item of that name.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData d) { var i = d.Make(); Items.Add(i); return i; }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public object LargeImage { get; set; }
        public object Image { get; set; }
        internal abstract RibbonItem Make();
    }
    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name) { Text = text; AssemblyName = assemblyName; ClassName = className; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        internal override RibbonItem Make() => new PushButton(this);
    }
    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData d) { Name = d.Name; ItemText = d.Text; ToolTip = d.ToolTip; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
    public class Button : RibbonItem
    {
        internal Button(RibbonItemData d) : base(d) { LargeImage = d.LargeImage; Image = d.Image; }
        public object LargeImage { get; set; }
        public object Image { get; set; }
    }
    public class PushButton : Button
    {
        internal PushButton(PushButtonData d) : base(d) { AssemblyName = d.AssemblyName; ClassName = d.ClassName; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }
}

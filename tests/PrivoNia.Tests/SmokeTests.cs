using Xunit;
public class SmokeTests { [Fact] public void Runs() { Assert.Equal(16, PrivoNiaResourcesProbe()); }
  static int PrivoNiaResourcesProbe() { var t = System.Reflection.Assembly.LoadFrom("PrivoNia.dll").GetType("PrivoNia.Properties.Resources"); var p = t.GetProperty("AxisRibbonLarge", System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.NonPublic); return ((System.Drawing.Bitmap)p.GetValue(null)).Width; } }

namespace PrivoNia
{
    /// <summary>
    /// 在命名空间PrivoNia里，简单名CyriLin先找到本类而不是全局命名空间CyriLin，
    /// 所以CyriLin.StringToFloat、CyriLin.OS、CyriLin.WinAPI、CyriLin.String等都由GsNetTools.Tools提供。
    /// </summary>
    public class CyriLin : GsNetTools.Tools { }
}

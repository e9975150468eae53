namespace GsNetTools.DataBase
{
    /// <summary>
    /// 数据库基本操作
    /// </summary>
    public static class TGsBasic
    {
        /// <summary>
        /// 关闭输入句柄: 本插件不打开输入句柄, 因此没有要关闭的
        /// </summary>
        public static void CloseHandleInput()
        {
        }
    }
}

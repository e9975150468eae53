/*
 * Extension methods that adapt TWGraphGroup's ref-based steel-text parsers to out and int argument
 * forms. Each one sets its outputs to null or zero, as C# needs before the ref call, and then
 * forwards to the ref version.
 */
namespace PrivoNia
{
    //TWGraphGroup中以out或int参数形式调用的钢筋解析, 同ref short形式
    public static class TWGraphGroupArgForms
    {
        public static bool TransSteel(this TWGraphGroup pGroup, string str, out TCell cell, bool bBottom)
        {
            cell = null;
            return pGroup.TransSteel(str, ref cell, bBottom);
        }

        public static bool TransDensity(this TWGraphGroup pGroup, string str, out TCell cell1, out TCell cell2, out short num)
        {
            cell1 = cell2 = null;
            num = 0;
            return pGroup.TransDensity(str, ref cell1, ref cell2, ref num);
        }

        public static bool TransDensity(this TWGraph pGroup, string str, out TCell cell1, out TCell cell2, ref short num)
        {
            cell1 = cell2 = null;
            // Only a TWGraphGroup instance gets through this cast; any other TWGraph throws
            // InvalidCastException.
            return ((TWGraphGroup)pGroup).TransDensity(str, ref cell1, ref cell2, ref num);
        }

        public static bool TransDensity(this TWGraphGroup pGroup, string str, ref TCell cell1, ref TCell cell2, ref int num)
        {
            // The int count is narrowed to short for the call and widened back afterwards. With
            // the default unchecked cast, values outside short range wrap.
            short n = (short)num;
            bool bRet = pGroup.TransDensity(str, ref cell1, ref cell2, ref n);
            num = n;
            return bRet;
        }
    }
}

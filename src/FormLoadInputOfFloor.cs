namespace PrivoNia
{
    /// <summary>
    /// 楼板荷载输入: the load input dialog with the plane loads (面均布力, 面分布力).
    /// </summary>
    public class FormLoadInputOfFloor : FormLoadInput
    {
        public FormLoadInputOfFloor(ParameterTable paramTable, string lastLoadType, string lastLoadParameter, bool bModified)
            : base(paramTable, lastLoadType, lastLoadParameter, bModified, new int[] { 51, 52 })
        {
            Text = "楼板荷载输入";
        }
    }
}

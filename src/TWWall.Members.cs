namespace PrivoNia
{
    public partial class TWWall
    {
        public float angletemp;             //计算用的临时坐标(杆件中点y)
        /// <summary>
        /// Stored as short, so a saved number above 32767 cannot fit.
        /// </summary>
        public short[] m_opGBAColNos;       //暗柱配筋表编号, 存盘用, -1表示无
        public short[] m_opGBBranchNos;     //杆件配筋表编号, 存盘用, -1表示无
        public bool[] m_bpAColPicked;       //暗柱是否选中
        public bool[] m_bpBranchPicked;     //杆件是否选中
    }
}

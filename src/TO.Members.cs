namespace PrivoNia
{
    public partial class TO
    {
        //柱设计类型(m_chDesignType)
        public enum Design
        {
            CT_STAIRCOL = TGraphConstants.DT_COL_STAIR,             //楼梯斜柱
            CT_SPECSTAIRCOL = TGraphConstants.DT_COL_NOFILLSTAIR,   //无梯板的楼梯斜柱
        }
    }
}

/*
 * Values that beam design types take; the stair beam reuses a shared graph constant.
 */
namespace PrivoNia
{
    public partial class TBeam
    {
        //梁设计类型(m_chDesignType)
        public enum Design
        {
            TE_STAIRSBEAM = TGraphConstants.DT_BEAM_STAIRBEAM,      //楼梯梁
        }
    }
}

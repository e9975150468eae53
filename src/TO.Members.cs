/*
 * Adds to partial class TO two design-type codes taken from TGraphConstants and an AddATag that
 * hides the base method and returns an ElementId.
 */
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

        //柱标注, 返回标注的Id
        public new Autodesk.Revit.DB.ElementId AddATag(Autodesk.Revit.DB.View pView, float x, float y, int iUseType)
        {
            Autodesk.Revit.DB.IndependentTag pTag = base.AddATag(pView, x, y, iUseType);
            // A null tag from the base call becomes InvalidElementId, so callers test the Id
            // rather than null.
            return pTag == null ? Autodesk.Revit.DB.ElementId.InvalidElementId : pTag.Id;
        }
    }
}

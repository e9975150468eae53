/*
 * Short overloads that forward to fuller versions with fixed defaults: both 3D flags on, an empty
 * fourth property argument, and use type 0 for tags placed through a transform.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup
    {
        //钢筋在三维视图中实体显示且不被遮挡
        public void SetSteelShowIn3DView(Element pEle, View3D pView)
        {
            SetSteelShowIn3DView(pEle, pView, true, true);
        }

        //直接写入字符串属性值
        public void ModEleProperty(Element pEle, string szTitles, string szValues)
        {
            ModEleProperty(pEle, szTitles, szValues, "");
        }

        /// <summary>
        /// This overload only swaps the view and element arguments to reach the (Element, View, …)
        /// form; iUseType passes through unchanged.
        /// </summary>
        public IndependentTag AddATag(View pView, Element pEle, float x, float y, int iUseType)
        {
            return AddATag(pEle, pView, x, y, iUseType);
        }

        //不记用途的标注
        public IndependentTag AddATag(Transform tf, View pView, Element pEle, float x, float y, float z)
        {
            return AddATag(tf, pView, pEle, x, y, z, 0);
        }
    }
}

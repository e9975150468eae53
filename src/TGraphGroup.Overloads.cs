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
    }
}

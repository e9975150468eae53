/*
 * Bridges TGraph callers to the coordinate conversion and precast sizing code of TGraphGroup. The
 * static conversions go through the group held in TGsGlobal.States, so they follow whichever group
 * is current then. The instance methods cast this to TGraphGroup, which throws
 * InvalidCastException on any other TGraph, and turn out parameters into the ref form the group
 * expects. They zero each output first, so an output the group leaves untouched reads 0.
 */
namespace PrivoNia
{
    public partial class TGraph
    {
        //按当前导图组的比例和偏移, 由用户坐标(米)换算到Revit坐标
        public static void UserToDevice(float x, float y, ref double xx, ref double yy)
        {
            // No graph instance is involved, so TGsGlobal.States.GraphGroup must be set before
            // this is called, and its current scale and offset decide the result.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref xx, ref yy);
        }

        public static void UserToDevice(float z, ref double zz)
        {
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref zz);
        }

        //导图组中以out形式的调用, 同ref形式
        public void UserToDevice(double x, double y, out double xx, out double yy)
        {
            // An out parameter must be assigned before it can pass as ref, hence the zeroing. The
            // double inputs are narrowed to float, so precision beyond float is lost before
            // conversion.
            xx = yy = 0;
            ((TGraphGroup)this).UserToDevice((float)x, (float)y, ref xx, ref yy);
        }

        public void UserToDevice(double z, out double zz)
        {
            zz = 0;
            ((TGraphGroup)this).UserToDevice((float)z, ref zz);
        }

        public void DeviceToUser(out float z, double zz)
        {
            z = 0;
            ((TGraphGroup)this).DeviceToUser(ref z, zz);
        }

        public bool GetPrecastWallFace(Autodesk.Revit.DB.Element pEle, Autodesk.Revit.DB.Transform pTransform, float fMinX, float fMaxX, float fMinY, float fMaxY, out Autodesk.Revit.DB.Face pWallBottomFace, out Autodesk.Revit.DB.Face pWallTopFace, out Autodesk.Revit.DB.Face pWallLateralFace)
        {
            // All three faces start as null and the bool comes straight from the group, so test it
            // before using any face.
            pWallBottomFace = pWallTopFace = pWallLateralFace = null;
            return ((TGraphGroup)this).GetPrecastWallFace(pEle, pTransform, fMinX, fMaxX, fMinY, fMaxY, ref pWallBottomFace, ref pWallTopFace, ref pWallLateralFace);
        }

        public bool GetPreWallSize(Autodesk.Revit.DB.Element pEle, out float fB, out float fH, out float fL)
        {
            fB = fH = fL = 0;
            return ((TGraphGroup)this).GetPreWallSize(pEle, ref fB, ref fH, ref fL);
        }

        public bool GetPreOutWallSize(Autodesk.Revit.DB.Element pEle, out float fT, out float fLeft, out float fRight, out float fUp, out float fOutT, out float fOutLeft, out float fOutRight)
        {
            fT = fLeft = fRight = fUp = fOutT = fOutLeft = fOutRight = 0;
            return ((TGraphGroup)this).GetPreOutWallSize(pEle, ref fT, ref fLeft, ref fRight, ref fUp, ref fOutT, ref fOutLeft, ref fOutRight);
        }

        public bool GetPreWallHoleSize(Autodesk.Revit.DB.Element pEle, out float fDL, out float fDH, out float fL, out float fH)
        {
            fDL = fDH = fL = fH = 0;
            return ((TGraphGroup)this).GetPreWallHoleSize(pEle, ref fDL, ref fDH, ref fL, ref fH);
        }

        public bool GetPreWallSecondHoleSize(Autodesk.Revit.DB.Element pEle, out float fDL2, out float fDH2, out float fL2, out float fH2)
        {
            fDL2 = fDH2 = fL2 = fH2 = 0;
            return ((TGraphGroup)this).GetPreWallSecondHoleSize(pEle, ref fDL2, ref fDH2, ref fL2, ref fH2);
        }

        public bool GetPreParapetWallSize(Autodesk.Revit.DB.Element pEle, out float fB, out float fH, out float fL)
        {
            fB = fH = fL = 0;
            return ((TGraphGroup)this).GetPreParapetWallSize(pEle, ref fB, ref fH, ref fL);
        }

        public bool GetCTBSize(Autodesk.Revit.DB.Element pEle, out float fB, out float fH, out float fT)
        {
            fB = fH = fT = 0;
            return ((TGraphGroup)this).GetCTBSize(pEle, ref fB, ref fH, ref fT);
        }

        //拉筋: pExBarEnd时两端各再外伸一个拉筋直径, pCloseEnd时两端用180度弯钩封闭
        public Autodesk.Revit.DB.Structure.Rebar Draw3DWallPullSteel(Autodesk.Revit.DB.Transform tf, float x, float y, float z, float fHornB, float fDiamForVert, float fDiamForHorn, float fDiamForPull,
            Autodesk.Revit.DB.Element ele, Autodesk.Revit.DB.XYZ normal, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Structure.RebarShape rebarshape, Autodesk.Revit.DB.Structure.RebarBarType rebarshapetype, Autodesk.Revit.DB.View3D view3d, Autodesk.Revit.DB.View3D view3d1, string name,
            string sSteelNo, int iCoef, bool pCloseEnd, bool pExBarEnd)
        {
            // One extra pull diameter at each end widens the bar by two diameters. A 6 mm pull
            // adds 2 * 6 * 0.001 = 0.012 m to fHornB, and without pExBarEnd fHornB is passed as
            // is.
            float fExB = pExBarEnd ? 2f * fDiamForPull * 0.001f : 0f;
            Autodesk.Revit.DB.Structure.Rebar barPull = ((TGraphGroup)this).Draw3DWallPullSteel(tf, x, y, z, fHornB + fExB, fDiamForVert, fDiamForHorn, fDiamForPull, ele, normal, doc, rebarshape, rebarshapetype,
                view3d, view3d1, name, sSteelNo, iCoef);
            // Hooks are set only on a bar that was created, and a null bar is returned unchanged.
            if (barPull != null && pCloseEnd)
            {
                // If no 180-degree hook type is found for iCoef, the hook ids are left as the
                // group set them and the bar is still returned.
                Autodesk.Revit.DB.Structure.RebarHookType hookType = ((TGraphGroup)this).GetRebarHookType(180, iCoef);
                if (hookType != null)
                {
                    // Index 0 is the bar's start and 1 its end, so both ends get the same hook id.
                    barPull.SetHookTypeId(0, hookType.Id);
                    barPull.SetHookTypeId(1, hookType.Id);
                }
            }
            return barPull;
        }
    }
}

/*
 * Builds four section views of one precast parapet wall family instance: a bottom view, a plan,
 * and right and left elevations. Each view is annotated with chains of MarkInter calls. Every
 * method runs in the same order. It rejects anything that is not exactly a FamilyInstance and
 * reads the wall's three sizes through GetPreParapetWallSize. It then sets the shared canvas scale
 * to 20, builds a crop frame from the instance transform and a box sized from those dimensions,
 * and creates the view with FormPartSectView. Marks are then placed in instance coordinates while
 * the view is parked in CanvasWin.m_pView, and that field is reset to null before returning. An
 * early return leaves the field untouched.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制预制女儿墙-阴角-昂数不统一时，墙身底面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallUpViewForCornerBranch(Element pEle)
        {
            // The GetType equality test rejects subclasses as well as other element types, and the
            // cast below relies on it. A null element would throw here rather than return.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            float l = 0, d = 0;
            float w = 0;
            // The sizes come back by position. The third ref argument, named l here, is the one
            // the other methods call d or d1, and it is used as the wall length along instance X.
            // A false result ends the method before any view exists.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pIns, ref d, ref w, ref l))
            {
                return;//无此族类
            }
            string stName = "";
            // This must be set before marginDelt is computed below. marginDelt = 0.001 × 20 =
            // 0.02, so every 6 × marginDelt offset is 0.12 and every 5 × marginDelt padding is
            // 0.1.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            float hSpace = 0.15f;
            // Default bar diameter is 16, used when the vertical steel string does not yield a
            // type-9 cell. With 16 the bands below pick hSpace 0.174.
            sbyte nm = 16;
            short newLen = 2;
            TCell pLongReinDens1 = null, pLastRe = null;
            // On success SizeToStates loads the cell into Parameter.Density. Of those values, only
            // the diameter is carried forward, to choose hSpace.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref pLongReinDens1, ref pLastRe, ref newLen)
                && pLongReinDens1 != null && pLongReinDens1.GetCellType() == 9)
            {
                pLongReinDens1.SizeToStates();
                nm = TGsGlobal.WStates.Parameter.Density.diameter;
                short space1 = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte reinNum1 = TGsGlobal.WStates.Parameter.Density.type;
            }
            // Diameter bands: up to 12 gives 0.144, 13 to 14 gives 0.159, and anything larger
            // gives 0.174. hDist, the cut height, is half of this, for example 0.087 for the
            // default 16.
            if (nm <= 12)
            {
                hSpace = 0.144f;
            }
            else if (nm <= 14)
            {
                hSpace = 0.159f;
            }
            else
            {
                hSpace = 0.174f;
            }
            stName = "底面图";

            BoundingBoxXYZ boxXYZ = new BoundingBoxXYZ();
            Transform pTrans = pIns.GetTransform(), trans = Transform.Identity;
            // Negating both X and Y keeps Z and leaves the frame right-handed, since (−X)×(−Y) =
            // X×Y = Z. The frame is the instance frame turned 180° about its Z axis.
            trans.BasisX = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
            trans.BasisZ = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            trans.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            float hDist = 0.5f * hSpace;
            XYZ origPt = new XYZ();
            double x = 0, y = 0, z = 0;
            // The origin is the point at height hDist on the instance's own Z axis, mapped to
            // model space by the instance transform.
            TGraph.UserToDevice(hDist, ref z);
            origPt = new XYZ(0, 0, z);
            if (pTrans != null)
            {
                origPt = pTrans.OfPoint(origPt);
            }
            trans.Origin = origPt;// 转换坐标系原点
            boxXYZ.Transform = trans;//设置变换坐标系
            float dimDelt = 0.290f;
            float marginDelt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // z, y and x are reused here as half-sizes, not coordinates. The half-width along the
            // length is 0.5·l + 0.1 and the half-height is 0.39 + 0.1 = 0.49. The half-depth is
            // 0.5·(hSpace − 0.07), for example 0.052 when hSpace is 0.174. Min and Max mirror
            // these about the origin.
            TGraph.UserToDevice(0.5f * l + 5 * marginDelt, 0.1f + dimDelt + 5 * marginDelt, ref z, ref y);
            TGraph.UserToDevice(0.5f * (hSpace - 0.07f), ref x);

            boxXYZ.Min = new XYZ(-z, -y, -x);
            boxXYZ.Max = new XYZ(z, y, x);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-有拐角剖面图", stName, boxXYZ);
            // Holds the new view while the marks below are placed; it is cleared at the end of the
            // method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            // VIEW_DESCRIPTION is written only when the view exposes that parameter; otherwise the
            // step is skipped without error.
            Parameter pPar = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                pPar.Set("底面图");
            }
            this.SetSteelShowInView(pEle, pView, false);
            // Each MarkInter call passes two measured points and then the same two points moved 6
            // margins outward, +Y for this row. This top row sits one margin above 0.39, which is
            // the upper edge the vertical marks reach.
            float y1 = 0.1f + dimDelt + marginDelt;
            float z1 = hDist;
            float y2 = y1,
                z2 = z1;
            float x2 = -0.5f * l;
            float y22 = x2 + 0.06f;
            // The chain runs −l/2, +0.06, +0.075, then the fixed −0.865 and 0.635, then l/2 − 0.29
            // and l/2. For l = 2.4 that gives −1.2, −1.14, −1.065, −0.865, 0.635, 0.91, 1.2. The
            // points stay in increasing order only when l is at least 2.0.
            MarkInter(pTrans, pEle,
                       x2, y1, z1,
                       y22, y2, z2,
                       x2, y1 + 6 * marginDelt, z1,
                       y22, y2 + 6 * marginDelt, z2);
            // Each step starts where the previous one ended, so consecutive segments share an
            // endpoint.
            x2 = y22;
            y22 = x2 + 0.075f;
            MarkInter(pTrans, pEle,
                       x2, y1, z1,
                       y22, y2, z2,
                       x2, y1 + 6 * marginDelt, z1,
                       y22, y2 + 6 * marginDelt, z2);
            x2 = y22;
            y22 = -0.865f;
            MarkInter(pTrans, pEle,
                       x2, y1, z1,
                       y22, y2, z2,
                       x2, y1 + 6 * marginDelt, z1,
                       y22, y2 + 6 * marginDelt, z2);
            x2 = y22;
            y22 = 0.635f;
            MarkInter(pTrans, pEle,
                       x2, y1, z1,
                       y22, y2, z2,
                       x2, y1 + 6 * marginDelt, z1,
                       y22, y2 + 6 * marginDelt, z2);
            x2 = y22;
            y22 = 0.5f * l - 0.29f;
            MarkInter(pTrans, pEle,
                        x2, y1, z1,
                        y22, y2, z2,
                        x2, y1 + 6 * marginDelt, z1,
                        y22, y2 + 6 * marginDelt, z2);
            x2 = y22;
            y22 = 0.5f * l;
            MarkInter(pTrans, pEle,
                     x2, y1, z1,
                     y22, y2, z2,
                     x2, y1 + 6 * marginDelt, z1,
                     y22, y2 + 6 * marginDelt, z2);
            //H
            x2 = -0.5f * l - marginDelt;
            // Vertical marks sit one margin outside the left end. X stays fixed while Y runs −0.06
            // → 0.1 → 0.39, and the offset points move 6 margins further out in −X.
            y22 = x2;
            z1 = hDist;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.1f;
            MarkInter(pTrans, pEle,
                      x2, y1, z1,
                      y22, y2, z2,
                      x2 - 6 * marginDelt, y1, z1,
                      y22 - 6 * marginDelt, y2, z2);
            y1 = y2;
            y2 = y1 + dimDelt;
            MarkInter(pTrans, pEle,
                      x2, y1, z1,
                      y22, y2, z2,
                      x2 - 6 * marginDelt, y1, z1,
                      y22 - 6 * marginDelt, y2, z2);
            // The right end mirrors this with Y running −0.06 → 0 → 0.1, offset in +X.
            x2 = 0.5f * l + marginDelt;
            y22 = x2;
            z1 = hDist;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0;
            MarkInter(pTrans, pEle,
                      x2, y1, z1,
                      y22, y2, z2,
                      x2 + 6 * marginDelt, y1, z1,
                      y22 + 6 * marginDelt, y2, z2);
            y1 = y2;
            y2 = 0.1f;
            MarkInter(pTrans, pEle,
                      x2, y1, z1,
                      y22, y2, z2,
                      x2 + 6 * marginDelt, y1, z1,
                      y22 + 6 * marginDelt, y2, z2);
            // Cleared so the canvas no longer refers to this view once the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        public void DrawParapetWallDownViewForCornerBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float d = 0, h = 0, w = 0;
            // Here the ref order is h, w, d. d is the length along X (as l above), w is the height
            // along Z, and h is the extent along Y used by the first mark row.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pIns, ref h, ref w, ref d))
                return;
            string stName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            stName = "平面图";
            BoundingBoxXYZ boxXYZ = new BoundingBoxXYZ();
            Transform pTrans = pIns.GetTransform(), trans = Transform.Identity;
            // X is kept while Y and Z are negated. X×(−Y) = −Z, so the frame stays right-handed,
            // turned 180° about instance X.
            trans.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            trans.BasisZ = new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z);
            trans.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            // The cut plane sits 0.05 below w. z is later reused as a running X endpoint, but its
            // value here is first copied into y1, which is the Z of every mark.
            float x = 0, y = 0, z = w - 0.05f;
            double dx = 0, dy = 0, dz = 0;
            TGraph.UserToDevice(z, ref dz);
            XYZ origPt = new XYZ(dx, dy, dz);
            if (pTrans != null)
            {
                origPt = pTrans.OfPoint(origPt);
            }
            trans.Origin = origPt;// 转换坐标系原点
            boxXYZ.Transform = trans;//设置变换坐标系
            float marginDelt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            float dimDelt = 0.290f;
            // dx, dy and dz are overwritten with box half-sizes: 0.5·d + 0.12 along X, 0.39 + 0.12
            // along Y, and 0.05 on each side of the cut plane.
            TGraph.UserToDevice(0.5f * d + 6 * marginDelt, 0.1f + dimDelt + 6 * marginDelt, ref dx, ref dy);
            TGraph.UserToDevice(0.05f, ref dz);

            boxXYZ.Min = new XYZ(-dx, -dy, -dz);
            boxXYZ.Max = new XYZ(dx, dy, dz);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-有拐角剖面图", stName, boxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPar = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                pPar.Set("平面图");
            }
            this.SetSteelShowInView(pEle, pView, false);
            // In this method the MarkInter triples are (X, Y, Z) with Z held at y1. x1, x2 and z
            // are reused as X endpoints, and y2 and z1 as the row's Y.
            float x2 = -0.5f * d;
            // This first dimension row sits one margin beyond half of h; the rows below sit one
            // margin beyond 0.39.
            float y2 = 0.5f * h + marginDelt;
            float y1 = z;
            float x1 = 0.5f * d;
            float z1 = y2;
            MarkInter(pTrans, pEle,
                       x2, y2, y1,
                       x1, z1, y1,
                       x2, y2 + 6 * marginDelt, y1,
                       x1, z1 + 6 * marginDelt, y1);
            // The second row at 0.39 + margin repeats the bottom-view steps using d: −d/2, +0.06,
            // +0.075, then d/2 − 0.29 and d/2, without the two fixed points.
            y2 = 0.1f + dimDelt + marginDelt;
            z1=y2;
            x1 = -0.5f * d;
            z = x1 + 0.06f;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 + 6 * marginDelt, y1,
                       z, z1 + 6 * marginDelt, y1);
            x1 = z;
            z = x1 + 0.075f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, z1, y1,
                      x1, y2 + 6 * marginDelt, y1,
                      z, z1 + 6 * marginDelt, y1);
            x1 = z;
            z = 0.5f * d - 0.29f;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 + 6 * marginDelt, y1,
                       z, z1 + 6 * marginDelt, y1);
            x1 = z;
            z = 0.5f * d;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 + 6 * marginDelt, y1,
                       z, z1 + 6 * marginDelt, y1);
            // i_Wid is d/5 rounded to the nearest 0.05, because adding 0.5 before the int cast
            // rounds half up for positive d. For d = 2.4: 0.48 → 9.6 + 0.5 → 10 → 0.5, so i_W =
            // 0.2.
            float i_Wid = (int)(d / 5 * 1000 / 50 + 0.5f) * 50 * 0.001f;
            float i_W = i_Wid - 0.3f;
            // The lower row sits one margin below −0.06 and is offset downward. For d = 2.4 its
            // breakpoints are −1.2, −1.0, −0.88, 0.58, 0.7, 1.2.
            y2 = -0.06f - marginDelt;
            z1=y2;
            x1 = -0.5f * d;
            z = -0.5f * d + i_W;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 - 6 * marginDelt, y1,
                       z, z1 - 6 * marginDelt, y1);
            x1 = z;
            z = x1 + 0.12f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, z1, y1,
                      x1, y2 - 6 * marginDelt, y1,
                      z, z1 - 6 * marginDelt, y1);
            x1 = z;
            z = 0.5f * d - i_Wid - 0.12f;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 - 6 * marginDelt, y1,
                       z, z1 - 6 * marginDelt, y1);
            x1 = z;
            z = 0.5f * d - i_Wid;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 - 6 * marginDelt, y1,
                       z, z1 - 6 * marginDelt, y1);
            x1 = z;
            z = 0.5f * d;
            MarkInter(pTrans, pEle,
                       x1, y2, y1,
                       z, z1, y1,
                       x1, y2 - 6 * marginDelt, y1,
                       z, z1 - 6 * marginDelt, y1);
            //H
            x = -0.5f * d - marginDelt;
            // Vertical marks at both ends follow the bottom view and are offset outward in −X and
            // +X.
            x1 = x;
            z = x;
            z1 = z;
            y2 = -0.06f;
            float y22 = 0.1f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, y22, y1,
                      x1 - 6 * marginDelt, y2, y1,
                      z - 6 * marginDelt, y22, y1);
            y2 = y22;
            y22 = y2 + dimDelt;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, y22, y1,
                      x1 - 6 * marginDelt, y2, y1,
                      z - 6 * marginDelt, y22, y1);
            x = 0.5f * d + marginDelt;
            x1 = x;
            z = x;
            z1 = z;
            y2 = -0.06f;
            y22 = 0;
            MarkInter(pTrans, pEle,
                        x1, y2, y1,
                        z, y22, y1,
                        x1 + 6 * marginDelt, y2, y1,
                        z + 6 * marginDelt, y22, y1);
            y2 = y22;
            y22 = 0.1f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, y22, y1,
                      x1 + 6 * marginDelt, y2, y1,
                      z + 6 * marginDelt, y22, y1);
            // A third vertical pair sits one margin right of 0.5·d − i_Wid, which is 0.72 for d =
            // 2.4. It splits −0.06 → 0.1 at 0.02 and is offset in +X.
            x = 0.5f * d - i_Wid + marginDelt;
            x1 = x;
            z = x;
            z1 = z;
            y2 = -0.06f;
            y22 = 0.02f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, y22, y1,
                      x1 + 6 * marginDelt, y2, y1,
                      z + 6 * marginDelt, y22, y1);
            y2 = y22;
            y22 = 0.1f;
            MarkInter(pTrans, pEle,
                      x1, y2, y1,
                      z, y22, y1,
                      x1 + 6 * marginDelt, y2, y1,
                      z + 6 * marginDelt, y22, y1);
            // The tag is placed only when the second entry of m_pM2s is set. Its anchor is 0.08
            // past the end of the second lower segment (−0.8 for d = 2.4) and 0.16 up in Y, on the
            // cut plane.
            if (TEleSteelParapetWall.m_pM2s[1] != null)
            {
                x = -0.5f * d + i_W + 0.12f + 4 * marginDelt;
                y = 0 + 8 * marginDelt;
                z = y1;
                this.AddATag(pTrans, pView, TEleSteelParapetWall.m_pM2s[1], x, y, z, 800);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 绘制右侧立面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallRightViewForCornerBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float d1 = 0, h1 = 0, w1 = 0;
            // Same positional sizes: d1 is the length along X and w1 the height along Z.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pIns, ref h1, ref w1, ref d1))
                return;
            string stName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            stName = "右侧立面图";
            BoundingBoxXYZ boxXYZ = new BoundingBoxXYZ();
            Transform pTrans = pIns.GetTransform(), trans = Transform.Identity;
            // View X is −instance Y, view Y is instance Z, and view Z is −instance X. (−Y)×Z = −X,
            // so the frame is right-handed and instance height runs up the view.
            trans.BasisZ = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
            trans.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            trans.BasisX = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            float x = 0, y = 0, z = 0;
            double dx = 0, dy = 0, dz = 0;
            // dx and dy come from (0, 0), so the origin is the instance origin raised to
            // mid-height 0.5·w1.
            TGraph.UserToDevice(x, y, ref dx, ref dy);
            TGraph.UserToDevice(0.5f * w1, ref dz);
            XYZ origPt = new XYZ(dx, dy, dz);
            if (pTrans != null)
            {
                origPt = pTrans.OfPoint(origPt);
            }
            trans.Origin = origPt;// 转换坐标系原点
            boxXYZ.Transform = trans;//设置变换坐标系

            float marginDelt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            float dimDelt = 0.290f;
            // Min and Max place the half-sizes into the rotated frame. View X (instance Y) uses
            // dy, 0.39 + 0.1, and view Y (instance Z) uses dz, 0.5·w1 + 0.24. View Z (instance X)
            // uses dx, 0.5·d1 + 0.1, so the box depth spans the whole length about X = 0.
            TGraph.UserToDevice(0.5f * d1 + 5 * marginDelt, 0.1f + dimDelt + 5 * marginDelt, ref dx, ref dy);
            TGraph.UserToDevice(0.5f * w1 + 0.14f + 5 * marginDelt, ref dz);

            boxXYZ.Min = new XYZ(-dy, -dz, -dx);
            boxXYZ.Max = new XYZ(dy, dz, dx);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-有拐角剖面图", stName, boxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pPar = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                pPar.Set("右侧立面图");
            }
            pView.DisplayStyle = DisplayStyle.HLR;
            this.SetSteelShowInView(pEle, pView, false);
            // Marks here are instance (X, Y, Z) with X held at 0; x and y2 carry the Y endpoints
            // and y1 and z1 carry Z. The first row lies one margin below Z = 0, is offset 6 more
            // margins down, and steps Y through −0.06, 0, 0.1 and 0.39.
            float x1 = 0,
               y1 = -marginDelt;
            float x2 = x1;
            float y2 = x,
                z1 = y1;
            x = -0.06f;
            y2 = 0;
            MarkInter(pTrans, pEle,
                      x1, x, y1,
                      x2, y2, z1,
                      x1, x, y1 - 6 * marginDelt,
                      x2, y2, z1 - 6 * marginDelt);
            x = 0;
            y2 = 0.1f;
            MarkInter(pTrans, pEle,
                    x1, x, y1,
                    x2, y2, z1,
                    x1, x, y1 - 6 * marginDelt,
                    x2, y2, z1 - 6 * marginDelt);
            x = y2;
            y2 = x + dimDelt;
            MarkInter(pTrans, pEle,
                    x1, x, y1,
                    x2, y2, z1,
                    x1, x, y1 - 6 * marginDelt,
                    x2, y2, z1 - 6 * marginDelt);
            x1 = 0;
            // The top row sits two margins above w1 and spans Y −0.06 to 0.1 in one step, offset
            // upward.
            y1 = w1 + 2 * marginDelt;
            x2 = x1;
            z1 = y1;
            x = -0.06f;
            y2 = 0.1f;

            MarkInter(pTrans, pEle,
                    x1, x, y1,
                    x2, y2, z1,
                    x1, x, y1 + 6 * marginDelt,
                    x2, y2, z1 + 6 * marginDelt);
            // The column one margin outside Y = −0.06 measures height, Z 0 → 0.45 → 0.51 → w1, and
            // is offset in −Y.
            x1 = 0;
            x2 = x1;
            x = -0.06f - marginDelt;
            y2 = x;
            y1 = 0;
            z1 = 0.45f;
            MarkInter(pTrans, pEle,
                     x1, x, y1,
                     x2, y2, z1,
                     x1, x - 6 * marginDelt, y1,
                     x2, y2 - 6 * marginDelt, z1);
            y1 = z1;
            z1 = y1 + 0.06f;
            MarkInter(pTrans, pEle,
                     x1, x, y1,
                     x2, y2, z1,
                     x1, x - 6 * marginDelt, y1,
                     x2, y2 - 6 * marginDelt, z1);
            y1 = z1;
            z1 = w1;
            MarkInter(pTrans, pEle,
                     x1, x, y1,
                     x2, y2, z1,
                     x1, x - 6 * marginDelt, y1,
                     x2, y2 - 6 * marginDelt, z1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 绘制左侧立面图-阴角-昂数不统一时，墙身平面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallLeftViewForCornerBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float d1 = 0, h1 = 0, w1 = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pIns, ref h1, ref w1, ref d1))
                return;
            string stName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            stName = "左侧立面图";
            BoundingBoxXYZ boxXYZ = new BoundingBoxXYZ();
            Transform pTrans = pIns.GetTransform(), trans = Transform.Identity;
            // View X is instance Y, view Y is instance Z and view Z is instance X, the reverse of
            // the right view. Y×Z = X keeps the frame right-handed.
            trans.BasisZ = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            trans.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            trans.BasisX = new XYZ(pTrans.BasisY.X, pTrans.BasisY.Y, pTrans.BasisY.Z);
            // The origin is at the wall's −X end, X = −0.5·d1, at mid-height. dx is later
            // overwritten with the half-depth, so the box extends 0.5·d1 + 0.1 both ways from that
            // end.
            float x = -0.5f * d1, y = 0, z = 0;
            double dx = 0, dy = 0, dz = 0;
            TGraph.UserToDevice(x, y, ref dx, ref dy);
            TGraph.UserToDevice(0.5f * w1, ref dz);
            XYZ origPt = new XYZ(dx, dy, dz);
            if (pTrans != null)
            {
                origPt = pTrans.OfPoint(origPt);
            }
            trans.Origin = origPt;// 转换坐标系原点
            boxXYZ.Transform = trans;//设置变换坐标系

            float marginDelt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            float dimDelt = 0.290f;
            TGraph.UserToDevice(0.5f * d1 + 5 * marginDelt, 0.1f + dimDelt + 5 * marginDelt, ref dx, ref dy);
            TGraph.UserToDevice(0.5f * w1 + 0.14f + 5 * marginDelt, ref dz);

            boxXYZ.Min = new XYZ(-dy, -dz, -dx);
            boxXYZ.Max = new XYZ(dy, dz, dx);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-有拐角剖面图", stName, boxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pPar = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                pPar.Set("左侧立面图");
            }
            pView.DisplayStyle = DisplayStyle.HLR;
            this.SetSteelShowInView(pEle, pView, false);
            // x1 captures −0.5·d1 before x is reused as a Y value, so both marks sit at that end.
            // The first row spans Y −0.06 → 0.39 in one step, one margin below Z = 0.
            float x1 = x,
               y1 = -marginDelt;
            float x2 = x1;
            float y2 = 0.1f + dimDelt,
                z1 = y1;
            x = -0.06f;
            MarkInter(pTrans, pEle,
                      x1, x, y1,
                      x2, y2, z1,
                      x1, x, y1 - 6 * marginDelt,
                      x2, y2, z1 - 6 * marginDelt);
            // The height column runs Z 0 → w1 in one step, one margin outside Y = −0.06, and is
            // offset in −Y.
            x1 = -0.5f * d1;
            x2 = x1;
            x = -0.06f - marginDelt;
            y2 = x;
            y1 = 0;
            z1 = w1;
            MarkInter(pTrans, pEle,
                     x1, x, y1,
                     x2, y2, z1,
                     x1, x - 6 * marginDelt, y1,
                     x2, y2 - 6 * marginDelt, z1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

    }
}

/*
 * Builds three orthographic drawing views of one precast beam-wall family instance with a single
 * opening: a view from below (仰视图), a view from above (俯视图) and a side view (右视图), each then
 * dimensioned. Each method reads the element's sizes through the TGsGlobal.States.GraphGroup
 * getters, derives a view frame from the instance transform, sizes a symmetric section box,
 * creates the view with FormPartSectView and turns steel display off through SetSteelShowInView.
 * Dimensions are added with MarkInter in instance-local coordinates, with the instance transform
 * passed along. The methods share CanvasWin state: proportion is forced to 20, and m_pView holds
 * the new view while dimensions are added and is reset to null at the end. TEleSteelBeamWall
 * static fields supply extra margins, a height and the two elements tagged in the view from above.
 */
using System.Windows.Media.TextFormatting;
using System.Windows;
using HtmlAgilityPack;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        // 绘制预制梁墙上的一个孔的仰视图,输入一个族实例
        public void DrawBeamWallUpViewForOneHole( Autodesk.Revit.DB.Element pEle )
        {
            // Exact type match, so a FamilyInstance subclass is rejected too; pEle must not be
            // null because GetType is called on it.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            var flyins = ( Autodesk.Revit.DB.FamilyInstance )pEle;
            float fBeamLen = 0.0f;
            float fBeamH =fBeamLen;
            float fBeamB = fBeamLen;
            // The three sizes come back by reference; on false the method returns before any
            // CanvasWin state is changed or any view is made.
            if ( !TGsGlobal.States.GraphGroup.GetPreBeamWallSize(flyins, ref fBeamB, ref fBeamH, ref fBeamLen ))
                return;

            // These literals stay in effect wherever GetPreBeamWallOtherSize leaves a value unset,
            // since its return value is ignored.
            float fWallDB = 0.100f;
            float fLStretchLen = 0.06f;
            float fRStretchLen = 0.10f;
            float fUStretchLen = 0.10f;
            float fDStretchLen = 0.10f;
            float fL0 = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(flyins, ref fWallDB, ref fLStretchLen, ref fRStretchLen, ref fUStretchLen,ref fDStretchLen, ref fL0);
            
            float fPHoleTop = 0.0f;
            float fPHoleLen =fPHoleTop;
            float fPHoleH = fPHoleTop;
            float fPHoleLeft = fPHoleTop;
            // Hole sizes start at zero and keep it if not filled; in this view only fPHoleTop is
            // read, for the cut height and the box depth.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(flyins, ref fPHoleLeft, ref fPHoleTop, ref fPHoleH, ref fPHoleLen);

            float fL1 = 0.065f,fL2 = 0.15f,fpHoleH = 0.26f,fpHoleTop  = 0.17f;
            // fpHoleH, the only window-span value read in this view, is used only behind a
            // bHasWinSpan test, so its literal matters only when a span is reported.
            bool bHasWinSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(flyins, ref fL1, ref fL2, ref fpHoleH, ref fpHoleTop);

            string strView = "";



            // Set before MxlBeamStretchLen is derived, so the spacing unit in this method is
            // always 0.001 × 20 = 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            strView = "仰视图";

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform trans = flyins.GetTransform();

            // 这里生成视图的变换，用两个面对面的全局坐标选型再叠加生成一个视图的坐标系，
            // r = a * b,其中a=(X1, Y1, Z1), X1 = (1, 0, 0), Y1 = (0, 1, 0), Z1 = (0, 0, 1)
            // b = (X2, Y2, Z2) 这个右边是应用到该视图对象的3个方向的向量
            Transform newTrans = Transform.Identity;
            // View X and Y are the instance X and Y reversed while Z is kept; (−X)×(−Y) = Z, so
            // the frame stays right-handed.
            newTrans.BasisX = new XYZ(-trans.BasisX.X, -trans.BasisX.Y,-trans.BasisX.Z);
            newTrans.BasisZ = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            newTrans.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            // 视图的原点还是需要找生成过族里面的模型的实例的一个点
            float y;
            // ii counts whole 0.300 steps in fPHoleTop after removing two fWallDB; any result
            // below 1 is raised to 1. Example: fPHoleTop 1.0, fWallDB 0.1 gives 0.8 / 0.3 = 2.67,
            // so ii = 2.
            int ii = (int)((fPHoleTop - fWallDB * 2.0f) / 0.300f);
            if (ii < 1)
                ii = 1;
            // Cut height: with fPHoleTop 1.0 and ii 2, y = 0.5 − 0.15 + 0.15 = 0.5; with ii 1 it
            // is half of fPHoleTop plus 0.15.
            y = 0.5f * fPHoleTop - 0.5f * (ii-1) * 0.300f + 0.5f * 0.300f;
            double aa =  0.0;
            double bb = 0.0;
            double cc = 0.0;
            // Only the height is converted; the origin lies on the instance's local Z axis at
            // height y and is moved into model space by trans.OfPoint.
            UserToDevice(y, ref cc);
            XYZ xyz = new XYZ(aa, bb, cc);
            if (trans != null)
            {
                xyz = trans.OfPoint(xyz);
            }
            newTrans.Origin = xyz;

            box.Transform = newTrans;
            // Spacing unit for box margins and dimension-line offsets; 0.02 here, so each 6×
            // offset below is 0.12.
            float MxlBeamStretchLen = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box margin beyond each beam end uses the larger of the two TEleSteelBeamWall
            // lengths.
            float fLRStretchLen = TEleSteelBeamWall.m_fLeftRightLen;
            if (fLRStretchLen < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                fLRStretchLen = TEleSteelBeamWall.m_fBottomStretchLen;
            }

            // aa and bb are reused as half extents: aa along the length, bb across the width,
            // widened by fpHoleH when a span exists. Example: fBeamLen 3.0, fLRStretchLen 0.2
            // gives 1.5 + 0.2 + 0.1 = 1.8 before conversion.
            if (bHasWinSpan)
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 5.0f* MxlBeamStretchLen,
                           0.5f * fBeamB + fpHoleH + 6.0f * MxlBeamStretchLen, ref aa, ref bb);
            }
            else
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 5.0f * MxlBeamStretchLen,
                            0.5f * fBeamB + 6.0f * MxlBeamStretchLen, ref aa, ref bb);
            }


            // Half depth of the box is 0.15, or with a span the distance from y up to fPHoleTop
            // when larger, e.g. fPHoleTop 1.0 and y 0.5 give 0.5.
            var zLength = 0.5f * 0.300f;
            if (bHasWinSpan == true)
            {
                if (zLength < fPHoleTop - y)
                    zLength = fPHoleTop - y;
            }
            UserToDevice(zLength, ref cc);
            // Min and Max are symmetric about the origin set above, in the box's own frame.
            box.Min = new XYZ(-aa, -bb, -cc);
            box.Max = new XYZ(aa, bb, cc);
            // The new view is kept in CanvasWin.m_pView while the dimension calls below run and is
            // cleared at the end of the method.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strView, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            // 设置视图属性名称
            Parameter p1 = pView.get_Parameter(BuiltInParameter.VIEWER_PART_VISIBILITY);
            if (p1 != null)
            {
                // The view's label string goes into this parameter when the view exposes it; a
                // missing parameter is skipped.
                p1.Set("仰视图");
            }


            // 设置墙以内不可见
            SetSteelShowInView(pEle, pView, false);

            // 根据结构图，在图2-1上面标注端部的各孔距
            float x1, y1, x2, y2, z;
            // First chain runs along the length just outside the −B/2 face at the cut height: an
            // fRStretchLen end piece, the middle, and another fRStretchLen end piece, together
            // −L/2 to L/2.
            y1 = y2 = -0.5f * fBeamB - MxlBeamStretchLen;
            z = y;
            x1 = -0.5f*fBeamLen;
            x2 = x1 + fRStretchLen;
            // Arguments are the two measured points followed by the two dimension-line points,
            // here pushed 6 units further out in −y.
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 - 6.0f * MxlBeamStretchLen, z, x2,
                y2 - 6.0f * MxlBeamStretchLen, z, null);
            x1 = x2;
            x2 = 0.5f * fBeamLen - fRStretchLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 - 6.0f * MxlBeamStretchLen, z, x2,
               y2 - 6.0f * MxlBeamStretchLen, z, null);
            x1 = x2;
            x2 = 0.5f*fBeamLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 - 6.0f * MxlBeamStretchLen, z, x2,
               y2 - 6.0f * MxlBeamStretchLen, z, null);

            // ij counts points at 0.300 spacing between the fRStretchLen end pieces; the −0.001
            // stops an exact multiple from adding a point. Example: fBeamLen 3.0, fRStretchLen 0.1
            // gives 2.8 / 0.3 = 9.33, so ij = 10.
            int ij = (int)((fBeamLen - fRStretchLen * 2.0f) / 0.300f - 0.001f) + 1;
            if (ij < 1)
                ij = 1;
            // Leftover length is split evenly over both ends: (2.8 − 9 × 0.3) / 2 = 0.05 in the
            // example, so the outermost points sit at ±1.35, which is ±0.5 × (ij − 1) × 0.3.
            float fLeftL = fBeamLen - 2.0f * fRStretchLen - (ij - 1) * 0.300f;
            fLeftL = fLeftL / 2.0f;
            // 左边端部的最后两个
            x1 = 0.5f * fBeamLen - fLeftL - fRStretchLen;
            y1 = y2 = 0.5f * fBeamB + MxlBeamStretchLen;
            z = -MxlBeamStretchLen;
            x2 = 0.5f * fBeamLen;
            // Chain on the +B/2 side at height −0.02 starts with the +x end piece; with ij 1 the
            // loop is skipped and x1 is 0, so the length is shown as two halves.
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 + 6.0f * MxlBeamStretchLen, z, x2,
                y2 + 6.0f * MxlBeamStretchLen, z, null);
            // Each pass steps x1 one 0.300 spacing toward −x, from 1.35 down to −1.35 after ij − 1
            // passes in the example.
            for (int iii = 1; iii < ij; iii++)
            {
                x2 = x1;
                x1 = 0.5f * (ij - 1) * 0.300f - 0.300f * iii;
                MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 + 6.0f * MxlBeamStretchLen, z, x2,
                y2 + 6.0f * MxlBeamStretchLen, z, null);
            }
            x2 = x1;
            // Closing piece from the last point out to the −L/2 end.
            x1 = -0.5f * fBeamLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 + 6.0f * MxlBeamStretchLen, z, x2,
                y2 + 6.0f * MxlBeamStretchLen, z, null);


            //左边窗孔宽的标注
            x1 = -(0.5f * fBeamLen + MxlBeamStretchLen + TEleSteelBeamWall.m_fLeftRightLen);
            z = y;
            x2 = x1;
            y1 = -0.5f * fBeamB;
            y2 = 0.5f * fBeamB;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 - 6.0f * MxlBeamStretchLen, y1, z, x2 - 6.0f * MxlBeamStretchLen, y2, z, null);
            // The 0.001 threshold treats a near-zero span height as absent, so no zero-length
            // piece is added below the −B/2 face.
            if (bHasWinSpan && fpHoleH > 0.001f)
            {
                y1 = -0.5f * fBeamB - fpHoleH;
                y2 = -0.5f * fBeamB;
                MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 - 6.0f * MxlBeamStretchLen, y1, z, x2 - 6.0f * MxlBeamStretchLen, y2, z, null);
            }
            // 最右侧各孔位置的标注
            x1 = 0.5f * fBeamLen + MxlBeamStretchLen + TEleSteelBeamWall.m_fLeftRightLen;
            z = y;
            x2 = x1;
            y1 = -0.5f * fBeamB;
            // Past the +x end the width is split into fLStretchLen at each face and the middle
            // between them.
            y2 = y1 + fLStretchLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 + 6.0f * MxlBeamStretchLen, y1, z, x2 + 6.0f * MxlBeamStretchLen, y2, z, null);
            y1 = y2;
            y2 = 0.5f * fBeamB - fLStretchLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 + 6.0f * MxlBeamStretchLen, y1, z, x2 + 6.0f * MxlBeamStretchLen, y2, z, null);
            y1 = y2;
            y2 = 0.5f * fBeamB;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 + 6.0f * MxlBeamStretchLen, y1, z, x2 + 6.0f * MxlBeamStretchLen, y2, z, null);



            // m_pView is set only for the span of this method; the early returns above happen
            // before it is set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;


        }



        // 绘制预制梁墙上的一个孔的俯视图,输入一个族实例
        public void DrawBeamWallDownViewForOneHole(Autodesk.Revit.DB.Element pEle)
        {
            // Same exact-type check and size reads as the view from below; a failed size read
            // returns before any state is changed.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            var flyins = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fBeamLen = 0.0f;
            float fBeamH = fBeamLen;
            float fBeamB = fBeamLen;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(flyins, ref fBeamB, ref fBeamH, ref fBeamLen))
                return;

            float fWallDB = 0.100f;
            float fLStretchLen = 0.06f;
            float fRStretchLen = 0.10f;
            float fUStretchLen = 0.10f;
            float fDStretchLen = 0.10f;
            float fL0 = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(flyins, ref fWallDB, ref fLStretchLen, ref fRStretchLen, ref fUStretchLen, ref fDStretchLen, ref fL0);

            float fPHoleTop = 0.0f;
            float fPHoleLen = fPHoleTop;
            float fPHoleH = fPHoleTop;
            float fPHoleLeft = fPHoleTop;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(flyins, ref fPHoleLeft, ref fPHoleTop, ref fPHoleH, ref fPHoleLen);

            float fL1 = 0.065f, fL2 = 0.15f, fpHoleH = 0.26f, fpHoleTop = 0.17f;
            bool bHasWinSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(flyins, ref fL1, ref fL2, ref fpHoleH, ref fpHoleTop);

            string strView = "";



            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            strView = "俯视图";




            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform trans = flyins.GetTransform();

            // 这里生成视图的变换，用两个面对面的全局坐标选型再叠加生成一个视图的坐标系，
            // r = a * b,其中a=(X1, Y1, Z1), X1 = (1, 0, 0), Y1 = (0, 1, 0), Z1 = (0, 0, 1)
            // b = (X2, Y2, Z2) 这个右边是应用到该视图对象的3个方向的向量
            Transform newTrans = Transform.Identity;
            // Instance X is kept while Y and Z are reversed; X×(−Y) = −Z, so the frame stays
            // right-handed.
            newTrans.BasisX = new XYZ(trans.BasisX.X, trans.BasisX.Y, trans.BasisX.Z);
            newTrans.BasisZ = new XYZ(-trans.BasisZ.X, - trans.BasisZ.Y, -trans.BasisZ.Z);
            newTrans.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            // 视图的原点还是需要找生成过族里面的模型的实例的一个点
            float xxx, yyy;
           
            xxx = yyy = 0.0f;
            // zzz, fBeamH plus half of m_fBeamH, is the origin height and also the height of every
            // dimension and tag below.
            float zzz = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            double aa = 0.0;
            double bb = 0.0;
            double cc = 0.0;
            
            // Here aa carries the converted height and becomes the origin's Z, while bb and cc
            // stay zero for X and Y.
            UserToDevice(zzz, ref aa);
            XYZ xyz = new XYZ(bb, cc, aa);
            if (trans != null)
            {
                xyz = trans.OfPoint(xyz);
            }
            newTrans.Origin = xyz;


            box.Transform = newTrans;

            float MxlBeamStretchLen = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fLRStretchLen = TEleSteelBeamWall.m_fLeftRightLen;
            if (fLRStretchLen < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                fLRStretchLen = TEleSteelBeamWall.m_fBottomStretchLen;
            }


            // bb is the half length and cc the half width in this view, with 10-unit margins (0.2)
            // instead of the 5 and 6 used from below.
            if (bHasWinSpan)
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 10.0f * MxlBeamStretchLen,
                           0.5f * fBeamB + fpHoleH + 10.0f * MxlBeamStretchLen, ref bb, ref cc);
            }
            else
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 10.0f * MxlBeamStretchLen,
                            0.5f * fBeamB + 10.0f * MxlBeamStretchLen, ref bb, ref cc);
            }


            // Half depth is half of m_fBeamH, so the box spans m_fBeamH centred on zzz in its own
            // frame.
            UserToDevice(0.5f * TEleSteelBeamWall.m_fBeamH, ref aa);
            box.Min = new XYZ(-bb, -cc, -aa);
            box.Max = new XYZ(bb, cc, aa);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strView, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            // 设置视图属性名称
            Parameter p1 = pView.get_Parameter(BuiltInParameter.VIEWER_PART_VISIBILITY);
            if (p1 != null)
            {
                p1.Set("俯视图");
            }


            // 设置墙以内钢筋不可见
            SetSteelShowInView(pEle, pView, false);

            // 根据结构图，在图2-1上面标注端部的各孔距
            float x1, y1, x2, y2;
            x1 = (-0.5f * fBeamLen);
            x2 =(0.5f * fBeamLen);
            // Two overall-length dimensions, −L/2 to L/2, on the +B/2 side at 3 units and 1 unit
            // beyond the face.
            y1 = y2 = 0.5f * fBeamB + MxlBeamStretchLen + 2.0f * MxlBeamStretchLen;
            float z = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 + 6.0f * MxlBeamStretchLen, z, x2, y2 + 6.0f * MxlBeamStretchLen, z, null);
            x1 = (-0.5f * fBeamLen);
            x2 = (0.5f * fBeamLen);
            y1 = y2 = 0.5f * fBeamB + MxlBeamStretchLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 + 6.0f * MxlBeamStretchLen, z, x2 , y2 + 6.0f * MxlBeamStretchLen, z, null);
            // 各孔的位置
            float backD = -fPHoleLen * fPHoleH * (-0.5f * fBeamLen + fPHoleLeft + 0.5f * fPHoleH) / (fBeamH * fBeamLen - fPHoleH * fPHoleLen);
            float leftD, rightD;
            // Compares the margin left of the opening with the margin right of it; the larger side
            // gets half its margin and the other side is solved so both points straddle backD,
            // with ties going to the else branch.
            if (fPHoleLeft > fBeamLen - fPHoleLeft - fPHoleH)
            {
                // Half the left margin, rounded to a multiple of 0.05 by (int)(v × 20 + 0.5) ×
                // 0.05; the cast rounds half up for positive values but truncates negative values
                // toward zero.
                leftD = 0.5f * fPHoleLeft;
                leftD = (int)(leftD * 1000.0 / 50.0 + 0.5);
                leftD = leftD * 50;
                leftD = leftD * 0.001f;
                // rightD makes (opening left edge − leftD) and (opening right edge + rightD)
                // average to backD, then is rounded the same way, which can move the midpoint off
                // backD.
                rightD = 2.0f * backD - (-0.5f * fBeamLen + fPHoleLeft - leftD) - (-0.5f * fBeamLen + fPHoleLeft + fPHoleH);
                rightD = (int)(rightD * 1000.0 / 50.0 + 0.5);
                rightD = rightD * 50;
                rightD = rightD * 0.001f;
            }
            else
            {
                rightD = 0.5f * (fBeamLen - fPHoleLeft - fPHoleH);
                rightD = (int)(rightD * 1000.0 / 50.0 + 0.5);
                rightD = rightD * 50;
                rightD = rightD * 0.001f;
                // Mirror of the other branch. Example: margins 1.2 and 1.4 give rightD 0.7 and a
                // right point of 0.8; leftD = −(0.014 − 0.8 + 0.3) ≈ 0.486, rounded to 0.50, so
                // the left point is −0.8.
                leftD = -(2.0f * backD - (-0.5f * fBeamLen + fPHoleLeft + fPHoleH + rightD) - (-0.5f * fBeamLen + fPHoleLeft));
                leftD = (int)(leftD * 1000.0 / 50.0 + 0.5);
                leftD = leftD * 50;
                leftD = leftD * 0.001f;
            }
            // From here leftD and rightD are absolute x positions rather than offsets from the
            // opening edges.
            leftD = -0.5f * fBeamLen + fPHoleLeft - leftD;
            rightD = -0.5f * fBeamLen + fPHoleLeft + fPHoleH + rightD ;
            x1 = -0.5f * fBeamLen ;
            y1 = -0.5f * fBeamB - MxlBeamStretchLen;
            y2 = y1;
            x2 = leftD;
            z = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            // Margin dimensions below the −B/2 face, −L/2 to leftD and rightD to L/2; −1.5 to −0.8
            // and 0.8 to 1.5 in the example.
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1  - 6.0f * MxlBeamStretchLen, z, x2,
               y2 - 6.0f * MxlBeamStretchLen, z, null);
            x1 = rightD;
            x2 = 0.5f * fBeamLen;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1, y1 - 6.0f * MxlBeamStretchLen, z, x2,
               y2 - 6.0f * MxlBeamStretchLen, z, null);

            // Width B past the +x end, one unit plus half of m_fBottomStretchLen out, with the
            // span height added beneath it when present.
            x1 = 0.5f * fBeamLen + MxlBeamStretchLen + 0.5f * TEleSteelBeamWall.m_fBottomStretchLen;
            x2 = x1;
            z = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            y1 =-0.5f * fBeamB;
            y2 = 0.5f * fBeamB;

            MarkInter(trans, pEle, x1, y1, z, x2, y2, z,x1 + 6.0f * MxlBeamStretchLen,y1,z, x2 + 6.0f * MxlBeamStretchLen,y2, z, null);
            if (bHasWinSpan && fpHoleH > 0.001f)
            {
                y1 = -0.5f * fBeamB - fpHoleH;
                y2 = -0.5f * fBeamB;
               
                MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 + 6.0f * MxlBeamStretchLen,y1, z, x2 + 6.0f * MxlBeamStretchLen,y2, z, null);
            }

            // Past the −x end, at m_fBottomStretchLen, the width is split at y = 0 into two
            // halves.
            x1 = -0.5f * fBeamLen  - TEleSteelBeamWall.m_fBottomStretchLen;
            y1 = -0.5f * fBeamB;
            x2 = x1 ;
            z = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            y2 = 0f;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 - 6.0f * MxlBeamStretchLen,y1,z,x2- 6.0f * MxlBeamStretchLen,y2,z, null);
            y1 = y2;
            y2 = 0.5f * fBeamB ;
            MarkInter(trans, pEle, x1, y1, z, x2, y2, z, x1 - 6.0f * MxlBeamStretchLen, y1, z, x2 - 6.0f * MxlBeamStretchLen, y2, z, null);


            // Each of the first two m_pMJ1s entries, when set, is tagged 0.15 inside its margin
            // point, 3 units outside the −B/2 face at height zzz; the array must hold at least two
            // entries.
            if (TEleSteelBeamWall.m_pMJ1s[0] != null)
            {
                xxx = leftD + 0.15f;
                yyy = -0.5f * fBeamB - 3.0f * MxlBeamStretchLen;
                AddATag(trans, pView, (Autodesk.Revit.DB.Element) TEleSteelBeamWall.m_pMJ1s[0], xxx, yyy, zzz, 800);
            }
            if (TEleSteelBeamWall.m_pMJ1s[1] != null)
            {
                xxx = rightD -0.15f;
                yyy = -0.5f * fBeamB - 3.0f * MxlBeamStretchLen;
                AddATag(trans, pView, (Autodesk.Revit.DB.Element)TEleSteelBeamWall.m_pMJ1s[1], xxx, yyy, zzz, 800);
            }

            // Cleared after the tags, the last step that uses the view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }



        // 绘制预制梁墙上的一个孔的右视图,输入一个族实例
        public void DrawBeamWallRightViewForOneHole(Autodesk.Revit.DB.Element pEle)
        {
            // Same type check and size reads; this view also reads fUStretchLen, fDStretchLen,
            // fL0, fL1 and fL2 for its chains.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            var flyins = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fBeamLen = 0.0f;
            float fBeamH = fBeamLen;
            float fBeamB = fBeamLen;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(flyins, ref fBeamB, ref fBeamH, ref fBeamLen))
                return;

            float fWallDB = 0.100f;
            float fLStretchLen = 0.06f;
            float fRStretchLen = 0.10f;
            float fUStretchLen = 0.10f;
            float fDStretchLen = 0.10f;
            float fL0 = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(flyins, ref fWallDB, ref fLStretchLen, ref fRStretchLen, ref fUStretchLen, ref fDStretchLen, ref fL0);

            float fPHoleTop = 0.0f;
            float fPHoleLen = fPHoleTop;
            float fPHoleH = fPHoleTop;
            float fPHoleLeft = fPHoleTop;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(flyins, ref fPHoleLeft, ref fPHoleTop, ref fPHoleH, ref fPHoleLen);

            float fL1 = 0.065f, fL2 = 0.15f, fpHoleH = 0.26f, fpHoleTop = 0.17f;
            bool bHasWinSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(flyins, ref fL1, ref fL2, ref fpHoleH, ref fpHoleTop);

            string strView = "";



            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            strView = "右视图";




            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform trans = flyins.GetTransform();

            // 这里生成视图的变换，用两个面对面的全局坐标选型再叠加生成一个视图的坐标系，
            // r = a * b,其中a=(X1, Y1, Z1), X1 = (1, 0, 0), Y1 = (0, 1, 0), Z1 = (0, 0, 1)
            // b = (X2, Y2, Z2) 这个右边是应用到该视图对象的3个方向的向量
            Transform newTrans = Transform.Identity;
            // View X is instance −Y, view Y is instance Z and view Z is instance −X; (−Y)×Z = −X,
            // so the frame is right-handed and the view plane crosses the length.
            newTrans.BasisZ = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            newTrans.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            newTrans.BasisX = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            // 视图的原点还是需要找生成过族里面的模型的实例的一个点
            float xxx= 0.0f, yyy=0.0f;
            // Origin height is half of fBeamH plus m_fBeamH, with x and y left at zero.
            float zzz = 0.5f *(fBeamH + TEleSteelBeamWall.m_fBeamH);
            double aa = 0.0;
            double bb = 0.0;
            double cc = 0.0;
          
            // The zero x and y go into bb and cc and the height into aa, placed as the origin's X,
            // Y and Z.
            UserToDevice(xxx, yyy, ref bb, ref cc);
            UserToDevice(zzz, ref aa);
            XYZ xyz = new XYZ(bb, cc, aa);
            if (trans != null)
            {
                xyz = trans.OfPoint(xyz);
            }
            newTrans.Origin = xyz;


            box.Transform = newTrans;

            float MxlBeamStretchLen = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Unlike the other two views, the end margin is m_fLeftRightLen alone, not raised to
            // m_fBottomStretchLen.
            float fLRStretchLen = TEleSteelBeamWall.m_fLeftRightLen;
            // aa is the half length, which becomes the box depth, and bb the half width with
            // 10-unit margins.
            if (bHasWinSpan)
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 5.0f * MxlBeamStretchLen,
                           0.5f * fBeamB + fpHoleH  + 10.0f * MxlBeamStretchLen, ref aa, ref bb);
            }
            else
            {
                // 把实际长度转为出图长度
                UserToDevice(0.5f * fBeamLen + fLRStretchLen + 5.0f * MxlBeamStretchLen,
                            0.5f * fBeamB + 10.0f * MxlBeamStretchLen, ref aa, ref bb);
            }

            // cc is the half height: half of fBeamH plus m_fBeamH, plus 5 units.
            UserToDevice(0.5f *(fBeamH + TEleSteelBeamWall.m_fBeamH) + 5.0f * MxlBeamStretchLen, ref cc);
            // Ordered (bb, cc, aa) to match the frame: width on view X, height on view Y, length
            // on view Z.
            box.Min = new XYZ(-bb, -cc, -aa);
            box.Max = new XYZ(bb, cc, aa);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strView, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // 设置视图属性名称
            Parameter p1 = pView.get_Parameter(BuiltInParameter.VIEWER_PART_VISIBILITY );
            if (p1 != null)
            {
                p1.Set("右视图");
            }

            pView.DisplayStyle = DisplayStyle.HLR;


            // 设置墙以内钢筋不可见
            SetSteelShowInView(pEle, pView, false);


            // 根据结构图，在图2-1上面标注端部的各孔距
            float x1, x2, y1, y2, z1, z2;
            x1 = x2 =xxx;
            y1 =  -0.5f * fBeamB;
            y2 =  0.5f * fBeamB - fUStretchLen ;
            z1 = z2 = -MxlBeamStretchLen;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6.0f * MxlBeamStretchLen, x2, y2,
                z2 - 6.0f * MxlBeamStretchLen, null);
            y1 = y2;
            y2 = 0.5f * fBeamB;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6.0f * MxlBeamStretchLen, x2, y2,
                z2 - 6.0f * MxlBeamStretchLen, null);

            if (bHasWinSpan && fpHoleH > 0.001f)
            {
                y1 = -0.5f * fBeamB - fpHoleH;
                y2 = -0.5f * fBeamB;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6.0f * MxlBeamStretchLen, x2, y2, z2 - 6.0f * MxlBeamStretchLen, null);
            }
            x1 = x2 =xxx;
            y1 = 0.5f * fBeamB + MxlBeamStretchLen;
            y2 = 0.5f * fBeamB + MxlBeamStretchLen;
            z1 = 0.0f;
            // Height chain on the +B/2 side: 0 to fDStretchLen, up to fBeamH, then up to fBeamH +
            // fL0.
            z2 = fDStretchLen;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6.0f * MxlBeamStretchLen, z1, x2, y2 + 6.0f
                * MxlBeamStretchLen, z2, null);

            z1 = z2;
            z2 = fBeamH;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6.0f * MxlBeamStretchLen, z1, x2, y2 + 6.0f
                * MxlBeamStretchLen, z2, null);

            z1 = z2;
            z2 = fBeamH + fL0;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6.0f * MxlBeamStretchLen, z1, x2, y2 + 6.0f
                * MxlBeamStretchLen, z2, null);

            x1 = x2 = xxx;
            // The opposite chain sits one unit beyond the −B/2 face, or beyond the span height
            // when a span is present.
            if (bHasWinSpan && fpHoleH > 0.001f)
            {
                y1 = -0.5f * fBeamB - fpHoleH- MxlBeamStretchLen ;
                
            }
            else
            {
                y1 =  -0.5f * fBeamB - MxlBeamStretchLen;
            }
            y2 = y1;
            z1 = 0.0f;
            z2 = z1;
            // With a span and fL1 set, a first piece runs from 0 to fPHoleTop − fL1; otherwise z2
            // stays 0 and the next piece starts at the base.
            if (bHasWinSpan && fL1 > 0.001f)
            {
                z2 = fPHoleTop - fL1;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);
            }

            z1 = z2;
            z2 = fPHoleTop;
            // Up to the opening bottom fPHoleTop, then across the opening height fPHoleLen.
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);

            z1 = z2;
            z2 = fPHoleTop + fPHoleLen;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);

            // The fL2 piece above the opening is added only with a span and fL2 above 0.001.
            if (bHasWinSpan == true && fL2 > 0.001f)
            {
                z1 = z2;
                z2 = z2 + fL2;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);
            }

            // The piece up to fBeamH is added only when the opening top is more than 0.001 below
            // it; this test ignores fL2.
            if (fBeamH > fPHoleTop + fPHoleLen + 0.001f)
            {
                z1 = z2;
                z2 = fBeamH;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);
            }
            
            z1 = z2;
            z2 = fBeamH + fL0;
            // Last piece reaches fBeamH + fL0. Example without a span: fPHoleTop 0.9, fPHoleLen
            // 1.2, fBeamH 2.4, fL0 0.37 gives 0, 0.9, 2.1, 2.4, 2.77.
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6.0f * MxlBeamStretchLen, z1, x2, y2 - 6.0f * MxlBeamStretchLen, z2, null);
            
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;


        }

    }
}

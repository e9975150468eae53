/*
 * Builds precast bay-window reinforcement drawings in Revit for an instance with one opening. One
 * method cuts a vertical section through the family instance and dimensions its heights and the
 * spacing of its bars. A second builds a wireframe 3D view with the reinforcement shown. A third
 * assembles a sheet from section views, that 3D view and a schedule, each found by name. The sheet
 * method looks up the 3D view by the same type-name-based name the 3D method gives it, so that
 * view is placed only if it was created first. A last method walks loaded Revit links and passes
 * their structural framing to a wall-cutting routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.IFC;
namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
        /// <summary>
        /// Returns false without drawing when the element's runtime type is not exactly
        /// FamilyInstance, when GetPreBeamWallSize fails, or when the hole test below rejects it.
        /// Otherwise it creates the section, adds every dimension chain and returns true. iSectNo
        /// becomes both the view number and the description "n-n".
        /// </summary>
        public bool DrawBayWindowVertSect77ForOneHole(Autodesk.Revit.DB.Element pEle, int iSectNo = 7)
		{
            #region 获取数据
            if (pEle.GetType() != typeof(FamilyInstance)) return false;
            FamilyInstance pInst = (FamilyInstance)pEle;
            // All three sizes start at 0; the chained assignments give every ref argument a
            // definite value before GetPreBeamWallSize fills them.
            float iPreWidth = 0, iPreLength, iPreHeight = iPreWidth;
            iPreLength = iPreWidth;
            iPreWidth = iPreLength;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInst, ref iPreWidth, ref iPreLength, ref iPreHeight)) return false;
            float iOpenLeft = 0, iOpenRight, iOpenTop = iOpenLeft;
            float  iOpenBottom = iOpenTop;
            iOpenBottom = iOpenLeft;
 			iOpenTop = iOpenBottom;
            iOpenRight = iOpenTop;
            // The return value is not checked; the four hole values start at 0 and are used as
            // this call leaves them.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInst, ref iOpenLeft, ref iOpenRight, ref iOpenBottom, ref iOpenTop);
            // Bails out only when both conditions hold. E.g. iOpenLeft 0.05, iPreHeight 1.0 and
            // iOpenBottom 0.5 leave 0.45, so drawing continues.
            if(iOpenLeft < 0.1 && iPreHeight - iOpenLeft -iOpenBottom <0.1 ) return false;
            // These defaults stay unless GetPreBayWindowSpanSize overwrites them. Below,
            // iOpenRight, iOpenTop, iLeft and iTop are used as heights along instance Z, and iIn
            // as the projection beyond -0.5*iPreWidth along instance Y.
            float iLeft = 0.115f, iTop = 0.120f, iIn = 0.525f, iOut = 0.2f, iOut2 = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pInst, ref iLeft, ref iTop, ref iIn, ref iOut, ref iOut2);

            #endregion

            #region 新建剖面
            String sNumber = "";
            #endregion
            #region 插入墙体
            // Proportion 20 fixes fScale below at 0.001*20 = 0.02. Every margin and dimension
            // offset in this method is a multiple of fScale, so this value rescales all of them.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sNumber = iSectNo.ToString();
            BoundingBoxXYZ aBox = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform
                   trf = pInst.GetTransform();
            Autodesk.Revit.DB.Transform
              trfBox = Autodesk.Revit.DB.Transform.Identity;

            float fBlockLen = 0;
            // The section frame comes from the instance axes: box X = -instance Y, box Y =
            // instance Z (up), box Z (view direction) = -instance X. Since (-Y) x Z = -X, the
            // three stay a right-handed frame.
            XYZ kPos = new XYZ(-trf.BasisX.X, -trf.BasisX.Y, -trf.BasisX.Z);
            XYZ kPos2 = new XYZ(trf.BasisZ.X, trf.BasisZ.Y, trf.BasisZ.Z);
            XYZ kPos3 = new XYZ(-trf.BasisY.X, -trf.BasisY.Y, -trf.BasisY.Z);
            trfBox.BasisZ =
                kPos;
            trfBox.BasisY =
                 kPos2;
            trfBox.BasisX =
                kPos3;

            #region 
            short iApplicationType = 2;
            TCell kVal;
            TCell pkField = null;
            kVal = null;
            short code = 200;
            // Only a cell of type 9 updates code; otherwise the spacing stays at 200. After
            // SizeToStates the values are read from TGsGlobal.WStates.Parameter.Density.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForTop, ref kVal, ref pkField, ref iApplicationType))
            {
                if (kVal != null && kVal.GetCellType() == 9)
                {
                    kVal.SizeToStates();
                    sbyte iDia = TGsGlobal.WStates.Parameter.Density.diameter; //直径
                    code = TGsGlobal.WStates.Parameter.Density.interval; //间距
                    sbyte iStyle = TGsGlobal.WStates.Parameter.Density.type; //风格				
                }
            }

            #endregion
            // Counts how many spacings of 0.001*code fit in iPreHeight less iOut, iOut2 and 0.2;
            // the -0.001 pushes exact multiples down by one. E.g. iPreHeight 1.5, iOut = iOut2 =
            // 0.2, code 200: 0.9/0.2 - 0.001 = 4.499, so iNum = 4. It is never below 1.
            Int32 iNum = (Int32)((iPreHeight - iOut - iOut2 - 0.2f) / (0.001f * code) - 0.001f);
            if (iNum < 1) iNum = 1;
            float iOth, fHeight;
            // iOth is where the cut lies along instance X, and it is reused as X for every
            // dimension point so they sit in the section plane. iNum / 2 is integer division. With
            // the numbers above: 0 - 0.5*3*0.2 + 0.2*(2-1) = -0.1.
            iOth = 0.5f * (iOut - iOut2) - 0.5f * (iNum - 1) * 0.001f * code + 0.001f * code * (iNum / 2 - 1);
            fBlockLen = 0;
            fHeight = 0.5f * iPreLength;
            double iDxY, iDyZ, fThickness;
            iDxY = iDyZ = fThickness = 0;
            // The origin in instance coordinates is (iOth, 0, 0.5*iPreLength). It passes through
            // UserToDevice, then the instance transform, so the box is centred halfway up
            // iPreLength.
            UserToDevice(iOth, fBlockLen, ref iDyZ, ref iDxY);
            UserToDevice(fHeight, ref fThickness);
            XYZ pOrigin = new XYZ(iDyZ, iDxY, fThickness);
            if (trf != null)
                pOrigin = trf.OfPoint(pOrigin);
            trfBox.Origin =
                pOrigin;
            aBox.Transform =
                trfBox;
            float fScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Sets the box half-extents. Depth (box Z) is half a bar spacing. Width (box X) is
            // 0.5*iPreWidth + iIn plus a 10*fScale margin. Height (box Y) is 0.5*iPreLength plus
            // 8*fScale. Min and Max are symmetric about the origin.
            UserToDevice(0.0005f * code, 0.5f * iPreWidth + iIn + 10 * fScale, ref fThickness, ref iDyZ);
            UserToDevice(0.5f * iPreLength + 8 * fScale, ref iDxY);
            aBox.Min = new XYZ(-iDyZ, -iDxY, -fThickness);
            aBox.Max = new XYZ(iDyZ, iDxY, fThickness);
            // The new section view is held in the shared canvas state while the dimensions below
            // are added, and reset to null just before returning.
            Autodesk.Revit.DB.View pCurView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sNumber, aBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pCurView;
            Parameter pPar = pCurView.get_Parameter(
                                                    BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                // With the default iSectNo of 7 the description is "7-7".
                pPar.Set(iSectNo + "-" + iSectNo);
            }
            #endregion
            #region 图墙尺寸
            // First chain: eight back-to-back segments along Z, each starting where the last
            // ended. They run 0, iOpenRight-0.005-iLeft-0.03, then +0.03, +iLeft, +0.005 (reaching
            // iOpenRight), +iOpenTop, +iTop, +0.03, then up to iPreLength. All sit at Y =
            // -0.5*iPreWidth - iIn - fScale, and the second point pair repeats each end 6*fScale
            // further along -Y.
            float iLeftX = iOth, iLeftY, iLeftZ;
            float iRigthX = iLeftX, iRigthY, iRigthZ;
            iLeftY = -0.5f * iPreWidth - iIn - fScale;
            iRigthY = iLeftY;
            iLeftZ = 0;
            iRigthZ = iOpenRight - 0.005f - iLeft - 0.03f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight - 0.005f - iLeft;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight - 0.005f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight + iOpenTop;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight + iOpenTop + iTop;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            iRigthZ = iOpenRight + iOpenTop + iTop + 0.03f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = iRigthZ;
            // Closing at iPreLength makes the chain's segments add up to the overall height.
            iRigthZ = iPreLength;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ, // 标注起点
                      iRigthX, iRigthY, iRigthZ,  // 标注终点
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            #endregion
            #region 图层尺寸
            // Overall 0 to iPreLength dimension, one row (6*fScale) further out than the chain
            // above, then a 0.02 segment below Z = 0.
            iLeftX = iOth;
            iRigthX = iLeftX;
            iLeftY = -0.5f * iPreWidth - iIn - 6 * fScale;
            iRigthY = iLeftY;
            iLeftZ = 0.0f;
            iRigthZ = iPreLength;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);

            iLeftZ = 0.0f;
            iRigthZ = -0.02f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            #endregion
            #region 标注裂缝
            //先标注面筋
            short iDensity = 200;
            // Horn-steel defaults (diameter 6, spacing 200) stay unless the cell is type 9.
            // iDensity spaces the vertical chains above and below the opening, and fHornD sets
            // their half-diameter end allowance.
            sbyte iDiam = 6;
            short iType = 0;
            //直角面筋
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteel, ref kVal, ref pkField, ref iApplicationType))
            {
                if (kVal != null && kVal.GetCellType() == 9)
                {
                    kVal.SizeToStates();
                    iDiam = TGsGlobal.WStates.Parameter.Density.diameter; //直径
                    iDensity = TGsGlobal.WStates.Parameter.Density.interval; //间距
                    iType = TGsGlobal.WStates.Parameter.Density.type; //风格				
                }
            }
            float fHornD = GetSteelDiam(iDiam, 3);
            //顶水平面筋(内外)
            Int16 sDensity = 200;
            sbyte iDiam2 = 6;
            iType = 0;
            // Top horizontal bars use their own spacing sDensity; kVal and pkField carry over by
            // ref from the previous read.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForTop, ref kVal, ref pkField, ref iApplicationType))
            {
                if (kVal != null && kVal.GetCellType() == 9)
                {
                    kVal.SizeToStates();
                    iDiam2 = TGsGlobal.WStates.Parameter.Density.diameter; //直径
                    sDensity = TGsGlobal.WStates.Parameter.Density.interval; //间距
                    iType = TGsGlobal.WStates.Parameter.Density.type; //风格				
                }
            }
            GetSteelDiam(iDiam2, 3);
            int iRangeNum;
            // Because iBayH equals iPreWidth, iMax - iMin - iBayH is just iIn, so the range is the
            // projection less 0.05 at each end.
            float iMin = -0.5f * iPreWidth - iIn, iMax = 0.5f * iPreWidth, iBayH = iPreWidth;
            float iRange = iMax - iMin - iBayH - 0.05f - 0.05f;
            iRangeNum = (int)(iRange / (sDensity * 0.001f) - 0.001f);
            if (iRangeNum < 1) iRangeNum = 1;
            float[] pfNum = new float[iRangeNum + 1];
            // pfNum[0] is half of what is left after iRangeNum-1 full spacings. E.g. iIn 0.525,
            // spacing 200: iRange 0.425, iRangeNum = (int)(2.125 - 0.001) = 2, leftover 0.225,
            // pfNum[0] = 0.1125.
            pfNum[0] = 0.5f * (iRange - sDensity * 0.001f * (iRangeNum - 1));
            // When each end piece would be at most half a spacing, the two ends merge into one
            // piece of twice the size and one spacing is dropped. The last slot then stays 0 and
            // is never read, since the loop bound shrinks with iRangeNum. E.g. iRange 0.15,
            // spacing 200: iRangeNum 1, pfNum[0] 0.075 <= 0.1, so the loop draws a single 0.15
            // segment.
            if (pfNum[0] <= 0.5f * sDensity * 0.001f)
            {
                int i; pfNum[0] *= 2;
                iRangeNum -= 1;
                for (i = 1; i <= iRangeNum - 1 + 1; i++) pfNum[i] = sDensity * 0.001f;
            }
            else
            {
                // Otherwise both ends get the half leftover; the 0.425 example gives {0.1125,
                // 0.1125, 0.2}. Either way the entries read add up to iRange.
                pfNum[1] = pfNum[0];
                int i; for (i = 2; i <= iRangeNum - 1 + 1; i++) pfNum[i] = sDensity * 0.001f;
            }
            // This chain runs along -Y just below Z = iOpenRight + iOpenTop. It starts with the
            // bay width from 0.5*iPreWidth to -0.5*iPreWidth - 0.05, then each pfNum piece, then a
            // closing 0.05 to -0.5*iPreWidth - iIn. Its dimension line sits 6*fScale lower.
            iLeftX = iOth;
            iRigthX = iLeftX;
            iLeftZ = iOpenRight + iOpenTop - fScale;
            iRigthZ = iLeftZ;
            iLeftY = 0.5f * iPreWidth;
            iRigthY = iMax - iBayH - 0.05f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ - 6 * fScale,
                      iRigthX, iRigthY, iRigthZ - 6 * fScale, null);

            int iLoop;
            // Runs iRangeNum + 1 times, using pfNum[0..iRangeNum], and ends at -0.5*iPreWidth -
            // 0.05 - iRange.
            for (iLoop = 0; iLoop <= iRangeNum - 1 + 1; iLoop++)
            {
                iLeftY = iRigthY;
                iRigthY -= pfNum[iLoop];
                MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ - 6 * fScale,
                      iRigthX, iRigthY, iRigthZ - 6 * fScale, null);
            }
            iLeftY = iRigthY;
            iRigthY = -0.5f * iPreWidth - iIn;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ - 6 * fScale,
                      iRigthX, iRigthY, iRigthZ - 6 * fScale, null);
            //上部钢筋(内外)
            float iLogHeight = iOpenRight + iOpenTop + iTop;
            float iCov = TEleSteelBayWindow.m_fProtect;
            // The upper vertical range runs from 0.03 above iLogHeight up to iPreLength, less the
            // cover m_fProtect and half the horn-steel diameter scaled by 0.001. The same
            // end-piece split follows, using iDensity as the spacing.
            iRange = iPreLength - (iLogHeight + 0.03f) - iCov - 0.5f * fHornD * 0.001f;
            iRangeNum = (int)(iRange / (iDensity * 0.001f) - 0.001f);
            if (iRangeNum < 1) iRangeNum = 1;
            pfNum = new float[iRangeNum + 1];
            pfNum[0] = 0.5f * (iRange - iDensity * 0.001f * (iRangeNum - 1));
            if (pfNum[0] <= 0.5f * iDensity * 0.001f)
            {
                int i;
                pfNum[0] *= 2;
                iRangeNum -= 1;
                for (i = 1; i <= iRangeNum - 1 + 1; i++)
                    pfNum[i] = iDensity * 0.001f;
            }
            else
            {
                pfNum[1] = pfNum[0];
                int i;
                for (i = 2; i <= iRangeNum - 1 + 1; i++)
                    pfNum[i] = iDensity * 0.001f;
            }
            // Climbs along +Z from iLogHeight + 0.03 at Y = -0.5*iPreWidth - fScale. The closing
            // segment up to iPreLength spans the cover and half diameter left out of iRange.
            iLeftX = iOth;
            iRigthX = iLeftX;
            iLeftY = -0.5f * iPreWidth - fScale;
            iRigthY = iLeftY;
            iRigthZ = iOpenRight + iOpenTop + iTop + 0.03f;
            for (iLoop = 0; iLoop <= iRangeNum - 1 + 1; iLoop++)
            {
                iLeftZ = iRigthZ;
                iRigthZ += pfNum[iLoop];
                MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            }
            iLeftZ = iRigthZ;
            iRigthZ = iPreLength;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            //顶部斜筋
            float iTagX, iTagY, iTagZ;
            // A tag is added only when that slot of m_pUpSpanSteels is set. Positions are in
            // instance coordinates mapped by trf, and 810 is passed to AddATag unchanged.
            if (TEleSteelBayWindow.m_pUpSpanSteels[1] != null)
            {
                iTagX = iOth;
                iTagY = -0.5f * iPreWidth - 0.5f * iIn;
                iTagZ = iOpenRight + iOpenTop + iTop + 0.03f + 4 * fScale;
                AddATag(trf, pCurView, TEleSteelBayWindow.m_pUpSpanSteels[1],
                    iTagX, iTagY, iTagZ, 810);
            }
            if (TEleSteelBayWindow.m_pUpSpanSteels[2] != null)
            {
                iTagX = iOth;
                iTagY = 0.5f * iPreWidth + 4 * fScale;
                iTagZ = iPreLength - 0.1f;
                AddATag(trf, pCurView, TEleSteelBayWindow.m_pUpSpanSteels[2],
                    iTagX, iTagY, iTagZ, 810);
            }
            //底面筋(内外)
            sDensity = 200;
            // Resetting these means top-bar values do not carry over into the bottom bars when the
            // bottom cell is not type 9.
            iDiam2 = 6;
            iType = 0;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForBottom, ref kVal, ref pkField, ref iApplicationType))
            {
                if (kVal != null && kVal.GetCellType() == 9)
                {
                    kVal.SizeToStates();
                    iDiam2 = TGsGlobal.WStates.Parameter.Density.diameter; //直径
                    sDensity = TGsGlobal.WStates.Parameter.Density.interval; //间距
                    iType = TGsGlobal.WStates.Parameter.Density.type; //风格				
                }
            }
            GetSteelDiam(iDiam2, 3);
            iMin = -0.5f * iPreWidth - iIn;
            iMax = 0.5f * iPreWidth;
            iRange = iMax - iMin - iBayH - 0.05f - 0.05f;
            iRangeNum = (int)(iRange / (sDensity * 0.001f) - 0.001f);
            if (iRangeNum < 1) iRangeNum = 1;
            pfNum = new float[iRangeNum + 1];
            pfNum[0] = 0.5f * (iRange - sDensity * 0.001f * (iRangeNum - 1));
            if (pfNum[0] <= 0.5f * sDensity * 0.001f)
            {
                int i;
                pfNum[0] *= 2;
                iRangeNum -= 1;
                for (i = 1; i <= iRangeNum - 1 + 1; i++) pfNum[i] = sDensity * 0.001f;
            }
            else
            {
                pfNum[1] = pfNum[0];
                int i;
                for (i = 2; i <= iRangeNum - 1 + 1; i++) pfNum[i] = sDensity * 0.001f;
            }
            iLeftX = iOth;
            iRigthX = iLeftX;
            iLeftZ = iOpenRight + fScale;
            iRigthZ = iLeftZ;
            iLeftY = 0.5f * iPreWidth;
            iRigthY = iMax - iBayH - 0.05f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ + 6 * fScale,
                      iRigthX, iRigthY, iRigthZ + 6 * fScale, null);
            for (iLoop = 0; iLoop <= iRangeNum - 1 + 1; iLoop++)
            {
                iLeftY = iRigthY;
                iRigthY -= pfNum[iLoop];
                MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ + 6 * fScale,
                      iRigthX, iRigthY, iRigthZ + 6 * fScale, null);
            }
            iLeftY = iRigthY;
            iRigthY = -0.5f * iPreWidth - iIn;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY, iLeftZ + 6 * fScale,
                      iRigthX, iRigthY, iRigthZ + 6 * fScale, null);
            //底筋斜筋
            if (TEleSteelBayWindow.m_pDownSpanSteels[1] != null)
            {
                iTagX = iOth;
                iTagY = 0.5f * iPreWidth + 0.1f;
                iTagZ = iOpenRight + 6 * fScale;
                AddATag(trf, pCurView, TEleSteelBayWindow.m_pDownSpanSteels[1],
                    iTagX, iTagY, iTagZ, 810);
            }
            if (TEleSteelBayWindow.m_pDownSpanSteels[2] != null)
            {
                iTagX = iOth;
                iTagY = 0.5f * iPreWidth + 6 * fScale;
                iTagZ = 0.3f * iOpenRight;
                AddATag(trf, pCurView, TEleSteelBayWindow.m_pDownSpanSteels[2],
                    iTagX, iTagY, iTagZ, 810);
            }
            // Slots 1 to 3 of m_pDownSpanSteels are each tagged only when non-null.
            if (TEleSteelBayWindow.m_pDownSpanSteels[3] != null)
            {
                iTagX = iOth;
                iTagY = -0.5f * iPreWidth - 0.5f * iIn;
                iTagZ = iOpenRight - iLeft - 0.03f - 6 * fScale;
                AddATag(trf, pCurView, TEleSteelBayWindow.m_pDownSpanSteels[3],
                    iTagX, iTagY, iTagZ, 810);
            }
            //下部钢筋(内外)
            iLogHeight = iOpenRight - 0.005f - iLeft;
            // iLogHeight is now iOpenRight - 0.005 - iLeft, so iLogHeight - 0.03 is the first
            // break of the opening-side chain. The range runs down from there to the cover and
            // half horn diameter above Z = 0.
            iRange = iLogHeight - 0.03f - iCov - 0.5f * fHornD * 0.001f;
            iRangeNum = (int)(iRange / (iDensity * 0.001f) - 0.001f);
            if (iRangeNum < 1) iRangeNum = 1;
            pfNum = new float[iRangeNum + 1];
            pfNum[0] = 0.5f * (iRange - iDensity * 0.001f * (iRangeNum - 1));
            if (pfNum[0] <= 0.5f * iDensity * 0.001f)
            {
                int i;
                pfNum[0] *= 2;
                iRangeNum -= 1;
                for (i = 1; i <= iRangeNum - 1 + 1; i++) pfNum[i] = iDensity * 0.001f;
            }
            else
            {
                pfNum[1] = pfNum[0];
                int i;
                for (i = 2; i <= iRangeNum - 1 + 1; i++) pfNum[i] = iDensity * 0.001f;
            }
            iLeftX = iOth;
            iRigthX = iLeftX;
            iLeftY = -0.5f * iPreWidth - fScale;
            iRigthY = iLeftY;
            // Descends by each pfNum piece, then a final segment closes the chain at Z = 0.
            iRigthZ = iLogHeight - 0.03f;
            for (iLoop = 0; iLoop <= iRangeNum - 1 + 1; iLoop++)
            {
                iLeftZ = iRigthZ;
                iRigthZ -= pfNum[iLoop];
                MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            }
            iLeftZ = iRigthZ;
            iRigthZ = 0.0f;
            MarkInter(trf,
                      pEle,
                      iLeftX, iLeftY, iLeftZ,
                      iRigthX, iRigthY, iRigthZ,
                      iLeftX, iLeftY - 6 * fScale, iLeftZ,
                      iRigthX, iRigthY - 6 * fScale, iRigthZ, null);
            #endregion 

            // Clears the shared canvas view set after the section was created.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
		}
        /// <summary>
        /// Names the 3D view after the instance's type plus a fixed suffix, the same name
        /// FormPreBayWindowJGSteelForOneHole searches for when placing it. It uses scale 20, fine
        /// detail and wireframe, and turns on reinforcement display for the element. It does
        /// nothing unless the runtime type is exactly FamilyInstance.
        /// </summary>
        public void Draw3DPreBayWindowSteel(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            Autodesk.Revit.DB.FamilyInstance pInst = (Autodesk.Revit.DB.FamilyInstance)pEle;

            #region 插入3D视图
            String sName = "";
            sName = pInst.Symbol.Name + "凸窗三维配筋示意图";
            View3D pView3d = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                sName);

            pView3d.Scale = 20;
            pView3d.DetailLevel = ViewDetailLevel.Fine;
            pView3d.DisplayStyle = DisplayStyle.Wireframe;
            #endregion

            #region 打开配筋显示
            SetSteelShowIn3DView(pEle, pView3d, true, true);
            #endregion

            Parameter pPar = pView3d.get_Parameter(
                                                    BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
            {
                pPar.Set("三维配筋示意图");
            }

        }
        //为预制开窗梁墙一体化单洞口创建配筋图
        public void FormPreBayWindowJGSteelForOneHole(Autodesk.Revit.DB.Element pEle)
        {
            //合法性检查
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pInst = (FamilyInstance)pEle;

            #region 获取预制梁墙实例
            float iPreWidth = 0,
                iPreLength,
                iPreHeight = iPreWidth;
            iPreLength = iPreWidth;
            iPreWidth = iPreLength;
            // Stops before any sheet is touched when GetPreBayWindowSize fails.
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pInst, ref iPreWidth, ref iPreLength,
                                                       ref iPreHeight))
                return;
            #endregion
            #region 如果已经创建则删除
            string strReportName = "";
            // A sheet is treated as a duplicate when its sheet number is "2.<type name>",
            // whatever its name.
            strReportName = "预制凸窗配筋图";

            FilteredElementCollector col3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col3.OfClass(typeof(ViewSheet));
            IList<Element> ects3 = col3.ToElements();
            ViewSheet eleHex;
            // Deletes every sheet numbered "2." plus the type name. Deleting a sheet removes its
            // viewports, and Revit places a non-schedule view on only one sheet, so this frees the
            // views for Viewport.Create below.
            foreach (Element ele in ects3)
            {
                eleHex = ele as ViewSheet;
                if (eleHex.SheetNumber.Equals("2." + pInst.Symbol.Name) == true)
                {
                    // The active view cannot be deleted, so another view is activated first: the
                    // first non-template ViewPlan found. Revit refuses to change ActiveView while
                    // a transaction is open, so the current one is committed and a new one with
                    // the same name is started.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == eleHex.Id)
                    {
                        FilteredElementCollector colPlan = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        colPlan.OfClass(typeof(ViewPlan));
                        foreach (Element ele2 in colPlan.ToElements())
                        {
                            ViewPlan eleHex2 = ele2 as ViewPlan;
                            if (!eleHex2.IsTemplate && eleHex.Id != eleHex2.Id)
                            {
                                string renametransActName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = eleHex2;
                                TGsGlobal.States.Start(renametransActName, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(eleHex.Id);
                }
            }
            #endregion
            #region 创建图纸
            ViewSheet pSheetOld;
            // InvalidElementId gives a sheet with no title block. Its number is the one the
            // deletion loop matches on the next run.
            pSheetOld = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            pSheetOld.SheetNumber = "2." + pInst.Symbol.Name;
            pSheetOld.Name = strReportName;
            // weizhi is half the outline's width and height and serves as the reference point for
            // every placement. The offsets below are fractions of fX and fY, which come from
            // passing (0.5, 0.4) through UserToDevice.
            UV weizhi = new UV((pSheetOld.Outline.Max.U - pSheetOld.Outline.Min.U) / 2.0,
                (pSheetOld.Outline.Max.V - pSheetOld.Outline.Min.V) / 2.0);
            #region 视口位置
            float fNameX = 0.5f, fNameY = 0.39999998f;
            double fX, fY;
            fX = fY = 0;
            UserToDevice(fNameX, fNameY, ref fX, ref fY);
            XYZ pPos = new XYZ(0.0, 0.0, 0.0);
            Autodesk.Revit.DB.Transform trans = pInst.GetTransform();
            if (trans != null)
                pPos = trans.OfPoint(pPos);
            #endregion
            #region 创建视口
            //1-----------
            FilteredElementCollector col = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col.OfClass(typeof(ViewSection));
            IList<Element> ects = col.ToElements();
            strReportName = "配筋图";
            // Each block places only the first ViewSection whose name matches exactly; if the name
            // is missing, nothing is placed. The first view and sections 6 and 7 share weizhi.V.
            // Sections 1 and 2 sit 0.35*fY below it, and sections 4, 5 and 3 sit 0.35*fY above it.
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U - 0.25 * fX, weizhi.V, 0));
                    // ReplaceViewPortLabelToGs takes the viewport by ref and swaps its label to
                    // the named format.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    ViewSection viewSect = ele as ViewSection;
                    // Only the first three placed sections also go through HideSectionInView;
                    // sections 1 and 2 pass a different view name from this one.
                    HideSectionInView("视图", viewSect);
                    break;
                }
            }
            //2-------------
            strReportName = "1";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U - 0.25 * fX, weizhi.V - 0.35 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    ViewSection viewSect = ele as ViewSection;
                    HideSectionInView("仰视图", viewSect);
                    break;
                }
            }
            //3--------------
            strReportName = "2";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.2 * fX, weizhi.V - 0.35 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    ViewSection viewSect = ele as ViewSection;
                    HideSectionInView("仰视图", viewSect);
                    break;
                }
            }
            //4------------
            strReportName = "4";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U - 0.25 * fX, weizhi.V + 0.35 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            //5-------------
            strReportName = "5";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.2 * fX, weizhi.V + 0.35 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            //6-------------
            strReportName = "3";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.6 * fX, weizhi.V + 0.35 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            //7---------------
            strReportName = "6";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.1 * fX, weizhi.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            //8--------------
            strReportName = "7";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.3 * fX, weizhi.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            //9----------------
            FilteredElementCollector col2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col2.OfClass(typeof(View3D));
            ects = col2.ToElements();
            // Nothing is placed if Draw3DPreBayWindowSteel never created this view. Its label uses
            // the name-only format, without the scale.
            strReportName = pInst.Symbol.Name + "凸窗三维配筋示意图";
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.Viewport rptViewport = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.5 * fX, weizhi.V - 0.03 * fY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref rptViewport, "GS-视图名称");
                    break;
                }
            }
            #endregion
            #endregion
            #region 插入钢筋表格
            FilteredElementCollector col1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col1.OfClass(typeof(ViewSchedule));
            ects = col1.ToElements();
            strReportName = "预制凸窗钢筋表";
            // The first schedule with the fixed name is placed as a ScheduleSheetInstance at
            // (+0.45*fX, -0.3*fY) from weizhi.
            foreach (Element ele in ects)
            {
                if (ele.Name.Equals(strReportName) == true)
                {
                    Autodesk.Revit.DB.ScheduleSheetInstance rtpSche = Autodesk.Revit.DB.ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetOld.Id, ele.Id,
                        new XYZ(weizhi.U + 0.45 * fX, weizhi.V - 0.3 * fY, 0));
                    break;
                }
            }
            #endregion
        }
        //截所有连接的建筑模型墙为等宽的链接构件
        public void CutArchWallForLinkStructure(FilteredElementCollector collectorwall)
        {
            // Only links whose document is loaded are processed, since GetLinkDocument returns
            // null for an unloaded link. For each one, the link's structural-framing family
            // instances go, together with the caller's wall collector, to CutArchWallForLinkBeam.
            FilteredElementCollector col1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col1 = col1.WherePasses(new ElementClassFilter(typeof(RevitLinkInstance)));
            IList<Element> ects1 = col1.ToElements();
            if ((ects1 != null) && (ects1.Any()))
            {
                //循环处理每一个链接文件
                foreach (Element ele1 in ects1)
                {
                    RevitLinkInstance revLinkInstance = ele1 as RevitLinkInstance;
                    Document doc = revLinkInstance.GetLinkDocument();
                    if (doc != null)
                    {
                        FilteredElementCollector col = new FilteredElementCollector(doc);
                        col.OfClass(typeof(FamilyInstance))
                            .OfCategory(BuiltInCategory.OST_StructuralFraming);
                        //处理对象族实例对象
                        CutArchWallForLinkBeam(doc, col, collectorwall);
                    }
                }
            }
        }
    }
}

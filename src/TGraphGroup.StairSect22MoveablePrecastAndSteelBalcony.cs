/*
 * Adds three jobs to the shared TGraphGroup class: drawing the 2-2 section of a steel stair,
 * swapping or deleting movable precast instances, and redrawing the rebar of a steel balcony. The
 * stair section reads sizes from the family type, builds a section box tilted to the flight slope,
 * and creates a view from it. That view is parked in the shared canvas while chain dimensions and
 * rebar tags are added, then cleared. The precast methods find instances by matching their "构件名称"
 * text parameter. The balcony method clears old rebar and embedded parts before drawing new edge
 * and slab bars, all through shared static state in TGsGlobal, TEleSteelStair and TEleSteelSlab.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;
using System.Linq;
using IxsaVexObjects;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using ElementId = Autodesk.Revit.DB.ElementId;
using Path = System.IO.Path;
using Line = Autodesk.Revit.DB.Line;
using Grid = Autodesk.Revit.DB.Grid;
using Form = System.Windows.Forms.Form;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using View = Autodesk.Revit.DB.View;
using Document = Autodesk.Revit.DB.Document;
using MessageBox = System.Windows.Forms.MessageBox;
using TextBox = System.Windows.Forms.TextBox;
using Binding = Autodesk.Revit.DB.Binding;
using Floor = Autodesk.Revit.DB.Floor;
using Transform = Autodesk.Revit.DB.Transform;
using Architecture = Autodesk.Revit.DB.Architecture;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {

        #region 新绘制的钢楼梯
        //绘制钢楼梯剖面图2-2
        public void DrawStairLeftSect22(Element pEle)
        {

            //若不是族实例，则返回
            if (pEle.GetType() != typeof(FamilyInstance)) return;

            // Only family instances get this far; the cast is needed for the family symbol and the
            // instance transform used below.
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;


            //读取族类型中保存的构件尺寸信息
            float fStairWidth = 0;
            float fHorizonLen = 0, fVertLen = 0;
            // The overall width, horizontal length and vertical length come from the family type;
            // if they cannot be read, nothing is drawn.
            if (TGsGlobal.States.GraphGroup.GetPreStairSize(pFamilyIns.Symbol, ref fStairWidth, ref fHorizonLen, ref fVertLen) == false) return;

            //构件钢梯尺寸 梯踏步个数、踏步宽、上平台起步数量、下平台到起步的距离
            int uiStepNum = 16;
            float fStepWidth = 0.2f, fStepHight = 0.22f, fStepDepth = 0.22f;
            float fUpStepDepth = 1.125f, fDownHorDis = 0.5f;
            float fUpStepDepth2 = 1.125f, fDownHorDis2 = 0.5f;
            // The values set above are only defaults; the call may overwrite them from the family
            // type.
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pFamilyIns.Symbol, ref uiStepNum, ref fStepWidth, ref fStepHight, 
                ref fStepDepth, ref fUpStepDepth, ref fDownHorDis, ref fUpStepDepth2, ref fDownHorDis2);
            float fStairHoleHigh = 0.2f, fSlabWidth = 0.2f, fSlabWidth1 = 0.2f, fSlabWidth2 = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pFamilyIns.Symbol, ref fStairHoleHigh, ref fSlabWidth, ref fSlabWidth1, 
                ref fSlabWidth2);
            // Horizontal run per step: e.g. fHorizonLen 3.74 with the defaults gives (3.74 - 0.22)
            // / 16 = 0.22.
            float fTemp = (fHorizonLen - fStepDepth) / uiStepNum;
            // Rise per step over the sloped part: the vertical length minus the lower landing and
            // the upper step depth, shared among uiStepNum - 1 gaps.
            float fTemp1 = (fVertLen - fDownHorDis - fUpStepDepth) / (uiStepNum - 1);
            float fcosA, fsinA;
            // The step's run and rise form a right triangle, so the cosine and sine below give the
            // flight slope; with run = rise = 0.22 both are about 0.707 and the angle is 45
            // degrees.
            float fhypotenuse = (float)Math.Sqrt(fTemp1 * fTemp1 + fTemp * fTemp);
            fcosA = fTemp1 / fhypotenuse;
            fsinA = fTemp / fhypotenuse;
            double dangel = Math.Atan(fTemp / fTemp1);   //剖断钢梯的倾斜角度



            string strViewType = "";  //左右侧剖面
            // Drawing scale 1:20; dScale below depends on it, so it must be set before dScale is
            // computed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewType = "2";      //侧面剖视图的名字用 2 表示
            //配平台筋构件
            #region 根据筋的配置设置相应板筋
            BoundingBoxXYZ bbSect = new BoundingBoxXYZ();
            // The section frame is built from the instance axes: view Z is the instance's negative
            // X, view Y is the instance's up axis, view X is the instance's negative Y.
            Transform trans = ((Instance)pFamilyIns).GetTransform();
            Transform transTemp = Transform.Identity;
            transTemp.BasisZ = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            transTemp.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            transTemp.BasisX = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            // Rotating about the section frame's X axis by the negative slope angle tilts the cut
            // so it lies along the flight instead of being vertical.
            Transform transRotation = Transform.CreateRotation(new XYZ(1.0, 0.0, 0.0), -dangel);
            transTemp = transTemp.Multiply(transRotation);
            // Converts paper millimetres into model length at the current scale: 0.001 * 20 =
            // 0.02, so 5.0f * dScale is 0.1.
            double dScale = 0.001 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fOriginX, fOriginY, fOriginZ;
            // Integer division puts the section near mid-flight: 16 steps give 8, 15 steps give 7.
            int uiStepNumTemp = uiStepNum / 2;
            // The origin is taken at the middle step and then pulled back half a step rise, less 3
            // paper mm, resolved along the slope through cos and sin.
            fOriginX = -fVertLen - uiStepNumTemp * fTemp1 + 0.5f * (fTemp1 - 3.0f * (float)dScale) * fcosA * fcosA;
            fOriginY = 0;
            fOriginZ = fHorizonLen + uiStepNumTemp * fTemp - 0.5f * (fTemp1 - 3.0f * (float)dScale) * fcosA * fsinA;
            double dx = 0, dy = 0, dz = 0;
            // The local user coordinates are converted by UserToDevice and then moved into the
            // model by the instance transform, so the box follows the placed stair.
            UserToDevice(fOriginX, fOriginY, ref dx, ref dy);
            UserToDevice(fOriginZ, ref dz);
            XYZ vOriPtInst = new XYZ(dx, dy, dz);
            if (trans != null)
                vOriPtInst = trans.OfPoint(vOriPtInst);
            transTemp.Origin = vOriPtInst;
            bbSect.Transform = transTemp;
            // Half extents of the box: half the stair width plus 5 paper mm across, and half a
            // step rise (less 2 paper mm) along the slope.
            UserToDevice(0.5f * fStairWidth + 5.0f * (float)dScale, 0.5f * (fTemp1 - 2.0f * (float)dScale) * fcosA, ref dx, ref dz);
            UserToDevice(fUpStepDepth + fTemp1 * fsinA + 10.0f * (float)dScale, ref dy); //超出梯踏步下部部分定义为10mm
            // Min and max are symmetric about the origin set above, so the box is centred on the
            // cut point.
            bbSect.Min = new XYZ(-dx, -dy, -dz);
            bbSect.Max = new XYZ(dx, dy, dz);
            // The new view is held in the shared canvas so the dimension and tag calls below draw
            // into it; it is released at the end of the method.
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", strViewType, bbSect, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            #endregion
            //设置视图尺寸标注的参照符号
            Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pParam != null)
                pParam.Set("2-2");

            //钢板和钢筋属性信息
            float fDimenScaleTemp;
            //梯段和平台钢筋保护层
            float fProtect = TEleSteelStair.m_fProtect;
            // byDimenType is passed by reference to every TransDensity call below, so each call
            // may change it for the next.
            short byDimenType = 2;
            short shortDensityInterval = 150;
            //梯段上筋
            sbyte val1 = 0x0e;

            TCell density1;
            TCell st1;
            density1 = null; st1 = null;
            // Each block has the same pattern: the rebar spec text is parsed into a cell, and only
            // a cell of the expected kind is loaded into the global parameter state and read back.
            // Otherwise the preset diameter and spacing remain in effect.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sBreinForSpan, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_DENSITY))
            {
                density1.SizeToStates();
                val1 = TGsGlobal.WStates.Parameter.Density.diameter;
                shortDensityInterval = (short)TGsGlobal.WStates.Parameter.Density.interval;
                _ = TGsGlobal.WStates.Parameter.Density.type;
            }
            _ = GetSteelDiam(val1, 3);

            #region 梯段下筋
            // Spacing of the lower flight bars; it drives the intervals for afIntervalsIn further
            // down.
            short shortDensityInterval1 = 150;
            sbyte val2 = 0x0e;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSreinForSpan, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_DENSITY))
            {
                density1.SizeToStates();
                val2 = TGsGlobal.WStates.Parameter.Density.diameter;
                shortDensityInterval1 = (short)TGsGlobal.WStates.Parameter.Density.interval;
                _ = TGsGlobal.WStates.Parameter.Density.type;
            }
            _ = GetSteelDiam(val2, 3);
            #endregion

            //平台角筋
            sbyte val3 = 0x12;
            // Corner bars are parsed as a steel cell, not a density cell, so diameter comes from
            // Parameter.Steel instead of Parameter.Density.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEdgeSteelForSpan, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_STEEL))
            {
                density1.SizeToStates();
                val3 = TGsGlobal.WStates.Parameter.Steel.diameter;
                _ = TGsGlobal.WStates.Parameter.Steel.number;
                _ = TGsGlobal.WStates.Parameter.Steel.type;
            }
            _ = GetSteelDiam(val3, 3);

            //梯段分件宽度的筋数量
            sbyte val4 = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSteelForWide, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_DENSITY))
            {
                density1.SizeToStates();
                val4 = TGsGlobal.WStates.Parameter.Density.diameter;
                _ = TGsGlobal.WStates.Parameter.Density.interval;
                _ = TGsGlobal.WStates.Parameter.Density.type;
            }
            _ = GetSteelDiam(val4, 3);

            //上平台钢筋
            sbyte val5 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndDensity, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_DENSITY))
            {
                density1.SizeToStates();
                val5 = TGsGlobal.WStates.Parameter.Density.diameter;
                _ = TGsGlobal.WStates.Parameter.Density.interval;
                _ = TGsGlobal.WStates.Parameter.Density.type;
            }
            _ = GetSteelDiam(val5, 3);

            //上平台角筋
            sbyte val6 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndSteel, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_STEEL))
            {
                density1.SizeToStates();
                val6 = TGsGlobal.WStates.Parameter.Steel.diameter;
                _ = TGsGlobal.WStates.Parameter.Steel.number;
                _ = TGsGlobal.WStates.Parameter.Steel.type;
            }
            _ = GetSteelDiam(val6, 3);

            //下平台钢筋
            sbyte val7 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartDensity, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_DENSITY))
            {
                density1.SizeToStates();
                val7 = TGsGlobal.WStates.Parameter.Density.diameter;
                _ = TGsGlobal.WStates.Parameter.Density.interval;
                _ = TGsGlobal.WStates.Parameter.Density.type;
            }
            _ = GetSteelDiam(val7, 3);

            //下平台角筋
            sbyte val8 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartSteel, ref density1, ref st1, ref byDimenType) && density1 != null &&
                (density1.GetCellType() == (byte)CellWork.CELL_STEEL))
            {
                density1.SizeToStates();
                val8 = TGsGlobal.WStates.Parameter.Steel.diameter;
                _ = TGsGlobal.WStates.Parameter.Steel.number;
                _ = TGsGlobal.WStates.Parameter.Steel.type;
            }
            _ = GetSteelDiam(val8, 3);
            float fDistanceTemp, fDistanceTemp1;
            float[] afIntervalsIn = null, afIntevalsAvg = null;
            // Bar positions across the stair width for the platform, using the upper-bar spacing.
            // The slab width is reduced by the difference between the upper step depth and the
            // step depth.
            GetStairSteelIntervals(fStairWidth, shortDensityInterval, ref afIntevalsAvg, 0.03f, true,
                                   fStairHoleHigh, fSlabWidth - (fUpStepDepth - fStepDepth), 0.025f);
            fDimenScaleTemp = GetSteelDiam(8, 3);
            // Bar positions for the flight's lower bars, with 0.275 margins and an offset of half
            // a number-8 bar diameter converted to metres.
            GetStairSteelIntervals(fStairWidth, shortDensityInterval1, ref afIntervalsIn, 0.03f, true,
                                   0.275f, 0.275f, 0.5f * fDimenScaleTemp * 0.001f);

            //绘制标注
            float fXTemp, fYTemp = fOriginY, fZTemp = fYTemp;
            float fXTemp2;
            // A dimension line runs one step run along the slope, resolved into the two section
            // axes through fsinA and fcosA.
            float fDimenLen = fTemp * fcosA;
            float afDimenStart;
            float afThickDimenEnd;
            float fDimenStart;

            //梯梯段上、下钢筋
            fXTemp2 = fOriginX + 4.0f * (float)dScale * fsinA;
            afThickDimenEnd = fXTemp2;
            afDimenStart = fOriginZ + 4.0f * (float)dScale * fcosA;
            fDimenStart = afDimenStart;
            // Builds a chain dimension across the width. It starts at -W/2, steps to each bar
            // position, and closes at +W/2, so n positions give n + 1 segments. For example, W =
            // 1.2 with positions -0.3, 0, 0.3 gives four 0.3 segments.
            if (afIntervalsIn != null && afIntervalsIn.Length > 0)
            {
                fYTemp = -0.5f * fStairWidth;
                for (int ck = 0; ck < afIntervalsIn.Length; ck++)
                {
                    fZTemp = afIntervalsIn[ck];
                    MarkInter(trans, pEle, fXTemp2, fYTemp, afDimenStart, afThickDimenEnd,
                                           fZTemp, fDimenStart,
                                           fXTemp2 + fDimenLen * fsinA, fYTemp, afDimenStart + fDimenLen * fcosA,
                                           afThickDimenEnd + fDimenLen * fsinA, fZTemp, fDimenStart + fDimenLen * fcosA, null);
                    // The end of this segment becomes the start of the next one, so the segments
                    // join without gaps.
                    fYTemp = fZTemp;
                }
                fZTemp = 0.5f * fStairWidth;
                MarkInter(trans, pEle, fXTemp2, fYTemp, afDimenStart, afThickDimenEnd,
                                        fZTemp, fDimenStart,
                                        fXTemp2 + fDimenLen * fsinA, fYTemp, afDimenStart + fDimenLen * fcosA,
                                        afThickDimenEnd + fDimenLen * fsinA, fZTemp, fDimenStart + fDimenLen * fcosA, null);
            }

            //绘标注
            if (TEleSteelStair.m_pSteels[1] != null)
            {
                fXTemp = fXTemp2; fDistanceTemp1 = afDimenStart;
                // The tag is placed midway between the third and fourth bar positions when there
                // are more than three, otherwise midway between the first and last.
                if (afIntervalsIn.Length > 3)
                    fDistanceTemp = 0.5f * (afIntervalsIn[2] + afIntervalsIn[3]);
                else
                    fDistanceTemp = 0.5f * (afIntervalsIn[afIntervalsIn.Length - 1] + afIntervalsIn[0]);
                AddATag(trans, pView, TEleSteelStair.m_pSteels[1], fXTemp, fDistanceTemp, fDistanceTemp1, 810);
            }
            //角钢
            if (TEleSteelStair.m_pSteels[10] != null)
            {
                // The angle-steel tag sits 3 paper mm below the section origin along the slope and
                // 4 paper mm outside the left edge of the stair.
                fXTemp = fOriginX - 3.0f * (float)dScale * fsinA;
                fDistanceTemp1 = fOriginZ - 3.0f * (float)dScale * fcosA;
                fDistanceTemp = -0.5f * fStairWidth - 4.0f * (float)dScale;
                AddATag(trans, pView, TEleSteelStair.m_pSteels[10], fXTemp, fDistanceTemp, fDistanceTemp1, 810);
            }

            //标注梯踏步侧面钢筋
            fYTemp = -0.5f * fStairWidth;
            fZTemp = 0.5f * fStairWidth;
            fDimenLen = fTemp * fcosA + 5.0f * (float)dScale;
            MarkInter(trans, pEle, fXTemp2, fYTemp, afDimenStart, afThickDimenEnd,
                                        fZTemp, fDimenStart,
                                        fXTemp2 + fDimenLen * fsinA, fYTemp, afDimenStart + fDimenLen * fcosA,
                                        afThickDimenEnd + fDimenLen * fsinA, fZTemp, fDimenStart + fDimenLen * fcosA, null);

            //平台上钢筋
            fXTemp2 = fOriginX - (fStepWidth + 4.0f * (float)dScale) * fsinA;
            afDimenStart = fOriginZ - (fStepWidth + 4.0f * (float)dScale) * fcosA;

            //平台钢筋侧面标注
            fDimenLen = -(float)dScale * 6.0f;
            // From here on, afIntervalsIn holds the platform bar positions, so the tag placement
            // below uses platform bars.
            afIntervalsIn = afIntevalsAvg;
            if (afIntervalsIn != null && afIntervalsIn.Length > 0)
            {
                fYTemp = -0.5f * fStairWidth;
                for (int ck = 0; ck < afIntervalsIn.Length; ck++)
                {
                    fZTemp = afIntervalsIn[ck];
                    MarkInter(trans, pEle, fXTemp2, fYTemp, afDimenStart, fXTemp2, fZTemp, afDimenStart, fXTemp2 + fDimenLen * fsinA,
                        fYTemp, afDimenStart + fDimenLen * fcosA, fXTemp2 + fDimenLen * fsinA, fZTemp, afDimenStart + fDimenLen * fcosA, null);
                    fYTemp = fZTemp;
                }
                fZTemp = 0.5f * fStairWidth;
                MarkInter(trans, pEle, fXTemp2, fYTemp, afDimenStart, fXTemp2, fZTemp, afDimenStart, fXTemp2 + fDimenLen * fsinA,
                            fYTemp, afDimenStart + fDimenLen * fcosA, fXTemp2 + fDimenLen * fsinA, fZTemp, afDimenStart + fDimenLen * fcosA, null);
            }

            //标注钢筋型号 
            if (TEleSteelStair.m_pSteels[0] != null)
            {
                fXTemp = fXTemp2; fDistanceTemp1 = afDimenStart;
                if (afIntervalsIn.Length > 3)
                    fDistanceTemp = 0.5f * (afIntervalsIn[2] + afIntervalsIn[3]);
                else
                    fDistanceTemp = 0.5f * (afIntervalsIn[afIntervalsIn.Length - 1] + afIntervalsIn[0]);
                AddATag(trans, pView, TEleSteelStair.m_pSteels[0], fXTemp, fDistanceTemp, fDistanceTemp1, 810);
            }

            //下平台上筋
            if (TEleSteelStair.m_pSteels[2] != null)
            {
                fXTemp = fXTemp2; fDistanceTemp1 = afDimenStart;
                // This tag uses the gap between the fourth and fifth positions, so it does not sit
                // on the tag placed just above.
                if (afIntervalsIn.Length > 4)
                    fDistanceTemp = 0.5f * (afIntervalsIn[3] + afIntervalsIn[4]);
                else
                    fDistanceTemp = 0.5f * (afIntervalsIn[afIntervalsIn.Length - 1] + afIntervalsIn[0]);
                AddATag(trans, pView, TEleSteelStair.m_pSteels[2], fXTemp, fDistanceTemp, fDistanceTemp1, 810);
            }

            //下平台角筋
            if (TEleSteelStair.m_pSteels[11] != null)
            {
                fXTemp = fXTemp2; fDistanceTemp1 = afDimenStart;
                // Like the angle-steel tag, the corner-bar tag sits 4 paper mm outside the left
                // edge of the width.
                fDistanceTemp = -0.5f * fStairWidth - 4.0f * (float)dScale;
                AddATag(trans, pView, TEleSteelStair.m_pSteels[11], fXTemp, fDistanceTemp, fDistanceTemp1, 810);
            }

            // Releases the view from the shared canvas so later drawing does not go into this
            // section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;



        }

        #endregion

        #region 预制构件调整编辑  after 2017.2.6

        //调整可移动式预制构件为不同型号
        public void ModCanMovePrecastParam(string[] pszParamStr, FamilySymbol pFamilySymbol, Element pEle)
        {
            // Copies each named parameter from the family type onto the instance, as a double.
            // Null or empty names are skipped, and so is any name that is missing on either side.
            // Only the first match on each side is used.
            for (int ck = 0; ck < pszParamStr.Length; ck++)
            {
                if (pszParamStr[ck] != null && pszParamStr[ck].Length > 0)
                {
                    IList<Parameter> pParameters = pFamilySymbol.GetParameters(pszParamStr[ck]);
                    IList<Parameter> _pParameters = pEle.GetParameters(pszParamStr[ck]);
                    if (pParameters.Count > 0 && _pParameters.Count > 0)
                        _pParameters[0].Set(pParameters[0].AsDouble());
                }
            }
        }

        //删除可移动的预制叠合底板
        public void ModCanMovePrecastSlabParam(FamilySymbol pFamilySymbol, Element pEle)
        {
            // Slabs copy only these three size parameters.
            string[] pszParamStr = { "B", "H", "T"};
            ModCanMovePrecastParam(pszParamStr, pFamilySymbol, pEle);
        }

        //删除可移动的预制梁族类型
        public void ModCanMovePrecastBeamParam(FamilySymbol pFamilySymbol, Element pEle)
        {
            // Beams also copy the shear-groove and side-groove sizes.
            string[] pszParamStr = { "B", "H", "L", "抗剪槽外高度", "抗剪槽外宽度", "抗剪槽内高度", "抗剪槽内宽度",
                                     "凹槽侧壁深度",  "凹槽侧壁厚度" };
            ModCanMovePrecastParam(pszParamStr, pFamilySymbol, pEle);
        }

        //删除可移动的预制柱
        public void ModCanMovePrecastColParam(FamilySymbol pFamilySymbol, Element pEle)
        {
            string[] pszParamStr = { "B", "H", "L" };
            ModCanMovePrecastParam(pszParamStr, pFamilySymbol, pEle);
        }

        //删除可移动的预制墙
        public void ModCanMovePrecastWallParam(FamilySymbol pFamilySymbol, Element pEle)
        {
            // Walls copy two opening blocks, the insulation layer sizes and the outer leaf sizes.
            string[] pszParamStr = { "B", "H", "L", "DH1", "DL1", "H1", "L1","DH2",
                                     "DL2","H2","L2","保温层上伸出","保温层厚度",
                                     "保温层右长度","保温层左长度","外叶墙厚度","外叶墙右长度","外叶墙左长度" };
            ModCanMovePrecastParam(pszParamStr, pFamilySymbol, pEle);
        }

        //替换提取预制构件的类别名称为新类型的名称
        public void ReplaceMoveablePrecast(BuiltInCategory category, string oldFamilyName,
                                                string oldFamilySymbolName, string newFamilyName, string newFamilySymbolName)
        {
            //找到当前的旧的族类型
            FamilySymbol oldFamilySymbol = TGsGlobal.FindCurDocFamilySymbol(category, oldFamilyName, oldFamilySymbolName);
            //找到当前的新的族类型
            FamilySymbol newFamilySymbol = TGsGlobal.FindCurDocFamilySymbol(category, newFamilyName, newFamilySymbolName);
            // Nothing is changed unless both the old and new family types exist in the current
            // document.
            if (oldFamilySymbol == null || newFamilySymbol == null) return;
            FilteredElementCollector itor = new FilteredElementCollector(TGsGlobal.GetDocument());
            // Every family instance of the category is scanned; matching is done later by name
            // text, not by the instance's actual type.
            IList<Element> ElementSet = itor.OfClass(typeof(FamilyInstance)).OfCategory(category).ToElements();
            //找到对应族类型下的族实例，然后参数替换
            for (int ck = 0; ck < ElementSet.Count; ck++)
            {
                FamilyInstance pFamilyIns = (FamilyInstance)ElementSet[ck];
                IList<Parameter> pParameters = pFamilyIns.GetParameters("构件名称");
                if (pParameters.Count > 0)
                {
                    string pszValue = pParameters[0].AsString();
                    // Only instances whose "构件名称" text equals the old type's name are changed;
                    // instances with no such parameter or a null value are skipped.
                    if (pszValue != null && pszValue.Equals(oldFamilySymbol.Name))
                    {
                        //判断族类别判断来调用下面哪个函数替换
                        if (oldFamilySymbol.Family.Name.Contains("叠合底板"))
                        {
                            ModCanMovePrecastSlabParam(newFamilySymbol, pFamilyIns);
                        }
                        else if (oldFamilySymbol.Family.Name.Contains("预制梁"))
                        {
                            ModCanMovePrecastBeamParam(newFamilySymbol, pFamilyIns);
                        }
                        else if (oldFamilySymbol.Family.Name.Contains("预制柱"))
                        {
                            ModCanMovePrecastColParam(newFamilySymbol, pFamilyIns);
                        }
                        else if (oldFamilySymbol.Family.Name.Contains("预制墙"))
                        {
                            ModCanMovePrecastWallParam(newFamilySymbol, pFamilyIns);
                        }
                        //修改构件名称属性替换构件名称属性
                        ModEleProperty(pFamilyIns, "构件名称", newFamilySymbol.Name, "");
                    }
                }
            }
        }

        //删除可移动预制构件
        public void DelMoveablePrecastForSymbol(BuiltInCategory category, string sFamilySymbolName)
        {
            // A null name deletes nothing.
            if (sFamilySymbolName == null) return;
            FilteredElementCollector itor = new FilteredElementCollector(TGsGlobal.GetDocument());
            // ToElements gives a fixed list, so deleting instances during the loop does not
            // disturb the iteration.
            IList<Element> ElementSet = itor.OfClass(typeof(FamilyInstance)).OfCategory(category).ToElements();
            for (int ck = 0; ck < ElementSet.Count; ck++)
            {
                FamilyInstance pFamilyIns = (FamilyInstance)ElementSet[ck];
                IList<Parameter> pParameters = pFamilyIns.GetParameters("构件名称");
                if (pParameters.Count > 0)
                {
                    string pszValue = pParameters[0].AsString();
                    if (pszValue != null && pszValue.Equals(sFamilySymbolName))
                    {
                        // Deletes every instance whose "构件名称" text equals the given name; Revit
                        // requires an open transaction for this.
                        m_activeUIDocument.Document.Delete(pFamilyIns.Id);
                    }
                }
            }
        }
        #endregion


        #region 绘制钢结构阳台 2017.10.31
        public void SteelBalcony(Element pEle)
        {
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;
            float fBearWallWidth = 0;
            float fBalconyWidth = 0;
            float fThickMid = 0;
            // Bearing-wall width, balcony width and mid thickness come from the instance; if they
            // cannot be read, nothing is drawn.
            if (TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamilyIns, ref fBearWallWidth, ref fBalconyWidth,
                                                              ref fThickMid) == false) return;

            #region 阳台的构件尺寸
            float fWallWidth, fEdgeWidth, fEdgeHigh1;
            float fEdgeHigh2;
            // Defaults for the edge sizes, which the call below may overwrite.
            fWallWidth = fEdgeWidth = 0.2f;
            fEdgeHigh1 = 0.5f;
            fEdgeHigh2 = 0.11f;
            float fDistanceFromSlabTop = 0.33f;
            if (TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamilyIns, ref fWallWidth, ref fEdgeWidth, ref fEdgeHigh1,
                                                                 ref fEdgeHigh2, ref fDistanceFromSlabTop) == false) return;
            #endregion

            #region 删除线性和构件上钢筋
            // Existing rebar on the element is removed first, so drawing again does not stack
            // duplicate bars.
            TLinkedList<Element> pEleList = new TLinkedList<Element>();
            pEleList.AddLast(pEle);
            DelSteelOnPrecast(pEleList);
            pEleList.Clear();
            #endregion
            #region 删除构件上的预埋钢件
            // Embedded steel parts on the element are removed too, before new bars are added.
            DelBuildInOnPrecast(pEle);
            #endregion

            #region 初始化
            Transform pTrans = ((Instance)pFamilyIns).GetTransform();

            int ck;
            // Clears every shared slab rebar slot so references from an earlier element do not
            // carry over into this one.
            for (ck = 0; ck < TEleSteelSlab.m_pSteels.Length; ck++)
            {
                TEleSteelSlab.m_pSteels[ck] = null;
            }
            FilteredElementCollector itor = new FilteredElementCollector(m_activeUIDocument.Document);
            itor.OfClass(typeof(RebarBarType)).FirstOrDefault<Autodesk.Revit.DB.Element>(t => { return t.Name == "8 HPB300"; });
            Autodesk.Revit.DB.Structure.RebarShape pRebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            #endregion

            float fXStart, fYStart, fZStart;
            #region 绘制钢筋】
            // Right edge: half the bearing-wall width less half fEdgeHigh1, e.g. 1.5 - 0.25 = 1.25
            // for a 3.0 width and 0.5 height, starting at the near balcony edge.
            fXStart = 0.5f * fBearWallWidth - 0.5f * fEdgeHigh1; fYStart = -0.5f * fBalconyWidth;
            // Start height is half of (thickness + edge height 2 - distance from slab top); with
            // the defaults and a 0.12 mid thickness this is 0.5 * (0.12 + 0.11 - 0.33) = -0.05.
            fZStart = 0.5f * (-fDistanceFromSlabTop + fThickMid + fEdgeHigh2);
            SteelLeftRightEdge(pEle, fXStart, fYStart, fZStart, fEdgeWidth, fEdgeHigh1, fEdgeHigh2,
                             fDistanceFromSlabTop, fBalconyWidth, fThickMid, false);

            // The left edge mirrors the right edge's X, uses the wall width instead of the edge
            // width, and passes true where the right edge passes false.
            fXStart = -(0.5f * fBearWallWidth - 0.5f * fEdgeHigh1); fYStart = -0.5f * fBalconyWidth;
            fZStart = 0.5f * (-fDistanceFromSlabTop + fThickMid + fEdgeHigh2);
            SteelLeftRightEdge(pEle, fXStart, fYStart, fZStart, fWallWidth, fEdgeHigh1, fEdgeHigh2,
                             fDistanceFromSlabTop, fBalconyWidth, fThickMid, true);

            // The outer edge starts at the left wall line, half fEdgeHigh1 in from the near
            // balcony edge, at the same start height as the side edges.
            fXStart = -0.5f * fBearWallWidth; fYStart = -0.5f * fBalconyWidth + 0.5f * fEdgeHigh1;
            fZStart = 0.5f * (-fDistanceFromSlabTop + fThickMid + fEdgeHigh2);
            SteelOutEdge(pEle, fXStart, fYStart, fZStart, fWallWidth, fEdgeWidth, fEdgeHigh1, fEdgeHigh2,
                       fDistanceFromSlabTop, fBearWallWidth, fBalconyWidth, fThickMid);

            // The slab bars are drawn last, after all three edge bar sets.
            SteelBalconySlab(pEle, fWallWidth, fEdgeWidth, fEdgeHigh1, fEdgeHigh2, fDistanceFromSlabTop, fBearWallWidth, fBalconyWidth, fThickMid);
            #endregion
        }
        #endregion

    }
}

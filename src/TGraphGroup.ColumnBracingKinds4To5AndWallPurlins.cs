/*
 * Places bracing members between the two columns that GetLeftRightColInform finds around a picked
 * point, and lays out wall purlins for that bay. Both bracing builders set each member's two end
 * points from the column base coordinates plus heights taken from their parameter objects. They
 * pass each member through ModEndToColCeneter, which shifts both ends sideways onto a column
 * center line, and then through FormABeam. SetColSupport4 draws one fixed gable-like pattern,
 * while SetColSupport5 stacks diagonal panels whose heights follow a list of ratios. The
 * wall-purlin path decides whether each bay column is an end column and collects the "GS-薄壁"
 * columns lying inside the span. It sorts those columns along the bay axis and hands everything to
 * FormPurlinForInterval. Columns are matched to a storey throughout by the same test: top level
 * equals the upper level, or base level equals the lower level.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.Linq;
using System.Windows.Controls;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //柱支撑系统，门形支撑
        public void SetColSupport4(float x, float y, float z, float fAn, CSetColSupport4Param cSetColSupportParam)
        {
            // Only the two bottom corners and the two column instances are used below; the top
            // corners are filled but not read in this method.
            TCoord3D TLeftBottom = new TCoord3D(), TLeftTop = new TCoord3D(), TRightBottom = new TCoord3D(), TRightTop = new TCoord3D();
            FamilyInstance pLeftCol = null, pRightCol = null;

            // When no column pair or no level pair is resolved, the method draws nothing and
            // returns without any signal to the caller.
            if (GetLeftRightColInform(x, y, z, fAn, ref TLeftBottom, ref TLeftTop,
                                                  ref TRightBottom, ref TRightTop, ref pLeftCol, ref pRightCol))
            {
                Level pDownLevel = null, pUpLevel = null;
                pDownLevel = null;
                if (GetLevel(z, ref pDownLevel, ref pUpLevel))
                {
                    FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

                    // Generic-model instances are what every FormABeam call in this method
                    // receives as its existing-support collection.
                    FilteredElementCollector supportCliector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    supportCliector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
                    float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
                    TCoord3D TFrom = new TCoord3D();
                    TCoord3D TTo = new TCoord3D();


                    // The same 180 value is passed as the start argument of every member created
                    // here.
                    float fStart = 180.0f;


                    TCoord3D TBeamCenter = new TCoord3D();

                    // Plan midpoint of the two column bases, where the two upper members meet; for
                    // bases at (0,0) and (6,0) it is (3,0).
                    TBeamCenter.x = 0.5f * (TLeftBottom.x + TRightBottom.x);
                    TBeamCenter.y = 0.5f * (TLeftBottom.y + TRightBottom.y);
                    //
                    TFrom.x = TLeftBottom.x;
                    // First upper member: from the left column at height fH1 to the span midpoint
                    // at height fH2; with base z 0, fH1 3 and fH2 4.5 it runs from (0,0,3) to
                    // (3,0,4.5).
                    TFrom.y = TLeftBottom.y;
                    TFrom.z = TLeftBottom.z + cSetColSupportParam.fH1;

                    TTo.x = TBeamCenter.x;
                    TTo.y = TBeamCenter.y;
                    TTo.z = TLeftBottom.z + cSetColSupportParam.fH2;//构件与柱中心点 左对齐 



                    // Both ends must be final before this call, because the sideways shift is
                    // computed from the line they form and then applied equally to both ends; z is
                    // not changed.
                    ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                    FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sUpSupportSectLibName, cSetColSupportParam.sUpSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                    //
                    TFrom.x = TBeamCenter.x;
                    // Second upper member mirrors the first, from the midpoint at fH2 down to the
                    // right column at fH1, which closes the peak shape.
                    TFrom.y = TBeamCenter.y;
                    TFrom.z = TLeftBottom.z + cSetColSupportParam.fH2;
                    TTo.x = TRightBottom.x;
                    TTo.y = TRightBottom.y;
                    TTo.z = TRightBottom.z + cSetColSupportParam.fH1; //构件与柱中心点 右对齐
                    ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                    FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sUpSupportSectLibName, cSetColSupportParam.sUpSupportSectName, supportCliector, 0.0f, 0.0f, 2);

                    //
                    TFrom.x = TLeftBottom.x;
                    // Horizontal tie at height fH1 joining the lower ends of the two upper
                    // members; it uses the horn section names instead of the upper ones.
                    TFrom.y = TLeftBottom.y;
                    TFrom.z = TLeftBottom.z + cSetColSupportParam.fH1;
                    TTo.x = TRightBottom.x;
                    TTo.y = TRightBottom.y;
                    TTo.z = TRightBottom.z + cSetColSupportParam.fH1;
                    ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                    FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sHornSupportSectLibName, cSetColSupportParam.sHornSupportSectName, supportCliector, 0.0f, 0.0f, 2);

                    // With bOnlyUpSupport set, nothing is drawn below height fH1.
                    if (!cSetColSupportParam.bOnlyUpSupport)
                    {
                        // Long diagonal from the left column base up to the right column at fH1;
                        // TFrom takes the whole left-bottom coordinate, including its z.
                        TFrom = TLeftBottom;
                        TTo.x = TRightBottom.x;
                        TTo.y = TRightBottom.y;
                        TTo.z = TRightBottom.z + cSetColSupportParam.fH1;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sDownSupportSectLibName, cSetColSupportParam.sDownSupportSectName, supportCliector, 0.0f, 0.0f, 2);

                        // Left column at fH1 down to the span midpoint at half of fH1; with fH1 3
                        // the midpoint end sits 1.5 above the left base.
                        TFrom.x = TLeftBottom.x;
                        TFrom.y = TLeftBottom.y;
                        TFrom.z = TLeftBottom.z + cSetColSupportParam.fH1;
                        TTo.x = 0.5f * (TLeftBottom.x + TRightBottom.x);
                        TTo.y = 0.5f * (TLeftBottom.y + TRightBottom.y);
                        TTo.z = TLeftBottom.z + 0.5f * cSetColSupportParam.fH1;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sDownSupportSectLibName, cSetColSupportParam.sDownSupportSectName, supportCliector, 0.0f, 0.0f, 2);

                        // Continues from that midpoint at half fH1 down to the right column base,
                        // so the two lower members form a zigzag below the tie.
                        TFrom.x = 0.5f * (TLeftBottom.x + TRightBottom.x);
                        TFrom.y = 0.5f * (TLeftBottom.y + TRightBottom.y);
                        TFrom.z = TLeftBottom.z + 0.5f * cSetColSupportParam.fH1;
                        TTo = TRightBottom;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sDownSupportSectLibName, cSetColSupportParam.sDownSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                    }

                }
            }
        }

        public void SetColSupport5(float x, float y, float z, float fAn, CSetColSupport5Param cSetColSupportParam)
        {
            TCoord3D TLeftBottom = new TCoord3D(), TLeftTop = new TCoord3D(), TRightBottom = new TCoord3D(), TRightTop = new TCoord3D();
            FamilyInstance pLeftCol = null, pRightCol = null;



            if (GetLeftRightColInform(x, y, z, fAn, ref TLeftBottom, ref TLeftTop,
                                                  ref TRightBottom, ref TRightTop, ref pLeftCol, ref pRightCol))
            {
                Level pDownLevel = null, pUpLevel = null;
                pDownLevel = null;
                if (GetLevel(z, ref pDownLevel, ref pUpLevel))
                {
                    FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

                    FilteredElementCollector supportCliector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    supportCliector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
                    float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);

                    TCoord3D TFrom = new TCoord3D();
                    TCoord3D TTo = new TCoord3D();
                    float fStart = 180.0f;
                    // Running base height of the current panel above the bases; it grows by each
                    // panel height at the end of the loop.
                    float fTem = 0.0f;

                    // Scale that turns ratios into heights: fH 6 with ratios {1,2} gives sum 3 and
                    // scale 2, so panel heights are 2 and 4; an empty ratio array skips the loop
                    // and draws nothing.
                    float fTemSum = (float)cSetColSupportParam.fH / cSetColSupportParam.fHRatios.Sum();
                    float fKL = 0.0f;

                    for (int i = 0; i < cSetColSupportParam.fHRatios.Length; i++)
                    {
                        // Height of this panel, its ratio times the scale.
                        fKL = cSetColSupportParam.fHRatios[i] * fTemSum;

                        // Panel diagonal from the left column at the panel bottom to the right
                        // column at the panel top.
                        TFrom.x = TLeftBottom.x;
                        TFrom.y = TLeftBottom.y;
                        TFrom.z = TLeftBottom.z + fTem;
                        TTo.x = TRightBottom.x;
                        TTo.y = TRightBottom.y;
                        TTo.z = TRightBottom.z + fTem + fKL;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sSupportSectLibName, cSetColSupportParam.sSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                        // Left column at the panel top down to the span midpoint at half the panel
                        // height; for a first panel of height 2 that is from z 2 to z 1.
                        TFrom.x = TLeftBottom.x;
                        TFrom.y = TLeftBottom.y;
                        TFrom.z = TLeftBottom.z + fTem + fKL;
                        TTo.x = 0.5f * (TLeftBottom.x + TRightBottom.x);
                        TTo.y = 0.5f * (TLeftBottom.y + TRightBottom.y);
                        TTo.z = TLeftBottom.z + fTem + 0.5f * fKL;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sSupportSectLibName, cSetColSupportParam.sSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                        // From that midpoint down to the right column at the panel bottom; the
                        // bottom height is measured from the left base z, not the right one.
                        TFrom.x = 0.5f * (TLeftBottom.x + TRightBottom.x);
                        TFrom.y = 0.5f * (TLeftBottom.y + TRightBottom.y);
                        TFrom.z = TLeftBottom.z + fTem + 0.5f * fKL;
                        TTo.x = TRightBottom.x;
                        TTo.y = TRightBottom.y;
                        TTo.z = TLeftBottom.z + fTem;
                        ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标

                        FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sSupportSectLibName, cSetColSupportParam.sSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                        // Optional horizontal at the panel top, drawn with the horn section; it
                        // forms the top edge of this panel and the bottom edge of the next.
                        if (cSetColSupportParam.bSetHornSupport)
                        {
                            TFrom.x = TLeftBottom.x;
                            TFrom.y = TLeftBottom.y;
                            TFrom.z = TLeftBottom.z + fTem + fKL;
                            TTo.x = TRightBottom.x;
                            TTo.y = TRightBottom.y;
                            TTo.z = TRightBottom.z + fTem + fKL;
                            ModEndToColCeneter(ref TFrom.x, ref TFrom.y, ref TFrom.z, ref TTo.x, ref TTo.y, ref TTo.z, pLeftCol, pRightCol); //修改支撑起终点坐标
                            FormABeam(TFrom, TTo, fStart, pUpLevel, cSetColSupportParam.sHornSupportSectLibName, cSetColSupportParam.sHornSupportSectName, supportCliector, 0.0f, 0.0f, 2);
                        }
                        // The next panel starts where this one ends; with heights 2 and 4 fTem
                        // goes 0, 2, 6, ending at fH.
                        fTem += fKL;
                    }
                }
            }

        }

        //对齐用左右柱子截取的方法得到左右柱子
        public void GetLeftRightCol(float x1, float y1, float z1, float x2, float y2, float z2,
                                                   Level pDownLevel, Level pUpLevel,
                                                   FilteredElementCollector collectorCol,
                                                    ref FamilyInstance pLeftCol, ref FamilyInstance pRightCol)
        {
            // Only columns whose top level equals the upper level or whose base level equals the
            // lower level are examined; the loop stops when both points have matched a column.
            foreach (Element e in collectorCol.ToElements())
            {
                // Exact runtime type comparison, so only plain FamilyInstance objects pass this
                // check.
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;

                    if (pFamilyInstance.StructuralType == StructuralType.Column)
                    {
                        Level pLevel = null, pLevel1 = null; ;
                        // Despite the variable names, pLevel receives the column's top level and
                        // pLevel1 its base level.
                        Parameter paraBottomLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_TOP_LEVEL_PARAM);
                        if (paraBottomLevel != null)
                            pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraBottomLevel.AsElementId()) as Level;
                        Parameter paraTopLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM);
                        if (paraTopLevel != null)
                            pLevel1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraTopLevel.AsElementId()) as Level;

                        // pUpLevel and pDownLevel are dereferenced here whenever the matching
                        // parameter is found, so callers must pass non-null levels.
                        if ((pLevel != null && pLevel.Id == pUpLevel.Id) || (pLevel1 != null && pLevel1.Id == pDownLevel.Id))
                        {
                            // The null-coalescing keeps an earlier match, so a later column that
                            // misses the point cannot clear it; one column may match both points.
                            pLeftCol = OnRevitColumn(x1, y1, z1, pFamilyInstance) ?? pLeftCol;
                            pRightCol = OnRevitColumn(x2, y2, z2, pFamilyInstance) ?? pRightCol;
                            if (pLeftCol != null && pRightCol != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the column when the point lies within its height range (0.1 tolerance) and
        /// inside its rotated half section grown by 0.01; any failed test returns null.
        /// </summary>
        public FamilyInstance OnRevitColumn(float x, float y, float z, FamilyInstance pFamilyInstance)  //不要扫错了也可能会扫描到支撑
        {
            //判断点(x,y,z)是否在踢家族族柱内
            XYZ pStart;
            XYZ pEnd;
            pStart = XYZ.Zero;
            pEnd = XYZ.Zero;
            // Without two end points the column cannot be tested, so it is treated as not
            // containing the point.
            if (GetColTwoEnds(pFamilyInstance, ref pStart, ref pEnd))
            {
                // Coarse plan window of 5 units around the start point, applied before the finer
                // section test below.
                float fDZ = 5.0f;  //平面偏差

                float fX, fY, fZ1, fZ2;
                fZ1 = fZ2 = fX = fY = 0.0f;
                DeviceToUser(ref fZ1, pStart.Z);

                // The start point is treated as the lower end: a point more than 0.1 below it is
                // rejected, so z -0.05 still passes for a start at z 0.
                if (fZ1 - 0.1f > z)
                {
                    return null;
                }

                DeviceToUser(ref fZ2, pEnd.Z);
                if (fZ2 + 0.1f < z)
                {
                    return null;
                }

                // Plan position is taken from the start point only, which the checks below treat
                // as the column axis.
                DeviceToUser(ref fX, ref fY, pStart.X, pStart.Y);

                if (x < fX - fDZ)
                {
                    return null;
                }
                if (x > fX + fDZ)
                {
                    return null;
                }
                if (y < fY - fDZ)
                {
                    return null;
                }
                if (y > fY + fDZ)
                {
                    return null;
                }


                float fB1, fH1;
                // Initial values are overwritten by GetBHFromColEle, which itself falls back to
                // 0.4 when no bounding box exists.
                fB1 = fH1 = 0.4f;
                GetBHFromColEle(pFamilyInstance, ref fB1, ref fH1);
                // Half extents plus 0.01 tolerance; a 0.4 width gives a limit of 0.21 on each side
                // of the axis.
                fB1 = 0.5f * fB1 + 0.01f;
                fH1 = 0.5f * fH1 + 0.01f;

                float fAngle1;
                fAngle1 = GetColAngle(pFamilyInstance);




                float fCos1 = (float)Math.Cos(fAngle1 / 180.0 * Math.PI), fSin1 = (float)Math.Sin(fAngle1 / 180.0 * Math.PI);

                // Rotates the offset into the column's local axes; at angle 90 fCos is 0 and fSin
                // 1, so fX12 is the y offset and fY12 the negated x offset.
                float fX12 = (x - fX) * fCos1 + (y - fY) * fSin1;
                float fY12 = -(x - fX) * fSin1 + (y - fY) * fCos1;

                if (fX12 < -fB1)
                {
                    return null;
                }
                if (fX12 > fB1)
                {
                    return null;
                }
                if (fY12 < -fH1)
                {
                    return null;
                }
                if (fY12 > fH1)
                {
                    return null;
                }
                return pFamilyInstance;
            }

            return null;

        }

        /// <summary>
        /// Width and depth come from the X and Y extents of the column type's bounding box taken
        /// with no view, converted by DeviceToUser; both stay 0.4 otherwise.
        /// </summary>
        public void GetBHFromColEle(FamilyInstance pFamilyInstance, ref float fB, ref float fH)
        {
            fB = fH = 0.4f;
            if (pFamilyInstance != null && pFamilyInstance.Symbol != null)
            {
                BoundingBoxXYZ retVal  = pFamilyInstance.Symbol.get_BoundingBox(null);                      
                if ( retVal != null)
                {
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fB, ref fH, Math.Abs(retVal.Max.X - retVal.Min.X), Math.Abs(retVal.Max.Y - retVal.Min.Y));
                }
            }
        }
        /// <summary>
        /// Returns the column rotation in degrees, from the bend direction parameter when present,
        /// else from the direction of the transform's X basis via GetAngle.
        /// </summary>
        public float GetColAngle(FamilyInstance pFamilyInstance)
        {
            Parameter pAngle = pFamilyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
            float retvalue = 0.0f;
            if (pAngle != null)
            {
                // The parameter value is converted by huDuToDu; results within 0.01 of zero stay
                // as they are, and all others are negated.
                retvalue = (float)TGsGlobal.huDuToDu(pAngle.AsDouble());
                if (Math.Abs(retvalue) > 0.01)
                {
                    retvalue = -retvalue;
                }
            }
            else
            {
                Transform pTransform = pFamilyInstance.GetTransform();
                if (pTransform != null)
                {
                    XYZ px = pTransform.get_Basis(0);
                    XYZ py = pTransform.get_Basis(1);
                    XYZ pz = pTransform.get_Basis(2);

                    retvalue = TGsGlobal.GetAngle(0.0f, 0.0f, (float)px.X, (float)px.Y);
                }
            }
            return retvalue;
        }
        /// <summary>
        /// Moves both ends of a member by the same amount along the member's plan normal, so the
        /// member keeps its direction and length while its line passes through a column center.
        /// </summary>
        public void ModEndToColCeneter(ref float x1, ref float y1, ref float z1, ref float x2, ref float y2, ref float z2,
                                              FamilyInstance pLeftCol, FamilyInstance pRightCol)
        {
            //修改支撑起终点坐标
            if (pLeftCol == null && pRightCol == null)
            {
                return;
            }
            float x0, y0, xx0 = 0.0f, xx1 = 0.0f;

            // The normal is (-fSin, fCos) of the member's plan angle; the offsets below are signed
            // distances of each column center from the member line along it.
            float fAngle = TGsGlobal.GetAngle(x1, y1, x2, y2);
            float fCos = (float)Math.Cos(fAngle / 180.0 * Math.PI), fSin = (float)Math.Sin(fAngle / 180.0 * Math.PI);

            bool bLeft = false, bRight = false;

            x0 = y0 = 0.0f;



            xx0 = xx1 = 0.0f;
      
            if (pLeftCol != null)
            {
                // x0 and y0 are reused for the right column, so each offset is computed right
                // after its own center lookup.
                if (GetColCenterFromEle(pLeftCol, ref x0, ref y0))
                {
                    xx0 = -(x0 - x1) * fSin + (y0 - y1) * fCos;
                    bLeft = true;
                }
            }
            if (pRightCol != null)
            {
                if (GetColCenterFromEle(pRightCol, ref x0, ref y0))
                {
                    xx1 = -(x0 - x1) * fSin + (y0 - y1) * fCos; ;
                    bRight = true;
                }
            }
            // If neither center can be found, the member is left untouched.
            if (bLeft == false && bRight == false)
            {
                return;
            }

            //取偏移较小的数
            float xx;
            // The smaller signed offset wins when both are known, not the smaller magnitude: left
            // 0.2 and right 0.3 give 0.2, and left 0.2 and right -0.5 give -0.5.
            if (bLeft)
            {
                xx = xx0;
                if (bRight && xx > xx1)//两边都在
                {
                    xx = xx1;
                }
            }
            else
            {
                xx = xx1;
            }

            //偏移


            x1 += -xx * fSin;
            // With a member from (0,0) to (6,0) at angle 0 and xx 0.2, both ends move to y 0.2.
            y1 += xx * fCos;


            x2 += -xx * fSin;
            y2 += xx * fCos;


        }


        /// <summary>
        /// Plan center of a column from its start point; x0 and y0 are left unchanged when the end
        /// points cannot be read, and the return value reports that.
        /// </summary>
        public bool GetColCenterFromEle(FamilyInstance pCol, ref float x0, ref float y0)
        {
            XYZ TStart = XYZ.Zero;
            XYZ TEnd = XYZ.Zero;
            bool bStart = GetColTwoEnds(pCol, ref TStart, ref TEnd);
            if (bStart)
            {
                DeviceToUser(ref x0, ref y0, TStart.X, TStart.Y);


                // For this named family, the center is moved by half the "hi" parameter, converted
                // by FtToM, along the column angle.
                if (pCol.Symbol.FamilyName.Contains("GS-焊接变截面H型钢柱"))
                {
                    float fAngle = GetColAngle(pCol);
                    IList<Parameter> ps = pCol.Symbol.GetParameters("hi");

                    // Only the first parameter with that name is used.
                    if (ps.Count > 0)
                    {
                        Parameter para = ps[0];
                        if (para != null)
                        {
                            float fLi = PrivoNiaTools.RevitMaths.FtToM((float)para.AsDouble());
                            x0 += 0.5f * fLi * (float)Math.Cos(fAngle / 180.0 * Math.PI);
                            y0 += 0.5f * fLi * (float)Math.Sin(fAngle / 180.0 * Math.PI);

                        }
                    }
                }
            }
            return bStart;
        }
        /// <summary>
        /// Resolves the bay's columns and levels, then works out the purlin offset, the end-column
        /// flags and the sorted in-span columns before FormPurlinForInterval draws the purlins.
        /// </summary>
        public void SetWallPurlin(float x, float y, float z, float fAn, CSetWallPurlinParam cSetWallPurlinParam, CSetKneeBracingParam cSetKneeBracingParam)
        {
            //设置墙檩条

            TCoord3D TLeftBottom = new TCoord3D(), TLeftTop = new TCoord3D(), TRightBottom = new TCoord3D(), TRightTop = new TCoord3D();
            FamilyInstance pLeftCol = null, pRightCol = null;

            if (GetLeftRightColInform(x, y, z, fAn, ref TLeftBottom, ref TLeftTop,
                                                  ref TRightBottom, ref TRightTop, ref pLeftCol, ref pRightCol))
            {
                Level pDownLevel = null, pUpLevel = null;
                pDownLevel = null;
                if (GetLevel(z, ref pDownLevel, ref pUpLevel))
                {
                    bool bLeftRight = JudgeLineRightIsOut(pDownLevel, pUpLevel, x, y, fAn, TLeftBottom, TRightBottom); //判断线路是否侮柱子边缘   bLeftRight =true 也就是看到的左右与实际的左右相反(用看的左右)
                    //柱截面偏移
                    float fOffset = 0.0f;
                    // Offset computed from the wall purlin section and both columns; it depends on
                    // the view-side flag computed just above.
                    fOffset = GetWallPurlinOffset(bLeftRight, x, y, fAn, pLeftCol, pRightCol, cSetWallPurlinParam.sWallPurlinSectLibName, cSetWallPurlinParam.sWallPurlinSectName);


                    // 判断本跨左右柱是否是边柱(外围的柱子)
                    bool bLeftEnd, bRightEnd;
                    bLeftEnd = bRightEnd = false;
                    // Flags become true when no other column lies just beyond that side of the
                    // bay.
                    JudgePurlinLeftRighEnd(pDownLevel, pUpLevel, x, y, fAn, TLeftBottom, TRightBottom, ref bLeftEnd, ref bRightEnd);


                    //取柱子
                    //收集所用的柱子
                    FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    // Framing instances are passed on for FormPurlinForInterval to work with.
                    collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

                    FilteredElementCollector supportCliector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    supportCliector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

                    float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
                    //获取门洞，窗洞及开口尺寸

                    //门洞，窗洞及开口尺寸，被判断在冲激力内的记录下来
                    int iDoorWinColNum = 0;
                    // Capacity is 100 entries, and GetDoorWinCol writes into it by index, so the
                    // matched count must stay at or below 100.
                    FamilyInstance[] DoorWinCol = new FamilyInstance[100];
                    // Unlike the other collectors here, this one holds structural columns, the
                    // category searched for in-span columns.
                    GetDoorWinCol(pDownLevel, pUpLevel, x, y, fAn, TLeftBottom, TLeftTop, TRightBottom, TRightTop, ref iDoorWinColNum, ref DoorWinCol, new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns));


                    // Sorting must follow collection, because the interval builder receives the
                    // columns ordered left to right along the bay axis.
                    SortDoorWinCol(x, y, fAn, ref iDoorWinColNum, ref DoorWinCol);

                    //中间段，是按左柱左侧到右柱，结点划分范围
                    //输入：bLeftEnd,bRightEnd,iDoorWinColNum,iDoorWinColNum
                    //输出：惯例是按左柱左侧到右柱右侧展开范围，

                    FormPurlinForInterval(pUpLevel, x, y, fAn, fOffset, bLeftRight, bLeftEnd, bRightEnd, TLeftBottom,
                                                              TLeftTop, TRightBottom, TRightTop, iDoorWinColNum, DoorWinCol,
                                                              supportCliector, collectorCol,
                                                              cSetWallPurlinParam, cSetKneeBracingParam, pLeftCol, pRightCol);

                }
            }
        }
        /// <summary>
        /// A side counts as an end when no column on the purlin line lies between 1 and 50 units
        /// beyond that side along the bay axis.
        /// </summary>
        public void JudgePurlinLeftRighEnd(Level pDownLevel, Level pUpLevel, float x, float y, float fAn,
                                                                      TCoord3D pLeftColBottom, TCoord3D pRightColBottom,
                                                                      ref bool bLeftEnd, ref bool bRightEnd)
        {
            bLeftEnd = bRightEnd = false;

            XYZ TStart = XYZ.Zero;
            XYZ TEnd = XYZ.Zero;
            float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
            // Distances along the bay axis from (x, y) at angle fAn; the bay columns' own
            // positions mark the two sides.
            float xLeft = (pLeftColBottom.x - x) * fCos + (pLeftColBottom.y - y) * fSin;//左端相对坐标
            float xRight = (pRightColBottom.x - x) * fCos + (pRightColBottom.y - y) * fSin;//右端相对坐标
            FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

            int i0 = 0;
            int i1 = 0;
            float xx0 = 0.0f, yy0 = 0.0f;
            float xx;
            foreach (Element e in collectorCol.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;

                    if (pFamilyInstance.StructuralType == StructuralType.Column) //族柱
                    {
                        Level pLevel = null, pLevel1 = null; ;
                        Parameter paraBottomLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_TOP_LEVEL_PARAM);
                        if (paraBottomLevel != null)
                            pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraBottomLevel.AsElementId()) as Level;
                        Parameter paraTopLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM);
                        if (paraTopLevel != null)
                            pLevel1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraTopLevel.AsElementId()) as Level;
                        if ((pLevel != null && pLevel.Id == pUpLevel.Id) || (pLevel1 != null && pLevel1.Id == pDownLevel.Id))
                        {
                            if (GetColTwoEnds(pFamilyInstance, ref TStart, ref TEnd))
                            {
                                //取坐标值
                                DeviceToUser(ref xx0, ref yy0, TStart.X, TStart.Y);
                                xx = (xx0 - x) * fCos + (yy0 - y) * fSin;//构件相对坐标
                                // Only columns within 1 unit of the bay line count; this is the
                                // perpendicular distance.
                                if (Math.Abs(-(xx0 - x) * fSin + (yy0 - y) * fCos) < 1.0)   //在檩条平面上
                                {
                                    //判断是否是端部柱
                                    if (xx < xLeft - 1.0f && xx > xLeft - 50.0f)
                                    {
                                        i0++;   //有在最左侧的墙
                                    }
                                    if (xx < xRight + 50.0f && xx > xRight + 1.0f)
                                    {
                                        i1++;//有在最右侧的墙
                                    }
                                    // Once both sides have a neighbour, both flags will stay
                                    // false, so scanning stops.
                                    if (i0 != 0 && i1 != 0)
                                        break;//加快开都速度

                                }
                            }
                        }
                    }
                }
            }
            // No neighbour found on the left, so the left column is an end column.
            if (i0 == 0) //最左侧没有墙
            {
                bLeftEnd = true;
            }
            if (i1 == 0)
            {
                bRightEnd = true;
            }
        }
        /// <summary>
        /// Collects "GS-薄壁" columns of this storey that lie on the bay line and strictly between
        /// the two bay columns, in collection order.
        /// </summary>
        public void GetDoorWinCol(Level pDownLevel, Level pUpLevel, float x, float y, float fAn, TCoord3D pLeftColBottom, TCoord3D pLeftColTop, TCoord3D pRightColBottom, TCoord3D pRightColTop,
                                             ref int iDoorWinColNum, ref FamilyInstance[] pDoorWinCol, FilteredElementCollector collectorCol)
        {
            iDoorWinColNum = 0;
            float xx0, yy0;
            xx0 = yy0 = 0.0f;
            float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
            float xx;
            float xLeft = (pLeftColBottom.x - x) * fCos + (pLeftColBottom.y - y) * fSin;
            float xRight = (pRightColBottom.x - x) * fCos + (pRightColBottom.y - y) * fSin;
            // Shrinking the range by 0.1 keeps the bay's own columns out; for sides at 0 and 6 the
            // range is 0.1 to 5.9, so a column at 3 is kept.
            xLeft += 0.1f;
            xRight -= 0.1f;
            XYZ TStart = XYZ.Zero;
            XYZ TEnd = XYZ.Zero;
            foreach (Element e in collectorCol.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;
                    if (pFamilyInstance.StructuralType == StructuralType.Column) //族柱
                    {
                        Level pLevel = null, pLevel1 = null; ;
                        Parameter paraBottomLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_TOP_LEVEL_PARAM);
                        if (paraBottomLevel != null)
                            pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraBottomLevel.AsElementId()) as Level;
                        Parameter paraTopLevel = e.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM);
                        if (paraTopLevel != null)
                            pLevel1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paraTopLevel.AsElementId()) as Level;
                        if ((pLevel != null && pLevel.Id == pUpLevel.Id) || (pLevel1 != null && pLevel1.Id == pDownLevel.Id))
                        {
                            // Only families whose name contains this text are collected; others of
                            // the storey are ignored.
                            if (pFamilyInstance.Symbol.FamilyName.Contains("GS-薄壁"))   //预埋薄壁
                            {
                                if (GetColTwoEnds(e, ref TStart, ref TEnd))
                                {
                                    //取坐标值
                                    DeviceToUser(ref xx0, ref yy0, TStart.X, TStart.Y);
                                    // Within 1 unit of the bay line perpendicular to it.
                                    if (Math.Abs(-(xx0 - x) * fSin + (yy0 - y) * fCos) < 1.0)   //在冲激力平面上
                                    {
                                        xx = (xx0 - x) * fCos + (yy0 - y) * fSin;
                                        if (xx >= xLeft && xx <= xRight)
                                        {
                                            // Count and array grow together, so entries 0 to
                                            // iDoorWinColNum-1 are always filled.
                                            pDoorWinCol[iDoorWinColNum] = pFamilyInstance;
                                            iDoorWinColNum++;
                                        }

                                    }//判断是否在檩条平面上
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// In-place selection sort by position along the bay axis, ascending; xx tracks the
        /// smallest position found so far for slot i.
        /// </summary>
        public void SortDoorWinCol(float x, float y, float fAn, ref int iDoorWinColNum, ref FamilyInstance[] pDoorWinCol)
        {
            int i, j;
            //按左返到右边的距离排列
            float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
            float x0, y0, xx, xx2;
            x0 = y0 = 0.0f;
            XYZ TStart = XYZ.Zero;
            XYZ TEnd = XYZ.Zero;
            for (i = 0; i < iDoorWinColNum; i++)
            {
                // An entry whose end points cannot be read is skipped as slot i and never compared
                // as j, so it stays where it is.
                if (GetColTwoEnds(pDoorWinCol[i], ref TStart, ref TEnd))
                {
                    DeviceToUser(ref x0, ref y0, TStart.X, TStart.Y);
                    xx = (x0 - x) * fCos + (y0 - y) * fSin;//构件相对坐标
                    for (j = i + 1; j < iDoorWinColNum; j++)
                    {
                        if (GetColTwoEnds(pDoorWinCol[j], ref TStart, ref TEnd))
                        {
                            DeviceToUser(ref x0, ref y0, TStart.X, TStart.Y);
                            xx2 = (x0 - x) * fCos + (y0 - y) * fSin;//构件相对坐标;
                            if (xx > xx2)
                            {
                                FamilyInstance pTemP = pDoorWinCol[i];
                                pDoorWinCol[i] = pDoorWinCol[j];
                                pDoorWinCol[j] = pTemP;
                                // Later j entries compare against the new minimum; positions
                                // [4,1,2] become [1,4,2] after the first pass and [1,2,4] after
                                // the second.
                                xx = xx2;
                            }
                        }
                    }
                }
            }
        }
    }//end class
}

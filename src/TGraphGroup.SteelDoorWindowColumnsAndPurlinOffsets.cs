/*
 * Places steel members around a door or window opening in a Revit model, plus the geometry queries
 * that placement needs. SetDoorWinCol drives the flow. GetLeftRightColInform finds the nearest
 * structural column on each side of the insertion point along direction fAn, and GetLevel finds
 * the levels above and below z. JudgeLineRightIsOut picks which side of the opening line counts as
 * outside, and GetWallPurlinOffset turns column bounding boxes and the purlin width into a
 * perpendicular shift. The result is a pair of opening columns or, for strip windows, two
 * horizontal purlin beams. Positions move between user floats and Revit XYZ values through
 * UserToDevice and DeviceToUser, and every method works on the document held by
 * TGsGlobal.States.GraphGroup.m_activeUIDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GsNetTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Analysis;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 钢结构

        /// <summary>
        /// 放置广义族到设计区
        /// </summary>
        public FamilyInstance FormAGenricModel(FamilySymbol pfamilySymbol, Level pLevel, float x, float y, float z, float fAn)
        {
            // The family is created at the level with zero height, and its height is applied
            // afterwards as a level offset. Only x and y reach the insertion point.
            double dev_x = 0, dev_y = 0, dev_z = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dev_x, ref dev_y);
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref dev_z);
            XYZ p = new XYZ(dev_x, dev_y, 0);
            // FAMILY_LEVEL_OFFSET_PARAM is measured from the host level, so the absolute height is
            // made relative to it. Example: z converts to 12.0 and the level elevation is 10.0, so
            // the offset set below is 2.0.
            dev_z -= pLevel.Elevation;
            FamilyInstance newModel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(p, pfamilySymbol, pLevel, StructuralType.NonStructural);
            if (newModel != null)
            {
                Autodesk.Revit.DB.Parameter pModelZ = newModel.get_Parameter(BuiltInParameter.FAMILY_LEVEL_OFFSET_PARAM);
                // If the family has no level offset parameter, the instance stays at the level
                // elevation and the requested height is lost without notice.
                if (pModelZ != null)
                {
                    pModelZ.Set(dev_z);
                }
                // Angles within 0.01 degrees of zero skip the rotation. RotateElement takes
                // radians, so fAn (degrees) goes through TGsGlobal.dToHudu first.
                if (Math.Abs(fAn) > 0.01)
                {
                    XYZ p1 = new XYZ(dev_x, dev_y, pLevel.Elevation);
                    // Only the direction of the axis matters. Two points one unit apart on the
                    // vertical through the insertion point make the instance spin in place.
                    XYZ p2 = new XYZ(dev_x, dev_y, pLevel.Elevation + 1.0);
                    Line axisLine = Line.CreateBound(p1, p2);
                    ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newModel.Id, axisLine, TGsGlobal.dToHudu(fAn));
                }
            }
            return newModel;
        }

        /// <summary>
        /// 选择剖面图
        /// </summary>
        public void SelAxisSectView(Grid pGrid)
        {
            // The view name is a fixed prefix, a dash, the grid name and a fixed suffix. If
            // several section views share that name, the last one the collector returns is used.
            string sFindViewName = "剖面图";
            sFindViewName = sFindViewName + "-" + pGrid.Name + "轴";
            Autodesk.Revit.DB.View selView = null;
            FilteredElementCollector a2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            a2.OfClass(typeof(ViewSection));
            foreach (Element e in a2.ToElements())
            {
                if (e.Name.Equals(sFindViewName))
                {
                    selView = (Autodesk.Revit.DB.View)e;
                }
            }
            if (selView == null && !pGrid.IsCurved)
            {
                // Reached only for a grid that is not curved, whose curve is treated as a Line. A
                // curved grid with no matching view leaves selView null, and nothing is activated.
                Line l = pGrid.Curve as Line;
                XYZ p1 = l.GetEndPoint(0);
                XYZ p2 = l.GetEndPoint(1);

                float fSectP1X = 0, fSectP1Y = 0, fSectP2X = 0, fSectP2Y = 0;
                // FormAnElevateView takes user-space floats, so both grid ends are converted back
                // from device coordinates.
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fSectP1X, ref fSectP1Y, p1.X, p1.Y);
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fSectP2X, ref fSectP2Y, p2.X, p2.Y);
                float fAn = TGsGlobal.GetAngle(fSectP1X, fSectP1Y, fSectP2X, fSectP2Y);
                // Directions from GetAngle within 0 to 182 degrees, or within 358 to 360, keep the
                // end order. Any other direction swaps the two ends so the section is built with
                // the reversed direction. Example: a grid reported at 270 degrees is swapped and
                // runs at 90.
                if (fAn >= 0f && fAn <= 182f)
                {
                    ;
                }
                else if (fAn >= 358f && fAn <= 360f)
                {
                    ;
                }
                else
                {
                    float ftmp = fSectP1X;
                    fSectP1X = fSectP2X;
                    fSectP2X = ftmp;
                    ftmp = fSectP1Y;
                    fSectP1Y = fSectP2Y;
                    fSectP2Y = ftmp;
                }
                // The section's height range spans all levels in the model, extended upward by 10
                // user units above the highest one.
                float fMinLevel = 0; float fMaxLevel = 0;
                this.GetLayerMaxMinZ(ref fMinLevel, ref fMaxLevel);

                fMaxLevel += 10;
                selView = FormAnElevateView(sFindViewName, fSectP1X, fSectP1Y, fSectP2X, fSectP2Y, fMinLevel, fMaxLevel);
            }
            if (selView != null)
            {
                // Revit does not allow the active view to change while a transaction is open. The
                // current transaction is committed first, and afterwards a new one is started
                // under the same name so callers continue inside an open transaction.
                TGsGlobal.CommitTransaction(false);
                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = selView;
                TGsGlobal.States.Start(TGsGlobal.States.m_ptransAction.GetName(), false);
            }
        }

        /// <summary>
        /// 获得当前设计的设置层的最高层和最底层
        /// </summary>
        /// <param name="fMinZ">当前设计的设置层的最底层</param>
        /// <param name="fMaxZ">当前设计的设置层的最高层</param>
        public void GetLayerMaxMinZ(ref float fMinZ, ref float fMaxZ)
        {
            // Both bounds start at 0, so 0 is always inside the result. If every level lies above
            // 0, fMinZ stays 0; with no levels at all, both stay 0. Example: levels at -3, 0, 4
            // and 8 give fMinZ = -3 and fMaxZ = 8.
            fMinZ = fMaxZ = 0;
            IOrderedEnumerable<Level> levelList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document)
                                                        .WherePasses(new ElementClassFilter(typeof(Level)))
                                                        .Cast<Level>().OrderBy(e => e.Elevation);
            float fDeviceZ = 0;
            foreach (Level level in levelList)
            {
                // Each level elevation is converted to user units before it is compared, so both
                // bounds are in user units.
                DeviceToUser(ref fDeviceZ, level.Elevation);
                if (fDeviceZ < fMinZ)
                {
                    fMinZ = fDeviceZ;
                }
                else if (fDeviceZ > fMaxZ)
                {
                    fMaxZ = fDeviceZ;
                }
            }
        }
        /// <summary>
        /// 门窗柱子
        /// </summary>
        public void SetDoorWinCol(float x, float y, float z, float fAn, bool bIsDoor, CSetWindowDoorParam cSetWindowDoorParam)
        {
            // The method returns without placing anything if no usable column lies on the opening
            // line near the point, or if z has no level above or below it.
            TCoord3D pLeftColBottom = new TCoord3D();
            TCoord3D pLeftColTop = new TCoord3D();
            TCoord3D pRightColBottom = new TCoord3D();
            TCoord3D pRightColTop = new TCoord3D();
            FamilyInstance pLeftCol = null;
            FamilyInstance pRightCol = null;
            if (!GetLeftRightColInform(x, y, z, fAn, ref pLeftColBottom, ref pLeftColTop, ref pRightColBottom, ref pRightColTop, ref pLeftCol, ref pRightCol))
            {
                return;
            }

            Level pDownLevel; Level pUpLevel = null;
            pDownLevel = null;
            if (!GetLevel(z, ref pDownLevel, ref pUpLevel))
            {
                return;
            }
            // The choice of outside side must come before the offset, because GetWallPurlinOffset
            // picks the nearer or farther column face depending on it.
            bool bRighitOut = JudgeLineRightIsOut(pDownLevel, pUpLevel, x, y, fAn, pLeftColBottom, pRightColBottom);
            float fOffsetY = 0.0f;
            fOffsetY = GetWallPurlinOffset(bRighitOut, x, y, fAn, pLeftCol, pRightCol, cSetWindowDoorParam.sWallPurlinSectLibName, cSetWindowDoorParam.sWallPurlinSectName);

            // (fcos, fsin) is the unit direction of the opening line, and (-fsin, fcos) is its
            // left normal, which the later perpendicular shifts use.
            float fcos = (float)Math.Cos(fAn * Math.PI / 180.0);
            float fsin = (float)Math.Sin(fAn * Math.PI / 180.0);
            float sumz = 0;
            float fTempX, fTempY, fTempZ, rfTempX, rfTempZ;
            float frfTempX, frfTempY, frfTempZ;
            float fAnz = sumz;
            // The working values have these roles. fTemp* is the first column base, rfTempZ is the
            // opening top, and frfTemp* is the second column base. rfTempX is reused later for
            // column rotation. All start at 0.
            frfTempZ = sumz; frfTempY = sumz; frfTempX = sumz; rfTempZ = sumz; rfTempX = sumz; fTempZ = sumz; fTempY = sumz; fTempX = sumz;
            FamilySymbol pFamilySymbol = null;
            FamilySymbol pFamilySymbol1 = null;
            // A missing door or window column family ends the method before anything is created.
            if (bIsDoor)
            {
                pFamilySymbol = TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(cSetWindowDoorParam.sDoorSectLibName, cSetWindowDoorParam.sDoorSectName, false);
                if (pFamilySymbol != null)
                {
                    // For a centred door, the two columns sit fDoorB/2 either side of the midpoint
                    // between the two column bases. Example: bases at x = 0 and x = 6 on a line
                    // with fAn = 0, and fDoorB = 2, put the columns at x = 2 and x = 4.
                    if (cSetWindowDoorParam.bDoorMiddle)
                    {
                        fTempX = (pLeftColBottom.x + pRightColBottom.x) * 0.5f - cSetWindowDoorParam.fDoorB * 0.5f * fcos;
                        fTempY = (pLeftColBottom.y + pRightColBottom.y) * 0.5f - cSetWindowDoorParam.fDoorB * 0.5f * fsin;
                        // The base is fDoorBottomH above the average base height of the two
                        // bounding columns, and the top is fDoorH higher than that.
                        fTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fDoorBottomH);
                        rfTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fDoorBottomH + cSetWindowDoorParam.fDoorH);
                        frfTempX = (pLeftColBottom.x + pRightColBottom.x) * 0.5f + cSetWindowDoorParam.fDoorB * 0.5f * fcos;
                        frfTempY = (pLeftColBottom.y + pRightColBottom.y) * 0.5f + cSetWindowDoorParam.fDoorB * 0.5f * fsin;
                        frfTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fDoorBottomH);
                    }
                    else
                    {
                        // For an off-centre door, the first column is fDoorB1 from the left column
                        // base along the line, and the second is a further fDoorB. Example: left
                        // base at 0, fDoorB1 = 1 and fDoorB = 2 give columns at 1 and 3.
                        fTempX = pLeftColBottom.x + cSetWindowDoorParam.fDoorB1 * fcos;
                        fTempY = pLeftColBottom.y + cSetWindowDoorParam.fDoorB1 * fsin;
                        fTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fDoorBottomH);
                        rfTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fDoorBottomH + cSetWindowDoorParam.fDoorH);
                        frfTempX = pLeftColBottom.x + (cSetWindowDoorParam.fDoorB1 + cSetWindowDoorParam.fDoorB) * fcos;
                        frfTempY = pLeftColBottom.y + (cSetWindowDoorParam.fDoorB1 + cSetWindowDoorParam.fDoorB) * fsin;
                        frfTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fDoorBottomH);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                pFamilySymbol = TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(cSetWindowDoorParam.sWindowSectLibName, cSetWindowDoorParam.sWindowSectName, false);
                if (pFamilySymbol != null)
                {
                    // Ordinary windows use the same centred or offset layout as doors, with the
                    // window width, sill height and height fields.
                    if (!cSetWindowDoorParam.bBarTypeWindow)
                    {
                        if (cSetWindowDoorParam.bWindowMiddle)
                        {
                            fTempX = (pLeftColBottom.x + pRightColBottom.x) * 0.5f - cSetWindowDoorParam.fWindowB * 0.5f * fcos;
                            fTempY = (pLeftColBottom.y + pRightColBottom.y) * 0.5f - cSetWindowDoorParam.fWindowB * 0.5f * fsin;
                            fTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fWindowBottomH);
                            rfTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fWindowBottomH + cSetWindowDoorParam.fWindowH);
                            frfTempX = (pLeftColBottom.x + pRightColBottom.x) * 0.5f + cSetWindowDoorParam.fWindowB * 0.5f * fcos;
                            frfTempY = (pLeftColBottom.y + pRightColBottom.y) * 0.5f + cSetWindowDoorParam.fWindowB * 0.5f * fsin;
                            frfTempZ = ((pLeftColBottom.z + pRightColBottom.z) * 0.5f + cSetWindowDoorParam.fDoorBottomH);
                        }
                        else
                        {
                            fTempX = pLeftColBottom.x + cSetWindowDoorParam.fWindowB1 * fcos;
                            fTempY = pLeftColBottom.y + cSetWindowDoorParam.fWindowB1 * fsin;
                            fTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fWindowBottomH);
                            rfTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fWindowBottomH + cSetWindowDoorParam.fWindowH);
                            frfTempX = pLeftColBottom.x + (cSetWindowDoorParam.fWindowB1 + cSetWindowDoorParam.fWindowB) * fcos;
                            frfTempY = pLeftColBottom.y + (cSetWindowDoorParam.fWindowB1 + cSetWindowDoorParam.fWindowB) * fsin;
                            frfTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fWindowBottomH);
                        }
                    }
                    else
                    {
                        // A strip window places no columns. Its purlins run from the left column
                        // base to the right column base at sill height. If the purlin family
                        // cannot be found, pFamilySymbol1 stays null and nothing is placed.
                        pFamilySymbol1 = TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(cSetWindowDoorParam.sWallPurlinSectLibName, cSetWindowDoorParam.sWallPurlinSectName, false);
                        if (pFamilySymbol1 != null)
                        {
                            fTempX = (pLeftColBottom.x);
                            fTempY = (pLeftColBottom.y);
                            fTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fWindowBottomH);
                            frfTempX = pRightColBottom.x;
                            frfTempY = pRightColBottom.y;
                            frfTempZ = (pLeftColBottom.z + cSetWindowDoorParam.fWindowBottomH);
                        }
                    }
                }
                else
                {
                    return;
                }
            }

            if (pFamilySymbol != null)
            {
                // Only doors and non-strip windows reach the column placement. Strip windows are
                // handled by the beam block below.
                if (bIsDoor || (!bIsDoor && !cSetWindowDoorParam.bBarTypeWindow))
                {
                    // Both column positions move along the left normal by fOffsetY, the signed
                    // perpendicular distance from GetWallPurlinOffset. The height values are not
                    // changed.
                    fTempX -= fOffsetY * fsin;
                    fTempY += fOffsetY * fcos;
                    frfTempX -= fOffsetY * fsin;
                    frfTempY += fOffsetY * fcos;

                    // rfTempX now holds the first column's rotation, fAn minus 180, wrapped into 0
                    // to 360. Example: fAn = 30 gives -150, which becomes 210.
                    if ((rfTempX = fAn - 180.0f) < 0f)
                        rfTempX += 360f;
                    float facade = sumz;
                    float fbehind = sumz;

                    // Both level elevations are converted to user units so the column base and top
                    // can be expressed relative to them.
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref facade, pDownLevel.Elevation);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fbehind, pUpLevel.Elevation);

                    // The base is measured from the lower level and the top from the upper level.
                    // Example: levels at 0 and 4, a base at 0.3 and a top at 2.5 give offsets 0.3
                    // and -1.5.
                    float fPillarLevelOffset = fTempZ - facade;
                    float fBoundLevelOffset = rfTempZ - fbehind;
                    // One collector of existing structural columns serves both overlap checks.
                    // Each new column is created only where JudgeColOverlap reports no clash over
                    // its vertical span.
                    FilteredElementCollector a3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    a3.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);
                    ///柱子靠左
                    if (!TGsGlobal.States.GraphGroup.JudgeColOverlap(fTempX, fTempY, fTempZ, fTempX, fTempY, rfTempZ, pDownLevel, pUpLevel, a3))
                    {
                        TGsGlobal.States.GraphGroup.FormACol(pFamilySymbol, pDownLevel, pUpLevel, fTempX, fTempY, rfTempX, fBoundLevelOffset, fPillarLevelOffset);
                    }
                    ///柱子靠右
                    if ((rfTempX = fAn) >= 360f)
                        rfTempX -= 360f;
                    // The second column uses fAn itself as its rotation (kept below 360), so the
                    // two columns face opposite ways. It is checked against the same pre-existing
                    // collector as the first column.
                    if (!TGsGlobal.States.GraphGroup.JudgeColOverlap(frfTempX, frfTempY, fTempZ, frfTempX, frfTempY, rfTempZ, pDownLevel, pUpLevel, a3))
                    {
                        TGsGlobal.States.GraphGroup.FormACol(pFamilySymbol, pDownLevel, pUpLevel, frfTempX, frfTempY, rfTempX, fBoundLevelOffset, fPillarLevelOffset);
                    }
                }
            }

            // Strip-window purlins are shifted perpendicular by the same fOffsetY as columns would
            // be, then placed as two beams hosted on the upper level.
            if (pFamilySymbol1 != null && !bIsDoor && cSetWindowDoorParam.bBarTypeWindow)
            {
                fTempX -= fOffsetY * fsin;
                fTempY += fOffsetY * fcos;
                frfTempX -= fOffsetY * fsin;
                frfTempY += fOffsetY * fcos;
                // The lower purlin is placed with angle 270 at sill height. The upper one follows
                // with angle 90, so the two sections face opposite ways.
                fAnz = 270;

                FilteredElementCollector a4 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                a4.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
                TGsGlobal.States.GraphGroup.FormABeam(new TCoord3D(fTempX, fTempY, fTempZ), new TCoord3D(frfTempX, frfTempY, frfTempZ), fAnz, pUpLevel, cSetWindowDoorParam.sWallPurlinSectLibName, cSetWindowDoorParam.sWallPurlinSectName, a4, 0f, 0f, 0);
                // The second purlin is raised by the window height, which puts it at the top of
                // the opening.
                fTempZ += cSetWindowDoorParam.fWindowH;
                frfTempZ += cSetWindowDoorParam.fWindowH;
                fAnz = 90;
                TGsGlobal.States.GraphGroup.FormABeam(new TCoord3D(fTempX, fTempY, fTempZ), new TCoord3D(frfTempX, frfTempY, frfTempZ), fAnz, pUpLevel, cSetWindowDoorParam.sWallPurlinSectLibName, cSetWindowDoorParam.sWallPurlinSectName, a4, 0f, 0f, 3);
            }
        }

        /// <summary>
        /// 获得门窗所在的桁架或墙距离
        /// </summary>
        public float GetWallPurlinOffset(bool bRightOut, float x, float y, float fAn, FamilyInstance pLeftCol, FamilyInstance pRightCol, string sWallPurlinSectLibName, string sWallPurlinSectName)
        {
            // For each column, the two corners of its family bounding box are rotated by the
            // column angle and moved to the column base. They are then projected onto the left
            // normal of the opening line through (x, y). This gives the signed perpendicular
            // distances of the column's extreme faces. The nearer face is kept when bRightOut is
            // true, and the farther one otherwise.
            float fcos = (float)Math.Cos(fAn * Math.PI / 180.0);
            float fsin = (float)Math.Sin(fAn * Math.PI / 180.0);
            float fAnOffset = 0;
            //columns
            XYZ leftStart = XYZ.Zero;
            XYZ leftEnd = XYZ.Zero;
            float leftStartDevice_x = 0, leftStartDevice_y = 0;
            float fLeftMinDistance = 0, fRightMinDistance = 0;
            bool bLeftNotNull = false, bRightNotNull = false;
            float fTt1 = 0, fTt2 = 0;
            float fRadians;
            float fHoleX = 0, fHoleY = 0;
            float fMinX, fMinY, fMaxX, fMaxY;

            // A column that is null, or whose ends GetColTwoEnds cannot read, contributes no
            // distance and leaves its flag false.
            if (pLeftCol != null && GetColTwoEnds(pLeftCol, ref leftStart, ref leftEnd))
            {
                DeviceToUser(ref leftStartDevice_x, ref leftStartDevice_y, leftStart.X, leftStart.Y);

                if (pLeftCol != null && pLeftCol.Symbol != null)
                {
                    BoundingBoxXYZ deviceBox = pLeftCol.Symbol.get_BoundingBox(null);
                    if (deviceBox != null)
                    {
                        DeviceToUser(ref fHoleX, ref fHoleY, deviceBox.Min.X, deviceBox.Min.Y);
                        fRadians = GetColAngle(pLeftCol);
                        // GetColAngle's result is multiplied by π/180 here, so it is used as
                        // degrees. This is a standard 2D rotation of the box corner before adding
                        // the column base.
                        fMinX = leftStartDevice_x + fHoleX * (float)Math.Cos(fRadians * (Math.PI / 180.0)) - fHoleY * (float)Math.Sin(fRadians * (Math.PI / 180.0));
                        fMinY = leftStartDevice_y + fHoleX * (float)Math.Sin(fRadians * (Math.PI / 180.0)) + fHoleY * (float)Math.Cos(fRadians * (Math.PI / 180.0));
                        // -(dx)·sin + (dy)·cos is the signed distance to the left of the opening
                        // line. Example: fAn = 0, (x, y) = (0, 0) and a corner at (1, 0.2) give
                        // fTt1 = 0.2.
                        fTt1 = -(fMinX - x) * fsin + (fMinY - y) * fcos;

                        DeviceToUser(ref fHoleX, ref fHoleY, deviceBox.Max.X, deviceBox.Max.Y);
                        fMaxX = leftStartDevice_x + fHoleX * (float)Math.Cos(fRadians * (Math.PI / 180.0)) - fHoleY * (float)Math.Sin(fRadians * (Math.PI / 180.0));
                        fMaxY = leftStartDevice_y + fHoleX * (float)Math.Sin(fRadians * (Math.PI / 180.0)) + fHoleY * (float)Math.Cos(fRadians * (Math.PI / 180.0));
                        fTt2 = -(fMaxX - x) * fsin + (fMaxY - y) * fcos;
                        // When bRightOut is true, the smaller of the two corner distances is kept;
                        // otherwise the larger.
                        if (bRightOut)
                        {
                            if (fTt1 > fTt2)
                            {
                                fLeftMinDistance = fTt2;
                            }
                            else
                            {
                                fLeftMinDistance = fTt1;
                            }
                        }
                        else
                        {
                            if (fTt1 > fTt2)
                            {
                                fLeftMinDistance = fTt1;
                            }
                            else
                            {
                                fLeftMinDistance = fTt2;
                            }
                        }
                        bLeftNotNull = true;
                    }
                }
            }

            float rightStart_x = 0, rightStart_y = 0;
            // The right column reuses the leftStart and leftEnd variables for its own ends. Its
            // base goes into rightStart_x and rightStart_y.
            if (pRightCol != null && GetColTwoEnds(pRightCol, ref leftStart, ref leftEnd))
            {
                DeviceToUser(ref rightStart_x, ref rightStart_y, leftStart.X, leftStart.Y);

                if (pRightCol != null && pRightCol.Symbol != null)
                {
                    BoundingBoxXYZ deviceBox = pRightCol.Symbol.get_BoundingBox(null);
                    if (deviceBox != null)
                    {
                        DeviceToUser(ref fHoleX, ref fHoleY, deviceBox.Min.X, deviceBox.Min.Y);
                        fRadians = GetColAngle(pRightCol);
                        fMinX = rightStart_x + fHoleX * (float)Math.Cos(fRadians * (Math.PI / 180.0)) - fHoleY * (float)Math.Sin(fRadians * (Math.PI / 180.0));
                        fMinY = rightStart_y + fHoleX * (float)Math.Sin(fRadians * (Math.PI / 180.0)) + fHoleY * (float)Math.Cos(fRadians * (Math.PI / 180.0));
                        fTt1 = -(fMinX - x) * fsin + (fMinY - y) * fcos;

                        DeviceToUser(ref fHoleX, ref fHoleY, deviceBox.Max.X, deviceBox.Max.Y);
                        fMaxX = rightStart_x + fHoleX * (float)Math.Cos(fRadians * (Math.PI / 180.0)) - fHoleY * (float)Math.Sin(fRadians * (Math.PI / 180.0));
                        fMaxY = rightStart_y + fHoleX * (float)Math.Sin(fRadians * (Math.PI / 180.0)) + fHoleY * (float)Math.Cos(fRadians * (Math.PI / 180.0));
                        fTt2 = -(fMaxX - x) * fsin + (fMaxY - y) * fcos;

                        if (bRightOut)
                        {
                            if (fTt1 > fTt2)
                            {
                                fRightMinDistance = fTt2;
                            }
                            else
                            {
                                fRightMinDistance = fTt1;
                            }
                        }
                        else
                        {
                            if (fTt1 > fTt2)
                            {
                                fRightMinDistance = fTt1;
                            }
                            else
                            {
                                fRightMinDistance = fTt2;
                            }
                        }
                        bRightNotNull = true;
                    }
                }
            }
            // The results are combined as follows. With no column the result is 0 and no width
            // adjustment is made. With one column its value is used. With two, the smaller is
            // taken when bRightOut is true and the larger otherwise. Example: left 0.15, right 0.1
            // and bRightOut give 0.1.
            if (!bLeftNotNull && !bRightNotNull)
            {
                return fAnOffset;
            }
            else if (!bLeftNotNull)
            {
                fAnOffset = fRightMinDistance;
            }
            else if (!bRightNotNull)
            {
                fAnOffset = fLeftMinDistance;
            }
            else
            {
                if (bRightOut)
                {
                    if (fLeftMinDistance > fRightMinDistance)
                    {
                        fAnOffset = fRightMinDistance;
                    }
                    else
                    {
                        fAnOffset = fLeftMinDistance;
                    }
                }
                else
                {
                    if (fLeftMinDistance > fRightMinDistance)
                    {
                        fAnOffset = fLeftMinDistance;
                    }
                    else
                    {
                        fAnOffset = fRightMinDistance;
                    }
                }
            }
            ///加上横梁宽
            List<double> a2 = GetDoubleDatasFromString(sWallPurlinSectName);
            // The first number parsed from the purlin section name, times 0.001, is used as the
            // purlin width fB. Half of it is subtracted or added depending on bRightOut. Example:
            // a first number of 200 gives fB = 0.2 and a shift of 0.1. An empty parse leaves the
            // offset unchanged.
            if (a2.Count > 0)
            {
                float fB = 0.001f * (float)a2[0];
                if (bRightOut)
                {
                    fAnOffset -= 0.5f * fB;
                }
                else
                {
                    fAnOffset += 0.5f * fB;
                }
            }

            return fAnOffset;
        }

        /// <summary>
        /// 判断左边是否靠外
        /// </summary>
        public bool JudgeLineRightIsOut(Level pDownLevel, Level pUpLevel, float x, float y, float fAn, TCoord3D pLeftColBottom, TCoord3D pRightColBottom)
        {
            // Counts columns from the storey above or below — those whose base level is pUpLevel
            // or whose top level is pDownLevel — by which side of the opening line they stand on.
            // The result is true only when strictly more stand on the left; a tie, including zero
            // on each side, gives false.
            bool bRightOut = false;
            XYZ leftStart = XYZ.Zero;
            XYZ leftEnd = XYZ.Zero;

            float fcos = (float)Math.Cos(fAn * Math.PI / 180.0);
            float fsin = (float)Math.Sin(fAn * Math.PI / 180.0);
            // These are the along-line positions of the two bounding column bases relative to (x,
            // y). The next step widens them by one unit on each side to form the search window.
            float x_left = (pLeftColBottom.x - x) * fcos + (pLeftColBottom.y - y) * fsin;//窗户左边以左min
            float x_right = (pRightColBottom.x - x) * fcos + (pRightColBottom.y - y) * fsin;//窗户左边以左max

            x_left -= 1;
            x_right += 1;

            FilteredElementCollector a6 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            a6.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);

            int nLeftCount = 0, nRightCount = 0;

            float yMin, yMax, x1;
            yMin = yMax = 0;
            float dist;

            bool bFirst = true;

            // The first pass counts only columns whose along-line position falls inside the
            // window. If it finds none on either side, bFirst turns false and a second pass counts
            // every matching column regardless of position. The loop then ends.
            while (true)
            {
                foreach (Element e in a6.ToElements())
                {
                    if (e.GetType() == typeof(FamilyInstance))
                    {
                        FamilyInstance pFamilyInstance = (FamilyInstance)e;
                        // Only instances whose structural type is Column are considered; other
                        // members in the structural column category are skipped.
                        if (pFamilyInstance.StructuralType == StructuralType.Column)
                        {
                            Level pMinLevel = null;
                            Level pMaxLevel = null;

                            Autodesk.Revit.DB.Parameter pMinOffset = e.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                            if (pMinOffset != null)
                            {
                                pMinLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pMinOffset.AsElementId()) as Level;
                            }
                            Autodesk.Revit.DB.Parameter pMaxOffset = e.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                            if (pMaxOffset != null)
                            {
                                pMaxLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pMaxOffset.AsElementId()) as Level;
                            }
                            // This relies on GetLevel having set both levels, which SetDoorWinCol
                            // ensures before calling.
                            if ((pMinLevel != null && pMinLevel.Id == pUpLevel.Id) || (pMaxLevel != null && pMaxLevel.Id == pDownLevel.Id))
                            {
                                if (GetColTwoEnds(pFamilyInstance, ref leftStart, ref leftEnd))
                                {
                                    DeviceToUser(ref yMin, ref yMax, leftStart.X, leftStart.Y);
                                    x1 = (yMin - x) * fcos + (yMax - y) * fsin;
                                    if (!bFirst || (x1 >= x_left && x1 <= x_right))
                                    {
                                        // dist is the signed perpendicular distance, positive to
                                        // the left. Columns within 0.5 of the line fall in neither
                                        // count.
                                        dist = -(yMin - x) * fsin + (yMax - y) * fcos;
                                        if (dist > 0.5f)
                                        {
                                            nLeftCount++;
                                        }
                                        else if (dist < -0.5f)
                                        {
                                            nRightCount++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (bFirst && nLeftCount == 0 && nRightCount == 0)
                    bFirst = false;
                else
                    break;
            }
            if (nLeftCount > nRightCount)
            {
                bRightOut = true;
            }
            return bRightOut;
        }

        /// <summary>
        /// 获得上下标高
        /// </summary>
        /// <param name="z"></param>
        /// <param name="downLevel"></param>
        /// <param name="upLevel"></param>
        public bool GetLevel(float z, ref Level downLevel, ref Level upLevel)
        {
            double testz = 0;
            UserToDevice(z, ref testz);
            // Levels are scanned in elevation order. upLevel becomes the lowest level at or above
            // z, and downLevel the highest at or below z; a level exactly at z becomes both.
            // Example: levels 0, 4 and 8 with z = 5 give down = 4 and up = 8.
            downLevel = upLevel = null;

            IOrderedEnumerable<Level> levelList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document)
                                                        .WherePasses(new ElementClassFilter(typeof(Level)))
                                                        .Cast<Level>().OrderBy(e => e.Elevation);
            float fDevz = 0;

            foreach (Level level in levelList)
            {
                DeviceToUser(ref fDevz, level.Elevation);
                if (fDevz >= z)
                {
                    if (upLevel == null || upLevel.Elevation > level.Elevation)
                    {
                        upLevel = level;
                    }
                }
                if (fDevz <= z)
                {
                    if (downLevel == null || downLevel.Elevation < level.Elevation)
                    {
                        downLevel = level;
                    }
                }
            }

            // Both stay null only when the document has no levels, which is the only false result.
            if (downLevel == null && upLevel == null)
            {
                return false;
            }
            // When z is above the top level or below the bottom one, the missing side copies the
            // found level. Example: z = 10 with levels 0, 4 and 8 gives 8 for both.
            if (downLevel != null && upLevel == null)
            {
                upLevel = downLevel;
            }
            else if (downLevel == null && upLevel != null)
            {
                downLevel = upLevel;
            }
            return true;
        }

        /// <summary>
        /// 门窗布置时获得左右柱子尺寸信息
        /// </summary>
        public bool GetLeftRightColInform(float x, float y, float z, float fAn, ref TCoord3D pLeftColBottom, ref TCoord3D pLeftColTop, ref TCoord3D pRightColBottom, ref TCoord3D pRightColTop, ref FamilyInstance pLeftCol, ref FamilyInstance pRightCol)
        {
            // Returns the nearest column at or behind (x, y) and the nearest at or ahead of it
            // along the line at angle fAn. Only columns whose vertical span covers z and whose
            // base lies within 1 unit of the line are considered. Columns of families whose name
            // contains the fixed marker are skipped.
            float fcos = (float)Math.Cos(fAn * Math.PI / 180.0);
            float fsin = (float)Math.Sin(fAn * Math.PI / 180.0);
            float fLeftDistance = 0, fRightDistance = 0, fLeftDeviceZ = 0, fRightDeviceZ = 0;
            XYZ leftStart = XYZ.Zero;
            XYZ leftEnd = XYZ.Zero;
            bool bLeftNotNull = false, bRightNotNull = false;
            float yMin, yMax, upz;
            yMin = yMax = 0;
            upz = 0;
            // The stored bottom and top points hold the column base position with the lowest base
            // z and highest top z. Their x and y are later projected onto the opening line.
            FilteredElementCollector a7 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            a7.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);
            foreach (Element e in a7.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;
                    //升级2016，部分柱子被识别为imported object不是家族
                    if (pFamilyInstance.StructuralType == StructuralType.Column && !pFamilyInstance.Symbol.FamilyName.Contains("GS-薄壁"))
                    {
                        if (GetColTwoEnds(e, ref leftStart, ref leftEnd))
                        {
                            DeviceToUser(ref fLeftDeviceZ, leftStart.Z);
                            DeviceToUser(ref fRightDeviceZ, leftEnd.Z);
                            // A tolerance of 0.0001 lets a column that ends or starts exactly at z
                            // still count.
                            if (fLeftDeviceZ <= (z + 0.0001) && fRightDeviceZ >= (z - 0.0001))
                            {

                                DeviceToUser(ref yMin, ref yMax, leftStart.X, leftStart.Y);
                                // This is the perpendicular distance from the opening line. upz
                                // below is the signed position along the line, negative behind (x,
                                // y).
                                if (Math.Abs(-(yMin - x) * fsin + (yMax - y) * fcos) < 1)
                                {
                                    upz = (yMin - x) * fcos + (yMax - y) * fsin;
                                    // A column with upz exactly 0 satisfies both this test and the
                                    // right-side test, so it can become both the left and the
                                    // right column.
                                    if (upz <= 0)//左边柱子
                                    {
                                        // A left candidate replaces the current one only if it is
                                        // more than 0.1 closer to (x, y). A candidate within 0.1
                                        // of the stored distance is treated as the same column
                                        // line and only widens the stored bottom and top z.
                                        // Example: stored -3 with a candidate at -2.95 merges, and
                                        // a candidate at -2.5 replaces.
                                        if (!bLeftNotNull || fLeftDistance < (upz - 0.1f))
                                        {
                                            bLeftNotNull = true;
                                            fLeftDistance = upz;
                                            pLeftColBottom.x = yMin;
                                            pLeftColBottom.y = yMax;
                                            pLeftColBottom.z = fLeftDeviceZ;
                                            pLeftColTop.x = yMin;
                                            pLeftColTop.y = yMax;
                                            pLeftColTop.z = fRightDeviceZ;
                                            pLeftCol = pFamilyInstance;
                                        }
                                        else if (Math.Abs(fLeftDistance - upz) < 0.1)
                                        {
                                            if (pLeftColBottom.z > fLeftDeviceZ)
                                            {
                                                pLeftColBottom.z = fLeftDeviceZ;
                                            }
                                            if (pLeftColTop.z < fRightDeviceZ)
                                            {
                                                pLeftColTop.z = fRightDeviceZ;
                                            }
                                        }
                                    }
                                    // The right side mirrors the left, keeping the smallest
                                    // non-negative upz with the same 0.1 merge band.
                                    if (upz >= 0)
                                    {
                                        if (!bRightNotNull || fRightDistance > (upz + 0.1f))
                                        {
                                            bRightNotNull = true;
                                            fRightDistance = upz;
                                            pRightColBottom.x = yMin;
                                            pRightColBottom.y = yMax;
                                            pRightColBottom.z = fLeftDeviceZ;
                                            pRightColTop.x = yMin;
                                            pRightColTop.y = yMax;
                                            pRightColTop.z = fRightDeviceZ;
                                            pRightCol = pFamilyInstance;
                                        }
                                        else if (Math.Abs(fRightDistance - upz) < 0.1)
                                        {
                                            if (pRightColBottom.z > fLeftDeviceZ)
                                            {
                                                pRightColBottom.z = fLeftDeviceZ;
                                            }
                                            if (pRightColTop.z < fRightDeviceZ)
                                            {
                                                pRightColTop.z = fRightDeviceZ;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When only one side has a column, its points and instance are copied to the other
            // side. Callers then see the same column as both left and right.
            if (!bLeftNotNull && !bRightNotNull)
            {
                return false;
            }
            else if (!bLeftNotNull)
            {
                pLeftColBottom = pRightColBottom;
                pLeftColTop = pRightColTop;
                pLeftCol = pRightCol;
            }
            else if (!bRightNotNull)
            {
                pRightColBottom = pLeftColBottom;
                pRightColTop = pLeftColTop;
                pRightCol = pLeftCol;
            }
            // Each stored point is replaced by the intersection of the opening line with the
            // perpendicular through that point. This puts every bottom and top point exactly on
            // the line through (x, y).
            TGsGlobal.LineCrossPoint(x, y, x + fcos, y + fsin, pLeftColBottom.x, pLeftColBottom.y, pLeftColBottom.x - fsin, pLeftColBottom.y + fcos, ref pLeftColBottom.x, ref pLeftColBottom.y);
            TGsGlobal.LineCrossPoint(x, y, x + fcos, y + fsin, pLeftColTop.x, pLeftColTop.y, pLeftColTop.x - fsin, pLeftColTop.y + fcos, ref pLeftColTop.x, ref pLeftColTop.y);
            TGsGlobal.LineCrossPoint(x, y, x + fcos, y + fsin, pRightColBottom.x, pRightColBottom.y, pRightColBottom.x - fsin, pRightColBottom.y + fcos, ref pRightColBottom.x, ref pRightColBottom.y);
            TGsGlobal.LineCrossPoint(x, y, x + fcos, y + fsin, pRightColTop.x, pRightColTop.y, pRightColTop.x - fsin, pRightColTop.y + fcos, ref pRightColTop.x, ref pRightColTop.y);
            return true;
        }
        /// <summary>
        /// 获取梁的上下judget延伸
        /// </summary>
        /// <param name="fTopOffsetZ">梁的最高点judget延伸</param>
        /// <param name="fBottomOffsetZ">梁的最低点judget延伸</param>
        public bool GetBeamTopBottomOffset(FamilySymbol pFamilySymbol, float fBeamAngle, ref float fTopOffsetZ, ref float fBottomOffsetZ)
        {
            ///梁的形状H,B,E_t,F_t
            float fH = 0.4f, fB = 0.4f, fE_t = 0.1f, fF_t = 0.1f;

            // Gives how far the beam section reaches above (fTopOffsetZ, at least 0) and below
            // (fBottomOffsetZ, at most 0) its reference point after rotating by fBeamAngle
            // degrees. The local values above are defaults that GetBeamBH can overwrite.
            fTopOffsetZ = fBottomOffsetZ = 0;
            float fCenterX = 0, fCenterY = 0;
            // If GetBeamBH fails, both outputs stay 0 and the result is false.
            if (GetBeamBH(pFamilySymbol, ref fB, ref fH, ref fE_t, ref fF_t, ref fCenterX, ref fCenterY))
            {
                float fLeftPlus = 0, fRightPlus = 0, fBottomPlus = 0, fTopPlus = 0;
                // The extents depend on the section family, matched by name. The first kind is
                // measured from the centre point (fCenterX, fCenterY) in both directions. The two
                // Z kinds are symmetric about the middle, using fE_t across and fH up. The channel
                // kind uses the centre across and half of fH up and down. Any other family returns
                // false with both outputs at 0.
                if (pFamilySymbol.FamilyName.Contains("GS-薄壁角钢框架"))
                {
                    fLeftPlus = -fCenterX;
                    fRightPlus = fB - fCenterX;
                    fBottomPlus = -fCenterY;
                    fTopPlus = fH - fCenterY;
                }
                //fE_t is width of steel voluten
                else if (pFamilySymbol.FamilyName.Contains("GS-薄壁卷边Z形钢框架"))
                {
                    fLeftPlus = -0.5f * fE_t;
                    fRightPlus = 0.5f * fE_t;
                    fBottomPlus = -0.5f * fH;
                    fTopPlus = 0.5f * fH;
                }
                //fE_t is width of steel voluten
                else if (pFamilySymbol.FamilyName.Contains("GS-薄壁斜卷边Z形钢框架"))
                {
                    fLeftPlus = -0.5f * fE_t;
                    fRightPlus = 0.5f * fE_t;
                    fBottomPlus = -0.5f * fH;
                    fTopPlus = 0.5f * fH;
                }
                else if (pFamilySymbol.FamilyName.Contains("GS-薄壁卷边槽钢框架"))
                {
                    fLeftPlus = -fCenterX;
                    fRightPlus = fB - fCenterX;
                    fBottomPlus = -0.5f * fH;
                    fTopPlus = 0.5f * fH;
                }
                else
                {
                    return false;
                }

                // The four edge extents are rotated by fBeamAngle: the left and right extents
                // contribute through sin and the bottom and top through cos.
                float fcos = (float)Math.Cos(fBeamAngle * Math.PI / 180.0);
                float fsin = (float)Math.Sin(fBeamAngle * Math.PI / 180.0);

                // Each rotated extent can only raise the top or lower the bottom. Example: a Z
                // section with fE_t = 0.1 and fH = 0.2 gives 0.1 and -0.1 at 0 degrees, and 0.05
                // and -0.05 at 90 degrees.
                float thisZ = fLeftPlus * fsin;
                if (fTopOffsetZ < thisZ)
                {
                    fTopOffsetZ = thisZ;
                }
                if (fBottomOffsetZ > thisZ)
                {
                    fBottomOffsetZ = thisZ;
                }

                thisZ = fRightPlus * fsin;
                if (fTopOffsetZ < thisZ)
                {
                    fTopOffsetZ = thisZ;
                }
                if (fBottomOffsetZ > thisZ)
                {
                    fBottomOffsetZ = thisZ;
                }

                thisZ = fBottomPlus * fcos;
                if (fTopOffsetZ < thisZ)
                {
                    fTopOffsetZ = thisZ;
                }
                if (fBottomOffsetZ > thisZ)
                {
                    fBottomOffsetZ = thisZ;
                }

                thisZ = fTopPlus * fcos;
                if (fTopOffsetZ < thisZ)
                {
                    fTopOffsetZ = thisZ;
                }
                if (fBottomOffsetZ > thisZ)
                {
                    fBottomOffsetZ = thisZ;
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}

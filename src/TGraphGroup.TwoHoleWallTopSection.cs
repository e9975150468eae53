/*
 * Draws a dimensioned horizontal section through the top of a precast wall family instance that
 * has two holes, as a Revit section view. It reads the wall, outer and both hole sizes and orders
 * the holes so hole 1 ends nearer the negative length end. It derives the cut depth from whichever
 * hole reaches higher, then builds a section box from the instance transform and creates the view.
 * Rebar diameters and spacings are parsed from the `TEleSteelWall` settings, and chains of
 * `MarkInter` dimensions are emitted around the cut. `CanvasWin.m_pView` holds the new view while
 * the marks are added and is reset to null before returning true.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;

namespace PrivoNia
{
    public partial class TGraphGroup: TGraph
    {
        /// <summary>
        /// Returns false, without creating a view, if the element is not exactly a
        /// `FamilyInstance`, if the wall size lookup fails, or if the derived section height is
        /// under 0.1. Otherwise it returns true after creating the view and adding its marks.
        /// </summary>
        public bool DrawWallTopSectViewForTwoHole(Element pEle, int iSectNo)
        {
            // The comparison is on the exact runtime type, so any other element type stops here
            // before any view is made.
            if(pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance pInstance = (FamilyInstance)pEle;
            float fLength = 0, fWidth = 0, fHeight = 0;
            // The sizes arrive by ref in the order height, length, width. The rest of the method
            // places `fLength` along local X, `fHeight` along local Y and `fWidth` along the cut
            // depth.
            if(!TGsGlobal.States.GraphGroup.GetPreWallSize(pInstance,ref fHeight, ref fLength, ref fWidth))
            {
                return false;
            }
            float fDoubleLength = 0,fDoubleWidth = 0 ,fDoubleHeight = 0,fDoubleLeftUpLength = 0,fDoubleRightUpLength = 0,fDoubleLeftDownLength = 0, fDoubleRightDownLength = 0;
            // `bExist` is only consulted later to lift the top dimension row. The outer sizes stay
            // 0 when nothing is filled, so they add nothing to the box extent.
            bool bExist = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pInstance, ref fDoubleHeight, ref fDoubleLength, ref fDoubleWidth,
                 ref fDoubleLeftUpLength, ref fDoubleRightUpLength, ref fDoubleLeftDownLength, ref fDoubleRightDownLength);
            float holeheight1 = 0, holelength1 = 0, holewidth1 = 0, holeleftsidelen1 = 0;
            // The return values of both hole lookups are ignored, so an unfilled hole keeps
            // all-zero sizes.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInstance, ref holeheight1, ref holelength1, ref holewidth1, ref holeleftsidelen1);
            float holeheight2 = 0, holelength2 = 0, holewidth2 = 0, holeleftsidelen2 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInstance, ref holeheight2, ref holelength2, ref holewidth2, ref holeleftsidelen2);
            // The holes are swapped when hole 1 ends further along the length. For example, hole A
            // with height 0.5 and width 0.9 (sum 1.4) against hole B with 1.8 and 0.6 (sum 2.4)
            // stays as is. Later marks treat `holeheight` as the offset from `-0.5 * fLength` and
            // `holewidth` as the hole's extent.
            if(holeheight1 + holewidth1 > holeheight2 + holewidth2)   //确保洞口1在前
            {
                float temp = holeheight1;
                holeheight1 = holeheight2;
                holeheight2 = temp;
                temp = holelength1;
                holelength1 = holelength2;
                holelength2 = temp;
                temp = holewidth1;
                holewidth1 = holewidth2;
                holewidth2 = temp;
                temp = holeleftsidelen1;
                holeleftsidelen1 = holeleftsidelen2;
                holeleftsidelen2 = temp;
            }
            float sectheight = 0;
            // The cut sits above the hole that reaches higher. For example, with `fWidth` 2.8,
            // hole 1 length 2.1 and left side 0.2 giving 2.3, `sectheight` is 0.5. A result below
            // 0.1 aborts the method.
            if(holelength1 + holeleftsidelen1 >= holelength2 + holeleftsidelen2)    //洞口较高剖面高度
            {
                sectheight = fWidth - holelength1 - holeleftsidelen1;
            }
            else
            {
                sectheight = fWidth - holelength2 - holeleftsidelen2;
            }
            if(sectheight < 0.1f)
            {
                return false;
            }
            string strSectNum = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectNum = iSectNo.ToString();
            View pView = null;
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform trans = pInstance.GetTransform();
            Transform newTrans = Transform.Identity;
            // X is copied while Y and Z are both negated. Flipping two axes keeps the basis
            // right-handed, which a box transform needs.
            newTrans.BasisX = new XYZ(trans.BasisX.X, trans.BasisX.Y, trans.BasisX.Z);
            newTrans.BasisZ = new XYZ(-trans.BasisZ.X, -trans.BasisZ.Y, -trans.BasisZ.Z);
            newTrans.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            // `fWidth - sectheight` equals the larger hole top found above, so the cut plane lies
            // 0.035 past it. In the example that is 2.3 + 0.035 = 2.335.
            float sectDis = fWidth - sectheight + 0.035f;
            double dist = 0;

            XYZ point = new XYZ();
            double zVal,xVal,yVal;
            zVal = dist;
            yVal = dist;
            xVal = dist;
            // Only Z is converted. X and Y stay 0, so the origin is the local point (0, 0, cut
            // depth) mapped through the instance transform.
            UserToDevice(sectDis, ref zVal);
            point = new XYZ(xVal, yVal, zVal);
            if(trans!=null)
            {
                point = trans.OfPoint(point);
            }
            newTrans.Origin = point;
            pBox.Transform = newTrans;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // `minHoleLen` becomes the largest of the side projection and the four outer sizes. It
            // widens the box in X so projecting parts stay inside the view.
            float minHoleLen = TEleSteelWall.m_fLeftRightLen;
            if(minHoleLen < fDoubleLength) minHoleLen = fDoubleLength;
            if(minHoleLen < fDoubleWidth) minHoleLen = fDoubleWidth;
            if(minHoleLen < fDoubleLeftDownLength) minHoleLen = fDoubleLeftDownLength;
            if(minHoleLen < fDoubleRightDownLength) minHoleLen = fDoubleRightDownLength;

            // These are half-extents: half the length plus the widest projection plus an 8 *
            // proportion margin in X, and half the height plus the outer height and upper
            // projection plus 6 * proportion in Y. The 0.06 in Z gives a slab 0.12 thick centred
            // on the cut.
            UserToDevice(0.5f * fLength + minHoleLen + 8 * proportion, 0.5f * fHeight + fDoubleHeight + fDoubleRightUpLength + 6 * proportion, ref xVal, ref yVal);
            UserToDevice(0.06f, ref zVal);
            pBox.Min = new XYZ(-xVal, -yVal, -zVal);
            pBox.Max = new XYZ(xVal, yVal, zVal);
            pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", strSectNum, pBox);
            // The view is shared through the canvas while the marks below are added and is cleared
            // at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                // The description is set to the section number twice, joined by a dash, e.g.
                // "3-3".
                pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }    

            SetSteelShowInView(pEle, pView, false);

            //水平主筋/副筋
            short Type = 2;
            TCell pCell;
            TCell pMCell = null;
            pCell = null;
            short Interval = 100;
            sbyte Diameter = 8;
            // When parsing fails, or the cell is not type 9, the defaults of 8 diameter and 100
            // spacing stay in place. `Interval` later drives the added-bar chain over the holes;
            // `pMCell` is sized but none of its values are read here.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref pCell, ref pMCell, ref Type))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    Interval = TGsGlobal.WStates.Parameter.Density.interval;
                }

                if (pMCell != null && pMCell.GetCellType() == 9)
                {
                    pMCell.SizeToStates();
                }
            }
            // The returned diameter is discarded here.
            GetSteelDiam(Diameter, 3);

            float x1, y1, z1, x2, y2, z2;
            // This is the full wall-height dimension on the right, 11 * proportion beyond the side
            // projection, at the cut depth. In each `MarkInter` call the second point pair is the
            // first pair shifted 6 * proportion away from the wall.
            x1 = 0.5f * fLength + proportion + TEleSteelWall.m_fLeftRightLen + 10 * proportion;
            y1 = -0.5f * fHeight;
            z1 = sectDis;
            x2 = x1;
            y2 = 0.5f * fHeight;
            z2 = z1;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * proportion, y1, z1, x2 + 6 * proportion, y2, z2, null);
            //垂直构造筋
            sbyte AColDiameter = 8;
            // `pCell`, `pMCell` and `Type` are reused across every parse, so each block reads only
            // what its own call just filled.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pMCell, ref Type))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    AColDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                }
            }
            float aColDiameter = GetSteelDiam(AColDiameter, 3);
            sbyte AColRealDiameter = 16;
            // Only a type-8 cell replaces the default 16. Other cell types are sized but leave the
            // default.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        AColRealDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float aColRealDiameter = GetSteelDiam(AColRealDiameter, 3);
            //底筋
            sbyte BottomDiam = 12;
            // For cell types 8, 16, 30 and 32 the first-row diameter is taken. Any other type
            // keeps 12.
            BottomDiam = 12;
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte cellType = pCell.GetCellType();
                    if (cellType == 8)//同类钢筋
                    {
                        BottomDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (cellType == 16)//二行钢筋
                    {
                        BottomDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (cellType == 30)//附加两行钢筋
                    {
                        BottomDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (cellType == 32)//附加三行钢筋
                    {
                        BottomDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }
            float bottomDiam = GetSteelDiam(BottomDiam, 3);
            // `VertDensity` is a spacing multiplied by 0.001 below, so the default 300 becomes a
            // 0.3 step.
            short VertDensity = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pCell, ref pMCell, ref Type))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    VertDensity = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            float distToEdge = 0.055f;
            // The 0.055 initial value is always replaced by `m_fDistToEdge`.
            distToEdge = TEleSteelWall.m_fDistToEdge;
            // This fixed 10 is the tie-bar diameter used in the upper row offsets, not the value
            // parsed later from the pull steel setting.
            float tieRebarDiameter = GetSteelDiam(10, 3);              //拉结筋
            //两侧预留与后浇区分界线
            x1 = 0.5f * fLength + proportion + TEleSteelWall.m_fLeftRightLen;
            y1 = -0.5f * fHeight;
            z1 = sectDis;
            x2 = x1;
            // The right-side edge mark stops at the bar edge rather than at `distToEdge`. For
            // example, with height 0.2, `distToEdge` 0.055 and diameters 16 and 12, `y2` = -0.1 +
            // 0.055 - 0.008 - 0.006 = -0.059, giving a 0.041 segment.
            y2 = -0.5f * fHeight + distToEdge - 0.5f * aColRealDiameter * 0.001f - 0.5f * bottomDiam * 0.001f;
            z2 = z1;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * proportion, y1, z1, x2 + 6 * proportion, y2, z2, null);
            y1 = 0.5f * fHeight - distToEdge + 0.5f * aColRealDiameter * 0.001f + 0.5f * bottomDiam * 0.001f;
            y2 = 0.5f * fHeight;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * proportion, y1, z1, x2 + 6 * proportion, y2, z2, null);      //另一边
            // This full-height line sits 4 * proportion further out than the reserved-zone marks,
            // at the boundary of the cast-in-place zone.
            x1 = 0.5f * fLength + proportion + TEleSteelWall.m_fLeftRightLen + 4 * proportion;          //后浇区边线
            y1 = -0.5f * fHeight;
            z1 = sectDis;
            x2 = x1;
            y2 = 0.5f * fHeight;
            z2 = z1;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * proportion, y1, z1, x2 + 6 * proportion, y2, z2, null);
            // These are mirrored on the left with negative offsets. Unlike the right side, the
            // segments are exactly `distToEdge` long, with no diameter adjustment.
            x1 = -(0.5f * fLength + proportion + TEleSteelWall.m_fLeftRightLen);
            y1 = -0.5f * fHeight;
            z1 = sectDis;
            x2 = x1;
            y2 = -0.5f * fHeight + distToEdge;
            z2 = z1;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * proportion, y1, z1, x2 - 6 * proportion, y2, z2, null);
            y1 = 0.5f * fHeight - distToEdge;
            y2 = 0.5f * fHeight;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * proportion, y1, z1, x2 - 6 * proportion, y2, z2, null);          //另一边
            //上侧混凝土高度线
            y1 = -(0.5f * fHeight + proportion);
            z1 = -proportion;
            y2 = y1;
            z2 = z1;
            x1 = -0.5f * fLength - TEleSteelWall.m_fLeftRightLen;
            x2 = -0.5f * fLength;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
            x1 = 0.5f * fLength;
            x2 = 0.5f * fLength + TEleSteelWall.m_fLeftRightLen;
            MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);        //右侧
            // The chain left of hole 1 is drawn only when that pier is at least 0.44 wide. It runs
            // from a 0.03 end cover through `VertDensity` steps to the hole edge minus 0.05.
            if (holeheight1 >= 0.44f)
            {
                x1 = -0.5f * fLength;
                x2 = -0.5f * fLength + 0.03f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);      //绘制左侧
                // For example, with `holeheight1` 1.0 and `VertDensity` 300: (1.0 - 0.38) / 0.3 +
                // 0.001 gives 2 steps. The +0.001 keeps an exact multiple from truncating one step
                // short.
                int interNum = (int)((holeheight1 - 0.03f - 0.05f - 0.3f) / (0.001f * VertDensity) + 0.001f);
                float tempStart = -0.5f * fLength + holeheight1 - 0.05f - 0.3f;
                x2 = tempStart;
                for (int i = 0; i < interNum; i++)
                {
                    if (holeheight1 - 0.03f - 0.05f - 0.3f - (0.001f * VertDensity * (i + 1)) < 0.07f)
                    {
                        x1 = tempStart - (holeheight1 - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x1 = tempStart - (0.001f * VertDensity * (i + 1));
                    }
                    MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                    x2 = x1;
                }
                x1 = -0.5f * fLength + 0.03f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                // Two 0.15 segments fill the gap from `tempStart` to 0.05 before the hole edge.
                // The last 0.05 up to the edge is drawn in the added-bar block.
                x2 = -0.5f * fLength + holeheight1 - 0.05f;
                x1 = x2 - 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x2 = x1;
                x1 = x2 - 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
            }
            float tempfloat1 = fWidth - sectheight;
            float tempfloat2 = fWidth;
            float zVal3;
            // `zVal3` backs off 0.05 from the hole 1 edge only when that much solid wall exists.
            // `zVal4` likewise extends 0.05 past hole 2, or stops at the right end when the pier
            // is 0.05 or less.
            if(holeheight1 > 0.05f)
            {
                zVal3 = -0.5f * fLength + holeheight1 - 0.05f;
            }
            else
            {
                zVal3 = -0.5f * fLength + holeheight1;
            }

            float zVal4;
            if(fLength - holeheight2 - holewidth2 > 0.05f)
            {

                zVal4 = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f;
            }
            else
            {
                zVal4 = 0.5f * fLength;
            }
            if(zVal4 - zVal3 >= 0.01f && tempfloat2 - tempfloat1 >= 0.01f)
            {
                //洞口上方附加筋
                float floatRecord = zVal4 - zVal3;
                // For example, a span of 1.9 with `Interval` 100 gives 19 - 0.001, truncated to 18
                // bars. The subtraction stops an exact multiple from adding a bar. `interVal` is
                // half of 1.9 - 17 * 0.1, i.e. 0.1.
                int interNum = (int)(floatRecord / (0.001f * Interval) - 0.001f);
                if(interNum < 1) interNum = 1;
                float interVal = (floatRecord - (interNum - 1) * 0.001f * Interval) / 2;
                x1 = zVal3;
                x2 = -0.5f * fLength + holeheight1;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x2 = x1 + interVal;
                x1 = -0.5f * fLength + holeheight1;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x1 = x2;
                // With one bar the spacing mark is skipped; with two it is a plain dimension. With
                // three or more the text is overridden, e.g. "100x17" for 17 gaps of 100.
                if (interNum >= 2)
                {
                    x2 = x1 + (interNum - 1) * 0.001f * Interval;
                    if (interNum == 2)
                    {
                        MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                    }
                    else
                    {
                        string temps = Interval.ToString() + "x" + (interNum - 1).ToString();
                        MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, temps);
                    }
                }
                x1 = x2;
                x2 = -0.5f * fLength + holeheight2 + holewidth2;
                // The chain closes to the far edge of hole 2 and then to `zVal4`. In the example
                // these are 0.05 each, mirroring the left end.
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x1 = -0.5f * fLength + holeheight2 + holewidth2;
                x2 = zVal4;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
            }
            // The right pier mirrors the left one, stepping rightward from 0.35 past the hole 2
            // edge. The last step is clamped so the chain ends 0.07 before the right end, and the
            // 0.03 cover closes it.
            float floatRecord1 = fLength - holeheight2 - holewidth2;                //上侧混凝土高度
            if (floatRecord1 >= 0.44f)
            {
                x1 = 0.5f * fLength - 0.03f;
                x2 = 0.5f * fLength;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                int interNum = (int)((floatRecord1 - 0.03f - 0.05f - 0.3f) / (0.001f * VertDensity) + 0.001f);
                float tempStart = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f + 0.3f;
                x1 = tempStart;
                for (int i = 0; i < interNum; i++)
                {
                    if (floatRecord1 - 0.03f - 0.05f - 0.3f - (0.001f * VertDensity * (i + 1)) < 0.07f)
                    {
                        x2 = tempStart + (floatRecord1 - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x2 = tempStart + (0.001f * VertDensity * (i + 1));
                    }
                    MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                    x1 = x2;
                }
                x2 = 0.5f * fLength - 0.03f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x1 = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f;
                x2 = x1 + 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
                x1 = x2;
                x2 = x1 + 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * proportion, z1, x2, y2 - 6 * proportion, z2, null);
            }
            sbyte linkDiameter = 6;//拉结筋
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pCell, ref pMCell, ref Type))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    linkDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                }
            }
            GetSteelDiam(linkDiameter, 3);
            // The upper row sits above the wall, and above the outer part when one was found, with
            // offsets going up by 6 * proportion.
            y1 = 0.5f * fHeight + proportion;
            if (bExist)
            {
                y1 = y1 + fDoubleRightUpLength + fDoubleHeight;
            }
            z1 = -proportion;
            y2 = y1;
            z2 = z1;
            if (holeheight1 >= 0.44f)
            {
                x1 = -0.5f * fLength;
                // This row repeats the lower row's break points, shifted by half-bar diameters so
                // each segment ends at a bar edge. For example, diameters 16 and 8 shift the pier
                // marks by 0.008 + 0.004 = 0.012.
                x2 = -0.5f * fLength + 0.03f - 0.5f * tieRebarDiameter * 0.001f - 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                float tempStart = -0.5f * fLength + holeheight1 - 0.05f - 0.3f;
                x1 = x2;
                x2 = tempStart - 0.5f * aColRealDiameter * 0.001f - 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x2 = -0.5f * fLength + holeheight1;
                x1 = -0.5f * fLength + holeheight1 - 0.05f + 0.5f * aColRealDiameter * 0.001f + 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x2 = x1;
                x1 = -0.5f * fLength + holeheight1 - 0.05f - 0.15f - 0.5f * aColRealDiameter * 0.001f - 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x2 = x1;
                x1 = x2 - 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
            }
            floatRecord1 = fLength - holeheight2 - holewidth2;                //上侧混凝土高度
            if (floatRecord1 >= 0.44f)
            {
                // The right pier uses the same shifts mirrored, with signs reversed so the
                // segments still end at bar edges.
                x1 = 0.5f * fLength - 0.03f + 0.5f * tieRebarDiameter * 0.001f + 0.5f * aColDiameter * 0.001f;
                x2 = 0.5f * fLength;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                float tempStart = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f + 0.3f;
                x2 = x1;
                x1 = tempStart + 0.5f * aColRealDiameter * 0.001f + 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x1 = -0.5f * fLength + holeheight2 + holewidth2;
                x2 = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f - 0.5f * aColRealDiameter * 0.001f - 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x1 = x2;
                x2 = -0.5f * fLength + holeheight2 + holewidth2 + 0.05f + 0.15f + 0.5f * aColRealDiameter * 0.001f + 0.5f * aColDiameter * 0.001f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
                x1 = x2;
                x2 = x1 + 0.15f;
                MarkInter(trans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * proportion, z1, x2, y2 + 6 * proportion, z2, null);
            }

            // Clearing the shared view here happens only on the success path, since every early
            // return occurs before it is set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}

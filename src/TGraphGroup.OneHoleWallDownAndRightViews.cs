/*
 * Builds two annotated section views of a precast wall family instance with one opening: a down
 * (plan) view and a right (side) view. Both methods follow the same path. They read the panel,
 * outer-wall and hole sizes from the global graph group, then build a section box oriented from
 * the instance transform. They create the view through FormPartSectView and publish it on the
 * shared canvas window. Finally they draw dimension chains with MarkInter and clear the canvas
 * view again. The canvas proportion is forced to 20 before the box is sized, because the
 * one-centimetre offset unit is derived from it.
 */
using System.Linq;
using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup:TGraph
    {
        /// <summary>
        /// Creates the down view for a single-hole wall and dimensions the panel, the hole
        /// position, the side overhangs and two points placed about the remaining panel's centre,
        /// then tags the two m_pMJ1s items.
        /// </summary>
        public void DrawWallDownViewForOneHole(Element pEle)
        {
            // Exact type comparison, so only an element whose runtime type is FamilyInstance
            // itself is drawn; anything else returns with no view created.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pFamInst = (FamilyInstance)pEle;

            float length = 0, height = 0, depth = 0;
            // Sizes come back in height, length, depth order; without them no view or dimension
            // can be placed.
            if (TGsGlobal.States.GraphGroup.GetPreWallSize(pFamInst, ref height, ref length, ref depth) == false)
                return;

            float dim = 0;
            float wallLeft, wallRight, wallBottom, remainingLeft, remainingTop, remainingRight, remainingBottom;
            remainingBottom = remainingRight = remainingTop = remainingLeft = wallBottom = wallRight = wallLeft = dim;
            // The boolean result selects which overhang lengths the side dimensions use further
            // down; the ref values keep 0 where the call does not set them.
            bool bDealLRLen = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamInst, ref wallLeft, ref wallRight, ref wallBottom,
                                                    ref remainingLeft, ref remainingTop, ref remainingRight, ref remainingBottom);
            float mm = 0;
            float holeLeft, holeBottom, holeWidth, holeHeight;
            holeHeight = holeWidth = holeBottom = holeLeft = mm;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamInst, ref holeLeft, ref holeBottom, ref holeWidth, ref holeHeight);
            string name = "";

            // Set before oneCm is computed below: with proportion 20, oneCm = 0.001 * 20 = 0.02
            // user units, the spacing used for every dimension offset.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            name = "俯视图";

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform trf = pFamInst.GetTransform();
            Transform t = Transform.Identity;
            // The view axes come from the instance basis: Y and Z are reversed for a normal
            // instance, while a mirrored one reverses X instead of Y, so the drawing keeps the
            // same handedness on screen.
            if (pFamInst.Mirrored == false)
            {
                t.BasisX = new XYZ(trf.BasisX.X, trf.BasisX.Y, trf.BasisX.Z);
                t.BasisY = new XYZ(-trf.BasisY.X, -trf.BasisY.Y, -trf.BasisY.Z);
            }
            else
            {
                t.BasisX = new XYZ(-trf.BasisX.X, -trf.BasisX.Y, -trf.BasisX.Z);
                t.BasisY = new XYZ(trf.BasisY.X, trf.BasisY.Y, trf.BasisY.Z);
            }
            t.BasisZ = new XYZ(-trf.BasisZ.X, -trf.BasisZ.Y, -trf.BasisZ.Z);
            float startX, startY; startX = startY = 0;
            // The cut plane sits 0.05 below the panel depth; it becomes the local Z of the box
            // origin before the instance transform maps it to model space.
            float planY = depth - 0.05f;

            double tmpX, tmpY;
            tmpX = tmpY = 0;
            double tmpZ;
            tmpZ = 0;
            UserToDevice(planY, ref tmpZ);
            XYZ orgPt = new XYZ(tmpX, tmpY, tmpZ);
            if (trf != null)
            {
                orgPt = trf.OfPoint(orgPt);
            }

            t.Origin = orgPt;
            box.Transform = t;
            float oneCm = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float railLRmax;
            // Takes the largest of the default side length and the four overhang values, so the
            // box is wide enough for whichever overhang dimension is longest.
            railLRmax = TEleSteelWall.m_fLeftRightLen;
            if (railLRmax < wallRight)
            {
                railLRmax = wallRight;
            }
            if (railLRmax < wallBottom)
            {
                railLRmax = wallBottom;
            }
            if (railLRmax < remainingRight)
            {
                railLRmax = remainingRight;
            }
            if (railLRmax < remainingBottom)
            {
                railLRmax = remainingBottom;
            }

            // Half-extents of the box: half the length plus the widest overhang plus 5 offset
            // units in X, and half the height plus both outer-wall bands plus 6 units in Y,
            // leaving room for the dimension rows above.
            UserToDevice(0.5f * length + railLRmax + 5 * oneCm,
                0.5f * height + wallLeft + remainingTop + 6 * oneCm, ref tmpX, ref tmpY);

            // The box is only ±0.045 deep around the cut plane, so only geometry near that level
            // is shown.
            UserToDevice(0.045f, ref tmpZ);
            box.Min = new XYZ(-tmpX, -tmpY, -tmpZ);
            box.Max = new XYZ(tmpX, tmpY, tmpZ);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", name, box);
            // The new view is stored on the canvas before any MarkInter or AddATag call and is
            // cleared again at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("俯视图");
            }

            SetSteelShowInView(pEle, pView, false);


            float dimLeft, dimBottom, dimZ, dimX, dimY;
            // The overall length chain sits above the panel, offset by oneCm.
            dimLeft = -0.5f * length; dimBottom = 0.5f * height + oneCm;
            dimZ = dim = planY;
            dimX = 0.5f * length;
            dimY = dimBottom;
            dimZ = dim;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                      dimX, dimY + 6 * oneCm, dimZ);

            // Second row, above the outer-wall bands: panel left edge to hole, hole width, then
            // hole to right edge, each chained from the previous end.
            dimLeft = -0.5f * length; dimBottom = 0.5f * height + wallLeft + remainingTop + oneCm;
            dimZ = dim = planY;
            dimX = -0.5f * length + holeLeft;
            dimY = dimBottom;
            dimZ = dim;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                      dimX, dimY + 6 * oneCm, dimZ);
            dimLeft = dimX;
            dimX = -0.5f * length + holeLeft + holeWidth;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                      dimX, dimY + 6 * oneCm, dimZ);

            dimLeft = dimX;
            dimX = 0.5f * length;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                      dimX, dimY + 6 * oneCm, dimZ);
            // Overhang segments outside the panel: the out-wall sizes give the left
            // (remainingRight) and right (remainingBottom) extensions; otherwise the default side
            // length is used on both sides.
            if (bDealLRLen)
            {
                dimLeft = -0.5f * length - remainingRight;
                dimX = -0.5f * length;
                MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                          dimX, dimY + 6 * oneCm, dimZ);
                dimLeft = 0.5f * length;
                dimX = 0.5f * length + remainingBottom;
                MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                          dimX, dimY + 6 * oneCm, dimZ);
            }
            else
            {
                dimLeft = -0.5f * length - TEleSteelWall.m_fLeftRightLen;
                dimX = -0.5f * length;
                MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                          dimX, dimY + 6 * oneCm, dimZ);
                dimLeft = 0.5f * length;
                dimX = 0.5f * length + TEleSteelWall.m_fLeftRightLen;
                MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom + 6 * oneCm, dimZ,
                          dimX, dimY + 6 * oneCm, dimZ);
            }

            // X of the centroid of a rectangle centred at 0 with the hole's area removed, using
            // length * depth as the full area; a hole centred at x = 0 gives centerX = 0.
            float centerX = -holeHeight * holeWidth * (-0.5f * length + holeLeft + 0.5f * holeWidth) / (length * depth - holeWidth * holeHeight);
            float x0, x1;
            // Both branches place two points p0 left of the hole and p1 right of it so that p0 and
            // p1 are symmetric about centerX before the last ModPosAvoidWallSteel shift. For
            // example, length 3, holeLeft 1, holeWidth 1 and centerX 0 give x0 = 0.5, so p0 = -1,
            // and x1 = 0.5, so p1 = 1.
            if (holeLeft > 0.2f && centerX < 0.001f)
            {
                x0 = 0.5f * holeLeft;
                ModPosAvoidWallSteel(ref x0);
                x1 = 2 * centerX - (-0.5f * length + holeLeft - x0) - (-0.5f * length + holeLeft + holeWidth);
                ModPosAvoidWallSteel(ref x1);
            }
            else
            {
                // Here the right offset is fixed first at half the gap right of the hole, and x0
                // is solved so that p0 = 2 * centerX - p1.
                x1 = 0.5f * (length - holeLeft - holeWidth);
                ModPosAvoidWallSteel(ref x1);
                x0 = -(2 * centerX - (-0.5f * length + holeLeft + holeWidth + x1) - (-0.5f * length + holeLeft));
                ModPosAvoidWallSteel(ref x0);
            }

            // Turns the offsets from the hole edges into absolute local X positions of the two
            // points.
            x0 = -0.5f * length + holeLeft - x0;
            x1 = -0.5f * length + holeLeft + holeWidth + x1;

            // Bottom row, below the panel: from the left edge to p0, then from p1 to the right
            // edge, with extension lines going downward.
            float railHoleBottomLen = x0 - (-0.5f * length);
            dimLeft = -0.5f * length; dimBottom = -0.5f * height - oneCm; dimZ = dim = planY;
            dimX = -0.5f * length + railHoleBottomLen;
            dimY = dimBottom;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom - 6 * oneCm, dimZ,
                      dimX, dimY - 6 * oneCm, dimZ);

            float railHoleRightLen = 0.5f * length - x1;
            dimLeft = 0.5f * length - railHoleRightLen;
            dimX = 0.5f * length;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft, dimBottom - 6 * oneCm, dimZ,
                      dimX, dimY - 6 * oneCm, dimZ);

            // Vertical height dimension to the right of the panel, placed past half the default
            // side length so it clears the right overhang.
            dimLeft = 0.5f * length + oneCm + 0.5f * TEleSteelWall.m_fLeftRightLen;
            dimBottom = -0.5f * height; dimZ = dim = planY;
            dimX = dimLeft;
            dimY = 0.5f * height;
            dimZ = dim;
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ,
                dimLeft + 5 * oneCm + 0.5f * TEleSteelWall.m_fLeftRightLen, dimBottom, dimZ,
                dimX + 5 * oneCm + 0.5f * TEleSteelWall.m_fLeftRightLen, dimY, dimZ);

            // Short vertical dimension on the far left, from the panel bottom up to 0.035 when
            // out-wall sizes exist, else to 0.
            dimLeft = -0.5f * length - TEleSteelWall.m_fLeftRightLen; dimBottom = -0.5f * height;
            dimZ = dim = planY;
            dimX = dimLeft;
            dimZ = dim;
            if (bDealLRLen)
            {
                dimY = 0.035f;
            }
            else
            {
                dimY = 0;
            }
            MarkInter(trf, pEle, dimLeft, dimBottom, dimZ, dimX, dimY, dimZ, dimLeft - 6 * oneCm, dimBottom, dimZ,
                      dimX - 6 * oneCm, dimY, dimZ);


            // Each tag sits 0.15 inward from its point (p0 + 0.15 and p1 - 0.15) and 3 offset
            // units below the panel; a null array entry skips that tag.
            if (TEleSteelWall.m_pMJ1s[0] != null)
            {
                startX = -0.5f * length + railHoleBottomLen + 0.15f; startY = -0.5f * height - 3 * oneCm;
                AddATag(trf, pView, TEleSteelWall.m_pMJ1s[0], startX, startY, planY, 800);

            }
            if (TEleSteelWall.m_pMJ1s[1] != null)
            {
                startX = -(-0.5f * length + railHoleRightLen + 0.15f); startY = -0.5f * height - 3 * oneCm;
                AddATag(trf, pView, TEleSteelWall.m_pMJ1s[1], startX, startY, planY, 800);
            }

            // Cleared so later drawing does not reach this view through the canvas.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Creates the right (side) view of the same wall. Vertical chains run along the height at
        /// local X = 0.5 * length - 0.3, and depth chains run along local Z above and below the
        /// panel.
        /// </summary>
        public void DrawWallRightViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pFamInst = (FamilyInstance)pEle;

            float length = 0, height = 0, depth = 0;
            if (TGsGlobal.States.GraphGroup.GetPreWallSize(pFamInst, ref height, ref length, ref depth) == false)
                return;
            float dim = 0;
            float wallLeft, wallRight, wallBottom, remainingLeft, remainingTop, remainingRight, remainingBottom;
            remainingBottom = remainingRight = remainingTop = remainingLeft = wallBottom = wallRight = wallLeft = dim;
            bool bDealLRLen =
                TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamInst, ref wallLeft, ref wallRight, ref wallBottom,
                    ref remainingLeft, ref remainingTop, ref remainingRight, ref remainingBottom);

            float mm = 0;
            float holeLeft, holeBottom, holeWidth, holeHeight;
            holeHeight = holeWidth = holeBottom = holeLeft = mm;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamInst, ref holeLeft, ref holeBottom, ref holeWidth, ref holeHeight);
            string name = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            name = "右视图";

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform trf = pFamInst.GetTransform();
            Transform t = Transform.Identity;
            // The view looks along the instance X axis, reversed unless mirrored. The view's X
            // follows the instance Y and its up axis follows the instance Z.
            if (pFamInst.Mirrored == false)
            {
                t.BasisZ = new XYZ(-trf.BasisX.X, -trf.BasisX.Y, -trf.BasisX.Z);
                t.BasisX = new XYZ(-trf.BasisY.X, -trf.BasisY.Y, -trf.BasisY.Z);
            }
            else
            {
                t.BasisZ = new XYZ(trf.BasisX.X, trf.BasisX.Y, trf.BasisX.Z);
                t.BasisX = new XYZ(trf.BasisY.X, trf.BasisY.Y, trf.BasisY.Z);
            }

            t.BasisY = new XYZ(trf.BasisZ.X, trf.BasisZ.Y, trf.BasisZ.Z);

            float startX, startY;
            // Every dimension in this view is placed at this local X, 0.3 inside the right end of
            // the panel.
            startX = 0.5f * length - 0.3f;
            startY = 0;
            // The origin is centred halfway through the depth plus the upper extension length.
            float planY = 0.5f * (depth + TEleSteelWall.m_fUpLen);
            double tmpX, tmpY;
            double tmpZ;
            tmpZ = tmpX = tmpY = 0;
            UserToDevice(startX, startY, ref tmpX, ref tmpY);
            UserToDevice(planY, ref tmpZ);
            XYZ orgPt = new XYZ(tmpX, tmpY, tmpZ);
            if (trf != null)
            {
                orgPt = trf.OfPoint(orgPt);
            }

            t.Origin = orgPt;
            box.Transform = t;
            float upLen;
            upLen = TEleSteelWall.m_fUpLen;

            // Despite its name, dimZ is the same offset unit as oneCm, 0.02 with proportion 20,
            // and is used as a spacing throughout.
            float dimZ = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The first pair goes into tmpZ and tmpX, so the side length plus 0.3 sets the box
            // depth along the view direction, and the panel half height plus the outer-wall bands
            // sets its width.
            UserToDevice(TEleSteelWall.m_fLeftRightLen + 0.3f + 5 * dimZ, 0.5f * height + wallLeft + remainingTop + 10 * dimZ, ref tmpZ, ref tmpX);
            UserToDevice(0.5f * (depth + upLen) + 5 * dimZ, ref tmpY);

            box.Min = new XYZ(-tmpX, -tmpY, -tmpZ);
            box.Max = new XYZ(tmpX, tmpY, tmpZ);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", name, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("右视图");
            }
            pView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, pView, false);

            MarkInter(trf, pEle, startX, -0.5f * height, -dimZ, startX, 0.5f * height, -dimZ, startX, -0.5f * height,
                      -dimZ - 6 * dimZ, startX, 0.5f * height, -dimZ - 6 * dimZ);

            float endY;
            // The outer-wall bands wallLeft and remainingTop are chained above the panel height
            // only when the out-wall sizes were found.
            if (bDealLRLen)
            {
                startY = 0.5f * height;
                endY = startY + wallLeft;
                MarkInter(trf, pEle, startX, startY, -dimZ, startX, endY, -dimZ, startX,
                          startY, -dimZ - 6 * dimZ, startX, endY, -dimZ - 6 * dimZ);

                startY = endY;
                endY = startY + remainingTop;
                MarkInter(trf, pEle, startX, startY, -dimZ, startX, endY, -dimZ, startX,
                          startY, -dimZ - 6 * dimZ, startX, endY, -dimZ - 6 * dimZ);
            }

            // The depth chain goes just above the top band. Its layout depends on whether the
            // family name contains the door-opening literal.
            startY = 0.5f * height + wallLeft + remainingTop + dimZ;
            if (bDealLRLen)
            {
                if (((ElementType)pFamInst.Symbol).FamilyName.Contains("门洞"))
                {
                    planY = 0;
                    dim = depth - remainingLeft;
                    // For that family, the depth is split at depth - remainingLeft, so the two
                    // segments together still total the panel depth.
                    MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY + 6 * dimZ, planY, startX, startY + 6 * dimZ, dim);
                    planY = dim;
                    dim = depth;
                    MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY + 6 * dimZ, planY, startX, startY + 6 * dimZ, dim);
                }
                else
                {
                    // For other families, the chain starts at -0.035 and ends at depth +
                    // remainingLeft. The second segment is always 0.035 long.
                    planY = -0.035f;
                    dim = depth + remainingLeft - 0.035f;
                    MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY + 6 * dimZ, planY, startX, startY + 6 * dimZ, dim);
                    planY = dim;
                    dim = depth + remainingLeft;
                    MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY + 6 * dimZ, planY, startX, startY + 6 * dimZ, dim);
                }
            }
            else
            {
                planY = 0;
                dim = depth;
                MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY + 6 * dimZ, planY, startX, startY + 6 * dimZ, dim);
            }

            // Bottom chain along depth: 0 to the hole bottom, the hole height, the hole top to the
            // full depth, then a 0.02 segment before 0 and a 0.14 segment past the depth.
            startY = -0.5f * height - dimZ;
            planY = 0;
            dim = holeBottom;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            planY = dim;
            dim = holeBottom + holeHeight;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            planY = dim;
            dim = depth;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            planY = -0.02f;
            dim = 0;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            planY = depth;
            dim = depth + 0.14f;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            // Overall row one step lower, from -0.02 to depth + 0.14. For example, depth 0.2 gives
            // a total of 0.36.
            startY = -0.5f * height - 6 * dimZ;
            planY = -0.02f;
            dim = depth + 0.14f;
            MarkInter(trf, pEle, startX, startY, planY, startX, startY, dim, startX, startY - 6 * dimZ, planY,
                      startX, startY - 6 * dimZ, dim);

            // Releases the canvas reference once all dimensions are drawn.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

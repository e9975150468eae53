/*
 * Places a density drawing next to a member and moves it when it would overlap an existing graph
 * group. CompDensityDelt writes the shared fields m_fDensityDeltX and m_fDensityDeltY, then calls
 * CJOverLap, which picks one of the OverLap*Density checks by type. Each check reads those same
 * two fields as the shift to apply. So the offsets must be written before any check runs. Each
 * check maps shrunk outline rectangles through this.UserToDevice, adds the offsets, and maps the
 * result again through the canvas UserToDevice. It then asks GraphGroup.OverLapGroupGraph whether
 * any of those rectangles hits the named group. Up to three placements are tried in turn.
 */
namespace PrivoNia {
    using System;

    public partial class TGBACol {
        /// <summary>
        /// Tries up to three placements in order: right and up, then left with the same Y, then
        /// right and down. It keeps the first placement that CJOverLap reports as free. If all
        /// three overlap, it falls back to the first. For a type other than 1 to 5, or for type 5
        /// with no corners, neither field is written, so both keep their earlier values.
        /// </summary>
        public void CompDensityDelt(float offset_xx0, float offset_yy0, string szGroupName) {
            // A small canvas-scaled gap. With proportion 2, unit is 0.002, so the 5f * unit gap
            // below is 0.01.
            float unit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            if (this.type == 1) {
                // The X offset is the member offset relative to the caller's base, plus half the
                // show-box width, minus the shape's scaled extent and the gap. For example,
                // offset_x 10, offset_xx0 2, show width 6, B 2 and scaler 1 give 10 - 2 + 3 - 1 -
                // 0.01 = 9.99.
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - 0.5f * this.B * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.H * this.scaler - 5f * unit;
            } else if (this.type == 2) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.H - 0.5f * this.B1) * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (this.H1 - 0.5f * this.B) * this.scaler - 5f * unit;
            } else if (this.type == 3) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.T2 + 0.5f * this.B) * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.B1 * this.scaler - 5f * unit;
            } else if (this.type == 4) {
                // Type 4 uses a gap of 4 units rather than 5 in all three placements.
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.T2 + 0.5f * this.B) * this.scaler - 4f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (this.H - 0.5f * this.B1 - this.T1) * this.scaler - 4f * unit;
            } else if (this.type == 5 && this.m_oCornerNum > 0) {
                short corner;
                float minX = this.m_pCorner[0].x;
                float minY = this.m_pCorner[0].y;
                float maxX = this.m_pCorner[0].x;
                float maxY = this.m_pCorner[0].y;
                // This scans from index 1 because every extreme already starts at corner 0. With a
                // single corner, min and max are both that corner.
                for (corner = 1; corner < this.m_oCornerNum; ++corner) {
                    if (minX > this.m_pCorner[corner].x) {
                        minX = this.m_pCorner[corner].x;
                    }
                    if (maxX < this.m_pCorner[corner].x) {
                        maxX = this.m_pCorner[corner].x;
                    }
                    if (minY > this.m_pCorner[corner].y) {
                        minY = this.m_pCorner[corner].y;
                    }
                    if (maxY < this.m_pCorner[corner].y) {
                        maxY = this.m_pCorner[corner].y;
                    }
                }
                // Only the maximum X and maximum Y feed this first placement.
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - maxX * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - maxY * this.scaler - 5f * unit;
            }
            // If the first placement is free, return here and keep it.
            if (!this.CJOverLap(szGroupName)) {
                return;
            }
            // The first placement is saved so it can be restored if the other two placements also
            // overlap.
            float savedDeltX = this.m_fDensityDeltX;
            float savedDeltY = this.m_fDensityDeltY;
            if (this.type == 1) {
                // The show-box and extent terms switch sign here, so X mirrors around offset_x -
                // offset_xx0. In the example above, 10 - 2 - (3 - 1 - 0.01) gives 6.01 instead of
                // 9.99, while Y stays as in the first placement.
                this.m_fDensityDeltX = this.offset_x - offset_xx0 - (0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - 0.5f * this.B * this.scaler - 5f * unit);
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.H * this.scaler - 5f * unit;
            } else if (this.type == 2) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 - (0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - 0.5f * this.B1 * this.scaler - 5f * unit);
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (this.H1 - 0.5f * this.B) * this.scaler - 5f * unit;
            } else if (this.type == 3) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 - (0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.H1 - (this.T2 + 0.5f * this.B)) * this.scaler - 5f * unit);
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.B1 * this.scaler - 5f * unit;
            } else if (this.type == 4) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 - (0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.H1 - (this.T2 + 0.5f * this.B)) * this.scaler - 4f * unit);
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (this.H - 0.5f * this.B1 - this.T1) * this.scaler - 4f * unit;
            } else if (this.type == 5 && this.m_oCornerNum > 0) {
                short leftCorner;
                float leftMinX = this.m_pCorner[0].x;
                float leftMinY = this.m_pCorner[0].y;
                float leftMaxX = this.m_pCorner[0].x;
                float leftMaxY = this.m_pCorner[0].y;
                for (leftCorner = 1; leftCorner < this.m_oCornerNum; ++leftCorner) {
                    if (leftMinX > this.m_pCorner[leftCorner].x) {
                        leftMinX = this.m_pCorner[leftCorner].x;
                    }
                    if (leftMaxX < this.m_pCorner[leftCorner].x) {
                        leftMaxX = this.m_pCorner[leftCorner].x;
                    }
                    if (leftMinY > this.m_pCorner[leftCorner].y) {
                        leftMinY = this.m_pCorner[leftCorner].y;
                    }
                    if (leftMaxY < this.m_pCorner[leftCorner].y) {
                        leftMaxY = this.m_pCorner[leftCorner].y;
                    }
                }
                // For type 5 the left placement uses the minimum X corner. It is added inside the
                // bracket rather than subtracted.
                this.m_fDensityDeltX = this.offset_x - offset_xx0 - (0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) + leftMinX * this.scaler - 5f * unit);
                this.m_fDensityDeltY = this.offset_y - offset_yy0 + 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - leftMaxY * this.scaler - 5f * unit;
            }
            // If the left placement is free, return and keep it.
            if (!this.CJOverLap(szGroupName)) {
                return;
            }
            // The third placement restores the first X and mirrors the Y terms around offset_y -
            // offset_yy0.
            if (this.type == 1) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - 0.5f * this.B * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 - (0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.H * this.scaler - 5f * unit);
            } else if (this.type == 2) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.H - 0.5f * this.B1) * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 - (0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * this.B * this.scaler - 5f * unit);
            } else if (this.type == 3) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.T2 + 0.5f * this.B) * this.scaler - 5f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 - (0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (this.H - 0.5f * this.B1) * this.scaler - 5f * unit);
            } else if (this.type == 4) {
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - (this.T2 + 0.5f * this.B) * this.scaler - 4f * unit;
                this.m_fDensityDeltY = this.offset_y - offset_yy0 - (0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (0.5f * this.B1 + this.T1) * this.scaler - 4f * unit);
            } else if (this.type == 5 && this.m_oCornerNum > 0) {
                short downCorner;
                float downMinX = this.m_pCorner[0].x;
                float downMinY = this.m_pCorner[0].y;
                float downMaxX = this.m_pCorner[0].x;
                float downMaxY = this.m_pCorner[0].y;
                for (downCorner = 1; downCorner < this.m_oCornerNum; ++downCorner) {
                    if (downMinX > this.m_pCorner[downCorner].x) {
                        downMinX = this.m_pCorner[downCorner].x;
                    }
                    if (downMaxX < this.m_pCorner[downCorner].x) {
                        downMaxX = this.m_pCorner[downCorner].x;
                    }
                    if (downMinY > this.m_pCorner[downCorner].y) {
                        downMinY = this.m_pCorner[downCorner].y;
                    }
                    if (downMaxY < this.m_pCorner[downCorner].y) {
                        downMaxY = this.m_pCorner[downCorner].y;
                    }
                }
                this.m_fDensityDeltX = this.offset_x - offset_xx0 + 0.5f * (this.m_fShowDownRightX - this.m_fShowUpLeftX) - downMaxX * this.scaler - 5f * unit;
                // Here the minimum Y corner is added inside the bracket, matching how the left
                // placement uses the minimum X.
                this.m_fDensityDeltY = this.offset_y - offset_yy0 - (0.5f * TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + downMinY * this.scaler - 5f * unit);
            }
            // If the placement below is free, keep it.
            if (!this.CJOverLap(szGroupName)) {
                return;
            }
            // All three placements overlap, so restore the first one.
            this.m_fDensityDeltX = savedDeltX;
            this.m_fDensityDeltY = savedDeltY;
        }

        /// <summary>
        /// Dispatches on type to the matching overlap test. It returns false for any type outside 1
        /// to 5, and CompDensityDelt then keeps its first placement.
        /// </summary>
        public bool CJOverLap(string szGroupName) {
            if (this.type == 1) {
                return this.OverLapRecColDensity(szGroupName);
            }
            if (this.type == 2) {
                return this.OverLapLDensity(szGroupName);
            }
            if (this.type == 3) {
                return this.OverLapTDensity(szGroupName);
            }
            if (this.type == 4) {
                return this.OverLapXDensity(szGroupName);
            }
            // Because of the short-circuit, OverLapYXDensity runs only when type is 5.
            return this.type == 5 && this.OverLapYXDensity(szGroupName);
        }

        /// <summary>
        /// Tests one rectangle of B by H centred on the member's local origin. Each side is pulled
        /// in by the margin, and the rectangle is shifted by the current density offsets.
        /// </summary>
        public bool OverLapRecColDensity(string szGroupName) {
            if (this.Cell[0] == null) {
                return false;
            }
            // Only cell types 8, 5 and 42 are tested. Any other cell type, or a missing first
            // cell, counts as no overlap.
            if (this.Cell[0].GetCellType() != 8 && this.Cell[0].GetCellType() != 5 && this.Cell[0].GetCellType() != 42) {
                return false;
            }
            // The margin sums half the steel width, the density width and the protect width. It is
            // scaled by 1e-05 and proportion, then divided by scaler. A sum of 100 with proportion
            // 1 and scaler 1 gives 0.001.
            float margin = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f
                * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / this.scaler;
            float halfB = this.B * 0.5f - margin;
            float halfH = this.H * 0.5f - margin;
            float userX;
            float userY;
            // Each corner goes through two mappings: first this member's UserToDevice, then the
            // density offset is added, then the canvas UserToDevice.
            this.UserToDevice(-halfB, -halfH, out userX, out userY);
            float x1;
            float y1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(halfB, halfH, out userX, out userY);
            float x2;
            float y2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            // The third argument is the Y span and the fourth is the X span, the same order
            // OverLapYXDensity uses for its rotated spans. The angle is zero because the rectangle
            // is axis aligned.
            return TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName);
        }

        /// <summary>
        /// Tests each stored density quadrilateral as a possibly rotated rectangle. It returns true
        /// at the first one that overlaps, and false when none does or m_oDensityNum is zero.
        /// </summary>
        public bool OverLapYXDensity(string szGroupName) {
            TCoord[] corners = new TCoord[4];
            for (short index = 0; index < this.m_oDensityNum; ++index) {
                // An entry is skipped only when corners 0 and 1 match within 0.001 in both X and
                // Y, meaning it has no usable first edge.
                if (!(Math.Abs(this.m_pDensityCorner[0, index].x - this.m_pDensityCorner[1, index].x) < 0.001f) || !(Math.Abs(this.m_pDensityCorner[0, index].y - this.m_pDensityCorner[1, index].y) < 0.001f)) {
                    for (short cornerIndex = 0; cornerIndex < 4; ++cornerIndex) {
                        float userX;
                        float userY;
                        this.UserToDevice(this.m_pDensityCorner[cornerIndex, index].x, this.m_pDensityCorner[cornerIndex, index].y, out userX, out userY);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out corners[cornerIndex].x, out corners[cornerIndex].y);
                    }
                    float originX = corners[0].x;
                    float originY = corners[0].y;
                    // The angle of the edge from corner 0 to corner 1 is in degrees. The next two
                    // lines convert it to radians for Cos and Sin.
                    float angle = TGsGlobal.GetAngle(corners[0].x, corners[0].y, corners[1].x, corners[1].y);
                    float cos = (float)Math.Cos(angle * 3.1415925f / 180f);
                    float sin = (float)Math.Sin(angle * 3.1415925f / 180f);
                    // These project the diagonal from corner 0 to corner 2 onto the rotated axes.
                    // With angle 90, cos is 0 and sin is 1, so a diagonal of (3, 5) gives height 5
                    // and width -3.
                    float height = (corners[2].x - corners[0].x) * cos + (corners[2].y - corners[0].y) * sin;
                    float width = -(corners[2].x - corners[0].x) * sin + (corners[2].y - corners[0].y) * cos;
                    // The corners buffer is overwritten for each entry, so only the current
                    // entry's rectangle is passed here.
                    if (TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(originX, originY, width, height, angle, 5, szGroupName)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tests two shrunk rectangles that share the corner (-innerB1/2, -innerB/2). One runs
        /// along X to innerH - innerB1/2, and the other runs along Y to innerH1 - innerB/2. Either
        /// one overlapping returns true.
        /// </summary>
        public bool OverLapLDensity(string szGroupName) {
            if (this.Cell[0] == null) {
                return false;
            }
            if (this.Cell[0].GetCellType() != 8 && this.Cell[0].GetCellType() != 5 && this.Cell[0].GetCellType() != 42) {
                return false;
            }
            // This margin matches OverLapRecColDensity but is subtracted twice from each full
            // dimension, once per side.
            float margin = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f
                * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / this.scaler;
            float innerB = this.B - 2f * margin;
            float innerH = this.H - 2f * margin;
            float innerB1 = this.B1 - 2f * margin;
            float innerH1 = this.H1 - 2f * margin;
            float userX;
            float userY;
            this.UserToDevice(-0.5f * innerB1, -0.5f * innerB, out userX, out userY);
            float x1;
            float y1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(innerH - 0.5f * innerB1, 0.5f * innerB, out userX, out userY);
            float x2;
            float y2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            if (TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName)) {
                return true;
            }
            // The second rectangle reuses x1 and y1 from the first, so only its far corner is
            // mapped again.
            this.UserToDevice(0.5f * innerB1, innerH1 - 0.5f * innerB, out userX, out userY);
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            return TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName);
        }

        /// <summary>
        /// Tests two shrunk rectangles. The first is innerB wide and spans Y from -(innerH -
        /// innerB1/2) to innerB1/2. The second is innerB1 tall and its X span is offset by T2.
        /// </summary>
        public bool OverLapTDensity(string szGroupName) {
            if (this.Cell[0] == null) {
                return false;
            }
            if (this.Cell[0].GetCellType() != 8 && this.Cell[0].GetCellType() != 5 && this.Cell[0].GetCellType() != 42) {
                return false;
            }
            float margin = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f
                * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / this.scaler;
            float innerB = this.B - 2f * margin;
            float innerH = this.H - 2f * margin;
            float innerB1 = this.B1 - 2f * margin;
            float innerH1 = this.H1 - 2f * margin;
            // T2 is used at full size, without the margin, unlike the other dimensions.
            float thick = this.T2;
            float userX;
            float userY;
            this.UserToDevice(-0.5f * innerB, -(innerH - 0.5f * innerB1), out userX, out userY);
            float x1;
            float y1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(0.5f * innerB, 0.5f * innerB1, out userX, out userY);
            float x2;
            float y2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            if (TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName)) {
                return true;
            }
            // The second rectangle runs in X from -innerH1 + T2 + innerB/2 to innerB/2 + T2.
            this.UserToDevice(-innerH1 + thick + 0.5f * innerB, -0.5f * innerB1, out userX, out userY);
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(0.5f * innerB + thick, 0.5f * innerB1, out userX, out userY);
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            return TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName);
        }

        /// <summary>
        /// Like OverLapTDensity, except the first rectangle is shifted down by T1 in Y. Both T1 and
        /// T2 are used without the margin.
        /// </summary>
        public bool OverLapXDensity(string szGroupName) {
            if (this.Cell[0] == null) {
                return false;
            }
            if (this.Cell[0].GetCellType() != 8 && this.Cell[0].GetCellType() != 5 && this.Cell[0].GetCellType() != 42) {
                return false;
            }
            float margin = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f
                * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / this.scaler;
            float innerB = this.B - 2f * margin;
            float innerH = this.H - 2f * margin;
            float innerB1 = this.B1 - 2f * margin;
            float innerH1 = this.H1 - 2f * margin;
            float t1 = this.T1;
            float t2 = this.T2;
            float userX;
            float userY;
            // The first rectangle spans Y from -innerB1/2 - T1 to innerH - innerB1/2 - T1.
            this.UserToDevice(-0.5f * innerB, -0.5f * innerB1 - t1, out userX, out userY);
            float x1;
            float y1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(0.5f * innerB, innerH - 0.5f * innerB1 - t1, out userX, out userY);
            float x2;
            float y2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            if (TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName)) {
                return true;
            }
            // This second rectangle uses the same corners as the second one in OverLapTDensity,
            // with T2.
            this.UserToDevice(-innerH1 + t2 + 0.5f * innerB, -0.5f * innerB1, out userX, out userY);
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x1, out y1);
            this.UserToDevice(0.5f * innerB + t2, 0.5f * innerB1, out userX, out userY);
            TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(userX + this.m_fDensityDeltX, userY + this.m_fDensityDeltY, out x2, out y2);
            return TGsGlobal.WStates.GraphGroup.OverLapGroupGraph(x1, y1, y2 - y1, x2 - x1, 0.0f, 5, szGroupName);
        }
    }
}

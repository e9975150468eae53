/*
 * Builds structural model elements in the active Revit document from plan data kept in user units,
 * and finds existing column and wall graphs at a plan point. Each Form method converts coordinates
 * and heights with UserToDevice, creates the element through the Revit API, and then writes level,
 * offset, mark and thickness parameters onto it; the methods that check for an active document
 * return null without one. Slab outlines go into a CurveArray, built from straight and arc edges
 * of a corner list, from 3D corner points, or from TGraph edges through GetCurveArray.
 * GetParamFromStartEndRadius turns a chord and a radius into a circle center and end angles for
 * arc edges. The On methods walk the column and wall lists held by this group and return the first
 * node on the requested level that is hit at the point.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Places a column instance at one plan point on downlevel, ties its base and top to the
        /// two levels, applies both offsets and an optional rotation, and returns it, or null when
        /// there is no active document or NewFamilyInstance returns null.
        /// </summary>
        public Autodesk.Revit.DB.Element FormACol(FamilySymbol familySymbol, Level downlevel, Level uplevel, float x, float y, float fColAngle, float fTopHeigh, float fBottomHeigh)
        {
            if (m_activeUIDocument == null)
                return null;

            double dv1 = 0, dv2 = 0;
            // The plan point is converted once here; dv1 and dv2 are reused for the rotation axis
            // below, so the column turns about its own insertion point.
            UserToDevice(x, y, ref dv1, ref dv2);
            XYZ xyz = new XYZ(dv1, dv2, downlevel.Elevation);
            // Z is the bottom level's elevation; the level and offset parameters are written
            // afterwards, each only if the family exposes it.
            FamilyInstance familyInstance = m_activeUIDocument.Document.Create.NewFamilyInstance(xyz, familySymbol, downlevel, StructuralType.Column);
            if (familyInstance == null)
                return null;

            // Any parameter lookup may return null when the instance does not carry that
            // parameter, so each write is guarded and a missing parameter is skipped silently.
            Parameter pram_Parameter = familyInstance.get_Parameter(PrivoNiaColumn.MARK);
            if (pram_Parameter != null)
                pram_Parameter.Set(0);

            Parameter bottomlevelParam = familyInstance.get_Parameter(PrivoNiaColumn.BASE_LEVEL_PARAM);
            if (bottomlevelParam != null)
            {
                bottomlevelParam.Set(downlevel.Id);
                bottomlevelParam.AsElementId();
            }

            Parameter toplevelParam = familyInstance.get_Parameter(PrivoNiaColumn.TOP_LEVEL_PARAM);
            if (toplevelParam != null)
            {
                toplevelParam.Set(uplevel.Id);
                toplevelParam.AsElementId();
            }
            Parameter topOffsetParam = familyInstance.get_Parameter(PrivoNiaColumn.TOP_OFFSET_PARAM);
            double dTopHeigh = 0;
            if (topOffsetParam != null)
            {
                // Offsets arrive in user units and go through the single-value UserToDevice before
                // being written.
                UserToDevice(fTopHeigh, ref dTopHeigh);
                topOffsetParam.Set(dTopHeigh);
                dTopHeigh = topOffsetParam.AsDouble();
            }
            Parameter bottomOffsetParam = familyInstance.get_Parameter(PrivoNiaColumn.BASE_OFFSET_PARAM);
            dTopHeigh = 0;
            if (bottomOffsetParam != null)
            {
                UserToDevice(fBottomHeigh, ref dTopHeigh);
                bottomOffsetParam.Set(dTopHeigh);
                dTopHeigh = bottomOffsetParam.AsDouble();
            }

            // Angles whose magnitude is 0.01 or less count as no rotation, so small float noise
            // does not trigger a RotateElement call.
            if (Math.Abs(fColAngle) > 0.01)
            {
                XYZ p1 = new XYZ(dv1, dv2, downlevel.Elevation);
                // The axis is vertical through the insertion point; the +1 keeps its two ends
                // apart even if both levels share one elevation, since Line.CreateBound rejects
                // coincident or too-short endpoints.
                XYZ p2 = new XYZ(dv1, dv2, uplevel.Elevation + 1);
                Line axis = Line.CreateBound(p1, p2);

                // fColAngle goes through TGsGlobal.dToHudu before reaching RotateElement, which
                // takes its angle in radians.
                ElementTransformUtils.RotateElement(m_activeUIDocument.Document, familyInstance.Id, axis, TGsGlobal.dToHudu(fColAngle));
            }

            return familyInstance;
        }

        /// <summary>
        /// Builds a straight structural wall between two plan points on downlevel and returns it,
        /// or null without an active document or when Wall.Create yields null.
        /// </summary>
        public Autodesk.Revit.DB.Element FormALineWall(WallType wallType, Level downlevel, Level uplevel, float x1, float y1, float x2, float y2, float fBottomHeigh, float fTopHeigh)
        {
            if (m_activeUIDocument == null)
                return null;
            double dvx1 = 0, dvy1 = 0, dvx2 = 0, dvy2 = 0;
            UserToDevice(x1, y1, ref dvx1, ref dvy1);
            UserToDevice(x2, y2, ref dvx2, ref dvy2);
            Level baseLevel = downlevel;
            bool bStructural = true;
            bool bFlip = true;
            double fBottmH = 0;
            UserToDevice(fBottomHeigh, ref fBottmH);
            double d = 0;
            UserToDevice(fTopHeigh, ref d);
            // Height spans from the bottom level plus bottom offset to the top level plus top
            // offset; levels at 0 and 10 with top offset 0 and bottom offset 1 give |10 + 0 - 0 -
            // 1| = 9. Math.Abs keeps it positive when the top ends below the bottom.
            double dWallHeight = Math.Abs(uplevel.Elevation + d - downlevel.Elevation - fBottmH);
            // The line lies at Z 0; its vertical placement comes from baseLevel and the base
            // offset handed to Wall.Create, with both Boolean flags true.
            XYZ p1 = new XYZ(dvx1, dvy1, 0);
            XYZ p2 = new XYZ(dvx2, dvy2, 0);
            Line line = Line.CreateBound(p1, p2);
            Wall lineWall = null;
            lineWall = Wall.Create(m_activeUIDocument.Document, line, wallType.Id, baseLevel.Id, dWallHeight, fBottmH, bStructural, bFlip);
            if (lineWall == null)
                return null;

            Parameter unconnectedHeightParam = lineWall.get_Parameter(PrivoNiaWall.UNCONNECTED_HEIGHT_PARAM);
            Parameter topconstraintParam = lineWall.get_Parameter(PrivoNiaWall.TOP_CONSTRAINT_PARAM);
            Parameter basemoffsetparam = lineWall.get_Parameter(PrivoNiaWall.BASE_OFFSET_PARAM);
            Parameter topoffsetParam = lineWall.get_Parameter(PrivoNiaWall.TOP_OFFSET_PARAM);

            //注释
            Parameter pram_Parameter = lineWall.get_Parameter(PrivoNiaWall.DOOR_MARK);
            if (pram_Parameter != null)
                pram_Parameter.Set(0);

            if (unconnectedHeightParam != null)
            {
                var id = downlevel.Id;
                unconnectedHeightParam.Set(id);
            }
            // The top constraint is tied to uplevel, and the top and base offsets are converted
            // again from the user-unit arguments and written, each only when the wall exposes that
            // parameter.
            if (topconstraintParam != null)
            {
                var id = uplevel.Id;
                topconstraintParam.Set(id);
            }
            if (topoffsetParam != null)
            {
                double dTopLevel = 0;
                UserToDevice(fTopHeigh, ref dTopLevel);
                topoffsetParam.Set(dTopLevel);
            }
            if (basemoffsetparam != null)
            {
                double dBottomLevel = 0;
                UserToDevice(fBottomHeigh, ref dBottomLevel);
                basemoffsetparam.Set(dBottomLevel);
            }
            return lineWall;
        }

        /// <summary>
        /// Builds a structural arc wall on downlevel around a plan center, with the center and
        /// radius in user units and the start and end angles passed through dToHudu, then writes
        /// the same parameters as the straight wall.
        /// </summary>
        public Autodesk.Revit.DB.Element FormAnArcWall(WallType wallType, Level downlevel, Level uplevel, float fCenterX, float fCenterY, float fRadius, float fAngle1, float fAngle2, float fBottomHeigh, float fTopHeigh)
        {
            if (m_activeUIDocument == null)
                return null;

            bool bStructural = true;
            bool bFlip = true;
            double fBottmH = 0;
            UserToDevice(fBottomHeigh, ref fBottmH);
            double d = 0;
            UserToDevice(fTopHeigh, ref d);
            // Same height rule as the straight wall: top level plus top offset, minus bottom level
            // and bottom offset, made positive.
            double dWallHeight = Math.Abs(uplevel.Elevation + d - downlevel.Elevation - fBottmH);
            XYZ xLine = new XYZ(1, 0, 0);
            XYZ yLine = new XYZ(0, 1, 0);
            double u1, v1, r;
            u1 = v1 = r = 0.0;
            UserToDevice(fCenterX, fCenterY, ref u1, ref v1);
            UserToDevice(fRadius, ref r);
            XYZ cenPoint = new XYZ(u1, v1, 0);

            // Arc.Create needs the end angle above the start, so a start past the end is moved
            // back one turn; 300 to 60 becomes -60 to 60, a 120 degree sweep through 0.
            if (fAngle1 > fAngle2)
                fAngle1 -= 360;

            double dAngle1 = TGsGlobal.dToHudu(fAngle1), dAngle2 = TGsGlobal.dToHudu(fAngle2);
            // The arc lies in the XY plane at Z 0 with the standard X and Y axes, so its angles
            // run counterclockwise from +X.
            Arc arc = Arc.Create(cenPoint, r, dAngle1, dAngle2, xLine, yLine);
            Wall lineWall = null;
            lineWall = Wall.Create(m_activeUIDocument.Document, arc, wallType.Id, downlevel.Id, dWallHeight, fBottmH, bStructural, bFlip);
            if (lineWall == null)
                return null;

            //注释
            Parameter pram_Parameter1 = lineWall.get_Parameter(PrivoNiaWall.DOOR_MARK);
            if (pram_Parameter1 != null)
                pram_Parameter1.Set(0);
            // Parameters are fetched and written with the same guards and conversions as for the
            // straight wall.
            Parameter unconnectedHeightParam = lineWall.get_Parameter(PrivoNiaWall.UNCONNECTED_HEIGHT_PARAM);
            Parameter topconstraintParam = lineWall.get_Parameter(PrivoNiaWall.TOP_CONSTRAINT_PARAM);
            Parameter basemoffsetparam = lineWall.get_Parameter(PrivoNiaWall.BASE_OFFSET_PARAM);
            Parameter topoffsetParam = lineWall.get_Parameter(PrivoNiaWall.TOP_OFFSET_PARAM);

            if (unconnectedHeightParam != null)
            {
                var id = downlevel.Id;
                unconnectedHeightParam.Set(id);
            }
            if (topconstraintParam != null)
            {
                var id = uplevel.Id;
                topconstraintParam.Set(id);
            }
            if (topoffsetParam != null)
            {
                double dTopHeigh = 0;
                UserToDevice(fTopHeigh, ref dTopHeigh);
                topoffsetParam.Set(dTopHeigh);
            }
            if (basemoffsetparam != null)
            {
                double dBottomHeigh = 0;
                UserToDevice(fBottomHeigh, ref dBottomHeigh);
                basemoffsetparam.Set(dBottomHeigh);
            }
            return lineWall;
        }

        /// <summary>
        /// Builds a level slab on pLevel whose outline follows a closed corner loop. Each corner's
        /// matching flag decides whether the edge to the next corner is straight or an arc. Returns
        /// null without a document, with fewer than three corners, when an arc radius cannot span
        /// its chord, or when NewSlab throws.
        /// </summary>
        public Autodesk.Revit.DB.Element FormASlab(FloorType floorType, Level pLevel, TLinkedList<TCoord3D> pCornerpoint, TLinkedList<TSlabEdgeFlag> pSlabEdgeFlag, float fHeigh)
        {
            if (m_activeUIDocument == null)
                return null;
            if (pCornerpoint == null)
                return null;
            if (pCornerpoint.Count < 3)
                return null;

            CurveArray profile = new CurveArray();
            XYZ p1 = XYZ.Zero;
            XYZ p2 = new XYZ(1, 0, 0);
            // This unit line along +X, together with a slope of 0, is the slope arrow passed to
            // NewSlab, so the slab is created level.
            Line smallLine = Line.CreateBound(p1, p2);

            //方向
            double direction = 0;

            if (pCornerpoint != null && pCornerpoint.First != null)
            {
                XYZ p3 = XYZ.Zero;
                XYZ p4 = XYZ.Zero;
                double x1 = 0;
                double x2 = 0;
                double y1 = 0;
                double y2 = 0;
                XYZ xLine = new XYZ(1, 0, 0);
                XYZ yLine = new XYZ(0, 1, 0);
                XYZ yLine1 = new XYZ(0, -1, 0);

                double dCenterX = 0;
                double dCenterY = 0;
                double dStartAngle = 0;
                double dEndAngle = 0;
                double dRadius = 0;
                // Corners and flags are walked in step, so pSlabEdgeFlag needs at least as many
                // nodes as pCornerpoint; the flag on a corner describes the edge that leaves it.
                TLinkedListNode<TCoord3D> pTmp1 = pCornerpoint.First;
                TLinkedListNode<TSlabEdgeFlag> pTmp2 = pSlabEdgeFlag.First;
                do
                {
                    if (pTmp2.Value.chFlag == 0)//直线
                    {
                        // Straight edges convert both of their ends through the graph group held
                        // on TGsGlobal.States rather than through this instance.
                        TGsGlobal.States.GraphGroup.UserToDevice((float)pTmp1.Value.x, (float)pTmp1.Value.y, ref x1, ref y1);
                        // The last corner links back to the first, which closes the loop; corners
                        // A, B and C give edges A-B, B-C and C-A.
                        if (pTmp1.Next != null)
                            TGsGlobal.States.GraphGroup.UserToDevice((float)pTmp1.Next.Value.x, (float)pTmp1.Next.Value.y, ref x2, ref y2);
                        else
                            TGsGlobal.States.GraphGroup.UserToDevice((float)pCornerpoint.First.Value.x, (float)pCornerpoint.First.Value.y, ref x2, ref y2);
                        p3 = new XYZ(x1, y1, 0);
                        p4 = new XYZ(x2, y2, 0);
                        profile.Append(Line.CreateBound(p3, p4));
                    }
                    else//圆弧
                    {
                        bool bres = false;
                        if (pTmp1.Next != null)
                        {
                            // Flag 1 passes this corner, then the next one, as start and end; any
                            // other nonzero flag swaps them, so the circle center is found from
                            // the reversed chord.
                            if (pTmp2.Value.chFlag == 1)
                            {
                                bres = GetParamFromStartEndRadius(pTmp1.Value.x, pTmp1.Value.y, pTmp1.Next.Value.x, pTmp1.Next.Value.y, pTmp2.Value.fRadius, ref dCenterX, ref dCenterY, ref dStartAngle, ref dEndAngle, ref dRadius);
                                // A single radius that cannot be reached aborts the whole slab
                                // with null, and no partial profile is used.
                                if (!bres)
                                    return null;
                            }
                            else
                            {
                                bres = GetParamFromStartEndRadius(pTmp1.Next.Value.x, pTmp1.Next.Value.y, pTmp1.Value.x, pTmp1.Value.y, pTmp2.Value.fRadius, ref dCenterX, ref dCenterY, ref dStartAngle, ref dEndAngle, ref dRadius);
                                if (!bres)
                                    return null;
                            }
                        }
                        else
                        {
                            //最后以后为起始和终止
                            if (pTmp2.Value.chFlag == 1)
                            {
                                // On the last corner the arc closes back to the first corner, with
                                // the same flag rule for the order of the two ends.
                                bres = GetParamFromStartEndRadius(pTmp1.Value.x, pTmp1.Value.y, pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pTmp2.Value.fRadius, ref dCenterX, ref dCenterY, ref dStartAngle, ref dEndAngle, ref dRadius);
                                if (!bres)
                                    return null;
                            }
                            else
                            {
                                bres = GetParamFromStartEndRadius(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pTmp1.Value.x, pTmp1.Value.y, pTmp2.Value.fRadius, ref dCenterX, ref dCenterY, ref dStartAngle, ref dEndAngle, ref dRadius);
                                if (!bres)
                                    return null;
                            }
                        }
                        double u1, v1;
                        u1 = v1 = 0;
                        // The center and radius come back in user units and are converted here;
                        // the angles are used without conversion.
                        TGsGlobal.States.GraphGroup.UserToDevice((float)dCenterX, (float)dCenterY, ref u1, ref v1);
                        double r = 0;
                        TGsGlobal.States.GraphGroup.UserToDevice((float)dRadius, ref r);
                        XYZ cenPoint = new XYZ(u1, v1, 0);
                        double dStart, dEnd;
                        // For flag 1 the arc runs from this corner's angle to the next corner's
                        // angle.
                        if (pTmp2.Value.chFlag == 1)
                        {
                            dStart = dStartAngle;
                            dEnd = dEndAngle;
                        }
                        else
                        {
                            // Because of the swapped call, dStartAngle belongs to the next corner;
                            // swapping back and taking 360 minus each value gives the angles in
                            // the frame whose Y axis is (0,-1,0), so the arc still starts at this
                            // corner. Returned angles 30 and 90 become start 270 and end 330.
                            dStart = dEndAngle;
                            dEnd = dStartAngle;
                            dStart = 360 - dStart;
                            dEnd = 360 - dEnd;
                        }
                        // A start above the end is moved back one turn, so 350 to 30 becomes -10
                        // to 30, because Arc.Create needs the end angle greater than the start.
                        if (dStart > dEnd)
                            dStart -= 360;
                        double dAngle1 = TGsGlobal.dToHudu(dStart), dAngle2 = TGsGlobal.dToHudu(dEnd);
                        Arc arc = null;
                        if (pTmp2.Value.chFlag == 1)
                            arc = Arc.Create(cenPoint, r, dAngle1, dAngle2, xLine, yLine);
                        else
                            arc = Arc.Create(cenPoint, r, dAngle1, dAngle2, xLine, yLine1);
                        profile.Append(arc);
                    }

                    pTmp1 = pTmp1.Next;
                    pTmp2 = pTmp2.Next;
                } while (pTmp1 != null);
            }
            Floor lineslab = null;
            // Any exception from NewSlab ends the method with null, and no slab is returned.
            try
            {
                lineslab = m_activeUIDocument.Document.Create.NewSlab(profile, pLevel, smallLine, direction, true);
            }
            catch (Exception ds)
            {
                string str = ds.Message;
                return null;
            }
            if (lineslab != null)
            {
                // The floor type is assigned after creation because NewSlab takes no type
                // argument.
                lineslab.FloorType = floorType;
                //注释MARK
                Parameter pram_Parameter = lineslab.get_Parameter(PrivoNiaSlab.FLOOR_PARAM_MARK);
                if (pram_Parameter != null)
                    pram_Parameter.Set(0);
                //高度
                Parameter pram_ParameterH = lineslab.get_Parameter(PrivoNiaSlab.FLOORATTR_THICKNESS_PARAM);
                if (pram_ParameterH != null)
                {
                    double dh = 0;
                    UserToDevice(fHeigh, ref dh);
                    // Converted thicknesses under 0.001 in magnitude are written as exactly 0.
                    if (Math.Abs(dh) < 0.001)
                    {
                        dh = 0;
                    }

                    pram_ParameterH.Set(dh);
                }

                // Two further properties are written with fixed text values through ModEleProperty
                // on every slab this overload creates.
                ModEleProperty(lineslab, "荷载1", "恒q1.5", "");
                ModEleProperty(lineslab, "荷载2", "活q2", "");
            }
            return lineslab;
        }

        /// <summary>
        /// Finds the circle through a start and end point with radius fRad, in float precision. The
        /// outputs are first reset to center (0,0), angles 0 and 90, and radius 1, which is what a
        /// caller sees after a false return.
        /// </summary>
        private bool GetParamFromStartEndRadius(float fStartX, float fStartY, float fEndX, float fEndY, float fRad, ref float fCenterX, ref float fCenterY, ref float fStartAngle, ref float fEndAngle, ref float fRadius)
        {
            //默认 0，0，90，1
            fCenterX = 0; fCenterY = 0; fStartAngle = 0; fEndAngle = 90; fRadius = 1;

            // dis2 is the chord length, so half of it is the smallest radius that can reach both
            // points.
            float dis2 = (float)Math.Sqrt((fStartX - fEndX) * (fStartX - fEndX) + (fStartY - fEndY) * (fStartY - fEndY));

            // A radius within 1e-5 of half the chord gives a semicircle centered on the chord
            // midpoint; start (0,0), end (2,0) and radius 1 give center (1,0) and radius 1.
            if (Math.Abs(fRad - 0.5f * dis2) < 1e-5)
            {
                fRadius = 0.5f * dis2;
                fCenterX = 0.5f * (fStartX + fEndX);
                fCenterY = 0.5f * (fStartY + fEndY);
                fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
                fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);
                return true;
            }
            else if (fRad < 0.5f * dis2)
            {
                //报错
                if (fRad > 0.5f * dis2 - 0.1f)
                {
                    // A radius short by less than 0.1 is raised to half the chord and treated as a
                    // semicircle; with a chord of 2, radius 0.95 gives radius 1 at the midpoint,
                    // while 0.85 returns false.
                    fRadius = 0.5f * dis2;
                    fCenterX = 0.5f * (fStartX + fEndX);
                    fCenterY = 0.5f * (fStartY + fEndY);
                    fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
                    fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);
                    return true;
                }
                else
                    return false;
            }

            fRadius = fRad;
            // Here fRad exceeds half the chord, so the square root is real; dXi is the distance
            // from the chord midpoint to the center. Radius 2 over a chord of 2 gives sqrt(4 - 1)
            // ≈ 1.732.
            float dXi = (float)Math.Sqrt(fRadius * fRadius - 0.25f * dis2 * dis2);
            float dAngval = TGsGlobal.GetAngle(fStartX, fStartY, fEndX, fEndY) * 3.1415925f / 180;
            float dCosval = (float)Math.Cos(dAngval);
            float dSinVal = (float)Math.Sin(dAngval);
            // The center is the chord midpoint moved by dXi along (-sin a, cos a), where a is
            // GetAngle from start to end times the π/180 factor; which side the center lands on
            // depends only on which point is passed as start.
            fCenterX = 0.5f * (fStartX + fEndX) - dXi * dSinVal;
            fCenterY = 0.5f * (fStartY + fEndY) + dXi * dCosval;
            // Both angles are GetAngle from the center to each end; callers treat them as degrees,
            // wrapping them by 360 and passing them through dToHudu.
            fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
            fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);

            return true;
        }

        /// <summary>
        /// Same computation as the float overload, but with double outputs; the corner-loop slab
        /// builder calls this one.
        /// </summary>
        private bool GetParamFromStartEndRadius(float fStartX, float fStartY, float fEndX, float fEndY, float fRad, ref double fCenterX, ref double fCenterY, ref double fStartAngle, ref double fEndAngle, ref double fRadius)
        {
            //默认 0，0，90，1
            fCenterX = 0; fCenterY = 0; fStartAngle = 0; fEndAngle = 90; fRadius = 1;

            double dis2 = Math.Sqrt((fStartX - fEndX) * (fStartX - fEndX) + (fStartY - fEndY) * (fStartY - fEndY));

            // The tolerances match the float version: 1e-5 for an exact semicircle, and 0.1 for a
            // short radius that is raised to half the chord.
            if (Math.Abs(fRad - 0.5 * dis2) < 1e-5)
            {
                fRadius = 0.5 * dis2;
                fCenterX = 0.5 * (fStartX + fEndX);
                fCenterY = 0.5 * (fStartY + fEndY);
                fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
                fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);
                return true;
            }
            else if (fRad < 0.5 * dis2)
            {
                //报错
                if (fRad > 0.5 * dis2 - 0.1)
                {
                    fRadius = 0.5 * dis2;
                    fCenterX = 0.5 * (fStartX + fEndX);
                    fCenterY = 0.5 * (fStartY + fEndY);
                    fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
                    fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);
                    return true;
                }
                else
                    return false;
            }

            fRadius = fRad;
            // This is reached only when fRad is above half the chord, so the square-root argument
            // is positive.
            double dXi = Math.Sqrt(fRadius * fRadius - 0.25 * dis2 * dis2);
            double dAngval = TGsGlobal.GetAngle(fStartX, fStartY, fEndX, fEndY) * 3.1415925f / 180;
            double dCosval = Math.Cos(dAngval);
            double dSinVal = Math.Sin(dAngval);
            fCenterX = 0.5 * (fStartX + fEndX) - dXi * dSinVal;
            fCenterY = 0.5 * (fStartY + fEndY) + dXi * dCosval;
            fStartAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fStartX, fStartY);
            fEndAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, fEndX, fEndY);

            return true;
        }

        /// <summary>
        /// Builds a possibly sloped slab from 3D corner points whose Z values are added to
        /// baseLevel's elevation. The outline is laid flat at the lowest corner's height, and the
        /// slope comes from the first corner triple that Utils.S accepts. The list needs at least
        /// one point or the [0] access below throws, and two corners give two edges and a null
        /// result.
        /// </summary>
        public Autodesk.Revit.DB.Floor FormASlab(FloorType floorType, Level baseLevel, List<XYZ> m_pCornerPoints)
        {
            double dMaxZ = 0, dMinZ = 0, cur = dMaxZ;
            XYZ p3, p4;
            p3 = p4 = XYZ.Zero;
            int i = 0;

            //计算最低点
            foreach (XYZ curPoint in m_pCornerPoints)
            {
                // The first point seeds the minimum, the maximum and p3; later points replace p3
                // only when their Z is strictly lower, so the earliest of tied lowest corners
                // anchors the slope arrow.
                if (i == 0)
                {
                    dMaxZ = dMinZ = cur = (double)(curPoint.Z);
                    p3 = curPoint;
                }
                else
                {
                    cur = (double)(curPoint.Z);

                    if (cur < dMinZ)
                    {
                        dMinZ = cur;
                        p3 = curPoint;
                    }

                    if (cur > dMaxZ)
                        dMaxZ = cur;
                }
                i++;
            }

            //以最低点高度 建模
            CurveArray profile = new CurveArray();
            p4 = new XYZ(0, 0, 10);
            Line smallLine = Line.CreateBound(XYZ.Zero, p4);

            double dSlabHeigh = 0;

            dSlabHeigh = dMinZ;
            // dSlabHeigh keeps the raw lowest Z, while dMinZ gets the level elevation added; every
            // profile vertex uses that one height.
            dMinZ += (double)(baseLevel.Elevation);

            float x1, y1, z1, x2, y2, z2, x3, y3, z3, xs, ys, zs;
            x1 = y1 = z1 = x2 = y2 = z2 = x3 = y3 = z3 = xs = ys = zs = 0.0f;

            bool bCalSlope = false; //是否需要计算 坡度点

            XYZ xyz1, xyz2;
            xyz1 = new XYZ(m_pCornerPoints[0].X, m_pCornerPoints[0].Y, dMinZ);
            i = 0;

            for (; i < m_pCornerPoints.Count; i++)
            {
                int j = i + 1;
                // Index j wraps from the last corner to the first, so four corners give edges 0-1,
                // 1-2, 2-3 and 3-0.
                if (i == (m_pCornerPoints.Count - 1))
                    j = 0;

                xyz2 = new XYZ(m_pCornerPoints[j].X, m_pCornerPoints[j].Y, dMinZ);
                profile.Append(Line.CreateBound(xyz1, xyz2));

                xyz1 = xyz2;
                // The check stops at the first triple i, j, k for which Utils.S exceeds 0.01, and
                // x1 to z3 keep that triple; k also wraps to 0 after the last corner.
                if (!bCalSlope)
                {
                    int k = j + 1;
                    if (j == (m_pCornerPoints.Count - 1))
                        k = 0;
                    x1 = (float)m_pCornerPoints[i].X;
                    x2 = (float)m_pCornerPoints[j].X;
                    x3 = (float)m_pCornerPoints[k].X;
                    y1 = (float)m_pCornerPoints[i].Y;
                    y2 = (float)m_pCornerPoints[j].Y;
                    y3 = (float)m_pCornerPoints[k].Y;

                    z1 = (float)m_pCornerPoints[i].Z;
                    z2 = (float)m_pCornerPoints[j].Z;
                    z3 = (float)m_pCornerPoints[k].Z;

                    float fvs = Utils.S(x1, y1, x2, y2, x3, y3);
                    if (fvs > 0.01f)
                        bCalSlope = true;
                }
            }
            if (profile.Size < 3)
                return null;

            // If no triple qualifies, the normal stays (0,0,1); otherwise Utils.GetOnlyNormDir
            // fills it from the three corners.
            float xV = 0, yV = 0, zV = 1.0f;
            if (bCalSlope)
                Utils.GetOnlyNormDir(x1, y1, z1, x2, y2, z2, x3, y3, z3, ref xV, ref yV, ref zV);

            float xDirxySlope = 1.0f, yDirxySlope = 0;
            // GetSlopAngle turns the normal into the slope value handed to NewSlab and fills the
            // plan direction of the slope arrow, which defaults to +X.
            double dScopeAngle = TGsGlobal.GetSlopAngle(xV, yV, zV, ref xDirxySlope, ref yDirxySlope);
            p3 = new XYZ(p3.X, p3.Y, dMinZ);
            // The arrow starts at the lowest corner, at profile height, and runs one unit along
            // that direction.
            p4 = new XYZ(p3.X + xDirxySlope, p3.Y + yDirxySlope, p3.Z);
            smallLine = Line.CreateBound(p3, p4);

            Floor lineslab = null;
            lineslab = m_activeUIDocument.Document.Create.NewSlab(profile, baseLevel, smallLine, dScopeAngle, true);
            if (lineslab != null)
            {
                lineslab.FloorType = floorType;
                //高度
                Parameter pram_ParameterH = lineslab.get_Parameter(PrivoNiaSlab.FLOORATTR_THICKNESS_PARAM);
                if (pram_ParameterH != null)
                    pram_ParameterH.Set(Utils.mToFeet(dSlabHeigh));
            }
            return lineslab;
        }

        /// <summary>
        /// Builds a slab on pLevel from TGraph edges that lie in the plane through three given
        /// points. The edges' lowest endpoint anchors the slope arrow, and the slope comes from the
        /// plane's normal. Returns null without a document, with a null list, or with fewer than
        /// three edges.
        /// </summary>
        public Autodesk.Revit.DB.Element FormASlab(FloorType floorType, Level pLevel, TLinkedList<TGraph> pEdge, float x1, float y1, float z1, float x2, float y2, float z2, float x3, float y3, float z3)
        {
            if (m_activeUIDocument == null)
                return null;
            if (pEdge == null)
                return null;
            if (pEdge.Count < 3)
                return null;

            CurveArray profile = new CurveArray();
            float xV, yV;
            xV = yV = 0;
            float zV = 1.0f;
            TGsGlobal.GetOnlyNormDir(x1, y1, z1, x2, y2, z2, x3, y3, z3, ref xV, ref yV, ref zV);

            // (xV1, yV1, zV1) is a unit vector lying in the plane: its dot product with the normal
            // is -zV·v2 + zV·v2 = 0, and its Z part is v2, which is never negative. For the normal
            // (-0.707, 0, 0.707) it is (0.707, 0, 0.707).
            float xV1, yV1, zV1, v1;
            float v2 = (float)Math.Sqrt(xV * xV + yV * yV);
            float v3 = zV;
            // A normal whose horizontal part is 0.001 or less means a flat plane, and the vector
            // falls back to +X.
            if (v2 > 0.001)
            {
                xV1 = -xV / v2 * v3;
                yV1 = -yV / v2 * v3;
                zV1 = v2;
                v1 = (float)Math.Sqrt(xV1 * xV1 + yV1 * yV1 + zV1 * zV1);
                xV1 = xV1 / v1;
                yV1 = yV1 / v1;
                zV1 = zV1 / v1;
            }
            else
            {
                xV1 = 1.0f;
                yV1 = 0.0f;
                zV1 = 0.0f;
            }
            v2 = (float)Math.Sqrt(xV1 * xV1 + yV1 * yV1);
            // cosval is the vertical part of that vector over its horizontal part, and it is
            // passed as the slope to NewSlab: 1 for the 45 degree example, and 0 for the flat
            // fallback.
            float cosval = zV1 / v2;
            double dStartHeigh = 0, dSlabHeigh = 0, dStartX = 0, dStartY = 0, dEndX = 0, dEndY = 0;
            float fStartHeigh = z1, fStartX = x1, fStartY = y1;
            float dumm = 0;

            float vs1, vs2, vs3, vs4, vs5, vs6;
            vs1 = vs2 = vs3 = vs4 = vs5 = vs6 = dumm;

            // The search starts from (x1, y1, z1) and checks both ends of every edge, as returned
            // by GetTwoEnd, keeping the strictly lowest one, so ties keep the earlier point; the
            // Count check above ensures First is present.
            TLinkedListNode<TGraph> pTmp = pEdge.First;
            do
            {
                pTmp.Value.GetTwoEnd(ref vs1, ref vs2, ref vs3, ref vs4, ref vs5, ref vs6);
                if (fStartHeigh > vs3)
                {
                    fStartX = vs1;
                    fStartY = vs2;
                    fStartHeigh = vs3;
                }
                if (fStartHeigh > vs6)
                {
                    fStartX = vs4;
                    fStartY = vs5;
                    fStartHeigh = vs6;
                }
                pTmp = pTmp.Next;
            } while (pTmp != null);

            UserToDevice(fStartX, fStartY, ref dStartX, ref dStartY);
            UserToDevice(fStartHeigh, ref dStartHeigh);
            UserToDevice(xV1, yV1, ref dEndX, ref dEndY);
            UserToDevice(zV1, ref dSlabHeigh);

            XYZ p3 = new XYZ((double)dStartX, (double)dStartY, (double)dStartHeigh);
            // The arrow runs from the lowest point along the plan part of the in-plane vector,
            // with both converted through UserToDevice.
            XYZ p4 = new XYZ(dStartX + dEndX, dStartY + dEndY, dStartHeigh);
            Line smallLine = Line.CreateBound(p3, p4);
            // The edge curves are appended at fStartHeigh, the lowest height in user units.
            GetCurveArray(ref profile, pEdge, fStartHeigh);
            Floor lineslab = null;
            lineslab = m_activeUIDocument.Document.Create.NewSlab(profile, pLevel, smallLine, (double)cosval, true);
            if (lineslab != null)
            {
                lineslab.FloorType = floorType;
                //高度
                Parameter pram_ParameterH = lineslab.get_Parameter(PrivoNiaSlab.FLOORATTR_THICKNESS_PARAM);
                if (pram_ParameterH != null)
                {
                    // The thickness parameter gets the lowest point's converted height above
                    // pLevel, and a magnitude under 0.001 is written as 0.
                    double dzV = (double)dStartHeigh - pLevel.Elevation;
                    if (Math.Abs(dzV) < 0.001)
                        dzV = 0;
                    pram_ParameterH.Set(dzV);
                }
            }
            return lineslab;
        }

        /// <summary>
        /// Appends each edge's curves to profile in list order by calling that edge's own GetCurve
        /// with dLowZ; a null or empty list leaves profile unchanged.
        /// </summary>
        public void GetCurveArray(ref CurveArray profile, TLinkedList<TGraph> pEdge, double dLowZ)
        {
            if (pEdge != null && pEdge.First != null)
            {
                TLinkedListNode<TGraph> pTmp = pEdge.First;
                do
                {
                    pTmp.Value.GetCurve(ref profile, dLowZ);
                    pTmp = pTmp.Next;
                } while (pTmp != null);
            }
        }

        /// <summary>
        /// Returns the first column node whose graph belongs to uplevel according to IsLayerGraph
        /// and whose OnGraph test accepts (x, y), or null when none matches; the order of
        /// m_pColHead decides which of several overlapping columns is returned.
        /// </summary>
        public TLinkedListNode<TGraph> OnColumn(float x, float y, Level uplevel)
        {
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pTmp = m_pColHead.First;
                do
                {
                    //判断是否是这个楼层的
                    if (pTmp.Value.IsLayerGraph(uplevel))
                    {
                        if (pTmp.Value.OnGraph(x, y))
                            return pTmp;
                    }
                    pTmp = pTmp.Next;
                } while (pTmp != null);
            }
            return null;
        }

        /// <summary>
        /// Like OnColumn, but levels are matched by Id: a column with a top level must have uplevel
        /// as its top, and one without a top level must have downlevel as its bottom, so
        /// m_pBottomLevel is read in that case.
        /// </summary>
        public TLinkedListNode<TGraph> OnAllColumn(float x, float y, Level downlevel, Level uplevel)
        {
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pTmp = m_pColHead.First;
                do
                {
                    //判断是否是这个楼层的
                    if ((pTmp.Value.m_pTopLevel != null && pTmp.Value.m_pTopLevel.Id == uplevel.Id) || (pTmp.Value.m_pTopLevel == null && pTmp.Value.m_pBottomLevel.Id == downlevel.Id))
                    {
                        if (pTmp.Value.OnGraph(x, y))
                            return pTmp;
                    }
                    pTmp = pTmp.Next;
                } while (pTmp != null);
            }
            return null;
        }

        /// <summary>
        /// Returns the first wall on uplevel that is hit at (x, y), skipping the graph cb itself; a
        /// null cb skips nothing.
        /// </summary>
        public TLinkedListNode<TGraph> OnWall(float x, float y, Level uplevel, TGraph cb = null)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pTmp = m_pWallHead.First;
                do
                {
                    //判断是否是这个楼层的
                    if (pTmp.Value.IsLayerGraph(uplevel))
                    {
                        // Casting both sides to object forces a reference comparison, so only the
                        // very instance cb is skipped, whatever == operator TGraph may define.
                        if ((object)pTmp.Value != (object)cb)
                            if (pTmp.Value.OnGraph(x, y))
                                return pTmp;
                    }
                    pTmp = pTmp.Next;
                } while (pTmp != null);
            }
            return null;
        }
    }
}

/*
 * Builds the complete reinforcement, bolts and lifting inserts for one precast stair instance. It
 * reads the stair's size from its family symbol, then reads each bar group's diameter, spacing and
 * count from the TEleSteelStair setting strings, keeping built-in defaults where a string does not
 * parse to the expected cell type. It then removes any existing bars and embedded parts and
 * creates each group in turn, in a local section frame converted through UserToDevice and placed
 * with the instance transform. The lower and upper bar positions must exist before the stirrup
 * edge distances are worked out from them. Representative elements are stored in the static
 * TEleSteelStair arrays.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// pEle must be a FamilyInstance. In the local frame, x = 0 is the bottom end face and x =
        /// -length is the top end face. The bottom landing spans -bottomLength..0, the top landing
        /// spans -length..-length+topLength, and z runs from 0 at the base to height. y runs across
        /// the flight, centred on its axis, so the flight edges are at ±0.5*width.
        /// </summary>
        public void SteelStair(Element pEle)
        {
            // 得到族类型,并检查
            FamilyInstance pFamIns = (FamilyInstance)pEle;

            float width, height, length;
            width = height = length = 0f;
            // When the symbol gives no stair size the method returns here, before any existing
            // rebar or built-in part is deleted, so the element keeps what it had.
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(pFamIns.Symbol, ref width, ref height, ref length))
                return;

            // These defaults are passed by ref to GetPreStairStepSize. Its return value is not
            // checked, so any value it does not write keeps the default shown here.
            int stepCount = 16;
            float slabThick = 0.200f;
            float bottomThick, bottomWidth, bottomLength, topThick, topWidth, topLength;
            bottomThick = topThick = 0.220f;
            bottomWidth = topWidth = 1.125f;
            bottomLength = topLength = 0.500f;
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pFamIns.Symbol, ref stepCount, ref slabThick,
                  ref bottomThick, ref bottomWidth, ref bottomLength,
                  ref topThick, ref topWidth, ref topLength);
            float bottomHoleLeft, bottomHoleRight, topHoleLeft, topHoleRight;
            // The four hole distances are later passed to GetStairSteelIntervals and
            // CreateHoleSteel. Right-side values are corrected there by the difference between
            // landing width and flight width.
            bottomHoleLeft = bottomHoleRight = topHoleLeft = topHoleRight = 0.200f;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pFamIns.Symbol, ref bottomHoleLeft, ref bottomHoleRight,
                  ref topHoleLeft, ref topHoleRight);

            // Worked example: height 1.72, bottomThick 0.22, stepCount 10 gives stepHeight 0.15.
            // With length 3.25 and both landings 0.5, stepLength = 2.25 / 9 = 0.25. stepCount - 1
            // runs fill the length between the landings, so stepCount must be at least 2 or the
            // division fails.
            float stepHeight = (height - bottomThick) / stepCount;
            float stepLength = (length - bottomLength - topLength) / (stepCount - 1);
            float cosSlope, sinSlope;
            // slope is the hypotenuse of one step, 0.29155 in the example. That gives cosSlope
            // 0.8575 and sinSlope 0.5145, the direction cosines of the flight used for every
            // offset normal to it.
            float slope = (float)Math.Sqrt(stepLength * stepLength + stepHeight * stepHeight);
            cosSlope = stepLength / slope;
            sinSlope = stepHeight / slope;
            // slabVert is the slab thickness measured vertically, thickness / cos: 0.2 * 0.29155 /
            // 0.25 = 0.2332. slabVertStep adds one riser, 0.3832. The soffit line lies
            // slabVertStep below the upper-bar reference line at the top landing edge.
            float slabVert = slabThick * slope / stepLength;
            float slabVertStep = slabVert + stepHeight;
            // topShift is the horizontal distance, beyond the top landing edge, at which the
            // soffit rises to the underside of the top landing (height - topThick). Example:
            // (0.3832 - 0.22) * 0.25 / 0.15 = 0.272.
            float topShift = (slabVertStep - topThick) * stepLength / stepHeight;

            TLinkedList<Element> LinkEle = new TLinkedList<Element>();
            // The list only carries this single element into DelSteelOnPrecast and is emptied
            // right after that call.
            LinkEle.AddLast(pEle);

            //删除钢筋
            DelSteelOnPrecast(LinkEle);
            LinkEle.Clear();
            DelBuildInOnPrecast(pEle, null);

            int idx;
            // These arrays are static on TEleSteelStair, so every slot is nulled first. Slots this
            // run never fills, for example when a group has fewer than three bars, then hold null
            // rather than an element from an earlier stair.
            for (idx = 0; idx < TEleSteelStair.m_pM1s.Length; idx++)
                TEleSteelStair.m_pM1s[idx] = null;
            for (idx = 0; idx < TEleSteelStair.m_pM2s.Length; idx++)
                TEleSteelStair.m_pM2s[idx] = null;
            for (idx = 0; idx < TEleSteelStair.m_pSteels.Length; idx++)
                TEleSteelStair.m_pSteels[idx] = null;

            int count;
            float x1, y1, z1, x2, y2, z2;
            Transform trans = pFamIns.GetTransform();
            Rebar rebar;
            RebarBarType barType;
            // The shape named "01" is the one passed to every single-segment bar made with
            // Create_reber_Byline below.
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            // fProtect is the concrete cover in geometry units. Bar diameters from GetSteelDiam
            // are multiplied by 0.001 throughout before being added to it.
            float fProtect = TEleSteelStair.m_fProtect;
            // cell, cellSuf and transMode are shared by all seven TransDensity calls below, so
            // each call starts from whatever the previous one left in them.
            short transMode = 2;
            TCell cell = null;
            TCell cellSuf = null;

            short intervalForSpan = 150;
            sbyte diameterForSpan = 14;
            sbyte typeForSpan = 3;
            // Each settings block follows one pattern. The values are copied from the shared
            // TGsGlobal.WStates.Parameter only when TransDensity succeeds and the parsed cell has
            // the expected type; otherwise the defaults just above are kept. These are the
            // spanning bottom bars.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sBreinForSpan, ref cell, ref cellSuf, ref transMode)
                && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Density)
            {
                cell.SizeToStates();
                diameterForSpan = TGsGlobal.WStates.Parameter.Density.diameter;
                intervalForSpan = TGsGlobal.WStates.Parameter.Density.interval;
                typeForSpan = TGsGlobal.WStates.Parameter.Density.type;
            }
            // The diameter used in geometry comes from GetSteelDiam, not from the raw code stored
            // in diameterForSpan. The raw code and the type select the RebarBarType.
            float reinForSpanDiam = GetSteelDiam(diameterForSpan, 3);

            short intervalDiaConstraint = 150;
            sbyte diameterDiaConstraint = 14;
            sbyte typeDiaConstraint = 3;
            // These settings drive the upper bars. Their type code is also reused for the 8 and 10
            // diameter lifting-point and hole bars further down.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSreinForSpan, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Density)
            {
                cell.SizeToStates();
                diameterDiaConstraint = TGsGlobal.WStates.Parameter.Density.diameter;
                intervalDiaConstraint = TGsGlobal.WStates.Parameter.Density.interval;
                typeDiaConstraint = TGsGlobal.WStates.Parameter.Density.type;
            }
            float reinDiaConstraintDiam = GetSteelDiam(diameterDiaConstraint, 3);

            sbyte diameterEdgeSteelForSpan = 18;
            sbyte numberEdgeSteelForSpan = 3;
            sbyte typeEdgeSteelForSpan = 3;
            // This block expects a Steel cell (diameter, number, type) rather than a Density cell
            // (diameter, interval, type). A Density string here leaves the defaults in place.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEdgeSteelForSpan, ref cell, ref cellSuf, ref transMode)
             && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Steel)
            {
                cell.SizeToStates();
                diameterEdgeSteelForSpan = TGsGlobal.WStates.Parameter.Steel.diameter;
                numberEdgeSteelForSpan = TGsGlobal.WStates.Parameter.Steel.number;
                typeEdgeSteelForSpan = TGsGlobal.WStates.Parameter.Steel.type;
            }
            float edgeSteelForSpanDiam = GetSteelDiam(diameterEdgeSteelForSpan, 3);

            short interval = 200;
            sbyte diameter = 8;
            sbyte type = 3;
            // These are the distribution bars, which are closed loops placed along the flight
            // every interval. Their diameter also sets how far the edge bars and lifting bars sit
            // in from the surfaces.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSteelForWide, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Density)
            {
                cell.SizeToStates();
                diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                interval = TGsGlobal.WStates.Parameter.Density.interval;
                type = TGsGlobal.WStates.Parameter.Density.type;
            }
            float steelForWideDiam = GetSteelDiam(diameter, 3);

            short intervalEndDensity = 150;
            sbyte diameterEndDensity = 12;
            sbyte typeEndDensity = 3;
            // The "End" settings are used only in the top landing (x near -length), and the
            // "Start" settings only in the bottom landing (x near 0).
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndDensity, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Density)
            {
                cell.SizeToStates();
                diameterEndDensity = TGsGlobal.WStates.Parameter.Density.diameter;
                intervalEndDensity = TGsGlobal.WStates.Parameter.Density.interval;
                typeEndDensity = TGsGlobal.WStates.Parameter.Density.type;
            }
            float endDensityDiam = GetSteelDiam(diameterEndDensity, 3);

            sbyte diameterEndSteel = 12;
            sbyte numberEndSteel = 1;
            sbyte typeEndSteel = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndSteel, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Steel)
            {
                cell.SizeToStates();
                diameterEndSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                numberEndSteel = TGsGlobal.WStates.Parameter.Steel.number;
                typeEndSteel = TGsGlobal.WStates.Parameter.Steel.type;
            }
            float endSteelDiam = GetSteelDiam(diameterEndSteel, 3);

            short intervalStartDensity = 150;
            sbyte diameterStartDensity = 12;
            sbyte typeStartDensity = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartDensity, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Density)
            {
                cell.SizeToStates();
                diameterStartDensity = TGsGlobal.WStates.Parameter.Density.diameter;
                intervalStartDensity = TGsGlobal.WStates.Parameter.Density.interval;
                typeStartDensity = TGsGlobal.WStates.Parameter.Density.type;
            }
            float startDensityDiam = GetSteelDiam(diameterStartDensity, 3);

            sbyte diameterStartSteel = 12;
            sbyte numberStartSteel = 1;
            sbyte typeStartSteel = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartSteel, ref cell, ref cellSuf, ref transMode)
               && cell != null && cell.GetCellType() == (int)TWStates.TCellType.Steel)
            {
                cell.SizeToStates();
                diameterStartSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                numberStartSteel = TGsGlobal.WStates.Parameter.Steel.number;
                typeStartSteel = TGsGlobal.WStates.Parameter.Steel.type;
            }
            float startSteelDiam = GetSteelDiam(diameterStartSteel, 3);

            // Each array is filled by GetStairSteelIntervals with bar centre positions across the
            // width. These are y values measured from the flight axis, which is why later code
            // adds 0.5 * width to turn them into distances from the left edge.
            float[] upperPositions = null,
                lowerPositions = null,
                stirrupPositions = null;

            float x3, y3, x4, y4, offX, offY, ptAx, ptAz, ptBx, ptBz, crossX, crossY;
            ptBx = ptBz = 0f;
            crossX = crossY = 0f;
            float maxDiam;
            float edgeY;
            List<XYZ> pps = new List<XYZ>();
            double devX = 0, devY = 0, devZ = 0;

            //下部纵筋
            GetStairSteelIntervals(width, intervalForSpan, ref lowerPositions,
                 0.030f, true,
               bottomHoleLeft, bottomHoleRight - (bottomWidth - width),
               0.025f);
            // Lower bars follow the soffit and are offset inward by cover plus half a bar. Each
            // bar is three points: the start in the top landing, a kink where the slope meets the
            // bottom landing's bottom layer, and a horizontal leg to the bottom end face less
            // cover.
            if (lowerPositions != null && lowerPositions.Length > 0)
            {
                // Both points lie on the soffit. At the top landing edge it is slabVertStep below
                // height, and one step past the bottom landing it is slabVert below that step's
                // level.
                x1 = -length + topLength;
                y1 = height - slabVertStep;
                x2 = -bottomLength - stepLength;
                y2 = bottomThick + stepHeight - slabVert;

                // (sinSlope, cosSlope) is the unit normal pointing from the soffit into the slab,
                // because the flight descends toward +x along (cosSlope, -sinSlope).
                offX = (fProtect + 0.5f * reinForSpanDiam * 0.001f) * sinSlope;
                offY = (fProtect + 0.5f * reinForSpanDiam * 0.001f) * cosSlope;
                x1 += offX;
                y1 += offY;
                x2 += offX;
                y2 += offY;

                // The vertical line through x = -length + topLength - topShift is where the soffit
                // meets the top landing's underside, so point A ends the bar there.
                x3 = -length + topLength - topShift;
                y3 = 0f;
                x4 = x3;
                y4 = height;
                TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
                ptAx = crossX;
                ptAz = crossY;
                x3 = 0f;
                x4 = 1f;
                maxDiam = reinForSpanDiam;
                if (maxDiam < startDensityDiam)
                    maxDiam = startDensityDiam;
                // The horizontal line keeps the bottom-landing leg above the larger of the
                // lower-bar and bottom-stirrup diameters. Only half the lower-bar diameter is
                // subtracted, so the bar centre sits in that layer.
                y3 = fProtect + maxDiam * 0.001f - 0.5f * reinForSpanDiam * 0.001f;
                y4 = y3;
                TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
                ptBx = crossX;
                ptBz = crossY;

                barType = GetRebarBarType(typeForSpan, diameterForSpan);
                // One bar is created per position, and the point list is cleared after each so the
                // next bar starts empty.
                for (idx = 0; idx < lowerPositions.Length; idx++)
                {
                    UserToDevice(ptAx, lowerPositions[idx], ref devX, ref devY);
                    UserToDevice(ptAz, ref devZ);
                    pps.Add(new XYZ(devX, devY, devZ));

                    UserToDevice(ptBx, lowerPositions[idx], ref devX, ref devY);
                    UserToDevice(ptBz, ref devZ);
                    pps.Add(new XYZ(devX, devY, devZ));

                    UserToDevice(-fProtect, lowerPositions[idx], ref devX, ref devY);
                    UserToDevice(ptBz, ref devZ);
                    pps.Add(new XYZ(devX, devY, devZ));
                    rebar = Create_reber_Bylines(trans, pps,
                              pEle, m_activeUIDocument.Document, barType,
                              "下部纵筋", "1");
                    pps.Clear();
                    // The third bar (index 2) is kept as the representative. If the group has
                    // fewer than three bars, m_pSteels[0] stays null.
                    if (idx == 2)
                        TEleSteelStair.m_pSteels[0] = rebar;
                }
            }

            //下部边缘加强筋
            x1 = -length + topLength;
            y1 = height - slabVertStep;
            x2 = -bottomLength - stepLength;
            y2 = bottomThick + stepHeight - slabVert;
            // The edge bars run parallel to the lower bars but one layer further in: past the full
            // lower bar and a distribution bar, plus half the edge bar itself.
            offX = (fProtect + reinForSpanDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * edgeSteelForSpanDiam * 0.001f) * sinSlope;
            offY = (fProtect + reinForSpanDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * edgeSteelForSpanDiam * 0.001f) * cosSlope;
            x1 += offX;
            y1 += offY;
            x2 += offX;
            y2 += offY;

            x3 = -length + topLength - topShift;
            y3 = 0f;
            x4 = x3;
            y4 = height;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptAx = crossX;
            ptAz = crossY;
            x3 = 0f;
            x4 = 1f;
            maxDiam = reinForSpanDiam;
            if (maxDiam < startDensityDiam)
                maxDiam = startDensityDiam;
            // The bottom-landing leg is raised above the bottom stirrup and bottom corner bar as
            // well, so the edge bar clears both layers.
            y3 = fProtect + maxDiam * 0.001f + startDensityDiam * 0.001f +
                  0.5f * edgeSteelForSpanDiam * 0.001f + startSteelDiam * 0.001f;
            y4 = y3;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptBx = crossX;
            ptBz = crossY;
            barType = GetRebarBarType(typeEdgeSteelForSpan, diameterEdgeSteelForSpan);

            // edgeY places the bar just inside the distribution loop on the left side. The second
            // bar below mirrors it to +edgeY by negation.
            edgeY = -0.5f * width + fProtect +
                    steelForWideDiam * 0.001f + 0.5f * edgeSteelForSpanDiam * 0.001f;
            UserToDevice(ptAx, edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptBx, edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            // The horizontal leg stops short of the bottom end by cover plus a stirrup and a
            // corner bar, so it ends inside the bottom-landing cage.
            UserToDevice(-fProtect - startDensityDiam * 0.001f - startSteelDiam * 0.001f,
                edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            rebar = Create_reber_Bylines(trans, pps,
                pEle, m_activeUIDocument.Document, barType,
                "边缘加强筋", "12");
            // Only the left edge bar is recorded; the mirrored bar created below is not stored in
            // any slot.
            TEleSteelStair.m_pSteels[11] = rebar;
            pps.Clear();
            //反面
            UserToDevice(ptAx, -edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptBx, -edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(-fProtect - startDensityDiam * 0.001f - startSteelDiam * 0.001f,
                -edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            rebar = Create_reber_Bylines(trans, pps,
                pEle, m_activeUIDocument.Document, barType,
                "边缘加强筋", "12");
            pps.Clear();

            //上部纵筋
            float sizeA, sizeB, posX, posY, posZ, lenTmp;
            // The upper-bar interval call passes half of this 8 diameter as its last argument. The
            // same diam8 later sets the lifting bar offsets.
            float diam8 = GetSteelDiam(8, 3);
            GetStairSteelIntervals(width, intervalDiaConstraint, ref upperPositions,
                 0.030f, true,
               0.275f, 0.275f,
               0.5f * diam8 * 0.001f);
            // Upper bars are straight, two-point bars along the line through (-bottomLength,
            // bottomThick) and (-length+topLength, height-stepHeight). They are pushed down into
            // the slab by cover plus half a bar.
            if (upperPositions != null && upperPositions.Length > 0)
            {
                x1 = -length + topLength;
                y1 = height - stepHeight;
                x2 = -bottomLength;
                y2 = bottomThick;
                // The sign is negative here, the reverse of the lower bars, because the offset
                // goes from the upper surface line down into the concrete.
                offX = -(fProtect + 0.5f * reinDiaConstraintDiam * 0.001f) * sinSlope;
                offY = -(fProtect + 0.5f * reinDiaConstraintDiam * 0.001f) * cosSlope;
                x1 += offX;
                y1 += offY;
                x2 += offX;
                y2 += offY;

                x3 = -length;
                // Point A is where the shifted line drops below the top landing's upper face less
                // cover, a top-landing stirrup and one upper bar.
                y3 = height - fProtect - endDensityDiam * 0.001f - reinDiaConstraintDiam * 0.001f;
                x4 = x3 - topLength;
                y4 = y3;
                TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
                ptAx = crossX;
                ptAz = crossY;
                x3 = 0f;
                x4 = 1f;
                maxDiam = reinForSpanDiam;
                if (maxDiam < startDensityDiam)
                    maxDiam = startDensityDiam;
                // Point B is where the line reaches the bottom landing just above its bottom
                // layer, given by cover plus the larger of the lower-bar and bottom-stirrup
                // diameters.
                y3 = fProtect + maxDiam * 0.001f + 0.5f * reinDiaConstraintDiam * 0.001f;
                y4 = y3;
                TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
                ptBx = crossX;
                ptBz = crossY;

                barType = GetRebarBarType(typeDiaConstraint, diameterDiaConstraint);
                for (idx = 0; idx < upperPositions.Length; idx++)
                {
                    // These straight bars take trans.BasisY as the orientation argument and the
                    // shared "01" shape. The third bar (index 2) goes into m_pSteels[1].
                    rebar = Create_reber_Byline(trans, ptAx, upperPositions[idx], ptAz,
                        ptBx, upperPositions[idx], ptBz, pEle, trans.BasisY,
                        m_activeUIDocument.Document, shape,
                        barType, (View3D)null, (View3D)null, "上部纵筋", "2");
                    if (idx == 2)
                        TEleSteelStair.m_pSteels[1] = rebar;
                }
            }

            //上部边缘加强筋
            x1 = -length + topLength;
            y1 = height - stepHeight;
            x2 = -bottomLength;
            y2 = bottomThick;
            // The upper edge bars sit one layer below the upper bars, past a full upper bar, a
            // distribution bar and half their own diameter.
            offX = -(fProtect + reinDiaConstraintDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * edgeSteelForSpanDiam * 0.001f) * sinSlope;
            offY = -(fProtect + reinDiaConstraintDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * edgeSteelForSpanDiam * 0.001f) * cosSlope;
            x1 += offX;
            y1 += offY;
            x2 += offX;
            y2 += offY;

            x3 = -length;
            // In the top landing the edge bar runs under the top stirrup and the top corner bar,
            // one half edge-bar diameter lower.
            y3 = height - fProtect - endDensityDiam * 0.001f - endSteelDiam * 0.001f -
                 0.5f * edgeSteelForSpanDiam * 0.001f;
            x4 = x3 - topLength;
            y4 = y3;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptAx = crossX;
            ptAz = crossY;
            x3 = 0f;
            x4 = 1f;
            maxDiam = reinForSpanDiam;
            if (maxDiam < startDensityDiam)
                maxDiam = startDensityDiam;
            // In the bottom landing this bar sits two edge-bar diameters above the lower edge
            // bar's level. That keeps the upper and lower edge bars from occupying the same point
            // where both turn horizontal.
            y3 = fProtect + maxDiam * 0.001f + startDensityDiam * 0.001f +
                  2f * edgeSteelForSpanDiam * 0.001f + startSteelDiam * 0.001f;
            y4 = y3;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptBx = crossX;
            ptBz = crossY;

            barType = GetRebarBarType(typeEdgeSteelForSpan, diameterEdgeSteelForSpan);

            edgeY = -0.5f * width + fProtect +
                    steelForWideDiam * 0.001f + 0.5f * edgeSteelForSpanDiam * 0.001f;
            // This edge bar has four points: a horizontal leg from just inside the top end face,
            // the slope from A to B, and a horizontal leg to the bottom end.
            UserToDevice(-length + fProtect + 0.5f * endDensityDiam * 0.001f, edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptAx, edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptBx, edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(-fProtect - startDensityDiam * 0.001f - startSteelDiam * 0.001f,
                edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            rebar = Create_reber_Bylines(trans, pps,
                pEle, m_activeUIDocument.Document, barType,
                "边缘加强筋", "11");
            // As with the lower edge bars, only the left bar is kept (slot 10); the mirrored one
            // is not.
            TEleSteelStair.m_pSteels[10] = rebar;
            pps.Clear();
            //反面
            UserToDevice(-length + fProtect + 0.5f * endDensityDiam * 0.001f, -edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptAx, -edgeY, ref devX, ref devY);
            UserToDevice(ptAz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(ptBx, -edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            UserToDevice(-fProtect - startDensityDiam * 0.001f - startSteelDiam * 0.001f,
                -edgeY, ref devX, ref devY);
            UserToDevice(ptBz, ref devZ);
            pps.Add(new XYZ(devX, devY, devZ));

            rebar = Create_reber_Bylines(trans, pps,
                pEle, m_activeUIDocument.Document, barType,
                "边缘加强筋", "11");
            pps.Clear();

            //上下分布筋
            sizeA = width - 2f * fProtect - steelForWideDiam * 0.001f;
            // sizeA and sizeB are the outer loop dimensions of each distribution bar: the width
            // less cover, and the slab thickness less cover and the two longitudinal layers.
            sizeB = slabThick - 2f * fProtect - reinDiaConstraintDiam * 0.001f -
                reinForSpanDiam * 0.001f - steelForWideDiam * 0.001f;
            // ptA is the loop centre at the top landing edge, halfway between the upper and lower
            // layers and measured down the normal from the upper surface line.
            ptAx = -length + topLength - (fProtect + reinDiaConstraintDiam * 0.001f +
                   0.5f * steelForWideDiam * 0.001f + 0.5f * sizeB) * sinSlope;
            ptAz = height - stepHeight - (fProtect + reinDiaConstraintDiam * 0.001f +
                   0.5f * steelForWideDiam * 0.001f + 0.5f * sizeB) * cosSlope;
            // lenTmp is the x at which the soffit line reaches the base z = 0. From the point one
            // step past the bottom landing, it moves +x by that point's height times stepLength /
            // stepHeight.
            lenTmp = -bottomLength - stepLength + (bottomThick + stepHeight - slabVert) * stepLength / stepHeight;
            // ptB is where the loop centre line, travelling down the flight from ptA, reaches the
            // vertical x = lenTmp. lenTmp is then reused for the length AB.
            TGsGlobal.LineCrossPoint(ptAx, ptAz, ptAx + cosSlope, ptAz - sinSlope, lenTmp, 0f, lenTmp, 1f, ref ptBx, ref ptBz);
            lenTmp = (float)Math.Sqrt((ptBx - ptAx) * (ptBx - ptAx) + (ptBz - ptAz) * (ptBz - ptAz));
            // Example: AB = 2.45 with interval 200 gives 2.45 / 0.2 = 12.25, truncated to 12. The
            // loop runs idx 0..12, so 13 loops are placed. The added 0.001 keeps an exact multiple
            // from losing a loop to float rounding.
            count = (int)(lenTmp / (interval * 0.001f) + 0.001f);
            posY = 0f;
            barType = GetRebarBarType(type, diameter);
            // centerStep is integer half of stepCount, 8 for 16 steps. The x window covers one
            // step length from there, shifted by the same normal offset as the loop centres.
            int centerStep = stepCount / 2;
            float PrecastCenterBeginX = -bottomLength - centerStep * stepLength -
              (fProtect + reinDiaConstraintDiam * 0.001f +
              0.5f * steelForWideDiam * 0.001f + 0.5f * sizeB) * sinSlope;
            float PrecastCenterEndX = PrecastCenterBeginX + stepLength;
            for (idx = 0; idx <= count; idx++)
            {
                posX = ptAx + idx * interval * 0.001f * cosSlope;
                posZ = ptAz - idx * interval * 0.001f * sinSlope;
                rebar = Draw3DStairDisSteel(trans,
                        posX, posY, posZ,
                        cosSlope, -sinSlope,
                        sizeA, sizeB,
                        steelForWideDiam,
                        pEle, m_activeUIDocument.Document, barType,
                        "上下分布筋", "3");
                // If several loops fall in the window, the last one overwrites the slot. If none
                // does, m_pSteels[2] stays null.
                if (posX >= PrecastCenterBeginX && posX <= PrecastCenterEndX)
                    TEleSteelStair.m_pSteels[2] = rebar;
            }

            //底部箍筋，左右取最大距离
            float edgeDist = fProtect + steelForWideDiam * 0.001f +
                  edgeSteelForSpanDiam * 0.001f +
                  0.5f * startDensityDiam * 0.001f;
            // Bottom-landing stirrups start at least this far in from the edge. It is raised to
            // the outermost upper or lower bar's distance from either side plus half of its and
            // the stirrup's diameter, so the first stirrup clears every longitudinal bar.
            if (edgeDist < upperPositions[0] + 0.5f * width +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f)
                edgeDist = upperPositions[0] + 0.5f * width +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f;

            if (edgeDist < 0.5f * width - upperPositions[upperPositions.Length - 1] +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f)
                edgeDist = 0.5f * width - upperPositions[upperPositions.Length - 1] +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f;

            if (edgeDist < lowerPositions[0] + 0.5f * width +
                0.5f * reinForSpanDiam * 0.001f + 0.5f * startDensityDiam * 0.001f)
                edgeDist = lowerPositions[0] + 0.5f * width +
                    0.5f * reinForSpanDiam * 0.001f + 0.5f * startDensityDiam * 0.001f;

            if (edgeDist < 0.5f * width - lowerPositions[lowerPositions.Length - 1] +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f)
                edgeDist = 0.5f * width - lowerPositions[lowerPositions.Length - 1] +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * startDensityDiam * 0.001f;
            //按5mm向上取整
            edgeDist = (int)(edgeDist * 1000.0f / 5.0f + 0.99f) * 5.0f / 1000.0f;

            // edgeDist has just been rounded up to 5 mm. It is passed as the fourth argument,
            // where the other calls pass 0.030 or 0.025.
            GetStairSteelIntervals(width, intervalStartDensity, ref stirrupPositions,
                 edgeDist, true,
               bottomHoleLeft, bottomHoleRight - (bottomWidth - width),
               0.03f);
            if (stirrupPositions != null && stirrupPositions.Length > 0)
            {
                barType = GetRebarBarType(typeStartDensity, diameterStartDensity);
                // This is the same soffit-meets-base x as in the distribution bar step. It decides
                // how much of the bottom landing is solid full depth.
                lenTmp = -bottomLength - stepLength + (bottomThick + stepHeight - slabVert) * stepLength / stepHeight;
                // If the soffit reaches z = 0 at or beyond the landing's inner edge, the stirrups
                // span the whole landing, centred at -bottomLength/2. Otherwise they span only
                // from lenTmp to the end face, centred at lenTmp/2.
                if (lenTmp <= -bottomLength)
                {
                    posX = 0.5f * -bottomLength;
                    sizeA = bottomLength - 2f * fProtect - startDensityDiam * 0.001f;
                }
                else
                {
                    posX = 0.5f * lenTmp;
                    sizeA = -lenTmp - 2f * fProtect - startDensityDiam * 0.001f;
                }
                maxDiam = reinForSpanDiam;
                if (maxDiam < startDensityDiam)
                    maxDiam = startDensityDiam;
                // posZ and sizeB are the midpoint and distance between the stirrup's top centre
                // line (below the landing top) and its bottom centre line (above the lower-bar
                // layer).
                posZ = 0.5f * (bottomThick - fProtect - 0.5f * startDensityDiam * 0.001f +
                    (fProtect + maxDiam * 0.001f - 0.5f * startDensityDiam * 0.001f));
                sizeB = bottomThick - fProtect - 0.5f * startDensityDiam * 0.001f -
                    (fProtect + maxDiam * 0.001f - 0.5f * startDensityDiam * 0.001f);
                for (idx = 0; idx < stirrupPositions.Length; idx++)
                {
                    // The fourth stirrup is recorded. If there are fewer than four, m_pSteels[6]
                    // stays null.
                    rebar = Draw3DStairCloseDensity(trans, diameterStartDensity,
                       posX, stirrupPositions[idx], posZ, sizeA, sizeB,
                       pEle, m_activeUIDocument.Document, barType,
                       "边缘箍筋2", "7", 10);
                    if (idx == 3)
                        TEleSteelStair.m_pSteels[6] = rebar;
                }
                // One more stirrup is added near the +y side of the flight, outside the position
                // list.
                rebar = Draw3DStairCloseDensity(trans, diameterStartDensity,
                   posX, 0.5f * width - fProtect
                   - steelForWideDiam * 0.001f
                   + startDensityDiam * 0.001f, posZ, sizeA, sizeB,
                   pEle, m_activeUIDocument.Document, barType,
                   "边缘箍筋2", "7", 10);
                // offX is half the clear length between the corner bars at the two ends, so idx 0,
                // 1 and 2 put bars at the end-face side, the middle and the inner side.
                offX = 0.5f * (bottomLength - 0.07f - 2f * fProtect
                        - 2f * startDensityDiam * 0.001f -
                        startSteelDiam * 0.001f - startSteelDiam * 0.001f);
                // Each pass places one bar near the top and one near the bottom of the stirrup,
                // both running across the width.
                for (idx = 0; idx < 3; idx++)
                {
                    x1 = -fProtect
                        - startDensityDiam * 0.001f -
                        0.5f * startSteelDiam * 0.001f
                        - startSteelDiam * 0.001f
                        - idx * offX;
                    y1 = -0.5f * width + fProtect;
                    z1 = posZ + 0.5f * sizeB - 0.5f * startDensityDiam * 0.001f
                        - 0.5f * startSteelDiam * 0.001f;
                    x2 = x1;
                    // The bar runs across the full landing width, bottomWidth, which may be wider
                    // than the flight. So it ends at bottomWidth - 0.5*width - cover rather than
                    // at +0.5*width.
                    y2 = bottomWidth - 0.5f * width - fProtect;
                    z2 = z1;
                    rebar = Create_reber_Byline(trans, x1, y1, z1, x2,
                        y2, z2, pEle, trans.BasisZ,
                        m_activeUIDocument.Document, shape,
                        barType, (View3D)null, (View3D)null, "边缘纵筋2", "6");
                    // This is the bottom corner bar of the pair; the first bottom bar is kept in
                    // m_pSteels[5].
                    z1 = posZ - (0.5f * sizeB - 0.5f * startDensityDiam * 0.001f
                         - 0.5f * startSteelDiam * 0.001f);
                    z2 = z1;
                    rebar = Create_reber_Byline(trans, x1, y1, z1, x2,
                        y2, z2, pEle, trans.BasisX,
                        m_activeUIDocument.Document, shape,
                        barType, (View3D)null, (View3D)null, "边缘纵筋2", "6");
                    if (idx == 0)
                        TEleSteelStair.m_pSteels[5] = rebar;
                }
            }

            //顶部箍筋，左右取最大距离
            edgeDist = fProtect + steelForWideDiam * 0.001f + edgeSteelForSpanDiam * 0.001f +
                                0.5f * endDensityDiam * 0.001f;
            if (edgeDist < upperPositions[0] + 0.5f * width +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f)
                edgeDist = upperPositions[0] + 0.5f * width +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f;

            if (edgeDist < 0.5f * width - upperPositions[upperPositions.Length - 1] +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f)
                edgeDist = 0.5f * width - upperPositions[upperPositions.Length - 1] +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f;

            if (edgeDist < lowerPositions[0] + 0.5f * width +
                0.5f * reinForSpanDiam * 0.001f + 0.5f * endDensityDiam * 0.001f)
                edgeDist = lowerPositions[0] + 0.5f * width +
                    0.5f * reinForSpanDiam * 0.001f + 0.5f * endDensityDiam * 0.001f;

            if (edgeDist < 0.5f * width - lowerPositions[lowerPositions.Length - 1] +
                0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f)
                edgeDist = 0.5f * width - lowerPositions[lowerPositions.Length - 1] +
                    0.5f * reinDiaConstraintDiam * 0.001f + 0.5f * endDensityDiam * 0.001f;
            // Rounded up to a whole 5 mm, e.g. 0.0412 → 41.2/5 + 0.99 = 9.23 → 9 → 0.045. An exact
            // 0.040 gives 8.99 → 8 and stays 0.040.
            edgeDist = (int)(edgeDist * 1000.0f / 5.0f + 0.99f) * 5.0f / 1000.0f;

            // The top landing uses its own hole distances and the top-landing width correction.
            GetStairSteelIntervals(width, intervalEndDensity, ref stirrupPositions,
               edgeDist, true,
               topHoleLeft, topHoleRight - (topWidth - width), 0.025f);
            if (stirrupPositions != null && stirrupPositions.Length > 0)
            {
                barType = GetRebarBarType(typeEndDensity, diameterEndDensity);
                // Top stirrups fill the whole top landing: centred at half its length from the top
                // end and half its thickness below the top face.
                posX = -length + 0.5f * topLength;
                posZ = height - 0.5f * topThick;
                sizeA = topLength - 2f * fProtect - endDensityDiam * 0.001f;
                sizeB = topThick - 2f * fProtect - endDensityDiam * 0.001f;
                for (idx = 0; idx < stirrupPositions.Length; idx++)
                {
                    rebar = Draw3DStairCloseDensity(trans, diameterEndDensity,
                       posX, stirrupPositions[idx], posZ, sizeA, sizeB,
                       pEle, m_activeUIDocument.Document, barType,
                       "边缘箍筋2", "5", 10);
                    // The fourth stirrup is kept in m_pSteels[4], and the first upper corner bar
                    // below in m_pSteels[3].
                    if (idx == 3)
                        TEleSteelStair.m_pSteels[4] = rebar;
                }
                rebar = Draw3DStairCloseDensity(trans, diameterEndDensity,
                   posX, 0.5f * width - fProtect -
                        steelForWideDiam * 0.001f +
                        endDensityDiam * 0.001f, posZ, sizeA, sizeB,
                   pEle, m_activeUIDocument.Document, barType,
                   "边缘箍筋2", "5", 10);
                offX = 0.5f * (topLength - 2f * fProtect
                        - 2f * endDensityDiam * 0.001f -
                        endSteelDiam * 0.001f -
                        endSteelDiam * 0.001f);
                for (idx = 0; idx < 3; idx++)
                {
                    // Corner bars step from just inside the top end face toward the flight,
                    // mirroring the bottom landing's layout.
                    x1 = -length + fProtect + endDensityDiam * 0.001f +
                        0.5f * endSteelDiam * 0.001f + endSteelDiam * 0.001f
                             + idx * offX;
                    y1 = -0.5f * width + fProtect;
                    z1 = posZ + 0.5f * sizeB - 0.5f * endDensityDiam * 0.001f -
                        0.5f * endSteelDiam * 0.001f;
                    x2 = x1;
                    y2 = topWidth - 0.5f * width - fProtect;
                    z2 = z1;
                    rebar = Create_reber_Byline(trans, x1, y1, z1, x2,
                        y2, z2, pEle, trans.BasisX,
                        m_activeUIDocument.Document, shape,
                        barType, (View3D)null, (View3D)null, "边缘纵筋2", "4");
                    z1 = posZ - (0.5f * sizeB - 0.5f * endDensityDiam * 0.001f
                         - 0.5f * endSteelDiam * 0.001f);
                    z2 = z1;
                    rebar = Create_reber_Byline(trans, x1, y1, z1, x2,
                        y2, z2, pEle, trans.BasisZ,
                        m_activeUIDocument.Document, shape,
                        barType, (View3D)null, (View3D)null, "边缘纵筋2", "4");
                    if (idx == 0)
                        TEleSteelStair.m_pSteels[3] = rebar;
                }
            }

            //吊点所在踏步
            int horNumber = (int)((length / 4f - bottomLength) / stepLength - 0.001f) + 1;
            // horNumber is the step that holds the lifting points, about a quarter of the length
            // in from each end. Example: length 3.25, bottomLength 0.5, stepLength 0.25 gives
            // (0.8125 - 0.5)/0.25 = 1.25; subtract 0.001, truncate to 1, add 1 to get 2. The
            // minimum is 2.
            if (horNumber < 2)
                horNumber = 2;
            Face bottomFace, topFace;
            Face hangerFace = null;
            topFace = null;
            bottomFace = null;

            // bottomLevel is horNumber risers above the bottom landing, and topLevel is horNumber
            // risers below the top. These levels pick the faces and place the bolts and hangers.
            float bottomLevel = bottomThick + stepHeight * horNumber;
            float topLevel = height - stepHeight * horNumber;
            float bottomSupportLevel = bottomThick;
            float topSupportLevel = height - stepHeight;
            XYZ bmx = trans.BasisX;
            //-----添加面对象
            GetPrecastStairFace(pEle, trans,
                 bottomLevel, topLevel,
                 bottomSupportLevel, topSupportLevel,
                 ref bottomFace, ref topFace, ref hangerFace);

            // A symbol is looked up only when its name setting is non-empty. Each placement block
            // below is skipped when its symbol or face is null.
            FamilySymbol fSup = null;
            //创建连接件
            if (TEleSteelStair.m_bSupportName != null && TEleSteelStair.m_bSupportName.Length > 0)
            {
                fSup = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                     BuiltInCategory.OST_GenericModel, TEleSteelStair.m_bSupportFamilyName,
                     TEleSteelStair.m_bSupportName);
            }
            FamilySymbol fHanger = null;
            if (TEleSteelStair.m_bHangerName != null && TEleSteelStair.m_bHangerName.Length > 0)
            {
                fHanger = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                  BuiltInCategory.OST_GenericModel, TEleSteelStair.m_bHangerFamilyName,
                  TEleSteelStair.m_bHangerName);
            }
            //底部螺栓
            if (bottomFace != null && fSup != null)
            {
                // Bolts go in the middle of step horNumber's run from the bottom landing, 0.2 in
                // from each side edge. Slots 0 and 1 keep the left and right bolts.
                TEleSteelStair.m_pM1s[0] =
                AddBuildIn(trans,
                    -bottomLength - stepLength * (horNumber - 0.5f),
                    -0.5f * width + 0.2f,
                    bottomLevel,
                    bottomFace, bmx, fSup,
                    "螺栓");
                // For stairs taller than 2, a second bolt is placed 0.15 further inward on each
                // side. These extra bolts are not stored.
                if (height > 2f)
                    AddBuildIn(trans,
                        -bottomLength - stepLength * (horNumber - 0.5f),
                        -0.5f * width + 0.2f + 0.15f,
                        bottomLevel,
                        bottomFace, bmx, fSup,
                        "螺栓");

                TEleSteelStair.m_pM1s[1] =
                AddBuildIn(trans,
                    -bottomLength - stepLength * (horNumber - 0.5f),
                    0.5f * width - 0.2f,
                    bottomLevel,
                    bottomFace, bmx, fSup,
                    "螺栓");
                if (height > 2f)
                    AddBuildIn(trans,
                     -bottomLength - stepLength * (horNumber - 0.5f),
                     0.5f * width - 0.2f - 0.15f,
                     bottomLevel,
                     bottomFace, bmx, fSup,
                     "螺栓");
            }
            //顶部螺栓
            if (topFace != null && fSup != null)
            {
                // Top bolts mirror the bottom ones, measured from the top landing edge along +x,
                // and are stored in slots 2 and 3.
                TEleSteelStair.m_pM1s[2] =
                AddBuildIn(trans,
                    -length + topLength + stepLength * (horNumber - 0.5f),
                    -0.5f * width + 0.2f,
                    topLevel,
                    topFace, bmx,
                    fSup, "螺栓");
                if (height > 2f)
                    AddBuildIn(trans,
                        -length + topLength + stepLength * (horNumber - 0.5f),
                        -0.5f * width + 0.2f + 0.15f,
                        topLevel,
                        topFace, bmx,
                        fSup, "螺栓");

                TEleSteelStair.m_pM1s[3] =
                AddBuildIn(trans,
                    -length + topLength + stepLength * (horNumber - 0.5f),
                    0.5f * width - 0.2f,
                    topLevel,
                    topFace, bmx, fSup,
                    "螺栓");
                if (height > 2f)
                    AddBuildIn(trans,
                      -length + topLength + stepLength * (horNumber - 0.5f),
                      0.5f * width - 0.2f - 0.15f,
                      topLevel,
                      topFace, bmx, fSup,
                      "螺栓");
            }

            List<TCoord3D> lks;
            float diam10, holeOffset, holeLen;

            //吊环
            if (hangerFace != null && fHanger != null)
            {
                FamilyInstance ds;
                // hangerShift rounds two-thirds of the slab thickness up to 10 mm and converts it
                // to a vertical distance. Example: 0.2 → 133.3/10 + 0.9 = 14.2 → 14 → 0.14, times
                // 0.29155/0.25 ≈ 0.163.
                float hangerShift =
                    (int)(slabThick * 2f / 3f * 1000f / 10f + 0.9f) * 10f / 1000f *
                    slope / stepLength;
                posX = -bottomLength - stepLength * (horNumber - 0.5f);
                posY = -0.5f * width + 0.2f;
                // The hanger is set halfway between the slab's vertical depth with and without one
                // riser below bottomLevel, then raised by hangerShift.
                posZ = bottomLevel - 0.5f * (slabVert + slabVertStep) + hangerShift;
                ds = AddBuildIn(trans,
                    posX, posY, posZ,
                    hangerFace, bmx,
                    fHanger, "吊环");
                //沿斜面旋转
                UserToDevice(posX, posY, ref devX, ref devY);
                UserToDevice(posZ, ref devZ);
                XYZ pta = new XYZ(devX, devY, devZ);
                pta = trans.OfPoint(pta);
                // The rotation axis passes through the hanger's model-space insertion point along
                // the instance's BasisY, across the flight.
                Line axis = Line.CreateBound(pta, pta + trans.BasisY);
                // Acos(cosSlope) is the flight's inclination angle, so the hanger tilts to lie
                // normal to the slope.
                ElementTransformUtils.RotateElement(m_activeUIDocument.Document,
                    ds.Id, axis, Math.Acos(cosSlope));
                TEleSteelStair.m_pM2s[0] = ds;

                posX = -length + topLength + stepLength * (horNumber - 0.5f);
                posY = -0.5f * width + 0.2f;
                posZ = topLevel - 0.5f * (slabVert + slabVertStep) + hangerShift;
                ds = AddBuildIn(trans,
                    posX, posY, posZ,
                    hangerFace, bmx,
                    fHanger, "吊环");
                UserToDevice(posX, posY, ref devX, ref devY);
                UserToDevice(posZ, ref devZ);
                pta = new XYZ(devX, devY, devZ);
                pta = trans.OfPoint(pta);
                axis = Line.CreateBound(pta, pta + trans.BasisY);
                ElementTransformUtils.RotateElement(m_activeUIDocument.Document,
                    ds.Id, axis, Math.Acos(cosSlope));
                TEleSteelStair.m_pM2s[1] = ds;
            }

            //吊点加强筋
            x1 = -length + topLength;
            y1 = height - slabVertStep;
            x2 = -bottomLength - stepLength;
            y2 = bottomThick + stepHeight - slabVert;
            // The lifting bars follow the soffit one layer further in than the distribution bars,
            // offset by half an 8 diameter bar.
            offX = (fProtect + reinForSpanDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * diam8 * 0.001f) * sinSlope;
            offY = (fProtect + reinForSpanDiam * 0.001f + steelForWideDiam * 0.001f +
                 0.5f * diam8 * 0.001f) * cosSlope;
            x1 += offX;
            y1 += offY;
            x2 += offX;
            y2 += offY;
            // (x3, y3) is the inside corner below the lifting step: cover plus half an 8 bar in
            // from the riser at step horNumber - 1 and below bottomLevel.
            x3 = -bottomLength - stepLength * (horNumber - 1) - fProtect - 0.5f * diam8 * 0.001f;
            y3 = bottomLevel - fProtect - 0.5f * diam8 * 0.001f;
            x4 = x3 - 1f;
            y4 = y3;
            // A is where the offset soffit meets the horizontal through the corner, and B is where
            // it meets the vertical through the corner.
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptAx = crossX;
            ptAz = crossY;
            x4 = x3;
            y4 = y3 - 1f;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY);
            ptBx = crossX;
            ptBz = crossY;
            lks = new List<TCoord3D>();
            barType = GetRebarBarType(typeDiaConstraint, 8);
            //左
            for (idx = 0; idx < 3; idx++)
            {
                // Bars sit 0.15, 0.275 and 0.4 in from the left edge.
                posY = -0.5f * width + 0.15f + 0.125f * idx;
                // Each bar has five points: 0.1 up the slope beyond A, A, the corner, B, and 0.1
                // down the slope beyond B. It hooks under the lifting step and returns to the
                // slab.
                lks.Add(new TCoord3D(ptAx - 0.1f * cosSlope, posY, ptAz + 0.1f * sinSlope));
                lks.Add(new TCoord3D(ptAx, posY, ptAz));
                lks.Add(new TCoord3D(x3, posY, y3));
                lks.Add(new TCoord3D(ptBx, posY, ptBz));
                lks.Add(new TCoord3D(ptBx + 0.1f * cosSlope, posY, ptBz - 0.1f * sinSlope));
                rebar = Create_reber_Bylines(trans, lks,
                            pEle, m_activeUIDocument.Document, barType,
                            "吊点加强筋", "9");
                lks.Clear();
                if (idx == 0)
                    TEleSteelStair.m_pSteels[8] = rebar;
                // For stairs 2 high or less, only two bars per side are made (idx 0 and 1). The
                // third is skipped.
                if (height <= 2f && idx == 1)
                    break;
            }
            //右
            for (idx = 0; idx < 3; idx++)
            {
                posY = 0.5f * width - 0.15f - 0.125f * idx;
                lks.Add(new TCoord3D(ptAx - 0.1f * cosSlope, posY, ptAz + 0.1f * sinSlope));
                lks.Add(new TCoord3D(ptAx, posY, ptAz));
                lks.Add(new TCoord3D(x3, posY, y3));
                lks.Add(new TCoord3D(ptBx, posY, ptBz));
                lks.Add(new TCoord3D(ptBx + 0.1f * cosSlope, posY, ptBz - 0.1f * sinSlope));
                rebar = Create_reber_Bylines(trans, lks,
                            pEle, m_activeUIDocument.Document, barType,
                            "吊点加强筋", "9");
                lks.Clear();
                if (height <= 2f && idx == 1)
                    break;
            }

            //吊点横向筋
            diam10 = GetSteelDiam(10, 3);
            barType = GetRebarBarType(typeDiaConstraint, 10);
            // A 10 diameter transverse bar runs across the width just inside the lifting-bar
            // corner, offset by one 8 bar plus half of itself in x and z.
            posX = x3 - diam8 * 0.001f - 0.5f * diam10 * 0.001f;
            posZ = y3 - diam8 * 0.001f - 0.5f * diam10 * 0.001f;
            rebar = Create_reber_Byline(trans, posX,
                  -0.5f * width + fProtect, posZ,
                  posX, 0.5f * width - fProtect, posZ,
            pEle, trans.BasisX,
            m_activeUIDocument.Document, shape,
            barType, (View3D)null, (View3D)null, "吊点加强筋", "10");
            TEleSteelStair.m_pSteels[9] = rebar;

            //平移到上部吊点
            x3 = -bottomLength - stepLength * (horNumber - 1) - fProtect - 0.5f * diam8 * 0.001f;
            y3 = bottomLevel - fProtect - 0.5f * diam8 * 0.001f;
            // The upper corner is found from topLevel and the top landing edge. A, B and the
            // corner are all moved by the same (offX, offY) to build the matching bars at the top
            // lifting point.
            x4 = -length + topLength + stepLength * horNumber - fProtect - 0.5f * diam8 * 0.001f;
            y4 = topLevel - fProtect - 0.5f * diam8 * 0.001f;
            offX = x4 - x3;
            offY = y4 - y3;
            ptAx += offX;
            ptAz += offY;
            ptBx += offX;
            ptBz += offY;
            x3 = x4;
            y3 = y4;
            barType = GetRebarBarType(typeDiaConstraint, 8);
            //左
            for (idx = 0; idx < 3; idx++)
            {
                posY = -0.5f * width + 0.15f + 0.125f * idx;
                lks.Add(new TCoord3D(ptAx - 0.1f * cosSlope, posY, ptAz + 0.1f * sinSlope));
                lks.Add(new TCoord3D(ptAx, posY, ptAz));
                lks.Add(new TCoord3D(x3, posY, y3));
                lks.Add(new TCoord3D(ptBx, posY, ptBz));
                lks.Add(new TCoord3D(ptBx + 0.1f * cosSlope, posY, ptBz - 0.1f * sinSlope));
                rebar = Create_reber_Bylines(trans, lks,
                            pEle, m_activeUIDocument.Document, barType,
                            "吊点加强筋", "9");
                lks.Clear();
                if (height <= 2f && idx == 1)
                    break;
            }
            //右
            for (idx = 0; idx < 3; idx++)
            {
                posY = 0.5f * width - 0.15f - 0.125f * idx;
                lks.Add(new TCoord3D(ptAx - 0.1f * cosSlope, posY, ptAz + 0.1f * sinSlope));
                lks.Add(new TCoord3D(ptAx, posY, ptAz));
                lks.Add(new TCoord3D(x3, posY, y3));
                lks.Add(new TCoord3D(ptBx, posY, ptBz));
                lks.Add(new TCoord3D(ptBx + 0.1f * cosSlope, posY, ptBz - 0.1f * sinSlope));
                rebar = Create_reber_Bylines(trans, lks,
                            pEle, m_activeUIDocument.Document, barType,
                            "吊点加强筋", "9");
                lks.Clear();
                if (height <= 2f && idx == 1)
                    break;
            }
            barType = GetRebarBarType(typeDiaConstraint, 10);
            posX = x3 - diam8 * 0.001f - 0.5f * diam10 * 0.001f;
            posZ = y3 - diam8 * 0.001f - 0.5f * diam10 * 0.001f;
            rebar = Create_reber_Byline(trans, posX,
                  -0.5f * width + fProtect, posZ,
                  posX, 0.5f * width - fProtect, posZ,
            pEle, trans.BasisX,
            m_activeUIDocument.Document, shape,
            barType, (View3D)null, (View3D)null, "吊点加强筋", "10");

            //洞口加强筋
            barType = GetRebarBarType(typeDiaConstraint, 10);
            // holeOffset and holeLen are passed to CreateHoleSteel for all eight hole bars.
            // holeLen drops to 0.27 when the bottom landing is shorter than 0.41.
            holeOffset = 0.055f - 0.5f * diam10 * 0.001f;
            holeLen = 0.3f;
            if (bottomLength < 0.41f)
                holeLen = 0.27f;
            if (maxDiam < startDensityDiam)
                maxDiam = startDensityDiam;
            // y1 is the bottom layer just above the lower longitudinal layer and a corner bar, and
            // y2 the top layer just below the stirrup and a corner bar, both within bottomThick.
            y1 = fProtect + maxDiam * 0.001f + startSteelDiam * 0.001f + 0.5f * diam10 * 0.001f;
            y2 = bottomThick - (fProtect + startDensityDiam * 0.001f
                      + startSteelDiam * 0.001f + 0.5f * diam10 * 0.001f);
            // Only this first bottom hole bar is recorded in m_pSteels[7]. The three calls that
            // follow cover the upper layer and the right-hand hole.
            rebar = CreateHoleSteel(trans, -0.1f,
                    -0.5f * width + bottomHoleLeft, y1, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType, false, "加强筋", "8");
            TEleSteelStair.m_pSteels[7] = rebar;
            CreateHoleSteel(trans, -0.1f,
                    -0.5f * width + bottomHoleLeft, y2, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType, false, "加强筋", "8");
            // The right hole's y is measured from the landing's +y edge, which is at 0.5*width +
            // (bottomWidth - width), less bottomHoleRight.
            CreateHoleSteel(trans, -0.1f,
                    0.5f * width + bottomWidth - width - bottomHoleRight, y1, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType, false, "加强筋", "8");
            CreateHoleSteel(trans, -0.1f,
                    0.5f * width + bottomWidth - width - bottomHoleRight, y2, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType, false, "加强筋", "8");

            // The top landing layers mirror the bottom ones within topThick, using the top stirrup
            // and corner-bar diameters. These calls pass true where the bottom ones pass false.
            y1 = height - topThick + fProtect + endDensityDiam * 0.001f + endSteelDiam * 0.001f +
                  0.5f * diam10 * 0.001f;
            y2 = height - (fProtect + endDensityDiam * 0.001f + endSteelDiam * 0.001f +
                  0.5f * diam10 * 0.001f);
            CreateHoleSteel(trans,
                    -length + 0.1f,
                    -0.5f * width + topHoleLeft, y1, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType,
                    true, "加强筋", "8");
            CreateHoleSteel(trans,
                    -length + 0.1f,
                    -0.5f * width + topHoleLeft, y2, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType,
                    true, "加强筋", "8");
            CreateHoleSteel(trans,
                    -length + 0.1f,
                    0.5f * width + topWidth - width - topHoleRight, y1, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType,
                    true, "加强筋", "8");
            CreateHoleSteel(trans,
                    -length + 0.1f,
                    0.5f * width + topWidth - width - topHoleRight, y2, holeOffset, holeLen, pEle,
                    m_activeUIDocument.Document, barType,
                    true, "加强筋", "8");
        }
    }
}

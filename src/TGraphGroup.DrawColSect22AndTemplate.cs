/*
 * Builds two annotated Revit views of a column element: a thin horizontal section (DrawColSect22)
 * and a full-height elevation (DrawColTemplate). Each method reads width, height and depth through
 * GetPreColSize and derives a section box whose transform is built from the instance transform. It
 * then asks GraphGroup to create the view and places chains of MarkInter marks and AddATag tags
 * inside it. Bar counts and spacings come from parsing TEleSteelCol strings with TransSteel or
 * TransDensity; SizeToStates then fills the shared TGsGlobal.WStates.Parameter structures, which
 * the code reads back at once. CanvasWin.m_pView points at the new view only while marks are being
 * placed.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Produces the horizontal section view and its marks. Nothing is created when the element
        /// fails the type or size checks. Otherwise the steps run in a fixed order: section box,
        /// view creation, stirrup and bar parsing, then the mark chains that use the parsed values.
        /// </summary>
        public void DrawColSect22(Element pEle)
        {
            // The comparison is on the exact runtime type, so a subclass of FamilyInstance is
            // rejected as well.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamily = (FamilyInstance)pEle;

            float width = 0, height = 0, depth = 0;
            // Fills width, height and depth by ref; a false result returns before any canvas state
            // is touched.
            if (TGsGlobal.States.GraphGroup.GetPreColSize(pFamily, ref width, ref height, ref depth) == false) return;
            string sWay = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sWay = "2";

            BoundingBoxXYZ sectBox = new BoundingBoxXYZ();
            Transform transOld = pFamily.GetTransform();
            Transform transNew = Autodesk.Revit.DB.Transform.Identity;
            // The new basis keeps X and negates Y and Z. Since X × (−Y) = −Z, the frame stays
            // right-handed but looks along the opposite local Z.
            transNew.BasisX = new XYZ(transOld.BasisX.X, transOld.BasisX.Y, transOld.BasisX.Z);
            transNew.BasisZ = new XYZ(-transOld.BasisZ.X, -transOld.BasisZ.Y, -transOld.BasisZ.Z);
            transNew.BasisY = new XYZ(-transOld.BasisY.X, -transOld.BasisY.Y, -transOld.BasisY.Z);
            float x, y, z;

            x = 0; y= 0;
            float xThis, yThis, zThis;
            // The cut sits 0.05 below the local depth. For example, depth 3.0 gives zOffset 2.95,
            // placed on the instance's local Z axis and then mapped to world by transOld.
            float zOffset = depth - 0.05f;
            double xDev = 0, yDev = 0, zDev = 0;
            UserToDevice(zOffset, ref zDev);
            XYZ pOrg = new XYZ(xDev, yDev, zDev);
            //transform the point into world coordinates
            if (transOld != null) pOrg = transOld.OfPoint(pOrg);
            transNew.Origin = pOrg;
            sectBox.Transform = transNew;

            float printProportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the box. Width 0.5 and height 0.6 give 0.25 + 0.06 = 0.31 and 0.3 +
            // 0.1 = 0.4 before UserToDevice.
            UserToDevice(0.5f * width + 3 * printProportion, 0.5f * height + 5  * printProportion, ref xDev, ref yDev);
            UserToDevice(0.05f, ref zDev);
            // The box is symmetric about the origin, and its view-depth extent is only
            // ±UserToDevice(0.05), a thin slab around zOffset.
            sectBox.Min = new XYZ(-xDev, -yDev, -zDev);
            sectBox.Max = new XYZ(xDev, yDev, zDev);

            View thisView = TGsGlobal.States.GraphGroup.FormPartSectView("预制柱剖面图", sWay, sectBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = thisView;
            // The description is written only when the view exposes VIEW_DESCRIPTION.
            Parameter orgNamePara = thisView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (orgNamePara != null)
            {
                orgNamePara.Set("2-2");
            }
            // length is the static offset measured inward from each face in every chain below.
            float length =  TEleSteelCol.m_fProtect;
            //配箍率
            sbyte jj = 8;
            // jj keeps its default of 8 unless a density cell of type 9 is parsed.
            short intervalNum = 2, extraDiam;
            TCell pCell;
            TCell extraCell = null;
            pCell = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelCol.m_sDensitySteel, ref pCell, ref extraCell, ref intervalNum))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    // SizeToStates writes into WStates.Parameter.Density, which is read back on
                    // the next lines. Order matters, because the extra cell below writes into the
                    // same structure and replaces these values.
                    pCell.SizeToStates();
                    jj = TGsGlobal.WStates.Parameter.Density.diameter;
                    extraDiam = TGsGlobal.WStates.Parameter.Density.interval;
                    intervalNum = TGsGlobal.WStates.Parameter.Density.type;
                }

                //夹心层的箍筋
                if (extraCell != null && extraCell.GetCellType() == 9)
                {
                    extraCell.SizeToStates();
                    extraDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    intervalNum = TGsGlobal.WStates.Parameter.Density.interval;
                    intervalNum = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // lenJj, together with lenSteel, shifts the side chains' break points; both are scaled
            // by 0.001 where they are used.
            float lenJj = GetSteelDiam(jj, 3);
            sbyte gangjinNum = 0;

            //绘制角部钢筋
            sbyte diam = 12;
            // If parsing fails or yields no cell, diam stays 12 and gangjinNum stays 0.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sCornerSteel, ref pCell, true) && pCell != null)
            {                                  
                pCell.SizeToStates();
                // Each cell type fills a different Parameter structure; from each, the first-row
                // count and first diameter land in gangjinNum and diam.
                if (pCell.GetCellType() == 8)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.Steel.number;
                    intervalNum = TGsGlobal.WStates.Parameter.Steel.type;
                    diam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (pCell.GetCellType() == 16)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (pCell.GetCellType() == 30)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    diam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (pCell.GetCellType() == 32)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
            float lenSteel = GetSteelDiam(diam, 3);
         
            // Left-side chain at x = −(0.5w + p), running from the bottom face to the top face in
            // three pieces. With length 0.03, lenSteel 12 and lenJj 8, the breaks sit 0.03 − 0.006
            // − 0.004 = 0.02 inside each face.
            x = -(0.5f * width + printProportion);
            y = -0.5f * height;
            z = zOffset;
            // The second point is passed as (yThis, zThis, xThis), so yThis carries its x, zThis
            // its y and xThis its z.
            yThis = x;
            zThis = y + length - 0.5f * lenSteel * 0.001f - 0.5f * lenJj * 0.001f;
            xThis = z;
            // The last six coordinates repeat both points shifted by −6p in x, placing the offset
            // copies to the left of the first pair.
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 6 * printProportion, y, z, yThis - 6 * printProportion, zThis, xThis, null);

            // Each end point becomes the next start, so the three pieces abut.
            y = zThis;
            zThis = 0.5f * height - (length - 0.5f * lenSteel * 0.001f - 0.5f * lenJj * 0.001f);
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 6 * printProportion, y, z, yThis - 6 * printProportion, zThis, xThis, null);

            y = zThis;
            zThis = 0.5f * height;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 6 * printProportion, y, z, yThis - 6 * printProportion, zThis, xThis, null);

            // Centre chain at x = 0, split at ±0.1, with a smaller 4p offset. These breaks match
            // the y positions used for the m_pMJ1s tags at the end.
            x = 0;
            y = -0.5f * height;
            z = zOffset;
            yThis = x;
            zThis = -0.1f;
            xThis = z;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 4 * printProportion, y, z, yThis - 4 * printProportion, zThis, xThis, null);
            y = zThis;
            zThis = 0.1f;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 4 * printProportion, y, z, yThis - 4 * printProportion, zThis, xThis, null);
            y = zThis;
            zThis = 0.5f * height;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x - 4 * printProportion, y, z, yThis - 4 * printProportion, zThis, xThis, null);

            // Top chain at y = 0.5h + p across the width, with offsets shifted +6p in y and the
            // same inward break points as the left chain.
            x = -0.5f * width;
            y = 0.5f * height + printProportion;
            z = zOffset;
            yThis = -0.5f * width + length - 0.5f * lenSteel * 0.001f - 0.5f * lenJj * 0.001f;
            zThis = y;
            xThis = z;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y + 6 * printProportion, z, yThis, zThis + 6 * printProportion, xThis, null);

            x = yThis;
            yThis = 0.5f * width - (length - 0.5f * lenSteel * 0.001f - 0.5f * lenJj * 0.001f);
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y + 6 * printProportion, z, yThis, zThis + 6 * printProportion, xThis, null);

            x = yThis;
            yThis = 0.5f * width;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y + 6 * printProportion, z, yThis, zThis + 6 * printProportion, xThis, null);

            // A single piece from the centre to the right face at y = −0.1, offset 4p downward.
            x = 0;
            y = -0.1f;
            z = zOffset;
            yThis = 0.5f * width;
            zThis = y;
            xThis = z;
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y - 4 * printProportion, z, yThis, zThis - 4 * printProportion, xThis, null);

            //绘制h边上的钢筋
            gangjinNum = 0;
            // Both are reset so that a failed parse here does not inherit the corner-steel values.
            diam = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sBSteel, ref pCell, true) && pCell != null)
            {
                pCell.SizeToStates();
                if (pCell.GetCellType() == 8)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.Steel.number;
                    intervalNum = TGsGlobal.WStates.Parameter.Steel.type;
                    diam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (pCell.GetCellType() == 16)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (pCell.GetCellType() == 30)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    diam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (pCell.GetCellType() == 32)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
             // Bottom chain at y = −(0.5h + p). The end piece from the left face to length inside
             // it is drawn, then mirrored in x at the right face by negating x and yThis.
             x = -0.5f * width;
            y = -0.5f * height - printProportion;
            z = zOffset;
            yThis = -0.5f * width + length;
            zThis = y;           
            xThis = z;
            MarkInter( transOld, pEle, x, y, z, yThis, zThis, xThis, x, y - 6 * printProportion, z, yThis, zThis - 6 * printProportion, xThis, null);

            MarkInter(transOld, pEle, -x, y, z, -yThis, zThis, xThis, -x, y - 6 * printProportion, z, -yThis, zThis - 6 * printProportion, xThis, null);

            if (gangjinNum >= 1)
            {
                // Intermediate bars split the inner span evenly. With width 0.5, length 0.03 and
                // gangjinNum 2: hNum = 0.44, points at −0.0733 and 0.0733, so the pieces from
                // −0.22 to 0.22 are each about 0.1467.
                float hNum = width - 2 * length;
                x = yThis;             
                for (short i = 1; i <= gangjinNum; i++)
                {
                    yThis = -0.5f * width + length + hNum/(gangjinNum + 1) * i;
                    MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y - 6 * printProportion, z, yThis, zThis - 6 * printProportion, xThis, null);
                    x = yThis;
                }
                // The closing piece runs from the last bar to 0.5w − length, the mirror of the
                // chain's start.
                yThis = -(-0.5f * width + length);
                MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y - 6 * printProportion, z, yThis, zThis - 6 * printProportion, xThis, null);
            }
            else
            {
                // With no parsed bars, one piece spans the whole inner width.
                x = -0.5f * width + length;
                yThis = -(-0.5f * width + length);
                MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x, y - 6 * printProportion, z, yThis, zThis - 6 * printProportion, xThis, null);
            }

            gangjinNum = 0;
            // Reset again before the m_sHSteel parse, for the same reason as the previous block.
            diam = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sHSteel, ref pCell, true) && pCell != null)
            {
                pCell.SizeToStates();
                if (pCell.GetCellType() == 8)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.Steel.number;
                    intervalNum = TGsGlobal.WStates.Parameter.Steel.type;
                    diam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (pCell.GetCellType() == 16)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (pCell.GetCellType() == 30)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    diam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (pCell.GetCellType() == 32)
                {
                    gangjinNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
             // Right-side chain at x = 0.5w + p along the height, offset +6p in x. The end piece
             // is mirrored in y on the next call.
             x = 0.5f * width + printProportion;
            y = -0.5f * height;
            z = zOffset;
            yThis = x;
            zThis = -0.5f * height + length;
            xThis = z;          
            MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x + 6 * printProportion, y, z, yThis + 6 * printProportion, zThis, xThis, null);
       
            MarkInter(transOld, pEle, x, -y, z, yThis, -zThis, xThis, x + 6 * printProportion, -y, z, yThis + 6 * printProportion, -zThis, xThis, null);

            if (gangjinNum >= 1)
            {
                // Same even split as the bottom chain, but over height − 2·length using the count
                // parsed from m_sHSteel.
                float hNum = height - 2 * length;
                y = zThis;
                for (short i = 1; i <= gangjinNum; i++)
                {
                    zThis = -0.5f * height + length + hNum/ (gangjinNum + 1) * i;
                    MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x + 6 * printProportion, y, z, yThis + 6 * printProportion, zThis, xThis, null);
                    y = zThis;
                }
                zThis = -(-0.5f * height + length);
                MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x + 6 * printProportion, y, z, yThis + 6 * printProportion, zThis, xThis, null);
            }
            else
            {
                y = -0.5f * height + length ;
                zThis = -(-0.5f * height + length);
                MarkInter(transOld, pEle, x, y, z, yThis, zThis, xThis, x + 6 * printProportion, y, z, yThis + 6 * printProportion, zThis, xThis, null);
            }

            // Each tag is placed only when its slot is non-null, to the right of the section at y
            // = ±0.1, level with the centre chain's breaks.
            if (TEleSteelCol.m_pMJ1s[0] != null)
            {
                x = 0.5f * width + 3 * printProportion;
                y = 0.1f;
                AddATag(transOld, thisView, TEleSteelCol.m_pMJ1s[0], x, y, zOffset, 800);
            }

            if (TEleSteelCol.m_pMJ1s[1] != null)
            {
                x = 0.5f * width + 3 * printProportion;
                y = -0.1f;
                AddATag(transOld, thisView, TEleSteelCol.m_pMJ1s[1], x, y, zOffset, 800);
            }
            // m_pView is pointed at the new view only while the marks are added, then set back to
            // null.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Produces the elevation view: an overall height mark, an optional zoned chain with tags,
        /// and a width mark below the base. It returns early, as DrawColSect22 does, for
        /// non-FamilyInstance elements or when size lookup fails.
        /// </summary>
        public void DrawColTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamily = (FamilyInstance)pEle;

            float width = 0, height = 0, depth = 0;
            if (TGsGlobal.States.GraphGroup.GetPreColSize(pFamily, ref width, ref height, ref depth) == false) return;
            string sWay = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sWay = "柱模板图";

            BoundingBoxXYZ sectBox = new BoundingBoxXYZ();
            Transform transOld = pFamily.GetTransform();
            Transform transNew = Autodesk.Revit.DB.Transform.Identity;
            // View X is the negated instance X, view Y is the instance Z and view Z is the
            // instance Y. Since (−X) × Z = Y, the frame stays right-handed, and the instance's Z
            // becomes the view's vertical.
            transNew.BasisX = new XYZ(-transOld.BasisX.X, -transOld.BasisX.Y, -transOld.BasisX.Z);
            transNew.BasisY = new XYZ(transOld.BasisZ.X, transOld.BasisZ.Y, transOld.BasisZ.Z);
            transNew.BasisZ = new XYZ(transOld.BasisY.X, transOld.BasisY.Y, transOld.BasisY.Z);
            float x, y, z;
        
            x = y = 0;
            float xThis, yThis, zThis;
            // The origin is at mid-height of depth plus m_fUpLen. For example, 3.0 and 0.5 give
            // 1.75.
            float zOffset = 0.5f * (depth + TEleSteelCol.m_fUpLen);
            double xDev = 0, yDev = 0, zDev = 0;
            UserToDevice(zOffset, ref zDev);
            XYZ pOrg =new XYZ(xDev, yDev, zDev);
            //transform the point into world coordinates
            if (transOld != null) pOrg = transOld.OfPoint(pOrg);
            transNew.Origin = pOrg;
            sectBox.Transform = transNew;

            float tag = TEleSteelCol.m_fUpLen;
            float printProportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The height half-extent is written into zDev, because instance Y became the view
            // depth.
            UserToDevice(0.5f * width + 5 * printProportion, 0.5f * height,  ref xDev, ref zDev);
            // Vertical half-extent plus a 2p margin. With depth 3.0 and tag 0.5, this is 1.75 +
            // 0.04 = 1.79 about 1.75, covering −0.04 to 3.54.
            UserToDevice(0.5f * (depth + tag) + 2 * printProportion, ref yDev);
            sectBox.Min = new XYZ(-xDev, -yDev, -zDev);
            sectBox.Max = new XYZ(xDev, yDev, zDev);

            View thisView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制柱剖面图", sWay, sectBox, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = thisView;
            Parameter orgNamePara = thisView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (orgNamePara != null)
            {
                orgNamePara.Set("预制柱模板图");
            }

            // Overall height mark on the left at x = −(0.5w + 2p), from 0 to depth, offset −6p in
            // x.
            x = -(0.5f * width + 2 * printProportion);
            y = 0;
            z = 0;
            xThis = x;
            yThis = y;
            zThis = depth;
            MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x - 6 * printProportion, y, z, xThis - 6 * printProportion, yThis, zThis, null);

            // The zoned chain and all four m_pMJ2s tags are drawn only when slot 0 or slot 1 is
            // set; slots 2 and 3 are not checked on their own.
            if (TEleSteelCol.m_pMJ2s[0] != null || TEleSteelCol.m_pMJ2s[1] != null)
            {
                //配箍率
                short jj2 = 100, intervalNum = 2, extraDiam;
                TCell pCell;
                TCell extraCell = null;
                pCell = null;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelCol.m_sDensitySteel, ref pCell, ref extraCell, ref intervalNum))
                {
                    if (pCell != null && pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        extraDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                        // jj2 is replaced by the parsed Density.interval only for a type-9 primary
                        // cell.
                        jj2 = TGsGlobal.WStates.Parameter.Density.interval;
                        intervalNum = TGsGlobal.WStates.Parameter.Density.type;
                    }

                    //夹心层的箍筋
                    if (extraCell != null && extraCell.GetCellType() == 9)
                    {
                        extraCell.SizeToStates();
                        extraDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                        intervalNum = TGsGlobal.WStates.Parameter.Density.interval;
                        intervalNum = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }

                float range = 0.001f * TEleSteelCol.m_oJMRange;
                if (range > (0.5f * depth - 0.18f))
                {
                    range = (0.5f * depth - 0.18f);
                }
                int anInterval = (int)(range / (jj2 * 0.001f) + 0.99f);
                if (anInterval < 1) anInterval = 1;
                // The range is capped at 0.18 below half the depth so the two zones, measured from
                // opposite ends, cannot overlap.
                range = 0.001f * TEleSteelCol.m_oJMRange;
                if (range > (0.5f * depth - 0.18f))
                {
                    range = (0.5f * depth - 0.18f);
                }
                // Adding 0.99 before truncating rounds up unless the fraction is under 0.01. With
                // m_oJMRange 500, depth 3.0 and jj2 100: (0.5 − 0.05) / 0.1 = 4.5, and 5.49
                // truncates to 5.
                anInterval = (int)((range - 0.05f) / (jj2 * 0.001f) + 0.99f);
                if (anInterval < 2) anInterval = 2;
                int thisOne = anInterval;
             
                // jinjin is the first-row count parsed from m_sBSteel, or 0 when parsing fails.
                sbyte jinjin = 0;
                float leftTop, right, rightTop;
                if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sBSteel, ref pCell, true) && pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        jinjin = TGsGlobal.WStates.Parameter.Steel.number;
                        intervalNum = TGsGlobal.WStates.Parameter.Steel.type;
                        extraDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (pCell.GetCellType() == 16)
                    {
                        jinjin = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        intervalNum = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        extraDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                    }
                    else if (pCell.GetCellType() == 30)
                    {
                        jinjin = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                    }
                    else if (pCell.GetCellType() == 32)
                    {
                        jinjin = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                        intervalNum = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        extraDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                    }
                }
                sbyte jinjinThis = jinjin;
                // Zone limits traced with thisOne 5, jj2 100 and depth 3.0: leftTop = 0.08 + 0.5 −
                // 0.05 = 0.53 and rightTop = 3.0 − (0.05 + 0.5 + 0.05) = 2.4.
                leftTop = 0.08f + jj2 * 0.001f * thisOne - 0.5f * jj2 * 0.001f;
                rightTop = depth - (0.05f + jj2 * 0.001f * thisOne + 0.5f * jj2 * 0.001f);
                right = 0;
                // An odd count moves the start of the horizontal mark 0.05 off the centre line,
                // for example 3 bars gives right = 0.05.
                if ((jinjinThis % 2) != 0)
                {
                    right = right + 0.05f;
                }

                // Right-side chain at x = 0.5w + 2p: from 0 to leftTop, then to rightTop, then to
                // depth. Each end point becomes the next start.
                x = 0.5f * width + 2 * printProportion;
                y = 0;
                z = 0.0f;
                xThis = x;
                yThis = y;
                zThis = leftTop;
                MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x + 6 * printProportion, y, z, xThis + 6 * printProportion, yThis, zThis, null);
                z = zThis;
                zThis = rightTop;
                MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x + 6 * printProportion, y, z, xThis + 6 * printProportion, yThis, zThis, null);
                z = zThis;
                zThis = depth;
                MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x + 6 * printProportion, y, z, xThis + 6 * printProportion, yThis, zThis, null);

                // Horizontal mark at height leftTop, from right to the right face, offset 6p
                // upward.
                x = right;
                y = 0;
                z = leftTop;
                xThis = 0.5f * width;
                yThis = y;
                zThis = z;
                MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x, y, z + 6 * printProportion, xThis, yThis, zThis + 6 * printProportion, null);

                // AddATag receives the height as its third coordinate. Right-side tags sit 0.05
                // below each zone limit, and left-side tags sit exactly at it.
                if (TEleSteelCol.m_pMJ2s[0] != null)
                {
                    x = 0.5f * width + 3 * printProportion;
                    y = leftTop - 0.05f;
                    AddATag(transOld, thisView, TEleSteelCol.m_pMJ2s[0], x, 0, y, 800);
                }

                if (TEleSteelCol.m_pMJ2s[1] != null)
                {
                    x = 0.5f * width + 3 * printProportion;
                    y = rightTop - 0.05f;
                    AddATag(transOld, thisView, TEleSteelCol.m_pMJ2s[1], x, 0, y, 800);
                }

                if (TEleSteelCol.m_pMJ2s[2] != null)
                {
                    x = -(0.5f * width + 3 * printProportion);
                    y = leftTop ;
                    AddATag(transOld, thisView, TEleSteelCol.m_pMJ2s[2], x, 0, y, 800);
                }

                if (TEleSteelCol.m_pMJ2s[3] != null)
                {
                    x = -(0.5f * width + 3 * printProportion);
                    y = rightTop;
                    AddATag(transOld, thisView, TEleSteelCol.m_pMJ2s[3], x, 0, y, 800);
                }
            }
     
            // Width mark below the base at z = −p, offset a further 6p downward. It is drawn
            // whether or not the zoned block ran.
            x = -0.5f * width;
            y = 0;
            z = -printProportion;
            xThis = 0.5f * width;
            yThis = y;
            zThis = z;
            MarkInter(transOld, pEle, x, y, z, xThis, yThis, zThis, x, y, z - 6 * printProportion, xThis, yThis, zThis - 6 * printProportion, null);

            // Cleared after the final mark, as in DrawColSect22.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

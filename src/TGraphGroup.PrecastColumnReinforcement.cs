/*
 * Builds the reinforcement and embedded parts of one precast column in the Revit model. It first
 * reads the column's width, height and length, returning early if they cannot be read. It then
 * removes the rebar and embedded instances already on that element. Next it reads the
 * reinforcement settings held in static TEleSteelCol fields, parsing each one through TransSteel
 * or TransDensity. Each parse writes into the shared TGsGlobal.WStates.Parameter state, which is
 * read back right away. All positions are metres in the column's local frame, centred on the
 * section, with z running up the length.
 */
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Windows;
using System.Windows.Forms;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        public void SteelCol(Element pEle)
        {
            // The element is cast without a check, so a non-FamilyInstance passed in throws here
            // rather than being skipped.
            FamilyInstance pri = (FamilyInstance)pEle;

            //获取钢筋新的定义和分布 2014.09.08
            //== 读取参数 ==
            float fSizeWidth = 0, fSizeHeight = 0, fSizeLength = 0;
            // Nothing has been deleted yet at this point, so a column whose size cannot be read is
            // left exactly as it was.
            if (!TGsGlobal.States.GraphGroup.GetPreColSize(pri, ref fSizeWidth, ref fSizeHeight, ref fSizeLength)) return;

            // DelSteelOnPrecast takes a list of elements, so the single column is wrapped in one
            // and the list is emptied again after use.
            TLinkedList<Element> aList = new TLinkedList<Element>();  // 由于可能对一个预制件进行批量设置,因此需要一个辅助链表容器
            aList.AddLast(pEle);     // 放入当前元素
            DelSteelOnPrecast(aList);
            aList.Clear();
            // Rebar and embedded parts are both cleared before anything is created, so running
            // this twice on the same column replaces its content instead of duplicating it.
            DelBuildInOnPrecast(pEle, null); // 删除预制件内建构件


            // 为了方便配筋
            Transform mtc = pri.GetTransform();
            RebarBarType pBarType;
            // The bar type is found by exact name, and FirstOrDefault plus "as" leaves it null if
            // no such type exists; it is replaced by GetRebarBarType before any hoop is drawn.
            pBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault(t => t.Name == "8 HPB300") as RebarBarType;       // 钢筋类型
            // Every vertical bar below is created with this one shape.
            RebarShape pShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01"); // 钢筋形状

            //先查找套筒类型
            FamilySymbol tempSocketFS = null;
            // A socket symbol is only looked up when a socket name is configured; if it stays
            // null, every socket placement below is skipped.
            if (TEleSteelCol.m_sSocketName != null && TEleSteelCol.m_sSocketName.Length > 0)
                tempSocketFS = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelCol.m_sSocketFamilyName, TEleSteelCol.m_sSocketName);

            //先查找吊件类型
            FamilySymbol tempPMJ1P = null;
            // Same pattern for the hanger symbol: with no hanger name, no hanger is placed.
            if (TEleSteelCol.m_sHangerName != null && TEleSteelCol.m_sHangerName.Length > 0)
                tempPMJ1P = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelCol.m_sHangerFamilyName, TEleSteelCol.m_sHangerName);

            //先查找临时支撑类型
            FamilySymbol tempPMJ2P = null;
            // Same pattern for the support-nut symbol, which the last region needs.
            if (TEleSteelCol.m_sSupportName != null && TEleSteelCol.m_sSupportName.Length > 0)
                tempPMJ2P = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelCol.m_sSupportFamilyName, TEleSteelCol.m_sSupportName);

            Face topFace, leftFace, rightFace, downFace, backFace;
            topFace = leftFace = rightFace = downFace = backFace = null;
            // Five faces of the column are found in the transformed frame and serve as hosts for
            // the embedded instances; any face left null disables the placements that use it.
            GetPrecastColFace(pEle, mtc, ref topFace, ref leftFace, ref rightFace, ref downFace, ref backFace);

            int iii;
            // The three static result arrays are cleared before any placement, so after this call
            // they only hold instances created by this run.
            for (iii = 0; iii < TEleSteelCol.m_pTTs.Length; iii++)
                TEleSteelCol.m_pTTs[iii] = null;

            for (iii = 0; iii < TEleSteelCol.m_pMJ1s.Length; iii++)
                TEleSteelCol.m_pMJ1s[iii] = null;

            for (iii = 0; iii < TEleSteelCol.m_pMJ2s.Length; iii++)
                TEleSteelCol.m_pMJ2s[iii] = null;

            // protect is the concrete cover, and lenUp/lenDown are the bar projections past the
            // top and bottom of the column.
            float protect = TEleSteelCol.m_fProtect;
            float lenUp = TEleSteelCol.m_fUpLen;
            float lenDown = TEleSteelCol.m_fDownLen;
            // These defaults are kept when the density text cannot be parsed: hoop spacing 100 in
            // the dense zones and 200 in the middle zone, both scaled by 0.001 into metres below.
            short sDensityInterval = 100;
            sbyte sDensityNumber = 8, sDensityType = 3;
            short cDensityInterval = 200; // 角筋加密区第一根筋距离最近的箍筋距离
            sbyte cDensityNumber = 8, cDensityType = 3;
            short cDensityNumber1 = 2;


            TCell pCell = null, pCell1 = null;
            // TransDensity can yield two cells, one for the dense zones and one for the middle
            // zone, plus a count in cDensityNumber1.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelCol.m_sDensitySteel, ref pCell, ref pCell1, ref cDensityNumber1))
            {
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    // SizeToStates loads the cell into the shared Density state, so the three
                    // reads must follow it directly. The second cell's SizeToStates below
                    // overwrites the same fields.
                    pCell.SizeToStates();
                    sDensityNumber = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensityInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    sDensityType = TGsGlobal.WStates.Parameter.Density.type;
                }

                // Only cells of type 9 are used; any other cell keeps the defaults above.
                if (pCell1 != null && 9 == pCell1.GetCellType())
                {
                    pCell1.SizeToStates();
                    cDensityNumber = TGsGlobal.WStates.Parameter.Density.diameter;
                    cDensityInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    cDensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The hoop bar diameter is used in millimetres and scaled by 0.001 wherever it offsets
            // a position.
            float sDensitySteelDiam = GetSteelDiam(sDensityNumber, 3);

            // Each TransSteel block resets number, type and diameter first, so a failed parse or
            // an unhandled cell type gives zero bars of diameter 12.
            sbyte number = 0, type = 3, diameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sCornerSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    // Cell types 8, 16, 30 and 32 each read from a different parameter group; for
                    // the multi-row groups only the fields suffixed 1 are taken.
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            // The corner bar diameter widens the outer hoop outline below and sets how far the
            // side bars are shifted to line up with the corner bars.
            float cornerSteelDiam = GetSteelDiam(diameter, 3);

            int pp;

            // These are the distances between corner bar centres: section size minus cover on both
            // sides. For example, 0.5 m with 0.03 m cover gives 0.44 m.
            float length_no_prot = fSizeWidth - protect * 2; //宽度减去AB边保护层的距离 注意x轴是指向长度方向

            float width_no_prot = fSizeHeight - protect * 2;

            // diameter is reused by the next parses, so the corner diameter is kept here and
            // restored before the hoops are drawn.
            sbyte cornerDiameter;
            cornerDiameter = diameter;

            number = 0; type = 3; diameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sBSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            // The tie layout across x pairs the H branch count with the bar count parsed from the
            // B-edge setting, while the layout across y pairs the B branch count with the H-edge
            // bars.
            pp = TEleSteelCol.m_chHBranchNum;
            short pp1 = number;
            short pos;
            TCoord[] orgH1 = null;
            TCoord[] orgH2 = null;
            // The tie anchor arrays are only built when both counts are positive and otherwise
            // stay null.
            if (pp > 0 && pp1 > 0)
            {
                float xx1 = length_no_prot;
                orgH1 = new TCoord[pp]; orgH2 = new TCoord[pp];
                if (orgH1 != null && orgH2 != null)
                {
                    float weizhi;
                    for (iii = 0; iii < pp; iii++)
                    {
                        // Each tie is snapped to one of the pp1+1 bar gaps. With 2 ties and 4
                        // bars, weizhi is 1.67 and 3.33, giving slots 2 and 3. The first half
                        // rounds a .5 down with +0.49 and the second half rounds it up with +0.51,
                        // which keeps the ties symmetric about the centre.
                        weizhi = (pp1 + 1) * (iii + 1) / (pp + 1f);
                        if (iii >= pp / 2) pos = (short)(weizhi + 0.51f);
                        else pos = (short)(weizhi + 0.49f);
                        // orgH2 and orgH1 hold the two ends of each tie at the same x, one on each
                        // long face at minus and plus half width_no_prot.
                        orgH2[iii].x = -0.5f * xx1 + xx1 / (pp1 + 1) * pos; orgH2[iii].y = -0.5f * width_no_prot;
                        orgH1[iii].x = orgH2[iii].x; orgH1[iii].y = 0.5f * width_no_prot;
                    }
                }
            }

            number = 0; type = 3; diameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sHSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            pp = TEleSteelCol.m_chBBranchNum;
            pp1 = number;
            TCoord[] orgB1 = null;
            TCoord[] orgB2 = null;
            if (pp > 0 && pp1 > 0)
            {
                float yy1 = width_no_prot;
                orgB1 = new TCoord[pp]; orgB2 = new TCoord[pp];
                if (orgB1 != null && orgB2 != null)
                {
                    float weizhi;
                    for (iii = 0; iii < pp; iii++)
                    {
                        // Same slot rounding as above, applied along y. The two ends lie at minus
                        // and plus half length_no_prot.
                        weizhi = (pp1 + 1) * (iii + 1) / (pp + 1f);
                        if (iii >= pp / 2) pos = (short)(weizhi + 0.51f);
                        else pos = (short)(weizhi + 0.49f);

                        orgB1[iii].x = -0.5f * length_no_prot; orgB1[iii].y = -0.5f * yy1 + yy1 / (pp1 + 1) * pos;
                        orgB2[iii].x = 0.5f * length_no_prot; orgB2[iii].y = orgB1[iii].y;
                    }
                }
            }

            // The restored corner diameter is what the dense and middle zone DrawColDensity calls
            // receive.
            diameter = cornerDiameter;


            #region 计算加密区，非加密区等等

            float x, y, z;
            x = 0;
            y = 0;
            z = 0.05f;

            float height = fSizeLength;
            // m_oJMRange is scaled by 0.001, and the bottom dense zone is capped at half the
            // length minus the 0.18 m where its first hoop sits.
            float h = 0.001f * TEleSteelCol.m_oJMRange; //加密区长度
            if (h > height * 0.5f - 0.18f) h = height * 0.5f - 0.18f;
            // Adding 0.99 rounds the count up unless the fraction is under 0.01. A 0.5 m zone at
            // 100 spacing gives (int)(5 + 0.99) = 5, and there is always at least one.
            int iDensity1 = (int)(h / (sDensityInterval * 0.001f) + 0.99f);
            if (iDensity1 < 1) iDensity1 = 1; //计算底部加密区加密箍筋的根数    
            int iHeadDensity = iDensity1;
            pBarType = GetRebarBarType(sDensityType, sDensityNumber);
            // The first hoop sits 0.08 m above the base. It uses the smaller outline
            // length1/width1, in which dis replaces the corner bar diameter.
            z = 0.08f;

            float dis = 0.04f;//箍筋到边角筋轴线的距离，偏移方便放入套筒

            // The outer hoop outline is measured between hoop centrelines, so half a hoop bar and
            // half a corner bar are added on each side of the cover line.
            float length = fSizeWidth - protect * 2 + 0.001f * sDensitySteelDiam + 0.001f * cornerSteelDiam; //周边箍筋横向距离
            float width = fSizeHeight - protect * 2 + 0.001f * sDensitySteelDiam + 0.001f * cornerSteelDiam; //周边箍筋纵向距离               

            float length1 = fSizeWidth - protect * 2 + 0.001f * sDensitySteelDiam + dis; //这两个变量用于加密箍筋，偏移方便放入角筋端的封边套筒
            float width1 = fSizeHeight - protect * 2 + 0.001f * sDensitySteelDiam + dis;

            Rebar pCreate;
            pCreate = Draw3DColCloseDensity(mtc, x, y, z, length1, width1, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋");

            // The ties for this base hoop get dis through mTomm in place of a bar diameter, and
            // false as the flag that the other zones pass as true.
            if (TEleSteelCol.m_chHBranchNum > 0)
                DrawColDensity(orgH1, orgH2, (short)TEleSteelCol.m_chHBranchNum, (sbyte)TGsGlobal.mTomm(dis), false, sDensityNumber, mtc, x, y, z + 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", true);
            if (TEleSteelCol.m_chBBranchNum > 0)
                DrawColDensity(orgB1, orgB2, (short)TEleSteelCol.m_chBBranchNum, (sbyte)TGsGlobal.mTomm(dis), false, sDensityNumber, mtc, x, y, z - 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", false);

            //底部密放的箍筋包括第一根箍筋
            z = 0.18f; // 第一根待密放的箍筋起始位置

            // The inclusive bound draws iDensity1 + 1 hoops starting at 0.18 m. With 5 this places
            // hoops at 0.18 through 0.68 m.
            for (iii = 0; iii <= iDensity1; iii++)
            {
                pCreate = Draw3DColCloseDensity(mtc, x, y, z, length, width, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋");
                if (TEleSteelCol.m_chHBranchNum > 0)
                    DrawColDensity(orgH1, orgH2, (short)TEleSteelCol.m_chHBranchNum, diameter, true, sDensityNumber, mtc, x, y, z + 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", true);
                if (TEleSteelCol.m_chBBranchNum > 0)
                    DrawColDensity(orgB1, orgB2, (short)TEleSteelCol.m_chBBranchNum, diameter, true, sDensityNumber, mtc, x, y, z - 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", false);

                z = z + sDensityInterval * 0.001f;
            }

            //底部非加密区的最后一根密放箍筋位置
            float tempZ = z - sDensityInterval * 0.001f;

            //==================================================

            //顶部加密区域

            h = 0.001f * TEleSteelCol.m_oJMRange; //加密区长度
            // The top zone is capped at half the length and counted from 0.05 m below the top,
            // with at least 2 steps. A 0.5 m zone gives (int)(4.5 + 0.99) = 5.
            if (h > height * 0.5f) h = height * 0.5f;
            int iDensity2 = (int)((h - 0.05f) / (sDensityInterval * 0.001f) + 0.99f);
            if (iDensity2 < 2) iDensity2 = 2; //计算顶部加密区应该放多少根箍筋    
            int iTailDensity = iDensity2;
            z = height - 0.05f;

            // Hoops are placed downward from 0.05 m below the top; with a 3 m column they fall at
            // 2.95 through 2.45 m.
            for (iii = 0; iii <= iDensity2; iii++)
            {
                pCreate = Draw3DColCloseDensity(mtc, x, y, z, length, width, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋");
                if (TEleSteelCol.m_chHBranchNum > 0)
                    DrawColDensity(orgH1, orgH2, (short)TEleSteelCol.m_chHBranchNum, diameter, true, sDensityNumber, mtc, x, y, z + 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", true);
                if (TEleSteelCol.m_chBBranchNum > 0)
                    DrawColDensity(orgB1, orgB2, (short)TEleSteelCol.m_chBBranchNum, diameter, true, sDensityNumber, mtc, x, y, z - 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", false);

                z = z - sDensityInterval * 0.001f;

                // The loop stops early once the next hoop would come within one spacing of
                // mid-height, so the top zone never reaches the column's lower half.
                if ((z - 0.5f * height) < sDensityInterval * 0.001f) break; //保证中间能够放得下至少一根箍筋
            }

            //中间过渡区域
            float tempZ2 = z;
            // midZ is the centre of the gap between the two dense zones. With 0.68 and 2.35 plus
            // the 0.1 m step it is 1.565 m.
            float midZ = 0.5f * (tempZ + tempZ2 + sDensityInterval * 0.001f);
            // The middle length is taken from the top zone's clamped h. For 3 m and h = 0.5 it is
            // 3 - 1.0 - 0.18 = 1.82 m, and the middle zone is only drawn if this exceeds one
            // middle spacing.
            h = height - h * 2 - 0.18f;
            if (h > 0.001f * cDensityInterval)
            {
                // Middle hoops switch to the bar type of the second density cell.
                pBarType = GetRebarBarType(cDensityType, cDensityNumber);

                // Here 1.82 / 0.2 gives 9, minus 1 gives 8 hoops, with at least one.
                pp = (int)(h / (0.001f * cDensityInterval)) - 1; //计算断点个数
                if (pp < 1) pp = 1;
                for (iii = 0; iii < pp; iii++)
                {
                    // The hoops are spread symmetrically about midZ. In the example they run from
                    // 1.565 - 0.7 = 0.865 up to 2.265 m in 0.2 m steps.
                    z = midZ - 0.5f * (pp - 1) * (0.001f * cDensityInterval) + 0.001f * cDensityInterval * iii;
                    pCreate = Draw3DColCloseDensity(mtc, x, y, z, length, width, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋");
                    if (TEleSteelCol.m_chHBranchNum > 0)
                        DrawColDensity(orgH1, orgH2, (short)TEleSteelCol.m_chHBranchNum, diameter, true, cDensityNumber, mtc, x, y, z + 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", true);
                    if (TEleSteelCol.m_chBBranchNum > 0)
                        DrawColDensity(orgB1, orgB2, (short)TEleSteelCol.m_chBBranchNum, diameter, true, cDensityNumber, mtc, x, y, z - 0.5f * sDensitySteelDiam * 0.001f, pEle, m_activeUIDocument.Document, pBarType, "箍筋", "箍筋", false);
                }
            }

            #endregion

            #region 画角部钢筋
            //角筋端部套筒

            number = 0;
            type = 3;
            diameter = 12;

            // The corner bar setting is parsed again because number, type and diameter were
            // overwritten for the hoops.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sCornerSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            cornerSteelDiam = GetSteelDiam(diameter, 3);

            pBarType = GetRebarBarType(type, diameter); //长边端部外侧放钢筋端部套筒

            float cutLength;
            // The end length depends only on bar diameter: 0.144 m up to 12, 0.159 m up to 14, and
            // 0.174 m above that.
            if (diameter <= 12) //锚拉长度
                cutLength = 0.144f;
            else if (diameter <= 14)
                cutLength = 0.159f;
            else
                cutLength = 0.174f;

            // The part of that end length left over after the bottom projection is the threaded
            // length. For diameter 16 and a 0.02 m projection it is 0.154 m, and it is clamped at
            // zero.
            float coverCutLength = cutLength - TEleSteelCol.m_fDownLen;
            if (coverCutLength < 0) coverCutLength = 0; //一端车丝长度

            // From here on length and width are bar-centre spans again, not hoop outlines.
            length = fSizeWidth - protect * 2;
            width = fSizeHeight - protect * 2;

            float Pt0x, Pt0y, Pt1;
            x = -0.5f * length;
            y = -0.5f * width;
            // Every vertical bar runs straight up at a fixed (x, y), from the bottom projection
            // height to the column length plus the top projection.
            z = TEleSteelCol.m_fDownLen;
            Pt0x = x;
            Pt0y = y;
            Pt1 = height + TEleSteelCol.m_fUpLen;
            // Create_reber_Byline may return null; each parameter write below checks for that and
            // for a missing parameter, and skips silently.
            pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "角筋", "角筋");
            if (pCreate != null && coverCutLength > 0.001f)
            {
                // The named parameters record the threaded length at one end and the top
                // projection at the other, both as text through mTomm. Each is written only when
                // it exceeds 0.001.
                Parameter texPara = pCreate.LookupParameter("左分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
            }

            if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("右分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
            }

            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("备注");
                if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
            }

            if (rightFace != null && tempSocketFS != null)
            {
                // Sockets are placed at the corner bar position, 0.04 m below the end length,
                // hosted on the face matching that corner and oriented along that face's axis.
                FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, rightFace, mtc.BasisX, tempSocketFS, "套筒组件");

                // Only the first two corner sockets are stored in m_pTTs. Because the array was
                // cleared at the start, these checks pass on every run that reaches them.
                if (TEleSteelCol.m_pTTs[0] == null)
                    TEleSteelCol.m_pTTs[0] = pPre;
            }



            x = 0.5f * length;
            y = -0.5f * width;
            Pt0x = x;
            Pt0y = y;
            pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "角筋", "角筋");
            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("左分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
            }
            if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("右分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
            }

            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("备注");
                if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));

            }

            if (rightFace != null && tempSocketFS != null)
            {
                FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, rightFace, mtc.BasisX, tempSocketFS, "套筒组件");

                if (TEleSteelCol.m_pTTs[1] == null)

                    TEleSteelCol.m_pTTs[1] = pPre;
            }


            x = 0.5f * length;
            y = 0.5f * width;
            Pt0x = x; Pt0y = y;
            pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "角筋", "角筋");
            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("左分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
            }
            if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("右分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
            }

            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("备注");
                if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
            }

            // The third and fourth corner sockets use the back face with +BasisY and the down face
            // with -BasisY, and they are not recorded.
            if (backFace != null && tempSocketFS != null)
            {
                FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, backFace, mtc.BasisY, tempSocketFS, "套筒组件");
            }


            x = -0.5f * length;
            y = 0.5f * width;
            Pt0x = x; Pt0y = y;
            pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "角筋", "角筋");
            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("左分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
            }
            if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("右分割线");
                if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
            }

            if (pCreate != null && coverCutLength > 0.001f)
            {
                Parameter texPara = pCreate.LookupParameter("备注");
                if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
            }
            if (downFace != null && tempSocketFS != null)
            {
                FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, downFace, -mtc.BasisY, tempSocketFS, "套筒组件");
            }
            #endregion

            #region 画Y轴方向中筋

            //新的配筋策略 2014.09.10
            number = 0;
            type = 3;
            diameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sBSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            // The B-edge bar count is kept because the support-nut offset at the end depends on
            // whether it is odd.
            sbyte BSteelNumber = number;//搬到年这里用于内建件

            if (number >= 1)
            {
                float BSteelDiam = GetSteelDiam(diameter, 3);
                pBarType = GetRebarBarType(type, diameter);
                length = fSizeWidth - protect * 2;
                for (iii = 1; iii <= number; iii++)
                {
                    // B-edge bars are spaced evenly between the corner bars. With 3 bars over 0.44
                    // m they sit 0.11 m apart, and an odd count always puts one bar at x = 0.
                    x = -0.5f * fSizeWidth + protect + length / (number + 1) * iii;
                    // The y position moves the bar centre so that its outer edge lines up with the
                    // corner bar's outer edge, whatever the two diameters.
                    y = -0.5f * fSizeHeight + protect - 0.5f * cornerSteelDiam * 0.001f + 0.5f * BSteelDiam * 0.001f;
                    z = TEleSteelCol.m_fDownLen;
                    Pt0x = x;
                    Pt0y = y;
                    Pt1 = height + TEleSteelCol.m_fUpLen;
                    // B-edge bars pass mtc.BasisX as the direction argument, while corner and
                    // H-edge bars pass BasisY.
                    pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisX, m_activeUIDocument.Document, pShape, pBarType, null, null, "B边中筋", "B边中筋");
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("左分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
                    }
                    if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("右分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
                    }
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("备注");
                        if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
                    }
                    if (rightFace != null && tempSocketFS != null)
                    {
                        FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, rightFace, mtc.BasisX, tempSocketFS, "套筒组件");
                    }

                    // The opposite B-edge bar mirrors y through the section centre and gets its
                    // socket on the left face instead of the right.
                    y = -(-0.5f * fSizeHeight + protect - 0.5f * cornerSteelDiam * 0.001f + 0.5f * BSteelDiam * 0.001f);
                    Pt0y = y;
                    pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisX, m_activeUIDocument.Document, pShape, pBarType, null, null, "B边中筋", "B边中筋");
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("左分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
                    }
                    if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("右分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
                    }
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("备注");
                        if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
                    }
                    if (leftFace != null && tempSocketFS != null)
                    {
                        FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, leftFace, -mtc.BasisX, tempSocketFS, "套筒组件");
                    }
                }
            }


            #endregion

            #region 画X轴方向中筋

            number = 0; type = 3; diameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sHSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    sbyte sType = pCell.GetCellType();
                    if (8 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.Steel.number;
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                    else if (16 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        diameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    }
                    else if (30 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    }
                    else if (32 == sType)
                    {
                        number = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        type = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        diameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    }
                }
            }

            sbyte HSteelNumber = number;//搬到年这里用于内建件

            if (number >= 1)
            {
                float HSteelDiam = GetSteelDiam(diameter, 3);
                pBarType = GetRebarBarType(type, diameter);
                width = fSizeHeight - protect * 2;
                for (iii = 1; iii <= number; iii++)
                {
                    // H-edge bars mirror the B-edge layout with the axes swapped: evenly spaced
                    // along y, with x aligned to the corner bars' outer edge.
                    x = -0.5f * fSizeWidth + protect - 0.5f * cornerSteelDiam * 0.001f + 0.5f * HSteelDiam * 0.001f;
                    y = -0.5f * fSizeHeight + protect + width / (number + 1) * iii;
                    z = TEleSteelCol.m_fDownLen;
                    Pt0x = x;
                    Pt0y = y;
                    Pt1 = height + TEleSteelCol.m_fUpLen;
                    pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "H边中筋", "H边中筋");
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("左分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
                    }
                    if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("右分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
                    }
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("备注");
                        if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
                    }
                    if (downFace != null && tempSocketFS != null)
                    {
                        FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, downFace, -mtc.BasisY, tempSocketFS, "套筒组件");
                    }

                    // The mirrored H-edge bar negates x, and its socket goes on the back face
                    // instead of the down face.
                    x = -(-0.5f * fSizeWidth + protect - 0.5f * cornerSteelDiam * 0.001f + 0.5f * HSteelDiam * 0.001f);
                    Pt0x = x;
                    pCreate = Create_reber_Byline(mtc, x, y, z, Pt0x, Pt0y, Pt1, pEle, mtc.BasisY, m_activeUIDocument.Document, pShape, pBarType, null, null, "H边中筋", "H边中筋");
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("左分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(coverCutLength) + "");
                    }
                    if (pCreate != null && TEleSteelCol.m_fUpLen > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("右分割线");
                        if (texPara != null) texPara.Set(TGsGlobal.mTomm(TEleSteelCol.m_fUpLen) + "");
                    }
                    if (pCreate != null && coverCutLength > 0.001f)
                    {
                        Parameter texPara = pCreate.LookupParameter("备注");
                        if (texPara != null) texPara.Set("一端车丝长度" + TGsGlobal.mTomm(coverCutLength));
                    }
                    if (backFace != null && tempSocketFS != null)
                    {
                        FamilyInstance pPre = AddBuildIn(mtc, x, y, cutLength - 0.04f, backFace, mtc.BasisY, tempSocketFS, "套筒组件");
                    }
                }
            }

            #endregion

            #region 吊件

            // The axes come from the instance transform, so hangers and nuts follow the column's
            // placed orientation.
            XYZ orgX = mtc.BasisX;
            XYZ orgY = mtc.BasisY; //整个构件反向后，需要计算的坐标轴方向也发生变化  2014.09.11

            if (topFace != null && tempPMJ1P != null)
            {
                // Two hangers are placed on the top face at height, 0.1 m either side of the
                // centre along y. They are stored in m_pMJ1s[0] and [1].
                TEleSteelCol.m_pMJ1s[0] = AddBuildIn(mtc, 0, 0.1f, height, topFace, orgX, tempPMJ1P, "吊件");
                TEleSteelCol.m_pMJ1s[1] = AddBuildIn(mtc, 0, -0.1f, height, topFace, orgX, tempPMJ1P, "吊件");
            }
            #endregion

            #region 临时支撑预埋螺母

            if (rightFace != null && tempPMJ2P != null)
            {
                // The lower nut sits half a spacing below the last bottom dense hoop counted from
                // 0.08 m. With 5 hoops at 0.1 m that is 0.08 + 0.5 - 0.05 = 0.53 m.
                float QDHposH = 0.08f + sDensityInterval * 0.001f * iHeadDensity - 0.5f * sDensityInterval * 0.001f; //第一根加密箍筋的位置

                float posY = 0;
                // With an odd B-edge count a bar lies on the centreline, so the nut is shifted
                // 0.05 m off centre.
                if (BSteelNumber % 2 != 0)
                    posY = posY + 0.05f;
                TEleSteelCol.m_pMJ2s[0] = AddBuildIn(mtc, posY, -0.5f * fSizeHeight, QDHposH, rightFace, orgX, tempPMJ2P, "零时支撑预埋螺母");

                // The upper nut mirrors this from the top. With 5 at 0.1 m on a 3 m column it sits
                // at 3 - 0.5 = 2.5 m.
                QDHposH = height - (0.05f + sDensityInterval * 0.001f * iTailDensity - 0.5f * sDensityInterval * 0.001f); //第一根加密箍筋的位置
                TEleSteelCol.m_pMJ2s[1] = AddBuildIn(mtc, posY, -0.5f * fSizeHeight, QDHposH, rightFace, orgX, tempPMJ2P, "零时支撑预埋螺母");
            }

            // The down-face nuts use the H-edge count for the same offset and fill m_pMJ2s[2] and
            // [3].
            if (downFace != null && tempPMJ2P != null)
            {
                float QDHposH = 0.08f + sDensityInterval * 0.001f * iHeadDensity - 0.5f * sDensityInterval * 0.001f; //第一根加密箍筋的位置

                float posY = 0;
                if (HSteelNumber % 2 != 0)
                    posY = posY + 0.05f;

                TEleSteelCol.m_pMJ2s[2] = AddBuildIn(mtc, -0.5f * fSizeWidth, posY, QDHposH, downFace, orgY, tempPMJ2P, "零时支撑预埋螺母");

                QDHposH = height - (0.05f + sDensityInterval * 0.001f * iTailDensity - 0.5f * sDensityInterval * 0.001f); //第一根加密箍筋的位置

                TEleSteelCol.m_pMJ2s[3] = AddBuildIn(mtc, -0.5f * fSizeWidth, posY, QDHposH, downFace, orgY, tempPMJ2P, "零时支撑预埋螺母");
            }
            #endregion
        }
    }
}

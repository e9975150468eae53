/*
 * Generates the reinforcement and lifting embeds for a precast parapet wall that joins a corner
 * slab, working in the instance's local frame in metres. Sizes are read first, and the element's
 * existing bars and embeds are deleted. Bar diameters and spacings are parsed from the three
 * density strings held on TEleSteelParapetWall, and that class's static slot arrays are refilled
 * with selected bars and embeds. The first wall-width stretch of the length gets extra bars that
 * run 0.14 m past one face. GetPrecastParapetWallFace finds the top face that hosts the embeds.
 * Draw3DWallPullSteelForMaxIntervalForVert places tie bars along a row, one at every fourth
 * vertical-bar position or wherever the gap would exceed the allowed spacing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Windows.Forms;

using PrivoNia;

namespace PrivoNia
{
    /// <summary>
    /// 图元组操作类
    /// </summary>
    public partial class TGraphGroup: TGraph
    {
        /// <summary>
        /// 女儿墙与角部板构造钢筋
        /// </summary>
        /// <param name="pEle">女儿墙预制件实例</param>
        public void SteelParapetWallForCornerSlab(Element pEle)
        {
            // The cast throws InvalidCastException unless pEle is a FamilyInstance; the transform
            // and mirror flag used later depend on it.
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            //构件大小
            float fWidth = 0.0f;
            float height = 0.0F;
            float fLength = 0.0f;
            // Width, height and length come back in metres; on failure the method returns before
            // anything is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pEle,
                ref fWidth, ref height, ref fLength))//单位:米
            {

                return;
            }

            // DelSteelOnPrecast takes a list, so the single element is wrapped, deleted from and
            // the list cleared; bars and embeds are removed before new ones are made so a rerun
            // does not stack a second set.
            TLinkedList <Element> pTemp=new TLinkedList<Element>();
            pTemp.AddLast(pEle);
            this.DelSteelOnPrecast(pTemp);//先删除钢筋
            pTemp.Clear();
            this.DelBuildInOnPrecast(pEle, null);//先删除埋件            

            //获取构件矩阵
            Transform pFamilyTrans = pFamilyInstance.GetTransform();

            int i;
            // The slot arrays are static and shared, so every slot is nulled first; slots this run
            // does not fill stay null, and the null test on m_pM2s further down depends on that.
            for (i = 0; i < TEleSteelParapetWall.m_pTTs.Length; i++) { TEleSteelParapetWall.m_pTTs[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pM1s.Length; i++) { TEleSteelParapetWall.m_pM1s[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; i++) { TEleSteelParapetWall.m_pM2s[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pM3s.Length; i++) { TEleSteelParapetWall.m_pM3s[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pVertSteels.Length; i++) { TEleSteelParapetWall.m_pVertSteels[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pHornSteels.Length; i++) { TEleSteelParapetWall.m_pHornSteels[i] = null; }
            for (i = 0; i < TEleSteelParapetWall.m_pPullSteels.Length; i++) { TEleSteelParapetWall.m_pPullSteels[i] = null; }


            // The support symbol is looked up only when a family name is set; if it stays null, no
            // lifting embeds are placed.
            FamilySymbol pPreEmbed1 = null;
            if (TEleSteelParapetWall.m_bSupportFamilyName != null && TEleSteelParapetWall.m_bSupportFamilyName.Length > 0)
            {
                pPreEmbed1 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel
                    , TEleSteelParapetWall.m_bSupportFamilyName, TEleSteelParapetWall.m_bSupportName);
            }
            if (TEleSteelParapetWall.m_bSocketFamilyName != null 
                && TEleSteelParapetWall.m_bSocketFamilyName.Length > 0)
            {
                TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel
                    , TEleSteelParapetWall.m_bSocketFamilyName,
                    TEleSteelParapetWall.m_bSocketName);
            }


            Face pWallBottomFace, pWallTopFace;
            Face pWallLateralFace;
            pWallBottomFace = pWallTopFace = pWallLateralFace = null;

            // The bounding box is centred on the instance origin in plan and runs from 0 to the
            // height vertically.
            float minx = -0.5f * fWidth;
            float maxx = 0.5f * fWidth;
            float miny = -0.5f * fLength;
            float maxy = 0.5f * fLength;
            float minz = 0.00f;
            float maxz = height;
            // The length range goes into the X bounds and the width range into the Y bounds; the
            // boolean result is not checked, so any of the three faces may still be null
            // afterwards.
            GetPrecastParapetWallFace(pEle,
                pFamilyTrans,
                miny, maxy,
                minx, maxx,
                minz, maxz,
                ref pWallBottomFace, ref pWallTopFace, ref pWallLateralFace);

             

            XYZ pBasisXY = pFamilyTrans.BasisX;//女儿墙主箍筋横向方向
            // Takes a fifth of the length and rounds it to the nearest 0.1 m: a 3.0 m wall gives
            // 0.6 → 6 + 0.5 → 6 → 0.6 m, and a 2.7 m wall gives 0.54 → 5.9 → 5 → 0.5 m.
            float fExplantDist = (int)(fLength / 5 * 1000 / 100 + 0.5f) * 100 * 0.001f;
            // The embeds need a host face and a symbol; without both, m_pM2s keeps all nulls and
            // the loop after this block sets nothing.
            if (pWallTopFace != null
                && pPreEmbed1 != null)
            {//预埋吊装件120厚
                // Two pairs of embeds sit on the top face, each pair 0.120 m apart, inset
                // fExplantDist from each end of the length and 0.010 m off-centre across the
                // width.
                TEleSteelParapetWall.m_pM2s[0] = this.AddBuildIn(pFamilyTrans,
                 -0.5f * fLength + fExplantDist, -0.010f, height,
                 pWallTopFace, pBasisXY, pPreEmbed1, "脱模吊装用埋件");

                TEleSteelParapetWall.m_pM2s[1] = this.AddBuildIn(pFamilyTrans,
                 -0.5f * fLength + fExplantDist + 0.120f, -0.010f, height,
                      pWallTopFace, pBasisXY, pPreEmbed1, "脱模吊装用埋件");


                //预埋吊装件120厚
                TEleSteelParapetWall.m_pM2s[2] = this.AddBuildIn(pFamilyTrans,
                 0.5f * fLength - fExplantDist, -0.010f, height,
                      pWallTopFace, pBasisXY, pPreEmbed1, "脱模吊装用埋件");

                TEleSteelParapetWall.m_pM2s[3] = this.AddBuildIn(pFamilyTrans,
                 0.5f * fLength - fExplantDist - 0.120f, -0.010f, height,
                      pWallTopFace, pBasisXY, pPreEmbed1, "脱模吊装用埋件");
            }

            // Each embed that was placed gets its "h" parameter set to 0.1 m, converted to feet as
            // the Revit API expects.
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; i++)
            {
                if (TEleSteelParapetWall.m_pM2s[i] != null)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pM2s[i], "h", PrivoNia.Utils.mToFeet(Convert.ToDouble(0.100f)));
                }
            }

            //次钢筋为垂直分布筋
            short iMatrix = 0x02;
            // pCellData, pAppData and iMatrix are reused by all three TransDensity calls; only
            // pCellData's type is checked before reading the parsed values.
            TCell pCellData;
            TCell pAppData = null; pCellData=null;short inumInRow=200;
            sbyte diameter = 6, type = 3;
            // When parsing fails or the cell is not a bar distribution, the defaults stay: 6 mm,
            // 200 mm spacing, type 3.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel,
                 ref pCellData, ref pAppData, ref iMatrix))
            {
                if (pCellData != null && pCellData.GetCellType() == CellType.cdSteelBarDist)
                {
                    // SizeToStates loads the parsed cell into TGsGlobal.WStates.Parameter.Density,
                    // which the next three lines read back.
                    pCellData.SizeToStates();
                    diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    inumInRow = TGsGlobal.WStates.Parameter.Density.interval;
                    type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The returned diameter is in millimetres; later offsets multiply it by 0.001.
            float fDiamForVert = this.GetSteelDiam(diameter, 3);

            //次钢筋为水平分布筋
            short inumInRow2 = 200;
            sbyte diameter2 = 6, type2 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel,
                 ref pCellData, ref pAppData, ref iMatrix))
            {
                if (pCellData != null && pCellData.GetCellType() == CellType.cdSteelBarDist)//这里是配筋
                {
                    pCellData.SizeToStates();
                    diameter2 = TGsGlobal.WStates.Parameter.Density.diameter;
                    inumInRow2 = TGsGlobal.WStates.Parameter.Density.interval;
                    type2 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fDiamForHorn = this.GetSteelDiam(diameter2, 3);


            //拉接筋
            short inumInRow3 = 800;           
            // The tie spacing defaults to 800 mm. Below it is turned into fPullInt, the greatest
            // run between ties.
            sbyte diameter3 = 6, type3 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabPullSteel,
                 ref pCellData, ref pAppData, ref iMatrix))
            {
                if (pCellData != null && pCellData.GetCellType() == CellType.cdSteelBarDist)
                {
                    pCellData.SizeToStates();
                    diameter3 = TGsGlobal.WStates.Parameter.Density.diameter;
                    inumInRow3 = TGsGlobal.WStates.Parameter.Density.interval;
                    type3 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fDiamForPull = this.GetSteelDiam(diameter3, 3);
            float y, y1, y2, z, z0, z1, x0, x1, tempB1, tempB2;
            #region （1）	生成水平分布钢筋1,2

            // The same bar shape "01" is used for every bar created here, whether distribution bar
            // or tie.
            RebarShape pBarShape = TGsGlobal.GetReBarShape(this.m_activeUIDocument.Document, "01");
            Rebar pRebar;
            // This is how far the corner-slab bars project past the +Y face of the wall.
            float fPullLength = 0.14000002f;


            //起点终点直接添加
            tempB1 = -0.5f * fWidth; tempB2 = 0.5f * fWidth; z = height;
            // Bars that cross the width stop 0.02 m inside each face.
            y1 = tempB1 + 0.02f;
            y2 = tempB2 - 0.02f;

            // Bar centres are set in by cover plus half of each crossing bar: with 6 mm bars z0 =
            // 0.03 + 0.003 + 0.003 = 0.036 m and z1 = height − 0.046 m.
            z0 = 0.03f + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForHorn * 0.001f;
            z1 = z - 0.040f - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForHorn * 0.001f;

            #region 脱模用底部钢筋,垂直的
            // The spacing for this row is fixed at 200 mm, overriding any parsed value. pCutLen is
            // the length that remains after the first wall-width corner stretch.
            inumInRow = 200;
            float pCutLen = fLength - fWidth;
            // Subtracting 0.001 before truncating keeps an exact fit from adding a bar: pCutLen
            // 2.8 m gives 14 − 0.001 → 13 bars; anything shorter than one spacing still gets 1.
            int iNum = (int)(pCutLen / (inumInRow * 0.001f) - 0.001f);
            if (iNum < 1) { iNum = 1; }

            // All vertical-group bars use the type and diameter parsed from the vertical density
            // string, even though the spacing is fixed.
            RebarBarType pBarType1 = this.GetRebarBarType(type, diameter);


            for (i = 0; i < iNum; i++)
            {
                // Positions are centred on 0.5·(W − 0.08) and step down by the spacing: with W 0.2
                // m and 13 bars, y runs from 0.06 + 1.2 = 1.26 m down to 0.06 m.
                y = 0.5f * (fWidth - 0.04f - 0.04f) + 0.5f * (iNum - 1) * inumInRow * 0.001f - i * inumInRow * 0.001f;
                // Each position gets a matching pair of bars, one near the bottom at z0 and one
                // near the top at z1, both running along BasisX.
                pRebar = Create_reber_Byline(pFamilyTrans,
                  y, y1, z0,
                  y, y2, z0,
                   pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2");

                pRebar = Create_reber_Byline(pFamilyTrans,
                  y, y1, z1,
                  y, y2, z1,
                   pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2");
                // On the last pass pRebar holds the upper bar, and that bar is kept as slot 0.
                if (i == iNum - 1)
                {
                    TEleSteelParapetWall.m_pVertSteels[0] = pRebar;
                }
            }

            //填充钢筋
            y = 0.5f * fLength - 0.04f;
            // One more pair is set 0.04 m from the +length end, beyond the evenly spaced row.
            pRebar = Create_reber_Byline(pFamilyTrans,
             y, y1, z0,
             y, y2, z0,
                pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2");
            pRebar = Create_reber_Byline(pFamilyTrans,
              y, y1, z1,
              y, y2, z1,
               pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2");
            #endregion
            #region 脱模用顶部钢筋,垂直的


            // In the corner stretch the bars run 0.12 m past the +Y face instead of stopping 0.02
            // m inside it.
            y2 = 0.5f * fWidth + fPullLength - 0.02f;

            // Three positions cover the corner stretch: 0.04 m in from the −length end, at half
            // the width, and at width − 0.04 m. All of them are numbered "2a".
            y = -0.5f * fLength + 0.04f;
            pRebar = Create_reber_Byline(pFamilyTrans,
                 y, y1, z0,
                 y, y2, z0,
                    pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");
            pRebar = Create_reber_Byline(pFamilyTrans,
              y, y1, z1,
              y, y2, z1,
               pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");
            // The upper bar at the first corner position is kept as slot 1.
            TEleSteelParapetWall.m_pVertSteels[1] = pRebar;

            y = -0.5f * fLength + 0.5f * fWidth;
            pRebar = Create_reber_Byline(pFamilyTrans,
                y, y1, z0,
                y, y2, z0,
                   pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");
            pRebar = Create_reber_Byline(pFamilyTrans,
              y, y1, z1,
              y, y2, z1,
               pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");

            y = -0.5f * fLength + fWidth - 0.04f;
            pRebar = Create_reber_Byline(pFamilyTrans,
                y, y1, z0,
                y, y2, z0,
                   pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");
            pRebar = Create_reber_Byline(pFamilyTrans,
              y, y1, z1,
              y, y2, z1,
               pEle, pFamilyTrans.BasisX, this.m_activeUIDocument.Document, pBarShape, pBarType1, null, null, "垂直分布筋", "2a");

            #endregion






            #region 垂直水平分布钢筋
            //垂直水平分布钢筋            
            z0 = 0.03f;
            // The horizontal bars use plain cover, 0.03 m at the bottom and 0.04 m at the top,
            // with no diameter offset.
            z1 = z - 0.04f;
            // x0 to x1 spans only the corner stretch, inset 0.02 m at both ends; x1 is widened to
            // the full length further down.
            x0 = -0.5f * fLength + 0.02f;
            x1 = -0.5f * fLength + fWidth - 0.02f;
            // Counted across the width less 0.08 m: for a 0.2 m wall at 200 mm this gives 0.6 −
            // 0.001 → 0, clamped to 1 bar.
            int iNum2 = (int)((tempB2 - tempB1 - 0.08f) / (inumInRow2 * 0.001f) - 0.001f);
            if (iNum2 < 1) { iNum2 = 1; }
            // The tie spacing is converted from millimetres to metres; 800 gives 0.8 m.
            float fPullInt = inumInRow3 * 0.001f;
            RebarBarType pBarType2 = this.GetRebarBarType(type2, diameter2);
            RebarBarType pBarType3 = this.GetRebarBarType(type3, diameter3);
            //加上水平钢筋到直筋相交位置的高度
            float fTempB3 = 0.5f * z - 0.03f + 0.5f * fDiamForHorn * 0.001f;
            float fTempB4 = 0.5f * z - 0.04f + 0.5f * fDiamForHorn * 0.001f;
            // This is the gap that sits equally at each end of the vertical row: 2.8 m with 13
            // bars at 0.2 m gives (2.8 − 2.4) / 2 = 0.2 m.
            float fEdgeInterval = (pCutLen - (iNum - 1) * 0.001f * inumInRow) / 2;

            // This pair lies 0.10 m beyond the +Y face, inside the projecting corner bars, and
            // spans only the corner stretch.
            y1 = y2 = 0.5f * fWidth + fPullLength - 0.04f;
            pRebar = Create_reber_Byline(pFamilyTrans,
             x0, y1, z0,
             x1, y1, z0,
                pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "2");
            pRebar = Create_reber_Byline(pFamilyTrans,
             x0, y1, z1,
             x1, y1, z1,
                pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "2");

            #region 给筋
            // pRebar is the upper bar of that pair, kept as slot 1.
            TEleSteelParapetWall.m_pHornSteels[1] = pRebar;
            //次要分布筋
            pRebar = Draw3DWallPullSteelForVert(pFamilyTrans, -0.5f * fLength + 0.04f, y1, 0.5f * z, fTempB3, fTempB4,
                fDiamForVert, fDiamForHorn, fDiamForPull,
                       pEle, pFamilyTrans.BasisX - pFamilyTrans.BasisY,
                          this.m_activeUIDocument.Document,
                        pBarShape, pBarType3, null, null, "拉筋", "3", 5, false, false);
            pRebar = Draw3DWallPullSteelForVert(pFamilyTrans, -0.5f * fLength + 0.5f * fWidth, y1, 0.5f * z, fTempB3, fTempB4,
                fDiamForVert, fDiamForHorn, fDiamForPull,
                       pEle, pFamilyTrans.BasisX - pFamilyTrans.BasisY,
                          this.m_activeUIDocument.Document,
                        pBarShape, pBarType3, null, null, "拉筋", "3", 5, false, false);
            pRebar = Draw3DWallPullSteelForVert(pFamilyTrans, -0.5f * fLength + fWidth - 0.04f, y1, 0.5f * z, fTempB3, fTempB4,
                fDiamForVert, fDiamForHorn, fDiamForPull,
                       pEle, pFamilyTrans.BasisX - pFamilyTrans.BasisY,
                          this.m_activeUIDocument.Document,
                        pBarShape, pBarType3, null, null, "拉筋", "3", 5, false, false);
            #endregion
            #region 脱模钢筋
            // From here on x1 runs to 0.02 m short of the +length end. This pair, and every
            // horizontal bar after it, spans the whole length.
            y1 = y2 = tempB2 - 0.04f;
            x1 = 0.5f * fLength - 0.02f;
            pRebar = Create_reber_Byline(pFamilyTrans,
             x0, y1, z0,
             x1, y1, z0,
                pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");
            pRebar = Create_reber_Byline(pFamilyTrans,
             x0, y1, z1,
             x1, y1, z1,
                pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");

            // bInitAddPull is false here, so no tie goes in the end gaps. iMidNum equal to iNum
            // sends every position through the first loop. fX0 equals the vertical row's centre,
            // so the ties line up with those bars.
            this.Draw3DWallPullSteelForMaxIntervalForVert(pFamilyTrans,
                y1, 0.5f * z, fTempB3, fTempB4, fEdgeInterval,
             iNum, fPullInt, fDiamForVert, inumInRow, fDiamForHorn, fDiamForPull,
             pEle, pBarShape, pBarType3, "拉筋", "3", 5, false, -1, false, iNum,
             0.5f * (fWidth - 0.04f - 0.04f));


            #endregion

            // The interior horizontal bars are centred on the wall's mid-width and spaced by the
            // parsed horizontal spacing.
            for (i = 0; i < iNum2; i++)
            {
                // With iNum2 bars, y runs from +0.5·(iNum2 − 1)·s down to −0.5·(iNum2 − 1)·s; for
                // a single bar that is 0.
                y1 = y2 = 0.5f * (tempB1 + tempB2) + 0.5f * (iNum2 - 1) * inumInRow2 * 0.001f - i * inumInRow2 * 0.001f;
                pRebar = Create_reber_Byline(pFamilyTrans,
                 x0, y1, z0,
                  x1, y1, z0,
                     pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");
                pRebar = Create_reber_Byline(pFamilyTrans,
                x0, y1, z1,
                 x1, y1, z1,
                    pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");

                // In the interior rows bInitAddPull is true, so a tie is also placed fEdgeInterval
                // beyond the first vertical bar.
                this.Draw3DWallPullSteelForMaxIntervalForVert(pFamilyTrans,
                 y1, 0.5f * z, fTempB3, fTempB4, fEdgeInterval,
                 iNum, fPullInt, fDiamForVert, inumInRow, fDiamForHorn, fDiamForPull,
                 pEle, pBarShape, pBarType3, "拉筋", "3", 5, false, -1, true, iNum,
                 0.5f*(fWidth - 0.04f - 0.04f));
            }

            // This pair sits 0.04 m inside the −Y face and spans the full length.
            y1 = y2 = tempB1 + 0.04f;
            pRebar = Create_reber_Byline(pFamilyTrans,
              x0, y1, z0,
               x1, y1, z0,
                  pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");
            pRebar = Create_reber_Byline(pFamilyTrans,
            x0, y1, z1,
             x1, y1, z1,
                pEle, pFamilyTrans.BasisY, this.m_activeUIDocument.Document, pBarShape, pBarType2, null, null, "水平分布筋", "1");

            #region 给筋
            // The upper bar near the −Y face is kept as slot 0.
            TEleSteelParapetWall.m_pHornSteels[0] = pRebar;
            //次要分布筋
            pRebar = Draw3DWallPullSteelForVert(pFamilyTrans, -0.5f * fLength + 0.04f, y1, 0.5f * z, fTempB3, fTempB4,
                fDiamForVert, fDiamForHorn, fDiamForPull,
                       pEle, pFamilyTrans.BasisX - pFamilyTrans.BasisY,
                          this.m_activeUIDocument.Document,
                        pBarShape, pBarType3, null, null, "拉筋", "3", 5, false, false);
            // iPullNum 0 means the first tie this row draws in its first loop is kept in
            // m_pPullSteels[0].
            this.Draw3DWallPullSteelForMaxIntervalForVert(pFamilyTrans,
                y1, 0.5f * z, fTempB3, fTempB4, fEdgeInterval,
                 iNum, fPullInt, fDiamForVert, inumInRow, fDiamForHorn, fDiamForPull,
                 pEle, pBarShape, pBarType3, "拉筋", "3", 5, false, 0, false, iNum,
                 0.5f * (fWidth - 0.04f - 0.04f));
            #endregion
            #endregion
            #endregion
        }


        /// <summary>
        /// 获取预制件女儿墙的指定面
        /// </summary>
        /// <param name="pEle">女儿墙预制件</param>
        /// <param name="pTransform">女儿墙预制件实例的几何转换关系</param>
        /// <param name="fMinX"> 墙体X方向坐标最小值</param>
        /// <param name="fMaxX"> 墙体X方向坐标最大值</param>
        /// <param name="fMinY"> 墙体Y方向坐标最小值</param>
        /// <param name="fMaxY"> 墙体Y方向坐标最大值</param>
        /// <param name="fMinZ"> 墙体Z方向坐标最小值</param>
        /// <param name="fMaxZ"> 墙体Z方向坐标最大值</param>
        /// <param name="pWallBottomFace">墙体最底面</param>
        /// <param name="pWallTopFace"> 墙体最顶面</param>
        /// <param name="pWallLateralFace">墙体侧面</param>
        /// <returns>是否找到墙体实体</returns>
        public bool GetPrecastParapetWallFace(Element pEle,
            Transform pTransform,
            float fMinX, float fMaxX,
            float fMinY, float fMaxY,
            float fMinZ, float fMaxZ,
            ref Face pWallBottomFace, ref Face pWallTopFace, ref Face pWallLateralFace)
        {

            // The 0.2 m limit is converted to device units in dis2; a lateral face is accepted
            // only while its Y stays below that value.
            float dis = 0.200f;
            double dis2 = 0.000;//规定尺寸在赋值到revitAPI时，得到的浮动尺寸值，绘制时如果小于这个尺寸则绘制

            UserToDevice(dis, ref dis2);//关联值赋值




            // Only the branch for solids at the top level sets this flag. Matches found in the
            // symbol geometry fill the faces but leave the return value false.
            bool bTag = false;
            pWallBottomFace = pWallTopFace = pWallLateralFace = null;
            // These fixed vectors serve only the symbol-geometry branch: upNormal is −Z and is
            // used for bottom faces, downNormal is +Z and is used for top faces.
            XYZ upNormal = new XYZ(0, 0, -1);
            XYZ downNormal = new XYZ(0, 0, 1);
            XYZ basisY;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            // A mirrored instance flips the Y normal sought for the lateral face, in both the
            // fixed and the transformed form.
            if (pFamilyInstance.Mirrored == false)
            {
                basisY = new XYZ(0, 1, 0);

            }
            else
            {
                basisY = new XYZ(0, -1, 0);
            }
            XYZ pBasisY;
            if (pFamilyInstance.Mirrored == false)
            {
                pBasisY = pTransform.BasisY;

            }
            else
            {
                pBasisY = -pTransform.BasisY;
            }




            // The inverse maps model points into the instance's local frame, so they can be
            // compared with the local bounds.
            Transform Invertsform = pTransform.Inverse;


            double minx = 0;
            double maxz = 0;
            double minz = 0;
            double miny = 0;
            double maxy = 0;
            double maxx = 0;

            // Bounds are converted to the same device units as the geometry before they are
            // compared.
            UserToDevice(fMinX, fMinY, ref minx, ref miny);
            UserToDevice(fMaxX, fMaxY, ref maxx, ref maxy);
            UserToDevice(fMaxZ, ref maxz);
            UserToDevice(fMinZ, ref minz);

            // These track the best faces found so far in the symbol-geometry branch, where origins
            // are compared directly.
            PlanarFace _bottomFace = null;
            PlanarFace _topFace = null;
            PlanarFace _lateralFace = null;
            // Running best values for the solid branch: maxZ holds the bottom-face height, minZB
            // the top-face height, and minZT the lateral-face Y.
            double maxZ = 0;
            double minZB = 0;
            double minZT = 0;

            // References are computed so the faces handed back can be used to host later
            // placements.
            Options geo_Options = new Options();
            geo_Options.ComputeReferences = true;


            foreach (GeometryObject gObj in pEle.get_Geometry(geo_Options))
            {
                if (gObj is Solid)
                {
                    Solid solid = gObj as Solid;
                    if (null != solid)
                    {
                        // The solid is picked by the centre of its bounding box; only the box
                        // transform's origin is added, so any rotation in that transform is
                        // ignored.
                        BoundingBoxXYZ box = solid.GetBoundingBox();
                        double x = (0.5 * (box.Min.X + box.Max.X));
                        double y = (0.5 * (box.Min.Y + box.Max.Y));
                        double z = (0.5 * (box.Min.Z + box.Max.Z));
                        if (box.Transform != null)
                        {
                            x += box.Transform.Origin.X;
                            y += box.Transform.Origin.Y;
                            z += box.Transform.Origin.Z;
                        }
                        XYZ _XYZ = new XYZ(x, y, z);
                        _XYZ = Invertsform.OfPoint(_XYZ);
                        // The test is strict on every axis, so a solid centred exactly on a bound
                        // is skipped.
                        if (_XYZ.X > minx && _XYZ.X < maxx && _XYZ.Y > miny && _XYZ.Y < maxy && _XYZ.Z > minz && _XYZ.Z < maxz)
                        {
                            bTag = true;
                            foreach (Face face in solid.Faces)
                            {
                                PlanarFace _two = face as PlanarFace;
                                XYZ rel_location = null;
                                if (_two != null)
                                {
                                    rel_location = Invertsform.OfPoint(_two.Origin);
                                }
                                // Downward-facing faces: the one whose origin is highest in local
                                // Z is kept, with the first match always taken.
                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(-pTransform.BasisZ))
                                {
                                    if (null == pWallBottomFace || rel_location.Z > maxZ)
                                    {
                                        maxZ = rel_location.Z;
                                        pWallBottomFace = face;
                                    }
                                }
                                // The 0.5 tolerance also accepts faces whose normals are only
                                // roughly along BasisZ. The highest such face becomes the top
                                // face.
                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ, 0.5))
                                {
                                    if (null == pWallTopFace || rel_location.Z > minZB)
                                    {
                                        minZB = rel_location.Z;
                                        pWallTopFace = face;
                                    }
                                }
                                // Of the faces whose normal matches the signed BasisY, the one
                                // with the greatest local Y below dis2 is kept.
                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(pBasisY))
                                {
                                    if (null == pWallLateralFace || rel_location.Y > minZT)
                                    {
                                        if (rel_location.Y < dis2)
                                        {
                                            minZT = rel_location.Y;
                                            pWallLateralFace = face;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                else if (gObj is GeometryInstance)
                {
                    GeometryInstance geomInstance = gObj as GeometryInstance;
                    if (geomInstance != null)
                    {
                        // Symbol geometry is in the family's own coordinates, so centres and face
                        // origins are compared with the bounds directly, without the inverse.
                        GeometryElement geomsymbole = geomInstance.GetSymbolGeometry();
                        if (geomsymbole != null)
                        {
                            foreach (GeometryObject gLeft in geomsymbole)
                            {
                                if (gLeft is Solid)
                                {
                                    Solid solid = gLeft as Solid;
                                    if (null != solid)
                                    {
                                        BoundingBoxXYZ box = solid.GetBoundingBox();
                                        double x = (0.5 * (box.Min.X + box.Max.X));
                                        double y = (0.5 * (box.Min.Y + box.Max.Y));
                                        double z = (0.5 * (box.Min.Z + box.Max.Z));
                                        if (box.Transform != null)
                                        {
                                            x += box.Transform.Origin.X;
                                            y += box.Transform.Origin.Y;
                                            z += box.Transform.Origin.Z;
                                        }
                                        if (x > minx && x < maxx && y > miny && y < maxy && z > minz && z < maxz)
                                        {
                                            foreach (Face face in solid.Faces)
                                            {
                                                PlanarFace _two = face as PlanarFace;
                                                // The same highest-wins rules apply here, using the
                                                // fixed vectors and each face origin's raw Z or Y.
                                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(upNormal))
                                                {
                                                    if (null == _bottomFace || _two.Origin.Z > _bottomFace.Origin.Z)
                                                    {
                                                        _bottomFace = _two;
                                                        pWallBottomFace = face;
                                                    }
                                                }
                                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(downNormal, 0.5))
                                                {
                                                    if (null == _topFace || _two.Origin.Z > _topFace.Origin.Z)
                                                    {
                                                        _topFace = _two;
                                                        pWallTopFace = face;
                                                    }
                                                }
                                                if (null != _two && _two.FaceNormal.IsAlmostEqualTo(basisY))
                                                {
                                                    if (null == _lateralFace || _two.Origin.Y > _lateralFace.Origin.Y)
                                                    {
                                                        if (_two.Origin.Y < dis2)
                                                        {
                                                            _lateralFace = _two;
                                                            pWallLateralFace = face;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // True means a solid at the top level fell inside the bounds; the faces may be set
            // even when this returns false.
            return bTag;
        }




        /// <summary>
        /// 绘制女儿墙构造钢筋，采用增加根数的方法
        /// </summary>
        /// <param name="pTransform">柱构件实例的坐标变换矩阵</param>
        /// <param name="y">钢筋坐标Y</param>
        /// <param name="z">钢筋坐标Z</param>
        /// <param name="fTempB1">构件箍筋最左缘钢筋Y坐标</param>
        /// <param name="fTempB2">构件箍筋最右缘钢筋Y坐标</param>
        /// <param name="fEdgeInterval">初始到第一个拉筋的间距，此值为0.001f的整数倍</param>
        /// <param name="iNum">构件箍筋个数</param>
        /// <param name="fPullMaxDist">构件箍筋拉筋采筋的最大排布距离</param>
        /// <param name="fDiamForVert">女儿墙垂直方向钢筋直径[0.006]</param>
        /// <param name="oIntervalForVert">垂直分布筋间距[0.200]-制定拉筋间距的基准1号箍筋配筋的间距</param>
        /// <param name="fDiamForHorn">女儿墙水平方向钢筋直径[0.006]</param>
        /// <param name="fDiamForPull">拉筋直径[0.006]</param>
        /// <param name="pEle">构件实例</param>
        /// <param name="barshape">箍筋的计算公式类型</param>
        /// <param name="bartypeForPull">拉筋所使用的钢筋类型</param>
        /// <param name="sSteelNo">钢筋标识</param>
        /// <param name="iCoef">拉筋的长度参数，1代表9，2代表10等</param>
        /// <param name="bBottom">是否下部钢筋</param>   
        /// <param name="iPullNum">拉筋序列</param>
        /// <param name="bInitAddPull">是否给最左侧增加拉筋</param>
        /// <param name="iMidNum">最多允许采筋
        /// 不允许采筋判断数
        /// -2: iNum / 2 
        /// -1:iNum;</param>
        public void Draw3DWallPullSteelForMaxIntervalForVert(
            Transform pTransform,
            float y, float z,
            float fTempB1, float fTempB2, float fEdgeInterval, 
            int iNum, float fPullMaxDist,
            float fDiamForVert, short oIntervalForVert, float fDiamForHorn, float fDiamForPull,
            Element pEle, Autodesk.Revit.DB.Structure.RebarShape barshape, Autodesk.Revit.DB.Structure.RebarBarType bartypeForPull, String name
             , string sSteelNo = "", int iCoef = 5, bool bBottom = false, int iPullNum = -1, bool bInitAddPull = true, int iMidNum = -2,
             float fX0 = 0.0f)
        {
            // The default -2 splits the row at the middle, so the first loop handles indices 0 to
            // iNum/2 and the second loop the rest from the far end.
            if (iMidNum == -2)
            {
                iMidNum = iNum / 2;
            }
            float x2;
            float x0 = fX0;// 绘制顺序由小到大
            XYZ p;

            // Ties lean along BasisX + BasisY for bottom bars and along BasisX − BasisY otherwise.
            if (bBottom)
            {
                p = pTransform.BasisX + pTransform.BasisY;
            }
            else
            {
                p = pTransform.BasisX - pTransform.BasisY;
            }
            int i, j;
            // fIntervalForGY is the distance covered since the last tie on the left side, starting
            // with the end gap.
            float fIntervalForGY = fEdgeInterval;
            float fIntervalForYG;

            int rebar;

            Rebar pRebar = null;


            // rebar counts positions since the last tie; a tie is drawn when it reaches a multiple
            // of 4. Starting at 1 puts the next tie at the fourth index, 3 at the second, and 0 at
            // the first.
            if (iMidNum >= 0)
            {
                if (bInitAddPull)
                {
                    rebar = 1;
                    // The left end tie is placed one end gap beyond the first bar position.
                    x2 = x0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert - fEdgeInterval;
                    //画最左侧拉筋
                    pRebar = Draw3DWallPullSteelForVert(pTransform, x2, y, z,
                        fTempB1, fTempB2,
                        fDiamForVert,
                        fDiamForHorn, fDiamForPull,
                        pEle, p,
                         m_activeUIDocument.Document,
                        barshape, bartypeForPull, null, null,  name, sSteelNo, iCoef, false, bBottom);
                }
                else
                {
                    rebar = 3;
                }
            }
            else { rebar = 0; }
            // When iMidNum equals iNum, this loop covers every index; afterwards i = iNum + 1, so
            // the right-side block below is skipped.
            for (i = 0; i <= iMidNum; i++)
            {
                // Index i maps to x0 − 0.5·(iNum − 1)·s + i·s, which is the i-th vertical bar
                // position when fX0 matches that row's centre.
                x2 = x0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * i;
                fIntervalForGY += 0.001f * oIntervalForVert;
                // With s 0.2, a gap of 0.2 and a maximum of 0.8, the distance reaches 0.4, 0.6,
                // 0.8 and then 1.0 > 0.801, so a tie is drawn at index 3; the counter reaches 4 at
                // the same step.
                if (fIntervalForGY > fPullMaxDist + 0.001f || rebar % 4 == 0)
                {
                    //如果间距合出限制，或者每4根绘制1个拉筋
                    pRebar = Draw3DWallPullSteelForVert(pTransform, x2, y, z,
                    fTempB1, fTempB2,
                    fDiamForVert,
                    fDiamForHorn, fDiamForPull,
                    pEle, p, this.m_activeUIDocument.Document,
                    barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    fIntervalForGY = 0.001f * oIntervalForVert;
                    // Only the first tie drawn on the left side is recorded, and only when a slot
                    // index is given.
                    if (iPullNum >= 0 && TEleSteelParapetWall.m_pPullSteels[iPullNum] == null)
                    {
                        TEleSteelParapetWall.m_pPullSteels[iPullNum] = pRebar;
                    }
                    rebar = 1;
                }
                else
                {
                    rebar++;
                }

            }
            // The right side starts over only if positions remain beyond i; otherwise its counter
            // is set to 0 and its loop does not run.
            if (iNum - 1 > i)
            {
                if (bInitAddPull)
                {
                    rebar = 1;
                    //画最右侧拉筋
                    x2 = x0 + 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + fEdgeInterval;
                    pRebar = Draw3DWallPullSteelForVert(pTransform, x2, y, z,
                        fTempB1, fTempB2,
                        fDiamForVert,
                        fDiamForHorn, fDiamForPull,
                        pEle, p,
                         m_activeUIDocument.Document,
                        barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                }
                else
                {
                    rebar = 3;
                }
            }
            else { rebar = 0; }
            fIntervalForYG = fEdgeInterval;
            // The right side walks inward from the last index with the same rules, but none of its
            // ties are recorded.
            for (j = iNum - 1; j > i; j--)
            {
                x2 = x0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * j;
                fIntervalForYG += 0.001f * oIntervalForVert;
                if (fIntervalForYG > fPullMaxDist + 0.001f || rebar % 4 == 0)
                {
                    //如果间距合出限制，或者每4根绘制1个拉筋
                    pRebar = Draw3DWallPullSteelForVert(pTransform, x2, y, z,
                    fTempB1, fTempB2,
                    fDiamForVert,
                    fDiamForHorn, fDiamForPull,
                    pEle, p, this.m_activeUIDocument.Document,
                    barshape, bartypeForPull, null, null,  name, sSteelNo, iCoef, false, bBottom);
                    fIntervalForYG = 0.001f * oIntervalForVert;
                    rebar = 1;

                }
                else
                {
                    rebar++;
                }

            }


            //如果中间间距过大画上一根拉筋
            if (fIntervalForGY + fIntervalForYG > (fPullMaxDist + 0.001f * oIntervalForVert))
            {
                // If the two open stretches that meet in the middle together exceed the maximum
                // plus one spacing, one more tie goes at the integer midpoint of indices i and j.
                x2 = x0 - (0.5f * (iNum - 1) * 0.001f * oIntervalForVert - 0.001f * oIntervalForVert * ((j + i) / 2));


                pRebar = Draw3DWallPullSteelForVert(pTransform, x2, y, z,
                       fTempB1, fTempB2,
                       fDiamForVert,
                       fDiamForHorn, fDiamForPull,
                       pEle, p,
                        m_activeUIDocument.Document,
                       barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);


            }

        }

    }
}

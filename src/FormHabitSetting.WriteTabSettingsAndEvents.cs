/*
 * Copies the habit-setting dialog's slab, beam and column/wall choices into the shared
 * TGsGlobal.WStates.ShowParameter state, and the user-defined slab reinforcement rows into
 * GeneralInform. It also handles the dialog's load, OK, cancel and grid-edit events. Check boxes
 * become bools or 0/1 sbyte flags, and combo boxes are stored by SelectedIndex. Text boxes are
 * parsed through CyriLin helpers into numbers or fixed-size arrays, each array with a companion
 * count field. OK runs CheckData before WriteSetting and closes with DialogResult.OK only when
 * validation passes, while Cancel closes without calling any write method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormHabitSetting : Form
    {
        /// <summary>
        /// Writes every slab option from the form into shared state. Several arrays are paired with
        /// count fields (oNoMarkBottomNum, oSlabHNum, oSlabTNum, chSlabInterNum, chSlabDiamNum,
        /// oSlabReinfNum), and each count is recomputed from the current text on every call rather
        /// than accumulated.
        /// </summary>
        private void WriteSlabSetting()
        {
            // ////////////////楼板
            TGsGlobal.WStates.ShowParameter.b11G101Slab = this.cbx11G101Slab.Checked;
            TGsGlobal.WStates.ShowParameter.bOnlyReinf = this.cbxOnlyReinf.Checked;
            TGsGlobal.WStates.ShowParameter.bNoSingleDouble = this.cbxNoSingleDouble.Checked;
            TGsGlobal.WStates.ShowParameter.slabinterval = this.cbxSlabInterval.Checked;

            // 高级设置
            TGsGlobal.WStates.ShowParameter.ch11G101SlabHook = (sbyte)(this.cbx11G101SlabHook.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chNoThroughSlabBrein = (sbyte)(this.cbxNoThroughSlabBrein.Checked ? 1 : 0);  
            TGsGlobal.WStates.ShowParameter.bNoDrawBrein = this.cbxNoDrawBrein.Checked;//不绘制跨构件分布筋
            TGsGlobal.WStates.ShowParameter.chSteel3Hook = (sbyte)(this.cbxSteel3Hook.Checked ? 1 : 0);//筋末端为三维实体弯钩
            TGsGlobal.WStates.ShowParameter.chNoMergeSlab = (sbyte)(this.cbxNoMergeSlab.Checked ? 1 : 0);  //不合并板分板标志
            TGsGlobal.WStates.ShowParameter.bColNoOnSlab = this.cbxColNoOnSlab.Checked;//柱编号设在板上
            TGsGlobal.WStates.ShowParameter.slabdi = this.cbxSlabDi.Checked;
            TGsGlobal.WStates.ShowParameter.slabdl = this.cbxSlabDl.Checked;
            TGsGlobal.WStates.ShowParameter.slabdil = this.cbxSlabDil.Checked;
                // 楼板厚度与板号前后边框尺寸
            TGsGlobal.WStates.ShowParameter.chSlabThickFrame = (sbyte)(this.cmbSlabThickFrame.SelectedIndex);
            // The three slab-number flags are mutually exclusive, so exactly one is set true.
            // Index 0 selects bSlabNoB and index 1 selects bSlabNoLB. Any other index, including
            // -1 when nothing is selected, falls to bSlabNo1.
            if (this.cmbSlabNoType.SelectedIndex == 0)//板编号 画在(), 画在【】, 前面加S)
            {
                TGsGlobal.WStates.ShowParameter.bSlabNoB = true; TGsGlobal.WStates.ShowParameter.bSlabNoLB = false; TGsGlobal.WStates.ShowParameter.bSlabNo1 = false;
            }
            else if (this.cmbSlabNoType.SelectedIndex == 1)
            {
                TGsGlobal.WStates.ShowParameter.bSlabNoB = false; TGsGlobal.WStates.ShowParameter.bSlabNoLB = true; TGsGlobal.WStates.ShowParameter.bSlabNo1 = false;
            }
            else
            {
                TGsGlobal.WStates.ShowParameter.bSlabNoB = false; TGsGlobal.WStates.ShowParameter.bSlabNoLB = false; TGsGlobal.WStates.ShowParameter.bSlabNo1 = true;
            }
            TGsGlobal.WStates.ShowParameter.chSlabSizeHornShow = (sbyte)(this.cmbSlabSizeHornShow.SelectedIndex);//楼板标注尺寸界线
            TGsGlobal.WStates.ShowParameter.bLenFromEdge = (sbyte)(this.cmbLenFromEdge.SelectedIndex);//板支座负筋自支座
            TGsGlobal.WStates.ShowParameter.bSameLenTwoShow = (sbyte)(this.cmbSameLenTwoShow.SelectedIndex);  ////负筋长度一样时图上标注
            // Parses a comma-separated thickness list, for example "100,120,150", which gives 3
            // entries. The count is stored as parsed, while the copy loop stops at whichever is
            // shorter, the parsed list or the oSlabThicks array.
            List<short> ls = new List<short>();
            CyriLin.String.ParseDatas(tbxSlabThicks.Text, ref ls, ",");
            TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum = (short)ls.Count;
            for (int i = 0; i < ls.Count && i < TGsGlobal.WStates.ShowParameter.oSlabThicks.Count(); ++i)
            {
                TGsGlobal.WStates.ShowParameter.oSlabThicks[i] = ls[i];
            }
            // SetDistributeSteel is given oNoMarkBottomNum just computed from the thickness list,
            // so this call has to stay after that count is set.
            SetDistributeSteel(tbxSlabBottomSteels.Text, TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum, TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes, TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams, TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals); 
          
            TGsGlobal.WStates.ShowParameter.fLittleSlabSpan = CyriLin.StringToFloat(tbxLittleSlabSpan.Text);//小跨度单板尺寸小于该值时直接标数量钢筋
            TGsGlobal.WStates.ShowParameter.oIntervalInteger = CyriLin.StringToShort(tbxIntervalInteger.Text);
            ////板上洞口回填
            List<float> oHs = new List<float>();
            CyriLin.String.ParseDatas(tbxSlabHsForFill.Text, ref oHs, ",");
            TGsGlobal.WStates.ShowParameter.oSlabHNum = (short)oHs.Count;
            if (TGsGlobal.WStates.ShowParameter.oSlabHNum > TGsGlobal.WStates.ShowParameter.fSlabHs.Count()) TGsGlobal.WStates.ShowParameter.oSlabHNum = (short)TGsGlobal.WStates.ShowParameter.fSlabHs.Count();
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabHNum; ++i) TGsGlobal.WStates.ShowParameter.fSlabHs[i] = oHs[i];
            List<String> oFills = new List<String>();
            CyriLin.String.Split(tbxSlabFills.Text, ref oFills, ",");
            if (TGsGlobal.WStates.ShowParameter.oSlabHNum > oFills.Count) TGsGlobal.WStates.ShowParameter.oSlabHNum = (short)oFills.Count;
            if (TGsGlobal.WStates.ShowParameter.oSlabHNum > TGsGlobal.WStates.ShowParameter.szSlabFills.Count()) TGsGlobal.WStates.ShowParameter.oSlabHNum = (short)TGsGlobal.WStates.ShowParameter.szSlabFills.Count();
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabHNum; ++i)
            {
                // When DisFillNameAndScale returns false, the raw text is kept as the pattern name
                // and a default scale is chosen with a case-insensitive compare. CROSS gets 25,
                // AR-CONC and AR-SAND get 100, and any other name gets 75.
                if (!DisFillNameAndScale(oFills[i], ref TGsGlobal.WStates.ShowParameter.szSlabFills[i], ref TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i]))
                {
                    TGsGlobal.WStates.ShowParameter.szSlabFills[i] = oFills[i];
                    if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabFills[i], "CROSS", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i] = 25;
                    else if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabFills[i], "AR-CONC", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i] = 100;
                    else if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabFills[i], "AR-SAND", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i] = 100;
                    else TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i] = 75;
                }
            }
            //////
            oHs = new List<float>();
            // This repeats the hole-fill parsing for the second height list, clamping oSlabTNum
            // the same way against fSlabTs, the name list and szSlabTFills. The same default fill
            // scales apply when DisFillNameAndScale returns false.
            CyriLin.String.ParseDatas(tbxSlabTsForFill.Text, ref oHs, ",");
            TGsGlobal.WStates.ShowParameter.oSlabTNum = (short)oHs.Count;
            if (TGsGlobal.WStates.ShowParameter.oSlabTNum > TGsGlobal.WStates.ShowParameter.fSlabTs.Count()) TGsGlobal.WStates.ShowParameter.oSlabTNum = (short)TGsGlobal.WStates.ShowParameter.fSlabTs.Count();
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabTNum; ++i) TGsGlobal.WStates.ShowParameter.fSlabTs[i] = oHs[i];
            oFills = new List<String>();
            CyriLin.String.Split(tbxSlabTFills.Text, ref oFills, ",");
            if (TGsGlobal.WStates.ShowParameter.oSlabTNum > oFills.Count) TGsGlobal.WStates.ShowParameter.oSlabTNum = (short)oFills.Count;
            if (TGsGlobal.WStates.ShowParameter.oSlabTNum > TGsGlobal.WStates.ShowParameter.szSlabTFills.Count()) TGsGlobal.WStates.ShowParameter.oSlabTNum = (short)TGsGlobal.WStates.ShowParameter.szSlabTFills.Count();
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabTNum; ++i)
            {
                if (!DisFillNameAndScale(oFills[i], ref TGsGlobal.WStates.ShowParameter.szSlabTFills[i], ref TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i]))
                {
                    TGsGlobal.WStates.ShowParameter.szSlabTFills[i] = oFills[i];
                    if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabTFills[i], "CROSS", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i] = 25;
                    else if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabTFills[i], "AR-CONC", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i] = 100;
                    else if (String.Compare(TGsGlobal.WStates.ShowParameter.szSlabTFills[i], "AR-SAND", true) == 0) TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i] = 100;
                    else TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i] = 75;
                }
            }
            TGsGlobal.WStates.ShowParameter.chKENTG = (sbyte)(this.cbxKENTG.Checked ? 1 : 0);

            // Splits text such as "A150B200" into letter/number pairs. Every letter starts a new
            // pair and every non-letter character is appended to the number part. That example
            // yields chSlabInterStrs ["A","B"] and oSlabInters [150,200]. Only the latest letter
            // is kept as the key, so "AB150" stores just B/150, because A had no digits when B
            // arrived.
            string oInters_D = this.tbxSlabInterStrs.Text;
            String str = "";
            String steelinter = "";
            // The count is reset before parsing, so entries from a previous call past the new
            // count are left in the arrays but fall outside the count.
            TGsGlobal.WStates.ShowParameter.chSlabInterNum = 0;
            for (int i = 0; i < oInters_D.Length; ++i)
            {
                if (char.IsLetter(oInters_D.ElementAt(i)))
                {
                    if (steelinter.Length > 0 && str.Length > 0)
                    {
                        TGsGlobal.WStates.ShowParameter.chSlabInterStrs[TGsGlobal.WStates.ShowParameter.chSlabInterNum] = str;
                        TGsGlobal.WStates.ShowParameter.oSlabInters[TGsGlobal.WStates.ShowParameter.chSlabInterNum] = CyriLin.StringToShort(steelinter);
                        ++TGsGlobal.WStates.ShowParameter.chSlabInterNum;
                    }
                    str = oInters_D.ElementAt(i).ToString();
                    steelinter = "";
                }
                else steelinter = steelinter + oInters_D.ElementAt(i).ToString();
            }
            // A pair is only saved when the next letter is reached, so the last pair in the text
            // is flushed here after the loop.
            if (steelinter.Length > 0 && str.Length > 0)
            {
                TGsGlobal.WStates.ShowParameter.chSlabInterStrs[TGsGlobal.WStates.ShowParameter.chSlabInterNum] = str;
                TGsGlobal.WStates.ShowParameter.oSlabInters[TGsGlobal.WStates.ShowParameter.chSlabInterNum] = CyriLin.StringToShort(steelinter);
                ++TGsGlobal.WStates.ShowParameter.chSlabInterNum;
            }

            // Same letter/number pairing as the spacing list, but the numbers are diameters stored
            // as sbyte. For example, "A8B10" gives ["A","B"] and [8,10].
            string oDiams_D = this.tbxSlabDiamStrs.Text;
            str = "";
            String steeldiam = "";
            TGsGlobal.WStates.ShowParameter.chSlabDiamNum = 0;
            for (int i = 0; i < oDiams_D.Length; ++i)
            {
                if (char.IsLetter(oDiams_D.ElementAt(i)))
                {
                    if (steeldiam.Length > 0 && str.Length > 0)
                    {
                        TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[TGsGlobal.WStates.ShowParameter.chSlabDiamNum] = str;
                        TGsGlobal.WStates.ShowParameter.oSlabDiam[TGsGlobal.WStates.ShowParameter.chSlabDiamNum] = CyriLin.StringToSByte(steeldiam);
                        ++TGsGlobal.WStates.ShowParameter.chSlabDiamNum;
                    }
                    str = oDiams_D.ElementAt(i).ToString();
                    steeldiam = "";
                }
                else steeldiam = steeldiam + oDiams_D.ElementAt(i).ToString();
            }
            if (steeldiam.Length > 0 && str.Length > 0)
            {
                TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[TGsGlobal.WStates.ShowParameter.chSlabDiamNum] = str;
                TGsGlobal.WStates.ShowParameter.oSlabDiam[TGsGlobal.WStates.ShowParameter.chSlabDiamNum] = CyriLin.StringToSByte(steeldiam);
                ++TGsGlobal.WStates.ShowParameter.chSlabDiamNum;
            }
           
            // 生成用户自定义简单钢筋 板未配筋标记
            int num = 0;
            // Rows whose name and text are both empty after trimming are skipped, which drops the
            // blank row kept at the bottom of the grid. num packs the remaining rows contiguously
            // from index 0. A row with only one cell filled is still stored.
            for (int i = 0; i < dgViewSimpleSteel.RowCount; ++i)
            {
                string reinfname = GetValue(i, 0).Trim();
                string reinfsimple = GetValue(i, 1).Trim();
                if (reinfname.Length == 0 && reinfsimple.Length == 0) continue;
                TGsGlobal.WStates.GeneralInform.chReinf[num] = reinfname;
                TGsGlobal.WStates.GeneralInform.chReinfStr[num] = reinfsimple;
                num++;
            }
            TGsGlobal.WStates.GeneralInform.oSlabReinfNum = (short)num;
        }

        /// <summary>
        /// Writes the beam options into ShowParameter. Most are direct 0/1 or SelectedIndex copies.
        /// The main-beam judgment combo is expanded into four separate flags, and several text
        /// lengths are converted through CyriLin.MMToM_d before being stored as float.
        /// </summary>
        private void WriteBeamSetting()
        {
            // ////////////////梁

            // 梁
            TGsGlobal.WStates.ShowParameter.chBottomEveryLine = (sbyte)(this.cbxBottomEveryLine.Checked ? 1 : 0);//不同底标高一行标注
            TGsGlobal.WStates.ShowParameter.chBeamXYOverlap = (sbyte)(this.cbxBeamXYOverlap.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond = (sbyte)(this.cbxBeamMajorOrSecond.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamSteel = (sbyte)(this.cbxNoShowConSameBeamSteel.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chNoShowConSameAbutBeamSteel = (sbyte)(this.cbxNoShowConSameAbutBeamSteel.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamBottomSteel = (sbyte)(this.cbxNoShowConSameBeamBottomSteel.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow = (sbyte)(this.cbxMJSameBeamNoShow.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBottomCut = (sbyte)(this.cbxBottomCut.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine = (sbyte)(this.cbxAllBeamNoHasLine.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBeamNoLineDot = (sbyte)(this.cmbBeamNoLineDot.SelectedIndex);//梁文字左
            TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge = (sbyte)(this.cmbBeamNoLineFromBeamEdge.SelectedIndex);//文字线自梁边
            TGsGlobal.WStates.ShowParameter.chNoShowJLSteel = (sbyte)(this.cbxNoShowJLSteel.Checked ? 1 : 0);//不标注箍筋加密
            TGsGlobal.WStates.ShowParameter.chNoMarkWaist = (sbyte)(this.cbxNoMarkWaist.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng = (sbyte)(this.cbxBeamNoAddHeng.Checked ? 1 : 0);//梁编号不加横线
            TGsGlobal.WStates.ShowParameter.chBeamNoAddxy = (sbyte)(this.cbxBeamNoAddxy.Checked ? 1 : 0);//梁编号加xy
            TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo = (sbyte)(this.cbxBeamNoAddLayerNo.Checked ? 1 : 0);//在梁编号附近标注楼层

            // All four judgment flags are cleared first so a previously saved choice cannot remain
            // set alongside the new one.
            TGsGlobal.WStates.ShowParameter.chLinkWallIsMajor = 0;//与墙相连的标注为主梁
            TGsGlobal.WStates.ShowParameter.chOnePerpenBranchIsSecond = 0;//有一个端点在垂直支梁上标注为次梁
            TGsGlobal.WStates.ShowParameter.chOneSameBranchAndBeamIsSecond = 0;//有一个端点在与支梁共线的梁上标注为次梁
            TGsGlobal.WStates.ShowParameter.chOneSameBranchIsSecond = 0;//有一个端点在任意方向支梁上标注为次梁
            // Index 0 sets chLinkWallIsMajor, 2 sets chOnePerpenBranchIsSecond, 3 sets
            // chOneSameBranchAndBeamIsSecond and 4 sets chOneSameBranchIsSecond. Index 1, or any
            // other value, leaves all four at 0.
            if (this.cmbLinkWallBeamJudge.SelectedIndex == 0) TGsGlobal.WStates.ShowParameter.chLinkWallIsMajor = 1;
            else if (this.cmbLinkWallBeamJudge.SelectedIndex == 2) TGsGlobal.WStates.ShowParameter.chOnePerpenBranchIsSecond = 1;
            else if (this.cmbLinkWallBeamJudge.SelectedIndex == 3) TGsGlobal.WStates.ShowParameter.chOneSameBranchAndBeamIsSecond = 1;
            else if (this.cmbLinkWallBeamJudge.SelectedIndex == 4) TGsGlobal.WStates.ShowParameter.chOneSameBranchIsSecond = 1;
            TGsGlobal.WStates.ShowParameter.chBeamSteelShowMirror = (sbyte)(this.cbxBeamSteelShowMirror.Checked ? 1 : 0);//梁钢筋配筋图左右对称镜像
            TGsGlobal.WStates.ShowParameter.chXBLNoFrom1 = (sbyte)(this.cbxXBLNoFrom1.Checked ? 1 : 0);//悬挑梁编号从1开始
            // The text is parsed as double, passed through MMToM_d, then narrowed to float for
            // storage.
            TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr = (float)(CyriLin.MMToM_d(CyriLin.StringToDouble(this.tbxGBBeamSpanErr.Text)));//国标梁配筋长度误差
            TGsGlobal.WStates.ShowParameter.szMirrorBeamNo = this.tbxMirrorBeamNo.Text;
            TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter = this.tbxMirrorBeamNoAfter.Text;
            TGsGlobal.WStates.ShowParameter.szBeamNoBefore = this.tbxBeamNoBefore.Text;//梁编号前缀
            TGsGlobal.WStates.ShowParameter.fLittleBeam = CyriLin.StringToFloat(tbxLittleBeam.Text);
            // swalltie only receives SetHoopteel's first out value in both calls; it is not stored
            // anywhere in this method.
            sbyte swalltie;
            // One text box per beam kind supplies three stored values: the diameter and the two
            // interval fields written through the out parameters.
            SetHoopteel(tbxMajorDensityDiam.Text, out swalltie, out TGsGlobal.WStates.ShowParameter.chMajorDensityDiam, out TGsGlobal.WStates.ShowParameter.chMajorDensityJMInter, out TGsGlobal.WStates.ShowParameter.chMajorDensityNJMInter);//主梁箍筋
            SetHoopteel(tbxSecondDensityDiam.Text, out swalltie, out TGsGlobal.WStates.ShowParameter.chSecondDensityDiam, out TGsGlobal.WStates.ShowParameter.chSecondDensityJMInter, out TGsGlobal.WStates.ShowParameter.chSecondDensityNJMInter);//次梁箍筋
            TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore = this.tbxBeamEndDensityBefore.Text;//梁端加密前缀
            TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange = (sbyte)(this.cbxMarkBeamEndDensityRange.Checked ? 1 : 0);//标注梁支座两端不加密区范围
            // These two support bottom-steel lengths use the same parse, MMToM_d and float
            // narrowing as the span tolerance.
            TGsGlobal.WStates.ShowParameter.fAbutThroughBeamLength = (float)(CyriLin.MMToM_d(CyriLin.StringToDouble(this.tbxAbutThroughBeamLength.Text)));//支座底筋通跨长度
            TGsGlobal.WStates.ShowParameter.fAbutThroughSteelDist = (float)(CyriLin.MMToM_d(CyriLin.StringToDouble(this.tbxAbutThroughSteelDist.Text)));//支座底筋支座距离
            TGsGlobal.WStates.ShowParameter.fLinkBeamWallMinLen = (float)(CyriLin.MMToM_d(CyriLin.StringToDouble(this.tbxLinkBeamWallMinLen.Text)));
            // Unlike the neighbouring lengths, the angle is stored without MMToM_d.
            TGsGlobal.WStates.ShowParameter.fLinkBeamDeltAngle = CyriLin.StringToFloat(this.tbxLinkBeamDeltAngle.Text);
            TGsGlobal.WStates.ShowParameter.chDensityNumDiffLink = (sbyte)(this.cbxDensitayNumDiffLink.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chLBeamTable = (sbyte)(this.cmbLBeamTable.SelectedIndex);//连梁表
            TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall = (sbyte)(this.cbxLLBeamOnColWall.Checked ? 1 : 0);//连梁编号标注在柱墙端部
            TGsGlobal.WStates.ShowParameter.chLLWaistSameHorn = (sbyte)(this.cbxLLWaistSameHorn.Checked ? 1 : 0);//水平腰筋位置基本与连梁下部相同
            TGsGlobal.WStates.ShowParameter.chLBeamNoAddHeng = (sbyte)(this.cbxLBeamNoAddHeng.Checked ? 1 : 0);//标注连梁编号--不加横线
            TGsGlobal.WStates.ShowParameter.chLBeamTwoSameDirWall = (sbyte)(this.cbxLBeamTwoSameDirWall.Checked ? 1 : 0); //连梁两侧墙尺寸同向标注
            TGsGlobal.WStates.ShowParameter.chWaistInBeamTable = (sbyte)(this.cbxWaistInBeamTable.Checked ? 1 : 0);//垂直腰筋在梁表中标注
            TGsGlobal.WStates.ShowParameter.chLLBeamNoCross = (sbyte)(this.cbxLLBeamNoCross.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chLLBeamFromPKPMHole = (sbyte)(this.cbxLLBeamFromPKPMHole.Checked ? 1 : 0);//从结构模型洞口提取洞口大小
        }

        /// <summary>
        /// Writes the column and wall options into ShowParameter. It also enforces two value rules:
        /// column table index 2 is replaced by 1, and a maximum hidden-column row count of 0
        /// becomes 5. The hidden-column proportion list is always written as exactly four entries.
        /// </summary>
        private void WriteColWallSetting()
        {
            // ////////////////柱墙
            // 柱墙
            TGsGlobal.WStates.ShowParameter.chColTable = (sbyte)(this.cmbColTable.SelectedIndex);//柱表
            // Table type 2 is rejected after the user is told by a message box and replaced with
            // type 1, so chColTable never remains 2 when this method returns.
            if (TGsGlobal.WStates.ShowParameter.chColTable == 2)
            {
                MessageBox.Show("目前在Revit上没有开发广东柱表，程序自动设为国标柱表");
                TGsGlobal.WStates.ShowParameter.chColTable = 1;
            }
            TGsGlobal.WStates.ShowParameter.chColGBInTheLayer = (sbyte)(this.cmbColGBInTheLayer.SelectedIndex);//国标柱表底部同构造层
            // The proportion text goes through StringToShort, so it is stored as a whole number.
            TGsGlobal.WStates.ShowParameter.oColumnPorportion = CyriLin.StringToShort(this.tbxColumnPorportion.Text);//柱表比例

            TGsGlobal.WStates.ShowParameter.chColShowInAColTable = (sbyte)(this.cbxColShowInAColTable.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chColNoAddHeng = (sbyte)(this.cbxColNoAddHeng.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chColNoLineFromCorner = (sbyte)(this.cbxColNoLineFromCorner.Checked ? 1 : 0);//柱子文字标注自边线
            TGsGlobal.WStates.ShowParameter.chAllColumnNoHasLine = (sbyte)(this.cbxAllColumnNoHasLine.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chWallSectMark = (sbyte)(this.cbxWallSectMark.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBranchSectMark = (sbyte)(this.cbxBranchSectMark.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chMarkAColSize = (sbyte)(this.cbxMarkAColSize.Checked ? 1 : 0);//标注角筋尺寸
            TGsGlobal.WStates.ShowParameter.chWallMarkSym = (sbyte)(this.cbxWallMarkSym.Checked ? 1 : 0);//墙身表中加WQ、WZ
            TGsGlobal.WStates.ShowParameter.chNoMarkSymOnWallSteel = (sbyte)(this.cbxNoMarkSymOnWallSteel.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chMarkLcLength = (sbyte)(this.cbxMarkLcLength.Checked ? 1 : 0);//墙末端与暗柱同向截面标注搭接长度
            TGsGlobal.WStates.ShowParameter.chNoDrawBranchSize = (sbyte)(this.cbxNoDrawBranchSize.Checked ? 1 : 0);//支梁不绘制截面
            TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 = (sbyte)(this.cbxNoMarkBranchNoIsQ1.Checked ? 1 : 0);//一个柱墙上只有一个支墙则不标注支墙编号
            TGsGlobal.WStates.ShowParameter.chAColNoNoLine = (sbyte)(this.cbxAColNoNoLine.Checked ? 1 : 0); //暗柱编号不加线
            TGsGlobal.WStates.ShowParameter.chBranchNoNoLine = (sbyte)(this.cbxBranchNoNoLine.Checked ? 1 : 0);//支墙编号不加线
            TGsGlobal.WStates.ShowParameter.chBranchNoParallel = (sbyte)(this.cbxBranchNoParallel.Checked ? 1 : 0);//支墙编号平行支墙
            TGsGlobal.WStates.ShowParameter.chAColNoAddHeng = (sbyte)(this.cbxAColNoAddHeng.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chBranchNoAddHeng = (sbyte)(this.cbxBranchNoAddHeng.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chAColNoFor11G101 = (sbyte)(this.cbxAColNoFor11G101.Checked ? 1 : 0);//11G101暗柱编号规则
            TGsGlobal.WStates.ShowParameter.chUpDownAColNo = (sbyte)(this.cbxUpDownAColNo.Checked ? 1 : 0);//上下相同暗柱编号
            TGsGlobal.WStates.ShowParameter.chShadowColWall = (sbyte)(this.cbxShadowColWall.Checked ? 1 : 0); //绘制暗柱暗梁暗支梁
            TGsGlobal.WStates.ShowParameter.chProofFill = (sbyte)(this.cbxProofFill.Checked ? 1 : 0); //适度填充
            TGsGlobal.WStates.ShowParameter.chHollowAColCornerSteel = (sbyte)(this.cbxHollowAColCornerSteel.Checked ? 1 : 0);//暗柱角筋与墙内侧边留空
            TGsGlobal.WStates.ShowParameter.chCornerSteelDisColor = (sbyte)(this.cbxCornerSteelDisColor.Checked ? 1 : 0);//角筋显示颜色
            TGsGlobal.WStates.ShowParameter.chAColFHDensity = (sbyte)(this.cbxAColFHDensity.Checked ? 1 : 0);//暗柱复合箍
            TGsGlobal.WStates.ShowParameter.chGZAColFHDensity = (sbyte)(this.cbxGZAColFHDensity.Checked ? 1 : 0);//改造暗柱复合箍
            TGsGlobal.WStates.ShowParameter.ch135Hook = (sbyte)(this.cbx135Hook.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chSPullSteel = (sbyte)(this.cbxSPullSteel.Checked ? 1 : 0);//显示S形拉筋
            TGsGlobal.WStates.ShowParameter.chCJSingleLine = (sbyte)(this.cbxCJSingleLine.Checked ? 1 : 0);//纵筋显示为单线标筋线
            TGsGlobal.WStates.ShowParameter.chAColTableDrawLc = (sbyte)(this.cbxAColTableDrawLc.Checked ? 1 : 0); //柱墙表中墙身长度标注为搭接长度
            TGsGlobal.WStates.ShowParameter.chColSteelInACol = (sbyte)(this.cbxColSteelInACol.Checked ? 1 : 0); //柱墙表中墙身纵筋通过层数重复利用暗柱纵筋
            TGsGlobal.WStates.ShowParameter.chAColTableDrawSteelStr = (sbyte)(this.cbxAColTableDrawSteelStr.Checked ? 1 : 0); //柱墙表中墙身分布筋绘制实际标筋
            TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc = (sbyte)(this.cbxAColTableShadowHasLc.Checked ? 1 : 0); //柱墙表中标注暗柱纵筋长度
            TGsGlobal.WStates.ShowParameter.chBoundSameDensity = (sbyte)(this.cbxBoundSameDensity.Checked ? 1 : 0);  //墙身拉筋上下排数相同
            TGsGlobal.WStates.ShowParameter.chNoShowDiscut = (sbyte)(this.cbxNoShowDiscut.Checked ? 1 : 0); // 不绘制墙暗柱图例截面
            TGsGlobal.WStates.ShowParameter.chNonShadow = (sbyte)(this.cbxNonShadow.Checked ? 1 : 0); //不绘制暗柱截面
            TGsGlobal.WStates.ShowParameter.chAColNoFromSimple = (sbyte)(this.cbxAColNoFromSimple.Checked ? 1 : 0); //暗柱编号自动从简化截面构件取
            TGsGlobal.WStates.ShowParameter.chShowRestSteelInAColTable = (sbyte)(this.cbxShowRestSteelInAColTable.Checked ? 1 : 0); //剩余RD在墙身表中重复显示
            // Up to four comma-separated proportions are copied, and any unused slots are zeroed.
            // For example, "50,30" gives [50,30,0,0], and a fifth value in the text is ignored.
            List<short> ls = new List<short>();
            CyriLin.String.ParseDatas(tbxAColPorportions.Text, ref ls, ",");//暗柱表比例
            int num = 0;
            for (int i = 0; i < ls.Count && i < 4; ++i)
            {
                // num advances in step with i, so both index the same slot here; num is kept so
                // the zero-fill loop below starts where copying stopped.
                TGsGlobal.WStates.ShowParameter.oAColPorportions[num] = ls[num]; ++num;
            }
            for (int i = num; i < 4; ++i) TGsGlobal.WStates.ShowParameter.oAColPorportions[i] = 0;
            TGsGlobal.WStates.ShowParameter.fCJRatio = CyriLin.StringToFloat(tbxCJRatio.Text);
            TGsGlobal.WStates.ShowParameter.oMaxAColNum = CyriLin.StringToShort(tbxMaxAColNum.Text);//暗柱表最大排数
            // A parsed value of 0, for example from typing 0, is treated as unset and replaced by
            // the default of 5 rows.
            if (TGsGlobal.WStates.ShowParameter.oMaxAColNum == 0)
            {
                TGsGlobal.WStates.ShowParameter.oMaxAColNum = 5; //暗柱表最大排数默认为5
            }
        }

        // 加载时，将配置信息复原到界面
        private void FormHabitSetting_Load(object sender, EventArgs e)
        {
            // Fills the controls from the saved settings before the user sees the dialog, so the
            // Write methods save back the current values for anything left untouched.
            ReadSetting();
        }

        // 保存
        private void btnOk_Click(object sender, EventArgs e)
        {
            // 判断数据有效性
            if (!CheckData()) return;

            // 写入配置信息
            WriteSetting();
            // DialogResult.OK is only set after CheckData passes and WriteSetting has run, so a
            // caller that tests for OK can rely on the settings already being written.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        // 取消 直接关闭，配置信息没有修改
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel never calls WriteSetting, so nothing the user changed in the controls reaches
            // the shared settings from this handler.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps one empty row at the bottom of the simple-steel grid for new input.
        /// </summary>
        private void dgViewSimpleSteel_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A new row is added only when the edited cell is in the current last row and now
            // holds text. Editing earlier rows, or leaving the last row empty, adds nothing, so at
            // most one trailing blank row builds up. WriteSlabSetting skips that blank row when
            // saving.
            if (e.RowIndex == this.dgViewSimpleSteel.RowCount - 1 && this.GetValue(e.RowIndex, e.ColumnIndex).Length > 0)
            {
                AddABlankRow();
            }
        }
    }
}

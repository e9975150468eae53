/*
 * Fills the form's slab, beam and column/wall controls from the shared TGsGlobal.WStates object
 * (mainly its ShowParameter block, plus GeneralInform for the slab steel grid), checks user input
 * before saving, and copies the system-section controls back into the same shared state. Reading
 * turns stored numeric flags into checkbox states, picks combo indices from one or more fields,
 * and joins counted arrays into comma-separated text. Saving runs CheckData as a chain that stops
 * at the first failing section. WriteSetting then runs the four section writers in a fixed order
 * and calls TGsGlobal.WStates.WriteHabitFromIni last, after every section has updated the shared
 * state.
 */
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormHabitSetting : Form
    {
        #region 读取配置项

        /// <summary>
        /// Copies slab-related values from TGsGlobal.WStates into the slab controls; it only reads
        /// the shared state and changes no stored value.
        /// </summary>
        private void ReadSlabSetting()
        {
            // Fields typed as booleans map straight onto checkboxes, while the fields tested with
            // > 0 further down are numeric flags: any positive value checks the box, and zero or a
            // negative value leaves it clear.
            cbx11G101Slab.Checked = TGsGlobal.WStates.ShowParameter.b11G101Slab;
            cbxOnlyReinf.Checked = TGsGlobal.WStates.ShowParameter.bOnlyReinf;
            cbxNoSingleDouble.Checked = TGsGlobal.WStates.ShowParameter.bNoSingleDouble;

            cbxSlabInterval.Checked = TGsGlobal.WStates.ShowParameter.slabinterval;
            cbx11G101SlabHook.Checked = TGsGlobal.WStates.ShowParameter.ch11G101SlabHook > 0;
            cbxNoThroughSlabBrein.Checked = TGsGlobal.WStates.ShowParameter.chNoThroughSlabBrein > 0;
            cbxNoDrawBrein.Checked = TGsGlobal.WStates.ShowParameter.bNoDrawBrein;
            cbxSteel3Hook.Checked = TGsGlobal.WStates.ShowParameter.chSteel3Hook > 0;
            cbxNoMergeSlab.Checked = TGsGlobal.WStates.ShowParameter.chNoMergeSlab > 0;
            cbxColNoOnSlab.Checked = TGsGlobal.WStates.ShowParameter.bColNoOnSlab;
            cbxSlabDi.Checked = TGsGlobal.WStates.ShowParameter.slabdi;
            cbxSlabDl.Checked = TGsGlobal.WStates.ShowParameter.slabdl;
            cbxSlabDil.Checked = TGsGlobal.WStates.ShowParameter.slabdil;

            // The stored number is used directly as the combo index, so it must lie within the
            // combo's item range; WinForms throws ArgumentOutOfRangeException for an index below
            // -1 or at or past the item count.
            cmbSlabThickFrame.SelectedIndex = TGsGlobal.WStates.ShowParameter.chSlabThickFrame;

            // bSlabNoB takes precedence over bSlabNoLB: when both are set, index 0 wins, and index
            // 2 is chosen only when neither is set.
            if (TGsGlobal.WStates.ShowParameter.bSlabNoB)
            {
                cmbSlabNoType.SelectedIndex = 0;
            }
            else if (TGsGlobal.WStates.ShowParameter.bSlabNoLB)
            {
                cmbSlabNoType.SelectedIndex = 1;
            }
            else
            {
                cmbSlabNoType.SelectedIndex = 2;
            }

            // Only zero selects index 0; any nonzero value, including a negative one, selects
            // index 1.
            if (TGsGlobal.WStates.ShowParameter.chSlabSizeHornShow == 0)
            {
                cmbSlabSizeHornShow.SelectedIndex = 0;
            }
            else
            {
                cmbSlabSizeHornShow.SelectedIndex = 1;
            }

            // Values 0 and 1 map to the same index, and every other value, such as 2 or 7 or -1,
            // falls through to index 2.
            if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 0)
            {
                cmbLenFromEdge.SelectedIndex = 0;
            }
            else if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 1)
            {
                cmbLenFromEdge.SelectedIndex = 1;
            }
            else
            {
                cmbLenFromEdge.SelectedIndex = 2;
            }

            // The checks run from 2 down to 1, and any unknown value falls back to index 0, unlike
            // bLenFromEdge above, whose fallback is the last index.
            if (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 2)
            {
                cmbSameLenTwoShow.SelectedIndex = 2;
            }
            else if (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 1)
            {
                cmbSameLenTwoShow.SelectedIndex = 1;
            }
            else
            {
                cmbSameLenTwoShow.SelectedIndex = 0;
            }

            // The thickness text and the bottom steel text on the next line are both given
            // oNoMarkBottomNum as their count.
            tbxSlabThicks.Text = CyriLin.String.ArrayToString(TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum, TGsGlobal.WStates.ShowParameter.oSlabThicks, ",");
            tbxSlabBottomSteels.Text = TGsGlobal.WStates.GetDistributeSteelString(TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum, TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes, TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams, TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals);
            // F2 always shows two decimals, using the current culture's decimal separator: 1.5
            // becomes "1.50".
            tbxLittleSlabSpan.Text = string.Format("{0:F2}", TGsGlobal.WStates.ShowParameter.fLittleSlabSpan);
            // D formats an integer with no group separators, for example 50 becomes "50"; this
            // format needs an integral value.
            tbxIntervalInteger.Text = string.Format("{0:D}", TGsGlobal.WStates.ShowParameter.oIntervalInteger);
            tbxSlabHsForFill.Text = CyriLin.String.ArrayToString(TGsGlobal.WStates.ShowParameter.oSlabHNum, TGsGlobal.WStates.ShowParameter.fSlabHs, ",");
            // Builds one comma-separated entry per fill, for the first oSlabHNum fills. A fill's
            // scale is added in parentheses only when IsDefaultSlabFillScale rejects the pair, and
            // each entry is upper-cased. Example: "ar-conc" at its default scale and "ar-sand" at
            // a scale of 30 give "AR-CONC,AR-SAND(30)". A count of zero leaves the box empty.
            string str = "";
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabHNum; i++)
            {
                string str1;
                if (TGsGlobal.WStates.IsDefaultSlabFillScale(TGsGlobal.WStates.ShowParameter.szSlabFills[i], TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i]))
                {
                    str1 = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szSlabFills[i]).ToUpper();
                }
                else
                {
                    str1 = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szSlabFills[i], TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i]).ToUpper();
                }

                str += str1;
                // The comma is added only before a later entry, so the text never ends with a
                // separator.
                if (i < (TGsGlobal.WStates.ShowParameter.oSlabHNum - 1))
                {
                    str += ",";
                }
            }
            tbxSlabFills.Text = str;

            // Same join as the fill list above, driven by oSlabTNum and the T arrays.
            tbxSlabTsForFill.Text = CyriLin.String.ArrayToString(TGsGlobal.WStates.ShowParameter.oSlabTNum, TGsGlobal.WStates.ShowParameter.fSlabTs, ",");
            str = "";
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabTNum; i++)
            {
                string str1;
                if (TGsGlobal.WStates.IsDefaultSlabFillScale(TGsGlobal.WStates.ShowParameter.szSlabTFills[i], TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i]))
                {
                    str1 = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szSlabTFills[i]).ToUpper();
                }
                else
                {
                    str1 = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szSlabTFills[i], TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i]).ToUpper();
                }

                str += str1;
                if (i < (TGsGlobal.WStates.ShowParameter.oSlabTNum - 1))
                {
                    str += ",";
                }
            }
            tbxSlabTFills.Text = str;

            cbxKENTG.Checked = TGsGlobal.WStates.ShowParameter.chKENTG > 0;
            // Each entry is its prefix string followed directly by its number, with no separator,
            // so the prefixes "A" and "B" with 150 and 200 give "A150B200".
            str = "";
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.chSlabInterNum; i++)
            {
                str += TGsGlobal.WStates.ShowParameter.chSlabInterStrs[i];
                str += TGsGlobal.WStates.ShowParameter.oSlabInters[i].ToString();
            }
            tbxSlabInterStrs.Text = str;

            str = "";
            // Same prefix-plus-number join as above, using chSlabDiamNum entries.
            for (int i = 0; i < TGsGlobal.WStates.ShowParameter.chSlabDiamNum; i++)
            {
                str += TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[i];
                str += TGsGlobal.WStates.ShowParameter.oSlabDiam[i].ToString();
            }
            tbxSlabDiamStrs.Text = str;

            // The grid is cleared first so that rows from an earlier read don't pile up. The row
            // count comes from GeneralInform, not ShowParameter.
            dgViewSimpleSteel.Rows.Clear();
            for (int i = 0; i < TGsGlobal.WStates.GeneralInform.oSlabReinfNum; i++)
            {
                // GetCell is called with index i right after the row is added, so this relies on
                // rows being appended in order from index 0.
                AddABlankRow();
                GetCell(i, 0).Value = TGsGlobal.WStates.GeneralInform.chReinf[i];
                GetCell(i, 1).Value = TGsGlobal.WStates.GeneralInform.chReinfStr[i];
            }
            // A trailing blank row is always added, so the grid holds oSlabReinfNum + 1 rows, and
            // a single empty row when the count is zero.
            AddABlankRow();
        }

        /// <summary>
        /// Copies the beam settings into the beam tab's controls, reading
        /// TGsGlobal.WStates.ShowParameter only.
        /// </summary>
        private void ReadBeamSetting()
        {
            cbxBottomEveryLine.Checked = TGsGlobal.WStates.ShowParameter.chBottomEveryLine > 0;
            cbxBeamXYOverlap.Checked = TGsGlobal.WStates.ShowParameter.chBeamXYOverlap > 0;
            cbxBeamMajorOrSecond.Checked = TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond > 0;
            cbxNoShowConSameBeamSteel.Checked = TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamSteel > 0;
            cbxNoShowConSameAbutBeamSteel.Checked = TGsGlobal.WStates.ShowParameter.chNoShowConSameAbutBeamSteel > 0;
            cbxNoShowConSameBeamBottomSteel.Checked = TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamBottomSteel > 0;
            cbxMJSameBeamNoShow.Checked = TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow > 0;
            cbxBottomCut.Checked = TGsGlobal.WStates.ShowParameter.chBottomCut > 0;
            cbxAllBeamNoHasLine.Checked = TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine > 0;
            // Both indices are taken as stored, so each value must fit its combo's item range.
            cmbBeamNoLineDot.SelectedIndex = TGsGlobal.WStates.ShowParameter.chBeamNoLineDot;
            cmbBeamNoLineFromBeamEdge.SelectedIndex = TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge;
            cbxNoShowJLSteel.Checked = TGsGlobal.WStates.ShowParameter.chNoShowJLSteel > 0;
            cbxNoMarkWaist.Checked = TGsGlobal.WStates.ShowParameter.chNoMarkWaist > 0;
            cbxBeamNoAddHeng.Checked = TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng > 0;
            cbxBeamNoAddxy.Checked = TGsGlobal.WStates.ShowParameter.chBeamNoAddxy > 0;
            cbxBeamNoAddLayerNo.Checked = TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo > 0;
            // Several flags collapse into one combo index, checked in order; the first positive
            // flag wins. Index 1 is the fallback when all four are zero or less. Example: only
            // chOneSameBranchAndBeamIsSecond and chOneSameBranchIsSecond set gives index 3,
            // because the earlier test matches first.
            if (TGsGlobal.WStates.ShowParameter.chLinkWallIsMajor > 0)
            {
                cmbLinkWallBeamJudge.SelectedIndex = 0;
            }
            else if (TGsGlobal.WStates.ShowParameter.chOnePerpenBranchIsSecond > 0)
            {
                cmbLinkWallBeamJudge.SelectedIndex = 2;
            }
            else if (TGsGlobal.WStates.ShowParameter.chOneSameBranchAndBeamIsSecond > 0)
            {
                cmbLinkWallBeamJudge.SelectedIndex = 3;
            }
            else if (TGsGlobal.WStates.ShowParameter.chOneSameBranchIsSecond > 0)
            {
                cmbLinkWallBeamJudge.SelectedIndex = 4;
            }
            else
            {
                cmbLinkWallBeamJudge.SelectedIndex = 1;
            }

            cbxBeamSteelShowMirror.Checked = TGsGlobal.WStates.ShowParameter.chBeamSteelShowMirror > 0;
            cbxXBLNoFrom1.Checked = TGsGlobal.WStates.ShowParameter.chXBLNoFrom1 > 0;
            // The stored length goes through TGsGlobal.mTomm before it is shown, and the
            // interpolation uses the result's default ToString formatting; the lengths further
            // down follow the same path.
            tbxGBBeamSpanErr.Text = $"{TGsGlobal.mTomm(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr)}";
            tbxMirrorBeamNo.Text = TGsGlobal.WStates.ShowParameter.szMirrorBeamNo;
            tbxMirrorBeamNoAfter.Text = TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter;
            tbxBeamNoBefore.Text = TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
            // G5 keeps at most five significant digits, so 0.123456 becomes "0.12346" and 123456
            // switches to "1.2346E+05".
            tbxLittleBeam.Text = string.Format("{0:G5}", TGsGlobal.WStates.ShowParameter.fLittleBeam);
            // Major and secondary density steel text come from the same GetAHoopSteelString call
            // with a leading argument of 3, and differ only in which diameter and interval fields
            // are passed.
            tbxMajorDensityDiam.Text = TGsGlobal.WStates.GetAHoopSteelString(3, TGsGlobal.WStates.ShowParameter.chMajorDensityDiam, TGsGlobal.WStates.ShowParameter.chMajorDensityJMInter, TGsGlobal.WStates.ShowParameter.chMajorDensityNJMInter);
            tbxSecondDensityDiam.Text = TGsGlobal.WStates.GetAHoopSteelString(3, TGsGlobal.WStates.ShowParameter.chSecondDensityDiam, TGsGlobal.WStates.ShowParameter.chSecondDensityJMInter, TGsGlobal.WStates.ShowParameter.chSecondDensityNJMInter);
            tbxBeamEndDensityBefore.Text = TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore;
            cbxMarkBeamEndDensityRange.Checked = TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange > 0;
            tbxAbutThroughBeamLength.Text = $"{TGsGlobal.mTomm(TGsGlobal.WStates.ShowParameter.fAbutThroughBeamLength)}";
            tbxAbutThroughSteelDist.Text = $"{TGsGlobal.mTomm(TGsGlobal.WStates.ShowParameter.fAbutThroughSteelDist)}";
            tbxLinkBeamWallMinLen.Text = $"{TGsGlobal.mTomm(TGsGlobal.WStates.ShowParameter.fLinkBeamWallMinLen)}";
            // F1 shows one decimal place, so 45 becomes "45.0".
            tbxLinkBeamDeltAngle.Text = string.Format("{0:F1}", TGsGlobal.WStates.ShowParameter.fLinkBeamDeltAngle);
            cbxDensitayNumDiffLink.Checked = TGsGlobal.WStates.ShowParameter.chDensityNumDiffLink > 0;
            cmbLBeamTable.SelectedIndex = TGsGlobal.WStates.ShowParameter.chLBeamTable;
            cbxLLBeamOnColWall.Checked = TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall > 0;
            cbxLLWaistSameHorn.Checked = TGsGlobal.WStates.ShowParameter.chLLWaistSameHorn > 0;
            cbxLBeamNoAddHeng.Checked = TGsGlobal.WStates.ShowParameter.chLBeamNoAddHeng > 0;
            cbxLBeamTwoSameDirWall.Checked = TGsGlobal.WStates.ShowParameter.chLBeamTwoSameDirWall > 0;
            cbxWaistInBeamTable.Checked = TGsGlobal.WStates.ShowParameter.chWaistInBeamTable > 0;
            cbxLLBeamNoCross.Checked = TGsGlobal.WStates.ShowParameter.chLLBeamNoCross > 0;
            cbxLLBeamFromPKPMHole.Checked = TGsGlobal.WStates.ShowParameter.chLLBeamFromPKPMHole > 0;
        }

        /// <summary>
        /// Copies the column and wall settings into that tab's controls, including a rebuilt
        /// proportion list.
        /// </summary>
        private void ReadColWallSetting()
        {
            // Each stored index must fall inside its combo's item range.
            cmbColTable.SelectedIndex = TGsGlobal.WStates.ShowParameter.chColTable;
            cmbColGBInTheLayer.SelectedIndex = TGsGlobal.WStates.ShowParameter.chColGBInTheLayer;
            tbxColumnPorportion.Text = string.Format("{0:D}", TGsGlobal.WStates.ShowParameter.oColumnPorportion);
            cbxColShowInAColTable.Checked = TGsGlobal.WStates.ShowParameter.chColShowInAColTable > 0;
            cbxColNoAddHeng.Checked = TGsGlobal.WStates.ShowParameter.chColNoAddHeng > 0;
            cbxColNoLineFromCorner.Checked = TGsGlobal.WStates.ShowParameter.chColNoLineFromCorner > 0;
            cbxAllColumnNoHasLine.Checked = TGsGlobal.WStates.ShowParameter.chAllColumnNoHasLine > 0;
            cbxWallSectMark.Checked = TGsGlobal.WStates.ShowParameter.chWallSectMark > 0;
            cbxBranchSectMark.Checked = TGsGlobal.WStates.ShowParameter.chBranchSectMark > 0;
            cbxMarkAColSize.Checked = TGsGlobal.WStates.ShowParameter.chMarkAColSize > 0;
            cbxWallMarkSym.Checked = TGsGlobal.WStates.ShowParameter.chWallMarkSym > 0;
            cbxNoMarkSymOnWallSteel.Checked = TGsGlobal.WStates.ShowParameter.chNoMarkSymOnWallSteel > 0;
            cbxMarkLcLength.Checked = TGsGlobal.WStates.ShowParameter.chMarkLcLength > 0;
            cbxNoDrawBranchSize.Checked = TGsGlobal.WStates.ShowParameter.chNoDrawBranchSize > 0;
            cbxNoMarkBranchNoIsQ1.Checked = TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 > 0;
            cbxAColNoNoLine.Checked = TGsGlobal.WStates.ShowParameter.chAColNoNoLine > 0;
            cbxBranchNoNoLine.Checked = TGsGlobal.WStates.ShowParameter.chBranchNoNoLine > 0;
            cbxBranchNoParallel.Checked = TGsGlobal.WStates.ShowParameter.chBranchNoParallel > 0;
            cbxAColNoAddHeng.Checked = TGsGlobal.WStates.ShowParameter.chAColNoAddHeng > 0;
            cbxBranchNoAddHeng.Checked = TGsGlobal.WStates.ShowParameter.chBranchNoAddHeng > 0;
            cbxAColNoFor11G101.Checked = TGsGlobal.WStates.ShowParameter.chAColNoFor11G101 > 0;
            cbxUpDownAColNo.Checked = TGsGlobal.WStates.ShowParameter.chUpDownAColNo > 0;
            cbxShadowColWall.Checked = TGsGlobal.WStates.ShowParameter.chShadowColWall > 0;
            cbxProofFill.Checked = TGsGlobal.WStates.ShowParameter.chProofFill > 0;
            // The parentheses have no effect; this works like the plain > 0 tests above.
            cbxHollowAColCornerSteel.Checked = (TGsGlobal.WStates.ShowParameter.chHollowAColCornerSteel > 0);
            cbxCornerSteelDisColor.Checked = (TGsGlobal.WStates.ShowParameter.chCornerSteelDisColor > 0);
            cbxAColFHDensity.Checked = TGsGlobal.WStates.ShowParameter.chAColFHDensity > 0;
            cbxGZAColFHDensity.Checked = TGsGlobal.WStates.ShowParameter.chGZAColFHDensity > 0;

            cbx135Hook.Checked = TGsGlobal.WStates.ShowParameter.ch135Hook > 0;
            cbxSPullSteel.Checked = TGsGlobal.WStates.ShowParameter.chSPullSteel > 0;

            cbxCJSingleLine.Checked = (TGsGlobal.WStates.ShowParameter.chCJSingleLine > 0);
            cbxAColTableDrawLc.Checked = (TGsGlobal.WStates.ShowParameter.chAColTableDrawLc > 0);
            cbxColSteelInACol.Checked = (TGsGlobal.WStates.ShowParameter.chColSteelInACol > 0);
            cbxAColTableDrawSteelStr.Checked = (TGsGlobal.WStates.ShowParameter.chAColTableDrawSteelStr > 0);
            cbxAColTableShadowHasLc.Checked = (TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc > 0);
            cbxBoundSameDensity.Checked = (TGsGlobal.WStates.ShowParameter.chBoundSameDensity > 0);
            cbxNoShowDiscut.Checked = (TGsGlobal.WStates.ShowParameter.chNoShowDiscut > 0);
            cbxNonShadow.Checked = (TGsGlobal.WStates.ShowParameter.chNonShadow > 0);
            cbxAColNoFromSimple.Checked = (TGsGlobal.WStates.ShowParameter.chAColNoFromSimple > 0);
            cbxShowRestSteelInAColTable.Checked = (TGsGlobal.WStates.ShowParameter.chShowRestSteelInAColTable > 0);


            // Joins up to four nonzero proportions. Zeros are skipped rather than kept in place,
            // so {50, 0, 100, 0} gives "50,100," before trimming and "50,100" after. The fixed
            // bound of 4 means oAColPorportions must have at least four elements, or this throws
            // IndexOutOfRangeException.
            string str = "";
            for (int i = 0; i < 4; i++)
            {
                if (TGsGlobal.WStates.ShowParameter.oAColPorportions[i] != 0)
                {
                    str += TGsGlobal.WStates.ShowParameter.oAColPorportions[i];
                    str += ",";
                }
            }
            str = str.TrimEnd(new char[] { ',' });
            // When all four entries are zero, the box shows the literal "30,40" instead of staying
            // empty.
            if (str.Length == 0)
            {
                str = "30,40";
            }
            tbxAColPorportions.Text = str;
            tbxCJRatio.Text = string.Format("{0:F1}", TGsGlobal.WStates.ShowParameter.fCJRatio);
            tbxMaxAColNum.Text = string.Format("{0:D}", TGsGlobal.WStates.ShowParameter.oMaxAColNum);
        }

        #endregion

        #region 保存配置项
        /// <summary>
        /// Each of the four cell sizes must fall between 10 and 1000 inclusive once converted with
        /// CyriLin.StringToInt: 10 and 1000 pass, 9 and 1001 fail. The first failure shows its
        /// message and returns at once, so later boxes are not checked.
        /// </summary>
        private bool CheckSystemData()
        {
            int s = CyriLin.StringToInt(tbxDDWidthSect.Text);
            if (s < 10 || s > 1000)
            {
                MessageBox.Show("暗柱表大样单元格高度在[0,1000]mm之间.");
                return false;
            }
            int w = CyriLin.StringToInt(tbxDDWidthWidth.Text);
            if (w < 10 || w > 1000)
            {
                MessageBox.Show("暗柱表大样单元格宽度在[0,1000]mm之间.");
                return false;
            }

            int s2 = CyriLin.StringToInt(tbxCDWidthSect.Text);
            if (s2 < 10 || s2 > 1000)
            {
                MessageBox.Show("柱表大样单元格高度在[0,1000]mm之间.");
                return false;
            }
            int w2 = CyriLin.StringToInt(tbxCDWidthWidth.Text);
            if (w2 < 10 || w2 > 1000)
            {
                MessageBox.Show("柱表大样单元格宽度在[0,1000]mm之间.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true with no checks, so slab input never blocks saving.
        /// </summary>
        private bool CheckSlabData()
        {
            return true;
        }

        /// <summary>
        /// Returns true with no checks, so beam input never blocks saving.
        /// </summary>
        private bool CheckBeammData()
        {
            return true;
        }

        /// <summary>
        /// Both values must be strictly positive; zero and negative numbers are rejected, and the
        /// column proportion is checked first.
        /// </summary>
        private bool CheckColWallData()
        {
            int n = CyriLin.StringToInt(tbxColumnPorportion.Text);
            if (n <= 0)
            {
                MessageBox.Show("柱原位大样比例尺>0.");
                return false;
            }
            float f = CyriLin.StringToFloat(tbxCJRatio.Text);
            if (f <= 0)
            {
                MessageBox.Show("抽筋图缩小比例>0.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the section checks in a fixed order and stops at the first false, so the user sees
        /// at most one message for each save attempt.
        /// </summary>
        private bool CheckData()
        {
            if (!CheckSystemData())
            {
                return false;
            }
            if (!CheckSlabData())
            {
                return false;
            }
            if (!CheckBeammData())
            {
                return false;
            }
            if (!CheckColWallData())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The section writers run before WriteHabitFromIni, so that call sees every value the form
        /// has just stored.
        /// </summary>
        private void WriteSetting()
        {
            WriteSystemSetting();
            WriteSlabSetting();
            WriteBeamSetting();
            WriteColWallSetting();
            TGsGlobal.WStates.WriteHabitFromIni();
        }

        /// <summary>
        /// Copies the system tab's widths, flags and fill choices into TGsGlobal.WStates.
        /// </summary>
        private void WriteSystemSetting()
        {
            // Each width is parsed as a double, passed through CyriLin.MMToM_d and narrowed to
            // float. These are the same four boxes that CheckSystemData checks as integers.
            TGsGlobal.WStates.Width.DDWidth.sect = (float)CyriLin.MMToM_d(CyriLin.StringToDouble(tbxDDWidthSect.Text));
            TGsGlobal.WStates.Width.DDWidth.width = (float)CyriLin.MMToM_d(CyriLin.StringToDouble(tbxDDWidthWidth.Text));
            TGsGlobal.WStates.Width.CDWidth.sect = (float)CyriLin.MMToM_d(CyriLin.StringToDouble(tbxCDWidthSect.Text));
            TGsGlobal.WStates.Width.CDWidth.width = (float)CyriLin.MMToM_d(CyriLin.StringToDouble(tbxCDWidthWidth.Text));
            // Only rbnResultShowType2 is tested: when it is checked the value is 1, and any other
            // choice stores 0.
            TGsGlobal.WStates.GeneralInform.chResultShowType = (sbyte)(rbnResultShowType2.Checked ? 1 : 0);
            TGsGlobal.WStates.ShowParameter.chShow65 = (sbyte)(cbxShow65.Checked ? 1 : 0);
            // The text box contents and both shadow-fill fields are passed to DisFillNameAndScale
            // by reference. When it returns false, the name and scale are both overwritten here,
            // so nothing it may have written survives. The fallback stores the trimmed text and
            // picks a scale by name, ignoring case: AR-CONC or AR-SAND get 100 and any other name
            // gets 25. Example: " ar-sand " is trimmed to "ar-sand", matches, and gets 100.
            if (!DisFillNameAndScale(tbxAColShadowFill.Text, ref TGsGlobal.WStates.ShowParameter.szAColShadowFill, ref TGsGlobal.WStates.ShowParameter.oAColShadowFillScale))
            {
                TGsGlobal.WStates.ShowParameter.szAColShadowFill = tbxAColShadowFill.Text.Trim();
                if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColShadowFill, "AR-CONC", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColShadowFillScale = 100;
                }
                else if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColShadowFill, "AR-SAND", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColShadowFillScale = 100;
                }
                else
                {
                    TGsGlobal.WStates.ShowParameter.oAColShadowFillScale = 25;
                }
            }
            // Same parse-then-fallback rule as the shadow fill above, applied to the non-shadow
            // fill fields.
            if (!DisFillNameAndScale(tbxAColNotShadowFill.Text, ref TGsGlobal.WStates.ShowParameter.szAColNotShadowFill, ref TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale))
            {
                TGsGlobal.WStates.ShowParameter.szAColNotShadowFill = tbxAColNotShadowFill.Text.Trim();
                if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColNotShadowFill, "AR-CONC", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale = 100;
                }
                else if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColNotShadowFill, "AR-SAND", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale = 100;
                }
                else
                {
                    TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale = 25;
                }
            }
            // Same fallback rule, applied to the branch shadow fill fields.
            if (!DisFillNameAndScale(tbxBranchShadowFill.Text, ref TGsGlobal.WStates.ShowParameter.szBranchShadowFill, ref TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale))
            {
                TGsGlobal.WStates.ShowParameter.szBranchShadowFill = tbxBranchShadowFill.Text.Trim();
                if (string.Compare(TGsGlobal.WStates.ShowParameter.szBranchShadowFill, "AR-CONC", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale = 100;
                }
                else if (string.Compare(TGsGlobal.WStates.ShowParameter.szBranchShadowFill, "AR-SAND", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale = 100;
                }
                else
                {
                    TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale = 25;
                }
            }
            // Same fallback rule, applied to the GL shadow fill fields.
            if (!DisFillNameAndScale(tbxGLShadowFill.Text, ref TGsGlobal.WStates.ShowParameter.szGLShadowFill, ref TGsGlobal.WStates.ShowParameter.oGLShadowFillScale))
            {
                TGsGlobal.WStates.ShowParameter.szGLShadowFill = tbxGLShadowFill.Text.Trim();
                if (string.Compare(TGsGlobal.WStates.ShowParameter.szGLShadowFill, "AR-CONC", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oGLShadowFillScale = 100;
                }
                else if (string.Compare(TGsGlobal.WStates.ShowParameter.szGLShadowFill, "AR-SAND", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oGLShadowFillScale = 100;
                }
                else
                {
                    TGsGlobal.WStates.ShowParameter.oGLShadowFillScale = 25;
                }
            }
            // Same fallback rule, applied to the table shadow fill fields.
            if (!DisFillNameAndScale(tbxAColTableShadowFill.Text, ref TGsGlobal.WStates.ShowParameter.szAColTableShadowFill, ref TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale))
            {
                TGsGlobal.WStates.ShowParameter.szAColTableShadowFill = tbxAColTableShadowFill.Text.Trim();
                if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColTableShadowFill, "AR-CONC", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale = 100;
                }
                else if (string.Compare(TGsGlobal.WStates.ShowParameter.szAColTableShadowFill, "AR-SAND", true) == 0)
                {
                    TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale = 100;
                }
                else
                {
                    TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale = 25;
                }
            }
            // The combo text is stored as is, except that the exact 不填充 entry is replaced by the
            // literal string "NULL". The match is exact, so a value that differs in spacing is
            // stored unchanged.
            TGsGlobal.WStates.ShowParameter.szHoleShadowFill = cmbHoleShadowFill.Text;
            if (TGsGlobal.WStates.ShowParameter.szHoleShadowFill == "不填充")
            {
                TGsGlobal.WStates.ShowParameter.szHoleShadowFill = "NULL";
            }
            // Same replacement of the 不填充 entry with "NULL", applied to the stair fill.
            TGsGlobal.WStates.ShowParameter.szStairShadowFill = cmbStairShadowFill.Text;
            if (TGsGlobal.WStates.ShowParameter.szStairShadowFill == "不填充")
            {
                TGsGlobal.WStates.ShowParameter.szStairShadowFill = "NULL";
            }
        }
        #endregion
    }
}

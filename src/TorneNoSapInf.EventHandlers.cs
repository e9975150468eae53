/*
 * Event handlers for a WinForms settings dialog whose values live in the global
 * TGsGlobal.States.m_cGeneralInform object. On load, that object's schema data is fetched, the
 * change handlers are attached, and the Read… methods are called group by group. On OK, the
 * handlers are detached and the Write… methods run in a fixed order. The first one that returns
 * false re-attaches the handlers and keeps the dialog open; only a full pass stores the schema
 * data and closes with OK. The other handlers keep dependent controls consistent, move wave names
 * between two list boxes, and take intensity, site and period values from the two zonation
 * dialogs. Two fields, m_sNaf and m_sWaveNameOfTip, carry state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using GsNetControlLibrary;
using GsNetObjects;
using GsNetTools;
using Newtonsoft.Json;
using PrivoNiaTools;
using Application = Autodesk.Revit.ApplicationServices.Application;
using DataFormats = System.Windows.Forms.DataFormats;
using DataObject = System.Windows.Forms.DataObject;
using DialogResult = System.Windows.Forms.DialogResult;
using Line = Autodesk.Revit.DB.Line;
using Control = System.Windows.Forms.Control;
using Cursor = System.Windows.Forms.Cursor;
using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
using Keys = System.Windows.Forms.Keys;
using Application1 = System.Windows.Application;
using DataGridView = System.Windows.Forms.DataGridView;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Timer = System.Windows.Forms.Timer;

namespace PrivoNia
{
    public partial class TorneNoSapInf : Form
    {
        /// <summary>
        /// Detaches the same change handlers that OpenSomeEvent is paired with, so setting control
        /// values does not re-run them while saving. The four drawing-type radio buttons share one
        /// handler, so each one is detached separately. tabControl_SelectedIndexChanged and the
        /// list-box mouse handlers are not touched here.
        /// </summary>
        private void CloseSomeEvent()
        {
            //取消一些事件
            this.cmbPx.SelectedIndexChanged -= new System.EventHandler(this.cmbPx_SelectedIndexChanged);
            this.tbxNdss.TextChanged -= new System.EventHandler(this.tbxNdss_TextChanged);
            this.tbxXblToSide.TextChanged -= new System.EventHandler(this.tbxXblToSideOrCol_TextChanged);
            this.tbxXblToCol.TextChanged -= new System.EventHandler(this.tbxXblToSideOrCol_TextChanged);

            this.cmbGroup.SelectedIndexChanged -= new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
            this.cmbEqWave.SelectedIndexChanged -= new System.EventHandler(this.cmbEqWave_SelectedIndexChanged);
            this.lbxEqWaveSelecting.SelectedIndexChanged -= new System.EventHandler(this.lbxEqWaveSelecting_SelectedIndexChanged);
            this.lbxEqWaveSelected.SelectedIndexChanged -= new System.EventHandler(this.lbxEqWaveSelected_SelectedIndexChanged);
            this.rbnMain.Click -= new System.EventHandler(this.rbnDrawingType_Click);
            this.rbnSecond.Click -= new System.EventHandler(this.rbnDrawingType_Click);
            this.rbnVertical.Click -= new System.EventHandler(this.rbnDrawingType_Click);
            this.rbnSpectrum.Click -= new System.EventHandler(this.rbnDrawingType_Click);


        }

        /// <summary>
        /// The schema data is fetched before any Read… call. Handlers are attached before the
        /// controls are filled, so if a Read… call sets tbxNdss.Text or cmbPx, the matching handler
        /// runs and leaves the enabled state of the dependent boxes in line with the loaded value.
        /// </summary>
        private void TorneNoSapInf_Load(object sender, EventArgs e)
        {
            TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();


            //打开监视事件
            OpenSomeEvent();

            //显示一般信息
            ReadGenInfo();

            //显示地震荷载信息
            ReadQuakeInfo();

            //显示风荷载信息
            ReadWindInfo();

            //显示模态信息
            ReadModInfo();

            //显示材料数据
            ReadMaterialInfo();

            //显示底层计算简化设置
            ReadBaseRoomInfo();

            //显示等反应谱信息
            ReadEqWaveInfo();

            //显示砌体结构信息
            ReadBrickInfo();

        }

        /// <summary>
        /// Each Write… result is checked in turn. On the first false, the handlers are re-attached
        /// and the method returns with the form still open. Groups already written earlier in the
        /// sequence are not undone, so a later failure can leave some groups saved and others not.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //取消一些事件
            CloseSomeEvent();

            //保存一般信息
            if (!WriteGenInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存地震荷载信息
            if (!WriteQuakeInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存风荷载信息
            if (!WriteWindInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存模态信息
            if (!WriteModInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存材料数据
            if (!WriteMaterialInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存底层数简化设置
            if (!WriteBaseRoomInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存等反应谱信息
            if (!WriteEqWaveInfo())
            {
                OpenSomeEvent();
                return;
            }

            //保存砌体结构信息
            if (!WriteBrickInfo())
            {
                OpenSomeEvent();
                return;
            }

            // This is reached only when all eight Write… calls have returned true, so the schema
            // data is stored only after a complete save.
            TGsGlobal.States.m_cGeneralInform.SetGeneralInformSchemaData();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Nothing is written and SetGeneralInformSchemaData is not called here, so the edits in
        /// the controls are not stored by this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only index 1 enables the mass offset box. Any other index, including -1 when nothing is
        /// selected, disables it.
        /// </summary>
        private void cmbPx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPx.SelectedIndex == 1)
            {
                tbxMassOffsets.Enabled = true;
            }
            else
            {
                tbxMassOffsets.Enabled = false;
            }
        }

        /// <summary>
        /// The parsed count decides how many Hf/Sc pairs are editable. A value of 0 or less
        /// disables all three pairs, 1 enables the first pair, and 2 enables the first two. For
        /// example, "2" enables tbxHf1, tbxSc1, tbxHf2 and tbxSc2 and disables the third pair. Any
        /// value of 3 or more enables all six boxes.
        /// </summary>
        private void tbxNdss_TextChanged(object sender, EventArgs e)
        {
            int n = CyriLin.StringToInt(tbxNdss.Text);
            if (n <= 0)
            {
                tbxHf1.Enabled = false;
                tbxSc1.Enabled = false;
                tbxHf2.Enabled = false;
                tbxSc2.Enabled = false;
                tbxHf3.Enabled = false;
                tbxSc3.Enabled = false;
            }
            else if (n <= 1)
            {
                tbxHf1.Enabled = true;
                tbxSc1.Enabled = true;
                tbxHf2.Enabled = false;
                tbxSc2.Enabled = false;
                tbxHf3.Enabled = false;
                tbxSc3.Enabled = false;
            }
            else if (n <= 2)
            {
                tbxHf1.Enabled = true;
                tbxSc1.Enabled = true;
                tbxHf2.Enabled = true;
                tbxSc2.Enabled = true;
                tbxHf3.Enabled = false;
                tbxSc3.Enabled = false;
            }
            else
            {
                tbxHf1.Enabled = true;
                tbxSc1.Enabled = true;
                tbxHf2.Enabled = true;
                tbxSc2.Enabled = true;
                tbxHf3.Enabled = true;
                tbxSc3.Enabled = true;

            }
        }

        /// <summary>
        /// Shared by both inputs, so editing either one recomputes the third share as the remainder
        /// of 100. For example, 30 and 50 give 20. The result is not clamped, so inputs summing to
        /// more than 100 produce a negative value such as -10.
        /// </summary>
        private void tbxXblToSideOrCol_TextChanged(object sender, EventArgs e)
        {
            int n1 = CyriLin.StringToInt(tbxXblToSide.Text);
            int n2 = CyriLin.StringToInt(tbxXblToCol.Text);

            tbxXblToSameAngleBrick.Text = (100 - (n1 + n2)).ToString();
        }

        /// <summary>
        /// The five handlers below only forward to Set_… methods. btnDelete_Click and
        /// btnDeleteAll_Click call some of those methods directly after changing the selection
        /// themselves.
        /// </summary>
        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_CmbGroup_SelectedIndexChanged();
        }

        private void cmbEqWave_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_CmbEqWave_SelectedIndexChanged();
        }

        private void lbxEqWaveSelecting_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_lbxEqWaveSelecting_SelectedIndexChanged();
        }

        private void lbxEqWaveSelected_SelectedIndexChanged(object sender, EventArgs e)
        {
            Set_lbxEqWaveSelected_SelectedIndexChanged();
        }

        private void rbnDrawingType_Click(object sender, EventArgs e)
        {
            Set_rbnDrawingType_Click();
        }

        /// <summary>
        /// Appends every name from the available list to the chosen list in its current order.
        /// Names that WaveIsSelected reports as already chosen are skipped, so repeated clicks add
        /// no duplicates.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lbxEqWaveSelecting.Items.Count; i++)
            {
                string sName = lbxEqWaveSelecting.Items[i].ToString();
                if (WaveIsSelected(sName)) continue;
                lbxEqWaveSelected.Items.Add(sName);
            }
        }

        /// <summary>
        /// Same as select-all, but only the highlighted items of the available list are appended,
        /// in the order SelectedItems returns them.
        /// </summary>
        private void btnSelected_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lbxEqWaveSelecting.SelectedItems.Count; i++)
            {
                string sName = lbxEqWaveSelecting.SelectedItems[i].ToString();
                if (WaveIsSelected(sName)) continue;
                lbxEqWaveSelected.Items.Add(sName);
            }
        }

        /// <summary>
        /// The selected indices are copied out before removal because removing items changes
        /// SelectedIndices as the loop runs.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lbxEqWaveSelected.SelectedIndices.Count > 0)
            {
                List<int> iSelectedList = new List<int>();
                for (int i = 0; i < lbxEqWaveSelected.SelectedIndices.Count; i++)
                {
                    iSelectedList.Add(lbxEqWaveSelected.SelectedIndices[i]);
                }

                //排序
                for (int i = 0; i < iSelectedList.Count - 1; i++)
                {
                    for (int j = i + 1; j < iSelectedList.Count; j++)
                    {
                        if (iSelectedList[i] > iSelectedList[j])
                        {
                            int iTemp = iSelectedList[i];
                            iSelectedList[i] = iSelectedList[j];
                            iSelectedList[j] = iTemp;
                        }
                    }
                }

                if (iSelectedList.Count > 0)
                {
                    // Removing from the end keeps the lower indices valid. With indices 1 and 3,
                    // index 3 is removed first and then 1. Removing 1 first would shift the old
                    // item 3 to position 2, and the wrong item would be deleted.
                    for (int i = iSelectedList.Count - 1; i >= 0; i--)
                    {
                        lbxEqWaveSelected.Items.RemoveAt(iSelectedList[i]);
                    }

                    // After deletion, a row is always re-selected and the matching Set_… method is
                    // called, so the dependent display follows either the first remaining chosen
                    // wave or the first available wave.
                    if (lbxEqWaveSelected.Items.Count > 0)
                    {
                        lbxEqWaveSelected.SetSelected(0, true);
                        Set_lbxEqWaveSelected_SelectedIndexChanged();
                    }
                    else
                    {
                        lbxEqWaveSelecting.SetSelected(0, true);
                        Set_lbxEqWaveSelecting_SelectedIndexChanged();
                    }

                }

            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            // Empties the chosen list, then selects the first available wave and refreshes the
            // display from that list.
            lbxEqWaveSelected.Items.Clear();

            //要执行已选择项之先
            lbxEqWaveSelecting.SetSelected(0, true);
            Set_lbxEqWaveSelecting_SelectedIndexChanged();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The spectrum page is found by its tab position, so reordering the tabs changes which
            // page triggers this block.
            if (tabControl.SelectedIndex == 6)//等反应谱页面开始时
            {
                // The intensity combo index is mapped to a degree value: 0→6, 1→7, 2→7.5, 3→8,
                // 4→8.5, 5→9. Any other index keeps the default of 7.
                float n = 7;
                switch (cmbNaf.SelectedIndex)
                {
                    case 0:
                        n = 6f;
                        break;
                    case 1:
                        n = 7f;
                        break;
                    case 2:
                        n = 7.5f;
                        break;
                    case 3:
                        n = 8.0f;
                        break;
                    case 4:
                        n = 8.5f;
                        break;
                    case 5:
                        n = 9.0f;
                        break;
                }

                float nSource = CyriLin.StringToFloat(m_sNaf);
                // The three Calc boxes are recomputed only when the intensity differs from the
                // value stored in m_sNaf. For example, with m_sNaf at "7" and combo index 3, n is
                // 8, m_sNaf becomes "8", and all three boxes are rewritten. Reopening the tab with
                // the same combo value then changes nothing.
                if (Math.Abs(n - nSource) > 0.001)
                {
                    m_sNaf = n.ToString();

                    tbxCalcMain.Text = ModCalcTopValue(tbxCalcMain.Text, n);
                    tbxCalcSecond.Text = ModCalcTopValue(tbxCalcSecond.Text, n);
                    tbxCalcVertical.Text = ModCalcTopValue(tbxCalcVertical.Text, n);
                }
            }
        }

        /// <summary>
        /// Shared by both wave list boxes; sender is cast as a ListBox. m_sWaveNameOfTip caches the
        /// item under the pointer, and the case-insensitive compare skips rebuilding the tip while
        /// the mouse stays on the same item. Empty space clears the tip. A null tip from
        /// GetEqWaveTip is shown as an empty string.
        /// </summary>
        private void lbxEqWave_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListBox objList = sender as ListBox;

            int index = objList.IndexFromPoint(e.Location);
            if (index == -1)
            {
                SetTipMessage(objList, "");
                return;
            }
            else
            {
                string value = objList.GetItemText(objList.Items[index]);

                if (String.Compare(value, m_sWaveNameOfTip, true) == 0) return;

                m_sWaveNameOfTip = value;

                string sTip = GetEqWaveTip(m_sWaveNameOfTip);
                if (sTip == null) sTip = "";

                SetTipMessage(objList, sTip);
            }

        }


        /// <summary>
        /// Clearing the cached name as well as the tip means re-entering the same item later
        /// rebuilds and shows its tip again.
        /// </summary>
        private void lbxEqWave_MouseLeave(object sender, EventArgs e)
        {
            ListBox objList = sender as ListBox;

            SetTipMessage(objList, "");
            m_sWaveNameOfTip = "";
        }

        /// <summary>
        /// Painting of the wave panel is handed entirely to m_pParaWin.
        /// </summary>
        private void panelEqWaveWin_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_pParaWin.OnPaint(sender, e);
        }

        /// <summary>
        /// The dialog receives the current settings. The quake level and design group are passed as
        /// combo index + 1 (1-based), the site class as the raw combo index, and the intensity
        /// through the same index-to-degree mapping used for the spectrum tab.
        /// </summary>
        private void btnZonationMap_Click(object sender, EventArgs e)
        {
            sbyte chQuakeLevel = (sbyte)(cmbQuakeLevel.SelectedIndex + 1);

            float Naf = 7;
            switch (cmbNaf.SelectedIndex)
            {
                case 0:
                    Naf = 6f;//建筑设防烈度6度地震
                    break;
                case 1:
                    Naf = 7f;//建筑设防烈度7度地震
                    break;
                case 2:
                    Naf = 7.5f;//建筑设防烈度7.5度地震
                    break;
                case 3:
                    Naf = 8.0f;//建筑设防烈度8度地震
                    break;
                case 4:
                    Naf = 8.5f;//建筑设防烈度8.5度地震
                    break;
                case 5:
                    Naf = 9.0f;//建筑设防烈度9度地震
                    break;
            }


            sbyte Kd = (sbyte)(cmbKd.SelectedIndex);
            sbyte Ner = (sbyte)(cmbNer.SelectedIndex + 1);

            FormZonationMap pFormZonationMap = new FormZonationMap();
            pFormZonationMap.m_chQuakeLevel = chQuakeLevel;
            pFormZonationMap.m_Naf = Naf;
            pFormZonationMap.m_Ner = Ner;
            pFormZonationMap.m_Kd = Kd;

            // On cancel, none of the controls below are changed.
            if (pFormZonationMap.ShowDialog() != DialogResult.OK) return;

            Naf = pFormZonationMap.m_Naf;
            Ner = pFormZonationMap.m_Ner;
            Kd = pFormZonationMap.m_Kd;
            float afaMax = pFormZonationMap.GetCurrentAfaMax();
            float eigenPeriod = pFormZonationMap.GetCurrentEigenPeriod();

            // Index 1 (7 degrees) is preset, so a returned intensity that matches none of the six
            // values within 0.00001 selects 7 degrees.
            cmbNaf.SelectedIndex = 1;
            if (CyriLin.FloatNumberIsEqual(Naf, 6f, 0.00001))//建筑设防烈度6度地震
            {
                cmbNaf.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7f, 0.00001))//建筑设防烈度7度地震
            {
                cmbNaf.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7.5f, 0.00001))//建筑设防烈度7.5度地震
            {
                cmbNaf.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8f, 0.00001))//建筑设防烈度8度地震
            {
                cmbNaf.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8.5f, 0.00001))//建筑设防烈度8.5度地震
            {
                cmbNaf.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 9f, 0.00001))//建筑设防烈度9度地震
            {
                cmbNaf.SelectedIndex = 5;
            }

            //场地类别
            cmbKd.SelectedIndex = Kd;

            //设计地震分组
            cmbNer.SelectedIndex = Ner - 1;

            //水平地震影响系数最大值
            tbxHornQuakeMaxValue.Text = string.Format("{0:G5}", afaMax);

            //特征周期
            tbxPeriod.Text = string.Format("{0:G7}", eigenPeriod);
        }

        /// <summary>
        /// Same exchange as btnZonationMap_Click, but with FormQuake2016. Because cmbNaf is set
        /// without updating m_sNaf, the spectrum tab handler picks up a changed intensity the next
        /// time that tab is opened.
        /// </summary>
        private void btnQuake2016_Click(object sender, EventArgs e)
        {
            sbyte chQuakeLevel = (sbyte)(cmbQuakeLevel.SelectedIndex + 1);

            float Naf = 7;
            switch (cmbNaf.SelectedIndex)
            {
                case 0:
                    Naf = 6f;//建筑设防烈度6度地震
                    break;
                case 1:
                    Naf = 7f;//建筑设防烈度7度地震
                    break;
                case 2:
                    Naf = 7.5f;//建筑设防烈度7.5度地震
                    break;
                case 3:
                    Naf = 8.0f;//建筑设防烈度8度地震
                    break;
                case 4:
                    Naf = 8.5f;//建筑设防烈度8.5度地震
                    break;
                case 5:
                    Naf = 9.0f;//建筑设防烈度9度地震
                    break;
            }


            sbyte Kd = (sbyte)(cmbKd.SelectedIndex);
            sbyte Ner = (sbyte)(cmbNer.SelectedIndex + 1);

            FormQuake2016 pFormZonationMap = new FormQuake2016();
            pFormZonationMap.m_chQuakeLevel = chQuakeLevel;
            pFormZonationMap.m_Naf = Naf;
            pFormZonationMap.m_Ner = Ner;
            pFormZonationMap.m_Kd = Kd;

            if (pFormZonationMap.ShowDialog() != DialogResult.OK) return;

            Naf = pFormZonationMap.m_Naf;
            Ner = pFormZonationMap.m_Ner;
            Kd = pFormZonationMap.m_Kd;
            float afaMax = pFormZonationMap.GetCurrentAfaMax();
            float eigenPeriod = pFormZonationMap.GetCurrentEigenPeriod();

            cmbNaf.SelectedIndex = 1;
            if (CyriLin.FloatNumberIsEqual(Naf, 6f, 0.00001))//建筑设防烈度6度地震
            {
                cmbNaf.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7f, 0.00001))//建筑设防烈度7度地震
            {
                cmbNaf.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7.5f, 0.00001))//建筑设防烈度7.5度地震
            {
                cmbNaf.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8f, 0.00001))//建筑设防烈度8度地震
            {
                cmbNaf.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8.5f, 0.00001))//建筑设防烈度8.5度地震
            {
                cmbNaf.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 9f, 0.00001))//建筑设防烈度9度地震
            {
                cmbNaf.SelectedIndex = 5;
            }

            //场地类别
            cmbKd.SelectedIndex = Kd;

            //设计地震分组
            cmbNer.SelectedIndex = Ner - 1;

            //水平地震影响系数最大值
            tbxHornQuakeMaxValue.Text = string.Format("{0:G5}", afaMax);

            //特征周期
            tbxPeriod.Text = string.Format("{0:G7}", eigenPeriod);
        }

        /// <summary>
        /// Passes the checkbox state straight to AutoNModeChecked.
        /// </summary>
        private void cbxAutoNMode_CheckedChanged(object sender, EventArgs e)
        {
            AutoNModeChecked(cbxAutoNMode.Checked);
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose (disposing is true) and
        /// only when it exists. The base Form dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

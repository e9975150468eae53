/*
 * Part of the TorneNoSapInf form that checks and stores masonry settings into the shared global
 * state, rebuilds the wind entries of the load-case name list, and lets the user browse and
 * preview earthquake waves. For waves, a group index picks a library file, and SetWaveName sorts
 * that file's wave names into user, RH, TH and old lists and fills the period combo.
 * Set_CmbEqWave_SelectedIndexChanged filters those lists into the candidate list box. Picking a
 * wave in either list box reads it into m_eqWaveInfo, then updates the radio buttons, the
 * maximum-value boxes and m_sShowTextOnParaWin, and invalidates the canvas. DrawEqWaveGraph then
 * draws either the response spectrum or one acceleration component from that shared wave data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GsNetControlLibrary;
using GsNetObjects;
using HtmlAgilityPack;
using Microsoft.CSharp;
using Newtonsoft.Json;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TorneNoSapInf : Form
    {
        /// <summary>
        /// Reads the masonry controls, checks each value in turn and stops at the first one out of
        /// range, showing a message and returning false. All writes to Brick happen only after
        /// every check passes, so a rejected input leaves the stored settings unchanged.
        /// </summary>
        private bool WriteBrickInfo()
        {
            sbyte sTypeIndex = (sbyte)cmbStructType.SelectedIndex;
            sbyte sFrameCompIndex = (sbyte)cmbFrameComp.SelectedIndex;

            // Any index outside 0..5, such as -1 when nothing is selected, keeps the default of 7.
            float splitLevel = 7f;
            switch (cmbSplitLevel.SelectedIndex)
            {
                case 0:
                    splitLevel = 6;
                    break;
                case 1:
                    splitLevel = 7;
                    break;
                case 2:
                    splitLevel = 7.5f;
                    break;
                case 3:
                    splitLevel = 8;
                    break;
                case 4:
                    splitLevel = 8.5f;
                    break;
                case 5:
                    splitLevel = 9;
                    break;
            }
            // These two settings are stored 1-based, so list index 0 becomes 1 and an empty
            // selection (-1) becomes 0.
            sbyte sStiffTypeMode = (sbyte)(cmbFloorStiffType.SelectedIndex + 1);
            sbyte sMaterialIndex = (sbyte)(cmbBrickMaterial.SelectedIndex + 1);
            sbyte sConAffect = cmbColAffect.SelectedIndex == 0 ? (sbyte)1 : (sbyte)0;
            sbyte sNumFrame = CyriLin.StringToSByte(tbxNumFrame.Text);
            float fWeight = CyriLin.StringToFloat(tbxBrickWeight.Text);
            // The boxes hold percentages and are stored as fractions, so "30" becomes 0.3.
            float fAddStrRat = CyriLin.StringToFloat(tbxXblToSide.Text) * 0.01f;
            float fAddColRat = CyriLin.StringToFloat(tbxXblToCol.Text) * 0.01f;
            float fBD_Ratio = CyriLin.StringToFloat(tbxBeamDis1.Text);
            float fBD_Ratio2 = CyriLin.StringToFloat(tbxBeamDis2.Text);
            sbyte chIsLvPaiOpen = cmbConMortar.SelectedIndex == 0 ? (sbyte)1 : (sbyte)0;

            // 上部砌体结构或底框、内框架、配筋砌块砌体结构中的多孔砖砌体
            float fRat = CyriLin.StringToFloat(tbxHollowRat.Text) * 0.01f;

            // The frame-layer count is checked only for structure type indices 2 and 3. For other
            // types any parsed value is stored unchecked.
            if (sTypeIndex == 2 || sTypeIndex == 3)
            {
                if (sNumFrame <= 0 || sNumFrame > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("0<底框中的框架层数或混合结构中含有框架的混合层数<=最大结构层数", "提示");
                    return false;
                }
            }

            if (fWeight < 0 || fWeight > 100)
            {
                MessageBox.Show("0<=砌体墙容重<=100", "提示");
                return false;
            }

            // The 0.00001 margin lets an entry of exactly 0 or 100 pass after float rounding of
            // the percentage conversion.
            if (fAddStrRat < -0.00001 || fAddStrRat > 1.00001)
            {
                MessageBox.Show("0<=悬臂梁荷载导荷至悬臂端两侧砖墙的比例<=100", "提示");
                return false;
            }


            if (fAddColRat < -0.00001 || fAddColRat > 1.00001)
            {
                MessageBox.Show("0<=悬臂梁荷载导荷至悬臂端构造柱的比例<=100", "提示");
                return false;
            }

            // The two cantilever shares together may not exceed the whole load. For example, 60
            // and 50 give 1.1 and are rejected.
            if (fAddColRat + fAddStrRat > 1.00001)
            {
                MessageBox.Show("悬臂梁荷载导荷至悬臂端两侧砖墙和构造柱的比例之和不能大于100", "提示");
                return false;
            }

            // Both reduction factors must be strictly positive, within the small tolerance, and at
            // most 1.
            if (fBD_Ratio < 0.00001 || fBD_Ratio > 1)
            {
                MessageBox.Show("0<无洞口墙梁折减系数<=1", "提示");
                return false;
            }

            if (fBD_Ratio2 < 0.00001 || fBD_Ratio2 > 1)
            {
                MessageBox.Show("0<有洞口墙梁折减系数<=1", "提示");
                return false;
            }

            // The hollow ratio is limited to 0 through 90 percent, stored as 0 to 0.9.
            if (fRat < -0.00001 || fRat > 0.90001)
            {
                MessageBox.Show("0<=多孔砌体材料的孔洞率<=90", "提示");
                return false;
            }

            TGsGlobal.States.m_cGeneralInform.Brick.structtype = sTypeIndex;
            TGsGlobal.States.m_cGeneralInform.Brick.framecomp = sFrameCompIndex;
            TGsGlobal.States.m_cGeneralInform.Brick.splitlevel = splitLevel;
            TGsGlobal.States.m_cGeneralInform.Brick.floorstifftype = sStiffTypeMode;
            TGsGlobal.States.m_cGeneralInform.Brick.brickmaterial = sMaterialIndex;
            TGsGlobal.States.m_cGeneralInform.Brick.colaffect = sConAffect;
            TGsGlobal.States.m_cGeneralInform.Brick.numframe = sNumFrame;
            TGsGlobal.States.m_cGeneralInform.Brick.brickweight = fWeight;
            TGsGlobal.States.m_cGeneralInform.Brick.xbltoside = fAddStrRat;
            TGsGlobal.States.m_cGeneralInform.Brick.xbltocol = fAddColRat;
            TGsGlobal.States.m_cGeneralInform.Brick.beamdis1 = fBD_Ratio;
            TGsGlobal.States.m_cGeneralInform.Brick.beamdis2 = fBD_Ratio2;
            TGsGlobal.States.m_cGeneralInform.Brick.conmortar = chIsLvPaiOpen;
            TGsGlobal.States.m_cGeneralInform.Brick.fHollowRat = fRat;
            return true;
        }

        /// <summary>
        /// Replaces the block of names containing "风" with one entry per configured wind angle.
        /// beginIndex is the first such name and endIndex is one past the last, so any non-wind
        /// names between them are removed as well.
        /// </summary>
        private static void ModifyWindWorkName()
        {
            int beginIndex = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count;
            int endIndex;

            for (int index = 0; index < TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count; ++index)
            {
                if (TGsGlobal.States.m_cGeneralInform.szWorkNameList[index].szWorkName.Contains("风"))
                {
                    beginIndex = index;
                    break;
                }
            }

            // Without a wind name, both indices stay at Count, so the new entries are appended at
            // the end.
            endIndex = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count;
            for (int index = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count - 1; index >= 0; --index)
            {
                if (TGsGlobal.States.m_cGeneralInform.szWorkNameList[index].szWorkName.Contains("风"))
                {
                    endIndex = index + 1;
                    break;
                }
            }

            // Angles are inserted at the same position in reverse order, so angle[0] ends up
            // first. For example, with old entries at 2..3 and angles 0, 45 and 90, the list
            // becomes old, old, 0, 45, 90 before the old pair is removed.
            for (int index = TGsGlobal.States.m_cGeneralInform.Wind.numangle - 1; index >= 0; --index)
            {
                TWorkName cWorkName = new TWorkName();
                // The cast truncates, so an angle of 22.5 is named "22度风荷载".
                int iTemp = (int)TGsGlobal.States.m_cGeneralInform.Wind.angle[index];
                cWorkName.szWorkName = iTemp + "度风荷载";
                cWorkName.szSimpleWorkName = iTemp + "风";
                cWorkName.chWorkCombType = 5;
                TGsGlobal.States.m_cGeneralInform.szWorkNameList.Insert(endIndex, cWorkName);
            }

            // Removes the old wind entries, which still sit before the inserted ones. When no name
            // contains "风", beginIndex and endIndex are both Count, so nothing is removed.
            TGsGlobal.States.m_cGeneralInform.szWorkNameList.RemoveRange(beginIndex, endIndex - beginIndex);
        }

        /// <summary>
        /// Builds a free-standing grid row with the given header text and a single editable text
        /// cell. The caller adds it to a grid.
        /// </summary>
        private DataGridViewRow CreateAParamRow(string name, string value)
        {
            DataGridViewRow row = new DataGridViewRow()
            {
                HeaderCell = { Value = name },
                Height = 20
            };

            DataGridViewCell cell = new DataGridViewTextBoxCell();
            cell.Value = value;
            cell.ReadOnly = false;
            row.Cells.Add(cell);
            return row;
        }

        /// <summary>
        /// The index selects matching entries in both m_sEqWaveDataFilePaths and
        /// m_sEqWaveDataNames, so those two lists must share one order. The method also resets the
        /// period combo, so any earlier period choice is lost.
        /// </summary>
        private void SetWaveName(int iCurEqWaveDataIndex)
        {
            // 读取地震波库中的波名
            List<string> sAllWaveNames = new List<string>();
            EqWaveInfo.CollectWaveName(m_sEqWaveDataFilePaths[iCurEqWaveDataIndex], EqWaveInfo.GetEqWave3DFileFolder(), ref sAllWaveNames);

            // 挑选选中文件中的波名
            m_sUserNames.Clear();
            m_sRHNames.Clear();
            m_sTHNames.Clear();
            m_sOldNames.Clear();
            // In the "2010版" library the category comes from the name prefix. Every name must have
            // at least three characters because of the Substring(0, 3) test.
            if (m_sEqWaveDataNames[iCurEqWaveDataIndex] == "2010版")
            {
                for (int i = 0; i < sAllWaveNames.Count(); i++)
                {
                    if (sAllWaveNames[i].Substring(0, 3) == "用户波")
                    {
                        m_sUserNames.Add(sAllWaveNames[i]);
                    }
                    else if (sAllWaveNames[i].Substring(0, 2) == "RH")
                    {
                        m_sRHNames.Add(sAllWaveNames[i]);
                    }
                    else if (sAllWaveNames[i].Substring(0, 2) == "TH")
                    {
                        m_sTHNames.Add(sAllWaveNames[i]);
                    }
                    else
                    {
                        // 按理应该不会有这一步
                        m_sOldNames.Add(sAllWaveNames[i]);
                    }
                }
            }
            else
            {
                // 公路版地震波库: 用户波、人工波和天然波
                for (int i = 0; i < sAllWaveNames.Count(); i++)
                {
                    // In the other library, RH and TH here hold names that contain "人工波" or "天然波".
                    // Names matching none of the three tests are dropped and do not go into
                    // m_sOldNames.
                    if (sAllWaveNames[i].Substring(0, 3) == "用户波")
                    {
                        m_sUserNames.Add(sAllWaveNames[i]);
                    }
                    else if (sAllWaveNames[i].IndexOf("人工波") >= 0)
                    {
                        m_sRHNames.Add(sAllWaveNames[i]);
                    }
                    else if (sAllWaveNames[i].IndexOf("天然波") >= 0)
                    {
                        m_sTHNames.Add(sAllWaveNames[i]);
                    }
                }
            }

            // The period items differ by library. The code below reads characters 0, 2 and 3 of these
            // labels as the period digits, so labels must keep the "x.xx秒" form.
            cmbEqWave.Items.Clear();
            if (m_sEqWaveDataNames[iCurEqWaveDataIndex] == "2010版")
            {
                cmbEqWave.Items.Add("0.25秒");
                cmbEqWave.Items.Add("0.30秒");
                cmbEqWave.Items.Add("0.35秒");
                cmbEqWave.Items.Add("0.40秒");
                cmbEqWave.Items.Add("0.45秒");
                cmbEqWave.Items.Add("0.55秒");
                cmbEqWave.Items.Add("0.65秒");
                cmbEqWave.Items.Add("0.75秒");
                cmbEqWave.Items.Add("0.90秒");
                cmbEqWave.Items.Add("旧版地震波库");
                cmbEqWave.Items.Add("用户定义");
            }
            else
            {
                cmbEqWave.Items.Add("0.20秒");
                cmbEqWave.Items.Add("0.25秒");
                cmbEqWave.Items.Add("0.30秒");
                cmbEqWave.Items.Add("0.35秒");
                cmbEqWave.Items.Add("0.40秒");
                cmbEqWave.Items.Add("0.45秒");
                cmbEqWave.Items.Add("0.55秒");
                cmbEqWave.Items.Add("0.65秒");
                cmbEqWave.Items.Add("0.75秒");
                cmbEqWave.Items.Add("0.90秒");
                cmbEqWave.Items.Add("1.10秒");
                cmbEqWave.Items.Add("用户定义");
            }

            // Items.Clear resets the selection, so index 0 is chosen again. The explicit call
            // refreshes the candidate list directly, whether or not a change handler is attached
            // at this point.
            cmbEqWave.SelectedIndex = 0;
            Set_CmbEqWave_SelectedIndexChanged();
        }

        /// <summary>
        /// Chooses the picture from the spectrum radio button alone: spectrum when it is checked,
        /// otherwise the acceleration trace. The result is always true.
        /// </summary>
        public bool DrawEqWaveGraph(WaveParaDWin paraDWin, Graphics DC)
        {
            if (rbnSpectrum.Checked)
            {
                PlotSpectrum(paraDWin, DC);
            }
            else
            {
                PlotWave(paraDWin, DC);
            }

            return true;
        }

        /// <summary>
        /// Scales the drawing to the canvas size. The origin sits 5% in from the left and 15% up
        /// from the bottom, leaving room for tick labels. For a canvas 400 wide, the origin x is 20
        /// and the x axis is 360 long.
        /// </summary>
        private void PlotSpectrum(WaveParaDWin pParaDWin, Graphics DC)
        {
            CDoubleRect inRect = new CDoubleRect(0, 0, pParaDWin.Canvas.Width, pParaDWin.Canvas.Height);

            pParaDWin.SetGraphPercent(1);
            pParaDWin.SetScale((float)inRect.left, (float)inRect.bottom, (float)inRect.right, (float)inRect.top);
            pParaDWin.GetScalerOffsetEx2();

            float dwidth = (float)(inRect.right - inRect.left), dheight = (float)(inRect.top - inRect.bottom);

            TCoord cOrigin = new TCoord();
            // 坐标系原点
            cOrigin.x = (float)(inRect.left + dwidth * 0.05f);
            cOrigin.y = (float)(inRect.bottom + dheight * 0.15f);

            float fLenAxisWithScale = dwidth * 0.9f;
            float fLenAxisWithScaleY = dheight * 0.7f;
            PlotSpectrumCoordinateAxis(pParaDWin, DC, m_sShowTextOnParaWin, cOrigin, fLenAxisWithScale, fLenAxisWithScaleY, 5);
            PlotSpectrumLine(pParaDWin, DC, cOrigin, fLenAxisWithScale, fLenAxisWithScaleY, 5);
        }

        private void PlotSpectrumCoordinateAxis(WaveParaDWin pParaDWin, Graphics DC, string sShowText, TCoord Origin, float fxAxisLen, float fyAxisLen, float fScaleLine)
        {
            pParaDWin.SetPen(DashStyle.Solid, 1, Color.Black);

            pParaDWin.Line(DC, Origin.x, Origin.y, Origin.x + fxAxisLen, Origin.y);
            pParaDWin.Line(DC, Origin.x, Origin.y - fScaleLine, Origin.x, Origin.y + fyAxisLen);

            // 绘制箭头
            float fHwindLen = (float)(10.0f * Math.Cos(Math.PI / 6.0));
            float fHwindLen1 = 5;
            pParaDWin.Line(DC, Origin.x + fxAxisLen, Origin.y, Origin.x + fxAxisLen - fHwindLen, Origin.y + fHwindLen1);
            pParaDWin.Line(DC, Origin.x + fxAxisLen, Origin.y, Origin.x + fxAxisLen - fHwindLen, Origin.y - fHwindLen1);

            pParaDWin.Line(DC, Origin.x, Origin.y + fyAxisLen, Origin.x - fHwindLen1, Origin.y + fyAxisLen - fHwindLen);
            pParaDWin.Line(DC, Origin.x, Origin.y + fyAxisLen, Origin.x + fHwindLen1, Origin.y + fyAxisLen - fHwindLen);

            // Six ticks are spaced over the axis minus 10, so the last tick stops 10 short of the
            // arrow tip. A 360 axis gives ticks every 58.33.
            float fxScaler = (fxAxisLen - 10) / 6.0f;
            for (int i = 0; i < 6; ++i)
            {
                pParaDWin.Line(DC, Origin.x + fxScaler * (i + 1), Origin.y, Origin.x + fxScaler * (i + 1), Origin.y - fScaleLine);
            }

            pParaDWin.DelPen();

            CDouble2DPoint point = new CDouble2DPoint();
            float fTemp = 0, fTemp1 = 0;

            pParaDWin.SetFont("宋体", FontStyle.Regular, 9, 0, Color.Black);
            // 规准加速度谱字样
            point.x = Origin.x + fHwindLen1;
            point.y = Origin.y + fyAxisLen;
            pParaDWin.DrawOnULeft(DC, point, "规准加速度谱", ref fTemp, ref fTemp1);

            point.x = Origin.x + fxAxisLen;
            point.y = Origin.y + fHwindLen1;
            pParaDWin.DrawOnDRight(DC, point, "周期(秒)", ref fTemp, ref fTemp1);

            pParaDWin.DelFont();
        }

        /// <summary>
        /// Draws tick labels, a dashed line at the peak value and the curve from m_eqWaveInfo,
        /// which must already hold the spectrum. Fewer than two points draws nothing.
        /// </summary>
        private void PlotSpectrumLine(WaveParaDWin pParaDWin, Graphics DC, TCoord Origin, float fxAxisLen, float fyAxisLen, float fScaleLine)
        {
            // 没有足够的反应谱数据时不绘制
            if (m_eqWaveInfo.m_nAlphNum <= 1)
            {
                return;
            }

            // 去掉箭头，横向留出标注信息
            fxAxisLen -= 10;
            fyAxisLen -= 20;

            CDouble2DPoint point = new CDouble2DPoint();
            float fTemp = 0, fTemp1 = 0;

            pParaDWin.SetFont("宋体", FontStyle.Regular, 9, 0, Color.Black);
            // Treats the last period as the largest. It sets both the full x-axis length and the
            // tick labels.
            double dMaxDt = m_eqWaveInfo.m_pAlphTimeStep[m_eqWaveInfo.m_nAlphNum - 1];
            float fScaler1 = (float)(dMaxDt / 6);
            float fScaler2 = fxAxisLen / 6;
            for (int i = 0; i < 6; ++i)
            {
                point.x = Origin.x + fScaler2 * (i + 1);
                point.y = Origin.y - fScaleLine;
                //标注
                pParaDWin.DrawOnUMiddle(DC, point, ((int)(fScaler1 * (i + 1))).ToString(), ref fTemp, ref fTemp1);
            }

            // 标注Y轴最大值
            point.x = Origin.x + fxAxisLen * 0.5;
            point.y = Origin.y + fyAxisLen;
            string stt = String.Format("{0:F2}", m_eqWaveInfo.m_dMaxAlphX);
            pParaDWin.DrawOnDMiddle(DC, point, stt, ref fTemp, ref fTemp1);

            pParaDWin.DelFont();

            // 绘制规准加速度点划线
            pParaDWin.SetPen(DashStyle.Dash, 1, Color.Red);
            pParaDWin.Line(DC, Origin.x, Origin.y + fyAxisLen, Origin.x + fxAxisLen, Origin.y + fyAxisLen);
            pParaDWin.DelPen();

            // 绘制响应谱曲线
            pParaDWin.SetPen(DashStyle.Solid, 1, Color.Blue);
            // The first segment starts at the origin, so the curve begins at zero before the first
            // sampled period.
            pParaDWin.Line(DC, Origin.x, Origin.y,
                Origin.x + (float)(fxAxisLen * m_eqWaveInfo.m_pAlphTimeStep[0] / dMaxDt),
                Origin.y + (float)(fyAxisLen * m_eqWaveInfo.m_padAlphX[0] / m_eqWaveInfo.m_dMaxAlphX));
            // Each point is placed in proportion to period/maximum period and value/peak value, so
            // the peak value touches the dashed line.
            for (int i = 0; i < m_eqWaveInfo.m_nAlphNum - 1; ++i)
            {
                pParaDWin.Line(DC, Origin.x + (float)(fxAxisLen * m_eqWaveInfo.m_pAlphTimeStep[i] / dMaxDt),
                    Origin.y + (float)(fyAxisLen * m_eqWaveInfo.m_padAlphX[i] / m_eqWaveInfo.m_dMaxAlphX),
                    Origin.x + (float)(fxAxisLen * m_eqWaveInfo.m_pAlphTimeStep[i + 1] / dMaxDt),
                    Origin.y + (float)(fyAxisLen * m_eqWaveInfo.m_padAlphX[i + 1] / m_eqWaveInfo.m_dMaxAlphX));
            }

            pParaDWin.DelPen();
        }

        /// <summary>
        /// Unlike the spectrum, the origin sits at half height so that negative accelerations can
        /// be drawn below the time axis.
        /// </summary>
        private void PlotWave(WaveParaDWin pParaDWin, Graphics DC)
        {
            CDoubleRect inRect = new CDoubleRect(0.0, 0.0, pParaDWin.Canvas.Width, pParaDWin.Canvas.Height);

            pParaDWin.SetGraphPercent(1);
            pParaDWin.SetScale((float)inRect.left, (float)inRect.bottom, (float)inRect.right, (float)inRect.top);
            pParaDWin.GetScalerOffsetEx2();

            float dwidth = (float)(inRect.right - inRect.left), dheight = (float)(inRect.top - inRect.bottom);

            TCoord cOrigin = new TCoord();
            // 坐标系原点
            cOrigin.x = (float)(inRect.left + dwidth * 0.05f);
            cOrigin.y = (float)(inRect.bottom + dheight * 0.5f);

            float fLenAxisWithArrow = (float)(dwidth * 0.9f);
            float fLenAxisWithArrowY = (float)(dheight * 0.9f);
            PlotWaveCoordinateAxis(pParaDWin, DC, m_sShowTextOnParaWin, cOrigin, fLenAxisWithArrow, fLenAxisWithArrowY);
            PlotWaveLine(pParaDWin, DC, cOrigin, fLenAxisWithArrow, fLenAxisWithArrowY);
        }

        private void PlotWaveCoordinateAxis(WaveParaDWin pParaDWin, Graphics DC, string sShowText, TCoord Origin, float fxAxisLen, float fyAxisLen)
        {
            pParaDWin.SetPen(DashStyle.Solid, 1, Color.Black);

            pParaDWin.Line(DC, Origin.x, Origin.y, Origin.x + fxAxisLen, Origin.y);
            // The vertical axis is centred on the origin, with half its length above and half
            // below.
            pParaDWin.Line(DC, Origin.x, Origin.y - fyAxisLen * 0.5f, Origin.x, Origin.y + fyAxisLen * 0.5f);

            // 绘制箭头
            float fHwindLen = (float)(10.0f * Math.Cos(Math.PI / 6.0));
            float fHwindLen1 = 5;
            pParaDWin.Line(DC, Origin.x + fxAxisLen, Origin.y, Origin.x + fxAxisLen - fHwindLen, Origin.y + fHwindLen1);
            pParaDWin.Line(DC, Origin.x + fxAxisLen, Origin.y, Origin.x + fxAxisLen - fHwindLen, Origin.y - fHwindLen1);

            pParaDWin.Line(DC, Origin.x, Origin.y + fyAxisLen * 0.5f, Origin.x - fHwindLen1, Origin.y + fyAxisLen * 0.5f - fHwindLen);
            pParaDWin.Line(DC, Origin.x, Origin.y + fyAxisLen * 0.5f, Origin.x + fHwindLen1, Origin.y + fyAxisLen * 0.5f - fHwindLen);

            pParaDWin.DelPen();

            CDouble2DPoint point = new CDouble2DPoint();
            float fTemp = 0, fTemp1 = 0;

            pParaDWin.SetFont("宋体", FontStyle.Regular, 9, 0, Color.Black);
            point.x = Origin.x + fHwindLen1;
            point.y = Origin.y + fyAxisLen * 0.5;
            pParaDWin.DrawOnULeft(DC, point, "加速度", ref fTemp, ref fTemp1);

            point.x = Origin.x + fxAxisLen;
            point.y = Origin.y + fHwindLen1;
            pParaDWin.DrawOnDRight(DC, point, "时间(秒)", ref fTemp, ref fTemp1);

            point.x = Origin.x + fxAxisLen;
            point.y = Origin.y + fyAxisLen * 0.5;
            pParaDWin.DrawOnURight(DC, point, sShowText, ref fTemp, ref fTemp1);

            pParaDWin.DelFont();
        }

        /// <summary>
        /// Draws the component chosen by the direction radio buttons. It draws nothing when there
        /// are fewer than two samples or when none of those three is checked.
        /// </summary>
        private void PlotWaveLine(WaveParaDWin pParaDWin, Graphics DC, TCoord Origin, float fxAxisLen, float fyAxisLen)
        {
            if (m_eqWaveInfo.m_nGroundAccNum <= 1)
            {
                return;
            }

            fxAxisLen -= 10;
            fyAxisLen -= 10;
            List<double> pGacc = null;
            double dMaxGacc = 1;
            // Every component uses m_nGroundAccNum as its sample count, so each chosen list must
            // hold at least that many values.
            if (rbnMain.Checked)
            {
                pGacc = m_eqWaveInfo.m_padGroundAccX;
                dMaxGacc = m_eqWaveInfo.m_dMaxGroundAccX;
            }
            else if (rbnSecond.Checked)
            {
                pGacc = m_eqWaveInfo.m_padGroundAccY;
                dMaxGacc = m_eqWaveInfo.m_dMaxGroundAccY;
            }
            else if (rbnVertical.Checked)
            {
                pGacc = m_eqWaveInfo.m_padGroundAccZ;
                dMaxGacc = m_eqWaveInfo.m_dMaxGroundAccZ;
            }

            if (pGacc == null)
            {
                return;
            }

            // After both reductions, the trace spans the axis minus 20. For example, a 360 axis
            // with 1001 samples gives 0.34 per segment.
            float fLenSegment = (fxAxisLen - 10) / (m_eqWaveInfo.m_nGroundAccNum - 1);
            float xPos = Origin.x;
            // Half of the reduced height is the largest deflection. A sample equal to dMaxGacc
            // reaches it, and a negative sample goes below.
            float fMaxWavePlotY = (fyAxisLen - 10) * 0.5f;
            pParaDWin.SetPen(DashStyle.Solid, 1, Color.Blue);
            for (int i = 0; i < m_eqWaveInfo.m_nGroundAccNum - 1; ++i)
            {
                pParaDWin.Line(DC, xPos, (float)(Origin.y + fMaxWavePlotY * pGacc[i] / dMaxGacc), (float)(xPos + fLenSegment), (float)(Origin.y + fMaxWavePlotY * pGacc[i + 1] / dMaxGacc));
                xPos += fLenSegment;
            }

            pParaDWin.DelPen();
        }

        /// <summary>
        /// SetWaveName already refreshes the candidate list, so this second call repeats that
        /// refresh.
        /// </summary>
        private void Set_CmbGroup_SelectedIndexChanged()
        {
            SetWaveName(cmbGroup.SelectedIndex);
            Set_CmbEqWave_SelectedIndexChanged();
        }

        /// <summary>
        /// Fills the candidate list for the chosen period item, which must exist because the
        /// selected index is used directly.
        /// </summary>
        private void Set_CmbEqWave_SelectedIndexChanged()
        {
            lbxEqWaveSelecting.Items.Clear();
            string sTemp = cmbEqWave.Items[cmbEqWave.SelectedIndex].ToString();
            if (sTemp.IndexOf("用户定义") >= 0)
            {
                for (int i = 0; i < m_sUserNames.Count; ++i)
                {
                    lbxEqWaveSelecting.Items.Add(m_sUserNames[i]);
                }
            }
            else if (sTemp.IndexOf("旧版地震波库") >= 0)
            {
                for (int i = 0; i < m_sOldNames.Count; ++i)
                {
                    lbxEqWaveSelecting.Items.Add(m_sOldNames[i]);
                }
            }
            else
            {
                // Builds the period tag from the label's decimals. For example, "0.35秒" gives
                // "035", and names containing "035" are listed. "1.10秒" gives "110".
                string sRHNo = sTemp.Substring(0, 1);
                sRHNo += sTemp.Substring(2, 2);

                // 人工波
                for (int i = 0; i < m_sRHNames.Count; ++i)
                {
                    if (m_sRHNames[i].IndexOf(sRHNo) >= 0)
                    {
                        lbxEqWaveSelecting.Items.Add(m_sRHNames[i]);
                    }
                }

                // 天然波
                for (int i = 0; i < m_sTHNames.Count; ++i)
                {
                    if (m_sTHNames[i].IndexOf(sRHNo) >= 0)
                    {
                        lbxEqWaveSelecting.Items.Add(m_sTHNames[i]);
                    }
                }
            }

            // A first wave is loaded and drawn automatically only while nothing has been chosen
            // yet. Otherwise the current preview is kept.
            if (lbxEqWaveSelected.Items.Count <= 0 && lbxEqWaveSelecting.Items.Count > 0)
            {
                lbxEqWaveSelecting.SelectedIndex = 0;
                Set_lbxEqWaveSelecting_SelectedIndexChanged();
            }
        }

        /// <summary>
        /// Loads and previews the highlighted candidate wave. The steps run in a fixed order: read
        /// the data, set the radio buttons from it, show the maxima, then rebuild the caption and
        /// repaint.
        /// </summary>
        private void Set_lbxEqWaveSelecting_SelectedIndexChanged()
        {
            if (lbxEqWaveSelecting.SelectedItems.Count <= 0)
            {
                return;
            }

            // Clearing the other list keeps only one list highlighted. If this leads to
            // Set_lbxEqWaveSelected_SelectedIndexChanged, that method returns at its
            // empty-selection check.
            lbxEqWaveSelected.ClearSelected();
            string sWaveName = lbxEqWaveSelecting.SelectedItem.ToString();
            if (sWaveName.Substring(0, 3) == "用户波")
            {
                // User waves are found by name alone. Other waves are read from the file of the
                // group that is current now.
                m_eqWaveInfo.ReadUserWave(sWaveName);
            }
            else
            {
                m_eqWaveInfo.ReadWave(m_sEqWaveDataFilePaths[cmbGroup.SelectedIndex], sWaveName);
            }
            SwitchRadioButtonOfWave(sWaveName, ref m_eqWaveInfo);
            SetWaveMaxValue();
            Set_rbnDrawingType_Click();
        }

        /// <summary>
        /// Mirrors the candidate handler for the list of chosen waves. A chosen non-user wave is
        /// read from the current group's file, whichever group it was picked from.
        /// </summary>
        private void Set_lbxEqWaveSelected_SelectedIndexChanged()
        {
            if (lbxEqWaveSelected.SelectedItems.Count <= 0)
            {
                return;
            }

            lbxEqWaveSelecting.ClearSelected();
            string sWaveName = lbxEqWaveSelected.SelectedItem.ToString();
            if (sWaveName.Substring(0, 3) == "用户波")
            {
                m_eqWaveInfo.ReadUserWave(sWaveName);
            }
            else
            {
                m_eqWaveInfo.ReadWave(m_sEqWaveDataFilePaths[cmbGroup.SelectedIndex], sWaveName);
            }
            SwitchRadioButtonOfWave(sWaveName, ref m_eqWaveInfo);
            SetWaveMaxValue();
            Set_rbnDrawingType_Click();
        }

        // 必须先读取地震波数据再更新本函数
        private void SwitchRadioButtonOfWave(string sWaveName, ref EqWaveInfo eqWaveInfo)
        {
            // User waves enable only the components present in the data. A missing Y or Z
            // component moves the check to the main direction so that a disabled button is not
            // left checked.
            if (sWaveName.Substring(0, 3) == "用户波")
            {
                // 用户波到底有几个方向是不会变的
                if (eqWaveInfo.m_padGroundAccX != null)
                {
                    rbnMain.Enabled = true;
                }
                else
                {
                    rbnMain.Enabled = false;
                }
                if (eqWaveInfo.m_padGroundAccY != null)
                {
                    rbnSecond.Enabled = true;
                }
                else
                {
                    rbnSecond.Enabled = false;
                    rbnMain.Checked = true;
                }
                if (eqWaveInfo.m_padGroundAccZ != null)
                {
                    rbnVertical.Enabled = true;
                }
                else
                {
                    rbnVertical.Enabled = false;
                    rbnMain.Checked = true;
                }

                // Spectrum drawing is turned off for user, RH and old waves. Only TH waves enable
                // it, and that branch leaves the checked button as it is.
                rbnSpectrum.Enabled = false;
                if (rbnSpectrum.Checked)
                {
                    rbnSpectrum.Checked = false;
                    rbnMain.Checked = true;
                }
            }
            else if (sWaveName.Substring(0, 2) == "RH")
            {
                // 人工波到底有几个方向是不会变的
                rbnMain.Enabled = true;
                rbnSecond.Enabled = true;
                rbnVertical.Enabled = true;
                rbnSpectrum.Enabled = false;
                if (rbnSpectrum.Checked)
                {
                    rbnSpectrum.Checked = false;
                    rbnMain.Checked = true;
                }
            }
            else if (sWaveName.Substring(0, 2) == "TH")
            {
                // 天然波到底有几个方向是不会变的、并且都有反应谱数据
                rbnMain.Enabled = true;
                rbnSecond.Enabled = true;
                rbnVertical.Enabled = true;
                rbnSpectrum.Enabled = true;
            }
            else
            {
                // 旧版波到底有几个方向是不会变的
                rbnMain.Enabled = true;
                rbnSecond.Enabled = false;
                rbnVertical.Enabled = false;
                rbnSpectrum.Enabled = false;
                if (rbnSecond.Checked)
                {
                    rbnSecond.Checked = false;
                    rbnMain.Checked = true;
                }
                if (rbnVertical.Checked)
                {
                    rbnVertical.Checked = false;
                    rbnMain.Checked = true;
                }
                if (rbnSpectrum.Checked)
                {
                    rbnSpectrum.Checked = false;
                    rbnMain.Checked = true;
                }
            }
        }

        /// <summary>
        /// m_sDirection holds one line per component, each ending in '\n'. The main, second or
        /// vertical line is cut out from it. For "X\nY\nZ\n", the second button finds end 1, then
        /// begin 2 and end 3, giving "Y".
        /// </summary>
        private void Set_rbnDrawingType_Click()
        {
            // 绘制方向
            string sDirection = m_eqWaveInfo.m_sDirection;
            if (sDirection.Length > 0)
            {
                int iBeginIndex = 0;
                int iEndIndex = 0;
                if (rbnMain.Checked)
                {
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                }
                else if (rbnSecond.Checked)
                {
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                    iBeginIndex = iEndIndex + 1;
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                }
                else if (rbnVertical.Checked)
                {
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                    iBeginIndex = iEndIndex + 1;
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                    iBeginIndex = iEndIndex + 1;
                    iEndIndex = sDirection.IndexOf('\n', iBeginIndex);
                }
                // With the spectrum checked, both indices stay 0 and the direction becomes empty.
                // A wanted line without its '\n' would make IndexOf return -1, and Substring would
                // then fail.
                sDirection = sDirection.Substring(iBeginIndex, iEndIndex - iBeginIndex);
            }

            // 地震波记录时长
            double dTotalTime = 0;
            string sShowText = "";
            if (rbnMain.Checked || rbnSecond.Checked || rbnVertical.Checked)
            {
                // The record length counts intervals, not samples. For example, 2001 samples at
                // 0.02 s give 40.
                dTotalTime = (m_eqWaveInfo.m_nGroundAccNum - 1) * m_eqWaveInfo.m_dGroundAccTimeStep;
                if (sDirection.Length > 0)
                {
                    sShowText = String.Format("方向:{0},记录时长{1:G5}", sDirection, dTotalTime);
                }
                else
                {
                    sShowText = String.Format("记录时长{0:G5}", dTotalTime);
                }
            }
            // The text stays empty for the spectrum, so no caption is drawn there. The caption is
            // replaced only when it differs, ignoring case.
            if (string.Compare(m_sShowTextOnParaWin, sShowText, true) != 0)
            {
                m_sShowTextOnParaWin = sShowText;
            }

            // Only requests a repaint, and the new caption is used when the canvas is drawn again.
            m_pParaWin.Canvas.Invalidate();
        }

        /// <summary>
        /// G5 keeps five significant digits, so 0.123456 is shown as 0.12346.
        /// </summary>
        private void SetWaveMaxValue()
        {
            tbxMain.Text = String.Format("{0:G5}", m_eqWaveInfo.m_dMaxGroundAccX);
            tbxSecond.Text = String.Format("{0:G5}", m_eqWaveInfo.m_dMaxGroundAccY);
            tbxVertical.Text = String.Format("{0:G5}", m_eqWaveInfo.m_dMaxGroundAccZ);
            tbxStep.Text = String.Format("{0:G5}", m_eqWaveInfo.m_dGroundAccTimeStep);
        }

        /// <summary>
        /// Linear search of the chosen list, ignoring case.
        /// </summary>
        private bool WaveIsSelected(string sWaveName)
        {
            for (int i = 0; i < lbxEqWaveSelected.Items.Count; ++i)
            {
                string sName = lbxEqWaveSelected.Items[i].ToString();
                if (string.Compare(sWaveName, sName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The result depends only on fNaf. It is mapped through half-open bands [6.5, 7.2, 7.7,
        /// 8.2, 8.7) to 18, 35, 55, 70, 110 or 140 and formatted with two decimals. For example,
        /// 7.5 gives "55.00", and exactly 6.5 falls into the 35 band.
        /// </summary>
        private string ModCalcTopValue(string sCalcTopValue, float fNaf)
        {
            float fTopValue = CyriLin.StringToFloat(sCalcTopValue);

            float fRatio = 0;
            if (fNaf < 6.5)
            {
                fRatio = (float)18.0;
            }
            else if (fNaf < 7.2)
            {
                fRatio = (float)35.0;
            }
            else if (fNaf < 7.7)
            {
                fRatio = (float)55.0;
            }
            else if (fNaf < 8.2)
            {
                fRatio = (float)70.0;
            }
            else if (fNaf < 8.7)
            {
                fRatio = (float)110.0;
            }
            else
            {
                fRatio = (float)140.0;
            }

            fTopValue = fRatio;
            return string.Format("{0:F2}", fTopValue);
        }

        /// <summary>
        /// Reads the wave into its own EqWaveInfo so that building a tooltip never changes the wave
        /// being previewed. The text is the name, then a blank line and the description, or the
        /// name followed by one newline when no description exists.
        /// </summary>
        private string GetEqWaveTip(string sWaveName)
        {
            // 读波, 不用着急把波赋值给 m_eqWaveInfo
            EqWaveInfo eqWaveInfo = new EqWaveInfo();
            if (sWaveName.Substring(0, 3) == "用户波")
            {
                eqWaveInfo.ReadUserWave(sWaveName);
            }
            else
            {
                eqWaveInfo.ReadWave(m_sEqWaveDataFilePaths[cmbGroup.SelectedIndex], sWaveName);
            }

            string sTemp = sWaveName;
            if (eqWaveInfo.m_sDescription != null)
            {
                sTemp += "\n\n";
                sTemp += eqWaveInfo.m_sDescription;
            }
            else
            {
                sTemp += "\n";
            }

            return sTemp;

        } // end of GetEqWaveTip(sWaveName)

        private void SetTipMessage(Control control, string strTip)
        {
            m_tip.SetToolTip(control, strTip);
        }

        /// <summary>
        /// The manual mode-count box is usable only when automatic mode is off. The mass ratio,
        /// maximum count and their group box are usable only when it is on.
        /// </summary>
        private void AutoNModeChecked(bool bAutoNMode)
        {
            tbxNMode.Enabled = !bAutoNMode;
            tbxMassRatio.Enabled = bAutoNMode;
            tbxMaxNMode.Enabled = bAutoNMode;
            gbxAutoNMode.Enabled = bAutoNMode;
        }

        /// <summary>
        /// Attaches the change handlers, so changes made to these controls before this call do not
        /// reach them. Calling it twice would attach each handler again and run it twice per event.
        /// </summary>
        private void OpenSomeEvent()
        {
            // 主菜单
            cmbPx.SelectedIndexChanged += new EventHandler(cmbPx_SelectedIndexChanged);

            // 结构计算参数
            tbxNdss.TextChanged += new EventHandler(tbxNdss_TextChanged);
            // Both cantilever share boxes use one handler, because their values are checked
            // together.
            tbxXblToSide.TextChanged += new EventHandler(tbxXblToSideOrCol_TextChanged);
            tbxXblToCol.TextChanged += new EventHandler(tbxXblToSideOrCol_TextChanged);

            // 设置地震参数
            cmbGroup.SelectedIndexChanged += new EventHandler(cmbGroup_SelectedIndexChanged);
            cmbEqWave.SelectedIndexChanged += new EventHandler(cmbEqWave_SelectedIndexChanged);
            lbxEqWaveSelecting.SelectedIndexChanged += new EventHandler(lbxEqWaveSelecting_SelectedIndexChanged);
            lbxEqWaveSelected.SelectedIndexChanged += new EventHandler(lbxEqWaveSelected_SelectedIndexChanged);
            // All four drawing-type buttons share one Click handler.
            rbnMain.Click += new EventHandler(rbnDrawingType_Click);
            rbnSecond.Click += new EventHandler(rbnDrawingType_Click);
            rbnVertical.Click += new EventHandler(rbnDrawingType_Click);
            rbnSpectrum.Click += new EventHandler(rbnDrawingType_Click);
        }
    }
}

/*
 * Reads the seismic and wind input controls on the form, parses the text boxes into numbers and
 * arrays, and copies them into the shared TGsGlobal.States.m_cGeneralInform.Quake and .Wind
 * records. Each method validates every value first, shows a message box and returns false at the
 * first failed check. Only after all checks pass does it write to the shared records, so a
 * rejected entry leaves that record unchanged. The structure's floor count m_iFloorNum in the same
 * shared object is the upper bound for all floor numbers. WriteQuakeInfo also keeps m_sNaf and
 * three calculation text boxes in step with the chosen magnitude, and WriteWindInfo finishes by
 * calling ModifyWindWorkName.
 */
using System;
using System.Windows.Forms;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TorneNoSapInf : Form
    {
        /// <summary>
        /// 数据录入地震参数
        /// </summary>
        /// <returns></returns>
        private bool WriteQuakeInfo()
        {
            // Most combo selections are stored as their zero-based index or index + 1. A box with
            // no selection gives -1 here, or 0 after the + 1.
            sbyte sMear = (sbyte)cmbMear.SelectedIndex;
            sbyte sVertQuake = (sbyte)cmbVertQuake.SelectedIndex;
            // Selection index maps to the stored code: index 0 gives 0, indexes 1–3 give 2–4, and
            // index 4 and up give 3 - index (4 gives -1, 5 gives -2). An empty selection (-1)
            // falls into the middle branch and gives 0.
            sbyte sYield = 0;
            if (cmbYield.SelectedIndex == 0)
                sYield = 0;
            else if (cmbYield.SelectedIndex < 4)
                sYield = (sbyte)(cmbYield.SelectedIndex + 1);
            else
                sYield = (sbyte)(3 - cmbYield.SelectedIndex);

            sbyte sQuakeLevel = (sbyte)(cmbQuakeLevel.SelectedIndex + 1);
            // Seven is kept when the selection is outside 0–5, including no selection.
            float fNaf = 7.0f;
            switch (cmbNaf.SelectedIndex)
            {
                case 0: fNaf = 6.0f; break;
                case 1: fNaf = 7.0f; break;
                case 2: fNaf = 7.5f; break;
                case 3: fNaf = 8.0f; break;
                case 4: fNaf = 8.5f; break;
                case 5: fNaf = 9.0f; break;
            }
            sbyte sKd = (sbyte)cmbKd.SelectedIndex;
            sbyte sNer = (sbyte)(cmbNer.SelectedIndex + 1);
            sbyte sTwoEq = (sbyte)(cmbTwoEq.SelectedIndex + 1);
            sbyte sNf = (sbyte)cmbNf.SelectedIndex;
            sbyte sNw = (sbyte)cmbNw.SelectedIndex;
            sbyte sDetail = (sbyte)cmbDetailQuake.SelectedIndex;
            // Scalar text fields are parsed without checks here; their ranges are tested below
            // before anything is stored.
            float fHornQuakeMaxValue = CyriLin.StringToFloat(tbxHornQuakeMaxValue.Text);
            float fPeriod = CyriLin.StringToFloat(tbxPeriod.Text);
            float fGss = CyriLin.StringToFloat(tbxGss.Text);
            float fGam = CyriLin.StringToFloat(tbxGam.Text);
            float[] fSetAngle = new float[8];
            // The parse result is used as the number of directions entered. It is capped at 6,
            // although the buffer holds 8, and this capped count also limits the mass offsets
            // below.
            sbyte sWindAngleNum = (sbyte)CyriLin.String.StringToArray<float>(tbxEqAngle.Text, ref fSetAngle, ",");
            if (sWindAngleNum > 6)
                sWindAngleNum = 6;

            // Either the fixed mode count or the mass ratio and maximum mode count apply,
            // depending on the auto checkbox. Both branches are read here, but only the relevant
            // one is validated and stored.
            sbyte chModeMethod = (sbyte)(cmbModeMethod.SelectedIndex + 1);
            sbyte chAutoNMode = cbxAutoNMode.Checked ? (sbyte)1 : (sbyte)0;//自动确定
            byte Nmode = CyriLin.StringToByte(tbxNMode.Text);//指定振型数
            float fMassRatio = CyriLin.StringToFloat(tbxMassRatio.Text);
            byte chMaxNMode = CyriLin.StringToByte(tbxMaxNMode.Text);//最大振型数

            float fTc = CyriLin.StringToFloat(tbxTc.Text);
            float fEm = CyriLin.StringToFloat(tbxEm.Text);
            sbyte littleatticnum = CyriLin.StringToSByte(tbxLittLeatticNum.Text);
            // Buffer lengths 15 and 10 are the limits on how many floor numbers can be entered.
            // They are checked against the counts typed in the count fields below.
            short[] littleatticfloor = new short[15];
            sbyte littleatticfloorLength;//塔楼数
            littleatticfloorLength = (sbyte)(CyriLin.String.StringToArray<short>(tbxLittleAtticFloorNo.Text, ref littleatticfloor, ","));
            float Rt1 = CyriLin.StringToFloat(tbxRt1.Text);
            sbyte iNumVoLayer = CyriLin.StringToSByte(tbxNumVolayer.Text);
            short[] volayer = new short[10];
            sbyte volayerLength = (sbyte)(CyriLin.String.StringToArray<short>(tbxVolayer.Text, ref volayer, ","));
            float fMaxV0Mag = CyriLin.StringToFloat(tbxMaxV0Mag.Text);//0.2V0调整系数上限
            float fMaxKzColMag = CyriLin.StringToFloat(tbxMaxKZColMag.Text);//框支柱调整系数上限
            sbyte px = (sbyte)cmbPx.SelectedIndex;

            // Validation starts here. Each failure shows the range in its message and returns
            // false before any shared state or text box is changed.
            if (fHornQuakeMaxValue < 0.0 || fHornQuakeMaxValue > 2)
            {
                MessageBox.Show("0<=水平地震影响系数最大值<=2.0", "提示");
                return false;
            }
            if (fPeriod < 0.0 || fPeriod > 6.0)
            {
                MessageBox.Show("0<=特征周期<=6s", "提示");
                return false;
            }
            if (fGss < 0.01 || fGss > 0.1)
            {
                MessageBox.Show("0.01<=计算地震作用的结构阻尼比<=0.1", "提示");
                return false;
            }
            if (fGam < 0.0 || fGam > 1.5)
            {
                MessageBox.Show("0<=影响系数曲线下降段的衰减指数<=1.5", "提示");
                return false;
            }
            if (sWindAngleNum == 0)
            {
                MessageBox.Show("地震方向不能全为0", "提示");
                return false;
            }
            // Angles get a 0.01 tolerance at both ends, so the accepted range is about -0.01 to
            // 179.99 degrees.
            for (int i = 0; i < sWindAngleNum; ++i)
            {
                if (fSetAngle[i] < -0.01 || fSetAngle[i] > 180 - 0.01)//0-179.99
                {
                    MessageBox.Show("0<=地震方向<180", "提示");
                    return false;
                }
            }
            // When bidirectional torsion is selected (stored 2, combo index 1) or an eccentricity
            // option is chosen (px index 1 or above), at least two directions are required. This
            // also makes fSetAngle[1] a parsed value for the next check.
            if (sTwoEq == 2 || px >= 1)
            {
                if (sWindAngleNum < 2)
                {
                    MessageBox.Show("当计算扭转的地震为双向或考虑偶然偏心时，地震方向至少应有两个", "提示");
                    return false;
                }
            }
            if (px >= 1)
            {
                // The first two directions must lie within 5 degrees of 0 and 90. For example, 3
                // and 88 pass, while 10 and 90 fail.
                if (Math.Abs(fSetAngle[0]) > 5 || Math.Abs(fSetAngle[1] - 90) > 5)
                {
                    MessageBox.Show("当考虑偶然偏心时，第1,2个地震方向必须为0,90", "提示");
                    return false;
                }
            }

            if (chAutoNMode == 0)
            {
                // The fixed mode count is accepted from 1 to 199. Zero also results when the text
                // does not parse to a byte.
                if (Nmode < 1 || Nmode >= 200)
                {
                    MessageBox.Show("1<=振型数<=200", "提示");
                    return false;
                }
            }
            else
            {
                // In auto mode the participating mass ratio is a percentage from 50 to 100, and
                // the cap on modes is 1 to 199.
                if (fMassRatio < 50.0 || fMassRatio > 100)
                {
                    MessageBox.Show("50%<=振型参与系数和<=100%", "提示");
                    return false;
                }
                if (chMaxNMode < 1 || chMaxNMode >= 200)
                {
                    MessageBox.Show("1<=最大振型数<=200", "提示");
                    return false;
                }
            }
            if (fTc < -1.0 || fTc > 1.0)
            {
                MessageBox.Show("-1.0<=周期折减系数<=1.0", "提示");
                return false;
            }
            if (fEm < 1.0 || fEm > 3.0)
            {
                MessageBox.Show("1.0<=全楼地震力放大系数<=3.0", "提示");
                return false;
            }
            // The count of small tower floors is bounded twice: by the structure's floor count and
            // by the 15-slot buffer.
            if (littleatticnum < 0 || littleatticnum > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
            {
                MessageBox.Show("0<=顶部小塔楼考虑鞭梢效应的层数<=最大结构层数", "提示");
                return false;
            }
            if (littleatticnum > littleatticfloor.Length)
            {
                MessageBox.Show("顶部小塔楼考虑鞭梢效应的层数<=" + littleatticfloor.Length, "提示");
                return false;
            }
            if (littleatticnum > 0)
            {
                // The count must not exceed the number of floor numbers actually parsed. Otherwise
                // the loops below would read unfilled zeros from the buffer.
                if (littleatticnum > littleatticfloorLength)
                {
                    MessageBox.Show("顶部小塔楼考虑鞭梢效应的层号的数量少于\"小塔楼层数\"中输入的数值,请增加", "提示");
                    return false;
                }
                for (sbyte i = 0; i < littleatticnum; ++i)
                {
                    if (littleatticfloor[i] < 0 || littleatticfloor[i] > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                    {
                        MessageBox.Show("0<顶部小塔楼考虑鞭梢效应的层号<=最大结构层", "提示");
                        return false;
                    }
                }
                // A pairwise comparison over the first littleatticnum entries rejects any repeated
                // floor number. Entries beyond the count are ignored.
                for (sbyte i = 0; i < littleatticnum - 1; ++i)//层数
                {
                    for (sbyte j = (sbyte)(i + 1); j < littleatticnum; ++j)
                    {
                        if (littleatticfloor[i] == littleatticfloor[j])
                        {
                            MessageBox.Show("输入的顶部小塔楼考虑鞭梢效应的层号互相间不能相同", "提示");
                            return false;
                        }
                    }
                }
            }
            // Rt1 has no upper limit here, only a lower bound of 1.0.
            if (Rt1 < 1.0)
            {
                MessageBox.Show("顶部小塔楼考虑鞭梢效应的放大系数>1.0", "提示");
                return false;
            }
            // The shear adjustment segment count is bounded by the 10-slot buffer. The floor
            // numbers then get the same count, range and duplicate checks as the tower floors
            // above.
            if (iNumVoLayer < 0 || iNumVoLayer > volayer.Length)
            {
                MessageBox.Show("0<=框架剪力调整段数<=" + volayer.Length, "提示");
                return false;
            }
            if (iNumVoLayer > 0)
            {
                if (iNumVoLayer > volayerLength)
                {
                    MessageBox.Show("剪力调整Vo所在的层号的数量少于\"调整段数\"中输入的数值,请增加", "提示");
                    return false;
                }
                for (sbyte i = 0; i < iNumVoLayer; ++i)
                {
                    if (volayer[i] < 0 || volayer[i] > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                    {
                        MessageBox.Show("0<剪力调整Vo所在的层号<=最大结构层", "提示");
                        return false;
                    }
                }
                for (sbyte i = 0; i < iNumVoLayer - 1; ++i)//层数
                {
                    for (sbyte j = (sbyte)(i + 1); j < iNumVoLayer; ++j)
                    {
                        if (volayer[i] == volayer[j])
                        {
                            MessageBox.Show("输入的剪力调整Vo所在的层号互相间不能相同", "提示");
                            return false;
                        }
                    }
                }

                // The annex floor count comes from a field on another part of the form. When it is
                // positive and annex + 1 is at or above the first Vo floor, annex + 1 must appear
                // exactly among the Vo floors, so that tower and annex fall in separate segments.
                // Example: annex 5 with Vo floors {3, 6} passes because 6 is found, while {3, 8}
                // fails.
                short sAnnexLayerNum = CyriLin.StringToShort(tbxAnnexLayerNum.Text);//塔楼层数
                if (sAnnexLayerNum > 0 && sAnnexLayerNum + 1 >= volayer[0])
                {
                    bool bInTowerVolayer = true;
                    for (int nIndex = 0; nIndex < iNumVoLayer; nIndex++)
                    {
                        if (sAnnexLayerNum + 1 == volayer[nIndex])
                        {
                            bInTowerVolayer = false;
                            break;
                        }
                    }
                    if (bInTowerVolayer)
                    {
                        MessageBox.Show("塔楼层与裙房层的剪力调整Vo所在的层号不能在一个调整段，要分段", "提示");
                        return false;
                    }
                }
            }
            // Both adjustment caps must be at least 1.0. The upper limits are 10 and 20.
            if (fMaxV0Mag < 1.0 || fMaxV0Mag > 10.0)
            {
                MessageBox.Show("1<0.2V0调整系数上限<=10", "提示");
                return false;
            }
            if (fMaxKzColMag < 1.0 || fMaxKzColMag > 20.0)
            {
                MessageBox.Show("1<框支柱调整系数上限<=20", "提示");
                return false;
            }
            // Each offset defaults to 5. Only the first sWindAngleNum entries are parsed from the
            // text, so untouched slots keep the default.
            float[] offset = new float[8] { 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f };
            CyriLin.String.SimplyStringToFloatArray(tbxMassOffsets.Text, sWindAngleNum, ref offset, ",");

            // m_sNaf holds the magnitude from the previous save as text. A change larger than
            // 0.001 updates it and passes the new value through ModCalcTopValue into the three
            // calculation text boxes. An unchanged magnitude leaves those boxes as the user typed
            // them.
            float fPreNaf = CyriLin.StringToFloat(m_sNaf);
            if (Math.Abs(fNaf - fPreNaf) > 0.001)
            {
                m_sNaf = (fNaf).ToString();
                tbxCalcMain.Text = ModCalcTopValue(tbxCalcMain.Text, fNaf);
                tbxCalcSecond.Text = ModCalcTopValue(tbxCalcSecond.Text, fNaf);
                tbxCalcVertical.Text = ModCalcTopValue(tbxCalcVertical.Text, fNaf);
            }
            // The write-back begins here; every value reaching this point has passed the checks
            // above.
            TGsGlobal.States.m_cGeneralInform.Quake.Mear = sMear;
            TGsGlobal.States.m_cGeneralInform.Quake.chVertQuake = sVertQuake;
            TGsGlobal.States.m_cGeneralInform.Quake.chYield = sYield;
            TGsGlobal.States.m_cGeneralInform.Quake.chQuakeLevel = sQuakeLevel;
            TGsGlobal.States.m_cGeneralInform.Quake.Naf = fNaf;
            TGsGlobal.States.m_cGeneralInform.Quake.Kd = sKd;
            TGsGlobal.States.m_cGeneralInform.Quake.Ner = sNer;
            TGsGlobal.States.m_cGeneralInform.Quake.TwoEq = sTwoEq;
            TGsGlobal.States.m_cGeneralInform.Quake.Nf = sNf;
            TGsGlobal.States.m_cGeneralInform.Quake.Nw = sNw;
            TGsGlobal.States.m_cGeneralInform.Quake.chDetailQuake = sDetail;
            TGsGlobal.States.m_cGeneralInform.Quake.fHornQuakeMaxValue = fHornQuakeMaxValue;
            TGsGlobal.States.m_cGeneralInform.Quake.fPeriod = fPeriod;
            TGsGlobal.States.m_cGeneralInform.Quake.Gss = fGss;
            TGsGlobal.States.m_cGeneralInform.Quake.fGam = fGam;
            TGsGlobal.States.m_cGeneralInform.Quake.numangle = sWindAngleNum;
            // Only the entered directions are copied. Slots past numangle in the shared angle
            // array keep whatever they held before.
            for (int i = 0; i < sWindAngleNum; ++i)
                TGsGlobal.States.m_cGeneralInform.Quake.angle[i] = fSetAngle[i];
            TGsGlobal.States.m_cGeneralInform.Quake.chModeMethod = chModeMethod;
            TGsGlobal.States.m_cGeneralInform.Quake.chAutoNMode = chAutoNMode;
            // Only the fields for the active mode-count option are overwritten. The other option's
            // stored values stay as they were.
            if (TGsGlobal.States.m_cGeneralInform.Quake.chAutoNMode == 0)
                TGsGlobal.States.m_cGeneralInform.Quake.Nmode = Nmode;
            else
            {
                TGsGlobal.States.m_cGeneralInform.Quake.fMassRatio = fMassRatio;
                TGsGlobal.States.m_cGeneralInform.Quake.chMaxNmode = chMaxNMode;
            }
            TGsGlobal.States.m_cGeneralInform.Quake.Tc = fTc;
            TGsGlobal.States.m_cGeneralInform.Quake.Em = fEm;
            TGsGlobal.States.m_cGeneralInform.Quake.littleatticnum = littleatticnum;
            for (int i = 0; i < littleatticnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Quake.littleatticfloorNo[i] = littleatticfloor[i];
            TGsGlobal.States.m_cGeneralInform.Quake.Rt1 = Rt1;
            TGsGlobal.States.m_cGeneralInform.Quake.iNumVoLayer = iNumVoLayer;
            for (int i = 0; i < iNumVoLayer; ++i)
                TGsGlobal.States.m_cGeneralInform.Quake.iVoLayer[i] = volayer[i];
            TGsGlobal.States.m_cGeneralInform.Quake.fMaxV0Mag = fMaxV0Mag;
            TGsGlobal.States.m_cGeneralInform.Quake.fMaxKzColMag = fMaxKzColMag;
            TGsGlobal.States.m_cGeneralInform.Quake.px = px;
            // The copy length is the direction count limited by the 8-slot offset buffer. Because
            // the count is already capped at 6, at most 6 offsets are written.
            var nSize = Math.Min(sWindAngleNum, offset.Length );
            for (int i = 0; i < nSize; i++)
                TGsGlobal.States.m_cGeneralInform.Quake.fMassOffsets[i] = offset[i];
            return true;
        }

        /// <summary>
        /// 数据录入风参数
        /// </summary>
        /// <returns></returns>
        private bool WriteWindInfo()
        {
            // This combo is inverted: index 0 stores 1, and any other index, including no
            // selection, stores 0. The cross-wind and torsional-wind flags below use the same
            // mapping.
            sbyte chMWin = (cmbMWin.SelectedIndex == 0) ? ((sbyte)1) : ((sbyte)0);
            sbyte chSrg = (sbyte)(cmbSrg.SelectedIndex + 1);

            // Defaults give four directions, 0, 90, 180 and 270. Unlike the seismic input, the
            // parsed count is not capped below the 8-slot buffer. It also sets how many entries
            // each per-direction array below parses.
            float[] fSetAngle = new float[8] { 0, 90, 180, 270, 0, 0, 0, 0 };
            sbyte windangnum = (sbyte)CyriLin.String.StringToArray<float>(tbxWindAngle.Text, ref fSetAngle, ",");
            float[] fMbwl = new float[8];
            // Per-direction basic wind pressure defaults to 0.5 in every slot. The shape
            // coefficient arrays below default to 1.3, and fT and fbBs default to 0.
            for (int nMbwlIndex = 0; nMbwlIndex < 8; nMbwlIndex++)
                fMbwl[nMbwlIndex] = 0.5f;
            CyriLin.String.SimplyStringToFloatArray(tbxMbwl.Text, windangnum, ref fMbwl, ",");
            float Gss = CyriLin.StringToFloat(tbxGssWind.Text);
            float fHeigh = CyriLin.StringToFloat(tbxHeight.Text);
            float[] fT = new float[8];
            CyriLin.String.SimplyStringToFloatArray(tbxWindT.Text, windangnum, ref fT, ",");
            float fWindMagCoef = CyriLin.StringToFloat(tbxWindMagCoef.Text);
            sbyte sNdss = CyriLin.StringToSByte(tbxNdss.Text);
            short sHf1 = CyriLin.StringToShort(tbxHf1.Text);
            float[] fSc1 = new float[8];
            for (int nMbwlIndex = 0; nMbwlIndex < 8; nMbwlIndex++)
                fSc1[nMbwlIndex] = 1.3f;
            CyriLin.String.SimplyStringToFloatArray(tbxSc1.Text, windangnum, ref fSc1, ",");
            short sHf2 = CyriLin.StringToShort(tbxHf2.Text);
            float[] fSc2 = new float[8];
            for (int nMbwlIndex = 0; nMbwlIndex < 8; nMbwlIndex++)
                fSc2[nMbwlIndex] = 1.3f;
            CyriLin.String.SimplyStringToFloatArray(tbxSc2.Text, windangnum, ref fSc2, ",");
            short sHf3 = CyriLin.StringToShort(tbxHf3.Text);
            float[] fSc3 = new float[8];
            for (int nMbwlIndex = 0; nMbwlIndex < 8; nMbwlIndex++)
                fSc3[nMbwlIndex] = 1.3f;
            CyriLin.String.SimplyStringToFloatArray(tbxSc3.Text, windangnum, ref fSc3, ",");
            sbyte chCrossWind = (cmbCrossWind.SelectedIndex == 0) ? ((sbyte)1) : ((sbyte)0);
            sbyte chStructSectType = (sbyte)(cmbStructSectType.SelectedIndex + 1);//结构外表面的风荷载体形系数设置方式

            float[] fbBs = new float[8];//矩形宽度
            CyriLin.String.SimplyStringToFloatArray(tbxBbs.Text, windangnum, ref fbBs, ",");

            sbyte chTortWind = (cmbTortWind.SelectedIndex == 0) ? ((sbyte)1) : ((sbyte)0);
            float fSt = CyriLin.StringToFloat(tbxSt.Text);
            float[] fMbwlConfort = new float[8] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };//舒适度控制风参数
            CyriLin.String.SimplyStringToFloatArray(tbxMbwlConfort.Text, windangnum, ref fMbwlConfort, ",");
            float fGssConfort = CyriLin.StringToFloat(tbxGssConfort.Text);// 舒适度控制风参数

            // Wind directions may run from about -0.01 up to 359.999 degrees, which is wider than
            // the 0–180 range used for seismic directions.
            for (int i = 0; i < windangnum; ++i)
            {
                if (fSetAngle[i] < -0.01 || fSetAngle[i] > 360 - 0.001)
                {
                    MessageBox.Show("0<=风方向<360m", "提示");
                    return false;
                }
            }
            // Only the first windangnum entries of each per-direction array are checked. A
            // tolerance of 1e-5 lets tiny negative rounding pass as zero.
            for (int i = 0; i < windangnum; ++i)
            {
                if (fMbwl[i] < -0.00001)
                {
                    MessageBox.Show("计算风荷载的基本风压>=0", "提示");
                    return false;
                }
            }
            if (Gss < 0.01 || Gss > 0.1)
            {
                MessageBox.Show("0.01<=计算风荷载的结构阻尼比<0.1", "提示");
                return false;
            }
            if (fHeigh < -100 || fHeigh > 100)
            {
                MessageBox.Show("-100m<=坡地建筑1层相对风为0处的标高<100m", "提示");
                return false;
            }
            // The number of shape coefficient segments must be 1 to 3. This makes the following
            // first-segment block always run.
            if (sNdss < 1 || sNdss > 3)
            {
                MessageBox.Show("1<=风体形系数分段数<=3", "提示");
                return false;
            }
            if (sNdss >= 1)
            {
                if (sHf1 < 0 || sHf1 > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("0<=第1段体形系数最高层号<=最大结构层号", "提示");
                    return false;
                }
            }
            // Segment top floors must be non-decreasing, but only up to the number of segments in
            // use. For example, with 2 segments Hf1 = 10 and Hf2 = 8 is rejected, while Hf3 is not
            // checked at all.
            if (sNdss >= 2)
            {
                if (sHf2 < sHf1 || sHf2 > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("第1段体形系数最高层号<=第2段体形系数最高层号<=最大结构层号", "提示");
                    return false;
                }
            }
            if (sNdss >= 3)
            {
                if (sHf3 < sHf2 || sHf3 > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("第2段体形系数最高层号<=第3段体形系数最高层号<=最大结构层号", "提示");
                    return false;
                }
            }
            // Shape coefficients for all three segments are checked for every direction, even
            // segments past sNdss.
            for (int i = 0; i < windangnum; ++i)
            {
                if (fSc1[i] < -1e-5)
                {
                    MessageBox.Show("第1段体形系数>=0", "提示");
                    return false;
                }
            }
            for (int i = 0; i < windangnum; ++i)
            {
                if (fSc2[i] < -1e-5)
                {
                    MessageBox.Show("第2段体形系数>=0", "提示");
                    return false;
                }
            }
            for (int i = 0; i < windangnum; ++i)
            {
                if (fSc3[i] < -1e-5)
                {
                    MessageBox.Show("第3段体形系数>=0", "提示");
                    return false;
                }
            }
            for (int i = 0; i < windangnum; ++i)
            {
                if (fT[i] < -1e-5 || fT[i] > 49.99999)
                {
                    MessageBox.Show("0s<=风作用时的结构自振基本周期<50s", "提示");
                    return false;
                }
            }
            // The corner correction ratio b/B must lie between -1 and 1, with a 1e-5 tolerance at
            // each end.
            for (int i = 0; i < windangnum; ++i)
            {
                if (fbBs[i] < -1.00001 || fbBs[i] > 1.00001)
                {
                    MessageBox.Show("-1<=角沿修正比例b/B<=1", "提示");
                    return false;
                }
            }
            // The torsional period uses the same 0 to just under 50 s window as the per-direction
            // periods.
            if (fSt < -1e-5 || fSt > 49.99999)
            {
                MessageBox.Show("0s<=第1阶扭转周期<50s", "提示");
                return false;
            }
            for (int i = 0; i < windangnum; ++i)
            {
                if (fMbwlConfort[i] < -1e-5)
                {
                    MessageBox.Show("计算舒适度的基本风压>=0", "提示");
                    return false;
                }
            }
            if (fGssConfort < 0.01 || fGssConfort > 0.1)
            {
                MessageBox.Show("0.01<=计算舒适度的结构阻尼比<0.1", "提示");
                return false;
            }
            // The load magnification factor for strength design is limited to 1 through 1.5.
            if (fWindMagCoef < 1 || fWindMagCoef > 1.5)
            {
                MessageBox.Show("1<=承载力设计时风荷载效应放大系数<=1.5", "提示");
                return false;
            }
            // Write-back begins here. Hf1–Hf3 and all three coefficient arrays are stored whatever
            // the segment count, and per-direction arrays copy only windangnum entries.
            TGsGlobal.States.m_cGeneralInform.Wind.Mwin = chMWin;
            TGsGlobal.States.m_cGeneralInform.Wind.Srg = chSrg;
            TGsGlobal.States.m_cGeneralInform.Wind.numangle = windangnum;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.angle[i] = fSetAngle[i];
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.Mbwl[i] = fMbwl[i];
            TGsGlobal.States.m_cGeneralInform.Wind.Gss = Gss;
            TGsGlobal.States.m_cGeneralInform.Wind.fHeigh = fHeigh;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.fT[i] = fT[i];
            TGsGlobal.States.m_cGeneralInform.Wind.fWindMagCoef = fWindMagCoef;
            TGsGlobal.States.m_cGeneralInform.Wind.Ndss = sNdss;
            TGsGlobal.States.m_cGeneralInform.Wind.Hf1 = sHf1;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.Sc1[i] = fSc1[i];
            TGsGlobal.States.m_cGeneralInform.Wind.Hf2 = sHf2;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.Sc2[i] = fSc2[i];
            TGsGlobal.States.m_cGeneralInform.Wind.Hf3 = sHf3;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.Sc3[i] = fSc3[i];
            TGsGlobal.States.m_cGeneralInform.Wind.chCrossWind = chCrossWind;
            TGsGlobal.States.m_cGeneralInform.Wind.chStructSectType = chStructSectType;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.fbBs[i] = fbBs[i];
            TGsGlobal.States.m_cGeneralInform.Wind.chTortWind = chTortWind;
            TGsGlobal.States.m_cGeneralInform.Wind.fSt = fSt;
            for (int i = 0; i < windangnum; ++i)
                TGsGlobal.States.m_cGeneralInform.Wind.MbwlConfort[i] = fMbwlConfort[i];
            TGsGlobal.States.m_cGeneralInform.Wind.GssConfort = fGssConfort;
            // Runs only after the new wind data is in the shared record, so ModifyWindWorkName
            // sees the updated values.
            ModifyWindWorkName();

            return true;
        }
    }
}

/*
 * Four methods copy and check the form's input for four groups of analysis settings. They cover
 * general modification and load coefficients, materials, basement and underground loads, and
 * seismic waves. Each method reads every control into locals with the CyriLin converters, then
 * checks them in a fixed order. At the first value out of range it shows a message box and returns
 * false. Only when every check passes does it write all values into its section of the shared
 * TGsGlobal.States.m_cGeneralInform object (Mod, Material, Base, Dyn), so a rejected form leaves
 * that method's section as it was.
 */
using System;
using System.Windows.Forms;
using CyriLin;
using System.Linq;
using System.Text;
using HtmlAgilityPack;




namespace PrivoNia
{
    public partial class TorneNoSapInf : Form
    {
        /// <summary>
        /// Validates and commits the Mod section. It returns true only when all 34 values read here
        /// are in range. A false return means nothing in m_cGeneralInform.Mod has been changed by
        /// this call.
        /// </summary>
        private bool WriteModInfo()
        {
            // Every value is converted before any check runs, so each control is read once even
            // when an earlier check would reject the input.
            float fBeamEqMag = CyriLin.StringToFloat(this.tbxBeamEqMag.Text);
            float fBlz = CyriLin.StringToFloat(this.tbxBlz.Text);
            float fBt = CyriLin.StringToFloat(this.tbxBt.Text);
            float fTb = CyriLin.StringToFloat(this.tbxTb.Text);
            float fLiveMagCoef = CyriLin.StringToFloat(this.tbxLiveMagCoef.Text);
            float fCastColWallMagCoef = CyriLin.StringToFloat(this.tbxCastColWallMagCoef.Text);
            float fBk = CyriLin.StringToFloat(this.tbxBk.Text);
            float fBk800 = CyriLin.StringToFloat(this.tbxBk800.Text);
            // The combo box becomes a flag: index 0 stores 1, and any other index, including -1
            // when nothing is selected, stores 0.
            sbyte iMaxArange = (this.cmbMaxArange.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            float fBm = CyriLin.StringToFloat(this.tbxBm.Text);
            sbyte iLive = (this.cmbLive.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            float fLiveDiscounts1 = CyriLin.StringToFloat(this.tbxLiveDiscount1.Text);
            float fLiveDiscounts2 = CyriLin.StringToFloat(this.tbxLiveDiscount2.Text);
            float fLiveDiscounts3 = CyriLin.StringToFloat(this.tbxLiveDiscount3.Text);
            float fLiveDiscounts4 = CyriLin.StringToFloat(this.tbxLiveDiscount4.Text);
            float fLiveDiscounts5 = CyriLin.StringToFloat(this.tbxLiveDiscount5.Text);
            float fLiveDiscounts6 = CyriLin.StringToFloat(this.tbxLiveDiscount6.Text);
            // The force-coefficient grid is read by row position, only from column 0. Row 0 is
            // frG, row 1 is frWater, and so on up to row 20, fQuasiSnow. Inserting or reordering
            // grid rows would shift every later coefficient into the wrong field.
            float frG = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[0].Cells[0].Value.ToString());
            float frWater = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[1].Cells[0].Value.ToString());
            float frL = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[2].Cells[0].Value.ToString());
            float fwL = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[3].Cells[0].Value.ToString());
            float fwLRoof = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[4].Cells[0].Value.ToString());
            float fQuakeLiveDis = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[5].Cells[0].Value.ToString());
            float frC = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[6].Cells[0].Value.ToString());
            float fwC = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[7].Cells[0].Value.ToString());
            float frEC = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[8].Cells[0].Value.ToString());
            float frT = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[9].Cells[0].Value.ToString());
            float fwT = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[10].Cells[0].Value.ToString());
            float frS = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[11].Cells[0].Value.ToString());
            float fwS = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[12].Cells[0].Value.ToString());
            float frW = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[13].Cells[0].Value.ToString());
            float fwW = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[14].Cells[0].Value.ToString());
            float frEH = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[15].Cells[0].Value.ToString());
            float frEV = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[16].Cells[0].Value.ToString());
            float fQuasiLive = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[17].Cells[0].Value.ToString());
            float fQuasiLiveRoof = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[18].Cells[0].Value.ToString());
            float fQuasiCrane = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[19].Cells[0].Value.ToString());
            float fQuasiSnow = CyriLin.StringToFloat(this.dgViewForceCoef.Rows[20].Cells[0].Value.ToString());

            // The bounds carry a 1e-5 slack, so a value typed exactly at a limit still passes
            // after float conversion. For example, 1.0 and 2.0 both pass, 0.99998 fails and
            // 2.00002 fails.
            if (fBeamEqMag < 0.99999 || fBeamEqMag > 2.00001)
            {
                MessageBox.Show("1.0<=转换梁地震内力增大系数<=2.0", "提示");
                return false;
            }

            if (fBlz < 0.29999 || fBlz > 1.00001)
            {
                MessageBox.Show("0.3<=连梁刚度折减系数<=1.0", "提示");
                return false;
            }

            if (fBt < 0.69999 || fBt > 1.00001)
            {
                MessageBox.Show("0.7<=梁端弯矩调幅系数<=1.0", "提示");
                return false;
            }

            // Unlike the other Mod factors, this one may be negative: any value from -1.0 to 1.0
            // (with the same 1e-5 slack) is accepted.
            if (fTb < -1.00001 || fTb > 1.00001)
            {
                MessageBox.Show("-1.0<=梁扭矩折减系数<=1.0", "提示");
                return false;
            }

            if (fLiveMagCoef < 0.49999 || fLiveMagCoef > 1.50001)
            {
                MessageBox.Show("0.5<=考虑结构使用年限的活载调整系数<=1.5", "提示");
                return false;
            }

            if (fCastColWallMagCoef < 0.99999 || fCastColWallMagCoef > 1.50001)
            {
                MessageBox.Show("1.0<=装配式现浇墙柱地震内力放大系数<=1.5", "提示");
                return false;
            }

            if (fBk < 0.99999 || fBk > 2.00001)
            {
                MessageBox.Show("1.0<=中梁刚度放大系数(梁高<800mm)<=2.0", "提示");
                return false;
            }

            if (fBk800 < 0.99999 || fBk800 > 2.00001)
            {
                MessageBox.Show("1.0<=中梁刚度放大系数(梁高>=800mm)<=2.0", "提示");
                return false;
            }

            if (fBm < 0.99999 || fBm > 1.50001)
            {
                MessageBox.Show("1.0<=梁跨中弯矩放大系数<=1.5", "提示");
                return false;
            }

            // The six live-load discount boxes share one range, 0.0 to 2.0. The lower bound of
            // -0.00001 lets an entered 0 pass.
            if (fLiveDiscounts1 < -0.00001 || fLiveDiscounts1 > 2.00001)
            {
                MessageBox.Show("0.0<=1层对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            if (fLiveDiscounts2 < -0.00001 || fLiveDiscounts2 > 2.00001)
            {
                MessageBox.Show("0.0<=2-3层对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            if (fLiveDiscounts3 < -0.00001 || fLiveDiscounts3 > 2.00001)
            {
                MessageBox.Show("0.0<=4-5层对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            if (fLiveDiscounts4 < -0.00001 || fLiveDiscounts4 > 2.00001)
            {
                MessageBox.Show("0.0<=6-8层对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            if (fLiveDiscounts5 < -0.00001 || fLiveDiscounts5 > 2.00001)
            {
                MessageBox.Show("0.0<=9-20层对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            if (fLiveDiscounts6 < -0.00001 || fLiveDiscounts6 > 2.00001)
            {
                MessageBox.Show("0.0<=20层以上对应的墙柱活荷载折减系数<=2.0", "提示");
                return false;
            }

            // The grid coefficients only need to be non-negative, with no upper bound and no
            // slack. Exactly 0 passes, and any negative value, however small, is rejected.
            if (frG < 0.0)
            {
                MessageBox.Show("恒荷载分项系数>=0", "提示");
                return false;
            }
            if (frWater < 0.0)
            {
                MessageBox.Show("水荷载分项系数>=0", "提示");
                return false;
            }
            if (frL < 0.0)
            {
                MessageBox.Show("活荷载分项系数>=0", "提示");
                return false;
            }
            if (fwL < 0.0)
            {
                MessageBox.Show("非屋面活载组合值系数>=0", "提示");
                return false;
            }
            if (fwLRoof < 0.0)
            {
                MessageBox.Show("屋面活载组合值系数>=0", "提示");
                return false;
            }
            if (fQuakeLiveDis < 0.0)
            {
                MessageBox.Show("活载重力荷载代表值系数>=0", "提示");
                return false;
            }
            if (frC < 0.0)
            {
                MessageBox.Show("吊车荷载分项系数>=0", "提示");
                return false;
            }
            if (fwC < 0.0)
            {
                MessageBox.Show("吊车荷载组合值系数>=0", "提示");
                return false;
            }
            if (frEC < 0.0)
            {
                MessageBox.Show("吊车重力荷载代表值系数>=0", "提示");
                return false;
            }
            if (frT < 0.0)
            {
                MessageBox.Show("温度荷载分项系数>=0", "提示");
                return false;
            }
            if (fwT < 0.0)
            {
                MessageBox.Show("温度组合值系数>=0", "提示");
                return false;
            }
            if (frS < 0.0)
            {
                MessageBox.Show("雪荷载分项系数>=0", "提示");
                return false;
            }
            if (fwS < 0.0)
            {
                MessageBox.Show("雪荷载组合值系数>=0", "提示");
                return false;
            }
            if (frW < 0.0)
            {
                MessageBox.Show("风荷载分项系数>=0", "提示");
                return false;
            }
            if (fwW < 0.0)
            {
                MessageBox.Show("风荷载组合系数>=0", "提示");
                return false;
            }
            if (frEH < 0.0)
            {
                MessageBox.Show("水平地震荷载分项系数>=0", "提示");
                return false;
            }
            if (frEV < 0.0)
            {
                MessageBox.Show("竖向地震荷载分项系数>=0", "提示");
                return false;
            }
            if (fQuasiLive < 0.0)
            {
                MessageBox.Show("非屋面活载准永久值系数>=0", "提示");
                return false;
            }
            if (fQuasiLiveRoof < 0.0)
            {
                MessageBox.Show("分屋面活载准永久值系数>=0", "提示");
                return false;
            }
            if (fQuasiCrane < 0.0)
            {
                MessageBox.Show("吊车荷载准永久值系数>=0", "提示");
                return false;
            }
            if (fQuasiSnow < 0.0)
            {
                MessageBox.Show("雪荷载准永久值系数>=0", "提示");
                return false;
            }

            // All checks have passed at this point, so the whole set is written together. A reader
            // of Mod never sees a mix of old and new values from one call.
            TGsGlobal.States.m_cGeneralInform.Mod.fBeamEqMag = fBeamEqMag;
            TGsGlobal.States.m_cGeneralInform.Mod.Blz = fBlz;
            TGsGlobal.States.m_cGeneralInform.Mod.Bt = fBt;
            TGsGlobal.States.m_cGeneralInform.Mod.Tb = fTb;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveMagCoef = fLiveMagCoef;
            TGsGlobal.States.m_cGeneralInform.Mod.fCastColWallMagCoef = fCastColWallMagCoef;
            TGsGlobal.States.m_cGeneralInform.Mod.Bk = fBk;
            TGsGlobal.States.m_cGeneralInform.Mod.Bk800 = fBk800;
            TGsGlobal.States.m_cGeneralInform.Mod.iMaxArange = iMaxArange;
            TGsGlobal.States.m_cGeneralInform.Mod.Bm = fBm;
            TGsGlobal.States.m_cGeneralInform.Mod.Live = iLive;
            // The six discount boxes map in order onto indices 0 to 5 of fLiveDiscounts, so box n
            // lands at index n-1.
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[0] = fLiveDiscounts1;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[1] = fLiveDiscounts2;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[2] = fLiveDiscounts3;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[3] = fLiveDiscounts4;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[4] = fLiveDiscounts5;
            TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[5] = fLiveDiscounts6;
            TGsGlobal.States.m_cGeneralInform.Mod.frG = frG;
            TGsGlobal.States.m_cGeneralInform.Mod.frWater = frWater;
            TGsGlobal.States.m_cGeneralInform.Mod.frL = frL;
            TGsGlobal.States.m_cGeneralInform.Mod.fwL = fwL;
            TGsGlobal.States.m_cGeneralInform.Mod.fwLRoof = fwLRoof;
            TGsGlobal.States.m_cGeneralInform.Mod.fQuakeLiveDis = fQuakeLiveDis;
            TGsGlobal.States.m_cGeneralInform.Mod.frC = frC;
            TGsGlobal.States.m_cGeneralInform.Mod.fwC = fwC;
            TGsGlobal.States.m_cGeneralInform.Mod.frEC = frEC;
            TGsGlobal.States.m_cGeneralInform.Mod.frT = frT;
            TGsGlobal.States.m_cGeneralInform.Mod.fwT = fwT;
            TGsGlobal.States.m_cGeneralInform.Mod.frS = frS;
            TGsGlobal.States.m_cGeneralInform.Mod.fwS = fwS;
            TGsGlobal.States.m_cGeneralInform.Mod.frW = frW;
            TGsGlobal.States.m_cGeneralInform.Mod.fwW = fwW;
            TGsGlobal.States.m_cGeneralInform.Mod.frEH = frEH;
            TGsGlobal.States.m_cGeneralInform.Mod.frEV = frEV;
            TGsGlobal.States.m_cGeneralInform.Mod.fQuasiLive = fQuasiLive;
            TGsGlobal.States.m_cGeneralInform.Mod.fQuasiLiveRoof = fQuasiLiveRoof;
            TGsGlobal.States.m_cGeneralInform.Mod.fQuasiCrane = fQuasiCrane;
            TGsGlobal.States.m_cGeneralInform.Mod.fQuasiSnow = fQuasiSnow;

            // Reaching here means every Mod field above has been replaced with the form's values.
            return true;
        }

        /// <summary>
        /// Validates and commits the Material section in the same read-check-write pattern,
        /// returning false at the first rejected value.
        /// </summary>
        private bool WriteMaterialInfo()
        {
            float fGc = CyriLin.StringToFloat(this.tbxGc.Text);
            float fIb = CyriLin.StringToFloat(this.tbxIb.Text);
            float fJb = CyriLin.StringToFloat(this.tbxJb.Text);
            float fIc = CyriLin.StringToFloat(this.tbxIc.Text);
            float fJc = CyriLin.StringToFloat(this.tbxJc.Text);
            float fIw = CyriLin.StringToFloat(this.tbxIw.Text);
            float fJwh = CyriLin.StringToFloat(this.tbxJw.Text);
            float wallDensity = CyriLin.StringToFloat(this.tbxHiddenColHoop.Text);
            float fSlabSteel = CyriLin.StringToFloat(this.tbxSlabSteel.Text);
            // The four cover thicknesses are read as shorts, unlike the float fields around them.
            short Bcb = CyriLin.StringToShort(this.tbxBcb.Text);
            short Aca = CyriLin.StringToShort(this.tbxAca.Text);
            short iWallProtect = CyriLin.StringToShort(this.tbxWallProtect.Text);
            short iSlabProtect = CyriLin.StringToShort(this.tbxSlabProtect.Text);
            float fCNCThermDilatation = CyriLin.StringToFloat(this.tbxCncThermdilatation.Text);
            float Gs = CyriLin.StringToFloat(this.tbxGs.Text);
            // The steel combo indices are stored one-based: index 0 becomes 1. An unselected combo
            // (index -1) becomes 0, which no check below rejects.
            sbyte chSteelNo = (sbyte)(this.cmbSteelNo.SelectedIndex + 1);
            sbyte chSectionSteelNo = (sbyte)(this.cmbSectionSteelNo.SelectedIndex + 1);
            float Rn = CyriLin.StringToFloat(this.tbxRn.Text);
            float fSteelThermDilatation = CyriLin.StringToFloat(this.tbxSteelThermdilatation.Text);

            // The density and thermal expansion checks only require non-negative values. The
            // -0.00001 bound accepts an entered 0.
            if (fGc < -0.00001)
            {
                MessageBox.Show("混凝土构件的容重>=0", "提示");
                return false;
            }

            // The reinforcement fields only have a lower bound of 1 (with slack). For example, 1
            // passes, 0.5 fails, and any large value is accepted.
            if (fIb < 0.99999)
            {
                MessageBox.Show("梁主筋级别或强度>=1", "提示");
                return false;
            }

            if (fJb < 0.99999)
            {
                MessageBox.Show("梁箍筋级别或强度>=1", "提示");
                return false;
            }

            if (fIc < 0.99999)
            {
                MessageBox.Show("柱主筋级别或强度>=1", "提示");
                return false;
            }

            if (fJc < 0.99999)
            {
                MessageBox.Show("柱箍筋级别或强度>=1", "提示");
                return false;
            }

            if (fIw < 0.99999)
            {
                MessageBox.Show("墙端暗柱主筋级别或强度>=1", "提示");
                return false;
            }

            if (fJwh < 0.99999)
            {
                MessageBox.Show("墙水平分布筋级别或强度>=1", "提示");
                return false;
            }

            if (wallDensity < 0.99999)
            {
                MessageBox.Show("墙暗柱箍筋级别或强度>=1", "提示");
                return false;
            }

            if (fSlabSteel < 0.99999)
            {
                MessageBox.Show("板钢筋级别或强度>=1", "提示");
                return false;
            }

            // The cover values are integers, so the fractional bounds reduce to 10 to 100
            // inclusive: 10 and 100 pass, 9 and 101 fail.
            if (Bcb < 9.99999 || Bcb > 100.00001)
            {
                MessageBox.Show("10<=梁保护层厚度<=100", "提示");
                return false;
            }

            if (Aca < 9.99999 || Aca > 100.00001)
            {
                MessageBox.Show("10<=柱保护层厚度<=100", "提示");
                return false;
            }

            if (iWallProtect < 9.99999 || iWallProtect > 100.00001)
            {
                MessageBox.Show("10<=墙保护层厚度<=100", "提示");
                return false;
            }

            if (iSlabProtect < 9.99999 || iSlabProtect > 100.00001)
            {
                MessageBox.Show("10<=板保护层厚度<=100", "提示");
                return false;
            }

            if (fCNCThermDilatation < -0.00001)
            {
                MessageBox.Show("混凝土热膨胀系数>=0", "提示");
                return false;
            }

            if (Gs < -0.00001)
            {
                MessageBox.Show("钢构件容重>=0", "提示");
                return false;
            }

            // Rn must lie between 0 and 1 inclusive (with slack): 0.85 passes, and 1.2 fails.
            if (Rn < -0.00001 || Rn > 1.00001)
            {
                MessageBox.Show("0<=净截面和毛截面比值<=1.0", "提示");
                return false;
            }

            if (fSteelThermDilatation < -0.00001)
            {
                MessageBox.Show("钢热膨胀系数>=0", "提示");
                return false;
            }

            // Written only after all material checks succeed. The reinforcement and density fields
            // come first, then covers, then steel settings.
            TGsGlobal.States.m_cGeneralInform.Material.Gc = fGc;
            TGsGlobal.States.m_cGeneralInform.Material.FIb = fIb;
            TGsGlobal.States.m_cGeneralInform.Material.FJb = fJb;
            TGsGlobal.States.m_cGeneralInform.Material.FIc = fIc;
            TGsGlobal.States.m_cGeneralInform.Material.FJc = fJc;
            TGsGlobal.States.m_cGeneralInform.Material.FIw = fIw;
            TGsGlobal.States.m_cGeneralInform.Material.FJwh = fJwh;
            TGsGlobal.States.m_cGeneralInform.Material.wallDensity = wallDensity;
            TGsGlobal.States.m_cGeneralInform.Material.fSlabSteel = fSlabSteel;

            TGsGlobal.States.m_cGeneralInform.Material.Bcb = Bcb;
            TGsGlobal.States.m_cGeneralInform.Material.Aca = Aca;
            TGsGlobal.States.m_cGeneralInform.Material.iWallProtect = iWallProtect;
            TGsGlobal.States.m_cGeneralInform.Material.iSlabProtect = iSlabProtect;
            TGsGlobal.States.m_cGeneralInform.Material.fCNCThermDilatation = fCNCThermDilatation;

            TGsGlobal.States.m_cGeneralInform.Material.Gs = Gs;
            TGsGlobal.States.m_cGeneralInform.Material.chSteelNo = chSteelNo;
            TGsGlobal.States.m_cGeneralInform.Material.chSectionSteelNo = chSectionSteelNo;

            TGsGlobal.States.m_cGeneralInform.Material.Rn = Rn;
            TGsGlobal.States.m_cGeneralInform.Material.fSteelThermDilatation = fSteelThermDilatation;
            return true;
        }

        /// <summary>
        /// Validates and commits the Base section, then also saves the crack limit to an ini file.
        /// The file write happens only after the in-memory update succeeds.
        /// </summary>
        private bool WriteBaseRoomInfo()
        {
            // The defence class is read as an sbyte, and the defence floor count and outer-wall
            // cover as ints. The rest are floats.
            float fMux = CyriLin.StringToFloat(this.tbxMux.Text);
            float fMuy = CyriLin.StringToFloat(this.tbxMuy.Text);
            float fUnderMaxCrack = CyriLin.StringToFloat(this.tbxUnderMaxCrack.Text);
            sbyte chDefenceClass = CyriLin.StringToSByte(this.tbxDefenceClass.Text);
            int iDefenceFloors = CyriLin.StringToInt(this.tbxDefenceFloors.Text);
            float fEarthHeight = CyriLin.StringToFloat(this.tbxGroundHeight.Text);
            float fWaterHeight = CyriLin.StringToFloat(this.tbxWaterHeight.Text);
            float fFloorLoad = CyriLin.StringToFloat(this.tbxFloorLoad.Text);
            float fOutWallFloorLoad = CyriLin.StringToFloat(this.tbxOutwallFloorLoad.Text);
            float fLiveLoadOnTunnelBottom = CyriLin.StringToFloat(this.tbxLiveLoadOnTunnelBottom.Text);
            float fLiveLoadOnTunnelTop = CyriLin.StringToFloat(this.tbxLiveLoadOnTunnelTop.Text);
            float fInnerWallLiveLoad = CyriLin.StringToFloat(this.tbxInnerwallLiveLoad.Text);
            float fSlabGuardLoad = CyriLin.StringToFloat(this.tbxTunnelSlabDefenceLoad.Text);
            float fWallGuardLoad = CyriLin.StringToFloat(this.tbxTunnelWallDefenceLoad.Text);
            float fSlabLoad = CyriLin.StringToFloat(this.tbxSlabDefenceLoad.Text);
            float fWallLoad = CyriLin.StringToFloat(this.tbxWallDefenceLoad.Text);
            float fBaseMaxPress = CyriLin.StringToFloat(this.tbxBaseMaxPress.Text);
            float fEarthSelfWeight = CyriLin.StringToFloat(this.tbxEarthSelfWeight.Text);
            float fMuz = CyriLin.StringToFloat(this.tbxMuz.Text);
            int iWallProtect = CyriLin.StringToInt(this.tbxOutwallProtect.Text);
            float fOutHeight = CyriLin.StringToFloat(this.tbxOutHeight.Text);
            float fWeight = CyriLin.StringToFloat(this.tbxBackfillWeight.Text);
            float fPressRatio = CyriLin.StringToFloat(this.tbxBackfillPressRatio.Text);
            float fRigidtyRatio = CyriLin.StringToFloat(this.tbxBackfillRigidtyRatio.Text);

            // These checks use no tolerance, so bounds are compared exactly against the converted
            // float: 0.0 passes, and the smallest negative fails.
            if (fMux < 0.0)
            {
                MessageBox.Show("X向侧向土基床反力系数>=0", "提示");
                return false;
            }

            if (fMuy < 0.0)
            {
                MessageBox.Show("Y向侧向土基床反力系数>=0", "提示");
                return false;
            }

            if (fUnderMaxCrack < 0.0 || fUnderMaxCrack > 1.0)
            {
                MessageBox.Show("0mm<=地下墙梁板最大裂缝<=1mm", "提示");
                return false;
            }

            // A defence class of 0 skips the range check entirely. Any other value must be 4, 5 or
            // 6, so 3 and 7 are rejected and 5 is accepted.
            if (chDefenceClass != 0)
            {
                if (chDefenceClass < 4L || chDefenceClass > 6L)
                {
                    MessageBox.Show("人防设计等级:0,4,5,6", "提示");
                    return false;
                }
            }

            // Ground and water elevations may be negative. Each must lie within -100 to 100.
            if (fEarthHeight < -100.0 || fEarthHeight > 100.0)
            {
                MessageBox.Show("-100<=相对管廊最高点的地面标高<=100.0", "提示");
                return false;
            }

            if (fWaterHeight < -100.0 || fWaterHeight > 100.0)
            {
                MessageBox.Show("-100<=相对管廊最高点的水位标高<=100.0", "提示");
                return false;
            }

            if (fFloorLoad < 0.0 || fFloorLoad > 100.0)
            {
                MessageBox.Show("0<=作用于管廊顶的地面附加活载<=1000.0", "提示");
                return false;
            }

            if (fOutWallFloorLoad < 0.0 || fOutWallFloorLoad > 100.0)
            {
                MessageBox.Show("0<=作用于管廊外墙的地面附加活载<=100", "提示");
                return false;
            }

            if (fLiveLoadOnTunnelBottom < 0.0 || fLiveLoadOnTunnelBottom > 100.0)
            {
                MessageBox.Show("0<=舱室底管道和人工检修的荷载<=100", "提示");
                return false;
            }

            if (fLiveLoadOnTunnelTop < 0.0 || fLiveLoadOnTunnelTop > 100.0)
            {
                MessageBox.Show("0<=舱室顶吊钩的荷载<=100", "提示");
                return false;
            }

            if (fInnerWallLiveLoad < 0.0 || fInnerWallLiveLoad > 100.0)
            {
                MessageBox.Show("0<=内墙面每侧设备荷载<=100", "提示");
                return false;
            }

            if (fSlabGuardLoad < 0.0 || fSlabGuardLoad > 1000.0)
            {
                MessageBox.Show("0<=管廊顶底板人防等效荷载<=1000", "提示");
                return false;
            }

            if (fWallGuardLoad < 0.0 || fWallGuardLoad > 1000.0)
            {
                MessageBox.Show("0<=管廊外墙人防等效荷载<=1000", "提示");
                return false;
            }

            if (fSlabLoad < 0.0 || fSlabLoad > 1000.0)
            {
                MessageBox.Show("0<=顶板人防等效荷载<=1000.0", "提示");
                return false;
            }

            if (fWallLoad < 0.0 || fWallLoad > 1000.0)
            {
                MessageBox.Show("0<=外墙人防等效荷载<=1000.0", "提示");
                return false;
            }

            // Only a lower bound is checked here, so any non-negative bearing value is accepted.
            if (fBaseMaxPress < 0.0)
            {
                MessageBox.Show("地基承载力特征值>=0", "提示");
                return false;
            }

            if (fEarthSelfWeight < 0.0 || fEarthSelfWeight > 100.0)
            {
                MessageBox.Show("0<=土的容重<=100", "提示");
                return false;
            }

            if (fMuz < 0.0)
            {
                MessageBox.Show("Z向土基床反力系数>=0", "提示");
                return false;
            }

            // The outer-wall cover is an int compared against long literals, giving an inclusive
            // 10 to 100 range.
            if (iWallProtect < 10L || iWallProtect > 100L)
            {
                MessageBox.Show("10mm<=外墙分布筋保护层厚度<=100mm", "提示");
                return false;
            }

            if (fWeight < 0.0 || fWeight > 200.0)
            {
                MessageBox.Show("0<=回填土容重<=200.0", "提示");
                return false;
            }

            if (fPressRatio < 0.0 || fPressRatio > 10.0)
            {
                MessageBox.Show("0<=回填土侧压系数<=10.0", "提示");
                return false;
            }
            if (fRigidtyRatio < 0.0 || fRigidtyRatio > 100.0)
            {
                MessageBox.Show("0<=回填土对地下室约束相对刚度比<=100.0", "提示");
                return false;
            }

            // All Base checks have passed, so every field, including those with no check above, is
            // written in one pass.
            TGsGlobal.States.m_cGeneralInform.Base.fMux = fMux;
            TGsGlobal.States.m_cGeneralInform.Base.fMuy = fMuy;
            TGsGlobal.States.m_cGeneralInform.Base.fUnderMaxCrack = fUnderMaxCrack;
            TGsGlobal.States.m_cGeneralInform.Base.chDefenceClass = chDefenceClass;
            TGsGlobal.States.m_cGeneralInform.Base.iDefenceFloors = iDefenceFloors;
            TGsGlobal.States.m_cGeneralInform.Base.fEarthHeight = fEarthHeight;
            TGsGlobal.States.m_cGeneralInform.Base.fWaterHeight = fWaterHeight;
            TGsGlobal.States.m_cGeneralInform.Base.fFloorLoad = fFloorLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fOutWallFloorLoad = fOutWallFloorLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fLiveLoadOnTunnelBottom = fLiveLoadOnTunnelBottom;
            TGsGlobal.States.m_cGeneralInform.Base.fLiveLoadOnTunnelTop = fLiveLoadOnTunnelTop;
            TGsGlobal.States.m_cGeneralInform.Base.fInnerWallLiveLoad = fInnerWallLiveLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fSlabGuardLoad = fSlabGuardLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fWallGuardLoad = fWallGuardLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fSlabLoad = fSlabLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fWallLoad = fWallLoad;
            TGsGlobal.States.m_cGeneralInform.Base.fBaseMaxPress = fBaseMaxPress;
            TGsGlobal.States.m_cGeneralInform.Base.fEarthSelfWeight = fEarthSelfWeight;
            TGsGlobal.States.m_cGeneralInform.Base.fMuz = fMuz;
            TGsGlobal.States.m_cGeneralInform.Base.iWallProtect = iWallProtect;
            TGsGlobal.States.m_cGeneralInform.Base.fOutHeight = fOutHeight;
            TGsGlobal.States.m_cGeneralInform.Base.fWeight = fWeight;
            TGsGlobal.States.m_cGeneralInform.Base.fPressRatio = fPressRatio;
            TGsGlobal.States.m_cGeneralInform.Base.fRigidtyRatio = fRigidtyRatio;

            // The ini path is built from the Windows folder returned by Environment.GetFolderPath,
            // plus the file name.
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\steelize.ini";
            // The crack limit is read back from the just-updated Base section and written as text
            // under section WorkDrawCtrl, key MAXPROOFCRACK. The Base section and the ini file
            // therefore hold the same value after a successful call.
            CyriLin.OS.SysGSWritePrivateProfileString("WorkDrawCtrl", "MAXPROOFCRACK", TGsGlobal.States.m_cGeneralInform.Base.fUnderMaxCrack.ToString(), filePath);
            return true;
        }

        /// <summary>
        /// Validates and commits the Dyn section: the selected wave list and the peak acceleration
        /// and velocity values. The time-history checkbox state is folded into the sign of the
        /// stored wave count.
        /// </summary>
        private bool WriteEqWaveInfo()
        {
            float fCalcMain = CyriLin.StringToFloat(this.tbxCalcMain.Text);
            float fCalcSecond = CyriLin.StringToFloat(this.tbxCalcSecond.Text);
            float fCalcVertical = CyriLin.StringToFloat(this.tbxCalcVertical.Text);
            float fWaveVelocity = CyriLin.StringToFloat(this.tbxWaveVelocity.Text);
            // The wave count comes from the selected-waves list box. The name checks and the copy
            // loop below both iterate up to this count.
            short waveNum = (short)this.lbxEqWaveSelected.Items.Count;

            // An empty selection is only an error when the time-history checkbox is ticked. With
            // the box clear, zero waves is accepted.
            if (waveNum == 0 && this.cbxEqWave.Checked == true)
            {
                MessageBox.Show("要进行时程分析请先选择地震波", "提示");
                return false;
            }

            // This cap runs before any names are copied, so the copy loop below writes at most
            // indices 0 to 9 of WaveName.
            if (waveNum > 10)
            {
                MessageBox.Show("计算的地震波不能超过10条", "提示");
                return false;
            }

            // Each selected wave name is checked for its length in bytes under Encoding.Default,
            // not its length in characters.
            for (int i = 0; i < waveNum; i++)
            {
                // The name is encoded as UTF-16 and then converted to the default encoding. The
                // byte count therefore reflects how many bytes the name takes in that encoding.
                byte[] unicodeBytes = Encoding.Unicode.GetBytes(this.lbxEqWaveSelected.Items[i].ToString());
                byte[] ansiBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, unicodeBytes);
                // A name may take up to 127 bytes. For example, if each character took two bytes,
                // 63 characters (126 bytes) would pass and 64 characters (128 bytes) would fail.
                if (ansiBytes.Count() > 127)
                {
                    MessageBox.Show("地震波名请勿超过127个单字节字符", "提示");
                    return false;
                }
            }

            // The three peak accelerations share the range 0 to 1000, with a 0.01 slack, so
            // exactly 0 and 1000 are accepted.
            if (fCalcMain<-0.01 || fCalcMain>1000.01)
            {
                MessageBox.Show("0<=主方向计算峰值加速度<=1000.0", "提示");
                return false;
            }

            if (fCalcSecond < -0.01 || fCalcSecond > 1000.01)
            {
                MessageBox.Show("0<=次方向计算峰值加速度<=1000.0", "提示");
                return false;
            }

            if (fCalcVertical < -0.01 || fCalcVertical > 1000.01)
            {
                MessageBox.Show("0<=竖直向计算峰值加速度<=1000.0", "提示");
                return false;
            }

            if (fWaveVelocity < -0.01 || fWaveVelocity > 10000.01)
            {
                MessageBox.Show("0 m/s<=地震波传播速度<=10000.0 m/s", "提示");
                return false;
            }


            // The stored count is positive when the checkbox is ticked and negated when it is not.
            // For example, 3 selected waves with the box clear store -3, and 0 waves store 0
            // either way.
            TGsGlobal.States.m_cGeneralInform.Dyn.NumWave = this.cbxEqWave.Checked ? waveNum : (short)(-waveNum);

            // The names are copied whatever the checkbox state, so WaveName keeps the selection
            // even when the stored count is negative.
            for (int i = 0; i < waveNum; i++)
            {
                TGsGlobal.States.m_cGeneralInform.Dyn.WaveName[i] = this.lbxEqWaveSelected.Items[i].ToString();
            }

            // The main, second and vertical directions map to PeakAccX, PeakAccY and PeakAccZ
            // respectively.
            TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccX = fCalcMain;
            TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccY = fCalcSecond;
            TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccZ = fCalcVertical;
            TGsGlobal.States.m_cGeneralInform.Dyn.WaveVelocity = fWaveVelocity;

            // True means the stored count, names, accelerations and velocity all now reflect the
            // form.
            return true;
        }
    }
}

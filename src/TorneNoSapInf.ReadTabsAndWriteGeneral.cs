#region 文件描述
/******************************************************************************
// 描    述：此部分文件主要是实现 结构几何信息和荷载输入部分面板
/******************************************************************************/
#endregion

using System;
using System.Linq;
using System.Windows.Forms;
using System.Security;
using System.Runtime.InteropServices.ComTypes;
using System.Drawing;
using PrivoNiaTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TorneNoSapInf : System.Windows.Forms.Form
    {

        /// <summary>
        /// Copies the wind settings from the shared TGsGlobal.States.m_cGeneralInform.Wind record
        /// into the wind controls. It only reads the record. Per-direction arrays are shown as
        /// comma-separated text covering their first numangle entries, so each of those arrays must
        /// hold at least numangle values.
        /// </summary>
        private void ReadWindInfo()
        {
            // A stored flag of 1 selects the first item, and any other value (0, 2, …) selects the
            // second. Several yes/no combos below use the same mapping.
            this.cmbMWin.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Wind.Mwin == 1 ? 0 : 1;
            // Srg is stored 1-based while SelectedIndex is 0-based, so Srg 1 selects item 0. A
            // stored 0 gives -1, which clears the selection, and a value past the item count makes
            // the ComboBox throw.
            this.cmbSrg.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Wind.Srg - 1;
            // The angle list goes through the generic ArrayToString. The other per-angle arrays go
            // through FloatArrayToSimplyString with a 1.0E-05 tolerance argument, all joined with
            // ",".
            this.tbxWindAngle.Text = CyriLin.String.ArrayToString<float>(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.angle, ",");
            this.tbxMbwl.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.Mbwl, 1.0E-05, ",");
            // Prefixing with "" turns the number into text with its default ToString, in the
            // current culture.
            this.tbxGssWind.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.Gss;
            this.tbxHeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.fHeigh;
            this.tbxWindT.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.fT, 1.0E-05, ",");
            this.tbxWindMagCoef.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.fWindMagCoef;
            this.tbxNdss.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.Ndss;
            this.tbxHf1.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.Hf1;
            this.tbxSc1.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.Sc1, 1.0E-05, ",");
            this.tbxHf2.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.Hf2;
            this.tbxSc2.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.Sc2, 1.0E-05, ",");
            this.tbxHf3.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.Hf3;
            this.tbxSc3.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.Sc3, 1.0E-05, ",");
            // These combos use the same mapping as cmbMWin: 1 gives index 0, anything else gives
            // index 1.
            this.cmbCrossWind.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Wind.chCrossWind == 1 ? 0 : 1;
            // chStructSectType is 1-based like Srg, so 1 maps to item 0.
            this.cmbStructSectType.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Wind.chStructSectType - 1;
            this.tbxBbs.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.fbBs, 1.0E-05, ",");
            this.cmbTortWind.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Wind.chTortWind == 1 ? 0 : 1;
            this.tbxSt.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.fSt;
            this.tbxMbwlConfort.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Wind.numangle, TGsGlobal.States.m_cGeneralInform.Wind.MbwlConfort, 1.0E-05, ",");
            this.tbxGssConfort.Text = "" + TGsGlobal.States.m_cGeneralInform.Wind.GssConfort;
        }

        /// <summary>
        /// Fills the adjustment and coefficient controls from the Mod record. The partial factors
        /// and combination factors become labelled rows in dgViewForceCoef, each built by
        /// CreateAParamRow from a caption and the value as text.
        /// </summary>
        private void ReadModInfo() 
        {
            this.tbxBeamEqMag.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fBeamEqMag;
            this.tbxBlz.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Blz;
            this.tbxBt.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Bt;
            this.tbxTb.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Tb;
            this.tbxLiveMagCoef.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveMagCoef;
            this.tbxCastColWallMagCoef.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fCastColWallMagCoef;
            this.tbxBk.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Bk;
            this.tbxBk800.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Bk800;
            // iMaxArange and Live follow the 1 → index 0, otherwise index 1 rule.
            this.cmbMaxArange.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Mod.iMaxArange == 1 ? 0 : 1;
            this.tbxBm.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.Bm;
            this.cmbLive.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Mod.Live == 1 ? 0 : 1;
            // fLiveDiscounts is read at indices 0 to 5 into six separate boxes, so the array needs
            // at least six elements or this throws IndexOutOfRangeException.
            this.tbxLiveDiscount1.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[0];
            this.tbxLiveDiscount2.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[1];
            this.tbxLiveDiscount3.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[2];
            this.tbxLiveDiscount4.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[3];
            this.tbxLiveDiscount5.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[4];
            this.tbxLiveDiscount6.Text = "" + TGsGlobal.States.m_cGeneralInform.Mod.fLiveDiscounts[5];
            // Rows are appended, not replaced, and nothing here clears the grid first. The grid is
            // expected to be empty on entry. Row position follows the order of these calls,
            // starting with the dead-load factor at row 0.
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("恒荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frG));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("水荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frWater));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("活荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frL));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("非屋面活载组合值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwL));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("屋面活载组合值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwLRoof));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("活载重力荷载代表值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fQuakeLiveDis));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("吊车荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frC));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("吊车荷载组合值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwC));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("吊车重力荷载代表值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frEC));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("温度荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frT));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("温度组合值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwT));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("雪荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frS));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("雪荷载组合值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwS));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("风荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frW));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("风荷载组合系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fwW));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("水平地震荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frEH));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("竖向地震荷载分项系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.frEV));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("非屋面活载准永久值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fQuasiLive));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("屋面活载准永久值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fQuasiLiveRoof));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("吊车荷载准永久值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fQuasiCrane));
            this.dgViewForceCoef.Rows.Add(CreateAParamRow("雪荷载准永久值系数", "" + TGsGlobal.States.m_cGeneralInform.Mod.fQuasiSnow));
        }

        /// <summary>
        /// Copies the material settings from the Material record into the material tab. Most values
        /// become default number text, the two expansion coefficients are shown in exponent form,
        /// and the two steel grade combos turn 1-based codes into 0-based indices.
        /// </summary>
        private void ReadMaterialInfo()
        {
            this.tbxGc.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.Gc;
            this.tbxIb.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FIb;
            this.tbxJb.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FJb;
            this.tbxIc.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FIc;
            this.tbxJc.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FJc;
            this.tbxIw.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FIw;
            this.tbxJw.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.FJwh;
            // The box named tbxHiddenColHoop is filled from Material.wallDensity.
            this.tbxHiddenColHoop.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.wallDensity;
            this.tbxSlabSteel.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.fSlabSteel;
            this.tbxBcb.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.Bcb;
            this.tbxAca.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.Aca;
            this.tbxWallProtect.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.iWallProtect;
            this.tbxSlabProtect.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.iSlabProtect;
            // "{0:E2}" gives exponent notation with two decimals. A value of 1.0E-05 shows as
            // "1.00E-005", because .NET pads the exponent to three digits.
            this.tbxCncThermdilatation.Text = string.Format("{0:E2}", TGsGlobal.States.m_cGeneralInform.Material.fCNCThermDilatation);
            this.tbxGs.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.Gs;
            // chSteelNo and chSectionSteelNo are 1-based codes, so code 1 selects item 0.
            this.cmbSteelNo.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Material.chSteelNo - 1;
            this.cmbSectionSteelNo.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Material.chSectionSteelNo - 1;
            this.tbxRn.Text = "" + TGsGlobal.States.m_cGeneralInform.Material.Rn;
            this.tbxSteelThermdilatation.Text = string.Format("{0:E2}", TGsGlobal.States.m_cGeneralInform.Material.fSteelThermDilatation);
        }

        /// <summary>
        /// Copies every field of the Base record (friction factors, crack limit, defence class and
        /// floors, soil and water heights, room and tunnel loads, backfill values) into its text
        /// box as default number text, with no checks or conversions.
        /// </summary>
        private void ReadBaseRoomInfo() 
        {
            this.tbxMux.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fMux;
            this.tbxMuy.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fMuy;
            this.tbxUnderMaxCrack.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fUnderMaxCrack;
            this.tbxDefenceClass.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.chDefenceClass;
            this.tbxDefenceFloors.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.iDefenceFloors;
            this.tbxGroundHeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fEarthHeight;
            this.tbxWaterHeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fWaterHeight;
            this.tbxFloorLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fFloorLoad;
            this.tbxOutwallFloorLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fOutWallFloorLoad;
            this.tbxLiveLoadOnTunnelBottom.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fLiveLoadOnTunnelBottom;
            this.tbxLiveLoadOnTunnelTop.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fLiveLoadOnTunnelTop;
            this.tbxInnerwallLiveLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fInnerWallLiveLoad;
            this.tbxTunnelSlabDefenceLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fSlabGuardLoad;
            this.tbxTunnelWallDefenceLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fWallGuardLoad;
            this.tbxSlabDefenceLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fSlabLoad;
            this.tbxWallDefenceLoad.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fWallLoad;
            this.tbxBaseMaxPress.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fBaseMaxPress;
            this.tbxEarthSelfWeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fEarthSelfWeight;
            this.tbxMuz.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fMuz;
            // The outer wall cover value is read from Base.iWallProtect, separate from
            // Material.iWallProtect, which goes to tbxWallProtect.
            this.tbxOutwallProtect.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.iWallProtect;
            this.tbxOutHeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fOutHeight;
            this.tbxBackfillWeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fWeight;
            this.tbxBackfillPressRatio.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fPressRatio;
            this.tbxBackfillRigidtyRatio.Text = "" + TGsGlobal.States.m_cGeneralInform.Base.fRigidtyRatio;
        }

        /// <summary>
        /// Sets up the earthquake-wave page. It builds a new WaveParaDWin drawing area on
        /// panelEqWaveWin and shows the saved wave choice and peak values. It then loads the
        /// available wave groups from the add-in folder into cmbGroup and finishes with SetWaveName
        /// for group 0.
        /// </summary>
        private void ReadEqWaveInfo() 
        {
            this.m_pParaWin = new WaveParaDWin(this.panelEqWaveWin, Brushes.White, System.Drawing.Color.White, this);
            this.m_pParaWin.SetParaColor(System.Drawing.Color.Black);
            // The sign of NumWave stores the on/off state and its magnitude stores the count. For
            // example, NumWave = -2 leaves the box unchecked but still lists two wave names.
            this.cbxEqWave.Checked = TGsGlobal.States.m_cGeneralInform.Dyn.NumWave > 0;
            int waveNum = Math.Abs(TGsGlobal.States.m_cGeneralInform.Dyn.NumWave);
            // WaveName must hold at least |NumWave| names. Items are appended to lbxEqWaveSelected
            // without clearing it first.
            for (int i = 0; i < waveNum; i++)
            {
                this.lbxEqWaveSelected.Items.Add(TGsGlobal.States.m_cGeneralInform.Dyn.WaveName[i]);
            }
            // "{0:G5}" keeps at most five significant digits, so 0.123456 shows as "0.12346".
            this.tbxCalcMain.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccX);
            this.tbxCalcSecond.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccY);
            this.tbxCalcVertical.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Dyn.PeakAccZ);
            this.tbxWaveVelocity.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Dyn.WaveVelocity);
            // Naf is kept as text in m_sNaf for later use on this form.
            this.m_sNaf = TGsGlobal.States.m_cGeneralInform.Quake.Naf.ToString();
            // The wave data folder is set from the add-in directory before the group names and
            // file paths are gathered into the two ref arrays.
            EqWaveInfo.SetEqWave3DFileFolder(TGsGlobal.Application.AddinDir);
            EqWaveInfo.GetEqWaveDataFilePaths(ref this.m_sEqWaveDataNames, ref this.m_sEqWaveDataFilePaths);
            int SelectedGroupIndex = 0;
            this.cmbGroup.Items.Clear();
            // cmbGroup is cleared first, so repeated calls do not stack groups. When groups exist,
            // the first one is selected.
            if (this.m_sEqWaveDataNames.Count() > 0)
            {
                for (int j = 0; j < this.m_sEqWaveDataNames.Count(); j++)
                {
                    this.cmbGroup.Items.Add(this.m_sEqWaveDataNames[j]);
                }
                this.cmbGroup.SelectedIndex = SelectedGroupIndex;
            }
            // SetWaveName is called with index 0 even when no group was found and cmbGroup is
            // empty.
            this.SetWaveName(SelectedGroupIndex);
        }

        /// <summary>
        /// Fills the masonry tab from the Brick record. It maps the stored split level onto the six
        /// choices of cmbSplitLevel and turns stored fractions into whole percentages. The
        /// same-angle share is not stored: it is worked out as 100 minus the other two shares.
        /// </summary>
        private void ReadBrickInfo()
        {
            // structtype and framecomp are used directly as 0-based indices, unlike floorstifftype
            // and brickmaterial below, which are 1-based.
            this.cmbStructType.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Brick.structtype;
            this.cmbFrameComp.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Brick.framecomp;
            // Index 1 (split level 7) is the fallback. It stays selected when the stored value
            // matches none of the six listed levels.
            this.cmbSplitLevel.SelectedIndex = 1;
            // Each level is compared within 1.0E-05 rather than with ==, because of float
            // rounding. A stored 7.5f selects index 2 and 9f selects index 5.
            if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 6f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 7f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 7.5f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 8f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 8.5f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Brick.splitlevel, 9f, 1.0E-05))
            {
                this.cmbSplitLevel.SelectedIndex = 5;
            }
            this.cmbFloorStiffType.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Brick.floorstifftype - 1;
            this.cmbBrickMaterial.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Brick.brickmaterial - 1;
            // colaffect and conmortar use the 1 → index 0, otherwise index 1 mapping.
            this.cmbColAffect.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Brick.colaffect == 1 ? 0 : 1;
            this.tbxNumFrame.Text = "" + TGsGlobal.States.m_cGeneralInform.Brick.numframe;
            this.tbxBrickWeight.Text = "" + TGsGlobal.States.m_cGeneralInform.Brick.brickweight;
            // Casting to int truncates, so the 0.001 covers float error. If 0.3f times 100 comes
            // out as 29.999998, adding 0.001 gives 30.000998, which truncates to 30 rather than
            // 29.
            int toSidePercent = (int)(TGsGlobal.States.m_cGeneralInform.Brick.xbltoside * 100f + 0.001);
            int toColPercent = (int)(TGsGlobal.States.m_cGeneralInform.Brick.xbltocol * 100f + 0.001);
            // With 30% to the side and 20% to columns, the same-angle share is 50. If the two
            // stored fractions add up to more than 1, the result is negative and is shown
            // unchanged.
            int sameAngleBrickPercent = 100 - toSidePercent - toColPercent;
            this.tbxXblToSameAngleBrick.Text = sameAngleBrickPercent.ToString();
            this.tbxXblToSide.Text = toSidePercent.ToString();
            this.tbxXblToCol.Text = toColPercent.ToString();
            this.tbxBeamDis1.Text = "" + TGsGlobal.States.m_cGeneralInform.Brick.beamdis1;
            this.tbxBeamDis2.Text = "" + TGsGlobal.States.m_cGeneralInform.Brick.beamdis2;
            this.cmbConMortar.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Brick.conmortar == 1 ? 0 : 1;
            // fHollowRat is shown as a whole percentage in the same way, so 0.25 shows as 25.
            this.tbxHollowRat.Text = ((int)(TGsGlobal.States.m_cGeneralInform.Brick.fHollowRat * 100f + 0.001)).ToString();
        }

        /// <summary>
        /// Reads the general settings from the form into locals and checks the floor numbers and
        /// ranges. Only after every check passes does it write them into
        /// TGsGlobal.States.m_cGeneralInform.Gen. On the first failed check it shows a message and
        /// returns false, leaving Gen exactly as it was. It returns true after all fields are
        /// written.
        /// </summary>
        private bool WriteGenInfo()
        {
            short baseFloors = CyriLin.StringToShort(this.tbxNBase.Text);
            short fixFloors = CyriLin.StringToShort(this.tbxNFix.Text);
            short buildingInMaxNo = CyriLin.StringToShort(this.tbxBuildingInMaxNo.Text);
            short annexLayerNum = CyriLin.StringToShort(this.tbxAnnexLayerNum.Text);
            // The transfer-floor buffer holds 8 entries, and the weak and strengthened floor
            // buffers hold 10. StringToArray fills the buffer from comma-separated text and
            // returns the count, which is then cast to short.
            short[] transLayerNos = new short[8];
            short transLayerNum = (short)CyriLin.String.StringToArray<short>(this.tbxNtrans.Text, ref transLayerNos, ",");
            short[] weakNos = new short[10];
            short weakNum = (short)CyriLin.String.StringToArray<short>(this.tbxWeakNos.Text, ref weakNos, ",");
            short[] enhanceNos = new short[10];
            short enhanceNum = (short)CyriLin.String.StringToArray<short>(this.tbxEnhanceNos.Text, ref enhanceNos, ",");
            float ssaft = CyriLin.StringToFloat(this.tbxSsaft.Text);
            float vertDivideLen = CyriLin.StringToFloat(this.tbxVertDivideLen.Text);
            float hornDivideLen = CyriLin.StringToFloat(this.tbxHornDivideLen.Text);
            // Combo index 9 is stored as 0, and every other index is stored as index + 1. So index
            // 0 gives 1 and index 8 gives 9.
            sbyte st = (this.cmbST.SelectedIndex == 9) ? (sbyte)0 : ((sbyte)(this.cmbST.SelectedIndex + 1));
            sbyte msme = (sbyte)this.cmbMsme.SelectedIndex;
            short mvec = (short)this.cmbMvec.SelectedIndex;
            // For these yes/no combos, the first item (index 0) is stored as 1 and any other
            // selection as 0.
            sbyte mbcm = (this.cmbMbcm.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte nstc = (this.cmbNstc.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte colLength = (sbyte)this.cmbColLength.SelectedIndex;
            sbyte pDelt = (sbyte)this.cmbPDelt.SelectedIndex;
            sbyte presAffectBeamReinf = (this.cmbPresAffectBeamReinf.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte slabAffectBeamReinf = (this.cmbSlabAffectBeamreinf.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte fillWall = (sbyte)this.cmbFillWall.SelectedIndex;
            // The tall-building code is 1-based: index 0 is stored as 1.
            sbyte tallBuilding = (sbyte)(this.cmbTallBuilding.SelectedIndex + 1);
            sbyte gdTallBuilding = (this.cmbGdTallbuilding.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte precast = (this.cmbPrecast.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte yxCol = (this.cmbYXCol.SelectedIndex == 0) ? (sbyte)1 : (sbyte)0;
            sbyte allStiffSlab = (sbyte)this.cmbAllStiffSlab.SelectedIndex;
            // Each floor count is accepted from 0 up to and including m_iFloorNum, the total floor
            // number.
            if (baseFloors < 0 || baseFloors > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
            {
                MessageBox.Show("0<=地下室层数<结构总层数", "提示");
                return false;
            }
            if (fixFloors < 0 || fixFloors > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
            {
                MessageBox.Show("0<=有侧约束的地下室层数<结构总层数", "提示");
                return false;
            }
            if (buildingInMaxNo < 0 || buildingInMaxNo > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
            {
                MessageBox.Show("0<=最大嵌固结构层号<最大层号", "提示");
                return false;
            }
            if (annexLayerNum < 0 || annexLayerNum > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
            {
                MessageBox.Show("0<=裙房层数<结构总层数", "提示");
                return false;
            }
            // Only the first transLayerNum parsed entries are checked. Each must lie between 0 and
            // m_iFloorNum, inclusive.
            for (int i = 0; i < (int)transLayerNum; i++)
            {
                if (transLayerNos[i] < 0 || transLayerNos[i] > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("0<=转换层所在层号<=最大层号", "提示");
                    return false;
                }
            }
            for (int j = 0; j < (int)weakNum; j++)
            {
                if (weakNos[j] < 0 || weakNos[j] > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("0<=薄弱的结构层号<=最大层号", "提示");
                    return false;
                }
            }
            for (int k = 0; k < (int)enhanceNum; k++)
            {
                if (enhanceNos[k] < 0 || enhanceNos[k] > TGsGlobal.States.m_cGeneralInform.m_iFloorNum)
                {
                    MessageBox.Show("0<=加强层所在的结构层号<=最大层号", "提示");
                    return false;
                }
            }
            // The importance factor must be within 0.5 to 2.0, inclusive at both ends.
            if (ssaft < 0.5f || ssaft > 2f)
            {
                MessageBox.Show("0.5<=结构重要性系数<=2.0", "提示");
                return false;
            }
            // Both wall mesh sizes must be within 0.25 to 5.0, inclusive.
            if ((double)vertDivideLen < 0.25 || (double)vertDivideLen > 5.0)
            {
                MessageBox.Show("0.25<=墙竖向细分尺寸<=5.0", "提示");
                return false;
            }
            if ((double)hornDivideLen < 0.25 || (double)hornDivideLen > 5.0)
            {
                MessageBox.Show("0.25<=墙水平细分尺寸<=5.0", "提示");
                return false;
            }
            // Writing starts only here, once every check has passed, so a rejected form never
            // leaves Gen partly updated.
            TGsGlobal.States.m_cGeneralInform.Gen.Nbase = baseFloors;
            TGsGlobal.States.m_cGeneralInform.Gen.nfix = fixFloors;
            TGsGlobal.States.m_cGeneralInform.Gen.oBuildingInMaxNo = buildingInMaxNo;
            TGsGlobal.States.m_cGeneralInform.Gen.oAnnexLayerNum = annexLayerNum;
            TGsGlobal.States.m_cGeneralInform.Gen.oTransLayerNum = transLayerNum;
            // Only the first transLayerNum slots of poTransLayerNo are overwritten. Slots past the
            // new count keep their earlier values, and oTransLayerNum records how many are valid.
            // The weak and strengthened floor lists work the same way.
            for (int l = 0; l < (int)transLayerNum; l++)
            {
                TGsGlobal.States.m_cGeneralInform.Gen.poTransLayerNo[l] = transLayerNos[l];
            }
            TGsGlobal.States.m_cGeneralInform.Gen.oWeakNum = weakNum;
            for (int m = 0; m < (int)weakNum; m++)
            {
                TGsGlobal.States.m_cGeneralInform.Gen.oWeakNos[m] = weakNos[m];
            }
            TGsGlobal.States.m_cGeneralInform.Gen.oEnhanceNum = enhanceNum;
            for (int n = 0; n < (int)enhanceNum; n++)
            {
                TGsGlobal.States.m_cGeneralInform.Gen.oEnhanceNos[n] = enhanceNos[n];
            }
            TGsGlobal.States.m_cGeneralInform.Gen.Ssaft = ssaft;
            TGsGlobal.States.m_cGeneralInform.Gen.fVertDivideLen = vertDivideLen;
            TGsGlobal.States.m_cGeneralInform.Gen.fHornDivideLen = hornDivideLen;
            // The combo selections are stored as already converted above: St uses the 0/1-based
            // mapping, and the yes/no flags are 1 for the first item and 0 otherwise.
            TGsGlobal.States.m_cGeneralInform.Gen.St = st;
            TGsGlobal.States.m_cGeneralInform.Gen.Msme = msme;
            TGsGlobal.States.m_cGeneralInform.Gen.Mvec = mvec;
            TGsGlobal.States.m_cGeneralInform.Gen.Mbcm = mbcm;
            TGsGlobal.States.m_cGeneralInform.Gen.Nstc = nstc;
            TGsGlobal.States.m_cGeneralInform.Gen.chColLength = colLength;
            TGsGlobal.States.m_cGeneralInform.Gen.pdelt = pDelt;
            TGsGlobal.States.m_cGeneralInform.Gen.chPressAffectBeamReinf = presAffectBeamReinf;
            TGsGlobal.States.m_cGeneralInform.Gen.chSlabAffectBeamReinf = slabAffectBeamReinf;
            TGsGlobal.States.m_cGeneralInform.Gen.chFillWall = fillWall;
            TGsGlobal.States.m_cGeneralInform.Gen.chTallBuilding = tallBuilding;
            TGsGlobal.States.m_cGeneralInform.Gen.chGDTallBuilding = gdTallBuilding;
            TGsGlobal.States.m_cGeneralInform.Gen.chPrecast = precast;
            TGsGlobal.States.m_cGeneralInform.Gen.chYXCol = yxCol;
            TGsGlobal.States.m_cGeneralInform.Gen.chAllStiffSlab = allStiffSlab;
            // Reached only when all checks passed and every Gen field has been assigned.
            return true;
        }
    }
}

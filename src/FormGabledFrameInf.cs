/*
 * Loads the shared general-information record `TGsGlobal.States.m_cGeneralInform` into a
 * fixed-size modal dialog, lets the user edit it, and on OK validates and writes it back in three
 * groups: general, frame loads, then seismic. The Load handler must call
 * `GetGeneralInformSchemaData` before the three Read methods copy values into the controls. On OK,
 * each Write method parses its controls, checks ranges and returns false on the first bad value
 * after showing a message. That stops the chain and leaves the dialog open. Groups that passed
 * earlier stay written into the record, while `SetGeneralInformSchemaData` is called only once all
 * three pass.
 */
using System;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormGabledFrameInf : Form
    {
        #region 初始化
        /// <summary>
        /// `InitializeComponent` builds every control and wires the Load, OK and Cancel handlers;
        /// no data is shown until Load fires.
        /// </summary>
        public FormGabledFrameInf()
        {
            InitializeComponent();
        }
        #endregion

        //-------------------读写数据的子过程-------------------------
        //读取总信息设置总信息
        private void ReadGenInfo()
        {
            tbxSSaft.Text = TGsGlobal.States.m_cGeneralInform.Gen.SSaft.ToString();
            // Drop-down lists map stored indexes straight to `SelectedIndex`; the steel list has
            // five items, so the stored value must be -1 to 4, or the ComboBox setter throws
            // `ArgumentOutOfRangeException`.
            cmbSteelNo.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Material.SteelNo;
        }
        //读取门式刚架荷载信息设置门式刚架荷载信息
        private void ReadGabledFrameLoadInfo()
        {
            tbxRoofDeadLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.RoofDeadLoad.ToString();
            tbxWallDeadLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.WallDeadLoad.ToString();
            tbxLiveLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.LiveLoad.ToString();
            tbxPurlinLiveLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.PurlinLiveLoad.ToString();
            tbxSnowLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.SnowLoad.ToString();
            tbxDustLoad.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.DustLoad.ToString();
            cmbMwin.SelectedIndex = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.MWin;
            cmbByGuifan.SelectedIndex = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.ByGuifan;
            cmbBuildType.SelectedIndex = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.BuildingType;
            // The wind-pressure array is shown as one text of four values joined by ",";
            // `WriteGabledFrameLoadInfo` parses it back with the same count and separator.
            tbxMbwl.Text = CyriLin.String.FloatArrayToSimplyString(4, TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.MBwl, 1e-5, ",");
            tbxWindCoeff.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.WindCoeff.ToString();
            tbxHeigh.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.Heigh.ToString();
            tbxWindGss.Text = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.GSs.ToString();
            cmbSrg.SelectedIndex = TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.SRg;
        }
        //读取地震信息设置地震信息     
        private void ReadQuakeInfo()
        {
            cmbMear.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.Mear;

            // Index 1 is the fallback kept when `Naf` matches none of the six list values within
            // 1e-5; for example, a stored 7.2 displays as 7.
            cmbNaf.SelectedIndex = 1;
            if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 6f, 1e-5))
            {
                cmbNaf.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 7f, 1e-5))
            {
                cmbNaf.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 7.5f, 1e-5))
            {
                cmbNaf.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 8f, 1e-5))
            {
                cmbNaf.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 8.5f, 1e-5))
            {
                cmbNaf.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 9f, 1e-5))
            {
                cmbNaf.SelectedIndex = 5;
            }

            cmbKd.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.Kd;
            // `Ner` is stored 1-based while the list is 0-based, so `Ner` 2 selects index 1;
            // `WriteQuakeInfo` adds the 1 back.
            cmbNer.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.Ner - 1;
            // G5 keeps at most five significant digits, so 0.08 shows as "0.08" and 0.1234567 as
            // "0.12346"; `tbxPeriod` uses G7 instead.
            tbxHornQuakeMaxValue.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Quake.fHornQuakeMaxValue);
            tbxPeriod.Text = string.Format("{0:G7}", TGsGlobal.States.m_cGeneralInform.Quake.fPeriod);
            tbxQuakeGss.Text = TGsGlobal.States.m_cGeneralInform.Quake.Gss.ToString();
            tbxNmode.Text = TGsGlobal.States.m_cGeneralInform.Quake.Nmode.ToString();
            cmbNf.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.Nf;
            cmbDetailQuake.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.chDetailQuake;
        }
        //将总信息写回
        private bool WriteGenInfo()
        {
            float fSsaft = CyriLin.StringToFloat(tbxSSaft.Text);
            // With nothing selected, `SelectedIndex` is -1, which the cast keeps as -1.
            sbyte chSteelNo = (sbyte)cmbSteelNo.SelectedIndex;
            // Both ends are inclusive: 0.5 and 2.0 are accepted, 0.49 is rejected and nothing from
            // this group is stored.
            if ((fSsaft < 0.5) || (fSsaft > 2.0))
            {
                MessageBox.Show("0.5<=结构重要性系数<=2.0", "提示");
                return false;
            }
            TGsGlobal.States.m_cGeneralInform.Gen.Ssaft = fSsaft;
            TGsGlobal.States.m_cGeneralInform.Material.chSteelNo = chSteelNo;
            return true;
        }
        //将门式刚架荷载信息写回
        private bool WriteGabledFrameLoadInfo()
        {
            float fRoofDeadLoad = CyriLin.StringToFloat(tbxRoofDeadLoad.Text);
            float fWallDeadLoad = CyriLin.StringToFloat(tbxWallDeadLoad.Text);
            float fLiveLoad = CyriLin.StringToFloat(tbxLiveLoad.Text);
            float fPurlinLiveLoad = CyriLin.StringToFloat(tbxPurlinLiveLoad.Text);
            float fSnowLoad = CyriLin.StringToFloat(tbxSnowLoad.Text);
            float fDustLoad = CyriLin.StringToFloat(tbxDustLoad.Text);
            sbyte chMwin = (sbyte)cmbMwin.SelectedIndex;
            sbyte chByGuifan = (sbyte)cmbByGuifan.SelectedIndex;
            sbyte chBuildType = (sbyte)cmbBuildType.SelectedIndex;
            // All eight slots start at 0.5 before the text is parsed into the array.
            float[] fMbwl = new float[8] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
            float fWindCoee = CyriLin.StringToFloat(tbxWindCoeff.Text);

            // Parses the comma-separated text with count 4, mirroring the format produced in
            // `ReadGabledFrameLoadInfo`.
            CyriLin.String.SimplyStringToFloatArray(tbxMbwl.Text, 4, ref fMbwl, ",");

            float fHeigh = CyriLin.StringToFloat(tbxHeigh.Text);
            float fWindGss = CyriLin.StringToFloat(tbxWindGss.Text);
            sbyte chSrg = (sbyte)cmbSrg.SelectedIndex;

            // The six load values share the inclusive range 0 to 10000; the first one out of range
            // shows its message and returns before any field of this group is stored.
            if ((fRoofDeadLoad < 0f) || (fRoofDeadLoad > 10000f))
            {
                MessageBox.Show("10000>=屋面恒载>=0", "提示");
                return false;
            }
            if ((fWallDeadLoad < 0f) || (fWallDeadLoad > 10000f))
            {
                MessageBox.Show("10000>=墙面恒载>=0", "提示");
                return false;
            }
            if ((fLiveLoad < 0f) || (fLiveLoad > 10000f))
            {
                MessageBox.Show("10000>=刚架活载>=0", "提示");
                return false;
            }
            if ((fPurlinLiveLoad < 0f) || (fPurlinLiveLoad > 10000f))
            {
                MessageBox.Show("10000>=檩条活载>=0", "提示");
                return false;
            }
            if ((fSnowLoad < 0f) || (fSnowLoad > 10000f))
            {
                MessageBox.Show("10000>=基本雪压>=0", "提示");
                return false;
            }
            if ((fDustLoad < 0f) || (fDustLoad > 10000f))
            {
                MessageBox.Show("10000>=积灰荷载>=0", "提示");
                return false;
            }
            // Only the four parsed entries are checked, and the -1e-5 tolerance lets rounding
            // noise such as -0.000001 pass, while -0.001 is rejected.
            for (int iCount = 0; iCount < 4; iCount++)
            {
                if (fMbwl[iCount] < -1e-5)
                {
                    MessageBox.Show("计算风荷载的基本风压>=0", "提示");
                    return false;
                }
            }
            // Accepts 0.01 through 0.1 inclusive; 0.005 or 0.2 is rejected.
            if ((fWindGss < 0.01f) || (fWindGss > 0.1f))
            {
                MessageBox.Show("0.01<=计算风荷载的结构阻尼比<0.1", "提示");
                return false;
            }
            // Accepts -100 through 100 inclusive.
            if ((fHeigh < -100f) || (fHeigh > 100f))
            {
                MessageBox.Show("-100m<=坡地建筑1层相对风为0处的标高<100m", "提示");
                return false;
            }

            // Reached only after every check above passes, so this group is written all at once.
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.RoofDeadLoad = fRoofDeadLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.WallDeadLoad = fWallDeadLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.LiveLoad = fLiveLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.PurlinLiveLoad = fPurlinLiveLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.SnowLoad = fSnowLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.DustLoad = fDustLoad;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.MWin = chMwin;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.ByGuifan = chByGuifan;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.BuildingType = chBuildType;
            // Only the first four entries of the stored array are overwritten; any further entries
            // keep their previous values.
            for (int iCount = 0; iCount < 4; iCount++)
            {
                TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.Mbwl[iCount] = fMbwl[iCount];
            }
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.WindCoeff = fWindCoee;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.Heigh = fHeigh;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.GSs = fWindGss;
            TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.SRg = chSrg;
            return true;
        }
        //将地震信息写回
        private bool WriteQuakeInfo()
        {
            sbyte chMear = (sbyte)cmbMear.SelectedIndex;
            // 7 is the fallback when the index is outside 0 to 5, for example -1 with no
            // selection; the cases mirror the float matching in `ReadQuakeInfo`.
            float fNaf = (float)7;
            switch (cmbNaf.SelectedIndex)
            {
                case 0:
                    fNaf = 6f;
                    break;
                case 1:
                    fNaf = 7f;
                    break;
                case 2:
                    fNaf = 7.5f;
                    break;
                case 3:
                    fNaf = 8f;
                    break;
                case 4:
                    fNaf = 8.5f;
                    break;
                case 5:
                    fNaf = 9f;
                    break;
            }
            sbyte chKd = (sbyte)cmbKd.SelectedIndex;
            // Converts the 0-based list index back to the stored 1-based group number: index 2
            // becomes 3.
            sbyte chNer = (sbyte)(cmbNer.SelectedIndex + 1);
            float fHornQuakeMaxValue = CyriLin.StringToFloat(tbxHornQuakeMaxValue.Text);
            float fPeriod = CyriLin.StringToFloat(tbxPeriod.Text);
            float fGss = CyriLin.StringToFloat(tbxQuakeGss.Text);
            // The result is a byte, so it can only be 0 to 255 before the mode-count check below.
            byte chNmode = CyriLin.StringToByte(tbxNmode.Text);
            sbyte chNf = (sbyte)cmbNf.SelectedIndex;
            sbyte chDetailQuake = (sbyte)cmbDetailQuake.SelectedIndex;

            // Inclusive 0 to 2.0; the same inclusive pattern applies to the period, 0 to 6, and
            // the damping ratio, 0.01 to 0.1.
            if ((fHornQuakeMaxValue < 0f) || (fHornQuakeMaxValue > 2.0))
            {
                MessageBox.Show("0<=水平地震影响系数最大值<=2.0", "提示");
                return false;
            }
            if ((fPeriod < 0f) || (fPeriod > 6f))
            {
                MessageBox.Show("0<=特征周期<=6s", "提示");
                return false;
            }
            if ((fGss < 0.01f) || (fGss > 0.1f))
            {
                MessageBox.Show("0.01<=计算地震作用的结构阻尼比<=0.1", "提示");
                return false;
            }
            // Because of `>= 200`, the accepted mode counts are 1 through 199; 0 and 200 are both
            // rejected.
            if ((chNmode < 1) || (chNmode >= 200))
            {
                MessageBox.Show("1<=振型数<=200", "提示");
                return false;
            }
            // Reached only when every seismic check passed, after the general and load groups were
            // already written.
            TGsGlobal.States.m_cGeneralInform.Quake.Mear = chMear;
            TGsGlobal.States.m_cGeneralInform.Quake.Naf = fNaf;
            TGsGlobal.States.m_cGeneralInform.Quake.Kd = chKd;
            TGsGlobal.States.m_cGeneralInform.Quake.Ner = chNer;
            TGsGlobal.States.m_cGeneralInform.Quake.fHornQuakeMaxValue = fHornQuakeMaxValue;
            TGsGlobal.States.m_cGeneralInform.Quake.fPeriod = fPeriod;
            TGsGlobal.States.m_cGeneralInform.Quake.Gss = fGss;
            TGsGlobal.States.m_cGeneralInform.Quake.Nmode = chNmode;
            TGsGlobal.States.m_cGeneralInform.Quake.Nf = chNf;
            TGsGlobal.States.m_cGeneralInform.Quake.chDetailQuake = chDetailQuake;
            return true;
        }

        //--------------------事件响应过程-------------------
        //加载门式刚架总体信息对话框
        private void FormGabledFrameInf_Load(object sender, EventArgs e)
        {
            //读出总体信息数据
            TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();

            //读取总信息
            ReadGenInfo();
            //读取门式刚架荷载信息
            ReadGabledFrameLoadInfo();
            //读取地震信息
            ReadQuakeInfo();
        }
        //确认
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            //将总信息写回
            if (!WriteGenInfo())
            {
                // Returning without setting `DialogResult` keeps the dialog open so the user can
                // correct the value named in the message.
                return;
            }
            //将门式刚架荷载信息写回
            if (!WriteGabledFrameLoadInfo())
            {
                return;
            }
            //将地震信息写回
            if (!WriteQuakeInfo())
            {
                return;
            }
            //保存总体信息数据
            TGsGlobal.States.m_cGeneralInform.SetGeneralInformSchemaData();
            // For a form shown with `ShowDialog`, setting `DialogResult` ends the modal loop and
            // the caller receives OK; `Close` then closes the window.
            DialogResult = DialogResult.OK;
            Close();
        }

        //取消
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing from the controls. Values loaded by
            // `GetGeneralInformSchemaData` stay as they were, and the caller receives Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

/*
 * Edits a list of plane-truss templates stored as .pmhjmb.xml files in a Template folder under the
 * application directory. The list box picks a template, its fields are copied into the controls,
 * and nearly every control change ends in UpdateCanvas, which reads the dialog back into the
 * current template, rebuilds it and draws it on gsCanvas1. Two flags control this loop:
 * bInitialize blocks redraws while controls are filled from code, and bCornerPtChange stops the
 * default base point from replacing a loaded one. Lengths are shown in millimetres and stored in
 * metres. OK saves every template through the manager; Cancel closes without saving.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyriLin;
using GsNetTools;

namespace PrivoNia
{
    /// <summary> 
    /// 平面桁架模板对话框
    /// </summary>
    public partial class FormPlaneTrussTemplate : Form
    {
        /// <summary> 
        /// 访问平面桁架的模板管理
        /// </summary>
        SSTemplateManager m_pmhjTemplateManager;

        /// <summary> 
        /// 访问当前编辑模板
        /// </summary>
        CPmHjTemplate canvasPMHJ;

        /// <summary>
        /// 初始化对话框标识
        /// </summary>
        bool bInitialize = true;

        /// <summary>
        /// 角点变化响应标识
        /// </summary>
        bool bCornerPtChange = true;

        #region 生命周期/刷新画布的方法
        /// <summary>
        /// 对话框构造函数
        /// </summary>
        public FormPlaneTrussTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 根据对话框的设置刷新画布
        /// </summary>
        public void UpdateCanvas()
        {
            // bInitialize stays true from the field initializer until Load finishes, and while
            // SetTemplateToDialog fills the controls, so control events raised during those times
            // return here without touching the template.
            if (bInitialize)
            {
                return;
            }
            // Set again before the dialog is read because SetDialogToTemplate writes text back
            // into the three ratio boxes; without the flag, each write would re-enter this method
            // through the TextChanged handlers.
            bInitialize = true;
            SetDialogToTemplate(canvasPMHJ);
            // For the Fink type (index 4) the template adjusts its bottom-chord segmentation
            // itself, and the result is pushed back into the controls so the dialog shows what is
            // drawn.
            if (cmbStructType.SelectedIndex == 4) //芬克式特殊性
            {
                canvasPMHJ.ChangeDownSegForFKSHJ();
                SetTemplateToDialog(canvasPMHJ);
            }
            // Runs even when SetDialogToTemplate returned early on invalid input; in that case the
            // template keeps its previous values, and those are what get redrawn.
            canvasPMHJ.FormMemberInfo();
            canvasPMHJ.FormDrawingGraphs();
            canvasPMHJ.Draw(gsCanvas1);
            bInitialize = false;
        }

        /// <summary>
        /// 将以空格分隔的整数串按给定长度读入并倒序输出
        /// </summary>
        /// <param name="array">以空格分隔的整数串</param>
        /// <param name="len">长度</param>
        /// <returns>倒序后的整数串</returns>
        public static string IntArrayReverse(string array, int len)
        {
            // The array has exactly len entries, whatever the string holds. For example "1 2 3"
            // with len 3 returns "3 2 1". A negative len gives an empty string.
            int[] ratios = new int[System.Math.Max(len, 0)];
            array.StringToArray(ref ratios, " ");
            return len.ArrayToString(ratios.Reverse().ToArray(), " ");
        }

        /// <summary>
        /// 向对话框窗体写入模板数值
        /// </summary>
        /// <param name="pmhj"></param>
        public void SetTemplateToDialog(CPmHjTemplate pmhj)
        {
            // Set first so the handlers fired by each assignment below skip UpdateCanvas;
            // otherwise the first change would read a half-filled dialog back into the template
            // and overwrite fields not yet shown.
            bInitialize = true;
            tbxCoord.Text = pmhj.m_cTempBasePoint.ToString("{0:F3},{1:F3},{2:F3}");
            // Assigned before the symmetry box because cmbStructType_SelectedIndexChanged unticks
            // symmetry; the later assignment then restores the stored value.
            cmbStructType.SelectedIndex = pmhj.m_chStructType;
            cbxRoofTrussSym.Checked = pmhj.m_bRoofTrussSym;
            // Span, knee length and heights are converted from metres to millimetres for display;
            // slopes and segment counts are shown as stored.
            tbxSpan.Text = GsMaths.MToMM(pmhj.m_fSpan).ToString();
            cmbTrussType.SelectedIndex = pmhj.m_chTrussType;
            cbxMonoTruss.Checked = pmhj.m_bIsMonoTruss;
            cbxReverseTruss.Checked = pmhj.m_bIsReverseTruss;
            tbxKneeLen.Text = GsMaths.MToMM(pmhj.m_fKneeLength).ToString();
            tbxLeftHei.Text = GsMaths.MToMM(pmhj.m_fLeftHeight).ToString();
            tbxLeftSlope.Text = pmhj.m_fLeftSlope.ToString();
            tbxLeftSeg.Text = pmhj.m_iLeftSegNum.ToString();
            cmbLeftSegMethod.SelectedIndex = pmhj.m_chLeftSegMethod;
            tbxLeftSegRatio.Text = pmhj.m_iLeftSegNum.ArrayToString(pmhj.m_iLeftSegRatios);
            tbxRightHei.Text = GsMaths.MToMM(pmhj.m_fRightHeight).ToString();
            tbxRightSlope.Text = pmhj.m_fRightSlope.ToString();
            tbxRightSeg.Text = pmhj.m_iRightSegNum.ToString();
            cmbRightSegMethod.SelectedIndex = pmhj.m_chRightSegMethod;
            tbxRightSegRatio.Text = pmhj.m_iRightSegNum.ArrayToString(pmhj.m_iRightSegRatios);
            tbxBotSeg.Text = pmhj.m_iLowerChordSegNum.ToString();
            cmbBotSegMethod.SelectedIndex = pmhj.m_chLowerChordSegMethod;
            tbxBotSegRatio.Text = pmhj.m_iLowerChordSegNum.ArrayToString(pmhj.m_iLowerChordSegRatios);
            // Cleared whatever its earlier value was, so a caller that had set bInitialize itself,
            // such as UpdateCanvas in the Fink branch, finds it false afterwards.
            bInitialize = false;
        }

        /// <summary>
        /// 从对话框窗体读取模板数值
        /// </summary>
        /// <param name="pmhj"></param>
        public void SetDialogToTemplate(CPmHjTemplate pmhj)
        {
            // 读取全局参数
            bool bSym = cbxRoofTrussSym.Checked;
            // An empty combo selection has index -1, and that value is stored as -1.
            sbyte chStructType = (sbyte)cmbStructType.SelectedIndex;
            // Millimetres typed in the dialog are converted to metres before they are stored, the
            // reverse of SetTemplateToDialog.
            float fSpan = CyriLin.StringToFloat(tbxSpan.Text).MMToM(); //入库m
            sbyte choTrussType = (sbyte)cmbTrussType.SelectedIndex;
            bool bIsMono = cbxMonoTruss.Checked;
            bool bIsReverse = cbxReverseTruss.Checked;
            float fKneeLen = CyriLin.StringToFloat(tbxKneeLen.Text).MMToM(); //入库m

            // 读取左半边参数
            float fLeftHeight = CyriLin.StringToFloat(tbxLeftHei.Text).MMToM(); //入库m
            float fLeftSlope = CyriLin.StringToFloat(tbxLeftSlope.Text);
            int iLeftSegNum = CyriLin.StringToInt(tbxLeftSeg.Text);
            // A negative count returns before any template field is written, so the template is
            // left unchanged. A count of zero gives an empty ratio array.
            if (iLeftSegNum < 0)
            {
                return;
            }
            sbyte chLeftSegMethod = (sbyte)cmbLeftSegMethod.SelectedIndex;
            // Every ratio starts at 1, the equal-division ratio, before the text is parsed into
            // the array. A negative count is rejected before this allocation.
            int[] aLeftSegRatios = new int[iLeftSegNum];
            for (int i = 0; i < iLeftSegNum; i++)
            {
                aLeftSegRatios[i] = 1;
            }
            // Parsed values go into the array that was pre-filled with ones, and the box is then
            // rebuilt from the count and the array, so its text follows the array rather than what
            // was typed.
            tbxLeftSegRatio.Text.Trim().StringToArray(ref aLeftSegRatios, " ");
            tbxLeftSegRatio.Text = iLeftSegNum.ArrayToString(aLeftSegRatios);

            // 读取右半边参数
            float fRightHeight = CyriLin.StringToFloat(tbxRightHei.Text).MMToM(); //入库m
            float fRightSlope = CyriLin.StringToFloat(tbxRightSlope.Text);
            int iRightSegNum = CyriLin.StringToInt(tbxRightSeg.Text);
            // By this point the left ratio box has already been rewritten, but returning here
            // still leaves every template field unchanged.
            if (iRightSegNum < 0)
            {
                return;
            }
            sbyte chRightSegMethod = (sbyte)cmbRightSegMethod.SelectedIndex;
            int[] aRightSegRatios = new int[iRightSegNum];
            for (int i = 0; i < iRightSegNum; i++)
            {
                aRightSegRatios[i] = 1;
            }
            tbxRightSegRatio.Text.Trim().StringToArray(ref aRightSegRatios, " ");
            tbxRightSegRatio.Text = iRightSegNum.ArrayToString(aRightSegRatios);

            // 读取下弦参数
            int iBotSegNum = CyriLin.StringToInt(tbxBotSeg.Text);
            if (iBotSegNum < 0)
            {
                return;
            }
            sbyte chBotSegMethod = (sbyte)cmbBotSegMethod.SelectedIndex;
            int[] aBotSegRatios = new int[iBotSegNum];
            for (int i = 0; i < iBotSegNum; i++)
            {
                aBotSegRatios[i] = 1;
            }
            tbxBotSegRatio.Text.Trim().StringToArray(ref aBotSegRatios, " ");
            tbxBotSegRatio.Text = iBotSegNum.ArrayToString(aBotSegRatios);

            //得到画布参数，要注意画布参数不满足条件不能显示画布
            if (chStructType == 0)
            {
                // Only the trapezoid type (0) checks heights. A zero or negative height shows a
                // message and returns; the ratio boxes stay rewritten, but the template keeps its
                // old values.
                if (fLeftHeight <= 0 || fRightHeight <= 0)
                {
                    MessageBox.Show("梯形屋架的边高必须大于0");
                    return;
                }
            }

            // The fields are written together, and only after every check above has passed.
            pmhj.m_bRoofTrussSym = bSym;
            pmhj.m_chStructType = chStructType;
            pmhj.m_fSpan = fSpan;
            pmhj.m_chTrussType = choTrussType;
            pmhj.m_bIsMonoTruss = bIsMono;
            pmhj.m_bIsReverseTruss = bIsReverse;
            pmhj.m_fKneeLength = fKneeLen;
            pmhj.m_fLeftHeight = fLeftHeight;
            pmhj.m_fLeftSlope = fLeftSlope;
            pmhj.m_iLeftSegNum = iLeftSegNum;
            pmhj.m_chLeftSegMethod = chLeftSegMethod;
            pmhj.m_iLeftSegRatios = aLeftSegRatios;
            pmhj.m_fRightHeight = fRightHeight;
            pmhj.m_fRightSlope = fRightSlope;
            pmhj.m_iRightSegNum = iRightSegNum;
            pmhj.m_chRightSegMethod = chRightSegMethod;
            pmhj.m_iRightSegRatios = aRightSegRatios;
            pmhj.m_iLowerChordSegNum = iBotSegNum;
            pmhj.m_chLowerChordSegMethod = chBotSegMethod;
            pmhj.m_iLowerChordSegRatios = aBotSegRatios;
        }

        /// <summary>
        /// 返回当前编辑模板
        /// </summary>
        /// <returns></returns>
        public CPmHjTemplate GetCurTemplate()
        {
            // An index of -1 means nothing is selected and yields null. Otherwise the list index
            // is used directly as the manager index, which works because RefreshTemplateListBox
            // adds names in Templates order.
            int k = GetCurTemplateIndex();
            return k == -1 ? null : (CPmHjTemplate)m_pmhjTemplateManager.GetTemplate(k);
        }

        /// <summary>
        /// 返回当前编辑模板索引
        /// </summary>
        /// <returns></returns>
        public int GetCurTemplateIndex()
        {
            return lbxTemplage.SelectedIndex;
        }

        /// <summary>
        /// 刷新模板显示
        /// </summary>
        void RefreshTemplateListBox()
        {
            // Rebuilt from scratch in the manager's order, so list entry i names template i.
            // Clearing drops the selection, so the caller has to set it again.
            List<SSTemplate> m_pmhjTemplates = m_pmhjTemplateManager.Templates;
            lbxTemplage.Items.Clear();
            foreach (SSTemplate tp in m_pmhjTemplates)
            {
                lbxTemplage.Items.Add(tp.Name);
            }
        }

        /// <summary>
        /// 以'桁架模板0'为模板枚举名重排所有桁架模板名称
        /// </summary>
        void RenamePMHJ()
        {
            List<SSTemplate> m_pmhjTemplates = m_pmhjTemplateManager.Templates;
            // Each name is made by IncStringNumber from the previous one, starting from 桁架模板0, so
            // the new names follow list order and all earlier names are replaced.
            string pre = "桁架模板0";
            foreach (SSTemplate tp in m_pmhjTemplates)
            {
                tp.Name = pre.IncStringNumber();
                pre = tp.Name;
            }
        }
        #endregion

        #region 界面更新
        /// <summary>
        /// 根据跨度、坡度和类型自动设置角点坐标
        /// </summary>
        public void CornerPtUpdate()
        {
            // lbxTemplage_SelectedIndexChanged clears this flag while a stored template is loaded,
            // so the handlers fired during loading do not replace its saved base point with the
            // computed default.
            if (!bCornerPtChange)
            {
                return;
            }
            // The span is converted to metres as in SetDialogToTemplate. The dialog heights are
            // not passed, even though height changes also call this method.
            float fSpan = CyriLin.StringToFloat(tbxSpan.Text).MMToM();
            canvasPMHJ.SetDefaultTempBasePoint(
                (sbyte)cmbStructType.SelectedIndex,
                cbxMonoTruss.Checked,
                fSpan,
                CyriLin.StringToFloat(tbxLeftSlope.Text),
                CyriLin.StringToFloat(tbxRightSlope.Text)
                );
        }

        /// <summary>
        /// 返回一个递增的字符串，将prefix作为前缀
        /// </summary>
        /// <param name="prefix">前缀</param>
        /// <returns>新名称</returns>
        string GetIncStringTemplateName(string prefix)
        {
            List<SSTemplate> m_pmhjTemplates = m_pmhjTemplateManager.Templates;
            string name = prefix + "1";
            // Contains guarantees the name is at least as long as the prefix, so the Substring
            // calls cannot throw. The second where keeps only names that start with the prefix,
            // and drops any suffix that parses to 0.
            var numbers =
                from x in m_pmhjTemplates
                where x.Name.Contains(prefix)
                let suffixStr = x.Name.Substring(prefix.Length)
                let suffixNumber = suffixStr.StringToInt()
                where x.Name.Substring(0, prefix.Length) == prefix && suffixNumber != 0
                select suffixNumber;
            List<int> listNum = numbers.ToList<int>();
            // Example: for names 桁架模板2 and 桁架模板5, the sorted list is {2, 5}, so the last value 5
            // gives 桁架模板6. With no matching names, the default prefix plus 1 is returned.
            if (listNum.Count > 0)
            {
                listNum.Sort();
                name = prefix + (listNum.ElementAt(listNum.Count - 1) + 1).ToString();
            }
            return name;
        }

        /// <summary>
        /// 返回不重复的名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>不重复名称</returns>
        string GetNoRepeatedName(string name)
        {
            List<SSTemplate> m_pmhjTemplates = m_pmhjTemplateManager.Templates;
            bool bRepeat = true;
            // After each append, the scan starts again from the first template, since the longer
            // name may match another one. Example: if A and A1 exist, A becomes A1 and then A11.
            // The comparison is ordinal and case-sensitive.
            while (bRepeat)
            {
                bRepeat = false;
                foreach (var x in m_pmhjTemplates)
                {
                    if (x.Name.Equals(name))
                    {
                        name += "1";
                        bRepeat = true;
                        break;
                    }
                }
            }
            return name;
        }
        #endregion

        #region 反射响应函数

        /// <summary>
        /// Loads the stored templates, shows the first one or a new blank template, and then turns
        /// on redraws.
        /// </summary>
        private void FormPlaneTrussTemplate_Load(object sender, System.EventArgs e)
        {
            //初始化的时候同步平面桁架模板
            string strTemplatePath = TGsGlobal.Application.RenveVelDir + @"\Template";
            // The folder is created if it is missing, so the manager always has a folder to load
            // from and save into.
            if (!Directory.Exists(strTemplatePath))
            {
                Directory.CreateDirectory(strTemplatePath);
            }
            m_pmhjTemplateManager = new SSTemplateManager("PrivoNia.CPmHjTemplate", strTemplatePath, ".pmhjmb.xml");
            m_pmhjTemplateManager.Load();

            //加载所有模板标号列表
            RefreshTemplateListBox();

            //得到第一个模板到对话框
            if (lbxTemplage.Items.Count > 0)
            {
                // Setting the index raises lbxTemplage_SelectedIndexChanged, which already loads
                // this template into the dialog; the next two lines load the same template again.
                lbxTemplage.SelectedIndex = 0;
                canvasPMHJ = GetCurTemplate();
            }
            else
            {
                // With no stored templates, a fresh template is edited. It enters the manager only
                // through btnAddTemplate_Click.
                canvasPMHJ = new CPmHjTemplate();
            }
            SetTemplateToDialog(canvasPMHJ);
            // An empty coordinate box gets a grey hint. tbxCoord_Enter clears the hint and turns
            // the text black.
            if (tbxCoord.Text == "")
            {
                tbxCoord.Text = @"坐标(m)x,y,z";
                tbxCoord.ForeColor = Color.Gray;
            }

            //显示画布
            bInitialize = false;
            // Redraws were blocked since construction; once the flag is cleared, this call draws
            // the first picture.
            UpdateCanvas();
        }

        /// <summary>
        /// 对称默认相应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxRoofTrussSym_CheckedChanged(object sender, System.EventArgs e)
        {
            //如果是单边屋架，则左右必须对称
            if (cbxMonoTruss.Checked)
            {
                // Assigning Checked raises this handler again when the value changes; the inner
                // call does the symmetric work, and the outer call repeats it.
                cbxRoofTrussSym.Checked = true;
            }
            if (cbxRoofTrussSym.Checked) //对称
            {
                tbxRightHei.Enabled = false;
                // Each Text assignment raises a right-side TextChanged handler that redraws. The
                // segment count is copied before the ratio is built, because IntArrayReverse takes
                // its length from tbxRightSeg.
                tbxRightHei.Text = tbxLeftHei.Text;
                tbxRightSeg.Enabled = false;
                tbxRightSeg.Text = tbxLeftSeg.Text;
                tbxRightSegRatio.Enabled = false;
                tbxRightSegRatio.Text = IntArrayReverse(tbxLeftSegRatio.Text, CyriLin.StringToInt(tbxRightSeg.Text));
                tbxRightSlope.Enabled = false;
                tbxRightSlope.Text = tbxLeftSlope.Text;
                cmbRightSegMethod.Enabled = false;
                cmbRightSegMethod.SelectedIndex = cmbLeftSegMethod.SelectedIndex;
            }
            else //左右部分不对称
            {
                // The right height is editable only for the trapezoid (0) and under-braced (2)
                // types.
                if (cmbStructType.SelectedIndex == 0 || cmbStructType.SelectedIndex == 2)//梯型屋架类||下撑式屋架类
                {
                    tbxRightHei.Enabled = true;
                }

                tbxRightSeg.Enabled = true;
                // The right ratio box becomes editable only for the unequal method (index 1).
                if (cmbRightSegMethod.SelectedIndex == 1)
                {
                    tbxRightSegRatio.Enabled = true;
                }
                tbxRightSlope.Enabled = true;
                cmbRightSegMethod.Enabled = true;
            }
            UpdateCanvas();
        }

        /// <summary>
        /// 确定按钮响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            // Save is called only here; Cancel closes without calling it.
            m_pmhjTemplateManager.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消按钮响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 左侧分段方式，默认响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbLeftSegMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Equal division fills the ratio text with n ones; for example, n = 4 gives "1 1 1 1".
            // Since the loop runs n - 1 times, an n of 0 or 1 gives "1".
            if (cmbLeftSegMethod.SelectedIndex == 0)//等分
            {
                tbxLeftSegRatio.Enabled = false;
                int n = CyriLin.StringToInt(tbxLeftSeg.Text);
                string strTmp = "1";
                for (int i = 0; i < n - 1; i++)
                {
                    strTmp += " 1";
                }
                tbxLeftSegRatio.Text = strTmp;
            }
            else
            {
                tbxLeftSegRatio.Enabled = true;
            }

            //如果上下弦左右对称，则右边的和左边一样
            if (cbxRoofTrussSym.Checked)
            {
                // When the index changes, copying the method to the right combo raises its
                // handler, which also fills the right ratios with ones.
                cmbRightSegMethod.SelectedIndex = cmbLeftSegMethod.SelectedIndex;
            }
        }

        /// <summary>
        /// 右侧分段方式，默认响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRightSegMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbRightSegMethod.SelectedIndex == 0)//等分
            {
                tbxRightSegRatio.Enabled = false;
                int n = CyriLin.StringToInt(tbxRightSeg.Text);
                string strTmp = "1";
                for (int i = 0; i < n - 1; i++)
                {
                    strTmp += " 1";
                }
                tbxRightSegRatio.Text = strTmp;
            }
            else
            {
                // While symmetric, the right ratio box stays disabled because its text is derived
                // from the left.
                if (!cbxRoofTrussSym.Checked)
                {
                    tbxRightSegRatio.Enabled = true;
                }
            }
        }

        /// <summary>
        ///下弦分段方式，默认响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBotSegMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbBotSegMethod.SelectedIndex == 0)//等分
            {
                tbxBotSegRatio.Enabled = false;
                int n = CyriLin.StringToInt(tbxBotSeg.Text);
                string strTmp = "1";
                for (int i = 0; i < n - 1; i++)
                {
                    strTmp += " 1";
                }
                tbxBotSegRatio.Text = strTmp;
            }
            else
            {
                if (cmbStructType.SelectedIndex != 4)//芬克式屋架不允许可调
                {
                    tbxBotSegRatio.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 结构类型切换时对角点的设定和是否显示中弦的设定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbStructType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Unticking symmetry first runs cbxRoofTrussSym_CheckedChanged. If 单边屋架 is ticked,
            // that handler ticks symmetry again, which is why the symmetry check below can still
            // pass.
            cbxRoofTrussSym.Checked = false;//屋架对称的要求
            //对角点的设定
            if (cmbStructType.SelectedIndex == 1) //三角形屋架类
            {
                // Triangle trusses (index 1) get no editable edge heights.
                tbxLeftHei.Enabled = false;
                tbxRightHei.Enabled = false;
            }
            else
            {
                tbxLeftHei.Enabled = true;
                if (!cbxRoofTrussSym.Checked)
                {
                    tbxRightHei.Enabled = true;
                }
            }

            //下撑长度的设定
            if (cmbStructType.SelectedIndex != 2) //下撑式屋架类
            {
                // Knee length is editable only for the under-braced type (index 2).
                tbxKneeLen.Enabled = false;
            }
            else
            {
                tbxKneeLen.Enabled = true;
            }

            //下弦参数
            if (cmbStructType.SelectedIndex != 4)//芬克式屋架不允许可调
            {
                cmbBotSegMethod.Enabled = true;
                if (cmbBotSegMethod.SelectedIndex != 0)
                {
                    tbxBotSegRatio.Enabled = true;
                }
            }
            else
            {
                // For the Fink type (index 4), the bottom-chord method and ratios are locked, and
                // UpdateCanvas takes the segmentation from the template.
                cmbBotSegMethod.Enabled = false;
                tbxBotSegRatio.Enabled = false;
            }

            CornerPtUpdate();
            UpdateCanvas();
        }

        private void btnSetBase_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Span, slopes, heights, the mono flag and knee length recompute the default base point
        /// before redrawing; segment and ratio edits only redraw.
        /// </summary>
        private void tbxSpan_TextChanged(object sender, System.EventArgs e)
        {
            CornerPtUpdate();
            UpdateCanvas();
        }
        private void tbxLeftSlope_TextChanged(object sender, System.EventArgs e)
        {
            //如果上下弦左右对称，则右边的和左边一样
            if (cbxRoofTrussSym.Checked)
            {
                // This assignment raises tbxRightSlope_TextChanged, so the corner point and canvas
                // are updated twice for one edit.
                tbxRightSlope.Text = tbxLeftSlope.Text;
            }
            CornerPtUpdate();
            UpdateCanvas();
        }

        private void tbxRightSlope_TextChanged(object sender, System.EventArgs e)
        {
            CornerPtUpdate();
            UpdateCanvas();
        }

        private void tbxLeftSeg_TextChanged(object sender, System.EventArgs e)
        {
            //如果上下弦左右对称，则右边的和左边一样
            if (cbxRoofTrussSym.Checked)
            {
                // The copied count raises tbxRightSeg_TextChanged, which redraws with the new
                // right count.
                tbxRightSeg.Text = tbxLeftSeg.Text;
            }
            UpdateCanvas();
        }

        private void tbxRightSeg_TextChanged(object sender, System.EventArgs e)
        {
            UpdateCanvas();
        }

        private void tbxLeftSegRatio_TextChanged(object sender, System.EventArgs e)
        {
            //如果上下弦左右对称，则右边的和左边一样
            if (cbxRoofTrussSym.Checked)
            {
                // The right ratios are the left ones reversed. Their length comes from the right
                // count, which tbxLeftSeg_TextChanged keeps equal to the left count while
                // symmetric.
                tbxRightSegRatio.Text = IntArrayReverse(tbxLeftSegRatio.Text, CyriLin.StringToInt(tbxRightSeg.Text));
            }
            UpdateCanvas();
        }

        private void tbxRightSegRatio_TextChanged(object sender, System.EventArgs e)
        {
            UpdateCanvas();
        }

        private void tbxLeftHei_TextChanged(object sender, System.EventArgs e)
        {
            //如果上下弦左右对称，则右边的和左边一样
            if (cbxRoofTrussSym.Checked)
            {
                // Copying the height raises tbxRightHei_TextChanged, which also recomputes the
                // corner point and redraws.
                tbxRightHei.Text = tbxLeftHei.Text;
            }
            CornerPtUpdate();
            UpdateCanvas();
        }

        private void tbxRightHei_TextChanged(object sender, System.EventArgs e)
        {
            CornerPtUpdate();
            UpdateCanvas();
        }

        private void tbxBotSeg_TextChanged(object sender, System.EventArgs e)
        {
            UpdateCanvas();
        }

        private void tbxBotSegRatio_TextChanged(object sender, System.EventArgs e)
        {
            // Symmetric two-sided truss: only the first half of the bottom ratios, with the middle
            // entry of an odd count, is kept, and it is mirrored onto the second half. For example
            // "1 2 3 4 5" keeps "1 2 3" and becomes "1 2 3 2 1". Setting Text raises this handler
            // again, but "1 2 3 2 1" maps to itself, so the text stops changing and the recursion
            // ends.
            if (!cbxMonoTruss.Checked && cbxRoofTrussSym.Checked)//对称的梯形对角形屋架
            {
                string[] strBotSegRatios = tbxBotSegRatio.Text.Trim().Split(' ');
                string[] strBotSegRatiosLeft = strBotSegRatios.Take((strBotSegRatios.Length + 1) / 2).ToArray();
                tbxBotSegRatio.Text = string.Join(" ", strBotSegRatiosLeft.Concat(strBotSegRatiosLeft.Take(strBotSegRatios.Length / 2).Reverse()).ToArray());
            }
            UpdateCanvas();
        }
        private void cmbTrussType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateCanvas();
        }

        private void cbxMonoTruss_CheckedChanged(object sender, System.EventArgs e)
        {
            //如果是单边屋架，则左右必须对称
            if (cbxMonoTruss.Checked)
            {
                // A mono truss forces symmetry and locks the box. Unticking mono unlocks the box
                // but leaves it ticked.
                cbxRoofTrussSym.Checked = true;
                cbxRoofTrussSym.Enabled = false;
            }
            else //如果不是单边屋架，则左右可以不对称
            {
                cbxRoofTrussSym.Enabled = true;
            }
            CornerPtUpdate();
            UpdateCanvas();
        }

        private void cbxReverseTruss_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateCanvas();
        }

        private void tbxKneeLen_TextChanged(object sender, System.EventArgs e)
        {
            CornerPtUpdate();
            UpdateCanvas();
        }

        /// <summary>
        /// Entering clears the box even when it holds a real coordinate; the template's base point
        /// stays unchanged until Leave.
        /// </summary>
        private void tbxCoord_Enter(object sender, System.EventArgs e)
        {
            tbxCoord.ForeColor = Color.Black;
            tbxCoord.Text = "";
        }

        private void tbxCoord_Leave(object sender, System.EventArgs e)
        {
            // Leaving the box empty restores the grey hint and keeps the template's base point.
            if (tbxCoord.Text == "")
            {
                tbxCoord.Text = "坐标(m)x,y,z";
                tbxCoord.ForeColor = Color.Gray;
            }
            else
            {
                // The parsed text replaces the template's base point directly; no redraw is
                // started here.
                canvasPMHJ.m_cTempBasePoint = GsNetTools.GsMaths.StringToDouble3DPoint(tbxCoord.Text);
            }
        }

        private void btnAddTemplate_Click(object sender, System.EventArgs e)
        {
            // The clone is taken before the name prompt, so a cancelled prompt simply discards it.
            SSTemplate tp = canvasPMHJ.CloneTemplate();
            string strDefName = GetIncStringTemplateName("桁架模板");
            FormInputAParameter fip = new FormInputAParameter("请输入模板名称:", strDefName, new FormInputAParameter.RenameChecker());
            if (fip.ShowDialog() == DialogResult.Cancel)//取消
            {
                return;
            }
            // Even a name typed by the user is made unique by appending ones.
            strDefName = GetNoRepeatedName(fip.m_sValue); // 确保不重复
            tp.Name = strDefName;
            m_pmhjTemplateManager.Add(tp);
            RefreshTemplateListBox();
            // Selecting the last entry raises lbxTemplage_SelectedIndexChanged, which loads that
            // template into the dialog.
            lbxTemplage.SelectedIndex = lbxTemplage.Items.Count - 1;
        }

        private void btnDelTemplate_Click(object sender, System.EventArgs e)
        {
            int index = GetCurTemplateIndex();
            if (index == -1)
            {
                return;
            }

            //将当前模板删除
            m_pmhjTemplateManager.Remove(index);
            RefreshTemplateListBox();
            if (lbxTemplage.Items.Count == 0)
            {
                //当把最后一个模板删除后
                return;
            }
            // Example: with three templates, deleting index 2 leaves two, so the first is
            // selected. Deleting index 1 selects index 1, which now holds the template that came
            // after the deleted one.
            if (index >= lbxTemplage.Items.Count)
            {
                lbxTemplage.SelectedIndex = 0;
            }
            else
            {
                lbxTemplage.SelectedIndex = index;
            }
        }

        private void lbxTemplage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The index is -1 when RefreshTemplateListBox clears the list; nothing is loaded then.
            if (lbxTemplage.SelectedIndex == -1)
            {
                return;
            }
            // Stays false while the controls are filled and redrawn, so CornerPtUpdate keeps the
            // stored base point; it is set back to true afterwards.
            bCornerPtChange = false;
            //得到当前模板到对话框
            canvasPMHJ = GetCurTemplate();
            SetTemplateToDialog(canvasPMHJ);

            UpdateCanvas();
            bCornerPtChange = true;
        }

        /// <summary>
        /// 画面的基点设置画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gsCanvas1_MouseClick(object sender, MouseEventArgs e)
        {
            // The point picked on the canvas becomes the base point. tbxCoord is not updated, and
            // nothing is redrawn.
            canvasPMHJ.m_cTempBasePoint = gsCanvas1.GetLocatePoint();
        }
        #endregion
    }
}

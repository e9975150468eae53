/*
 * Edits the wall purlin and knee-brace settings held in two objects on TEleSetWallPurlin, with
 * each row's setter writing straight into them. The spacing list is the exception: its row has an
 * empty setter, and only CheckAndSetData parses the text and replaces the list, and only when
 * every entry is valid. No table is attached, so the base gets null.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{
    public class FormParamWallPurlin : FormParamBase
    {
        private TextBox m_tbIntervals;

        public FormParamWallPurlin()
            : base(null, "布置墙檩")
        {
            CSetWallPurlinParam w = TEleSetWallPurlin.m_cSetWallPurlinParam;
            CSetKneeBracingParam k = TEleSetWallPurlin.m_cSetKneeBracingParam;
            AddInt("墙檩布置方式", w.chWallPurlinMode, n => w.chWallPurlinMode = (sbyte)n);
            AddText("墙檩材料", w.sWallPurlinMatName, s => w.sWallPurlinMatName = s);
            AddText("墙檩截面库", w.sWallPurlinSectLibName, s => w.sWallPurlinSectLibName = s);
            AddText("墙檩截面", w.sWallPurlinSectName, s => w.sWallPurlinSectName = s);
            // The row shows the current spacings joined by commas, e.g. 1.5,1.5,1.2; edits stay in
            // the text box until CheckAndSetData reads them.
            m_tbIntervals = AddText("墙檩间距(m,自下而上)", string.Join(",", w.dWallPurlinIntervals), s => { });
            AddFloat("左端缩进(m)", w.fLeftShortDist, f => w.fLeftShortDist = f);
            AddFloat("右端缩进(m)", w.fRightShortDist, f => w.fRightShortDist = f);
            AddCheck("端墙檩外伸", w.bSetEndWallPurlinOut, b => w.bSetEndWallPurlinOut = b);
            AddFloat("左端外伸(m)", w.fLeftOutDist, f => w.fLeftOutDist = f);
            AddFloat("右端外伸(m)", w.fRightOutDist, f => w.fRightOutDist = f);
            AddInt("拉条根数", w.iBackGuyNum, n => w.iBackGuyNum = n);
            AddInt("拉条直径(mm)", w.iBackGuyDiam, n => w.iBackGuyDiam = n);
            AddCheck("顶部设拉条", w.bTopBackGuy, b => w.bTopBackGuy = b);
            AddCheck("门窗顶设拉条", w.bDoorWinTopBackGuy, b => w.bDoorWinTopBackGuy = b);
            AddText("撑杆截面库", w.sBushingSectLibName, s => w.sBushingSectLibName = s);
            AddText("撑杆截面", w.sBushingSectName, s => w.sBushingSectName = s);
            AddText("套管截面库", w.sLiningTubeSectLibName, s => w.sLiningTubeSectLibName = s);
            AddText("套管截面", w.sLiningTubeSectName, s => w.sLiningTubeSectName = s);
            AddCheck("布置隅撑", k.bSetKneeBracing, b => k.bSetKneeBracing = b);
            AddInt("隅撑布置方式", k.chKneeBracingMode, n => k.chKneeBracingMode = (sbyte)n);
            AddInt("隅撑类型", k.chKneeBracingType, n => k.chKneeBracingType = (sbyte)n);
            AddText("隅撑材料", k.sKneeBracingMatName, s => k.sKneeBracingMatName = s);
            AddText("隅撑截面库", k.sKneeBracingSectLibName, s => k.sKneeBracingSectLibName = s);
            AddText("隅撑截面", k.sKneeBracingSectName, s => k.sKneeBracingSectName = s);
            AddCheck("隅撑45度", k.bFor45, b => k.bFor45 = b);
            AddFloat("孔距端部距离(m)", k.fHoleEndDist, f => k.fHoleEndDist = f);
            AddFloat("孔间距(m)", k.fHoleInterval, f => k.fHoleInterval = f);
            AddInt("螺栓直径(mm)", k.iBoltDiam, n => k.iBoltDiam = n);
        }

        /// <summary>
        /// Checks the entries; when all are right the purlin spacings are taken into the settings.
        /// </summary>
        public bool CheckAndSetData()
        {
            // A message from the base numeric checks wins; the spacing message is used only when
            // that one is null.
            string sError = CheckNumbers();
            List<double> intervals = new List<double>();
            // Commas, full-width commas and spaces all separate values, and empty pieces are
            // dropped, so "1.5, 1.2" and "1.5，1.2" both give two spacings.
            foreach (string s in m_tbIntervals.Text.Split(new char[] { ',', '，', ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                double d;
                // An invalid piece is still added, but any error stops the assignment below, so
                // the stored list only receives positive parsed values.
                if (!double.TryParse(s, out d) || d <= 0)
                {
                    sError = sError ?? "墙檩间距应为大于0的数值, 以逗号分开!";
                }
                intervals.Add(d);
            }
            // Text made only of separators yields an empty list, which is reported as missing
            // spacings.
            if (sError == null && intervals.Count == 0)
            {
                sError = "请输入墙檩间距!";
            }
            if (sError != null)
            {
                MessageBox.Show(sError);
                return false;
            }
            // A new list replaces the old one only after every check passes; a false return leaves
            // the spacing list unchanged.
            TEleSetWallPurlin.m_cSetWallPurlinParam.dWallPurlinIntervals = intervals;
            return true;
        }
    }
}

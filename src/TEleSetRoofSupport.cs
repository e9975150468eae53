/*
 * Places crossed roof braces and optional tie bars between the two frames standing on two picked
 * grid lines. The constructor sets the command name, pick prompts and off-grid warning, and clears
 * the base class's read flags. BeforeSelect opens or re-shows a parameter form, and AfterSelect
 * hides and disposes it. DoForObjects reads the static parameter object and builds a roof profile
 * for each grid from framing whose two ends lie on it. It splits the first profile into slopes at
 * eaves and ridges and creates beams at the computed positions, using Z to interpolate roof
 * heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// 点选轴线
    /// 构件：屋面支撑
    /// </summary>
    [Regeneration(RegenerationOption.Automatic)]
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]

    public class TEleSetRoofSupport : TPlanePickTwoAxisElement
    {
        public FormGJRoofSupport m_formParam = null;
        /// <summary>
        /// Static, so every instance of the command reads the same parameter values when
        /// DoForObjects runs.
        /// </summary>
        public static CSetRoofSupportParam m_cSetRoofSupportParam = new CSetRoofSupportParam();
        public TEleSetRoofSupport()
        {
            m_sCommandName = "布置屋面支撑";
            m_sPrompts.Add("点选第1条的轴线 [按ESC键退出]");
            m_sPrompts.Add("点选第2条的轴线 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
        }
        /// <summary>
        /// 析构函数用来释放参数窗体
        /// </summary>
        ~TEleSetRoofSupport()
        {
            // A finalizer does not run on the UI thread, so the form is closed through the
            // UI-thread helper.
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        /// <summary>
        /// 选择构件前，点选参数化之后就选构件
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // The form is created once per pick cycle and shown modeless over the Revit client
            // window.
            if (m_formParam == null)
            {
                m_formParam = new FormGJRoofSupport();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }

            // Focus goes back to the drawing window so the grid picks receive input rather than
            // the form.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam != null)
            {
                if (m_formParam.Visible)
                {
                    m_formParam.Visible = false;
                }
                // The form is disposed here, so the next BeforeSelect builds a fresh one.
                m_formParam.Dispose();
                m_formParam = null;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 在两条轴线上的两榀刚架之间沿屋面布置交叉支撑和系杆。每一坡自檐口量起（水平投影，m）：
        /// 支撑节点自L2起、止于屋脊前L1；形式1自下而上按支撑间距，形式2等分为iSupportNum格，形式3自上而下按支撑间距；
        /// 斜杆两端缩进：形式1为L3，形式2下端L3上端L4，形式3为L4；系杆在各节点处及屋脊前L5处
        /// </summary>
        public override Result DoForObjects(ExternalCommandData commandData, ref string message,
            Level pCurrentViewLevel, Element pEle1, Element pEle2)
        {
            CSetRoofSupportParam p = m_cSetRoofSupportParam;
            TGraphGroup gg = TGsGlobal.States.GraphGroup;
            Func<XYZ, XYZ> user = q => { float x = 0, y = 0, z = 0; gg.DeviceToUser(ref x, ref y, q.X, q.Y); gg.DeviceToUser(ref z, q.Z); return new XYZ(x, y, z); };
            // a is the first grid's start and u its unit direction; t values below are distances
            // along u.
            XYZ a = user(((Grid)pEle1).Curve.GetEndPoint(0)), u = (user(((Grid)pEle1).Curve.GetEndPoint(1)) - a).Normalize();
            XYZ d = user(((Grid)pEle2).Curve.GetEndPoint(0)) - a;
            // The second base is the second grid's start slid back along u to t = 0, so both
            // frames share one t axis. Example: a (0,0,0), u (1,0,0), second start (5,6,0) gives
            // base (0,6,0).
            XYZ[] bases = { a, a + d - u * (d.X * u.X + d.Y * u.Y) };
            FilteredElementCollector collectorBeam = new FilteredElementCollector(gg.m_activeUIDocument.Document);
            collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
            // 两榀刚架的屋面线：两端都在轴线上的梁的端点，沿轴线位置t → 标高z
            SortedList<double, double>[] roofs = { new SortedList<double, double>(), new SortedList<double, double>() };
            foreach (Element e in collectorBeam.ToElements())
            {
                LocationCurve lc = e.Location as LocationCurve;
                for (int k = 0; k < 2 && lc != null; k++)
                {
                    XYZ[] ends = { user(lc.Curve.GetEndPoint(0)) - bases[k], user(lc.Curve.GetEndPoint(1)) - bases[k] };
                    // A near-zero plan cross product with u means both beam ends lie on grid k.
                    // Keys are rounded to three decimals, so coinciding ends of adjacent beams
                    // merge into one point.
                    if (ends.All(v => Math.Abs(v.X * u.Y - v.Y * u.X) < 0.01))
                        foreach (XYZ v in ends)
                            roofs[k][Math.Round(v.X * u.X + v.Y * u.Y, 3)] = bases[k].Z + v.Z;
                }
            }
            // A profile needs at least two points to interpolate, so otherwise nothing is created.
            if (roofs[0].Count < 2 || roofs[1].Count < 2)
                return Result.Succeeded;

            // 第1榀屋面线的檐口、屋脊（坡向改变处）把屋面分成若干坡
            IList<double> t = roofs[0].Keys, h = roofs[0].Values;
            // Turns are the first point, the last point and each sign change of slope. Heights
            // 0,3,6,3,0 give turns 0,2,4, which make two slopes. Flat runs give a zero product and
            // are not turns.
            List<int> turns = new List<int> { 0 };
            for (int i = 1; i < t.Count; i++)
                if (i == t.Count - 1 || (h[i] - h[i - 1]) * (h[i + 1] - h[i]) < 0)
                    turns.Add(i);
            int iType = p.chSupportPosType;
            float fCut1 = new[] { p.fL3ForType0, p.fL3ForType1, p.fL4ForType2 }[iType], fCut2 = new[] { p.fL3ForType0, p.fL4ForType1, p.fL4ForType2 }[iType];
            for (int j = 0; j + 1 < turns.Count; j++)
            {
                // lo is the lower (eave) end of the slope and hi the other end.
                int lo = h[turns[j]] <= h[turns[j + 1]] ? turns[j] : turns[j + 1], hi = turns[j] + turns[j + 1] - lo;
                float fS = (float)Math.Abs(t[hi] - t[lo]);
                Func<int, float, TCoord3D> node = (k, f) =>
                {
                    // f is measured from the eave toward the ridge. The height comes from frame
                    // k's own profile.
                    double tk = t[lo] + Math.Sign(t[hi] - t[lo]) * f;
                    XYZ q = bases[k] + u * tk;
                    return new TCoord3D((float)q.X, (float)q.Y, (float)Z(roofs[k], tk));
                };
                Level upLevel = null, downLevel = null;
                gg.GetLevel((float)h[lo], ref downLevel, ref upLevel);

                float fBottom = new[] { p.fL2ForType0, p.fL2ForType1, p.fL2ForType2 }[iType], fTop = fS - new[] { p.fL1ForType0, p.fL1ForType1, p.fL1ForType2 }[iType];
                // Type 2 starts at the top and steps down; the other types start at the bottom.
                // Example for type 0 with bottom 1, top 9 and intervals 3,3,3: 1, 4, 7, then 9 is
                // appended.
                List<float> s = new List<float> { iType == 2 ? fTop : fBottom };
                if (iType == 1)
                    for (int i = 1; i < p.iSupportNum; i++)
                        s.Add(fBottom + (fTop - fBottom) * i / p.iSupportNum);
                else
                    foreach (double dInterval in p.dSupportIntervals)
                        if ((iType == 2 ? s[s.Count - 1] - dInterval - fBottom : fTop - s[s.Count - 1] - dInterval) > 0)
                            s.Add(s[s.Count - 1] + (float)(iType == 2 ? -dInterval : dInterval));
                s.Add(iType == 2 ? fBottom : fTop);
                // Sorting turns type 2's descending list ascending so the bays pair up as adjacent
                // nodes.
                s.Sort();

                for (int i = 0; i + 1 < s.Count; i++)
                {
                    // Two opposite diagonals per bay form the cross; both use the end insets.
                    gg.FormABeam(node(0, s[i]), node(1, s[i + 1]), 0, upLevel, p.sSupportSectLibName, p.sSupportSectName, collectorBeam, fCut1, fCut2);
                    gg.FormABeam(node(1, s[i]), node(0, s[i + 1]), 0, upLevel, p.sSupportSectLibName, p.sSupportSectName, collectorBeam, fCut1, fCut2);
                }
                // Tie bars go at every node plus one at fL5 below the slope's top end, with no
                // insets.
                if (p.bSetTieBar)
                    foreach (float f in s.Concat(new[] { fS - p.fL5 }))
                        gg.FormABeam(node(0, f), node(1, f), 0, upLevel, p.sTieBarSectLibName, p.sTieBarSectName, collectorBeam);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 屋面线上沿轴线位置t处的标高（线性插值）
        /// </summary>
        static double Z(SortedList<double, double> roof, double t)
        {
            // The search starts at segment 1 and stops at the last segment, so t outside the
            // profile extrapolates from the end segment. Example: keys 0,2,4, values 0,3,6, t 3
            // gives 4.5.
            int i = 1;
            while (i < roof.Count - 1 && roof.Keys[i] < t)
                i++;
            return roof.Values[i - 1] + (roof.Values[i] - roof.Values[i - 1]) * (t - roof.Keys[i - 1]) / (roof.Keys[i] - roof.Keys[i - 1]);
        }
    }
}

/*
 * Builds a planar roof truss as a list of bar members from a set of public parameters, saves and
 * loads those parameters as XML, previews the bars on a canvas and turns each bar into a Revit
 * column or beam. FormMemberInfo clears m_cSteelBarInfos and calls one of five shape builders
 * chosen by m_chStructType. Each builder places corner points in the x–z plane with y = 0, splits
 * the top and bottom chords into joints by the segment ratio arrays, adds chord and post bars,
 * then passes the joint lists to a web-pattern routine. Every bar is made by FormTrussBarInfo,
 * which settles member type, section and rotation angle. FormDrawingGraphs must run after
 * FormMemberInfo and before Draw, since Draw only shows the cached lines; CreateRevitMember is
 * then called once per bar.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using GsNetControlLibrary;
using GsNetObjects;
using GsNetTools;
using CyriLin;

namespace PrivoNia
{
    /// <summary>
    /// Keeps every truss parameter in a public field so callers and ReadXml can set them directly.
    /// The inherited m_cSteelBarInfos is the output: the Form methods append to it, and
    /// GetBoundingBox, FormDrawingGraphs and Copy read it.
    /// </summary>
    public class CPmHjTemplate : SSTemplate
    {
        /// <summary>
        /// Picks the builder in FormMemberInfo: 0 FormTrapezoidHJ, 1 FormTriangleHJ, 2
        /// FormPrismaticHJ, 3 FormParallelChordHJ, 4 FormFinkHJ. Any other value yields no bars.
        /// Value 3 also lowers the default base point, and value 4 changes how
        /// ChangeDownSegForFKSHJ rewrites the lower-chord ratios.
        /// </summary>
        public sbyte m_chStructType = (sbyte)1;     //结构类型
        /// <summary>
        /// Horizontal distance between the two bottom end joints, or for a mono truss between the
        /// left bottom joint and the origin. ChangeDownSegForFKSHJ works with it in thousandths.
        /// </summary>
        public float m_fSpan = 18.0f;      //跨度
        /// <summary>
        /// Within this class it is only copied, read and written; none of the geometry here reads
        /// it.
        /// </summary>
        public bool m_bRoofTrussSym;      //屋架左右对称

        /// <summary>
        /// Web pattern chosen after the chords are built: 0 FormRenziTruss, 1 FormDanxieTruss, 2
        /// FormDuijiaoTruss, 3 FormJiaochaTruss. Other values add no diagonals. FormFinkHJ ignores
        /// it and always uses FormFinkTruss.
        /// </summary>
        public sbyte m_chTrussType;			//腹杆形式
        /// <summary>
        /// When set, the apex sits at the origin and every right-side joint list, chord and post is
        /// skipped. The origin-to-apex vertical then closes the truss on the right.
        /// </summary>
        public bool m_bIsMonoTruss;			//单边屋架
        /// <summary>
        /// Flips diagonal direction in FormRenziTruss, FormDanxieTruss and FormDuijiaoTruss.
        /// FormJiaochaTruss and FormFinkTruss have no such option.
        /// </summary>
        public bool m_bIsReverseTruss;
        /// <summary>
        /// Like the right-side method field, it is only copied and persisted in this class.
        /// </summary>
        public sbyte m_chLeftSegMethod;
        public sbyte m_chRightSegMethod;
        /// <summary>
        /// Read only by FormPrismaticHJ. It is the distance from each bottom corner to the knee
        /// point on the extended top-chord line.
        /// </summary>
        public float m_fKneeLength = 9.0f;      //下撑长度
        /// <summary>
        /// End-post height in the trapezoid and prismatic builders. In the parallel-chord builder
        /// it is the vertical depth used on both sides.
        /// </summary>
        public float m_fLeftHeight = 2.0f;      //左边高
        /// <summary>
        /// Rise per unit of horizontal run. With the default 0.1 and a half-span of 9, the apex
        /// climbs 0.9 above the end of that side.
        /// </summary>
        public float m_fLeftSlope = 0.1f;       //左坡坡比
        /// <summary>
        /// The joint loops read m_iLeftSegRatios[0..m_iLeftSegNum-1], so the array must hold at
        /// least this many entries. ReadXml sizes the array from this count.
        /// </summary>
        public int m_iLeftSegNum = 3;          //左坡分段数
        /// <summary>
        /// Relative weights, not lengths. Each builder divides by the array's sum, so {1,1,1} and
        /// {2,2,2} give the same joints.
        /// </summary>
        public int[] m_iLeftSegRatios = new int[3] { 1, 1, 1 }; //左分段比
        public float m_fRightHeight = 2.0f;     //右边高
        public float m_fRightSlope = 0.1f;      //右坡坡比
        public int m_iRightSegNum = 3;          //右坡分段数
        public int[] m_iRightSegRatios = new int[3] { 1, 1, 1};//右分段比
        /// <summary>
        /// Only ChangeDownSegForFKSHJ sets it: 1 for the Fink layout, 0 otherwise. It is then
        /// persisted and copied.
        /// </summary>
        public sbyte m_chLowerChordSegMethod;
        /// <summary>
        /// The web routines expect the segment counts to match. With both sides present, left
        /// segments plus right segments must equal this count; for a mono truss the left count must
        /// equal it. With the defaults, 3 + 3 = 6.
        /// </summary>
        public int m_iLowerChordSegNum = 6;         //下弦分段数
        public int[] m_iLowerChordSegRatios = new int[6] { 1, 1, 1, 1, 1, 1 };//下弦分段比 
        /// <summary>
        /// FormTrussBarInfo copies each library/section pair onto the bars it makes. The middle
        /// library name also feeds GetLeftColAngle and GetRightColAngle, and the lower library name
        /// decides whether lower-chord bars turn 90 or 180 degrees.
        /// </summary>
        public string m_sUpBarSectLibName = "热轧等边角钢";//上弦截面库名
        public string m_sUpBarSectName = "L20x3";

        public string m_sMidBarSectLibName = "热轧等边角钢";//腹杆截面库名
        public string m_sMidBarSectName = "L20x3";

        public string m_sDownBarSectLibName = "热轧等边角钢";//下弦截面库名
        public string m_sDownBarSectName = "L20x3";
        /// <summary>
        /// Preview lines rebuilt from the bars by FormDrawingGraphs and consumed by Draw. Copy does
        /// not carry them over, so a clone shows nothing until FormDrawingGraphs runs again.
        /// </summary>
        private List<CGsGraph> m_cDrawingLines = new List<CGsGraph>();

        /// <summary>
        /// The base point -0.5 × span is the left bottom corner when both slopes are equal: the
        /// default span of 18 gives (-9, 0, 0). The bar list starts empty until FormMemberInfo
        /// runs.
        /// </summary>
        public CPmHjTemplate()
        {
            Name = "平面桁架模板1";
            m_cSteelBarInfos = new List<CMemberInfo>();
            m_cTempBasePoint = new CDouble3DPoint(-0.5 * m_fSpan, 0.0, 0.0);
        }

        /// <summary>
        /// Puts the base point on the left bottom corner that the matching builder will create,
        /// since Draw uses it as the canvas locate point. With span 18 and both slopes 0.1, cx = 18
        /// / (1 + 1) = 9, so the default case gives (-9, 0, 0). A mono truss uses the full span,
        /// giving (-18, 0, 0).
        /// </summary>
        public void SetDefaultTempBasePoint(sbyte chStructType, bool bIsMonoTruss, float fSpan, float fLeftSlope, float fRightSlope)
        {
            CDouble3DPoint tempBasePoint;
            switch (chStructType)
            {
                // The parallel-chord builder drops its left bottom corner by the left rise, so
                // this case lowers z to match: (-9, 0, -0.9) for the example above.
                case 3:
                    if (!bIsMonoTruss)
                    {
                        // Places the apex at x = 0 so both sides rise the same height. cx × left
                        // slope = (span − cx) × right slope, which solves to span / (1 + leftSlope
                        // / rightSlope). With slopes 0.1 and 0.3 and span 18, cx = 13.5 and the
                        // rise is 1.35 on both sides.
                        double cx_fink = fSpan / (1 + (fLeftSlope / fRightSlope));
                        tempBasePoint = new CDouble3DPoint(-cx_fink, 0.0, -cx_fink * fLeftSlope);
                    }
                    else
                        tempBasePoint = new CDouble3DPoint(-fSpan, 0.0, -fSpan * fLeftSlope);
                    break;
                default:
                    if (!bIsMonoTruss)
                    {
                        double cx = fSpan / (1 + (fLeftSlope / fRightSlope));
                        tempBasePoint = new CDouble3DPoint(-cx, 0.0, 0.0);
                    }
                    else
                        tempBasePoint = new CDouble3DPoint(-fSpan, 0.0, 0.0);
                    break;
            }

            m_cTempBasePoint = tempBasePoint;
        }

        //将标准梯形屋架下弦分段的格式转换为斜拉式的格式
        public void ChangeDownSegForFKSHJ() {
            // For any structure but the Fink type, lower-chord segments go back to equal weights.
            // Only the existing entries are rewritten; the array length is kept.
            if (m_chStructType != 4) {
                m_chLowerChordSegMethod = 0;
                for (int i = 0; i < m_iLowerChordSegRatios.Count(); i++)
                    m_iLowerChordSegRatios[i] = 1;
                return;
            }

            // The Fink layout places the bottom joints where the normal to each top-chord half,
            // taken at that half's midpoint, meets the bottom chord. FormFinkTruss relies on this
            // placement.
            m_chLowerChordSegMethod = 1;
            if (!m_bIsMonoTruss) {
                // Only 4 or 6 lower segments are handled for a two-sided truss. Any other length
                // returns with the method already set to 1 and the ratios untouched.
                if (m_iLowerChordSegRatios.Count() != 4 && m_iLowerChordSegRatios.Count() != 6) {
                    return;
                }

                double x1 = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double x2 = m_fSpan - x1;
                double l1 = x1 * Math.Sqrt(1 + m_fLeftSlope  * m_fLeftSlope);
                double l2 = x2 * Math.Sqrt(1 + m_fRightSlope * m_fRightSlope);
                // cos θ = x1 / l1, so the normal at the chord midpoint (distance l1/2 along it)
                // reaches the bottom at (l1/2) / cos θ = 0.5·l1²/x1 from the corner. Span 18,
                // slopes 0.1: x1 = 9, l1² = 81.81, h1 = 4.545.
                double h1 = 0.5 * l1 * l1 / x1;
                double h2 = 0.5 * l2 * l2 / x2;
                // With 4 segments, one bottom segment on each side reaches the normal foot. With
                // 6, that distance is split into two equal segments per side.
                int left_join_count = 1;
                if (m_iLowerChordSegRatios.Count() == 4) {
                    left_join_count = 1;
                }
                else {
                    left_join_count = 2;
                }

                // Ratios are stored in thousandths, rounded up once the fraction reaches 0.1. For
                // the example, 4 segments give 4545. With 6 segments, 2272.5 + 0.9 truncates to
                // 2273.
                int h1_disp = (int)((h1 * 1000.0) / left_join_count + 0.9);
                for (int i = 0; i < left_join_count; i++) {
                    m_iLowerChordSegRatios[i] = h1_disp;
                }
                int h2_disp = (int)((h2 * 1000.0) / left_join_count + 0.9);
                for (int i = 0; i < left_join_count; i++) {
                    m_iLowerChordSegRatios[m_iLowerChordSegRatios.Count() - i - 1] = h2_disp;
                }
                // The two central segments share whatever the outer ones leave. With 4 segments:
                // (18000 − 4545 − 4545) / 2 = 4455, giving {4545, 4455, 4455, 4545}. Integer
                // division can drop one unit from the total, which only nudges the relative
                // weights.
                int true_disp = (int)(m_fSpan * 1000.0);

                m_iLowerChordSegRatios[left_join_count] = (true_disp - h1_disp * left_join_count - h2_disp * left_join_count) / 2;
                m_iLowerChordSegRatios[left_join_count + 1] = m_iLowerChordSegRatios[left_join_count];
            }
            else {
                // A mono truss has a single top chord, so 2 or 3 lower segments are accepted. One
                // or two segments reach the normal foot and the last segment takes the rest.
                if (m_iLowerChordSegRatios.Count() != 2 && m_iLowerChordSegRatios.Count() != 3) {
                    return;
                }

                double x1 = m_fSpan;
                double l1 = x1 * Math.Sqrt(1 + m_fLeftSlope * m_fLeftSlope);
                double h1 = 0.5 * l1 * l1 / x1;

                int left_join_count = 1;
                if (m_iLowerChordSegRatios.Count() == 2) {
                    left_join_count = 1;
                }
                else {
                    left_join_count = 2;
                }

                // This branch rounds to nearest instead of adding 0.9. Span 18, slope 0.1: l1² =
                // 327.24, h1 = 9.09, giving 9090.
                int h1_disp = (int)((h1 * 1000.0) / left_join_count + 0.5);
                for (int i = 0; i < left_join_count; i++) {
                    m_iLowerChordSegRatios[i] = h1_disp;
                }

                int true_disp = (int)(m_fSpan * 1000.0);
                // The remaining segment takes span×1000 minus the outer ones. In the example 18000
                // − 9090 = 8910, so the ratios become {9090, 8910}.
                m_iLowerChordSegRatios[left_join_count] = true_disp - h1_disp * left_join_count;
            }
        }

        /// <summary>
        /// Builds a fresh template and copies every parameter and bar into it through Copy, so
        /// changes to the clone do not reach this instance.
        /// </summary>
        public override SSTemplate CloneTemplate()
        {
            CPmHjTemplate newTemp = new CPmHjTemplate();
            newTemp.Copy(this);
            return newTemp;
        }

        public override void Copy(SSTemplate src)
        {
            // base.Copy handles the inherited state first. The cast that follows throws if src is
            // not a CPmHjTemplate.
            base.Copy(src);

            CPmHjTemplate tmpPara = (CPmHjTemplate)src;

            m_bRoofTrussSym = tmpPara.m_bRoofTrussSym;

            m_chStructType = tmpPara.m_chStructType;
            m_fSpan = tmpPara.m_fSpan;

            m_chTrussType = tmpPara.m_chTrussType;
            m_bIsMonoTruss = tmpPara.m_bIsMonoTruss;
            m_bIsReverseTruss = tmpPara.m_bIsReverseTruss;

            m_fKneeLength = tmpPara.m_fKneeLength;

            m_fLeftHeight = tmpPara.m_fLeftHeight;
            m_fLeftSlope = tmpPara.m_fLeftSlope;
            m_iLeftSegNum = tmpPara.m_iLeftSegNum;
            m_chLeftSegMethod = tmpPara.m_chLeftSegMethod;
            // Each ratio array is reallocated at the source's length before copying, so the two
            // templates never share an array. A later in-place edit such as ChangeDownSegForFKSHJ
            // affects only one of them.
            m_iLeftSegRatios = new int[tmpPara.m_iLeftSegRatios.Length];
            tmpPara.m_iLeftSegRatios.CopyTo(m_iLeftSegRatios, 0);

            m_fRightHeight = tmpPara.m_fRightHeight;
            m_fRightSlope = tmpPara.m_fRightSlope;
            m_iRightSegNum = tmpPara.m_iRightSegNum;
            m_chRightSegMethod = tmpPara.m_chRightSegMethod;
            m_iRightSegRatios = new int[tmpPara.m_iRightSegRatios.Length];
            tmpPara.m_iRightSegRatios.CopyTo(m_iRightSegRatios, 0);

            m_iLowerChordSegNum = tmpPara.m_iLowerChordSegNum;
            m_chLowerChordSegMethod = tmpPara.m_chLowerChordSegMethod;
            m_iLowerChordSegRatios = new int[tmpPara.m_iLowerChordSegRatios.Length];
            tmpPara.m_iLowerChordSegRatios.CopyTo(m_iLowerChordSegRatios, 0);

            m_sUpBarSectLibName = tmpPara.m_sUpBarSectLibName;
            m_sUpBarSectName = tmpPara.m_sUpBarSectName;

            m_sMidBarSectLibName = tmpPara.m_sMidBarSectLibName;
            m_sMidBarSectName = tmpPara.m_sMidBarSectName;

            m_sDownBarSectLibName = tmpPara.m_sDownBarSectLibName;
            m_sDownBarSectName = tmpPara.m_sDownBarSectName;

            // Bars are cloned one by one into a new list. The loop casts each source element to
            // CPmHjBarInfo, so the list may only hold that type, which CreateBarInfo is the code
            // here that produces.
            m_cSteelBarInfos = new List<CMemberInfo>();
            foreach (CPmHjBarInfo iter in tmpPara.m_cSteelBarInfos) {
                CPmHjBarInfo newIter = (CPmHjBarInfo)iter.Clone();
                m_cSteelBarInfos.Add(newIter);
            }
        }

        /// <summary>
        /// Returns false only when the root or its first child is missing. Otherwise it returns
        /// true, and any key that is absent leaves its field at the current value.
        /// </summary>
        public override bool ReadXml(GsConfig config)
        {
            XmlNode root = config.GetRoot();
            if (root == null)
                return false;

            // Parameters are read from the root's first child, not looked up by name. WriteXml's
            // template node must therefore be that first child for a save/load round trip to work.
            XmlNode node = root.FirstChild;
            if (node == null)
                return false;

            // One buffer is reused across every GetParam call; a non-null result is treated as
            // "key found".
            string value = "";
            if (config.GetParam(node, "绘图基点", ref value, "") != null)
            {
                m_cTempBasePoint = GsMaths.StringToDouble3DPoint(value);
            }

            if (config.GetParam(node, "屋架左右对称", ref value, "") != null)
	        {
                m_bRoofTrussSym = GsMaths.StringToBool(value);
	        }
            #region
            if (config.GetParam(node, "结构类型", ref value, "") != null)
	        {
                m_chStructType = GsMaths.StringToSByte(value);
	        }

            if (config.GetParam(node, "跨度", ref value, "") != null)
	        {
                m_fSpan = GsMaths.StringToFloat(value);
	        }

            if (config.GetParam(node, "腹杆形式", ref value, "") != null)
	        {
                m_chTrussType = GsMaths.StringToSByte(value);
	        }

            if (config.GetParam(node, "单边屋架", ref value, "") != null)
	        {
                m_bIsMonoTruss = GsMaths.StringToBool(value);
	        }

            if (config.GetParam(node, "反向腹杆", ref value, "") != null)
	        {
                m_bIsReverseTruss = GsMaths.StringToBool(value);
	        }

            if (config.GetParam(node, "下撑长度", ref value, "") != null)
            {
                m_fKneeLength = GsMaths.StringToFloat(value);
            }

            if (config.GetParam(node, "左边高", ref value, "") != null)
            {
                m_fLeftHeight = GsMaths.StringToFloat(value);
            }

            if (config.GetParam(node, "左坡坡比", ref value, "") != null)
            {
                m_fLeftSlope = GsMaths.StringToFloat(value);
            }

            if (config.GetParam(node, "左坡分段数", ref value, "") != null)
            {
                m_iLeftSegNum = GsMaths.StringToInt(value);
            }
            if (config.GetParam(node, "左坡分段方式", ref value, "") != null)
            {
                m_chLeftSegMethod = GsMaths.StringToSByte(value);
            }

            // When the ratio key exists, the array is resized to the segment count read just
            // above. The count key must therefore be read before the ratio key, otherwise the
            // array would have the previous length. The parsed values then fill that array.
            if (config.GetParam(node, "左坡分段比", ref value, "") != null)
            {
                m_iLeftSegRatios = new int[m_iLeftSegNum];
            }
            CyriLin.String.StringToArray<int>(value, ref m_iLeftSegRatios, " ");

            if (config.GetParam(node, "右边高", ref value, "") != null)
            {
                m_fRightHeight = GsMaths.StringToFloat(value);
            }

            if (config.GetParam(node, "右坡坡比", ref value, "") != null)
            {
                m_fRightSlope = GsMaths.StringToFloat(value);
            }

            if (config.GetParam(node, "右坡分段数", ref value, "") != null)
            {
                m_iRightSegNum = GsMaths.StringToInt(value);
            }
            if (config.GetParam(node, "右坡分段方式", ref value, "") != null)
            {
                m_chRightSegMethod = GsMaths.StringToSByte(value);
            }

            if (config.GetParam(node, "右坡分段比", ref value, "") != null)
            {
                m_iRightSegRatios = new int[m_iRightSegNum];
            }
            CyriLin.String.StringToArray<int>(value, ref m_iRightSegRatios, " ");


            // The lower-chord count is read before its ratios for the same reason as the left and
            // right ratios: it fixes the array length.
            if (config.GetParam(node, "下弦分段数", ref value, "") != null)
            {
                m_iLowerChordSegNum = GsMaths.StringToInt(value);
            }

            if (config.GetParam(node, "下弦分段方式", ref value, "") != null)
            {
                m_chLowerChordSegMethod = GsMaths.StringToSByte(value);
	        }

            if (config.GetParam(node, "下弦分段比", ref value, "") != null)
            {
                m_iLowerChordSegRatios = new int[m_iLowerChordSegNum];
            }
            CyriLin.String.StringToArray<int>(value, ref m_iLowerChordSegRatios, " ");

            if (config.GetParam(node, "上弦截面库名", ref value, "") != null)
            {
                m_sUpBarSectLibName = value;
            }

            if (config.GetParam(node, "上弦截面尺寸", ref value, "") != null)
            {
                m_sUpBarSectName = value;
            }

            if (config.GetParam(node, "腹杆截面库名", ref value, "") != null)
            {
                m_sMidBarSectLibName = value;
            }

            if (config.GetParam(node, "腹杆截面尺寸", ref value, "") != null)
            {
                m_sMidBarSectName = value;
            }

            if (config.GetParam(node, "下弦截面库名", ref value, "") != null)
            {
                m_sDownBarSectLibName = value;
            }

            if (config.GetParam(node, "下弦截面尺寸", ref value, "") != null)
            {
                m_sDownBarSectName = value;
            }
			#endregion

            return true;
        }

        /// <summary>
        /// Writes every parameter under a new child of the root, using the same keys ReadXml looks
        /// for. Floats get three decimals and booleans use their ToString form. Bars and preview
        /// lines are not saved; they are rebuilt from these parameters.
        /// </summary>
        public override void WriteXml(GsConfig config)
        {
            string str = "";

            XmlElement node = config.GetNewNode(config.GetRoot(), "平面桁架模板");

            // The base point becomes an "x,y,z" string at three decimals, the form ReadXml passes
            // to StringToDouble3DPoint.
            str = string.Format("{0:F3},{1:F3},{2:F3}", m_cTempBasePoint.x, m_cTempBasePoint.y, m_cTempBasePoint.z);
            config.AddParam(node, "绘图基点", str);

            config.AddParam(node, "屋架左右对称", m_bRoofTrussSym.ToString());
            config.AddParam(node, "结构类型", m_chStructType.ToString());
            config.AddParam(node, "跨度", string.Format("{0:F3}", m_fSpan));
            config.AddParam(node, "腹杆形式", m_chTrussType.ToString());
            config.AddParam(node, "单边屋架", m_bIsMonoTruss.ToString());
            config.AddParam(node, "反向腹杆", m_bIsReverseTruss.ToString());


            config.AddParam(node, "下撑长度", string.Format("{0:F3}", m_fKneeLength));

            config.AddParam(node, "左边高", string.Format("{0:F3}", m_fLeftHeight));
            config.AddParam(node, "左坡坡比", string.Format("{0:F3}", m_fLeftSlope));
            config.AddParam(node, "左坡分段数", string.Format("{0}", m_iLeftSegNum));
            config.AddParam(node, "左坡分段方式", string.Format("{0}", m_chLeftSegMethod));
            // The segment count is passed with its array, which makes the count and the ratio list
            // in the file go together.
            str = GsNetTools.String.ArrayToString<int>(m_iLeftSegNum, m_iLeftSegRatios, " ");
            config.AddParam(node, "左坡分段比", str);

            config.AddParam(node, "右边高", string.Format("{0:F3}", m_fRightHeight));
            config.AddParam(node, "右坡坡比", string.Format("{0:F3}", m_fRightSlope));
            config.AddParam(node, "右坡分段数", string.Format("{0}", m_iRightSegNum));
            config.AddParam(node, "右坡分段方式", string.Format("{0}", m_chRightSegMethod));
            str = GsNetTools.String.ArrayToString<int>(m_iRightSegNum, m_iRightSegRatios, " ");
            config.AddParam(node, "右坡分段比", str);

            config.AddParam(node, "下弦分段数", string.Format("{0:D}", m_iLowerChordSegNum));
            config.AddParam(node, "下弦分段方式", string.Format("{0:D}", m_chLowerChordSegMethod));
            str = GsNetTools.String.ArrayToString<int>(m_iLowerChordSegNum, m_iLowerChordSegRatios, " ");
            config.AddParam(node, "下弦分段比", str);


            config.AddParam(node, "上弦截面库名", m_sUpBarSectLibName);
            config.AddParam(node, "上弦截面尺寸", m_sUpBarSectName);

            config.AddParam(node, "腹杆截面库名", m_sMidBarSectLibName);
            config.AddParam(node, "腹杆截面尺寸", m_sMidBarSectName);

            config.AddParam(node, "下弦截面库名", m_sDownBarSectLibName);
            config.AddParam(node, "下弦截面尺寸", m_sDownBarSectName);
        }

		/// <summary>
		/// Returns an empty box when there are no bars. Otherwise it seeds the box from the first
		/// bar's two ends and widens it with every other endpoint.
		/// </summary>
		public override CDoubleBox GetBoundingBox()
		{
			CDoubleBox dBox = new CDoubleBox();
			if (m_cSteelBarInfos.Count == 0)
				return dBox;

            CDouble3DPoint pt1 = m_cSteelBarInfos[0].Start();
            CDouble3DPoint pt2 = m_cSteelBarInfos[0].End();
			dBox.Set(pt1.x, pt1.y, pt1.z, pt2.x, pt2.y, pt2.z);
			for(int k=1; k<m_cSteelBarInfos.Count; k++)
			{
                dBox.UnionPoint(m_cSteelBarInfos[k].Start());
                dBox.UnionPoint(m_cSteelBarInfos[k].End());
			}

			return dBox;
		}
        
		/// <summary>
		/// Widens the bar box by 0.5 on each side in x. Both returned points take y_min, which fits
		/// bars that all lie in the y = 0 plane.
		/// </summary>
		public void GetRange(out CDouble3DPoint startPoint, out CDouble3DPoint endPoint)
		{
			CDoubleBox dBox = GetBoundingBox();
			//预留水平两节点的视线
			dBox.x_min -= 0.5;		
			dBox.x_max += 0.5;		
			startPoint = new CDouble3DPoint(dBox.x_min, dBox.y_min, dBox.z_min);
			endPoint = new CDouble3DPoint(dBox.x_max, dBox.y_min, dBox.z_max);
		}

		/// <summary>
		/// Shows the cached preview lines only, so FormMemberInfo and FormDrawingGraphs must run
		/// first or the canvas stays empty. The base point becomes the canvas's user origin.
		/// </summary>
		public override void Draw(GsCanvas canvas)
		{
            CSimpleWorkStation workStation = new CSimpleWorkStation();
            foreach(CGsGraph iter in m_cDrawingLines)
            {
                workStation.AddGraph(iter);
            }
            canvas.SetLocatePointAsUserCoordinate(m_cTempBasePoint);
            workStation.CalcBounding();     //这个地方需要计算一下，才能更改属性
            CDoubleBox bnd = workStation.GetBounding();
            // Every bar has y = 0, so the computed box is flat in y. Forcing it to ±0.5 gives the
            // bounding box real depth before the canvas sizes itself.
            bnd.y_min = -0.5;
            bnd.y_max = 0.5;
            workStation.SetBounding(bnd);
            canvas.SetWorkStation(workStation);
			canvas.InitializeSize();
	
            canvas.Invalidate();
		}

        #region 结构构件信息生成
        //三角形屋架
        public void FormTriangleHJ() {
            CDouble3DPoint leftBottomPt;
            CDouble3DPoint rightBottomPt;
            CDouble3DPoint midTopPt;
            if (!m_bIsMonoTruss) {
                // Apex at the origin's x; for span 18 and equal 0.1 slopes the bottom corners are
                // at x = -9 and 9 and the apex at z = 0.9.
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double cx_r = m_fSpan - cx_l;
                leftBottomPt = new CDouble3DPoint(-cx_l, 0.0, 0.0);
                rightBottomPt = new CDouble3DPoint(cx_r, 0.0, 0.0);
                midTopPt = new CDouble3DPoint(0.0, 0.0, cx_l * m_fLeftSlope);
            }
            else {
                // A mono truss runs from x = -span to the origin, where the right end and the apex
                // share x = 0.
                leftBottomPt = new CDouble3DPoint(-m_fSpan, 0.0, 0.0);
                rightBottomPt = new CDouble3DPoint(0.0, 0.0, 0.0);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fSpan * m_fLeftSlope);
            }

            //3.计算各点
            int left_total_num = m_iLeftSegRatios.Sum();
            // Joints are placed by dividing each chord according to these sums, so only the
            // ratios' proportions matter.
            int right_total_num = m_iRightSegRatios.Sum();
            int down_total_num = m_iLowerChordSegRatios.Sum();
            //3.1 计算侧肢上的点
            List<CDouble3DPoint> l_jointPoints = new List<CDouble3DPoint>();
            l_jointPoints.Add(leftBottomPt);
            // Walks from the left bottom corner to the apex, adding ratio[i] / sum of the full
            // vector each step. With ratios {1,1,1} and the example above, joints fall at x = -9,
            // -6, -3, 0 and z = 0, 0.3, 0.6, 0.9. The walk ends exactly on the apex only when the
            // first m_iLeftSegNum ratios make up the whole sum.
            for (int i = 0; i < m_iLeftSegNum; i++) {
                l_jointPoints.Add(new CDouble3DPoint(l_jointPoints[i].x + m_iLeftSegRatios[i] * (midTopPt.x - leftBottomPt.x) / left_total_num,
                    l_jointPoints[i].y + m_iLeftSegRatios[i] * (midTopPt.y - leftBottomPt.y) / left_total_num,
                    l_jointPoints[i].z + m_iLeftSegRatios[i] * (midTopPt.z - leftBottomPt.z) / left_total_num));
            }

            //3.2 画左上弦杆
			m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, midTopPt, "上弦杆", 2));

            //3.3 计算另先侧肢上的点
            List<CDouble3DPoint> r_jointPoints = new List<CDouble3DPoint>();
            if (!m_bIsMonoTruss) {
                r_jointPoints.Add(midTopPt);
                // The right list starts at the apex and walks down to the right bottom corner, so
                // its first joint is the same point as the left list's last.
                for (int i = 0; i < m_iRightSegNum; i++) {
                    r_jointPoints.Add(new CDouble3DPoint(r_jointPoints[i].x + m_iRightSegRatios[i] * (rightBottomPt.x - midTopPt.x) / right_total_num,
                        r_jointPoints[i].y + m_iRightSegRatios[i] * (rightBottomPt.y - midTopPt.y) / right_total_num,
                        r_jointPoints[i].z + m_iRightSegRatios[i] * (rightBottomPt.z - midTopPt.z) / right_total_num));
                }

                //3.4 画右上弦杆
                m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, rightBottomPt, "上弦杆", 2));
            }

            //3.5 画中竖腹杆
            float fAngle = 0;
            // The apex is always at x = 0, y = 0 in every builder here, so this test always holds.
            // The central vertical therefore always takes its angle from GetRightColAngle.
            if (System.Math.Abs(midTopPt.x - CDouble3DPoint.Zero.x) < 0.001 &&
                System.Math.Abs(midTopPt.y - CDouble3DPoint.Zero.y) < 0.001)
            {
                fAngle = GetRightColAngle(m_sMidBarSectLibName);
            }
            m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, CDouble3DPoint.Zero, "腹杆", 2, fAngle));

            //3.6 计算下弦点
            List<CDouble3DPoint> down_jointPoints = new List<CDouble3DPoint>();
            down_jointPoints.Add(leftBottomPt);
            // Bottom joints step only in x, by ratio × span / sum. With six equal weights and span
            // 18 they land at -9, -6, -3, 0, 3, 6, 9.
            for (int i = 0; i < m_iLowerChordSegNum; i++) {
                down_jointPoints.Add(down_jointPoints[i] + new CDouble3DPoint(1.0 * m_iLowerChordSegRatios[i] * m_fSpan / down_total_num, 0, 0));
            }
            //3. 7画下弦杆
            if (!m_bIsMonoTruss) {
                // The lower chord is one bar end to end; the joints found above are used only by
                // the web routines.
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, rightBottomPt, "下弦杆", 2));
            }
            else {
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, CDouble3DPoint.Zero, "下弦杆", 2));
            }

            //3.8画其余的腹杆 
            FormVertiTruss(l_jointPoints, r_jointPoints, down_jointPoints);

            //后面构件不计算上下弦位置处的构件了
            l_jointPoints.RemoveAt(0);
            // In a triangle the end joints of the top and bottom lists are the same support
            // corners. Dropping them keeps the web routines from adding bars that start at a
            // support. After trimming, each list with 3+3 top and 6 bottom segments becomes 3, 3
            // and 5 entries, which still meets the count check.
            down_jointPoints.RemoveAt(0);
            if (!m_bIsMonoTruss) {
                r_jointPoints.RemoveAt(r_jointPoints.Count - 1);
                down_jointPoints.RemoveAt(down_jointPoints.Count - 1);
            }

            // Picks the web pattern. Every routine receives the trimmed lists, so index 0 of each
            // list is the first interior joint.
            if (m_chTrussType == 0) {
                FormRenziTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 1) {
                FormDanxieTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 2) {
                FormDuijiaoTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 3) {
                FormJiaochaTruss(l_jointPoints, r_jointPoints, down_jointPoints);
            }
        }

        //梯形屋架
        public void FormTrapezoidHJ() {
            CDouble3DPoint leftBottomPt;
            CDouble3DPoint rightBottomPt;
            CDouble3DPoint leftTopPt;
            CDouble3DPoint rightTopPt;
            CDouble3DPoint midTopPt;
            // The end posts stand at the bottom corners with heights m_fLeftHeight and
            // m_fRightHeight. The apex sits at left height plus left rise: (0, 0, 2.9) for span
            // 18, slopes 0.1 and height 2.
            if (!m_bIsMonoTruss) {
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double cx_r = m_fSpan - cx_l;
                leftBottomPt = new CDouble3DPoint(-cx_l, 0.0, 0.0);
                leftTopPt = new CDouble3DPoint(-cx_l, 0.0, m_fLeftHeight);
                rightBottomPt = new CDouble3DPoint(cx_r, 0.0, 0.0);
                rightTopPt = new CDouble3DPoint(cx_r, 0.0, m_fRightHeight);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + cx_l * m_fLeftSlope);
            }
            else {
                leftBottomPt = new CDouble3DPoint(-m_fSpan, 0.0, 0.0);
                leftTopPt = new CDouble3DPoint(-m_fSpan, 0.0, m_fLeftHeight);
                rightBottomPt = new CDouble3DPoint(0.0, 0.0, 0.0);
                // In a mono truss the right top coincides with the apex at the origin's x. The
                // central vertical from the apex to the origin then acts as the right end post.
                rightTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + m_fSpan * m_fLeftSlope);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + m_fSpan * m_fLeftSlope);
            }

            // 计算各点  
            int left_total_num = m_iLeftSegRatios.Sum();
            int right_total_num = m_iRightSegRatios.Sum();
            int down_total_num = m_iLowerChordSegRatios.Sum();
            // 计算下弦点
            List<CDouble3DPoint> down_jointPoints = new List<CDouble3DPoint>();
            down_jointPoints.Add(leftBottomPt);
            for (int i = 0; i < m_iLowerChordSegNum; i++) {
                down_jointPoints.Add(down_jointPoints[i] + new CDouble3DPoint(1.0 * m_iLowerChordSegRatios[i] * m_fSpan / down_total_num, 0, 0));
            }

            // 画左腹杆、下弦杆
            float fAngle = 0;
            // A bar that is truly vertical within 0.001 in x and y gets a section angle from the
            // library name. Any other orientation keeps 0.
            if (System.Math.Abs(leftBottomPt.x - leftTopPt.x) < 0.001 &&
                System.Math.Abs(leftBottomPt.y - leftTopPt.y) < 0.001)
            {
                fAngle = GetLeftColAngle(m_sMidBarSectLibName);
            }
			m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, leftTopPt, "腹杆", 2, fAngle));
            //画右腹杆、下弦杆
            if (!m_bIsMonoTruss) {
                fAngle = 0;
                if (System.Math.Abs(rightBottomPt.x - rightTopPt.x) < 0.001 &&
                     System.Math.Abs(rightBottomPt.y - rightTopPt.y) < 0.001)
                {
                    fAngle = GetRightColAngle(m_sMidBarSectLibName);
                }
                m_cSteelBarInfos.Add(FormTrussBarInfo(rightBottomPt, rightTopPt, "腹杆", 2, fAngle));
            }
            //计算左侧肢上的点
            List<CDouble3DPoint> l_jointPoints = new List<CDouble3DPoint>();
            // Top joints start at the top of the left post rather than the bottom corner. Index 0
            // therefore sits above bottom joint 0, and FormVertiTruss's skip of the first index
            // avoids doubling the post.
            l_jointPoints.Add(leftTopPt);
            for (int i = 0; i < m_iLeftSegNum; i++) {
                l_jointPoints.Add(new CDouble3DPoint(l_jointPoints[i].x + m_iLeftSegRatios[i] * (midTopPt.x - leftTopPt.x) / left_total_num,
                    l_jointPoints[i].y + m_iLeftSegRatios[i] * (midTopPt.y - leftTopPt.y) / left_total_num,
                    l_jointPoints[i].z + m_iLeftSegRatios[i] * (midTopPt.z - leftTopPt.z) / left_total_num));
            }
            // 画左上弦杆
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftTopPt, midTopPt, "上弦杆", 2));
            //计算另先侧肢上的点
            List<CDouble3DPoint> r_jointPoints = new List<CDouble3DPoint>();
            if (!m_bIsMonoTruss) {
                r_jointPoints.Add(midTopPt);
                for (int i = 0; i < m_iRightSegNum; i++) {
                    r_jointPoints.Add(new CDouble3DPoint(r_jointPoints[i].x + m_iRightSegRatios[i] * (rightTopPt.x - midTopPt.x) / right_total_num,
                        r_jointPoints[i].y + m_iRightSegRatios[i] * (rightTopPt.y - midTopPt.y) / right_total_num,
                        r_jointPoints[i].z + m_iRightSegRatios[i] * (rightTopPt.z - midTopPt.z) / right_total_num));
                }

                //画右上弦杆
                m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, rightTopPt, "上弦杆", 2));
            }

            //画中竖腹杆
            fAngle = 0;
            if (System.Math.Abs(midTopPt.x - CDouble3DPoint.Zero.x) < 0.001 &&
                System.Math.Abs(midTopPt.y - CDouble3DPoint.Zero.y) < 0.001)
            {
                fAngle = GetRightColAngle(m_sMidBarSectLibName);
            }
            m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, CDouble3DPoint.Zero, "腹杆", 2, fAngle));

            //画下弦杆
            if (!m_bIsMonoTruss) {
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, rightBottomPt, "下弦杆", 2));
            }
            else {
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, CDouble3DPoint.Zero, "下弦杆", 2));
            }

            //8.画其余的腹杆            
            FormVertiTruss(l_jointPoints, r_jointPoints, down_jointPoints);


            // No trimming here: the lists start and end on the posts and apex. The untrimmed lists
            // pass the count check because left plus right segments equal the lower-chord segments
            // (3 + 3 = 6 by default).
            if (m_chTrussType == 0) {
                FormRenziTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 1) {
                FormDanxieTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 2) {
                FormDuijiaoTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 3) {
                FormJiaochaTruss(l_jointPoints, r_jointPoints, down_jointPoints);
            }
        }

        //棱形屋架
        public void FormPrismaticHJ() {
            CDouble3DPoint leftBottomPt;
            CDouble3DPoint rightBottomPt;
            CDouble3DPoint leftTopPt;
            CDouble3DPoint rightTopPt;
            CDouble3DPoint midTopPt;
            // Same corners as the trapezoid builder; what differs is the knee bars and the top
            // chords that start at the knee points.
            if (!m_bIsMonoTruss) {
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double cx_r = m_fSpan - cx_l;
                leftBottomPt = new CDouble3DPoint(-cx_l, 0.0, 0.0);
                leftTopPt = new CDouble3DPoint(-cx_l, 0.0, m_fLeftHeight);
                rightBottomPt = new CDouble3DPoint(cx_r, 0.0, 0.0);
                rightTopPt = new CDouble3DPoint(cx_r, 0.0, m_fRightHeight);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + cx_l * m_fLeftSlope);
            }
            else {
                leftBottomPt = new CDouble3DPoint(-m_fSpan, 0.0, 0.0);
                leftTopPt = new CDouble3DPoint(-m_fSpan, 0.0, m_fLeftHeight);
                rightBottomPt = new CDouble3DPoint(0.0, 0.0, 0.0);
                rightTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + m_fSpan * m_fLeftSlope);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight + m_fSpan * m_fLeftSlope);
            }
            //计算左侧支撑点
            double resultX, resultZ;
            // Finds a point at distance m_fKneeLength from the left bottom corner on the top-chord
            // line extended outward past the post, where z = h − s·X at an outward offset X.
            // Substituting gives (1+s²)X² − 2hsX + h² − L² = 0, and this is its larger root. With
            // h = 2, s = 0.1, L = 9: X ≈ 8.932.
            resultX = (m_fLeftHeight * m_fLeftSlope + Math.Pow(m_fKneeLength * m_fKneeLength * (1 + m_fLeftSlope * m_fLeftSlope) - m_fLeftHeight * m_fLeftHeight, 0.5)) / (1 + m_fLeftSlope * m_fLeftSlope);
            // When L²(1+s²) < h² no point on that line is L away, so the square root gives NaN.
            // The code then takes the foot of the perpendicular from the corner to the line: X =
            // hs / (1+s²), Z = h / (1+s²).
            if (double.IsNaN(resultX)) {
                resultX = m_fLeftHeight / (m_fLeftSlope + 1 / m_fLeftSlope);
                resultZ = resultX / m_fLeftSlope;
            }
            else {
                // Z = √(L² − X²) equals |h − sX|. In the example √(81 − 79.775) ≈ 1.107, matching
                // 2 − 0.893.
                resultZ = Math.Pow(m_fKneeLength * m_fKneeLength - resultX * resultX, 0.5);
            }
            // The offset points outward, so with the example the knee lands at about (-17.93, 0,
            // 1.107), beyond the left post.
            CDouble3DPoint leftKneePt = new CDouble3DPoint(-resultX, 0, resultZ) + leftBottomPt;

            //计算右侧支撑点
            resultX = ((m_fRightHeight * m_fRightSlope) + Math.Pow(m_fKneeLength * m_fKneeLength * (1 + m_fRightSlope * m_fRightSlope) - m_fRightHeight * m_fRightHeight, 0.5)) / (1 + m_fRightSlope * m_fRightSlope);
            // The right knee uses the same quadratic and NaN fallback with the right height and
            // slope.
            if (double.IsNaN(resultX)) {
                resultX = m_fRightHeight / (m_fRightSlope + 1 / m_fRightSlope);
                resultZ = resultX / m_fRightSlope;
            }
            else {
                resultZ = Math.Pow(m_fKneeLength * m_fKneeLength - resultX * resultX, 0.5);
            }
            // Mirrored with +X so the knee extends past the right post. It is computed for a mono
            // truss too, though only used when both sides exist.
            CDouble3DPoint rightKneePt = new CDouble3DPoint(resultX, 0, resultZ) + rightBottomPt;

            // 计算各点
            int left_total_num = m_iLeftSegRatios.Sum();
            int right_total_num = m_iRightSegRatios.Sum();
            int down_total_num = m_iLowerChordSegRatios.Sum();

            // 画左腹杆、下弦杆
            float fAngle = 0;
            if (System.Math.Abs(leftBottomPt.x - leftTopPt.x) < 0.001 &&
                System.Math.Abs(leftBottomPt.y - leftTopPt.y) < 0.001)
            {
                fAngle = GetLeftColAngle(m_sMidBarSectLibName);
            }
			m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, leftTopPt, "腹杆", 2, fAngle));
            //画右腹杆、下弦杆
            if (!m_bIsMonoTruss) {
                fAngle = 0;
                if (System.Math.Abs(rightBottomPt.x - rightTopPt.x) < 0.001 &&
                    System.Math.Abs(rightBottomPt.y - rightTopPt.y) < 0.001)
                {
                    fAngle = GetRightColAngle(m_sMidBarSectLibName);
                }
                m_cSteelBarInfos.Add(FormTrussBarInfo(rightBottomPt, rightTopPt, "腹杆", 2, fAngle));
            }
            //计算左侧肢上的点
            List<CDouble3DPoint> l_jointPoints = new List<CDouble3DPoint>();
            l_jointPoints.Add(leftTopPt);
            for (int i = 0; i < m_iLeftSegNum; i++) {
                l_jointPoints.Add(new CDouble3DPoint(l_jointPoints[i].x + m_iLeftSegRatios[i] * (midTopPt.x - leftTopPt.x) / left_total_num,
                    l_jointPoints[i].y + m_iLeftSegRatios[i] * (midTopPt.y - leftTopPt.y) / left_total_num,
                    l_jointPoints[i].z + m_iLeftSegRatios[i] * (midTopPt.z - leftTopPt.z) / left_total_num));
            }
            // 画左上弦杆
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftKneePt, midTopPt, "上弦杆", 2));
            //计算另先侧肢上的点
            List<CDouble3DPoint> r_jointPoints = new List<CDouble3DPoint>();
            if (!m_bIsMonoTruss) {
                r_jointPoints.Add(midTopPt);
                for (int i = 0; i < m_iRightSegNum; i++) {
                    r_jointPoints.Add(new CDouble3DPoint(r_jointPoints[i].x + m_iRightSegRatios[i] * (rightTopPt.x - midTopPt.x) / right_total_num,
                        r_jointPoints[i].y + m_iRightSegRatios[i] * (rightTopPt.y - midTopPt.y) / right_total_num,
                        r_jointPoints[i].z + m_iRightSegRatios[i] * (rightTopPt.z - midTopPt.z) / right_total_num));
                }
                //画右上弦杆
                m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, rightKneePt, "上弦杆", 2));
            }

            //画中竖腹杆
            fAngle = 0;
            // Same 0.001 tolerance as the other builders, written as a scaled comparison.
            if (System.Math.Abs(midTopPt.x - CDouble3DPoint.Zero.x) * 1000 < 1 &&
				System.Math.Abs(midTopPt.y - CDouble3DPoint.Zero.y) * 1000 < 1)
            {
                fAngle = GetRightColAngle(m_sMidBarSectLibName);
            }
            m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, CDouble3DPoint.Zero, "腹杆", 2, fAngle));

            //计算下弦点
            List<CDouble3DPoint> down_jointPoints = new List<CDouble3DPoint>();
            down_jointPoints.Add(leftBottomPt);
            for (int i = 0; i < m_iLowerChordSegNum; i++) {
                down_jointPoints.Add(down_jointPoints[i] + new CDouble3DPoint(1.0 * m_iLowerChordSegRatios[i] * m_fSpan / down_total_num, 0, 0));
            }

            //画下弦杆、左侧腹杆
            if (!m_bIsMonoTruss) {
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, rightBottomPt, "下弦杆", 2));
            }
            else {
                m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, CDouble3DPoint.Zero, "下弦杆", 2));
            }
            // The knee brace joins the knee point to the bottom corner; together with the extended
            // top chord it closes the triangle outside the post.
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftKneePt, leftBottomPt, "腹杆", 2));

            if (!m_bIsMonoTruss) {
                m_cSteelBarInfos.Add(FormTrussBarInfo(rightBottomPt, rightKneePt, "腹杆", 2));
            }

            //画其余的腹杆
            FormVertiTruss(l_jointPoints, r_jointPoints, down_jointPoints);

            if (m_chTrussType == 0) {
                FormRenziTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 1) {
                FormDanxieTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 2) {
                FormDuijiaoTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 3) {
                FormJiaochaTruss(l_jointPoints, r_jointPoints, down_jointPoints);
            }
        }

        //平行弦桁架
        public void FormParallelChordHJ() {
            CDouble3DPoint leftBottomPt;
            CDouble3DPoint rightBottomPt;
            CDouble3DPoint leftTopPt;
            CDouble3DPoint rightTopPt;
            CDouble3DPoint midTopPt;
            if (!m_bIsMonoTruss) {
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double cx_r = m_fSpan - cx_l;
                // The bottom chord is parallel to the top chord, one height below it. Both ends
                // drop by their rise while the bottom middle stays at the origin. Span 18, slopes
                // 0.1, height 2: left bottom (-9, 0, -0.9), left top (-9, 0, 1.1), apex (0, 0, 2).
                leftBottomPt = new CDouble3DPoint(-cx_l, 0.0, -cx_l * m_fLeftSlope);
                leftTopPt = new CDouble3DPoint(-cx_l, 0.0, m_fLeftHeight - cx_l * m_fLeftSlope);
                rightBottomPt = new CDouble3DPoint(cx_r, 0.0, -cx_r * m_fRightSlope);
                // Both sides use m_fLeftHeight for the depth, so the right top lies that same
                // height above the right bottom.
                rightTopPt = new CDouble3DPoint(cx_r, 0.0, m_fLeftHeight - cx_r * m_fRightSlope);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight);
            }
            else {
                leftBottomPt = new CDouble3DPoint(-m_fSpan, 0.0, -m_fSpan * m_fLeftSlope);
                leftTopPt = new CDouble3DPoint(-m_fSpan, 0.0, m_fLeftHeight - m_fSpan * m_fLeftSlope);
                rightBottomPt = new CDouble3DPoint(0.0, 0.0, 0.0);
                rightTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight);
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fLeftHeight);
            }

            // 计算各点 
            int left_total_num = m_iLeftSegRatios.Sum();
            int right_total_num = m_iRightSegRatios.Sum();
            int down_total_num = m_iLowerChordSegRatios.Sum();

            // 画左腹杆、下弦杆
            float fAngle = 0;
            if (System.Math.Abs(rightBottomPt.x - rightTopPt.x) < 0.001 &&
                System.Math.Abs(rightBottomPt.y - rightTopPt.y) < 0.001)
            {
                fAngle = GetLeftColAngle(m_sMidBarSectLibName);
            }
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, leftTopPt, "腹杆", 2, fAngle));
            //画右腹杆、下弦杆
            if (!m_bIsMonoTruss) {
                fAngle = 0;
                if (System.Math.Abs(rightBottomPt.x - rightTopPt.x) < 0.001 &&
                     System.Math.Abs(rightBottomPt.y - rightTopPt.y) < 0.001)
                {
                    fAngle = GetRightColAngle(m_sMidBarSectLibName);
                }
                m_cSteelBarInfos.Add(FormTrussBarInfo(rightBottomPt, rightTopPt, "腹杆", 2, fAngle));
            }
            //计算左侧肢上的点
            List<CDouble3DPoint> l_jointPoints = new List<CDouble3DPoint>();
            l_jointPoints.Add(leftTopPt);
            for (int i = 0; i < m_iLeftSegNum; i++) {
                l_jointPoints.Add(new CDouble3DPoint(l_jointPoints[i].x + m_iLeftSegRatios[i] * (midTopPt.x - leftTopPt.x) / left_total_num,
                    l_jointPoints[i].y + m_iLeftSegRatios[i] * (midTopPt.y - leftTopPt.y) / left_total_num,
                    l_jointPoints[i].z + m_iLeftSegRatios[i] * (midTopPt.z - leftTopPt.z) / left_total_num));
            }
            // 画左上弦杆
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftTopPt, midTopPt, "上弦杆", 2));
            //计算另先侧肢上的点
            List<CDouble3DPoint>  r_jointPoints = new List<CDouble3DPoint>();
            if (!m_bIsMonoTruss) {
                r_jointPoints.Add(midTopPt);
                for (int i = 0; i < m_iRightSegNum; i++) {
                    r_jointPoints.Add(new CDouble3DPoint(r_jointPoints[i].x + m_iRightSegRatios[i] * (rightTopPt.x - midTopPt.x) / right_total_num,
                        r_jointPoints[i].y + m_iRightSegRatios[i] * (rightTopPt.y - midTopPt.y) / right_total_num,
                        r_jointPoints[i].z + m_iRightSegRatios[i] * (rightTopPt.z - midTopPt.z) / right_total_num));
                }
                //画右上弦杆
                m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, rightTopPt, "上弦杆", 2));
            }

            //画中竖腹杆
            fAngle = 0;
            if (System.Math.Abs(midTopPt.x - CDouble3DPoint.Zero.x) < 0.001 &&
                System.Math.Abs(midTopPt.y - CDouble3DPoint.Zero.y) < 0.001)
            {
                fAngle = GetRightColAngle(m_sMidBarSectLibName);
            }
            m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, CDouble3DPoint.Zero, "腹杆", 2, fAngle));


            //计算下弦点
            List<CDouble3DPoint> down_jointPoints = new List<CDouble3DPoint>();
            down_jointPoints.Add(leftBottomPt);
            for (int i = 0; i < m_iLowerChordSegNum; i++) {
                // Bottom joints follow the sloping chord: z rises with the left slope while the
                // new x is at or left of 0 and falls with the right slope after that. With six
                // equal weights the z values run -0.9, -0.6, -0.3, 0, -0.3, -0.6, -0.9.
                double x = down_jointPoints[i].x + 1.0 * m_iLowerChordSegRatios[i] * m_fSpan / down_total_num;
                double z = 0;
                // The test uses the joint's new x, so a step ending exactly on 0 still rises. A
                // step that crosses 0 uses the right slope for its whole length.
                if (x <= 0) {
                    z = down_jointPoints[i].z + 1.0 * m_iLowerChordSegRatios[i] * m_fSpan * m_fLeftSlope / down_total_num;
                }
                else {
                    z = down_jointPoints[i].z - 1.0 * m_iLowerChordSegRatios[i] * m_fSpan * m_fRightSlope / down_total_num;
                }
                down_jointPoints.Add(new CDouble3DPoint(x, 0, z));
            }
			//画下弦杆
			m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, CDouble3DPoint.Zero, "下弦杆", 2));
			// The lower chord bends at the origin, so it is built as two bars, one per side; a
			// mono truss has only the left bar.
			if (!m_bIsMonoTruss)
			{
				m_cSteelBarInfos.Add(FormTrussBarInfo(CDouble3DPoint.Zero, rightBottomPt, "下弦杆", 2));
			}

            //画其余的腹杆
            FormVertiTruss(l_jointPoints, r_jointPoints, down_jointPoints);

            if (m_chTrussType == 0) {
                FormRenziTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 1) {
                FormDanxieTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 2) {
                FormDuijiaoTruss(l_jointPoints, r_jointPoints, down_jointPoints, m_bIsReverseTruss);
            }
            else if (m_chTrussType == 3) {
                FormJiaochaTruss(l_jointPoints, r_jointPoints, down_jointPoints);
            }
        }

        /// <summary>
        /// Returns -90 for any library name containing "热轧等边角钢" or "热轧不等边角钢"; the longer combined
        /// names contain these too. Any other name gives 90.
        /// </summary>
        public float GetRightColAngle(string sMidBarSectLibName) {
            float fAngle = 90;
            if (sMidBarSectLibName.Contains("热轧等边角钢组合")) {
                fAngle = -90;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢长边组合")) {
                fAngle = -90;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢短边组合")) {
                fAngle = -90;
            }
            else if (sMidBarSectLibName.Contains("热轧等边角钢")) {
                fAngle = -90;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢")) {
                fAngle = -90;
            }
            return fAngle;
        }

        /// <summary>
        /// The combined names also contain the plain angle-steel substrings. The "组合" checks must
        /// therefore come first: "热轧等边角钢组合" gives 90, "热轧等边角钢" gives 0, and unmatched names fall
        /// back to 90.
        /// </summary>
        public float GetLeftColAngle(string sMidBarSectLibName) {
            float fAngle = 90;
            if (sMidBarSectLibName.Contains("热轧等边角钢组合")) {
                fAngle = 90;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢长边组合")) {
                fAngle = 90;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢短边组合")) {
                fAngle = 90;
            }
            else if (sMidBarSectLibName.Contains("热轧等边角钢")) {
                fAngle = 0;
            }
            else if (sMidBarSectLibName.Contains("热轧不等边角钢")) {
                fAngle = 0;
            }
            return fAngle;
        }

        //芬克式桁架
        public void FormFinkHJ() {
            CDouble3DPoint leftBottomPt;
            CDouble3DPoint rightBottomPt;
            // Same corners as the triangle builder: span 18 with equal 0.1 slopes gives (-9, 0,
            // 0), (9, 0, 0) and an apex at (0, 0, 0.9).
            if (!m_bIsMonoTruss) {
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                double cx_r = m_fSpan - cx_l;
                leftBottomPt = new CDouble3DPoint(-cx_l, 0.0, 0.0);
                rightBottomPt = new CDouble3DPoint(cx_r, 0.0, 0.0);
            }
            else {
                leftBottomPt = new CDouble3DPoint(-m_fSpan, 0.0, 0.0);
                rightBottomPt = new CDouble3DPoint(0.0, 0.0, 0.0);
            }
            CDouble3DPoint midTopPt;
            if (!m_bIsMonoTruss) {
                double cx_l = m_fSpan / (1 + (m_fLeftSlope / m_fRightSlope));
                midTopPt = new CDouble3DPoint(0.0, 0.0, cx_l * m_fLeftSlope);
            }
            else {
                midTopPt = new CDouble3DPoint(0.0, 0.0, m_fSpan * m_fLeftSlope);
            }

            // 计算各点 
            int left_total_num = m_iLeftSegRatios.Sum();
            int right_total_num = m_iRightSegRatios.Sum();
            int down_total_num = m_iLowerChordSegRatios.Sum();
            
            //4.1 计算侧肢上的点
            List<CDouble3DPoint> l_jointPoints = new List<CDouble3DPoint>();
            // Top joints start at the bottom corner as in the triangle builder. There is no
            // trimming, so FormFinkTruss indexes the full lists with the apex at lPts's last entry
            // and at rPts[0].
            l_jointPoints.Add(leftBottomPt);
            for (int i = 0; i < m_iLeftSegNum; i++) {
                l_jointPoints.Add(new CDouble3DPoint(l_jointPoints[i].x + m_iLeftSegRatios[i] * (midTopPt.x - leftBottomPt.x) / left_total_num,
                    l_jointPoints[i].y + m_iLeftSegRatios[i] * (midTopPt.y - leftBottomPt.y) / left_total_num,
                    l_jointPoints[i].z + m_iLeftSegRatios[i] * (midTopPt.z - leftBottomPt.z) / left_total_num));
            }

            //4.2 画左上弦杆
			m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, midTopPt, "上弦杆", 2));

            //4.3 计算另先侧肢上的点
            List<CDouble3DPoint> r_jointPoints = new List<CDouble3DPoint>();
            if (!m_bIsMonoTruss) {
                r_jointPoints.Add(midTopPt);
                for (int i = 0; i < m_iRightSegNum; i++) {
                    r_jointPoints.Add(new CDouble3DPoint(r_jointPoints[i].x + m_iRightSegRatios[i] * (rightBottomPt.x - midTopPt.x) / right_total_num,
                        r_jointPoints[i].y + m_iRightSegRatios[i] * (rightBottomPt.y - midTopPt.y) / right_total_num,
                        r_jointPoints[i].z + m_iRightSegRatios[i] * (rightBottomPt.z - midTopPt.z) / right_total_num));
                }

                //4.4 画右上弦杆
                m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, rightBottomPt, "上弦杆", 2));
            }

            //4.第五步：计算下弦点
            List<CDouble3DPoint> down_jointPoints = new List<CDouble3DPoint>();
            // The bottom joints follow the lower-chord weights. After ChangeDownSegForFKSHJ these
            // put bottom joint 1 (4 segments) or joint 2 (6 segments) at the foot of the top-chord
            // normal.
            down_jointPoints.Add(leftBottomPt);
            for (int i = 0; i < m_iLowerChordSegNum; i++) {
                down_jointPoints.Add(down_jointPoints[i] + new CDouble3DPoint(1.0 * m_iLowerChordSegRatios[i] * m_fSpan / down_total_num, 0, 0));
            }

            //6. 画下弦杆、腹杆
            m_cSteelBarInfos.Add(FormTrussBarInfo(leftBottomPt, rightBottomPt, "下弦杆", 2));
            // The central vertical ends at the origin; the apex check that follows always holds,
            // as in the other builders.
            CDouble3DPoint bottomTopPt = new CDouble3DPoint(0.0, 0.0, 0.0);
            float fAngle = 0;
            if (System.Math.Abs(midTopPt.x - bottomTopPt.x) < 0.001 &&
                System.Math.Abs(midTopPt.y - bottomTopPt.y) < 0.001)
            {
                fAngle = GetRightColAngle(m_sMidBarSectLibName);
            }
			m_cSteelBarInfos.Add(FormTrussBarInfo(midTopPt, bottomTopPt, "腹杆", 2, fAngle));


            //7.第十二步：画其余的腹杆
            FormFinkTruss(l_jointPoints, r_jointPoints, down_jointPoints);
        }

        //绘制柱子构件
        public void FormVertiTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts) {
            // Each web routine rejects lists whose sizes do not fit. Two-sided: left + right =
            // bottom + 1, because the apex appears in both top lists. Mono: left = bottom. On a
            // mismatch it returns without adding bars.
            if (m_bIsMonoTruss) {
                if (lPts.Count != bPts.Count) {
                    return;
                }
            }
            else {
                if (lPts.Count + rPts.Count != bPts.Count + 1) {
                    return;
                }
            }
            // Only interior top joints get a post down to the bottom joint at the same index. The
            // first and last are skipped because the end posts, corners and central vertical
            // already cover them.
            for (int i = 1; i < lPts.Count - 1; i++) {
                float fAngle = 0;
                if (System.Math.Abs(lPts[i].x - bPts[i].x) < 0.001 &&
                     System.Math.Abs(lPts[i].y - bPts[i].y) < 0.001)
                {
                    fAngle = GetLeftColAngle(m_sMidBarSectLibName);
                }
                m_cSteelBarInfos.Add(FormTrussBarInfo(lPts[i], bPts[i], "腹杆", 2, fAngle));
            }
            // The right top list ends at the right end of the bottom list. The offset bottom −
            // right aligns rPts[i] with its bottom joint: with untrimmed 4 right and 7 bottom
            // joints it is 3, so the apex pairs with bottom joint 3 at the origin.
            int self_bpt_start = bPts.Count - rPts.Count;
            if (!m_bIsMonoTruss) {
                for (int i = 1; i < rPts.Count - 1; i++) {
                    float fAngle = 0;
                    if (System.Math.Abs(rPts[i].x - bPts[i + self_bpt_start].x) < 0.001 &&
                        System.Math.Abs(rPts[i].y - bPts[i + self_bpt_start].y) < 0.001)
                    {
                        fAngle = GetRightColAngle(m_sMidBarSectLibName);
                    }
                    m_cSteelBarInfos.Add(FormTrussBarInfo(rPts[i], bPts[i + self_bpt_start], "腹杆", 2, fAngle));
                }
            }
        }

        //绘制人字构件
        public void FormRenziTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts, bool rev) {
            // Each top panel gets a pair of diagonals meeting at a midpoint. Non-reversed, they
            // rise from the two bottom joints to the top panel's midpoint; reversed, they fall
            // from the two top joints to the bottom panel's midpoint. Trapezoid example: panel 0
            // joins (-9,0,0) and (-6,0,0) at (-7.5,0,2.15).
            if (m_bIsMonoTruss) {
                if (lPts.Count != bPts.Count) {
                    return;
                }
            }
            else {
                if (lPts.Count + rPts.Count != bPts.Count + 1) {
                    return;
                }
            }
            CDouble3DPoint jointPt = CDouble3DPoint.Zero;
            //交叉腹杆
            for (int i = 0; i < lPts.Count - 1; i++) {
                if (!rev) {
                    jointPt = CDouble3DPoint.Multiply(lPts[i] + lPts[i + 1], 0.5);
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[i], jointPt, "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(jointPt, bPts[i + 1], "腹杆", 2));
                }
                else {
                    jointPt = CDouble3DPoint.Multiply(bPts[i] + bPts[i + 1], 0.5);
                    m_cSteelBarInfos.Add(FormTrussBarInfo(lPts[i], jointPt, "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(jointPt, lPts[i + 1], "腹杆", 2));
                }
            }
            if (!m_bIsMonoTruss) {
                // The right side uses the same bottom offset as FormVertiTruss so each right panel
                // sits over its own bottom panel.
                int self_bpt_start = bPts.Count - rPts.Count;
                for (int i = 0; i < rPts.Count - 1; i++) {
                    if (!rev) {
                        jointPt = CDouble3DPoint.Multiply(rPts[i] + rPts[i + 1], 0.5);
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[self_bpt_start + i], jointPt, "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(jointPt, bPts[self_bpt_start + i + 1], "腹杆", 2));
                    }
                    else {
                        jointPt = CDouble3DPoint.Multiply(bPts[self_bpt_start + i] + bPts[self_bpt_start + i + 1], 0.5);
                        m_cSteelBarInfos.Add(FormTrussBarInfo(rPts[i], jointPt, "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(jointPt, rPts[i + 1], "腹杆", 2));
                    }
                }
            }
        }

        //绘制单撇构件
        public void FormDanxieTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts, bool rev) {
            // Adds one diagonal per panel. Non-reversed, left diagonals run from each top joint
            // down to the next bottom joint toward the middle, and right ones from each bottom
            // joint up to the next top joint outward. The two sides therefore mirror each other;
            // rev flips both.
            if (m_bIsMonoTruss) {
                if (lPts.Count != bPts.Count) {
                    return;
                }
            }
            else {
                if (lPts.Count + rPts.Count != bPts.Count + 1) {
                    return;
                }
            }

            //交叉腹杆
            for (int i = 0; i < lPts.Count - 1; i++) {
                if (!rev) {
                    m_cSteelBarInfos.Add(FormTrussBarInfo(lPts[i], bPts[i + 1], "腹杆", 2));
                }
                else {
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[i], lPts[i + 1], "腹杆", 2));
                }
            }
            int self_bpt_start = bPts.Count - rPts.Count;
            if (!m_bIsMonoTruss) {
                for (int i = 0; i < rPts.Count - 1; i++) {
                    if (!rev) {
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[self_bpt_start + i], rPts[i + 1], "腹杆", 2));
                    }
                    else {
                        m_cSteelBarInfos.Add(FormTrussBarInfo(rPts[i], bPts[self_bpt_start + i + 1], "腹杆", 2));
                    }
                }
            }
        }

        //绘制对交构件
        public void FormDuijiaoTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts, bool rev) {
            if (m_bIsMonoTruss) {
                if (lPts.Count != bPts.Count) {
                    return;
                }
            }
            else {
                if (lPts.Count + rPts.Count != bPts.Count + 1) {
                    return;
                }
            }

            //交叉腹杆
            int self_bpt_start = bPts.Count - rPts.Count;
            // The direction alternates from panel to panel. The flag carries over from the last
            // left panel into the right side, so the alternation continues across the apex instead
            // of restarting.
            bool side = !rev;
            for (int i = 0; i < lPts.Count - 1; i++) {
                if (side) {
                    m_cSteelBarInfos.Add(FormTrussBarInfo(lPts[i], bPts[i + 1], "腹杆", 2));
                }
                else {
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[i], lPts[i + 1], "腹杆", 2));
                }
                side = !side;
            }
            if (!m_bIsMonoTruss) {
                for (int i = 0; i < rPts.Count - 1; i++) {
                    if (side)
                        m_cSteelBarInfos.Add(FormTrussBarInfo(rPts[i], bPts[self_bpt_start + i + 1], "腹杆", 2));
                    else
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[self_bpt_start + i], rPts[i + 1], "腹杆", 2));
                    side = !side;
                }
            }
        }

        //绘制交叉构件
        public void FormJiaochaTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts) {
            if (m_bIsMonoTruss) {
                if (lPts.Count != bPts.Count) {
                    return;
                }
            }
            else {
                if (lPts.Count + rPts.Count != bPts.Count + 1) {
                    return;
                }
            }

            //交叉腹杆
            int self_bpt_start = bPts.Count - rPts.Count;
            // Both diagonals of every panel are added, forming an X; there is no reverse option
            // because the pattern is symmetric.
            for (int i = 0; i < lPts.Count - 1; i++) {
                m_cSteelBarInfos.Add(FormTrussBarInfo(lPts[i], bPts[i + 1], "腹杆", 2));
                m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[i], lPts[i + 1], "腹杆", 2));
            }
            if (!m_bIsMonoTruss) {
                for (int i = 0; i < rPts.Count - 1; i++) {
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[self_bpt_start + i], rPts[i + 1], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(rPts[i], bPts[self_bpt_start + i + 1], "腹杆", 2));
                }
            }
        }

        //绘制芬克构件
        public void FormFinkTruss(List<CDouble3DPoint> lPts, List<CDouble3DPoint> rPts, List<CDouble3DPoint> bPts) {
            // Only four layouts are handled: 2 or 4 lower segments with 3 left segments, and 3 or
            // 6 lower segments with 4, 5 or 6 left segments. Any other combination adds no web
            // bars beyond the chords and central vertical.
            if ((m_iLowerChordSegNum == 4) || (m_iLowerChordSegNum == 2)) {
                if (m_iLeftSegNum == 3) {
                    if ((lPts.Count < 4) || (bPts.Count < 3)) {
                        return;
                    }
                    // Bottom joint 1 fans out to top joints 1, 2 and 3, the last being the apex
                    // when there are 3 segments.
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[1], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[2], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[3], "腹杆", 2));
                    if (!m_bIsMonoTruss) {
                        if ((rPts.Count < 4) || (bPts.Count < 5)) {
                            return;
                        }
                        // Mirror fan for the right: bottom joint 3 reaches rPts[0..2], which run
                        // from the apex outward.
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[3], rPts[0], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[3], rPts[1], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[3], rPts[2], "腹杆", 2));
                    }
                }
                return;
            }

            if ((m_iLowerChordSegNum == 6) || (m_iLowerChordSegNum == 3)) {
                // Sub-node on the line from bottom joint 2 to the apex, a fraction r1 / (r0 + r1)
                // of the way up. Equal weights give the midpoint: with six unit weights and span
                // 18 that is (-1.5, 0, 0.45).
                CDouble3DPoint midmidPt = bPts[2] + CDouble3DPoint.Multiply(lPts[lPts.Count - 1] - bPts[2], (double)(m_iLowerChordSegRatios[1]) / (double)(m_iLowerChordSegRatios[0] + m_iLowerChordSegRatios[1]));
                CDouble3DPoint bottomMidPt = null;
                // The left-segment count decides which top joints meet bottom joint 1, bottom
                // joint 2 and the sub-node. The right side is checked for the same count and
                // mirrors these bars.
                if (m_iLeftSegNum == 4) {
                    if ((lPts.Count < 5) || (bPts.Count < 4)) {
                        return;
                    }
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[1], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[2], "腹杆", 2));

                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], lPts[2], "腹杆", 2));

                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], midmidPt, "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[2], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[3], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[4], "腹杆", 2));
                    if (!m_bIsMonoTruss) {
                        if ((rPts.Count < 5) || (bPts.Count < 7)) {
                            return;
                        }
                        // Right sub-node on the line from bottom joint 4 to the apex, at fraction
                        // r4 / (r4 + r5) from joint 4. It mirrors the left one when the weights
                        // are symmetric.
                        bottomMidPt = bPts[4] + CDouble3DPoint.Multiply(rPts[0] - bPts[4], (double)(m_iLowerChordSegRatios[4]) / (double)(m_iLowerChordSegRatios[4] + m_iLowerChordSegRatios[5]));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[3], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[2], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], rPts[2], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], bottomMidPt, "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[2], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[1], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[0], "腹杆", 2));
                    }
                }
                else if (m_iLeftSegNum == 5) {
                    // Five segments move the sub-node's fan one joint toward the apex, and bottom
                    // joint 2 also gets a bar to top joint 3.
                    if ((lPts.Count < 6) || (bPts.Count < 4)) {
                        return;
                    }
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[1], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[2], "腹杆", 2));
                    
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], lPts[2], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], lPts[3], "腹杆", 2));

                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], midmidPt, "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[3], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[4], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[5], "腹杆", 2));
                    if (!m_bIsMonoTruss) {
                        if ((rPts.Count < 6) || (bPts.Count < 7)) {
                            return;
                        }
                        bottomMidPt = bPts[4] + CDouble3DPoint.Multiply(rPts[0] - bPts[4], (double)(m_iLowerChordSegRatios[4]) / (double)(m_iLowerChordSegRatios[4] + m_iLowerChordSegRatios[5]));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[4], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[3], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], rPts[3], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], rPts[2], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], bottomMidPt, "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[2], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[1], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[0], "腹杆", 2));
                    }
                }
                else if (m_iLeftSegNum == 6) {
                    // Six segments give bottom joint 1 a three-bar fan and the sub-node a four-bar
                    // fan up to the apex.
                    if ((lPts.Count < 7) || (bPts.Count < 4)) {
                        return;
                    }
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[1], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[2], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[1], lPts[3], "腹杆", 2));

                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], lPts[3], "腹杆", 2));

                    m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[2], midmidPt, "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[3], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[4], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[5], "腹杆", 2));
                    m_cSteelBarInfos.Add(FormTrussBarInfo(midmidPt, lPts[6], "腹杆", 2));
                    if (!m_bIsMonoTruss) {
                        if ((rPts.Count < 7) || (bPts.Count < 7)) {
                            return;
                        }
                        bottomMidPt = bPts[4] + CDouble3DPoint.Multiply(rPts[0] - bPts[4], (double)(m_iLowerChordSegRatios[4]) / (double)(m_iLowerChordSegRatios[4] + m_iLowerChordSegRatios[5]));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[5], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[4], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[5], rPts[3], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], rPts[3], "腹杆", 2));

                        m_cSteelBarInfos.Add(FormTrussBarInfo(bPts[4], bottomMidPt, "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[3], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[2], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[1], "腹杆", 2));
                        m_cSteelBarInfos.Add(FormTrussBarInfo(bottomMidPt, rPts[0], "腹杆", 2));
                    }
                }
                return;
            }
        }

		//生成杆件列表
		public override void FormMemberInfo()
		{
            // The builders only append, so clearing first keeps repeated calls from stacking
            // copies of the truss.
            m_cSteelBarInfos.Clear();
			
			//生成每跨的各个杆件
            if (m_chStructType == 1) {
        		FormTriangleHJ();
            }
            else if (m_chStructType == 0) {
				FormTrapezoidHJ();
            }
            else if (m_chStructType == 2) {
                FormPrismaticHJ();
            }
            else if (m_chStructType == 3) {
                FormParallelChordHJ();
            }
            else if (m_chStructType == 4) {
                FormFinkHJ();
            }
        }

		//生成平面桁架定型构件信息
		//memberType表示构件类型：1表示柱子构件，2表示桁架构件
		public CMemberInfo FormTrussBarInfo(CDouble3DPoint pt1, CDouble3DPoint pt2, 
            string memberName, sbyte memberType, float fMemberAngle = 0)
        {
            // All callers pass type 2. The type becomes 1 only when the two ends share x and y
            // within 0.0001, so every vertical bar becomes a column whatever the caller asked for.
            sbyte useMemberType;
            //忽略特殊情况的处理方式
            if ((System.Math.Abs(pt1.x - pt2.x)  < 0.0001) &&
				(System.Math.Abs(pt1.y - pt2.y) < 0.0001)) 
            {
                useMemberType = 1;
            }
            else {
                useMemberType = memberType;
            }
            CMemberInfo newInfo;
            if (useMemberType == 1) //柱子构件
            {
                // Column ends are ordered so end 1 is the lower point. CreateRevitMember relies on
                // this when it measures end 1 against the bottom level and end 2 against the top
                // level.
                if (pt1.z > pt2.z) {
                    newInfo = CreateBarInfo(pt2.x, pt2.y, pt2.z, pt1.x, pt1.y, pt1.z, memberName, useMemberType);
                }
                else {
                    newInfo = CreateBarInfo(pt1.x, pt1.y, pt1.z, pt2.x, pt2.y, pt2.z, memberName, useMemberType);
                }
            }
            else {
                newInfo = CreateBarInfo(pt1.x, pt1.y, pt1.z, pt2.x, pt2.y, pt2.z, memberName, useMemberType);
            }

            // The caller's angle is stored first; lower-chord bars add their own turn on top of it
            // below.
            newInfo.m_fMemberAngle = fMemberAngle;

            // The section is picked by substring of the member name: "上弦" first, then "腹杆".
            // Anything else, such as "下弦杆", gets the lower-chord section.
            if (memberName.Contains("上弦")){
                newInfo.m_sMemberSectLibName = m_sUpBarSectLibName;
                newInfo.m_sMemberSectName    = m_sUpBarSectName;
            }
            else if (memberName.Contains("腹杆")){
                newInfo.m_sMemberSectLibName = m_sMidBarSectLibName;
                newInfo.m_sMemberSectName    = m_sMidBarSectName;
            }
            else{
                newInfo.m_sMemberSectLibName = m_sDownBarSectLibName;
                newInfo.m_sMemberSectName = m_sDownBarSectName;
                // Lower-chord bars turn 90 degrees, or 180 when the lower library name contains
                // "组合". An incoming 0 becomes 90 or 180.
                float fDownBarAngle = 90;
                if (m_sDownBarSectLibName.Contains("组合")) {
                    fDownBarAngle = 180;
                }

                // A sum of 360 or more is brought back by one subtraction, so inputs below 360 end
                // up in [0, 360).
                if ((newInfo.m_fMemberAngle += fDownBarAngle) >= 360.0)
                    newInfo.m_fMemberAngle -= 360;
            }

            // Every bar starts with 18 empty load strings and the same six end conditions at both
            // ends. Nothing in this class fills them in later.
            newInfo.m_sMemberLoads = new string[18];
            newInfo.m_sMemberLoads[0] = "";　//-y-z
            newInfo.m_sMemberLoads[1] = "";　//y-z
            newInfo.m_sMemberLoads[2] = "";　//-x-z
            newInfo.m_sMemberLoads[3] = "";　//x-z
            newInfo.m_sMemberLoads[4] = "";　//-x-y
            newInfo.m_sMemberLoads[5] = "";　//x-y
            newInfo.m_sMemberLoads[6] = "";  //-x
            newInfo.m_sMemberLoads[7] = "";  //x
            newInfo.m_sMemberLoads[8] = "";   //y
            newInfo.m_sMemberLoads[9] = "";   //-y
            newInfo.m_sMemberLoads[10] = "";  //z_1
            newInfo.m_sMemberLoads[11] = "";  //z
            newInfo.m_sMemberLoads[12] = "";  //P
            newInfo.m_sMemberLoads[13] = ""; //Q
            newInfo.m_sMemberLoads[14] = "";  //q_1
            newInfo.m_sMemberLoads[15] = "";  //q_2
            newInfo.m_sMemberLoads[16] = "";  //均布端力1
            newInfo.m_sMemberLoads[17] = ""; //均布端力2


            newInfo.m_fCondition1 = new float[6];
            newInfo.m_fCondition1[0] = 1;   //x自由度
            newInfo.m_fCondition1[1] = 1;   //y自由度
            newInfo.m_fCondition1[2] = 1;   //z自由度
            newInfo.m_fCondition1[3] = 0;   
            newInfo.m_fCondition1[4] = 0;   
            newInfo.m_fCondition1[5] = 0;   

            newInfo.m_fCondition2 = new float[6];
            newInfo.m_fCondition2[0] = 1;   //x自由度
            newInfo.m_fCondition2[1] = 1;   //y自由度
            newInfo.m_fCondition2[2] = 1;   //z自由度
            newInfo.m_fCondition2[3] = 0;    
            newInfo.m_fCondition2[4] = 0;    
            newInfo.m_fCondition2[5] = 0;  
			return newInfo;
        }

        public CMemberInfo CreateBarInfo(double x1, double y1, double z1, double x2, double y2, double z2,
            string memberName, sbyte memberType) 
        {
            // Span number and the show-only flag start at 0. Revit creation is skipped only when
            // the flag equals FORM_NOT_FORM.
            CPmHjBarInfo pNewInfo = new CPmHjBarInfo();
            pNewInfo.m_sMemberName = memberName;
            pNewInfo.m_chMemberOnlyShow = 0;
            pNewInfo.m_iSpanNo = 0;
            pNewInfo.m_chMemberType = memberType;
            // Coordinates are narrowed from double to float here, so the stored ends keep only
            // float precision.
            pNewInfo.m_cEnd1.x = (float)x1;
            pNewInfo.m_cEnd1.y = (float)y1;
            pNewInfo.m_cEnd1.z = (float)z1;
            pNewInfo.m_cEnd2.x = (float)x2;
            pNewInfo.m_cEnd2.y = (float)y2;
            pNewInfo.m_cEnd2.z = (float)z2;

            return pNewInfo;
        }
        #endregion

        public override void FormDrawingGraphs()
        {
            // Rebuilds one red line of width 3 per bar, in list order. Draw shows only what this
            // leaves behind.
            m_cDrawingLines.Clear();
            foreach(CMemberInfo iter in m_cSteelBarInfos)
            {
                CDouble3DPoint pt1 = TGsGlobal.Coord3DToDouble3DPoint(iter.m_cEnd1);
                CDouble3DPoint pt2 = TGsGlobal.Coord3DToDouble3DPoint(iter.m_cEnd2);
                C3DLine aline = new C3DLine(pt1, pt2);
                aline.Color = System.Drawing.Color.Red;
                aline.LineWidth = 3.0;
                m_cDrawingLines.Add(aline);
            }
        }

        //格式转换和建模
        public override Element CreateRevitMember(Level pDownLevel, Level upLevel, CMemberInfo info, FilteredElementCollector collectorCol, FilteredElementCollector collectorBeam)
        {
            // Returns null when nothing is created: a show-only bar, a zero-length bar, a
            // zero-height column, an overlap with an existing element, a missing family symbol, or
            // the vertical-beam type.
            Element elem = null;

            if (info.m_chMemberOnlyShow == CConstant.FORM_NOT_FORM){
                return null;
            }

            // A bar whose ends match in all three axes within the tolerance is reported in a
            // message box and skipped.
            if (Math.Abs(info.m_cEnd1.x - info.m_cEnd2.x) < CConstant.MEMBER_LENGTH_INSIDE_ACCURATE &&
                Math.Abs(info.m_cEnd1.y - info.m_cEnd2.y) < CConstant.MEMBER_LENGTH_INSIDE_ACCURATE &&
				Math.Abs(info.m_cEnd1.z - info.m_cEnd2.z) < CConstant.MEMBER_LENGTH_INSIDE_ACCURATE)
            {
                MessageBox.Show("有构件长度为零!");
                return null;
            }
            if (info.m_chMemberType == CConstant.FORM_STEEL_COLU){
				// A column needs a height difference. Only z is tested here, since the x and y
				// check comes below.
				if (System.Math.Abs(info.m_cEnd1.z - info.m_cEnd2.z) < CConstant.MEMBER_LENGTH_INSIDE_ACCURATE)
				{
					MessageBox.Show("有柱高为零!");
					return null;
				}
				float fElevation = 0.0f;
				TGsGlobal.States.GraphGroup.DeviceToUser(ref fElevation, upLevel.Elevation);

                // Checks the column against the columns already in collectorCol; the upper level
                // is passed for both level arguments. A column is placed only when no overlap is
                // found.
                if (!TGsGlobal.States.GraphGroup.JudgeColOverlap(info.m_cEnd1.x, info.m_cEnd1.y, info.m_cEnd1.z,
                    info.m_cEnd2.x, info.m_cEnd2.y, info.m_cEnd2.z, upLevel, upLevel, collectorCol))
                {
                    FamilySymbol pType = TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(info.m_sMemberSectLibName,
                        info.m_sMemberSectName, false);
                    // The column is placed only when a family symbol was found for the section and
                    // the bar is vertical within 0.001 in x and y.
                    if (pType != null && Math.Abs(info.m_cEnd1.x - info.m_cEnd2.x) < 0.001 &&
                        Math.Abs(info.m_cEnd1.y - info.m_cEnd2.y) < 0.001)
                    {
                        float fDrawX = info.m_cEnd1.x;
                        float fDrawY = info.m_cEnd1.y;

                        float fRotateAngle = info.m_fMemberAngle;
                        float fEndHeight = 0.0f;
                        float fStartHeight = 0.0f;

                        float fDownElevation = 0.0f;
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref fDownElevation, pDownLevel.Elevation);
                        float fUpElevation = 0.0f;
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref fUpElevation, upLevel.Elevation);
                        // Offsets are measured from each level converted to user units. End 1, the
                        // lower end after FormTrussBarInfo's ordering, is measured against the
                        // bottom level and end 2 against the top level.
                        fStartHeight = info.m_cEnd1.z - fDownElevation;
                        fEndHeight = info.m_cEnd2.z - fUpElevation;
                        elem = TGsGlobal.States.GraphGroup.FormACol(pType, pDownLevel, upLevel, fDrawX, fDrawY, fRotateAngle, fEndHeight, fStartHeight);
                    }
                }
            }
            else if (info.m_chMemberType == CConstant.FORM_STEEL_VERT_BEAM)
            {
            }
            else{
                // Every other member type is a line beam on the upper level, skipped when it
                // overlaps a beam in collectorBeam or when no family symbol matches the section.
                if (!TGsGlobal.States.GraphGroup.JudgeBeamOverlap(info.m_cEnd1.x, info.m_cEnd1.y, info.m_cEnd1.z,
                    info.m_cEnd2.x, info.m_cEnd2.y, info.m_cEnd2.z, upLevel, collectorBeam))
                {
                    FamilySymbol typeit = TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(info.m_sMemberSectLibName,
                        info.m_sMemberSectName, false);
                    if (typeit != null)
                    {
                        elem = TGsGlobal.States.GraphGroup.FormALineBeam(typeit, upLevel, info.m_cEnd1, info.m_cEnd2, info.m_fMemberAngle);

                        // After placement, the built-in z-justification parameter is set to 1 when
                        // the element has it.
                        Parameter changeYJzfEnd = elem.get_Parameter(BuiltInParameter.Z_JUSTIFICATION);
                        if (changeYJzfEnd != null)
                            changeYJzfEnd.Set(1);
                    }
                }
            }
            return elem;
        }
    }
}

/*
 * Describes one span of a portal frame and turns it into a list of bar records (CGjBarInfo) placed
 * in the x–z plane, each with end points, member name and type, section name and section library
 * name. FormBarInfo is the main path. It finds the span's position in the owning template, gets
 * default section names from GetGJDefaultSect, and builds the two columns. It then intersects the
 * two roof lines to find the ridge and adds the rafters and any wind-resisting columns, mezzanine,
 * cantilever beams, parapet columns, skylight frame and brackets. The neighbouring spans in the
 * template change the column section choice and set the show-only flags. ReadXml, WriteXml and
 * Copy move the settings, and ReadXml also sets the single-slope and symmetry flags that the
 * right-side getters and the builders read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GsNetObjects;
using GsNetTools;
using System.Xml;
using System.Drawing;
using System.Windows;
using Autodesk.Revit.DB;
namespace PrivoNia
{
    public class CGJSpanInfo//门式刚架单跨信息
    {

        /// <summary>
        /// Span label. ReadXml replaces it with the name of the XML node it reads from, and
        /// WriteXml passes it to GetNewNode as the name of the node it creates.
        /// </summary>
        public string m_sNo=("跨号1");
        /// <summary>
        /// Horizontal distance between the left and right columns, in metres, the unit that the
        /// span limit tables in GetGJDefaultSect are written in. GetSpanOffset adds up this value
        /// for the earlier spans to place this span on the x axis.
        /// </summary>
        public double m_dSpanLength=(24.0);
        public double m_dLeftColumnHeight=(6.0);
        public double m_dRightColumnHeight=(6.0);
        /// <summary>
        /// Relative horizontal-projection weights of the left rafter segments, ordered from the
        /// left column toward the ridge. Only their proportions matter, because GetSegmentedBeamSeg
        /// divides by their sum: {2,6,2} splits a 12 m run into 2.4, 7.2 and 2.4 m.
        /// </summary>
        public List<double> m_dLeftBeamProjLenRatios = new List<double>( new double[] { 2, 6, 2 });
        /// <summary>
        /// Same layout for the right rafter, ordered from the right column toward the ridge.
        /// ReadXml treats a list holding a single 0 as meaning the span has no right rafter.
        /// </summary>
        public List<double> m_dRightBeamProjLenRatios = new List<double>( new double[] { 2, 6, 2 });
        /// <summary>
        /// Rise per unit of horizontal run. At 0.1, a 12 m run rises 1.2 m.
        /// </summary>
        public double m_dLeftSlopeRatio=(0.1);
        public double m_dRightSlopeRatio=(0.1);
        /// <summary>
        /// Both default brackets have elevation 0. HasBracket and FormBarInfo only count brackets
        /// with an elevation above 0, so a new span produces no bracket bars.
        /// </summary>
        public List<CGJBracketInfo> m_cBracketInfos = new List<CGJBracketInfo>(new CGJBracketInfo[] { new CGJBracketInfo("牛腿1",0d),new CGJBracketInfo("牛腿2",0d) });

        /// <summary>
        /// In this class these sub-objects are created once and are then overwritten in place by
        /// Copy and ReadXml. They exist even when the matching m_bHas flag is false.
        /// </summary>
        public CGJInterLayerInfo m_cInterLayerInfo = new CGJInterLayerInfo();
        public CGJWindResistingColumnInfo m_cWindResistingColumnInfo = new CGJWindResistingColumnInfo();
        public CGJSkyLightInfo m_cSkyLightInfo = new CGJSkyLightInfo();
        public CGJParapetWallColumnInfo m_cParapetWallColumnInfo = new CGJParapetWallColumnInfo();
        public CGJSuspensionBeamInfo m_cSuspensionBeamInfo = new CGJSuspensionBeamInfo();

        /// <summary>
        /// Each flag decides whether FormBarInfo builds the matching optional part. WriteXml passes
        /// each flag on to the sub-object's writer, and ReadXml gets each flag back by ref from the
        /// sub-object's reader.
        /// </summary>
        public bool m_bHasInterLayer = false;
        public bool m_bHasWindResistingColumn = false;
        public bool m_bHasSkyLight = false;
        public bool m_bHasParapetWallColumn = false;
        public bool m_bHasSuspensionBeam = false;

        /// <summary>
        /// When true, GetRightColumnHeight, GetRightBeamProjLenRatios and GetRightSlopeRatio return
        /// the left-side values and ignore the right fields.
        /// </summary>
        public bool m_bSymmetry = false;
        /// <summary>
        /// When true there is no right rafter: the left rafter runs from the top of the left column
        /// to the top of the right column, and the right-side beam and skylight code is skipped.
        /// </summary>
        public bool m_bSingleSlope = false;

        //对所属模板的引用
        public CGJTemplate m_cGJTemplate = null;

        /// <summary>
        /// The template is stored without a check. GetSpanIndex, GetSpanOffset, GetGJDefaultSect
        /// and FormBarInfo all read through it, so a span built with null cannot produce bars.
        /// </summary>
        public CGJSpanInfo(CGJTemplate gjTemplate)
        {
            m_cGJTemplate = gjTemplate;
        }

        #region 柱及梁函数方法

        /// <summary>
        /// Callers use this getter instead of the field so that a symmetric span reports the left
        /// height on the right side too.
        /// </summary>
        public double GetRightColumnHeight()
        {
            if (m_bSymmetry)
            {
                return m_dLeftColumnHeight;
            }
            else
            {
                return m_dRightColumnHeight;
            }
        }
        /// <summary>
        /// When symmetric, this returns the left list object itself, not a copy, so changes made
        /// through the result also change the left ratios.
        /// </summary>
        public List<double> GetRightBeamProjLenRatios()
        {
            if (m_bSymmetry)
            {
                return m_dLeftBeamProjLenRatios;
            }
            else
            {
                return m_dRightBeamProjLenRatios;
            }
        }
        /// <summary>
        /// GetGJDefaultSect and FormBarInfo read the right slope through this getter.
        /// IsDoubleSlopeSpanAndSymmetry compares the raw field instead.
        /// </summary>
        public double GetRightSlopeRatio()
        {
            if (m_bSymmetry)
            {
                return m_dLeftSlopeRatio;
            }
            else
            {
                return m_dRightSlopeRatio;
            }
        }

        #endregion
    
        #region 复制及读写配置
        /// <summary>
        /// Copies every setting from src but keeps this span's own m_cGJTemplate reference, so the
        /// copy stays attached to its own template.
        /// </summary>
        public void Copy(CGJSpanInfo src)
        {
            this.m_sNo = src.m_sNo;
            this.m_dSpanLength = src.m_dSpanLength;
            this.m_dLeftColumnHeight = src.m_dLeftColumnHeight;
            this.m_dRightColumnHeight = src.m_dRightColumnHeight;
            // New lists are built so that later edits to either span's ratios do not affect the
            // other.
            this.m_dLeftBeamProjLenRatios = new List<double>(src.m_dLeftBeamProjLenRatios);
            this.m_dRightBeamProjLenRatios = new List<double>(src.m_dRightBeamProjLenRatios);
            this.m_dLeftSlopeRatio = src.m_dLeftSlopeRatio;
            this.m_dRightSlopeRatio = src.m_dRightSlopeRatio;
            // Each bracket is cloned through its own Copy into a fresh object, so the two spans do
            // not share bracket instances.
            this.m_cBracketInfos = new List<CGJBracketInfo>();
            foreach (CGJBracketInfo cBraNode in src.m_cBracketInfos)
            {
                CGJBracketInfo cBraInfo = new CGJBracketInfo();
                cBraInfo.Copy(cBraNode);
                this.m_cBracketInfos.Add(cBraInfo);
            }

            // The sub-objects are not replaced: each one copies src's matching object into itself
            // through its own Copy.
            this.m_cInterLayerInfo.Copy(src.m_cInterLayerInfo);
            this.m_cWindResistingColumnInfo.Copy(src.m_cWindResistingColumnInfo);
            this.m_cSkyLightInfo.Copy(src.m_cSkyLightInfo);
            this.m_cParapetWallColumnInfo.Copy(src.m_cParapetWallColumnInfo);
            this.m_cSuspensionBeamInfo.Copy(src.m_cSuspensionBeamInfo);

            this.m_bHasInterLayer = src.m_bHasInterLayer;
            this.m_bHasWindResistingColumn = src.m_bHasWindResistingColumn;
            this.m_bHasSkyLight = src.m_bHasSkyLight;
            this.m_bHasParapetWallColumn = src.m_bHasParapetWallColumn;
            this.m_bHasSuspensionBeam = src.m_bHasSuspensionBeam;

            this.m_bSymmetry = src.m_bSymmetry;
            this.m_bSingleSlope = src.m_bSingleSlope;
        }
        /// <summary>
        /// Each scalar parameter is overwritten only when config.GetParam returns non-null, so a
        /// missing key keeps the current value (at first the field defaults). The flags are worked
        /// out at the end, after all the geometry has been read.
        /// </summary>
        public void ReadXml(GsConfig config, XmlNode spanParent)
        {
            // Shared buffer that each GetParam call fills by ref before the value is parsed.
            string strAttrValue = "";

            // The span label is the node name itself, not a stored parameter.
            m_sNo = spanParent.Name;

            if (null != config.GetParam(spanParent, "跨度", ref strAttrValue, ""))
                m_dSpanLength = GsMaths.StringToDouble(strAttrValue);
            if (null != config.GetParam(spanParent, "左柱高度", ref strAttrValue, ""))
                m_dLeftColumnHeight = GsMaths.StringToDouble(strAttrValue);
            if (null != config.GetParam(spanParent, "右柱高度", ref strAttrValue, ""))
                m_dRightColumnHeight = GsMaths.StringToDouble(strAttrValue);
            // The comma-separated text is parsed into the ratio list passed by ref.
            if (null != config.GetParam(spanParent, "左梁各段投影长度比", ref strAttrValue, ""))
                GsNetTools.String.ParseDatas<double>(strAttrValue, ref m_dLeftBeamProjLenRatios, ",");
            if (null != config.GetParam(spanParent, "右梁各段投影长度比", ref strAttrValue, ""))
                GsNetTools.String.ParseDatas<double>(strAttrValue, ref m_dRightBeamProjLenRatios, ",");
            if (null != config.GetParam(spanParent, "左梁坡度比", ref strAttrValue, ""))
                m_dLeftSlopeRatio = GsMaths.StringToDouble(strAttrValue);
            if (null != config.GetParam(spanParent, "右梁坡度比", ref strAttrValue, ""))
                m_dRightSlopeRatio = GsMaths.StringToDouble(strAttrValue);
            {
                // The brackets are read into a local list and assigned only after the loop, so if
                // a bracket read throws, the existing list stays as it was. When the loop
                // completes, the new list fully replaces the old brackets.
                List<CGJBracketInfo> cBracketInfos = new List<CGJBracketInfo>();
                for (XmlNode bracketListParent = config.GetNode(spanParent, "牛腿信息列表").FirstChild; null != bracketListParent; bracketListParent = bracketListParent.NextSibling)
                {
                    CGJBracketInfo cBracketInfo = new CGJBracketInfo();
                    cBracketInfo.ReadXml(config, bracketListParent);
                    cBracketInfos.Add(cBracketInfo);
                }
                m_cBracketInfos = cBracketInfos;
            }

            // Each sub-object reads its own part of the span node and sets its m_bHas flag by ref.
            m_cInterLayerInfo.ReadXml(config, spanParent, ref m_bHasInterLayer);
            m_cParapetWallColumnInfo.ReadXml(config, spanParent, ref m_bHasParapetWallColumn);
            m_cSkyLightInfo.ReadXml(config, spanParent, ref m_bHasSkyLight);
            m_cSuspensionBeamInfo.ReadXml(config, spanParent, ref m_bHasSuspensionBeam);
            m_cWindResistingColumnInfo.ReadXml(config, spanParent, ref m_bHasWindResistingColumn);


            // This only ever sets the flag to true. If the right ratios are anything else,
            // m_bSingleSlope keeps whatever value it had before.
            if (m_dRightBeamProjLenRatios.Count == 1 && m_dRightBeamProjLenRatios[0] == 0.0)
            {
                //右梁投影长度比只有一个且为0,表示右面梁不存在,即单坡
                m_bSingleSlope = true;
            }
            // This runs after the single-slope check because IsDoubleSlopeSpanAndSymmetry returns
            // false for a single-slope span.
            m_bSymmetry = IsDoubleSlopeSpanAndSymmetry() ? true : false;
        }
        #endregion

        #region 天窗架信息
        /// <summary>
        /// Builds the zig-zag web of a skylight truss panel between two chords. pt1→pt3 is one
        /// chord and pt2→pt3 the other, and pt1 and pt2 are stacked at the same x. Each loop pass
        /// adds one vertical bar and one diagonal bar, stepping a fixed horizontal distance toward
        /// pt3, so iSlopeSegment passes give 2×iSlopeSegment bars before the optional removal of
        /// the first one.
        /// </summary>
        private List<CGjBarInfo> FormSkyLightWebMemberBarInfos(int iSpanNo, bool bDrawFirstWebMember, CDouble3DPoint pt1, CDouble3DPoint pt2, CDouble3DPoint pt3, int iSlopeSegment, string sSkyLightWebMemberSectName, string[] sSkyLightWebMemberLoads)
        {
            //第一天窗架腹杆水平投影长
            double lineZ = pt3.z - pt2.z;
            // first_k is the slope of the chord through pt2 and pt3. The vertical drop is signed,
            // while the run is taken as an absolute value.
            double lineX = Math.Abs(pt3.x - pt2.x);

            double first_k = lineZ / lineX;

            double curVerticalLen = pt3.z - pt1.z;
            double curHorizonProjLen = Math.Abs(pt3.x - pt1.x);

            // k is the slope of the chord through pt1 and pt3. Each diagonal ends on this chord.
            double k = curVerticalLen / curHorizonProjLen;

            List<CGjBarInfo> cBarInfos = new List<CGjBarInfo>();

            // Horizontal step per pass. The loop covers half the skylight length: a 6 m skylight
            // with 3 segments steps 1 m each time, for 3 m in total.
            double nextHorizonProjLen = m_cSkyLightInfo.m_dLength / iSlopeSegment / 2.0f;
            // +1 when pt3 lies to the right of pt1, so the steps move toward pt3. The bar angle
            // below depends on this sign.
            int iDir = ((pt1.x - pt3.x) < 0) ? 1 : -1;
            CDouble3DPoint tmpPt1 = new CDouble3DPoint(pt1);
            CDouble3DPoint tmpPt2 = new CDouble3DPoint(pt2);

            // The TwoRigidDisk layout flips each vertical by another 180 degrees relative to the
            // other layouts.
            bool bHasMiddleRigidDisk = (this.m_cSkyLightInfo.m_eType == SkyLightType.TwoRigidDisk);

            // Trace with pt1 = lower0 and pt2 = upper0. Pass 1 adds the vertical lower0→upper0 and
            // the diagonal upper0→lower1, where lower1 = lower0 + (h·dir, 0, k·h), then sets
            // upper1 at lower1's x and upper0.z + first_k·h. The next pass starts from that pair.
            for (int i = 0; i < iSlopeSegment; i++)
            {
                //生成腹杆
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, tmpPt1, tmpPt2, "天窗架腹柱", 1);
                bar1.m_fMemberAngle = iDir == 1 ? 90.0f : -90.0f;
                if (bHasMiddleRigidDisk)
                {
                    bar1.m_fMemberAngle = bar1.m_fMemberAngle + 180.0f;
                }
                bar1.m_sMemberSectName = sSkyLightWebMemberSectName;
                bar1.m_sMemberLoads = sSkyLightWebMemberLoads;

                bar1.m_sMemberSectLibName = ("热轧等边角钢组合");
                // Index 3 and index 4 of m_fCondition1 are zeroed on the verticals. The diagonals
                // below zero index 4 and index 5 instead.
                bar1.m_fCondition1[3] = 0f;
                bar1.m_fCondition1[4] = 0f;
                cBarInfos.Add(bar1);

                //生成腹杆弦杆
                double nextVerticalLen = k * nextHorizonProjLen;
                // The old lower point is cloned before tmpPt1 moves to the upper point, so that
                // the diagonal's far end can be measured from the lower chord.
                CDouble3DPoint first_TmpPt1 = (CDouble3DPoint)tmpPt1.Clone();
                tmpPt1 = tmpPt2;
                tmpPt2 = first_TmpPt1 + new CDouble3DPoint(nextHorizonProjLen * iDir, 0, nextVerticalLen);

                CGjBarInfo memberBar2 = this.CreateBarInfo(iSpanNo, tmpPt1, tmpPt2, "天窗架腹梁", 2);
                memberBar2.m_fMemberAngle = (0.0f);
                memberBar2.m_sMemberSectName = sSkyLightWebMemberSectName;
                memberBar2.m_sMemberLoads = sSkyLightWebMemberLoads;

                memberBar2.m_sMemberSectLibName = ("热轧等边角钢组合");


                memberBar2.m_fCondition1[4] = 0f;
                memberBar2.m_fCondition1[5] = 0f;
                cBarInfos.Add(memberBar2);

                // The next upper point sits straight above the new lower point and rises by
                // first_k times the step from the previous upper point, so it stays on the pt2→pt3
                // chord.
                nextVerticalLen = first_k * nextHorizonProjLen;
                first_TmpPt1 = (CDouble3DPoint)tmpPt1.Clone();
                tmpPt1 = tmpPt2;
                tmpPt2 = new CDouble3DPoint(tmpPt1.x, first_TmpPt1.y, first_TmpPt1.z + nextVerticalLen);
            }

            // The first vertical is pt1→pt2. FormBarInfo passes false when that bar is already
            // drawn elsewhere: by the skylight column, or by the other side's call in the
            // TwoRigidDisk layout, where both calls start from the same ridge and top points.
            if (!bDrawFirstWebMember)
            {
                cBarInfos.RemoveAt(0);
            }
            return cBarInfos;
        }

        //得到天窗架柱
        private CGjBarInfo GetSkyLightColumnLines(int iSpanNo, double slopeRatio, double columnHeight, double xDirectFormRoofVertexToSkyLightColumn, CDouble3DPoint roofVertex, string sSkyLightColSectName, string[] sSkyLightColLoads)
        {
            //计算天窗架上下两个点位置
            double zDistFromRoofVertexToSkyLightColumn = -1.0f * slopeRatio * Math.Abs(xDirectFormRoofVertexToSkyLightColumn);
            // The column foot lies on the roof line below the ridge, dropping slope × |offset|.
            // With the ridge at (12,0,7.2), offset -3 and slope 0.1, the foot is at (9,0,6.9). A
            // column height of 2 puts the top at (9,0,8.9).
            CDouble3DPoint skyLightPt = roofVertex + new CDouble3DPoint(xDirectFormRoofVertexToSkyLightColumn, 0, zDistFromRoofVertexToSkyLightColumn);
            CDouble3DPoint skyLightPt2 = new CDouble3DPoint(skyLightPt.x, skyLightPt.y, skyLightPt.z + columnHeight);
            CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, skyLightPt, skyLightPt2, "天窗架柱", 1);
            // A negative offset beyond the 0.0001 tolerance counts as left of the ridge and gives
            // angle 90; otherwise the angle is -90.
            bool bIsOnLeft = xDirectFormRoofVertexToSkyLightColumn < -0.0001;
            bar1.m_fMemberAngle = bIsOnLeft ? 90.0f : -90.0f;
            bar1.m_sMemberSectName = sSkyLightColSectName;
            bar1.m_sMemberLoads = sSkyLightColLoads;

            bar1.m_sMemberSectLibName = ("热轧等边角钢组合");

            return bar1;
        }
        /// <summary>
        /// Splits the straight line pt1→pt2 into iSlopeSegment pieces of equal horizontal
        /// projection and returns one chord bar for each piece. An iSlopeSegment of 1 or less gives
        /// a single bar.
        /// </summary>
        private List<CGjBarInfo> FormSkyLightChordBarInfos(int iSpanNo, CDouble3DPoint pt1, CDouble3DPoint pt2, int iSlopeSegment,
            string sSkyLightUpperChordSectName, string[] sSkyLightUpperChordLoads)
        {
            //分斜梁为尽可能等水平投影长的段数
            List<double> beamProjLenRatios = new List<double>(new double[] { 1.0f });
            // All weights are 1, so GetSegmentedBeamSeg produces equal projections: 3 segments
            // over a 3 m run give pieces of 1 m each.
            for (int i = 1; i < iSlopeSegment; i++)
            {
                beamProjLenRatios.Add(1.0f);
            }

            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();
            for (int i = 0; i < beamProjLenRatios.Count; i++)
            {
                // Each piece is cut from the same pt1→pt2 line, so neighbouring pieces share their
                // end points exactly.
                C3DLine line = GetSegmentedBeamSeg(pt1, pt2, beamProjLenRatios, i);
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, line.Start(0.0f), line.End(0.0f), "天窗架上弦梁", 2);

                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sSkyLightUpperChordSectName; bar1.m_sMemberSectName = sSkyLightUpperChordSectName;
                bar1.m_sMemberLoads = sSkyLightUpperChordLoads;
                bar1.m_sMemberSectLibName = ("热轧等边角钢组合");
                bar1.m_fCondition1[4] = 0;
                bar1.m_fCondition1[5] = 0;

                barInfos.Add(bar1);
            }
            return barInfos;
        }
        #endregion

        #region 女儿墙及悬挑梁 门架柱
        /// <summary>
        /// Returns an empty list, never null, when the span has no parapet columns or neither side
        /// is valid. Otherwise it returns one bar per valid side, left first.
        /// </summary>
        List<CGjBarInfo> FormParapetWallColumnBarInfos(CDouble3DPoint basePoint, int iSpanNo, double spanOffset, string sParapetWallColName, string[] sParapetWallColLoads)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            if (!this.m_bHasParapetWallColumn)
            {
                return barInfos;
            }

            CGJParapetWallColumnInfo parapetWallInfo = this.m_cParapetWallColumnInfo;
            bool bIsLeftValid = parapetWallInfo.IsLeftColumnValid();
            bool bIsRightValid = parapetWallInfo.IsRightColumnValid();

            if (!bIsLeftValid && !bIsRightValid)
            {
                return barInfos;
            }


            //第一根边柱样本
            if (bIsLeftValid)
            {
                // The parapet column starts at the top of the main column on its side. The right
                // side uses the raw m_dRightColumnHeight, not GetRightColumnHeight, so a symmetric
                // span's right parapet sits on the right field's height.
                CDouble3DPoint point1 = basePoint + new CDouble3DPoint(spanOffset, 0, this.m_dLeftColumnHeight);
                CDouble3DPoint point2 = (CDouble3DPoint)point1.Clone();
                // A column top 6 m high with a 1.2 m parapet gives a bar from z 6 to z 7.2.
                point2.z += parapetWallInfo.m_dLeftColumnheight;

                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "女儿墙柱", 1);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sParapetWallColName;
                bar1.m_sMemberLoads = sParapetWallColLoads;
                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");

                //女儿墙柱不参与构造验护中的平面外长细比计算
                bar1.m_fCondition2[0] = 0.0f;
                bar1.m_fCondition2[1] = 0.0f;
                bar1.m_fCondition2[2] = 0.0f;
                bar1.m_fCondition2[3] = 0.0f;
                bar1.m_fCondition2[4] = 0.0f;
                bar1.m_fCondition2[5] = 0.0f;
                barInfos.Add(bar1);
            }
            //第二根边柱样本
            if (bIsRightValid)
            {
                CDouble3DPoint point1 = basePoint + new CDouble3DPoint(spanOffset + this.m_dSpanLength, 0, this.m_dRightColumnHeight);
                CDouble3DPoint point2 = (CDouble3DPoint)point1.Clone();
                point2.z += parapetWallInfo.m_dRightColumnheight;

                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "女儿墙柱", 1);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sParapetWallColName;
                bar1.m_sMemberLoads = sParapetWallColLoads;
                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");

                //女儿墙柱不参与构造验护中的平面外长细比计算
                bar1.m_fCondition2[0] = 0.0f;
                bar1.m_fCondition2[1] = 0.0f;
                bar1.m_fCondition2[2] = 0.0f;
                bar1.m_fCondition2[3] = 0.0f;
                bar1.m_fCondition2[4] = 0.0f;
                bar1.m_fCondition2[5] = 0.0f;
                barInfos.Add(bar1);
            }

            return barInfos;
        }
        /// <summary>
        /// Cantilever beams hang off the outside faces of the two columns. The left one extends
        /// toward -x and the right one toward +x, and each end drops by slope × length. An empty
        /// list is returned when there is nothing to draw.
        /// </summary>
        List<CGjBarInfo> FormSuspensionBeamBarInfos(CDouble3DPoint basePoint, int iSpanNo, double spanOffset, string sSuspensionBeamSectName, string[] sSuspensionBeamLoads)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            if (!this.m_bHasSuspensionBeam)
            {
                return barInfos;
            }

            CGJSuspensionBeamInfo suspensionInfo = this.m_cSuspensionBeamInfo;
            bool bIsLeftValid = suspensionInfo.IsLeftBeamValid();
            bool bIsRightValid = suspensionInfo.IsRightBeamValid();

            if (!bIsLeftValid && !bIsRightValid)
            {
                return barInfos;
            }

            //第一根边梁样本
            double dDistFromberEndToGround = suspensionInfo.m_dLeftDistOfBeamEndToGround;
            // The left beam points away from the span, so its direction is -1. The right-side
            // block below switches every one of these values before it builds its beam.
            int iDir = -1;
            double dBeamLen = suspensionInfo.m_dLeftBeamLength;
            double beamSlopeRatio = suspensionInfo.m_dLeftBeamSlopeRatio;
            if (bIsLeftValid)
            {
                // The root sits on the left column at the given height above ground. It is not
                // tied to the column height.
                CDouble3DPoint point1 = basePoint + new CDouble3DPoint(spanOffset, 0, dDistFromberEndToGround);
                // With length 2, slope 0.1 and root height 5, the beam runs from (offset,0,5) to
                // (offset-2,0,4.8).
                CDouble3DPoint point2 = basePoint + new CDouble3DPoint(point1.x + iDir * dBeamLen, 0, dDistFromberEndToGround + (-1.0f) * beamSlopeRatio * dBeamLen);
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "悬挑梁", 2);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sSuspensionBeamSectName;
                bar1.m_sMemberLoads = sSuspensionBeamLoads;

                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");

                //悬挑梁不参与构造验护中的平面外长细比计算
                bar1.m_fCondition2[0] = 0.0f;
                bar1.m_fCondition2[1] = 0.0f;
                bar1.m_fCondition2[2] = 0.0f;
                bar1.m_fCondition2[3] = 0.0f;
                bar1.m_fCondition2[4] = 0.0f;
                bar1.m_fCondition2[5] = 0.0f;
                barInfos.Add(bar1);
            }
            //第二根边梁样本
            if (bIsRightValid)
            {
                dDistFromberEndToGround = suspensionInfo.m_dRightDistOfBeamEndToGround;
                iDir = 1;
                dBeamLen = suspensionInfo.m_dRightBeamLength;
                beamSlopeRatio = suspensionInfo.m_dRightBeamSlopeRatio;
                // The right root sits at the right column, one span length further along x.
                CDouble3DPoint point1 = basePoint + new CDouble3DPoint(spanOffset + this.m_dSpanLength, 0, dDistFromberEndToGround);
                CDouble3DPoint point2 = basePoint + new CDouble3DPoint(point1.x + iDir * dBeamLen, 0, dDistFromberEndToGround + (-1.0f) * beamSlopeRatio * dBeamLen);
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "悬挑梁", 2);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sSuspensionBeamSectName;
                bar1.m_sMemberLoads = sSuspensionBeamLoads;

                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");

                //悬挑梁不参与构造验护中的平面外长细比计算
                bar1.m_fCondition2[0] = 0.0f;
                bar1.m_fCondition2[1] = 0.0f;
                bar1.m_fCondition2[2] = 0.0f;
                bar1.m_fCondition2[3] = 0.0f;
                bar1.m_fCondition2[4] = 0.0f;
                bar1.m_fCondition2[5] = 0.0f;
                barInfos.Add(bar1);
            }

            return barInfos;
        }
        #endregion

        #region 夹层函数方法
        /// <summary>
        /// Builds the mezzanine beams at the left or right mezzanine height. Each interval gives
        /// one beam, starting at offset and walking inward. When bSpanFill is true, one more beam
        /// closes the gap from the last point to the right column.
        /// </summary>
        private List<CGjBarInfo> FormInterLayersBeamBarInfos(CDouble3DPoint basePoint, int iSpanNo, bool bDrawFromLeftToRight, double offset, string sInterLayerBeamSectName, string[] sInterLayerBeamLoads, bool bSpanFill)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            // The right side uses its own interval list and height, and walks toward -x starting
            // from the right column.
            List<double> dIntervals = this.m_cInterLayerInfo.m_dLeftIntervals;
            double dPointsHeight = this.m_cInterLayerInfo.m_dLeftHeight;
            int iDir = 1;
            if (!bDrawFromLeftToRight)
            {
                dIntervals = this.m_cInterLayerInfo.m_dRightIntervals;
                dPointsHeight = this.m_cInterLayerInfo.m_dRightHeight;
                iDir = -1;
            }

            // point1 and point2 start at the same place. Each pass moves point2 one interval, adds
            // the beam, then brings point1 up to point2, so the beams form a chain along x.
            CDouble3DPoint point1 = basePoint + new CDouble3DPoint(offset, 0, dPointsHeight);
            CDouble3DPoint point2 = basePoint + new CDouble3DPoint(offset, 0, dPointsHeight);

            // With left intervals {6,6} and offset 0, the beams are 0→6 and 6→12. An empty list
            // gives no beams unless bSpanFill adds one.
            foreach (double dInterval in dIntervals)
            {
                point2.x = point2.x + iDir * dInterval;
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "夹层梁", 2);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sInterLayerBeamSectName;
                bar1.m_sMemberLoads = sInterLayerBeamLoads;

                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");
                barInfos.Add(bar1);
                point1.x = point2.x;
            }
            if (bSpanFill)
            {
                // The closing beam ends at x = offset + span length. The Filled style uses it to
                // reach the right column, so that layout does not need right-side columns.
                point2.x = offset + this.m_dSpanLength;
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "夹层梁", 2);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sInterLayerBeamSectName;
                bar1.m_sMemberLoads = sInterLayerBeamLoads;

                bar1.m_sMemberSectLibName = ("焊接等截面H型钢");
                barInfos.Add(bar1);
            }
            return barInfos;
        }
        /// <summary>
        /// Builds one mezzanine column per interval, from the ground (z 0) up to the mezzanine
        /// height. The first column stands one interval away from the main column, not on it.
        /// </summary>
        List<CGjBarInfo> FormInterLayersColumnBarInfos(CDouble3DPoint basePoint, int iSpanNo, bool bDrawFromLeftToRight, double offset, string sInterLayerColSectName, string[] sInterLayerColLoads)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            List<double> dIntervals = this.m_cInterLayerInfo.m_dLeftIntervals;
            double dPointsHeight = this.m_cInterLayerInfo.m_dLeftHeight;
            int iDir = 1;
            if (!bDrawFromLeftToRight)// 得到当柱子点位置在右侧时的区间数组及高度
            {
                dIntervals = this.m_cInterLayerInfo.m_dRightIntervals;
                dPointsHeight = this.m_cInterLayerInfo.m_dRightHeight;
                iDir = -1;
            }

            // Both ends move by the same interval each pass. Left intervals {6,6} at height 4 give
            // columns at x 6 and x 12, each running from z 0 to z 4.
            CDouble3DPoint point1 = basePoint + new CDouble3DPoint(offset, 0, 0);
            CDouble3DPoint point2 = basePoint + new CDouble3DPoint(offset, 0, dPointsHeight);

            //逐根生成夹层柱

            foreach (double dInterval in dIntervals)
            {
                point1.x = point1.x + iDir * dInterval;
                point2.x = point2.x + iDir * dInterval;
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, "夹层柱", 1);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectName = sInterLayerColSectName;
                bar1.m_sMemberLoads = sInterLayerColLoads;

                bar1.m_sMemberSectLibName = ("焊接等截面H型钢中柱");
                barInfos.Add(bar1);
            }

            return barInfos;
        }
        #endregion

        #region 抗风柱函数方法
        /// <summary>
        /// Returns null, not an empty list, when the span has no wind-resisting columns.
        /// FormBarInfo calls it only when m_bHasWindResistingColumn is set, and then reads Count on
        /// the result.
        /// </summary>
        List<CGjBarInfo> FormWindResistingColumnBarInfos(CDouble3DPoint basePoint, int iSpanNo, CDouble3DPoint roofVertex, double spanOffest, string sWindResistingColSectName, string[] sWindResistingColLoads)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            if (!m_bHasWindResistingColumn)
            {
                return null;
            }
            // Each interval is the distance from the previous column, the first being measured
            // from the left main column, so the positions are running sums.
            List<double> dIntervals = this.m_cWindResistingColumnInfo.m_dIntervals;
            double dTotalIntervalLen = 0;
            // The height and slope start from the left side and switch to the right side once a
            // column lies past the ridge.
            double dPointHeight = this.m_dLeftColumnHeight;
            double dPointSlopeRatio = this.m_dLeftSlopeRatio;
            foreach (double dInterval in dIntervals)
            {
                dTotalIntervalLen += dInterval;
                CDouble3DPoint point1 = basePoint + new CDouble3DPoint(spanOffest + dTotalIntervalLen, 0, 0f);
                // The column top follows the rafter line: on the left side it is the left column
                // height plus slope × distance from the left column.
                double dHeightFromVertexToPoint = dPointSlopeRatio * dTotalIntervalLen;

                //本点位于右侧
                if (point1.x - roofVertex.x > 0.0001)
                {
                    dPointHeight = this.m_dRightColumnHeight;
                    dPointSlopeRatio = this.GetRightSlopeRatio();
                    // Past the ridge, the rise is measured from the right column instead. With
                    // span 24, heights 6, slopes 0.1 and intervals {8,8}, the columns stand at x 8
                    // and 16 and both tops are at z 6.8.
                    dHeightFromVertexToPoint = dPointSlopeRatio * (this.m_dSpanLength - dTotalIntervalLen);
                }

                CDouble3DPoint point2 = basePoint + new CDouble3DPoint(spanOffest + dTotalIntervalLen, 0, dPointHeight + dHeightFromVertexToPoint);

                C3DLine line1 = new C3DLine(point1, point2, System.Drawing.Color.Yellow);

                // The member name records whether the column carries vertical load. The section
                // library name below is the same in both cases.
                string sColSectLibName = m_cWindResistingColumnInfo.m_bTransferVerticalForce ? "抗风柱(承受竖向力)" : "抗风柱(不承受竖向力)";
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, point1, point2, sColSectLibName, 1);
                bar1.m_fMemberAngle = 0f;
                bar1.m_sMemberSectLibName = "焊接等截面H型钢中柱";
                bar1.m_sMemberSectName = sWindResistingColSectName;
                bar1.m_sMemberLoads = sWindResistingColLoads;

                // The wind columns zero index 3 and index 4 of m_fCondition1, as the skylight
                // verticals do.
                bar1.m_fCondition1[3] = 0f;
                bar1.m_fCondition1[4] = 0f;
                barInfos.Add(bar1);
            }
            return barInfos;
        }
        #endregion

        #region 刚架梁柱函数方法
        //添加梁
        List<CGjBarInfo> FormBeamBarInfos(int iSpanNo, CDouble3DPoint beamStart, CDouble3DPoint roofVertex, List<double> beamProjLenRatios, string[] sGJBeamSectNames, sbyte[] chGJBeamDirs, string[] sGJBeamLoads)
        {
            // With one ratio or none, the whole rafter from beamStart to roofVertex becomes a
            // single bar with both ends vertical. Otherwise there is one bar per ratio, cut by
            // GetSegmentedBeamSeg.
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            // In a single-slope span the last segment reaches the right column, so it also counts
            // as an end beam below.
            bool bIsSingleSlope = IsSingleSlope();
            if (beamProjLenRatios.Count <= 1)
            {
                CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, beamStart, roofVertex, "刚架梁", 2);
                bar1.m_fMemberAngle = (0.0f);
                bar1.m_sMemberSectLibName = ("焊接变截面H型钢梁");
                bar1.m_sMemberSectName = sGJBeamSectNames[0]; bar1.m_sMemberSectName = sGJBeamSectNames[0];
                bar1.m_sMemberLoads = sGJBeamLoads;
                // Both end sections of the single bar are set to 1 because it meets a column at
                // one end and the ridge or the other column at the other.
                bar1.m_chSect1VerticalToGround = 1;
                bar1.m_chSect2VerticalToGround = 1;
                barInfos.Add(bar1);
            }
            else
            {
                // Each segment i is cut from the same beamStart→roofVertex line, so the segments
                // meet end to end. Segment 0 is always at beamStart.
                for (int i = 0; i < beamProjLenRatios.Count; i++)
                {
                    C3DLine line = GetSegmentedBeamSeg(beamStart, roofVertex, beamProjLenRatios, i);
                    bool bIsEndBeam = false;
                    if (i == 0) //图号，类型那里均用到这个原理，不能擅动
                    {
                        bIsEndBeam = true;
                    }
                    if (bIsSingleSlope && i == (beamProjLenRatios.Count - 1)) //图号，类型那里均用到这个原理，不能擅动
                    {
                        bIsEndBeam = true;
                    }

                    // The end-beam status decides only the member name. The section name comes
                    // from sGJBeamSectNames[i], which must have at least as many entries as there
                    // are ratios.
                    string sGJMemberName = bIsEndBeam ? "刚架端梁" : "刚架中梁";
                    CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, line.Start(0.0f), line.End(0.0f), sGJMemberName, 2);
                    bar1.m_fMemberAngle = (0.0f);
                    bar1.m_sMemberSectLibName = ("焊接变截面H型钢梁");
                    bar1.m_sMemberSectName = sGJBeamSectNames[i]; bar1.m_sMemberSectName = sGJBeamSectNames[i];
                    // Only the first segment's start and the last segment's end are vertical
                    // sections. The joints between segments are left at the CGjBarInfo default.
                    if (i == 0)
                    {
                        bar1.m_chSect1VerticalToGround = 1;
                    }
                    if (i == (beamProjLenRatios.Count - 1))
                    {
                        bar1.m_chSect2VerticalToGround = 1;
                    }
                    // GetASlopBeamDefaultSect marks with 1 the first segment of each group it
                    // sizes. Those segments switch to the edge-beam section library.
                    if (chGJBeamDirs[i] == 1)
                    {
                        bar1.m_sMemberSectLibName = ("焊接变截面H型钢边梁");
                    }
                    bar1.m_sMemberLoads = sGJBeamLoads;
                    barInfos.Add(bar1);
                }
            }

            return barInfos;
        }


        //求点point1和point2连线的某一段线段
        C3DLine GetSegmentedBeamSeg(CDouble3DPoint point1, CDouble3DPoint point2, List<double> beamProjLenRatios, int iSegNo)
        {
            // dSpanLength is the signed x run from point1 to point2, so the rafters built from the
            // right column toward the ridge get negative runs and still cut correctly.
            double x1, x2, dSpanLength;
            dSpanLength = point2.x - point1.x;
            // A run shorter than 0.0001 would make every segment zero length, so the method throws
            // instead.
            if (Math.Abs(dSpanLength) < 0.0001)
            {
                throw new Exception("要生成的梁太短!");
            }

            double dTotalBeamProjLen = 0.0f;
            double dProjLenBeforeSeg = 0.0f;
            double dProjLenBeforeNextSeg;
            double z1, z2;
            // Sums the weights before segment iSegNo. iSegNo must be a valid index into the list.
            for (int i = 0; i < iSegNo; i++)
            {
                dProjLenBeforeSeg += (double)beamProjLenRatios[i];
            }
            dProjLenBeforeNextSeg = dProjLenBeforeSeg + (double)beamProjLenRatios[iSegNo];

            for (int i = 0; i < beamProjLenRatios.Count; i++)
            {
                dTotalBeamProjLen += (double)beamProjLenRatios[i];
            }

            // Turns the sums into fractions of the whole run. Ratios {2,6,2} with iSegNo 1 give
            // 0.2 and 0.8.
            dProjLenBeforeSeg /= dTotalBeamProjLen;
            dProjLenBeforeNextSeg /= dTotalBeamProjLen;

            // The fractions are applied to both x and z, so the segment lies on the straight line.
            // From (0,0,6) to (12,0,7.2), segment 1 runs from x 2.4, z 6.24 to x 9.6, z 6.96.
            x1 = point1.x + dProjLenBeforeSeg * dSpanLength;
            x2 = point1.x + dProjLenBeforeNextSeg * dSpanLength;

            double slopeLength = point2.z - point1.z;
            z1 = point1.z + dProjLenBeforeSeg * slopeLength;
            z2 = point1.z + dProjLenBeforeNextSeg * slopeLength;


            // The start takes y from point1 and the end takes y from point2. Here every caller
            // passes points with the same y.
            return new C3DLine(x1, point1.y, z1, x2, point2.y, z2);
        }

        #endregion


        #region 供外部调用的函数方法
        /// <summary>
        /// Finds this span in the template's list by reference equality and returns its position,
        /// or -1 when the template does not hold this exact object.
        /// </summary>
        public int GetSpanIndex()
        {
            List<CGJSpanInfo> cSpanInfos = this.m_cGJTemplate.GetSpanInfos();
            int iIndex = 0;
            foreach (CGJSpanInfo cSpanInfo in cSpanInfos)
            {
                if (this == cSpanInfo)
                {
                    return iIndex;
                }
                iIndex++;
            }
            return -1;
        }
        /// <summary>
        /// Returns the x position of this span's left column as the sum of the earlier spans'
        /// lengths. For spans 24, 18, 30, the third span starts at 42. Returns -1 when the span is
        /// not in the template.
        /// </summary>
        public double GetSpanOffset()
        {
            List<CGJSpanInfo> cSpanInfos = m_cGJTemplate.GetSpanInfos();
            int iSpanNo = this.GetSpanIndex();
            if (iSpanNo == -1)
            {
                return -1;
            }
            double dOffset = 0.0F;
            for (int i = 0; i < iSpanNo; i++)
            {
                dOffset += cSpanInfos[i].m_dSpanLength;
            }
            return dOffset;
        }
        /// <summary>
        /// Thin wrapper that unpacks the two points into coordinates for __CreateBarInfo.
        /// </summary>
        public CGjBarInfo CreateBarInfo(int iSpanNo, CDouble3DPoint point1, CDouble3DPoint point2, string memberName, sbyte memberType)
        {
            return __CreateBarInfo(iSpanNo, point1.x, point1.y, point1.z, point2.x, point2.y, point2.z, memberName, memberType);
        }
        /// <summary>
        /// Coordinates are cast to float when stored, so positions keep only float precision. The
        /// bar starts as not show-only, and callers set the angle, sections and loads afterwards.
        /// </summary>
        public CGjBarInfo __CreateBarInfo( int iSpanNo, double x1, double y1, double z1, double x2, double y2, double z2, string memberName, sbyte memberType)
        {
            CGjBarInfo barInfo = new CGjBarInfo(memberName);

            barInfo.m_chMemberOnlyShow = 0;
            barInfo.m_iSpanNo = iSpanNo;
            barInfo.m_chMemberType = memberType;

            barInfo.m_cEnd1.x = (float)(x1);
            barInfo.m_cEnd1.y = (float)(y1);
            barInfo.m_cEnd1.z = (float)(z1);
            barInfo.m_cEnd2.x = (float)(x2);
            barInfo.m_cEnd2.y = (float)(y2);
            barInfo.m_cEnd2.z = (float)(z2);

            return barInfo;
        }
        /// <summary>
        /// Picks default section names for both columns, each rafter segment and the wind-resisting
        /// columns, and writes them into the ref arguments. Any entry it does not reach keeps the
        /// value the caller set. Each choice finds the first span limit at or above a governing
        /// length and reads the same index from the value tables.
        /// </summary>
        public void GetGJDefaultSect(int iSpanNo, ref string sLeftGJColSectName, ref string sRightGJColSectName,
            ref string[] sLeftGJBeamSectNames, ref sbyte[] chLeftGJBeamDirs, ref string[] sRightGJBeamSectNames, ref sbyte[] chRightGJBeamDirs, ref string sYBColSectName)
        {
            List<CGJSpanInfo> cSpanInfos = m_cGJTemplate.GetSpanInfos();

            // The "symmetric" check decides between two column tables. A column stays symmetric
            // only if it is at least 4 m tall, matches the neighbour's height within 0.1 m, and
            // neither span has a raised bracket or a mezzanine.
            bool bIsLeftSymmetry = true;
            if (m_dLeftColumnHeight < 4.0f)//左柱高度小于4米直接采用单柱图纸
            {
                bIsLeftSymmetry = false;
            }
            // The first span has no left neighbour, so only the last three checks apply to it.
            if (iSpanNo != 0 && Math.Abs(cSpanInfos[(iSpanNo - 1)].m_dRightColumnHeight - this.m_dLeftColumnHeight) > 0.1)
            {//本跨与左一跨也始终单柱图纸
                bIsLeftSymmetry = false;
            }
            if (bIsLeftSymmetry == true)
            {
                if (this.HasBracket())
                {
                    bIsLeftSymmetry = false;
                }
                else if (iSpanNo != 0 && cSpanInfos[(iSpanNo - 1)].HasBracket())
                {
                    bIsLeftSymmetry = false;
                }
                if (this.m_bHasInterLayer)
                {
                    bIsLeftSymmetry = false;
                }
                else if (iSpanNo != 0 && cSpanInfos[(iSpanNo - 1)].m_bHasInterLayer)
                {
                    bIsLeftSymmetry = false;
                }
            }


            bool bIsRightSymmetry = true;
            if (GetRightColumnHeight() < 4.0F)
            {
                bIsRightSymmetry = false;
            }
            // The last span has no right neighbour, so the height and neighbour checks are skipped
            // on that side.
            if (iSpanNo != (cSpanInfos.Count() - 1) && Math.Abs(cSpanInfos[(iSpanNo + 1)].m_dLeftColumnHeight - this.GetRightColumnHeight()) > 0.1)
            {
                bIsRightSymmetry = false;
            }
            if (bIsRightSymmetry == true)
            {
                if (this.HasBracket())
                {
                    bIsRightSymmetry = false;
                }
                else if (iSpanNo != (cSpanInfos.Count() - 1) && cSpanInfos[(iSpanNo + 1)].HasBracket())
                {
                    bIsRightSymmetry = false;
                }
                if (this.m_bHasInterLayer)
                {
                    bIsRightSymmetry = false;
                }
                else if (iSpanNo != (cSpanInfos.Count() - 1) && cSpanInfos[(iSpanNo + 1)].m_bHasInterLayer)
                {
                    bIsRightSymmetry = false;
                }
            }

            // If exactly one side qualifies, both sides are reset to false, so both columns take
            // their names from the same table.
            if (bIsLeftSymmetry && bIsRightSymmetry == false || bIsLeftSymmetry == false && bIsRightSymmetry)
            {
                bIsRightSymmetry = bIsLeftSymmetry = false;
            }


            // Every value table below must have exactly this many entries, because the lookups
            // index them with 0..6.
            int pointsCount = 7;

            // A lookup picks the first index whose limit is at or above the governing length.
            // Anything over 30 m uses the last index, 6. For example, 24 gives index 4 and 12.5
            // gives index 1.
            float[] spanLimit = { 12.0f, 15.0f, 18.0f, 21.0f, 24.0f, 27.0f, 30.0f }; //;设定跨度上限，数组内元素单位为米，如修改务必保证各数组内数组规模相等
            // val1–val5 build the tapered column name H{val1}-{val2}x{val3}x{val4}x{val5}. At
            // index 4 that uses 0.40, 0.80, 0.20, 0.006 and 0.010 before each value goes through
            // TGsGlobal.mTomm.
            float[] val1 = { 0.25f, 0.25f, 0.25f, 0.30f, 0.40f, 0.40f, 0.40f };
            float[] val2 = { 0.45f, 0.45f, 0.50f, 0.65f, 0.80f, 0.80f, 0.90f };
            float[] val3 = { 0.20f, 0.20f, 0.20f, 0.20f, 0.20f, 0.20f, 0.22f };
            float[] val4 = { 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f };
            float[] val5 = { 0.008f, 0.008f, 0.008f, 0.008f, 0.010f, 0.010f, 0.012f };

            // The yb_ tables size the wind-resisting column. Its first dimension grows by 0.05 for
            // each column after the first.
            float[] yb_val1 = { 0.30f, 0.30f, 0.30f, 0.40f, 0.40f, 0.50f, 0.50f }; //抗风柱
            float[] yb_val2 = { 0.18f, 0.18f, 0.18f, 0.18f, 0.18f, 0.18f, 0.18f };
            float[] yb_val3 = { 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f };
            float[] yb_val4 = { 0.008f, 0.008f, 0.008f, 0.008f, 0.008f, 0.008f, 0.008f };

            // val6–val9 give the uniform column name H{val6}x{val7}x{val8}x{val9}. The val*_5
            // tables give the single rafter name used when a side has one segment or none.
            float[] limitSpan2 = { 12.0f, 15.0f, 18.0f, 21.0f, 24.0f, 27.0f, 30.0f };
            float[] val6 = { 0.45f, 0.45f, 0.45f, 0.50f, 0.55f, 0.65f, 0.75f };
            float[] val7 = { 0.25f, 0.25f, 0.25f, 0.25f, 0.30f, 0.30f, 0.35f };
            float[] val8 = { 0.006f, 0.006f, 0.006f, 0.006f, 0.008f, 0.008f, 0.010f };
            float[] val9 = { 0.008f, 0.010f, 0.010f, 0.012f, 0.014f, 0.014f, 0.016f };
            float[] val6_5 = { 0.30f, 0.40f, 0.45f, 0.50f, 0.55f, 1.35f, 0.70f };
            float[] val7_5 = { 0.25f, 0.25f, 0.25f, 0.25f, 0.30f, 0.30f, 0.35f };
            float[] val8_5 = { 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.008f, 0.008f };
            float[] val9_5 = { 0.008f, 0.010f, 0.010f, 0.012f, 0.012f, 0.014f, 0.014f };
            // The governing length for the left column starts as the full span.
            float fSpan = (float)m_dSpanLength;



            // When wind columns carry vertical load, the left column is sized by the distance to
            // the first wind column. With span 24 and intervals {8,8}, it uses 8 instead of 24.
            if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
            {
                fSpan = (float)m_cWindResistingColumnInfo.m_dIntervals[0];
            }

            int jj = -1;
            int jj2 = -1;

            if (bIsLeftSymmetry == true)
            {
                // The default index 6 is kept when no limit is large enough.
                jj = pointsCount - 1;
                for (int j = 0; j < pointsCount; j++)
                {
                    if (fSpan <= spanLimit[j])
                    {
                        jj = j;
                        break;
                    }
                }
                sLeftGJColSectName =
                    "H" + TGsGlobal.mTomm(val1[jj]) + "-" + TGsGlobal.mTomm(val2[jj]) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);

            }
            else
            {
                jj2 = pointsCount - 1;
                for (int j = 0; j < pointsCount; j++)
                {
                    if (fSpan <= limitSpan2[j])
                    {
                        jj2 = j;
                        break;
                    }
                }

                sLeftGJColSectName =
                    "H" + TGsGlobal.mTomm(val6[jj2]) + "x" + TGsGlobal.mTomm(val7[jj2]) + "x" + TGsGlobal.mTomm(val8[jj2]) + "x" + TGsGlobal.mTomm(val9[jj2]);
            }

            // For the right column the governing length is the span minus all the intervals,
            // meaning the distance from the last wind column to the right column: 24 - 16 = 8 in
            // the example above.
            fSpan = (float)m_dSpanLength;
            if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
            {
                for (int j = 0; j < this.m_cWindResistingColumnInfo.Count; j++)
                {
                    fSpan -= (float)m_cWindResistingColumnInfo.m_dIntervals[j];
                }
            }

            if (bIsRightSymmetry)
            {
                jj = pointsCount - 1;
                for (int j = 0; j < pointsCount; j++)
                {
                    if (fSpan <= spanLimit[j])
                    {
                        jj = j;
                        break;
                    }
                }
                sRightGJColSectName =
                    "H" + TGsGlobal.mTomm(val1[jj]) + "-" + TGsGlobal.mTomm(val2[jj]) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);

            }
            else
            {
                jj2 = pointsCount - 1;
                for (int j = 0; j < pointsCount; j++)
                {
                    if (fSpan <= limitSpan2[j])
                    {
                        jj2 = j;
                        break;
                    }
                }

                sRightGJColSectName =
                    "H" + TGsGlobal.mTomm(val6[jj2]) + "x" + TGsGlobal.mTomm(val7[jj2]) + "x" + TGsGlobal.mTomm(val8[jj2]) + "x" + TGsGlobal.mTomm(val9[jj2]);
            }

            // The wind-resisting column name is produced whenever such columns exist, whether or
            // not they carry vertical load.
            if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0)
            {
                // Finds the largest bay the wind columns create, including the gap left after the
                // last one. On the first pass, i == 0 replaces the span-length starting value with
                // the first interval.
                float fMaxSpanLen = (float)this.m_dSpanLength;
                float fTotalWindColLen = (float)this.m_dSpanLength;
                for (int i = 0; i < this.m_cWindResistingColumnInfo.Count; i++)
                {
                    fTotalWindColLen -= (float)m_cWindResistingColumnInfo.m_dIntervals[i];
                    if (i == 0 || fMaxSpanLen < (float)m_cWindResistingColumnInfo.m_dIntervals[i])
                    {
                        fMaxSpanLen = (float)m_cWindResistingColumnInfo.m_dIntervals[i];
                    }
                }
                // With span 24 and intervals {6,9}, the remaining gap is 9, so the largest bay is
                // 9. That gives index 0, and the first dimension becomes yb_val1[0] + 0.05 = 0.35.
                if (fMaxSpanLen < fTotalWindColLen) { fMaxSpanLen = fTotalWindColLen; }
                jj = pointsCount - 1;
                for (int i = 0; i < pointsCount; i++)
                {
                    if (fMaxSpanLen <= spanLimit[i])
                    {
                        jj = i;
                        break;
                    }
                }

                sYBColSectName =
                    "H" + TGsGlobal.mTomm(yb_val1[jj] + 0.05f * (m_cWindResistingColumnInfo.Count - 1)) + "x" + TGsGlobal.mTomm(yb_val2[jj]) + "x" + TGsGlobal.mTomm(yb_val3[jj]) + "x" + TGsGlobal.mTomm(yb_val4[jj]);

            }



            bool bIsSingleSlope = IsSingleSlope();


            // A left rafter with one ratio or none gets a single section name from the val*_5
            // tables, in slot 0.
            if (m_dLeftBeamProjLenRatios.Count <= 1)
            {
                // With vertical-load wind columns this again uses the first interval. Otherwise it
                // uses the full span.
                fSpan = (float)this.m_dSpanLength;
                if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
                {
                    fSpan = (float)m_cWindResistingColumnInfo.m_dIntervals[0];
                }

                jj2 = pointsCount - 1;
                for (int j = 0; j < pointsCount; j++)
                {
                    if (fSpan <= limitSpan2[j])
                    {
                        jj2 = j;
                        break;
                    }
                }
                sLeftGJBeamSectNames[0] =
                    "H" + TGsGlobal.mTomm(val6_5[jj2]) + "x" + TGsGlobal.mTomm(val7_5[jj2]) + "x" + TGsGlobal.mTomm(val8_5[jj2]) + "x" + TGsGlobal.mTomm(val9_5[jj2]);

            }
            else
            {
                // For the left rafter the mode is 0 with no vertical-load wind columns and 1 with
                // them, in both single- and double-slope spans.
                sbyte iYBCol = 0;
                if (bIsSingleSlope)
                {
                    if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
                    {
                        iYBCol = 1;
                    }
                    else
                    {
                        iYBCol = 0;
                    }
                    // A single-slope rafter covers the whole span, so the full span length is
                    // passed.
                    GetSlopBeamDefaultSect((float)m_dLeftSlopeRatio, (float)m_dSpanLength, iYBCol, m_dLeftBeamProjLenRatios, ref sLeftGJBeamSectNames, ref chLeftGJBeamDirs);
                }
                else
                {
                    // Horizontal run from the left column to the ridge when both columns have the
                    // same height: L/(1+sL/sR). With span 24 and both slopes 0.1 this gives 12.
                    // With sL 0.1 and sR 0.2 it gives 16.
                    float fLeftSpan = (float)(m_dSpanLength / (1 + m_dLeftSlopeRatio / GetRightSlopeRatio()));

                    if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
                    {
                        iYBCol = 1;
                    }
                    else
                    {
                        iYBCol = 0;
                    }
                    GetSlopBeamDefaultSect((float)m_dLeftSlopeRatio, fLeftSpan, iYBCol, m_dLeftBeamProjLenRatios, ref sLeftGJBeamSectNames, ref chLeftGJBeamDirs);
                }
            }


            // A single-slope span has no right rafter, so the right names stay as the caller set
            // them.
            if (!bIsSingleSlope)
            {
                // A right rafter with one ratio or none is sized by the span minus all wind
                // intervals. That is the gap next to the right column.
                if (GetRightBeamProjLenRatios().Count <= 1)
                {
                    fSpan = (float)m_dSpanLength;
                    if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
                    {
                        float fTotalWindResistingLen = 0;
                        for (int j = 0; j < this.m_cWindResistingColumnInfo.Count; j++)
                        {
                            fTotalWindResistingLen += (float)m_cWindResistingColumnInfo.m_dIntervals[j];
                        }
                        fSpan -= fTotalWindResistingLen;
                    }

                    jj2 = pointsCount - 1;
                    for (int j = 0; j < pointsCount; j++)
                    {
                        if (fSpan <= limitSpan2[j])
                        {
                            jj2 = j;
                            break;
                        }
                    }
                    sRightGJBeamSectNames[0] =
                        "H" + TGsGlobal.mTomm(val6_5[jj2]) + "x" + TGsGlobal.mTomm(val7_5[jj2]) + "x" + TGsGlobal.mTomm(val8_5[jj2]) + "x" + TGsGlobal.mTomm(val9_5[jj2]);


                }
                else
                {
                    // The right rafter with vertical-load wind columns uses mode 2, which counts
                    // the wind column positions from the right column.
                    sbyte iYBCol = 0;
                    // The right run is what is left of the span after the left run: 24 - 12 = 12
                    // for equal slopes.
                    float fLeftSpan = (float)(m_dSpanLength / (1 + m_dLeftSlopeRatio / GetRightSlopeRatio()));
                    float fRightSpan = (float)m_dSpanLength - fLeftSpan;

                    if (m_bHasWindResistingColumn && this.m_cWindResistingColumnInfo != null && this.m_cWindResistingColumnInfo.Count > 0 && this.m_cWindResistingColumnInfo.m_bTransferVerticalForce)
                    {
                        iYBCol = 2;
                    }
                    else
                    {
                        iYBCol = 0;
                    }
                    GetSlopBeamDefaultSect((float)GetRightSlopeRatio(), fRightSpan, iYBCol, GetRightBeamProjLenRatios(), ref sRightGJBeamSectNames, ref chRightGJBeamDirs);
                }
            }
        }

        /// <summary>
        /// Splits one rafter into groups of segments separated by the wind columns that carry
        /// vertical load, and sizes each group by its clear length through GetASlopBeamDefaultSect.
        /// chYBCol selects the mode: 0 for no such columns, 1 for positions measured from the left
        /// column, 2 for positions measured from the right column.
        /// </summary>
        public void GetSlopBeamDefaultSect(float fSlopRatio, float fSpan, sbyte chYBCol, List<double> dBeamProjLenRatios, ref string[] sGJBeamSectNames, ref sbyte[] chGJBeamDirs)
        {
            // Holds up to 100 positions, so at most 99 ratios can be handled. Ratios {2,6,2} over
            // fSpan 12 give 0, 2.4, 9.6 and 12.
            float[] prjEndPoses = new float[100];//用来存放每段斜梁右端点相对整跨左端点的x坐标
            float dTmp;//当前斜梁段中点相对整跨左端点的x坐标
            int i, j;
            int k1 = 0, k2 = 0;
            float dProjLenSum = 0;
            // The weights are normalised by their sum, as in GetSegmentedBeamSeg, so the last
            // position equals fSpan.
            for (j = 0; j < dBeamProjLenRatios.Count; j++)
            {
                dProjLenSum += (float)dBeamProjLenRatios[j];
            }
            prjEndPoses[0] = 0;
            for (j = 0; j < dBeamProjLenRatios.Count; j++)//斜梁共被分成m_chTotalSegment段，m_chTotalSegment+1个端点
            {
                prjEndPoses[j + 1] = prjEndPoses[j] + fSpan * (float)dBeamProjLenRatios[j] / dProjLenSum;
            }

            if (chYBCol == 0)//斜梁右端不承受抗风柱竖向力
            {

                // With no wind load, all the segments form one group. A single-slope rafter uses
                // its whole length as the clear span, and a double-slope half uses half of fSpan.
                if (IsSingleSlope())
                {
                    GetASlopBeamDefaultSect(fSlopRatio, 0, dBeamProjLenRatios.Count, prjEndPoses, fSpan, ref sGJBeamSectNames, ref chGJBeamDirs);
                }
                else
                { GetASlopBeamDefaultSect(fSlopRatio, 0, dBeamProjLenRatios.Count, prjEndPoses, fSpan * 0.5f, ref sGJBeamSectNames, ref chGJBeamDirs); }
                return;
            }

            // Walks the wind column positions from the left. Each position that falls inside the
            // rafter closes the group that ends before the first segment whose midpoint lies
            // beyond it.
            if (chYBCol == 1)//抗风柱承受竖向力，但斜梁为单坡，取抗风柱最远的那根为边界
            {
                float dHalfColY = 0;
                k1 = k2 = 0;

                // Cleared when a wind column falls beyond fSpan + 0.1. Either way, the last group
                // is then extended to the final segment.
                bool bHasFind = true;
                for (j = 0; j < m_cWindResistingColumnInfo.Count; j++)
                {
                    dHalfColY += (float)m_cWindResistingColumnInfo.m_dIntervals[j];
                    if (dHalfColY < (fSpan + 0.1f))
                    {
                        // Scans from the first unsized segment. The 0.5 factor places dTmp at each
                        // segment's midpoint.
                        for (i = k1; i < dBeamProjLenRatios.Count; i++)
                        {
                            k2 = i;
                            dTmp = (prjEndPoses[i + 1] + prjEndPoses[i]) * 0.5f;

                            if (dHalfColY < dTmp)
                            {
                                // A group is sized only when it holds at least one segment. Its
                                // clear length runs from the group's start position to the wind
                                // column.
                                if (k2 - k1 > 0)
                                {
                                    GetASlopBeamDefaultSect(fSlopRatio, k1, k2,
                                        prjEndPoses, dHalfColY - prjEndPoses[k1], ref sGJBeamSectNames, ref chGJBeamDirs);
                                }
                                k1 = k2;//k1之前的default已经完成，以下确定下面k1到k2x段长度的default
                                break;
                            }//try to get a eual section part
                        }
                        // If no midpoint lay beyond this wind column, i stops at the segment count
                        // while k1 is still below it, so the outer loop stops too.
                        if (i - k1 > 0) { break; }
                    }//整跨长度包含不了全部抗风柱，需要部分考虑
                    else
                    {
                        // A position beyond the rafter is taken back out, so the tail group's
                        // clear length ends at the last wind column that fits.
                        dHalfColY -= (float)m_cWindResistingColumnInfo.m_dIntervals[j];
                        bHasFind = false;
                        k2 = dBeamProjLenRatios.Count;
                        break;
                    } //整跨长度可以包含全场抗风柱，且斜跨共被分为m_chTotalSegment+1个点
                }
                if (bHasFind)
                {
                    k2 = dBeamProjLenRatios.Count;
                }
                // Trace: fSpan 12, ratios {2,6,2}, one interval 7. The midpoints are 1.2, 6, 10.8.
                // Position 7 first lies below 10.8 at segment 2, so segments 0–1 are sized with
                // clear length 7, then segment 2 with 12 - 7 = 5.
                if (k2 - k1 > 0)//形成default-row 3 and 4
                {
                    GetASlopBeamDefaultSect(fSlopRatio, k1, k2, prjEndPoses, fSpan - dHalfColY, ref sGJBeamSectNames, ref chGJBeamDirs);
                }
            }
            else if (chYBCol == 2)//承受抗风柱竖向力,且斜梁为双坡
            {
                //先确定抗风柱受力的长度
                double[] cleanSpans = new double[100];
                // Mode 2 turns the left-based intervals into distances measured from the right
                // column.
                float dSumAllWindColum = 0;
                for (j = 0; j < m_cWindResistingColumnInfo.Count; j++)
                {
                    dSumAllWindColum += (float)m_cWindResistingColumnInfo.m_dIntervals[j];
                }

                // The first entry is the gap between the last wind column and the right column,
                // computed from the full span length, not from fSpan.
                cleanSpans[0] = m_dSpanLength - dSumAllWindColum;
                for (j = 0; j < m_cWindResistingColumnInfo.Count - 1; j++)
                {
                    // The remaining entries are the intervals in reverse order, leaving out the
                    // first one. With span 24 and intervals {5,7,8}, the list is 4, 8, 7, so the
                    // positions from the right are 4, 12, 19.
                    cleanSpans[j + 1] = m_cWindResistingColumnInfo.m_dIntervals[m_cWindResistingColumnInfo.Count - j - 1];
                }

                // From here the walk matches mode 1, but over the reversed distances, since the
                // right rafter's segment 0 sits at the right column.
                float dHalfColY = 0;
                k1 = k2 = 0;

                bool bHasFind = true;
                for (j = 0; j < m_cWindResistingColumnInfo.Count; j++)
                {
                    dHalfColY += (float)cleanSpans[j];
                    if (dHalfColY < (fSpan + 0.1f))
                    {
                        for (i = k1; i < dBeamProjLenRatios.Count; i++)
                        {
                            k2 = i;
                            dTmp = (prjEndPoses[i + 1] + prjEndPoses[i]) * 0.5f;

                            if (dHalfColY < dTmp)
                            {
                                if (k2 - k1 > 0)
                                {
                                    GetASlopBeamDefaultSect(fSlopRatio, k1, k2,
                                        prjEndPoses, dHalfColY - prjEndPoses[k1], ref sGJBeamSectNames, ref chGJBeamDirs);
                                }
                                k1 = k2;//k1之前的default已经完成，以下确定下面k1到k2x段长度的default
                                break;
                            }//try to get a eual section part
                        }
                        if (i - k1 > 0) { break; }
                    }//整跨长度包含不了全部抗风柱，需要部分考虑
                    else
                    {
                        bHasFind = false;
                        dHalfColY -= (float)cleanSpans[j];
                        k2 = dBeamProjLenRatios.Count;
                        break;
                    } //整跨长度可以包含全场抗风柱，且斜跨共被分为m_chTotalSegment+1个点
                }
                if (bHasFind)
                {
                    k2 = dBeamProjLenRatios.Count;
                }
                if (k2 - k1 > 0)//形成default-row 3 and 4
                {
                    GetASlopBeamDefaultSect(fSlopRatio, k1, k2, prjEndPoses, fSpan - dHalfColY, ref sGJBeamSectNames, ref chGJBeamDirs);
                }
            }
        }
        /// <summary>
        /// Writes section names for segments k1 to k2-1, chosen from the table row that matches the
        /// clear span. A single segment gets a uniform name. A longer group gets tapered names at
        /// both ends and uniform names between them.
        /// </summary>
        private void GetASlopBeamDefaultSect(float fSlopRatio, int k1, int k2, float[] fEndPoses, float fCleanSpan, ref string[] sGJBeamSectNames, ref sbyte[] chGJBeamDirs)
        {
            // An empty group writes nothing.
            if (k2 - k1 < 1) { return; }
            int pointsCount = 7;

            float[] spanLimit = { 12.0f, 15.0f, 18.0f, 21.0f, 24.0f, 27.0f, 30.0f };
            float[] val1 = { 0.45f, 0.45f, 0.50f, 0.60f, 0.70f, 0.80f, 0.90f };
            float[] val2 = { 0.30f, 0.30f, 0.35f, 0.50f, 0.60f, 0.70f, 0.75f };
            float[] val3 = { 0.18f, 0.18f, 0.18f, 0.18f, 0.18f, 0.18f, 0.18f };
            float[] val4 = { 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f, 0.006f };
            float[] val5 = { 0.008f, 0.008f, 0.008f, 0.008f, 0.008f, 0.008f, 0.008f };

            // For example, a clear span of 7 gives index 0, where val1 is 0.45 and val2 is 0.30.
            // Anything over 30 uses index 6.
            int jj = pointsCount - 1;
            for (int j = 0; j < pointsCount; j++)
            {
                if (fCleanSpan <= spanLimit[j])
                {
                    jj = j;
                    break;
                }
            }
            if (k2 - k1 == 1)
            {
                sGJBeamSectNames[k1] =
                    "H" + TGsGlobal.mTomm(val1[jj]) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);
            }
            else if (k2 - k1 > 1)
            {
                // The tapered name runs from val2 to val1 (0.30 to 0.45 at index 0). The segments
                // between the two ends use the smaller val2.
                float timeY;
                timeY = (val2[jj]); //梁外宽度1
                float timeYH;
                timeYH = (val1[jj]); //梁外宽度2

                // The group's last segment and first segment get the same tapered name. With two
                // segments there are no middle segments, so both are tapered.
                sGJBeamSectNames[k2 - 1] =
                    "H" + TGsGlobal.mTomm(timeY) + "-" + TGsGlobal.mTomm(timeYH) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);

                sGJBeamSectNames[k1] =
                    "H" + TGsGlobal.mTomm(timeY) + "-" + TGsGlobal.mTomm(timeYH) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);
                // Only the group's first segment is marked with 1. FormBeamBarInfos switches such
                // segments to the edge-beam library.
                chGJBeamDirs[k1] = 1;
                for (int i = k1 + 1; i < k2 - 1; i++)
                {
                    sGJBeamSectNames[i] =
                        "H" + TGsGlobal.mTomm(timeY) + "x" + TGsGlobal.mTomm(val3[jj]) + "x" + TGsGlobal.mTomm(val4[jj]) + "x" + TGsGlobal.mTomm(val5[jj]);
                }
            }
        }
        #endregion

        #region 例子骗也的函数方法
        /// <summary>
        /// Builds every bar of this span. The base point is the origin, and the span is shifted
        /// along x by GetSpanOffset. The default names are filled in first, then overwritten by
        /// GetGJDefaultSect. After that come the columns, the rafters via the ridge intersection,
        /// and the optional parts in a fixed order, each appended to one list.
        /// </summary>
        public List<CGjBarInfo> FormBarInfo()
        {

            CDouble3DPoint basePoint = new CDouble3DPoint(0, 0, 0);
            int iSpanNo = this.GetSpanIndex();


            // Arrays are at least one entry long, because FormBeamBarInfos reads slot 0 even when
            // a ratio list is empty.
            int leftBeamSegCount = m_dLeftBeamProjLenRatios.Count;
            int rightBeamSegCount = m_dRightBeamProjLenRatios.Count;
            if (leftBeamSegCount < 1) { leftBeamSegCount = 1; }
            if (rightBeamSegCount < 1) { rightBeamSegCount = 1; }

            // Fallback names. GetGJDefaultSect replaces those it reaches, so these remain only
            // where it writes nothing, such as the right rafter of a single-slope span.
            string sLeftGJColSectName = "H450x250x6x8";
            string sRightGJColSectName = "H450x250x6x8";

            string[] sLeftGJBeamSectNames = new string[leftBeamSegCount];
            sbyte[] chLeftGJBeamDirs = new sbyte[leftBeamSegCount];
            for (int i = 0; i < leftBeamSegCount; i++)
            {
                sLeftGJBeamSectNames[i] = "H300x250x6x8";
                chLeftGJBeamDirs[i] = 0;
            }

            string[] sRightGJBeamSectNames = new string[rightBeamSegCount];
            sbyte[] chRightGJBeamDirs = new sbyte[rightBeamSegCount];

            for (int i = 0; i < rightBeamSegCount; i++)
            {
                sRightGJBeamSectNames[i] = "H300x250x6x8";
                chRightGJBeamDirs[i] = 0;
            }


            string sYBColSectName = "H300x180x6x8";
            GetGJDefaultSect(iSpanNo, ref sLeftGJColSectName, ref sRightGJColSectName, ref sLeftGJBeamSectNames, ref chLeftGJBeamDirs,
                ref sRightGJBeamSectNames, ref chRightGJBeamDirs, ref sYBColSectName);

            // Each member gets 18 empty load strings. Every member type below uses the same
            // layout.
            string[] sLeftColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            string[] sRightColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            string[] sLeftBeamLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            string[] sRightBeamLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            // The left column's x position comes from the lengths of the earlier spans, or -1 if
            // the span is not found in the template.
            double spanOffset = GetSpanOffset();//门架第一根柱的X坐标
            bool bIsSingleSlope = IsSingleSlope();


            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            CDouble3DPoint leftBeamStart = (CDouble3DPoint)basePoint.Clone();
            leftBeamStart.x += spanOffset;
            // roofVertex starts at the top of the left column. It is where the left rafter begins,
            // not the ridge. The ridge is jiaoDian, computed below.
            CDouble3DPoint roofVertex = (CDouble3DPoint)leftBeamStart.Clone();
            roofVertex.z += m_dLeftColumnHeight;//左柱顶点

            List<CGJSpanInfo> cSpanInfos = m_cGJTemplate.GetSpanInfos();

            // Only the first and last spans get edge-column names. The inner spans use
            // middle-column names and section libraries.
            bool bIsLeftEndSpan = (iSpanNo == 0) ? true : false;
            bool bIsRightEndSpan = (iSpanNo == cSpanInfos.Count - 1) ? true : false;

            string sGJColumnName = (bIsLeftEndSpan) ? "刚架边柱" : "刚架中柱";
            //第一根边柱样本
            CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, leftBeamStart, roofVertex, sGJColumnName, 1);

            if (bar1 != null)
            {
                // Where two spans share a column line, the taller column from the neighbouring
                // span is kept as the real member. This span's shorter one is marked show-only
                // when it is more than 0.001 lower.
                if (iSpanNo != 0 && cSpanInfos[(iSpanNo - 1)].GetRightColumnHeight() > this.m_dLeftColumnHeight + 0.001f) //本参数图号，类型那里均用到这个原理，不能擅动
                {
                    bar1.m_chMemberOnlyShow = 1;
                }
                bar1.m_fMemberAngle = (0.0f);
                if (bIsLeftEndSpan) { bar1.m_sMemberSectLibName = ("焊接变截面H型钢柱"); } else { bar1.m_sMemberSectLibName = ("焊接变截面H型钢中柱"); }
                bar1.m_sMemberSectName = sLeftGJColSectName; bar1.m_sMemberSectName = sLeftGJColSectName;
                bar1.m_sMemberLoads = sLeftColLoads;


                // This repeats the neighbour, bracket and mezzanine checks of GetGJDefaultSect,
                // without its 4 m height limit and without its both-sides rule. A symmetric column
                // has index 3 and index 4 of m_fCondition1 zeroed.
                bool bIsLeftSymmetry = true;//本跨与左一跨对称
                if (iSpanNo != 0 && Math.Abs(cSpanInfos[(iSpanNo - 1)].GetRightColumnHeight() - this.m_dLeftColumnHeight) > 0.1)
                {//本跨与左一跨也始终单柱图纸
                    bIsLeftSymmetry = false;
                }
                if (bIsLeftSymmetry == true)
                {
                    if (this.HasBracket())
                    {
                        bIsLeftSymmetry = false;
                    }
                    else if (iSpanNo != 0 && cSpanInfos[(iSpanNo - 1)].HasBracket())
                    {
                        bIsLeftSymmetry = false;
                    }
                    if (this.m_bHasInterLayer)
                    {
                        bIsLeftSymmetry = false;
                    }
                    else if (iSpanNo != 0 && cSpanInfos[(iSpanNo - 1)].m_bHasInterLayer)
                    {
                        bIsLeftSymmetry = false;
                    }
                }
                if (bIsLeftSymmetry)
                {
                    bar1.m_fCondition1[3] = 0f;
                    bar1.m_fCondition1[4] = 0f;
                }

                barInfos.Add(bar1);
            }

            //第二根边柱样本

            CDouble3DPoint beamEnd = (CDouble3DPoint)basePoint.Clone();
            // beamEnd is the foot of the right column, one span length to the right of the left
            // foot.
            beamEnd.x += spanOffset + this.m_dSpanLength;
            CDouble3DPoint rightColumnTop = (CDouble3DPoint)beamEnd.Clone();
            rightColumnTop.z += GetRightColumnHeight();
            sGJColumnName = (bIsRightEndSpan) ? "刚架边柱" : "刚架中柱";
            bar1 = this.CreateBarInfo(iSpanNo, beamEnd, rightColumnTop, sGJColumnName, 1);
            if (bar1 != null)
            {
                // This mirrors the left side: the right column is show-only when the next span's
                // left column is more than 0.001 taller.
                if (iSpanNo != cSpanInfos.Count - 1 && cSpanInfos[(iSpanNo + 1)].m_dLeftColumnHeight > this.GetRightColumnHeight() + 0.001f) //本参数图号，类型那里均用到这个原理，不能擅动
                {
                    bar1.m_chMemberOnlyShow = 1;
                }
                // The right column is turned 180 degrees relative to the left one.
                bar1.m_fMemberAngle = (180.0f);
                if (bIsRightEndSpan) { bar1.m_sMemberSectLibName = ("焊接变截面H型钢柱"); } else { bar1.m_sMemberSectLibName = ("焊接变截面H型钢中柱"); }
                bar1.m_sMemberSectName = sRightGJColSectName; bar1.m_sMemberSectName = sRightGJColSectName;
                bar1.m_sMemberLoads = sRightColLoads;

                bool bIsRightSymmetry = true;
                if (iSpanNo != cSpanInfos.Count - 1 && Math.Abs(cSpanInfos[(iSpanNo + 1)].m_dLeftColumnHeight - this.GetRightColumnHeight()) > 0.1)
                {
                    bIsRightSymmetry = false;
                }
                if (bIsRightSymmetry == true)
                {
                    if (this.HasBracket())
                    {
                        bIsRightSymmetry = false;
                    }
                    else if (iSpanNo != (cSpanInfos.Count() - 1) && (cSpanInfos[(iSpanNo + 1)].HasBracket()))
                    {
                        bIsRightSymmetry = false;
                    }
                    if (this.m_bHasInterLayer)
                    {
                        bIsRightSymmetry = false;
                    }
                    else if (iSpanNo != (cSpanInfos.Count() - 1) && cSpanInfos[(iSpanNo + 1)].m_bHasInterLayer)
                    {
                        bIsRightSymmetry = false;
                    }
                }
                if (bIsRightSymmetry)
                {
                    bar1.m_fCondition1[3] = 0f;
                    bar1.m_fCondition1[4] = 0f;
                }

                barInfos.Add(bar1);
            }

            // The ridge point stays null if the intersection fails. The wind columns and the
            // skylight are then skipped, because both need it.
            CDouble3DPoint jiaoDian = null;

            if (bIsSingleSlope)
            {
                // For a single slope, the rafter ends at the top of the right column, and that
                // point also stands in for the ridge in the wind column placement.
                jiaoDian = (CDouble3DPoint)rightColumnTop.Clone();
                List<CGjBarInfo> beamBarInfos = FormBeamBarInfos(iSpanNo, roofVertex, jiaoDian, m_dLeftBeamProjLenRatios, sLeftGJBeamSectNames, chLeftGJBeamDirs, sLeftBeamLoads);
                barInfos.AddRange(beamBarInfos);
            }
            else
            {
                //求左右坡梁所在直线的交点
                double rise1 = m_dLeftSlopeRatio * m_dSpanLength;
                // Each roof line is drawn across the whole span from its own column top, so the
                // two lines cross above the span whenever the slopes allow.
                CDouble3DPoint LineAStart = roofVertex;
                CDouble3DPoint LineAEnd = basePoint + new CDouble3DPoint((spanOffset + m_dSpanLength), 0, m_dLeftColumnHeight + rise1);
                rise1 = GetRightSlopeRatio() * m_dSpanLength;
                CDouble3DPoint LineBStart = rightColumnTop;
                // The right line climbs from the right column top toward the left column line.
                // With span 24, heights 6 and slopes 0.1, the lines meet at x offset + 12, z 7.2.
                CDouble3DPoint LineBEnd = basePoint + new CDouble3DPoint(spanOffset, 0, GetRightColumnHeight() + rise1);

                if (GsMaths.Intersection_3DLineLine(LineAStart, LineAEnd, LineBStart, LineBEnd, ref jiaoDian))
                {
                    // A rafter is built only when the ridge is more than 0.0001 away from its
                    // column in x. This also keeps GetSegmentedBeamSeg from throwing on a zero
                    // run.
                    if (Math.Abs(LineAStart.x - jiaoDian.x) > 0.0001)
                    {
                        List<CGjBarInfo> leftBeamBarInfos_0 = FormBeamBarInfos(iSpanNo, LineAStart, jiaoDian, m_dLeftBeamProjLenRatios, sLeftGJBeamSectNames, chLeftGJBeamDirs, sLeftBeamLoads);
                        barInfos.AddRange(leftBeamBarInfos_0);
                    }
                    if (Math.Abs(LineBStart.x - jiaoDian.x) > 0.0001)
                    {
                        // The right rafter runs from the right column toward the ridge, so its
                        // segments are ordered from the right column inward.
                        List<CGjBarInfo> rightBeamBarInfos_0 = FormBeamBarInfos(iSpanNo, LineBStart, jiaoDian, GetRightBeamProjLenRatios(), sRightGJBeamSectNames, chRightGJBeamDirs, sRightBeamLoads);
                        barInfos.AddRange(rightBeamBarInfos_0);
                    }

                }
            }

            // Wind columns are placed against the ridge point: columns past its x take the right
            // column height and right slope.
            if (m_bHasWindResistingColumn && jiaoDian != null)
            {
                string[] sWindResistingColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                List<CGjBarInfo> windResistingColBarInfo = FormWindResistingColumnBarInfos(basePoint, iSpanNo, jiaoDian, spanOffset, sYBColSectName, sWindResistingColLoads);
                if (windResistingColBarInfo.Count > 0)
                {
                    barInfos.AddRange(windResistingColBarInfo);
                }
            }

            // The mezzanine members use fixed section names, not table lookups.
            if (m_bHasInterLayer)
            {
                string sInterLayerColSectName = "H300x200x6x8";
                string sInterLayerBeamSectName = "H200x180x6x8";
                string[] sInterLayerColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                string[] sInterLayerBeamLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

                List<CGjBarInfo> interLayerColBarInfos = new List<CGjBarInfo>();
                List<CGjBarInfo> interLayerBeamBarInfos = new List<CGjBarInfo>();



                // Right-side mezzanine parts start at the right column and walk toward -x.
                double offsetRight = spanOffset + m_dSpanLength;

                switch (m_cInterLayerInfo.m_eStyle)
                {
                    case InterLayerStyle.LeftOnly:
                        interLayerColBarInfos.AddRange(this.FormInterLayersColumnBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerColSectName, sInterLayerColLoads));
                        interLayerBeamBarInfos.AddRange(this.FormInterLayersBeamBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerBeamSectName, sInterLayerBeamLoads, false));
                        break;
                    case InterLayerStyle.RightOnly:
                        interLayerColBarInfos.AddRange(this.FormInterLayersColumnBarInfos(basePoint, iSpanNo, false, offsetRight, sInterLayerColSectName, sInterLayerColLoads));
                        interLayerBeamBarInfos.AddRange(this.FormInterLayersBeamBarInfos(basePoint, iSpanNo, false, offsetRight, sInterLayerBeamSectName, sInterLayerBeamLoads, false));
                        break;
                    case InterLayerStyle.LeftAndRight:
                        interLayerColBarInfos.AddRange(this.FormInterLayersColumnBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerColSectName, sInterLayerColLoads));
                        interLayerColBarInfos.AddRange(this.FormInterLayersColumnBarInfos(basePoint, iSpanNo, false, offsetRight, sInterLayerColSectName, sInterLayerColLoads));
                        interLayerBeamBarInfos.AddRange(this.FormInterLayersBeamBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerBeamSectName, sInterLayerBeamLoads, false));
                        interLayerBeamBarInfos.AddRange(this.FormInterLayersBeamBarInfos(basePoint, iSpanNo, false, offsetRight, sInterLayerBeamSectName, sInterLayerBeamLoads, false));
                        break;
                    // Filled uses only the left data: the left columns plus a left beam chain
                    // closed to the right column, with no right-side columns.
                    case InterLayerStyle.Filled://夹层左右端无柱
                        interLayerColBarInfos.AddRange(this.FormInterLayersColumnBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerColSectName, sInterLayerColLoads));
                        interLayerBeamBarInfos.AddRange(this.FormInterLayersBeamBarInfos(basePoint, iSpanNo, true, spanOffset, sInterLayerBeamSectName, sInterLayerBeamLoads, true));
                        break;
                    default:
                        break;
                }
                barInfos.AddRange(interLayerColBarInfos);
                barInfos.AddRange(interLayerBeamBarInfos);

            }


            // This returns an empty list when neither side is valid, so the Count check only skips
            // an empty AddRange.
            if (m_bHasSuspensionBeam)
            {
                string sSuspensionBeamSectName = "H300x200x6x8";
                string[] sSuspensionBeamLoad = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

                List<CGjBarInfo> suspensionBeamInfos = FormSuspensionBeamBarInfos(basePoint, iSpanNo, spanOffset, sSuspensionBeamSectName, sSuspensionBeamLoad);
                if (suspensionBeamInfos.Count > 0)
                {
                    barInfos.AddRange(suspensionBeamInfos);
                }
            }



            if (m_bHasParapetWallColumn)
            {
                string sParapetWallColName = "H200x180x6x8";
                string[] sParapetWallColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                List<CGjBarInfo> parapetWallColInfos = FormParapetWallColumnBarInfos(basePoint, iSpanNo, spanOffset, sParapetWallColName, sParapetWallColLoads);
                if (parapetWallColInfos.Count > 0)
                {
                    barInfos.AddRange(parapetWallColInfos);
                }
            }
            if (m_bHasSkyLight)
            {
                // The skylight needs a true ridge, so single-slope spans get none even when the
                // flag is set.
                if (jiaoDian != null && !bIsSingleSlope)
                {
                    string skyLightColSectName = "2L63x4,a0";
                    string skyLightUpperChordSectName = "2L63x4,a0";
                    string skyLightBottomChordSectName = "2L63x4,a0";
                    string skyLightWebMemberSectName = "2L63x4,a0";

                    string[] sSkyLightColLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                    string[] sSkyLightUpperChordLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                    string[] sSkyLightBottomChordLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                    string[] sSkyLightWebMemberLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

                    double dSkyLightLen = m_cSkyLightInfo.m_dLength;
                    double dSkyLightHeight = m_cSkyLightInfo.m_dHeight;
                    int iSlopeSegment = m_cSkyLightInfo.m_iSlopeSegment;
                    SkyLightType eSkyLightType = m_cSkyLightInfo.m_eType;

                    // The top point of the skylight sits straight above the ridge, raised by the
                    // skylight height.
                    CDouble3DPoint topPt = new CDouble3DPoint(jiaoDian.x, jiaoDian.y, jiaoDian.z + m_cSkyLightInfo.m_dHeight);

                    // The two skylight columns stand half the skylight length either side of the
                    // ridge, with their feet on each roof slope.
                    CGjBarInfo leftSkyLightColLine = GetSkyLightColumnLines(iSpanNo, m_dLeftSlopeRatio, dSkyLightHeight, -1f * dSkyLightLen / 2.0f, jiaoDian, skyLightColSectName, sSkyLightColLoads);
                    CGjBarInfo rightSkyLightColLine = GetSkyLightColumnLines(iSpanNo, GetRightSlopeRatio(), dSkyLightHeight, dSkyLightLen / 2.0f, jiaoDian, skyLightColSectName, sSkyLightColLoads);

                    List<CGjBarInfo> leftTopChordBars = new List<CGjBarInfo>();
                    List<CGjBarInfo> rightTopChordBars = new List<CGjBarInfo>();
                    List<CGjBarInfo> middleTopChordBars = new List<CGjBarInfo>();
                    List<CGjBarInfo> middleBottomChordBars = new List<CGjBarInfo>();
                    List<CGjBarInfo> webMemberBars_1 = new List<CGjBarInfo>();
                    List<CGjBarInfo> webMemberBars_2 = new List<CGjBarInfo>();
                    // NoSupport adds only two top chords of one segment each, from the column tops
                    // to the top point. The other layouts split their chords into iSlopeSegment
                    // pieces and add web members.
                    switch (eSkyLightType)
                    {
                        case SkyLightType.NoSupport:
                            leftTopChordBars = FormSkyLightChordBarInfos(iSpanNo, leftSkyLightColLine.End(), topPt, 1, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            rightTopChordBars = FormSkyLightChordBarInfos(iSpanNo, rightSkyLightColLine.End(), topPt, 1, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            break;
                        // ThreeRigidDisk adds top chords from the column tops and a second pair of
                        // chords from the column feet, both to the top point. The web members
                        // zig-zag between them starting at each column, and the first vertical is
                        // dropped because it would repeat the column.
                        case SkyLightType.ThreeRigidDisk:
                            leftTopChordBars = FormSkyLightChordBarInfos(iSpanNo, leftSkyLightColLine.End(), topPt, iSlopeSegment, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            middleBottomChordBars = FormSkyLightChordBarInfos(iSpanNo, leftSkyLightColLine.Start(), topPt, iSlopeSegment, skyLightBottomChordSectName, sSkyLightBottomChordLoads);
                            rightTopChordBars = FormSkyLightChordBarInfos(iSpanNo, rightSkyLightColLine.End(), topPt, iSlopeSegment, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            middleTopChordBars = FormSkyLightChordBarInfos(iSpanNo, rightSkyLightColLine.Start(), topPt, iSlopeSegment, skyLightBottomChordSectName, sSkyLightBottomChordLoads);
                            webMemberBars_1 = FormSkyLightWebMemberBarInfos(iSpanNo, false, leftSkyLightColLine.Start(), leftSkyLightColLine.End(), topPt, iSlopeSegment, skyLightWebMemberSectName, sSkyLightWebMemberLoads);
                            webMemberBars_2 = FormSkyLightWebMemberBarInfos(iSpanNo, false, rightSkyLightColLine.Start(), rightSkyLightColLine.End(), topPt, iSlopeSegment, skyLightWebMemberSectName, sSkyLightWebMemberLoads);
                            break;
                        // TwoRigidDisk adds the second pair of chords from the column tops down to
                        // the ridge instead. The webs start at the ridge and work outward, and
                        // only the left call keeps the shared vertical from the ridge to the top
                        // point.
                        case SkyLightType.TwoRigidDisk:
                            leftTopChordBars = FormSkyLightChordBarInfos(iSpanNo, leftSkyLightColLine.End(), topPt, iSlopeSegment, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            middleBottomChordBars = FormSkyLightChordBarInfos(iSpanNo, leftSkyLightColLine.End(), jiaoDian, iSlopeSegment, skyLightBottomChordSectName, sSkyLightBottomChordLoads);

                            rightTopChordBars = FormSkyLightChordBarInfos(iSpanNo, rightSkyLightColLine.End(), topPt, iSlopeSegment, skyLightUpperChordSectName, sSkyLightUpperChordLoads);
                            middleTopChordBars = FormSkyLightChordBarInfos(iSpanNo, rightSkyLightColLine.End(), jiaoDian, iSlopeSegment, skyLightBottomChordSectName, sSkyLightBottomChordLoads);

                            webMemberBars_1 = FormSkyLightWebMemberBarInfos(iSpanNo, true, jiaoDian, topPt, leftSkyLightColLine.End(), iSlopeSegment, skyLightWebMemberSectName, sSkyLightWebMemberLoads);
                            webMemberBars_2 = FormSkyLightWebMemberBarInfos(iSpanNo, false, jiaoDian, topPt, rightSkyLightColLine.End(), iSlopeSegment, skyLightWebMemberSectName, sSkyLightWebMemberLoads);
                            break;
                        default:
                            break;
                    }

                    // Layouts that create no chords or webs leave their lists empty, so adding
                    // them is harmless.
                    barInfos.Add(leftSkyLightColLine);
                    barInfos.Add(rightSkyLightColLine);
                    barInfos.AddRange(leftTopChordBars);
                    barInfos.AddRange(rightTopChordBars);
                    barInfos.AddRange(middleBottomChordBars);
                    barInfos.AddRange(middleTopChordBars);
                    barInfos.AddRange(webMemberBars_1);
                    barInfos.AddRange(webMemberBars_2);
                }
            }

            // Brackets are drawn on both columns, 1 m long and pointing into the span. Each
            // bracket is only added when it has a positive elevation.
            if (HasBracket())
            {
                string sBracketSectName = "牛腿";
                string[] sBracketLoads = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                // This repeats the elevation test from HasBracket, because HasBracket is also true
                // when only the second bracket is raised.
                if (null != m_cBracketInfos[0] && m_cBracketInfos[0].m_dElevation > 0)
                {
                    barInfos.AddRange(this.FormBracketBarInfos(iSpanNo, m_cBracketInfos[0], 1.0f, leftBeamStart, beamEnd, sBracketSectName, sBracketLoads));
                }
                if (HasBracket2())
                {
                    barInfos.AddRange(FormBracketBarInfos(iSpanNo, m_cBracketInfos[1], 1.0f, leftBeamStart, beamEnd, sBracketSectName, sBracketLoads));
                }
            }


            return barInfos;

        }

        //按承受竖向力的抗风柱位置重新划分梁段投影长度比
        public void GetNewBeamProjLenRatios(CDouble3DPoint leftBeamStart, CDouble3DPoint roofVertex, CDouble3DPoint rightBeamStart, ref List<double> newLeftBeamProjLenRatios, ref List<double> newRightBeamProjLenRatios)
        {
            // Throws unless the span has wind columns that carry vertical load, because only those
            // columns split the rafters here.
            if (!m_bHasWindResistingColumn)
            {
                throw new Exception("调用函数有误：单跨信息中不包含抗风柱，无法生成新梁段投影比例");
            }
            if (!m_cWindResistingColumnInfo.m_bTransferVerticalForce)
            {
                throw new Exception("调用函数有误：抗风柱仅传递风荷载，无法生成新梁段投影比例");
            }

            // Merges the wind column positions into the rafter segment end points, then turns the
            // merged gaps back into ratios. The ref lists are replaced only if at least one
            // position was inserted.
            List<double> dDisToLeftColList = m_cWindResistingColumnInfo.m_dIntervals;
            List<double> allBeamEndsProjX = new List<double>();
            // Collects the start x of every left segment, then the ridge x. With a 12 m run and
            // ratios {2,6,2} this gives 0, 2.4, 9.6, 12.
            for (int i = 0; i < m_dLeftBeamProjLenRatios.Count; i++)
            {
                allBeamEndsProjX.Add(GetSegmentedBeamSeg(leftBeamStart, roofVertex, m_dLeftBeamProjLenRatios, i).Start(0).x);
            }
            allBeamEndsProjX.Add(roofVertex.x);
            // Number of left segments. A point inserted left of the ridge adds one.
            int totalBeamEndCount = allBeamEndsProjX.Count - 1;
            if (!IsSingleSlope())
            {
                List<double> rightBeamEndsProjX = new List<double>();
                for (int i = 0; i < m_dRightBeamProjLenRatios.Count; i++)
                {
                    rightBeamEndsProjX.Add(GetSegmentedBeamSeg(rightBeamStart, roofVertex, m_dRightBeamProjLenRatios, i).Start(0).x);
                }
                // The right starts run from the right column inward, so reversing puts the whole
                // list in ascending x. Right side 24, 21.6, 14.4 becomes 14.4, 21.6, 24.
                rightBeamEndsProjX.Reverse();
                allBeamEndsProjX.AddRange(rightBeamEndsProjX);
            }
            double dLeftBaseX = leftBeamStart.x;
            // k is not reset between wind columns, so each search resumes at the gap where the
            // last point was inserted. This relies on the positions increasing.
            int k = 0;
            bool bNoNeedToCalulate = true;
            foreach (double dDisToLeftCol in dDisToLeftColList)
            {
                dLeftBaseX = dLeftBaseX + dDisToLeftCol;
                for (; k < allBeamEndsProjX.Count - 1; k++)
                {
                    // A point is inserted only when it lies more than 0.2 (plus tolerance) inside
                    // an existing gap, so a wind column within 0.2 of a segment end does not split
                    // that segment.
                    if (dLeftBaseX > allBeamEndsProjX[k] + 0.2 + 0.0001 && dLeftBaseX < allBeamEndsProjX[k + 1] - 0.2 - 0.0001)
                    {
                        bNoNeedToCalulate = false;
                        allBeamEndsProjX.Insert(k + 1, dLeftBaseX);
                        // A point right of the ridge goes into the right part of the list without
                        // changing the left segment count.
                        if (dLeftBaseX > roofVertex.x + 0.0001) { break; }
                        totalBeamEndCount = totalBeamEndCount + 1;
                        break;
                    }
                }
                if (dDisToLeftCol > allBeamEndsProjX[allBeamEndsProjX.Count - 1] + 0.0001)
                {
                    break;
                }
            }
            if (bNoNeedToCalulate) return;

            // New ratios are fractions of each side's run, so each new list sums to 1.
            double dSpanWidth = roofVertex.x - leftBeamStart.x;
            newLeftBeamProjLenRatios = new List<double>();
            // Example: one wind column at x 8 gives 0, 2.4, 8, 9.6, 12, so the left ratios become
            // 0.2, 0.467, 0.133 and 0.2.
            for (int i = 0; i <= totalBeamEndCount - 1; i++)
            {
                newLeftBeamProjLenRatios.Add((allBeamEndsProjX[i + 1] - allBeamEndsProjX[i]) / dSpanWidth);
            }

            if (!IsSingleSlope())
            {
                double dSpanWidth2 = rightBeamStart.x - roofVertex.x;
                newRightBeamProjLenRatios = new List<double>();
                // This walks back from the right column to just past the ridge, so the right
                // ratios keep their column-to-ridge order: 0.2, 0.6, 0.2 in the example.
                for (int i = allBeamEndsProjX.Count - 1; i >= totalBeamEndCount + 1; i--)
                {
                    newRightBeamProjLenRatios.Add((allBeamEndsProjX[i] - allBeamEndsProjX[i - 1]) / dSpanWidth2);
                }
            }
        }
        /// <summary>
        /// Adds one bracket bar on each column at the bracket's elevation above the column foot.
        /// Each bar projects bracketLen into the span, and both bars have member type 5.
        /// </summary>
        public List<CGjBarInfo> FormBracketBarInfos(int iSpanNo, CGJBracketInfo bracketInfo, double bracketLen, CDouble3DPoint leftColumnStartPoint, CDouble3DPoint rightColumnStartPoint, string sBracketSectName, string[] sBracketLoads)
        {
            List<CGjBarInfo> barInfos = new List<CGjBarInfo>();

            //CGjBarInfo牛腿信息
            //进行左端处理
            CDouble3DPoint startPoint = (CDouble3DPoint)leftColumnStartPoint.Clone();
            // The elevation is measured from the column foot, not from the top of the column.
            startPoint.z += bracketInfo.m_dElevation;
            CDouble3DPoint endPoint = (CDouble3DPoint)startPoint.Clone();
            endPoint.x += bracketLen;

            CGjBarInfo bar1 = this.CreateBarInfo(iSpanNo, startPoint, endPoint, "钢牛腿", 5);
            bar1.m_fMemberAngle = (0.0f);
            bar1.m_sMemberSectLibName = ("钢牛腿");
            bar1.m_sMemberSectName = sBracketSectName; bar1.m_sMemberSectName = sBracketSectName;
            bar1.m_sMemberLoads = sBracketLoads;

            bar1.m_fCondition2[0] = 0f;
            bar1.m_fCondition2[1] = 0f;
            bar1.m_fCondition2[2] = 0f;
            bar1.m_fCondition2[3] = 0f;
            bar1.m_fCondition2[4] = 0f;
            bar1.m_fCondition2[5] = 0f;
            barInfos.Add(bar1);

            //进行右端处理
            startPoint = (CDouble3DPoint)rightColumnStartPoint.Clone();
            startPoint.z += bracketInfo.m_dElevation;
            endPoint = (CDouble3DPoint)startPoint.Clone();
            // The right bracket points toward -x, so it also extends into the span.
            endPoint.x -= bracketLen;

            bar1 = this.CreateBarInfo(iSpanNo, startPoint, endPoint, "钢牛腿", (sbyte)5);
            bar1.m_fMemberAngle = (0.0f);
            bar1.m_sMemberSectLibName = ("钢牛腿");
            bar1.m_sMemberSectName = sBracketSectName; bar1.m_sMemberSectName = sBracketSectName;
            bar1.m_sMemberLoads = sBracketLoads;

            bar1.m_fCondition2[0] = 0f;
            bar1.m_fCondition2[1] = 0f;
            bar1.m_fCondition2[2] = 0f;
            bar1.m_fCondition2[3] = 0f;
            bar1.m_fCondition2[4] = 0f;
            bar1.m_fCondition2[5] = 0f;
            barInfos.Add(bar1);

            return barInfos;
        }
        #endregion

        /// <summary>
        /// True only when the span has two slopes and the left and right ratio lists, column
        /// heights and slope ratios all match. The heights and slopes must agree within 0.0001.
        /// </summary>
        public bool IsDoubleSlopeSpanAndSymmetry()
        {
            if (IsSingleSlope())
            {
                return false;
            }

            // Lists are compared element by element and in order, so {2,6,2} and {2,6,2.0001}
            // count as different.
            if (!Enumerable.SequenceEqual(m_dLeftBeamProjLenRatios, m_dRightBeamProjLenRatios))
            {
                return false;
            }

            // The right height is read through GetRightColumnHeight, so it follows the current
            // m_bSymmetry value.
            if (Math.Abs(this.GetRightColumnHeight() - this.m_dLeftColumnHeight) > 0.0001)
            {
                return false;
            }

            if (Math.Abs(m_dRightSlopeRatio - m_dLeftSlopeRatio) > 0.0001)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads only the stored flag, which ReadXml sets from the right ratio list.
        /// </summary>
        public bool IsSingleSlope()
        {
            if (m_bSingleSlope) { return true; }
            else { return false; }
        }


        /// <summary>
        /// The second bracket counts only when it exists, is not null, and sits above elevation 0.
        /// </summary>
        public bool HasBracket2()
        {
            if (m_cBracketInfos.Count > 1 && null != m_cBracketInfos[1] && m_cBracketInfos[1].m_dElevation > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when either bracket is raised. It reads index 0 directly, so the bracket list must
        /// hold at least one entry.
        /// </summary>
        public bool HasBracket()
        {



            if (null != m_cBracketInfos[0] && m_cBracketInfos[0].m_dElevation > 0)
            {
                return true;
            }
            return HasBracket2();
        }

        /// <summary>
        /// Counts rafter segments as the left ratio count plus, for double slopes, the right count.
        /// A null list counts as one segment.
        /// </summary>
        public int BeamCount()
        {
            int iCount = 0;
            if (null != m_dLeftBeamProjLenRatios)
            {
                iCount += m_dLeftBeamProjLenRatios.Count;

            }
            else
            {
                iCount++;
            }

            if (!IsSingleSlope())
            {
                if (null != m_dRightBeamProjLenRatios)
                {
                    iCount += m_dRightBeamProjLenRatios.Count;
                }
                else
                {
                    iCount++;
                }
            }
            return iCount;
        }

        #region 配置相关函数方法

        /// <summary>
        /// Creates a child node named after m_sNo and writes every numeric value with three
        /// decimals, so 24 is written as 24.000 and finer precision is rounded away on reload.
        /// </summary>
        public void WriteXml(GsConfig config, XmlElement spansParent)
        {
            XmlElement spanParent = config.GetNewNode(spansParent, this.m_sNo);

            config.AddParam(spanParent, "跨度", string.Format("{0:F3}", this.m_dSpanLength));
            config.AddParam(spanParent, "左柱高度", string.Format("{0:F3}", this.m_dLeftColumnHeight));
            config.AddParam(spanParent, "右柱高度", string.Format("{0:F3}", this.m_dRightColumnHeight));

            string strValue = "";
            // The ratio lists are written as comma-separated values with three decimals, which
            // ReadXml parses back with the same separator.
            strValue = GsNetTools.String.ArrayToString<double>(m_dLeftBeamProjLenRatios, "{0:F3}", ",");
            config.AddParam(spanParent, "左梁各段投影长度比", strValue);
            strValue = GsNetTools.String.ArrayToString<double>(m_dRightBeamProjLenRatios, "{0:F3}", ",");
            config.AddParam(spanParent, "右梁各段投影长度比", strValue);
            config.AddParam(spanParent, "左梁坡度比", string.Format("{0:F3}", this.m_dLeftSlopeRatio));
            config.AddParam(spanParent, "右梁坡度比", string.Format("{0:F3}", this.m_dRightSlopeRatio));

            {
                //牛腿信息列表
                XmlElement bracketListParent = config.GetNewNode(spanParent, "牛腿信息列表");
                // Each bracket writes itself under the list node in list order. ReadXml rebuilds
                // the list in that order from the node's children.
                foreach (CGJBracketInfo cNode in this.m_cBracketInfos)
                {
                    cNode.WriteXml(config, bracketListParent);
                }
            }

            // Each sub-object is written even when its flag is false, together with the flag.
            this.m_cInterLayerInfo.WriteXml(config, spanParent, this.m_bHasInterLayer);
            this.m_cWindResistingColumnInfo.WriteXml(config, spanParent, this.m_bHasWindResistingColumn);
            this.m_cSuspensionBeamInfo.WriteXml(config, spanParent, this.m_bHasSuspensionBeam);
            this.m_cSkyLightInfo.WriteXml(config, spanParent, this.m_bHasSkyLight);
            this.m_cParapetWallColumnInfo.WriteXml(config, spanParent, m_bHasParapetWallColumn);
        }

        #endregion
    }
}

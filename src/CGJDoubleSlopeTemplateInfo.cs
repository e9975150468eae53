/*
 * Describes a double-slope frame of two to four spans and builds a CGJTemplate from it. GetSpanNum
 * takes the span count from the style's enum value, and GetSpanLengthList and
 * GetBeamProjLenRatioss trim the fixed D1–D4 and L1–L4 fields to that count.
 * CreateGJDoubleSlopeTemplate then walks the spans, accumulating column heights as span length
 * times slope ratio, so adjacent spans share a column height. For an odd span count the middle
 * span carries both slopes. For an even count every span is single-slope.
 */
using System;
using System.Collections.Generic;
using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// 钢架人字形模板信息
    /// </summary>
    public class CGJDoubleSlopeTemplateInfo
    {
        /// <summary>
        /// Each member's value equals its span count, and GetSpanNum casts directly, so any new
        /// member's numeric value becomes the span count.
        /// </summary>
        public enum GJDoubleSlopeStyle { SpanTwo = 2, SpanThree = 3, SpanFour = 4 };

        public CGJDoubleSlopeTemplateInfo() { }

        #region 拷贝

        public void Copy(CGJDoubleSlopeTemplateInfo src)
        {
            m_dLeftColumnHeight = src.m_dLeftColumnHeight;
            m_dLeftBeamSlopeRatio = src.m_dLeftBeamSlopeRatio;
            m_dRightColumnHeight = src.m_dRightColumnHeight;
            m_dRightBeamSlopeRatio = src.m_dRightBeamSlopeRatio;
            m_dSpan_D1 = src.m_dSpan_D1;
            m_dSpan_D2 = src.m_dSpan_D2;
            m_dSpan_D3 = src.m_dSpan_D3;
            m_dSpan_D4 = src.m_dSpan_D4;
            // New lists are made so later edits to this object's ratio lists do not reach the
            // source.
            m_dL1BeamProjLenRatios = new List<double>(src.m_dL1BeamProjLenRatios);
            m_dL2BeamProjLenRatios = new List<double>(src.m_dL2BeamProjLenRatios);
            m_dL3BeamProjLenRatios = new List<double>(src.m_dL3BeamProjLenRatios);
            m_dL4BeamProjLenRatios = new List<double>(src.m_dL4BeamProjLenRatios);
            m_bSymmetry = src.m_bSymmetry;
            m_eStyle = src.m_eStyle;
        }

        #endregion

        /// <summary>
        /// Always starts with D1 and D2 and appends D3 and D4 only as the span count reaches them;
        /// SpanThree gives [D1, D2, D3].
        /// </summary>
        public List<double> GetSpanLengthList()
        {
            int iSpanNum = GetSpanNum();
            List<double> spanLengths = new List<double> { m_dSpan_D1, m_dSpan_D2 };
            if (iSpanNum >= 3)
                spanLengths.Add(m_dSpan_D3);
            if (iSpanNum >= 4)
                spanLengths.Add(m_dSpan_D4);
            return spanLengths;
        }

        public List<List<double>> GetBeamProjLenRatioss()
        {
            int iSpanNum = GetSpanNum();
            // The outer list holds the field lists themselves, so span infos built from it share
            // those lists with this object.
            List<List<double>> beamProjLenRatiooss = new List<List<double>> { m_dL1BeamProjLenRatios, m_dL2BeamProjLenRatios };
            if (iSpanNum >= 3)
                beamProjLenRatiooss.Add(m_dL3BeamProjLenRatios);
            if (iSpanNum >= 4)
                beamProjLenRatiooss.Add(m_dL4BeamProjLenRatios);
            return beamProjLenRatiooss;
        }

        public int GetSpanNum()
        {
            return (int)m_eStyle;
        }

        public CGJTemplate CreateGJDoubleSlopeTemplate()
        {
            CGJTemplate gjTemplate = new CGJTemplate();
            List<CGJSpanInfo> spanInfos = gjTemplate.GetSpanInfos();
            // Empties whatever span list the new template starts with, so it holds only the spans
            // built below.
            spanInfos.Clear();
            int iSpanNum = GetSpanNum();
            List<double> spanLengths = GetSpanLengthList();
            List<List<double>> beamProjLenRatioss = GetBeamProjLenRatioss();
            if (iSpanNum % 2 == 1)
            {
                // The middle span's index; with three spans it is 1, leaving one span on each
                // side.
                int iUpperSpanIndex = (int)Math.Floor((double)iSpanNum / 2);
                double dOddLeftColumnHeight = 0;
                double dOddRightColumnHeight = 0;
                double dLeftHeight = this.m_dLeftColumnHeight;
                double dRightHeight = this.m_dRightColumnHeight;
                // Builds the spans left of the middle, rising with the left slope; with height 6,
                // D1 = 12 and slope 0.1, the right height is 7.2, which becomes the next span's
                // left height.
                for (int iLeftIndex = 0; iLeftIndex < iUpperSpanIndex; iLeftIndex++)
                {
                    CGJSpanInfo spanInfo = new CGJSpanInfo(gjTemplate);
                    double dLeftSlopeRatio = this.m_dLeftBeamSlopeRatio;
                    dRightHeight = dLeftHeight + spanLengths[iLeftIndex] * dLeftSlopeRatio;
                    spanInfo.m_dLeftSlopeRatio = dLeftSlopeRatio;
                    spanInfo.m_dLeftColumnHeight = dLeftHeight;
                    spanInfo.m_dRightColumnHeight = dRightHeight;
                    spanInfo.m_dLeftBeamProjLenRatios = beamProjLenRatioss[iLeftIndex];
                    // A single-slope span has no right-hand beam, so its right ratios are just
                    // {0}.
                    spanInfo.m_dRightBeamProjLenRatios = new List<double> { 0 };
                    spanInfo.m_dSpanLength = spanLengths[iLeftIndex];
                    spanInfo.m_bSingleSlope = true;
                    spanInfos.Add(spanInfo);
                    dLeftHeight = dRightHeight;
                }
                // The height reached at the end of the left run becomes the middle span's left
                // column.
                dOddLeftColumnHeight = dRightHeight;
                // Restarts from the right column height to build the right-hand spans moving
                // leftward.
                dRightHeight = this.m_dRightColumnHeight;
                dLeftHeight = dRightHeight;
                List<CGJSpanInfo> tailSapnInfos = new List<CGJSpanInfo>();
                // Runs from the last span down to just after the middle, which with three spans is
                // only index 2; heights rise leftward, so right height 6 with D3 = 12 and slope
                // 0.1 gives a left height of 7.2.
                for (int iRightIndex = spanLengths.Count - 1; iRightIndex > iUpperSpanIndex; iRightIndex--)
                {
                    CGJSpanInfo spanInfo = new CGJSpanInfo(gjTemplate);
                    double dRightSlopeRatio = this.m_dRightBeamSlopeRatio;
                    dLeftHeight = dRightHeight + spanLengths[iRightIndex] * dRightSlopeRatio;
                    // The slope is negated because, read from left to right, these beams descend
                    // toward the right eave.
                    spanInfo.m_dLeftSlopeRatio = -1 * dRightSlopeRatio;
                    spanInfo.m_dLeftColumnHeight = dLeftHeight;
                    spanInfo.m_dRightColumnHeight = dRightHeight;
                    spanInfo.m_dLeftBeamProjLenRatios = beamProjLenRatioss[iRightIndex];
                    spanInfo.m_dRightBeamProjLenRatios = new List<double> { 0 };
                    spanInfo.m_dSpanLength = spanLengths[iRightIndex];
                    spanInfo.m_bSingleSlope = true;
                    tailSapnInfos.Add(spanInfo);
                    dRightHeight = dLeftHeight;
                }
                // The height reached at the inner end of the right run becomes the middle span's
                // right column.
                dOddRightColumnHeight = dLeftHeight;

                CGJSpanInfo unevenSpanInfo = new CGJSpanInfo(gjTemplate);
                unevenSpanInfo.m_dLeftSlopeRatio = this.m_dLeftBeamSlopeRatio;
                unevenSpanInfo.m_dRightSlopeRatio = this.m_dRightBeamSlopeRatio;
                unevenSpanInfo.m_dLeftColumnHeight = dOddLeftColumnHeight;
                unevenSpanInfo.m_dRightColumnHeight = dOddRightColumnHeight;
                List<double> dUnevenBeamProjLenRatios_L = new List<double>();
                List<double> dUnevenBeamProjLenRatios_R = new List<double>();
                // Splits the middle span's ratio list between its two slopes. For an odd count the
                // centre entry is halved and given to both sides: {2, 6, 2} yields a left list of
                // [2, 3] and a right list of [2, 3].
                if (beamProjLenRatioss[iUpperSpanIndex].Count % 2 == 1)
                {
                    int iOddIndex = (int)Math.Floor((double)beamProjLenRatioss[iUpperSpanIndex].Count / 2);
                    for (int iHlafIndice_L = 0; iHlafIndice_L < iOddIndex; iHlafIndice_L++)
                    {
                        dUnevenBeamProjLenRatios_L.Add(beamProjLenRatioss[iUpperSpanIndex][iHlafIndice_L]);
                    }
                    for (int iHlafIndice_R = beamProjLenRatioss[iUpperSpanIndex].Count - 1; iHlafIndice_R > iOddIndex; iHlafIndice_R--)
                    {
                        dUnevenBeamProjLenRatios_R.Add(beamProjLenRatioss[iUpperSpanIndex][iHlafIndice_R]);
                    }
                    double dOddRatio = beamProjLenRatioss[iUpperSpanIndex][iOddIndex] / 2;
                    dUnevenBeamProjLenRatios_L.Add(dOddRatio);
                    dUnevenBeamProjLenRatios_R.Add(dOddRatio);
                }
                else
                {
                    // For an even count the list is cut in half, and the right half is taken from
                    // the right end inward: {1, 2, 3, 4} gives a left list of [1, 2] and a right
                    // list of [4, 3].
                    int iEvenIndex = beamProjLenRatioss[iUpperSpanIndex].Count / 2;
                    for (int iIndx_L = 0; iIndx_L < iEvenIndex; iIndx_L++)
                    {
                        dUnevenBeamProjLenRatios_L.Add(beamProjLenRatioss[iUpperSpanIndex][iIndx_L]);
                    }
                    for (int iIndx_R = beamProjLenRatioss[iUpperSpanIndex].Count - 1; iIndx_R >= iEvenIndex; iIndx_R--)
                    {
                        dUnevenBeamProjLenRatios_R.Add(beamProjLenRatioss[iUpperSpanIndex][iIndx_R]);
                    }
                }
                unevenSpanInfo.m_dLeftBeamProjLenRatios = dUnevenBeamProjLenRatios_L;
                unevenSpanInfo.m_dRightBeamProjLenRatios = dUnevenBeamProjLenRatios_R;
                unevenSpanInfo.m_dSpanLength = spanLengths[iUpperSpanIndex];
                unevenSpanInfo.m_bSingleSlope = false;
                // Inserting at iUpperSpanIndex places the middle span after the left spans built
                // above and before the right-hand spans appended next.
                spanInfos.Insert(iUpperSpanIndex, unevenSpanInfo);
                spanInfos.AddRange(tailSapnInfos);
            }
            else
            {
                double dLeftHeight = this.m_dLeftColumnHeight;
                // This starting value is overwritten on the first pass of the loop.
                double dRightHeight = dLeftHeight;//计算
                for (int iIndex = 0; iIndex < spanLengths.Count; iIndex++)
                {
                    CGJSpanInfo spanInfo = new CGJSpanInfo(gjTemplate);
                    // The first half of the spans use the left slope and the second half the
                    // negated right slope. With four spans of 12 and slopes of 0.1, the heights go
                    // 6, 7.2, 8.4, 7.2, 6.
                    double dentSlopeRatio = iIndex <= spanLengths.Count / 2 - 1 ? this.m_dLeftBeamSlopeRatio : -1 * this.m_dRightBeamSlopeRatio;
                    dRightHeight = dLeftHeight + spanLengths[iIndex] * dentSlopeRatio;
                    spanInfo.m_dLeftSlopeRatio = dentSlopeRatio;
                    spanInfo.m_dLeftColumnHeight = dLeftHeight;
                    spanInfo.m_dRightColumnHeight = dRightHeight;
                    spanInfo.m_dLeftBeamProjLenRatios = beamProjLenRatioss[iIndex];
                    spanInfo.m_dRightBeamProjLenRatios = new List<double> { 0 };
                    spanInfo.m_dSpanLength = spanLengths[iIndex];
                    spanInfo.m_bSingleSlope = true;
                    spanInfos.Add(spanInfo);
                    dLeftHeight = dRightHeight;
                }
            }
            return gjTemplate;
        }

        public double m_dLeftColumnHeight = 6; //左柱高度
        public double m_dLeftBeamSlopeRatio = 0.1; //左梁坡比
        public double m_dRightColumnHeight = 6; //右柱高度
        public double m_dRightBeamSlopeRatio = 0.1; //右梁坡比

        /// <summary>
        /// Only the first GetSpanNum of these lengths are used when building the template.
        /// </summary>
        public double m_dSpan_D1 = 12;
        public double m_dSpan_D2 = 12;
        public double m_dSpan_D3 = 12;
        public double m_dSpan_D4 = 12;

        /// <summary>
        /// Each span defaults to the three entries {2, 6, 2}; an odd count like this makes the
        /// middle-span split halve the centre entry.
        /// </summary>
        public List<double> m_dL1BeamProjLenRatios = new List<double> { 2, 6, 2 }; //区间1梁投影长度比例
        public List<double> m_dL2BeamProjLenRatios = new List<double> { 2, 6, 2 }; //区间2梁投影长度比例
        public List<double> m_dL3BeamProjLenRatios = new List<double> { 2, 6, 2 }; //区间3梁投影长度比例
        public List<double> m_dL4BeamProjLenRatios = new List<double> { 2, 6, 2 }; //区间4梁投影长度比例

        public bool m_bSymmetry = true;
        public GJDoubleSlopeStyle m_eStyle = GJDoubleSlopeStyle.SpanTwo;
    }
}

/*
 * Holds plain data for a gabled frame: frame-wide parts on GabledFrameCreator and per-span
 * geometry in GabledFrameSpanInfo. Nested classes and enums group each part: skylight type with
 * height and length, parapet wall column height, suspension beams at either side, brackets, the
 * inter layer and wind-resisting columns. The fields are public, have no initializers, and no
 * method here computes or checks them, so reference fields stay null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public class GabledFrameCreator: SSTemplate
    {
        public class ParapetWallColumnInfo
        {
            public double m_columnHeight;
        }

        /// <summary>
        /// Says which support the skylight has, going by its own comments: none, three rigid ties
        /// or two rigid ties.
        /// </summary>
        public enum SkyLightType
        {
            NoSupport,      //无支撑
            ThreeRigidDisk, //三道刚性系杆
            TwoRigidDisk,   //两道刚性系杆
        }

        public class SkyLightInfo
        {
            public SkyLightType m_type;
            public double m_height;
            public double m_length;
        }

        //天窗支架悬挂梁
        public class SuspensionBeamInfo
        {
            /// <summary>
            /// A list, unlike the single length and slope ratio beside it.
            /// </summary>
            public List<double> m_height;
            public double m_length;
            public double m_slopeRatio;
        }

        /// <summary>
        /// Private with no accessor in this class, so only GabledFrameCreator's own members can
        /// reach the spans.
        /// </summary>
        private List<GabledFrameSpanInfo> m_spans;

        public SkyLightInfo m_skyLight;
        public ParapetWallColumnInfo m_leftParapetWallColumnInfo;
        public ParapetWallColumnInfo m_rightParapetWallColumnInfo;
        public SuspensionBeamInfo m_leftSuspensionBeamInfo;
        public SuspensionBeamInfo m_rightSuspensionBeamInfo;

        /// <summary>
        /// Builds an object with every field at its default, so the skylight, parapet and
        /// suspension beam references are null.
        /// </summary>
        public GabledFrameCreator() { }
    }

    public class GabledFrameSpanInfo
    {
        //间层：为便于描述，假设间层下缘和屋面斜梁是平行的
        public enum InterLayerStyle
        {
            LeftOnly,       //间层在左侧
            RightOnly,      //间层在右侧
            LeftAndRight,   //间层在左右两侧
            Filled,         //间层为填充(中间没有屋面梁)
        }

        //牛腿(悬臂)
        public class BracketInfo
        {
            public double m_height; //悬臂的高度
        }

        //抗风柱
        public class WindResistingColumnInfo
        {
            public int m_count;                 //个数(不包含两端和中间可能存在的钢架梁柱)
            public bool m_bIntervalIsEqual;     //间距是否相等
            public List<double> m_intervals;    //每根抗风之间的距离
            public bool m_bTransferVerticalForce;   //是否传递竖向力
            public double m_offset;             //向外偏移距离
        }

        //除去共用信息
        public double m_spanLength;
        public bool m_bSingleSlope;
        public bool m_bSymmetry;
        public double m_leftColumnHeight;
        public double m_rightColumnHeight;
        /// <summary>
        /// The brackets, ratio lists, inter layer and wind-resisting column references start null.
        /// </summary>
        public BracketInfo m_leftBracketInfo;
        public BracketInfo m_rightBracketInfo;
        public List<double> m_leftBeamProjLenRatios;
        public List<double> m_rightBeamProjLenRatios;
        public double m_leftSlopeRatio;
        public double m_rightSlopeRatio;

        public class InterLayerInfo
        {
            /// <summary>
            /// The style says which sides the layer has; the left and right heights and interval
            /// lists sit beside the dead and live loads.
            /// </summary>
            public InterLayerStyle m_style;
            public double m_leftHeight;
            public double m_rightHeight;
            public List<double> m_leftIntervals;
            public List<double> m_rightIntervals;
            public double m_deadLoad;
            public double m_liveLoad;
        }

        public InterLayerInfo m_interLayerInfo;

        public WindResistingColumnInfo m_windResistingColumnInfo;
    }
}

namespace PrivoNia
{
    public partial class TGBACol
    {
        //不分组时的L形, T形, 十字形暗柱箍筋避让判断
        public bool OverLapLDensity() { return OverLapLDensity(""); }

        public bool OverLapTDensity() { return OverLapTDensity(""); }

        public bool OverLapXDensity() { return OverLapXDensity(""); }

        //纵筋字段的单元类型(GetCellType)
        public enum eCellType : sbyte
        {
            /// <summary>
            /// These values are the codes GetCellType returns. GetBayWindowDensity tests 9, the
            /// stirrup cell, as a bare literal.
            /// </summary>
            PLUSSTEEL_CELL = 5,     //TPlusSteel
            STEEL_CELL = 8,         //TSteel
            DENSITY_CELL = 9,       //TDensity
            PLUSSTEELS_CELL = 42,   //TPlusSteels
            /// <summary>
            /// The aliases share values with the cell codes, so Column equals STEEL_CELL. A switch
            /// cannot list both as cases.
            /// </summary>
            Column = STEEL_CELL,
            PlusSteelColumn = PLUSSTEEL_CELL,
            AntiSeisColumn = PLUSSTEELS_CELL,
        }

        //暗柱截面形状(type)
        public enum e_ColType
        {
            /// <summary>
            /// ShowAGBACol compares the field type against these values as bare numbers 1 to 5.
            /// </summary>
            Rectangle = 1,  //矩形, 4点
            TypeA = 2,      //L形, 6点
            TypeB = 3,      //T形, 8点
            TypeC = 4,      //十字形, 12点
            TypeZ = 5,      //任意多边形, m_pCorner
        }
    }
}

/*
 * Type codes that continuous beams use for graph types, segment types and table cell types. Codes
 * from different groups can share a value: Beam, BeamSegment2 and PMajorNum are all 3. A code is
 * only meaningful next to the field it is compared with.
 */
namespace PrivoNia
{
    public partial class TContBeam
    {
        //连续梁用到的图素类型(graphtype), 线段类型和表格单元类型(TCell.ctype)
        public static class Type
        {
            public const sbyte Beam = 3;            //主梁 TMajorBeam
            public const sbyte Beam2 = 4;           //次梁 TSecondBeam
            public const sbyte Brick = 11;          //砖墙 TBrickWall
            /// <summary>
            /// The continuous-beam code is taken from EGraphType, and the cell codes from CellType,
            /// so these values follow those definitions.
            /// </summary>
            public const sbyte BeamCont = (sbyte)EGraphType.gt_ContBeam;
            public const sbyte BeamSegment2 = 3;    //弧梁段 TCBeamSeg
            public const sbyte Asc = CellType.cString;
            public const sbyte PDouWord = CellType.CompString;  //截面 b×h
            public const sbyte PSteel = CellType.Steel;
            /// <summary>
            /// The beam-number cell codes here are fixed literals, separate from the CellType-based
            /// ones above.
            /// </summary>
            public const sbyte PMajorNum = 3;       //主梁号
            public const sbyte PSecondNum = 14;     //次梁号
            public const sbyte PJKZNO = 20;         //JK主梁号
            public const sbyte PJKCLNo = 21;        //JK次梁号
            public const sbyte PWBeamNO = 22;       //W主梁号
            public const sbyte PWCLNo = 23;         //W次梁号
        }
    }
}

/*
 * Cell-type codes that GetCellType returns. Two of them are cast from TCELL_TYPE, so their values
 * follow that enum. A nested class and an enum expose the steel codes again.
 */
using PrivoNia.Data.GsGlobal;

namespace PrivoNia
{
    public partial class TCell
    {
        //GetCellType()的取值(ctype)
        public const sbyte cellIString = 1;             //TInteger
        public const sbyte cellMDYJString = 4;          //TBranchNum
        public const sbyte cellXXJGString = 5;          //TPlusSteel
        public const sbyte cellWSECTString = 7;         //TWSect
        public const sbyte cellSTEELString = 8;         //TSteel
        public const sbyte cellTWOROWSTEELString = 16;  //TTwoRowSteel
        /// <summary>
        /// The sbyte casts keep these codes equal to the TCELL_TYPE values.
        /// </summary>
        public const sbyte cellPLUSTWOROWSTRING = (sbyte)TCELL_TYPE.JIA_PAI2;    //TPlusTwoRow
        public const sbyte cellPLUSTHREEROWString = (sbyte)TCELL_TYPE.JIA_PAI4;  //TPlusThreeRow

        public static class CELL_CONTENT_TYPE
        {
            /// <summary>
            /// Equal to cellSTEELString, which is 8, the same value as CELL_SINGLESTEEL.
            /// </summary>
            public const sbyte STEEL = cellSTEELString;
        }

        public enum CELLTYPE : sbyte
        {
            CELL_SINGLESTEEL = 8,       //TSteel
            CELL_DENSITYTSTEEL = 9,     //TDensity
        }
    }
}

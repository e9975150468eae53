/*
 * Gives partial struct TParameter its EIndex cell-type codes, stored as sbyte.
 */
namespace PrivoNia
{
    public partial struct TParameter
    {
        //各参数字段的单元类型(GetCellType)
        public enum EIndex : sbyte
        {
            STEEL = 8,      //Steel
            DENSITY = 9,    //Density
        }
    }
}

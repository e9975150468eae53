/*
 * Adds an overload of the range check that passes 0.0 as the third argument.
 */
namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel
    {
        //下限为0的闭区间判断
        private bool ValueInRange(double value, double maxValue)
        {
            return ValueInRange(value, maxValue, 0.0);
        }
    }
}

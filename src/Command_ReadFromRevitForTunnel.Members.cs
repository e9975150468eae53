/*
 * Decides whether a column runs beyond its standard storey, mixing a bottom elevation in feet with
 * a top and storey values in metres.
 */
namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel
    {
        //构件是否越出标准层: 自底标高(英尺)至顶标高(米)的长度超过层高0.5米以上, 或顶高出层顶0.5米以上
        private bool ColumnIsEight(float fLayerHeight, double dBottomElevation, float fLayerTopZ, double dTopZ)
        {
            double dBottomZ = Utils.FeetTom(dBottomElevation);
            // For a 3 m storey with its bottom at 0 ft and its top at 3.6 m, the length is 3.6 m,
            // which exceeds 3.5, so the result is true.
            return dTopZ - dBottomZ > fLayerHeight + 0.5 || dTopZ - fLayerTopZ > 0.5;
        }
    }
}

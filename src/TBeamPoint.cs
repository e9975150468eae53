/*
 * Holds three short fields, so each value ranges from -32768 to 32767.
 */
namespace PrivoNia
{
    public struct TBeamPoint
    {
        public short fgeolayer;

        public short tgeolayer;

        public short number;
    }
}

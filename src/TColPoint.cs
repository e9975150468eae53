/*
 * Has the same three short fields as TBeamPoint, plus a short type field.
 */
namespace PrivoNia
{
    public struct TColPoint
    {
        public short fgeolayer;

        public short tgeolayer;

        public short number;

        public short type;
    }
}

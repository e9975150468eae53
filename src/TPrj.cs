/*
 * Holds eight independent bool flags with a Mod prefix, all false by default.
 */
namespace PrivoNia
{
    public struct TPrj
    {
        public bool ModDSN;

        public bool ModWD;

        public bool ModCT;

        public bool ModBT;

        public bool ModWCP;

        public bool ModDD;

        public bool ModFOD;

        public bool ModNT;
    }
}

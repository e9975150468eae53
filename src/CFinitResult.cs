/*
 * Groups eight float values into one struct, which is copied whole on assignment and reads as all
 * zeros by default.
 */
namespace PrivoNia
{
    public struct CFinitResult
    {
        public float fFlex;

        public float fMx;

        public float fMy;

        public float fVx;

        public float fVy;

        public float fAsx;

        public float fAsy;

        public float fKw;
    }
}

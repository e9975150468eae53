/*
 * Holds nine string paths and names; each is null until set, because a struct's default leaves
 * strings null.
 */
namespace PrivoNia
{
    public struct TPath
    {
        public string Lzbx;

        public string Lzdl;

        public string Splot;

        public string FileName;

        public string Back;

        public string szExePath;

        public string szFLib;

        public string Found;

        public string Result;
    }
}

/*
 * Holds fixed integer, sbyte and float constants in one stateless class that is never instantiated
 * for data. Callers refer to them by name instead of using bare literals.
 */
namespace PrivoNia {
    public class TWGraphConstants {
        /// <summary>
        /// As const members, these values are compiled into each referencing assembly, so a change
        /// here needs callers rebuilt too.
        /// </summary>
        public const int MAXCOLNUMFORBEAR = 2000;
        public const sbyte CT_SINGLECOL = 1;
        public const sbyte CT_FINIT = 2;
        /// <summary>
        /// COMPSTD, COMPBASIC and COMPQUASI are distinct codes from 1 to 3.
        /// </summary>
        public const sbyte COMPSTD = 1;
        public const sbyte COMPBASIC = 2;
        public const sbyte COMPQUASI = 3;
        public const int MAXSTRLINENUM = 7;
        public const int MAXLINEBRANCHNUM = 250;
        public const int MAX_AXISGROUP_NUM = 30;
        public const int MAX_AXISNO_NUM = 1000;
        public const int BARSECTNUM = 5;
        public const int EDGENUM = 15;
        public const int MAXNUMINNER = 300;
        public const int MAXPLUSSTEELNUM = 10;
        public const int MAXWORKNUM = 200;
        public const int MAXCRANENUM = 100;
        public const int CT_LISTNUM = 24;
        public const int MAXNUMCORNER = 250;
        public const float TWOER = 1E-2f;
        public const int NUMBSD = 11;
        public const int MAXCROSS = 100;
        public const int PS_SOLID = 1;
        public const int GS_THIN = 1;
        /// <summary>
        /// The GS_ codes run from 1 to 5 in the order they are listed.
        /// </summary>
        public const int GS_MIDTHICK = 2;
        public const int GS_MIDTHICK1 = 3;
        public const int GS_MIDTHICK2 = 4;
        public const int GS_THICK = 5;
        public const int MAXINTERNUM = 200;
        public const float MMRATIO = 1000.0f;
        public const int MAX_PAGE_NUM = 45;
        public const int MAX_PATH = 255;
    }
}

/*
 * Collects layout sizes: three float heights at the top level (CTTitleh, cellh, NTTitleh) and
 * eight nested width structs. Several nested structs pair a float array, w or width, with an sbyte
 * numcell. Nothing here keeps numcell equal to the array length, and numcell can be at most 127.
 * The arrays are null until assigned, and copying TWidth shares them rather than duplicating them.
 */
namespace PrivoNia
{
    public struct TWidth
    {
        public float CTTitleh;

        public float cellh;

        public TWidth.TCTWidth CTWidth;

        public TWidth.TCT11G101Width CT11G101Width;

        public TWidth.TLLBT11G101Width LLBT11G101Width;

        public TWidth.TBTWidth BTWidth;

        public TWidth.TDDWidth DDWidth;

        public TWidth.TCDWidth CDWidth;

        public float NTTitleh;

        public TWidth.TNTWidth NTWidth;

        public TWidth.TNFDDWidth NFDDWidth;

        /// <summary>
        /// Holds only numcell, with no array of widths, unlike TCTWidth.
        /// </summary>
        public struct TBTWidth
        {
            public sbyte numcell;
        }

        /// <summary>
        /// Has the same fields as TDDWidth but is a separate type, so values must be copied field
        /// by field between them.
        /// </summary>
        public struct TCDWidth
        {
            public float DDTitlew;

            public float acolnumber;

            public float heigh;

            public float steel;

            public float density;

            public float sect;

            public float width;

            public sbyte numcell;
        }

        /// <summary>
        /// Has a CTTitleh of its own, separate from TWidth.CTTitleh; setting one does not change
        /// the other.
        /// </summary>
        public struct TCT11G101Width
        {
            public float CTTitleh;

            public sbyte numcell;

            public float[] w;
        }

        public struct TCTWidth
        {
            public sbyte numcell;

            public float[] w;
        }

        public struct TDDWidth
        {
            public float DDTitlew;

            public float acolnumber;

            public float heigh;

            public float steel;

            public float density;

            public float sect;

            public float width;

            public sbyte numcell;
        }

        /// <summary>
        /// Uses BTTitleh where TCT11G101Width has CTTitleh, and otherwise has the same shape.
        /// </summary>
        public struct TLLBT11G101Width
        {
            public float BTTitleh;

            public sbyte numcell;

            public float[] w;
        }

        /// <summary>
        /// Its array is named width rather than w, and it sits beside the scalar fields piletype,
        /// wd, steel and sect.
        /// </summary>
        public struct TNFDDWidth
        {
            public float DDTitlew;

            public float piletype;

            public float wd;

            public float steel;

            public float sect;

            public float[] width;

            public sbyte numcell;
        }

        /// <summary>
        /// Mixes the scalar fields width, DDTitlew, jcnumber, wd and sect with a separate w array.
        /// </summary>
        public struct TNTWidth
        {
            public float width;

            public float DDTitlew;

            public float jcnumber;

            public float wd;

            public float sect;

            public sbyte numcell;

            public float[] w;
        }
    }
}

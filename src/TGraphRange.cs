/*
 * Groups three nested structs with the same layout: a short proportion plus minimum and maximum x
 * and y sizes as floats. Every member is a struct, so a copy of TGraphRange carries independent
 * copies of all three.
 */
namespace PrivoNia
{
    public struct TGraphRange
    {
        public TGraphRange.TWorkDraw WorkDraw;

        public TGraphRange.TWCP WCP;

        public TGraphRange.TDD DD;

        /// <summary>
        /// TDD, TWCP and TWorkDraw are distinct types even though their fields are identical, so
        /// one cannot be assigned to another without copying field by field.
        /// </summary>
        public struct TDD
        {
            public short proportion;

            public float x_minsize;

            public float y_minsize;

            public float x_maxsize;

            public float y_maxsize;
        }

        public struct TWCP
        {
            public short proportion;

            public float x_minsize;

            public float y_minsize;

            public float x_maxsize;

            public float y_maxsize;
        }

        public struct TWorkDraw
        {
            public short proportion;

            public float x_minsize;

            public float y_minsize;

            public float x_maxsize;

            public float y_maxsize;
        }
    }
}

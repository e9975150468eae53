/*
 * Holds one section as an angle, a material byte, a section type byte and ten float dimensions.
 */
namespace PrivoNia
{
    public struct GsSectData
    {
        public float fAngle;

        public byte chMaterialType;

        /// <summary>
        /// As a byte, this field only takes values from 0 to 255.
        /// </summary>
        public byte chSectType;

        public float fB;

        public float fH;

        public float fU;

        public float fT;

        public float fD;

        public float fF;

        public float fU1;

        public float fT1;

        public float fD1;

        public float fF1;
    }
}

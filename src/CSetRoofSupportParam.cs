/*
 * Plain holder for roof-support settings, with no behaviour of its own. It has a position-type
 * selector and three groups of lengths whose suffixes match type values 0, 1 and 2. It also has a
 * list of support intervals, the support's material and section names, and a tie-bar switch with
 * its own material, section and length. Whatever reads it decides which group applies.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using CyriLin;

namespace PrivoNia
{
    public class CSetRoofSupportParam
    {
        public sbyte chSupportPosType = 0;
        public float fL1ForType0 = 0.1f;
        public float fL2ForType0 = 0.2f;
        public float fL3ForType0 = 0.2f;

        public int iSupportNum = 2;
        public float fL1ForType1 = 0.1f;
        public float fL2ForType1 = 0.2f;
        public float fL3ForType1 = 0.2f;
        public float fL4ForType1 = 0.4f;

        public float fL1ForType2 = 0.1f;
        public float fL2ForType2 = 0.2f;
        public float fL4ForType2 = 0.4f;

        /// <summary>
        /// Field initializers run per instance, so each object gets its own list, starting as two
        /// intervals of 3.0; editing one object's list never changes another's.
        /// </summary>
        public System.Collections.Generic.List<double> dSupportIntervals = new List<double>(new double[] { 3.0, 3.0 });

        public string sSupportMatName = "Q235";
        public string sSupportSectLibName = "圆钢";
        public string sSupportSectName = "D20";

        public bool bSetTieBar = true;
        public string sTieBarMatName = "Q235";
        public string sTieBarSectLibName = "热轧无缝钢管";
        public string sTieBarSectName = "D114X5.0";
        public float fL5 = 0.1f;
    }
}

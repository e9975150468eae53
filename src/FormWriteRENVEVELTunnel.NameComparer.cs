/*
 * Orders Revit elements by treating each as a Level and comparing their elevations, so a sort with
 * this comparer puts lower levels first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

// Revit using
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        // Classes -------------------------------------------------------------
        #region - Classses - 

        public class NameComparer : IComparer<Autodesk.Revit.DB.Element>
        {
            /// <summary>
            /// Both arguments must be Level instances, because the as casts below give null for
            /// anything else and reading Elevation then throws.
            /// </summary>
            public int Compare(Autodesk.Revit.DB.Element x, Autodesk.Revit.DB.Element y)
            {
                Autodesk.Revit.DB.Level A = x as Autodesk.Revit.DB.Level;
                Autodesk.Revit.DB.Level B = y as Autodesk.Revit.DB.Level;

                // Sorts in ascending order: for elevations 3.0 and 6.0 the result is negative, so
                // the level at 3.0 comes first.
                return A.Elevation.CompareTo(B.Elevation);
            }
        }
        
        #endregion
    }
}

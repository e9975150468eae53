/*
 * Provides Revit selection filters that limit interactive picking to floors, beams, columns, walls
 * whose type name lacks 砖墙, walls whose type name has it, or a switchable mix of these. Each
 * AllowElement compares the exact runtime type with Floor, FamilyInstance or Wall, and beams and
 * columns are told apart by StructuralType. Every AllowReference returns false, so a pick can
 * never be accepted as a face, edge or point reference, only as a whole element.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Linq;


namespace PrivoNia
{
    #region Filter Class
    public class TSlabSelectionFilter : ISelectionFilter
    {
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            // Exact type equality, not an is-check: an object of a class derived from Floor would
            // be rejected.
            if(ele.GetType() == typeof(Floor))
            {
                return true;
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }

    public class TBeamSelectionFilter : ISelectionFilter
    {
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            if (ele.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance fi = (FamilyInstance)ele;
                // Only StructuralType.Beam passes; a brace or any other framing type is rejected.
                if(fi.StructuralType == StructuralType.Beam)
                {
                    return true;
                }
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }

    public class TColSelectionFilter : ISelectionFilter
    {
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            if (ele.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance fi = (FamilyInstance)ele;
                if (fi.StructuralType == StructuralType.Column)
                {
                    return true;
                }
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }

    public class TWallSelectionFilter : ISelectionFilter
    {
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            if (ele.GetType() == typeof(Wall))
            {
                Wall wall = (Wall)ele;
                // Contains is an ordinal, case-sensitive substring test on the wall type name; any
                // name holding 砖墙 anywhere is rejected here.
                if (wall.WallType.Name.Contains("砖墙"))
                {
                    return false;
                }
                else return true;
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }

    public class TBrickSelectionFilter : ISelectionFilter
    {
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            if (ele.GetType() == typeof(Wall))
            {
                Wall wall = (Wall)ele;
                // Exact complement of TWallSelectionFilter for walls: between the two filters
                // every Wall is accepted by exactly one.
                if (wall.WallType.Name.Contains("砖墙"))
                {
                    return true;
                }
                else return false;
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }

    public class TGraphSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Public flags, all true by default, switch each kind of element on; with all five set to
        /// false, AllowElement rejects everything.
        /// </summary>
        public bool m_bSlab = true;
        public bool m_bBeam = true;
        public bool m_bWall = true;
        public bool m_bCol = true;
        public bool m_bBrick = true;
        #region Interface Implementation
        public bool AllowElement(Element ele)
        {
            if(m_bSlab)
            {
                if (ele.GetType() == typeof(Floor))
                {
                    return true;
                }
            }
            // Any FamilyInstance that reaches this block gets its final answer here and never
            // reaches the wall checks. For example, with m_bBeam true and m_bCol false, a column
            // instance returns false at the end of this block.
            if(m_bBeam || m_bCol)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    if (m_bBeam)
                    {
                        if (fi.StructuralType == StructuralType.Beam)
                        {
                            return true;
                        }
                    }
                    if (m_bCol)
                    {
                        if (fi.StructuralType == StructuralType.Column)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            if(m_bWall || m_bBrick)
            {
                if (ele.GetType() == typeof(Wall))
                {
                    Wall wall = (Wall)ele;
                    // With both wall flags true every wall passes; with only m_bBrick true, a wall
                    // whose type name lacks 砖墙 falls through to false.
                    if(m_bBrick)
                    {
                        if (wall.WallType.Name.Contains("砖墙"))
                        {
                            return true;
                        }
                    }
                    if (m_bWall)
                    {
                        if (!wall.WallType.Name.Contains("砖墙"))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            
            // Reached by elements of any other type, or by elements whose type flags are all
            // switched off.
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
        #endregion
    }
    #endregion
}

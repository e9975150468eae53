using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup
    {
        #region **********************************分拆柱、梁、墙、板为预制构件
        /// <summary>
        /// Splits each column in the window into a precast column of familySymbol; old precast
        /// columns of the column are deleted first, as for a single pick.
        /// </summary>
        public void RectPartCol(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, bool bEndOnRight, float fDistToEnd, float fTopHeigh, FamilySymbol familySymbol)
        {
            RectPartMembers(m_pColHead, null, "预制柱", x1, y1, x2, y2, bRectCross, uplevel, bEndOnRight, fDistToEnd, fTopHeigh, familySymbol);
        }

        public void PartColForElement(IList<Element> eList, bool bEndOnRight, float fDistToEnd, float fTopHeigh, FamilySymbol familySymbol)
        {
            foreach (Element e in eList)
                PartAMember(GetColNodeForEle(e), null, "预制柱", bEndOnRight, fDistToEnd, fTopHeigh, familySymbol);
        }

        /// <summary>
        /// Only straight beams (TLineBeam) are split; the precast beam starts fDistToEnd from the
        /// chosen end.
        /// </summary>
        public void RectPartBeam(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, bool bEndOnRight, float fDistToEnd, FamilySymbol familySymbol)
        {
            RectPartMembers(m_pBeamHead, typeof(TLineBeam), "预制梁", x1, y1, x2, y2, bRectCross, uplevel, bEndOnRight, fDistToEnd, 0f, familySymbol);
        }

        public void PartBeamForElement(IList<Element> eList, bool bEndOnRight, float fDistToEnd, float fPreDist, FamilySymbol familySymbol)
        {
            foreach (Element e in eList)
                PartAMember(GetBeamNodeForEle(e), typeof(TLineBeam), "预制梁", bEndOnRight, fDistToEnd, fPreDist, familySymbol);
        }

        /// <summary>
        /// Only straight walls (TLineWall) are split.
        /// </summary>
        public void RectPartWall(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, bool bEndOnRight, float fDistToEnd, float fTopHeigh, FamilySymbol familySymbol)
        {
            RectPartMembers(m_pWallHead, typeof(TLineWall), "预制墙", x1, y1, x2, y2, bRectCross, uplevel, bEndOnRight, fDistToEnd, fTopHeigh, familySymbol);
        }

        public void PartWallForElement(IList<Element> eList, bool bEndOnRight, float fDistToEnd, float fTopHeigh, FamilySymbol familySymbol)
        {
            foreach (Element e in eList)
                PartAMember(GetWallNodeForEle(e), typeof(TLineWall), "预制墙", bEndOnRight, fDistToEnd, fTopHeigh, familySymbol);
        }

        /// <summary>
        /// Lays composite bottom panels (叠合底板) of familySymbol in each slab in the window.
        /// </summary>
        public void RectPartPrecast(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, bool bDirect, float fSupportWide, float fPreDist, FamilySymbol familySymbol)
        {
            RectPartMembers(m_pSlabHead, null, "叠合底板", x1, y1, x2, y2, bRectCross, uplevel, bDirect, fSupportWide, fPreDist, familySymbol);
        }

        public void PartPrecastForElement(IList<Element> eList, bool bDirect, float fSupportWide, float fPreDist, FamilySymbol familySymbol)
        {
            foreach (Element e in eList)
                PartAMember(GetSlabNodeForEle(e), null, "叠合底板", bDirect, fSupportWide, fPreDist, familySymbol);
        }

        /// <summary>
        /// Lays bottom panels of the default GS-叠合底板 type in every slab of uplevel that holds
        /// none yet, split in direction bDirect with the support width and gap of TElePartSlab.
        /// Called once per direction, the second call covers the slabs the first could not split.
        /// </summary>
        public void AutoAddPrecastSlab(Level uplevel, bool bDirect)
        {
            if (m_pSlabHead == null || m_pSlabHead.First == null)
                return;
            FamilySymbol familySymbol = GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, "GS-叠合底板", "GS-叠合底板");
            if (familySymbol == null)
                return;
            List<float[]> pPanels = new List<float[]>();
            double dx = 0.0, dy = 0.0, dz = 0.0;
            foreach (FamilyInstance fi in PrecastSlabsOnLevel(uplevel))
            {
                // The panel's box centre lies inside the slab it was laid in.
                if (GetAFamilyInstancePos(fi, ref dx, ref dy, ref dz))
                {
                    float x = 0f, y = 0f;
                    DeviceToUser(ref x, ref y, dx, dy);
                    pPanels.Add(new float[] { x, y });
                }
            }
            TLinkedListNode<TGraph> t = m_pSlabHead.First;
            do
            {
                TGraph g = t.Value;
                if (g.IsLayerGraph(uplevel) && !pPanels.Exists(p => g.OnGraph(p[0], p[1])))
                    g.PartPrecast(bDirect, TElePartSlab.m_fSupportWide, TElePartSlab.m_fPreDist, familySymbol);
                t = t.Next;
            }
            while (t != null);
        }

        /// <summary>
        /// Deletes every bottom panel (family name containing 叠合底板) placed on uplevel.
        /// </summary>
        public void DelAllPrecastSlab(Level uplevel)
        {
            foreach (FamilyInstance fi in PrecastSlabsOnLevel(uplevel))
                m_activeUIDocument.Document.Delete(fi.Id);
        }

        private List<FamilyInstance> PrecastSlabsOnLevel(Level uplevel)
        {
            List<FamilyInstance> pList = new List<FamilyInstance>();
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            foreach (Element e in collector.ToElements())
            {
                FamilyInstance fi = e as FamilyInstance;
                if (fi != null && fi.LevelId == uplevel.Id && fi.Symbol.Family.Name.Contains("叠合底板"))
                    pList.Add(fi);
            }
            return pList;
        }

        private void RectPartMembers(TLinkedList<TGraph> pHead, Type onlyType, string sName, float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel,
            bool bDirect, float fDist, float fHeigh, FamilySymbol familySymbol)
        {
            if (pHead == null || pHead.First == null)
                return;
            TLinkedListNode<TGraph> t = pHead.First;
            do
            {
                if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross))
                    PartAMember(t, onlyType, sName, bDirect, fDist, fHeigh, familySymbol);
                t = t.Next;
            }
            while (t != null);
        }

        /// <summary>
        /// Deletes the precast instances named sName of one member, then places new ones; a
        /// member whose type is not onlyType (when given) is left alone.
        /// </summary>
        private bool PartAMember(TLinkedListNode<TGraph> t, Type onlyType, string sName, bool bDirect, float fDist, float fHeigh, FamilySymbol familySymbol)
        {
            if (t == null || (onlyType != null && t.Value.GetType() != onlyType))
                return false;
            FilteredElementCollector info = new FilteredElementCollector(m_activeUIDocument.Document);
            info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            DelFamilyInstance(info, t.Value, sName);
            if (t.Value is TO)
                return ((TO)t.Value).PartPrecast1(bDirect, fDist, fHeigh, familySymbol);
            if (t.Value is TLineWall)
                return ((TLineWall)t.Value).PartPrecast1(bDirect, fDist, fHeigh, familySymbol);
            return t.Value.PartPrecast(bDirect, fDist, fHeigh, familySymbol);
        }
        #endregion
    }
}

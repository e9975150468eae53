/*
 * Reacts to property edits by copying the changed values onto the graph node that matches the
 * current element. The element is matched by its exact type (wall, floor, beam or column
 * instance). The element's tags are then refreshed, and any open transaction is committed under a
 * new name and reopened under its old name.
 */
using System;
using PrivoNia;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public class CTagSyncPropertyManager : CPropertyManager
    {
        public CTagSyncPropertyManager()
        {
            // The handler is attached once per instance, in the constructor.
            PropertyChangedEvent += new PropertyChangedEventHandler(OnPropertyChanged);
        }
        public void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // When no element is current there is nothing to update.
            if (TEleProperty.m_pEle == null)
            {
                return;
            }
            //修改标签
            TLinkedListNode<TGraph> node;
            bool bWall = false;
            bool bCol = false;
            bool bBeamAdt = false;
            bool bSlab = false;
            node = null;
            Element pEle;
            pEle = TEleProperty.m_pEle;
            // The exact-type comparison means a subclass of these types does not match.
            if (pEle.GetType() == typeof(Wall))
            {
                node = TGsGlobal.States.GraphGroup.GetWallNodeForEle(pEle);
                bWall = true;
            }
            else if (pEle.GetType() == typeof(Floor))
            {
                node = TGsGlobal.States.GraphGroup.GetSlabNodeForEle(pEle);
                bSlab = true;
            }
            else if (pEle.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance pFamilyInstance;
                pFamilyInstance = (FamilyInstance)pEle;
                // Family instances with any other structural type leave node null, and the method
                // returns below.
                if (pFamilyInstance.StructuralType == StructuralType.Beam)
                {//结构框架
                    bBeamAdt = true;
                    node = TGsGlobal.States.GraphGroup.GetBeamNodeForEle(pEle);
                }
                else if (pFamilyInstance.StructuralType == StructuralType.Column)
                {//结构柱和建筑柱
                    node = TGsGlobal.States.GraphGroup.GetColNodeForEle(pEle);
                    bCol = true;
                }
            }
            if (node == null)
            {
                return;
            }
            string[] szNames;
            string[] szValues;
            string[] szStyles;
            object pP;
            szNames = null;
            szValues = null;
            szStyles = null;
            pP = e.m_property.GetParent();
            // A child property gets its parent's display name as a prefix; e.g. parent "Size" and
            // child "Width" give the name "Size(Width)".
            if (pP is CProperty)
            {//是子项
                CProperty cPar = pP as CProperty;
                e.m_property.GetPropertyInfo(ref szNames, ref szValues, ref szStyles);
                for (int i = 0; i < szNames.Length; i++)
                {
                    szNames[i] = cPar.DisplayName + "(" + szNames[i] + ")";
                }
            }
            else
            {
                e.m_property.GetPropertyInfo(ref szNames, ref szValues, ref szStyles);
            }
            TGsGlobal.States.GraphGroup.ModGraphProperty(node.Value, szNames, szValues, szStyles, null, null);
            // At most one of the flags set above is true, telling ChangeTagType which kind of
            // element changed.
            TGsGlobal.States.GraphGroup.ChangeTagType(bBeamAdt, bWall, bSlab, bCol, false, false, false, false, null);
            // The transaction is committed so the edit takes effect, then restarted with its
            // former name so later changes still have one open.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string szName;
                szName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("修改属性");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.m_ptransAction.Start(szName) != TransactionStatus.Started)
                {
                    // A failed restart clears the reference, so later code sees no open
                    // transaction.
                    TGsGlobal.States.m_ptransAction = null;
                }
            }
        }
    }
}

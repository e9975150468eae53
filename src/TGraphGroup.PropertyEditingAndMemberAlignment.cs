/*
 * Edits the structural members of the active Revit document through the linked lists of graph
 * wrappers this class keeps for slabs, beams, columns and walls. It deletes framing or floors on a
 * level, writes named parameters and keeps each member's property tag in step with them, splits
 * walls through OneToTwo1, cuts rectangular wall openings, finds the level at a 3D point and moves
 * one member so its control line meets another's. Rectangle methods walk a list and filter each
 * node with IsLayerGraph and InRect, while the ForElement methods map selected Revit elements back
 * to their list nodes. The document is reached either through this instance's m_activeUIDocument
 * or through TGsGlobal.States.GraphGroup. Every method that changes the document must run inside
 * an open Revit transaction.
 */
using Autodesk.Revit.UI;
using PrivoNia.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    // N个“链表”

    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Deletes every structural-framing family instance whose FAMILY_LEVEL_PARAM equals
        /// pLevel.Id, and pLevel must not be null. Ids are gathered first and removed in one
        /// Document.Delete call after the loop, so the collector is never enumerated while elements
        /// are being deleted.
        /// </summary>
        public void DelAllBeam(Level pLevel)
        {
            FilteredElementCollector mCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // OfClass(FamilyInstance) together with the framing category keeps placed instances
            // only, so framing family types are never collected or deleted.
            mCollector = mCollector.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
            mCollector = mCollector.OfCategory(BuiltInCategory.OST_StructuralFraming);

            TLinkedList<ElementId> eidList = new TLinkedList<ElementId>();

            foreach (Element ele in mCollector)
            {
                // Framing with no level parameter gives null and is skipped rather than matched.
                Parameter levelParam = ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM);

                if (levelParam != null)
                {
                    // ElementId equality means only elements whose level is exactly pLevel are
                    // gathered, not elements on other levels at the same height.
                    if (levelParam.AsElementId() == pLevel.Id)
                    {
                        eidList.AddLast(ele.Id);
                    }
                }
            }
            // When nothing is on the level, the Delete call is skipped entirely.
            if (eidList.Count > 0)
            {
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(eidList);
            }
            eidList.Clear();
            eidList = null;
        }

        /// <summary>
        /// Uses the same gather-then-delete pattern for floors, but matches on LEVEL_PARAM, the
        /// level parameter a floor carries, instead of FAMILY_LEVEL_PARAM.
        /// </summary>
        public void DelAllSlab(Level pLevel)
        {
            FilteredElementCollector mCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // OfClass(Floor) plus OST_Floors keeps floor instances only, because floor types are
            // not Floor objects.
            mCollector = mCollector.OfClass(typeof(Autodesk.Revit.DB.Floor));
            mCollector = mCollector.OfCategory(BuiltInCategory.OST_Floors);
            TLinkedList<ElementId> eidList = new TLinkedList<ElementId>();

            foreach (Element ele in mCollector)
            {
                Parameter levelParam = ele.get_Parameter(BuiltInParameter.LEVEL_PARAM);

                if (levelParam != null)
                {
                    if (levelParam.AsElementId() == pLevel.Id)
                    {
                        eidList.AddLast(ele.Id);
                    }
                }
            }
            if (eidList.Count > 0)
            {
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(eidList);
            }
            eidList.Clear();
            eidList = null;
        }

        // Mod Property to Element
        public void ModEleProperty(Element pEle, string[] szTitles, string[] szValues, string[] szDefaults)
        {
            // For each index i, writes the first parameter named szTitles[i]. It stores "" when
            // szValues[i] equals szDefaults[i] and stores szValues[i] otherwise. Values and
            // defaults are read at the same index, so both arrays must be at least as long as
            // szTitles. Example: titles {"A","B"}, values {"C30","x"} and defaults {"C30","y"}
            // clear A and set B to "x".
            if (pEle == null)
                return;
            if (szTitles == null || szValues == null || szDefaults == null)
            {
                return;
            }
            IList<Parameter> mp;
            for (int i = 0; i < szTitles.Length; i++)
            {
                // GetParameters can return several parameters that share one name, and only the
                // first of them is written.
                mp = pEle.GetParameters(szTitles[i]);

                if (mp.Count > 0)
                {
                    Parameter p = mp[0];
                    if (p != null)
                    {
                        // A value equal to its default means "leave unset", so choosing the
                        // default clears the parameter instead of storing the default text.
                        if (szValues[i] == szDefaults[i])
                            p.Set("");
                        else
                            p.Set(szValues[i]);
                    }
                }
            }
        }

        // Mod Property to Element
        public void SetElePropertyNull(Element pEle, string[] szTitles)
        {
            // Clears the first parameter of each listed name by setting it to an empty string.
            // Names with no parameter are ignored, and a null element or a null title array
            // changes nothing.
            if (pEle == null)
                return;
            if (szTitles == null)
            {
                return;
            }
            IList<Parameter> mp;

            for (int i = 0; i < szTitles.Length; i++)
            {
                mp = pEle.GetParameters(szTitles[i]);

                if (mp.Count > 0)
                {
                    Parameter p = mp[0];
                    if (p != null)
                    {
                        p.Set("");
                    }
                }
            }
        }

        // is Property Seted to Element
        public bool IsElePropertySeted(Element pEle, string[] szTitles)
        {
            // Returns true as soon as the first parameter of any listed name holds a non-empty
            // string. Missing names, null strings and "" all count as unset, so an empty title
            // array gives false.
            if (pEle == null)
                return false;
            if (szTitles == null)
            {
                return false;
            }
            IList<Parameter> mp;
            string sv;
            for (int i = 0; i < szTitles.Length; i++)
            {
                mp = pEle.GetParameters(szTitles[i]);

                if (mp.Count > 0)
                {
                    Parameter p = mp[0];
                    if (p != null)
                    {
                        // AsString gives null for parameters that do not store text, so such
                        // parameters never count as set here.
                        sv = p.AsString();
                        if (sv != null && sv != "")
                            return true;
                    }
                }
            }

            return false;
        }

        // Mod Property to Element
        public void ModEleProperty(Element pEle, string szTitles, string szValues, string szDefaults)
        {
            // Single-name form of the array overload. It writes the value only when it differs
            // from the default and writes "" otherwise. Any null argument makes it return with no
            // change.
            if (pEle == null)
                return;
            if (szTitles == null || szValues == null || szDefaults == null)
            {
                return;
            }

            IList<Parameter> mp;

            mp = pEle.GetParameters(szTitles);

            if (mp.Count > 0)
            {
                Parameter p = mp[0];
                if (p != null)
                {
                    if (szValues == szDefaults)
                        p.Set("");
                    else
                        p.Set(szValues);
                }
            }
        }

        public void ModEleProperty(Element pEle, string szTitles, double dValues)
        {
            // Passes the double unchanged to Parameter.Set(double), so the value must already be
            // in the internal units that the parameter stores.
            if (pEle == null)
                return;
            if (szTitles == null )
            {
                return;
            }

            IList<Parameter> mp;

            mp = pEle.GetParameters(szTitles);

            if (mp.Count > 0)
            {
                Parameter p = mp[0];
                if (p != null)
                {
                    p.Set(dValues);
                }
            }
        }

        /// <summary>
        /// Stores the flag as the integer 1 or 0, which is how Revit holds yes/no parameters. The
        /// first parameter with the name is the one written.
        /// </summary>
        public void ModEleProperty(Element pEle, string szTitles, bool bFlag)
        {
            if (pEle == null)
                return;
            if (szTitles == null)
            {
                return;
            }

            IList<Parameter> mp;

            mp = pEle.GetParameters(szTitles);

            if (mp.Count > 0)
            {
                Parameter p = mp[0];
                if (p != null)
                {
                    if(bFlag)
                        p.Set(1);
                    else
                        p.Set(0);
                }
            }
        }

        // 更改构件属性，包括几何构件本身、注释构件和属性数据库
        // pGraph：构件
        // szTitles[i]：属性名
        // szValues[i]：属性值（要改成的）
        // szDefaults[i]：属性默认值（不改成）
        // szDefaults和szValues的区别在于，前者为不改变属性时的属性值
        public void ModGraphProperty(TGraph pGraph, string[] szTitles, string[] szValues, string[] szDefaults,
            TLinkedList<IndependentTag> pTagHead,
            SStructDesignInfo cProperty)
        {
            // Writes the parameters, then keeps the element's property tag in step with them. If a
            // tag exists and IsPropertySet now reports nothing set, the tag is deleted. If no tag
            // exists and properties are set, a tag is added through AddPropertyTag. Bulk callers
            // pass one shared pTagHead, so tags are collected once and each element sees earlier
            // additions and removals. Passing null makes this call collect and discard its own
            // list.
            if (pGraph == null)
                return;
            if (pGraph.m_ele == null)
                return;
            if (szTitles == null || szValues == null || szDefaults == null)
            {
                return;
            }

            // The parameters are written before the tag check so that IsPropertySet below sees the
            // new values.
            TGsGlobal.States.GraphGroup.ModEleProperty(pGraph.m_ele, szTitles, szValues, szDefaults);

            // The slab tag type and floor-tag category are the fallback for a graph type that
            // matches no branch below. The GetType() comparisons are exact, so subclasses of these
            // types also fall through.
            int chTagType = PropertyAndLabel.TAG_SLAB_TITLE;
            BuiltInCategory categoryId = BuiltInCategory.OST_FloorTags;
            if (pGraph.GetType() == typeof(TO))
            {
                // A TO graph gets the column tag type and category. When the caller passed no
                // design info, a fresh object for the matching family is created here, and that
                // replacement stays local to this call.
                chTagType = PropertyAndLabel.TAG_STRUCT_COLUMN_TITLE;
                categoryId = BuiltInCategory.OST_StructuralColumnTags;
                if (cProperty == null)
                    cProperty = new SColDesign();
            }
            else if (pGraph.GetType() == typeof(TSlab))
            {
                chTagType = PropertyAndLabel.TAG_SLAB_TITLE;
                categoryId = BuiltInCategory.OST_FloorTags;
                if (cProperty == null)
                    cProperty = new SSlabDesign();
            }
            else if (pGraph.GetType() == typeof(TLineWall) || pGraph.GetType() == typeof(TArcWall))
            {
                // Line walls and arc walls share one wall tag type and one kind of design info.
                // The beam branch below does the same for line beams and arc beams.
                chTagType = PropertyAndLabel.TAG_STRUCT_WALL_TITLE;
                categoryId = BuiltInCategory.OST_WallTags;
                if (cProperty == null)
                    cProperty = new SWallDesign();
            }
            else if (pGraph.GetType() == typeof(TLineBeam) || pGraph.GetType() == typeof(TArcBeam))
            {
                chTagType = PropertyAndLabel.TAG_STRUCT_BEAM_TITLE;
                categoryId = BuiltInCategory.OST_StructuralFramingTags;
                if (cProperty == null)
                    cProperty = new SBeamDesign();
            }

            // Records whether this call owns the tag list, so only a list built here is cleared at
            // the end and the caller's shared list stays intact.
            bool bNewListFlag = false;

            if (pTagHead == null)
            {
                pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(categoryId, chTagType);
                bNewListFlag = true;
            }
            IndependentTag pTag;

            // There are four cases: a tag with properties set is kept, a tag with nothing set is
            // removed, a missing tag with properties set is added, and a missing tag with nothing
            // set is left alone.
            if ((pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, pGraph.m_ele, null)) != null)
            {
                if (!cProperty.IsPropertySet(pGraph.m_ele))
                {
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                    // The tag is removed from the list as well as from the document, so later
                    // lookups in a shared list cannot return a deleted element.
                    pTagHead.Remove(pTag);
                }
            }
            else
            {
                if (cProperty.IsPropertySet(pGraph.m_ele))
                {
                    pTag = pGraph.AddPropertyTag(null, chTagType);
                    // A null result from AddPropertyTag is not added to the list.
                    if (pTag != null)
                    {
                        pTagHead.AddLast(pTag);
                    }
                }
            }

            // Only a list collected in this call is cleared. The caller's list is left for its
            // next use.
            if (bNewListFlag)
            {
                if (pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
        }

        // 对矩形范围内构件进行设置性赋值
        public void RectModSlabProperty(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            string[] szTitles, string[] szValues, string[] szDefaults)
        {
            // Applies the same parameter values to every slab in m_pSlabHead that lies on uplevel
            // and passes InRect for (x1,y1)-(x2,y2) under bRectCross. Floor tags are collected
            // once and one SSlabDesign is shared, so every ModGraphProperty call updates the same
            // tag list. An empty slab list does nothing.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedList<IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, PropertyAndLabel.TAG_SLAB_TITLE);
                SStructDesignInfo cProperty = new SSlabDesign();

                // The do-while needs a non-null first node, which the check above guarantees.
                TLinkedListNode<TGraph> pNode = m_pSlabHead.First;

                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) && pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        TGsGlobal.States.GraphGroup.ModGraphProperty(pNode.Value, szTitles, szValues, szDefaults, pTagHead, cProperty);
                    }
                    pNode = pNode.Next;

                } while (pNode != null);
                // Only the list is emptied after the walk, and the tags it referenced stay in the
                // document.
                if (pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
        }

        // 对矩形范围内构件进行设置性赋值
        public void RectModBeamProperty(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            string[] szTitles, string[] szValues, string[] szDefaults)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                // Beam counterpart of the slab version: framing tags and one SBeamDesign are
                // shared across all beams that are on uplevel and inside the rectangle.
                TLinkedList<IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, PropertyAndLabel.TAG_STRUCT_BEAM_TITLE);
                SStructDesignInfo cProperty = new SBeamDesign();

                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;

                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) && pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        TGsGlobal.States.GraphGroup.ModGraphProperty(pNode.Value, szTitles, szValues, szDefaults, pTagHead, cProperty);
                    }
                    pNode = pNode.Next;

                } while (pNode != null);
                if (pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
        }

        public void RectModColProperty(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            string[] szTitles, string[] szValues, string[] szDefaults)
        {
            if (m_pColHead != null && m_pColHead.First != null)
            {
                // Column counterpart of the slab version: column tags and one SColDesign are
                // shared across all column nodes that are on uplevel and inside the rectangle.
                TLinkedList<IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, PropertyAndLabel.TAG_STRUCT_COLUMN_TITLE);
                SStructDesignInfo cProperty = new SColDesign();

                TLinkedListNode<TGraph> pNode = m_pColHead.First;

                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) && pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        TGsGlobal.States.GraphGroup.ModGraphProperty(pNode.Value, szTitles, szValues, szDefaults, pTagHead, cProperty);
                    }
                    pNode = pNode.Next;

                } while (pNode != null);
                if (pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
        }

        public void RectModWallProperty(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            string[] szTitles, string[] szValues, string[] szDefaults)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // Wall counterpart of the slab version. It also skips nodes that have no element
                // and walls whose type name contains the marker text in the filter. m_ele is cast
                // to Wall, so every wall-list node that has an element is expected to wrap a Wall.
                TLinkedList<IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, PropertyAndLabel.TAG_STRUCT_WALL_TITLE);
                SStructDesignInfo cProperty = new SWallDesign();

                TLinkedListNode<TGraph> pNode = m_pWallHead.First;

                do
                {
                    // The m_ele null check comes before the cast, so a node without an element is
                    // skipped instead of throwing.
                    if (pNode.Value.IsLayerGraph(uplevel) && pNode.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && pNode.Value.m_ele != null && !((Wall)pNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {
                        TGsGlobal.States.GraphGroup.ModGraphProperty(pNode.Value, szTitles, szValues, szDefaults, pTagHead, cProperty);
                    }
                    pNode = pNode.Next;

                } while (pNode != null);
                if (pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
        }

        public void ModPropertyForElement(IList<Element> eList,
            string[] szTitles, string[] szValues, string[] szDefaults)
        {
            // Applies parameter values to a selection of elements. The tag list and design info
            // come from the first element only, so the list should hold one kind of member. If the
            // first element is not a Wall, a Floor, a beam or a column, both stay null and
            // ModGraphProperty collects tags and picks design info on each call. eList must not be
            // null.
            if (eList.Count <= 0)
                return;
            Element tmpEle = eList[0];

            TLinkedList<IndependentTag> pTagHead = null;
            SStructDesignInfo cProperty = null;

            // These type checks are exact, so subclasses of Wall or Floor are not matched.
            if (tmpEle.GetType() == typeof(Autodesk.Revit.DB.Wall))
            {
                pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, PropertyAndLabel.TAG_STRUCT_WALL_TITLE);
                cProperty = new SWallDesign();
            }
            else if (tmpEle.GetType() == typeof(Autodesk.Revit.DB.Floor))
            {
                pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, PropertyAndLabel.TAG_SLAB_TITLE);
                cProperty = new SSlabDesign();
            }
            else if (tmpEle.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance) )
            {
                FamilyInstance sEle = (FamilyInstance)tmpEle;
                // A family instance is handled as a beam or a column according to its
                // StructuralType. Any other structural type gets neither a tag list nor design
                // info.
                if (sEle.StructuralType == StructuralType.Beam)
                {
                    pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, PropertyAndLabel.TAG_STRUCT_BEAM_TITLE);
                    cProperty = new SBeamDesign();
                }
                else if (sEle.StructuralType == StructuralType.Column)
                {
                    pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, PropertyAndLabel.TAG_STRUCT_COLUMN_TITLE);
                    cProperty = new SColDesign();
                }
            }

            foreach (Element sEle in eList)
            {
                TLinkedListNode<TGraph> pNode = null;
                // Each node finder returns the list node that wraps the element, or null. Elements
                // without a node, and family instances that are neither beams nor columns, are
                // skipped.
                if (sEle.GetType() == typeof(Autodesk.Revit.DB.Wall))
                {
                    pNode = TGsGlobal.States.GraphGroup.GetWallNodeForEle(sEle);
                }
                else if (sEle.GetType() == typeof(Autodesk.Revit.DB.Floor))
                {
                    pNode = TGsGlobal.States.GraphGroup.GetSlabNodeForEle(sEle);
                }
                else if (sEle.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                {
                    FamilyInstance sEle1 = (FamilyInstance)sEle;
                    if (sEle1.StructuralType == StructuralType.Beam)
                    {
                        pNode = TGsGlobal.States.GraphGroup.GetBeamNodeForEle(sEle);
                    }
                    else if (sEle1.StructuralType == StructuralType.Column)
                    {
                        pNode = TGsGlobal.States.GraphGroup.GetColNodeForEle(sEle);
                    }
                }

                if (pNode != null)
                {
                    TGsGlobal.States.GraphGroup.ModGraphProperty(pNode.Value, szTitles, szValues, szDefaults, pTagHead, cProperty);
                }
            }
            if (pTagHead != null)
            {
                pTagHead.Clear();
                pTagHead = null;
            }
        }

        // 矩形范围内转换连梁
        public void RectPMLBeam(float x1, float y1, float x2, float y2, Level uplevel,
           bool bRectCross, sbyte chHolePosType, float fDistToEnd, float fL,
           float fH)
        {
            // Tries to split each wall on uplevel inside the rectangle whose m_chFlag is 0, that
            // has an element and whose type name lacks the marker text. When OneToTwo1 returns
            // true, the original wall element is deleted and its node is removed from m_pWallHead.
            // When it returns false, the wall is left as it is.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;

                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) &&
                        pNode.Value.m_chFlag == 0 &&
                        pNode.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && pNode.Value.m_ele != null && !((Wall)pNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {
                        if (pNode.Value.OneToTwo1(chHolePosType, fDistToEnd, fL, fH) )
                        {
                            // 删除原构件
                            TLinkedListNode<TGraph> opNode = pNode;
                            // The next node is taken before the current one is removed, so the
                            // walk carries on after it. A continue inside a do-while still
                            // evaluates the loop condition, so removing the last node ends the
                            // loop.
                            pNode = pNode.Next;

                            // The element is deleted first, while opNode still gives access to its
                            // id.
                            m_activeUIDocument.Document.Delete(opNode.Value.m_ele.Id);
                            m_pWallHead.Remove(opNode);

                            continue;
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }

        public void AddLBeamForElement(IList<Element> eList,
            sbyte chHolePosType, float fDistToEnd, float fL,
            float fH)
        {
            // Per-element form of RectPMLBeam. Each selected element is mapped to its wall node,
            // and marker-named wall types are skipped. On a true OneToTwo1 result, the selected
            // element is deleted and its node removed. There is no level, rectangle or m_chFlag
            // check here, and eList must not be null.
            if (eList.Count <= 0)
                return;

            TLinkedListNode<TGraph> pNode;

            foreach (Element sEle in eList)
            {
                // An element with no node in the wall list gives null and is skipped.
                pNode = GetWallNodeForEle(sEle);

                if (pNode != null)
                {
                    if (!((Wall)pNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {
                        if (pNode.Value.OneToTwo1(chHolePosType, fDistToEnd, fL, fH))
                        {
                            // 删除原构件
                            m_activeUIDocument.Document.Delete(sEle.Id);
                            m_pWallHead.Remove(pNode);
                        }
                    }

                }
            }
        }

        // 矩形范围内添加墙体上洞口
        public void RectPMWallHole(float x1, float y1, float x2, float y2, Level uplevel,
            bool bRectCross, sbyte chHolePosType, float fDistToEnd, float fDistToBottom,
            float fB, float fH)
        {
            // Cuts one rectangular opening into each wall on uplevel inside the rectangle.
            // GetWallHoleXY fills two corner points from chHolePosType, fDistToEnd, fDistToBottom,
            // fB and fH, and a false result skips that wall. Unlike the other wall loops, no
            // marker-type or m_chFlag filter is applied here.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                Wall sWall;

                XYZ sP1, sP2=null;
                sP1 = null;

                // The corner buffers are shared by every wall, and they are read only after
                // GetWallHoleXY returns true for the current wall.
                double x11=0, y11=0, z11=0, x22=0, y22=0, z22=0;

                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) && pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        // The cast expects the node's element to be a Wall, because NewOpening
                        // needs one.
                        sWall = (Wall)pNode.Value.m_ele;

                        if (pNode.Value.GetWallHoleXY(chHolePosType, fDistToEnd, fDistToBottom,
                               fB, fH, ref x11, ref y11, ref z11, ref x22, ref y22, ref z22))
                        {
                            sP1 = new XYZ(x11, y11, z11);
                            sP2 = new XYZ(x22, y22, z22);

                            // Document.Create.NewOpening(Wall, XYZ, XYZ) creates a rectangular
                            // opening in the wall between the two corner points.
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewOpening(sWall, sP1, sP2);
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }

        public void AddWallHoleForElement(IList<Element> eList,
            sbyte chHolePosType, float fDistToEnd, float fDistToBottom,
            float fB, float fH)
        {
            // Per-element form of RectPMWallHole. Each selected element that has a wall node gets
            // one opening from the same GetWallHoleXY corners, with no level or rectangle check.
            if (eList.Count <= 0)
                return;

            TLinkedListNode<TGraph> pNode;
            Wall sWall;

            XYZ sP1, sP2=null;
            sP1 = null;

            double x11 = 0, y11 = 0, z11 = 0, x22 = 0, y22 = 0, z22 = 0;

            foreach (Element sEle in eList)
            {

                // Elements that are not wall nodes give null and get no opening.
                pNode = GetWallNodeForEle(sEle);

                if (pNode != null)
                {
                    sWall = (Wall)pNode.Value.m_ele;

                    if (pNode.Value.GetWallHoleXY(chHolePosType, fDistToEnd, fDistToBottom,
                        fB, fH, ref x11, ref y11, ref z11, ref x22, ref y22, ref z22))
                    {
                        sP1 = new XYZ(x11, y11, z11);
                        sP2 = new XYZ(x22, y22, z22);

                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewOpening(sWall, sP1, sP2);
                    }
                }
            }
        }

        public Level FindLevelForCoord3D(float x, float y, float z)
        {
                // Returns the level of the first member that holds the point. Columns are searched
                // first, then walls, then beams, each in list order, and a match needs both
                // OnGraphZ(z) and OnGraph(x, y). Slabs are never searched, and null means no
                // member holds the point. Because of this order, a point inside both a column and
                // a beam yields the column's level.
                if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pColHead.First;
                do
                {
                    if (pNode.Value.OnGraphZ(z) && pNode.Value.OnGraph(x, y))
                        return pNode.Value.GetEleLevel();
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                do
                {
                    if (pNode.Value.OnGraphZ(z) && pNode.Value.OnGraph(x, y))
                        return pNode.Value.GetEleLevel();
                    pNode = pNode.Next;
                } while (pNode != null);
            }
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;
                do
                {
                    if (pNode.Value.OnGraphZ(z) && pNode.Value.OnGraph(x, y))
                        return pNode.Value.GetEleLevel();
                    pNode = pNode.Next;
                } while (pNode != null);
            }

            return null;
        }

        // 尽量将第一个构件靠到第二个构件
        public void ColumnBeamPQ(TGraph cb1, TGraph cb2, float xxx1, float yyy1, float xxx2, float yyy2, bool bEdgeJust)
        {

            // Moves cb1 in plan so that a point on its control line lands on cb2's control line,
            // or on the normal through the start of that line. This happens only when the two
            // lines are within 5 degrees of parallel or of perpendicular and the gap is at most 2.
            // Nothing moves when either GetPXDQLine flag is 0 or the angle fits neither case.
            float x11, y11, x21, y21, x31, y31, x41, y41, x51, y51, x71;
            x11 = y11 = x21 = y21 = x31 = y31 = x41 = y41 = 0;
            x51 = y51 = 0;
            float xg1, yg1, xg2, yg2, xg3, yg3, xg4, yg4;
            xg1 = yg1 = xg2 = yg2 = xg3 = yg3 = xg4 = yg4 = 0;
            int i1, i2;
            i1 = i2 = 0;
            float h;

            // 得到cb2型控制线
            cb2.GetPXDQLine(bEdgeJust, xxx1, yyy1, xxx2, yyy2,
                ref xg1, ref yg1, ref xg2, ref yg2, ref i1);
            float da, dx, dy;
            // GetPXDQLine reports through its last argument. A value of 0 for cb2 ends the method
            // before cb1 is touched.
            if (i1 != 0)
            {
                // 得到cb2型控制线的方向角
                da = TGsGlobal.GetAngle(xg1, yg1, xg2, yg2);

                // 贴合这条直线，平移构件1
                dx = (float)Math.Cos((double)(da * 3.1415926f / 180));
                dy = (float)Math.Sin((double)(da * 3.1415926f / 180));

                // (dx, dy) is the unit direction of cb2's line, with GetAngle's degrees converted
                // to radians. (x21, y21) = 4·(dy, -dx) is a perpendicular offset of length 4.
                // Example: da = 0 gives dx = 1, dy = 0 and an offset of (0, -4).
                x21 = 2 * dy * 2;
                y21 = -2 * dx * 2;

                // cb1's reference point replaces the first pick point: a TO's m_UpCoord, the
                // midpoint of a TLineWall's m_cUpCoord1 and m_cUpCoord2, or the midpoint of a
                // TLineBeam's m_End1 and m_End2. Any other type keeps the caller's point. Example:
                // a beam from (8,5) to (12,5) with da = 0 gives the segment (10,5)-(10,1),
                // perpendicular to cb2's line.
                if (cb1.GetType() == typeof(TO))
                {
                    xxx1 = ((TO)cb1).m_UpCoord.x;
                    yyy1 = ((TO)cb1).m_UpCoord.y;
                }
                else if (cb1.GetType() == typeof(TLineWall))
                {
                    xxx1 = (((TLineWall)cb1).m_cUpCoord1.x + ((TLineWall)cb1).m_cUpCoord2.x) / 2;
                    yyy1 = (((TLineWall)cb1).m_cUpCoord1.y + ((TLineWall)cb1).m_cUpCoord2.y) / 2;
                }
                else if (cb1.GetType() == typeof(TLineBeam))
                {
                    xxx1 = (((TLineBeam)cb1).m_End1.x + ((TLineBeam)cb1).m_End2.x) / 2;
                    yyy1 = (((TLineBeam)cb1).m_End1.y + ((TLineBeam)cb1).m_End2.y) / 2;
                }

                xxx2 = xxx1 + x21;
                yyy2 = yyy1 + y21;
            }
            else
            {
                return;
            }

            // 得到cb1型控制线
            cb1.GetPXDQLine(bEdgeJust, xxx1, yyy1, xxx2, yyy2,
                ref xg3, ref yg3, ref xg4, ref yg4, ref i2);
            // A missing cb1 control line also ends the method without any move.
            if (i2 == 0 || i1 == 0)
                return;

            // 如果两条控制线互相垂直,则这两条控制线不互相靠,效果不好;如果互相平行,则可以靠
            h = (float)Math.Abs(TGsGlobal.GetAngle(xg3, yg3, xg4, yg4) - da);
            bool bCrossFlag = false;
            if (h < 5 || Math.Abs(h - 180) < 5 || Math.Abs(h - 360) < 5)
            {
                // (x31, y31) lies one unit from xg3 along the normal (-dy, dx), so the first
                // candidate is the foot of xg3 on cb2's line. It is kept if it lies within 2.
                // Example: cb2 along y = 5 and xg3 = (10, 5.5) give a foot at (10, 5) and h = 0.5.
                x31 = xg3 - dy;
                y31 = yg3 + dx;

                if (TGsGlobal.LineCrossPoint(xg3, yg3, x31, y31, xg1, yg1, xg2, yg2,
                    ref x41, ref y41))
                {
                    h = (float)Math.Sqrt((double)((xg3 - x41) * (xg3 - x41) + (yg3 - y41) * (yg3 - y41)));
                    if (h <= 2)
                        bCrossFlag = true;
                }
                // When i1 and i2 both equal 2, a second candidate is where cb1's line meets the
                // normal through xg1. It is taken if no first candidate was kept and it lies
                // within 2, or if it is also nearer than the first, so the shorter shift wins.
                if (i2 == 2 && i1 == 2 && TGsGlobal.LineCrossPoint(xg3, yg3, xg4, yg4, xg1, yg1, xg1 - dy, yg1 + dx,
                    ref x51, ref y51))
                {
                    x71 = (float)Math.Sqrt((double)((xg3 - x51) * (xg3 - x51) + (yg3 - y51) * (yg3 - y51)));
                    if (!bCrossFlag)
                    {
                        // 优先最短
                        if (x71 <= 2)
                        {
                            x41 = x51;
                            y41 = y51;
                            bCrossFlag = true;
                        }
                    }
                    // 如果有两个交点，必须为离开始最近
                    else
                    {
                        if (x71 <= 2 && x71 < h)
                        {
                            x41 = x51;
                            y41 = y51;
                        }
                    }
                }
            }
            else if (Math.Abs(h - 90) < 5 || Math.Abs(h - 270) < 5)
            {
                // In the near-perpendicular case, the first candidate needs i2 == 2 and is the
                // direct crossing of the two control lines. The second needs i1 == 2 and is where
                // the line through xg3 along cb2's direction meets the normal through xg1. The
                // same within-2 and nearer-wins rules choose between them.
                if (i2 == 2 && TGsGlobal.LineCrossPoint(xg3, yg3, xg4, yg4, xg1, yg1, xg2, yg2,
                    ref x41, ref y41))
                {
                    h = (float)Math.Sqrt((double)((xg3 - x41) * (xg3 - x41) + (yg3 - y41) * (yg3 - y41)));
                    if (h <= 2)
                        bCrossFlag = true;
                }
                if (i1 == 2 && TGsGlobal.LineCrossPoint(xg3, yg3, xg3 + dx, yg3 + dy, xg1, yg1, xg1 - dy, yg1 + dx,
                    ref x51, ref y51))
                {
                    x71 = (float)Math.Sqrt((double)((xg3 - x51) * (xg3 - x51) + (yg3 - y51) * (yg3 - y51)));
                    if (!bCrossFlag)
                    {
                        // 优先最短
                        if (x71 <= 2)
                        {
                            x41 = x51;
                            y41 = y51;
                            bCrossFlag = true;
                        }
                    }
                    // 如果有两个交点，必须为离开始最近
                    else
                    {
                        if (x71 <= 2 && x71 < h)
                        {
                            x41 = x51;
                            y41 = y51;
                        }
                    }
                }
            }
            // The shift runs from xg3 to the chosen point. Shifts of 0.001 or less on both axes
            // are ignored. The shift passes through UserToDevice and goes to MoveElement with z
            // set to 0, so the element moves only in plan.
            if (bCrossFlag)
            {
                x11 = x41 - xg3;
                y11 = y41 - yg3;

                if (Math.Abs(x11) > 0.001 || Math.Abs((double)y11) > 0.001)
                {
                    double dz = 0, x5, y5;
                    x5 = y5 = 0;
                    TGsGlobal.States.GraphGroup.UserToDevice(x11, y11, ref x5, ref y5);
                    XYZ p = new XYZ(x5, y5, dz);

                    ElementTransformUtils.MoveElement(m_activeUIDocument.Document, cb1.m_ele.Id, p);
                }
            }
        }

        // 以(x,y)为中心，进行横平竖直处理
        public bool SinglePXDQPMCol(float x, float y, Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Aligns the column found at (x, y) on uplevel against pGraph, using (x0, y0)-(fJustX,
            // fJustY) as pGraph's pick segment. The result only says whether a column node was
            // found, so it is true even when the node has no element and nothing moves.
            TLinkedListNode<TGraph> pNode = OnColumn(x, y, uplevel);
            if (pNode != null)
            {
                if (pNode.Value.m_ele != null)
                {
                    ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);
                }
                return true;
            }

            return false;
        }

        // 以(x,y)为中心，进行横平竖直处理
        public bool SinglePXDQPMWall(float x, float y, Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Wall version. The level-wide SetWallPinned(uplevel, true) call runs before the move
            // and SetWallPinned(uplevel, false) runs after it, in reverse order to the per-wall
            // steps.
            TLinkedListNode<TGraph> pNode = OnWall(x, y, uplevel, null);
            if (pNode != null)
            {
                if (pNode.Value.m_ele != null)
                {
                    // 释放约束
                    SetWallPinned(uplevel, true);
                    // This wall's own pin is cleared before ColumnBeamPQ moves it and is set to
                    // true afterwards, whatever state it had before.
                    pNode.Value.m_ele.Pinned = false;

                    ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);

                    // 加约束
                    pNode.Value.m_ele.Pinned = true;

                    SetWallPinned(uplevel, false);
                }
                return true;
            }

            return false;
        }

        // 以(x,y)为中心，进行横平竖直处理
        public bool SinglePXDQPMBeam(float x, float y, Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Beam version, found with OnBeam. Unlike the wall version, it does no pin handling.
            TLinkedListNode<TGraph> pNode = OnBeam(x, y, uplevel, null);
            if (pNode != null)
            {
                if (pNode.Value.m_ele != null)
                {
                    ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);
                }
                return true;
            }

            return false;
        }


        public void RectPXDQBeam(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Aligns every beam on uplevel inside the rectangle against pGraph, with one
            // ColumnBeamPQ call per beam that shares the same pick segment and bEdgeJust. Beams
            // without an element are skipped.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) &&
                        pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        if (pNode.Value.m_ele != null)
                        {
                            // 横平竖直
                            ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }

        public void RectPXDQCol(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Column version of the rectangle alignment, with the same filters and one
            // ColumnBeamPQ call per column that has an element.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pColHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) &&
                        pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        if (pNode.Value.m_ele != null)
                        {
                            // 横平竖直
                            ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }

        public void RectPXDQWall(float x1, float y1, float x2, float y2, bool bRectCross,
            Level uplevel,
            bool bEdgeJust, TGraph pGraph, float x0, float y0, float fJustX, float fJustY)
        {
            // Wall version. SetWallPinned(uplevel, true) runs once before the walk and
            // SetWallPinned(uplevel, false) runs once after it. Each moved wall has its own pin
            // cleared just before its move and set to true just after.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // 释放约束
                SetWallPinned(uplevel, true);

                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel) &&
                        pNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        if (pNode.Value.m_ele != null)
                        {
                            pNode.Value.m_ele.Pinned = false;

                            // 横平竖直
                            ColumnBeamPQ(pNode.Value, pGraph, x0, y0, fJustX, fJustY, bEdgeJust);

                            // 加约束
                            pNode.Value.m_ele.Pinned = true;
                        }
                    }
                    pNode = pNode.Next;
                } while (pNode != null);

                SetWallPinned(uplevel, false);
            }
        }
    }
    
}

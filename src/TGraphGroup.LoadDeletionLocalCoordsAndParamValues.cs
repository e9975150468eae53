/*
 * Keeps the load and property text of Revit structural elements in step with this group's wall,
 * slab, beam and column lists (m_pWallHead, m_pSlabHead, m_pBeamHead, m_pColHead). It fills or
 * blanks the text parameters "荷载1" to "荷载9", deletes matching tags, deletes elements by type, and
 * adds tags built from a family symbol. The methods that delete or add tags first load one tag
 * list for a category through GetAllTag on TGsGlobal.States.GraphGroup, pair each element with its
 * tag through GetTagForGraph, and keep that list current as tags are deleted or appended. The
 * paired GetValueFromString and SetValueToString overloads turn values into parameter text and
 * back, writing an empty string for the default so that reading a blank parameter gives the
 * default again. Calls to Document.Delete and Parameter.Set change the Revit document, which the
 * Revit API allows only inside an open transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //向共享参数写入荷载类型名
        public void FormFemLoadToShareParam(TLinkedList<CFemLoad> pLoadHead, Element pEle, bool bInit = false)
        {
            // Writes each load's family symbol name into the numbered load parameters in list
            // order: the first load goes to "荷载1", the second to "荷载2", and so on. A null element
            // returns at once and changes nothing.
            if (pEle == null)
            {
                return;
            }
            //使用荷载名，进行刷新构件荷载类型参数
            //init，构件荷载参数先写空白
            if (bInit)
            {
                // With bInit set, slots 1 to 9 are blanked first, so slots past the last load end
                // up empty. Without it, a slot the load list does not reach keeps its old text: an
                // element that held six names and now gets two loads keeps the old names in slots
                // 3 to 6.
                for (short i = 1; i < 10; i++)
                {
                    string str = "荷载" + i.ToString();
                    // Only the first parameter found under each name is written; an element
                    // without a given slot parameter is simply skipped for that slot.
                    IList<Parameter> pList = pEle.GetParameters(str);
                    if (pList.Count > 0)
                    {
                        Parameter para = pList[0];
                        para?.Set("");
                    }
                }
            }
            //构件荷载显示
            if (pLoadHead != null)
            {
                // nShowIndex advances for every load even when its slot parameter is missing, so a
                // load's slot number always equals its position in pLoadHead.
                short nShowIndex = 1;
                foreach (CFemLoad ld in pLoadHead)
                {
                    string str = "荷载" + nShowIndex.ToString();
                    IList<Parameter> pList = pEle.GetParameters(str);
                    if (pList.Count > 0)
                    {
                        Parameter para = pList[0];
                        if (para != null)
                        {
                            string loadStr = ld.GetFamilySymabolName();
                            para.Set(loadStr);
                        }
                    }
                    nShowIndex++;
                    // Output stops at nine slots: after the ninth load nShowIndex becomes 10 and
                    // the method returns, so with eleven loads the tenth and eleventh are never
                    // written.
                    if (nShowIndex > 9)
                    {
                        return;
                    }
                }
            }
        }
        //删除选定板荷载
        public void RectDelSlabAllLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel)
        {
            // Clears loads and tags of the slabs on uplevel inside the rectangle. The do-while
            // below reads graphNode.Value before any test, so it runs only when the list has a
            // first node.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                // Loaded once per call and reused for every slab, so each tag lookup searches this
                // list instead of the document.
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);
                TLinkedListNode<TGraph> graphNode = m_pSlabHead.First;
                do
                {
                    // A slab qualifies only when it lies on uplevel and InRect accepts it for the
                    // corners (x1,y1) and (x2,y2); bRectCross is passed to InRect unchanged.
                    if (graphNode.Value.IsLayerGraph(uplevel) && graphNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        graphNode.Value.DelAllLoad();    //删除之前自定义荷载内容
                        //山形附着点符号的删除
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        if (pTag != null)
                        {
                            // The tag is deleted from the document and also removed from pTagList,
                            // so later lookups in this pass cannot return a tag that no longer
                            // exists.
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagList.Remove(pTag);
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                // Clearing drops only the list's references; tags still in the document are not
                // affected.
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //删除选定梁荷载
        public void RectDelBeamAllLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel)
        {
            // Same steps as the slab version, applied to m_pBeamHead with the structural framing
            // tag category.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 3);
                TLinkedListNode<TGraph> graphNode = m_pBeamHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel) && graphNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        // DelAllLoad runs before the tag lookup, so an element's load content is
                        // cleared even when it has no tag.
                        graphNode.Value.DelAllLoad();    //删除之前自定义荷载内容
                                                         //山形附着点符号的删除
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        if (pTag != null)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagList.Remove(pTag);
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //删除选定柱荷载
        public void RectDelColAllLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel)
        {
            // Same steps as the slab version, applied to m_pColHead with the structural column tag
            // category.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 1);
                TLinkedListNode<TGraph> graphNode = m_pColHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel) && graphNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        graphNode.Value.DelAllLoad();    //删除之前自定义荷载内容

                        //山形附着点符号的删除
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        if (pTag != null)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagList.Remove(pTag);
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //删除选定墙荷载
        public void RectDelWallAllLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel)
        {
            // Wall version; it also filters on the wall type name, see below.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);
                TLinkedListNode<TGraph> graphNode = m_pWallHead.First;
                do
                {
                    // Every node in m_pWallHead must hold a Wall: the cast runs before the level
                    // and rectangle tests, so a non-Wall element throws InvalidCastException even
                    // when it lies outside the rectangle.
                    Wall pWall = (Wall)graphNode.Value.m_ele;
                    // Walls whose type name contains "砖墙" are skipped here and handled by
                    // RectDelBrickAllLoad; because one method tests the name and the other its
                    // negation, each qualifying wall is handled by exactly one of them.
                    if (graphNode.Value.IsLayerGraph(uplevel) && graphNode.Value.InRect(x1, y1, x2, y2, bRectCross) &&
                       !pWall.WallType.Name.Contains("砖墙"))
                    {
                        graphNode.Value.DelAllLoad();    //删除之前自定义荷载内容
                        //山形附着点符号的删除
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        if (pTag != null)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagList.Remove(pTag);
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        /// <summary>
        /// Counterpart of RectDelWallAllLoad with the same loop and wall tag list, acting only on
        /// walls whose type name contains "砖墙".
        /// </summary>
        public void RectDelBrickAllLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);
                TLinkedListNode<TGraph> graphNode = m_pWallHead.First;
                do
                {
                    Wall pWall = (Wall)graphNode.Value.m_ele;
                    if (graphNode.Value.IsLayerGraph(uplevel) && graphNode.Value.InRect(x1, y1, x2, y2, bRectCross) &&
                       pWall.WallType.Name.Contains("砖墙"))
                    {
                        graphNode.Value.DelAllLoad();    //删除之前自定义荷载内容
                        //山形附着点符号的删除
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        if (pTag != null)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagList.Remove(pTag);
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //选定构件删除
        public void DelAllLoadForElement(IList<Element> eList)
        {
            // An empty list returns before any tag list is loaded, and no message is shown.
            if (eList.Count <= 0)
            {
                return;
            }
            //墙加载关联tag
            TLinkedList<IndependentTag> pBeamTagList1 = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);
            //柱加载关联tag
            TLinkedList<IndependentTag> pColTagList1 = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 1);
            //梁加载关联tag
            TLinkedList<IndependentTag> pBeamTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 3);
            //板加载关联tag
            TLinkedList<IndependentTag> pSlabTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);
            // index counts each element processed, whether or not it had load parameters or a tag,
            // so after the loop it equals eList.Count.
            int index = 0;
            foreach (Element ele in eList)
            {
                // The nine load parameters are blanked first, then the element's tag is looked up
                // in the list for its kind.
                DelEleAllLoad(ele);

                TLinkedList<IndependentTag> pTagList;
                // GetType() == matches only the exact runtime type, so an instance of a subclass
                // of Wall, Floor or FamilyInstance falls to the final else and keeps its tag.
                if (ele.GetType() == typeof(Wall))
                {
                    pTagList = pBeamTagList1;
                }
                else if (ele.GetType() == typeof(Floor))
                {
                    pTagList = pSlabTagList;
                }
                //FamilyInstance(梁/柱)
                else if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pCol = (FamilyInstance)ele;
                    // A FamilyInstance is routed by StructuralType: Beam goes to the framing tags
                    // and Column to the column tags; any other structural type gets no tag
                    // deletion.
                    if (pCol.StructuralType == StructuralType.Beam)
                    {
                        pTagList = pBeamTagList;
                    }
                    else if (pCol.StructuralType == StructuralType.Column)
                    {
                        pTagList = pColTagList1;
                    }
                    else
                    {
                        pTagList = null;
                    }
                }
                else
                {
                    pTagList = null;
                }
                if (pTagList != null)
                {
                    // The same delete-and-remove pair as in the rectangle methods, so later
                    // elements in this loop no longer see a deleted tag.
                    IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, ele);
                    if (pTag != null)
                    {
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                        pTagList.Remove(pTag);
                    }
                }
                index++;
            }
            if (index > 0)
            {
                // Because of the early return, this message appears whenever the loop ran, with
                // the number of elements passed in.
                MessageBox.Show(index.ToString() + "个构件荷载被删除！");
            }

            // The four lists are released one by one because each was loaded separately;
            // pBeamTagList1 holds the wall tags.
            if (pBeamTagList1 != null)
            {
                pBeamTagList1.Clear();
                pBeamTagList1 = null;
            }
            if (pColTagList1 != null)
            {
                pColTagList1.Clear();
                pColTagList1 = null;
            }
            if (pBeamTagList != null)
            {
                pBeamTagList.Clear();
                pBeamTagList = null;
            }
            if (pSlabTagList != null)
            {
                pSlabTagList.Clear();
                pSlabTagList = null;
            }
        }
        /// <summary>
        /// Blanks "荷载1" to "荷载9", the same range FormFemLoadToShareParam writes. pEle must not be
        /// null, because GetParameters is called on it without a check.
        /// </summary>
        public void DelEleAllLoad(Element pEle)
        {
            for (short i = 1; i < 10; i++)
            {
                string str = "荷载" + i.ToString();
                IList<Parameter> pList = pEle.GetParameters(str);
                if (pList.Count > 0)
                {
                    Parameter para = pList[0];
                    // The null-conditional call skips a null parameter entry; only the first
                    // parameter under each name is cleared.
                    para?.Set("");
                }
            }
        }
        //根据族类型删除柱
        public void DelColForSymbol(FamilySymbol familySymbol)
        {
            // Deletes every column whose family symbol Id equals familySymbol's, from both the
            // Revit document and m_pColHead; a null symbol returns without changes.
            if (familySymbol == null)
            {
                return;
            }
            if (m_pColHead != null && m_pColHead.Last != null)
            {
                TLinkedListNode<TGraph> graphNode = m_pColHead.First;
                do
                {
                    // A null m_ele casts to null and is skipped; a non-null element that is not a
                    // FamilyInstance makes the cast throw.
                    FamilyInstance pInstance = (FamilyInstance)graphNode.Value.m_ele;
                    if (pInstance != null)
                    {
                        if (pInstance.Symbol.Id == familySymbol.Id)
                        {
                            // The successor is saved before the node is removed, and continue
                            // jumps straight to the while test, so the loop resumes from that
                            // successor without advancing twice; when the removed node was the
                            // last one, graphNodeNext is null and the loop ends.
                            TLinkedListNode<TGraph> graphNodeNext = graphNode.Next;
                            m_activeUIDocument.Document.Delete(graphNode.Value.m_ele.Id);
                            m_pColHead.Remove(graphNode);
                            graphNode = graphNodeNext;
                            continue;
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
            }
        }
        //根据族类型删除梁
        public void DelBeamForSymbol(FamilySymbol familySymbol)
        {
            // Beam version of the symbol delete, with the same save-next, delete, remove order on
            // m_pBeamHead.
            if (familySymbol == null)
            {
                return;
            }
            if (m_pBeamHead != null && m_pBeamHead.Last != null)
            {
                TLinkedListNode<TGraph> graphNode = m_pBeamHead.First;
                do
                {
                    FamilyInstance pInstance = (FamilyInstance)graphNode.Value.m_ele;
                    if (pInstance != null)
                    {
                        if (pInstance.Symbol.Id == familySymbol.Id)
                        {
                            TLinkedListNode<TGraph> graphNodeNext = graphNode.Next;
                            m_activeUIDocument.Document.Delete(graphNode.Value.m_ele.Id);
                            m_pBeamHead.Remove(graphNode);
                            graphNode = graphNodeNext;
                            continue;
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
            }
        }
        //根据板类型删除板
        public void DelSlabForType(FloorType floorType)
        {
            // Slab version: deletes every floor whose FloorType Id equals floorType's, from the
            // document and from m_pSlabHead.
            if (floorType == null)
            {
                return;
            }
            if (m_pSlabHead != null && m_pSlabHead.Last != null)
            {
                TLinkedListNode<TGraph> graphNode = m_pSlabHead.First;
                do
                {
                    Floor pFloor = (Floor)graphNode.Value.m_ele;
                    if (pFloor != null)
                    {
                        // Matching is by type Id, not by name, so two floor types that share a
                        // name are kept apart.
                        if (pFloor.FloorType.Id == floorType.Id)
                        {
                            TLinkedListNode<TGraph> graphNodeNext = graphNode.Next;
                            m_activeUIDocument.Document.Delete(graphNode.Value.m_ele.Id);
                            m_pSlabHead.Remove(graphNode);
                            graphNode = graphNodeNext;
                            continue;
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
            }
        }
        //根据墙类型删除墙
        public void DelWallForType(WallType wallType)
        {
            // Wall version: deletes every wall whose WallType Id matches, from the document and
            // from m_pWallHead; each node must hold a Wall or null for the cast to succeed.
            if (wallType == null)
            {
                return;
            }
            if (m_pWallHead != null && m_pWallHead.Last != null)
            {
                TLinkedListNode<TGraph> graphNode = m_pWallHead.First;
                do
                {
                    Wall pWall = (Wall)graphNode.Value.m_ele;
                    if (pWall != null)
                    {
                        if (pWall.WallType.Id == wallType.Id)
                        {
                            TLinkedListNode<TGraph> graphNodeNext = graphNode.Next;
                            m_activeUIDocument.Document.Delete(graphNode.Value.m_ele.Id);
                            m_pWallHead.Remove(graphNode);
                            graphNode = graphNodeNext;
                            continue;
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
            }
        }
        //局部坐标绘图
        public void DrawWallLocalCoord(FamilySymbol pfamilySymbol, Level uplevel)
        {
            // Adds a tag built from pfamilySymbol to each non-arc wall on uplevel that has no
            // matching tag in the loaded list yet; a null symbol returns at once.
            if (pfamilySymbol == null)
            {
                return;
            }
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // The number passed here is the same one given to AddLoadTag below, so the lookup
                // list and the new tags are requested with matching values.
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 12);
                TLinkedListNode<TGraph> graphNode = m_pWallHead.First;
                do
                {
                    // Arc walls are excluded by IsArc; the slab and column versions have no such
                    // test.
                    if (graphNode.Value.IsLayerGraph(uplevel) && !graphNode.Value.IsArc())
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            // A null result from AddLoadTag is tolerated: nothing is appended and
                            // the loop moves to the next wall.
                            pTag = graphNode.Value.AddLoadTag(pfamilySymbol, 12);
                            if (pTag != null)
                            {
                                // Appending keeps the cached list in step with the tags just added
                                // during this pass.
                                pTagList.AddLast(pTag);
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //局部坐标绘图
        public void DrawSlabLocalCoord(FamilySymbol pfamilySymbol, Level uplevel)
        {
            // Slab version: every slab on uplevel without a found tag gets one, with no arc test.
            if (pfamilySymbol == null)
            {
                return;
            }
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 14);
                TLinkedListNode<TGraph> graphNode = m_pSlabHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel))
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            pTag = graphNode.Value.AddLoadTag(pfamilySymbol, 14);
                            if (pTag != null)
                            {
                                pTagList.AddLast(pTag);
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //局部坐标绘图
        public void DrawBeamLocalCoord(FamilySymbol pfamilySymbol, Level uplevel)
        {
            // Beam version: like the wall version, it skips arc beams and passes the same number
            // to GetAllTag and AddLoadTag.
            if (pfamilySymbol == null)
            {
                return;
            }
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 13);
                TLinkedListNode<TGraph> graphNode = m_pBeamHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel) && !graphNode.Value.IsArc())
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            pTag = graphNode.Value.AddLoadTag(pfamilySymbol, 13);
                            if (pTag != null)
                            {
                                pTagList.AddLast(pTag);
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //局部坐标绘图
        public void DrawColLocalCoord(FamilySymbol pfamilySymbol, Level uplevel)
        {
            // Column version: every column on uplevel without a found tag gets one, with no arc
            // test.
            if (pfamilySymbol == null)
            {
                return;
            }
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 11);
                TLinkedListNode<TGraph> graphNode = m_pColHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel))
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            pTag = graphNode.Value.AddLoadTag(pfamilySymbol, 11);
                            if (pTag != null)
                            {
                                pTagList.AddLast(pTag);
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
        }
        //设定标注点的可见性
        public void SetTagShow(BuiltInCategory category, int iUserType, bool bShow)
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag)).OfCategory(category);
            }
        }
        /// <summary>
        /// Reads a coded value: the parameter text is matched against pStringArray and the sbyte at
        /// the same index in pSbyteArray is returned. The arrays must line up index by index, and
        /// pSbyteArray needs at least as many entries as pStringArray.
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, string[] pStringArray, sbyte[] pSbyteArray, ref sbyte chValue)
        {
            //如果pStringArray存在，则使用pStringArray与pSbyte配置使用
            //如果字符串存在，把字符串转为
            if (pEle == null)
            {
                // A null element or an empty pStringArray returns before chValue is touched, so
                // the caller's value is kept.
                return;
            }
            int nCount = pStringArray.Count();
            if (nCount <= 0)
            {
                return;
            }
            // The default is set before the lookup, so a missing parameter, a null text or an
            // empty text all give pSbyteArray[0].
            chValue = pSbyteArray[0];
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        //找到字符
                        for (int i = 0; i < nCount; i++)
                        {
                            // object.Equals on two strings compares their characters exactly, so
                            // matching is case-sensitive.
                            if (object.Equals(str, pStringArray[i]))
                            {
                                chValue = pSbyteArray[i];
                                return;
                            }
                        }
                        //用int short type值进行转换
                        if (!sbyte.TryParse(str, out chValue))
                        {
                            chValue = pSbyteArray[0];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Inverse of the sbyte reader above. With the same arrays, chValue 5 writes "b", 0 writes
        /// "" because index 0 stands for the blank default, and 7 writes "7"; reading these back
        /// gives 5, 0 and 7.
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, string[] pStringArray, sbyte[] pSbyteArray, sbyte chValue)
        {
            //如果pStringArray存在，则使用pStringArray与pSbyte配置使用
            //如果字符串存在，把字符串转为
            if (pEle == null)
            {
                return;
            }
            int nCount = pStringArray.Count();
            if (nCount <= 0)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    //找到字符
                    for (int i = 0; i < nCount; i++)
                    {
                        // The first matching index wins, so if pSbyteArray holds a value twice,
                        // the label at the earlier index is written.
                        if (chValue == pSbyteArray[i])
                        {
                            if (i == 0)
                            {
                                //不赋值为空字符
                                para.Set("");
                            }
                            else
                            {
                                para.Set(pStringArray[i]);
                            }
                            return;
                        }
                    }
                    //chValue不在pSbyte里面,则直接把chValue写入
                    para.Set(chValue.ToString());
                }
            }
        }
        /// <summary>
        /// Reads a float from parameter text, falling back to fInitValue for a missing, null, empty
        /// or unparsable text. A null element returns before fValue is touched.
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, float fInitValue, ref float fValue, bool bmmTom = false)
        {
            if (pEle == null)
            {
                return;
            }
            fValue = fInitValue;
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        //找到字符
                        if (!float.TryParse(str, out fValue))
                        {
                            fValue = fInitValue;
                            return;
                        }
                        // Scaling applies only after a successful parse: "250" with bmmTom gives
                        // 0.25, while "abc" gives fInitValue unscaled.
                        if (bmmTom)
                        {
                            fValue = (float)0.001 * fValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes a float as text, or an empty string when it lies within an absolute 0.001 of
        /// fInitValue. With fInitValue 0, 0.0005 writes "" and 0.002 writes "0.002".
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, float fInitValue, float fValue, bool bmTomm = false)
        {
            if (pEle == null)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    if (Math.Abs(fValue - fInitValue) < 0.001f)
                    {
                        para.Set("");
                        return;
                    }
                    if (!bmTomm)
                    {
                        para.Set(fValue.ToString());
                    }
                    else
                    {
                        // With bmTomm set, the value is passed through TGsGlobal.mTomm and the
                        // resulting integer is written as text.
                        int num = TGsGlobal.mTomm(fValue);
                        para.Set(num.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Reads a short; a missing, empty or unparsable text gives oInitValue, and so does an
        /// out-of-range one, since "40000" exceeds short's -32768 to 32767 and fails TryParse.
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, short oInitValue, ref short oValue)
        {
            if (pEle == null)
            {
                return;
            }
            oValue = oInitValue;
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        //找到字符
                        if (!short.TryParse(str, out oValue))
                        {
                            oValue = oInitValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes a short as text, or an empty string when it equals oInitValue exactly, so the
        /// reader above turns the blank back into oInitValue.
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, short oInitValue, short oValue)
        {
            if (pEle == null)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    if (oValue == oInitValue)
                    {
                        para.Set("");
                        return;
                    }
                    para.Set(oValue.ToString());
                }
            }
        }
        /// <summary>
        /// Reads an sbyte the same way as the short reader; text such as "200", beyond 127, fails
        /// the parse and yields chInitValue.
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, sbyte chInitValue, ref sbyte chValue)
        {
            if (pEle == null)
            {
                return;
            }
            chValue = chInitValue;
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        //找到字符
                        if (!sbyte.TryParse(str, out chValue))
                        {
                            chValue = chInitValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes an sbyte as text, blanking the parameter when the value equals chInitValue.
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, sbyte chInitValue, sbyte chValue)
        {
            if (pEle == null)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    if (chValue == chInitValue)
                    {
                        para.Set("");
                        return;
                    }
                    para.Set(chValue.ToString());
                }
            }
        }
        /// <summary>
        /// Reads text without any parsing: a non-empty parameter value is returned as is, and a
        /// missing or empty one gives sInitValue.
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, string sInitValue, ref string sValue)
        {
            if (pEle == null)
            {
                return;
            }
            sValue = sInitValue;
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        sValue = str;
                    }
                }
            }
        }
        /// <summary>
        /// Float form of the coded reader: labels are matched exactly, pSbyteArray[0] is the
        /// default, and unmatched text is parsed as a float, falling back to pSbyteArray[0].
        /// </summary>
        public void GetValueFromString(Element pEle, string cParamStr, string[] pStringArray, float[] pSbyteArray, ref float fValue, double precsion)
        {
            //如果pStringArray存在，则使用pStringArray与pSbyte配置使用
            //如果字符串存在，把字符串转为
            if (pEle == null)
            {
                return;
            }
            int nCount = pStringArray.Count();
            if (nCount <= 0)
            {
                return;
            }
            fValue = pSbyteArray[0];
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    string str = para.AsString();
                    if (str != null && str.Length > 0)
                    {
                        //找到字符
                        for (int i = 0; i < nCount; i++)
                        {
                            if (object.Equals(str, pStringArray[i]))
                            {
                                fValue = pSbyteArray[i];
                                return;
                            }
                        }
                        //用int short type值进行转换
                        if (!float.TryParse(str, out fValue))
                        {
                            fValue = pSbyteArray[0];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Float form of the coded writer: fValue matches an entry when it lies within precsion of
        /// it. With pStringArray {"a","b"}, pSbyteArray {0,2.5} and precsion 0.01: 2.504 writes
        /// "b", 0.005 writes "", and 1.3 writes "1.3".
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, string[] pStringArray, float[] pSbyteArray, float fValue, double precsion)
        {
            //如果pStringArray存在，则使用pStringArray与pSbyte配置使用
            //如果字符串存在，把字符串转为
            if (pEle == null)
            {
                return;
            }
            int nCount = pStringArray.Count();
            if (nCount <= 0)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    //找到字符
                    for (int i = 0; i < nCount; i++)
                    {
                        // The test is strict, so a value exactly precsion away does not match;
                        // with precsion 0 no entry matches and fValue is always written as a
                        // number.
                        if (Math.Abs(fValue - pSbyteArray[i]) < precsion)
                        {
                            if (i == 0)
                            {
                                //不赋值为空字符
                                para.Set("");
                            }
                            else
                            {
                                para.Set(pStringArray[i]);
                            }
                            return;
                        }
                    }
                    //fValue不在pSbyteArray里面,则直接把fValue写入
                    para.Set(fValue.ToString());
                }
            }
        }
        /// <summary>
        /// Writes text, blanking the parameter when sValue has the same characters as sInitValue,
        /// so the string reader turns the blank back into sInitValue.
        /// </summary>
        public void SetValueToString(Element pEle, string cParamStr, string sInitValue, string sValue)
        {
            if (pEle == null)
            {
                return;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    if (sValue == sInitValue)
                    {
                        para.Set("");
                        return;
                    }
                    para.Set(sValue);
                }
            }
        }
        /// <summary>
        /// Returns true as soon as a first parameter with the name exists, with its AsDouble value,
        /// which Revit reports in its internal units; on false, dValue is left unchanged.
        /// </summary>
        public bool GetDoubleFromELe(Element pEle, string cParamStr, ref double dValue)
        {
            if (pEle == null)
            {
                return false;
            }
            IList<Parameter> pList = pEle.GetParameters(cParamStr);
            if (pList.Count > 0)
            {
                Parameter para = pList[0];
                if (para != null)
                {
                    dValue = para.AsDouble();
                    return true;
                }
            }
            return false;
        }
        //加载柱信息文字
        public bool AddColPropertyTag(Level uplevel, FamilySymbol TagfamilySymbol)
        {
            // Set to true when an untagged column on uplevel passes IsPropertySet, even if
            // AddPropertyTag then returns null, so true means a tag was attempted, not that one
            // now exists.
            bool find = false;
            //locate tag position
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 21);
                TLinkedListNode<TGraph> graphNode = m_pColHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel))
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            // Untagged columns that fail IsPropertySet get no tag and do not
                            // affect the return value.
                            if (graphNode.Value.IsPropertySet(graphNode.Value.m_ele))
                            {
                                pTag = graphNode.Value.AddPropertyTag(TagfamilySymbol, 21);
                                if (pTag != null)
                                {
                                    pTagList.AddLast(pTag);
                                }
                                find = true;
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
            return find;
        }
        /// <summary>
        /// Beam counterpart of AddColPropertyTag, using the framing tag category and the same
        /// number for lookup and creation.
        /// </summary>
        public bool AddBeamPropertyTag(Level uplevel, FamilySymbol TagfamilySymbol)
        {
            bool find = false;
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 23);
                TLinkedListNode<TGraph> graphNode = m_pBeamHead.First;
                do
                {
                    if (graphNode.Value.IsLayerGraph(uplevel))
                    {
                        IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, graphNode.Value.m_ele);
                        //尚无符号
                        if (pTag == null)
                        {
                            if (graphNode.Value.IsPropertySet(graphNode.Value.m_ele))
                            {
                                pTag = graphNode.Value.AddPropertyTag(TagfamilySymbol, 23);
                                if (pTag != null)
                                {
                                    pTagList.AddLast(pTag);
                                }
                                // As in the column version, find reports an attempt: it becomes
                                // true whether or not AddPropertyTag returned a tag.
                                find = true;
                            }
                        }
                    }
                    graphNode = graphNode.Next;
                } while (graphNode != null);
                if (pTagList != null)
                {
                    pTagList.Clear();
                    pTagList = null;
                }
            }
            return find;
        }
    }
}

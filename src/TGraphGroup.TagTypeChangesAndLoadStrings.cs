/*
 * Keeps the tag types and loads of structural members in line with the symbols this tool chooses.
 * Four methods scan the IndependentTag elements of the active document, sort them by use code into
 * property, load, number, height or size tags of beams, slabs, columns and walls, and switch the
 * ones not yet on the matching target symbol. Each of them works on the document held by the
 * shared TGsGlobal.States.GraphGroup, not on this instance, and does nothing when that document is
 * null. Two helpers collect text notes by use code and then narrow them to the ones a given graph
 * claims. The remaining methods read one load string and pass it down a fixed chain of load-type
 * parsers for slabs, beams, columns or walls, stopping at the first parser that accepts it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /// <summary>
    /// 图形替代组类 2016/12/10
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 更改符号族类型
        /// </summary>
        /// <param name="bBeamPrp">梁族</param>
        /// <param name="bWallPrp">墙族</param>
        /// <param name="bSlabPrp">板族</param>
        /// <param name="bColPrp">柱族</param>
        /// <param name="bBeamLoad">梁荷载族</param>
        /// <param name="bWallLoad">墙荷载族</param>
        /// <param name="bSlabLoad">板荷载族</param>
        /// <param name="bColLoad">柱荷载族</param>
        /// <param name="pLevel">标高</param>
        public void ChangeTagType(bool bBeamPrp = true, bool bWallPrp = true, bool bSlabPrp = true, bool bColPrp = true,
            bool bBeamLoad = true, bool bWallLoad = true, bool bSlabLoad = true, bool bColLoad = true, Level pLevel = null)
        {
            // All lookups and changes go through the active UI document kept on the global
            // GraphGroup. When that document is null the method returns without collecting or
            // changing anything, and all flags are then ignored.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                // The collector is limited to IndependentTag elements only, so the cast in the
                // loop always yields a tag. Filtering by view is not done by the collector; it is
                // done by hand inside the loop.
                FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _collector.OfClass(typeof(IndependentTag));
                // There is one id list per member kind and tag role, eight in all. Only ids of
                // tags that really need a new type are stored, and each list is later passed whole
                // to a single ChangeTypeId call.
                TLinkedList<ElementId> _pBeamPrpHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pBeamLoadHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pSlabPrpHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pSlabLoadHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pColPrpHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pColLoadHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pWallPrpHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pWallLoadHead = new TLinkedList<ElementId>();
                // All eight target symbols are fetched up front, whether or not the matching flag
                // is set, because the loop below compares every sorted tag against its symbol
                // regardless of the flags.
                FamilySymbol _pBeamPrpFamily = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                FamilySymbol _pBeamLoadFamily = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                FamilySymbol _pSlabPrpFamily = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_FloorTags);
                FamilySymbol _pSlabLoadFamily = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_FloorTags);
                FamilySymbol _pColPrpFamily = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
                FamilySymbol _pColLoadFamily = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
                FamilySymbol _pWallPrpFamily = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_WallTags);
                FamilySymbol _pWallLoadFamily = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_WallTags);
                // With no level, tags of every view are considered. With a level, only tags owned
                // by the view that GetViewForLevel returns are kept. If that call yields null, the
                // check in the loop treats the null view as no filter at all, and tags of every
                // view are considered again.
                View _pView = null;
                if (pLevel != null)
                {
                    _pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                }
                
                // A tag whose use code matches none of the eight cases falls out of the switch and
                // is never changed.
                foreach (Element _element in _collector.ToElements())
                {
                    IndependentTag _tag = _element as IndependentTag;
                    if (_pView == null || _pView.Id == _tag.OwnerViewId)
                    {
                        // The use code alone decides the list. For example, a tag with code 23 is
                        // compared with the beam property symbol, and a tag with code 3 with the
                        // beam load symbol. A tag already on its target type is skipped with
                        // continue, so only tags that must change end up in a list.
                        switch (TGsGlobal.States.GraphGroup.GetEleUseType(_element))
                        {
                            case 23:
                                if (_tag.GetTypeId() == _pBeamPrpFamily.Id)
                                {
                                    continue;
                                }
                                _pBeamPrpHead.AddLast(_element.Id);
                                continue;
                            case 3:
                                if (_tag.GetTypeId() == _pBeamLoadFamily.Id)
                                {
                                    continue;
                                }
                                _pBeamLoadHead.AddLast(_element.Id);
                                continue;
                            case 24:
                                if (_tag.GetTypeId() == _pSlabPrpFamily.Id)
                                {
                                    continue;
                                }
                                _pSlabPrpHead.AddLast(_element.Id);
                                continue;
                            case 4:
                                if (_tag.GetTypeId() == _pSlabLoadFamily.Id)
                                {
                                    continue;
                                }
                                _pSlabLoadHead.AddLast(_element.Id);
                                continue;
                            case 21:
                                if (_tag.GetTypeId() == _pColPrpFamily.Id)
                                {
                                    continue;
                                }
                                _pColPrpHead.AddLast(_element.Id);
                                continue;
                            case 1:
                                if (_tag.GetTypeId() == _pColLoadFamily.Id)
                                {
                                    continue;
                                }
                                _pColLoadHead.AddLast(_element.Id);
                                continue;
                            case 22:
                                if (_tag.GetTypeId() == _pWallPrpFamily.Id)
                                {
                                    continue;
                                }
                                _pWallPrpHead.AddLast(_element.Id);
                                continue;
                            case 2:
                                if (_tag.GetTypeId() == _pWallLoadFamily.Id)
                                {
                                    continue;
                                }
                                _pWallLoadHead.AddLast(_element.Id);
                                continue;
                        }
                    }
                }

                // The flags only take effect here; the sorting above ran for every kind anyway.
                // The Count check keeps empty lists away from ChangeTypeId. Revit accepts such a
                // change only inside an open transaction, so the caller must have one running when
                // this method is called.
                if (bBeamPrp && _pBeamPrpHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pBeamPrpHead, _pBeamPrpFamily.Id);
                }
                if (bBeamLoad && _pBeamLoadHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pBeamLoadHead, _pBeamLoadFamily.Id);
                }
                if (bSlabPrp && _pSlabPrpHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pSlabPrpHead, _pSlabPrpFamily.Id);
                }
                if (bSlabLoad && _pSlabLoadHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pSlabLoadHead, _pSlabLoadFamily.Id);
                }
                if (bColPrp && _pColPrpHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pColPrpHead, _pColPrpFamily.Id);
                }
                if (bColLoad && _pColLoadHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pColLoadHead, _pColLoadFamily.Id);
                }
                if (bWallPrp && _pWallPrpHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pWallPrpHead, _pWallPrpFamily.Id);
                }
                if (bWallLoad && _pWallLoadHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pWallLoadHead, _pWallLoadFamily.Id);
                }

                // The lists are local and are not handed anywhere else, so emptying them and
                // dropping the references here has no effect outside this method.
                _pBeamPrpHead.Clear();
                _pBeamPrpHead = null;
                _pBeamLoadHead.Clear();
                _pBeamLoadHead = null;
                _pSlabPrpHead.Clear();
                _pSlabPrpHead = null;
                _pSlabLoadHead.Clear();
                _pSlabLoadHead = null;
                _pColPrpHead.Clear();
                _pColPrpHead = null;
                _pColLoadHead.Clear();
                _pColLoadHead = null;
                _pWallPrpHead.Clear();
                _pWallPrpHead = null;
                _pWallLoadHead.Clear();
                _pWallLoadHead = null;
            }
        }

        /// <summary>
        /// 更改构件编号符号族类型
        /// </summary>
        /// <param name="bBeamNum">梁标注</param>
        /// <param name="bWallNum">墙标注</param>
        /// <param name="bSlabNum">板标注</param>
        /// <param name="bColNum">柱标注</param>
        /// <param name="pLevel">标高</param>
        public void ChangeNumTagType(bool bBeamNum = true, bool bWallNum = true, bool bSlabNum = true, bool bColNum = true, Level pLevel = null)
        {
            // This runs the same scan as ChangeTagType, but with four lists and the number symbols
            // returned by GetNumFamilySymbol. It also does nothing when no UI document is active.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _collector.OfClass(typeof(IndependentTag));
                TLinkedList<ElementId> _pBeamNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pSlabNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pColNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pWallNumHead = new TLinkedList<ElementId>();
                // Each of the four number symbols is fetched even when its flag is false, since
                // the loop compares every sorted tag against it.
                FamilySymbol _pBeamNumFamily = TGsGlobal.States.GraphGroup.GetNumFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                FamilySymbol _pSlabNumFamily = TGsGlobal.States.GraphGroup.GetNumFamilySymbol(BuiltInCategory.OST_FloorTags);
                FamilySymbol _pColNumFamily = TGsGlobal.States.GraphGroup.GetNumFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
                FamilySymbol _pWallNumFamily = TGsGlobal.States.GraphGroup.GetNumFamilySymbol(BuiltInCategory.OST_WallTags);
                // A null level means tags of every view. A level whose view cannot be found also
                // leaves _pView null, which turns the view filter off.
                View _pView = null;
                if (pLevel != null)
                {
                    _pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                }
                
                foreach (Element _element in _collector.ToElements())
                {
                    IndependentTag _tag = _element as IndependentTag;
                    if (_pView == null || _pView.Id == _tag.OwnerViewId)
                    {
                        // Codes 31 to 34 select the list: 33 goes to beams, 34 to slabs, 31 to
                        // columns and 32 to walls. A tag already on its number symbol is skipped,
                        // and any other code is left alone.
                        switch (TGsGlobal.States.GraphGroup.GetEleUseType(_element))
                        {
                            case 33:
                                if (_tag.GetTypeId() == _pBeamNumFamily.Id)
                                {
                                    continue;
                                }
                                _pBeamNumHead.AddLast(_element.Id);
                                continue;
                            case 34:
                                if (_tag.GetTypeId() == _pSlabNumFamily.Id)
                                {
                                    continue;
                                }
                                _pSlabNumHead.AddLast(_element.Id);
                                continue;
                            case 31:
                                if (_tag.GetTypeId() == _pColNumFamily.Id)
                                {
                                    continue;
                                }
                                _pColNumHead.AddLast(_element.Id);
                                continue;
                            case 32:
                                if (_tag.GetTypeId() == _pWallNumFamily.Id)
                                {
                                    continue;
                                }
                                _pWallNumHead.AddLast(_element.Id);
                                continue;
                        }
                    }
                }

                // Each flag decides whether its list is applied, and an empty list is never passed
                // on. The change needs an open transaction on the caller's side.
                if (bBeamNum && _pBeamNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pBeamNumHead, _pBeamNumFamily.Id);
                }
                if (bSlabNum && _pSlabNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pSlabNumHead, _pSlabNumFamily.Id);
                }
                if (bColNum && _pColNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pColNumHead, _pColNumFamily.Id);
                }
                if (bWallNum && _pWallNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pWallNumHead, _pWallNumFamily.Id);
                }

                // Only local lists are released here; the document already holds the changed
                // types.
                _pBeamNumHead.Clear();
                _pBeamNumHead = null;
                _pSlabNumHead.Clear();
                _pSlabNumHead = null;
                _pColNumHead.Clear();
                _pColNumHead = null;
                _pWallNumHead.Clear();
                _pWallNumHead = null;
            }
        }

        /// <summary>
        /// 更改构件高度符号族类型
        /// </summary>
        /// <param name="bBeamHeigh">梁标注</param>
        /// <param name="bWallHeigh">墙标注</param>
        /// <param name="bSlabHeigh">板标注</param>
        /// <param name="bColHeigh">柱标注</param>
        /// <param name="pLevel">标高</param>
        public void ChangeHeighTagType(bool bBeamHeigh = true, bool bWallHeigh = true, bool bSlabHeigh = true, bool bColHeigh = true, Level pLevel = null)
        {
            // This follows ChangeNumTagType step for step. Only the symbols come from
            // GetHeighFamilySymbol and the codes are 51 to 54. The lists keep the Num names even
            // though they hold height tags.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _collector.OfClass(typeof(IndependentTag));
                TLinkedList<ElementId> _pBeamNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pSlabNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pColNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pWallNumHead = new TLinkedList<ElementId>();
                // All four height symbols are resolved before the loop, whatever the flags say,
                // because each sorted tag is compared against one of them.
                FamilySymbol _pBeamNumFamily = TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                FamilySymbol _pSlabNumFamily = TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_FloorTags);
                FamilySymbol _pColNumFamily = TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
                FamilySymbol _pWallNumFamily = TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_WallTags);
                // The view filter works as in the other methods: no level, or no view found for
                // the level, means tags of every view are checked.
                View _pView = null;
                if (pLevel != null)
                {
                    _pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                }

                foreach (Element _element in _collector.ToElements())
                {
                    IndependentTag _tag = _element as IndependentTag;
                    if (_pView == null || _pView.Id == _tag.OwnerViewId)
                    {
                        // Code 53 goes to the beam list, 54 to slabs, 51 to columns and 52 to
                        // walls. A tag already on its height symbol is skipped; other codes pass
                        // through untouched.
                        switch (TGsGlobal.States.GraphGroup.GetEleUseType(_element))
                        {
                            case 53:
                                if (_tag.GetTypeId() == _pBeamNumFamily.Id)
                                {
                                    continue;
                                }
                                _pBeamNumHead.AddLast(_element.Id);
                                continue;
                            case 54:
                                if (_tag.GetTypeId() == _pSlabNumFamily.Id)
                                {
                                    continue;
                                }
                                _pSlabNumHead.AddLast(_element.Id);
                                continue;
                            case 51:
                                if (_tag.GetTypeId() == _pColNumFamily.Id)
                                {
                                    continue;
                                }
                                _pColNumHead.AddLast(_element.Id);
                                continue;
                            case 52:
                                if (_tag.GetTypeId() == _pWallNumFamily.Id)
                                {
                                    continue;
                                }
                                _pWallNumHead.AddLast(_element.Id);
                                continue;
                        }
                    }
                }

                // A list is applied only when its flag is set and it holds at least one id. Like
                // the other methods, this needs an open transaction.
                if (bBeamHeigh && _pBeamNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pBeamNumHead, _pBeamNumFamily.Id);
                }
                if (bSlabHeigh && _pSlabNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pSlabNumHead, _pSlabNumFamily.Id);
                }
                if (bColHeigh && _pColNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pColNumHead, _pColNumFamily.Id);
                }
                if (bWallHeigh && _pWallNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pWallNumHead, _pWallNumFamily.Id);
                }

                // The lists are cleared and dropped once the changes are done.
                _pBeamNumHead.Clear();
                _pBeamNumHead = null;
                _pSlabNumHead.Clear();
                _pSlabNumHead = null;
                _pColNumHead.Clear();
                _pColNumHead = null;
                _pWallNumHead.Clear();
                _pWallNumHead = null;
            }
        }

        /// <summary>
        /// 更改构件尺寸符号族类型
        /// </summary>
        /// <param name="bBeamSize">梁标注</param>
        /// <param name="bWallSize">墙标注</param>
        /// <param name="bSlabSize">板标注</param>
        /// <param name="bColSize">柱标注</param>
        /// <param name="pLevel">标高</param>
        public void ChangeSizeTagType(bool bBeamSize = true, bool bWallSize = true, bool bSlabSize = true, bool bColSize = true, Level pLevel = null)
        {
            // Same scan again, with the symbols from GetSizeFamilySymbol and codes 41 to 44. It
            // returns at once when no UI document is active.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _collector.OfClass(typeof(IndependentTag));
                TLinkedList<ElementId> _pBeamNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pSlabNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pColNumHead = new TLinkedList<ElementId>();
                TLinkedList<ElementId> _pWallNumHead = new TLinkedList<ElementId>();
                // The four size symbols are fetched before the loop, even for kinds whose flag is
                // false.
                FamilySymbol _pBeamNumFamily = TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                FamilySymbol _pSlabNumFamily = TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_FloorTags);
                FamilySymbol _pColNumFamily = TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
                FamilySymbol _pWallNumFamily = TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_WallTags);
                // As before, a null level or a level without a view leaves the filter off, so tags
                // of every view are checked.
                View _pView = null;
                if (pLevel != null)
                {
                    _pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                }

                foreach (Element _element in _collector.ToElements())
                {
                    IndependentTag _tag = _element as IndependentTag;
                    if (_pView == null || _pView.Id == _tag.OwnerViewId)
                    {
                        // Code 43 routes to the beam list, 44 to slabs, 41 to columns and 42 to
                        // walls. Tags already on the matching size symbol are skipped.
                        switch (TGsGlobal.States.GraphGroup.GetEleUseType(_element))
                        {
                            case 43:
                                if (_tag.GetTypeId() == _pBeamNumFamily.Id)
                                {
                                    continue;
                                }
                                _pBeamNumHead.AddLast(_element.Id);
                                continue;
                            case 44:
                                if (_tag.GetTypeId() == _pSlabNumFamily.Id)
                                {
                                    continue;
                                }
                                _pSlabNumHead.AddLast(_element.Id);
                                continue;
                            case 41:
                                if (_tag.GetTypeId() == _pColNumFamily.Id)
                                {
                                    continue;
                                }
                                _pColNumHead.AddLast(_element.Id);
                                continue;
                            case 42:
                                if (_tag.GetTypeId() == _pWallNumFamily.Id)
                                {
                                    continue;
                                }
                                _pWallNumHead.AddLast(_element.Id);
                                continue;
                        }
                    }
                }

                // Only flagged, non-empty lists are switched to their size symbol. The caller must
                // have a transaction open.
                if (bBeamSize && _pBeamNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pBeamNumHead, _pBeamNumFamily.Id);
                }
                if (bSlabSize && _pSlabNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pSlabNumHead, _pSlabNumFamily.Id);
                }
                if (bColSize && _pColNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pColNumHead, _pColNumFamily.Id);
                }
                if (bWallSize && _pWallNumHead.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, _pWallNumHead, _pWallNumFamily.Id);
                }

                // The local lists are emptied and released at the end.
                _pBeamNumHead.Clear();
                _pBeamNumHead = null;
                _pSlabNumHead.Clear();
                _pSlabNumHead = null;
                _pColNumHead.Clear();
                _pColNumHead = null;
                _pWallNumHead.Clear();
                _pWallNumHead = null;
            }
        }

        /// <summary>
        /// 获得指定用户类型的所有文本
        /// </summary>
        /// <param name="iUserType">用户类型</param>
        /// <returns></returns>
        public TLinkedList<TextNote> GetAllTextNote(int iUserType)
        {
            // The result stays null when no UI document is active, so callers must tell null (no
            // document) apart from an empty list (no matching note).
            TLinkedList<TextNote> _pTextNoteHead = null;
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                // Both the class filter and the text note category filter are applied. The use
                // code is then checked for each element.
                _collector.OfClass(typeof(TextNote)).OfCategory(BuiltInCategory.OST_TextNotes);
                _pTextNoteHead = new TLinkedList<TextNote>();
                foreach (Element _element in _collector.ToElements())
                {
                    // Only notes whose use code equals iUserType exactly are kept. They are added
                    // in collector order, and there is no de-duplication.
                    if (iUserType != TGsGlobal.States.GraphGroup.GetEleUseType(_element))
                    {
                        continue;
                    }
                    _pTextNoteHead.AddLast(_element as TextNote);
                }
            }
            return _pTextNoteHead;
        }

        /// <summary>
        /// 获得构件下所有的文本
        /// </summary>
        /// <param name="pTextNoteHead">文本列表头</param>
        /// <param name="pGraph">构件</param>
        /// <returns></returns>
        public TLinkedList<TextNote> GetTextNoteForGraph(TLinkedList<TextNote> pTextNoteHead, TGraph pGraph)
        {
            // The result list is created before the input is checked, so a null or empty input
            // gives back an empty list, never null.
            TLinkedList<TextNote> _pSelectHead = new TLinkedList<TextNote>();
            if (pTextNoteHead != null && pTextNoteHead.First != null)
            {
                TLinkedListNode<TextNote> _pFirNode = pTextNoteHead.First;
                // The walk goes node by node from First through Next until it runs off the end.
                // pGraph.IsMyTextNote alone decides which notes are kept. The input list is only
                // read, and the kept notes stay in their input order.
                do
                {
                    if (pGraph.IsMyTextNote(_pFirNode.Value))
                    {
                        _pSelectHead.AddLast(_pFirNode.Value);
                    }

                    _pFirNode = _pFirNode.Next;
                } while (_pFirNode != null);
            }
            return _pSelectHead;
        }

        /// <summary>
        /// 从荷载字符串生成板荷载
        /// </summary>
        /// <param name="cLoadStr">荷载字符串</param>
        /// <param name="pLoadHead">荷载链表表头</param>
        /// <returns> 成功返回真，否则返回假</returns>
        public bool FormSlabLoadFromStr(string cLoadStr, TLinkedList<CFemLoad> pLoadHead)
        {
            // Null strings and strings shorter than two characters are rejected before any
            // parsing. For example, a one-character string returns false without GetCaseNo ever
            // being called.
            if (cLoadStr == null)
            {
                return false;
            }
            if (cLoadStr.Length < 2)
            {
                return false;
            }

            short _iCaseNo;
            sbyte _chCoord;//荷载的方向
            // The case number and the direction are both read from the same string by the shared
            // general information object. A case number of zero or below makes the method return
            // false before the direction is even read.
            _iCaseNo = TGsGlobal.States.m_cGeneralInform.GetCaseNo(cLoadStr);
            if (_iCaseNo <= 0)
            {
                return false;
            }
            // From here the parsers are tried in a fixed order: in-plane uniform force,
            // temperature difference, in-plane wind, then temperature gradient. The first parser
            // that returns non-null wins, so a string two parsers could both accept is always
            // taken by the earlier one. Each parser tried receives pLoadHead. If all four return
            // null, the method returns false.
            _chCoord = TGsGlobal.States.m_cGeneralInform.GetchCoord(cLoadStr);
            //平面内均布力
            if (CFemPlainUniForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //温差
            else if (CFemDeltT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //平面风压面荷载
            else if (CFemPlainWindUni.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //温度梯度
            else if (CFemGradT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 从荷载字符串生成梁荷载
        /// </summary>
        /// <param name="cLoadStr">荷载字符串</param>
        /// <param name="pLoadHead">荷载链表表头</param>
        /// <returns> 成功返回真，否则返回假</returns>
        public bool FormBeamLoadFromStr(string cLoadStr, TLinkedList<CFemLoad> pLoadHead)
        {
            if (cLoadStr == null)
            {
                return false;
            }
            if (cLoadStr.Length < 2)
            {
                return false;
            }

            //荷载工况号
            short _iCaseNo;
            //荷载的方向
            sbyte _chCoord;
            // Only a positive case number lets parsing go on; zero or below returns false.
            _iCaseNo = TGsGlobal.States.m_cGeneralInform.GetCaseNo(cLoadStr);
            if (_iCaseNo <= 0)
            {
                return false;
            }
            // Beam strings pass 0 as the last argument to the uniform force and concentrated force
            // parsers, where the wall version passes its chJudgeEdge. The ten parsers below are
            // tried in order, and the first one returning non-null ends the search with true.
            // Moving a parser up or down changes which load type a string that several of them
            // accept turns into.
            _chCoord = TGsGlobal.States.m_cGeneralInform.GetchCoord(cLoadStr);
            //均布力
            if (CFemUniForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead, 0) != null)
            {
                return true;
            }
            //局部梯形力
            else if (CFemLocTrapeForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //倾斜集中力
            else if (CFemConForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead,0) != null)
            {
                return true;
            }
            //集中力偶
            else if (CFemConMoment.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //均布力偶
            else if (CFemUniMoment.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //温差
            else if (CFemDeltT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //风压
            else if (CFemLineWindUni.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //梯度变化
            else if (CFemGradT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //抛物线
            else if (CFemParabola.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //折线
            else if (CFemBroken.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }

            // Reached only when all ten parsers returned null.
            return false;
        }

        /// <summary>
        /// 从荷载字符串生成柱荷载
        /// </summary>
        /// <param name="cLoadStr">荷载字符串</param>
        /// <param name="pLoadHead">荷载链表表头</param>
        /// <returns> 成功返回真，否则返回假</returns>
        public bool FormColumnLoadFromStr(string cLoadStr, TLinkedList<CFemLoad> pLoadHead)
        {
            // The same guards as for beams apply: null or fewer than two characters returns false.
            if (cLoadStr == null)
            {
                return false;
            }
            if (cLoadStr.Length < 2)
            {
                return false;
            }

            short _iCaseNo;//荷载工况号
            sbyte _chCoord;//荷载的方向
            // A case number of zero or below stops parsing with false.
            _iCaseNo = TGsGlobal.States.m_cGeneralInform.GetCaseNo(cLoadStr);
            if (_iCaseNo <= 0)
            {
                return false;
            }
            // The chain below is the same ten-step chain as FormBeamLoadFromStr, in the same order
            // and with 0 for the edge argument, so beam and column strings are read alike. A
            // change to one chain has to be matched in the other to keep them in step.
            _chCoord = TGsGlobal.States.m_cGeneralInform.GetchCoord(cLoadStr);
            //均布力
            if (CFemUniForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead, 0) != null)
            {
                return true;
            }
            //局部梯形力
            else if (CFemLocTrapeForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //倾斜集中力
            else if (CFemConForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead,0) != null)
            {
                return true;
            }
            //集中力偶
            else if (CFemConMoment.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //均布力偶
            else if (CFemUniMoment.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //温差
            else if (CFemDeltT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //风压
            else if (CFemLineWindUni.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //梯度变化
            else if (CFemGradT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //抛物线
            else if (CFemParabola.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //折线
            else if (CFemBroken.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }

            // Reached only when all ten parsers returned null.
            return false;
        }

        /// <summary>
        /// 从荷载字符串生成墙荷载
        /// </summary>
        /// <param name="cLoadStr">荷载字符串</param>
        /// <param name="pLoadHead">荷载链表表头</param>
        /// <param name="chJudgeEdge">判断楼层板边缘形式，只对均布荷载与板带结构梯形荷载有效
        ///                与墙倾斜荷载</param>
        /// <returns> 成功返回真，否则返回假</returns>
        public bool FormWallLoadFromStr(string cLoadStr, TLinkedList<CFemLoad> pLoadHead, sbyte chJudgeEdge = 1)
        {
            // Null or one-character strings are turned away before the case number is read.
            if (cLoadStr == null)
            {
                return false;
            }
            if (cLoadStr.Length < 2)
            {
                return false;
            }

            short _iCaseNo;//荷载工况号
            sbyte _chCoord;//荷载的方向
            // The case number must be positive; anything else returns false.
            _iCaseNo = TGsGlobal.States.m_cGeneralInform.GetCaseNo(cLoadStr);
            if (_iCaseNo <= 0)
            {
                return false;
            }
            // Unlike the beam and column versions, chJudgeEdge (1 unless given) is forwarded to
            // the uniform force and concentrated force parsers. The in-plane, temperature, wind
            // and gradient parsers take no such argument. The order is fixed and the first
            // non-null result wins.
            _chCoord = TGsGlobal.States.m_cGeneralInform.GetchCoord(cLoadStr);
            //均布力
            if (CFemUniForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead, chJudgeEdge) != null)
            {
                return true;
            }
            //倾斜集中力
            else if (CFemConForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead, chJudgeEdge) != null)
            {
                return true;
            }
            //平面内均布力
            else if (CFemPlainUniForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //平面内分布力
            else if (CFemPlainDisForce.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //温差
            else if (CFemDeltT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //风压
            else if (CFemPlainWindUni.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }
            //梯度变化
            else if (CFemGradT.GetLoadFromStr(_iCaseNo, _chCoord, cLoadStr, pLoadHead) != null)
            {
                return true;
            }

            // Reached only when all seven parsers returned null.
            return false;
        }
    }
}

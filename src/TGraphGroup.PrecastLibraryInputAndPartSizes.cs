/*
 * Sizes precast parts in the active Revit model and imports reinforcement and embedded parts onto
 * them from external parts-library .rvt files. Parts are picked in two ways. SingleInputPMPrecast
 * takes the one part under a point. RectInputPMPrecast takes the parts inside a rectangle,
 * filtered by kind. Both collect FamilyInstance elements on one level and pass them to
 * InputPrecast. InputPrecast shows a selection dialog, removes existing rebar and embedded parts
 * from the targets, then for each target opens its library file, optionally copies the library
 * part's data parameters onto the target type, and copies rebar and embedded parts across with a
 * transform that maps the library part's placement onto the target. Part kinds are recognised
 * everywhere by substrings of the family name, so the order of the name tests decides which kind a
 * name falls into.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 叠合底板
        /// <summary>
        /// Fills dB and dH with a plan size and dAngle with a rotation for the instance. It tries
        /// the family kinds in order by name substring and uses the first kind whose size reader
        /// succeeds. If none succeeds, it falls back to the instance bounding box and then to the
        /// type bounding box. It returns false with both sizes 0 only when the instance or its type
        /// is null or no box is found. Each kind maps its size components onto dB and dH
        /// differently.
        /// </summary>
        public bool GetAFamilyInstanceBH(FamilyInstance pFamilyInstance,ref double dB,ref double dH,ref double dAngle)
        {
            // The angle is reset first so every return path leaves a defined value, including the
            // instance bounding-box path, which never computes an angle.
            dAngle = 0;
            if (pFamilyInstance != null && pFamilyInstance.Symbol != null)
            {
                // 判断预制阳台板族
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制阳台"))
                {
                    float b = 0, h = 0, l = 0;
                    // A size reader that returns false does not end the search: control falls
                    // through to the later name tests and finally to the bounding boxes.
                    if (TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamilyInstance, ref b, ref h, ref l))
                    {
                        // The reader returns floats, converted here with Utils.mToFeet; b becomes
                        // dB, h becomes dH and l is unused.
                        dB = Utils.mToFeet(b);
                        dH = Utils.mToFeet(h);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 判断预制空调板族
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制空调板"))
                {
                    float b = 0, h = 0, l = 0;
                    // Same mapping as the balcony branch: b to dB, h to dH.
                    if (TGsGlobal.States.GraphGroup.GetCTBSize(pFamilyInstance, ref b, ref h, ref l))
                    {
                        dB = Utils.mToFeet(b);
                        dH = Utils.mToFeet(h);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 判断预制底板族
                if (pFamilyInstance.Symbol.Family.Name.Contains("叠合底板"))
                {
                    float b = 0, h = 0, l = 0, sssH = 0;
                    // The slab reader is called on this object rather than on
                    // TGsGlobal.States.GraphGroup, and its fourth output is ignored here.
                    if (GetPreSlabSize(pFamilyInstance, ref b, ref h, ref l, ref sssH))
                    {
                        dB = Utils.mToFeet(b);
                        dH = Utils.mToFeet(h);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 判断预制墙族
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制墙"))
                {
                    float b = 0, h = 0, w = 0;
                    if (TGsGlobal.States.GraphGroup.GetPreWallSize(pFamilyInstance, ref b, ref h, ref w))
                    {
                        // For walls the mapping is swapped: b goes to dH, h goes to dB and w is
                        // unused.
                        dH = Utils.mToFeet(b);
                        dB = Utils.mToFeet(h);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 预制梁墙
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制梁墙"))
                {
                    float b = 0, h = 0, w = 0;
                    // A name containing 预制梁墙 also contains 预制梁, so this test sits before the beam
                    // test below and beam-walls reach this reader first.
                    if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamilyInstance, ref b, ref h, ref w))
                    {
                        // Beam-walls and parapets take b as dH and w as dB; h is read but unused.
                        dH = Utils.mToFeet(b);
                        dB = Utils.mToFeet(w);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 预制女儿墙
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制女儿墙"))
                {
                    float b = 0, h = 0, w = 0;
                    if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref b, ref h, ref w))
                    {
                        dH = Utils.mToFeet(b);
                        dB = Utils.mToFeet(w);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }

                // 判断预制柱族
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制柱"))
                {
                    // 根据族类型判断预制柱
                    float b = 0, h = 0, l = 0;
                    if (TGsGlobal.States.GraphGroup.GetPreColSize(pFamilyInstance, ref b, ref h, ref l))
                    {
                        // Columns use the plain mapping: b to dB, h to dH.
                        dB = Utils.mToFeet(b);
                        dH = Utils.mToFeet(h);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }
                // 判断预制梁族
                if (pFamilyInstance.Symbol.Family.Name.Contains("预制梁"))
                {
                    float b = 0, h = 0, l = 0;
                    if (TGsGlobal.States.GraphGroup.GetPreBeamSize(pFamilyInstance, ref b, ref h, ref l))
                    {
                        // For beams dB is the length l and dH is b; h is unused.
                        dB = Utils.mToFeet(l);
                        dH = Utils.mToFeet(b);
                        GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                        return true;
                    }
                }

                // 取族实例的Bounding Box
                BoundingBoxXYZ bbox = pFamilyInstance.get_BoundingBox(null);
                // The instance box is in model coordinates, so the X and Y spans are axis-aligned
                // extents of the placed part, not its own width and depth when it is rotated.
                // dAngle stays 0 on this path.
                if (bbox != null)
                {
                    dB = Math.Abs(bbox.Max.X - bbox.Min.X);
                    dH = Math.Abs(bbox.Max.Y - bbox.Min.Y);
                    return true;
                }

                // 取族类型的Bounding Box
                bbox = pFamilyInstance.Symbol.get_BoundingBox(null);
                // Reached only when the instance box is null; the type box is used, together with
                // the instance's real angle.
                if (bbox != null)
                {

                    dB = Math.Abs(bbox.Max.X - bbox.Min.X);
                    dH = Math.Abs(bbox.Max.Y - bbox.Min.Y);
                    GetAFamilyInstanceAngle(pFamilyInstance, ref dAngle);
                    return true;
                }
            }
            // Both sizes are zeroed on failure so callers never see leftover input values.
            dB = dH = 0;
            return false;
        }
        /// <summary>
        /// Takes the direction of the instance's local X axis (basis 0 of its transform) and turns
        /// its X and Y components into a plan angle with TGsGlobal.GetAngle, measured from the
        /// origin. A null transform gives 0, and the method always returns true.
        /// </summary>
        public bool GetAFamilyInstanceAngle(FamilyInstance pFamilyInstance, ref double dAngle)
        {
            Transform trans = pFamilyInstance.GetTransform();
            if (trans != null)
            {
                XYZ xyzB = trans.get_Basis(0);
                dAngle = TGsGlobal.GetAngle(0, 0, (float)xyzB.X, (float)xyzB.Y);
            }
            else
            {
                dAngle = 0;
            }
            return true;
        }
        #endregion
        #region 导入生产管理部品库
        /// <summary>
        /// Imports the first family instance on pLevel whose family matches szName and which
        /// OnFamilyInstanceGraph reports at (dx0, dy0), then stops; it returns false when none
        /// matches. The special name 其它预制构件 matches any family containing 预制 that is not a wall,
        /// column, beam, slab or stair, like the catch-all branch in RectInputPMPrecast.
        /// </summary>
        public bool SingleInputPMPrecast(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, string szName)
        {
            IList<Element> eeList = collector.ToElements();
            foreach (Element pElement in eeList)
            {
                // Exact type test, so elements of classes derived from FamilyInstance are skipped.
                if (pElement.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (Autodesk.Revit.DB.FamilyInstance)pElement;
                    // Only instances whose LevelId is exactly pLevel count; parts on other levels
                    // are ignored even if they lie under the point.
                    if (pFamilyInstance.LevelId == pLevel.Id)
                    {
                        if (pFamilyInstance.Symbol.Family.Name.Contains(szName) ||
                            (szName == "其它预制构件" && 
                            !pFamilyInstance.Symbol.Family.Name.Contains("预制墙") && !pFamilyInstance.Symbol.Family.Name.Contains("预制柱") &&
                            !pFamilyInstance.Symbol.Family.Name.Contains("预制梁") && !pFamilyInstance.Symbol.Family.Name.Contains("叠合底板") &&
                            !pFamilyInstance.Symbol.Family.Name.Contains("预制楼梯") && pFamilyInstance.Symbol.Family.Name.Contains("预制")))
                        {
                            if (OnFamilyInstanceGraph(dx0, dy0, pFamilyInstance))
                            {
                                // A one-element list is built because InputPrecast works on a
                                // linked list; the selection dialog still appears for this single
                                // part.
                                TLinkedList<Element> eleList = new TLinkedList<Element>();
                                eleList.AddLast(pElement);
                                InputPrecast(eleList);
                                eleList.Clear();
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Gathers every family instance on pLevel that RectFamilyInstanceGraph accepts for the
        /// rectangle (bRectCross is passed through), keeps those whose kind flag is set, and
        /// imports them all in one InputPrecast call. Returns false at once when all six flags are
        /// off, and also when nothing was kept.
        /// </summary>
        public bool RectInputPMPrecast(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, bool bRectCross, bool bCol, bool bWall, bool bBeam, bool bSlab, bool bStair, bool bGraph)
        {
            if (!bCol && !bWall && !bBeam && !bSlab && !bStair && !bGraph) return false;
            TLinkedList<Element> eleList = new TLinkedList<Element>();
            IList<Element> m_eeList = collector.ToElements();
            foreach (Element pElement in m_eeList)
            {
                if (pElement.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (Autodesk.Revit.DB.FamilyInstance)pElement;
                    if (pFamilyInstance.LevelId == pLevel.Id)
                    {
                        if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, pFamilyInstance))
                        {
                            // The else-if chain gives each name exactly one kind, by first match.
                            // A 预制梁墙 name fails the wall test and lands with beams, and the final
                            // 预制 test catches every other precast family under bGraph. For
                            // example, 预制柱-A with bCol false is dropped rather than retried as a
                            // general precast part.
                            if (pFamilyInstance.Symbol.Family.Name.Contains("预制柱"))
                            {
                                if (bCol)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                            else if (pFamilyInstance.Symbol.Family.Name.Contains("预制墙"))
                            {
                                if (bWall)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                            else if (pFamilyInstance.Symbol.Family.Name.Contains("预制梁"))
                            {
                                if (bBeam)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                            else if (pFamilyInstance.Symbol.Family.Name.Contains("叠合底板"))
                            {
                                if (bSlab)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                            else if (pFamilyInstance.Symbol.Family.Name.Contains("预制楼梯"))
                            {
                                if (bStair)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                            else if (pFamilyInstance.Symbol.Family.Name.Contains("预制"))
                            {
                                if (bGraph)
                                {
                                    eleList.AddLast(pElement);
                                }
                            }
                        }
                    }
                }
            }
            // Returns true once something has been passed on, even if the user then cancels the
            // dialog inside InputPrecast.
            if (eleList.Count > 0)
            {
                InputPrecast(eleList);
                eleList.Clear();
                return true;
            }
            return false;
        }
        #region 导入预制构件生产部品库
        /// <summary>
        /// For callers holding an IList: copies the elements in order into a TLinkedList and runs
        /// the linked-list overload; an empty list returns at once.
        /// </summary>
        public void InputPrecast(IList<Element> eeList)
        {
            if (eeList.Count <= 0) return;
            TLinkedList<Element> eleList = new TLinkedList<Element>();
            foreach (Element pElement in eeList)
            {
                eleList.AddLast(pElement);
            }
            if (eleList.Count > 0)
            {
                InputPrecast(eleList);
                eleList.Clear();
            }
        }
        // 删除构件上的钢筋
        public void DelSteelOnPrecast(TLinkedList<Element> eList)
        {
            // Scans every Rebar in the active document and deletes those whose host id equals the
            // id of any element in eList, stopping the list walk at the first match.
            // Document.Delete needs an open Revit transaction, which this method does not start.
            if (eList == null) return;
            // An empty list returns before the scan; the do-while below reads eList.First without
            // checking it.
            if (eList.First == null) return;
            // 全部删除预制构件上的钢筋
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(Rebar));
            collector.OfCategory(BuiltInCategory.OST_Rebar);
            IList<Element> elements = collector.ToElements();
            // Deleting inside the loop does not disturb it, because ToElements has already built
            // the list being iterated.
            foreach (Element pElement in elements)
            {
                if (pElement.GetType() == typeof(Rebar))
                {
                    Rebar pSteel = (Rebar)pElement;
                    ElementId pId = pSteel.GetHostId();
                    TLinkedListNode<Element> p = eList.First;
                    do
                    {
                        if (pId == p.Value.Id)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pElement.Id);
                            break;
                        }
                        p = p.Next;
                    } while (p != null);
                }
            }
        }
        // 删除构件上的预埋配件
        // 删除邻接的预埋件,构件名称则删除
        public void DelBuildInOnPrecast(TLinkedList<Element> eList, string[] szEmbededPartNames = null)
        {
            // Runs the single-element overload for each part in eList; a null or empty list does
            // nothing.
            if (eList == null) return;
            if (eList.First == null) return;
            // 全部删除预制构件上的预埋配件
            foreach (Element pEle in eList)
            {
                DelBuildInOnPrecast(pEle, szEmbededPartNames);
            }
        }
        /// <summary>
        /// Deletes family instances whose solid geometry intersects pEle and which either carry the
        /// 标记 parameter value 预埋配件 or, when szEmbededPartNames is given, have a family name
        /// containing one of those names. The mark test runs first, and bOk keeps the same element
        /// from being deleted a second time by the name test.
        /// </summary>
        public void DelBuildInOnPrecast(Element pEle, string[] szEmbededPartNames = null)
        {
            // 全部删除预制构件上的预埋配件
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            ElementIntersectsElementFilter filter = new ElementIntersectsElementFilter(pEle);
            collector.WherePasses(filter);
            IList<Element> elements = collector.ToElements();
            foreach (Element pElement in elements)
            {
                if (pElement.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                {
                    bool bOk = false;
                    Parameter pPara = pElement.LookupParameter("标记");
                    if (pPara != null)
                    {
                        string szName = pPara.AsString();
                        // AsString can return null for an unset parameter, hence the null check
                        // before Equals.
                        if (szName != null && szName.Equals("预埋配件"))
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pElement.Id);
                            bOk = true;
                        }
                    }
                    if (!bOk && szEmbededPartNames != null)
                    {
                        Autodesk.Revit.DB.FamilyInstance pFamilyInstance = (Autodesk.Revit.DB.FamilyInstance)pElement;
                        if (IsEmbededPart(pFamilyInstance.Symbol.Family.Name, szEmbededPartNames))
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pElement.Id);
                        }
                    }
                }
            }
        }
        // 判断是否同某名称开头
        public bool IsEmbededPart(string sName, string[] m_szEmbededPartName)
        {
            // Matches when sName contains any entry anywhere in it, so 预埋吊钉A matches the entry 吊钉.
            // A null or empty array matches nothing.
            if (m_szEmbededPartName == null || m_szEmbededPartName.Length == 0) return false;
            for (int i = 0; i < m_szEmbededPartName.Length; i++)
            {
                if (sName.Contains(m_szEmbededPartName[i]))
                {
                    return true;
                }
            }
            return false;
        }

        // 导入预制构件生产部品库
        public void InputPrecast(TLinkedList<Element> eList)
        {
            // Imports library content onto each part in eList. For each part it finds a library
            // .rvt, opens it, copies its data parameters, rebar and embedded parts onto the part,
            // and then closes it.
            if (eList == null) return;
            if (eList.First == null) return;
            string sslibPath = "", scLibPath, swLibPath, slLibPath, sLtLibPath, sMtLibPath;
            sMtLibPath = sLtLibPath = slLibPath = swLibPath = scLibPath = sslibPath;
            // Fills the six per-kind library directories; as used below they serve slabs, beams,
            // columns, walls, stairs and other parts, in that ref order.
            TGsGlobal.Application.GetPartsLibDir(ref sLtLibPath, ref sMtLibPath, ref scLibPath, ref slLibPath, ref swLibPath, ref sslibPath, false);
            // With concrete sizes and rebar both off, and embedded parts off or unnamed, there is
            // nothing to import, so the method returns before showing the dialog.
            if (!TEleInputPreLib.m_bConcrete && !TEleInputPreLib.m_bSteel)
            {
                if (!TEleInputPreLib.m_bEmbededPart || TEleInputPreLib.m_szEmbededPartName.Length <= 0) return;
            }

            // 构件列表中视图为空：拷贝预制钢筋到构件上之前的视图设置
            View3D view = null;
            // The first 3D view named 三维视图 is kept so copied rebar can be shown solid in it; if
            // there is none, view stays null and that step is skipped.
            FilteredElementCollector collectorView = new FilteredElementCollector(m_activeUIDocument.Document);
            collectorView.OfClass(typeof(View3D));
            foreach (Element pEle in collectorView.ToElements())
            {
                if (pEle.Name.Equals("三维视图"))
                {
                    view = pEle as View3D;
                    break;
                }
            }

            // 生成构件实体列表对话框
            FormSelectPrecastParts dlg = new FormSelectPrecastParts(eList);
            // Cancelling the dialog leaves the model untouched, because deletion only happens
            // after OK.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // 删除当前构件的钢筋
            if (TEleInputPreLib.m_bSteel)
            {
                // Old rebar and embedded parts are removed from all selected parts before any
                // library file is opened, so the copies added later are not caught by the same
                // deletion.
                DelSteelOnPrecast(eList);
            }
            // The configured name string is split once into an array that both the deletion step
            // and the per-file embedded-part filter use.
            string[] szEmbededPartNames = TGsGlobal.GetStringArrayFromString(TEleInputPreLib.m_szEmbededPartName);
            // 删除预埋配件
            if (TEleInputPreLib.m_bEmbededPart)
            {
                DelBuildInOnPrecast(eList, szEmbededPartNames);
            }
            // pFIPrecast is the target part in the model; pFIForModify is the reference part found
            // in the library document currently open.
            FamilyInstance pFIForModify = null;
            FamilyInstance pFIPrecast = null;

            TLinkedListNode<Element> p = eList.First;
            // Parts are matched to dlg.m_sPartsPaths by their position in eList.
            int iSelIndex = 0;
            do
            {
                if (p.Value.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                {
                    FamilyInstance pFInstance = (Autodesk.Revit.DB.FamilyInstance)p.Value;
                    pFIPrecast = pFInstance;
                    double dx = 0, dy = 0, dz = 0;
                    GetAFamilyInstancePos(pFInstance, ref dx, ref dy, ref dz);
                    string szLibFiles = "";
                    // A blank dialog entry falls back to the part's 部品库文件名 parameter, then to the
                    // element name. Either way only a file name is expected, so a backslash and
                    // the kind's library directory are put in front. Example: a slab named DB-01
                    // with no parameter becomes sLtLibPath + \DB-01, and .rvt is appended below.
                    if (dlg.m_sPartsPaths[iSelIndex] == null || dlg.m_sPartsPaths[iSelIndex].Length <= 0)
                    {
                        GetValueFromString(p.Value, "部品库文件名", "", ref szLibFiles);
                        if (szLibFiles.Length <= 0)
                        {
                            szLibFiles = p.Value.Name;
                        }
                        szLibFiles = "\\" + szLibFiles;
                        if (pFInstance.Symbol.Family.Name.Contains("叠合底板"))
                        {
                            szLibFiles = sLtLibPath + szLibFiles;
                        }
                        else if (pFInstance.Symbol.Family.Name.Contains("预制梁"))
                        {
                            szLibFiles = sMtLibPath + szLibFiles;
                        }
                        else if (pFInstance.Symbol.Family.Name.Contains("预制墙"))
                        {
                            szLibFiles = slLibPath + szLibFiles;
                        }
                        else if (pFInstance.Symbol.Family.Name.Contains("预制柱"))
                        {
                            szLibFiles = scLibPath + szLibFiles;
                        }
                        else if (pFInstance.Symbol.Family.Name.Contains("预制楼梯"))
                        {
                            szLibFiles = swLibPath + szLibFiles;
                        }
                        else
                        {
                            szLibFiles = sslibPath + szLibFiles;
                        }
                    }
                    else
                    {
                        szLibFiles = dlg.m_sPartsPaths[iSelIndex];
                        // A dialog entry that already contains a backslash is used as a full path.
                        // Otherwise it is resolved against the kind's directory with the same
                        // name-test order as above, so 预制梁墙 goes to the beam directory.
                        if (!szLibFiles.Contains("\\"))
                        {
                            szLibFiles = "\\" + szLibFiles;
                            if (pFInstance.Symbol.Family.Name.Contains("叠合底板"))
                            {
                                szLibFiles = sLtLibPath + szLibFiles;
                            }
                            else if (pFInstance.Symbol.Family.Name.Contains("预制梁"))
                            {
                                szLibFiles = sMtLibPath + szLibFiles;
                            }
                            else if (pFInstance.Symbol.Family.Name.Contains("预制墙"))
                            {
                                szLibFiles = slLibPath + szLibFiles;
                            }
                            else if (pFInstance.Symbol.Family.Name.Contains("预制柱"))
                            {
                                szLibFiles = scLibPath + szLibFiles;
                            }
                            else if (pFInstance.Symbol.Family.Name.Contains("预制楼梯"))
                            {
                                szLibFiles = swLibPath + szLibFiles;
                            }
                            else
                            {
                                szLibFiles = sslibPath + szLibFiles;
                            }
                        }
                    }
                    // A path that already contains .rvt or .RVT is left alone; any other spelling,
                    // or no extension at all, gets .rvt appended.
                    if (!szLibFiles.Contains(".rvt") && !szLibFiles.Contains(".RVT"))
                    {
                        szLibFiles += ".rvt";
                    }
                    // A missing file is reported and that part is skipped; the loop moves on to
                    // the next part.
                    bool bOk = System.IO.File.Exists(szLibFiles);
                    if (!bOk)
                    {
                        MessageBox.Show("部品库文件：" + szLibFiles + " 不存在！");
                    }
                    else
                    {
                        // The library opens as a separate document and both branches below close
                        // it with Close(false), discarding any change made to it.
                        Document newDocument = m_commandData.Application.Application.OpenDocumentFile(szLibFiles);
                        double swX = 0, swY = 0, swZ = 0;
                        Transform swTrans = null;
                        FilteredElementCollector pCol = new FilteredElementCollector(newDocument);
                        pCol.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
                        pCol.OfCategory(BuiltInCategory.OST_GenericModel);
                        bOk = false;
                        pFIForModify = null;
                        IList<Element> miElements = pCol.ToElements();
                        // Only the first generic-model instance whose family name contains 叠合 or
                        // 预制 serves as the library's reference part; its transform, or identity if
                        // null, anchors the copy transform.
                        foreach (Element pElement in miElements)
                        {
                            if (pElement.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                            {
                                pFInstance = (Autodesk.Revit.DB.FamilyInstance)pElement;
                                if (pFInstance.Symbol.Family.Name.Contains("叠合") || pFInstance.Symbol.Family.Name.Contains("预制"))
                                {
                                    GetAFamilyInstancePos(pFInstance, ref swX, ref swY, ref swZ);
                                    swTrans = pFInstance.GetTransform();
                                    if (swTrans == null) swTrans = Transform.Identity;
                                    bOk = true;
                                    pFIForModify = pFInstance;
                                    break;
                                }
                            }
                        }
                        if (!bOk)
                        {
                            MessageBox.Show("部品库文件：" + szLibFiles + " 中没有找到混凝土构件！");
                            newDocument.Close(false);
                        }
                        else
                        {
                            // ModPrecastConcreteSize writes type parameters of the target's
                            // symbol, so every instance sharing that type changes as well.
                            if (TEleInputPreLib.m_bConcrete)
                            {
                                // 修改构件尺寸
                                ModPrecastConcreteSize(pFIForModify, pFIPrecast);
                            }

                            // 拿当前族的钢筋和预埋件
                            TLinkedList<ElementId> steelList = new TLinkedList<ElementId>();
                            // Rebar and embedded-part ids from the library are pooled in one list
                            // so a single CopyElements call moves them all with the same
                            // transform.
                            if (TEleInputPreLib.m_bSteel)
                            {
                                FilteredElementCollector codeCol = new FilteredElementCollector(newDocument);
                                codeCol.OfClass(typeof(Rebar));
                                codeCol.OfCategory(BuiltInCategory.OST_Rebar);
                                IList<Element> codeElements = codeCol.ToElements();
                                // 拿当前族的钢筋
                                foreach (Element pElement in codeElements)
                                {
                                    if (pElement.GetType() == typeof(Rebar))
                                    {
                                        steelList.AddLast(pElement.Id);
                                    }
                                }
                            }
                            // 拿当前族的预埋配件
                            if (TEleInputPreLib.m_bEmbededPart && TEleInputPreLib.m_szEmbededPartName.Length > 0)
                            {
                                // Embedded parts are chosen in the library by family name through
                                // IsEmbededPart, not by the 标记 mark that the deletion step also
                                // checks in the model.
                                FilteredElementCollector codeCol = new FilteredElementCollector(newDocument);
                                codeCol.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
                                codeCol.OfCategory(BuiltInCategory.OST_GenericModel);
                                IList<Element> codeElements = codeCol.ToElements();
                                foreach (Element pElement in codeElements)
                                {
                                    if (pElement.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                                    {
                                        pFInstance = (Autodesk.Revit.DB.FamilyInstance)pElement;
                                        if (IsEmbededPart(pFInstance.Symbol.Family.Name, szEmbededPartNames))
                                        {
                                            steelList.AddLast(pElement.Id);
                                        }
                                    }
                                }
                            }
                            if (steelList.Count > 0)
                            {
                                Autodesk.Revit.DB.Transform qq, qqq = pFIPrecast.GetTransform();
                                if (qqq == null) qqq = Transform.Identity;
                                // qq is the target transform times the inverse of the library
                                // part's transform, which carries anything placed relative to the
                                // library part to the same relative place on the target. Example:
                                // a library part at identity and a target shifted by (10, 5, 0)
                                // give a pure shift of (10, 5, 0) to every copy.
                                qq = new Transform(qqq);
                                qq = qq * swTrans.Inverse;
                                // Copies between documents; the returned ids belong to the active
                                // document.
                                ICollection<ElementId> pCopyElements = global::Autodesk.Revit.DB.ElementTransformUtils.CopyElements(newDocument,
                                    steelList,
                                    m_activeUIDocument.Document,
                                    qq, null);
                                if (pCopyElements != null)
                                {
                                    Autodesk.Revit.DB.Line line = null;
                                    // With m_bRot180 set, every copy is turned half a turn about a
                                    // vertical axis through the target position (dx, dy) read
                                    // earlier by GetAFamilyInstancePos.
                                    if (TEleInputPreLib.m_bRot180)
                                    {
                                        line = (global::Autodesk.Revit.DB.Line.CreateBound(
                                        new Autodesk.Revit.DB.XYZ(dx, dy, 0),
                                        new Autodesk.Revit.DB.XYZ(dx, dy, 1)));
                                    }
                                    foreach (ElementId i in pCopyElements)
                                    {
                                        Element pElement = m_activeUIDocument.Document.GetElement(i);
                                        if (pElement != null && pElement.GetType() == typeof(Autodesk.Revit.DB.Structure.Rebar))
                                        {
                                            Autodesk.Revit.DB.Structure.Rebar pSteel = (Autodesk.Revit.DB.Structure.Rebar)pElement;
                                            // Copied rebar is rehosted to the target part; other
                                            // copies, such as embedded parts, are only rotated.
                                            pSteel.SetHostId(m_activeUIDocument.Document, p.Value.Id);
                                            if (view != null)
                                            {
                                                pSteel.SetSolidInView(view, true);
                                            }
                                        }
                                        // 旋转180度
                                        if (pElement != null && TEleInputPreLib.m_bRot180)
                                        {
                                            ElementTransformUtils.RotateElement(m_activeUIDocument.Document, pElement.Id, line, Math.PI);
                                        }
                                    }
                                }
                            }
                            steelList.Clear();
                            // 关闭文件
                            newDocument.Close(false);
                        }
                    }
                }
                // Index and node advance together on every pass, so nodes that are not family
                // instances still use up their dialog entry.
                iSelIndex++;
                p = p.Next;
            } while (p != null);
        }
        #endregion
        #region 修改生产管理部品库构件
        #region 修改叠合底板模型长
        #region 修改混凝土构件尺寸
        /// <summary>
        /// Copies writable Data-group parameters from the source type to the destination type by
        /// matching definition name, writing through the destination's storage type. ElementId and
        /// other storage types are passed over. Only the first destination parameter with a
        /// matching name is used. Returns true whenever both instances are non-null and share a
        /// category, whether or not any parameter matched.
        /// </summary>
        public bool ModPrecastConcreteSize(FamilyInstance pSrcFamilyInstance, FamilyInstance pDesFamilyInstance)
        {
            if (pSrcFamilyInstance == null || pDesFamilyInstance == null) return false;
            // Returns false without changing anything when the instances have different categories,
            // so sizes are copied only between parts of the same category.
            if (!pSrcFamilyInstance.Category.Id.Equals(pDesFamilyInstance.Category.Id)) return false;
            // 更改参数
            foreach (Parameter pSrcPara in pSrcFamilyInstance.Symbol.Parameters)
            {
                if (pSrcPara.Definition.ParameterGroup == BuiltInParameterGroup.PG_DATA)
                {
                    // 不只读的参数
                    if (!pSrcPara.IsReadOnly)
                    {
                        foreach (Parameter pDesPara in pDesFamilyInstance.Symbol.Parameters)
                        {
                            if (pSrcPara.Definition.Name == pDesPara.Definition.Name)
                            {
                                if (pDesPara.StorageType == StorageType.Double)
                                {
                                    pDesPara.Set(pSrcPara.AsDouble());
                                    break;
                                }
                                else if (pDesPara.StorageType == StorageType.Integer)
                                {
                                    pDesPara.Set(pSrcPara.AsInteger());
                                    break;
                                }
                                else if (pDesPara.StorageType == StorageType.String)
                                {
                                    pDesPara.Set(pSrcPara.AsString());
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion
        // 取当前视图有多少个可取的构件
        public bool GetAllSameLenPrecast(FamilySymbol pFamilySymbol, ref float[] fBs, ref FamilySymbol[] pFamilySymbols)
        {
            // 底板的尺寸
            float sfB = 0, sfH = 0, sfL = 0;
            // Lists the given slab type first, followed by other types of the same family whose H
            // and L match it within 0.001 and whose B differs from every B already listed. fBs and
            // pFamilySymbols get the B values and symbols in the same order. Returns false only
            // when the given type's size cannot be read.
            float sfSH = 0;
            // 取底板尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreSlabSize(pFamilySymbol, ref sfB, ref sfH, ref sfL, ref sfSH))
            {
                return false;
            }
            // Fixed scratch arrays cap the result at 100 entries, and the loop stops once that
            // many are collected.
            float[] sfsLs = new float[100];
            FamilySymbol[] sFdSs = new FamilySymbol[100];
            // 可以取的
            int iCount = 0;
            float s = 0;
            // 同族底板的尺寸
            float fB, fH, fL;
            float fsH = s;
            fL = s;
            fH = s;
            fB = s;
            // The search covers every generic-model family type in the whole document.
            FilteredElementCollector collectorGraphGroup =
                new FilteredElementCollector(m_activeUIDocument.Document);
            collectorGraphGroup.OfClass(typeof(FamilySymbol));
            if (collectorGraphGroup != null)
            {
                collectorGraphGroup.OfCategory(BuiltInCategory.OST_GenericModel);
            }
            IList<Element> elements = collectorGraphGroup.ToElements();
            // 第一个预制构件是为了替换的
            iCount = 1;
            // Example: given B 0.6, H 0.06, L 3.0 and sibling types at the same H and L with B
            // 0.5, 0.6 and 0.7, the result is 0.6, 0.5, 0.7; the second 0.6 is dropped as a
            // duplicate.
            sfsLs[0] = sfB; sFdSs[0] = pFamilySymbol;
            foreach (Element pElement in elements)
            {
                FamilySymbol pFDSymbol = pElement as FamilySymbol;
                if (pFDSymbol.Family.Name == pFamilySymbol.Family.Name &&
                    pFDSymbol.Id != pFamilySymbol.Id)
                {
                    // Inactive types are activated before their size is read; activation changes
                    // the document, so this needs an open transaction.
                    if (!pFDSymbol.IsActive)
                    {
                        pFDSymbol.Activate();
                    }
                    if (TGsGlobal.States.GraphGroup.GetPreSlabSize(pFDSymbol, ref fB, ref fH, ref fL, ref fsH))
                    {
                        if (Math.Abs(sfH - fH) < 0.001 && Math.Abs(sfL - fL) < 0.001)
                        {
                            // 是否已存入
                            bool bExist = false;
                            for (int i = 0; i < iCount; i++)
                            {
                                if (Math.Abs(fB - sfsLs[i]) < 0.001)
                                {
                                    bExist = true;
                                    break;
                                }
                            }
                            if (!bExist)
                            {
                                sfsLs[iCount] = fB;
                                sFdSs[iCount] = pFDSymbol;
                                iCount++;
                                if (iCount == 100) break;
                            }
                        }
                    }
                }
            }
            fBs = new float[iCount];
            pFamilySymbols = new FamilySymbol[iCount];
            for (int i = 0; i < iCount; i++)
            {
                fBs[i] = sfsLs[i];
                pFamilySymbols[i] = sFdSs[i];
            }
            return true;
        }
        #region 取预制梁尺寸
        /// <summary>
        /// Reads B, H and L from the type's parameters. For each, it takes the first parameter
        /// under the short name, otherwise under 叠合梁宽度, 叠合梁高度 or 叠合梁长度, and converts it with
        /// Utils.FeetTom. It returns false at the first dimension found under neither name, leaving
        /// values already read in their ref arguments. Example: a type with 叠合梁宽度 but no B still
        /// gets fB from the long name.
        /// </summary>
        public bool GetPreBeamSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fL)
        {
            bool bOk = false;
            IList<Parameter> parameters = familySymbol.GetParameters("B");
            Parameter pPara;
            if (parameters.Count > 0)
            {
                pPara = parameters[0];
                if (pPara != null)
                {
                    fB = (float)Utils.FeetTom(pPara.AsDouble());
                    bOk = true;
                }
            }
            if (!bOk)
            {
                parameters = familySymbol.GetParameters("叠合梁宽度");
                if (parameters.Count > 0)
                {
                    pPara = parameters[0];
                    if (pPara != null)
                    {
                        fB = (float)Utils.FeetTom(pPara.AsDouble());
                        bOk = true;
                    }
                }
                if (!bOk) return false;
            }
            bOk = false;
            parameters = familySymbol.GetParameters("H");
            if (parameters.Count > 0)
            {
                pPara = parameters[0];
                if (pPara != null)
                {
                    fH = (float)Utils.FeetTom(pPara.AsDouble());
                    bOk = true;
                }
            }
            if (!bOk)
            {
                parameters = familySymbol.GetParameters("叠合梁高度");
                if (parameters.Count > 0)
                {
                    pPara = parameters[0];
                    if (pPara != null)
                    {
                        fH = (float)Utils.FeetTom(pPara.AsDouble());
                        bOk = true;
                    }
                }
                if (!bOk) return false;
            }
            bOk = false;
            parameters = familySymbol.GetParameters("L");
            if (parameters.Count > 0)
            {
                pPara = parameters[0];
                if (pPara != null)
                {
                    fL = (float)Utils.FeetTom(pPara.AsDouble());
                    bOk = true;
                }
            }
            if (!bOk)
            {
                parameters = familySymbol.GetParameters("叠合梁长度");
                if (parameters.Count > 0)
                {
                    pPara = parameters[0];
                    if (pPara != null)
                    {
                        fL = (float)Utils.FeetTom(pPara.AsDouble());
                        bOk = true;
                    }
                }
                if (!bOk) return false;
            }
            if (!bOk) return false;
            return true;
        }
        #endregion
        #endregion
        #endregion
    }
}

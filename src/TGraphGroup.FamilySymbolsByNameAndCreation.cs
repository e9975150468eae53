/*
 * Finds, loads or builds Revit family types for structural columns and framing, load markers,
 * tags, section names, numbers, elevations and property labels, and deletes column and framing
 * types that no instance uses. Each GetFamilySymbol method first searches the document with
 * FindSystemFamilyType, matching family name, type name and category. On a miss it calls a
 * matching CreatANewFamilySymbol method, which loads an .rfa file from a subfolder of
 * TGsGlobal.Application.FamilyLibDir when FindFamilyFromSystem does not find the family. The
 * lookup then runs once more. All of these calls change the document, so they need an open Revit
 * transaction; only GetFamilySymbolByTypeAndName can open its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Returns an active tag type for the given rotation angle, loading the tag family from the
        /// sDir subfolder when needed. A rotated copy is kept as its own type, so later calls with
        /// the same angle can find it directly. Shows a message box and returns null when nothing
        /// can be found or loaded.
        /// </summary>
        public FamilySymbol GetFamilySymbolByNameForTag(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category, string sDir, int iAngle)
        {
            FamilySymbol newFamily = null;

            // The angle is appended to the type name with a degree character, e.g.
            // FamilySymabolName "A" and iAngle 90 give "A90度". For angle 0 it is "A0度".
            String sFamSymName = FamilySymabolName + iAngle.ToString() + "度";
            //先找旋转角度类型
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), sFamSymName, sFamSymName, category) as FamilySymbol;
            if (newFamily == null)
            {
                //找0度基础类型
                newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                if (newFamily == null)
                {
                    // CreatANewFamilySymbolForTag returns true only when it had to load the family
                    // from disk. If the family is already loaded but has no type with this name,
                    // newFamily stays null.
                    if (CreatANewFamilySymbolForTag(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category, sDir))
                    {
                        // A repeat lookup is needed because the create method only reports success
                        // and does not hand back the loaded type.
                        newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                    }
                }

                // For a nonzero angle, RotFamilySymbol must leave a family named sFamSymName
                // holding a type named FamilySymabolName, because the following lookup searches
                // for exactly that pair and then renames the type. For angle 0, the base family
                // and its type are both renamed to sFamSymName. Either way, the next call with the
                // same arguments succeeds at the first lookup.
                if (newFamily != null)
                {
                    //如果为构件旋转要求
                    if (iAngle != 0)
                    {
                        //旋转族类型
                        RotFamilySymbol(newFamily, iAngle);
                        //重新获取创建的族类型
                        newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), sFamSymName, FamilySymabolName, category) as FamilySymbol;
                        //改名
                        newFamily.Name = sFamSymName;
                    }
                    else
                    {
                        //如果为0度
                        //族改名
                        newFamily.Family.Name = sFamSymName;
                        //族类型改名
                        newFamily.Name = sFamSymName;
                    }
                }
            }

            // A null result reaches the caller after the user has been told, so callers must still
            // check for null.
            if (newFamily == null)
            {
                MessageBox.Show("找不到族" + FamilySymabolName);
            }
            else
            {
                // Revit requires a symbol to be active before instances of it can be placed, so it
                // is activated here when it is not yet active.
                if (newFamily.IsActive == false)
                    newFamily.Activate();
            }

            return newFamily;
        }

        /// <summary>
        /// Finds or loads the numbering type, from the 编号 subfolder. Returns null when the family
        /// is already loaded but holds no type named FamilySymabolName, because the create method
        /// then reports false.
        /// </summary>
        public FamilySymbol GetFamilySymbolByNameForNum(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {
            FamilySymbol newFamily = null;
            // The match needs family name, type name and category together, so a type with the
            // right name in another family is not returned.
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
            if (newFamily == null)
            {
                // The create call only loads the family file and does not create or rename a type.
                // The second lookup therefore succeeds only if the .rfa already contains a type
                // with this exact name.
                if (CreatANewFamilySymbolForNum(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                }
            }

            return newFamily;
        }

        //高程编号
        public FamilySymbol GetFamilySymbolByNameForHeigh(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {
            // Same find-or-load pattern for the elevation label family, which is loaded from the
            // 标高 subfolder of the family library.
            FamilySymbol newFamily = null;
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
            if (newFamily == null)
            {
                // False here means the library path is empty, the file could not be loaded, or the
                // family was already present. In each of these cases null is returned.
                if (CreatANewFamilySymbolForHeigh(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                }
            }

            return newFamily;
        }

        //截面标注
        public FamilySymbol GetFamilySymbolByNameForSize(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {
            // Same find-or-load pattern for section-name labels, which are loaded from the 截面名称
            // subfolder.
            FamilySymbol newFamily = null;
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
            if (newFamily == null)
            {
                if (CreatANewFamilySymbolForSize(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                }
            }

            return newFamily;
        }

        //属性编号
        public FamilySymbol GetFamilySymbolByNameForProperty(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {
            // Same find-or-load pattern for property-number labels, which are loaded from the 属性
            // subfolder.
            FamilySymbol newFamily = null;
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
            if (newFamily == null)
            {
                if (CreatANewFamilySymbolForProperty(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                }
            }

            return newFamily;
        }

        //获取柱族
        public FamilySymbol GetColFamilySymbol(TSect pParam, bool btransAction = true)
        {
            // Builds a column type name from the section dimensions and a family name from the
            // section type, then finds or creates that type. It uses the m_activeUIDocument and
            // m_commandData fields, so those must be set before the call.
            BuiltInCategory category = BuiltInCategory.OST_StructuralColumns;//结构柱
            FamilySymbol newFamily = null;
            // If chSectType matches no case, this stays empty. The family name below then also
            // stays empty, no file path is built, and the fallback type at the end is returned.
            string sFamSymName = string.Empty;

            //构建族类型名
            switch (pParam.chSectType)
            {
                // Each dimension passes through Utils.mTommModel and the results are joined with
                // "x". For example, if pParam.B and pParam.H convert to 600 and 800, the name is
                // "600x800".
                case 1:
                case 8:
                case 12:
                    {
                        //8-钢管    800
                        //12-钢管混凝土 800
                        //1-矩形    600x800
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                    }
                    break;
                // Only pParam.B is used for this case, so the name is a single number such as
                // "800".
                case 3:
                    {
                        //3-圆形    800
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                    }
                    break;
                // pParam.B is written twice, so a converted 600 gives "600x600", and pParam.H is
                // ignored.
                case 4:
                    {
                        //4-方形    600x600
                        var size = Utils.mTommModel(pParam.B);
                        sFamSymName = size.ToString();
                        sFamSymName += "x";
                        sFamSymName += size.ToString();
                    }
                    break;
                // Six values in the fixed order B, H, U, T, D, F. The type name must keep this
                // exact order to match types created earlier.
                case 2:
                case 5:
                case 6:
                case 7:
                case 9:
                case 13:
                case 14:
                    {
                        //2-工形30x50x6x4x1x2
                        //5-槽形30x50x1x2
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.U).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.D).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.F).ToString();
                    }
                    break;
                // Ten values: the six used by cases 2–14, followed by U1, T1, D1 and F1.
                case 15:
                    {
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.U).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.D).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.F).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.U1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.D1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.F1).ToString();
                    }
                    break;
                // Four values in the order B, H, T, F. U and D are left out.
                case 10:
                case 11:
                case 16:
                    {
                        //10-十字工钢生成hb/a*d;t;f
                        //11-梯形
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.F).ToString();
                    }
                    break;
                // Cases 17 and 18 both use B, B1, H, H1, so types with equal dimensions differ
                // only by their family name.
                case 17:
                    {
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.B1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H1).ToString();
                    }
                    break;
                case 18:
                    {
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.B1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H1).ToString();
                    }
                    break;
                // The same four values as cases 17 and 18, followed by T1 and T2, six in all.
                case 19:
                    {
                        sFamSymName = Utils.mTommModel(pParam.B).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.B1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.H1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T1).ToString();
                        sFamSymName += "x";
                        sFamSymName += Utils.mTommModel(pParam.T2).ToString();

                    }
                    break;
                // Unknown section types leave the name empty. See the fallback after the lookup.
                default:
                    break;
            }

            //获取族类型所在族名
            string FamilySymabolName = "结构柱";
            // The family name chosen here is also the .rfa file name that CreatANewFamilySymbol
            // loads when the family is missing.
            string FamilyName = string.Empty;
            switch (pParam.chSectType)
            {

                // Cases 1 and 4 map to the same family, so their types are told apart only by the
                // type name built above.
                case 1:
                    {
                        FamilyName = "GS-矩形柱-混凝土";
                    }
                    break;
                case 2:
                    {
                        FamilyName = "GS-工形柱-钢";
                    }
                    break;
                case 3:
                    {
                        FamilyName = "GS-圆形柱-混凝土";
                    }
                    break;
                case 4:
                    {
                        FamilyName = "GS-矩形柱-混凝土";
                    }
                    break;
                case 5:
                    {
                        FamilyName = "GS-槽形柱-钢";
                    }
                    break;
                case 6:
                    {
                        FamilyName = "GS-十字形柱-钢";
                    }
                    break;
                case 7:
                    {
                        FamilyName = "GS-箱形柱-钢";
                    }
                    break;
                case 8:
                    {
                        FamilyName = "GS-圆管柱-钢";
                    }
                    break;
                case 9:
                    {
                        FamilyName = "GS-双槽形柱-钢";
                    }
                    break;
                case 10:
                    {
                        FamilyName = "GS-十字工柱-钢";
                    }
                    break;
                case 11:
                    {
                        FamilyName = "GS-梯形柱-混凝土";
                    }
                    break;
                case 12:
                    {
                        FamilyName = "GS-钢管混凝土柱-混凝土";
                    }
                    break;
                case 13:
                    {
                        FamilyName = "GS-工形劲柱-混凝土";
                    }
                    break;
                case 14:
                    {
                        FamilyName = "GS-箱形劲柱-混凝土";
                    }
                    break;
                case 15:
                    {
                        FamilyName = "GS-不对称十字劲柱-混凝土";
                    }
                    break;
                case 16:
                    {
                        FamilyName = "GS-矩形柱内圆钢管柱-混凝土";
                    }
                    break;
                case 17:
                    {
                        FamilyName = "GS-L形柱-混凝土";
                    }
                    break;
                case 18:
                    {
                        FamilyName = "GS-T形柱-混凝土";
                    }
                    break;
                case 19:
                    {
                        FamilyName = "GS-十字形柱-混凝土";
                    }
                    break;
                default:
                    break;
            }



            // The local called FamilySymabolName holds the category name "结构柱" and is passed as
            // FamilyCategoryName. The type name built above, sFamSymName, is passed as the type
            // name. btransAction decides whether a transaction is opened inside the call.
            newFamily = GetFamilySymbolByTypeAndName(m_activeUIDocument.Document, m_commandData.Application, FamilySymabolName, FamilyName, sFamSymName, pParam, category, btransAction);
            if (newFamily == null)
            {
                // When the lookup and creation both fail, for example for an unknown section type
                // or a missing .rfa file, the type "300x450" of family "混凝土-矩形-柱" is used. This
                // too can be null if that type is not in the document.
                newFamily = FindSystemFamilyType(m_activeUIDocument.Document, typeof(FamilySymbol), "混凝土-矩形-柱", "300x450", BuiltInCategory.OST_StructuralColumns) as FamilySymbol;
            }
            return newFamily;
        }

        /// <summary>
        /// 根据类型和名称获取族
        /// </summary>
        public FamilySymbol GetFamilySymbolByTypeAndName(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, TSect pParam, BuiltInCategory category, bool btransAction = true)
        {
            // Finds a type by family and type name, or creates it with CreatANewFamilySymbol using
            // pParam, then searches again.
            FamilySymbol newFamily = null;
            newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
            if (newFamily == null)
            {
                // With btransAction true, this method opens and commits its own transaction. With
                // false, the caller must already have one open, since creating or loading families
                // changes the document.
                if (btransAction)
                {
                    Transaction familyTrans = new Transaction(Doc);
                    // If the transaction cannot be started, nothing is created and null is
                    // returned.
                    if (TransactionStatus.Started == familyTrans.Start("创建族"))
                    {
                        try
                        {
                            if (CreatANewFamilySymbol(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, pParam, category))
                            {
                                newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                            }
                        }
                        catch (System.Exception e)
                        {
                            // Any exception from loading or duplicating rolls back every change
                            // made in this transaction and returns null.
                            var ss = e.Message;
                            familyTrans.RollBack(); return newFamily;
                        }
                        // The commit is reached only on the non-throwing path, even when creation
                        // returned false and nothing was added.
                        familyTrans.Commit();
                    }
                }
                else
                {
                    // This runs inside the caller's transaction; exceptions are not caught here
                    // and pass up to the caller.
                    if (CreatANewFamilySymbol(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, pParam, category))
                    {
                        newFamily = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category) as FamilySymbol;
                    }
                }
            }

            return newFamily;
        }

        /// <summary>
        /// 查找族类型
        /// </summary>
        /// <param name="targetType"></param>
        /// <param name="familyName"></param>
        /// <param name="familyTypeName"></param>
        /// <returns></returns>
        public Element FindSystemFamilyType(Document Doc, Type targetType, string familyName, string familyTypeName, BuiltInCategory catagory)
        {
            // Returns the first element of targetType in the given category whose family name and
            // type name both match exactly (case-sensitive ==), or null when none does.
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.OfClass(targetType);

            if (null != collector)
            {
                collector.OfCategory(catagory);
            }

            // ToElements copies the filtered results into a list before it is scanned.
            IList<Element> elements = collector.ToElements();

            Element element = null;
            // The scan is linear and stops at the first match. If two families somehow share both
            // names, the one the collector yields first wins.
            foreach (Element e in elements)
            {
                // The cast assumes every collected element is a FamilySymbol, so targetType is
                // expected to be FamilySymbol or a subclass.
                var f = e as FamilySymbol;
                if (f.Family.Name == familyName && f.Name == familyTypeName)
                {
                    element = e;
                    break;
                }
            }
            return element;
        }

        //初始化GS族
        public bool InitPrivoNia()
        {
            // Clears unused structural column types, then unused framing types. Returns true if
            // either pass deleted anything.
            bool bFuncReturn = false;

            //移除没用的柱类型
            if (DelNoUseColFamilyType(m_activeUIDocument.Document))
            { bFuncReturn = true; }
            //移除没用的梁类型
            if (DelNoUseBeamFamilyType(m_activeUIDocument.Document))
            { bFuncReturn = true; }
            // Separate if statements are used, so the beam pass runs even when the column pass
            // deletes nothing.
            return bFuncReturn;
        }

        /// <summary>删除没用的族
        /// 
        /// </summary>
        /// <returns></returns>
        public bool DelNoUseColFamilyType(Document Doc)
        {
            // Deletes every structural column type that no instance returned by
            // TGsGlobal.GetAllFamilyInstances refers to. Returns true if at least one was deleted.
            // Doc.Delete needs an open transaction from the caller.
            bool bFuncReturn = false;
            //我们先获取文档中所有的特定族
            Type targetType = typeof(FamilySymbol);
            BuiltInCategory catagory = BuiltInCategory.OST_StructuralColumns;
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.OfClass(targetType);
            if (null != collector)
            {
                collector.OfCategory(catagory);
            }
            // The types are copied into a list before any deletion, so deleting from the document
            // does not disturb this loop.
            IList<Element> elements = collector.ToElements();

            //我们现在获取所有的特定类别
            List<FamilyInstance> FamilyInstances = TGsGlobal.GetAllFamilyInstances(catagory);
            FamilySymbol param;
            foreach (Element ele in elements)
            {

                param = ele as FamilySymbol;

                // A type counts as used as soon as one instance's Symbol has the same ElementId.
                bool bSymIsUse = false;
                foreach (FamilyInstance fam in FamilyInstances)
                {
                    if (param.Id == fam.Symbol.Id)
                    { bSymIsUse = true; break; }
                }

                if (bSymIsUse == false)
                {
                    // The type is deleted by id. Revit may also remove elements that depend on it.
                    Doc.Delete(param.Id);
                    bFuncReturn = true;
                }

            }

            return bFuncReturn;
        }

        /// <summary>删除没用的族
        /// 
        /// </summary>
        /// <returns></returns>
        public bool DelNoUseBeamFamilyType(Document Doc)
        {
            // Same pass as the column version, but for OST_StructuralFraming types and framing
            // instances.
            bool bFuncReturn = false;
            //我们先获取文档中所有的特定族
            Type targetType = typeof(FamilySymbol);
            BuiltInCategory catagory = BuiltInCategory.OST_StructuralFraming;
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.OfClass(targetType);
            if (null != collector)
            {
                collector.OfCategory(catagory);
            }
            IList<Element> elements = collector.ToElements();

            //我们现在获取所有的特定类别
            List<FamilyInstance> FamilyInstances = TGsGlobal.GetAllFamilyInstances(catagory);
            FamilySymbol param;
            foreach (Element ele in elements)
            {

                param = ele as FamilySymbol;

                bool bSymIsUse = false;
                foreach (FamilyInstance fam in FamilyInstances)
                {
                    // The inner loop stops at the first instance that uses the type, so each type
                    // is kept or deleted after at most one full scan.
                    if (param.Id == fam.Symbol.Id)
                    { bSymIsUse = true; break; }
                }

                if (bSymIsUse == false)
                {
                    Doc.Delete(param.Id);
                    bFuncReturn = true;
                }

            }

            return bFuncReturn;
        }

        /// <summary>
        /// Returns the first loaded Family whose FamilyCategory name and family name both equal the
        /// given strings, or null. Unlike FindSystemFamilyType, it matches the category by its
        /// display name rather than by BuiltInCategory.
        /// </summary>
        public Element FindFamilyFromSystem(Document Doc, string FamilyCategoryName, string FamilyName)
        {
            string sFamCateName = FamilyCategoryName;
            string sFamilyName = FamilyName;


            // Every Family element in the document is visited, without any category filter.
            FilteredElementIterator iter1 = new FilteredElementCollector(Doc).OfClass(typeof(Family)).GetElementIterator();
            while (iter1.MoveNext())
            {
                Family fam = iter1.Current as Family;
                if (fam != null)
                {
                    // Both comparisons are exact and case-sensitive. A family with the right name
                    // in another category is skipped.
                    if (fam.FamilyCategory.Name == sFamCateName && fam.Name == sFamilyName)
                    {
                        return fam;
                    }
                }
            }

            // Null tells the CreatANewFamilySymbol methods that the family must be loaded from the
            // library.
            return null;
        }

        //载入一个族
        public Family LoadFamily(Autodesk.Revit.DB.Document Doc, string filename)
        {
            //载入族文件
            Family family = null;
            // Doc.LoadFamily reports success through its return value. On false, the out parameter
            // is ignored and null is returned.
            bool loadFamilySuccess = Doc.LoadFamily(filename, out family);

            if (loadFamilySuccess)
            {
                return family;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 装配族
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="app"></param>
        /// <param name="FamilyCategoryName"></param>
        /// <param name="FamilyName"></param>
        /// <param name="newFamilyTypeName"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool CreatANewFamilySymbolForPrecast(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName, BuiltInCategory category)
        {
            // Puts a precast family type named newFamilyTypeName into the document, loading the
            // family from the 装配 library when it is not yet present. Returns whether a type was
            // produced.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            // An empty library path stops the method before any document change.
            if (FamilyLibDir == "")
            { return false; }

            Family family;
            // The as Family cast turns any non-Family result into null, which is then treated as
            // not loaded.
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;
            bool bLoadType = false;
            // bLoadType records whether the family was loaded just now. This decides below whether
            // its type is renamed or duplicated.
            if (family == null)
            {
                bLoadType = true;
                //找不到这个族才创建
                string fileName = string.Empty;
                // The subfolder is picked by the first keyword the family name contains, checked
                // in this order. A name holding two keywords goes to the first match.
                if (FamilyName.Contains("叠合"))
                {
                    fileName = FamilyLibDir + "\\装配\\叠合底板\\" + FamilyName + ".rfa";
                }
                else if (FamilyName.Contains("预制梁"))
                {
                    fileName = FamilyLibDir + "\\装配\\预制梁\\" + FamilyName + ".rfa";
                }
                else if (FamilyName.Contains("预制墙"))
                {
                    fileName = FamilyLibDir + "\\装配\\预制墙\\" + FamilyName + ".rfa";
                }
                else if (FamilyName.Contains("预制柱"))
                {
                    fileName = FamilyLibDir + "\\装配\\预制柱\\" + FamilyName + ".rfa";
                }
                else
                {
                    // Any name matching none of the keywords is looked for in the 预埋件 subfolder.
                    fileName = FamilyLibDir + "\\装配\\预埋件\\" + FamilyName + ".rfa";
                }

                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                // A failed load returns false before any type is touched.
                if (family == null)
                {
                    return false;
                }

            }

            //族在文档中
            ElementType newFamilyType = null;
            // Only the first non-null symbol of the family is used; the loop breaks after it.
            ISet<ElementId> FamIds = family.GetFamilySymbolIds();
            foreach (ElementId id in FamIds)
            {

                FamilySymbol symbol = Doc.GetElement(id) as FamilySymbol;
                if (symbol != null)
                {
                    // A freshly loaded family has its first type renamed in place, so no extra
                    // type is added.
                    if (bLoadType)
                    { symbol.Name = newFamilyTypeName; newFamilyType = symbol; }
                    else
                    {
                        // For a family that was already present, its first type is duplicated
                        // under the new name and the existing types stay as they are.
                        newFamilyType = symbol.Duplicate(newFamilyTypeName);
                    }
                    break;
                }
            }

            if (newFamilyType != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //创建一个族类型
        public bool CreatANewFamilySymbol(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName, TSect pParam, BuiltInCategory category)
        {
            // Ensures the family is loaded, obtains a type named newFamilyTypeName from its first
            // symbol, and fills in its parameters from pParam with SetParamsOfFamilySym2.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            // The family is looked up by category display name and family name. Only a miss leads
            // to loading from disk.
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;
                // For columns, the folder is chosen from the section type: 混凝土 for concrete
                // sections and 钢 for steel ones, under the 柱 folder.
                if (category == BuiltInCategory.OST_StructuralColumns)
                {
                    switch (pParam.chSectType)
                    {
                        case 1://矩形600x800
                        case 3://圆形800
                        case 4://方形400x400
                        case 11://梯形300x400x200
                        case 12://钢管混凝土柱800
                        case 13://工形劲柱
                        case 14://箱形劲柱
                        case 15://不对称十字劲柱
                        case 16://矩形柱内圆钢管柱
                        case 17://L形柱
                        case 18://T形柱
                        case 19://十字形柱
                            {
                                fileName = FamilyLibDir + "\\柱\\混凝土\\" + FamilyName + ".rfa";
                            }
                            break;
                        case 2://工形30x50x6x4x1x2
                        case 5://槽形30x50x1x2
                        case 6://十字形
                        case 7://箱形
                        case 8://圆管柱
                        case 9://双槽形
                        case 10://十字工柱
                            {

                                fileName = FamilyLibDir + "\\柱\\钢\\" + FamilyName + ".rfa";

                            }
                            break;

                        default: break;
                    }
                }

                else if (category == BuiltInCategory.OST_StructuralFraming)
                {
                    // Framing uses the same split under the 框架 folder, but it has no cases 17–19.
                    // For those, fileName stays empty, nothing is loaded and false is returned.
                    switch (pParam.chSectType)
                    {
                        case 1://矩形600x800
                        case 3://圆形800
                        case 4://方形400x400
                        case 11://梯形300x400x200
                        case 12://钢管混凝土800
                        case 13://工形劲
                        case 14://箱形劲
                        case 15://不对称十字劲
                        case 16://矩形内圆钢管
                            {
                                fileName = FamilyLibDir + "\\框架\\混凝土\\" + FamilyName + ".rfa";
                            }
                            break;
                        case 2://工形30x50x6x4x1x2
                        case 5://槽形30x50x1x2
                        case 6://十字形
                        case 7://箱形
                        case 8://圆管
                        case 9://双槽形
                        case 10://十字工
                            {

                                fileName = FamilyLibDir + "\\框架\\钢\\" + FamilyName + ".rfa";

                            }
                            break;

                        default: break;
                    }
                }
                else if (category == BuiltInCategory.OST_GenericAnnotation)//荷载
                {
                    // For OST_GenericAnnotation, pParam is not used to build the path. The family
                    // name alone decides the file under 荷载.
                    fileName = FamilyLibDir + "\\荷载\\" + FamilyName + ".rfa";
                }

                // An empty fileName means no category or section case matched, so LoadFamily is
                // skipped and family stays null.
                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                // A missing or unloadable file ends the method with false and no type created.
                if (family == null)
                {
                    return false;
                }
            }

            //族在文档中
            ElementType newFamilyType = null;
            // Only the first symbol is used. If it already has the target name, it is reused;
            // otherwise it is duplicated under newFamilyTypeName.
            ISet<ElementId> FamIds = family.GetFamilySymbolIds();
            foreach (ElementId id in FamIds)
            {

                FamilySymbol symbol = Doc.GetElement(id) as FamilySymbol;
                if (symbol != null)
                {
                    // For example, if the first type is "600x800" and the target is "400x400", a
                    // new type "400x400" is added. If the target is "600x800", the existing type
                    // is reused.
                    newFamilyType = symbol.Name == newFamilyTypeName ? symbol : symbol.Duplicate(newFamilyTypeName);
                    break;
                }
            }

            if (newFamilyType != null)
            {
                // Parameters are written only once a type exists, so a failed duplicate never
                // reaches SetParamsOfFamilySym2.
                SetParamsOfFamilySym2(newFamilyType, category, pParam, Doc);
                return true;
            }
            else
            {
                return false;
            }
        }

        //创建一个族类型-荷载
        public bool CreatANewFamilySymbolForLoad(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName, BuiltInCategory category)
        {
            // Loads a load-marker family from the 荷载 subfolder. Returns true only when this call
            // loaded it; it returns false when the family was already present.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            // No type is created or renamed here. Any types come from the .rfa file as they are.
            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // The path is the library folder, "\\荷载\\", the family name and ".rfa". It is
                // never empty, so the check below always passes.
                fileName = FamilyLibDir + "\\荷载\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else { return true; }

            }

            // False here means the family was already in the document, not that loading failed.
            return false;
        }

        //创建一个族类型-构件编号及标注
        public bool CreatANewFamilySymbolForTag(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName,
            BuiltInCategory category, string sDir)
        {
            // Loads a tag family from FamilyLibDir plus sDir, then applies setup chosen by
            // keywords in the family name. Returns true only when this call loaded the family.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // sDir is joined directly after FamilyLibDir, so it must carry its own leading
                // separator, e.g. "\\编号".
                fileName = FamilyLibDir + sDir + "\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else
                {
                    // Setup after loading is picked by the first keyword matched, in this order.
                    // Only the slab negative-bar setup receives newFamilyTypeName. Names with none
                    // of the keywords get no setup.
                    if (FamilyName.Contains("板正筋"))
                    { SetParamsOfSlabBreinFamily(Doc, family); }
                    else if (FamilyName.Contains("板负筋"))
                    { SetParamsOfSlabSreinFamily(Doc, family, newFamilyTypeName); }
                    else if (FamilyName.Contains("板编号"))
                    { RotTagFamily(Doc, family, 75 * 1.0f); }

                    return true;
                }

            }

            // Reached when the family was already in the document, so none of the setup above runs
            // again.
            return false;
        }

        //创建一个族类型-截面名称
        public bool CreatANewFamilySymbolForSize(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName,
            BuiltInCategory category)
        {
            // Loads a section-name label family from the 截面名称 subfolder. Returns true only when
            // this call loaded it.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // The file name must equal FamilyName with ".rfa" added.
                fileName = FamilyLibDir + "\\截面名称\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else { return true; }

            }

            // False also covers the case where the family is already loaded, which
            // GetFamilySymbolByNameForSize then handles as a failed creation.
            return false;
        }

        //创建一个族类型-构件编号
        public bool CreatANewFamilySymbolForNum(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName,
            BuiltInCategory category)
        {
            // Loads a numbering family from the 编号 subfolder. Returns true only when this call
            // loaded it.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // The path is FamilyLibDir, "\\编号\\", FamilyName and ".rfa". newFamilyTypeName and
                // category are not used in this method.
                fileName = FamilyLibDir + "\\编号\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else { return true; }

            }

            return false;
        }

        //创建一个族类型-高程
        public bool CreatANewFamilySymbolForHeigh(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName,
            BuiltInCategory category)
        {
            // Loads an elevation label family from the 标高 subfolder. Returns true only when this
            // call loaded it.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // The path is FamilyLibDir, "\\标高\\", FamilyName and ".rfa". No type is renamed or
                // duplicated after loading.
                fileName = FamilyLibDir + "\\标高\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else
                { return true; }

            }

            return false;
        }

        //创建一个族类型-属性编号
        public bool CreatANewFamilySymbolForProperty(Document Doc, UIApplication app, string FamilyCategoryName, string FamilyName, string newFamilyTypeName,
            BuiltInCategory category)
        {
            // Loads a property-number label family from the 属性 subfolder. Returns true only when
            // this call loaded it.
            String FamilyLibDir = TGsGlobal.Application.FamilyLibDir;

            if (FamilyLibDir == "")
            { return false; }

            Family family;
            family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            if (family == null)
            {
                //找不到这个族才创建
                string fileName = string.Empty;

                // The path is FamilyLibDir, "\\属性\\", FamilyName and ".rfa". newFamilyTypeName and
                // category are not used in this method.
                fileName = FamilyLibDir + "\\属性\\" + FamilyName + ".rfa";


                if (fileName != "")
                {
                    family = LoadFamily(Doc, fileName);
                }

                if (family == null)
                {
                    return false;
                }
                else { return true; }

            }

            return false;
        }

        /// <summary>
        /// 为荷载族类型设置参数
        /// </summary>
        /// <param name="newFamilyType"></param>
        /// <param name="category"></param>
        /// <param name="pParam"></param>
        public void SetParamsOfFamilySym2ForLoad(ElementType newFamilyType, BuiltInCategory category, CFemLoad pParam)
        {
            // Writes the case, direction and load-value strings from pParam into the type
            // parameters with those names. A parameter the type lacks is skipped, and the category
            // argument is not read. Setting values needs an open transaction.
            Parameter param;

            //荷载工况
            IList<Parameter> paraList = newFamilyType.GetParameters("工况");
            // GetParameters can return several parameters with the same name; only the first one
            // is written.
            if (paraList.Count > 0)
            {
                param = paraList[0] as Parameter;
                if (param != null)
                {
                    // Set is given a string, so the parameter must be a text parameter. The bool
                    // that Set returns is ignored.
                    param.Set(pParam.GetCaseNoStr());
                }
            }

            // The direction text comes from pParam.GetDirStr and is written only when a parameter
            // named "方向" exists.
            paraList = newFamilyType.GetParameters("方向");
            if (paraList.Count > 0)
            {
                param = paraList[0] as Parameter;

                if (param != null)
                {
                    param.Set(pParam.GetDirStr());
                }
            }

            // The load value is written as text from pParam.GetLoadStr and not as a number, so the
            // family shows whatever that string holds.
            paraList = newFamilyType.GetParameters("荷载值");
            if (paraList.Count > 0)
            {
                param = paraList[0] as Parameter;
                if (param != null)
                {
                    param.Set(pParam.GetLoadStr());
                }

            }
        }

    }
}

/*
 * Finds or creates Revit family types for steel members identified by a section library name and a
 * section name, then fills their dimension parameters with numbers parsed from the section name or
 * from a section library file. GetSteelBeamFamilySymbol and GetSteelGenericModelFamilySymbol
 * choose a family name and call GetSteelFamilySymbolByTypeAndName. That method normalises the type
 * name and looks for an existing type. If none exists, it calls CreatANewSteelFamilySymbol,
 * optionally inside its own transaction. CreatANewSteelFamilySymbol either loads an .rfa file from
 * a folder picked by substrings of the family name or duplicates a type of an already loaded
 * family. SetParamsOfSteelFamilySym then dispatches on the family name to one of the Set...Param
 * methods, which write values through SetFamilySymbolParameters and the typed SetFamilyParamValue
 * overloads. All of these edit the document, so an open transaction is needed unless btransAction
 * lets the lookup open one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;


using GsNetTools;
using PrivoNiaTools;
using GsNetObjects;

using System.Windows.Forms;
using GsNetControlLibrary;

namespace PrivoNia
{
    //钢结构的工程构件实现类
    public partial class TGraphGroup : TGraph
    {
        //根据类别名称和族名称、族类型名称创建族类型
        public bool CreatANewSteelFamilySymbol(Document Doc, string FamilyCategoryName, string FamilyName, string newFamilyTypeName, string sMemberSectLibName, Autodesk.Revit.DB.BuiltInCategory category)
        {
            // An empty library directory makes the method fail at once, before any lookup or load.
            string familyLibDir = TGsGlobal.Application.FamilyLibDir;
            if (familyLibDir == "")
                return false;

            // A file is loaded only when no family with this category and name is already in the
            // document.
            Family family = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;

            // bNewFamily records whether this call loaded the family. It decides below whether the
            // first type is renamed or duplicated.
            bool bNewFamily = false;
            if (family == null)
            {
                bNewFamily = true;
                //找到文件，载入族
                string sFmlyDwgFamilyFile = "";
                // The folder is chosen by the first substring test in this chain that matches, so
                // a name matching several entries goes to the earliest one. The file name is
                // always the family name plus ".rfa".
                if (FamilyName.Contains("GS-工形柱-钢"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\柱\\钢\\" + FamilyName + ".rfa";
                else if (FamilyName.Contains("GS-工形框架-钢"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\框架\\钢\\" + FamilyName + ".rfa";
                else if (FamilyName.Contains("GS-圆形柱-钢"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\柱\\钢\\" + FamilyName + ".rfa";
                else if (FamilyName.Contains("GS-圆形框架-钢"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\框架\\钢\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-H焊接型钢柱") || FamilyName.Contains("GS-T型钢柱") || FamilyName.Contains("GS-热轧H型钢柱") ||
                    FamilyName.Contains("GS-热轧槽钢柱") || FamilyName.Contains("GS-热轧工字钢柱") || FamilyName.Contains("GS-热轧角钢柱") ||
                    FamilyName.Contains("GS-热轧双槽钢【】组合柱") || FamilyName.Contains("GS-热轧双槽钢】【组合柱") || FamilyName.Contains("GS-热轧双角钢柱"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\柱\\型钢\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-薄壁槽钢柱") || FamilyName.Contains("GS-薄壁方形钢管柱") || FamilyName.Contains("GS-薄壁几形钢柱") ||
                    FamilyName.Contains("GS-薄壁角钢柱") || FamilyName.Contains("GS-薄壁矩形钢管柱") || FamilyName.Contains("GS-薄壁卷边Z形钢柱") ||
                    FamilyName.Contains("GS-薄壁卷边槽钢柱") || FamilyName.Contains("GS-薄壁圆形钢管柱"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\柱\\薄壁型钢\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-H焊接型钢框架") || FamilyName.Contains("GS-T型钢框架") || FamilyName.Contains("GS-热轧H型钢框架") ||
                    FamilyName.Contains("GS-热轧槽钢框架") || FamilyName.Contains("GS-热轧工字钢框架") || FamilyName.Contains("GS-热轧角钢框架") ||
                    FamilyName.Contains("GS-热轧双槽钢【】组合框架") || FamilyName.Contains("GS-热轧双槽钢】【组合框架") || FamilyName.Contains("GS-热轧双角钢框架"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\框架\\型钢\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-薄壁槽钢框架") || FamilyName.Contains("GS-薄壁方形钢管框架") || FamilyName.Contains("GS-薄壁几形钢框架") ||
                    FamilyName.Contains("GS-薄壁角钢框架") || FamilyName.Contains("GS-薄壁矩形钢管框架") || FamilyName.Contains("GS-薄壁卷边Z形钢框架") ||
                    FamilyName.Contains("GS-薄壁卷边槽钢框架") || FamilyName.Contains("GS-薄壁斜卷边Z形钢框架") || FamilyName.Contains("GS-薄壁圆形钢管框架"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\框架\\薄壁型钢\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-焊接变截面H型钢框架") || FamilyName.Contains("GS-焊接变截面H型钢边框架") || FamilyName.Contains("GS-焊接变截面H型钢中柱") || FamilyName.Contains("GS-焊接变截面H型钢柱"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\门式刚架\\焊接变截面H型钢梁柱\\" + FamilyName + ".rfa";

                else if (FamilyName.Contains("GS-钢牛腿"))
                    sFmlyDwgFamilyFile = familyLibDir + "\\钢结构\\门式刚架\\牛腿\\" + FamilyName + ".rfa";
                else
                    MessageBox.Show("没有设置族路径!");

                // An unmatched name leaves the path empty, so no load is tried, family stays null
                // and the method returns false after the message.
                if (sFmlyDwgFamilyFile != "")
                    family = LoadFamily(Doc, sFmlyDwgFamilyFile);
                if (family == null)
                    return false;
            }

            //新载入的族直接改名，已经是加载的族则复制一个族类型，并命名为新族类型名
            FamilySymbol familySymbol = null;
            // Only the first id that resolves to a FamilySymbol is used; both branches of the loop
            // break after it.
            ISet<ElementId> familySymbolIds = family.GetFamilySymbolIds();
            // Square brackets become the full-width 【 and 】. GetSteelFamilySymbolByTypeAndName
            // applies the same conversion, and both must agree or the lookup after creation will
            // not find the new type. For example, "[10" with a library name containing 普 becomes
            // "【10,普".
            string newTypeName = newFamilyTypeName.Replace("[", "【");
            newTypeName = newTypeName.Replace("]", "】");

            // A library name containing 普 or 轻 appends ",普" or ",轻" unless the type name already
            // contains that character. The same section name from two such libraries therefore
            // gives two different type names.
            if (sMemberSectLibName.Contains("普") && !newTypeName.Contains("普"))
                newTypeName += ",普";
            if (sMemberSectLibName.Contains("轻") && !newTypeName.Contains("轻"))
                newTypeName += ",轻";

            foreach (ElementId familySymbolId in familySymbolIds)
            {
                FamilySymbol symbol = Doc.GetElement(familySymbolId) as FamilySymbol;
                if (symbol != null)
                {
                    // In a freshly loaded family, its existing first type is renamed. In a family
                    // already in the document, that type is duplicated under the new name and left
                    // unchanged itself.
                    if (bNewFamily)
                    {
                        symbol.Name = newTypeName;
                        familySymbol = symbol;
                        break;
                    }
                    else
                    {
                        //复制一个新的类型
                        familySymbol = symbol.Duplicate(newTypeName) as FamilySymbol;
                        break;
                    }
                }
            }

            //设置钢构件族类型参数
            if (familySymbol != null)
            {
                // Parameters are parsed from the caller's newFamilyTypeName, not from the
                // bracket-converted and suffixed newTypeName.
                SetParamsOfSteelFamilySym(familySymbol, sMemberSectLibName, newFamilyTypeName); // 根据族名 找到对应的参数赋值
                return true;
            }
            // Reached when the family yielded no FamilySymbol, so nothing was set.
            return false;
        }

        //根据截面库名、截面名取钢梁族类型
        public FamilySymbol GetSteelBeamFamilySymbol(string sMemberSectLibName, string sSectName, bool btransAction = true)
        {
            // GetSteelBeamFamilyName supplies the family name. The section name is passed on as
            // the type name and is normalised later by GetSteelFamilySymbolByTypeAndName.
            string sFamilyName = GetSteelBeamFamilyName(sMemberSectLibName, sSectName);

            // Beams are looked up in the structural framing category of the application's
            // document.
            FamilySymbol symbol = GetSteelFamilySymbolByTypeAndName(TGsGlobal.Application.Document, "结构框架", sFamilyName, sSectName, sMemberSectLibName, Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming, btransAction);
            // Revit requires a FamilySymbol to be active before instances can be placed, and
            // activation edits the document, so it needs an open transaction. A type that already
            // existed but was inactive is activated only here.
            if (symbol != null && (!symbol.IsActive))
                symbol.Activate();

            return symbol;
        }

        /// <summary>
        /// Only library names containing 牛腿 are handled and map to the family "GS-钢牛腿". Any other
        /// library returns null with no lookup.
        /// </summary>
        public FamilySymbol GetSteelGenericModelFamilySymbol(string sMemberSectLibName, string sSectName, bool btransAction = true)
        {
            string sFamilyTypeName = sSectName;

            Autodesk.Revit.DB.BuiltInCategory category = Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel;
            string sFamilyCategory = "常规模型";
            string sFamilyName = string.Empty;

            if (sMemberSectLibName.Contains("牛腿"))
                sFamilyName = "GS-钢牛腿";
            else
                return null;

            // Unlike the beam lookup, this uses m_activeUIDocument's document rather than
            // TGsGlobal.Application.Document.
            FamilySymbol symbol = GetSteelFamilySymbolByTypeAndName(m_activeUIDocument.Document, sFamilyCategory, sFamilyName, sFamilyTypeName, sMemberSectLibName, category, btransAction);
            if (symbol != null && !symbol.IsActive)
                symbol.Activate();

            return symbol;
        }

        /// <summary>
        /// Returns the type named by the normalised section name, creating it when missing. Returns
        /// null when it can neither be found nor created.
        /// </summary>
        public FamilySymbol GetSteelFamilySymbolByTypeAndName(Document Doc, string FamilyCategoryName, string FamilyName, string FamilySymabolName, string sMemberSectLibName, Autodesk.Revit.DB.BuiltInCategory category, bool btransAction = true)
        {
            // This conversion and suffixing must stay identical to CreatANewSteelFamilySymbol;
            // otherwise a type created there is never found by the lookups here.
            string sTypeName = FamilySymabolName.Replace("[", "【");
            sTypeName = sTypeName.Replace("]", "】");
            if (sMemberSectLibName.Contains("普") && !sTypeName.Contains("普"))
                sTypeName += ",普";
            if (sMemberSectLibName.Contains("轻") && !sTypeName.Contains("轻"))
                sTypeName += ",轻";

            FamilySymbol sym = null;

            // The first lookup avoids creating a duplicate when the type already exists.
            sym = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, sTypeName, category) as FamilySymbol;
            if (sym == null)
            {
                // With btransAction true, this method owns the transaction around creation. With
                // false, the caller must already have one open, because loading families and
                // renaming or duplicating types edit the document.
                if (btransAction)
                {
                    Transaction trans = new Autodesk.Revit.DB.Transaction(Doc);
                    // If the transaction cannot start, null is returned and nothing is created.
                    if (trans.Start("创建族") != Autodesk.Revit.DB.TransactionStatus.Started)
                        return sym;

                    try
                    {
                        // The raw FamilySymabolName is passed because CreatANewSteelFamilySymbol
                        // normalises it itself. The second lookup uses the already normalised
                        // sTypeName.
                        if (CreatANewSteelFamilySymbol(Doc, FamilyCategoryName, FamilyName, FamilySymabolName, sMemberSectLibName, category))
                            sym = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, sTypeName, category) as FamilySymbol;
                        if (sym != null && !sym.IsActive)
                            sym.Activate();
                    }
                    catch (Exception e)
                    {
                        // The exception message is kept only in a local variable. The rollback
                        // undoes everything since Start, including a family loaded in this call.
                        string sMsg = e.Message;
                        //回滚
                        trans.RollBack();
                        return sym;
                    }
                    // Commit runs whenever no exception was thrown, even if creation returned
                    // false and sym is still null.
                    trans.Commit();
                }
                else
                {
                    // In this branch the new type is not activated here. The two public getters
                    // above activate it after this method returns.
                    if (CreatANewSteelFamilySymbol(Doc, FamilyCategoryName, FamilyName, FamilySymabolName, sMemberSectLibName, category))
                        sym = FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, sTypeName, category) as FamilySymbol;
                }
            }
            return sym;
        }
        /// <summary>
        /// Dispatches on the type's family name, not on the library name. Tests run in order and
        /// the first match wins; a family name matching none leaves all parameters unchanged.
        /// </summary>
        public void SetParamsOfSteelFamilySym(FamilySymbol newFamilyType, string sMemberSectLibName, string sSectName)
        {
            //获得族的名字 根据族名设置参数值

            string sFamilyName = newFamilyType.FamilyName;

            // I-shaped and tapered families take their sizes straight from the numbers in the
            // section name. Rolled and thin-walled families go through SetSectFamilyParam, which
            // reads the section library instead.
            if (sFamilyName.Contains("GS-工形柱-钢"))
            {
                SetIParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-焊接变截面H型钢中柱"))
            {
                // Tapered middle columns and tapered columns use separate methods, whose current
                // bodies are identical.
                SetWedgeMidColParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-焊接变截面H型钢柱"))
            {
                SetWedgeColParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-圆形柱-钢") ||
                sFamilyName.Contains("GS-热轧角钢柱") ||
                 sFamilyName.Contains("GS-热轧工字钢柱") ||
                 sFamilyName.Contains("GS-热轧槽钢柱") ||
                 sFamilyName.Contains("GS-热轧H型钢柱") ||
                 sFamilyName.Contains("GS-T型钢柱") ||
                 sFamilyName.Contains("GS-H焊接型钢柱") ||
                 sFamilyName.Contains("GS-热轧双角钢柱") ||
                 sFamilyName.Contains("GS-热轧双槽钢】【组合柱") ||
                 sFamilyName.Contains("GS-热轧双槽钢【】组合柱") ||

                 sFamilyName.Contains("GS-薄壁角钢柱") ||
                 sFamilyName.Contains("GS-薄壁槽钢柱") ||
                 sFamilyName.Contains("GS-薄壁卷边Z形钢柱") ||
                 sFamilyName.Contains("GS-薄壁矩形钢管柱") ||
                 sFamilyName.Contains("GS-薄壁方形钢管柱") ||
                 sFamilyName.Contains("GS-薄壁卷边槽钢柱") ||
                 sFamilyName.Contains("GS-薄壁几形钢柱") ||
                 sFamilyName.Contains("GS-薄壁圆形钢管柱"))
            {
                // Rolled and thin-walled column families all share the library-driven path.
                SetSectFamilyParam(newFamilyType, sMemberSectLibName, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-工形框架-钢"))
            {
                SetIParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-焊接变截面H型钢框架"))
            {
                // Tapered frame members use SetWedgeBeamParam and edge members use
                // SetWedgeEdgeBeamParam. The two differ only in which of the first two numbers
                // becomes hi.
                SetWedgeBeamParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-焊接变截面H型钢边框架"))
            {
                SetWedgeEdgeBeamParam(newFamilyType, sSectName);
                return;
            }
            else if (sFamilyName.Contains("GS-圆形框架-钢") ||
               sFamilyName.Contains("GS-热轧角钢框架") ||
                sFamilyName.Contains("GS-热轧工字钢框架") ||
                sFamilyName.Contains("GS-热轧槽钢框架") ||
                sFamilyName.Contains("GS-热轧H型钢框架") ||
                sFamilyName.Contains("GS-T型钢框架") ||
                sFamilyName.Contains("GS-H焊接型钢框架") ||
                sFamilyName.Contains("GS-热轧双角钢框架") ||
                sFamilyName.Contains("GS-热轧双槽钢】【组合框架") ||
                sFamilyName.Contains("GS-热轧双槽钢【】组合框架") ||

                sFamilyName.Contains("GS-薄壁角钢框架") ||
                sFamilyName.Contains("GS-薄壁槽钢框架") ||
                sFamilyName.Contains("GS-薄壁卷边Z形钢框架") ||
                sFamilyName.Contains("GS-薄壁斜卷边Z形钢框架") ||
                sFamilyName.Contains("GS-薄壁矩形钢管框架") ||
                sFamilyName.Contains("GS-薄壁方形钢管框架") ||
                sFamilyName.Contains("GS-薄壁卷边槽钢框架") ||
                sFamilyName.Contains("GS-薄壁几形钢框架") ||
                sFamilyName.Contains("GS-薄壁圆形钢管框架"))
            {
                // Rolled and thin-walled framing families share the same library-driven path as
                // the columns.
                SetSectFamilyParam(newFamilyType, sMemberSectLibName, sSectName);
                return;
            }
        }

        //将字符中的数字转换为数值
        public List<double> GetDoubleDatasFromString(string sValue)
        {
            // Every run of digits and dots becomes one value, in order of appearance. Signs and
            // exponents are not recognised, and letters act as separators: "H300x150x6.5x9" yields
            // 300, 150, 6.5 and 9, and "I20a" yields 20.
            List<double> dDatas = new List<double>();


            MatchCollection matchs = Regex.Matches(sValue, @"([0-9.]+)");

            // Regex.Matches does not return null, so an input without digits ends here with an
            // empty list.
            if (matchs == null || matchs.Count == 0)
            {
                return dDatas;
            }
            for (int i = 0; i < matchs.Count; i++)
            {
                double dValue = GsMaths.StringToDouble(matchs[i].Value);
                dDatas.Add(dValue);
            }
            return dDatas;
        }

        //设置族类型参数
        public void SetFamilySymbolParameters(FamilySymbol symbol, Dictionary<string, object> values)
        {
            // iterate over parameter
            ParameterSetIterator pit = symbol.Parameters.ForwardIterator();

            // Walks every parameter of the type and writes those whose definition name is a key in
            // values. Read-only parameters are skipped, and keys that match no parameter are
            // ignored without notice.
            while (pit.MoveNext())
            {
                Parameter param = pit.Current as Parameter;
                if (param != null && !param.IsReadOnly)
                {
                    // check for a match in the parameter value dictionary

                    if (values.ContainsKey(param.Definition.Name))
                    {
                        // once we've matched parameters as necessary we can
                        // set them using the built in overrides with an esplicit type

                        object value = values[param.Definition.Name];

                        try
                        {
                            // The runtime type picks the overload. Short, char and byte reach the
                            // int overload, and float reaches the double overload, through
                            // implicit conversions. A null value throws here, and the catch shows
                            // a message instead of stopping the loop.
                            Type valueType = value.GetType();

                            if (valueType == typeof(string))
                                SetFamilyParamValue(param, (string)value);
                            else if (valueType == typeof(int))
                                SetFamilyParamValue(param, (int)value);
                            else if (valueType == typeof(short))
                                SetFamilyParamValue(param, (short)value);
                            else if (valueType == typeof(char))
                                SetFamilyParamValue(param, (char)value);
                            else if (valueType == typeof(byte))
                                SetFamilyParamValue(param, (byte)value);
                            else if (valueType == typeof(double))
                                SetFamilyParamValue(param, (double)value);
                            else if (valueType == typeof(float))
                                SetFamilyParamValue(param, (float)value);
                            else if (valueType == typeof(ElementId))
                                SetFamilyParamValue(param, (ElementId)value);
                            else
                            {
                                // Unsupported value types produce a message only; the parameter
                                // keeps its old value.
                                MessageBox.Show("未知族参数类型" + valueType);
                            }
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(param.Definition.Name + e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// sParamNames and values are parallel lists, and iPos indexes both, so values must be at
        /// least as long as sParamNames. Unlike the dictionary overload, read-only parameters are
        /// not filtered and exceptions are not caught here, so they reach the caller.
        /// </summary>
        public void SetFamilySymbolParameters(FamilySymbol symbol, List<string> sParamNames, List<object> values)
        {
            ParameterSetIterator pit = symbol.Parameters.ForwardIterator();

            while (pit.MoveNext())
            {
                Parameter param = pit.Current as Parameter;
                if (param != null)
                {
                    // check for a match in the parameter sParamNames
                    int iPos = GsCollections.Contains(sParamNames, param.Definition.Name);
                    // A negative position means the parameter name is not in the list, and the
                    // parameter is left as it is.
                    if (iPos >= 0)
                    {
                        // once we've matched parameters as necessary we can
                        // set them using the built in overrides with an esplicit type

                        Type valueType = values[iPos].GetType();

                        if (valueType == typeof(string))
                            SetFamilyParamValue(param, (string)values[iPos]);
                        else if (valueType == typeof(int))
                            SetFamilyParamValue(param, (int)values[iPos]);
                        else if (valueType == typeof(short))
                            SetFamilyParamValue(param, (short)values[iPos]);
                        else if (valueType == typeof(char))
                            SetFamilyParamValue(param, (char)values[iPos]);
                        else if (valueType == typeof(byte))
                            SetFamilyParamValue(param, (byte)values[iPos]);
                        else if (valueType == typeof(double))
                            SetFamilyParamValue(param, (double)values[iPos]);
                        else if (valueType == typeof(float))
                            SetFamilyParamValue(param, (float)values[iPos]);
                        else if (valueType == typeof(ElementId))
                            SetFamilyParamValue(param, (ElementId)values[iPos]);
                        else
                        {
                            MessageBox.Show("未知族参数类型" + valueType);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sets an int value to a int family parameter
        /// </summary>
        /// <param name="parameter">The family parameter</param>
        /// <param name="value">The int value</param>
        //赋参数值
        public void SetFamilyParamValue(Autodesk.Revit.DB.Parameter parameter, int value)
        {
            // A mismatched storage type only shows a message. Set is still called afterwards, and
            // Revit decides the outcome.
            if (parameter.StorageType != StorageType.Integer)
                MessageBox.Show("赋值错误,参数值类型不是整数,却赋给了整数.");
            parameter.Set(value);
        }

        /// <summary>
        /// Sets a double value to a double family parameter
        /// </summary>
        /// <param name="parameter">The family parameter</param>
        /// <param name="value">The double value</param>
        public void SetFamilyParamValue(Autodesk.Revit.DB.Parameter parameter, double value)
        {
            // Revit stores lengths in internal units of feet, so callers pass numbers through
            // MMToFt_d before reaching this overload.
            if (parameter.StorageType != StorageType.Double)
                MessageBox.Show("赋值错误,参数值类型不是浮点数,却赋给了浮点数.");
            parameter.Set(value);
        }

        /// <summary>
        /// Sets a string value to a string family parameter
        /// </summary>
        /// <param name="parameter">The family parameter</param>
        /// <param name="value">The string value</param>
        public void SetFamilyParamValue(Autodesk.Revit.DB.Parameter parameter, string value)
        {
            // The same rule holds: the mismatch message does not stop the Set call.
            if (parameter.StorageType != StorageType.String)
                MessageBox.Show("赋值错误,参数值类型不是字符串,却赋给了字符串.");
            parameter.Set(value);
        }

        /// <summary>
        /// Sets an ElementId value to an element id family parameter
        /// </summary>
        /// <param name="parameter">The family parameter</param>
        /// <param name="value">The ElementId value</param>
        public void SetFamilyParamValue(Parameter parameter, ElementId value)
        {
            // ElementId values go through their own overload because they are neither numeric nor
            // text storage.
            if (parameter.StorageType != StorageType.ElementId)
                MessageBox.Show("赋值错误,参数值类型不是元素Id,却赋给了元素Id.");
            parameter.Set(value);
        }

        //设置H形型钢截面族参数
        public bool SetIParam(FamilySymbol familySymbol, string sSectName)
        {
            // Numbers come from the section name only, never from the library.
            List<double> dDatas = GetDoubleDatasFromString(sSectName);
            // Fewer than four numbers shows a message and returns false without touching any
            // parameter. Numbers after the fourth are converted but unused.
            if (dDatas.Count < 4)
            {
                MessageBox.Show("H截面尺寸个数小于4");
                return false;
            }
            for (int i = 0; i < dDatas.Count; i++)
            {
                // Each number is passed through MMToFt_d before being written.
                dDatas[i] = dDatas[i].MMToFt_d();
            }


            // The positions map as follows: b takes the third number, h the first, u and d the
            // second, t and f the fourth. For "400x200x8x13" that gives h=400, u=d=200, b=8 and
            // t=f=13, each converted.
            List<object> values = new List<object>() { dDatas[2], dDatas[0], dDatas[1], dDatas[3], dDatas[1], dDatas[3] };
            List<string> names = new List<string>() { "b", "h", "u", "t", "d", "f" };
            SetFamilySymbolParameters(familySymbol, names, values);
            return true;
        }
        //设置变截面H形钢框架截面族参数
        public bool SetWedgeBeamParam(FamilySymbol familySymbol, string sSectName)
        {
            // The section name must hold four or five numbers: depth or depths, then b, tw and t.
            List<double> dDatas = GetDoubleDatasFromString(sSectName);
            if (dDatas.Count < 4)
            {
                MessageBox.Show("H截面尺寸个数小于4");
                return false;
            }
            for (int i = 0; i < dDatas.Count; i++)
            {
                dDatas[i] = dDatas[i].MMToFt_d();
            }

            // Exactly four numbers means one depth, used for both hi and hj. With five or more,
            // the first is hi and the second is hj, and numbers after the fifth are ignored.
            // "600~400x200x8x10" gives hi=600, hj=400, b=200, tw=8, t=10; "500x200x8x10" gives
            // hi=hj=500.
            if (dDatas.Count == 4)
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[0], dDatas[1], dDatas[2], dDatas[3] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }
            else
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[1], dDatas[2], dDatas[3], dDatas[4] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }

            // "左右垂地面" must be tested first because it also contains "右垂地面" as a substring. Testing
            // it later would set only the right flag. Both flags stay 0 when no marker is present.
            int iLeftVert = 0, iRightVert = 0;
            if (sSectName.Contains("左右垂地面"))
                iLeftVert = iRightVert = 1;
            else if (sSectName.Contains("左垂地面"))
                iLeftVert = 1;
            else if (sSectName.Contains("右垂地面"))
                iRightVert = 1;

            // The flags go to parameters named 左垂直地面 and 右垂直地面, which differ from the markers
            // searched in the name. If a parameter is absent it is skipped, and only the first
            // match is written. The value is set directly, with no storage-type check.
            IList<Parameter> paras = familySymbol.GetParameters("左垂直地面");
            if (paras.Count > 0)
            {
                Parameter param = paras[0];
                if (param != null)
                {
                    param.Set(iLeftVert);
                }
            }
            paras = familySymbol.GetParameters("右垂直地面");
            if (paras.Count > 0)
            {
                Parameter param = paras[0];
                if (param != null)
                {
                    param.Set(iRightVert);
                }
            }

            return true;
        }
        //设置变截面边H形钢框架截面族参数
        public bool SetWedgeEdgeBeamParam(FamilySymbol familySymbol, string sSectName)
        {


            // Same parsing and checks as SetWedgeBeamParam; only the order of hi and hj differs.
            List<double> dDatas = GetDoubleDatasFromString(sSectName);
            if (dDatas.Count < 4)
            {
                MessageBox.Show("H截面尺寸个数小于4");
                return false;
            }
            for (int i = 0; i < dDatas.Count; i++)
            {
                dDatas[i] = dDatas[i].MMToFt_d();
            }

            if (dDatas.Count == 4)
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[0], dDatas[1], dDatas[2], dDatas[3] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }
            else
            {
                // For edge members the first two numbers swap roles: "600~400x200x8x10" gives
                // hi=400 and hj=600.
                List<object> values = new List<object>() { dDatas[1], dDatas[0], dDatas[2], dDatas[3], dDatas[4] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }

            // The same marker order applies here, with "左右垂地面" checked before the single-side
            // markers.
            int iLeftVert = 0, iRightVert = 0;
            if (sSectName.Contains("左右垂地面"))
                iLeftVert = iRightVert = 1;
            else if (sSectName.Contains("左垂地面"))
                iLeftVert = 1;
            else if (sSectName.Contains("右垂地面"))
                iRightVert = 1;

            IList<Parameter> paras = familySymbol.GetParameters("左垂直地面");
            if (paras.Count > 0)
            {
                Parameter param = paras[0];
                if (param != null)
                {
                    param.Set(iLeftVert);
                }
            }
            paras = familySymbol.GetParameters("右垂直地面");
            if (paras.Count > 0)
            {
                Parameter param = paras[0];
                if (param != null)
                {
                    param.Set(iRightVert);
                }
            }

            return true;
        }
        //设置变截面H形钢柱截面族参数
        public bool SetWedgeColParam(FamilySymbol familySymbol, string sSectName)
        {
            // Tapered columns use the same hi, hj, b, tw, t mapping as SetWedgeBeamParam but set
            // no vertical flags.
            List<double> dDatas = GetDoubleDatasFromString(sSectName);

            if (dDatas.Count < 4)
            {
                MessageBox.Show("H截面尺寸个数小于4");
                return false;
            }
            for (int i = 0; i < dDatas.Count; i++)
            {
                dDatas[i] = dDatas[i].MMToFt_d();
            }

            // Four numbers give a constant depth (hi=hj). Five give hi from the first number and
            // hj from the second.
            if (dDatas.Count == 4)
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[0], dDatas[1], dDatas[2], dDatas[3] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }
            else
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[1], dDatas[2], dDatas[3], dDatas[4] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }

            return true;
        }
        //设置变截面H形钢中柱截面族参数
        public bool SetWedgeMidColParam(FamilySymbol familySymbol, string sSectName)
        {
            // Middle columns use the same mapping as tapered columns, with no vertical flags.
            List<double> dDatas = GetDoubleDatasFromString(sSectName);
            if (dDatas.Count < 4)
            {
                MessageBox.Show("H截面尺寸个数小于4");
                return false;
            }
            for (int i = 0; i < dDatas.Count; i++)
            {
                dDatas[i] = dDatas[i].MMToFt_d();
            }

            // As above, a four-number name means hi equals hj.
            if (dDatas.Count == 4)
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[0], dDatas[1], dDatas[2], dDatas[3] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }
            else
            {
                List<object> values = new List<object>() { dDatas[0], dDatas[1], dDatas[2], dDatas[3], dDatas[4] };
                List<string> names = new List<string>() { "hi", "hj", "b", "tw", "t" };
                SetFamilySymbolParameters(familySymbol, names, values);
            }

            return true;
        }

        //获取截面库文件中查找到的截面规格中的数字

        public List<double> GetDoubleDatasFromLibFile(string sMemberSectLibName, string sSectName)
        {
            // Reads the library entry for sSectName from "<RenveVelDir>\sectionlib\<library>.prn"
            // through TGsGlobal.GetSteelLib.
            string value = TGsGlobal.GetSteelLib(TGsGlobal.Application.RenveVelDir + @"\sectionlib\" + sMemberSectLibName + ".prn", sSectName);
            // Only text after the first occurrence of the section name is parsed, so the name's
            // own digits are excluded. Suppose the entry text were "L50x5 3.0 4.8": parsing would
            // yield 3.0 and 4.8.
            int iSectNameBeginPos = value.IndexOf(sSectName);
            //从后面先取
            if (iSectNameBeginPos >= 0 && iSectNameBeginPos + sSectName.Length < value.Length)
            {
                value = value.Substring(iSectNameBeginPos + sSectName.Length);
                return GetDoubleDatasFromString(value);
            }

            // If the name is not found, or nothing follows it, the result is an empty list.
            return new List<double>();
        }

        //设置族体参数 需要根据组成型钢截面的元素获得截面规格
        public bool SetSectFamilyParam(FamilySymbol familySymbol, string sMemberSectLibName, string sSectName)
        {


            // GetRelativeBetweenSectLibAndFamilyParam fills two parallel lists, names and values,
            // and the loop below indexes both with the same i.
            List<string> relativeParamNames = new List<string>();
            List<double> relativeParamDatas = new List<double>();
            // 获得截面规格的各数字表达分别是型钢截面的哪个元素
            // 找到每个元素后 将规格分开
            // 分别设置型钢截面参数
            if (GetRelativeBetweenSectLibAndFamilyParam(sMemberSectLibName, sSectName, ref relativeParamNames, ref relativeParamDatas))
            {
                Dictionary<string, object> Params = new Dictionary<string, object>();
                for (int i = 0; i < relativeParamNames.Count(); i++)
                {
                    //钢截面面积
                    if (String.Compare(relativeParamNames[i], "A")==0)
                    {
                        double dValue = relativeParamDatas[i];
                        dValue = dValue.MMToFt_d().MMToFt_d();
                        // Dictionary.Add throws on a repeated name, so each name in
                        // relativeParamNames must appear only once.
                        Params.Add(relativeParamNames[i], dValue);
                    }
                    else  if (String.Compare(relativeParamNames[i], "W") == 0)
                    {
                        Params.Add(relativeParamNames[i], relativeParamDatas[i]);
                    }
                    else
                    Params.Add(relativeParamNames[i], relativeParamDatas[i].MMToFt_d());
                }
                // The dictionary overload skips read-only parameters and catches failures per
                // parameter, so one bad value does not stop the rest.
                SetFamilySymbolParameters(familySymbol, Params);
                return true;
            }

            // When no mapping is found, nothing is written and false is returned.
            return false;
        }
    }
}

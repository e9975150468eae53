/*
 * Retags the steel annotation in the active Revit document so that each independent tag carries
 * the tag type that matches its use. The beam, column and wall methods all work the same way. Each
 * first looks up the target FamilySymbol for every use. It then walks all IndependentTag elements,
 * reads an integer use code through GetEleUseType, and collects the ids of tags whose current type
 * differs from the type that code maps to. After the scan it retypes each non-empty collection
 * with a single Element.ChangeTypeId call on the document in
 * TGsGlobal.States.GraphGroup.m_activeUIDocument, and does nothing when that is null.
 */
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //自动修正梁标签及其类型
        public void ChangeBeamSteelTagType()
        {
            // Without an active UI document the method returns having done nothing, since every
            // lookup and every type change below goes through this document.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                // Built on the document alone, the collector spans the whole model rather than one
                // view, so tags in every view are checked and retyped.
                FilteredElementCollector tagCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                // Restricting to IndependentTag is what makes the cast inside the loop hold. Beam,
                // column and wall tags all pass this filter, and only the use code decides which
                // of them this method touches.
                tagCollector.OfClass(typeof(IndependentTag));
                
                //梁左筋
                TLinkedList<ElementId> levenelements1 = new TLinkedList<ElementId>();
                // Each use gets a pair: a list of tag ids to retype and the tag type they should
                // end up with. The lookup takes the tag category, a path-like string, a family
                // name and a type name, and passes the type name as null for these families.
                FamilySymbol tagleylinjintop1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁左筋", null);

                //梁贯通和架立筋
                TLinkedList<ElementId> levenelements2 = new TLinkedList<ElementId>();
                // Every target symbol is looked up before the scan, so all comparisons in the loop
                // are against a fixed set of type ids.
                FamilySymbol tagleylinjintop2 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁贯通和架立筋", null);

                //梁右筋
                TLinkedList<ElementId> levenelements3 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjintop3 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁右筋", null);

                //梁底筋
                TLinkedList<ElementId> levenelements4 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjinben1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁底筋", null);

                //梁腰筋
                TLinkedList<ElementId> levenelements5 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjinben2 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁腰筋", null);

                //梁截面
                TLinkedList<ElementId> levenelements6 = new TLinkedList<ElementId>();
                // The symbol for GS-梁截面 is held in tagleylinjinben3 and is paired with
                // levenelements6 and code 225.
                FamilySymbol tagleylinjinben3 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁截面", null);

                //梁标高
                TLinkedList<ElementId> levenelements7 = new TLinkedList<ElementId>();
                FamilySymbol tagleybiaogao = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁标高", null);

                //梁箍筋
                TLinkedList<ElementId> levenelements8 = new TLinkedList<ElementId>();
                FamilySymbol tagleybiaoguijin = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁箍筋", null);

                //梁左箍筋
                TLinkedList<ElementId> levenelements9 = new TLinkedList<ElementId>();
                // tagleybiaoguijinzuo and tagleybiaoguijinyou hold GS-梁左箍筋 and GS-梁右箍筋, and pair
                // with levenelements9 and levenelementsKK respectively.
                FamilySymbol tagleybiaoguijinzuo = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁左箍筋", null);

                //梁右箍筋
                TLinkedList<ElementId> levenelementsKK = new TLinkedList<ElementId>();
                FamilySymbol tagleybiaoguijinyou = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁右箍筋", null);

                //梁预制标签
                TLinkedList<ElementId> levenelementsKKK = new TLinkedList<ElementId>();
                // levenelementsKKK collects the tags to move onto the GS-梁预制编号 type, filled from
                // code 230.
                FamilySymbol tagleybiaoyuzhi = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁预制编号", null);

                //梁简标
                TLinkedList<ElementId> levenelements10 = new TLinkedList<ElementId>();
                // From here on the type name is given, so the five targets that follow are
                // different types of the one family GS-梁集中标注, each with its own use code.
                FamilySymbol tdleysingletagtrue = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁集中标注", "GS-梁简标-下右");

                //梁集中标11
                TLinkedList<ElementId> levenelements11 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag111 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁集中标注", "GS-梁集中标-上右");

                //梁集中标12
                TLinkedList<ElementId> levenelements12 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag122 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁集中标注", "GS-梁集中标-上左");

                //梁集中标13
                TLinkedList<ElementId> levenelements13 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag133 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁集中标注", "GS-梁集中标-下左");

                //梁集中标14
                TLinkedList<ElementId> levenelements14 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag144 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁集中标注", "GS-梁集中标-下右");

                // Declared once outside the loop and overwritten for each tag; tempshutcutfilter
                // holds the use code returned by GetEleUseType.
                int tempshutcutfilter;
                IndependentTag tempaaInnerIndependentTah;
                // ToElements hands back the elements as a list before the loop starts, and no type
                // is changed until the loop has ended, so retyping cannot disturb this
                // enumeration.
                foreach (Element a in tagCollector.ToElements())
                {
                    // The cast cannot fail because the collector was limited to IndependentTag
                    // above.
                    tempaaInnerIndependentTah = (IndependentTag)a;
                    // GetEleUseType maps the tag element to an integer code. The switch handles
                    // only the codes listed, so a tag with any other code, including the column
                    // and wall codes used further down, is left untouched here.
                    tempshutcutfilter = TGsGlobal.States.GraphGroup.GetEleUseType(a);
                    switch (tempshutcutfilter)
                    {
                        // A tag already on the target type is skipped, so only mismatches are
                        // collected and a second run on a corrected document collects nothing. For
                        // example, a tag with code 220 whose type id is not that of GS-梁左筋 goes
                        // into levenelements1 and is retyped after the scan.
                        case 220:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjintop1.Id)
                                {
                                    levenelements1.AddLast(a.Id);
                                }
                                break;
                            }
                        // Each case follows the same rule: one code, one list and one target
                        // symbol. A tag therefore lands in at most one list.
                        case 221:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjintop2.Id)
                                {
                                    levenelements2.AddLast(a.Id);
                                }
                                break;
                            }
                        case 222:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjintop3.Id)
                                {
                                    levenelements3.AddLast(a.Id);
                                }
                                break;
                            }
                        case 223:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben1.Id)
                                {
                                    levenelements4.AddLast(a.Id);
                                }
                                break;
                            }
                        case 224:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben2.Id)
                                {
                                    levenelements5.AddLast(a.Id);
                                }
                                break;
                            }
                        case 225:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben3.Id)
                                {
                                    levenelements6.AddLast(a.Id);
                                }
                                break;
                            }
                        case 226:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaogao.Id)
                                {
                                    levenelements7.AddLast(a.Id);
                                }
                                break;
                            }
                        case 227:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoguijin.Id)
                                {
                                    levenelements8.AddLast(a.Id);
                                }
                                break;
                            }
                        case 228:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoguijinzuo.Id)
                                {
                                    levenelements9.AddLast(a.Id);
                                }
                                break;
                            }
                        // Codes 229 and 230 feed the lists with the KK and KKK suffixes, not a
                        // numbered list.
                        case 229:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoguijinyou.Id)
                                {
                                    levenelementsKK.AddLast(a.Id);
                                }
                                break;
                            }
                        case 230:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoyuzhi.Id)
                                {
                                    levenelementsKKK.AddLast(a.Id);
                                }
                                break;
                            }
                        // Code 203 maps to the GS-梁简标-下右 type. Codes 210 to 213 map to the four
                        // GS-梁集中标 types, in the order 上右, 上左, 下左, 下右.
                        case 203:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleysingletagtrue.Id)
                                {
                                    levenelements10.AddLast(a.Id);
                                }
                                break;
                            }
                        case 210:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag111.Id)
                                {
                                    levenelements11.AddLast(a.Id);
                                }
                                break;
                            }
                        case 211:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag122.Id)
                                {
                                    levenelements12.AddLast(a.Id);
                                }
                                break;
                            }
                        case 212:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag133.Id)
                                {
                                    levenelements13.AddLast(a.Id);
                                }
                                break;
                            }
                        case 213:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag144.Id)
                                {
                                    levenelements14.AddLast(a.Id);
                                }
                                break;
                            }
                    }
                }
                // The batch call runs only for a non-empty list. Element.ChangeTypeId edits the
                // document, and Revit allows that only inside an open transaction; none is opened
                // here, so the caller must already hold one. If three tags landed in
                // levenelements1, this one call moves all three onto tagleylinjintop1.
                if (levenelements1.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjintop1.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements1, tempidTypeIDType);
                }
                // Each later block repeats this pattern for its own list and symbol, so a use with
                // no mismatched tags costs no document change.
                if (levenelements2.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjintop2.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements2, tempidTypeIDType);
                }
                if (levenelements3.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjintop3.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements3, tempidTypeIDType);
                }
                if (levenelements4.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben1.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements4, tempidTypeIDType);
                }
                if (levenelements5.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben2.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements5, tempidTypeIDType);
                }
                if (levenelements6.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben3.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements6, tempidTypeIDType);
                }
                if (levenelements7.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaogao.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements7, tempidTypeIDType);
                }
                if (levenelements8.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoguijin.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements8, tempidTypeIDType);
                }
                if (levenelements9.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoguijinzuo.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements9, tempidTypeIDType);
                }
                if (levenelementsKK.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoguijinyou.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelementsKK, tempidTypeIDType);
                }
                if (levenelementsKKK.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoyuzhi.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelementsKKK, tempidTypeIDType);
                }
                // The five grouped-family targets are applied last, but the order does not matter,
                // because each tag id appears in only one list.
                if (levenelements10.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleysingletagtrue.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements10, tempidTypeIDType);
                }
                if (levenelements11.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag111.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements11, tempidTypeIDType);
                }
                if (levenelements12.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag122.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements12, tempidTypeIDType);
                }
                if (levenelements13.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag133.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements13, tempidTypeIDType);
                }
                if (levenelements14.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag144.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements14, tempidTypeIDType);
                }
                // The lists are local, so emptying and nulling them only drops the collected ids.
                // The new types were already applied by the calls above.
                levenelements1.Clear(); levenelements1 = null;
                levenelements2.Clear(); levenelements2 = null;
                levenelements3.Clear(); levenelements3 = null;
                levenelements4.Clear(); levenelements4 = null;
                levenelements5.Clear(); levenelements5 = null;
                levenelements6.Clear(); levenelements6 = null;
                levenelements7.Clear(); levenelements7 = null;
                levenelements8.Clear(); levenelements8 = null;
                levenelements9.Clear(); levenelements9 = null;
                levenelementsKK.Clear(); levenelementsKK = null;
                levenelementsKKK.Clear(); levenelementsKKK = null;
                levenelements10.Clear(); levenelements10 = null;
                levenelements11.Clear(); levenelements11 = null;
                levenelements12.Clear(); levenelements12 = null;
                levenelements13.Clear(); levenelements13 = null;
                levenelements14.Clear(); levenelements14 = null;
            }
        }

        //自动修正柱标签及其类型
        public void ChangeColSteelTagType()
        {
            // Runs the same flow as the beam method, using column tag symbols and use codes 300 to
            // 335, and does nothing when there is no active UI document.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                // This is again a whole-document collection of every IndependentTag, so beam and
                // wall tags are scanned too, but their codes fall outside this switch.
                FilteredElementCollector tagCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                tagCollector.OfClass(typeof(IndependentTag));

                //柱简标
                TLinkedList<ElementId> levenelements1 = new TLinkedList<ElementId>();
                // GS-柱简标 and GS-柱集中标 are two types of the one family GS-柱集中标注. The remaining
                // lookups pass a null type name.
                FamilySymbol tdleysingletagtrue = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱集中标注", "GS-柱简标");

                //柱集中标
                TLinkedList<ElementId> levenelements2 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag111 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱集中标注", "GS-柱集中标");

                //柱B边中部筋
                TLinkedList<ElementId> levenelements3 = new TLinkedList<ElementId>();
                // Here tagleybiaoguijinzuo holds GS-柱B边中部筋, not the beam symbol of the same name.
                // In this method each pairing is fixed by the lookup arguments, not by the
                // variable name.
                FamilySymbol tagleybiaoguijinzuo = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱B边中部筋", null);

                //柱H边中部筋
                TLinkedList<ElementId> levenelements4 = new TLinkedList<ElementId>();
                // tagleybiaoguijin holds GS-柱H边中部筋 and pairs with levenelements4 and code 321.
                FamilySymbol tagleybiaoguijin = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱H边中部筋", null);

                //柱表编号
                TLinkedList<ElementId> levenelements5 = new TLinkedList<ElementId>();
                FamilySymbol tagleybiaoyuzhi = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱表编号", null);

                //柱表标高
                TLinkedList<ElementId> levenelements6 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjinben1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱表标高", null);

                // The last three pairs have no label. They target GS-柱表箍筋, GS-柱表B边中部筋 and
                // GS-柱表H边中部筋, held in tagleylinjinben2, tagleybiaogao and tagleylinjinben3.
                TLinkedList<ElementId> levenelements7 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjinben2 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱表箍筋", null);

                TLinkedList<ElementId> levenelements8 = new TLinkedList<ElementId>();
                FamilySymbol tagleybiaogao = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱表B边中部筋", null);

                TLinkedList<ElementId> levenelements9 = new TLinkedList<ElementId>();
                FamilySymbol tagleylinjinben3 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱表H边中部筋", null);

                int tempshutcutfilter;
                IndependentTag tempaaInnerIndependentTah;
                // As with beams, the list is fixed before any type is changed, and the cast holds
                // because of the class filter.
                foreach (Element a in tagCollector.ToElements())
                {
                    tempaaInnerIndependentTah = (IndependentTag)a;
                    // Only the code decides which column symbol a tag is compared with, and
                    // therefore which symbol it is moved to.
                    tempshutcutfilter = TGsGlobal.States.GraphGroup.GetEleUseType(a);
                    switch (tempshutcutfilter)
                    {
                        // Codes 300 and 310 map to the two types of the grouped family. Codes 320
                        // and 321 map to the B and H side middle bar tags, and 330, 331, 332, 334
                        // and 335 map to the five column table tags.
                        case 300:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleysingletagtrue.Id)
                                {
                                    levenelements1.AddLast(a.Id);
                                }
                                break;
                            }
                        case 310:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag111.Id)
                                {
                                    levenelements2.AddLast(a.Id);
                                }
                                break;
                            }
                        case 320:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoguijinzuo.Id)
                                {
                                    levenelements3.AddLast(a.Id);
                                }
                                break;
                            }
                        case 321:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoguijin.Id)
                                {
                                    levenelements4.AddLast(a.Id);
                                }
                                break;
                            }
                        // Codes 330 and 331 go to GS-柱表编号 and GS-柱表标高, through tagleybiaoyuzhi and
                        // tagleylinjinben1.
                        case 330:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaoyuzhi.Id)
                                {
                                    levenelements5.AddLast(a.Id);
                                }
                                break;
                            }
                        case 331:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben1.Id)
                                {
                                    levenelements6.AddLast(a.Id);
                                }
                                break;
                            }
                        case 332:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben2.Id)
                                {
                                    levenelements7.AddLast(a.Id);
                                }
                                break;
                            }
                        // Code 334 goes to levenelements8, whose target is tagleybiaogao, holding
                        // GS-柱表B边中部筋. Code 335 goes to levenelements9 and GS-柱表H边中部筋.
                        case 334:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleybiaogao.Id)
                                {
                                    levenelements8.AddLast(a.Id);
                                }
                                break;
                            }
                        case 335:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tagleylinjinben3.Id)
                                {
                                    levenelements9.AddLast(a.Id);
                                }
                                break;
                            }
                    }
                }
                // This uses the same batch rule as the beam method: one ChangeTypeId per non-empty
                // list, inside the caller's transaction.
                if (levenelements1.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleysingletagtrue.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements1, tempidTypeIDType);
                }
                if (levenelements2.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag111.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements2, tempidTypeIDType);
                }
                if (levenelements3.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoguijinzuo.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements3, tempidTypeIDType);
                }
                if (levenelements4.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoguijin.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements4, tempidTypeIDType);
                }
                if (levenelements5.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaoyuzhi.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements5, tempidTypeIDType);
                }
                if (levenelements6.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben1.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements6, tempidTypeIDType);
                }
                if (levenelements7.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben2.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements7, tempidTypeIDType);
                }
                if (levenelements8.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleybiaogao.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements8, tempidTypeIDType);
                }
                if (levenelements9.Count > 0)
                {
                    ElementId tempidTypeIDType = tagleylinjinben3.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements9, tempidTypeIDType);
                }
                // These are local lists only; clearing them has no effect on the retyped tags.
                levenelements1.Clear(); levenelements1 = null;
                levenelements2.Clear(); levenelements2 = null;
                levenelements3.Clear(); levenelements3 = null;
                levenelements4.Clear(); levenelements4 = null;
                levenelements5.Clear(); levenelements5 = null;
                levenelements6.Clear(); levenelements6 = null;
                levenelements7.Clear(); levenelements7 = null;
                levenelements8.Clear(); levenelements8 = null;
                levenelements9.Clear(); levenelements9 = null;
            }
        }

        //自动修正墙标签及其类型
        public void ChangeWallSteelTagType()
        {
            // Runs the same flow for wall tags, with two uses only: codes 400 and 410.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector tagCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                tagCollector.OfClass(typeof(IndependentTag));

                //墙简标
                TLinkedList<ElementId> levenelements1 = new TLinkedList<ElementId>();
                FamilySymbol tdleysingletagtrue;
                // chBranchNoParallel equal to 1 selects the family GS-墙身集中标注(平行); any other value
                // selects GS-墙身集中标注(水平). Both families are asked for a type of the same name, so
                // the setting only decides which family the tags end up in. With the setting at 0,
                // a code 400 tag on the (平行) family's GS-墙身简标 has a different type id and is moved
                // to the (水平) family's type.
                if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                {
                    tdleysingletagtrue = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(平行)", "GS-墙身简标");
                }
                else
                {
                    tdleysingletagtrue = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(水平)", "GS-墙身简标");
                }
                //墙集中标
                TLinkedList<ElementId> levenelements2 = new TLinkedList<ElementId>();
                FamilySymbol tdleymoretag111;
                // The same setting is read again to pick the family for the GS-墙身集中标 type. Because
                // both reads happen before the loop, both wall targets come from the same family
                // within one run.
                if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                {
                    tdleymoretag111 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(平行)", "GS-墙身集中标");
                }
                else
                {
                    tdleymoretag111 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(水平)", "GS-墙身集中标");
                }
                int tempshutcutfilter;
                IndependentTag tempaaInnerIndependentTah;
                // Every IndependentTag in the document is checked again, but only codes 400 and
                // 410 lead to a change.
                foreach (Element a in tagCollector.ToElements())
                {
                    tempaaInnerIndependentTah = (IndependentTag)a;
                    tempshutcutfilter = TGsGlobal.States.GraphGroup.GetEleUseType(a);
                    switch (tempshutcutfilter)
                    {
                        // Code 400 maps to the GS-墙身简标 target and code 410 to GS-墙身集中标. Tags with
                        // the matching type id are skipped.
                        case 400:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleysingletagtrue.Id)
                                {
                                    levenelements1.AddLast(a.Id);
                                }
                                break;
                            }
                        case 410:
                            {
                                if (tempaaInnerIndependentTah.GetTypeId() != tdleymoretag111.Id)
                                {
                                    levenelements2.AddLast(a.Id);
                                }
                                break;
                            }
                    }
                }
                // As above, the document is changed only when a list holds ids, and only inside
                // the transaction the caller has open.
                if (levenelements1.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleysingletagtrue.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements1, tempidTypeIDType);
                }
                if (levenelements2.Count > 0)
                {
                    ElementId tempidTypeIDType = tdleymoretag111.Id;
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, levenelements2, tempidTypeIDType);
                }
                // Dropping the two local lists ends the method; the retyped wall tags stay as
                // changed.
                levenelements1.Clear(); levenelements1 = null;
                levenelements2.Clear(); levenelements2 = null;
            }
        }
    }
}

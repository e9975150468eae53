/*
 * Reads sizes of precast beams, walls, wall-beams, outer-wall layers and stairs from Revit
 * parameters looked up by name. Each length is converted with Utils.FeetTom, cast to float and
 * returned through ref arguments. Each overload that takes an Element casts it to FamilyInstance
 * and first passes the instance's FamilySymbol to the matching method on
 * TGsGlobal.States.GraphGroup. Only when that call returns false does it read the names again,
 * mostly from the element itself. Every lookup uses the first Parameter returned for a name, and
 * some sizes try a second name when the first is absent. Success rules differ between methods, and
 * ref values can already be overwritten when a method returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using PrivoNiaTools;
using GsNetTools;

namespace PrivoNia
{
    public partial class TGraphGroup:TGraph
    {
        /// <summary>
        /// 读取预制梁长高宽,
        /// 梁宽 ：‘B’ 或 ‘叠合梁宽度’
        /// 梁高:‘H’ 或 '叠合梁高度'
        /// 梁长:'L' 或 ’叠合梁长度‘
        /// </summary>
        /// <param name="pEle">族实例</param>
        /// <param name="fB">梁宽</param>
        /// <param name="fH">梁高</param>
        /// <param name="fL">梁长</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            // The cast throws InvalidCastException when pEle is not a FamilyInstance, so only
            // family instances may be passed; the Symbol taken from it is the type handed to the
            // shared GraphGroup below.
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            FamilySymbol pFamilySymbol = pFamilyInstance.Symbol;
            // Type-level values come first: when TGsGlobal.States.GraphGroup reports success for
            // the instance's symbol, the method returns at once and the instance's own width,
            // height and length parameters are never consulted.
            if (TGsGlobal.States.GraphGroup.GetPreBeamSize(pFamilyInstance.Symbol, ref fB, ref fH, ref fL))
            {
                return true;
            }
            // bRes tracks only the dimension currently being read; it is reset before height and
            // before length, so success on one dimension never carries over to the next.
            bool bRes = false;
            //梁宽  
            IList<Parameter> pParams = pEle.GetParameters("B");//预制梁宽度
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // Setting bRes here stops the second name from being read, so when 'B' is
                    // present '叠合梁宽度' is ignored even if it holds a different value.
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            // The second name is tried only when 'B' was absent or its first entry was null; if
            // '叠合梁宽度' also gives nothing, the method fails on width.
            if (!bRes)
            {
                pParams = pEle.GetParameters("叠合梁宽度");//预制梁宽度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fB = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
                // Failing on width returns before height and length are touched, so fH and fL keep
                // whatever the caller passed in.
                if (!bRes) return false;
            }
            //梁高
            bRes = false;
            // Height uses the same two-name pattern as width, 'H' first and '叠合梁高度' second.
            pParams = pEle.GetParameters("H");//预制梁高度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = pEle.GetParameters("叠合梁高度");//预制梁高度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fH = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
                // A height failure returns false with fB already holding the newly read width, so
                // a caller reusing its variables after a failure sees a mix of new and old values.
                if (!bRes) return false;
            }
            //梁长
            bRes = false;
            // Length is the last dimension. For example, an instance with B, 叠合梁高度 and L set reads
            // fB from 'B', fH from the second name '叠合梁高度' and fL from 'L', and returns true.
            pParams = pEle.GetParameters("L");//预制梁长度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = pEle.GetParameters("叠合梁长度");//预制梁长度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fL = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
                // Reached only when neither 'L' nor '叠合梁长度' gave a value; by then fB and fH have
                // both been overwritten.
                if (!bRes) return false;
            }
            if (!bRes) return false;
            return true;
        }

        /// <summary>
        /// 读取预制梁 抗剪槽深度,抗剪槽外高度，抗剪槽外宽度,
        ///     抗剪槽内高度，抗剪槽内宽度，凹槽侧壁深度,
        ///     凹槽侧壁厚度
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fGrooveDeep">抗剪槽深度</param>
        /// <param name="fGroovOutH">抗剪槽外高度</param>
        /// <param name="fGrooveOutW">抗剪槽外宽度</param>
        /// <param name="fGroovInnerH">抗剪槽内高度</param>
        /// <param name="fGrooveInnerW">抗剪槽内宽度</param>
        /// <param name="fRabbetDeep">凹槽侧壁深度</param>
        /// <param name="fRabbetThick">凹槽侧壁厚度</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamProoveSize(FamilySymbol familySymbol, ref float fGrooveDeep, ref float fGroovOutH,
            ref float fGrooveOutW, ref float fGroovInnerH, ref float fGrooveInnerW,
            ref float fRabbetDeep, ref float fRabbetThick)
        {
            // Unlike the beam size reader, a name that is missing entirely is skipped: its ref
            // value keeps what the caller passed in and reading continues with the next name. Only
            // a name whose first returned parameter is null returns false at once.
            bool bRes = false;
            // For a type holding all seven names with non-null entries, each value is read in the
            // order shown and the method returns true.
            IList<Parameter> pParams = familySymbol.GetParameters("抗剪槽深度");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveDeep = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                // This check sits inside the Count > 0 branch, so it fires only for a null first
                // entry, never for an absent name.
                if (!bRes) return false;
            }

            bRes = false;
            // bRes is reset before each name so that the check after it judges that name alone.
            pParams = familySymbol.GetParameters("抗剪槽外高度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGroovOutH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("抗剪槽外宽度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveOutW = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("抗剪槽内高度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGroovInnerH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("抗剪槽内宽度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveInnerW = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("凹槽侧壁深度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fRabbetDeep = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            // Because bRes is reset before every name, the final check sees only '凹槽侧壁厚度'. A type
            // lacking just that parameter returns false even though the six sizes above were
            // written. A type holding only '抗剪槽深度' and '凹槽侧壁厚度' returns true and leaves the other
            // five ref values untouched.
            pParams = familySymbol.GetParameters("凹槽侧壁厚度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fRabbetThick = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }
            // Reached with bRes false only when '凹槽侧壁厚度' is absent, because a null first entry has
            // already returned inside the branch above.
            if (!bRes) return false;
            return true;
        }

        /// <summary>
        /// 读取预制梁 抗剪槽深度,抗剪槽外高度，抗剪槽外宽度,
        ///     抗剪槽内高度，抗剪槽内宽度，凹槽侧壁深度,
        ///     凹槽侧壁厚度
        /// </summary>
        /// <param name="pEle">族实例</param>
        /// <param name="fGrooveDeep">抗剪槽深度</param>
        /// <param name="fGroovOutH">抗剪槽外高度</param>
        /// <param name="fGrooveOutW">抗剪槽外宽度</param>
        /// <param name="fGroovInnerH">抗剪槽内高度</param>
        /// <param name="fGrooveInnerW">抗剪槽内宽度</param>
        /// <param name="fRabbetDeep">凹槽侧壁深度</param>
        /// <param name="fRabbetThick">凹槽侧壁厚度</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamProoveSize(Element pEle, ref float fGrooveDeep, ref float fGroovOutH,
            ref float fGrooveOutW, ref float fGroovInnerH, ref float fGrooveInnerW,
            ref float fRabbetDeep, ref float fRabbetThick)
        {
            // Same requirement as GetPreBeamSize: anything other than a FamilyInstance throws at
            // this cast.
            FamilyInstance pInstance = (FamilyInstance)pEle;


            FamilySymbol pFamilySymbol = pInstance.Symbol;
            // The shared GraphGroup reads the groove sizes from the instance's type first; a true
            // result ends the call without reading any parameter of the instance.
            if (TGsGlobal.States.GraphGroup.GetPreBeamProoveSize(pInstance.Symbol, ref fGrooveDeep, ref fGroovOutH,
             ref fGrooveOutW, ref fGroovInnerH, ref fGrooveInnerW,
             ref fRabbetDeep, ref fRabbetThick))
            {
                return true;
            }

            bool bRes = false;
            // The groove depth is still looked up on the type here, while the six names after it
            // are looked up on the element, so a depth defined only on the instance is not read by
            // this path.
            IList<Parameter> pParams = pFamilySymbol.GetParameters("抗剪槽深度");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveDeep = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            // From here on the element's own parameters are queried, with the same rules as the
            // type overload: absent names are skipped, and a null first entry returns false.
            pParams = pEle.GetParameters("抗剪槽外高度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGroovOutH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("抗剪槽外宽度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveOutW = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("抗剪槽内高度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGroovInnerH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("抗剪槽内宽度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fGrooveInnerW = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("凹槽侧壁深度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fRabbetDeep = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            // As in the type overload, the result depends only on this last name. If the element
            // has no '凹槽侧壁厚度', the method returns false after writing every other size it found.
            pParams = pEle.GetParameters("凹槽侧壁厚度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fRabbetThick = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }
            if (!bRes) return false;
            return true;
        }

        /// <summary>
        /// 读取预制墙梁上外墙 
        /// 保温层上下边距
        ///     保温层前后边距    
        ///     保温层左右边距   
        ///     缺口宽    
        ///     缺口高    
        ///     顶梁高
        /// </summary>
        /// <param name="pEle">族实例</param>
        /// <param name="fWarmUpDownEdge">保温层上下边距</param>
        /// <param name="fWarmFrontBackEdge">保温层前后边距</param>
        /// <param name="fWarmLeftRightEdge">保温层左右边距</param>
        /// <param name="fLackWide">缺口宽</param>
        /// <param name="fLackHeigh">缺口高</param>
        /// <param name="fTopBeamH">顶梁高</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamWallOtherSize(Element pEle, ref float fWarmUpDownEdge, ref float fWarmFrontBackEdge,
            ref float fWarmLeftRightEdge, ref float fLackWide, ref float fLackHeigh, ref float fTopBeamH)
        {
            // Throws when pEle is not a FamilyInstance; the symbol taken from it feeds both the
            // GraphGroup call and the first lookup below.
            FamilyInstance pInstance = (FamilyInstance)pEle;

            FamilySymbol pFamilySymbol = pInstance.Symbol;
            // A true result from the shared GraphGroup for the instance's type ends the call, and
            // no instance parameter is read.
            if (TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInstance.Symbol, ref fWarmUpDownEdge, ref fWarmFrontBackEdge,
           ref fWarmLeftRightEdge, ref fLackWide, ref fLackHeigh, ref fTopBeamH))
            {
                return true;
            }
            bool bRes = false;
            // '保温层上下边距' is taken from the type even on this path; the other five names are read
            // from pEle.
            IList<Parameter> pParams = pFamilySymbol.GetParameters("保温层上下边距");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmUpDownEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                // Inside the Count > 0 branch, so only a null first entry fails here; a missing
                // name leaves fWarmUpDownEdge as the caller passed it.
                if (!bRes) return false;
            }

            bRes = false;
            // Each following name is read with the same pattern: skipped when absent, written when
            // present, and a failure only on a null first entry.
            pParams = pEle.GetParameters("保温层前后边距");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmFrontBackEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("保温层左右边距");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmLeftRightEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("缺口宽");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fLackWide = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = pEle.GetParameters("缺口高");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fLackHeigh = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            // '顶梁高' alone decides the final result: when it is absent bRes stays false and the
            // method returns false, however many of the earlier sizes were written.
            pParams = pEle.GetParameters("顶梁高");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTopBeamH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }
            if (!bRes) return false;
            return true;
        }

        /// <summary>
        /// 读取预制墙梁上外墙 
        /// 保温层上下边距
        ///     保温层前后边距    
        ///     保温层左右边距   
        ///     缺口宽    
        ///     缺口高    
        ///     顶梁高
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fWarmUpDownEdge">保温层上下边距</param>
        /// <param name="fWarmFrontBackEdge">保温层前后边距</param>
        /// <param name="fWarmLeftRightEdge">保温层左右边距</param>
        /// <param name="fLackWide">缺口宽</param>
        /// <param name="fLackHeigh">缺口高</param>
        /// <param name="fTopBeamH">顶梁高</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamWallOtherSize(FamilySymbol familySymbol, ref float fWarmUpDownEdge, ref float fWarmFrontBackEdge,
            ref float fWarmLeftRightEdge, ref float fLackWide, ref float fLackHeigh, ref float fTopBeamH)
        {
            // Reads all six sizes from the type, using the same rules as the instance overload:
            // absent names are skipped, null first entries fail at once, and the result depends on
            // '顶梁高'. For example, a type with only '缺口宽' and '顶梁高' returns true, setting fLackWide
            // and fTopBeamH and leaving the other four values untouched.
            bool bRes = false;
            IList<Parameter> pParams = familySymbol.GetParameters("保温层上下边距");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmUpDownEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("保温层前后边距");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmFrontBackEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("保温层左右边距");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fWarmLeftRightEdge = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("缺口宽");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fLackWide = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            pParams = familySymbol.GetParameters("缺口高");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fLackHeigh = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }

            bRes = false;
            // Reset just above, bRes now reflects only this lookup, and the check after the block
            // turns its absence into a false result.
            pParams = familySymbol.GetParameters("顶梁高");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTopBeamH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
                if (!bRes) return false;
            }
            if (!bRes) return false;
            return true;
        }

        /// <summary>
        /// 读取预制墙长高宽,
        /// 墙宽 ：‘厚度’ 或 ‘B’
        /// 墙高:‘宽度’ 或 ‘L’
        /// 墙长:’长度‘ 或 ‘H’
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fB">墙宽</param>
        /// <param name="fH">墙高</param>
        /// <param name="fL">墙长</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreWallSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fL)
        {
            // All three dimensions are required. Each tries a primary name and then a second one,
            // and the first dimension with neither returns false, leaving the later ref values
            // untouched.
            bool bRes = false;
            //族类型查询
            //墙宽  
            IList<Parameter> pParams = familySymbol.GetParameters("厚度");//预制墙宽度
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                // Used only when '厚度' is absent or its first entry is null.
                pParams = familySymbol.GetParameters("B");//预制墙宽度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fB = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙高
            bRes = false;
            // The wall names map differently from the beam readers: height comes from '宽度' or else
            // 'L', and length from '长度' or else 'H'. So a type with only B, L and H yields fB from
            // 'B', fH from 'L' and fL from 'H'.
            pParams = familySymbol.GetParameters("宽度");//预制墙高度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = familySymbol.GetParameters("L");//预制墙高度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fH = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙长
            bRes = false;
            pParams = familySymbol.GetParameters("长度");//预制墙长度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                // The second name for the length is 'H', so on a type without '长度' the value of
                // 'H' lands in fL, not fH.
                pParams = familySymbol.GetParameters("H");//预制墙长度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fL = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;

            return true;
        }

        /// <summary>
        /// 读取预制墙长高宽,
        /// 墙宽 ：‘厚度’ 或 ‘B’
        /// 墙高:‘宽度’ 或 ‘L’
        /// 墙长:’长度‘ 或 ‘H’
        /// </summary>
        /// <param name="pEle">族实例</param>
        /// <param name="fB">墙宽</param>
        /// <param name="fH">墙高</param>
        /// <param name="fL">墙长</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreWallSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            // Casting and taking the Symbol throws when pEle is not a FamilyInstance. The
            // type-level read through the shared GraphGroup runs first, and if it succeeds the
            // instance parameters are not read.
            FamilySymbol pFamilySymbol = ((FamilyInstance)pEle).Symbol;
            if (TGsGlobal.States.GraphGroup.GetPreWallSize(pFamilySymbol, ref fB, ref fH, ref fL))
            {
                return true;
            }
            bool bRes = false;
            //墙宽  
            IList<Parameter> pParams = pEle.GetParameters("厚度");//预制墙宽度
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = pEle.GetParameters("B");//预制墙宽度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fB = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙高
            bRes = false;
            pParams = pEle.GetParameters("宽度");//预制墙高度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                // On the instance too, 'L' is the second name for the height, not for the length.
                pParams = pEle.GetParameters("L");//预制墙高度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fH = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙长
            bRes = false;
            pParams = pEle.GetParameters("长度");//预制墙长度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = pEle.GetParameters("H");//预制墙长度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fL = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;

            return true;
        }

        /// <summary>
        /// 获取墙梁尺寸
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fB">墙宽</param>
        /// <param name="fH">墙高</param>
        /// <param name="fL">墙长</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreBeamWallSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fL)
        {
            // Thickness keeps the two-name rule of the wall reader, but height and length come
            // only from 'H' and 'L'. Here 'H' feeds fH and 'L' feeds fL, the reverse of the second
            // names used by GetPreWallSize.
            bool bRes = false;
            //族类型查询
            //墙宽  
            IList<Parameter> pParams = familySymbol.GetParameters("厚度");//预制墙宽度
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = familySymbol.GetParameters("B");//预制墙宽度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fB = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙高
            bRes = false;
            // No second name is tried for the height; a type carrying '宽度' but no 'H' fails here,
            // with fB already written.
            pParams = familySymbol.GetParameters("H");//预制墙高度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
                return false;
            //墙长
            bRes = false;
            // Length likewise needs 'L'. For example, a type with 厚度, H and L returns true, with
            // fB from '厚度', fH from 'H' and fL from 'L'.
            pParams = familySymbol.GetParameters("L");//预制墙长度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes) return false;

            return true;
        }
        /// <summary>
        /// Instance counterpart of the FamilySymbol overload above: it casts pEle to FamilyInstance
        /// and tries the shared GraphGroup with the type. Only when that returns false does it
        /// repeat the 厚度/B, H and L reads on the element itself.
        /// </summary>
        public bool GetPreBeamWallSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            FamilySymbol pFamilySymbol = ((FamilyInstance)pEle).Symbol;
            if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamilySymbol, ref fB, ref fH, ref fL))
            {
                return true;
            }
            bool bRes = false;
            //墙宽  
            IList<Parameter> pParams = pEle.GetParameters("厚度");//预制墙宽度
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
            {
                pParams = pEle.GetParameters("B");//预制墙宽度
                if (pParams.Count > 0)
                {
                    pParam = pParams.ElementAt(0);
                    if (pParam != null)
                    {
                        fB = (float)Utils.FeetTom(pParam.AsDouble());
                        bRes = true;
                    }
                }
            }
            if (!bRes) return false;
            //墙高
            bRes = false;
            // As in the type overload, 'H' alone supplies the height, and a missing one returns
            // false with fB already written.
            pParams = pEle.GetParameters("H");//预制墙高度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes)
                return false;
            //墙长
            bRes = false;
            // 'L' alone supplies the length; success here means all three dimensions came from the
            // element's own parameters.
            pParams = pEle.GetParameters("L");//预制墙长度
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes) return false;

            return true;
        }

        /// <summary>
        /// 读取楼梯的尺寸,包括
        /// 梯段板宽  fB
        ///  楼梯高   fH
        ///  水平投影长  fL
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fB">梯段板宽</param>
        /// <param name="fH">楼梯高</param>
        /// <param name="fL">水平投影长</param>
        /// <returns>如果读取获取成功则返回true,如果读取失败则返回false</returns>
        public bool GetPreStairSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fL)
        {
            // All three named parameters are required and none has a second name; the first
            // missing one returns false and leaves the remaining ref values as passed in.
            bool bRes = false;
            //族类型查询
            //梯段板宽  
            IList<Parameter> pParams = familySymbol.GetParameters("梯段板宽");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fB = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes) return false;

            //楼梯高  
            bRes = false;
            // bRes is reset so the height's presence is judged on its own rather than inheriting
            // the width's success.
            pParams = familySymbol.GetParameters("楼梯高");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fH = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes) return false;

            //水平投影长  
            bRes = false;
            // The horizontal length is checked last, so a true result means all three values were
            // written by this call.
            pParams = familySymbol.GetParameters("水平投影长");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fL = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            if (!bRes) return false;

            return true;
        }

        /// <summary>
        /// 读取预制外墙结构尺寸
        ///     保温层厚度  fTemperatureT
        ///     保温层左伸出  fTemperatureLeft
        ///     保温层右伸出  fTemperatureRight
        ///     保温层上伸出  fTemperatureUp
        ///     保温层下缩短  
        ///     外叶墙厚度   fOutWallT
        ///     外叶墙左伸出  fOutWallLeft
        ///     外叶墙右伸出   fOutWallRight
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <returns>读取到外叶墙尺寸则返回true</returns>
        public bool GetPreOutWallSize(FamilySymbol familySymbol, ref float fTemperatureT, ref float fTemperatureLeft,
            ref float fTemperatureRight, ref float fTemperatureUp,
            ref float fOutWallT, ref float fOutWallLeft, ref float fOutWallRight)
        {
            // The four insulation sizes are optional and never touch bRes; a missing one just
            // leaves its ref value as the caller passed it.
            bool bRes = false;
            //保温层  
            IList<Parameter> pParams = familySymbol.GetParameters("保温层厚度");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // No bRes update here, so an insulation thickness alone does not make the
                    // method succeed.
                    fTemperatureT = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = familySymbol.GetParameters("保温层左伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureLeft = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = familySymbol.GetParameters("保温层右伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureRight = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = familySymbol.GetParameters("保温层上伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // fTemperatureUp can be written here or by the next block, but never by both
                    // in one call, since that block requires '保温层上伸出' to be absent.
                    fTemperatureUp = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            // '保温层下缩短' is written into fTemperatureUp only when the type has no '保温层上伸出'.
            pParams = familySymbol.GetParameters("保温层下缩短");
            // The caller gets the '保温层下缩短' value in fTemperatureUp with no flag saying which name
            // supplied it, so code using fTemperatureUp has to know which of the two parameters
            // the type carries.
            if (pParams.Count > 0 && familySymbol.GetParameters("保温层上伸出").Count == 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureUp = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            // bRes becomes true as soon as any of the three outer-leaf sizes is read and is never
            // reset, so one of them is enough. A type with only '外叶墙左伸出' returns true, while a
            // type with all insulation sizes but no outer-leaf parameter returns false.
            pParams = familySymbol.GetParameters("外叶墙厚度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallT = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            pParams = familySymbol.GetParameters("外叶墙左伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallLeft = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            pParams = familySymbol.GetParameters("外叶墙右伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallRight = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            // A false result does not mean nothing was written; insulation values found above have
            // already replaced the caller's values.
            return bRes;
        }
        /// <summary>
        /// 读取预制外墙结构尺寸
        ///     保温层厚度  fTemperatureT
        ///     保温层左伸出  fTemperatureLeft
        ///     保温层右伸出  fTemperatureRight
        ///     保温层上伸出  fTemperatureUp
        ///     保温层下缩短  
        ///     外叶墙厚度   fOutWallT
        ///     外叶墙左伸出  fOutWallLeft
        ///     外叶墙右伸出   fOutWallRight
        /// </summary>
        /// <param name="pEle">族实例</param>
        /// <returns>读取到外叶墙尺寸则返回true</returns>
        public bool GetPreOutWallSize(Element pEle, ref float fTemperatureT, ref float fTemperatureLeft,
            ref float fTemperatureRight, ref float fTemperatureUp,
            ref float fOutWallT, ref float fOutWallLeft, ref float fOutWallRight)
        {
            // Throws when pEle is not a FamilyInstance.
            FamilyInstance pInstance = (FamilyInstance)pEle;
            FamilySymbol pFamilySymbol = pInstance.Symbol;
            // A true result from the shared GraphGroup for the instance's type ends the call; only
            // a false result leads to the instance read below.
            if (TGsGlobal.States.GraphGroup.GetPreOutWallSize(pInstance.Symbol, ref fTemperatureT, ref fTemperatureLeft,
            ref fTemperatureRight, ref fTemperatureUp,
            ref fOutWallT, ref fOutWallLeft, ref fOutWallRight))
            {
                return true;
            }
            bool bRes = false;
            //保温层  
            IList<Parameter> pParams = pEle.GetParameters("保温层厚度");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureT = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = pEle.GetParameters("保温层左伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureLeft = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = pEle.GetParameters("保温层右伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureRight = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            pParams = pEle.GetParameters("保温层上伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureUp = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            // As in the type overload, this writes fTemperatureUp only when '保温层上伸出' is absent.
            pParams = pEle.GetParameters("保温层下缩短");
            if (pParams.Count > 0 && pEle.GetParameters("保温层上伸出").Count == 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fTemperatureUp = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            // As above, each outer-leaf size that is found sets bRes, and no later lookup clears
            // it.
            pParams = pEle.GetParameters("外叶墙厚度");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallT = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            pParams = pEle.GetParameters("外叶墙左伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallLeft = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            pParams = pEle.GetParameters("外叶墙右伸出");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fOutWallRight = (float)Utils.FeetTom(pParam.AsDouble());
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// 读取楼梯踏步尺寸
        /// 踏步数:iStepNum
        /// 梯段板厚:fStairT
        /// 起始板厚:fStartT
        /// 起始板宽:fStartW
        /// 起始板长:fStartL
        /// 终止板厚:fEndT
        /// 终止板宽:fEndW
        /// 终止板长:fEndL
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <returns>始终返回false</returns>
        public bool GetPreStairStepSize(FamilySymbol familySymbol, ref int iStepNum, ref float fStairT, ref float fStartT,
           ref float fStartW, ref float fStartL,
           ref float fEndT, ref float fEndW, ref float fEndL)
        {
            // bRes is never set to true, so the return value carries no information. Callers can
            // tell which sizes were read only by comparing the ref values with what they passed
            // in.
            bool bRes = false;
            //族类型查询
            //踏步数  
            IList<Parameter> pParams = familySymbol.GetParameters("踏步数");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // The step count is an integer parameter, read with AsInteger and not passed
                    // through Utils.FeetTom.
                    iStepNum = pParam.AsInteger();
                }
            }
            //梯段板厚  
            pParams = familySymbol.GetParameters("梯段板厚");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // The seven remaining values are lengths and get the same unit conversion and
                    // float cast as in the other readers; each absent name leaves its ref value
                    // unchanged.
                    fStairT = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //起始板厚
            pParams = familySymbol.GetParameters("起始板厚");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fStartT = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //起始板宽
            pParams = familySymbol.GetParameters("起始板宽");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fStartW = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //起始板长
            pParams = familySymbol.GetParameters("起始板长");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fStartL = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //终止板厚
            pParams = familySymbol.GetParameters("终止板厚");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fEndT = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //终止板宽
            pParams = familySymbol.GetParameters("终止板宽");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fEndW = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //终止板长
            pParams = familySymbol.GetParameters("终止板长");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fEndL = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            return bRes;
        }

        /// <summary>
        /// 读取楼梯预留孔参数
        /// 起始预留洞离左距离 fStartHoleLeftDist
        /// 起始预留洞离右距离 fStartHoleRightDist
        ///  终止预留洞离左距离 fEndHoleLeftDist
        /// 终止预留洞离右距离  fEndHoleRightDist
        /// </summary>
        /// <param name="familySymbol">族类型</param>
        /// <param name="fStartHoleLeftDist">起始预留洞离左距离</param>
        /// <param name="fStartHoleRightDist">起始预留洞离右距离</param>
        /// <param name="fEndHoleLeftDist">终止预留洞离左距离</param>
        /// <param name="fEndHoleRightDist">终止预留洞离右距离</param>
        /// <returns>始终返回false</returns>
        public bool GetPreStairHoleSize(FamilySymbol familySymbol, ref float fStartHoleLeftDist, ref float fStartHoleRightDist,
           ref float fEndHoleLeftDist, ref float fEndHoleRightDist)
        {
            // Reads the four hole distances from the type only, writing each one that is found and
            // silently skipping absent names, in the same way as the step reader.
            bool bRes = false;
            //族类型查询
            //起始预留洞离左距离  
            IList<Parameter> pParams = familySymbol.GetParameters("起始预留洞离左距离");
            Parameter pParam;
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    // Each distance is converted with Utils.FeetTom and cast to float, as in the
                    // size readers.
                    fStartHoleLeftDist = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //起始预留洞离右距离  
            pParams = familySymbol.GetParameters("起始预留洞离右距离");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fStartHoleRightDist = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //终止预留洞离左距离
            pParams = familySymbol.GetParameters("终止预留洞离左距离");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fEndHoleLeftDist = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            //终止预留洞离右距离
            pParams = familySymbol.GetParameters("终止预留洞离右距离");
            if (pParams.Count > 0)
            {
                pParam = pParams.ElementAt(0);
                if (pParam != null)
                {
                    fEndHoleRightDist = (float)Utils.FeetTom(pParam.AsDouble());
                }
            }
            // bRes is still false here, so success has to be judged from the ref values
            // themselves.
            return bRes;
        }
    }
}

/*
 * Reads dimension parameters of precast slab, balcony and CTB family types or instances, and uses
 * them for layout and for deleting precast instances by pick. Each size getter looks up named
 * parameters, takes the first match, converts it with Utils.FeetTom and writes it to a ref float.
 * The Element overloads first ask TGsGlobal.States.GraphGroup for the type's values and read the
 * instance's own parameters only when that fails. GetPreArrange picks panel counts for a span.
 * SingleDelPMPrecast and RectDelPMPrecast filter instances by level and family name, hit-test them
 * through the position and InRect helpers below, and delete the hits from the active document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.Creation;
using System.Collections.Concurrent;
using System.Collections;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //获取 预制楼梯平台连接板角详图  的角的尺寸
        public bool GetPreSlabCornerSize(FamilySymbol familySymbol, ref float fBLeftDown, ref float fHLeftDown, ref float fBRightDown, ref float fHRightDown, ref float fBLeftUp, ref float fHLeftUp, ref float fBRightUp, ref float fHRightUp)
        {
            // Each of the eight corner parameters is read on its own, and a missing one leaves the
            // caller's ref value as it was, so callers must preset all eight. The result is true
            // as soon as any single name is found, so true does not mean all eight were set. When
            // several parameters share a name, only the first returned by GetParameters is used.
            bool bSuccess = false;
            Parameter preParameter;
            IList<Parameter> parameters = familySymbol.GetParameters("B左下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBLeftDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("H左下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHLeftDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("B右下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBRightDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("H右下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHRightDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("B左上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBLeftUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("H左上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHLeftUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("B右上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBRightUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = familySymbol.GetParameters("H右上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHRightUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            // Reached with bSuccess false only when none of the eight names exists on the type, so
            // the refs are then all unchanged.
            if (!bSuccess) return false;
            return true;
        }
        /// <summary>
        /// pEle must be a FamilyInstance, or the cast throws InvalidCastException. The type is
        /// tried first through the global TGsGlobal.States.GraphGroup rather than this instance,
        /// and an instance-level parameter is read only when the type has none of the eight names.
        /// </summary>
        public bool GetPreSlabCornerSize(Element pEle, ref float fBLeftDown, ref float fHLeftDown, ref float fBRightDown, ref float fHRightDown, ref float fBLeftUp, ref float fHLeftUp, ref float fBRightUp, ref float fHRightUp)
        {
            FamilySymbol familySymbol = ((FamilyInstance)pEle).Symbol;

            if (TGsGlobal.States.GraphGroup.GetPreSlabCornerSize(familySymbol, ref fBLeftDown, ref fHLeftDown, ref fBRightDown, ref fHRightDown, ref fBLeftUp, ref fHLeftUp, ref fBRightUp, ref fHRightUp))
                return true;

            // Since the type lookup returned false, none of the refs were written by it, so this
            // pass starts from the caller's original values and uses the same any-one-found rule.
            bool bSuccess = false;
            Parameter preParameter;
            IList<Parameter> parameters = pEle.GetParameters("B左下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBLeftDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("H左下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHLeftDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("B右下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBRightDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("H右下角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHRightDown = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("B左上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBLeftUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("H左上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHLeftUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("B右上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fBRightUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            parameters = pEle.GetParameters("H右上角");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fHRightUp = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }

            if (!bSuccess) return false;
            return true;
        }
        //获取 桁架叠合阳台板  的几何尺寸
        public bool GetPreBalconySize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fT)
        {
            // Each of the three sizes is looked up under a short name first ("b", "h", "T") and
            // then under a fallback name ("宽度", "跨度", "厚度"). If both names are missing for one
            // size, the method returns false at once, but sizes already read stay written in their
            // refs. For example, a type with "b" and "跨度" but neither "T" nor "厚度" sets fB and fH
            // and still returns false.
            bool bSuccess = false;
            IList<Parameter> parameters = familySymbol.GetParameters("b");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("宽度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fB = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            // bSuccess is reset so each size is judged only by its own two lookups, not by the
            // previous size's success.
            bSuccess = false;
            parameters = familySymbol.GetParameters("h");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("跨度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fH = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("T");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fT = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("厚度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fT = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            // Execution reaches here only after all three sizes were found, so bSuccess is true at
            // this point.
            if (!bSuccess) return false;
            return true;
        }

        public bool GetPreBalconySize(Element pEle, ref float fB, ref float fH, ref float fT)
        {
            // Same two-stage lookup as the corner overload; pEle must be a FamilyInstance. If the
            // type lacked one size, it may already have written fB or fH before returning false.
            // The instance pass below then overwrites whatever it finds and returns false at the
            // first size the instance also lacks.
            FamilySymbol familySymbol = ((FamilyInstance)pEle).Symbol;

            if (TGsGlobal.States.GraphGroup.GetPreBalconySize(familySymbol, ref fB, ref fH, ref fT))
                return true;

            bool bSuccess = false;
            IList<Parameter> parameters = pEle.GetParameters("b");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("宽度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fB = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("h");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("跨度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fH = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("T");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fT = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("厚度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fT = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            if (!bSuccess) return false;
            return true;
        }

        //获取 常提板  的几何尺寸
        public bool GetCTBSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fT)
        {
            // Uses the same names, fallbacks and early-return rule as GetPreBalconySize on a
            // FamilySymbol, so partial writes before a false result happen here too.
            bool bSuccess = false;
            IList<Parameter> parameters = familySymbol.GetParameters("b");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("宽度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fB = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("h");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("跨度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fH = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("T");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fT = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = familySymbol.GetParameters("厚度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fT = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            if (!bSuccess) return false;
            return true;
        }

        public bool GetCTBSize(Element pEle, ref float fB, ref float fH, ref float fT)
        {
            // Type first through TGsGlobal.States.GraphGroup, then the instance's own parameters.
            // pEle must be a FamilyInstance, or the cast throws.
            FamilySymbol familySymbol = ((FamilyInstance)pEle).Symbol;

            if (TGsGlobal.States.GraphGroup.GetCTBSize(familySymbol, ref fB, ref fH, ref fT))
                return true;

            bool bSuccess = false;
            IList<Parameter> parameters = pEle.GetParameters("b");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("宽度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fB = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("h");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("跨度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fH = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("T");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fT = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                parameters = pEle.GetParameters("厚度");
                if (parameters.Count > 0)
                {
                    preParameter = parameters[0];
                    if (preParameter != null)
                    {
                        fT = (float)Utils.FeetTom(preParameter.AsDouble());
                        bSuccess = true;
                    }
                }
                if (!bSuccess) return false;
            }

            if (!bSuccess) return false;
            return true;
        }

        //获取 桁架叠合阳台板上下边封边的几何尺寸
        public bool GetPreBalconyEdgeSize(FamilySymbol familySymbol, ref float fLeftEdgeDist, ref float fRightEdgeDist, ref float fEdgeB, ref float fEdgeTopH, ref float fEdgeDownH)
        {
            // Unlike the size getters above, a parameter whose name is absent (an empty list) is
            // simply skipped and its ref keeps the caller's value. Only a found but null first
            // entry makes the method return false early. The overall result is decided by the last
            // lookup, "封边下沿高": bSuccess is reset before it, so an absent last parameter gives
            // false even when the first four were read.
            bool bSuccess = false;
            IList<Parameter> parameters = familySymbol.GetParameters("左封边到板上边距离");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fLeftEdgeDist = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                // Fires only when the name exists but its first entry is null; the empty-list case
                // never reaches this check.
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("右封边到板上边距离");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fRightEdgeDist = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("封边宽");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("封边上沿高");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeTopH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = familySymbol.GetParameters("封边下沿高");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeDownH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }
            // bSuccess here reflects only "封边下沿高", because each earlier step reset it before the
            // next lookup.
            if (!bSuccess) return false;
            return true;
        }
        public bool GetPreBalconyEdgeSize(Element pEle, ref float fLeftEdgeDist, ref float fRightEdgeDist, ref float fEdgeB, ref float fEdgeTopH, ref float fEdgeDownH)
        {
            // pEle must be a FamilyInstance. When the type returns false, it may still have
            // written some of the five refs, and the instance pass overwrites those it finds using
            // the same skip-if-absent rule.
            FamilySymbol familySymbol = ((FamilyInstance)pEle).Symbol;

            if (TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(familySymbol, ref fLeftEdgeDist, ref fRightEdgeDist, ref fEdgeB, ref fEdgeTopH, ref fEdgeDownH))
                return true;

            bool bSuccess = false;
            IList<Parameter> parameters = pEle.GetParameters("左封边到板上边距离");
            Parameter preParameter;
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fLeftEdgeDist = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("右封边到板上边距离");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fRightEdgeDist = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("封边宽");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeB = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("封边上沿高");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeTopH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }

            bSuccess = false;
            parameters = pEle.GetParameters("封边下沿高");
            if (parameters.Count > 0)
            {
                preParameter = parameters[0];
                if (preParameter != null)
                {
                    fEdgeDownH = (float)Utils.FeetTom(preParameter.AsDouble());
                    bSuccess = true;
                }
                if (!bSuccess) return false;
            }
            if (!bSuccess) return false;
            return true;
        }

        /// <summary>
        /// Picks how many panels of width fB (pren1) and of one alternative width fBs[iSecond]
        /// (pren2) fill span w, with a gap of fPreDist between neighbours. It keeps the pair that
        /// leaves the smallest remainder. All alternatives are tried and the search stops early
        /// once the remainder is within 0.001. Returns false if no pair was found; an alternative
        /// for which neither width fits even one time is skipped. fBs must not be null.
        /// </summary>
        public bool GetPreArrange(float w, float fB, float[] fBs, float fPreDist, ref int pren1, ref int pren2, ref int iSecond)
        {
            // Outputs are zeroed first, so a false result leaves pren1, pren2 and iSecond at 0.
            pren1 = pren2 = iSecond = 0;

            int n1, n2;
            int j, k, kMin;
            int nItem1;
            int nItem2;
            float fDist = 0.0f;
            float fMin = 0.0f;
            float fa;
            bool bFirst = true;
            // fB2 is the main width, and fB3 takes each alternative width in turn inside the loop.
            float fB2 = (float)fB;
            float fB3=0.3f;
            {

                float fBak;
                float fPreDistMin, fPreDistMax;
                // Min and max gap are the same value, so the inner k loop below starts and ends at
                // one k, and the only slack on the gap is the ±0.01 band in the fa check.
                fPreDistMin = fPreDistMax = fPreDist;

                // n1 is the largest count of main panels with n−1 gaps that fit, from n·fB +
                // (n−1)·d ≤ w. The +0.001 absorbs float error in exact divisions. Example: w=2.4,
                // fB=0.6, d=0.2 gives 2.6/0.8 = 3.25, so n1=3 (1.8 + 0.4 = 2.2 ≤ 2.4).
                n1 = (int)((w + fPreDist) / (fB2 + fPreDist) + 0.001f);
                // iSecond ends up as the index into fBs of the alternative whose best layout left
                // the smallest remainder.
                for (int ibs = 0; ibs < Enumerable.Count(fBs); ibs++)
                {
                    fB3 = fBs[ibs];
                    // Same fit formula for the alternative width: w=2.4, fB3=0.5, d=0.2 gives
                    // 2.6/0.7 ≈ 3.71, so n2=3.
                    n2 = (int)((w + fPreDist) / (fB3 + fPreDist) + 0.001f);
                    if (n1 == 0 && n2 == 0)
                        continue;

                    // When the alternative equals the main width, n2 is forced to 1, so the j loop
                    // below only tries j=0 and all panels are counted as main panels.
                    if (Math.Abs(fB2 - fB3) < 0.001)
                        n2 = 1;

                    // fBak is the remainder for this alternative and starts at the whole span, so
                    // any real candidate found in the loop replaces it. nItem1 and nItem2 are
                    // reset so each alternative is judged alone.
                    fBak = w;
                    nItem1 = nItem2 = 0;

                    // Exactly one main panel fits, or no main panel and exactly one alternative
                    // panel fits. These branches set counts without entering the search, and fBak
                    // stays at w, so such a candidate is ranked by the full span in the comparison
                    // at Loop.
                    if (n1 == 1)
                    {
                        nItem1 = 1;
                        nItem2 = 0;
                        fa = 0;
                        fDist = w - fB2;
                    }
                    else if (n2 == 1 && n1 == 0)
                    {
                        nItem1 = 0;
                        nItem2 = 1;
                        fa = 0;
                        fDist = w - fB3;
                    }
                    else
                    {
                        // j counts alternative-width panels from 0 up to n2−1. For each j, k is
                        // the most main-width panels that still fit beside them.
                        for (j = 0; j < n2; j++)
                        {
                            // From k·fB2 + j·fB3 + (j+k−1)·d ≤ w follows k ≤ (w − j·fB3 −
                            // (j−1)·d)/(d + fB2). Example: w=2.4, fB3=0.5, d=0.2, fB2=0.6 and j=1
                            // give 1.9/0.8 ≈ 2.38, so k=2.
                            kMin = (int)((w - j * fB3 - (j - 1) * fPreDistMax) / (fPreDistMax + fB2) + 0.001f);
                            for (k = (int)((w - j * fB3 - (j - 1) * fPreDistMin) / (fPreDistMin + fB2) + 0.001f); k >= kMin; k--)
                            {
                                // At least two panels are needed so there is a gap to spread the
                                // leftover over. A single panel or none is not scored here.
                                if (j + k - 1 > 0)
                                {
                                    // fa is the gap that would fill the span exactly. Example:
                                    // w=2.2, fB2=0.6, d=0.2, j=0, k=3 gives (2.2 − 1.8)/2 = 0.2.
                                    fa = (float)((w - k * fB2 - j * fB3) / (j + k - 1));
                                    // The exact gap lies within ±0.01 of the wanted gap, so this
                                    // is a perfect fit: it is recorded with remainder 0 and the
                                    // search for this alternative ends.
                                    if (fa <= fPreDistMax + 0.01f && fa >= fPreDistMin - 0.01f)
                                    {
                                        if (fBak > 0.0001)
                                        {
                                            nItem1 = k;
                                            nItem2 = j;
                                            fBak = 0.0f;
                                            goto Loop;
                                        }
                                        continue;
                                    }
                                    else if (fa < fPreDistMin)
                                    {
                                        // fa fell below the band, so the panels with gaps overfill
                                        // the span. The code then evaluates the layout with one
                                        // fewer alternative panel when j>0, or else one fewer main
                                        // panel, provided at least two panels remain.
                                        if (j > 0 && j + k > 2)
                                        {
                                            // The gap is recomputed without one alternative panel
                                            // and accepted only if it exceeds the wanted gap, so
                                            // that layout fits. The counts recorded below are
                                            // still k and j.
                                            fa = (float)((w - k * fB2 - (j - 1) * fB3) / (j + k - 2));
                                            if (fa > fPreDistMax)
                                            {
                                                // The remainder is what is left when every gap is
                                                // set to the wanted gap fPreDistMax.
                                                float fBak1 = (float)(w - k * fB2 - (j - 1) * fB3 - (j + k - 2) * fPreDistMax);
                                                // A candidate is kept if it is the first one, or if
                                                // it leaves less than the best so far. nItem1 == 0
                                                // also holds after a stored candidate with k = 0, so
                                                // the next candidate replaces it regardless.
                                                if (nItem1 == 0 || fBak1 < fBak)
                                                {
                                                    nItem1 = k;
                                                    nItem2 = j;
                                                    fa = fPreDistMax;
                                                    fBak = fBak1;
                                                    // Within one alternative, a remainder of 0.1 or less
                                                    // is good enough to stop. Across alternatives, only
                                                    // 0.001 stops the outer loop.
                                                    if (fBak <= 0.1)
                                                        goto Loop;
                                                }
                                            }
                                        }
                                        else if (k > 0 && j + k > 2)
                                        {
                                            // Same test with one fewer main panel, used when there
                                            // is no alternative panel to drop.
                                            fa = (float)((w - (k - 1) * fB2 - j * fB3) / (j + k - 2));
                                            if (fa > fPreDistMax)
                                            {
                                                float fBak1 = (float)(w - (k - 1) * fB2 - j * fB3 - (j + k - 2) * fPreDistMax);
                                                if (nItem1 == 0 || fBak1 < fBak)
                                                {
                                                    nItem1 = k;
                                                    nItem2 = j;
                                                    fa = fPreDistMax;
                                                    fBak = fBak1;
                                                    if (fBak <= 0.1)
                                                        goto Loop;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // fa exceeds the band, so the panels fit with the wanted
                                        // gap and leave space over. Example: w=2.4, fB2=0.6,
                                        // d=0.2, j=0, k=3 gives fa=0.3 and remainder 2.4 − 1.8 −
                                        // 0.4 = 0.2. That is kept because it is the first
                                        // candidate, and j=1 (0.3) and j=2 (0.4) do not beat it.
                                        float fBak1 = (float)(w - k * fB2 - j * fB3 - (j + k - 1) * fPreDistMax);
                                        if (nItem1 == 0 || fBak1 < fBak)
                                        {
                                            nItem1 = k;
                                            nItem2 = j;
                                            fa = fPreDistMax;
                                            fBak = fBak1;
                                            if (fBak <= 0.1)
                                                goto Loop;
                                        }
                                    }
                                }
                            }
                        }
                    }
                // Whether from a perfect fit, an early stop or the full loop, this alternative's
                // best counts are compared with the best so far. An alternative that produced no
                // counts is ignored.
                Loop:
                    if (nItem1 != 0 || nItem2 != 0)
                    {
                        if (bFirst)
                        {
                            pren1 = nItem1;
                            pren2 = nItem2;
                            iSecond = ibs;
                            fMin = fBak;
                            bFirst = false;
                        }
                        else
                        {
                            // The strict comparison keeps the earlier alternative on a tie. In the
                            // 2.4 example, pren1=3, pren2=0 and iSecond=0 stand with fMin=0.2.
                            if (fMin > fBak)
                            {
                                pren1 = nItem1;
                                pren2 = nItem2;
                                fMin = fBak;
                                iSecond = ibs;
                            }
                        }

                        // A near-zero remainder cannot be beaten meaningfully, so the remaining
                        // alternatives are not tried.
                        if (Math.Abs(fMin) <= 0.001)
                            break;
                    }
                }
            }
            // bFirst is still true only if no alternative produced any counts.
            if (bFirst) return false;
            return true;
        }

        /// <summary>
        /// Deletes at most one precast instance under the pick point (dx0, dy0) on pLevel and
        /// returns true once it has done so. Only elements whose runtime type is exactly
        /// FamilyInstance are considered. Document.Delete needs an open Revit transaction, which
        /// the caller must provide.
        /// </summary>
        public bool SingleDelPMPrecast(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, string szName)
        {
            foreach (Element e in collector.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;
                    if (pFamilyInstance.LevelId == pLevel.Id)
                    {
                        // A family matches when its name contains szName. The catch-all name
                        // "其它预制构件" also matches any family containing "预制" whose name contains
                        // none of "预制墙", "预制柱", "预制梁", "叠合底板" or "预制楼梯".
                        if (pFamilyInstance.Symbol.Family.Name.Contains(szName) ||
                            (szName == "其它预制构件" && !pFamilyInstance.Symbol.Family.Name.Contains("预制墙") && !pFamilyInstance.Symbol.Family.Name.Contains("预制柱") && !pFamilyInstance.Symbol.Family.Name.Contains("预制梁") &&
                            !pFamilyInstance.Symbol.Family.Name.Contains("叠合底板") && !pFamilyInstance.Symbol.Family.Name.Contains("预制楼梯") && pFamilyInstance.Symbol.Family.Name.Contains("预制")))
                        {
                            // The first hit in collector order is deleted, and the method returns
                            // at once, so overlapping instances under the point go one per call.
                            if (OnFamilyInstanceGraph(dx0, dy0, pFamilyInstance))
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(e.Id);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same level and name filter as SingleDelPMPrecast, but deletes every instance
        /// that passes the rectangle test and returns true if at least one was deleted. The
        /// document must be in an open transaction.
        /// </summary>
        public bool RectDelPMPrecast(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, string szName, bool bRectCross)
        {
            bool bSuccess = false;
            foreach (Element e in collector.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)e;
                    if (pFamilyInstance.LevelId == pLevel.Id)
                    {
                        if (pFamilyInstance.Symbol.Family.Name.Contains(szName) ||
                            (szName == "其它预制构件" && !pFamilyInstance.Symbol.Family.Name.Contains("预制墙") && !pFamilyInstance.Symbol.Family.Name.Contains("预制柱") && !pFamilyInstance.Symbol.Family.Name.Contains("预制梁") &&
                            !pFamilyInstance.Symbol.Family.Name.Contains("叠合底板") && !pFamilyInstance.Symbol.Family.Name.Contains("预制楼梯") && pFamilyInstance.Symbol.Family.Name.Contains("预制")))
                        {
                            // bRectCross selects between full containment and edge capture in
                            // InRect.
                            if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, pFamilyInstance))
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(e.Id);
                                if (!bSuccess)
                                    bSuccess = true;
                            }
                        }
                    }
                }
            }
            return bSuccess;
        }
        
        /// <summary>
        /// The instance's centre comes from GetAFamilyInstancePos and its width, height and angle
        /// from GetAFamilyInstanceBH. If either call fails, the instance counts as not selected.
        /// The angle is passed to InRect, which reads it in degrees.
        /// </summary>
        public bool RectFamilyInstanceGraph(double dx1, double dy1, double dx2, double dy2, bool bRectCross, FamilyInstance pFamilyInstance)
        {
            double fAngle = 0.0;
            double dx, dy, dB, dH, dAngle;
            dx = dy = dB = dH = dAngle = fAngle;
            if (GetAFamilyInstancePos(pFamilyInstance, ref dx, ref dy) &&
                GetAFamilyInstanceBH(pFamilyInstance, ref dB, ref dH, ref dAngle))
            {
                if (InRect(dx1, dy1, dx2, dy2, bRectCross, dx, dy, dB, dH, dAngle))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Point-pick counterpart of RectFamilyInstanceGraph; any failure to get position or size
        /// counts as a miss.
        /// </summary>
        public bool OnFamilyInstanceGraph(double dx0, double dy0, FamilyInstance pFamilyInstance)
        {
            double fAngle = 0.0;
            double dx, dy, dB, dH, dAngle;
            dx = dy = dB = dH = dAngle = fAngle;
            if (GetAFamilyInstancePos(pFamilyInstance, ref dx, ref dy) &&
                GetAFamilyInstanceBH(pFamilyInstance, ref dB, ref dH, ref dAngle))
            {
                if (InRect(dx0, dy0, dx, dy, dB, dH, dAngle))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests a rotated rectangle with centre (dx, dy), full size dB×dH and angle in degrees
        /// against the window [dx1,dx2]×[dy1,dy2]. The window corners must be ordered min then max,
        /// or no corner can pass in window mode.
        /// </summary>
        public bool InRect(double dx1, double dy1, double dx2, double dy2, bool bRectCross, double dx, double dy, double dB, double dH, double dAngle)
        {
            dAngle = Math.PI * dAngle / 180;
            double dCosAngle = Math.Cos(dAngle);
            double dSinAngle = Math.Sin(dAngle);
            // Half sizes place the corners at centre ± half-B along (cos, sin) and ± half-H along
            // (−sin, cos). Example: centre (0,0), B=2, H=1, angle 0 gives corners (1,0.5),
            // (−1,0.5), (−1,−0.5) and (1,−0.5).
            dB = 0.5 * dB;
            dH = 0.5 * dH;

            // Window mode requires all four corners inside the window, with the boundary included.
            if (!bRectCross)
            {
                double d1 = dx + dB * dCosAngle - dH * dSinAngle;
                double d2 = dy + dB * dSinAngle + dH * dCosAngle;
                if (d1 < dx1 || d1 > dx2 || d2 < dy1 || d2 > dy2)
                    return false;
                d1 = dx - dB * dCosAngle - dH * dSinAngle;
                d2 = dy - dB * dSinAngle + dH * dCosAngle;
                if (d1 < dx1 || d1 > dx2 || d2 < dy1 || d2 > dy2)
                    return false;
                d1 = dx - dB * dCosAngle + dH * dSinAngle;
                d2 = dy - dB * dSinAngle - dH * dCosAngle;
                if (d1 < dx1 || d1 > dx2 || d2 < dy1 || d2 > dy2)
                    return false;
                d1 = dx + dB * dCosAngle + dH * dSinAngle;
                d2 = dy + dB * dSinAngle - dH * dCosAngle;
                if (d1 < dx1 || d1 > dx2 || d2 < dy1 || d2 > dy2)
                    return false;
                return true;
            }
            // Crossing mode builds the same four corners in float, because
            // TGsGlobal.RectCaptureLine takes floats.
            float px = (float)(dx + dB * dCosAngle - dH * dSinAngle);
            float py = (float)(dy + dB * dSinAngle + dH * dCosAngle);
            float px1 = (float)(dx - dB * dCosAngle - dH * dSinAngle);
            float py1 = (float)(dy - dB * dSinAngle + dH * dCosAngle);
            float px2 = (float)(dx - dB * dCosAngle + dH * dSinAngle);
            float py2 = (float)(dy - dB * dSinAngle - dH * dCosAngle);
            float px3 = (float)(dx + dB * dCosAngle + dH * dSinAngle);
            float py3 = (float)(dy + dB * dSinAngle - dH * dCosAngle);

            // The pairs (p,p1), (p2,p1), (p2,p3) and (p,p3) are the four sides of the rectangle.
            // The first side captured by the window decides true.
            if (TGsGlobal.RectCaptureLine(px, py, px1, py1, (float)dx1, (float)dy1, (float)dx2, (float)dy2, bRectCross))
                return true;
            if (TGsGlobal.RectCaptureLine(px2, py2, px1, py1, (float)dx1, (float)dy1, (float)dx2, (float)dy2, bRectCross))
                return true;
            if (TGsGlobal.RectCaptureLine(px2, py2, px3, py3, (float)dx1, (float)dy1, (float)dx2, (float)dy2, bRectCross))
                return true;
            if (TGsGlobal.RectCaptureLine(px, py, px3, py3, (float)dx1, (float)dy1, (float)dx2, (float)dy2, bRectCross))
                return true;

            return false;
        }

        /// <summary>
        /// Tests whether point (dx0, dy0) lies in the rectangle with centre (dx, dy), size dB×dH
        /// and angle in degrees. The point is moved into the rectangle's own axes and then compared
        /// with the half sizes, boundary included.
        /// </summary>
        public bool InRect(double dx0, double dy0, double dx, double dy, double dB, double dH, double dAngle)
        {
            dAngle = Math.PI * dAngle / 180;
            double dCosAngle = Math.Cos(dAngle);
            double dSinAngle = Math.Sin(dAngle);
            // Rotating by minus the angle aligns the rectangle with the axes. Example: centre
            // (0,0), B=2, H=1, angle 90: point (0,0.9) maps to (0.9, 0) and is inside, while point
            // (0.9,0) maps to (0, −0.9) and is outside since 0.9 > 0.5.
            double dx11 = (dx0 - dx) * dCosAngle + (dy0 - dy) * dSinAngle;
            double dy11 = -(dx0 - dx) * dSinAngle + (dy0 - dy) * dCosAngle;
            dB = 0.5 * dB;
            dH = 0.5 * dH;
            if (dx11 < -dB || dx11 > dB || dy11 < -dH || dy11 > dH)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the instance's plan position in Revit internal units. It falls back to the
        /// bounding-box centre, and zeroes the outputs and returns false when neither is available.
        /// </summary>
        public bool GetAFamilyInstancePos(FamilyInstance pFamilyInstance, ref double dx, ref double dy)
        {
            Transform tran = pFamilyInstance.GetTransform();
            // The transform origin is used for every family except those whose name contains
            // "预制楼梯"; those always take the bounding-box centre instead.
            if (tran != null && !pFamilyInstance.Symbol.Family.Name.Contains("预制楼梯"))
            {
                XYZ ptt = XYZ.Zero;
                // Mapping the local origin through the instance transform gives its insertion
                // point in model coordinates.
                ptt = tran.OfPoint(ptt);
                dx = ptt.X;
                dy = ptt.Y;
                return true;
            }
            // get_BoundingBox(null) gives the model extents, and the centre of its XY span is
            // used.
            BoundingBoxXYZ envelop = pFamilyInstance.get_BoundingBox(null);
            if (envelop != null)
            {
                dx = 0.5 * (envelop.Max.X + envelop.Min.X);
                dy = 0.5 * (envelop.Max.Y + envelop.Min.Y);
                return true;
            }
            dx = dy = 0.0;
            return false;
        }

        /// <summary>
        /// This 3D overload always uses the bounding-box centre, including Z, and never the
        /// transform, so stairs and other families are treated alike. It returns false with zeroed
        /// outputs when there is no box.
        /// </summary>
        public bool GetAFamilyInstancePos(FamilyInstance pFamilyInstance, ref double dx, ref double dy, ref double dz)
        {
            BoundingBoxXYZ envelop = pFamilyInstance.get_BoundingBox(null);
            if (envelop != null)
            {
                dx = 0.5 * (envelop.Max.X + envelop.Min.X);
                dy = 0.5 * (envelop.Max.Y + envelop.Min.Y);
                dz = 0.5 * (envelop.Max.Z + envelop.Min.Z);
                return true;
            }
            dx = dy = dz = 0.0;
            return false;
        }
    }
}

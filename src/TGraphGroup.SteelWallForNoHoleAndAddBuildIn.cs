/*
 * Generates the reinforcement and embedded fittings for one precast wall element without openings,
 * and provides the helpers that place embedded family instances. SteelWallForNoHole reads the wall
 * size and clears what DelSteelOnPrecast and DelBuildInOnPrecast remove from the element. It then
 * resets the static slot arrays on TEleSteelWall and creates, in order, the top and side fittings,
 * the alternating vertical bars with sleeves, and the four edge bars. After that it places
 * horizontal bars and tie bars, working from the top down. Positions are local meters that
 * AddBuildIn and the rebar helpers convert with UserToDevice and the instance transform.
 */
using NS_GLOBALPARAMETER = PrivoNia;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Every length here is in meters in the wall's local frame: x runs across fWID, y across
        /// fLEN and z up from the base. pEle must be a FamilyInstance, because the cast below
        /// throws InvalidCastException for any other Element.
        /// </summary>
        public void SteelWallForNoHole(Element pEle)
        {
            FamilyInstance pFamilyInst = (FamilyInstance)pEle;
            float tt = 0f;
            float fLEN, fWID, fHEI;
            fHEI = tt; fWID = tt; fLEN = tt;
            // When the size lookup fails the method returns before anything is deleted or created,
            // so the model is left unchanged.
            if (!NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, out fLEN, out fWID, out fHEI))
            {
                return;
            }
            tt = 0f;
            float fInLEN, fInWID, fInHEI;
            float fInLEN2 = tt, fInWID2 = tt, fInHEI2 = tt;
            fInHEI2 = tt; fInWID2=tt; fInLEN2 = tt;
            fInHEI = tt; fInWID = tt; fInLEN = tt;
            // The boolean result is what the hanger placement reads later: true sets the hangers
            // 0.035 along y, false sets them at y = 0.
            bool qSteelBar = NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, out fInLEN, out fInWID, out fInHEI, out fInLEN2, out fInWID2, out fInHEI2, out tt);

            // The deletion helpers run before any creation, so whatever they remove is gone before
            // the new bars and fittings are added.
            TLinkedList<Element> pEles = new TLinkedList<Element>();
            pEles.AddLast(pEle);
            DelSteelOnPrecast(pEles);
            pEles.Clear();

            DelBuildInOnPrecast(pEle, null);

            float pX, pY, rB, rH, pZ, rL;
            int i, j;
            Autodesk.Revit.DB.Transform pTransform = pFamilyInst.GetTransform();

            // These static arrays are shared across calls and keep references to created elements.
            // Clearing them here stops slots from a previous wall surviving. Later code fills only
            // chosen indexes, and some only on the first match, so a slot can stay null for this
            // wall.
            for (i = 0; i < TEleSteelWall.m_pTTs.Length; i++)
            {
                TEleSteelWall.m_pTTs[i] = null;
            }
            for (i = 0; i < TEleSteelWall.m_pMJ1s.Length; i++)
            {
                TEleSteelWall.m_pMJ1s[i] = null;
            }
            for (i = 0; i < TEleSteelWall.m_pMJ2s.Length; i++)
            {
                TEleSteelWall.m_pMJ2s[i] = null;
            }
            for (i = 0; i < TEleSteelWall.m_pVertSteels.Length; i++)
            {
                TEleSteelWall.m_pVertSteels[i] = null;
            }
            for (i = 0; i < TEleSteelWall.m_pHornSteels.Length; i++)
            {
                TEleSteelWall.m_pHornSteels[i] = null;
            }
            for (i = 0; i < TEleSteelWall.m_pPullSteels.Length; i++)
            {
                TEleSteelWall.m_pPullSteels[i] = null;
            }
            Autodesk.Revit.DB.Structure.Rebar pRebar;
            Autodesk.Revit.DB.Structure.RebarBarType pReBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault(t => t.Name == "8 HPB300") as Autodesk.Revit.DB.Structure.RebarBarType;
            // This single shape is passed to every Create_reber_Byline and Draw3DWallPullSteel
            // call below. Only the RebarBarType changes between bar groups.
            Autodesk.Revit.DB.Structure.RebarShape pShape = NS_GLOBALPARAMETER.TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            ///构造竖向筋
            float fDistToRebarEdge = 0.055f;
            fDistToRebarEdge = TEleSteelWall.m_fDistToEdge;

            // m_fUpLen lifts the outer "3a" vertical bars above the wall top: their end height is
            // fHEI + m_fUpLen. The same value is also written to their "右分割线" parameter.
            float fUpLen = TEleSteelWall.m_fUpLen;
            // These are the defaults: 300 mm spacing, 16 mm diameter and density type 3. They stay
            // in force when TransDensity fails or the parsed cell is not type 9.
            Int16 iVertIntervalet = 300;
            SByte iDiamVertSteelet = 16;
            SByte iVertTypeDensity = 3;
            Int16 iCellTypeShapeMode = 2;
            TCell pRebarTypeCell;
            TCell pShapeModeCell = null;
            pRebarTypeCell = null;
            // TransDensity parses m_sVertSteel into a cell. SizeToStates must run before Density
            // is read, because the diameter, interval and type come from that global state and not
            // from the cell. pRebarTypeCell is reused by the later horizontal and tie parses.
            if (NS_GLOBALPARAMETER.TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pRebarTypeCell, ref pShapeModeCell, ref iCellTypeShapeMode))
            {
                if ((pRebarTypeCell != null) && (pRebarTypeCell.GetCellType() == 9))
                {
                    pRebarTypeCell.SizeToStates();
                    iDiamVertSteelet = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.diameter;
                    iVertIntervalet = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.interval;
                    iVertTypeDensity = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Each diameter is multiplied by 0.001 wherever it enters a position, so it is treated
            // as millimeters. The fixed 6 matches the diameter of the inner "3b" vertical bars.
            float fDiamVertSteel = GetSteelDiam(iDiamVertSteelet, 3);
            float fDiamHornSteel = GetSteelDiam(6, 3);

            float fSaveProteDist = 0.04f;
            float tttt;
            // tttt picks the base height from the vertical bar diameter: up to 12 gives 0.144, up
            // to 14 gives 0.159, anything larger gives 0.174. For 16 mm, tttt = 0.174, the outer
            // bars start at 0.174 - 0.024 = 0.150, and the sleeves sit at 0.174 - 0.04 = 0.134.
            if (iDiamVertSteelet <= 12)
            {
                tttt = 0.144f;
            }
            else if (iDiamVertSteelet <= 14)
            {
                tttt = 0.159f;
            }
            else
            {
                tttt = 0.174f;
            }

            // j is the number of vertical bar positions across the width after 0.05 is kept at
            // each side. For fWID = 2.4 and spacing 300, 2.3 / 0.3 = 7.67, which truncates to 7.
            // The 0.001 is subtracted after the division, so an exact multiple such as fWID = 2.2
            // (2.1 / 0.3 = 7) becomes 6.999 and gives 6.
            j = (int)(((fWID - 0.1f) / ((float)0.001f * iVertIntervalet)) - 0.001f);
            // A narrow wall still gets one position, which is then centered at pX = 0.
            if (j < 1)
            {
                j = 1;
            }

            // The flag flips on every pass, and because it starts true the first position (i = 0)
            // takes the else branch.
            bool bVertRebar1 = true;
            
            // Type 1 carries the configured diameter for the outer "3a" bars. Type 2 starts at 6
            // mm for the inner "3b" bars and is later switched to 12 mm for the edge bars.
            Autodesk.Revit.DB.Structure.RebarBarType pRebarType1 = GetRebarBarType(iVertTypeDensity, iDiamVertSteelet);
            
            Autodesk.Revit.DB.Structure.RebarBarType pRebarType2 = GetRebarBarType(iVertTypeDensity, 6);

            Autodesk.Revit.DB.FamilySymbol pFamSym1 = null;
            // A symbol is looked up only when its name is non-empty. When a symbol stays null, the
            // guarded placements below are skipped, and AddBuildIn itself also returns null for a
            // null symbol.
            if ((TEleSteelWall.m_bSocketName1 != null) && (TEleSteelWall.m_bSocketName1.Length > 0))
            {
                pFamSym1 = NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName1, TEleSteelWall.m_bSocketName1);
            }

            Autodesk.Revit.DB.FamilySymbol pFamSym2 = null;
            if ((TEleSteelWall.m_bSocketName2 != null) && (TEleSteelWall.m_bSocketName2.Length > 0))
            {
                pFamSym2 = NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName2, TEleSteelWall.m_bSocketName2);
            }

            Autodesk.Revit.DB.FamilySymbol pFamSym3 = null;
            if ((TEleSteelWall.m_bHangerName != null) && (TEleSteelWall.m_bHangerName.Length > 0))
            {
                pFamSym3 = NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bHangerFamilyName, TEleSteelWall.m_bHangerName);
            }

            Autodesk.Revit.DB.FamilySymbol pFamSym4 = null;
            if ((TEleSteelWall.m_bSupportName != null) && (TEleSteelWall.m_bSupportName.Length > 0))
            {
                pFamSym4 = NS_GLOBALPARAMETER.TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSupportFamilyName, TEleSteelWall.m_bSupportName);
            }

            Autodesk.Revit.DB.Face pFace, pOutFace1, pOutFace2;
            pOutFace2 = null;
            pOutFace1 = null;
            pFace = null;

            // These bounds, half of fLEN and a quarter of fWID either side of center, are what
            // GetPrecastWallFace receives. The faces it returns host the fittings: pOutFace1 the
            // hangers, and pOutFace2 the supports and sleeves.
            float tLeft = -0.5f * fLEN;
            float tRight = 0.5f * fLEN;
            float tUp = -0.25f * fWID;
            float tDown = 0.25f * fWID;

            GetPrecastWallFace(pEle, pTransform, tUp, tDown, tLeft, tRight, out pFace, out pOutFace1, out pOutFace2);

            Autodesk.Revit.DB.FamilyInstance pInst;
            Autodesk.Revit.DB.XYZ dDir;

            // For a mirrored instance the placement direction is reversed, and the x offset of the
            // second sleeve type flips to -0.055 with it.
            float fDis = 0.055f;
            if (!pFamilyInst.Mirrored)
            {
                dDir = pTransform.BasisX;
            }
            else
            {
                dDir = -pTransform.BasisX;
                fDis = -0.055f;
            }

            // Hangers need both the face and the symbol. They sit at the wall top (z = fHEI),
            // symmetric about x = 0 and temp2 in from each side. temp2 is 0.45 but at most a
            // quarter of the width, so for fWID = 1.2 it becomes 0.3 and the hangers land at x =
            // -0.3 and 0.3.
            if (pOutFace1 != null && pFamSym3 != null)
            {
                float temp2 = 0.45f;
                if (temp2 > 0.25f * fWID)
                {
                    temp2 = 0.25f * fWID;
                }
                if (qSteelBar == true)
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransform, -0.5f * fWID + temp2, 0.035f, fHEI, pOutFace1, dDir, pFamSym3, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransform, 0.5f * fWID - temp2, 0.035f, fHEI, pOutFace1, dDir, pFamSym3, "吊件");
                }
                else
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransform, -0.5f * fWID + temp2, 0f, fHEI, pOutFace1, dDir, pFamSym3, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransform, 0.5f * fWID - temp2, 0f, fHEI, pOutFace1, dDir, pFamSym3, "吊件");
                }
            }
            // Four supports go on the face at y = -0.5 fLEN. Slots 0 and 1 are on the +x side and
            // slots 2 and 3 on the -x side, each side pairing a lower nut with one 1.39 higher.
            // temp4 is 0.35, capped at a quarter of the width in the same way as temp2.
            if (pOutFace2 != null && pFamSym4 != null)
            {
                float fpositionz;
                // The lower height is 0.55 below a 2.8 wall height and 0.65 otherwise. Slots 0, 1
                // and 3 use this value, so the upper nuts sit at 1.94 or 2.04.
                if (fHEI < 2.8f)
                {
                    fpositionz = 0.55f;
                }
                else
                {
                    fpositionz = 0.65f;
                }
                float temp4 = 0.35f;
                if (temp4 > 0.25f * fWID)
                {
                    temp4 = 0.25f * fWID;
                }
                TEleSteelWall.m_pMJ2s[0] = AddBuildIn(pTransform, 0.5f * fWID - temp4, -0.5f * fLEN, fpositionz, pOutFace2, dDir, pFamSym4, "零时支撑预埋螺母");
                TEleSteelWall.m_pMJ2s[1] = AddBuildIn(pTransform, 0.5f * fWID - temp4, -0.5f * fLEN, fpositionz + 1.39f, pOutFace2, dDir, pFamSym4, "零时支撑预埋螺母");
                TEleSteelWall.m_pMJ2s[3] = AddBuildIn(pTransform, -(0.5f * fWID - temp4), -0.5f * fLEN, fpositionz + 1.39f, pOutFace2, dDir, pFamSym4, "零时支撑预埋螺母");
                // Slot 2 uses its own threshold of 2.7. For fHEI = 2.75, slot 0 sits at 0.55 while
                // slot 2 sits at 0.65.
                if (fHEI < 2.7f)
                {
                    fpositionz = 0.55f;
                }
                else
                {
                    fpositionz = 0.65f;
                }
                TEleSteelWall.m_pMJ2s[2] = AddBuildIn(pTransform, -(0.5f * fWID - temp4), -0.5f * fLEN, fpositionz, pOutFace2, dDir, pFamSym4, "零时支撑预埋螺母");
            }

            // The thread length is 1.5 times the vertical bar diameter. For 16 mm that is 0.024 m,
            // written as 24 through mTomm into "左分割线" and "备注".
            float fThreadLen = 1.5f * iDiamVertSteelet * 0.001f;

            //长度方向中间位置
            for (i = 0; i < j; i++)
            {
                // Positions are centered about x = 0 and step down by one spacing. For j = 7 and
                // spacing 0.3 they run 0.9, 0.6 … -0.9. rL repeats pX and pZ repeats pY, while rB
                // and rH give each bar's vertical extent.
                pX = 0.5f * (j - 1) * 0.001f * iVertIntervalet - (float)0.001f * iVertIntervalet * i;
                rL = pX;
                // At each position one outer "3a" bar and one inner "3b" bar go on opposite faces,
                // and the faces swap every pass. Odd passes, handled here, put "3a" at y = -(0.5
                // fLEN - edge) with a first-type sleeve. Even passes put it on the +y face with a
                // second-type sleeve. A mirrored instance negates every y.
                if (bVertRebar1 == false)
                {
                    pY = -0.5f * fLEN + fDistToRebarEdge;
                    if (pFamilyInst.Mirrored == true)
                    {
                        pY = -pY;
                    }
                    
                    rB = tttt - 1.5f * iDiamVertSteelet * 0.001f;
                    pZ = pY;
                    rH = fHEI + TEleSteelWall.m_fUpLen;
                    pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType1,
                        null, null, "竖向筋", "3a");
                    if (pRebar != null && fThreadLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("左分割线");
                        if (pPara != null)
                        {
                            pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(fThreadLen).ToString());
                        }
                    }
                    if (pRebar != null && TEleSteelWall.m_fUpLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("右分割线");
                        if (pPara != null)
                        {
                            pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                        }
                    }
                    if (pRebar != null && fThreadLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("备注");
                        if (pPara != null)
                        {
                            pPara.Set("一端车丝长度" + NS_GLOBALPARAMETER.TGsGlobal.mTomm(fThreadLen).ToString());
                        }
                    }

                    if (pOutFace2 != null && pFamSym1 != null)
                    {
                        // Every odd pass places a sleeve, but only the first one placed is kept in
                        // m_pTTs[0].
                        pInst = AddBuildIn(pTransform, pX, pY, tttt - 0.04f, pOutFace2, dDir, pFamSym1, "套筒组件");

                        if (TEleSteelWall.m_pTTs[0] == null)
                        {
                            TEleSteelWall.m_pTTs[0] = pInst;
                        }
                    }


                    // The inner bar is shifted by half the difference between the vertical and 6
                    // mm diameters. For 16 mm that adds 0.005 in y. It also runs from 0.015 to
                    // fHEI - 0.015, so it stays inside the wall height.
                    pY = 0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamHornSteel * 0.001f;
                    if (pFamilyInst.Mirrored == true)
                    {
                        pY = -pY;
                    }
                    
                    rB = 0.015f;
                    pZ = pY;
                    rH = fHEI - 0.015f;
                    pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3b");
                    // This slot exists only when j is at least 2. With a single position there is
                    // no pass with i = 1, so m_pVertSteels[2] stays null.
                    if (i == 1)
                    {
                        TEleSteelWall.m_pVertSteels[2] = pRebar;
                    }

                    bVertRebar1 = true;
                }
                else
                {
                    pY = -(-0.5f * fLEN + fDistToRebarEdge);
                    if (pFamilyInst.Mirrored == true)
                    {
                        pY = -pY;
                    }
                    
                    rB = tttt - 1.5f * iDiamVertSteelet * 0.001f;
                    pZ = pY;
                    rH = fHEI + TEleSteelWall.m_fUpLen;
                    pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType1,
                        null, null, "竖向筋", "3a");
                    if (pRebar != null && fThreadLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("左分割线");
                        if (pPara != null)
                        {
                            pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(fThreadLen).ToString());
                        }
                    }
                    if (pRebar != null && TEleSteelWall.m_fUpLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("右分割线");
                        if (pPara != null)
                        {
                            pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                        }
                    }
                    if (pRebar != null && fThreadLen > 0.001f)
                    {
                        Parameter pPara = pRebar.LookupParameter("备注");
                        if (pPara != null)
                        {
                            pPara.Set("一端车丝长度" + NS_GLOBALPARAMETER.TGsGlobal.mTomm(fThreadLen).ToString());
                        }
                    }

                    // m_pVertSteels[1] holds the "3a" bar from the first position, which is always
                    // an even pass.
                    if (i == 0)
                    {
                        TEleSteelWall.m_pVertSteels[1] = pRebar;
                    }

                    if (pOutFace2 != null && pFamSym2 != null)
                    {
                        // The second sleeve type is offset in x by fDis from its bar, and only the
                        // first one placed is kept in m_pTTs[1].
                        pInst = AddBuildIn(pTransform, pX + fDis, pY, tttt - 0.04f, pOutFace2, dDir, pFamSym2, "套筒组件");

                        if (TEleSteelWall.m_pTTs[1] == null)
                        {
                            TEleSteelWall.m_pTTs[1] = pInst;
                        }

                    }

                    pY = -(0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamHornSteel * 0.001f);
                    if (pFamilyInst.Mirrored == true)
                    {
                        pY = -pY;
                    }
                    
                    rB = 0.015f;
                    pZ = pY;
                    rH = fHEI - 0.015f;
                    pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3b");
                    bVertRebar1 = false;
                }
            }

            //第一个竖向筋
            float fDiamEdgeSteel = GetSteelDiam(12, 3);
            // Four 12 mm "3c" edge bars are placed at x = ±(0.5 fWID - 0.05), one on each face.
            // Their y is adjusted by half the difference between the vertical and 12 mm diameters.
            // Only the first bar is kept in m_pVertSteels[0].
            pX = 0.5f * fWID - 0.05f;
            rL = pX;
            pY = 0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamEdgeSteel * 0.001f;
            rB = 0.015f;
            pZ = pY;
            rH = fHEI - 0.015f;
            pRebarType2 = GetRebarBarType(iVertTypeDensity, 12);
            pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3c");

            TEleSteelWall.m_pVertSteels[0] = pRebar;
            pY = -(0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamEdgeSteel * 0.001f);
            pZ = pY;
            pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3c");

            pX = -(0.5f * fWID - 0.05f);
            rL = pX;
            pY = 0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamEdgeSteel * 0.001f;
            rB = 0.015f;
            pZ = pY;
            rH = fHEI - 0.015f;
            pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3c");
            pY = -(0.5f * fLEN - fDistToRebarEdge + 0.5f * fDiamVertSteel * 0.001f - 0.5f * fDiamEdgeSteel * 0.001f);
            pZ = pY;
            pRebar = Create_reber_Byline(pTransform, pX, pY, rB, rL, pZ, rH, pEle, pTransform.BasisY, m_activeUIDocument.Document, pShape, pRebarType2,
                        null, null, "竖向筋", "3c");

            ///构造拉筋
            Int16 iHornDiameter = 200;
            // Horizontal bars default to 200 mm spacing, 8 mm diameter and type 3. Tie bars below
            // default to 600, 6 and 3. Both sets are overridden through the same TransDensity and
            // SizeToStates sequence used for the vertical bars.
            SByte iDiamHornSteelet = 8;
            SByte iHornTypeShapeMode = 3;
            if (NS_GLOBALPARAMETER.TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pRebarTypeCell, ref pShapeModeCell, ref iCellTypeShapeMode))
            {
                if ((pRebarTypeCell != null) && (pRebarTypeCell.GetCellType() == 9))
                {
                    pRebarTypeCell.SizeToStates();
                    iDiamHornSteelet = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.diameter;
                    iHornDiameter = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.interval;
                    iHornTypeShapeMode = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fDiamHornSteel2 = GetSteelDiam(iDiamHornSteelet, 3);

            Int16 iPullDiameter = 600;
            SByte iDiamPullSteelet = 6;
            SByte iPullTypeShapeMode = 3;
            if (NS_GLOBALPARAMETER.TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pRebarTypeCell, ref pShapeModeCell, ref iCellTypeShapeMode))
            {
                if ((pRebarTypeCell != null) && (pRebarTypeCell.GetCellType() == 9))
                {
                    pRebarTypeCell.SizeToStates();
                    iDiamPullSteelet = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.diameter;
                    iPullDiameter = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.interval;
                    iPullTypeShapeMode = NS_GLOBALPARAMETER.TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fDiamPullSteel = GetSteelDiam(iDiamPullSteelet, 3);
            // The regular run of horizontal bars covers fHEI minus 0.64. For fHEI = 2.8 that is
            // 2.16, and 2.16 / 0.2 = 10.8 truncates to 10 spacings, so the loop below draws 12
            // bars.
            float fDistance = fHEI - 0.04f - 0.08f - 0.12f - 0.4f;
            int iHornCount = (int)((fDistance / (iHornDiameter * 0.001f)) - 0.001f);
            if (iHornCount < 1)
            {
                iHornCount = 1;
            }
            // pDists holds the gaps walked down from the top. The first two gaps each take half of
            // the leftover: in the example, 0.5 × (2.16 - 0.2 × 9) = 0.18. Indexes 2 to iHornCount
            // hold the regular spacing, so all the gaps add up to exactly fDistance.
            float[] pDists = new float[iHornCount + 1];

            pDists[0] = 0.5f * (fDistance - (float)(iHornDiameter * 0.001f * (iHornCount - 1)));
            pDists[1] = pDists[0];
            for (i = 2; i < iHornCount - 1 + 2; i++)
            {
                pDists[i] = iHornDiameter * 0.001f;
            }

            float fPullDistMax = iPullDiameter * 0.001f;

            float fPullDistCur1 = 0f;
            float tts;
            tts = 0f;
            float fProteDist = tts; float fIY = tts; float fIZ = tts;

            // fJZ extends the wall width by m_fLeftRightLen at each end, and that extension is
            // written to both split-line parameters. fKZ spans fLEN between bar centers: for fLEN
            // = 0.2, edge 0.055 and diameters 16 and 8 it is 0.2 - 0.11 + 0.016 + 0.008 = 0.114.
            float fJZ = fWID + 2 * TEleSteelWall.m_fLeftRightLen;
            float fKZ = fLEN - 2 * fDistToRebarEdge + fDiamVertSteel * 0.001f + fDiamHornSteel2 * 0.001f;

            // The first bar sits 0.04 below the top. Because the gaps sum to fDistance, the loop
            // always ends at z = 0.6 whatever the wall height.
            fProteDist = fHEI - 0.04f;
            
            Autodesk.Revit.DB.Structure.RebarBarType pRebarType3 = GetRebarBarType(iHornTypeShapeMode, iDiamHornSteelet);
            
            Autodesk.Revit.DB.Structure.RebarBarType pRebarType4 = GetRebarBarType(iPullTypeShapeMode, iDiamPullSteelet);
            // fStartMax2 is the side margin left after j - 1 spacings across fWID - 0.1. For fWID
            // = 2.4 and j = 7 it is (2.3 - 1.8) / 2 = 0.25. It is passed to every row of "3La" and
            // "3Lc" ties.
            float fStartMax2 = ((fWID - 0.1f) - (j - 1) * 0.001f * iVertIntervalet) / 2;

            for (i = 0; i <= iHornCount - 1 + 2; i++)
            {
                pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fJZ, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3d");
                if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                {
                    Parameter pPara = pRebar.LookupParameter("左分割线");
                    if (pPara != null)
                    {
                        pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                    }
                }
                if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                {
                    Parameter pPara = pRebar.LookupParameter("右分割线");
                    if (pPara != null)
                    {
                        pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                    }
                }
                // Each horizontal bar gets two "3Lb" side ties at the edge bar positions x = ±(0.5
                // fWID - 0.05). Their directions, BasisZ + BasisX and -BasisZ + BasisX, and their
                // boolean flags differ between the two sides.
                pRebar = Draw3DWallPullSteel(pTransform, -0.5f * fWID + 0.05f, 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                    pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, true, false);
                pRebar = Draw3DWallPullSteel(pTransform, 0.5f * fWID - (0.05f), 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, -pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                    pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, false, false);
                // A full row of "3La" ties is placed on the first bar and whenever the next
                // spacing would push the distance since the last row past fPullDistMax + 1 mm.
                // With 200 and 600 the distance grows 0.2, 0.4, 0.6, and at i = 3 the check 0.8 >
                // 0.601 fires, so every third bar gets a row. m_fHornZ keeps the height of the
                // last such row placed in this loop.
                if (i == 0 || fPullDistCur1 + 0.001f * iHornDiameter > fPullDistMax + 0.001f)
                {
                    Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                        fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3La", 5, false, 3);
                    TEleSteelWall.m_fHornZ = fProteDist;
                    fPullDistCur1 = 0f;
                }
                fPullDistCur1 += 0.001f * iHornDiameter;
                // The last bar has no following gap, and pDists has no entry at index iHornCount +
                // 1, so the step is skipped there.
                if (i != iHornCount - 1 + 2)
                {
                    fProteDist = fProteDist - pDists[i];
                }
                
            }
            // Below z = 0.6 the bars step by 0.1 to 0.5, 0.4, 0.3 and 0.2, with a final 0.12 step
            // to 0.08. "3f" bars at 0.5 and 0.3 are fWID - 0.05 long and get no split-line values.
            // "3d" bars at 0.4 and 0.2 use fJZ, receive the split lines, and get side ties.
            fProteDist = fProteDist - 0.1f;
            pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fWID - 0.05f, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3f");
            fPullDistCur1 = fPullDistCur1 + 0.1f;
            // The counter was already advanced by 0.1, so this test adds one more 0.1 step before
            // comparing with the maximum tie spacing.
            if (fPullDistCur1 + 0.1f > fPullDistMax + 0.001f)
            {
                Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                    fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3La", 5, false, 3);
                fPullDistCur1 = 0f;
            }
            fProteDist = fProteDist - 0.1f;
            
            pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fJZ, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3d");
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("左分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("右分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            pRebar = Draw3DWallPullSteel(pTransform, -0.5f * fWID + 0.05f, 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, true, false);
            pRebar = Draw3DWallPullSteel(pTransform, 0.5f * fWID - (0.05f), 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, -pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                    pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, false, false);
            fPullDistCur1 = fPullDistCur1 + 0.1f;
            if (fPullDistCur1 + 0.1f > fPullDistMax + 0.001f)
            {
                Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                    fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3La", 5, false, 3);
                fPullDistCur1 = 0f;
            }
            fProteDist = fProteDist - 0.1f;
            pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fWID - 0.05f, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3f");
            // m_pHornSteels[2] takes the "3f" bar at the 0.3 level.
            TEleSteelWall.m_pHornSteels[2] = pRebar;
            fPullDistCur1 = fPullDistCur1 + 0.1f;
            if (fPullDistCur1 + 0.1f > fPullDistMax + 0.001f)
            {
                Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                    fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3La", 5, false, 3);
                fPullDistCur1 = 0f;
            }
            fProteDist = fProteDist - 0.1f;
            pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fJZ, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3d");
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("左分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("右分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            // At the 0.2 level, m_pHornSteels[1] takes the "3d" bar and m_pPullSteels[1] takes its
            // -x side tie.
            TEleSteelWall.m_pHornSteels[1] = pRebar;
            pRebar = Draw3DWallPullSteel(pTransform, -0.5f * fWID + 0.05f, 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, true, false);
            TEleSteelWall.m_pPullSteels[1] = pRebar;
            pRebar = Draw3DWallPullSteel(pTransform, 0.5f * fWID - (0.05f), 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, -pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                    pShape, pRebarType4, null, null, "拉筋", "3Lb", 5, false, false);
            fPullDistCur1 = fPullDistCur1 + 0.1f;
            // This test uses 0.12 because the next step down to the bottom bar is 0.12.
            if (fPullDistCur1 + 0.12f > fPullDistMax + 0.001f)
            {
                Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                    fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3La", 5, false, 3);
                fPullDistCur1 = 0f;
            }
            fProteDist = fProteDist - 0.12f;
            // For the bottom bar, fSaveProteDist (0.04) replaces the vertical bar diameter. In the
            // earlier example fKZ becomes 0.2 - 0.11 + 0.04 + 0.008 = 0.138.
            fKZ = fLEN - 2 * fDistToRebarEdge + fSaveProteDist + fDiamHornSteel2 * 0.001f;

            // The bottom "3e" bar at 0.08 is kept in m_pHornSteels[0], and its -x side tie in
            // m_pPullSteels[0]. Its ties are labelled "3Lc".
            pRebar = Draw3DWallCloseDensity(pTransform, fIY, fIZ, fProteDist, fJZ, fKZ, pEle, m_activeUIDocument.Document, pRebarType3, "水平筋", "3e");
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("左分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            if (pRebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
            {
                Parameter pPara = pRebar.LookupParameter("右分割线");
                if (pPara != null)
                {
                    pPara.Set(NS_GLOBALPARAMETER.TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                }
            }
            TEleSteelWall.m_pHornSteels[0] = pRebar;
            pRebar = Draw3DWallPullSteel(pTransform, -0.5f * fWID + 0.05f, 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                pShape, pRebarType4, null, null, "拉筋", "3Lc", 5, true, false);
            TEleSteelWall.m_pPullSteels[0] = pRebar;
            pRebar = Draw3DWallPullSteel(pTransform, 0.5f * fWID - (0.05f), 0f, fProteDist, fKZ, fDiamEdgeSteel, fDiamHornSteel2, fDiamPullSteel, pEle, -pTransform.BasisZ + pTransform.BasisX, m_activeUIDocument.Document,
                    pShape, pRebarType4, null, null, "拉筋", "3Lc", 5, false, false);

            // The bottom level always gets a tie row, labelled "3Lc" and called with true and 2
            // instead of false and 3, whatever the counter holds.
            Draw3DWallPullSteelForMaxInterval(pTransform, fProteDist, fKZ, fStartMax2, j, fPullDistMax, fDiamVertSteel, iVertIntervalet,
                fDiamHornSteel2, fDiamPullSteel, pEle, pShape, pRebarType4, "拉筋", "3Lc", 5, true, 2);
            
        }

        /// <summary>
        /// Places one face-hosted fitting at a local point. x and y are converted together and z
        /// separately through UserToDevice, and the result is then mapped by pTransform into model
        /// space. A null face or symbol returns null and creates nothing. A null transform leaves
        /// the converted point as it is. pDir is the reference direction given to
        /// NewFamilyInstance.
        /// </summary>
        public Autodesk.Revit.DB.FamilyInstance AddBuildIn(Autodesk.Revit.DB.Transform pTransform, float x, float y, float z,
            Autodesk.Revit.DB.Face pFace, Autodesk.Revit.DB.XYZ pDir, Autodesk.Revit.DB.FamilySymbol pFamilySymbol, string sName)
        {
            if (pFace == null)
            {
                return null;
            }

            if (pFamilySymbol == null)
            {
                return null;
            }

            double z2, x2, y2;
            x2 = y2 = z2 = 0;
            UserToDevice(x, y, out x2, out y2);
            UserToDevice(z, out z2);
            Autodesk.Revit.DB.XYZ pPoint = new Autodesk.Revit.DB.XYZ(x2, y2, z2);
            if (pTransform != null)
            {
                pPoint = pTransform.OfPoint(pPoint);
            }
            Autodesk.Revit.DB.FamilyInstance pInst = m_activeUIDocument.Document.Create.NewFamilyInstance(pFace, pPoint, pDir, pFamilySymbol);
            if (pInst != null)
            {
                // "注释" gets the caller's label, such as "吊件" or "套筒组件", while "标记" always gets
                // "预埋配件". Each parameter is set only if the instance has it.
                Parameter pPara = pInst.LookupParameter("注释");
                if (pPara != null)
                {
                    pPara.Set(sName);
                }
                Parameter pPara2 = pInst.LookupParameter("标记");
                if (pPara2 != null)
                {
                    pPara2.Set("预埋配件");
                }
            }
            return pInst;
        }

        /// <summary>
        /// Same conversion and labelling as the face-hosted overload, but the instance is created
        /// unhosted at the point as NonStructural. Only a null symbol stops it.
        /// </summary>
        public Autodesk.Revit.DB.FamilyInstance AddBuildIn(Autodesk.Revit.DB.Transform pTransform, float x, float y, float z,
            Autodesk.Revit.DB.FamilySymbol pFamilySymbol, string sName)
        {
            if (pFamilySymbol == null)
            {
                return null;
            }

            double z2, x2, y2;
            x2 = y2 = z2 = 0;
            UserToDevice(x, y, out x2, out y2);
            UserToDevice(z, out z2);
            Autodesk.Revit.DB.XYZ pPoint = new Autodesk.Revit.DB.XYZ(x2, y2, z2);
            if (pTransform != null)
            {
                pPoint = pTransform.OfPoint(pPoint);
            }
            Autodesk.Revit.DB.FamilyInstance pInst = m_activeUIDocument.Document.Create.NewFamilyInstance(pPoint, pFamilySymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            if (pInst != null)
            {
                Parameter pPara = pInst.LookupParameter("注释");
                if (pPara != null)
                {
                    pPara.Set(sName);
                }
                Parameter pPara2 = pInst.LookupParameter("标记");
                if (pPara2 != null)
                {
                    pPara2.Set("预埋配件");
                }
            }
            return pInst;
        }
    }
}

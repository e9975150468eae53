/*
 * Generates precast parapet wall reinforcement and the annotated shop drawings for the upright,
 * unrotated wall-body case, working inside Revit. The Draw3DWallPullSteel helpers turn a bar
 * centre point, hook lengths and three bar diameters into two offset end points, and pass them to
 * the end-point overload that creates the Rebar. Draw3DWallPullSteelForMaxInterval walks a row of
 * vertical bars from both ends and places a pull bar wherever spacing or a bar count calls for
 * one. PreParapetWallWorkDraw picks a drawing routine from the family name. The Branch routine
 * prepares the shared canvas, text and dimension defaults, then produces every view and schedule
 * in a fixed order, with the size getters supplying B, H and L to each view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetTools;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = Autodesk.Revit.DB.Point;
using View = Autodesk.Revit.DB.View;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //预制女儿墙墙身加工图
        //绘制预制女儿墙墙身竖筋（百叶窗式筋）
        public Rebar Draw3DWallPullSteelForVert(Transform tf, float x, float y, float z, float fHornB1, float fHornB2, float fDiamForVert, float fDiamForHorn, float fDiamForPull, Element ele, XYZ normal, Document doc, RebarShape rebarshape, RebarBarType rebarshapetype, View3D view3d, View3D view3d1, string name, string sSteelNo = "", int iCoef = 5, bool bDir = true, bool bBottom = false)
        {
            // Builds a bar that runs along Z, from fHornB1 below z to fHornB2 above it, at a fixed
            // x and y; diameters are scaled by 0.001 into the coordinate units before being used
            // as offsets.
            float x0, y0, z0, x1, y1, z1;
            x0 = x;
            y0 = y;
            z0 = z - fHornB1;
            x1 = x0;
            y1 = y0;
            z1 = z + fHornB2;
            //调正到垂直筋中心线(垂直筋为主筋)
            if (!bDir)
            {
                // Shifts x by half the vertical-bar diameter plus half the pull-bar diameter,
                // towards −x when bDir is false and towards +x when it is true. The Y-running
                // overload below uses the opposite sign for bDir. With diameters 10 and 6 the
                // shift is 0.005 + 0.003 = 0.008.
                x0 = x0 - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForPull * 0.001f;
                x1 = x1 - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForPull * 0.001f;
            }
            else
            {
                x0 = x0 + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
                x1 = x1 + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
            }
            // Each Z end is pushed outward by half the horizontal-bar diameter plus the whole pull
            // diameter. With 8 and 6 that is 0.004 + 0.006 = 0.010 at each end.
            z0 = z0 - 0.5f * fDiamForHorn * 0.001f - fDiamForPull * 0.001f;
            z1 = z1 + 0.5f * fDiamForHorn * 0.001f + fDiamForPull * 0.001f;
            // Both ends drop in y by the same amount, so the bar stays parallel to Z.
            y0 = y0 - 0.5f * fDiamForHorn * 0.001f - 0.5f * fDiamForPull * 0.001f;
            y1 = y1 - 0.5f * fDiamForHorn * 0.001f - 0.5f * fDiamForPull * 0.001f;
            // The view3d, view3d1 and bBottom arguments are not passed on; nulls go in place of
            // the two views.
            return Draw3DWallPullSteel(tf, x0, y0, z0, x1, y1, z1, ele, normal, doc, rebarshape, rebarshapetype, null, null, name, sSteelNo, iCoef);

        }
        //画预制女儿墙墙身纵向钢筋
        public void Draw3DWallPullSteelForMaxInterval(Transform pTransform, float z, float fTempB1, float fTempB2, float fEdgeInterval, int iNum, float fPullMaxDist, float fDiamForVert, short oIntervalForVert, float fDiamForHorn, float fDiamForPull, Element pEle, RebarShape barshape, RebarBarType bartypeForPull, string name, string sSteelNo = "", int iCoef = 5, bool bBottom = false, int iPullNum = -1, bool bInitAddPull = true, int iMidNum = -2, float fX0 = 0.0f)
        {
            // Vertical bar k (0 to iNum−1) sits at x = fX0 − 0.5·(iNum−1)·s + k·s, with s =
            // 0.001·oIntervalForVert, so the row is centred on fX0. A left pass and a right pass
            // then walk towards the middle, and each decides where a pull bar goes.
            Rebar pRebarForPull;
            // The sentinel −2 means the left pass covers bars 0 to iNum/2. For example, iNum = 7
            // gives 0 to 3.
            if (iMidNum == -2) iMidNum = iNum / 2;
            // The normal passed to every bar is the instance X axis plus the instance Z axis, with
            // Z negated unless bBottom is set. The sum is not normalised.
            XYZ normal;
            if (bBottom)
                normal = pTransform.BasisZ + pTransform.BasisX;
            else
                normal = -pTransform.BasisZ + pTransform.BasisX;
            int i, j;
            // This holds the distance accumulated since the last pull bar on the left side. It
            // starts from the edge spacing, so the first bars count the gap to the edge pull.
            float fPreToEdgeInterval = fEdgeInterval; //距边的筋距
            float fNextToEdgeInterval;
            float x;
            int istate;

            pRebarForPull = null;
            // istate is a bar counter: 1 right after a pull, 3 when no edge pull is drawn, and 0
            // when the left pass is empty. A pull is forced whenever istate reaches a multiple of
            // 4.
            if (iMidNum >= 0)
            {
                if (bInitAddPull)
                {
                    istate = 1;
                    // The left edge pull lies fEdgeInterval outside bar 0.
                    x = fX0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert - fEdgeInterval;
                    pRebarForPull = Draw3DWallPullSteel(pTransform, x, 0.0f, z,
                        fTempB1, fTempB2, fDiamForVert, fDiamForHorn, fDiamForPull,
                        pEle, normal, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    // The left edge pull always overwrites the shared slot when iPullNum is
                    // non-negative. Bars placed by the loops are never stored there.
                    if (iPullNum >= 0) TEleSteelParapetWall.m_pPullSteels[iPullNum] = pRebarForPull;
                }
                else
                {
                    istate = 3;
                }
            }
            else
            {
                istate = 0;
            }

            // Example with s = 0.2, fEdgeInterval = 0.05 and fPullMaxDist = 0.6. The distance
            // grows 0.25, 0.45, 0.65, so a pull lands at bar 2 once 0.65 exceeds 0.601. After the
            // reset it grows 0.4, 0.6, 0.8, so the next pull lands at bar 5. Without the distance
            // test, a pull would fall on every fourth bar.
            for (i = 0; i <= iMidNum; i++)
            {
                x = fX0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * i;
                fPreToEdgeInterval += 0.001f * oIntervalForVert;

                // The 0.001 tolerance stops a spacing exactly equal to the maximum from triggering
                // through float rounding.
                if (fPreToEdgeInterval > fPullMaxDist + 0.001f ||
                    istate % 4 == 0) //start
                {
                    pRebarForPull = Draw3DWallPullSteel(pTransform, x, 0.0f, z,
                        fTempB1, fTempB2, fDiamForVert, fDiamForHorn, fDiamForPull,
                        pEle, normal, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    // Resetting to one spacing, not zero, means the next bar already reads 2·s.
                    fPreToEdgeInterval = 0.001f * oIntervalForVert;
                    istate = 1;
                }
                else
                    istate++;
            }

            // When the left loop has run, i ends at iMidNum + 1. The right side gets an edge pull
            // only if bars remain beyond that index.
            if (iNum - 1 > i)
            {
                if (bInitAddPull)
                {
                    istate = 1;
                    x = fX0 + 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + fEdgeInterval;
                    pRebarForPull = Draw3DWallPullSteel(pTransform, x, 0.0f, z,
                        fTempB1, fTempB2, fDiamForVert, fDiamForHorn, fDiamForPull,
                        pEle, normal, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    // The right edge pull fills the shared slot only if the left side left it
                    // empty.
                    if (iPullNum >= 0 && TEleSteelParapetWall.m_pPullSteels[iPullNum] == null)
                        TEleSteelParapetWall.m_pPullSteels[iPullNum] = pRebarForPull;
                }
                else
                {
                    istate = 3;
                }
            }
            else
                istate = 0;

            fNextToEdgeInterval = fEdgeInterval;

            // The right pass mirrors the left, from bar iNum−1 down to i+1. Bar i (iMidNum + 1)
            // belongs to neither pass, and j ends equal to i whenever this loop runs.
            for (j = iNum - 1; j > i; j--)
            {
                x = fX0 - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * j;
                fNextToEdgeInterval += 0.001f * oIntervalForVert;
                if (fNextToEdgeInterval > fPullMaxDist + 0.001f ||
                    istate % 4 == 0) //start
                {
                    pRebarForPull = Draw3DWallPullSteel(pTransform, x, 0.0f, z,
                        fTempB1, fTempB2, fDiamForVert, fDiamForHorn, fDiamForPull,
                        pEle, normal, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    fNextToEdgeInterval = 0.001f * oIntervalForVert;
                    istate = 1;
                }
                else
                    istate++;
            }


            // A middle pull is added when the two open gaps together exceed the maximum plus one
            // spacing. The threshold here uses s, not the 0.001 tolerance. With j == i, (j + i)/2
            // is i, so the bar goes on the unvisited bar iMidNum + 1.
            if (fPreToEdgeInterval + fNextToEdgeInterval > fPullMaxDist + 0.001f * oIntervalForVert)
            {

                x = fX0 -
                    (0.5f * (iNum - 1) * 0.001f * oIntervalForVert - 0.001f * oIntervalForVert * ((j + i) / 2));

                pRebarForPull = Draw3DWallPullSteel(pTransform, x, 0.0f, z,
                    fTempB1, fTempB2, fDiamForVert, fDiamForHorn, fDiamForPull,
                    pEle, normal, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
            }
        }

        //绘制预制女儿墙墙身竖筋（百叶窗式筋）
        public Rebar Draw3DWallPullSteel(Transform tf, float x, float y, float z, float fHornB1, float fHornB2, float fDiamForVert, float fDiamForHorn, float fDiamForPull, Element ele, XYZ normal, Document doc, RebarShape rebarshape, RebarBarType rebarshapetype, View3D view3d, View3D view3d1, string name, string sSteelNo = "", int iCoef = 5, bool bDir = true, bool bBottom = false)
        {
            // Builds a bar that runs along Y, from fHornB1 before y to fHornB2 after it, at fixed
            // x and z. This is the overload Draw3DWallPullSteelForMaxInterval calls, always with
            // bDir false.
            float x0, y0, z0, x1, y1, z1;
            x0 = x;
            y0 = y - fHornB1;
            z0 = z;
            x1 = x0;
            y1 = y + fHornB2;
            z1 = z0;
            //调正到垂直筋中心线(垂直筋为主筋)
            if (bDir)
            {
                // When bDir is true the offset goes towards −x; when false, towards +x. The offset
                // is half the vertical-bar diameter plus half the pull diameter, in the same units
                // as the coordinates.
                x0 = x0 - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForPull * 0.001f;
                x1 = x1 - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForPull * 0.001f;
            }
            else
            {
                x0 = x0 + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
                x1 = x1 + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
            }

            // Each Y end extends by half the horizontal-bar diameter plus the whole pull diameter.
            // With 8 and 6 that is 0.010 at each end.
            y0 = y0 - 0.5f * fDiamForHorn * 0.001f - fDiamForPull * 0.001f;
            y1 = y1 + 0.5f * fDiamForHorn * 0.001f + fDiamForPull * 0.001f;

            // Both ends rise by half the horizontal-bar diameter plus half the pull diameter, e.g.
            // 0.004 + 0.003 = 0.007. The bar therefore sits on top of the horizontal bars.
            z0 = z0 + 0.5f * fDiamForHorn * 0.001f + 0.5f * fDiamForPull * 0.001f;
            z1 = z1 + 0.5f * fDiamForHorn * 0.001f + 0.5f * fDiamForPull * 0.001f;
            return Draw3DWallPullSteel(tf, x0, y0, z0, x1, y1, z1, ele, normal, doc, rebarshape, rebarshapetype, null, null, name, sSteelNo, iCoef);

        }
        //绘制预制女儿墙墙身标注
        public void PreParapetWallWorkDraw(Element pEle)
        {
            // Only elements whose runtime type is exactly FamilyInstance are handled; anything
            // else returns silently.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            // The family name chooses the route. Names containing 有拐角 go to the corner variants.
            // Within each group, names containing 墙身 go to the Branch variant and the rest to the
            // Slab variant.
            if (pFamilyInstance.Symbol.Family.Name.Contains("有拐角"))
            {
                if (pFamilyInstance.Symbol.Family.Name.Contains("墙身"))
                    PreParapetWallWorkDrawForCornerBranch(pEle);
                else
                    PreParapetWallWorkDrawForCornerSlab(pEle);
            }
            else
            {
                if (pFamilyInstance.Symbol.Family.Name.Contains("墙身"))
                    PreParapetWallWorkDrawForBranch(pEle);
                else
                    PreParapetWallWorkDrawForSlab(pEle);
            }
        }
        //绘制预制女儿墙墙身（竖放）标注
        public void PreParapetWallWorkDrawForBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            Transform pTf = pFamilyInstance.GetTransform();
            // Continues only when the instance X and Y axes match world X and Y within 0.001, i.e.
            // no rotation in plan. Otherwise it shows a message and draws nothing.
            if (Math.Abs(pTf.BasisX.X - 1) > 0.001 || Math.Abs(pTf.BasisY.Y - 1) > 0.001)
            {
                MessageBox.Show("提示：预制女儿墙墙身竖放不旋转才能自动画加工图！");
                return;
            }
            // Copies the command data and active UI document from States.GraphGroup onto
            // WStates.GraphGroup, so both share the same Revit context before drawing starts.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            // A fresh canvas is created on every run, so any proportion, scaler or dimension type
            // set earlier is replaced here.
            float fTextSize = 0.0025f;
            TextNoteType pTextType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTextSize);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTextType.Id);
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            // With fTextSize 0.0025 and proportion 20, the style name is GS-(short)(50.001) =
            // GS-50. dtextSize becomes (short)(2.501) = 2, because the short cast truncates.
            string sStyleName = string.Format("GS-{0}", (short)(fTextSize * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double dtextSize = (short)(fTextSize * 1000.0f + 0.001);
            ElementType pDimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sStyleName, 0.8, 4, 1,
                4.0, 1.0, "Revit",
                dtextSize, new Autodesk.Revit.DB.Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimType;
            // Both the text note type and the linear dimension type become document defaults
            // before any view is drawn. Text and dimensions created later without an explicit type
            // therefore use them.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDimType.Id);
            string sName = "";
            //画加工图
            sName = pFamilyInstance.Symbol.Name + "女儿墙墙身三维真实图";

            // A realistic 3D view at scale 20 and fine detail is created first, with the bars
            // shown through SetSteelShowIn3DView.
            View3D v = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sName);
            v.Scale = 20;
            v.DetailLevel = ViewDetailLevel.Fine;
            v.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, v, true, true);
            // The template views run first: front, back, top, bottom, right, left, then the 3D
            // schematic and the embedded-parts schedule.
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForBranchBack(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallUpViewForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallDownViewForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallRightViewForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallLeftViewForBranch(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreMember(pEle, "三维示意图");
            sName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sName);

            // The reinforcement views come next: the steel work drawing, view 1-1, sections 2-2
            // and 3-3, the 3D steel schematic and the wall steel schedule, followed by the tag
            // type change.
            TGsGlobal.States.GraphGroup.DrawParapetWallSteelWorkDrawForBranch(
                pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWall11ViewForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWall22SectForBranch(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWall33SectForBranch(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreMemberSteel(pEle, "三维配筋示意图");
            sName = "预制女儿墙墙身钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sName);
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            // These two calls run after every view and schedule above has been created.
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGTemplateForBranch(pEle);
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGSteelForBranch(pEle);

        }
        //获取预制女儿墙墙身竖放尺寸
        public bool GetPreParapetWallSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            // pEle must be a FamilyInstance, or the cast throws. Type parameters are tried first,
            // and instance parameters are read only when the type lookup returns false.
            FamilySymbol familySymbol = ((FamilyInstance)pEle).Symbol;
            if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familySymbol, ref fB, ref fH, ref fL))
                return true;
            // B is optional. It defaults to 0.16, and a found B does not count towards the result.
            // Every found value is converted from Revit's internal feet by Utils.FeetTom. Only the
            // first parameter with each name is used.
            fB = 0.16f;
            bool isFindSizeB = false;
            IList<Parameter> parameterList = pEle.GetParameters("B");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fB = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }
            // The flag is cleared here, so the outcome rests only on L and on H or T.
            isFindSizeB = false;
            parameterList = pEle.GetParameters("L");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fL = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }

            // Without L the method returns false at once. fB may already be set, while fH keeps
            // its incoming value.
            if (!isFindSizeB)
            {
                return false;
            }

            isFindSizeB = false;
            parameterList = pEle.GetParameters("H");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fH = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }

            // T is read only when no H parameter exists, and it then supplies fH.
            if (!isFindSizeB)
            {
                parameterList = pEle.GetParameters("T");
                if (parameterList.Count > 0)
                {
                    Parameter pParameter = parameterList[0];
                    if (pParameter != null)
                    {
                        fH = (float)Utils.FeetTom(pParameter.AsDouble());
                        isFindSizeB = true;
                    }
                }
            }

            // True means both L and either H or T were found.
            return isFindSizeB;
        }
        //获取预制女儿墙墙身墙身竖放尺寸
        public bool GetPreParapetWallSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fL)
        {
            // Does the same lookup as the instance overload but on the type's parameters: optional
            // B with default 0.16, required L, then H with T as a fallback.
            bool isFindSizeB = false;
            fB = 0.16f;
            IList<Parameter> parameterList = familySymbol.GetParameters("B");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fB = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }
            isFindSizeB = false;
            parameterList = familySymbol.GetParameters("L");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fL = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }

            if (!isFindSizeB)
            {
                return false;
            }

            isFindSizeB = false;
            parameterList = familySymbol.GetParameters("H");
            if (parameterList.Count > 0)
            {
                Parameter pParameter = parameterList[0];
                if (pParameter != null)
                {
                    fH = (float)Utils.FeetTom(pParameter.AsDouble());
                    isFindSizeB = true;
                }
            }

            if (!isFindSizeB)
            {
                parameterList = familySymbol.GetParameters("T");
                if (parameterList.Count > 0)
                {
                    Parameter pParameter = parameterList[0];
                    if (pParameter != null)
                    {
                        fH = (float)Utils.FeetTom(pParameter.AsDouble());
                        isFindSizeB = true;
                    }
                }
            }

            return isFindSizeB;
        }
        //绘制预制女儿墙墙身（竖放）模板图
        public void DrawParapetWallTemplateForBranch(Element pEle)
        {
            // Draws the front elevation with an overall height dimension and an overall length
            // dimension. Nothing is drawn if the element is not a FamilyInstance or its sizes
            // cannot be read.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            //主要数据
            float fB = 0.0f; //壁厚
            float fH = 0.0f; //高度
            float fL = 0.0f; //长
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref fB, ref fH, ref fL))
                return;

            var sName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sName = "正立面图";
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform ctsf = pFamilyInstance.GetTransform();
            Transform tf = Transform.Identity;
            // The section box's local up (Y) is the instance Z axis. Its X is the negated instance
            // X and its Z is the instance Y. Negating one axis keeps the frame right-handed, since
            // (−X)×Z = Y.
            tf.BasisX = new XYZ(-ctsf.BasisX.X, -ctsf.BasisX.Y, -ctsf.BasisX.Z);
            tf.BasisY = new XYZ(ctsf.BasisZ.X, ctsf.BasisZ.Y, ctsf.BasisZ.Z);
            tf.BasisZ = new XYZ(ctsf.BasisY.X, ctsf.BasisY.Y, ctsf.BasisY.Z);
            // The box is centred at mid-height, 0.5·fH along the instance's local Z. It goes
            // through UserToDevice and then into model space through the instance transform.
            float y0 = 0.0f, z0 = 0.5f * fH;
            double dx0 = 0.0, dy0 = 0.0, dz0 = 0.0;
            UserToDevice(z0, ref dz0);
            XYZ temp = new XYZ(dx0, dy0, dz0);
            if (ctsf != null) temp = ctsf.OfPoint(temp);
            tf.Origin = temp;
            bb.Transform = tf;
            float x1;
            // x1 is the drawing spacing unit: 0.001 × 20 = 0.02. Margins are 5·x1 = 0.1 and
            // dimension offsets are 6·x1 = 0.12.
            x1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box's half-extents are 0.5·fL + 5·x1 across, 0.5·fB + 5·x1 in depth, and 0.5·fH
            // + 7·x1 vertically.
            UserToDevice(0.5f * fL + 5.0f * x1, 0.5f * fB + 5.0f * x1, ref dx0, ref dz0);
            UserToDevice(0.5f * fH + 7.0f * x1, ref dy0);
            bb.Min = new XYZ(-dx0, -dy0, -dz0);
            bb.Max = new XYZ(dx0, dy0, dz0);

            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView(
                "非保温式预制女儿墙墙身-无拐角剖面图",
                sName,
                bb, true);
            // The canvas view is set before the MarkInter calls and cleared to null at the end, so
            // it is only valid for this method's annotations.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null) pPara.Set("正立面图");
            SetSteelShowInView(pEle, pView, false);

            // This is the full-height dimension, beside the right end at x = 0.5·fL + x1. Each
            // MarkInter gets a pair of points plus the same pair shifted 6·x1. For example, with
            // fL = 3.0 the points sit at x = 1.52 and the shifted ones at 1.64.
            float x0 = 0.5f * fL + x1;
            float x = x0, y = y0, z = fH;
            z0 = 0.0f;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0 + 6.0f * x1, y0, z0, x + 6.0f * x1, y, z, null);
            // This is the full-length dimension from −0.5·fL to 0.5·fL, at z = −x1, with the
            // shifted pair 6·x1 lower.
            x0 = -0.5f * fL;
            y0 = 0.0f;
            z0 = -x1;
            x = 0.5f * fL;
            y = y0;
            z = z0;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f * x1, x, y, z - 6.0f * x1, null);
           
            // The view reference is cleared so later calls do not draw into this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //绘制预制女儿墙墙身（竖放）模板图反面
        public void DrawParapetWallTemplateForBranchBack(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            //主要数据
            float fB = 0.0f; //壁厚
            float fH = 0.0f; //高度
            float fL = 0.0f; //长
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref fB, ref fH, ref fL))
                return;

            var sName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sName = "背立面图";
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform ctsf = pFamilyInstance.GetTransform();
            Transform tf = Transform.Identity;
            // For the back view, X keeps the instance X sign and Z is the negated instance Y, so
            // it faces the opposite side from the front elevation. The frame stays right-handed:
            // X×Z = −Y.
            tf.BasisX = new XYZ(ctsf.BasisX.X, ctsf.BasisX.Y, ctsf.BasisX.Z);
            tf.BasisY = new XYZ(ctsf.BasisZ.X, ctsf.BasisZ.Y, ctsf.BasisZ.Z);
            tf.BasisZ = new XYZ(-ctsf.BasisY.X, -ctsf.BasisY.Y, -ctsf.BasisY.Z);
            float x0, y0 = 0.0f, z0 = 0.5f * fH;
            double dx0 = 0.0, dy0 = 0.0, dz0 = 0.0;
            UserToDevice(z0, ref dz0);
            XYZ temp = new XYZ(dx0, dy0, dz0);
            if (ctsf != null) temp = ctsf.OfPoint(temp);
            tf.Origin = temp;
            bb.Transform = tf;
            float x1;
            x1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.5f * fL + 5.0f * x1, 0.5f * fB + 5.0f * x1, ref dx0, ref dz0);
            // The vertical half-extent gets an extra 0.14, the same amount by which the top
            // dimension chain below sits above the wall.
            UserToDevice(0.5f * fH + 0.14f + 5.0f * x1, ref dy0);
            bb.Min = new XYZ(-dx0, -dy0, -dz0);
            bb.Max = new XYZ(dx0, dy0, dz0);

            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView(
                "非保温式预制女儿墙墙身-无拐角剖面图",
                sName,
                bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null) pPara.Set("背立面图");
            SetSteelShowInView(pEle, pView, false);

            float x2, x, y, z, fLen;
            // fLen is one fifth of the length, rounded to the nearest 50 mm. For fL = 3.0: 600/50
            // + 0.5 = 12.5, truncated to 12, giving 0.60. For fL = 3.2: 12.8 + 0.5 = 13.3, giving
            // 0.65.
            fLen = (int)(fL / 5.0f * 1000 / 50.0f + 0.5f) * 50 * 0.001f;
            // The vertical chain sits one x1 left of the point 0.5·fL − fLen − 0.12, and its
            // shifted copy is 6·x1 further left.
            x0 = 0.5f * fL - fLen - 0.12f - x1;
            y0 = 0.0f;
            x = x0;
            y = y0;
            z0 = 0.0f;
           
            // At fH ≥ 0.90 the breaks 0.30, 0.45, 0.51, fH − 0.30 and fH ascend, because fH − 0.30
            // ≥ 0.60. For fH = 1.2 the pieces are 0.30, 0.15, 0.06, 0.39 and 0.30. Lower walls get
            // two pieces split at 0.5·fH + 0.01.
            if (fH >= 0.90f)
            {
                x2 = 0.30f;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
                z0 = x2;
                x2 = 0.450f;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
                z0 = x2;
                x2 = 0.450f + 0.06f;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
                z0 = x2;
                x2 = fH - 0.30f;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
                z0 = x2;
                x2 = fH;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
            }
            else
            {
                x2 = 0.5f * fH + 0.01f;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
                z0 = x2;
                x2 = fH;
                MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
            }

            // This separate vertical dimension measures 0 to 0.2 at x = 0.75 − x1.
            x0 = 0.75f - x1;
            x = x0;
            z0 = 0.0f;
            x2 = 0.2f;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0 - 6.0f * x1, y0, z0, x - 6.0f * x1, y, x2, null);
       
            y0 = 0.0f;
            y = y0;
            // The top chain runs at fH + 0.14 + x1, with pieces fLen, 0.12, the middle span, 0.12
            // and fLen. These always add up to fL.
            z0 = fH + 0.14f + x1;
            x2 = z0;
            x0 = -0.5f * fL;
            x = x0 + fLen;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0, y0, z0 + 6.0f * x1, x, y, x2+6.0f*x1, null);
            x0 = x;
            x = x0 + 0.12f ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0, y0, z0 + 6.0f * x1, x, y, x2+6.0f*x1, null);
            x0 = x;
            x = 0.5f * fL - fLen - 0.12f ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0, y0, z0 + 6.0f * x1, x, y, x2+6.0f*x1, null);
            x0 = x;
            x = 0.5f * fL - fLen  ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0, y0, z0 + 6.0f * x1, x, y, x2+6.0f*x1, null);
            x0 = x;
            x = 0.5f * fL ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, x2, x0, y0, z0 + 6.0f * x1, x, y, x2+6.0f*x1, null);
            
            // The bottom chain marks −0.5·fL + 0.29, −0.75, 0.75, 0.5·fL − 0.29 and 0.5·fL. For fL
            // = 3.0 the pieces are 0.29, 0.46, 1.5, 0.46 and 0.29. The points ascend only while fL
            // is at least 2.08.
            y0 = 0.0f;
            z0 = -x1;
            y = y0;
            z = z0;
            x0 = -0.5f * fL;
            x = x0 + 0.29f;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f*x1, x, y, z-6.0f*x1, null);
            x0 = x;
            x =  -0.75f;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f*x1, x, y, z-6.0f*x1, null);
            x0 = x;
            x =  0.75f ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f*x1, x, y, z-6.0f*x1, null);
            x0 = x;
            x = 0.5f * fL - 0.29f ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f*x1, x, y, z-6.0f*x1, null);
            x0 = x;
            x = 0.5f * fL ;
            MarkInter(ctsf, pEle, x0, y0, z0, x, y, z, x0, y0, z0 - 6.0f*x1, x, y, z-6.0f*x1, null);
            // Tags are added only for shared embedded items already stored in TEleSteelParapetWall
            // slots; empty slots are skipped. Each tag is placed 4·x1 right of and above its
            // reference point.
            if (TEleSteelParapetWall.m_pM2s[5] != null)
            {
                x0 = -0.5f * fL + fLen + 0.12f + 4.0f * x1;
                y0 = 0.0f;
                y = fH - 0.3f + 4.0f * x1;
                AddATag(ctsf, pView, TEleSteelParapetWall.m_pM2s[5],
                    x0, y0, y, 800);
            }

            if (TEleSteelParapetWall.m_pTTs[0] != null)
            {
                x0 = -0.75f + 4.0f * x1;
                y0 = 0.0f;
                y = 0.2f + 4.0f * x1;
                AddATag(ctsf, pView, TEleSteelParapetWall.m_pTTs[0], x0,
                    y0, y, 800);
            }

            // The canvas view is cleared to null after the last tag, as in the front elevation.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

    }
}

/*
 * Builds the pull bars and the fabrication drawing set for precast wall family instances in a
 * Revit model. GetPrecastWallFace picks a wall's bottom, top and side planar faces from the solids
 * inside a given range. The three Draw3DWallPullSteelForMaxInterval overloads walk a row of
 * vertical-bar slots and decide which slots get a pull bar. Each bar passes through the two
 * Draw3DWallPullSteel overloads, which build the bar along a line and add end hooks. The overloads
 * record the bars they keep, and their positions, in static fields of TEleSteelWall.
 * PreWallWorkDraw chooses a drawing routine by family name, and the no-opening routine sets
 * default text and dimension types before it runs every view, schedule and form step in a fixed
 * order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Steel;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using System.Linq;
using PrivoNia;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Casts pEle to FamilyInstance, so any other element type throws InvalidCastException. The
        /// range is first converted with UserToDevice, and only solids whose bounding-box centre
        /// lies strictly inside it are searched. All three out faces are reset to null, so a face
        /// that is not found stays null. The return value is true only when a solid placed directly
        /// in the element's geometry matched the range. Matches found in symbol geometry still fill
        /// the faces but leave the result false.
        /// </summary>
        public bool GetPrecastWallFace(Autodesk.Revit.DB.Element pEle, Autodesk.Revit.DB.Transform pTransform, float fMinX, float fMaxX, float fMinY, float fMaxY, ref Autodesk.Revit.DB.Face pWallBottomFace, ref Autodesk.Revit.DB.Face pWallTopFace, ref Autodesk.Revit.DB.Face pWallLateralFace)
        {
            bool bFind = false;
            pWallBottomFace = null;
            pWallTopFace = null;
            pWallLateralFace = null;
            // These fixed axes apply only to symbol geometry, which lies in family coordinates and
            // needs no instance transform.
            Autodesk.Revit.DB.XYZ pBottomNormal = new Autodesk.Revit.DB.XYZ(0, 0, -1);
            Autodesk.Revit.DB.XYZ pTopNormal = new Autodesk.Revit.DB.XYZ(0, 0, 1);
            Autodesk.Revit.DB.XYZ pLateralNormal = new Autodesk.Revit.DB.XYZ(0, 0, 0);

            Autodesk.Revit.DB.FamilyInstance fi = (Autodesk.Revit.DB.FamilyInstance)pEle;
            // A mirrored instance has its side face turned the other way, so the wanted side
            // normal flips from -Y to +Y.
            if (fi.Mirrored == false)
                pLateralNormal = new Autodesk.Revit.DB.XYZ(0, -1, 0);
            else
                pLateralNormal = new Autodesk.Revit.DB.XYZ(0, 1, 0);

            Autodesk.Revit.DB.XYZ pBottomLateralNormal = new Autodesk.Revit.DB.XYZ(0, 0, 0);

            // This is the same choice as pLateralNormal, but taken from the instance's own Y axis,
            // because directly placed solids are in model coordinates.
            if (fi.Mirrored == false)
            {
                pBottomLateralNormal = -pTransform.BasisY;
            }
            else
            {
                pBottomLateralNormal = pTransform.BasisY;
            }

            // Maps model points into the instance's local frame, so the Z and Y comparisons below
            // measure along the wall's own axes.
            Autodesk.Revit.DB.Transform pWallBottomTransform = pTransform.Inverse;

            double fDevMinX = 0.0;
            double fDevMaxX = 0.0;
            double fDevMinY = 0.0;
            double fDevMaxY = 0.0;

            UserToDevice(fMinX, fMinY, ref fDevMinX, ref fDevMinY);
            UserToDevice(fMaxX, fMaxY, ref fDevMaxX, ref fDevMaxY);

            Autodesk.Revit.DB.PlanarFace pBottomPlanarFace = null;
            Autodesk.Revit.DB.PlanarFace pTopPlanarFace = null;
            Autodesk.Revit.DB.PlanarFace pLateralPlanarFace = null;
            //得到侧面，突出，要求最大的Y坐标最小
            double fMaxYValue = 0;
            double fMaxZValue = 0;
            double fMinZValue = 0;
            // ComputeReferences is set so that the returned faces carry references that later
            // dimensioning or rebar code can attach to.
            Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options();
            opt.ComputeReferences = true;
            foreach (GeometryObject itor in pEle.get_Geometry(opt))
            {
                if (itor is Autodesk.Revit.DB.Solid)
                {
                    Autodesk.Revit.DB.Solid ii = itor as Autodesk.Revit.DB.Solid;
                    if (null != ii)
                    {
                        Autodesk.Revit.DB.BoundingBoxXYZ pBoundingBoxXYZ = ii.GetBoundingBox();
                        double fX, fY, fZ;
                        fX = 0.5 * (pBoundingBoxXYZ.Min.X + pBoundingBoxXYZ.Max.X); //取得最大X范围中的值
                        fY = 0.5 * (pBoundingBoxXYZ.Min.Y + pBoundingBoxXYZ.Max.Y); //取得最大Y范围中的值
                        fZ = 0.5 * (pBoundingBoxXYZ.Min.Z + pBoundingBoxXYZ.Max.Z); //取得最大Z范围中的值
                        if (pBoundingBoxXYZ.Transform != null)
                        {
                            //变形后，再实例化的坐标
                            fX = fX + pBoundingBoxXYZ.Transform.Origin.X;
                            fY = fY + pBoundingBoxXYZ.Transform.Origin.Y;
                            fZ = fZ + pBoundingBoxXYZ.Transform.Origin.Z;
                        }
                        Autodesk.Revit.DB.XYZ PXYZ = new Autodesk.Revit.DB.XYZ(fX, fY, fZ);
                        // The centre is moved into local coordinates before the range test, so the
                        // range is read in the wall's frame.
                        PXYZ = pWallBottomTransform.OfPoint(PXYZ);

                        // The comparisons are strict: a solid whose centre lies exactly on a range
                        // edge is skipped.
                        if ((PXYZ.X > fDevMinX) && (PXYZ.X < fDevMaxX) && (PXYZ.Y > fDevMinY) && (PXYZ.Y < fDevMaxY))
                        {
                            bFind = true;
                            //** 得到两面，遍历，取得底面和顶面
                            foreach (Autodesk.Revit.DB.Face i in ii.Faces)
                            {
                                Autodesk.Revit.DB.PlanarFace ips = i as Autodesk.Revit.DB.PlanarFace;
                                Autodesk.Revit.DB.XYZ FaceOrigin = null;
                                if (ips != null)
                                {
                                    FaceOrigin = pWallBottomTransform.OfPoint(ips.Origin);
                                }
                                // Each test checks for a PlanarFace before FaceOrigin is read, so
                                // non-planar faces, whose FaceOrigin stays null, never reach the Z
                                // or Y reads.
                                if ((ips is Autodesk.Revit.DB.PlanarFace) && ips.FaceNormal.IsAlmostEqualTo(-pTransform.BasisZ)) //Normal 面朝向法线,
                                {
                                    // The first matching face is always taken. A later face
                                    // replaces it only when its local origin Z is greater than the
                                    // stored value.
                                    if (pWallBottomFace == null || (FaceOrigin.Z > fMinZValue)) //有多个面在同一个位置
                                    {
                                        fMinZValue = FaceOrigin.Z;
                                        pWallBottomFace = i;
                                    }
                                }
                                if ((ips is Autodesk.Revit.DB.PlanarFace) && ips.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                                {
                                    if (pWallTopFace == null || (FaceOrigin.Z > fMaxZValue)) //最高面，有多个面在同一个位置
                                    {
                                        fMaxZValue = FaceOrigin.Z;
                                        pWallTopFace = i;
                                    }
                                }
                                //对侧面进行处理，没有实例，没有反转，取得Y方向突出物
                                if ((ips is Autodesk.Revit.DB.PlanarFace) && ips.FaceNormal.IsAlmostEqualTo(pBottomLateralNormal)) //Normal 面朝向法线,
                                {

                                    // For the side face, a later candidate wins when its local
                                    // origin Y is smaller than the one kept, so the face furthest
                                    // toward -Y is kept.
                                    if (pWallLateralFace == null || (FaceOrigin.Y < fMaxYValue)) //有多个面在同一个位置
                                    {
                                        fMaxYValue = FaceOrigin.Y;
                                        pWallLateralFace = i;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (itor is GeometryInstance)
                {
                    // Symbol geometry is tested in family coordinates. The range test uses the raw
                    // bounding-box centre with no inverse transform, and it checks X and Y only.
                    Autodesk.Revit.DB.GeometryInstance ii = itor as Autodesk.Revit.DB.GeometryInstance;
                    if (null != ii)
                    {
                        Autodesk.Revit.DB.GeometryElement ge2 = ii.GetSymbolGeometry();
                        if (null != ge2)
                        {
                            foreach (Autodesk.Revit.DB.GeometryObject geometryObject in ge2)
                            {
                                if (geometryObject is Autodesk.Revit.DB.Solid)
                                {
                                    Autodesk.Revit.DB.Solid geometryObject2 = geometryObject as Autodesk.Revit.DB.Solid;
                                    if (null != geometryObject2)
                                    {
                                        Autodesk.Revit.DB.BoundingBoxXYZ pBoundingBoxXYZ = geometryObject2.GetBoundingBox();
                                        double fX, fY;
                                        fX = 0.5 * (pBoundingBoxXYZ.Min.X + pBoundingBoxXYZ.Max.X); //取得最大X范围中的值
                                        fY = 0.5 * (pBoundingBoxXYZ.Min.Y + pBoundingBoxXYZ.Max.Y); //取得最大Y范围中的值
                                        if (pBoundingBoxXYZ.Transform != null)
                                        {
                                            //变形后，再实例化的坐标
                                            fX = fX + pBoundingBoxXYZ.Transform.Origin.X;
                                            fY = fY + pBoundingBoxXYZ.Transform.Origin.Y;
                                        }
                                        if ((fX > fDevMinX) && (fX < fDevMaxX) && (fY > fDevMinY) && (fY < fDevMaxY))
                                        {
                                            foreach (Autodesk.Revit.DB.Face i in geometryObject2.Faces)
                                            {
                                                Autodesk.Revit.DB.PlanarFace ps = i as Autodesk.Revit.DB.PlanarFace;
                                                if ((ps is Autodesk.Revit.DB.PlanarFace) && ps.FaceNormal.IsAlmostEqualTo(pBottomNormal)) //Normal 面朝向法线,
                                                {
                                                    // The kept PlanarFace is the comparison baseline,
                                                    // while the out parameter receives the same face as
                                                    // a general Face.
                                                    if (pBottomPlanarFace == null || (ps.Origin.Z > pBottomPlanarFace.Origin.Z))
                                                    {
                                                        pBottomPlanarFace = ps;
                                                        pWallBottomFace = i;
                                                    }
                                                }
                                                if ((ps is Autodesk.Revit.DB.PlanarFace) && ps.FaceNormal.IsAlmostEqualTo(pTopNormal))
                                                {
                                                    if (pTopPlanarFace == null || (ps.Origin.Z > pTopPlanarFace.Origin.Z))
                                                    {
                                                        pTopPlanarFace = ps;
                                                        pWallTopFace = i;
                                                    }
                                                }

                                                if ((ps is Autodesk.Revit.DB.PlanarFace) && ps.FaceNormal.IsAlmostEqualTo(pLateralNormal))
                                                {
                                                    if (pLateralPlanarFace == null || (ps.Origin.Y < pLateralPlanarFace.Origin.Y))
                                                    {
                                                        pLateralPlanarFace = ps;
                                                        pWallLateralFace = i;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return bFind;
        }
        /// <summary>
        /// Treats the wall's vertical bars as iNum slots centred on zero and spaced
        /// oIntervalForVert × 0.001 apart. A forward pass fills slots from the first slot up to
        /// just past the middle. A backward pass fills slots from the last slot down to where the
        /// forward pass stopped. A final check may add one more bar between the two passes.
        /// fEdgeInterval seeds both distance counters.
        /// </summary>
        public void Draw3DWallPullSteelForMaxInterval(Autodesk.Revit.DB.Transform pTransform,
           float z, float fTempB, float fEdgeInterval, int iNum,float fPullMaxDist, float fDiamForVert, short oIntervalForVert,
           float fDiamForHorn, float fDiamForPull,
           Element pEle, RebarShape barshape, RebarBarType bartypeForPull, string name, string sSteelNo = "", int iCoef = 5, bool bBottom = false, int iPullNum = -1)
        {
            // The bar normal combines the wall's X axis with -Z, or with +Z when bBottom is set,
            // and it is passed unchanged to every bar in this row.
            Autodesk.Revit.DB.XYZ pXYZ;

            if (bBottom == false)
                pXYZ = -pTransform.BasisZ + pTransform.BasisX;
            else
                pXYZ = pTransform.BasisZ + pTransform.BasisX;

            int i;
            float fEdgeIntervalTmp = fEdgeInterval;
            int iLastPull = -1;
            float fInterval;
            bool bFlag = true;
            for (i = 0; i < iNum; i++)
            {
                // Slot positions are symmetric about zero. For example, with iNum 5 and a spacing
                // of 200, the positions are -0.4, -0.2, 0, 0.2 and 0.4.
                fInterval = -0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * i;
                fEdgeIntervalTmp += 0.001f * oIntervalForVert;
                // A slot without a bar clears bFlag, which forces a bar on the next slot, so two
                // neighbouring slots are never both empty within a pass. The distance test, with a
                // 0.001 tolerance, can also put bars on neighbouring slots. For example, with a
                // spacing of 0.2 and a maximum of 0.3, the counter after a bar reads 0.2, then 0.4
                // at the next slot, which is more than 0.301, so that slot gets a bar too.
                if (fEdgeIntervalTmp > fPullMaxDist + 0.001f || bFlag == false)
                {
                    Autodesk.Revit.DB.Structure.Rebar pRebar = Draw3DWallPullSteel(pTransform, fInterval, 0, z, fTempB,
                        fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                        this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    fEdgeIntervalTmp = 0.001f * oIntervalForVert;
                    iLastPull = i;
                    // Each bar placed in the forward pass overwrites this slot, so only the
                    // forward pass's last bar and its X position are kept.
                    if (iPullNum >= 0)
                    {
                        TEleSteelWall.m_pPullSteels[iPullNum] = pRebar;
                        TEleSteelWall.m_fVertX = (float)fInterval;
                    }
                    bFlag = true;
                }
                else
                    bFlag = false;
                // iNum/2 is integer division: with iNum 5, the pass stops after slot 3. If the
                // loop ends without breaking, i equals iNum and the backward pass does nothing.
                if (i > iNum / 2) break;
            }
            bFlag = true;
            int j;
            float fEdgeIntervalTmp1 = fEdgeInterval;
            int jLastPull = iNum;
            // The backward pass stops before slot i, so the slot where the forward pass ended is
            // not revisited.
            for (j = iNum - 1; j > i; j--)
            {
                fInterval = -0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * j;
                fEdgeIntervalTmp1 += 0.001f * oIntervalForVert;
                if (fEdgeIntervalTmp1 > fPullMaxDist + 0.001f || bFlag == false)
                {
                    Autodesk.Revit.DB.Structure.Rebar pRebar = Draw3DWallPullSteel(pTransform, fInterval, 0, z, fTempB,
                           fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                           this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
                    fEdgeIntervalTmp1 = 0.001f * oIntervalForVert;
                    jLastPull = j;
                    bFlag = true;
                }
                else
                    bFlag = false;
            }
            // Each pass measures from its last bar to the middle. If the two gaps together span
            // more than the allowed distance less one spacing, one more bar goes at the midpoint
            // between the last bars the two passes placed, unless those bars are neighbours.
            if (fEdgeIntervalTmp + fEdgeIntervalTmp1 > fPullMaxDist - 0.001f * oIntervalForVert && jLastPull - iLastPull > 1)
            {
                // (jLastPull+iLastPull)/2 is integer division, so when the gap has an even number
                // of slots the bar lands on the lower of the two middle slots.
                fInterval = -(0.5f * (iNum - 1) * 0.001f * oIntervalForVert - 0.001f * oIntervalForVert * ((jLastPull+iLastPull)/2));
                // For example, with iNum 5, a spacing of 200, iLastPull 1 and jLastPull 4, the
                // middle slot is 5/2 = 2, so fInterval is -0.4 + 0.4 = 0.
                Autodesk.Revit.DB.Structure.Rebar pRebar = Draw3DWallPullSteel(pTransform, fInterval, 0, z, fTempB,
                           fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                           this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, false, bBottom);
            }
        }
        /// <summary>
        /// Runs one forward pass over iNum slots centred on fPos instead of zero. The bar normal is
        /// always +Z plus X, and bDir is always true, whatever bBottom says.
        /// </summary>
        public void Draw3DWallPullSteelForMaxInterval(float fPos, Autodesk.Revit.DB.Transform pTransform, 
            float z, float fTempB, float fEdgeInterval, int iNum, float fPullMaxDist, float fDiamForVert, short oIntervalForVert,
            float fDiamForHorn, float fDiamForPull, 
            Element pEle, RebarShape barshape, RebarBarType bartypeForPull, string name, string sSteelNo = "", int iCoef = 5,bool bBottom = false,int iPullNum = -1)
        {
            Autodesk.Revit.DB.XYZ pXYZ = pTransform.BasisZ + pTransform.BasisX;
    
            int i;
            float fInterval;
            // Because bFlag starts false, slot 0 always gets a bar.
            bool bFlag = false;
            float fEdgeIntervalTemp = fEdgeInterval;
            for (i = 0; i < iNum; i++)
            {
                fInterval = fPos - 0.5f * (iNum - 1) * 0.001f * oIntervalForVert + 0.001f * oIntervalForVert * i;
                fEdgeIntervalTemp += 0.001f * oIntervalForVert;
                if (fEdgeIntervalTemp > (fPullMaxDist + 0.001f) || bFlag == false)
                {
                    Autodesk.Revit.DB.Structure.Rebar pRebar = Draw3DWallPullSteel(pTransform, fInterval, 0, z, fTempB,
                        fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                        this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef,true,bBottom);
                    fEdgeIntervalTemp = 0.001f * oIntervalForVert;
                    // Only the first bar is stored. Later bars in the same call, or in later calls
                    // with the same index, leave the entry unchanged once it is set.
                    if (iPullNum >= 0 && TEleSteelWall.m_pDownWindowSteels[iPullNum] == null) TEleSteelWall.m_pDownWindowSteels[iPullNum] = pRebar;
                    bFlag = true;
                }
                else
                {
                    bFlag = false;
                }
            }
        }
        /// <summary>
        /// Steps outward from fPos by one vertical spacing per slot: leftward when bLeft is set,
        /// rightward otherwise. Slot i runs from 1 to iNum, so fPos itself never gets a bar. The
        /// last bar placed, and its X and Z, are recorded in the left or right fields of
        /// TEleSteelWall.
        /// </summary>
        public void Draw3DWallPullSteelForMaxInterval(bool bLeft,float fPos, Autodesk.Revit.DB.Transform pTransform, 
            float z, float fTempB, int iNum, float fPullMaxDist, float fDiamForVert, short oIntervalForVert,
            float fDiamForHorn, float fDiamForPull, 
            Element pEle,  RebarShape barshape, RebarBarType bartypeForPull, string name,string sSteelNo = "", int iCoef = 5,bool bBottom = false, int iPullNum = -1)
        {
            Autodesk.Revit.DB.XYZ pXYZ;           

            if (bLeft)
                pXYZ = pTransform.BasisZ + pTransform.BasisX;
            else
                pXYZ = -pTransform.BasisZ + pTransform.BasisX;
            int i;

            // The distance counter starts at 0.30 rather than at a parameter, and it is reset to
            // one spacing after each bar.
            float fInterval = 0.30f;
            float fInterval1;
            bool bFlag = false;
            // When iNum is even, the first slot is forced to take a bar. When it is odd, the first
            // slot takes a bar only if 0.30 plus one spacing exceeds fPullMaxDist + 0.001.
            if (iNum % 2 == 0)
                bFlag = false;
            else
                bFlag = true;
            if (bLeft == true)
            {
                bool bDir = false;
                // On the left side, bDir is the opposite of bBottom. On the right side, bDir
                // equals bBottom. This decides which side of the vertical bar the pull bar is
                // shifted to.
                if (bBottom == false)
                    bDir = true;
                else
                    bDir = false;
                for (i = 1; i <= iNum; i++)
                {
                    // For example, with fPos 1.0 and a spacing of 200, the left slots are 0.8,
                    // 0.6, 0.4 and so on.
                    fInterval1 = fPos - 0.001f * oIntervalForVert * i;
                    fInterval += 0.001f * oIntervalForVert;
                    if (fInterval > (fPullMaxDist + 0.001f) || bFlag == false)
                    {
                        Autodesk.Revit.DB.Structure.Rebar pRebar = Draw3DWallPullSteel(pTransform, fInterval1, 0, z, fTempB,
                            fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                            this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, bDir,bBottom);
                        fInterval = 0.001f * oIntervalForVert;
                        bFlag = true;
                        if (iPullNum >= 0)
                        {
                            TEleSteelWall.m_pPullSteels[iPullNum] = pRebar;
                            TEleSteelWall.m_fLeftPullX = (float)fInterval1;
                            TEleSteelWall.m_fLeftPullZ = z;
                        }
                    }
                    else
                        bFlag = false;
                }
            }
            else
            {
                bool bDir = false;
                if (bBottom == true)
                    bDir = true;
                else
                    bDir = false;
                for (i = 1; i <= iNum; i++)
                {
                    fInterval1 = fPos + 0.001f * oIntervalForVert * i;
                    fInterval += 0.001f * oIntervalForVert;
                    if (fInterval > (fPullMaxDist + 0.001f) || bFlag == false)
                    {
                        Autodesk.Revit.DB.Structure.Rebar pRebar1 = Draw3DWallPullSteel(pTransform, fInterval1, 0, z, fTempB,
                            fDiamForVert, fDiamForHorn, fDiamForPull, pEle, pXYZ,
                            this.m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef, bDir,bBottom);
                        fInterval = 0.001f * oIntervalForVert;
                        bFlag = true;
                        if (iPullNum >= 0)
                        {
                            TEleSteelWall.m_pPullSteels[iPullNum] = pRebar1;
                            TEleSteelWall.m_fRightPullX = (float)fInterval1;
                            TEleSteelWall.m_fRightPullZ = z;

                        }
                    }
                    else
                        bFlag = false;
                }
            }
        }


        /// <summary>
        /// Turns a bar centre point into a straight line across the wall width fHornB, running
        /// along local Y at a fixed X and Z. The y argument is the line's mid-point; every caller
        /// in this file passes 0. Diameters are scaled by 0.001 to the coordinate unit. The view
        /// arguments are not forwarded; null is passed in their place.
        /// </summary>
        public Autodesk.Revit.DB.Structure.Rebar Draw3DWallPullSteel(Autodesk.Revit.DB.Transform tf, float x, float y, float z, float fHornB,
            float fDiamForVert, float fDiamForHorn, float fDiamForPull,Autodesk.Revit.DB.Element ele, Autodesk.Revit.DB.XYZ normal, Autodesk.Revit.DB.Document doc, RebarShape rebarshape, RebarBarType rebarshapetype,
                                                   Autodesk.Revit.DB.View3D view3d, Autodesk.Revit.DB.View3D view3d1, string name,string sSteelNo = "", int iCoef = 5,bool bDir = true,bool bBottom = false)
        {
            float x1 = x;
            float y1 = y - 0.5f*fHornB;
            float z1 = z;
            float x2 = x1;
            float y2 = y + 0.5f*fHornB;
            float z2 = z1;
            Rebar barPull = null;            

            // The bar is moved off the vertical bar's centre by half the vertical diameter plus
            // half its own diameter: toward -X when bDir is true and +X otherwise. For example,
            // with diameters of 12 and 6, the shift is 0.006 + 0.003 = 0.009.
            if (bDir == true)
            {
                x1 = x - 0.5f*fDiamForVert*0.001f - 0.5f*fDiamForPull*0.001f;
                x2 = x2 - 0.5f * fDiamForVert * 0.001f - 0.5f * fDiamForPull * 0.001f;
            }
            else
            {
                x1 = x + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
                x2 = x2 + 0.5f * fDiamForVert * 0.001f + 0.5f * fDiamForPull * 0.001f;
            }
            // Each end reaches past the half-width by half the horizontal-bar diameter plus one
            // full pull-bar diameter. For example, with fHornB 0.2, a horizontal diameter of 10
            // and a pull diameter of 6, y runs from -0.111 to 0.111.
            y1 -= 0.5f * fDiamForHorn * 0.001f + fDiamForPull * 0.001f;
            y2 += 0.5f * fDiamForHorn * 0.001f + fDiamForPull * 0.001f;
            // Lifts the bar by half the horizontal diameter plus half its own, so it sits on the
            // horizontal bar. With the diameters above, the lift is 0.005 + 0.003 = 0.008.
            z1 = z1 + 0.5f * fDiamForHorn * 0.001f + 0.5f * fDiamForPull * 0.001f;
            z2 = z2 + 0.5f * fDiamForHorn * 0.001f + 0.5f * fDiamForPull * 0.001f;

            barPull = Draw3DWallPullSteel(tf, x1, y1, z1, x2, y2, z2, ele, normal, doc, rebarshape, rebarshapetype, null, null, name, sSteelNo, iCoef);             

            return barPull;
        }
        /// <summary>
        /// Creates the bar through Create_reber_Byline and gives both ends, 0 and 1, the hook type
        /// returned by GetRebarHookType(135, iCoef). If the bar is null it is returned as null,
        /// with no hooks set. If no hook type is found, the bar keeps whatever hooks it was created
        /// with.
        /// </summary>
        public Autodesk.Revit.DB.Structure.Rebar Draw3DWallPullSteel(Autodesk.Revit.DB.Transform tf, float x1, float y1, float z1, float x2, float y2, float z2, Autodesk.Revit.DB.Element ele, Autodesk.Revit.DB.XYZ normal, Autodesk.Revit.DB.Document doc, RebarShape rebarshape, RebarBarType rebarshapetype,
                                                      Autodesk.Revit.DB.View3D view3d, Autodesk.Revit.DB.View3D view3d1, string name, string sSteelNo = "", int iCoef = 5)
        {
            Rebar barPull = Create_reber_Byline(tf, x1,y1,z1, x2,y2,z2, ele, normal, doc, rebarshape, rebarshapetype, null, null, name, sSteelNo);

            if (barPull != null)
            {
                Autodesk.Revit.DB.Structure.RebarHookType hookType = GetRebarHookType(135, iCoef);
                if (hookType != null)
                {
                    barPull.SetHookTypeId(0, hookType.Id);
                    barPull.SetHookTypeId(1, hookType.Id);
                }
            }
            return barPull;
        }

        /// <summary>
        /// Only an element whose runtime type is exactly FamilyInstance is handled; any other
        /// element returns at once. The first name test is checked first, so a family name matching
        /// both tests goes to the no-opening routine. Any name matching neither test goes to the
        /// one-opening routine.
        /// </summary>
        public void PreWallWorkDraw(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            Autodesk.Revit.DB.FamilyInstance pFI = (Autodesk.Revit.DB.FamilyInstance)pEle;
            if (pFI.Symbol.Family.Name.Contains("无洞口"))
            {
                PreWallWorkDrawForNoHole(pEle);
            }
            else if (pFI.Symbol.Family.Name.Contains("洞2") || pFI.Symbol.Family.Name.Contains("窗2") || pFI.Symbol.Family.Name.Contains("门2"))
            {
                PreWallWorkDrawForTwoHole(pEle);
            }
            else
                PreWallWorkDrawForOneHole(pEle);
        }
        public void PreWallWorkDrawForNoHole(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            Autodesk.Revit.DB.FamilyInstance pFI = (Autodesk.Revit.DB.FamilyInstance)pEle;

            Autodesk.Revit.DB.Transform pTransform = pFI.GetTransform();
            // The views are built for an unrotated instance. If the X or Y axis differs from the
            // model axis by more than 0.001, a message is shown and nothing is drawn.
            if (Math.Abs(pTransform.BasisX.X - 1.0) > 0.001 || Math.Abs(pTransform.BasisY.Y - 1.0) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show("提示：预制墙竖放不旋转才能自动画加工图！");
                return;
            }

            // Copies the command data and active document into the WStates graph group, and gives
            // it a new canvas, before any drawing helper runs.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            float fTextHi = 2.5f * 0.001f;/////文字高度
            Autodesk.Revit.DB.TextNoteType GsTypeText = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTextHi);
            // The default text and dimension types are set before any view is drawn, so the notes
            // and dimensions created later pick up these types.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(Autodesk.Revit.DB.ElementTypeGroup.TextNoteType, GsTypeText.Id);

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // With a text height of 0.0025 and a proportion of 20, the name is built from
            // (short)(50 + 0.001) = 50, giving "GS-50". The text size below truncates 2.5 + 0.001
            // to 2.
            string szName = string.Format("GS-{0}", (short)(fTextHi * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double sDimTextSize = (short)(fTextHi * 1000 + 0.001);
            Autodesk.Revit.DB.ElementType GsLinearDimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(szName, 0.8, 4, 1, 4, 1, "Revit", sDimTextSize, new Autodesk.Revit.DB.Color(0, 0, 0), 1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = GsLinearDimType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(Autodesk.Revit.DB.ElementTypeGroup.LinearDimensionType, GsLinearDimType.Id);

            string name = "";
            name = pFI.Symbol.Name + "墙三维真实图";
            // The 3D view is named after the symbol, and its scale is set to 20 to match the
            // canvas proportion.
            Autodesk.Revit.DB.View3D pView = RENVEVEL.CreateView3D(this.m_activeUIDocument.Document, name);
            pView.Scale = 20;
            pView.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
            pView.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Realistic;

            // Rebar visibility is set in this view before the template and elevation views are
            // drawn.
            SetSteelShowIn3DView(pEle, pView, true, true);
            TGsGlobal.States.GraphGroup.DrawWallTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawWallUpView(pEle);
            TGsGlobal.States.GraphGroup.DrawWallDownView(pEle);
            TGsGlobal.States.GraphGroup.DrawWallRightView(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreWall(pEle);

            name = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, name);

            // Steel drawing begins only after the embedded-parts schedule exists. The 3D steel
            // view is drawn last, just before the wall steel schedule is created.
            TGsGlobal.States.GraphGroup.DrawWallSteelWorkDraw(pEle);
            TGsGlobal.States.GraphGroup.DrawWall11View(pEle);
            TGsGlobal.States.GraphGroup.DrawWall22View(pEle);
            TGsGlobal.States.GraphGroup.DrawWall33Sect(pEle);
            TGsGlobal.States.GraphGroup.DrawWall44Sect(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreWallSteel(pEle);

            name = "预制墙钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, name);
            ///图元均已选择构件加工图平法，初始化时全部在建筑图层，这里临时改为构件加工图图层

            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            // The template and steel forms are filled only after the tag types are changed, as the
            // final steps.
            TGsGlobal.States.GraphGroup.FormPreWallJGTemplate(pEle);
            TGsGlobal.States.GraphGroup.FormPreWallJGSteel(pEle);
        }
    }
}

/*
 * Finds the planar faces of a stair element that a precast flight needs: two step faces at given
 * heights and the front lateral face lying furthest toward negative Y. The step heights and the z
 * range arrive in user units and are converted by UserToDevice. Solids placed directly in the
 * geometry are measured in the frame of the inverse of pTransform, while solids inside geometry
 * instances are measured in raw symbol coordinates against fixed up and minus-Y directions. Only
 * solids whose bounding box overlaps the z range are searched, and the faces come back through the
 * ref parameters.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using System.Windows.Forms;


namespace PrivoNia
{
    public partial class TGraphGroup
    {
        // Stair pEle, pTransform
        //			fMinZ, fMaxZ			-user coordinate. the z range must belong to the flight.
        public bool GetPrecastStairFace(Element pEle, Transform pTransform, float fStepZ1, float fStepZ2, float fMinZ,float fMaxZ, ref Face pStepFace1, ref Face pStepFace2, ref  Face pStairLateralFace)
        {
            bool bIsWalk = false;

            // Outputs are cleared first, so any face that is not found stays null for the caller.
            pStepFace1 = pStepFace2 = pStairLateralFace = null;

            // Top and Front are used only for instance geometry; direct solids use the axes of
            // pTransform instead.
            XYZ Top = new XYZ(0, 0, 1);
            XYZ Front = new XYZ(0, -1, 0);
            Transform transformInv = pTransform.Inverse;

            double dMinZ = 0, dMaxZ = 0;
            double dStepZ1 =0, dStepZ2 = 0;

            // The step heights are converted without any margin, because they are matched to face
            // origins within 0.01.
            UserToDevice(fStepZ1,fStepZ2, ref dStepZ1, ref dStepZ2);
            // The range is shrunk by 0.001 at each end, so a solid that only touches a boundary of
            // the flight is not counted as overlapping it.
            UserToDevice(fMinZ + 0.001f, fMaxZ - 0.001f, ref dMinZ, ref dMaxZ);
            PlanarFace pPF = null;
            double dFrontY = 0.0;

            Options op = new Options();
            // References are requested so the returned faces carry references the caller can use.
            op.ComputeReferences = true;
            GeometryElement pGeoEle = pEle.get_Geometry(op);
            
            foreach(GeometryObject pGO in pGeoEle)
            {
                if (pGO is Solid)
                {
                    Solid pSol = pGO as Solid;

                    if (null != pSol)
                    {
                        BoundingBoxXYZ pBB = pSol.GetBoundingBox();
                        double dBBBottom = pBB.Min.Z;
                        double dBBTop = pBB.Max.Z;
                        // A bounding box may carry its own transform, so its origin Z is added to
                        // bring both bounds into the same space as the range.
                        if (pBB.Transform != null)
                        {
                            dBBBottom += pBB.Transform.Origin.Z;
                            dBBTop += pBB.Transform.Origin.Z;
                        }

                        // Only Z is needed, so each bound becomes a point on the Z axis and is
                        // mapped into the frame of the inverse transform.
                        XYZ ptBBBottom = new XYZ(0, 0, dBBBottom);
                        XYZ ptBBTop = new XYZ(0, 0, dBBTop);
                        ptBBBottom = transformInv.OfPoint(ptBBBottom);
                        ptBBTop = transformInv.OfPoint(ptBBTop);


                        //only interest in those intersect the z range.
                        if (ptBBBottom.Z < dMaxZ && ptBBTop.Z > dMinZ)
                        {
                            // The return flag is set only here, so true means at least one direct
                            // solid overlapped the range; faces found only in instances leave it
                            // false.
                            bIsWalk = true;
                            FaceArray pFA = pSol.Faces;
                            foreach (Face pFace in pFA)
                            {
                                PlanarFace pF = pFace as PlanarFace;
                                XYZ ptPF = null;
                                if (pF != null)
                                    ptPF = transformInv.OfPoint(pF.Origin);

                                //case 1: the step face.
                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                                {
                                    // The first upward face is kept as a fallback and is replaced
                                    // by any face lying within 0.01 of the target. Example: with
                                    // dStepZ1 = 3.0 and faces at local Z 2.5, 3.0 and 3.5, the
                                    // result is the face at 3.0. If none are near, it stays the
                                    // face at 2.5.
                                    if (null == pStepFace1 || Math.Abs(ptPF.Z - dStepZ1) < 0.01)
                                        pStepFace1 = pFace;
                                }

                                //case 1: the step face.
                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                                {
                                    if (null == pStepFace2 || Math.Abs(ptPF.Z - dStepZ2) < 0.01)
                                        pStepFace2 = pFace;
                                }

                                //case 2: the minimum front face.
                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(-pTransform.BasisY))
                                {
                                    // The starting value of dFrontY is never compared, because the
                                    // null check takes the first face. Example: front faces at
                                    // local Y 4, -1 and 2 leave the face at -1.
                                    if (null == pStairLateralFace || ptPF.Y < dFrontY)
                                    {
                                        dFrontY = ptPF.Y;
                                        pStairLateralFace = pFace;
                                    }
                                }
                            }
                        }
                    }
                }


                //Instance.
                else if (pGO is GeometryInstance)
                {
                    GeometryInstance pGI = pGO as GeometryInstance;
                    if (pGI != null)
                    {
                        // Symbol geometry is read without applying the instance transform, which
                        // is why this branch compares raw origins and bounds.
                        GeometryElement pGE = pGI.GetSymbolGeometry();

                        if (pGE != null)
                        {
                            foreach (GeometryObject pGGO in pGE)
                            {
                                if (pGGO is Solid)
                                {
                                    Solid pSol = pGGO as Solid;

                                    if (null != pSol)
                                    {
                                        BoundingBoxXYZ pBB = pSol.GetBoundingBox();
                                        double dBBBottom = pBB.Min.Z;
                                        double dBBTop = pBB.Max.Z;

                                        //Instance must add offset.
                                        if (pBB.Transform != null)
                                        {
                                            dBBBottom += pBB.Transform.Origin.Z;
                                            dBBTop += pBB.Transform.Origin.Z;
                                        }

                                        //only interest in those intersect the z range.
                                        if (dBBBottom < dMaxZ && dBBTop > dMinZ)
                                        {
                                            FaceArray pFA = pSol.Faces;
                                            foreach (Face pFace in pFA)
                                            {
                                                PlanarFace pF = pFace as PlanarFace;

                                                //case 1: the step face.
                                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(Top))
                                                {
                                                    // This works the same as the direct-solid case, but
                                                    // it compares the raw origin Z with the converted
                                                    // step height.
                                                    if (null == pStepFace1 || Math.Abs(pF.Origin.Z - dStepZ1) < 0.01)
                                                        pStepFace1 = pFace;
                                                }

                                                //case 1: the step face.
                                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(Top))
                                                {
                                                    if (null == pStepFace2 || Math.Abs(pF.Origin.Z - dStepZ2) < 0.01)
                                                        pStepFace2 = pFace;
                                                }

                                                //case 2: the minimum front face.
                                                if (null != pF && pF.FaceNormal.IsAlmostEqualTo(Front))
                                                {
                                                    // pPF tracks only faces from instances. The first
                                                    // front face found here therefore replaces any
                                                    // lateral face already chosen from a direct solid.
                                                    if (null == pPF|| pF.Origin.Y < pPF.Origin.Y)
                                                    {
                                                        pPF = pF;
                                                        pStairLateralFace = pFace;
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
            
            // The faces may already be set even when this is false, if they came only from
            // instance geometry.
            return bIsWalk;
        }
    }
}

/*
 * Builds parts of a precast layout plan and places wall purlins in the Revit model. Plan views are
 * deleted by name, and the transaction held in TGsGlobal.States is committed and restarted around
 * any change of the active view. The most common slab-top height on a level is found by counting
 * rounded millimetre heights. Precast members are tagged at their plan bounding-box centres, and
 * the tag type is then changed in one pass. Beams from a linked model cut openings in the parallel
 * non-structural walls they sit in, and FormPurlinForInterval walks the column-to-column intervals
 * along one wall line, calling FormABeam for purlins and knee braces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 构件局部偏移(米)换算为模型长度(英尺), 只缩放不平移
        /// </summary>
        public void UserPAToFormElePosDouble(float x, float y, float z, ref double dx, ref double dy, ref double dz)
        {
            // Each component is multiplied by the same factor m_fScaler with no offset added, so
            // (0,0,0) maps to (0,0,0) and the result is a relative displacement, not a placed
            // position.
            dx = x * m_fScaler;
            dy = y * m_fScaler;
            dz = z * m_fScaler;
        }

        /// <summary>
        /// 删除所有同名视图, 当前视图不能删, 先切到别的视图
        /// </summary>
        public void DeleteOldPlanView(string sName)
        {
            Document pdoc = m_activeUIDocument.Document;
            // ToList collects the matching views before any Delete call, so deleting elements does
            // not disturb the enumeration. Templates are excluded, so a view template with the
            // same name is kept.
            foreach (View pOld in new FilteredElementCollector(pdoc).OfClass(typeof(View)).Cast<View>().Where(v => !v.IsTemplate && v.Name == sName).ToList())
            {
                if (pdoc.ActiveView.Id == pOld.Id)
                {
                    // Any non-template plan view with a different name can take over. When none
                    // exists, the active view is skipped and survives, so the method can finish
                    // with one view of that name left.
                    View pOther = new FilteredElementCollector(pdoc).OfClass(typeof(ViewPlan)).Cast<View>().FirstOrDefault(v => !v.IsTemplate && v.Name != sName);
                    if (pOther == null)
                        continue;
                    // The active view is changed outside a transaction. The current one is
                    // committed under its recorded name and a new one is started with that name,
                    // which also commits every deletion made earlier in this loop.
                    string sTrans = TGsGlobal.States.m_ptransAction.GetName();
                    TGsGlobal.States.m_ptransAction.Commit();
                    m_activeUIDocument.ActiveView = pOther;
                    TGsGlobal.States.Start(sTrans, false);
                }
                pdoc.Delete(pOld.Id);
            }
        }

        /// <summary>
        /// 本层叠合底板顶面相对楼层的高度(米), 取出现次数最多者, 次数相同取高者; 没有叠合底板时 refTop 不变
        /// </summary>
        public void GetMostPrecastSlabH(FilteredElementCollector collectorPrecast, Level pLevel, ref float refTop)
        {
            float fLevelZ = 0;
            // The level elevation and each slab top both go through DeviceToUser, so their
            // difference is in the same unit, and the ×1000 rounding below turns it into integer
            // keys.
            DeviceToUser(ref fLevelZ, pLevel.Elevation);
            Dictionary<int, int> pCounts = new Dictionary<int, int>();      //毫米高度 -> 个数
            foreach (FamilyInstance pFi in collectorPrecast.OfType<FamilyInstance>())
            {
                if (!pFi.Symbol.Family.Name.Contains("叠合底板") || pFi.LevelId != pLevel.Id)
                    continue;
                BoundingBoxXYZ pBox = pFi.get_BoundingBox(null);
                if (pBox == null)
                    continue;
                float fTop = 0;
                DeviceToUser(ref fTop, pBox.Max.Z);
                // Rounding to whole thousandths groups tops that differ only by float noise. Tops
                // 0.1302 and 0.1298 above the level both become key 130.
                int iH = (int)Math.Round((fTop - fLevelZ) * 1000);
                pCounts[iH] = pCounts.TryGetValue(iH, out int n) ? n + 1 : 1;
            }
            // The highest count wins, and on a tie the higher key wins. Counts {130:3, 150:3,
            // 120:1} select 150, so refTop becomes 0.15. An empty dictionary leaves the caller's
            // value.
            if (pCounts.Count > 0)
                refTop = 0.001f * pCounts.OrderByDescending(kv => kv.Value).ThenByDescending(kv => kv.Key).First().Key;
        }

        /// <summary>
        /// 布置图上标注预制构件编号: 本层叠合底板, 下层预制墙、柱、梁; 标记用途 700, 再统一换成 GS-预制构件编号
        /// </summary>
        public void AddPrecastMemberTag(FilteredElementCollector collectorPrecast, View pView, Level pCurrentViewLevel, Level pDownLevel)
        {
            TLinkedList<Element> pPrecasts;
            GetPrecastFromCollector(collectorPrecast, out pPrecasts);
            foreach (Element pEle in pPrecasts)
            {
                // The cast is unchecked, so every element that GetPrecastFromCollector returns
                // must be a FamilyInstance.
                FamilyInstance pFi = (FamilyInstance)pEle;
                string sFamily = pFi.Symbol.Family.Name;
                // Slabs are tagged only on the view's own level, and walls, columns and beams only
                // on the level below. With pDownLevel null, only slabs qualify.
                bool bTag = (sFamily.Contains("叠合底板") && pFi.LevelId == pCurrentViewLevel.Id)
                    || (pDownLevel != null && pFi.LevelId == pDownLevel.Id
                        && (sFamily.Contains("预制墙") || sFamily.Contains("预制柱") || sFamily.Contains("预制梁")));
                // The bounding box is fetched only for elements to tag, so the single null test
                // below skips both untagged elements and elements without a box.
                BoundingBoxXYZ pBox = bTag ? pFi.get_BoundingBox(null) : null;
                if (pBox == null)
                    continue;
                float fx = 0, fy = 0;
                // The tag point is the plan centre of the bounding box. Z is not used.
                DeviceToUser(ref fx, ref fy, 0.5 * (pBox.Min.X + pBox.Max.X), 0.5 * (pBox.Min.Y + pBox.Max.Y));
                AddATag(pFi, pView, fx, fy, 700);
            }
            // This runs once, after the loop, so it sees every tag the loop placed.
            ChangePrecastTagTypeAndAngle(pView);
        }

        /// <summary>
        /// 链接模型中的梁落在建筑墙(非结构墙)轴线上时, 在墙上按梁的长度和高度开洞
        /// </summary>
        public void CutArchWallForLinkBeam(Document linkDoc, FilteredElementCollector collectorBeam, FilteredElementCollector collectorwall)
        {
            Document doc = m_activeUIDocument.Document;
            // The first link instance whose document is linkDoc supplies the link-to-host
            // transform. Without one, the beam coordinates are used unchanged.
            RevitLinkInstance pLink = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>()
                .FirstOrDefault(l => l.GetLinkDocument() == linkDoc);
            Transform pTrans = (pLink != null) ? pLink.GetTransform() : Transform.Identity;
            // A wall counts as non-structural when its structural flag is absent or 0. Only
            // straight location lines are kept, so the casts in the inner loop always succeed.
            List<Wall> pWalls = collectorwall.OfType<Wall>().Where(w =>
            {
                Parameter p = w.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
                return (p == null || p.AsInteger() == 0) && w.Location is LocationCurve lc && lc.Curve is Line;
            }).ToList();
            foreach (FamilyInstance pBeam in collectorBeam.OfType<FamilyInstance>())
            {
                LocationCurve pBeamLoc = pBeam.Location as LocationCurve;
                BoundingBoxXYZ pBeamBox = pBeam.get_BoundingBox(null);
                if (pBeamLoc == null || !(pBeamLoc.Curve is Line) || pBeamBox == null)
                    continue;
                // Beam end points and the Z of the transformed box corners are in host
                // coordinates. Wall data is read as is, so the walls must come from the host
                // document.
                XYZ b1 = pTrans.OfPoint(pBeamLoc.Curve.GetEndPoint(0)), b2 = pTrans.OfPoint(pBeamLoc.Curve.GetEndPoint(1));
                double dBeamBottom = pTrans.OfPoint(pBeamBox.Min).Z, dBeamTop = pTrans.OfPoint(pBeamBox.Max).Z;
                foreach (Wall pWall in pWalls)
                {
                    Line pLine = (Line)((LocationCurve)pWall.Location).Curve;
                    BoundingBoxXYZ pWallBox = pWall.get_BoundingBox(null);
                    XYZ w0 = pLine.GetEndPoint(0), dir = pLine.Direction;
                    XYZ bDir = (b2 - b1).Normalize();
                    // The plan cross product of two unit directions is the sine of the angle
                    // between them. Above 0.01 (about 0.57 degrees) the beam is taken as not
                    // parallel. Opposite directions pass, because the sign is dropped.
                    if (pWallBox == null || Math.Abs(dir.X * bDir.Y - dir.Y * bDir.X) > 0.01)
                        continue;       //不平行
                    // 梁端到墙轴线的平面距离须在半墙厚内
                    double dDist = Math.Abs(-(b1.X - w0.X) * dir.Y + (b1.Y - w0.Y) * dir.X);
                    // Only the first beam end is measured, since with the lines parallel the
                    // second end lies at nearly the same distance. The 0.001 margin keeps a beam
                    // whose axis lies exactly on the wall face.
                    if (dDist > 0.5 * pWall.Width + 0.001)
                        continue;
                    // t1 and t2 project the beam ends onto the wall axis from its start point, and
                    // clamping to 0..Length keeps the cut on the wall. A wall 20 long with
                    // projections 15 and 25 gets a cut from 15 to 20.
                    double t1 = (b1.X - w0.X) * dir.X + (b1.Y - w0.Y) * dir.Y, t2 = (b2.X - w0.X) * dir.X + (b2.Y - w0.Y) * dir.Y;
                    double tMin = Math.Max(Math.Min(t1, t2), 0), tMax = Math.Min(Math.Max(t1, t2), pLine.Length);
                    // The vertical range is the overlap of the beam and wall boxes. A run or
                    // height under 0.01 means the beam only touches the wall, and no opening is
                    // made.
                    double zMin = Math.Max(dBeamBottom, pWallBox.Min.Z), zMax = Math.Min(dBeamTop, pWallBox.Max.Z);
                    if (tMax - tMin < 0.01 || zMax - zMin < 0.01)
                        continue;
                    XYZ p1 = new XYZ(w0.X + tMin * dir.X, w0.Y + tMin * dir.Y, zMin);
                    XYZ p2 = new XYZ(w0.X + tMax * dir.X, w0.Y + tMax * dir.Y, zMax);
                    // p1 and p2 are opposite corners of the rectangle, both on the wall axis.
                    doc.Create.NewOpening(pWall, p1, p2);
                }
            }
        }

        /// <summary>
        /// 左柱、排好序的门窗柱、右柱之间逐段布置墙檩及斜撑. 两门窗柱之间(成对的洞口)不布置洞口高度范围内的墙檩, 洞顶及窗台(高于柱底时)各布一道;
        /// 墙端外伸 fLeftOutDist/fRightOutDist, 其余端部缩进 fLeftShortDist/fRightShortDist.
        /// </summary>
        public void FormPurlinForInterval(Level pUpLevel, float x, float y, float fAn, float fOffset, bool bLeftRight, bool bLeftEnd, bool bRightEnd,
                                          TCoord3D TLeftBottom, TCoord3D TLeftTop, TCoord3D TRightBottom, TCoord3D TRightTop,
                                          int iDoorWinColNum, FamilyInstance[] DoorWinCol, FilteredElementCollector supportCliector, FilteredElementCollector collectorCol,
                                          CSetWallPurlinParam cSetWallPurlinParam, CSetKneeBracingParam cSetKneeBracingParam, FamilyInstance pLeftCol, FamilyInstance pRightCol)
        {
            // fAn is in degrees. (fCos, fSin) is the wall direction, and the pPos values below are
            // distances along it from (x, y).
            float fCos = (float)Math.Cos(fAn / 180.0 * Math.PI), fSin = (float)Math.Sin(fAn / 180.0 * Math.PI);
            // 区段端点沿墙线的相对坐标, 以及门窗柱的底顶标高
            List<float> pPos = new List<float>(), pBottom = new List<float>(), pTop = new List<float>();
            // pPos, pBottom and pTop stay index-aligned. Index 0 is the left column, then each
            // usable door or window column in array order, then the right column, so interval i
            // lies between entries i and i+1.
            pPos.Add((TLeftBottom.x - x) * fCos + (TLeftBottom.y - y) * fSin);
            pBottom.Add(TLeftBottom.z); pTop.Add(TLeftTop.z);
            XYZ TStart = XYZ.Zero, TEnd = XYZ.Zero;
            for (int i = 0; i < iDoorWinColNum; i++)
            {
                // A null column, or one whose ends cannot be read, adds no entry, which shifts the
                // odd/even pairing used for openings below.
                if (DoorWinCol[i] == null || !GetColTwoEnds(DoorWinCol[i], ref TStart, ref TEnd))
                    continue;
                float x0 = 0, y0 = 0, z0 = 0, z1 = 0;
                DeviceToUser(ref x0, ref y0, TStart.X, TStart.Y);
                DeviceToUser(ref z0, Math.Min(TStart.Z, TEnd.Z));
                DeviceToUser(ref z1, Math.Max(TStart.Z, TEnd.Z));
                pPos.Add((x0 - x) * fCos + (y0 - y) * fSin);
                pBottom.Add(z0); pTop.Add(z1);
            }
            pPos.Add((TRightBottom.x - x) * fCos + (TRightBottom.y - y) * fSin);
            pBottom.Add(TRightBottom.z); pTop.Add(TRightTop.z);

            // 看到的左右与实际相反时, 左右端的外伸与缩进参数对调
            float fLeftOut = bLeftRight ? cSetWallPurlinParam.fRightOutDist : cSetWallPurlinParam.fLeftOutDist;
            float fRightOut = bLeftRight ? cSetWallPurlinParam.fLeftOutDist : cSetWallPurlinParam.fRightOutDist;
            float fLeftShort = bLeftRight ? cSetWallPurlinParam.fRightShortDist : cSetWallPurlinParam.fLeftShortDist;
            float fRightShort = bLeftRight ? cSetWallPurlinParam.fLeftShortDist : cSetWallPurlinParam.fRightShortDist;
            // Purlins start from the lower of the two end-column bottoms and stop at the lower of
            // their tops.
            float fBaseZ = Math.Min(TLeftBottom.z, TRightBottom.z), fTopZ = Math.Min(TLeftTop.z, TRightTop.z);
            // (−sin, cos) is the wall direction turned 90 degrees to the left, so every purlin and
            // brace is moved sideways by fOffset.
            float fOx = -fOffset * fSin, fOy = fOffset * fCos;      //左法向偏移
            // iLast is the index of the last interval. With two door or window columns there are
            // four positions and intervals 0 to 2, and only 1 is an opening. With four columns the
            // intervals run 0 to 4, the openings are 1 and 3, and 2 is the wall between them.
            int iLast = pPos.Count - 2;
            for (int i = 0; i <= iLast; i++)
            {
                float xs = pPos[i], xe = pPos[i + 1];
                float fShort1 = fLeftShort, fShort2 = fRightShort;
                // Only the outer end of the first and last interval is extended, and that end is
                // then not shortened. Inner ends always keep the shortening.
                if (i == 0 && bLeftEnd && cSetWallPurlinParam.bSetEndWallPurlinOut) { xs -= fLeftOut; fShort1 = 0; }
                if (i == iLast && bRightEnd && cSetWallPurlinParam.bSetEndWallPurlinOut) { xe += fRightOut; fShort2 = 0; }
                // 门窗柱按左右成对, 第1、2根之间为洞口
                bool bOpening = i > 0 && i < iLast && (i % 2) == 1;
                float fLastZ = fBaseZ, fPrevZ = fBaseZ, z = fBaseZ;
                List<float> pZ = new List<float>();
                // Heights add up from fBaseZ, so base 0 with intervals 1.2, 1.5, 1.5 gives 1.2,
                // 2.7 and 4.2.
                foreach (double dInterval in cSetWallPurlinParam.dWallPurlinIntervals)
                    pZ.Add(z += (float)dInterval);
                if (bOpening)
                {
                    // For a column from 0.9 to 2.1, the height 1.2 falls inside and is dropped,
                    // then 2.1 and 0.9 are added and sorted to 0.9, 2.1, 2.7, 4.2. The sill line
                    // is skipped when it is at the base.
                    pZ.RemoveAll(h => h > pBottom[i] - 0.001f && h < pTop[i] + 0.001f);
                    pZ.Add(pTop[i]);
                    if (pBottom[i] > fBaseZ + 0.001f)
                        pZ.Add(pBottom[i]);
                    // Sorting is needed because the loop below stops at the first height above
                    // fTopZ.
                    pZ.Sort();
                }
                foreach (float zz in pZ)
                {
                    z = zz;
                    if (z > fTopZ + 0.001f)
                        break;
                    FormABeam(new TCoord3D(x + xs * fCos + fOx, y + xs * fSin + fOy, z), new TCoord3D(x + xe * fCos + fOx, y + xe * fSin + fOy, z),
                              270f, pUpLevel, cSetWallPurlinParam.sWallPurlinSectLibName, cSetWallPurlinParam.sWallPurlinSectName, collectorCol, fShort1, fShort2, 2);
                    // fPrevZ and fLastZ track the two highest purlins placed. With only one
                    // placed, fPrevZ stays at fBaseZ.
                    fPrevZ = fLastZ;
                    fLastZ = z;
                }
                // 斜撑: 最上两道墙檩之间, 从区段两端柱斜向顶檩; 45度时水平长度等于竖向高差
                float fH = fLastZ - fPrevZ;
                // No brace is made when bracing is off, when no purlin was placed (fH is 0), or
                // when the interval is an opening.
                if (!cSetKneeBracingParam.bSetKneeBracing || fH < 0.01f || bOpening)
                    continue;
                // The horizontal run is capped at half the interval so the two braces cannot
                // cross. fH 1.5 over an interval of 4 gives 1.5 at 45 degrees and 0.75 otherwise.
                // Over an interval of 2, 45 degrees is capped to 1.0.
                float fL = Math.Min(cSetKneeBracingParam.bFor45 ? fH : 0.5f * fH, 0.5f * (pPos[i + 1] - pPos[i]));
                // Braces start at the unextended column positions and run inward, +1 from the left
                // end and −1 from the right.
                float[] pEnds = { pPos[i], pPos[i + 1] };
                float[] pDirs = { 1f, -1f };
                for (int j = 0; j < 2; j++)
                {
                    float xa = pEnds[j], xb = pEnds[j] + pDirs[j] * fL;
                    FormABeam(new TCoord3D(x + xa * fCos + fOx, y + xa * fSin + fOy, fPrevZ), new TCoord3D(x + xb * fCos + fOx, y + xb * fSin + fOy, fLastZ),
                              270f, pUpLevel, cSetKneeBracingParam.sKneeBracingSectLibName, cSetKneeBracingParam.sKneeBracingSectName, collectorCol, 0f, 0f, 2);
                }
            }
        }
    }
}

/*
 * Holds TGraphGroup's helpers for editing and drawing Revit elements kept in its wall, beam,
 * column and slab linked lists. These helpers copy one level's walls onto new base and top levels,
 * reassign family, wall or floor types for graphs picked by rectangle or by selection, hide tags,
 * and draw local coordinate axes as model lines. The axis path runs from the start/end/angle
 * Draw3DCoord, through GetLineBarLoc2GlobTransMatrix, to the point-based Draw3DCoord, which builds
 * sketch planes and calls FormAModelLine. Each axis line is stamped with a use type, so
 * DelModelLine can later delete the lines by that type. Methods that create, modify or delete
 * elements start no Revit transaction, so the caller must hold one open.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Copies every wall in the wall list whose level id equals pFromCurrentViewLevel, then
        /// constrains each copy between pDownLevel as base and pCurrentViewLevel as top. Returns
        /// true as soon as at least one wall matched, even if every copy is later deleted. Returns
        /// false when the list is empty or no wall matched.
        /// </summary>
        public bool LayerCopyWall(Level pFromDownLevel,Level pFromCurrentViewLevel, Level pDownLevel, Level pCurrentViewLevel)
        {
            bool bSuccess = false;
            if ((m_pWallHead != null) && (m_pWallHead.First != null))
            {
                TLinkedList<ElementId> m_eIdList = new TLinkedList<ElementId>();
                ICollection<ElementId> NewIDList;
                TLinkedListNode<TGraph> pOldPos = null;
                
                pOldPos = m_pWallHead.First;
                do
                {
                    Level e_level;
                    // A graph whose element has no level is skipped, so it is never copied.
                    e_level = pOldPos.Value.GetEleLevel();
                    if (e_level != null && e_level.Id == pFromCurrentViewLevel.Id)
                    {
                        m_eIdList.AddLast(pOldPos.Value.m_ele.Id);
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);

                if(m_eIdList.Count>0)
                {
                    XYZ NewXYZ = new XYZ(0, 1000, 0);
                    XYZ NegXYZ = new XYZ(0, -1000, 0);
                    // Copies are placed 1000 units along +Y, and after their constraints are set
                    // the kept ones are moved by the opposite vector, so their net Y shift is
                    // zero. Example: a source wall at y = 5 gives a copy at y = 1005 that returns
                    // to y = 5.
                    NewIDList = ElementTransformUtils.CopyElements(m_activeUIDocument.Document, m_eIdList, NewXYZ);
                    List<ElementId> keptIdList = new List<ElementId>();
                    bSuccess = true;
                    foreach (ElementId eleId in NewIDList)
                    {
                        Element ele = m_activeUIDocument.Document.GetElement(eleId);
                        // WALL_BASE_CONSTRAINT is the base level and WALL_HEIGHT_TYPE the top
                        // constraint level; both are set with level ids.
                        Parameter pP_base = ele.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                        Parameter pP_TOP = ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                        if (pP_base != null && pP_TOP != null)
                        {
                            pP_TOP.Set(pCurrentViewLevel.Id);
                            pP_base.Set(pDownLevel.Id);
                            keptIdList.Add(eleId);
                        }
                        else
                        {
                            // A copy that lacks either constraint parameter is deleted, and its id
                            // is left out of the move below.
                            m_activeUIDocument.Document.Delete(eleId);
                        }
                    }
                    // Nothing is moved when every copy was deleted.
                    if (keptIdList.Count > 0)
                    {
                        ElementTransformUtils.MoveElements(m_activeUIDocument.Document, keptIdList, NegXYZ);
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Reassigns familySymbol to every beam graph on uplevel that passes InRect for the
        /// rectangle (x1,y1)-(x2,y2). bRectCross is handed to InRect unchanged. The direct cast
        /// throws if a beam's element is not a FamilyInstance, while a null element casts to null
        /// and is skipped.
        /// </summary>
        public void RectModBeam(float x1,float y1,float x2,float y2, bool bRectCross, Level uplevel, FamilySymbol familySymbol)
        {
            if((m_pBeamHead != null) && (m_pBeamHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pBeamHead.First;
                do
                {
                    if(pOldPos.Value.IsLayerGraph(uplevel)&&pOldPos.Value.InRect(x1,y1,x2,y2,bRectCross))
                    {
                        FamilyInstance familyIns = (FamilyInstance)pOldPos.Value.m_ele;
                        if (familyIns != null)
                        {
                            familyIns.Symbol = familySymbol;
                        }
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Applies familySymbol to each selected element that GetBeamNodeForEle maps to a beam
        /// graph; elements with no node are ignored. iEleNum counts matched nodes, and the message
        /// box reports that count only when it is above zero, so an empty or fully unmatched
        /// selection shows nothing.
        /// </summary>
        public void ModBeamForElement(System.Collections.Generic.IList<Element> eList, FamilySymbol familySymbol)
        {
            if (eList.Count <= 0)
            {
                return ;
            }
            TLinkedListNode<TGraph> pgraphNode;
            int iEleNum = 0;
            foreach (Element ele in eList)
            {
                pgraphNode = GetBeamNodeForEle(ele);
                if (pgraphNode != null)
                {
                    FamilyInstance familyIns = (FamilyInstance)pgraphNode.Value.m_ele;
                    if (familyIns != null)
                    {
                        familyIns.Symbol = familySymbol;
                    }
                    iEleNum++;
               }
            }
            if(iEleNum>0)
            {
                System.Windows.Forms.MessageBox.Show(iEleNum.ToString()+ "根梁修改了截面！");
            }
        }

        /// <summary>
        /// Column counterpart of RectModBeam, with the same level and rectangle filter applied to
        /// the column list and the same cast rules.
        /// </summary>
        public void RectModCol(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, FamilySymbol familySymbol)
        {
            if ((m_pColHead != null) && (m_pColHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pColHead.First;
                do
                {
                    if (pOldPos.Value.IsLayerGraph(uplevel) && pOldPos.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        FamilyInstance familyIns = (FamilyInstance)pOldPos.Value.m_ele;
                        if (familyIns != null)
                        {
                            familyIns.Symbol = familySymbol;
                        }
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Column counterpart of ModBeamForElement: it matches through GetColNodeForEle and reports
        /// its own count message.
        /// </summary>
        public void ModColForElement(System.Collections.Generic.IList<Element> eList, FamilySymbol familySymbol)
        {
            if (eList.Count <= 0)
            {
                return ;
            }
            TLinkedListNode<TGraph> pgraphNode;
            int iEleNum = 0;
            foreach (Element ele in eList)
            {
                pgraphNode = GetColNodeForEle(ele);
                if (pgraphNode != null)
                {
                    FamilyInstance familyIns = (FamilyInstance)pgraphNode.Value.m_ele;
                    if (familyIns != null)
                    {
                        familyIns.Symbol = familySymbol;
                    }
                    iEleNum++;
                }
            }
            if (iEleNum > 0)
            {
                System.Windows.Forms.MessageBox.Show(iEleNum.ToString() + "根柱修改了截面！");
            }
        }

    /// <summary>
    /// Wall counterpart of RectModBeam, assigning pWallType through Wall.WallType instead of a
    /// family symbol.
    /// </summary>
    public void RectModWall(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, WallType pWallType)
        {
            if ((m_pWallHead != null) && (m_pWallHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pWallHead.First;
                do
                {
                    if (pOldPos.Value.IsLayerGraph(uplevel) && pOldPos.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        Wall wall = pOldPos.Value.m_ele as Wall;
                        wall.WallType=(pWallType);
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Wall counterpart of ModBeamForElement: it matches through GetWallNodeForEle and applies
        /// the type through Wall.WallType.
        /// </summary>
        public void ModWallForElement(System.Collections.Generic.IList<Element> eList, WallType pWallType)
        {
            if (eList.Count <= 0)
            {
                return ;
            }
            TLinkedListNode<TGraph> pgraphNode;
            int iEleNum = 0;
            foreach (Element ele in eList)
            {
                pgraphNode = GetWallNodeForEle(ele);
                if (pgraphNode != null)
                {
                    Wall wall = pgraphNode.Value.m_ele as Wall;
                    wall.WallType=(pWallType);
                    iEleNum++;
                }
            }
            if (iEleNum > 0)
            {
                System.Windows.Forms.MessageBox.Show(iEleNum.ToString() + "片墙修改了截面！");
            }
        }

        /// <summary>
        /// Slab counterpart of RectModWall, assigning pFloorType through Floor.FloorType to each
        /// slab graph on uplevel inside the rectangle.
        /// </summary>
        public void RectModSlab(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, FloorType pFloorType)
        {
            if ((m_pSlabHead != null) && (m_pSlabHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pSlabHead.First;
                do
                {
                    if (pOldPos.Value.IsLayerGraph(uplevel) && pOldPos.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        Floor floor = pOldPos.Value.m_ele as Floor;
                        floor.FloorType=(pFloorType);
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Hides, in pView only, every IndependentTag in the document whose GetEleUseType value is
        /// non-zero. Tags owned by other views are left alone. A null pView collects nothing, so
        /// HideElements is not reached. The document is read through the global GraphGroup rather
        /// than through this instance.
        /// </summary>
        public void HideAllTag(View pView)
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector Families = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                Families.OfClass(typeof(IndependentTag));
                System.Collections.Generic.IList<Element> eList = Families.ToElements();
                TLinkedList<ElementId> tagIDList = new TLinkedList<ElementId>();
                foreach (Element ele in eList)
                {
                    if (TGsGlobal.States.GraphGroup.GetEleUseType(ele) != 0)
                    {
                        IndependentTag tag = (IndependentTag)ele;
                        if (pView != null && pView.Id == tag.OwnerViewId)
                        {tagIDList.AddLast(tag.Id);
                        }
                    }
                }
                if (tagIDList.Count > 0)
                {
                    pView.HideElements(tagIDList);
                }
                if (tagIDList != null)
                {
                    tagIDList.Clear();
                    tagIDList = null;
                }
            }
        }
        /// <summary>
        /// Draws the local axes of a bar from (xx1,yy1,zz1) to (xx2,yy2,zz2) by working out two
        /// axis points and handing them to the ten-argument Draw3DCoord. fAngle is in degrees. bCol
        /// selects the column form of both the matrix and the axis points.
        /// </summary>
        public void Draw3DCoord(float xx1, float yy1, float zz1, float xx2, float yy2, float zz2, float fAngle, int iUserType, bool bCol)
        {
            float fa = 0.4f, fb, fc, fd;
            // Start and end share X and Y, so the bar is vertical and the axes are built directly
            // in the XY plane, rotated by fAngle. Example: fAngle = 90 gives fc ≈ 0 and fd = 0.4,
            // so the points are (x, y+0.4) and (x-0.4, y), both at zz1.
            if (System.Math.Abs(xx1 - xx2) < 0.01 && System.Math.Abs(yy1 - yy2) < 0.01)
            {
                fb = fAngle * (float)3.1415926 / 180;
                fc = fa * (float)System.Math.Cos(fb);
                fd = fa * (float)System.Math.Sin(fb);
                this.Draw3DCoord(xx1, yy1, zz1, xx1 + fc, yy1 + fd, zz1, xx1 - fd, yy1 + fc, zz1, iUserType);
                return;
            }
            CMatrix Zero1 = new CMatrix(1, 3);
            CMatrix Zero2 = new CMatrix(1, 3);
            CMatrix TransMatrix = new CMatrix(3, 3);
            CMatrix TransMatrixInv = null;
            //求转换矩阵						
            GetLineBarLoc2GlobTransMatrix(
            xx1,//	解析力起始点坐标	(in )
            yy1,
            zz1,
            xx2,//	解析力终止点坐标	(in )
            yy2,
            zz2,
            fAngle,
            ref  TransMatrix,
            bCol
            );
            // The rows of TransMatrix are the local axes in global terms. With orthonormal rows
            // the transpose is the inverse: a global row vector times TransMatrixInv gives local
            // coordinates, and a local vector times TransMatrix gives global ones.
            TransMatrixInv = CMatrix.transpose(TransMatrix);
            Zero1[0, 0] = xx1;
            Zero1[0, 1] = yy1;
            Zero1[0, 2] = zz1;
            // Zero1 now holds the start point in local coordinates.
            Zero1 = Zero1 * TransMatrixInv;
            // Zero2 takes a copy of the local start point, so the edit to Zero1 below is not seen
            // through Zero2 in the column branch.
            Zero2[0, 0] = Zero1[0, 0];
            Zero2[0, 1] = Zero1[0, 1];
            Zero2[0, 2] = Zero1[0, 2];
            Zero1[0, 0] = Zero1[0, 0];
            // Adding fa to local Y and mapping back gives start + 0.4 × row 1 of TransMatrix.
            // Example: a horizontal beam along +X from the origin has row 1 = (0,1,0), giving
            // (0,0.4,0).
            Zero1[0, 1] = Zero1[0, 1] + fa;
            Zero1[0, 2] = Zero1[0, 2];
            Zero1 = Zero1 * TransMatrix;
            // For a beam, the real end point serves as the first axis point; the ten-argument
            // overload scales it down to axis length.
            if (!bCol)
            {
                this.Draw3DCoord(xx1, yy1, zz1, xx2, yy2, zz2, (float)Zero1[0, 0], (float)Zero1[0, 1], (float)Zero1[0, 2], iUserType);
            }
            else
            {
                // For a column, the first axis point is start + 0.4 × row 0 of TransMatrix. It is
                // found the same way as the local Y point, but with fa added to local X.
                Zero2[0, 0] = Zero2[0, 0] + fa;
                Zero2[0, 1] = Zero2[0, 1];
                Zero2[0, 2] = Zero2[0, 2];
                Zero2 = Zero2 * TransMatrix;
                this.Draw3DCoord(xx1, yy1, zz1, (float)Zero2[0, 0], (float)Zero2[0, 1], (float)Zero2[0, 2], (float)Zero1[0, 0], (float)Zero1[0, 1], (float)Zero1[0, 2], iUserType);
            }
        }
        /// <summary>
        /// Fills cTransMat with a 3×3 matrix whose rows are the bar's local axes in global terms;
        /// fColAngle is in degrees. Entries are written one by one, so cTransMat must already be
        /// 3×3, and any entry a branch leaves unset keeps its previous value. With bCol, the
        /// reference is replaced by a new matrix.
        /// </summary>
        public void GetLineBarLoc2GlobTransMatrix(
        double dX,//X坐标开始点	(in )
        double dY,//Y坐标开始点	(in )
        double dZ,//Z坐标开始点	(in )
        double dX1,//X坐标终止点	(in )
        double dY1,//Y坐标终止点	(in )
        double dZ1,//Z坐标终止点	(in )
        double fColAngle,

        ref CMatrix cTransMat,//三行三列的转换矩阵	(out)
        bool bCol
        )
        {
            double A, B, C, D, E, F, G, H, I;
            double dLength, valuetemp, cosvalueX, sinvalueX;
            double Dcos, Dsin;


            A = dX1 - dX;
            B = dY1 - dY;
            C = dZ1 - dZ;

            if (Math.Abs(A) < 0.01 && Math.Abs(B) < 0.01)
            {	//计算柱局部坐标系转换到整体坐标系矩阵
                //根据单元角度确定局部坐标系与整体坐标系转换矩阵
                fColAngle = fColAngle * 3.1415926535f / 180;
                // Vertical bar: the result is a plain rotation about Z by fColAngle. When C ≤ 0,
                // which includes a zero-length bar, the X, Y and Z rows are all negated.
                sinvalueX = Math.Sin(fColAngle);
                cosvalueX = Math.Cos(fColAngle);
                if (C > (double)0)
                {
                    cTransMat[0, 0] = cosvalueX;
                    cTransMat[0, 1] = sinvalueX;
                    cTransMat[1, 0] = -sinvalueX;
                    cTransMat[1, 1] = cosvalueX;
                    cTransMat[2, 2] = 1.0;
                }
                else
                {
                    cTransMat[0, 0] = -cosvalueX;
                    cTransMat[0, 1] = -sinvalueX;
                    cTransMat[1, 0] = sinvalueX;
                    cTransMat[1, 1] = -cosvalueX;
                    cTransMat[2, 2] = -1.0;
                }
                return;
            }
            else
                if (Math.Abs(C) < 0.01 && Math.Abs(fColAngle) < 0.01)
                {	//梁处于水平面上
                    // Horizontal bar with no rotation: local X is the plan direction normalised in
                    // XY. Example: (0,0,0) to (3,4,0) gives valuetemp = 5 and rows (0.6,0.8,0),
                    // (-0.8,0.6,0), (0,0,1).
                    valuetemp = Math.Sqrt(A * A + B * B);
                    sinvalueX = B / valuetemp;
                    cosvalueX = A / valuetemp;

                    cTransMat[0, 0] = cosvalueX;
                    cTransMat[0, 1] = sinvalueX;
                    cTransMat[1, 0] = -sinvalueX;
                    cTransMat[1, 1] = cosvalueX;
                    cTransMat[2, 2] = 1.0;

                    if (bCol)
                    {	//梁与柱情况还有些不同
                        // Premultiplying by this 0/1 matrix cycles the rows: the result's rows are
                        // the old rows 1, 2 and 0, in that order.
                        CMatrix cMat = new CMatrix(3, 3);
                        cMat[0, 1] = 1.0;
                        cMat[1, 2] = 1.0;
                        cMat[2, 0] = 1.0;
                        cMat = cMat * cTransMat;
                        cTransMat = cMat;
                    }
                }
                else
                {
                    // General case, which includes a horizontal bar with a non-zero angle. Row 0
                    // is the unit bar direction, and rows 1 and 2 are the two unit perpendicular
                    // axes turned about it by fColAngle. Example: (0,0,0) to (3,4,0) at 90 degrees
                    // gives rows (0.6,0.8,0), ≈(0,0,1) and ≈(0.8,-0.6,0).
                    fColAngle = fColAngle * 3.1415926535f / 180;
                    sinvalueX = Math.Sin(fColAngle);
                    cosvalueX = Math.Cos(fColAngle);

                    //计算为归一化值

                    dLength = Math.Sqrt(A * A + B * B + C * C);
                    A = A / dLength;
                    B = B / dLength;
                    C = C / dLength;

                    // This divides by sqrt(1 - C*C), which equals sqrt(A*A + B*B) for the unit
                    // direction; the vertical branch has already taken bars whose raw A and B are
                    // both below 0.01.
                    Dcos = 1.0 / Math.Sqrt(1.0 - C * C);
                    Dsin = -B * Dcos;
                    Dcos = A * Dcos;

                    D = Dsin * cosvalueX - Dcos * C * sinvalueX;
                    E = Dcos * cosvalueX + Dsin * C * sinvalueX;
                    F = (A * Dcos - B * Dsin) * sinvalueX;
                    G = -Dsin * sinvalueX - Dcos * C * cosvalueX;
                    H = -Dcos * sinvalueX + Dsin * C * cosvalueX;
                    I = (A * Dcos - B * Dsin) * cosvalueX;


                    cTransMat[0, 0] = A;
                    cTransMat[0, 1] = B;
                    cTransMat[0, 2] = C;
                    cTransMat[1, 0] = D;
                    cTransMat[1, 1] = E;
                    cTransMat[1, 2] = F;
                    cTransMat[2, 0] = G;
                    cTransMat[2, 1] = H;
                    cTransMat[2, 2] = I;

                    if (bCol)
                    {	//梁与柱情况还有些不同
                        // Same row cycling as in the horizontal branch.
                        CMatrix cMat = new CMatrix(3, 3);
                        cMat[0, 1] = 1.0;
                        cMat[1, 2] = 1.0;
                        cMat[2, 0] = 1.0;
                        cMat = cMat * cTransMat;
                        cTransMat = cMat;
                    }
                }
        }
        /// <summary>
        /// Draws three model lines from the origin (x0,y0,z0): one toward (x1,y1,z1), one toward
        /// (x2,y2,z2), and one along fSize times the vector GetOnlyNormDir returns in t3, t4 and
        /// t5. Returns without drawing if either point lies within 0.001 of the origin. Each line
        /// is tagged with iUserType so DelModelLine(iUserType) can find it.
        /// </summary>
        public void Draw3DCoord(float x0, float y0, float z0, float x1, float y1, float z1, float x2, float y2, float z2, int iUserType)
        {
            float t2, t1, t, fSize = (float)0.4;

            t2 = (float)System.Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0) + (z1 - z0) * (z1 - z0));
            if (Math.Abs(t2) < 0.001) return;
            t1 = (float)System.Math.Sqrt((x2 - x0) * (x2 - x0) + (y2 - y0) * (y2 - y0) + (z2 - z0) * (z2 - z0));
            if (Math.Abs(t1) < 0.001) return;
            //求另一点坐标 即以零点为起点x、y、z方向延伸1 个单位长的一点。
            t = 1.0f / t2;
            x1 = x0 + (x1 - x0) * t;
            y1 = y0 + (y1 - y0) * t;
            z1 = z0 + (z1 - z0) * t;
            // 求第三点
            t = 1.0f / t1;
            x2 = x0 + (x2 - x0) * t;
            y2 = y0 + (y2 - y0) * t;
            z2 = z0 + (z2 - z0) * t;
            float t3 = 0, t4 = 0, t5 = 0;
            TGsGlobal.GetOnlyNormDir(x0, y0, z0, x1, y1, z1, x2, y2, z2, ref t3, ref t4, ref t5);

            double sx1 = 0.0;
            double sy1 = 0.0;

            double sx3 = 0.0;
            double sy3 = 0.0;

            double sx5 = 0.0;
            double sy5 = 0.0;
            double sx2 = 0.0;
            double sy2 = 0.0;
            double sz1 = 0.0;
            double sz2 = 0.0;
            double sz3 = 0.0;
            // The planes are built from device coordinates, while the lines below are passed in
            // user coordinates because FormAModelLine converts them itself.
            UserToDevice(x1, y1, ref sx1, ref sy1);
            UserToDevice(z1, ref sz1);
            UserToDevice(x0, y0, ref sx2, ref sy2);
            UserToDevice(z0, ref sz2);
            UserToDevice(t3, t4, ref sx3, ref sy3);
            UserToDevice(t5, ref sz3);

            XYZ ptOrigin = new XYZ(sx2, sy2, sz2);
            XYZ vDirfirst = new XYZ(sx3, sy3, sz3);
            // The first plane takes the GetOnlyNormDir vector as its normal and carries the first
            // two lines. The second plane's normal points from p1 to the origin, and it carries
            // the third line.
            Plane pPlaneFirst = Plane.CreateByNormalAndOrigin(vDirfirst, ptOrigin);
            SketchPlane pSketchFirst = SketchPlane.Create(m_commandData.Application.ActiveUIDocument.Document, pPlaneFirst);

            XYZ vDirSecond = new XYZ(sx2 - sx1, sy2 - sy1, sz2 - sz1);
            Plane pPlaneSecond = Plane.CreateByNormalAndOrigin(vDirSecond, ptOrigin);
            SketchPlane pSketchSecond = SketchPlane.Create(m_commandData.Application.ActiveUIDocument.Document, pPlaneSecond);

            // t is 0.4 and the points are already at unit distance, so each point ends 0.4 user
            // units from the origin.
            t = fSize * 1;
            x1 = x0 + (x1 - x0) * t;
            y1 = y0 + (y1 - y0) * t;
            z1 = z0 + (z1 - z0) * t;

            t = fSize * 1;
            x2 = x0 + (x2 - x0) * t;
            y2 = y0 + (y2 - y0) * t;
            z2 = z0 + (z2 - z0) * t;

            //绘制Z方向线
            Autodesk.Revit.DB.ModelLine pModLine = FormAModelLine(x0, y0, z0, x1, y1, z1, pSketchFirst);
            if (pModLine != null)
            {
                TGsGlobal.States.GraphGroup.SetEleUseType(pModLine, iUserType);
            }
            
            //绘制继续画、x方向线，就是Z方向线顺时针再旋转90度
            pModLine = FormAModelLine(x0, y0, z0, x2, y2, z2, pSketchFirst);
            if (pModLine != null)
            {
                TGsGlobal.States.GraphGroup.SetEleUseType(pModLine, iUserType);
            }

            //绘制y方向线
            t3 = x0 + fSize * t3;
            t4 = y0 + fSize * t4;
            t5 = z0 + fSize * t5;
            pModLine = FormAModelLine(x0, y0, z0, t3, t4, t5, pSketchSecond);
            if (pModLine != null)
            {
                TGsGlobal.States.GraphGroup.SetEleUseType(pModLine, iUserType);
            }
        }

        /// <summary>
        /// Converts both user points with UserToDevice and creates a model line on a new sketch
        /// plane through the start point, using GetANormDir of the two points as the normal. A new
        /// SketchPlane element is created on every call. Returns null when the created curve is not
        /// a ModelLine.
        /// </summary>
        public Autodesk.Revit.DB.ModelLine FormAModelLine(float x1, float y1, float z1, float x2, float y2, float z2)
        {
            double sx1 = 0.0;
            double sy1 = 0.0;
            double sx2 = 0.0;
            double sy2 = 0.0;
            double sz1 = 0.0;
            double sz2 = 0.0;
            UserToDevice(x1, y1, ref sx1, ref sy1);
            UserToDevice(z1, ref sz1);
            UserToDevice(x2, y2, ref sx2, ref sy2);
            UserToDevice(z2, ref sz2);
            Plane pPlane;
            SketchPlane pSketch;

            XYZ startPoint = new XYZ(sx1, sy1, sz1);
            XYZ endPoint = new XYZ(sx2, sy2, sz2);
            pPlane = Plane.CreateByNormalAndOrigin(TGsGlobal.GetANormDir(startPoint, endPoint), startPoint);
            pSketch = SketchPlane.Create(m_commandData.Application.ActiveUIDocument.Document, pPlane);
            Line geomLine = Line.CreateBound(startPoint, endPoint);

            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewModelCurve(geomLine, pSketch) as ModelLine;
        }

        /// <summary>
        /// Creates a detail line in pView from user coordinates, including Z, converted with
        /// UserToDevice. A null pView returns null before anything is created.
        /// </summary>
        public Autodesk.Revit.DB.DetailLine FormADetailLine(float x1, float y1, float z1, float x2, float y2, float z2, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }
            double sx1 = 0.0;
            double sy1 = 0.0;
            double sx2 = 0.0;
            double sy2 = 0.0;
            double sz1 = 0.0;
            double sz2 = 0.0;
            UserToDevice(x1, y1, ref sx1, ref sy1);
            UserToDevice(z1, ref sz1);
            UserToDevice(x2, y2, ref sx2, ref sy2);
            UserToDevice(z2, ref sz2);

            XYZ startPoint = new XYZ(sx1, sy1, sz1);
            XYZ endPoint = new XYZ(sx2, sy2, sz2);

            Line geomLine = Line.CreateBound(startPoint, endPoint);

            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, geomLine) as DetailLine;
        }

        /// <summary>
        /// Works like the float overload, but takes plan coordinates as given, without
        /// UserToDevice, and puts both ends at Z = 0.
        /// </summary>
        public Autodesk.Revit.DB.DetailLine FormADetailLine(double dx1, double dy1, double dx2, double dy2, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }

            XYZ startPoint = new XYZ(dx1, dy1, 0);
            XYZ endPoint = new XYZ(dx2, dy2, 0);
            Line geomLine = Line.CreateBound(startPoint, endPoint);
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, geomLine) as DetailLine;
        }
        /// <summary>
        /// Three-dimensional form of the double overload; the coordinates go to Revit unconverted.
        /// </summary>
        public Autodesk.Revit.DB.DetailLine FormADetailLine(double dx1, double dy1, double dz1, double dx2, double dy2, double dz2, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }
            XYZ startPoint = new XYZ(dx1, dy1, dz1);
            XYZ endPoint = new XYZ(dx2, dy2, dz2);

            Line geomLine = Line.CreateBound(startPoint, endPoint);

            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, geomLine) as DetailLine;
        }
        /// <summary>
        /// Creates a detail arc in pView centred at (dx,dy,0) with radius dr, running from dxangle
        /// to dxangle + ddeltangle in radians, measured from global X toward Y. Example: dxangle =
        /// 0 and ddeltangle = π/2 give the quarter arc from +X to +Y. The point named startPoint is
        /// the centre, not an end of the arc.
        /// </summary>
        public Autodesk.Revit.DB.DetailArc FormADetailArc(double dx, double dy, double dr, double dxangle, double ddeltangle, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }
            XYZ startPoint = new XYZ(dx, dy, 0);
            XYZ xAxix = new XYZ(1, 0, 0);
            XYZ yAxix = new XYZ(0, 1, 0);
            Curve cur = Arc.Create(startPoint, dr, dxangle, dxangle + ddeltangle, xAxix, yAxix);
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, cur) as DetailArc;
        }

        /// <summary>
        /// Creates a full circle of radius dr centred at (dx,dy,0), drawn as an ellipse with equal
        /// radii from 0 to 2π.
        /// </summary>
        public Autodesk.Revit.DB.DetailEllipse FormADetailEllipse(double dx, double dy, double dr, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }
            XYZ ori = new XYZ(dx, dy, 0);
            XYZ xAxix = new XYZ(1, 0, 0);
            XYZ yAxix = new XYZ(0, 1, 0);
            Curve cur = Ellipse.CreateCurve(ori, dr, dr, xAxix, yAxix, 0, Math.PI * 2);
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, cur) as DetailEllipse;
        }

        /// <summary>
        /// Creates a full ellipse with semi-axis da along the rotated X axis and db along the
        /// rotated Y axis; fAn is in degrees. Example: fAn = 90 gives xAxix ≈ (0,1,0), so da lies
        /// along global Y.
        /// </summary>
        public Autodesk.Revit.DB.DetailEllipse FormADetailEllipse(double dx, double dy, double da, double db, float fAn, View pView = null)
        {
            if (pView == null)
            {
                return null;
            }
            XYZ center = new XYZ(dx, dy, 0);
            double cosValue = Math.Cos(fAn * Math.PI / 180);
            double sinValue = Math.Sin(fAn * Math.PI / 180);
            XYZ xAxix = new XYZ(cosValue, sinValue, 0);
            XYZ yAxix = new XYZ(-sinValue, cosValue, 0);
            Curve cur = Ellipse.CreateCurve(center, da, db, xAxix, yAxix, 0, Math.PI * 2);
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDetailCurve(pView, cur) as DetailEllipse;
        }

        /// <summary>
        /// Works like the six-argument FormAModelLine, but draws on the supplied sketch plane, so
        /// no new plane is created.
        /// </summary>
        public Autodesk.Revit.DB.ModelLine FormAModelLine(float x1, float y1, float z1, float x2, float y2, float z2, Autodesk.Revit.DB.SketchPlane sketch)
        {

            double sx1 = 0.0;
            double sy1 = 0.0;
            double sx2 = 0.0;
            double sy2 = 0.0;
            double sz1 = 0.0;
            double sz2 = 0.0;

            UserToDevice(x1, y1, ref sx1, ref sy1);
            UserToDevice(z1, ref sz1);
            UserToDevice(x2, y2, ref sx2, ref sy2);
            UserToDevice(z2, ref sz2);

            XYZ startPoint = new XYZ(sx1, sy1, sz1);
            XYZ endPoint = new XYZ(sx2, sy2, sz2);
            Line geomLine = Line.CreateBound(startPoint, endPoint);
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewModelCurve(geomLine, sketch) as ModelLine;
        }
        /// <summary>
        /// Deletes every model line in the document whose use type equals iUserType, such as the
        /// axis lines Draw3DCoord tags. Only elements whose runtime type is exactly ModelLine
        /// qualify, so other curve elements such as detail lines are kept.
        /// </summary>
        public void DelModelLine(int iUserType)
        {
            FilteredElementCollector colFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            colFilter.OfClass(typeof(CurveElement));

            foreach (Element ele in colFilter.ToElements())
            {
                if (ele.GetType() == typeof(ModelLine) && TGsGlobal.States.GraphGroup.GetEleUseType(ele) == iUserType)
                {
                    m_activeUIDocument.Document.Delete(ele.Id);
                }
            }
        }
        /// <summary>
        /// Asks each beam graph to draw its local axes. A null uplevel covers every beam; otherwise
        /// only beams for which IsLayerGraph(uplevel) is true are drawn.
        /// </summary>
        public void DrawAllBeamLocCoord(Level uplevel)
        {
            if ((m_pBeamHead != null) && (m_pBeamHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pBeamHead.First;
                do
                {
                    if (uplevel == null || pOldPos.Value.IsLayerGraph(uplevel))
                    {
                        pOldPos.Value.DrawLocCoord();
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Column form of DrawAllBeamLocCoord, with the same null-level rule.
        /// </summary>
        public void DrawAllColLocCoord(Level uplevel)
        {
            if ((m_pColHead != null) && (m_pColHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pColHead.First;
                do
                {
                    if (uplevel == null || pOldPos.Value.IsLayerGraph(uplevel))
                    {
                        pOldPos.Value.DrawLocCoord();
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Wall form of DrawAllBeamLocCoord, with the same null-level rule.
        /// </summary>
        public void DrawAllWallLocCoord(Level uplevel)
        {
            if ((m_pWallHead != null) && (m_pWallHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pWallHead.First;
                do
                {
                    if (uplevel == null || pOldPos.Value.IsLayerGraph(uplevel))
                    {
                        pOldPos.Value.DrawLocCoord();
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Slab form of DrawAllBeamLocCoord, with the same null-level rule.
        /// </summary>
        public void DrawAllSlabLocCoord(Level uplevel)
        {
            if ((m_pSlabHead != null) && (m_pSlabHead.First != null))
            {
                TLinkedListNode<TGraph> pOldPos;
                pOldPos = m_pSlabHead.First;
                do
                {
                    if (uplevel == null || pOldPos.Value.IsLayerGraph(uplevel))
                    {
                        pOldPos.Value.DrawLocCoord();
                    }
                    pOldPos = pOldPos.Next;
                } while (pOldPos != null);
            }
        }

        /// <summary>
        /// Returns the structural width of the wall's type, or 0.2 when wall is null.
        /// </summary>
        public float GetBFromEle(Autodesk.Revit.DB.Wall wall)
        {
            float fwidth = (float)0.2;
            if (wall != null)
            {
                fwidth= GetBFromEle(wall.WallType);
               }
               return fwidth;
        }


        /// <summary>
        /// Returns the width of the first layer whose function is Structure, converted into user
        /// units by DeviceToUser; later structural layers are ignored. The result stays 0.2 when
        /// the type is null, has no compound structure, or has no structural layer.
        /// </summary>
        public float GetBFromEle(Autodesk.Revit.DB.WallType pWallType)
        {
            float fwidth = (float)0.2;
            if (pWallType != null)
            {
                CompoundStructure cStructure = pWallType.GetCompoundStructure();
                if (cStructure != null)
                {
                    foreach (CompoundStructureLayer cLayer in cStructure.GetLayers())
                    {
                        if (cLayer.Function == Autodesk.Revit.DB.MaterialFunctionAssignment.Structure)
                        {
                            TGsGlobal.States.GraphGroup.DeviceToUser(ref fwidth, cLayer.Width);
                            break;
                        }
                    }
                }
            }
            return fwidth;
        }

    }
}

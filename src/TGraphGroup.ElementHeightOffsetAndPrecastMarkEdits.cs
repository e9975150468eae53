/*
 * Adds height editing, axis-offset moves and tag upkeep to a group whose graph objects sit in
 * linked lists for beams, columns, walls, slabs and general graphs. GetHeigh derives a height at a
 * plan point from one, two or three reference points and rounds it to three decimals. The height
 * and offset edits reach elements in three ways: Single* methods hit-test one element at a point,
 * Rect* methods walk one list and filter by level and rectangle, and *ForElement methods map Revit
 * elements to their nodes. The tag methods load the existing tags of one category once, edit each
 * element, and then add or delete its tag so the list stays in step with the document. The last
 * two methods copy a slab's scheme number and placement direction between the CAD interface and
 * Revit parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;


namespace PrivoNia
{
    public partial class TGraphGroup:TGraph
    {
        //计算墙底标高
        public float GetHeigh(float x, float y, int m_chPointNum, TCoord3D[] cHeighs)
        {

            // otherHeigh is the fallback result: the z of the first point, used for one point and
            // for a plane that cannot be solved for z. cHeighs[0] is read even when m_chPointNum
            // is 0, so cHeighs must hold at least one entry.
            float otherHeigh;
            float[] m_fx = new float[3];
            float[] m_fy = new float[3];
            float[] m_fheigh = new float[3];
            otherHeigh = cHeighs[0].z;
            // The arrays hold three slots, so m_chPointNum must be at most 3 and cHeighs must hold
            // at least that many entries. With 0 points the loop does not run and the result stays
            // otherHeigh.
            for (int i = 0; i < m_chPointNum; i++)
            {
                m_fx[i] = cHeighs[i].x;
                m_fy[i] = cHeighs[i].y;
                m_fheigh[i] = cHeighs[i].z;
            }
            float fturn = otherHeigh;
            // With one point the height is constant and (x, y) is not used.
            if (m_chPointNum == 1)
            {
                fturn = otherHeigh;
            }
            else if (m_chPointNum == 2)
            {
                // Two points closer than 0.1 in both x and y count as the same plan point. No line
                // can be built through them, so the first point's height is used.
                if ((Math.Abs(m_fx[0] - m_fx[1]) < 1 / 10.0) && (Math.Abs(m_fy[0] - m_fy[1]) < 1 / 10.0))  //竖线上两点重合
                {
                    fturn = m_fheigh[0];
                }
                else
                {
                    float x1 = 0.0f;
                    float y1 = 0.0f;
                    // The second line runs through (x, y) along (-(dy), dx), which is
                    // perpendicular to the segment. The crossing written into x1, y1 is therefore
                    // the foot of the perpendicular from the query point.
                    MathFunc_LineCrossPoint:
                    TGsGlobal.LineCrossPoint(m_fx[0], m_fy[0], m_fx[1], m_fy[1], x, y, x-(m_fy[1]-m_fy[0]), y+m_fx[1]-m_fx[0], ref x1, ref y1);
                    // The parameter along the segment is taken from whichever axis has the larger
                    // extent, so the divisor is never the smaller, possibly near-zero, difference.
                    // Example: points (0,0,z=1) and (10,0,z=2) with query (4,3) project to (4,0),
                    // and x is used: 1 + (2-1)*4/10 = 1.4. The result is not clamped, so points
                    // beyond the segment extrapolate.
                    if (Math.Abs(m_fx[1] - m_fx[0]) > Math.Abs(m_fy[1] - m_fy[0]))
                    {
                        fturn = m_fheigh[0] + (m_fheigh[1] - m_fheigh[0]) * (x1 - m_fx[0]) / (m_fx[1] - m_fx[0]);//高度
                    }
                    else
                    {
                        fturn = m_fheigh[0] + (m_fheigh[1] - m_fheigh[0]) * (y1 - m_fy[0]) / (m_fy[1] - m_fy[0]);//高度
                    }
                }
            }
            else if (m_chPointNum == 3)
            {
                // For three points, coincidence is tested pairwise with the same 0.1 tolerance.
                // The 0–2 pair is not tested on its own, so that case falls through to the plane
                // branch.
                if ((Math.Abs(m_fx[0] - m_fx[1]) < 1 / 10.0) && (Math.Abs(m_fy[0] - m_fy[1]) < 1 / 10.0) &&
                     (Math.Abs(m_fx[1] - m_fx[2]) < 1 / 10.0) && (Math.Abs(m_fy[1] - m_fy[2]) < 1 / 10.0))      //三点在竖线上重合
                {
                    fturn = m_fheigh[0];
                }
                else if ((Math.Abs(m_fx[0] - m_fx[1]) < 1 / 10.0) && (Math.Abs(m_fy[0] - m_fy[1]) < 1 / 10.0))  //竖线上两点重合
                {
                    // Points 0 and 1 coincide, so points 2 and 1 define the line and point 2 is
                    // the base of the interpolation.
                    float x1 = 0.0f;
                    float y1 = 0.0f;
                    TGsGlobal.LineCrossPoint(m_fx[2], m_fy[2], m_fx[1], m_fy[1], x, y, x-(m_fy[1]-m_fy[2]), y+m_fx[1]-m_fx[2], ref x1, ref y1);
                    if (Math.Abs(m_fx[1] - m_fx[2]) > Math.Abs(m_fy[1] - m_fy[2]))
                    {
                        fturn = m_fheigh[2] + (m_fheigh[1] - m_fheigh[2]) * (x1 - m_fx[2]) / (m_fx[1] - m_fx[2]);//高度
                    }
                    else
                    {
                        fturn = m_fheigh[2] + (m_fheigh[1] - m_fheigh[2]) * (y1 - m_fy[2]) / (m_fy[1] - m_fy[2]);//高度
                    }
                }
                else if ((Math.Abs(m_fx[1] - m_fx[2]) < 1 / 10.0f) && (Math.Abs(m_fy[1] - m_fy[2]) < 1 / 10.0f))  //竖线上两点重合
                {
                    // Points 1 and 2 coincide, so points 0 and 1 define the line, exactly as in
                    // the two-point case.
                    float x1 = 0.0f;
                    float y1 = 0.0f;
                    TGsGlobal.LineCrossPoint(m_fx[0], m_fy[0], m_fx[1], m_fy[1], x, y, x-(m_fy[1]-m_fy[0]), y+m_fx[1]-m_fx[0], ref x1, ref y1);
                    if (Math.Abs(m_fx[1] - m_fx[0]) > Math.Abs(m_fy[1] - m_fy[0]))
                    {
                        fturn = m_fheigh[0] + (m_fheigh[1] - m_fheigh[0]) * (x1 - m_fx[0]) / (m_fx[1] - m_fx[0]);//高度
                    }
                    else
                    {
                        fturn = m_fheigh[0] + (m_fheigh[1] - m_fheigh[0]) * (y1 - m_fy[0]) / (m_fy[1] - m_fy[0]);//高度
                    }
                }
                else
                {
                    float x1 = m_fx[0];
                    float y1 = m_fy[0];
                    float z1 = m_fheigh[0];
                    float x2 = m_fx[1];
                    float y2 = m_fy[1];
                    float z2 = m_fheigh[1];
                    float x3 = m_fx[2];
                    float y3 = m_fy[2];
                    float z3 = m_fheigh[2];
                    // (A, B, C) is the cross product (P2-P1)×(P3-P1), the plane normal. D equals
                    // the determinant of the three points, which equals the normal dotted with P1,
                    // so the plane is A·x + B·y + C·z = D. Example: (0,0,0), (1,0,1), (0,1,2) give
                    // A=-1, B=-2, C=1, D=0, hence z = x + 2y.
                    float A = (y2 - y1) * (z3 - z1) - (y3 - y1) * (z2 - z1);
                    float B = (z2 - z1) * (x3 - x1) - (z3 - z1) * (x2 - x1);
                    float C = (x2 - x1) * (y3 - y1) - (x3 - x1) * (y2 - y1);
                    float D = x1 * (y2 * z3 - y3 * z2) - x2 * (y1 * z3 - y3 * z1) + x3 * (y1 * z2 - y2 * z1);
                    // The normal is scaled to unit length only when its length exceeds 0.001. For
                    // collinear points it is near zero and stays unscaled, and the C test below
                    // then sends them to the fallback.
                    float i_sum = (float)Math.Sqrt(A * A + B * B + C * C);
                    if (i_sum > 0.001)
                    {
                        A = A / i_sum;
                        B = B / i_sum;
                        C = C / i_sum;
                        D = D / i_sum;
                    }
                    // A near-zero C means the plane is vertical, or the points are collinear, so z
                    // cannot be solved from x and y and the first point's height is returned.
                    if (Math.Abs(C) < 0.00001)
                    {
                        fturn = otherHeigh;
                    }
                    else
                    {
                        fturn = (D - (A * x + B * y)) / C;
                    }
                }
            }
            //至毫米
            if (fturn > 0)
            {
                fturn = (int)(fturn * 1000 + 0.5f) * 0.001f;
            }
            else
            {
                fturn = (int)(fturn * 1000 - 0.5f) * 0.001f;
            }
            m_fx = null;
            m_fy = null;
            m_fheigh = null;
            return fturn;

        }


        //按单点模底标高（修改模柱标高）
        public bool SingleModPMColHeigh(float x, float y, Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // OnColumn hit-tests the point on the given level. The edit runs only when a node is
            // found that still has a Revit element, and true reports that it ran. No tag list is
            // passed to ModH here.
            TLinkedListNode<TGraph> pNode = OnColumn(x,y,uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                pNode.Value.ModH(bTopH,iPointNum,cHeighs,null);
                return true;
            }
            return false;
        }

        //按单点模底标高（修改模墙标高）
        public bool SingleModPMWallHeigh(float x, float y, Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {

            // Same pattern for walls. The fourth argument of OnWall is null here.
            TLinkedListNode<TGraph> pNode = OnWall(x, y, uplevel, null);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                pNode.Value.ModH(bTopH, iPointNum, cHeighs, null);
                return true;
            }
            return false;
        }

        //按单点模底标高（修改模梁标高）
        public bool SingleModPMBeamHeigh(float x, float y, Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // Same pattern for beams through OnBeam. As with the other single-point edits, no tag
            // list is handed to ModH.
            TLinkedListNode<TGraph> pNode = OnBeam(x, y, uplevel, null);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                pNode.Value.ModH(bTopH, iPointNum, cHeighs, null);
                return true;
            }
            return false;
        }
        //按单点模底标高（修改模板标高）
        public bool SingleModPMSlabHeigh(float x, float y,Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // Same pattern for slabs through OnSlab, which takes no fourth argument.
            TLinkedListNode<TGraph> pNode = OnSlab(x, y, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                pNode.Value.ModH(bTopH,iPointNum,cHeighs,null);
                return true;
            }
            return false;
        }

        //按矩形区域模梁标高，可以矩形框选或窗选
        public void RectModBeamHeigh(float x1, float y1, float x2, float y2, bool bRectCross, 
            Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // A list that is null or has no first node is skipped. The loop below is do-while, so
            // it needs this non-empty guard before it reads t.Value.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                // Existing beam-height tags are fetched once and passed to every ModH call. ModH
                // can then search the one list instead of the document for each beam.
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)FuncType.GS_BEAMH);
                TLinkedListNode<TGraph> t = m_pBeamHead.First;
                do
                {
                    // A node is edited only if it belongs to the given level, passes InRect for
                    // the rectangle (bRectCross picks crossing or window selection), and has an
                    // element.
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.ModH(bTopH,iPointNum,cHeighs,tagList); 
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }

        //按矩形区域模柱标高，可以矩形框选或窗选
        public void RectModColHeigh(float x1, float y1, float x2, float y2, bool bRectCross, 
            Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // Column edit over a rectangle. The filter and loop are the same as for beams, and
            // ModH here receives null as its tag list.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)FuncType.GS_COLH);
                TLinkedListNode<TGraph> t = m_pColHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.ModH(bTopH, iPointNum, cHeighs,null); 
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }

        //按矩形区域模墙标高，可以矩形框选或窗选
        public void RectModWallHeigh(float x1, float y1, float x2, float y2, bool bRectCross, 
            Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // Wall edit over a rectangle, with the same filter. ModH receives null as its tag
            // list.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)FuncType.GS_WALLH);
                TLinkedListNode<TGraph> t = m_pWallHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.ModH(bTopH, iPointNum, cHeighs, null); 
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }
        //按矩形区域模板标高，可以矩形框选或窗选
        public void RectModSlabHeigh(float x1, float y1, float x2, float y2, bool bRectCross, 
             Level uplevel, bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            // Slab edit over a rectangle, with the same filter. ModH receives null as its tag
            // list.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)FuncType.GS_SLABH);
                TLinkedListNode<TGraph> t = m_pSlabHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.ModH(bTopH,iPointNum,cHeighs,null); 
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }

        /// <summary>
        /// Applies the same height edit to elements picked directly in Revit. Each element goes to
        /// the node list that matches its kind and is handed that kind's tag list. An empty eList
        /// returns at once; a null eList throws on Count.
        /// </summary>
        public void ModHForElement(IList<Element> eList,  bool bTopH, int iPointNum, TCoord3D[] cHeighs)
        {
            if (eList.Count <= 0)
                return;
            TLinkedList<IndependentTag> tagList = null;
            // All four tag lists are fetched up front, whatever kinds eList contains, and each one
            // is cleared after the loop.
            TLinkedList<IndependentTag> wtagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)FuncType.GS_WALLH);
            TLinkedList<IndependentTag> ctagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)FuncType.GS_COLH);
            TLinkedList<IndependentTag> btagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)FuncType.GS_BEAMH);
            TLinkedList<IndependentTag> sltagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)FuncType.GS_SLABH);

            TLinkedListNode<TGraph> t;
            foreach (Element e in eList)
            {
                t = null;
                // The test compares exact runtime types, so subclasses of Wall, Floor or
                // FamilyInstance do not match. Elements of any other kind leave t null and are
                // skipped.
                if (e.GetType() == typeof(Wall))
                {
                    t = TGsGlobal.States.GraphGroup.GetWallNodeForEle(e);
                    tagList = wtagList;
                }
                else if (e.GetType() == typeof(Floor))
                {
                    t = TGsGlobal.States.GraphGroup.GetSlabNodeForEle(e);
                    tagList = sltagList;
                }
                else if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // A FamilyInstance counts only when its structural type is Beam or Column.
                    // Other structural types leave t null and the instance is skipped.
                    if (fi.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                    {
                        t = TGsGlobal.States.GraphGroup.GetBeamNodeForEle(e);
                        tagList = btagList;
                    }
                    else if (fi.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                    {
                        t = TGsGlobal.States.GraphGroup.GetColNodeForEle(e);
                        tagList = ctagList;
                    }
                }
                if (t != null && t.Value.m_ele != null)
                {
                    t.Value.ModH(bTopH, iPointNum, cHeighs, tagList);
                }
            }
            if (wtagList != null)
            {
                wtagList.Clear();
                wtagList = null;
            }
            if (ctagList != null)
            {
                ctagList.Clear();
                ctagList = null;
            }
            if (btagList != null)
            {
                btagList.Clear();
                btagList = null;
            }
            if (sltagList != null)
            {
                sltagList.Clear();
                sltagList = null;
            }
        }

        //穿过轴网模墙
        public void FindThroughAxisLine(TGraph pGraph, float xx, float yy, float fDirAn, float fDist,
                               Level uplevel, ref bool bRet, ref float fDeltx, ref float fDelty)
        {
            // Outputs are reset first, so callers see false and zero offsets when no graph on the
            // level matches or the list is empty.
            bRet = false;
            fDeltx = fDelty = 0.0f;
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> t = m_pGraphHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel))
                    {
                        t.Value.FindThroughAxisLine(pGraph,xx,yy,fDirAn,fDist,
                                              ref bRet, ref  fDeltx, ref  fDelty);
                        // The search stops at the first graph on the level that reports a hit. Its
                        // fDeltx and fDelty are the values returned.
                        if (bRet)
                            return;
                    }
                    t = t.Next;
                }
                while (t != null);
            }
        }


        #region **********************************按图元模板、柱、墙、梁偏轴
        //模柱偏轴
        public bool SinglePSPMCol(float x,float y,Level uplevel, sbyte chPSType, float fDist)
        {
            TLinkedListNode<TGraph> pNode = OnColumn(x, y, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                // The column is moved only when one is hit on the level with an element, and PS's
                // own result is returned.
                return pNode.Value.PS(chPSType, fDist);
            }
            return false;
        }

        //模墙偏轴
        public bool SinglePSPMWall(float x, float y, Level uplevel, sbyte chPSType, float fDist)
        {
            TLinkedListNode<TGraph> pNode = OnWall(x, y, uplevel, null);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                // Every wall on the level is pinned first, and only the target is unpinned for its
                // move, so it is the only wall on the level not pinned while PS runs. Afterwards
                // all walls on the level, the target included, are left unpinned, whatever their
                // pin state was before.
                SetWallPinned(uplevel, true);
                pNode.Value.m_ele.Pinned = false;
                bool bRet = pNode.Value.PS(chPSType, fDist);
                pNode.Value.m_ele.Pinned = true;
                SetWallPinned(uplevel,false);
                return bRet;
            }
            return false;
        }
        //矩形区域模柱偏轴
        public void RectPSPMCol(float x1,float y1,float x2,float y2,bool bRectCross,
                           Level uplevel, sbyte chPSType, float fDist)
        {
            // Columns in the rectangle are moved one by one, and the result of each PS call is not
            // kept.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> t = m_pColHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1,y1,x2,y2,bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.PS(chPSType,fDist); 
                    }
                    t = t.Next;
                }
                while (t != null);
            }
        }

        //矩形区域模墙偏轴
        public void RectPSPMWall(float x1, float y1, float x2, float y2, bool bRectCross,
                           Level uplevel, sbyte chPSType, float fDist)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // The same pin pattern as the single-wall move, applied around the whole loop.
                // Each wall is unpinned only for its own PS call.
                SetWallPinned(uplevel,true);

                TLinkedListNode<TGraph> t = m_pWallHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1,y1,x2,y2,bRectCross)
                        && t.Value.m_ele!=null)
                    {
                        t.Value.m_ele.Pinned = false;
                        t.Value.PS(chPSType, fDist);
                        t.Value.m_ele.Pinned = true;
                    }
                    t = t.Next;
                }
                while (t != null);

                SetWallPinned(uplevel, false);
            }
        }

        /// <summary>
        /// Moves walls and structural columns picked in Revit. Other elements are ignored, and an
        /// empty list returns at once.
        /// </summary>
        public void PSElement(IList<Element> eList, sbyte chPSType, float fDist)
        {
            if (eList.Count <= 0)
                return;

            TLinkedListNode<TGraph> t;
            // Only the walls in eList are pinned, not every wall on a level as in the rectangle
            // version, so each move below runs with the other listed walls pinned.
            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(Wall))
                    e.Pinned = true;
            }

            foreach (Element e in eList)
            {
                t = null;
                if (e.GetType() == typeof(Wall))
                {
                    t = TGsGlobal.States.GraphGroup.GetWallNodeForEle(e);
                }
                else if (e.GetType() == typeof(FamilyInstance)
                    && ((FamilyInstance)e).StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    t = TGsGlobal.States.GraphGroup.GetColNodeForEle(e);
                }
                if (t != null && t.Value.m_ele != null)
                {
                    t.Value.m_ele.Pinned = false;
                    t.Value.PS(chPSType, fDist);
                    t.Value.m_ele.Pinned = true;
                }
            }

            // This last pass leaves every wall in eList unpinned, whether or not a node was found
            // for it.
            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(Wall))
                    e.Pinned = false;
            }
        }

        //设置墙图元是否锁定
        public void SetWallPinned(Level uplevel,bool bPined)
        {
            // Sets the pinned state on every wall of the level that has an element. Walls on other
            // levels are left as they are.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> t = m_pWallHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && 
                        t.Value.m_ele!=null)
                    {
                        t.Value.m_ele.Pinned = bPined;
                    }
                    t = t.Next;
                }
                while (t != null);
            }
        }
        #endregion

        #region **********************************按图元修改叠合板底标签GS_SLABDB
        public void RectModSlabDB(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, string sDescribe, bool bDirect)
        {
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                // Tags of the GS_SLABDB kind are loaded once. The same list is searched for each
                // slab in the loop, so it must track the adds and deletes made below.
                TLinkedList<IndependentTag> stagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)FuncType.GS_SLABDB);
                IndependentTag itag;
                TLinkedListNode<TGraph> t = m_pSlabHead.First;
                do
                {
                    // Unlike the height edits, this filter does not require m_ele. The node value
                    // is cast to TSlab, which throws if a non-TSlab sits in the slab list.
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {                        
                        ((TSlab)t.Value).ModSlabDB(sDescribe,bDirect);
                        itag = TGsGlobal.States.GraphGroup.GetTagForGraph(stagList, t.Value.m_ele, null);

                        // The tag follows the flag: a slab flagged by IsDB without a tag gets one,
                        // and an unflagged slab with a tag has it deleted. A flagged slab that
                        // already has a tag, or an unflagged one without, is left as is.
                        if (itag == null)
                        {
                            if (((TSlab)t.Value).IsDB())
                            {
                                itag = t.Value.AddLoadTag(null, (int)FuncType.GS_SLABDB);
                                if (itag != null)
                                {
                                    // Appending the new tag keeps the list in step with the
                                    // document, so a later lookup for the same element finds it.
                                    stagList.AddLast(itag);
                                }
                            }
                        }                        
                        else
                        {
                            if(!((TSlab)t.Value).IsDB())
                            {
                                // The tag is deleted from the document and then dropped from the
                                // list, so a later search cannot return the deleted tag.
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                                stagList.Remove(itag);
                            }
                        }
                    }
                    t = t.Next;
                }
                while (t != null);
                if (stagList != null)
                {
                    stagList.Clear();
                    stagList = null;
                }
            }
        }

        /// <summary>
        /// Does the element-based form of the slab tag sync above and reports how many slabs were
        /// handled. An empty list returns before any tags are loaded.
        /// </summary>
        public void ModSlabDBForElement(IList<Element> eList, string sDescribe, bool bDirect)
        {
            if (eList.Count <= 0)
                return;
            TLinkedList<IndependentTag> stagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)FuncType.GS_SLABDB);
            TLinkedListNode<TGraph> t;
            int iTotal = 0;
            IndependentTag itag;
            foreach (Element e in eList)
            {
                // Elements with no slab node are skipped and not counted.
                t = GetSlabNodeForEle(e);
                if (t != null)
                {
                    ((TSlab)t.Value).ModSlabDB(sDescribe, bDirect);
                    itag = TGsGlobal.States.GraphGroup.GetTagForGraph(stagList, t.Value.m_ele, null);

                    if (itag == null)
                    {
                        if (((TSlab)t.Value).IsDB())
                        {
                            itag = t.Value.AddLoadTag(null, (int)FuncType.GS_SLABDB);
                            if (itag != null)
                            {
                                stagList.AddLast(itag);
                            }
                        }
                    }
                    else
                    {
                        if (!((TSlab)t.Value).IsDB())
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                            stagList.Remove(itag);
                        }
                    }
                    // iTotal counts every slab node found, whether or not IsDB ends up true, and
                    // the message box appears only when it is above zero.
                    iTotal++;
                }
            }

            if (stagList != null)
            {
                stagList.Clear();
                stagList = null;
            }

            if (iTotal > 0)
            {
                System.Windows.Forms.MessageBox.Show(iTotal.ToString() + "块板布置了叠合底板，可在楼层平面中查看布置的叠合底板！");
            }
        }


        #endregion

        #region  **********************************按图元修改叠合梁标签GS_BEAMDL
        /// <summary>
        /// Beam counterpart of the slab sync: ModBeamDL edits the beam, then IsDL decides whether a
        /// GS_BEAMDL tag is added or deleted. The list is kept in step after each change.
        /// </summary>
        public void RectModBeamDL(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, string sDescribe)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedList<IndependentTag> dtagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)FuncType.GS_BEAMDL);
                IndependentTag dtag;
                TLinkedListNode<TGraph> t = m_pBeamHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        ((TBeam)t.Value).ModBeamDL(sDescribe);
                        dtag = TGsGlobal.States.GraphGroup.GetTagForGraph(dtagList, t.Value.m_ele, null);

                        if (dtag == null)
                        {
                            if (((TBeam)t.Value).IsDL())
                            {
                                dtag = t.Value.AddLoadTag(null, (int)FuncType.GS_BEAMDL);
                                if (dtag != null)
                                {
                                    dtagList.AddLast(dtag);
                                }
                            }
                        }
                        else
                        {
                            if (!((TBeam)t.Value).IsDL())
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(dtag.Id);
                                dtagList.Remove(dtag);
                            }
                        }
                    }
                    t = t.Next;
                }
                while (t != null);
                if (dtagList != null)
                {
                    dtagList.Clear();
                    dtagList = null;
                }
            }
        }

        /// <summary>
        /// Element-based beam sync. Elements without a beam node are skipped, and every beam found
        /// is counted for the closing message box.
        /// </summary>
        public void ModBeamDLForElement(IList<Element> eList, string sDescribe)
        {
            if (eList.Count <= 0)
                return;
            TLinkedList<IndependentTag> dtagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)FuncType.GS_BEAMDL);
            TLinkedListNode<TGraph> t;
            int iTotal = 0;
            IndependentTag dtag;
            foreach (Element e in eList)
            {
                t = GetBeamNodeForEle(e);
                if (t != null)
                {
                    ((TBeam)t.Value).ModBeamDL(sDescribe);
                    dtag = TGsGlobal.States.GraphGroup.GetTagForGraph(dtagList, t.Value.m_ele, null);
                    if (dtag == null)
                    {
                        if (((TBeam)t.Value).IsDL())
                        {
                            dtag = t.Value.AddLoadTag(null, (int)FuncType.GS_BEAMDL);
                            if (dtag != null)
                            {
                                dtagList.AddLast(dtag);
                            }
                        }
                    }
                    else
                    {
                        if (!((TBeam)t.Value).IsDL())
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(dtag.Id);
                            dtagList.Remove(dtag);
                        }
                    }
                    iTotal++;
                }
            }
            if (dtagList != null)
            {
                dtagList.Clear();
                dtagList = null;
            }
            if (iTotal > 0)
            {
                System.Windows.Forms.MessageBox.Show(iTotal.ToString() + "根梁布置了叠合梁中预制梁，可在楼层平面中查看布置的叠合梁中预制梁！");
            }
        }
        #endregion

        #region  ***************************************柱荷载***************************************
        /// <summary>
        /// Column counterpart: each column in the rectangle is cast to TO, ModColYZ is applied, and
        /// IsYZ decides whether its GS_COLYZ tag is added or deleted.
        /// </summary>
        public void RectModColYZ(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, string sDescribe)
        {
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)FuncType.GS_COLYZ);
                IndependentTag itag;
                TLinkedListNode<TGraph> t = m_pColHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        ((TO)t.Value).ModColYZ(sDescribe);
                        itag = TGsGlobal.States.GraphGroup.GetTagForGraph(tagList, t.Value.m_ele, null);

                        if (itag == null)
                        {
                            if (((TO)t.Value).IsYZ())
                            {
                                itag = t.Value.AddLoadTag(null, (int)FuncType.GS_COLYZ);
                                if (itag != null)
                                {
                                    tagList.AddLast(itag);
                                }
                            }
                        }
                        else
                        {
                            if (!((TO)t.Value).IsYZ())
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                                tagList.Remove(itag);
                            }
                        }
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }

        /// <summary>
        /// Element-based column sync. Elements without a column node are skipped, and every column
        /// found is counted for the closing message box.
        /// </summary>
        public void ModColYZForElement(IList<Element> eList, string sDescribe)
        {
            if (eList.Count <= 0)
                return;
            TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)FuncType.GS_COLYZ);
            TLinkedListNode<TGraph> t;
            IndependentTag itag;
            int iTotal = 0;
            foreach (Element e in eList)
            {
                t = GetColNodeForEle(e);
                if (t != null)
                {
                    ((TO)t.Value).ModColYZ(sDescribe);
                    itag = TGsGlobal.States.GraphGroup.GetTagForGraph(tagList, t.Value.m_ele, null);
                    if (itag == null)
                    {
                        if (((TO)t.Value).IsYZ())
                        {
                            itag = t.Value.AddLoadTag(null, (int)FuncType.GS_COLYZ);
                            if (itag != null)
                            {
                                tagList.AddLast(itag);
                            }
                        }
                    }
                    else
                    {
                        if (!((TO)t.Value).IsYZ())
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                            tagList.Remove(itag);
                        }
                    }
                    iTotal++;
                }
            }
            if (tagList != null)
            {
                tagList.Clear();
                tagList = null;
            }
            if (iTotal > 0)
            {
                System.Windows.Forms.MessageBox.Show(iTotal.ToString() + "根柱布置了荷载，可在楼层平面中查看布置的柱荷载！");
            }
        }
        #endregion

        #region  ***************************************墙荷载***************************************
        /// <summary>
        /// Walls whose type name contains "砖墙" are skipped, and so are walls with no element. The
        /// cast to Wall throws if m_ele is not a Wall.
        /// </summary>
        public void RectModWallYZ(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, string sDescribe)
        {
            // The tag list uses the GS_WALLYZ kind, and a tag is added or deleted after each
            // wall's ModWallYZ, following its IsYZ result.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)FuncType.GS_WALLYZ);
                IndependentTag itag;
                TLinkedListNode<TGraph> t = m_pWallHead.First;
                do
                {
                    if (t.Value.IsLayerGraph(uplevel) && t.Value.InRect(x1, y1, x2, y2, bRectCross)
                        && t.Value.m_ele != null && !((Wall)t.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {
                        ((TWall)t.Value).ModWallYZ(sDescribe);
                        itag = TGsGlobal.States.GraphGroup.GetTagForGraph(tagList, t.Value.m_ele, null);

                        if (itag == null)
                        {
                            if (((TWall)t.Value).IsYZ())
                            {
                                itag = t.Value.AddLoadTag(null, (int)FuncType.GS_WALLYZ);
                                if (itag != null)
                                {
                                    tagList.AddLast(itag);
                                }
                            }
                        }
                        else
                        {
                            if (!((TWall)t.Value).IsYZ())
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                                tagList.Remove(itag);
                            }
                        }
                    }
                    t = t.Next;
                }
                while (t != null);
                if (tagList != null)
                {
                    tagList.Clear();
                    tagList = null;
                }
            }
        }

        /// <summary>
        /// Element-based wall sync. Elements without a wall node are skipped, and every wall that
        /// passes the type-name filter is counted for the closing message box.
        /// </summary>
        public void ModWallYZForElement(IList<Element> eList, string sDescribe)
        {
            if (eList.Count <= 0)
                return;
            TLinkedList<IndependentTag> tagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)FuncType.GS_WALLYZ);
            TLinkedListNode<TGraph> t;
            IndependentTag itag;
            int iTotal = 0;
            foreach (Element e in eList)
            {
                t = GetWallNodeForEle(e);
                // As in the rectangle version, walls whose type name contains the text shown are
                // skipped and not counted.
                if (t != null && !((Wall)t.Value.m_ele).WallType.Name.Contains("砖墙"))
                {
                    ((TWall)t.Value).ModWallYZ(sDescribe);
                    itag = TGsGlobal.States.GraphGroup.GetTagForGraph(tagList, t.Value.m_ele, null);
                    if (itag == null)
                    {
                        if (((TWall)t.Value).IsYZ())
                        {
                            itag = t.Value.AddLoadTag(null, (int)FuncType.GS_WALLYZ);
                            if (itag != null)
                            {
                                tagList.AddLast(itag);
                            }
                        }
                    }
                    else
                    {
                        if (!((TWall)t.Value).IsYZ())
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(itag.Id);
                            tagList.Remove(itag);
                        }
                    }
                    iTotal++;
                }
            }
            if (tagList != null)
            {
                tagList.Clear();
                tagList = null;
            }
            if (iTotal > 0)
            {
                System.Windows.Forms.MessageBox.Show(iTotal.ToString() + "片墙布置了荷载，可在楼层平面中查看布置的墙荷载！");
            }
        }
        #endregion

        //CAD数据传输到Revit中
        public bool SlabDHGSCADToRevit(int iGJNo,Element pEle)
        {
            // A 100-entry buffer is handed to the CAD interface through a reference to its first
            // element, and the interface fills it with the scheme name. m_chFZType starts at 1 and
            // is passed by reference.
            sbyte[] m_chScheamNO = new sbyte[100];
            sbyte m_chFZType = 1;
            CssCadInterface.GetGJDHYZNum(ref iGJNo, ref m_chScheamNO[0], ref m_chFZType);
            if(m_chScheamNO.Length!=0)
            {
                // The returned bytes are converted from ANSI to a Unicode string. The parameters
                // are written only when that string is non-null and non-empty, and true is
                // returned only in that case.
                string  m_chSchemeNameList= TGsGlobal.ConertANSIDataToUnicodeString(m_chScheamNO);
                if(m_chSchemeNameList!=null && m_chSchemeNameList.Length>0)
                {
                    string[] m_chParaID = new string[] { "叠合编号", "叠合底板放置方向" };
                    // FZType 0 maps to "横放"; any other value maps to "竖放", as SlabDHRevitToRENVEVEL
                    // writes them.
                    string[] m_chValue = new string[2] { m_chSchemeNameList, m_chFZType == 0 ? "横放" : "竖放" };
                    string[] m_chTrueVal = new string[] {"","" };
                    // Both values are written to pEle in one call. The first parameter name pairs
                    // with the scheme name and the second with the direction text.
                    TGsGlobal.States.GraphGroup.ModEleProperty(pEle, m_chParaID, m_chValue, m_chTrueVal);
                    return true;
                }
            }
            return false;
        }
        //Revit数据传输到CAD中
        public void SlabDHRevitToRENVEVEL(Element pEle)
        {            
            // The default below is 1, which maps to "竖放" under the chArr mapping, so it is kept
            // when the parameter cannot be read. Reading from CAD uses the same encoding.
            string m_chSchemeNameList = null;
            // The scheme number is read first. Without one nothing is sent to CAD, and the
            // direction parameter is not read.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "叠合编号", "", ref m_chSchemeNameList);
            if (m_chSchemeNameList == null || m_chSchemeNameList.Length<=0)
                return;
            // strArr and chArr are parallel arrays: the text at index 0 maps to 0 and the text at
            // index 1 maps to 1, the same codes SlabDHGSCADToRevit reads back.
            string[] strArr = new string[2] { "横放", "竖放" };
            sbyte[] chArr = new sbyte[2] { 0, 1 };
            sbyte schemeType = 1;
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "叠合底板放置方向", strArr, chArr, ref schemeType);

            // The name is converted to ANSI bytes, and a reference to the first byte of that array
            // is passed together with the direction code.
            CssCadInterface.SetGJDHYZNum(ref TGsGlobal.ConvertUnicodeStringToANSIData(m_chSchemeNameList)[0], ref schemeType);

        }
    }
}

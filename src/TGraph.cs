/*
 * Base class for logical structural elements tied to a Revit Element: it holds the element,
 * section sizes B and H, end-connection links, top and bottom levels and a load list. Nearly every
 * virtual member returns a neutral default (false, null, zeros or the stored field) for subclasses
 * such as TColumn to replace. The only concrete logic with side effects on the element is
 * DelAllLoad, which blanks the same nine numbered load parameters that
 * TColumn.FormFemLoadFromShareParam reads.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraph
    {
        public short m_oNum = 1;   //构件的编号
        public Element m_ele;      //Revit Element    
        /// <summary>
        /// B and H start at 0.4, the same values GetBHFromEle hands out by default.
        /// </summary>
        public float m_fB = (float)0.4;//B
        public float m_fH = (float)0.4;//H
        /// <summary>
        /// Links to connected graphs at each end; both are set to null in the constructor and
        /// finalizer.
        /// </summary>
        public TGraph m_pCB1;//端点1连接构件单向链表
        public TGraph m_pCB2;//端点2连接构件单向链表
        public bool m_bLeft;//与左边关联否
        public bool m_bRight;//与右边关联否
        /// <summary>
        /// Stays null until a subclass creates it; TColumn builds or clears it when reading loads
        /// from shared parameters.
        /// </summary>
        public TLinkedList<CFemLoad> m_pLoadHead;//荷载
        public Level m_pTopLevel;//顶标高
        public Level m_pBottomLevel;//低标高
        public sbyte m_chFlag;//0表示未设置标高，1表示没设置，2表示已经设置标高

        public TGraph()
        {
            m_pCB1 = m_pCB2 = null;
        }

        ~TGraph()
        {
            m_pCB1 = m_pCB2 = null;
            m_pLoadHead = null;
        }

        /// <summary>
        /// The geometric queries below answer "no" by default: not an arc, not on the graph, no
        /// crossing, not in the rectangle.
        /// </summary>
        public virtual bool IsArc()
        {
            return false;
        }

        public virtual bool OnGraph(float x, float y)
        {
            return false;
        }

        //求与另一线段上的交点，返回false则重合或平行
        public virtual bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
        {
            return false;
        }
        //求与另一圆弧交点
        public virtual bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
        {
            return false;
        }
        //取此图元上一点，及角度，为刀角设定用
        public virtual bool OnGGraph(ref float x, ref float y, ref float ang)
        {
            return false;
        }

        public virtual bool InRect(float xx1, float yy1, float xx2, float yy2,bool bRectCross)
        {
            return false;
        }
        //改分离式为一字型
        public virtual TGraph OneToTwo(float x, float y,bool bDisAllBeamWall =true, bool bDisEle=true)
        {
            // No split is made at this level, so callers get null.
            return null;
        }

        public virtual bool OneToTwo1(sbyte chHolePosType, float fDistToEnd, float fL, float fH)
        {
            return false;
        }

        public virtual void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // Ends are reported as all zeros when a subclass gives no geometry.
            x1 = y1 = x2 = y2 = 0;
        }

        public virtual void GetTwoEndFromAngle(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = y1 = x2 = y2 = 0;
        }

        public virtual void GetTwoEnd(ref float x1, ref float y1, ref float z1, ref float x2, ref float y2, ref float z2)
        {
            x1 = y1 = z1 = x2 = y2 = z2 = 0;
        }

        /// <summary>
        /// Top and bottom levels are returned as stored; GetEleLevel below also uses the top level,
        /// so TColumn tags land on the top level's view.
        /// </summary>
        public virtual Level GetTopLevel()
        {
            return m_pTopLevel;
        }

        public virtual Level GetBottomLevel()
        {
            return m_pBottomLevel;
        }

        public virtual Level GetEleLevel()
        {
            return m_pTopLevel;
        }

        public virtual bool GetParamFromElement(Document pDoc = null)
        {
            return false;
        }
        //把参数写到对应的Element中
        public virtual void SetParamToElement()
        {

        }
        //确定x,y，是否在当前图元的内部且与图元在一条线段上
        public virtual bool NearInnerpoint(float x, float y, float fErrB=(float)0.21)
        {
            return false;
        }

        public virtual void GetBHFromEle(ref float fB, ref float fH)
        {
            // Fixed 0.4 by 0.4, ignoring m_ele, unless overridden.
            fB = (float)0.4;
            fH = (float)0.4;
        }

        public virtual void GetBH(ref float fB, ref float fH)
        {
            // Unlike GetBHFromEle, this returns the current stored m_fB and m_fH.
            fB = m_fB;
            fH = m_fH;
        }

        public virtual float GetB()
        {
            return m_fB;
        }

        public virtual float GetH()
        {
            return m_fH;
        }
        //测试直线，ang为此直线与X轴夹角(度数)，与线相交否
        public virtual bool Through(float x, float y, float ang)
        {
            return false;
        }
        //取界面，平面图元
        public virtual void GetCurve(ref CurveArray profile, double dLowZ)
        {

        }

        public virtual void ChangeDir()
        {

        }

        public virtual float GetEndAngle()
        {
            return 0;
        }
        //方向与线方向是否一致，对于弧梁，如果定起点在左，始点在右则不同
        public virtual bool EndAndLineSameDir()
        {
            // Default treats every element as running the same way as its line.
            return true;
        }
        //是否是当前层，若为梁，则看开始或结束标高是否为当前标高，墙则判断开关槽的标高，因地上，地下都可能有荷载，对地上逻辑图元，要判断气是否在地上
        public virtual bool IsLayerGraph(Level pLevel)
        {
            // Default counts the element as belonging to any level passed in.
            return true;
        }
        public virtual void AddLoad(CFemLoad pFemLoad)
        {

        }
        //把共享参数转化荷载
        public virtual void FormFemLoadFromShareParam()
        {

        }
        //在图元上加荷载标注，iUseType 0-自动在指定的楼层中绘制，1-放入指定的标记族中
        public virtual IndependentTag AddLoadTag(FamilySymbol familySymbol, int iUseType)
        {
            return null;
        }
        //在图元上加特征标注
        public virtual IndependentTag AddPropertyTag(FamilySymbol familySymbol, int iUseType)
        {
            // Creates a load tag through AddLoadTag, but this base version returns null to the
            // caller whatever that call produced.
            AddLoadTag(familySymbol, iUseType);
            return null;
        }

        public virtual void FormFemLoadFromTextNote(TLinkedList<TextNote> pTextNoteHead)
        {

        }
        //确定文本注释是不是此构件的标注
        public virtual bool IsMyTextNote(TextNote pTextNote)
        {
            return false;
        }
        //将所有荷载都设为空
        public void DelAllLoad()
        {
            // Walks slots 1 to 9 of the load parameters on m_ele and sets each one found to an
            // empty string; missing slots are skipped.
            string sParamName;
            Parameter pPara;
            IList<Parameter> paraList;
            int i;
            for (i = 1; i < 10; i++)
            {
                sParamName = "荷载" + i.ToString();
                paraList = m_ele.GetParameters(sParamName);
                if (paraList.Count > 0)
                {
                    pPara = paraList[0];
                    // A null first entry is skipped by the conditional call instead of throwing.
                    pPara?.Set("");
                }
            }
        }
        //确定此构件是否已经设置，如当前图元要强制设置属性容易出现死机情况(特例)
        public virtual bool IsPropertySet(Element pEle)
        {
            return false;
        }
        //取当孔中几何信息,孔只能在墙、梁上
        public virtual void GetHoleXY(float fX, float fY, float fB, float fH, ref double dx1, ref double dy1, ref double dz1, ref double dx2, ref double dy2, ref double dz2)
        {
            dx1 = dy1 = dz1 = dx2 = dy2 = dz2 = 0;
        }

        //取孔的X,Y和B,H，CurrPoint-顶面上的点坐标，SecPoint-另一点坐标
        public virtual void GetHoleXYBH(ref float fX, ref float fY, ref float fB, ref float fH, XYZ pntStart, XYZ pntEnd)
        {
            fX = fY = fB = fH = 0;
        }

        public virtual bool GetWallHoleXY(sbyte chHolePosType, float fDistToEnd, float fY, float fB, float fH, ref double dx1, ref double dy1, ref double dz1, ref double dx2, ref double dy2, ref double dz2)
        {
            // All six outputs are zeroed before returning false, so callers never read stale
            // values.
            dx1 = dy1 = dz1 = dx2 = dy2 = dz2 = 0;
            return false;
        }
        //确定当前构件的高程是否与Z值相等
        public virtual bool OnGraphZ(float z)
        {
            return false;
        }

        //取得梁的左右平线，对梁局部修改时，把新梁图元添加到线表后，要更改与相交梁的连接关系
        public virtual bool GetPQLine(ref float fB, ref float fH, ref float fB1, ref float fH1)
        {
            // Both line pairs get the same stored B and H, and false tells the caller no distinct
            // left and right lines exist.
            fB = m_fB;
            fH = m_fH;
            fB1 = m_fB;
            fH1 = m_fH;
            return false;
        }

        //取当图元上与X,Y方向垂直的线段，用在偏轴线处理，如已知的线段与此图分不共线，即平行，返回为0，如已知线端点在此图元上，返回为1，如为已知线的端点在此图元上，返回为2
        public virtual void GetPXDQLine(bool bEdgeJust, float xx1, float yy1, float xx2, float yy2, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2, ref int iFlag)
        {
            // All outputs are reset and iFlag is 0 in the base case.
            xxx1 = 0.0f;
            yyy1 = 0.0f;
            xxx2 = 0.0f;
            yyy2 = 0.0f;
            iFlag = 0;
        }
        //调整一个图元的高程,bTopH为true表示调整顶面高程，否则调整为底面，iPointNum指定锚点数量，存放的是变化后的高程
        //参数cHeighs存储的是变化后的高程
        //返回true表示调整了，false没有调整
        public virtual bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs, TLinkedList<IndependentTag> pTagHead =null)
        {
            // Returns false so the caller sees that no height was changed and cHeighs is left as
            // given.
            return false;
        }

        public virtual bool PS(sbyte chPSType, float fDist)
        {
            return false;
        }

        //取提示轴线与经过图元的线交点
        public virtual void FindThroughAxisLine(TGraph pGraph, float xx, float yy, float fDirAn, float fDist, ref bool bRet, ref float fDeltx, ref float fDelty)
        {
            // Only bRet is set; fDeltx and fDelty keep the caller's values.
            bRet = false;
        }

        public virtual float GetHeighOfCenter()
        {
            return 0.0f;
        }
        //绘制出图元的局部坐标系
        public virtual void DrawLocCoord()
        {

        }
        //此图元是否可以偏心，在Revit中似乎有些线不能偏心
        public virtual bool CanDis()
        {
            // Offsetting is allowed unless a subclass returns false.
            return true;
        }

        //对图元局部属性，如部分装配，即下部主筋要断开
        public virtual bool PartPrecast(bool bDirect, float fSupportWide, float fPreDist, FamilySymbol familySymbol)
        {
            // The base class does no partial precast split and reports false.
            return false;
        }
    }

}

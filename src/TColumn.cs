/*
 * Reads a Revit column element into a logical column: its loads, its column-cap data, its
 * tapered-section data and its tag placement. FormFemLoadFromShareParam rebuilds m_pLoadHead from
 * the element's nine numbered load parameters, and AddLoad goes through the same GraphGroup load
 * list. SetColHat and SetBjm read parameters from the instance's family type, fill a struct and
 * pass it to CssCadInterface only when every read succeeded. AddATag and AddLoadTag convert user
 * coordinates with GraphGroup.UserToDevice before creating a category tag on the element.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public class TColumn:TGraph
    {
        public TColumn()
        {
            
        }

        ~TColumn()
        {
            
        }

        /// <summary>
        /// AddLoadTag uses x, y and z of this point as the tag anchor before shifting y.
        /// </summary>
        public TCoord3D m_UpCoord;        //下底面坐标系原点
        /// <summary>
        /// In degrees: AddLoadTag multiplies it by PI/180 before taking sine and cosine.
        /// </summary>
        public float m_fAngle;                      //与X轴的夹角

        //计算柱与直线的当前交点坐标
        public virtual bool GetCrossPoint(float x1, float y1, float x2, float y2, ref float xxx, ref float yyy, float fStretchLen)
        {
            // The base column reports no crossing and leaves xxx and yyy as the caller passed
            // them.
            return false;
        }
        //计算柱与圆弧的当前交点坐标,a1>a2
        public virtual bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, ref float x, ref float y, float fStretchLen)
        {
            // Like the line version, this returns false and leaves x and y untouched.
            return false;
        }

        public virtual bool IsSlantO()//此柱斜否
        {
            return false;
        }

        public override void FormFemLoadFromShareParam()
        {
            // Clearing keeps the same list object when one exists, so loads from an earlier call
            // are dropped rather than added to.
            if (m_pLoadHead != null)
                m_pLoadHead.Clear();
            else
                m_pLoadHead = new TLinkedList<CFemLoad>();
            string sParamName, sParamValue;
            Parameter pPara;
            short i;
            IList<Parameter> paraList;
            // Slots 1 to 9 match the nine parameters that TGraph.DelAllLoad blanks; a missing
            // parameter just skips that slot.
            for (i = 1; i < 10; i++)
            {
                sParamName = "荷载" + i.ToString("");
                paraList = m_ele.GetParameters(sParamName);
                if (paraList.Count > 0)
                {
                    pPara = paraList[0];
                    if (pPara != null)
                    {
                        sParamValue = pPara.AsString();
                        // On a successful parse the list's last node is stamped with this element
                        // and slot number i, so slot 3 gives m_oNum 3.
                        if (TGsGlobal.States.GraphGroup.FormColumnLoadFromStr(sParamValue, m_pLoadHead))
                        {
                            m_pLoadHead.Last.Value.m_ele = m_ele;
                            m_pLoadHead.Last.Value.m_oNum = i;
                        }
                    }
                }
            }
        }
        //设置柱构件柱帽
        public void SetColHat()
        {
            // Non-family-instance elements and families without a recognised name suffix return
            // without calling CssCadInterface.
            FamilyInstance pWInstance = m_ele as FamilyInstance;
            if (pWInstance == null)
                return;
            FamilySymbol pWType = pWInstance.Symbol;
            // Only the text after the last '-' is compared, so a family name with no '-' gives -1
            // here and the method returns.
            int iIndex = pWType.Family.Name.LastIndexOf('-');
            if (iIndex < 0)
                return;
            string sFamilyType = pWType.Family.Name.Substring(iIndex + 1);
            CssCadInterface.SColHat sParadata = new CssCadInterface.SColHat();
            if (sFamilyType == "无顶板柱帽")
            {
                if (!SetColHalPara_3(pWType, ref sParadata))
                    return;
                sParadata.m_chHatType = '\u0001';
                // A near-zero H3 (below 0.00101 in absolute value) switches the code from 1 to 5;
                // the three six-value suffixes below do the same only when both H3 and H4 are near
                // zero.
                if (System.Math.Abs(sParadata.m_fH3) < 0.00101)
                    sParadata.m_chHatType = '\u0005';
            }
            else if (sFamilyType == "折线顶板柱帽")
            {
                if (!SetColHalPara_6(pWType, ref sParadata))
                    return;
                sParadata.m_chHatType = '\u0002';
                if (System.Math.Abs(sParadata.m_fH3) < 0.00101 && System.Math.Abs(sParadata.m_fH4) < 0.00101)
                    sParadata.m_chHatType = '\u0005';
            }
            else if (sFamilyType == "矩形顶板柱帽2")
            {
                if (!SetColHalPara_6(pWType, ref sParadata))
                    return;
                sParadata.m_chHatType = '\u0004';
                if (System.Math.Abs(sParadata.m_fH3) < 0.00101 && System.Math.Abs(sParadata.m_fH4) < 0.00101)
                    sParadata.m_chHatType = '\u0005';
            }
            else if (sFamilyType == "矩形顶板柱帽")
            {
                if (!SetColHalPara_6(pWType, ref sParadata))
                    return;
                sParadata.m_chHatType = '\u0003';
                if (System.Math.Abs(sParadata.m_fH3) < 0.00101 && System.Math.Abs(sParadata.m_fH4) < 0.00101)
                    sParadata.m_chHatType = '\u0005';
            }
            else
            {
                return;
            }

            // Reached only after a recognised suffix and a successful parameter read, so the
            // struct always carries a code from 1 to 5 here.
            CssCadInterface.SetColHat(ref sParadata);
        }
        //设置变截面柱
        public void SetBjm()
        {
            // Only family names containing the tapered-rectangle text are handled; the type's "h"
            // and "u" values become m_fh1 and m_fh2 with type code 1.
            FamilyInstance pWInstance = m_ele as FamilyInstance;
            if (pWInstance == null)
                return;
            FamilySymbol pWType = pWInstance.Symbol;
            CssCadInterface.SBJM sParadata = new CssCadInterface.SBJM();
            if (pWType.Family.Name.IndexOf("矩形变截面") >= 0)
            {
                IList<Parameter> paraList = ((Element)pWType).GetParameters("h");
                // Either parameter missing on the family type aborts before SetBJM, so no partial
                // struct is sent.
                if (paraList == null || paraList.Count == 0)
                    return;
                IList<Parameter> paraList1 = ((Element)pWType).GetParameters("u");
                if (paraList1 == null || paraList1.Count == 0)
                    return;
                sParadata.m_type = '\u0001';
                sParadata.m_fh1 = CyriLin.FtToM(paraList[0].AsDouble());
                sParadata.m_fh2 = CyriLin.FtToM(paraList1[0].AsDouble());
            }
            else
                return;
            CssCadInterface.SetBJM(ref sParadata);

        }


        /// <summary>
        /// Fills the three-value cap shape: B1, H1 and H3 from the family type, with B2, H2 and H4
        /// forced to zero. All lookups happen before any write, so a false return leaves colHatPara
        /// unchanged.
        /// </summary>
        private bool SetColHalPara_3(FamilySymbol symbol, ref CssCadInterface.SColHat colHatPara)
        {
            IList<Parameter> paraList = ((Element)symbol).GetParameters("colhat_B1");
            if (paraList == null || paraList.Count == 0)
                return false;
            IList<Parameter> paraList1 = ((Element)symbol).GetParameters("colhat_H1");
            if (paraList1 == null || paraList1.Count == 0)
                return false;
            IList<Parameter> paraList2 = ((Element)symbol).GetParameters("colhat_H3");
            if (paraList2 == null || paraList2.Count == 0)
                return false;
            colHatPara.m_fB1 = CyriLin.FtToM(paraList[0].AsDouble());//B1
            colHatPara.m_fH1 = CyriLin.FtToM(paraList1[0].AsDouble());// H1
            colHatPara.m_fH3 = CyriLin.FtToM(paraList2[0].AsDouble());// H3
            colHatPara.m_fB2 = 0.0f;//B2
            colHatPara.m_fH2 = 0.0f;//H2
            colHatPara.m_fH4 = 0.0f;//H4
            return true;
        }

        /// <summary>
        /// Same pattern as SetColHalPara_3 but reads all six cap dimensions; any one missing
        /// returns false before colHatPara is touched.
        /// </summary>
        private bool SetColHalPara_6(FamilySymbol symbol, ref CssCadInterface.SColHat colHatPara)
        {
            IList<Parameter> paraList = ((Element)symbol).GetParameters("colhat_B1");
            if (paraList == null || paraList.Count == 0)
                return false;
            IList<Parameter> paraList1 = ((Element)symbol).GetParameters("colhat_H1");
            if (paraList1 == null || paraList1.Count == 0)
                return false;
            IList<Parameter> paraList2 = ((Element)symbol).GetParameters("colhat_B2");
            if (paraList2 == null || paraList2.Count == 0)
                return false;
            IList<Parameter> paraList3 = ((Element)symbol).GetParameters("colhat_H2");
            if (paraList3 == null || paraList3.Count == 0)
                return false;
            IList<Parameter> paraList4 = ((Element)symbol).GetParameters("colhat_H3");
            if (paraList4 == null || paraList4.Count == 0)
                return false;
            IList<Parameter> paraList5 = ((Element)symbol).GetParameters("colhat_H4");
            if (paraList5 == null || paraList5.Count == 0)
                return false;
            colHatPara.m_fB1 = CyriLin.FtToM(paraList[0].AsDouble());//B1
            colHatPara.m_fH1 = CyriLin.FtToM(paraList1[0].AsDouble());//H1
            colHatPara.m_fB2 = CyriLin.FtToM(paraList2[0].AsDouble());//B2
            colHatPara.m_fH2 = CyriLin.FtToM(paraList3[0].AsDouble());//H2
            colHatPara.m_fH3 = CyriLin.FtToM(paraList4[0].AsDouble());//H3
            colHatPara.m_fH4 = CyriLin.FtToM(paraList5[0].AsDouble());//H4
            return true;
        }

        /// <summary>
        /// 添加逻辑图元的荷载
        /// </summary>
        /// <param name="pFemLoad">组装好的荷载</param>
        public override void AddLoad(CFemLoad pFemLoad)
        {
            // The load is added to this column's m_pLoadHead and tied to m_ele through GraphGroup,
            // the same list FormFemLoadFromShareParam fills.
            TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, m_pLoadHead, m_ele);
        }

        public IndependentTag AddATag(View pView, float x, float y, int iUseType)
        {
            // Without a view no tag is created and the caller gets null.
            if (pView == null)
                return null;
            double dx = 0.0, dy = 0.0, dz = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            // z stays 0, so the anchor point has no height component.
            XYZ ptStart = new XYZ(dx, dy, dz);

            TagMode tagMode1 = TagMode.TM_ADDBY_CATEGORY;
            TagOrientation tagOrn = TagOrientation.Horizontal;
            // The tag references m_ele, has no leader, is added by category and is horizontal;
            // SetEleUseType then records iUseType on the new tag.
            IndependentTag pTag1 = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pView.Id, new Reference(m_ele), false,
                tagMode1, tagOrn, ptStart);
            TGsGlobal.States.GraphGroup.SetEleUseType(pTag1, iUseType);
            return pTag1;

        }

        public override IndependentTag AddLoadTag(FamilySymbol familySymbol, int iUseType)
        {
            // Returns null when there is no element, no level, or no view for that level.
            if (m_ele == null)
                return null;
            float xft, yft, zft;
            xft = m_UpCoord.x;
            // The anchor sits below the column point by half the rotated B and H extents plus
            // 0.175; with the default B = H = 0.4 and angle 0, sin gives 0 and cos gives 1, so y
            // drops by 0 + 0.2 + 0.175 = 0.375.
            yft = m_UpCoord.y - (float)System.Math.Abs(0.5f * m_fB * (float)System.Math.Sin(m_fAngle * System.Math.PI / 180.0)) -
                   (float)System.Math.Abs(0.5f * m_fH * (float)System.Math.Cos(m_fAngle * System.Math.PI / 180.0)) - 0.175f;
            zft = m_UpCoord.z;
            double dx = 0.0, dy = 0.0, dz = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(xft, yft, ref dx, ref dy);
            // Height goes through the single-value UserToDevice overload, separate from the x,y
            // pair.
            TGsGlobal.States.GraphGroup.UserToDevice(zft, ref dz);
            XYZ ptStart = new XYZ(dx, dy, dz);

            TagMode tagMode1 = TagMode.TM_ADDBY_CATEGORY;
            TagOrientation tagOrn = TagOrientation.Horizontal;
            // GetEleLevel in TGraph returns m_pTopLevel, so the tag is placed in the view found
            // for that level.
            Level pLevel = GetEleLevel();
            if (pLevel != null)
            {
                View pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                if (pView != null)
                {
                    IndependentTag pTag1 = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pView.Id,
                    new Reference(m_ele), false, tagMode1, tagOrn, ptStart);
                    TGsGlobal.States.GraphGroup.SetEleUseType(pTag1, iUseType);
                    return pTag1;
                }
            }
            return null;
        }
    }


}

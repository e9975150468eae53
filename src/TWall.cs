/*
 * Wall graphic that ties a Revit wall element to the program's graph model. It holds the top and
 * bottom corner points of the wall outline, its design properties and links to the branches at
 * both ends. Size, level, angle and ends are read from the stored points, or from the element
 * through the shared graph group in TGsGlobal.States. Loads are rebuilt from the element's
 * numbered load parameters, and tags are placed in the view of the wall's level. Length, mid
 * point, merging and parallel reference are virtual methods with fixed default results here.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using GsNetTools;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    public class TWall : TGraph
    {		
	    public SWallDesign m_cProperty;	// 墙的一些属性
	
	    public TCoord3D m_cUpCoord1;	// 墙的多段线的顶部外一点, 有序, x 由小到大
	    public TCoord3D m_cUpCoord2;	// 墙的多段线的顶部内一点, 有序, x 由小到大，m_cUpCoord1 的 x 坐标小于 m_cUpCoord2
	    public TCoord3D m_cDownCoord1;	// 墙的多段线的底部外一点, 有序, x 由小到大，m_cDownCoord1 的 x 坐标应等于 m_cUpCoord1 的 x 坐标
	    public TCoord3D m_cDownCoord2;	// 墙的多段线的底部内一点, 有序, x 由小到大，m_cDownCoord2 的 x 坐标应等于 m_cUpCoord2 的 x 坐标

	    // 同一平面直墙图元集合的第一个图元
	    public TWWall m_pWWall = null;

	    public short m_pBranchNo = -1;	// 当前畸形墙的枝节号，对非畸形墙，m_pBranchNo = -1

	    public TWall()
        {
            m_cProperty = new SWallDesign();
        }
        ~TWall()
        {
            m_cProperty = null;
        }

        // 获得当前图元所在的标高
        public override Level GetEleLevel()
        {
            // The wall's level is its top level, so IsLayerGraph and AddLoadTag both work with the
            // top level.
            return GetTopLevel();
        }
        // 获得图元实际高度
        public float GetBFromEle()
        {
            Wall wall = m_ele as Wall;
            return TGsGlobal.States.GraphGroup.GetBFromEle(wall);
        }
        // 取得当前图元的高度和宽度，各个类型的图元都有必要时应继承该方法
        // 返回的数值是内部单位，即以英尺为单位，不是以型材单位库中设置的单位
        // 也不是当前文档建模环境设置的单位
        public override void GetBHFromEle(ref float fB, ref float fH)	// fB, fH is internal
        {
            // The width comes from the Revit element through the graph group, while the length
            // comes from the virtual GetWallLength, which returns 0.5 in this class.
            fB = GetBFromEle();
            fH = GetWallLength();
        }
        public virtual float GetWallLength()
        {
            return 0.5f;
        }

        // 改变图元的方向，交换端节点，往往用于检查修正墙那个端点的连接枝节是沿着指定方向的
        public override void ChangeDir()
        {
            // Swapping both point pairs reverses the x order that the field comments describe, and
            // the side flags and end links are swapped with them so that each still matches its
            // end.
            TCoord3D tmp = m_cUpCoord1;
            m_cUpCoord1 = m_cUpCoord2;
            m_cUpCoord2 = tmp;
            tmp = m_cDownCoord1;
            m_cDownCoord1 = m_cDownCoord2;
            m_cDownCoord2 = tmp;

            // 这里应该改变墙体结构层描述
            Boolean btemp = m_bLeft;
            m_bLeft = m_bRight;
            m_bRight = btemp;

            // 交换两个端点
            TGraph ptemp = m_pCB1;
            m_pCB1 = m_pCB2;
            m_pCB2 = ptemp;
        }


        // 取得墙的角度
        public override float GetEndAngle()
        {
            // Only the two top points set the angle; the bottom points are ignored.
            return TGsGlobal.GetAngle((float)m_cUpCoord1.x, (float)m_cUpCoord1.y, (float)m_cUpCoord2.x, (float)m_cUpCoord2.y);
        }
        // 取得当前图元的一个端点的坐标
        public override void GetTwoEnd(ref float x1, ref float y1, ref float z1, ref float x2, ref float y2, ref float z2)
        {
            // The ends are reported from the top points, each coordinate cast to float.
            x1 = (float)m_cUpCoord1.x;
            y1 = (float)m_cUpCoord1.y;
            z1 = (float)m_cUpCoord1.z;

            x2 = (float)m_cUpCoord2.x;
            y2 = (float)m_cUpCoord2.y;
            z2 = (float)m_cUpCoord2.z;
        }
        public override void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = (float)m_cUpCoord1.x;
            y1 = (float)m_cUpCoord1.y;

            x2 = (float)m_cUpCoord2.x;
            y2 = (float)m_cUpCoord2.y;
        }

        public Boolean EndInSameBranch()
        {
            // 墙的第一个端点和第二个端点分别保存了一个枝节的指针
            // 第一个端点有枝节指针
            if (m_pCB1 == null) return false;
            // 第二个端点有枝节指针
            if (m_pCB2 == null) return false;
            return false;
        }

        // 判断两个图元是否是同一层的
        public override Boolean IsLayerGraph(Level pLevel)
        {
            Level wall_level = GetEleLevel();
            // A wall with no level never matches; otherwise the levels are compared by element Id.
            if ((wall_level == null) || (wall_level.Id != pLevel.Id)) return false;
            return true;
        }

        // 从共享参数中构造上面的荷载链表
        public override void FormFemLoadFromShareParam()
        {
            // Without an element there is nothing to read, and the existing load list is left as
            // it is.
            if (m_ele == null) return;

            // Reusing the list drops the old loads but keeps the same list object; a new list is
            // made only when none exists yet.
            if (m_pLoadHead != null)
            {
                m_pLoadHead.Clear();
            }
            else m_pLoadHead = new TLinkedList<CFemLoad>();

            String sLoad;
            Parameter scanPara;
            sbyte wall_type = 1; 
            // The wall type is 0 when the type name contains 砖墙 and 1 otherwise, and the same
            // value is passed to the parser for every load.
            if (((Wall)m_ele).WallType.Name.Contains("砖墙")) wall_type = 0; 
            // Load slots are parameters named 荷载1 through 荷载9; missing or null ones are skipped,
            // so gaps in the numbering are allowed.
            for (short i = 1; i < 10; i++)
            {
                String sLabel = "荷载" + i.ToString();
                var kvList = m_ele.GetParameters(sLabel);
                if (kvList.Count <= 0) continue;
                scanPara = kvList[0];
                if (scanPara == null) continue;
                sLoad = scanPara.AsString();
                // On success the last list entry gets the element and the slot number, so a load
                // read from slot 3 has m_oNum 3.
                if (TGsGlobal.States.GraphGroup.FormWallLoadFromStr(sLoad, m_pLoadHead,wall_type))
                {
                    m_pLoadHead.Last.Value.m_ele = m_ele;
                    m_pLoadHead.Last.Value.m_oNum = i;
                }
            }
        }

        // 向 Revit :: ConstructionEntities 中添加一个荷载
        public override void AddLoad(CFemLoad pFemLoad)
        {
            TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, m_pLoadHead, m_ele);
        }
        public override IndependentTag AddLoadTag(FamilySymbol familySymbol, int iUseType)
        {
            if (m_ele == null) return null;
                            
            float x = 0, y = 0, z = 0;
            double fx = 0, fy = 0, fz = 0;
            // The mid point comes from the virtual GetAMidPoint, which gives the origin in this
            // class.
            GetAMidPoint(ref x, ref y, ref z);
            XYZ vtPos;
            float tmpPosAngle = GetEndAngle();
            // Angles in (92, 272] are turned by 180 and wrapped into [0, 360), so 100 becomes 280.
            if (tmpPosAngle > 92 && tmpPosAngle <= 272)
            {
                tmpPosAngle += 180;
                if (tmpPosAngle >= 360) tmpPosAngle -= 360;
            }
            // Because of Math.Abs, the offset of half the width plus 0.175 always moves the point
            // toward +x and -y; with m_fB 0.2 and angle 0, y drops by 0.275 and x stays the same.
            x += (float)Math.Abs((0.5f * m_fB + 0.175f) * (float)Math.Sin(tmpPosAngle * Math.PI / 180));
            y -= (float)Math.Abs((0.5f * m_fB + 0.175f) * (float)Math.Cos(tmpPosAngle * Math.PI / 180));

            // User coordinates are converted to Revit internal coordinates before the tag point is
            // built.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref fx, ref fy);//内部坐标
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref fz);
            vtPos = new XYZ(fx,fy,fz);
                        
            TagMode tagMode = TagMode.TM_ADDBY_CATEGORY;
            TagOrientation tagOrn = TagOrientation.Horizontal;
            Level level = GetEleLevel();
            // Without a level, or without a view for that level, no tag is created and null is
            // returned.
            if (level != null)
            {
                View view = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, level);
                if (view != null)
                {
                    IndependentTag tag = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                            view.Id,
                                            new Reference(m_ele),
                                            false,
                                            tagMode,
                                            tagOrn,
                                            vtPos);
                    TGsGlobal.States.GraphGroup.SetEleUseType(tag, iUseType);
                    return tag;
                }
            }
            return null;
        }
        //添加一新标记
        public IndependentTag AddATag(View pView, float x, float y, int iUseType)
        {
            if (pView == null) return null;

            // Only x and y are converted; the tag point keeps z at 0.
            double fx = 0.0, fy = 0.0, fz = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref fx, ref fy);//内部坐标
            XYZ vtPos = new XYZ(fx, fy, fz);

            TagMode tagMode = TagMode.TM_ADDBY_CATEGORY;
            TagOrientation tagOrn = TagOrientation.Horizontal;

            IndependentTag new_tag = IndependentTag.Create(
                                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                    pView.Id,
                                    new Reference(m_ele),
                                    false,
                                    tagMode,
                                    tagOrn,
                                    vtPos);

            TGsGlobal.States.GraphGroup.SetEleUseType(new_tag, iUseType);
            return new_tag;
        }
        public virtual void GetAMidPoint(ref float x, ref float y, ref float z)
        {
            // The default mid point is the origin in all three coordinates.
            x = y = z = 0;
        }
        public override bool IsPropertySet(Element pEle)
        {
            return m_cProperty.IsPropertySet(pEle);
        }
        public override bool OnGraphZ(float z)
        {
            // The lowest bottom point and the highest top point bound the wall, and z must lie
            // strictly between them after both are raised by 0.1; bottoms of 0 and 0.2 with tops
            // of 3 accept z from just over 0.1 to just under 3.1.
            float fZ1 = (float)m_cDownCoord1.z;
            if (fZ1 > m_cDownCoord2.z)
            {
                fZ1 = (float)m_cDownCoord2.z;
            }
            float fZ2 = (float)m_cUpCoord1.z;
            if (fZ2 < m_cUpCoord2.z)
            {
                fZ2 = (float)m_cUpCoord2.z;
            }

            if (z < fZ2 + 0.1f && z > fZ1 + 0.1f) return true;
            return false;
        }

        #region 构件名称和编号以及位置编号
        public void ModWallYZ(string sDescribe)
        {
            TGraphGroup pGroup = TGsGlobal.States.GraphGroup;
            // Writes sDescribe into the element's 预制编号 property, with an empty unit string.
            string[] s1 = {"预制编号"};
            string[] s2 = {sDescribe};
            string[] s3 = {""};
            pGroup.ModEleProperty(m_ele, s1, s2, s3);
        }

        // 是否是预剖面图
        public Boolean IsYZ()
        {
            string sKey = "预制编号";
            String pValue = "";
            String pUnit = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(m_ele, sKey, pValue, ref pUnit);

            if ((pUnit!=null) && (pUnit.Length>0))
            {
                return true ;
            }
            return false;
        }
        #endregion

        //---------------------用于墙体剪裁--------------------
        public virtual Boolean MergeWall(TWall pWall)
        {return false;}
        public virtual Reference FindRefenceForParallel(float xx1, float yy1, float xx2, float yy2, float cosangle, float sinangle, out float fDist)
        {
            // The default gives no reference and a distance of 0.
            fDist=0;
            return null;
        }
        public override bool CanDis()
        {
            // Returns false for a wall with no element or with 墙身编号 already set, and true
            // otherwise.
            if (m_ele == null) return false;
            string[] s1 = { "墙身编号" };
            if (TGsGlobal.States.GraphGroup.IsElePropertySeted(m_ele,s1))
            {
                return false;
            }
            return true;
        }
    }
}

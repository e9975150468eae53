/*
 * Wraps a Revit beam element (m_ele) as a graph object with two 3D end points, design properties
 * and links to the members at each end (m_pCB1, m_pCB2). It reads the design type, up to nine load
 * strings and the section-shape parameters from the element's parameters, and hands section
 * dimensions to CssCadInterface. It also places tags in level views. Revit (device) and user units
 * are converted through GraphGroup. GetAngle, GetBeamLength, GetAMidPoint and MergeBeam return
 * constants here, so results such as the tag position depend on a subclass overriding them.
 * IsSlantO only reflects the element once GetParamFromElement has filled the design type.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
	public partial class TBeam:TGraph
	{
		public SBeamDesign m_cProperty;//梁设计属性,若信息不完整应从共享参数中获取	
		public TCoord3D m_End1;       // 端点坐标 
		public TCoord3D m_End2;       // 端点坐标 
		public TWBeam m_pWBeam;	//该类型梁配筋信息
		
		public TBeam()
		{
			m_cProperty=new SBeamDesign();
		}
		/// <summary>
		/// The finalizer only drops the reference to the design properties; it releases nothing
		/// else.
		/// </summary>
		~TBeam()
		{
			m_cProperty=null;
		}

		public virtual float  GetAngle() { return 0.0f;}
		
		/// <summary>
		/// Maps the text of the "梁设计类型" parameter to a char code through the two parallel arrays
		/// and stores it in m_chDesignType; the method returns false whatever the lookup finds.
		/// </summary>
		public override bool GetParamFromElement(Document pDoc=null)
		{
			TGsGlobal.States.GraphGroup.GetValueFromString(m_ele,
				"梁设计类型",
				SBeamDesign.m_DesignTypeStringArray,
				SBeamDesign.m_DesignTypeValueArray,
				ref m_cProperty.m_chDesignType);

			return false;
		}
		/// <summary>
		/// The base version ignores the second point and reports the first point as the crossing,
		/// always returning true.
		/// </summary>
		public virtual bool GetCrossPointForEnd(float xx1,float yy1,float xx2,float yy2,
		                                        ref float xx3,ref float yy3)
		{
			xx3=xx1;
			yy3=yy1;
			return true;
		}

		/// <summary>
		/// Starts from 0.2 by 0.5 in user units. Width is then taken from the Y extent and height
		/// from the Z extent of the family symbol's bounding box, so the type's geometry is
		/// measured, not the placed instance. Width is raised to at least 0.1.
		/// </summary>
		public override void GetBHFromEle(ref float fB, ref float fH)
		{
			fB=0.2f;
			fH=0.5f;
			
			if(m_ele!=null)
			{
				FamilyInstance pFamilyInstance=(FamilyInstance) m_ele;
				if(pFamilyInstance!=null && pFamilyInstance.Symbol!=null)
				{
					BoundingBoxXYZ box=pFamilyInstance.Symbol.get_BoundingBox(null);
					if(box!=null)
					{
						TGsGlobal.States.GraphGroup.DeviceToUser(ref fB,ref fH,Math.Abs(box.Max.Y-box.Min.Y),Math.Abs(box.Max.Z-box.Min.Z));
						if(fB<0.1f)
						{
							fB=0.1f;
						}
					}
				}
			}
		}

		public virtual float GetBeamLength() { return 0.2f;}
		//梁两端相接的构件有相同构件
		public bool EndInSameBranch()
		{
			if(m_pCB1==null) return false;
			if(m_pCB2==null) return false;

			return false;
		}
		/// <summary>
		/// The left and right flags and the end-member links are swapped together with the end
		/// points, because reversing the beam mirrors which side is left and which member sits at
		/// End1.
		/// </summary>
		public override void ChangeDir()
		{
			TCoord3D point3=m_End1;
			m_End1=m_End2;
			m_End2=point3;
			bool bOldLeft=m_bLeft;			
			m_bLeft=m_bRight;
			m_bRight=bOldLeft;	
			
			TGraph pGraph=m_pCB1;
			m_pCB1=m_pCB2;
			m_pCB2=pGraph;
		}	
		public override float GetEndAngle()
		{
			// Uses only x and y, so the angle is the direction in plan from End1 to End2.
			return TGsGlobal.GetAngle(m_End1.x,m_End1.y,m_End2.x,m_End2.y);
		}
		public override void GetTwoEnd(ref float x1, ref float y1,ref float z1, ref float x2, ref float y2,ref float z2)
		{
			x1=m_End1.x;
			y1=m_End1.y;
			z1=m_End1.z;
			x2=m_End2.x;
			y2=m_End2.y;
			z2=m_End2.z;
		}
        /// <summary>
        /// Plan-only overload; the z coordinates are dropped.
        /// </summary>
        public override void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
			x1 = m_End1.x;
			y1 = m_End1.y;
			x2 = m_End2.x;
			y2 = m_End2.y;
		}
        public bool IsSlantO()
		{
			// Design-type codes 7 and 8, as stored by GetParamFromElement, mark the beam as
			// slanted.
			if(m_cProperty.m_chDesignType==(char)7  || m_cProperty.m_chDesignType==(char)8)
			{
				return true;
			}
			
			return false;
		}
		public override bool IsLayerGraph(Level pLevel)
		{
			// A beam belongs to a level only when its element's level has the same Id and it is
			// not slanted.
			Level pELevel=GetEleLevel();
			if(pELevel==null || pELevel.Id!=pLevel.Id) return false;

			if(IsSlantO()) return false;
			
			return true;
		}

		/// <summary>
		/// Rebuilds the load list from the element parameters "荷载1" to "荷载9"; the loop stops before
		/// 10. An existing list is cleared and reused rather than replaced.
		/// </summary>
		public override void FormFemLoadFromShareParam()
		{
			if(m_ele==null)	return;

			//初始化荷载链表
			if(m_pLoadHead!=null)
			{
				m_pLoadHead.Clear();
			}
			else
			{
				m_pLoadHead=new TLinkedList<CFemLoad>();
			}

			//从构件参数“荷载i”中读取荷载
			short i;
			for(i=1;i<10;i++)
			{
				string sValue;
				Parameter para;
				string sPmName="荷载"+i.ToString();
				IList<Parameter> plt=m_ele.GetParameters(sPmName);
				// A missing parameter is skipped, and only the first parameter with that name is
				// read.
				if(plt.Count<=0) continue;
				para=plt[0];
				if(para==null) continue;

				sValue=para.AsString();
				if(TGsGlobal.States.GraphGroup.FormBeamLoadFromStr(sValue,this.m_pLoadHead))
				{
					// Relies on FormBeamLoadFromStr appending the parsed load at the end of the
					// list when it returns true. The load is stamped with the element and the slot
					// number i so it can be traced back to its parameter.
					m_pLoadHead.Last.Value.m_ele=m_ele;
					m_pLoadHead.Last.Value.m_oNum=i;
				}
			}//for
		}
		/// <summary>
		/// Builds a section descriptor from the family symbol. The family name is matched by
		/// substring to choose the section kind, with type code 1, 9 or 63. Every dimension
		/// defaults to 0, and lengths are converted from feet to metres. A family matching none of
		/// the names returns without calling SetBJM.
		/// </summary>
		public void SetBjm()
		{
			FamilyInstance pFI=m_ele as FamilyInstance;
			if(pFI==null)
			{
				return;
			}
			FamilySymbol pFm=pFI.Symbol;

			CssCadInterface.SBJM bjm=new CssCadInterface.SBJM();
			bjm.m_fa1=0;
			bjm.m_fa2=0;
			bjm.m_fa3=0;
			bjm.m_fa4=0;
			bjm.m_fa5=0;
			bjm.m_fa6=0;

			bjm.m_fh1=0;
			bjm.m_fh2=0;
			bjm.m_fh3=0;
			bjm.m_fh4=0;
			bjm.m_fh5=0;
			bjm.m_fh6=0;
			bjm.m_fh7=0;
			bjm.m_fh8=0;

			string FmName=pFm.Family.Name;
			if(FmName.IndexOf("矩形变截面")>=0)
			{
				IList<Parameter> plistH=pFm.GetParameters("h");
				// A variable section needs both h and u; if either is absent nothing is sent.
				if(plistH==null || plistH.Count==0) return;

				IList<Parameter> plistU=pFm.GetParameters("u");
				if(plistU==null || plistU.Count==0) return;
				
				bjm.m_type=(char)1;
				bjm.m_fh1=(float)CyriLin.FtToM(plistH[0].AsDouble());
				bjm.m_fh2=(float)CyriLin.FtToM(plistU[0].AsDouble());
			}
			else if(FmName.IndexOf("加腋")>=0)
			{
				IList<Parameter> plistA1=pFm.GetParameters("a1");
				IList<Parameter> plistA2=pFm.GetParameters("a2");
				IList<Parameter> plistA3=pFm.GetParameters("a3");
				IList<Parameter> plistA4=pFm.GetParameters("a4");

				IList<Parameter> plistH1=pFm.GetParameters("h1");
				IList<Parameter> plistH2=pFm.GetParameters("h2");
				IList<Parameter> plistH3=pFm.GetParameters("h3");
				IList<Parameter> plistH4=pFm.GetParameters("h4");

				bjm.m_type=(char)9;
				// Each dimension parameter is optional; an absent one stays 0.
				if(plistA1!=null && plistA1.Count>0) bjm.m_fa1=(float)CyriLin.FtToM(plistA1[0].AsDouble());
				if(plistA2!=null && plistA2.Count>0) bjm.m_fa2=(float)CyriLin.FtToM(plistA2[0].AsDouble());
				if(plistA3!=null && plistA3.Count>0) bjm.m_fa3=(float)CyriLin.FtToM(plistA3[0].AsDouble());
				if(plistA4!=null && plistA4.Count>0) bjm.m_fa4=(float)CyriLin.FtToM(plistA4[0].AsDouble());

				if(plistH1!=null && plistH1.Count>0) bjm.m_fh1=(float)CyriLin.FtToM(plistH1[0].AsDouble());
				if(plistH2!=null && plistH2.Count>0) bjm.m_fh2=(float)CyriLin.FtToM(plistH2[0].AsDouble());
				if(plistH3!=null && plistH3.Count>0) bjm.m_fh3=(float)CyriLin.FtToM(plistH3[0].AsDouble());
				if(plistH4!=null && plistH4.Count>0) bjm.m_fh4=(float)CyriLin.FtToM(plistH4[0].AsDouble());

				// Magnitudes under 0.003 m are snapped to zero, so a value of 0.002 or -0.001
				// becomes 0.
				if(Math.Abs(bjm.m_fa1)<0.003) bjm.m_fa1=0.0f;
				if(Math.Abs(bjm.m_fa2)<0.003) bjm.m_fa2=0.0f;
				if(Math.Abs(bjm.m_fa3)<0.003) bjm.m_fa3=0.0f;
				if(Math.Abs(bjm.m_fa4)<0.003) bjm.m_fa4=0.0f;

				if(Math.Abs(bjm.m_fh1)<0.003) bjm.m_fh1=0.0f;
				if(Math.Abs(bjm.m_fh2)<0.003) bjm.m_fh2=0.0f;
				if(Math.Abs(bjm.m_fh3)<0.003) bjm.m_fh3=0.0f;
				if(Math.Abs(bjm.m_fh4)<0.003) bjm.m_fh4=0.0f;
			}
		    else if(FmName.IndexOf("加水平腋")>=0)
			{
				IList<Parameter> plistA1=pFm.GetParameters("a1");
				IList<Parameter> plistA2=pFm.GetParameters("a2");
				IList<Parameter> plistA3=pFm.GetParameters("a3");
				IList<Parameter> plistA4=pFm.GetParameters("a4");
				IList<Parameter> plistA5=pFm.GetParameters("a5");
				IList<Parameter> plistA6=pFm.GetParameters("a6");

				IList<Parameter> plistH1=pFm.GetParameters("h1");
				IList<Parameter> plistH2=pFm.GetParameters("h2");
				IList<Parameter> plistH3=pFm.GetParameters("h3");
				IList<Parameter> plistH4=pFm.GetParameters("h4");
				IList<Parameter> plistH5=pFm.GetParameters("h5");
				IList<Parameter> plistH6=pFm.GetParameters("h6");
				IList<Parameter> plistH7=pFm.GetParameters("h7");
				IList<Parameter> plistH8=pFm.GetParameters("h8");

				bjm.m_type=(char)63;
				if(plistA1!=null && plistA1.Count>0)bjm.m_fa1=(float)CyriLin.FtToM(plistA1[0].AsDouble());
				if(plistA2!=null && plistA2.Count>0)bjm.m_fa2=(float)CyriLin.FtToM(plistA2[0].AsDouble());
				if(plistA3!=null && plistA3.Count>0)bjm.m_fa3=(float)CyriLin.FtToM(plistA3[0].AsDouble());
				if(plistA4!=null && plistA4.Count>0)bjm.m_fa4=(float)CyriLin.FtToM(plistA4[0].AsDouble());
				if(plistA5!=null && plistA5.Count>0)bjm.m_fa5=(float)CyriLin.FtToM(plistA5[0].AsDouble());
				if(plistA6!=null && plistA6.Count>0)bjm.m_fa6=(float)CyriLin.FtToM(plistA6[0].AsDouble());
			
				if(plistH1!=null && plistH1.Count>0)bjm.m_fh1=(float)CyriLin.FtToM(plistH1[0].AsDouble());
				if(plistH2!=null && plistH2.Count>0)bjm.m_fh2=(float)CyriLin.FtToM(plistH2[0].AsDouble());
				if(plistH3!=null && plistH3.Count>0)bjm.m_fh3=(float)CyriLin.FtToM(plistH3[0].AsDouble());
				if(plistH4!=null && plistH4.Count>0)bjm.m_fh4=(float)CyriLin.FtToM(plistH4[0].AsDouble());
				if(plistH5!=null && plistH5.Count>0)bjm.m_fh5=(float)CyriLin.FtToM(plistH5[0].AsDouble());
				if(plistH6!=null && plistH6.Count>0)bjm.m_fh6=(float)CyriLin.FtToM(plistH6[0].AsDouble());
				if(plistH7!=null && plistH7.Count>0)bjm.m_fh7=(float)CyriLin.FtToM(plistH7[0].AsDouble());
				if(plistH8!=null && plistH8.Count>0)bjm.m_fh8=(float)CyriLin.FtToM(plistH8[0].AsDouble());

				if(Math.Abs(bjm.m_fa1)<0.003) bjm.m_fa1=0.0f;
				if(Math.Abs(bjm.m_fa2)<0.003) bjm.m_fa2=0.0f;
				if(Math.Abs(bjm.m_fa3)<0.003) bjm.m_fa3=0.0f;
				if(Math.Abs(bjm.m_fa4)<0.003) bjm.m_fa4=0.0f;
				if(Math.Abs(bjm.m_fa5)<0.003) bjm.m_fa5=0.0f;
				if(Math.Abs(bjm.m_fa6)<0.003) bjm.m_fa6=0.0f;

	
				if(Math.Abs(bjm.m_fh1)<0.003) bjm.m_fh1=0.0f;
				if(Math.Abs(bjm.m_fh2)<0.003) bjm.m_fh2=0.0f;
				if(Math.Abs(bjm.m_fh3)<0.003) bjm.m_fh3=0.0f;
				if(Math.Abs(bjm.m_fh4)<0.003) bjm.m_fh4=0.0f;
				if(Math.Abs(bjm.m_fh5)<0.003) bjm.m_fh5=0.0f;
				if(Math.Abs(bjm.m_fh6)<0.003) bjm.m_fh6=0.0f;
				if(Math.Abs(bjm.m_fh7)<0.003) bjm.m_fh7=0.0f;
				if(Math.Abs(bjm.m_fh8)<0.003) bjm.m_fh8=0.0f;
			}
			else
			{
				return;
			}
			
			// The descriptor is passed by reference to the external interface only after every
			// branch has filled it.
			CssCadInterface.SetBJM(ref bjm);
		}
		public override void AddLoad(CFemLoad pFemLoad)
		{
			// Delegates to GraphGroup with this beam's own load list and element.
			TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, m_pLoadHead, m_ele);
		}

		//添加归并类别标注，返回已经成功添加的图元
		public override IndependentTag AddLoadTag( FamilySymbol familySymbol, int iUseType)
		{
			if (m_ele == null)
				return null;

			//求构件中点
			float x = 0, y = 0, z = 0;
			GetAMidPoint(ref x, ref y, ref z);

			//放置标签符号的
			XYZ location;

			// Angles in (92, 272] are turned by 180 degrees, for example 180 becomes 360 and then
			// wraps to 0.
			float fAngle = GetEndAngle();
			if (fAngle > 92.0f && fAngle <= 272.0f)
			{
				fAngle += 180.0f;
				if (fAngle >= 360.0f) fAngle -= 360.0f;
			}

			// Because absolute values are used, the tag always moves toward +x and -y by half the
			// width plus 0.175. For example, with m_fB 0.3 at angle 0, the offset is 0.325, all of
			// it in y; at 90 degrees it is all in x.
			x += (float)Math.Abs((m_fB * 0.5f + 0.175f) * (float)Math.Sin(fAngle * Math.PI / 180.0));
			y -= (float)Math.Abs((m_fB * 0.5f + 0.175f) * (float)Math.Cos(fAngle * Math.PI / 180.0));

			double x1 = 0, y1 = 0, z1 = 0;
			// The point is converted back to Revit units, with z converted by a separate call.
			TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref x1, ref y1);
			TGsGlobal.States.GraphGroup.UserToDevice(z, ref z1);
			location = new XYZ(x1, y1, z1);

			//构件类型
			TagMode tagMode = TagMode.TM_ADDBY_CATEGORY;
			//0表示水平放置
			TagOrientation tagOrientation = TagOrientation.Horizontal;

			//指定层视图
			Level level = GetEleLevel();
			// A tag is created only when the element has a level and that level has a view;
			// otherwise null is returned. SetEleUseType then records iUseType on the new tag.
			if (level != null)
			{
				View view = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, level);
				if (view != null)
				{
					IndependentTag newT = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, view.Id,
						new Reference(m_ele), false, tagMode, tagOrientation, location);
					TGsGlobal.States.GraphGroup.SetEleUseType(newT, iUseType);
					return newT;
				}
			}
			
			return null;
		}
        /// <summary>
        /// Places a tag at the given user-unit plan point with z 0 in the given view. A null view
        /// yields null.
        /// </summary>
        public IndependentTag AddATag(View pView, float x, float y, int iUseType)
        {
            if (pView == null) return null;

            //放置标签符号的
            XYZ location;

            double x1 = 0, y1 = 0, z1 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref x1, ref y1);
            location = new XYZ(x1, y1, z1);

            //构件类型
            TagMode tagMode = TagMode.TM_ADDBY_CATEGORY;
            //0表示水平放置
            TagOrientation tagOrientation = TagOrientation.Horizontal;

            IndependentTag newT = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pView.Id,
                new Reference(m_ele), false, tagMode, tagOrientation, location);
            TGsGlobal.States.GraphGroup.SetEleUseType(newT, iUseType);

            return newT;
        }
        public virtual void GetAMidPoint(ref float x, ref float y, ref float z)
		{
			// The base midpoint is the origin, so AddLoadTag positions relative to 0,0,0 unless
			// overridden.
			x=y=z=0.0f;
		}
		public override bool IsPropertySet(Element pEle)
		{
			return m_cProperty.IsPropertySet(pEle);
		}
		/// <summary>
		/// The accepted band runs from the lower end minus the section height up to the higher end,
		/// with both limits shifted up by 0.1 and both excluded. For example, with ends at z 3.0
		/// and h 0.5, it returns true for 2.6 &lt; z &lt; 3.1.
		/// </summary>
		public override bool OnGraphZ(float z)
		{
			float fMinZ=m_End1.z;
			if(fMinZ>m_End2.z)
			{
				fMinZ=m_End2.z;
			}
			float a,h;
			a=h=0.5f;
			GetBHFromEle(ref a,ref h);
			fMinZ=fMinZ-h;

			float fMaxZ=m_End1.z;
			if(fMaxZ<m_End2.z)
			{
				fMaxZ=m_End2.z;
			}
			if(z<fMaxZ+0.1f && z>fMinZ+0.1f)
			{
				return true;
			}	
			return false;
		}
		/// <summary>
		/// Writes the text to the "叠合编号" property with an empty unit; IsDL reads the same property
		/// back.
		/// </summary>
		public void ModBeamDL(string sDescribe)
		{
			string[] strArray=new string[1]{"叠合编号"};
			string[] strArrayValue=new string[1]{sDescribe};
			string[] strArrayUnit=new string[]{""};
			TGsGlobal.States.GraphGroup.ModEleProperty(m_ele,strArray,strArrayValue,strArrayUnit);			
		}
		public bool IsDL()
		{
			string sPropertyName="叠合编号";
			string sValue="";
			TGsGlobal.States.GraphGroup.GetValueFromString(m_ele,sPropertyName,"",ref sValue);	
			// Any non-empty value counts as set.
			if(sValue!=null && sValue.Length>0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the mean end height relative to the top level's elevation, converted to user
		/// units. For example, ends at 3.0 and 3.2 against elevation 3.0 give 0.1. Results under
		/// 0.001 in size become 0, and a missing top level gives 0.
		/// </summary>
		public override float GetHeighOfCenter()
		{
			if(m_pTopLevel==null) return 0;
			
			float fHei=0;
			float x1,y1,z1,x2,y2,z2;
			x1=y1=z1=x2=y2=z2=0;
			GetTwoEnd(ref x1,ref y1,ref z1,ref x2,ref y2,ref z2);

			float fElevation=0;
			TGsGlobal.States.GraphGroup.DeviceToUser(ref fElevation,m_pTopLevel.Elevation);
			
			fHei=0.5f*(z1+z2)-fElevation;
			if(Math.Abs(fHei)<0.001)
			{
				fHei=0.0f;
			}			
			return fHei;
		}
		public virtual bool MergeBeam(TBeam pBeam)
		{
			return false;
		}

		/// <summary>
		/// Returns true only when an element exists and its "连续梁编号" property is not yet set.
		/// </summary>
		public override bool CanDis()
		{
			if(m_ele==null) return false;

			string[] s=new string[1]{"连续梁编号"};
			if(!TGsGlobal.States.GraphGroup.IsElePropertySeted(m_ele,s))
			{
				return true;
			}

			return false;
		}
	}
}

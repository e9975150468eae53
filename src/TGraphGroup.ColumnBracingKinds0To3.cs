/*
 * Places steel bracing members between two structural columns in a Revit model, in four layouts,
 * and provides helpers that create a single beam or column and read section sizes. Each
 * SetColSupport variant first gets the left and right column positions and instances for a picked
 * point and angle, then the level pair around z. It then builds a collector of existing framing or
 * columns and works out member endpoints at heights fH1 and fH2 above the column coordinates.
 * Every endpoint pair goes through ModEndToColCeneter with both column instances before FormABeam
 * or FormACol creates the member. Those two helpers skip members that are degenerate or that the
 * overlap checks report as already present, and return null in that case.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;

using System.Data.OleDb;
using System.Collections;
using Autodesk.Revit.DB.ExtensibleStorage;
using PrivoNiaTools;
using System.Windows.Forms;
namespace PrivoNia
{
	public partial class TGraphGroup:TGraph
	{
		/// <summary>
		/// Beam parameter ids are cast from raw integers rather than named enum members; FormABeam
		/// writes the two end shortening lengths into them, start end first, then the other end.
		/// </summary>
		private const BuiltInParameter ParamEndCutback1=(BuiltInParameter)(-1152357);
		private const BuiltInParameter ParamEndCutback2=(BuiltInParameter)(-1152358);
		
		/// <summary>
		/// Returns false, with only the defaults written, for a family whose name contains none of
		/// the four recognised literals. Otherwise it returns true and fills each output that has a
		/// parameter name mapped for that family. Parameter values are read as doubles and passed
		/// through RevitMaths.FtToM; for example, a value of 0.328 in model units becomes about
		/// 0.1.
		/// </summary>
		public bool GetBeamBH(FamilySymbol pFamilySymbol,ref float fB,ref float fH,ref float fT1,ref float fT2,ref float x0,ref float y0)
		{
			
			// Defaults stay in effect for any size the family does not define, e.g. the Z-section
			// branches set no offset names, so x0 and y0 remain 0.
			fB=fH=0.4f;
			x0=y0=0.0f;
			fT1=fT2=0.1f;
			
			// An empty name means the matching output is not read, so x0, y0 or the thicknesses
			// keep their defaults for that family.
			string sb="",sh="",st1="",st2="",sx0="",sy0="";
			
			// Family names are matched with Contains, so the first branch whose literal appears
			// anywhere in the name decides the parameter names; order matters if one literal were
			// part of a longer family name. Every branch maps st1 and st2 to the same parameter,
			// so fT1 and fT2 end up equal.
			if(pFamilySymbol.FamilyName.Contains("GS-薄壁角钢框架")==true)
			{
				sb="b";sh="B";st1="t";st2="t";
				sb="b";sx0="x";sy0="y";
			}
			else if(pFamilySymbol.FamilyName.Contains("GS-薄壁卷边Z形钢框架")==true)
			{
				sb="B";sh="H";st1="t";st2="t";
			}
			else if(pFamilySymbol.FamilyName.Contains("GS-薄壁斜卷边Z形钢框架")==true)
			{
				sb="b";sh="h";st1="t";st2="t";
			}
			else if(pFamilySymbol.FamilyName.Contains("GS-薄壁卷边槽钢框架")==true)
			{
				sb="B";sh="H";st1="t";st2="t";sx0="x";
			}
			else return false;
			IList<Parameter> cParamerterList;
			// Only the first parameter returned for a name is used; if the type has no parameter
			// of that name, the default for that output stays.
			cParamerterList=pFamilySymbol.GetParameters(sb);
			if(cParamerterList.Count>0)
			{
				Parameter cParamerter=cParamerterList[0];
				if(cParamerter!=null)
					fB=RevitMaths.FtToM((float)cParamerter.AsDouble());
			}
			cParamerterList=pFamilySymbol.GetParameters(sh);
			if(cParamerterList.Count>0)
			{
				Parameter cParamerter=cParamerterList[0];
				if(cParamerter!=null)
					fH=RevitMaths.FtToM((float)cParamerter.AsDouble());
			}
			// Offsets are read only when the branch mapped a name, which here is x and y for the
			// first family and x alone for the channel family.
			if(sx0.Length>0)
			{
				cParamerterList=pFamilySymbol.GetParameters(sx0);
				if(cParamerterList.Count>0)
				{
					Parameter cParamerter=cParamerterList[0];
					if(cParamerter!=null)
						x0=RevitMaths.FtToM((float)cParamerter.AsDouble());
				}
			}
			if(sy0.Length>0)
			{
				cParamerterList=pFamilySymbol.GetParameters(sy0);
				if(cParamerterList.Count>0)
				{
					Parameter cParamerter=cParamerterList[0];
					if(cParamerter!=null)
						y0=RevitMaths.FtToM((float)cParamerter.AsDouble());
				}
			}
			if(st1.Length>0)
			{
				cParamerterList=pFamilySymbol.GetParameters(st1);
				if(cParamerterList.Count>0)
				{
					Parameter cParamerter=cParamerterList[0];
					if(cParamerter!=null)
						fT1=RevitMaths.FtToM((float)cParamerter.AsDouble());
				}
			}
			if(st2.Length>0)
			{
				cParamerterList=pFamilySymbol.GetParameters(st2);
				if(cParamerterList.Count>0)
				{
					Parameter cParamerter=cParamerterList[0];
					if(cParamerter!=null)
						fT2=RevitMaths.FtToM((float)cParamerter.AsDouble());
				}
			}
			return true;
		}		
		
		/// <summary>
		/// Creates one line-based framing member from cEnd1 to cEnd2 on upLevel, or returns null.
		/// chZJust defaults to 2, which the trailing comment ties to endpoints lying on the beam
		/// centre. End shortening lengths are given in the same units as the coordinates and are
		/// converted through millimetres before they are written.
		/// </summary>
		public Autodesk.Revit.DB.Element FormABeam(TCoord3D cEnd1,TCoord3D cEnd2,float fBeamAngle,Autodesk.Revit.DB.Level upLevel,string sSectLibName,string sSectName,FilteredElementCollector collectorBeam,float fEndShortLen1=0.0f,float fEndShortLen2=0.0f,int chZJust=2)//chZJust-坐标设计为梁中心
		{
			Element element=null;
			// Members whose ends are within 0.1 in both x and y are not created, because they are
			// vertical or near zero length in plan.
			if(Math.Abs(cEnd1.x-cEnd2.x)<0.1 && Math.Abs(cEnd1.y-cEnd2.y)<0.1)
				return element;
			// The overlap test is run against the caller's framing collector, so a member matching
			// existing framing is skipped and null is returned.
			if(TGsGlobal.States.GraphGroup.JudgeBeamOverlap(cEnd1.x,cEnd1.y,cEnd1.z,cEnd2.x,cEnd2.y,cEnd2.z,upLevel,collectorBeam)==false)	
			{
				
				FamilySymbol pBeamTypeSymbol=null;
				
				pBeamTypeSymbol=TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(sSectLibName,sSectName,false);
				if(pBeamTypeSymbol!=null)
				{
					// Values 0 and 3 select top and bottom flange alignment; for a rotated section
					// the code does not pass them on but moves the endpoints instead.
					if(chZJust==0 || chZJust==3)
					{//上翼缘对齐
						// Only a rotation above 1 degree triggers the shift. For example, with
						// fBeamAngle 45, chZJust 0 and fUpOffset 0.15, both ends drop by 0.15 and
						// the beam is then set to justification 2. Below 1 degree, 0 or 3 goes
						// straight to the Z_JUSTIFICATION parameter.
						if(Math.Abs(fBeamAngle)>1.0)
						{
							float fUpOffset=0.0f,fDownOffset=0.0f;
							if(GetBeamTopBottomOffset(pBeamTypeSymbol,fBeamAngle,ref fUpOffset,ref fDownOffset)==true)
							{
								if(chZJust==0)
								{
									cEnd1.z-=fUpOffset;
									cEnd2.z-=fUpOffset;
								}
								else
								{//下翼缘对齐
									cEnd1.z-=fDownOffset;
									cEnd2.z-=fDownOffset;
								}
							}
							// The justification is reset to 2 even if GetBeamTopBottomOffset
							// returned false, in which case the endpoints are left unshifted.
							chZJust=2;
						}
					}
					// The result is dereferenced at once, so this path relies on FormALineBeam
					// returning an element.
					element=TGsGlobal.States.GraphGroup.FormALineBeam(pBeamTypeSymbol,upLevel,cEnd1,cEnd2,fBeamAngle);
					Parameter cParam=element.get_Parameter(BuiltInParameter.Z_JUSTIFICATION);
					
					if(cParam!=null)
						cParam.Set(chZJust);
					
					// Cutbacks are written only where the parameter exists and is writable, so
					// members whose type lacks them are left unchanged.
					cParam=element.get_Parameter(ParamEndCutback1);
					if(cParam!=null && cParam.IsReadOnly==false)
						cParam.Set(RevitMaths.MMToFt_d(TGsGlobal.mTomm(fEndShortLen1)));
					
					cParam=element.get_Parameter(ParamEndCutback2);
					if(cParam!=null && cParam.IsReadOnly==false)
						cParam.Set(RevitMaths.MMToFt_d(TGsGlobal.mTomm(fEndShortLen2)));
				}
			}
			return element;
			
		}
		
		
		
		/// <summary>
		/// Layout 0 builds three members from the left and right column data: a diagonal from the
		/// right column at fH1 to the left column at fH2, and a pair of members meeting at
		/// mid-span. Nothing is created if the columns or levels cannot be found.
		/// </summary>
		public void SetColSupport0(float x,float y,float z,float fAn,CSetColSupport0Param cSetColSupportParam)
		{
			TCoord3D cLeftCoord=new TCoord3D(),cLeftTopCoord=new TCoord3D(),cRightCoord=new TCoord3D(),cRightTopCoord=new TCoord3D();
			
			FamilyInstance familyInstanceLeft=null,familyInstanceRight=null;
			// cLeftCoord and cRightCoord are the only results used for geometry; the top
			// coordinates are filled but not read here.
			if(GetLeftRightColInform(x,y,z,fAn,ref cLeftCoord,ref cLeftTopCoord,ref cRightCoord,ref cRightTopCoord,ref familyInstanceLeft,ref familyInstanceRight)==true
			  )//构件所用的柱-左和右
			{
				Level upLevel=null,downLevel=null;
				// upLevel is the host level for every beam created below, and downLevel is not
				// used in this layout.
				if(GetLevel(z,ref downLevel,ref upLevel)==true)
				{
					// One collector is shared by every FormABeam call in the layout, so the
					// overlap check sees the same framing set each time.
					FilteredElementCollector collectorBeam=new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
					collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
					
								//左斜杆
					TCoord3D LeftCoordTop=new TCoord3D(),LeftCoord=new TCoord3D();
					// The first diagonal uses a -90 degree section rotation; the two later members
					// use 0.
					float fAngle=-90.0f;
					LeftCoordTop.x=cRightCoord.x;LeftCoordTop.y=cRightCoord.y;
					LeftCoordTop.z=cRightCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cLeftCoord.x;LeftCoord.y=cLeftCoord.y;LeftCoord.z=cLeftCoord.z+cSetColSupportParam.fH2;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					
					
					Element element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sSupportSectLibName,cSetColSupportParam.sSupportSectName,collectorBeam);
					
					//下上水平杆一下一上
					fAngle=0;
					// The meeting point is at mid-span in plan and at the mean of fH1 and fH2 in
					// height. For example, fH1 3 and fH2 1 give a height of base + 2.
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=0.5f*(cLeftCoord.x+cRightCoord.x);
					LeftCoord.y=0.5f*(cLeftCoord.y+cRightCoord.y);LeftCoord.z=cLeftCoord.z+0.5f*(cSetColSupportParam.fH1+cSetColSupportParam.fH2);
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sSupportSectLibName,cSetColSupportParam.sSupportSectName,collectorBeam);
					
					//右斜杆
					LeftCoordTop.x=0.5f*(cLeftCoord.x+cRightCoord.x);
					// This member runs from that mid-span point to the right column at fH2 and
					// reuses the 0 degree angle set above.
					LeftCoordTop.y=0.5f*(cLeftCoord.y+cRightCoord.y);
					LeftCoordTop.z=cLeftCoord.z+0.5f*(cSetColSupportParam.fH1+cSetColSupportParam.fH2);
					LeftCoord.x=cRightCoord.x;
					LeftCoord.y=cRightCoord.y;
					LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH2;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sSupportSectLibName,cSetColSupportParam.sSupportSectName,collectorBeam);
				}
			}
		}
		/// <summary>
		/// Layout 1 places a zig-zag of iN upper diagonals between the columns, then a horizontal
		/// at fH1 and two end members. Each group uses its own library and section name from the
		/// parameter object.
		/// </summary>
		public void SetColSupport1(float x,float y,float z,float fAn,CSetColSupport1Param cSetColSupportParam)
		{
			TCoord3D cLeftCoord=new TCoord3D(),cLeftTopCoord=new TCoord3D(),cRightCoord=new TCoord3D(),cRightTopCoord=new TCoord3D();
			
			FamilyInstance familyInstanceLeft=null,familyInstanceRight=null;
			if(GetLeftRightColInform(x,y,z,fAn,ref cLeftCoord,ref cLeftTopCoord,ref cRightCoord,ref cRightTopCoord,ref familyInstanceLeft,ref familyInstanceRight)==true
			  )//构件所用的柱-左和右
			{
				Level upLevel=null,downLevel=null;
				if(GetLevel(z,ref downLevel,ref upLevel)==true)
				{
					FilteredElementCollector collectorBeam=new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
					collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
					
								//左斜杆
					TCoord3D LeftCoordTop=new TCoord3D(),LeftCoord=new TCoord3D();
					
					float fAngle=180.0f;					
					List<TCoord3D> cCoordList=new  List<TCoord3D>();
					// The plan span is split into iN equal steps; z is set per point below, so the
					// step carries no height.
					TCoord3D cStep=new TCoord3D((cRightCoord.x-cLeftCoord.x)/(float)cSetColSupportParam.iN,(cRightCoord.y-cLeftCoord.y)/(float)cSetColSupportParam.iN,0);
					// Points 0..iN alternate between fH2 on even indices and fH1 on odd ones. For
					// example, iN 4 gives heights fH2, fH1, fH2, fH1, fH2 and four diagonals.
					for(int i=0;i<=cSetColSupportParam.iN;i++)
					{
						if(i%2==0) cCoordList.Add(new TCoord3D(cLeftCoord.x+cStep.x*i,cLeftCoord.y+cStep.y*i,cLeftCoord.z+cSetColSupportParam.fH2));
						else             cCoordList.Add(new TCoord3D(cLeftCoord.x+cStep.x*i,cLeftCoord.y+cStep.y*i,cLeftCoord.z+cSetColSupportParam.fH1));
					}
					//斜支撑
					for(int i=0;i<cCoordList.Count-1;i++)
					{//上翼
						// Consecutive list points form each diagonal.
						LeftCoordTop=cCoordList[i];LeftCoord=cCoordList[i+1];
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);								
						Element element=FormABeam(LeftCoordTop ,LeftCoord ,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorBeam);
					}
					//下横杆
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					// The lower horizontal runs the full span at height fH1 on both columns, using
					// the horizontal-member section.
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cRightCoord.x;
					LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH1;
					
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					Element element2=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sHornSupportSectLibName,cSetColSupportParam.sHornSupportSectName,collectorBeam);
					
					// The end members join each column coordinate to the neighbouring point of the
					// zig-zag, index 1 at the left and index Count-2 at the right, so at least one
					// step is needed for these indices.
					LeftCoordTop=cLeftCoord;
					LeftCoord=cCoordList[1];
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					Element element1=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
					
					// Both end members use the lower-member section names.
					LeftCoordTop=cCoordList[cCoordList.Count-2];
					LeftCoord=cRightCoord;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element2=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName,cSetColSupportParam.sDownSupportSectName,collectorBeam);
				}
			}
		}
		/// <summary>
		/// Layout 2 places an upper set of three members using the upper section: a full-span
		/// diagonal and two members that meet at mid-span. It adds a horizontal at fH1 and, unless
		/// bOnlyUpSupport is set, three lower members below fH1.
		/// </summary>
		public void SetColSupport2(float x,float y,float z,float fAn,CSetColSupport2Param cSetColSupportParam)
		{
			TCoord3D cLeftCoord=new TCoord3D(),cLeftTopCoord=new TCoord3D(),cRightCoord=new TCoord3D(),cRightTopCoord=new TCoord3D();
			
			FamilyInstance familyInstanceLeft=null,familyInstanceRight=null;
			if(GetLeftRightColInform(x,y,z,fAn,ref cLeftCoord,ref cLeftTopCoord,ref cRightCoord,ref cRightTopCoord,ref familyInstanceLeft,ref familyInstanceRight)==true
			  )//构件所用的柱-左和右
			{
				Level upLevel=null,downLevel=null;
				if(GetLevel(z,ref downLevel,ref upLevel)==true)
				{
					FilteredElementCollector collectorBeam=new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
					collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
					
								//左斜杆
					TCoord3D LeftCoordTop=new TCoord3D(),LeftCoord=new TCoord3D();
					
					float fAngle=180.0f;					
					
					// The first diagonal runs from the left column at fH1 to the right column at
					// fH2.
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cRightCoord.x;LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH2;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					
					
					Element element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorBeam);
					
					// The meeting point is at mid-span in plan and at the mean of fH1 and fH2 in
					// height, as in layout 0. Here the members start from the right column at fH1.
					LeftCoordTop.x=cRightCoord.x;LeftCoordTop.y=cRightCoord.y;
					LeftCoordTop.z=cRightCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=0.5f*(cLeftCoord.x+cRightCoord.x);
					LeftCoord.y=0.5f*(cLeftCoord.y+cRightCoord.y);
					LeftCoord.z=cLeftCoord.z+0.5f*(cSetColSupportParam.fH1+cSetColSupportParam.fH2);
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorBeam);
					// This member closes the upper set from the mid-span point back to the left
					// column at fH2.
					LeftCoordTop.x=0.5f*(cLeftCoord.x+cRightCoord.x);
					LeftCoordTop.y=0.5f*(cLeftCoord.y+cRightCoord.y);
					LeftCoordTop.z=cLeftCoord.z+0.5f*(cSetColSupportParam.fH1+cSetColSupportParam.fH2);
					
					LeftCoord.x=cLeftCoord.x;LeftCoord.y=cLeftCoord.y;LeftCoord.z=cLeftCoord.z+cSetColSupportParam.fH2;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorBeam);
					
					//下横杆
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					// The horizontal at fH1 spans column to column and uses the horizontal-member
					// section.
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cRightCoord.x;
					LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH1;
					
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					Element element2=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sHornSupportSectLibName,cSetColSupportParam.sHornSupportSectName,collectorBeam);
					
					// With bOnlyUpSupport true, the layout stops after the upper members and the
					// horizontal.
					if(cSetColSupportParam.bOnlyUpSupport==false)
					{
						LeftCoordTop=cLeftCoord;
						LeftCoord.x=cRightCoord.x;
						LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH1;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						Element element1=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
						
						// The lower pair meets at mid-span at half of fH1. For example, fH1 3 puts
						// the meeting point at base + 1.5, from the left column at fH1 down to the
						// right column coordinate.
						LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
						LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
						LeftCoord.x=0.5f*(cLeftCoord.x+cRightCoord.x);
						LeftCoord.y=0.5f*(cLeftCoord.y+cRightCoord.y);
						LeftCoord.z=cLeftCoord.z+0.5f*cSetColSupportParam.fH1;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						element1=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
						
						LeftCoordTop.x=0.5f*(cLeftCoord.x+cRightCoord.x);
						LeftCoordTop.y=0.5f*(cLeftCoord.y+cRightCoord.y);
						LeftCoordTop.z=cLeftCoord.z+0.5f*cSetColSupportParam.fH1;
						LeftCoord=cRightCoord;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						element1=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
					}
				}
			}
		}
		/// <summary>
		/// Creates a vertical column from cEnd1 at its base to cEnd2 at its top between two levels.
		/// It returns null when the column would have zero height, overlaps existing columns, or
		/// has no matching family type. It also returns null when the ends differ in plan by 0.001
		/// or more.
		/// </summary>
		public Autodesk.Revit.DB.Element FormACol(TCoord3D cEnd1,TCoord3D cEnd2,float fColAngle,Autodesk.Revit.DB.Level downLevel,Autodesk.Revit.DB.Level upLevel,string sSectLibName,string sSectName,FilteredElementCollector collectorCol)
		{//起点
			if(Math.Abs(cEnd1.z-cEnd2.z)<0.001)//底部高差小于1mm不支持
			{
				System.Windows.Forms.MessageBox.Show("有柱高为零!");
				return null;
			}
			// fLevelHeig is computed but not used after this point.
			float fLevelHeig=0.0f;TGsGlobal.States.GraphGroup.DeviceToUser(ref fLevelHeig,upLevel.Elevation);
			if(TGsGlobal.States.GraphGroup.JudgeColOverlap(cEnd1.x,cEnd1.y,cEnd1.z,cEnd2.x,cEnd2.y,cEnd2.z,upLevel,upLevel,collectorCol)==false)		
			{
				FamilySymbol pColTypeSymbol=TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(sSectLibName,sSectName,false);
				// Only a truly vertical column is created; the plan position is taken from cEnd1.
				if(pColTypeSymbol!=null && Math.Abs(cEnd1.x-cEnd2.x)<0.001 && Math.Abs(cEnd1.y-cEnd2.y)<0.001)
				{
					float fOrginX=cEnd1.x;
					float fOrginY=cEnd1.y;
					float fHeigDown=0.0f,fHeigUp=0.0f;TGsGlobal.States.GraphGroup.DeviceToUser(ref fHeigDown,downLevel.Elevation);TGsGlobal.States.GraphGroup.DeviceToUser(ref fHeigUp,upLevel.Elevation);
					// Offsets are taken relative to each level's elevation in user units. For
					// example, with the down level at 3.0, the up level at 6.0, cEnd1.z 3.5 and
					// cEnd2.z 5.0, the base offset is 0.5 and the top offset is -1.0.
					float fAbsHeigDown=cEnd1.z-fHeigDown,fAbsHeigUp=cEnd2.z-fHeigUp;
					// The overload takes the top offset before the base offset, so the two values
					// are passed in that order.
					return TGsGlobal.States.GraphGroup.FormACol(pColTypeSymbol,downLevel,upLevel,fOrginX,fOrginY,fColAngle,fAbsHeigUp,fAbsHeigDown);
				}
			}
			return null;
		}
		/// <summary>
		/// Layout 3 places two upper diagonals from each column at fH2 down to mid-span at fH1, and
		/// a vertical post at mid-span between those heights. It also places a horizontal at fH1
		/// and the same optional lower members as layout 2.
		/// </summary>
		public void SetColSupport3(float x,float y,float z,float fAn,CSetColSupport3Param cSetColSupportParam)
		{
			TCoord3D cLeftCoord=new TCoord3D(),cLeftTopCoord=new TCoord3D(),cRightCoord=new TCoord3D(),cRightTopCoord=new TCoord3D();
			
			FamilyInstance familyInstanceLeft=null,familyInstanceRight=null;
			if(GetLeftRightColInform(x,y,z,fAn,ref cLeftCoord,ref cLeftTopCoord,ref cRightCoord,ref cRightTopCoord,ref familyInstanceLeft,ref familyInstanceRight)==true
			  )//构件所用的柱-左和右
			{
				Level upLevel=null,downLevel=null;
				if(GetLevel(z,ref downLevel,ref upLevel)==true)
				{
					// Columns need their own collector for the overlap check in FormACol, separate
					// from the framing collector used for beams.
					FilteredElementCollector collectorCol=new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
					collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);
					
					FilteredElementCollector collectorBeam=new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
					collectorBeam.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);
					
								//左斜杆
					TCoord3D LeftCoordTop=new TCoord3D(),LeftCoord=new TCoord3D();
					
					float fAngle=180.0f;					
					// The mid-span point keeps z at zero; each use sets its own height from
					// cLeftCoord.z.
					TCoord3D cMidCoord=new TCoord3D(0.5f*(cLeftCoord.x+cRightCoord.x),0.5f*(cLeftCoord.y+cRightCoord.y),0.0f);
					
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH2;
					LeftCoord.x=cMidCoord.x;LeftCoord.y=cMidCoord.y;
					LeftCoord.z=cLeftCoord.z+cSetColSupportParam.fH1;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					
					Element element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorBeam);
					
					// The post runs from fH1 at its base to fH2 at its top and uses the
					// upper-member section names as a column type. It needs fH1 and fH2 to differ,
					// or FormACol shows a message and creates nothing.
					LeftCoordTop.x=cMidCoord.x;LeftCoordTop.y=cMidCoord.y;
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cMidCoord.x;LeftCoord.y=cMidCoord.y;
					LeftCoord.z=cLeftCoord.z+cSetColSupportParam.fH2;
					// The post takes the bracing plane angle fAn as its rotation, and no end
					// adjustment is applied to it.
					float fColAngle=fAn;
					FormACol(LeftCoordTop,LeftCoord,fColAngle,downLevel,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName,collectorCol);
					
					//右 上
					LeftCoordTop.x=cRightCoord.x;LeftCoordTop.y=cRightCoord.y;
					// The right diagonal mirrors the left one and meets the post base at mid-span,
					// fH1 high.
					LeftCoordTop.z=cRightCoord.z+cSetColSupportParam.fH2;
					LeftCoord.x=cMidCoord.x;LeftCoord.y=cMidCoord.y;
					LeftCoord.z=cLeftCoord.z+cSetColSupportParam.fH1;
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sUpSupportSectLibName,cSetColSupportParam.sUpSupportSectName ,collectorBeam);
					
					//下横杆
					LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
					LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
					LeftCoord.x=cRightCoord.x;
					LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH1;
					
					ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
					Element element2=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sHornSupportSectLibName,cSetColSupportParam.sHornSupportSectName,collectorBeam);
					
					// The lower members match layout 2, again skipped when bOnlyUpSupport is true.
					if(cSetColSupportParam.bOnlyUpSupport==false)
					{
						LeftCoordTop=cLeftCoord;
						LeftCoord.x=cRightCoord.x;
						LeftCoord.y=cRightCoord.y;LeftCoord.z=cRightCoord.z+cSetColSupportParam.fH1;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
						
						LeftCoordTop.x=cLeftCoord.x;LeftCoordTop.y=cLeftCoord.y;
						LeftCoordTop.z=cLeftCoord.z+cSetColSupportParam.fH1;
						LeftCoord.x=0.5f*(cLeftCoord.x+cRightCoord.x);
						LeftCoord.y=0.5f*(cLeftCoord.y+cRightCoord.y);
						LeftCoord.z=cLeftCoord.z+0.5f*cSetColSupportParam.fH1;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
						
						LeftCoordTop.x=0.5f*(cLeftCoord.x+cRightCoord.x);
						LeftCoordTop.y=0.5f*(cLeftCoord.y+cRightCoord.y);
						LeftCoordTop.z=cLeftCoord.z+0.5f*cSetColSupportParam.fH1;
						LeftCoord=cRightCoord;
						ModEndToColCeneter(ref LeftCoordTop.x,ref LeftCoordTop.y,ref LeftCoordTop.z,ref LeftCoord.x,ref LeftCoord.y,ref LeftCoord.z,familyInstanceLeft,familyInstanceRight);
						element=FormABeam(LeftCoordTop,LeftCoord,fAngle,upLevel,cSetColSupportParam.sDownSupportSectLibName ,cSetColSupportParam.sDownSupportSectName,collectorBeam);
					}
				}
			}
		}
	}
}//PrivoNia

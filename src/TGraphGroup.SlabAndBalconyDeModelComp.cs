/*
 * Writes a plain-text demoulding check report for precast slab and precast balcony family
 * instances, one block per element. Both methods follow the same path: select elements whose
 * family name contains a marker text, read their size, derive the demoulding load from volume,
 * concrete density, a dynamic factor and an adhesion force per area, check the load per lifting
 * point, and, when any span or cantilever length is set, check concrete tensile stress from
 * bending moments. All factors and lengths come from static fields of TEleDeModelComp, so every
 * element in one call is checked against the same spans. The slab check also adds a reinforcement
 * resisting moment, while the balcony check uses concrete only.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
	#region
	public partial class TGraphGroup:TGraph
	{
		/// <summary>
		/// Appends one report block per slab instance to the writer; the writer is neither flushed
		/// nor closed here, so the caller owns it.
		/// </summary>
		public void OutSlabDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
		{
			// These sizes are declared outside the loop, so if GetPreSlabSize fails for an
			// element, that element is skipped after its header.
			float a,b,c,d;
			a = b = c = d = 0.0f;
		
			foreach(Element e in eList)
			{
				// The exact type comparison lets through only elements whose runtime type is
				// FamilyInstance itself, not subclasses.
				if(e.GetType()==typeof(FamilyInstance))
				{
					FamilyInstance fi = (FamilyInstance)e;
					// Slabs are selected by a text fragment in the family name; elements of other
					// families write nothing.
					if (fi.Symbol.Family.Name.Contains("叠合底板"))
					{
						pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
					
						string str = string.Format("  叠合底板={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",GetYZGJName(fi),TEleDeModelComp.m_fConcreteRou,TEleDeModelComp.m_fCeof,TEleDeModelComp.m_fAtractiveForce);
						pstreamWriter.WriteLine(str);
					
						if(TGsGlobal.States.GraphGroup.GetPreSlabSize(e,ref a,ref b,ref c,ref d))
						{
							// a is printed as the width and b as the length; mTomm is used only
							// for display, while the calculations below keep a, b and c in metres.
							str = string.Format("  板长={0}mm,板宽={1}mm,板厚={2}mm\n",TGsGlobal.mTomm(b),TGsGlobal.mTomm(a),TGsGlobal.mTomm(c));
							pstreamWriter.WriteLine(str);
						}
						else
						{
							continue;
						}
					
					
						pstreamWriter.WriteLine("1)脱模荷载计算:\n");
						// If the element has no computed volume parameter, vi stays 0, so the load
						// is adhesion only and the 1.5 times self-weight floor is 0.
						Parameter para = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);//c 体积
						float vi = 0.0f;
						if(para!=null)
						{
							// Revit's internal volume unit is cubic feet, so it is converted to
							// cubic metres before multiplying by the density in kN/m3, which turns
							// vi into self-weight in kN. Example: 0.5 m3 at 25 kN/m3 gives 12.5
							// kN.
							double dValue =  Autodesk.Revit.DB.UnitUtils.Convert(para.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
							vi = (float)dValue;
						
							vi = vi*TEleDeModelComp.m_fConcreteRou;
							str = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n",dValue,(float)vi,vi*TEleDeModelComp.m_fCeof);
							pstreamWriter.WriteLine(str);
						
						}
					
						float aa = (float)(a*b);
						str = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n",aa,aa*TEleDeModelComp.m_fAtractiveForce);
						pstreamWriter.WriteLine(str);
					
					
						float vc=0.0f;
					
						// Demoulding load is the dynamic factor times self-weight plus adhesion
						// over the plan area. Example: 12.5 kN at factor 1.2 gives 15, plus 6 m2
						// at 1.5 kN/m2 gives 9, so vc = 24 kN.
						vc = vi*TEleDeModelComp.m_fCeof + aa*TEleDeModelComp.m_fAtractiveForce;
						str = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n",vc,vi*1.5f);
						pstreamWriter.WriteLine(str);
					
						// The load never goes below 1.5 times self-weight; in the example 1.5*12.5
						// = 18.75 is less than 24, so vc stays 24.
						if(vc<1.5f*vi)
						{
							vc = vi*1.5f;
						}
						str = string.Format("  脱模总荷载={0:F3}kN\n",vc);
						pstreamWriter.WriteLine(str);
					
					
						pstreamWriter.WriteLine("2)吊件承载力验算:\n");
						int hangNum = GetHangerNum(e);
						// The total load is shared equally between lifting points, 24/4 = 6 kN in
						// the example. With a hanger count of 0 the float division gives infinity,
						// or NaN when vc is 0, and both fall to the failing branch.
						float vb = vc/hangNum;
					
						if(vb<=TEleDeModelComp.m_fBearingForAHange)
						{
							str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",hangNum,hangNum,vb,TEleDeModelComp.m_fBearingForAHange);
						}
						else
						{
							str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",hangNum,hangNum,vb,TEleDeModelComp.m_fBearingForAHange);
						}
						pstreamWriter.WriteLine(str);
					
						// Section 3 is written only when at least one of the two cantilever
						// lengths or the two span lengths exceeds 0.01; these lengths are global
						// settings, not read from the element.
						if(TEleDeModelComp.m_fXBLLeftLength>0.01||TEleDeModelComp.m_fXBLRightLength>0.01||TEleDeModelComp.m_fLength1>0.01||TEleDeModelComp.m_fLength2>0.01)
						{
							pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
						
							// vc1 collects the largest support moment (cantilever roots and middle
							// support) and vc2 the largest mid-span moment; both start at 0 and
							// are only raised, so a negative mid-span result is never checked.
							float vc1,vc2;
						
							vc1 = vc2 = 0.0f;
						
							// The load is spread over the area to give a line load on a 1 m wide
							// strip, 24/6 = 4 kN/m in the example. A zero area makes this
							// non-finite.
							float vh1 = (vc/(float)aa);
							str = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m",vh1);
							pstreamWriter.WriteLine(str);
						
						
							float vc11=0.0f;
							float vc12 = 0.0f;
						
						
							if(TEleDeModelComp.m_fXBLLeftLength>0.01f)
							{
								// Cantilever root moment is q*l*l/2; a 0.5 m overhang at 4 kN/m
								// gives 0.5 kN.m.
								vc11 = 0.5f*vh1*TEleDeModelComp.m_fXBLLeftLength*TEleDeModelComp.m_fXBLLeftLength;
							
								if(vc1<vc11)vc1 = vc11;	
								str = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fXBLLeftLength,TEleDeModelComp.m_fXBLLeftLength,vc11);
								pstreamWriter.WriteLine(str);
							}
						
							if(TEleDeModelComp.m_fXBLRightLength>0.01f)
							{
								vc12 = 0.5f*vh1*TEleDeModelComp.m_fXBLRightLength*TEleDeModelComp.m_fXBLRightLength;
							
								if(vc1<vc12)vc1 = vc12;	
								str = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fXBLRightLength,TEleDeModelComp.m_fXBLRightLength,vc12);
								pstreamWriter.WriteLine(str);
							}
						
							float vc13 = 0.0f;
							// With both spans set, a middle support moment q*l*l/12 is taken from
							// the longer span; spans of 3 m and 2 m at 4 kN/m give 4*9/12 = 3
							// kN.m.
							if(TEleDeModelComp.m_fLength1>0.01f&&TEleDeModelComp.m_fLength2>0.01f)
							{
								if(TEleDeModelComp.m_fLength1>TEleDeModelComp.m_fLength2)
								{
									vc13 = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/12.0f;
									str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc13);
								}
								else
								{
									vc13 = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/12.0f;
									str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc13);
								}
							
								if(vc1<vc13)vc1 = vc13;
								pstreamWriter.WriteLine(str);
							
							
								// Each span's mid-span moment is the simple-beam moment q*l*l/8
								// less the mean of its end moments: span 1 pairs the left
								// cantilever with the middle support, span 2 the right cantilever.
								// Only the larger is printed and kept. Example without
								// cantilevers: span 1 gives 4.5 - 1.5 = 3, span 2 gives 2 - 1.5 =
								// 0.5, so 3 kN.m is used.
								float vc14 = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8.0f - ((vc11+vc13)/2.0f);
								float vc15 = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8.0f - ((vc12+vc13)/2.0f);
								if(vc14>vc15)
								{
									if(vc2<vc14)vc2 = vc14;
									str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc11,vc13,vc14);
								}
								else
								{
									if(vc2<vc15)vc2 = vc15;
									str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc12,vc13,vc15);
								}
								pstreamWriter.WriteLine(str);
							}
							else if(TEleDeModelComp.m_fLength1>0.01)
							{
								// With one span only there is no middle support, so both
								// cantilever moments are averaged off the simple-beam moment.
								float sum = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8.0f - ((vc11+vc12)/2.0f);
								if(vc2<sum)vc2 = sum;
								str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc11,vc12,sum);
								pstreamWriter.WriteLine(str);
							}
							else if(TEleDeModelComp.m_fLength2>0.01)
							{
								float sum = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8.0f - ((vc12+vc11)/2.0f);
								if(vc2<sum)vc2 = sum;
								str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc11,vc12,sum);
								pstreamWriter.WriteLine(str);
							}
							// Strength data are read and printed only when some moment exceeds
							// 0.001 kN.m.
							if(vc1>0.001||vc2>0.001)
							{
								sbyte bYesno, bSteelName;
								short ssd;
								float dft;
								// Reads the reinforcement grade code, a value printed as the bar
								// diameter, the spacing and an offset dft for this slab.
								GetPrecastSlabSteel(e,out bYesno,out bSteelName,out ssd,out dft);
								float ff = GetFtk(TEleDeModelComp.m_fConcrete);
								float fff = GetFyk(bYesno)*0.7f;
							
								str = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2",TEleDeModelComp.m_fConcrete,ff);
								pstreamWriter.WriteLine(str);
							
								str = string.Format("  钢筋等级={0},直径={1},间距={2},0.7*钢筋抗拉强度标准值={3:F1}N/mm2,钢筋离板底距离={4}mm",
													GetSteelName(bYesno),bSteelName,ssd,fff,TGsGlobal.mTomm(c+dft));
								pstreamWriter.WriteLine(str);
							
								if(vc1>0.001)
								{
									// Stress on a 1 m strip is 6M/(t*t) with M in kN.m and t in
									// metres, giving kN/m2; the 0.001 factor converts to N/mm2.
									// Example: 0.5 kN.m on a 0.06 m slab gives 833.3 kN/m2, i.e.
									// 0.833 N/mm2. Exceeding the tensile strength is reported as
									// cracking only.
									float v1 = 6.0f*vc1/c/c*0.001f;
									if(v1<=ff)
									{
										str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",vc1,c,c,v1,ff);
									}
									else
									{
										str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝",vc1,c,c,v1,ff);
									}
									pstreamWriter.WriteLine(str);
								
									// The concrete resisting moment inverts the stress formula,
									// with ft scaled by 1000 to kN/m2: ft = 2.0 and t = 0.06 m
									// give 1.2 kN.m per metre width.
									float v2 = ff*c*c/6.0f*1000.0f;
									double denominatorV1 = Math.Abs(((double)c) - Math.Abs(dft));
									// Steel moment per metre: bar area pi*d*d/4 mm2 times
									// 1000/spacing bars per metre, times the allowed stress, times
									// the lever arm |c - |dft|| in metres, with 0.001 turning N.m
									// into kN.m. Example: d 8, spacing 200, stress 280, lever 0.03
									// give 251.3 mm2 * 280 = 70372 N, times 0.03 and 0.001 = 2.11
									// kN.m.
									float v3 = (float)(0.25*bSteelName*bSteelName*Math.PI*1000.0/((double)ssd)*((double)fff)
																				*denominatorV1*0.001);
								
									// Only this moment check writes the not-satisfied marker; the
									// stress check above only flags cracking.
									if(vc1<=v2+v3)
									{
										str = string.Format("  吊点弯矩={0:F3}<=混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,满足要求",vc1,v2,v3,v2+v3);
									}
									else
									{
										str = string.Format("  吊点弯矩={0:F3}>混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,不满足要求★★★",vc1,v2,v3,v2+v3);
									}
									pstreamWriter.WriteLine(str);
								
								}
								if(vc2>0.001)
								{
									float v1 = 6.0f*vc2/c/c*0.001f;
									if(v1<=ff)
									{
										str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",vc2,c,c,v1,ff);
									}
									else
									{
										str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝",vc2,c,c,v1,ff);
									}
									pstreamWriter.WriteLine(str);
									float v2 = ff*c*c/6.0f*1000.0f;
									// At mid-span the lever arm is |dft| alone, unlike the
									// lifting-point check above.
									float v3 = (float)(0.25*bSteelName*bSteelName*Math.PI*1000.0/((double)ssd)*((double)fff)*((double)Math.Abs(dft))*0.001);
								
									if(vc2<=v2+v3)
									{
										str = string.Format("  跨中弯矩={0:F3}<=混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,满足要求",vc2,v2,v3,v2+v3);
									}
									else
									{
										str = string.Format("  跨中弯矩={0:F3}>混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,不满足要求★★★",vc2,v2,v3,v2+v3);
									}
									pstreamWriter.WriteLine(str);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Appends one block per balcony instance with the same load, lifting-point and moment
		/// steps as the slab report, but its stress check uses concrete strength only.
		/// </summary>
		public void OutYZYTDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
		{
			// These sizes persist across elements in the same way as in the slab report. c is
			// overwritten inside the loop, so a balcony whose size lookup fails is skipped after
			// its header.
			float a,b,c;
			a = b = c = 0.0f;
		
			foreach(Element e in eList)
			{
				if(e.GetType()==typeof(FamilyInstance))
				{
					FamilyInstance fi = (FamilyInstance)e;
					// Balconies are selected by a different text fragment in the family name.
					if (fi.Symbol.Family.Name.Contains("预制阳台"))
					{
						pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
					
						string str = string.Format("  预制阳台={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",GetYZGJName(fi),TEleDeModelComp.m_fConcreteRou,TEleDeModelComp.m_fCeof,TEleDeModelComp.m_fAtractiveForce);
						pstreamWriter.WriteLine(str);
					
						if(TGsGlobal.States.GraphGroup.GetPreBalconySize(e,ref a,ref b,ref c)) 
						{
							// Starting values for the edge sizes, passed by reference; only bd and
							// be are used below.
							float ba= 0.2f;
							float bb= 0.2f; 
							float bc= 0.5f;
							float bd= 0.11f;
							float be= 0.33f;
							if( !TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(e,ref ba,ref bb,ref bc,ref bd,ref be))
							{
								// This skips to the next balcony in the list.
								continue;
							}
						
							str = string.Format("  阳台跨长={0}mm,阳台宽={1}mm,阳台厚={2}mm,封边高度={3}mm\n",TGsGlobal.mTomm(b),TGsGlobal.mTomm(a),TGsGlobal.mTomm(c),TGsGlobal.mTomm(bd+c+be));
							pstreamWriter.WriteLine(str);
							// From here on c holds the full edge height bd + c + be, so the stress
							// checks use it as the section depth instead of the plate thickness.
							// Example: 0.1 + 0.12 + 0.3 = 0.52 m.
							c = bd + c + be;
						
						}
						else
						{
							continue;
						}
					
						pstreamWriter.WriteLine("1)脱模荷载计算:\n");
						Parameter para = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);//c 体积
						float vi = 0.0f;
						if(para!=null)
						{
							double dValue =  Autodesk.Revit.DB.UnitUtils.Convert(para.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
							vi = (float)dValue;
						
							vi = vi*TEleDeModelComp.m_fConcreteRou;
							str = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n",dValue,(float)vi,vi*TEleDeModelComp.m_fCeof);
							pstreamWriter.WriteLine(str);
						
						}
					
						// The area is width times span length only; the edge height does not
						// change it.
						float aa = (float)(a*b);
						str = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n",aa,aa*TEleDeModelComp.m_fAtractiveForce);
						pstreamWriter.WriteLine(str);
					
					
						float vc=0.0f;
					
						vc = vi*TEleDeModelComp.m_fCeof + aa*TEleDeModelComp.m_fAtractiveForce;
						str = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n",vc,vi*1.5f);
						pstreamWriter.WriteLine(str);
					
						if(vc<1.5f*vi)
						{
							vc = vi*1.5f;
						}
						str = string.Format("  脱模总荷载={0:F3}kN\n",vc);
						pstreamWriter.WriteLine(str);
					
					
						pstreamWriter.WriteLine("2)吊件承载力验算:\n");
						int hangNum = GetHangerNum(e);
						float vb = vc/hangNum;
					
						if(vb<=TEleDeModelComp.m_fBearingForAHange)
						{
							str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",hangNum,hangNum,vb,TEleDeModelComp.m_fBearingForAHange);
						}
						else
						{
							str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",hangNum,hangNum,vb,TEleDeModelComp.m_fBearingForAHange);
						}
						pstreamWriter.WriteLine(str);
					
						if(TEleDeModelComp.m_fXBLLeftLength>0.01||TEleDeModelComp.m_fXBLRightLength>0.01||TEleDeModelComp.m_fLength1>0.01||TEleDeModelComp.m_fLength2>0.01)
						{
							pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
						
							float vc1,vc2;
						
							vc1 = vc2 = 0.0f;
						
							float vh1 = (vc/(float)aa);
							str = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m",vh1);
							pstreamWriter.WriteLine(str);
						
						
							float vc11=0.0f;
							float vc12 = 0.0f;
						
						
							if(TEleDeModelComp.m_fXBLLeftLength>0.01f)
							{
								vc11 = 0.5f*vh1*TEleDeModelComp.m_fXBLLeftLength*TEleDeModelComp.m_fXBLLeftLength;
							
								if(vc1<vc11)vc1 = vc11;	
								str = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fXBLLeftLength,TEleDeModelComp.m_fXBLLeftLength,vc11);
								pstreamWriter.WriteLine(str);
							}
						
							if(TEleDeModelComp.m_fXBLRightLength>0.01f)
							{
								vc12 = 0.5f*vh1*TEleDeModelComp.m_fXBLRightLength*TEleDeModelComp.m_fXBLRightLength;
							
								if(vc1<vc12)vc1 = vc12;	
								str = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fXBLRightLength,TEleDeModelComp.m_fXBLRightLength,vc12);
								pstreamWriter.WriteLine(str);
							}
						
							float vc13 = 0.0f;
							if(TEleDeModelComp.m_fLength1>0.01f&&TEleDeModelComp.m_fLength2>0.01f)
							{
								if(TEleDeModelComp.m_fLength1>TEleDeModelComp.m_fLength2)
								{
									vc13 = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/12.0f;
									str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc13);
								}
								else
								{
									vc13 = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/12.0f;
									str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc13);
								}
							
								if(vc1<vc13)vc1 = vc13;
								pstreamWriter.WriteLine(str);
							
							
								float vc14 = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8.0f - ((vc11+vc13)/2.0f);
								float vc15 = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8.0f - ((vc12+vc13)/2.0f);
								if(vc14>vc15)
								{
									if(vc2<vc14)vc2 = vc14;
									str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc11,vc13,vc14);
								}
								else
								{
									if(vc2<vc15)vc2 = vc15;
									str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc12,vc13,vc15);
								}
								pstreamWriter.WriteLine(str);
							}
							else if(TEleDeModelComp.m_fLength1>0.01)
							{
								float sum = vh1*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8.0f - ((vc11+vc12)/2.0f);
								if(vc2<sum)vc2 = sum;
								str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,vc11,vc12,sum);
								pstreamWriter.WriteLine(str);
							}
							else if(TEleDeModelComp.m_fLength2>0.01)
							{
								float sum = vh1*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8.0f - ((vc12+vc11)/2.0f);
								if(vc2<sum)vc2 = sum;
								str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
													vh1,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,vc11,vc12,sum);
								pstreamWriter.WriteLine(str);
							}
							if(vc1>0.001||vc2>0.001)
							{
								float ff = GetFtk(TEleDeModelComp.m_fConcrete);
							
								str = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2",TEleDeModelComp.m_fConcrete,ff);
								pstreamWriter.WriteLine(str);
							
								if(vc1>0.001)
								{
									// Using the enlarged depth reduces the stress with its square:
									// at 0.52 m instead of 0.12 m it is about 19 times smaller.
									float v1 = 6.0f*vc1/c/c*0.001f;
									if(v1<=ff)
									{
										str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",vc1,c,c,v1,ff);
									}
									else
									{
										str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝",vc1,c,c,v1,ff);
									}
									pstreamWriter.WriteLine(str);
								}
								if(vc2>0.001)
								{
									float v1 = 6.0f*vc2/c/c*0.001f;
									// The mid-span result is likewise only flagged for cracking;
									// there is no resisting-moment comparison for balconies.
									if(v1<=ff)
									{
										str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",vc2,c,c,v1,ff);
									}
									else
									{
										str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝",vc2,c,c,v1,ff);
									}
									pstreamWriter.WriteLine(str);
								}
							}
						}
					}
				}
			}
		}
		
	}
	#endregion
}

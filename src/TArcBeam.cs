/*
 * Models a curved beam as a plan-view circular arc: a center, a radius and two angles in degrees,
 * read from a Revit element whose location is an Arc. Hit testing, rectangle capture and
 * intersections against lines and other arcs all work from those fields. Each intersection found
 * is appended as a TCrossPoint to the shared m_pCrossHead list on the global graph group.
 * Splitting builds two new arc beams and their Revit elements at a picked angle, then copies
 * section properties, splits loads and adds tags. GetParamFromElement fills the geometry for
 * element-backed beams, so the geometric methods depend on it having run first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using GsNetTools;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PrivoNia
{
	public class TArcBeam : TBeam
	{
		/// <summary>
		/// Center in user units, converted from the arc's device-unit center by
		/// GetParamFromElement; with m_fRadius and the two angles it defines the arc every
		/// geometric method reads.
		/// </summary>
		public float m_fCenterX = 0.0F;
		public float m_fCenterY = 0.0F;
		/// <summary>
		/// Height used as z for split pieces, midpoints and drawn coordinates; it comes from the
		/// first end's height when a reference level parameter exists, otherwise from the second
		/// end's.
		/// </summary>
		public float m_fCenterZ = 0.0F;
		public float m_fRadius = 0.0F;
		/// <summary>
		/// Start and end angles in degrees, as given by TGsGlobal.GetAngle. The arc runs from
		/// m_fAngle1 with increasing angle to m_fAngle2. When m_fAngle2 is below m_fAngle1 the arc
		/// crosses 0, so 300 to 30 spans 90 degrees.
		/// </summary>
		public float m_fAngle1 = 0.0F;
		public float m_fAngle2 = 0.0F;
		
		//构造函数
		public TArcBeam()
		{
			
		}
		//back	虚函数
		//return	是否弧形梁
		public override bool IsArc()
		{
			return true;
		} //IsArc
		
		//back	overrides
		//detail	从element获取图元参数	
		public override bool GetParamFromElement(Document pDoc = null)
		{
			// Both stay 0 when the element has no reference level parameter, so only the Z offset
			// below contributes to them.
			double fTopEle = 0.0;
			double fBottomEle = 0.0;
			Parameter pPara = m_ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);

			m_pTopLevel = null;
			
			if (pPara != null)
			{
				double offsetTop = 0.0;
				Parameter offsetTopPara = m_ele.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
				if (offsetTopPara != null)
				{
					offsetTop = offsetTopPara.AsDouble();
				}

				double fElevation = 0.0;
				// The level is looked up in the active UI document's Document, not in pDoc. If the
				// id is not a Level, the elevation stays 0 but the offsets are still applied.
				Level pELe = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPara.AsElementId()) as Autodesk.Revit.DB.Level;
				if (pELe != null)
				{
					fElevation = pELe.Elevation;
				}
				
				m_pTopLevel = pELe;
				fTopEle = fElevation + offsetTop;
				
				double offsetBottom = 0.0;
				Parameter offsetBottomPara = m_ele.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
				if (offsetBottomPara != null)
				{
					offsetBottom = offsetBottomPara.AsDouble();
				}

				fBottomEle = fElevation + offsetBottom;
			}

			// The plane Z offset is added to both heights whether or not a level was found.
			Parameter topbottomPara = m_ele.get_Parameter(BuiltInParameter.Z_OFFSET_VALUE);
			if (topbottomPara != null)
			{
				double dZOffSetPlane = topbottomPara.AsDouble();
				
				fTopEle += dZOffSetPlane;
				fBottomEle += dZOffSetPlane;
			}

			bool bRet = false;
			// Only a location curve that is an Arc can make the method succeed; any other curve
			// leaves bRet false.
			LocationCurve pLoc = (m_ele.Location as Autodesk.Revit.DB.LocationCurve);
			
			if (pLoc != null)
			{
				Arc pOldArc = (pLoc.Curve as Autodesk.Revit.DB.Arc);
				if (pOldArc != null)
				{
					XYZ line_p1 = pOldArc.GetEndPoint(0);
					XYZ line_p2 = pOldArc.GetEndPoint(1);
					
					float Z_DT = 0.0F;
					float x1 = Z_DT, y1 = Z_DT, h1 = Z_DT;
					float x2 = Z_DT, y2 = Z_DT, h2 = Z_DT;
					
					//设备坐标与世界坐标的unit不一样----专门转换---大都是单个double转换,文件中是2个
					TGsGlobal.States.GraphGroup.DeviceToUser(ref x1, ref y1, line_p1.X, line_p1.Y);
					// The first end's height comes from the level elevation plus offsets rather
					// than from the curve's own Z.
					TGsGlobal.States.GraphGroup.DeviceToUser(ref h1, fTopEle);
					
					TGsGlobal.States.GraphGroup.DeviceToUser(ref x2, ref y2, line_p2.X, line_p2.Y);
					TGsGlobal.States.GraphGroup.DeviceToUser(ref h2, line_p1.Z);
					
					//圆心
					TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fCenterX, ref m_fCenterY, pOldArc.Center.X, pOldArc.Center.Y);
					
					m_End1.x = x1;
					m_End1.y = y1;
					m_End1.z = h1;
					
					m_End2.x = x2;
					m_End2.y = y2;
					m_End2.z = h2;
					
					//中心点高度
					if (pPara != null)
					{
						m_fCenterZ = h1;
					}
					else
					{
						m_fCenterZ = h2;
					}
					
					GetBHFromEle(ref m_fB, ref m_fH);
					//剖面弧形要特殊判断
					if (CyriLin.IsZPlane(pOldArc.XDirection, pOldArc.YDirection) == true)
					{
						//半径
						m_fAngle1 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x1, y1);
						m_fAngle2 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x2, y2);
						TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fRadius, pOldArc.Radius);
						
						//针对开始法向判断
						XYZ pDir = pOldArc.XDirection;
						XYZ pNom = pOldArc.YDirection;
						// The sign of this value compares the plan turn from XDirection to
						// YDirection. A negative value swaps the angles so the stored arc still
						// runs with increasing angle from m_fAngle1 to m_fAngle2.
						float fArea = (float)TGsGlobal.Area(0.0F, 0.0F, (float)pDir.X, (float)pDir.Y, (float)pNom.X, (float)pNom.Y);
						if (fArea < 0.0F)
						{
							float fTempAngle = m_fAngle1;
							m_fAngle1 = m_fAngle2;
							m_fAngle2 = fTempAngle;
							
							// ModEndForBeamJust may change the radius using the beam width. When
							// it returns true the ends are rebuilt from the adjusted radius:
							// center (0,0), radius 5 and angle 90 give an end at (0,5).
							if (TGsGlobal.States.GraphGroup.ModEndForBeamJust(m_ele, m_fB + 0.0F, ref m_fRadius, false))
							{
								m_End1.x = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle1 * Math.PI / 180.0));
								m_End1.y = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle1 * Math.PI / 180.0));
								
								m_End2.x = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle2 * Math.PI / 180.0));
								m_End2.y = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle2 * Math.PI / 180.0));
							}
						}
						else
						{
							if (TGsGlobal.States.GraphGroup.ModEndForBeamJust(m_ele, m_fB + 0.0F, ref m_fRadius, true))
							{
								m_End1.x = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle1 * Math.PI / 180.0));
								m_End1.y = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle1 * Math.PI / 180.0));
								
								m_End2.x = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle2 * Math.PI / 180.0));
								m_End2.y = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle2 * Math.PI / 180.0));
							}
						}

						bRet = true;
					}
				}
			}

			// Failure is reported in a message box, yet B and H are still read below, so width and
			// height are refreshed either way.
			if (bRet == false)
			{
				MessageBox.Show("GetParamFromElement中弧梁没有找到端点坐标!");
			}
			
			//取得b,h
			GetBHFromEle(ref m_fB, ref m_fH);
			
			return bRet;
		}
		
		//back	overrides
		//detail	判断xy点是否在本sgraph上	
		public override bool OnGraph(float x, float y)
		{
			float fTempB;
			float fRadius2;
			float fDist;
			float fAngle;
			
			fTempB = GetB();
			// A width floor of 0.1 keeps a pick band for beams whose width is zero or unset.
			if (fTempB < 0.1F)
			{
				fTempB = 0.1F;
			}
			fRadius2 = (x - m_fCenterX) * (x - m_fCenterX) + (y - m_fCenterY) * (y - m_fCenterY);
			fDist = (float)(Math.Sqrt(fRadius2));
			// The point must lie in the ring of radius plus or minus half the width. Radius 10 and
			// width 0.4 accept distances from 9.8 to 10.2.
			if (fDist < m_fRadius - 0.5 * fTempB || fDist > m_fRadius + 0.5 * fTempB)
			{
				return false;
			}
			
			//角度
			fAngle = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
			
			// For a wrapped arc such as 300 to 30, angles 350 and 10 pass but 100 fails.
			if (m_fAngle2 > m_fAngle1)
			{
				if (fAngle >= m_fAngle1 && fAngle <= m_fAngle2)
				{
					return true;
				}
			}
			else
			{
				if (fAngle >= m_fAngle1 && fAngle <= 360.0F || fAngle >= 0.0F && fAngle <= m_fAngle2)
				{
					return true;
				}
			}
			
			return false;
		}
		
		//back	overrides
		//detail	本sgraph与一线相交
		//param	(xx1,yy1)	第一个点
		//param	(xx2,yy2)	第二个点
		//param	fEndStrecthLen	硬件同时，并建立的二个虚线两边要延长的长度
		//return	是否相交
		// 如果相交，就按要求加入交点链表
		public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
		{
			int iCrossCount;
			float fAngle1, fAngle2;
			float fCrossAngle1, fCrossAngle2;
			
			TCrossPoint pCrossPoint;
			
			// Quick rejection: when both line ends lie beyond the same side of the circle's
			// bounding square, widened by the stretch length, there can be no crossing.
			if (xx1 < m_fCenterX - m_fRadius - fEndStrecthLen && xx2 < m_fCenterX - m_fRadius - fEndStrecthLen)
			{
				return false;
			}
			if (xx1 > m_fCenterX + m_fRadius + fEndStrecthLen && xx2 > m_fCenterX + m_fRadius + fEndStrecthLen)
			{
				return false;
			}
			if (yy1 < m_fCenterY - m_fRadius - fEndStrecthLen && yy2 < m_fCenterY - m_fRadius - fEndStrecthLen)
			{
				return false;
			}
			if (yy1 > m_fCenterY + m_fRadius + fEndStrecthLen && yy2 > m_fCenterY + m_fRadius + fEndStrecthLen)
			{
				return false;
			}
			
			fAngle1 = m_fAngle1;
			fAngle2 = m_fAngle2;
			
			// Stretch length is turned into degrees of arc (length / radius in radians). It is
			// capped at 30% of the gap the arc leaves on the circle so the extended ends cannot
			// meet. An arc from 0 to 300 leaves a 60 gap and a cap of 18 degrees.
			float Angle = fEndStrecthLen / m_fRadius * 180.0F / 3.1415925F;
			float ang = fAngle2 - fAngle1;
			if (ang < 0.0F)
			{
				ang += 360.0F;
			}
			ang = 360.0F - ang;
			if (Angle > 0.3F * ang)
			{
				Angle = 0.3F * ang;
			}
			
			// Both ends are extended and wrapped back into 0 to 360.
			fAngle1 -= Angle;
			if (fAngle1 < 0.0F)
			{
				fAngle1 += 360.0F;
			}
			
			fAngle2 += Angle;
			if (fAngle2 >= 360.0F)
			{
				fAngle2 -= 360.0F;
			}

			fCrossAngle1 = fCrossAngle2 = 0.0F;
			iCrossCount = 0;
			// Returns how many crossings fall on the extended arc and gives their angles, which
			// are turned back into points on this arc's radius below.
			iCrossCount = TGsGlobal.LineCircleCross(xx1, yy1, xx2, yy2, m_fCenterX, m_fCenterY, m_fRadius, fAngle1, fAngle2, ref fCrossAngle1, ref fCrossAngle2);
			
			if (iCrossCount != 0)
			{
				//交点分配结构的内存
				pCrossPoint = new TCrossPoint();

				if (pCrossPoint == null)
				{
					MessageBox.Show("内存不够!");
					return false;
				}
				
				// Each crossing records this graph and goes into the shared m_pCrossHead list;
				// callers read results from that list, not from the return value.
				pCrossPoint.graph = this;
				
				//计算交点坐标
				pCrossPoint.x = m_fCenterX + m_fRadius * (float)(Math.Cos(fCrossAngle1 * 3.1415925F / 180.0F));
				pCrossPoint.y = m_fCenterY + m_fRadius * (float)(Math.Sin(fCrossAngle1 * 3.1415925F / 180.0F));
				
				TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
				if (iCrossCount == 2)
				{
					//交点分配结构的内存
					pCrossPoint = new TCrossPoint();
					if (pCrossPoint == null)
					{
						MessageBox.Show("内存不够!");
						return false;
					}
					
					pCrossPoint.graph = this;
					
					//计算交点坐标
					pCrossPoint.x = m_fCenterX + m_fRadius * (float) (Math.Cos(fCrossAngle2 * 3.1415925F / 180.0F));
					pCrossPoint.y = m_fCenterY + m_fRadius * (float) (Math.Sin(fCrossAngle2 * 3.1415925F / 180.0F));
					
					TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
				}
				return true;
			}
			
			return false;
		}

		//back	overrides
		//detail	与弧线相交
		//param	xcen、ycen、r、a1、a2	是弧线的资料
		//param	fEndStrecthLen	硬件同时，并建立的二个虚线两边要延长的长度
		//return	是否相交
		// 如果相交，就按要求加入交点链表
		public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
		{
			int iCrossCount = 0;
			TCrossPoint pCrossPoint;
			bool isAdded = false;

			// Bounding-square rejection of the other circle against this circle widened by the
			// stretch length.
			if (xcen + r < m_fCenterX - m_fRadius - fEndStrecthLen)
			{
				return false;
			}
			if (xcen - r > m_fCenterX + m_fRadius + fEndStrecthLen)
			{
				return false;
			}
			if (ycen + r < m_fCenterY - m_fRadius - fEndStrecthLen)
			{
				return false;
			}
			if (ycen - r > m_fCenterY + m_fRadius + fEndStrecthLen)
			{
				return false;
			}
			
			float fAngle1 = m_fAngle1;
			float fAngle2 = m_fAngle2;
			
			float Angle = fEndStrecthLen / m_fRadius * 180.0F / 3.1415925F;
			float ang = fAngle2 - fAngle1;
			if (ang < 0.0F)
			{
				ang += 360.0F;
			}
			ang = 360.0F - ang;
			if (Angle > 0.3F * ang)
			{
				Angle = 0.3F * ang;
			}
			
			fAngle1 -= Angle;
			if (fAngle1 < 0.0F)
			{
				fAngle1 += 360.0F;
			}
			
			fAngle2 += Angle;
			if (fAngle2 >= 360.0F)
			{
				fAngle2 -= 360.0F;
			}
			
			List<CDouble2DPoint> xyArrFlag = new List<CDouble2DPoint>();
			// Crossing points are collected with a 1e-5 tolerance. Only the first two entries are
			// turned into cross points.
			CyriLin.ArcArcCross(xcen, ycen, r, a1, a2, m_fCenterX, m_fCenterY, m_fRadius, fAngle1, fAngle2, 1e-5, ref xyArrFlag);
			iCrossCount = xyArrFlag.Count();
			
			if (iCrossCount != 0)
			{
				//交点分配结构的内存
				pCrossPoint = new TCrossPoint();

				if (pCrossPoint == null)
				{
					MessageBox.Show("内存不够!");
					return false;
				}
				
				pCrossPoint.graph = this;
				
				//计算交点坐标
				pCrossPoint.x = (float)(xyArrFlag[0].x);
				pCrossPoint.y = (float)(xyArrFlag[0].y);
				
				TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
				if (iCrossCount == 2)
				{
					//交点分配结构的内存
					pCrossPoint = new TCrossPoint();
					if (pCrossPoint == null)
					{
						MessageBox.Show("内存不够!");
						return false;
					}
					
					pCrossPoint.graph = this;
					
					//计算交点坐标
					pCrossPoint.x = (float)(xyArrFlag[1].x);
					pCrossPoint.y = (float)(xyArrFlag[1].y);
					
					TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
				}

				return true;
			}
			
			// With no true crossing, arcs that lie on practically the same circle are handled
			// here. Centers and radii within half the width plus 0.0001 count as coincident: width
			// 0.4 gives a tolerance of 0.2001.
			float fTempB = 0.0F;
			float fTempH = 0.0F;
			GetBH(ref fTempB, ref fTempH);

			fTempB = fTempB * 0.5F + 0.0001F;

			if (Math.Abs(xcen - this.m_fCenterX) < fTempB && Math.Abs(ycen - this.m_fCenterY) < fTempB && Math.Abs(r - this.m_fRadius) < fTempB)
			{
				// The width tolerance is turned into degrees so that this arc's end angles can be
				// tested against the other arc's range.
				Angle = fTempB / this.m_fRadius * 180.0F / 3.1415925F;
				if (TGsGlobal.OnArcSeg(this.m_fAngle1, a1, a2, Angle))
				{
					pCrossPoint = new TCrossPoint();
					if (pCrossPoint == null)
					{
						MessageBox.Show("内存不够!");
						return false;
					}
					pCrossPoint.graph = this;
					
					//计算交点坐标
					pCrossPoint.x = xcen + r * (float)(Math.Cos(m_fAngle1 * 3.1415925F / 180.0F));
					pCrossPoint.y = ycen + r * (float)(Math.Sin(m_fAngle1 * 3.1415925F / 180.0F));
					
					TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
					isAdded = true;

				}
				
				if (TGsGlobal.OnArcSeg(this.m_fAngle2, a1, a2, Angle))
				{
					pCrossPoint = new TCrossPoint();
					if (pCrossPoint == null)
					{
						MessageBox.Show("内存不够!");
						return false;
					}
					pCrossPoint.graph = this;
					//计算交点坐标
					pCrossPoint.x = xcen + r * (float)(Math.Cos(m_fAngle2 * 3.1415925F / 180.0F));
					pCrossPoint.y = ycen + r * (float)(Math.Sin(m_fAngle2 * 3.1415925F / 180.0F));
					
					TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
					isAdded = true;

				}

			}
			
			// True when at least one of this arc's ends was added as an overlap point.
			return isAdded;
		}

		
		
		//back	virtual
		//param	x1、y1	第一个端点
		//param	x2、y2	第二个端点
		public override void GetTwoEndFromAngle(ref float x1, ref float y1, ref float x2, ref float y2)
		{
			// Ends are rebuilt from the center, radius and angles instead of m_End1 and m_End2, so
			// they follow any change to the angles.
			x1 = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle1 * 3.1415925F / 180.0F));
			y1 = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle1 * 3.1415925F / 180.0F));
			
			x2 = m_fCenterX + m_fRadius * (float)(Math.Cos(m_fAngle2 * 3.1415925F / 180.0F));
			y2 = m_fCenterY + m_fRadius * (float)(Math.Sin(m_fAngle2 * 3.1415925F / 180.0F));
		} //GetTwoEndFromAngle
		
		
		//back	overrides
		public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
		{
			// The rectangle test is done entirely by RectCaptureArc; bRectCross is passed through
			// unchanged.
			return (TGsGlobal.RectCaptureArc(m_fCenterX, m_fCenterY, m_fRadius, m_fAngle1, m_fAngle2, xx1, yy1, xx2, yy2,
											bRectCross));
		} //InRect
		
		
		//back	overrides
		//detail	一根图元分为两根，miangraph调用
		//return	两根图元之一
		public override TGraph OneToTwo(float x, float y, bool bDisAllBeamWall = true, bool bDisEle = true)
		{
			bool bNeedNew = true;
			
			//构件不能删 或 不是一根构件去掉，分两个子图元
			//分两种情况：1、显示所有，2、只有梁墙
			if (!bDisEle && !CanDis())
			{
				bNeedNew = false;
			}


			// A span below 0.1 degrees, after wrapping, is not split and nothing changes.
			float fltDAngle = m_fAngle2 - m_fAngle1;

			if (fltDAngle < 0.00f)
			{
				fltDAngle += 360.00f;
			}
			
			if(Math.Abs(fltDAngle) < 0.1f){
				return null;
			}
			
			Parameter pPara = null;
			Level pELe = null;
			// An element-backed beam needs a reference level that resolves to a Level. A beam
			// without an element uses m_pTopLevel instead.
			if (m_ele != null)
			{
				pPara = m_ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
				
				if (pPara == null)
				{
					return null;
				}
				
				pELe = (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPara.AsElementId())) as Autodesk.Revit.DB.Level;
				if (pELe == null)
				{
					return null;
				}
			}
			else
			{
				pELe = m_pTopLevel;//头文件形成的梁
			}
			
			//求断点角度
			float fAngle = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
			
			TArcBeam pBeam1 = null;
			TArcBeam pBeam2 = null;
			Element pEle = null;
			
			FamilySymbol symbol = null;
			if (m_ele != null)//头文件形成的梁
			{
				symbol = (m_ele as FamilyInstance).Symbol;
			}
			
			if (bNeedNew == true)
			{
				// The first piece runs from m_fAngle1 to the split angle and the second from the
				// split angle to m_fAngle2. Both are added to m_pBeamHead; this beam is not
				// removed here.
				pEle = TGsGlobal.States.GraphGroup.FormAnArcBeam(symbol, pELe, m_fCenterX, m_fCenterY, m_fCenterZ, m_fRadius, m_fAngle1, fAngle);
			}
			pBeam1 = new TArcBeam();
			
			float a1 = 0.0F;
			float b1 = 0.0F;
			float a2 = 0.0F;
			float b2 = 0.0F;
			
			if (pBeam1 != null)
			{
				pBeam1.m_fCenterX = m_fCenterX;
				pBeam1.m_fCenterY = m_fCenterY;
				pBeam1.m_fCenterZ = m_fCenterZ;
				pBeam1.m_fRadius = m_fRadius;
				pBeam1.m_fAngle1 = m_fAngle1;
				pBeam1.m_fAngle2 = fAngle;
				pBeam1.GetTwoEndFromAngle(ref a1, ref b1, ref a2, ref b2);
				pBeam1.m_End1.x = a1;
				pBeam1.m_End1.y = b1;
				// Both ends of each piece take m_fCenterZ as their height, so the pieces are
				// level.
				pBeam1.m_End1.z = m_fCenterZ;
				
				pBeam1.m_End2.x = a2;
				pBeam1.m_End2.y = b2;
				pBeam1.m_End2.z = m_fCenterZ;
				
				pBeam1.m_ele = pEle;
				pBeam1.m_pTopLevel = pELe;
				
				TGsGlobal.States.GraphGroup.m_pBeamHead.AddLast(pBeam1);
			}
			else
			{
				return null;
			}
			
			if (bNeedNew == true)
			{
				pEle = TGsGlobal.States.GraphGroup.FormAnArcBeam(symbol, pELe, m_fCenterX, m_fCenterY, m_fCenterZ, m_fRadius, fAngle, m_fAngle2);
			}
			
			pBeam2 = new TArcBeam();
			
			if (pBeam2 != null)
			{
				pBeam2.m_fCenterX = m_fCenterX;
				pBeam2.m_fCenterY = m_fCenterY;
				pBeam2.m_fCenterZ = m_fCenterZ;
				pBeam2.m_fRadius = m_fRadius;
				pBeam2.m_fAngle1 = fAngle;
				pBeam2.m_fAngle2 = m_fAngle2;
				pBeam2.GetTwoEndFromAngle(ref a1, ref b1, ref a2, ref b2);
				
				pBeam2.m_End1.x = a1;
				pBeam2.m_End1.y = b1;
				pBeam2.m_End1.z = m_fCenterZ;
				
				pBeam2.m_End2.x = a2;
				pBeam2.m_End2.y = b2;
				pBeam2.m_End2.z = m_fCenterZ;
				
				pBeam2.m_ele = pEle;
				pBeam2.m_pTopLevel = pELe;
				
				TGsGlobal.States.GraphGroup.m_pBeamHead.AddLast(pBeam2);
			}
			else
			{
				return null;
			}
			
			// Properties are refreshed from the original element before cloning, so each piece
			// gets its own copy of current values.
			m_cProperty.GetParamFromElement(m_ele);
			
			//梁的分割原则： 梁截面的属性
			//1、梁截面平分讲解，故此属性应该一模一样
			
			pBeam1.m_cProperty = (SBeamDesign)m_cProperty.Clone();
			pBeam2.m_cProperty = (SBeamDesign)m_cProperty.Clone();

			// Only the six values at the cut are set to 1.0: end 2 of the first piece and end 1 of
			// the second. The outer ends keep the cloned values.
			for (int i = 0; i < 6; i++)
			{
				pBeam1.m_cProperty.m_fCondition2[i] = 1.0f;
			}
			for (int i = 0; i < 6; i++)
			{
				pBeam2.m_cProperty.m_fCondition1[i] = 1.0f;
			}

			pBeam1.m_cProperty.SetParamToElement(pBeam1.m_ele);
			pBeam2.m_cProperty.SetParamToElement(pBeam2.m_ele);
			
			//梁 适量
			if (pBeam1.m_cProperty.IsPropertySet(pBeam1.m_ele) == true)
			{
				FamilySymbol pTag = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
				if (pTag != null)
				{
					pBeam1.AddPropertyTag(pTag, 23);
					pBeam2.AddPropertyTag(pTag, 23);
				}
			}
			
			// Links at the outer ends stay with the piece that keeps that end; the cut ends get
			// none.
			pBeam1.m_pCB1 = this.m_pCB1;
			pBeam1.m_pCB2 = null;
			
			pBeam2.m_pCB1 = null;
			pBeam2.m_pCB2 = this.m_pCB2;
			
			pBeam1.m_fB = this.m_fB;
			pBeam1.m_fH = this.m_fH;
			pBeam2.m_fB = this.m_fB;
			pBeam2.m_fH = this.m_fH;
			
			// Loads are read from shared parameters first so that m_pLoadHead is current, then
			// split by the pieces' arc lengths and written to each new element.
			FormFemLoadFromShareParam();
			
			TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead, ref pBeam1.m_pLoadHead, ref pBeam2.m_pLoadHead, pBeam1.GetBeamLength(), pBeam2.GetBeamLength(), true, true);
			//创建梁上荷载
			TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pBeam1.m_pLoadHead, pBeam1.m_ele, false);
			TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pBeam2.m_pLoadHead, pBeam2.m_ele, false);
			
			if (m_pLoadHead != null && m_pLoadHead.Count > 0)
			{
				FamilySymbol pSymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
				if (pSymbol != null)
				{
					if (pBeam1.m_pLoadHead.Count > 0)
					{
						pBeam1.AddPropertyTag(pSymbol, 3);
					}
					
					if (pBeam2.m_pLoadHead.Count > 0)
					{
						pBeam2.AddPropertyTag(pSymbol, 3);
					}
				}
			}
			
			// Only the first piece is returned; the second is reachable through m_pBeamHead.
			return pBeam1;
		} //OneToTwo
		
		
		//back	virtual
		//detail	判断与墙线的交点
		public override bool GetCrossPointForEnd(float xx1, float yy1, float xx2, float yy2, ref float xx3, ref float yy3)
		{
			float fAngle = 0.0F;
			float fRadius = 0.0F;
			
			// Only (xx1, yy1) is used: it is projected radially onto the circle. Center (0,0),
			// radius 5 and point (6,8) give (3,4). The result is always true.
			fAngle = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, xx1, yy1);
			fRadius = 3.1415925F * fAngle / 180.0F;
			xx3 = m_fCenterX + m_fRadius * (float)(Math.Cos(fRadius));
			yy3 = m_fCenterY + m_fRadius * (float)(Math.Sin(fRadius));
			
			return true;
		} //GetCrossPointForEnd
		
		
		//back	overrides
		public override bool NearInnerpoint(float x, float y, float fErrB = 0.210F)
		{
			float fBarH = 0.50F;
			float fBarB = 0.20F;
			
			// GetBH replaces the default width and height.
			GetBH(ref fBarB, ref fBarH);
			
			// The end tolerance is the width plus 0.001, with a floor of fErrB.
			float fGraphB = fBarB + 0.001F;//和矩形梁的意思一致，加一个梁宽的误差
			if (fGraphB < fErrB)
			{
				fGraphB = fErrB;
			}
			
			float xx1, yy1, xx2, yy2;
			
			xx1 = yy1 = xx2 = yy2 = 0.0F;
			
			GetTwoEnd(ref xx1, ref yy1, ref xx2, ref yy2);
			
			// A square box of half-side fGraphB is tested around each end.
			if (Math.Abs(x - xx1) <= fGraphB && Math.Abs(y - yy1) <= fGraphB
					|| Math.Abs(x - xx2) <= fGraphB && Math.Abs(y - yy2) <= fGraphB)
			{
				return true;
			}

			// A point on either linked end graph also counts as near.
			if (m_pCB1 != null && m_pCB1.OnGraph(x, y) == true)
			{
				return true;
			}
			if (m_pCB2 != null && m_pCB2.OnGraph(x, y) == true)
			{
				return true;
			}

			return false;
		}
		
		
		//back	overrides
		//detail	取得梁线长度
		//return	长度
		public override float GetBeamLength()
		{
			float fBeamLength = 0.0F;
			
			// Equal angles fall to the else branch and give a full circle. For 300 to 30 with
			// radius 10 the result is 90 degrees, about 15.708.
			if (m_fAngle2 > m_fAngle1)
			{
				fBeamLength = m_fAngle2 - m_fAngle1;
			}
			else
			{
				fBeamLength = 360.0F + m_fAngle2 - m_fAngle1;
			}
			
			return fBeamLength / 180.0F * 3.1415925F * m_fRadius;
		} //GetBeamLength

		
		//图元形成时使用
		//back	virtual
		//param	profile	梁profile
		//param	dLowZ	梁底标高
		public override void GetCurve(ref CurveArray profile, double dLowZ)
		{
			float fTemp = m_fAngle2 - m_fAngle1;

			if (fTemp < 0.0F)
			{
				fTemp += 360.0F;
			}
			
			// A near-zero span appends nothing to the profile.
			if(Math.Abs(fTemp) < 0.01F){
				return;
			}
			
			//以世界坐标存入。

			XYZ line_p1 = new XYZ(1.0, 0.0, 0.0);
			XYZ line_p2 = new XYZ(0.0, 1.0, 0.0);
			
			double x, y, z;
			double fRadius;
			
			x = y = z = 0.0;
			fRadius = 0.0;
			
			TGsGlobal.States.GraphGroup.UserToDevice(m_fCenterX, m_fCenterY, ref x, ref y);
			TGsGlobal.States.GraphGroup.UserToDevice(m_fRadius, ref fRadius);
			z = dLowZ;
			XYZ pntCenter = new XYZ(x, y, z);
			

			double fAngle1 = TGsGlobal.dToHudu(m_fAngle1);
			double fAngle2 = TGsGlobal.dToHudu(m_fAngle2);
			// Arc.Create needs an end angle above the start angle, so a wrapped arc gets 2π added:
			// 300 and 30 become 5.236 and 6.807 radians.
			if (fAngle2 < fAngle1)
			{
				fAngle2 += 2.0 * Math.PI;
			}

			
			//按数据存即可
			Arc oldArc = Arc.Create(pntCenter, fRadius, fAngle1 , fAngle2, line_p1, line_p2);
			
			profile.Append(oldArc);
		} //GetCurve
		
		
		//back	overrides
		//detail	梁端线与梁是一个方向
		//return	是true
		public override bool EndAndLineSameDir()
		{
			float fEndStartAngle, fEndEndAngle, fMidAngle, fSeg;
			float xStart, yStart, xEnd, yEnd;
			
			xStart = m_End1.x;
			yStart = m_End1.y;
			
			xEnd = m_End2.x;
			yEnd = m_End2.y;
			
			float x = m_fCenterX;
			float y = m_fCenterY;
			
			// True when the stored arc's midpoint angle lies inside the span going from End1 to
			// End2 with increasing angle. For angles 0 to 90 (mid 45), ends at 0 and 90 give span
			// 90 and offset 45, so true. Swapped ends give span 270 and offset 315, so false.
			fEndStartAngle = TGsGlobal.GetAngle(x, y, xStart, yStart);
			
			fEndEndAngle = TGsGlobal.GetAngle(x, y, xEnd, yEnd);
			
			if (fEndEndAngle >= fEndStartAngle)
			{
				fSeg = fEndEndAngle - fEndStartAngle;
			}
			else
			{
				fSeg = 360.0F + fEndEndAngle - fEndStartAngle;
			}
			
			float f1, f2;
			
			f1 = m_fAngle1;
			f2 = m_fAngle2;
			
			//关键算法
			if (f2 >= f1)
			{
				fMidAngle = f2 - f1;
			}
			else
			{
				fMidAngle = 360.0F + f2 - f1;
			}
			
			// The midpoint is taken with wrapping, then measured from the start end's angle.
			if ((fMidAngle = f1 + 0.5F * fMidAngle) >= 360.0F)
			{
				fMidAngle -= 360.0F;
			}
			
			if (fMidAngle >= fEndStartAngle)
			{
				fMidAngle -= fEndStartAngle;
			}
			else
			{
				fMidAngle = 360.0F + fMidAngle - fEndStartAngle;
			}
			
			if (fSeg >= fMidAngle)
			{
				return true;
			}
			
			return false;
		} //EndAndLineSameDir
		
		
		//back	overrides
		//detail	在圆弧的中间的一个坐标点,用于地质装载
		//return	x,y,z	三维空间点
		public override void GetAMidPoint(ref float x, ref float y, ref float z)
		{
			// Half the wrapped span is added to the start angle: 300 to 30 gives a midpoint angle
			// of 345.
			float f1 = m_fAngle2 - m_fAngle1;

			if (f1 < 0.0F)
			{
				f1 += 360.0F;
			}

			f1 = 0.5F * f1;

			float fAngle = m_fAngle1 + f1;

			if (fAngle >= 360.0F)
			{
				fAngle -= 360.0F;
			}

			fAngle = fAngle * 3.1415925F / 180.0F;
			
			x = m_fCenterX + m_fRadius * (float)(Math.Cos(fAngle));
			y = m_fCenterY + m_fRadius * (float)(Math.Sin(fAngle));
			
			z = m_fCenterZ;
		} //GetAMidPoint
		
		
		//back	virtual
		//detail	更改梁高程
		//param	bTopH	修改梁顶高度还是梁底高度
		//param	iPointNum	需要修改的点的数字
		//param	cHeighs	修改点的数组
		//param	pTagHead	指针链表，填写附注标记
		//return	是否修改成功
		public override bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs, TLinkedList<IndependentTag> pTagHead = null)
		{
			// Only the top height can be changed; a bottom request returns false without touching
			// the element.
			if (!bTopH)
			{
				return false;
			}
			
			float fHeigh = 0.0F;
			bool ret = false;
			
			float f1 = m_fAngle2 - m_fAngle1;
			if (f1 < 0.0F)
			{
				f1 += 360.0F;
			}
			
			f1 = m_fAngle1 + 0.5F * f1;
			
			if (f1 >= 360.0F)
			{
				f1 -= 360.0F;
			}
			
			f1 = f1 * 3.1415925F / 180.0F;
			
			float fTempX = m_fCenterX + m_fRadius * (float)(Math.Cos(f1));
			float fTempY = m_fCenterY + m_fRadius * (float)(Math.Sin(f1));
			
			// One height is sampled at the arc's midpoint. It is then written to both end
			// elevations in device units, so the whole beam follows that single value.
			fHeigh = TGsGlobal.States.GraphGroup.GetHeigh(fTempX, fTempY, iPointNum, cHeighs);
			
			//调整图元中设置
			
			Parameter pPara = m_ele.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
			
			double dPoint = 0.0;
			if (pPara != null)
			{
				TGsGlobal.States.GraphGroup.UserToDevice(fHeigh, ref dPoint);
				
				pPara.Set(dPoint);
				ret = true;
			}
			
			pPara = m_ele.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
			
			if (pPara != null)
			{
				TGsGlobal.States.GraphGroup.UserToDevice(fHeigh, ref dPoint);
				
				pPara.Set(dPoint);
				ret = true;
			}

			float fTempH = fHeigh;
			if (ret)
			{
				//写中心点高度
				TGsGlobal.States.GraphGroup.WriteCenterHeighToEle(m_ele, fTempH);

				//贴标记
				bool bNeedTempTagHead = false;

				// When no tag list is passed, a temporary one of style 53 is fetched and cleared
				// at the end.
				if (pTagHead == null)
				{
					//获得当前所有的附注标记。
                    pTagHead = TGsGlobal.States.GraphGroup
                                 .GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 53);
					bNeedTempTagHead = true;
				}

                IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, this.m_ele, null);

				// A style 53 tag is added when the height is non-zero and none exists. An existing
				// tag is deleted from the document and the list when the height is within 0.001 of
				// zero.
				if (pTag == null)
				{
					if (Math.Abs(fTempH) > 0.001)
					{
						pTag = this.AddLoadTag(null, 53);

						if (pTag != null)
						{
							pTagHead.AddLast(pTag);
						}
					}
				}
				else
				{
					if (Math.Abs(fTempH) > 0.001)
					{
						//不处理
					}
					else
					{
						TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
						pTagHead.Remove(pTag);
					}
				}

				if (bNeedTempTagHead)
				{
					if (pTagHead != null)
					{
						pTagHead.Clear();
						pTagHead = null;
					}
				}
			}

			return ret;
		} //ModH
		
		
		//back	overrides
		//detail	显示中线坐标
		public override void DrawLocCoord()
		{
			float f1 = m_fAngle2 - m_fAngle1;

			if (f1 < 0.0F)
			{
				f1 += 360.0F;
			}

			f1 = 0.5F * f1;

			float fAngle = m_fAngle1 + f1;

			if (fAngle >= 360.0F)
			{
				fAngle -= 360.0F;
			}

			fAngle *= 3.1415925F / 180.0F;

			// The marker starts at the arc midpoint, 0.1 below the center height. The second point
			// is one unit along the tangent, found by adding 90 degrees.
			float x1 = m_fCenterX + m_fRadius * (float)(Math.Cos(fAngle));
			float y1 = m_fCenterY + m_fRadius * (float)(Math.Sin(fAngle));
			float z1 = m_fCenterZ - 0.1F;

			fAngle += (3.1415925F / 2.0F);

			float x2 = x1 + (float)(Math.Cos(fAngle));
			float y2 = y1 + (float)(Math.Sin(fAngle));
			float z2 = m_fCenterZ - 0.1F;
			
			//砖墙 134； 梁通用 13
			TGsGlobal.States.GraphGroup.Draw3DCoord(x1, y1, z1, x2, y2, z2, 0.0F, 13, false);
		} //DrawLocCoord
	}// end class TArcBeam
}

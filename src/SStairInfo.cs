/*
 * Keeps one stair room's settings: its corner polygon with a walking direction and start corner,
 * plain slab thickness, dead and live load, layer height, stair beam and column rectangle sizes
 * with their auto flags, and a nested CStair. Read and Write move these through a line-based text
 * stream in one fixed order, with the nested stair last. SameStairRoom decides whether two
 * polygons have the same shape by comparing edge lengths and corner angles rather than
 * coordinates, and IsEqual uses it before comparing the remaining fields. GetNextNo and GetPriorNo
 * step around the polygon in the direction m_bClockWise selects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoNiaTools;
using System.IO;
using System.Globalization;
namespace PrivoNia
{
    /// <summary>
    /// Read, Write, Clone and IsEqual each visit the same fields, so a field added to only some of
    /// them would be lost in a round trip, a copy or a comparison.
    /// </summary>
    public class SStairInfo : ICloneable
    {
        /// <summary>
        /// Corners of the stair room polygon; z is stored and written, but SameStairRoom compares
        /// only x and y.
        /// </summary>
        public List<CFloat3DPoint> m_stairRoomCornerPts = new List<CFloat3DPoint>();
		/// <summary>
		/// Chooses the walking direction: when true, the next corner is at the lower index
		/// (wrapping to the last), otherwise at the higher index.
		/// </summary>
		public bool m_bClockWise;
		/// <summary>
		/// Index into m_stairRoomCornerPts of the corner where the walk begins; SameStairRoom
		/// indexes the list with it directly, so it must lie in 0..Count-1.
		/// </summary>
		public int m_iStartNo;
		public float m_fPlainSlabThick = 0.1f;
        public float m_fPlainDeadLoad = 1.5f;
        public float m_fPlainLiveLoad = 2f;
        public float m_fLayerHeigh = 3.0f;
		public bool m_bAutoStairBeam = true;
		public CSection m_sectStairBeam = new CRectSect();
		public bool m_bAutoStairCol = true;
		public CSection m_sectStairCol = new CRectSect();
		public CStair m_gsStair = new CStair();
		public SStairInfo()
		{
			Init();
		}
         ~SStairInfo()
		{
			 m_stairRoomCornerPts = null;
			 m_sectStairBeam = null;
			 m_sectStairCol = null;
			 m_bAutoStairBeam = false;
			 m_bAutoStairCol = false;

		}

		
		/// <summary>
		/// Reads fields in exactly the order Write produces them and returns false at the first
		/// failed read, leaving the object partly overwritten; after the count has been read, the
		/// corner list is already cleared.
		/// </summary>
		public bool Read(StreamReader streamReader)
		{

			int[] iValues = new int[1];
			float[] fValues = new float[6];

		
			if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref iValues)) return false;
			int iCornerPtCount = iValues[0];
			// Cleared so the four default corners added by the constructor do not stay in front of
			// the loaded ones.
			m_stairRoomCornerPts.Clear();

			for (int i = 0; i < iCornerPtCount; i++)
			{
				if (!TGsGlobal.ReadDoublesFromFile(streamReader, 0, 3, ref fValues)) return false;
				CFloat3DPoint pCornerPt = new CFloat3DPoint(fValues[0], fValues[1], fValues[2]);

				m_stairRoomCornerPts.Add(pCornerPt);
			}

			if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref iValues)) return false;
			// Any positive integer reads as true; Write only emits 1 or 0.
			m_bClockWise = iValues[0] > 0;
			
			if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref iValues)) return false;
			m_iStartNo = iValues[0];

			

		
			if (!TGsGlobal.ReadDoublesFromFile(streamReader, 0, 4, ref fValues)) return false;
			
				m_fPlainSlabThick = fValues[0];
				m_fPlainDeadLoad = fValues[1];
				m_fPlainLiveLoad = fValues[2];
				m_fLayerHeigh = fValues[3];


		

			if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref iValues)) return false;
			m_bAutoStairBeam = iValues[0] > 0;
			
			// The beam section is cast to CRectSect here and in Write and Clone, so holding any
			// other CSection type there would throw InvalidCastException.
			if (!TGsGlobal.ReadDoublesFromFile(streamReader, 0, 2, ref fValues)) return false;
            ((CRectSect)m_sectStairBeam).m_fB = fValues[0];
            ((CRectSect)m_sectStairBeam).m_fH = fValues[1];
			

			if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref iValues)) return false;
			m_bAutoStairCol = iValues[0] > 0;
			
			if (!TGsGlobal.ReadDoublesFromFile(streamReader, 0, 2, ref fValues)) return false;
            ((CRectSect)m_sectStairCol).m_fB = fValues[0];
            ((CRectSect)m_sectStairCol).m_fH = fValues[1];
			
			// The nested stair reads its own block last, matching the order in Write.
			if (!m_gsStair.Read(streamReader))
			{
				return false;
			}

			return true;
		}
        /// <summary>
        /// Writes one line per item: the corner count, one x,y,z line per corner, flags as 1 or 0,
        /// then the grouped floats; it returns true whatever the nested stair's Write returns.
        /// </summary>
        public bool Write(StreamWriter streamWriter )
		{
			streamWriter.WriteLine(string.Format("{0:D}",m_stairRoomCornerPts.Count));

			for(int i=0;i< m_stairRoomCornerPts.Count; i++)
			{
				// Floats use invariant culture and three decimals, so a value such as 0.1234 comes
				// back from Read as 0.123; integer lines use the current culture.
				streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3},{2:F3}", 
					m_stairRoomCornerPts[i].x, m_stairRoomCornerPts[i].y, m_stairRoomCornerPts[i].z));
			}

			streamWriter.WriteLine(string.Format("{0:D}", m_bClockWise ? 1 : 0));

            streamWriter.WriteLine(string.Format("{0:D}", m_iStartNo));
			
			streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3},{2:F3},{3:F3}",
				m_fPlainSlabThick,m_fPlainDeadLoad,m_fPlainLiveLoad,m_fLayerHeigh));
			streamWriter.WriteLine(string.Format("{0:D}", m_bAutoStairBeam ? 1 : 0));
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3}", ((CRectSect)m_sectStairBeam).m_fB, ((CRectSect)m_sectStairBeam).m_fH));
			streamWriter.WriteLine(string.Format("{0:D}", m_bAutoStairCol ? 1 : 0));
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3}", ((CRectSect)m_sectStairCol).m_fB, ((CRectSect)m_sectStairCol).m_fH));

            m_gsStair.Write(streamWriter);
			
			return true;
		}
        public object Clone()
        {
            // The constructor's Init has already added four default corners, hence the Clear
            // below; the nested stair is replaced by its own clone further down.
            SStairInfo info = new SStairInfo();

            info.m_stairRoomCornerPts.Clear();
            foreach (CFloat3DPoint fPt in m_stairRoomCornerPts)
            {
                // New point objects keep the clone from sharing corners with this instance.
                CFloat3DPoint newFPt = new CFloat3DPoint(fPt.x, fPt.y, fPt.z);
                info.m_stairRoomCornerPts.Add(newFPt);
            }

            info.m_bClockWise = m_bClockWise;
            info.m_iStartNo = m_iStartNo;

            info.m_fPlainSlabThick = m_fPlainSlabThick;
            info.m_fPlainDeadLoad = m_fPlainDeadLoad;
            info.m_fPlainLiveLoad = m_fPlainLiveLoad;
            info.m_fLayerHeigh = m_fLayerHeigh;

            info.m_bAutoStairBeam = m_bAutoStairBeam;
            ((CRectSect)info.m_sectStairBeam).m_fB = ((CRectSect)m_sectStairBeam).m_fB;
            ((CRectSect)info.m_sectStairBeam).m_fH = ((CRectSect)m_sectStairBeam).m_fH;

            info.m_bAutoStairCol = m_bAutoStairCol;
            ((CRectSect)info.m_sectStairCol).m_fB = ((CRectSect)m_sectStairCol).m_fB;
            ((CRectSect)info.m_sectStairCol).m_fH = ((CRectSect)m_sectStairCol).m_fH;

            info.m_gsStair = (CStair)m_gsStair.Clone();
            return info;
        }

        /// <summary>
        /// Sets defaults: a 6 by 5 rectangle at z = 0 listed as (0,0),(6,0),(6,5),(0,5), a beam
        /// section of 0.18 by 0.50 and a column section of 0.18 by 0.20. It appends rather than
        /// replaces, so the list holds four corners only if it started empty.
        /// </summary>
        public void Init()
        {
            m_stairRoomCornerPts.Add(new CFloat3DPoint(0f, 0f, 0f));
            m_stairRoomCornerPts.Add(new CFloat3DPoint(6f, 0f, 0f));
            m_stairRoomCornerPts.Add(new CFloat3DPoint(6f, 5f, 0f));
            m_stairRoomCornerPts.Add(new CFloat3DPoint(0f, 5f, 0f));

            m_gsStair.InitAStairSpan();
            ((CRectSect)m_sectStairBeam).m_fB = 0.18f;
            ((CRectSect)m_sectStairBeam).m_fH = 0.50f;
            ((CRectSect)m_sectStairCol).m_fB = 0.18f;
            ((CRectSect)m_sectStairCol).m_fH = 0.20f;
        }
        /// <summary>
        /// Returns true only if the rooms match in shape and every other field matches: floats
        /// within an absolute 1e-5, flags exactly, and the sections and nested stair by their own
        /// IsEqual. The start index matched by SameStairRoom is discarded, and m_iStartNo must also
        /// be identical.
        /// </summary>
        public virtual bool IsEqual(SStairInfo pInfo)
        {
			int pInfo_StartNo=0;
			
			if(!SameStairRoom(pInfo,ref pInfo_StartNo))
			{
				return false;
			}

			if(m_bClockWise!=pInfo.m_bClockWise)
			{
				return false;
			}
            if (m_iStartNo != pInfo.m_iStartNo)
			{
				return false;
			}

			if(Math.Abs(m_fPlainSlabThick - pInfo.m_fPlainSlabThick) >= 1e-5)
			{
				return false;
			}
            if (Math.Abs(m_fPlainDeadLoad - pInfo.m_fPlainDeadLoad) >= 1e-5)
			{
				return false;
			}
            if (Math.Abs(m_fPlainLiveLoad - pInfo.m_fPlainLiveLoad) >= 1e-5)
			{
				return false;
			}
            if (Math.Abs(m_fLayerHeigh - pInfo.m_fLayerHeigh) >= 1e-5)
			{
				return false;
			}

			if(m_bAutoStairBeam != pInfo.m_bAutoStairBeam)
			{
				return false;
			}
			if(!m_sectStairBeam.IsEqual(pInfo.m_sectStairBeam))
			{
				return false;
			}

			if(m_bAutoStairCol != pInfo.m_bAutoStairCol)
			{
				return false;
			}
			if(!m_sectStairCol.IsEqual(pInfo.m_sectStairCol))
			{
				return false;
			}

			if(!m_gsStair.IsEqual(pInfo.m_gsStair))
			{
				return false;
			}
            
			return true;
        }
		/// <summary>
		/// Tests whether pInfo has the same layer height, direction and corner count, and, starting
		/// from some corner of pInfo, the same sequence of edge lengths and corner angles. On true,
		/// iInfo_StartNo holds the pInfo index matched to m_iStartNo; on false it may hold a
		/// rejected candidate. The list must not be empty and m_iStartNo must be in range, or the
		/// list indexer throws.
		/// </summary>
		public bool SameStairRoom(SStairInfo pInfo, ref int iInfo_StartNo)
		{
			int cons_CornerPtCount=pInfo.m_stairRoomCornerPts.Count;

			if (Math.Abs(m_fLayerHeigh - pInfo.m_fLayerHeigh) >= 1e-5)
			{
				return false;
			}
			if (m_bClockWise != pInfo.m_bClockWise)
			{
				return false;
			}
			if (m_stairRoomCornerPts.Count != cons_CornerPtCount)
			{
				return false;
			}

			// 下面先考虑平移情况
			int iNo, iNoLeft, iNoRight;

			// 起始点对应的左右点号
			if (m_bClockWise == true)
			{
				// When clockwise, the left neighbour is the next higher index and the right
				// neighbour the lower one, both wrapping; counter-clockwise swaps them. The right
				// neighbour is the index GetNextNo returns.
				iNoLeft = m_iStartNo + 1;
				if (iNoLeft >= cons_CornerPtCount)
				{
					iNoLeft = 0;
				}
				iNoRight = m_iStartNo - 1;
				if (iNoRight <0)
				{
					iNoRight = cons_CornerPtCount - 1;
				}
			}
			else
			{
				iNoLeft = m_iStartNo - 1;
				if (iNoLeft < 0)
				{
					iNoLeft = cons_CornerPtCount - 1;
				}
				iNoRight = m_iStartNo + 1;
				if (iNoRight >= cons_CornerPtCount)
				{
					iNoRight = 0;
				}
			}

			// Plan length of the edge from the start corner to its right neighbour, from x and y
			// only.
			float fSubLength = (float)Math.Sqrt( (m_stairRoomCornerPts[m_iStartNo].x-m_stairRoomCornerPts[iNoRight].x) * (m_stairRoomCornerPts[m_iStartNo].x-m_stairRoomCornerPts[iNoRight].x)
			+ (m_stairRoomCornerPts[m_iStartNo].y-m_stairRoomCornerPts[iNoRight].y) * (m_stairRoomCornerPts[m_iStartNo].y-m_stairRoomCornerPts[iNoRight].y));
			// Corner angle at the start: the direction toward the right neighbour minus the
			// direction toward the left neighbour, as TGsGlobal.GetAngle measures them.
			float fSubAngle = TGsGlobal.GetAngle(m_stairRoomCornerPts[m_iStartNo].x, m_stairRoomCornerPts[m_iStartNo].y,
			    m_stairRoomCornerPts[iNoRight].x, m_stairRoomCornerPts[iNoRight].y) -
				TGsGlobal.GetAngle(m_stairRoomCornerPts[m_iStartNo].x, m_stairRoomCornerPts[m_iStartNo].y,
			    m_stairRoomCornerPts[iNoLeft].x, m_stairRoomCornerPts[iNoLeft].y);


			// cal left and right sub length between the start pt and any other pt
			iInfo_StartNo = m_iStartNo;

			int iNo1, iNoLeft1, iNoRight1;
			iNoRight1=iInfo_StartNo;
			// Tries each pInfo corner as the counterpart of m_iStartNo, beginning at the same
			// index and stepping right. For the default 6 by 5 rectangle walked counter-clockwise
			// from corner 0, corners 0 and 2 both have a length-6 edge to the right, and the first
			// one reached is returned because the whole walk also matches there.
			for (int j=0;j<cons_CornerPtCount;j++)
			{				
				iNo1 = iNoRight1;
				
				if (m_bClockWise==true)
				{
					iNoLeft1 = iNo1 + 1;
					if (iNoLeft1>=cons_CornerPtCount)
					{
						iNoLeft1 = 0;
					}
					iNoRight1 = iNo1 - 1;
					if (iNoRight1<0)
					{
						iNoRight1 = cons_CornerPtCount-1;
					}
				}
				else
				{
					iNoLeft1 = iNo1 - 1;
					if (iNoLeft1<0)
					{
						iNoLeft1 = cons_CornerPtCount-1;
					}
					iNoRight1 = iNo1 + 1;
					if (iNoRight1>=cons_CornerPtCount)
					{
						iNoRight1 = 0;
					}
				}

				float fSubLength1=(float)Math.Sqrt( (pInfo.m_stairRoomCornerPts[iNo1].x-pInfo.m_stairRoomCornerPts[iNoRight1].x) * (pInfo.m_stairRoomCornerPts[iNo1].x-pInfo.m_stairRoomCornerPts[iNoRight1].x)
					+ (pInfo.m_stairRoomCornerPts[iNo1].y-pInfo.m_stairRoomCornerPts[iNoRight1].y) * (pInfo.m_stairRoomCornerPts[iNo1].y-pInfo.m_stairRoomCornerPts[iNoRight1].y));
				float fSubAngle1=TGsGlobal.GetAngle(pInfo.m_stairRoomCornerPts[iNo1].x, pInfo.m_stairRoomCornerPts[iNo1].y,
					pInfo.m_stairRoomCornerPts[iNoRight1].x, pInfo.m_stairRoomCornerPts[iNoRight1].y) -
					TGsGlobal.GetAngle(pInfo.m_stairRoomCornerPts[iNo1].x, pInfo.m_stairRoomCornerPts[iNo1].y,
					pInfo.m_stairRoomCornerPts[iNoLeft1].x, pInfo.m_stairRoomCornerPts[iNoLeft1].y);

				// Tolerances are 0.001 on length and 0.1 on angle difference; only candidates that
				// pass both get the full walk.
				if ((Math.Abs(fSubLength - fSubLength1) < 0.001) && (Math.Abs(fSubAngle-fSubAngle1)<0.1))
				{	
					// compare other cor pts					                        
					iInfo_StartNo = iNo1;
					
					// Restarts this polygon's walk from m_iStartNo, because iNoRight still holds
					// the start's neighbour from above.
					iNoRight = m_iStartNo;
					
					int iNo2, iNoLeft2;
					int iNoRight2=iInfo_StartNo;
					int k;
					// Walks both polygons in step from their matched starts, comparing every edge
					// length and corner angle with the same tolerances.
					for (k=0;k<cons_CornerPtCount;k++)
					{
						iNo = iNoRight;
						if (m_bClockWise==true)
						{
							iNoLeft = iNo + 1;
							if (iNoLeft>=cons_CornerPtCount)
							{
								iNoLeft = 0;
							}
							iNoRight = iNo - 1;
							if (iNoRight<0)
							{
								iNoRight = cons_CornerPtCount-1;
							}
						}
						else
						{
							iNoLeft = iNo - 1;
							if (iNoLeft<0)
							{
								iNoLeft = cons_CornerPtCount-1;
							}
							iNoRight = iNo + 1;
							if (iNoRight>=cons_CornerPtCount)
							{
								iNoRight = 0;
							}
						}

						iNo2 = iNoRight2;
						if (m_bClockWise==true)
						{
							iNoLeft2 = iNo2 + 1;
							if (iNoLeft2>=cons_CornerPtCount)
							{
								iNoLeft2 = 0;
							}
							iNoRight2 = iNo2 - 1;
							if (iNoRight2<0)
							{
								iNoRight2 = cons_CornerPtCount-1;
							}
						}
						else
						{
							iNoLeft2 = iNo2 - 1;
							if (iNoLeft2<0)
							{
								iNoLeft2 = cons_CornerPtCount-1;
							}
							iNoRight2 = iNo2 + 1;
							if (iNoRight2>=cons_CornerPtCount)
							{
								iNoRight2 = 0;
							}
						}

						float fSubLength2=(float)Math.Sqrt( (m_stairRoomCornerPts[iNo].x-m_stairRoomCornerPts[iNoRight].x) 
							* (m_stairRoomCornerPts[iNo].x-m_stairRoomCornerPts[iNoRight].x)
							+ (m_stairRoomCornerPts[iNo].y-m_stairRoomCornerPts[iNoRight].y) 
							* (m_stairRoomCornerPts[iNo].y-m_stairRoomCornerPts[iNoRight].y));
						float fSubAngle2=TGsGlobal.GetAngle(m_stairRoomCornerPts[iNo].x, m_stairRoomCornerPts[iNo].y,
							m_stairRoomCornerPts[iNoRight].x, m_stairRoomCornerPts[iNoRight].y) -
							TGsGlobal.GetAngle(m_stairRoomCornerPts[iNo].x, m_stairRoomCornerPts[iNo].y,
							m_stairRoomCornerPts[iNoLeft].x, m_stairRoomCornerPts[iNoLeft].y);

						float fSubLength3=(float)Math.Sqrt( (pInfo.m_stairRoomCornerPts[iNo2].x-pInfo.m_stairRoomCornerPts[iNoRight2].x) 
							* (pInfo.m_stairRoomCornerPts[iNo2].x-pInfo.m_stairRoomCornerPts[iNoRight2].x)
							+ (pInfo.m_stairRoomCornerPts[iNo2].y-pInfo.m_stairRoomCornerPts[iNoRight2].y) 
							* (pInfo.m_stairRoomCornerPts[iNo2].y-pInfo.m_stairRoomCornerPts[iNoRight2].y));
						float fSubAngle3=TGsGlobal.GetAngle(pInfo.m_stairRoomCornerPts[iNo2].x, pInfo.m_stairRoomCornerPts[iNo2].y,
							pInfo.m_stairRoomCornerPts[iNoRight2].x, pInfo.m_stairRoomCornerPts[iNoRight2].y) -
							TGsGlobal.GetAngle(pInfo.m_stairRoomCornerPts[iNo2].x, pInfo.m_stairRoomCornerPts[iNo2].y,
							pInfo.m_stairRoomCornerPts[iNoLeft2].x, pInfo.m_stairRoomCornerPts[iNoLeft2].y);

						if ((Math.Abs(fSubLength2 - fSubLength3) >= 0.001) || (Math.Abs(fSubAngle2-fSubAngle3)>= 0.1))
						{
							break;
						}
					}

					// k reaches the count only when no pair broke the loop; otherwise the outer
					// loop moves on to the next candidate.
					if (k >= cons_CornerPtCount)
					{
						return true;
					}
				}
			}

			// No candidate matched all the way round.
			return false;
		}       
        /// <summary>
        /// Returns the corner after iNo1 in the walking direction, wrapping once: clockwise with 4
        /// corners, 0 gives 3; counter-clockwise, 3 gives 0.
        /// </summary>
        public int GetNextNo(int iNo1)
		{
			int iNo2;

			if(m_bClockWise==true)
			{
				if (iNo1 - 1<0)
				{
					iNo2=m_stairRoomCornerPts.Count-1;
				}
				else
				{
					iNo2=iNo1-1;
				}
				
			}
			else
			{
				if (iNo1 + 1>=m_stairRoomCornerPts.Count)
				{
					iNo2=0;
				}
				else
				{
					iNo2=iNo1+1;
				}
				
			}

			return iNo2;
		}

		/// <summary>
		/// Steps against the walking direction, the inverse of GetNextNo, so clockwise with 4
		/// corners, 3 gives 0.
		/// </summary>
		public int GetPriorNo(int iNo1)
		{
			int iNo2;

			if(m_bClockWise==true)
			{
				if (iNo1 + 1>=m_stairRoomCornerPts.Count)
				{
					iNo2=0;
				}
				else
				{
					iNo2=iNo1+1;
				}
			}
			else
			{
				if (iNo1 - 1 < 0)
				{
					iNo2=m_stairRoomCornerPts.Count-1;
				}
				else
				{
					iNo2=iNo1-1;
				}
			}

			return iNo2;
		}
		/// <summary>
		/// Wraps an index from another corner list into this one by remainder: with 4 corners, 5
		/// gives 1. An empty list throws DivideByZeroException, and a negative input stays
		/// negative.
		/// </summary>
		public int FindCorrespondingStartNo(int iOtherStartNo)
		{
			return iOtherStartNo % m_stairRoomCornerPts.Count;
		}
		/// <summary>
		/// Replaces pInfo's corner list with copies of this one's points; the direction, start
		/// index and other fields are not copied.
		/// </summary>
		public void CopyStairRoomTo(ref SStairInfo pInfo)
		{
			pInfo.m_stairRoomCornerPts.Clear();
			for(int i=0; i < m_stairRoomCornerPts.Count;i++)
			{
				pInfo.m_stairRoomCornerPts.Add(new CFloat3DPoint(m_stairRoomCornerPts[i]));
			}

		}
    }
}

/*
 * Decides whether two polygons sit face to face closely enough to merge, and supplies the geometry
 * helpers that decision uses. JudgeAColMerge pairs every edge of the first polygon with every edge
 * of the second. It keeps pairs that run opposite, have equal length and have midpoints on a
 * common normal, then measures the gap along that normal. PointToLine1 does the alignment test and
 * InCommonPoly the inside test. Matching edge indices and the gap come back through ref
 * parameters. GetSteelClass and PointToLine stand alone.
 */
using System;
using System.Windows;

using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
       /// <summary>
       /// Returns true at the first qualifying edge pair; the ref outputs stay untouched when it
       /// returns false. Corner indices wrap, so the last corner pairs with corner 0.
       /// </summary>
       public  bool JudgeAColMerge(float fBRatio, TColumnWall pColWall, Int16 oCornerNum1, TCoord[]
                                       pCorner1, Int16 oCornerNum2, TCoord[] pCorner2, ref Int16 oNum11, ref Int16 oNum12, ref Int16 oNum21, ref Int16 oNum22, ref float fAColDist, bool bRat)
        {
              Int16 i, j, k, k1;
	          float fAngle1, fAngle2, XX, YY, XX1, YY1;
	          float fColDist1;
	          float C, S, R2, AA, BB;
              float fDist2;
              float Wide;
              TLinkedListNode<TLine> LineNode;

	          for (i = 0; i < oCornerNum1; i++)
	          {
		          j = (Int16)(i + 1);
		          if (j == oCornerNum1)
			          j = 0;
		          fAngle1 = TGsGlobal.GetAngle(pCorner1[i].x, pCorner1[i].y, pCorner1[j].x, pCorner1[j].y);
		          // The angle is in degrees. (C,S) is the first edge's direction and (S,-C) a
		          // normal to it.
		          C = (float)Math.Cos(fAngle1 * 3.1415925f / 180.0f);
		          S = (float)Math.Sin(fAngle1 * 3.1415925f / 180.0f);
		          AA = 0.5f * (pCorner1[i].x + pCorner1[j].x);
		          BB = 0.5f * (pCorner1[i].y + pCorner1[j].y);
		          R2 = (pCorner1[i].x - pCorner1[j].x) * (pCorner1[i].x - pCorner1[j].x)
			          + (pCorner1[i].y - pCorner1[j].y) * (pCorner1[i].y - pCorner1[j].y);
		          for (k = 0; k < oCornerNum2; k++)
		          {
			          k1 = (Int16)(k + 1);
			          if (k1 == oCornerNum2)
				          k1 = 0;
			          fAngle2 = TGsGlobal.GetAngle(pCorner2[k].x, pCorner2[k].y, pCorner2[k1].x, pCorner2[k1].y);
                      // Edges qualify when their directions differ by 180° within 2° and their
                      // squared lengths differ by less than 0.1.
                      if (Math.Abs(Math.Abs(fAngle1 - fAngle2) - 180.0f) < 2.0f
				          && Math.Abs( R2 - (pCorner2[k].x-pCorner2[k1].x)*(pCorner2[k].x-pCorner2[k1].x)
								               - (pCorner2[k].y-pCorner2[k1].y)*(pCorner2[k].y-pCorner2[k1].y))<0.1f)
			          {
				          XX1 = 0.5f * (pCorner2[k].x + pCorner2[k1].x);
				          YY1 = 0.5f * (pCorner2[k].y + pCorner2[k1].y);
	                      // The line from (AA,BB) to (AA-S,BB+C) is the perpendicular through the
	                      // first edge's midpoint. A near-zero distance puts the second edge's
	                      // midpoint on it, so the edges face each other squarely.
	                      if ((float)Math.Abs( PointToLine1(XX1,YY1,AA,BB,AA-S,BB+C) ) < 0.01f )
                          {
                              XX = 0.5f*(AA+XX1);
                              YY = 0.5f*(BB+YY1);
		                      // Signed gap along (S,-C). Example: with C=1, S=0 and midpoints
		                      // (5,0) and (5,0.5), fColDist1 = -0.5, which takes the overlap
		                      // branch.
		                      fColDist1 = (XX1 - AA) * S - (YY1 - BB) * C;
                              // The allowed gap is fBRatio when bRat is false. With bRat it starts
                              // at 0 and becomes fBRatio times the width of the branch found at
                              // XX,YY, when that product is positive.
                              fDist2 = fBRatio;
                              if (bRat)
                                  fDist2 = 0.0f;
                              LineNode = pColWall.OnBranch(XX,YY);
                              if (LineNode != null)
                              {
                                  Wide = ((TBranch)(object)LineNode.Value).GetWide();
						          if (bRat && (fDist2 < fBRatio*Wide))
						          {
							          fDist2 = fBRatio*Wide;
						          }
					          }
                              // Gaps down to -0.8 mean the outlines overlap. They are accepted
                              // only if each edge midpoint lies inside the other polygon.
                              if (fColDist1 > -0.8f && fColDist1 <= -0.001f)
                              {
					              if (TGsGlobal.WStates.GraphGroup.InCommonPoly(AA, BB, oCornerNum2, pCorner2, 0.001f)
					              && TGsGlobal.WStates.GraphGroup.InCommonPoly(XX1, YY1, oCornerNum1, pCorner1, 0.001f))
					              {
						              oNum11 = (Int16)i;
						              oNum12 = (Int16)j;
						              oNum21 = (Int16)k;
						              oNum22 = (Int16)k1;
						              fAColDist = fColDist1;
						              return (true);
                              }
                              }
                              else if (fColDist1 > -0.001f && fColDist1 <= fDist2 + 0.001f && LineNode!=null)
                              {
						              oNum11 = (Int16)i;
						              oNum12 = (Int16)j;
						              oNum21 = (Int16)k;
						              oNum22 = (Int16)k1;
						              fAColDist = fColDist1;
						              return (true);
                              }
				          }
			          }
		          }
	          }
	          return false;
        }
        /// <summary>
        /// Quick bounding-box rejection per axis: if the first corner lies on one side of the point
        /// and no other corner lies strictly on the other side, the point is outside. A coordinate
        /// equal to the first corner's skips the check.
        /// </summary>
        public bool InCommonPoly(float x, float y, int edgenum, TCoord[] cornerpoint, float fErr)
        {
	        Int16 i;
	        // point is out of the range of the rectangle fence
	        if (cornerpoint[0].x > x)
	        {
		        for (i = 1; i < edgenum; i++)
			        if (cornerpoint[i].x < x)
				        break;
		        if (i == edgenum)
			        return (false);
	        }
	        else if (cornerpoint[0].x < x)
	        {
		        for (i = 1; i < edgenum; i++)
			        if (cornerpoint[i].x > x)
				        break;
		        if (i == edgenum)
			        return (false);
	        }
	        if (cornerpoint[0].y > y)
	        {
		        for (i = 1; i < edgenum; i++)
			        if (cornerpoint[i].y < y)
				        break;
		        if (i == edgenum)
			        return (false);
	        }
	        else if (cornerpoint[0].y < y)
	        {
		        for (i = 1; i < edgenum; i++)
			        if (cornerpoint[i].y > y)
				        break;
		        if (i == edgenum)
			        return (false);
	        }
	        // detail test
	        Int16 j;
	        float area = 0.0f;
	        // Sums TGsGlobal.S for the point with each edge. A non-positive total counts as
	        // outside, so the result depends on corner order.
	        for (i = 0; i < edgenum; i++)
	        {
		        j = (Int16)(i + 1);
		        if (j >= edgenum) j = 0;
		        area += TGsGlobal.S(x, y,
			        cornerpoint[i].x, cornerpoint[i].y,
			        cornerpoint[j].x, cornerpoint[j].y );
	        }
	        if (area <= 0.0f) return (false);
	        return (true);
        }
        /// <summary>
        /// Returns the index of the first class limit not below dd, or SteelClass.number if dd
        /// exceeds all of them. For example, limits {6,12,20} with dd=10 give 1.
        /// </summary>
        public sbyte GetSteelClass(sbyte dd)
        {
	        sbyte i;
	        for (i=0;i<TGsGlobal.WStates.SteelClass.number;i++)
	        {
		        if (dd <= TGsGlobal.WStates.SteelClass.clss[i])
			        break;
	        }
	        return (i);
        }
        /// <summary>
        /// Unsigned distance to the infinite line through both points, using the law of cosines.
        /// When the points nearly coincide it falls back to the distance to (x1,y1).
        /// </summary>
        public float PointToLine(float px, float py, //点坐标
	        float x1, float y1, float x2, float y2)
        {
	        float a,b,c,d;
	        float r;
	
	        a = (float)(Math.Sqrt( (x2-x1)*(x2-x1) + (y2-y1)*(y2-y1) ));
	        b = (float)(Math.Sqrt( (px-x1)*(px-x1) + (py-y1)*(py-y1) ));
	        c = (float)(Math.Sqrt( (px-x2)*(px-x2) + (py-y2)*(py-y2) ));

	        if ( (float)Math.Abs(a) < 0.001 ) /// this->P1 = this->P2	
		        r = b; 
	        else
            {
		        // d is the projection of the offset from (x2,y2) onto the line. Example: p1=(0,0),
		        // p2=(4,0), p=(1,3) give a=4, b²=10, c²=18, d=3, r=3. c²<=d² arises only from
		        // rounding, hence the clamp to 0.
		        d = (a*a+c*c-b*b)/(2*a);
		        if (c*c >d*d )
		        {
			        r = (float)(Math.Sqrt(c*c - d*d));
		        }
		        else
			        r = 0.0f;
            }
	        return r;
        }
        public  float PointToLine1(float px, float py, //点坐标
								          float x1, float y1, float x2, float y2)
        {
	        float fDist = 0.0f;
	        float A,B,C;
	        // A degenerate line yields 0.
	        C = (y2-y1)*(y2-y1) + (x1-x2)*(x1-x2);
	        if (C <= 0.000001f ) return 0.0f;

	        A = y2 - y1;
	        B = x1 - x2;
	        // A·x+B·y+C=0 passes through (x1,y1) by construction.
	        C = (x2-x1)*y1+(y1-y2)*x1;

	        fDist = (A*px + B*py + C) / (float)Math.Sqrt( A*A + B*B );
	        fDist = (float)Math.Abs( fDist );
	        // The sign comes from TGsGlobal.S, the same orientation test InCommonPoly sums.
	        if (TGsGlobal.S(px,py,x1,y1,x2,y2) < 0.0f)
		        fDist = - fDist;

	        return (float)fDist;
        }
    }
}

/*
 * Compares column sections (TGBACol) and wall branch records (TGBBranch) to find equal ones,
 * directly or as a mirrored or rotated copy, and then updates the walls in ColWallHead that refer
 * to them. A section match can flip the walls' AColdc flags and shift their AColangle values.
 * Branch merging redirects wall references to the surviving branch, removes the duplicate from
 * GBBranchHead, and renumbers through SortAColBranch. The rest of the file covers display marking,
 * mirror and rotation helpers driven by the amirror/arot state, and a corner analysis of hoop
 * outlines. In that analysis, JudgeSectInform fills the bSects array that JudgeHornFromDensity
 * later reads. Tolerances come from shared TGsGlobal.WStates settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Returns true when the two sections count as the same. Names must be equal, then types,
        /// then the geometry for that type. With flag1 true, a mirror match sets ischangedc and a
        /// rotated match sets ischangeangle. These changes are applied to every wall using temp1,
        /// and only on a true return. With flag1 false, such matches are accepted and nothing is
        /// modified. With flag true, cell values are also compared after the geometry matches.
        /// </summary>
        public bool CompGBACol(TGBACol temp1, TGBACol temp2, bool flag, bool flag1)
        {
            if (temp1.m_szAColName != temp2.m_szAColName)
            {
                return false;
            }
            // newangle is the rotation in degrees, kept in [0,360), that ChangeAColAngle adds to
            // walls using temp1 when ischangeangle is set.
            bool ischangedc = false, ischangeangle = false;
            float newangle = 0;
            if (temp1.type == temp2.type)
            {
				if(temp1.type==1)
				{
					// A type 1 outline given by corners is only tried in the same orientation, so
					// a mirrored outline falls through to BasicNotEqual.
					if(temp1.m_oCornerNum>0)
					{
						float fAn1=0,fAn2=0;
						if(CompYXAColGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							goto SectEqaul;
						}
					}
					else
					{
						// Without corners only B and H are compared, each within 0.0001.
						if(Math.Abs(temp1.B-temp2.B)>=0.0001)
							goto BasicNotEqual;
						if(Math.Abs(temp1.H-temp2.H)>=0.0001)
							goto BasicNotEqual;
						goto SectEqaul;		
					}
				}
				else if(temp1.type==2)//L
				{
					// Same-orientation geometry is tried before the mirrored test, so an outline
					// that matches both ways is never flagged for a direction change.
					if(temp1.m_oCornerNum>0)
					{
						float fAn1=0,fAn2=0;
						if(CompYXAColGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							goto SectEqaul;
						}
						if(CompYXAColAntiGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							if(!flag1)
								goto SectEqaul;
							ischangedc=true;
							goto SectEqaul;
						}						
					}
					else
					{
						// Without corners the two leg pairs must match in place; otherwise the
						// swapped test below treats B/H of one against B1/H1 of the other as a
						// mirror match.
						if(Math.Abs(temp1.B-temp2.B)<0.0001
							&&Math.Abs(temp1.H-temp2.H)<0.0001
							&&Math.Abs(temp1.B1-temp2.B1)<0.0001
							&&Math.Abs(temp1.H1-temp2.H1)<0.0001)
						{
							goto SectEqaul;
						}
						if(Math.Abs(temp1.B-temp2.B1)<0.0001
							&&Math.Abs(temp1.H-temp2.H1)<0.0001
							&&Math.Abs(temp1.B1-temp2.B)<0.0001
							&&Math.Abs(temp1.H1-temp2.H)<0.0001)
						{
							if(!flag1)
								goto SectEqaul;
							ischangedc=true;
							goto SectEqaul;
						}					
					}									
				}
				else if(temp1.type==3)//T
				{
					if(temp1.m_oCornerNum>0)
					{
						float fAn1=0,fAn2=0;
						if(CompYXAColGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							goto SectEqaul;
						}
						if(CompYXAColAntiGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							if(!flag1)
								goto SectEqaul;
							ischangedc=true;
							goto SectEqaul;
						}					
					}
					else
					{
						// B, H, B1 and H1 must all match first; only T2 may differ, and only in
						// the single mirrored form checked below.
						if(Math.Abs(temp1.B-temp2.B)>=0.0001)
							goto BasicNotEqual;
						if(Math.Abs(temp1.H-temp2.H)>=0.0001)
							goto BasicNotEqual;
						if(Math.Abs(temp1.B1-temp2.B1)>=0.0001)
							goto BasicNotEqual;
						if(Math.Abs(temp1.H1-temp2.H1)>=0.0001)
							goto BasicNotEqual;
            			
						if(Math.Abs(temp1.T2-temp2.T2)<0.0001)
                      	{
                      		goto SectEqaul;
                      	}
						// The mirror test requires temp1.T2 to equal temp2.H1 - temp2.B -
						// temp2.T2; for example H1 = 600, B = 200 and T2 = 100 accept temp1.T2 =
						// 300.
						if(Math.Abs(temp1.T2-temp2.H1+temp2.B+temp2.T2)>=0.0001)
						{	                		
							goto BasicNotEqual;
						}
						if(!flag1)
							goto SectEqaul;
						ischangedc=true;
						goto SectEqaul;
					}				
				}
				else if(temp1.type==4)
				{
					// Type 4 with corners accepts only a same-orientation match; a mirrored
					// outline is rejected here.
					if(temp1.m_oCornerNum>0)
					{
						float fAn1=0,fAn2=0;
						if(!CompYXAColGeo(temp1,temp2,ref fAn1,ref fAn2))
						{
							goto BasicNotEqual;
						}
						else
						{
							if(!flag1)
								goto SectEqaul;
							// The edge angle difference gives the rotation. For example, fAn1 = 30
							// and fAn2 = 300 give -270, which wraps to 90. Because 90 is more than
							// 5 degrees from both 0 and 360, ischangeangle is set.
							newangle=fAn1-fAn2;
							if(newangle<0)
							{
								newangle+=360;
							}
							if(newangle>5&&(Math.Abs(newangle-360)>5))
							{
								ischangeangle=true;
							}
						}						
						goto SectEqaul;
					}
					
					// Without corners all six dimensions must agree within 0.0001. Otherwise
					// control leaves the type chain and reaches BasicNotEqual.
					if(Math.Abs(temp1.B-temp2.B)<0.0001
						&&Math.Abs(temp1.H-temp2.H)<0.0001
						&&Math.Abs(temp1.B1-temp2.B1)<0.0001
						&&Math.Abs(temp1.H1-temp2.H1)<0.0001
						&&Math.Abs(temp1.T2-temp2.T2)<0.0001
						&&Math.Abs(temp1.T1-temp2.T1)<0.0001)
					{
						goto SectEqaul;
					}
				}
				else if(temp1.type==5)
				{
					// Type 5 is always compared by outline, whatever m_oCornerNum holds;
					// CompYXAColGeo returns false for zero corners.
					float fAn1=0,fAn2=0;
					if(CompYXAColGeo(temp1,temp2,ref fAn1,ref fAn2))
					{
						if(!flag1)
							goto SectEqaul;
						newangle=fAn1-fAn2;
						if(newangle<0)
						{
							newangle+=360;
						}
						if(newangle>5&&(Math.Abs(newangle-360)>5))
						{
							ischangeangle=true;
						}
						goto SectEqaul;
					}		
					else if(CompYXAColAntiGeo(temp1,temp2,ref fAn1,ref fAn2))
					{
						// ischangedc is only raised when flag1 is true, and the next test returns
						// on false flag1, so nothing is applied in that case.
						if(flag1)
							ischangedc=true;
						if(!flag1)
							goto SectEqaul;
						// fAn2 is mirrored about a 90 degree axis, giving 180 - fAn2 wrapped into
						// [0,360). For example, fAn2 = 30 gives 150; with fAn1 = 60 the difference
						// -90 wraps to 270, which becomes newangle. Setting amirror here
						// overwrites the shared GraphGroup mirror angle for later callers.
						float fAn,fAn3;
						TGsGlobal.WStates.GraphGroup.amirror=90;
						TGsGlobal.WStates.GraphGroup.MirrorAngle(fAn2,out fAn);
						fAn3=fAn1-fAn;
						if(fAn3<0)
						{
							fAn3+=360;
						}
						if(fAn3>5&&(Math.Abs(fAn3-360)>5))
						{
							ischangeangle=true;
							newangle=fAn3;
						}
						goto SectEqaul;
					}
				}
            }
			
            // Reached when the types differ, the type is outside 1 to 5, or no test in the type's
            // branch matched.
            BasicNotEqual:
            return false;

        // Without flag the geometric match alone decides, and pending direction and angle changes
        // are applied before returning.
        SectEqaul:
            if (!flag)
            {
                if (ischangedc)
                    ChangeDC(temp1);
                if(ischangeangle)
                    ChangeAColAngle(temp1,newangle);
                return true;
            }
            // Cell[1] values are compared only when both cells exist. A missing cell on either
            // side skips this check.
            if (temp1.Cell[1] != null && temp2.Cell[1] != null)
            {
                float value1 = GetAs(temp1.Cell[1], 0, -1);
                float value2 = GetAs(temp2.Cell[1], 0, -1);
                // The ratio test is skipped only when value1 is near zero and value2 is within
                // 0.001 of it.
                if (Math.Abs(value1) >= 0.001||Math.Abs(value1-value2)>=0.001)
                {
                    float value = (float)Math.Min(value1, value2);
                    // The difference is taken relative to the smaller value. For example, 10 and
                    // 12 give 2/10 = 0.2, which fails when gbcol is 0.1. A smaller value within
                    // 0.0001 of zero skips the test and lets the pair pass.
                    if (Math.Abs(value) > 0.0001 && Math.Abs((value1 - value2) / value) > TGsGlobal.WStates.GBRatio.gbcol)
                    {
                        return false;
                    }
                }
            }
			// Type 5 sections also compare the second output of GetAgAndUv under the same relative
			// rule; the other outputs are read and ignored.
			if(temp1.type==5)
			{
				float a1,b1,a2,b2,u,v,x,y,g,z;
				temp1.GetAgAndUv(out a1,out b1,out u,out x,out g,out z);
				temp2.GetAgAndUv(out a2,out b2,out v,out y,out g,out z);
                if (Math.Abs(b1) >= 0.001 || Math.Abs(b1 - b2) >= 0.001)
                {
                    float value = (float)Math.Min(b1, b2);
                    if (Math.Abs(value) > 0.0001 && Math.Abs((b1 - b2) / value) > TGsGlobal.WStates.GBRatio.gbcol)
                    {
                        return false;
                    }	
                }
			}
            // Cell[0] is compared only when both cells exist and both have cell type 8, 5 or 42;
            // any other combination passes this stage.
            if (temp1.Cell[0] != null)
            {
                if (temp1.Cell[0].GetCellType() == 8||temp1.Cell[0].GetCellType() == 5
                    ||temp1.Cell[0].GetCellType() == 42)
                {
                    if (temp2.Cell[0] != null)
                    {
                        if (temp2.Cell[0].GetCellType() == 8||temp2.Cell[0].GetCellType() == 5
                            ||temp2.Cell[0].GetCellType() == 42)
                        {
                            float value1 = GetAs(temp1.Cell[0], 0, -1);
                            float value2 = GetAs(temp2.Cell[0], 0, -1);
                            // Both areas near zero count as equal; the pending direction and angle
                            // changes are applied on this return.
                            if (Math.Abs(value1) < 0.001 && Math.Abs(value1 - value2) < 0.001)
                            {
                                if (ischangedc)
                                    ChangeDC(temp1);
                                if (ischangeangle)
                                    ChangeAColAngle(temp1, newangle);
                                return true;
                            }
                            // Unlike the Cell[1] test, here a ratio equal to gbcol fails. A
                            // smaller value within 0.001 of zero also fails unless both values
                            // were near zero above. For example, 0 and 5 return false.
                            float value = (float)Math.Min(value1, value2);
                            if (Math.Abs(value) > 0.001 && Math.Abs((value1 - value2) / value) < TGsGlobal.WStates.GBRatio.gbcol)
                            {
                                if (ischangedc)
                                    ChangeDC(temp1);
                                if(ischangeangle)
                                ChangeAColAngle(temp1,newangle);
                                return true;
                            }
                            return false;

                        }
                    }
                }
            }
            // Reached when no cell comparison rejected the pair; pending changes are applied only
            // on this kind of successful path.
            if (ischangedc)
                ChangeDC(temp1);
            if (ischangeangle)
                ChangeAColAngle(temp1, newangle);
            return true;
        }

        /// <summary>
        /// Merges equal branches into the earliest equal one in list order. When bMergeSelected is
        /// true, only branches that have a picked wall take part. Lists with zero or one branch are
        /// left untouched.
        /// </summary>
        public void MergeAllBranch(bool bMergeSelected)
        {
            if (GBBranchHead != null && GBBranchHead.First != null)
            {
                if (GBBranchHead.Count == 1)
                    return;
                // The outer loop stops before the last node, since the last node has no later
                // nodes to compare against.
                TLinkedListNode<TGBBranch> node1 = GBBranchHead.First;
                do
                {
                    if ((!bMergeSelected) || (HaveWallPickedForBranch(node1.Value)))
                    {
                        TLinkedListNode<TGBBranch> node2 = node1.Next;
                        while (node2 != null)
                        {
                            if ((!bMergeSelected) || (HaveWallPickedForBranch(node2.Value)))
                            {
                                // All four cells and the name are compared (flag true). A match is
                                // marked by adding 4000 to the later node's number rather than
                                // removing it, so the comparison pass does not change the list it
                                // walks.
                                if (CompGBBranch(node2.Value, node1.Value, true))
                                {//same,modify value !!!!
                                    node2.Value.number+=4000;
                                }
                            }
                            node2 = node2.Next;
                        }
                        // The second pass treats any later node whose number exceeds 3000 as
                        // marked. Its wall references move to node1 before the branch is removed
                        // from the list.
                        node2 = node1.Next;
                        while (node2 != null)
                        {
                            if (node2.Value.number > 3000)
                            {
                                // The next node is saved before removal so the walk can continue
                                // past the removed node.
                                TLinkedListNode<TGBBranch> node3 = node2.Next;
                                AssignGBBranch(node1.Value, node2.Value);
                                GBBranchHead.Remove(node2.Value);
                                node2 = node3;
                            }
                            else
                            {
                                node2 = node2.Next;
                            }
                        }
                    }
                    node1 = node1.Next;
                } while (node1 != null && node1 != GBBranchHead.Last);
                // Branch numbering is redone once after all merges.
                this.SortAColBranch(0);
            }
        }
        /// <summary>
        /// Replaces c2 with c1 in the first numqas GBBranch slots of every wall whose graph type is
        /// 1. A wall is renumbered through GetAColAndBranchNo only if one of its slots changed.
        /// </summary>
        public void AssignGBBranch(TGBBranch c1, TGBBranch c2)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    if (tempNode.Value.GetGraphType() == 1)
                    {
                        short j;
                        bool ischanged = false;
                        for (j = 0; j < tempNode.Value.numqas; j++)
                        {
                            if ((TGBBranch)tempNode.Value.GBBranch[j] == c2)
                            {
                                tempNode.Value.GBBranch[j] = c1;
                                ischanged = true;
                            }
                        }
                        if (ischanged)
                        {
                            ((TWWall)tempNode.Value).GetAColAndBranchNo();
                        }
                    }
                    tempNode = tempNode.Next;
                } while (tempNode != null);

            }
        }

        /// <summary>
        /// Compares Cell[0] to Cell[3] with CompCell and then the names. With flag false, only
        /// Cell[0] is compared and the names are not checked.
        /// </summary>
        public bool CompGBBranch(TGBBranch temp1, TGBBranch temp2, bool flag = true)
        {
            for (short i = 0; i < 4; i++)
            {
                if (!this.CompCell(temp1.Cell[i], temp2.Cell[i], false))
                {
                    return false;
                }
                // This early return sits inside the loop, so a false flag stops the comparison
                // after the first cell.
                if (!flag)
                {
                    return true;
                }                
            }
            if (temp1.m_chYZNames != temp2.m_chYZNames)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for any pairing of a start edge i in temp1 and a start edge j in temp2 under which
        /// both outlines, rotated so their start edges lie along the x axis, coincide corner by
        /// corner. On success, fAn1 and fAn2 hold the angles of the matched edges, and the caller
        /// turns their difference into a rotation. No translation is applied, so the corners must
        /// already line up about the origin after rotation.
        /// </summary>
        public bool CompYXAColGeo(TGBACol temp1, TGBACol temp2, ref float fAn1, ref float fAn2)
        {
            // An empty outline never matches, and outlines with different corner counts are
            // rejected before any angle is computed.
            if (temp1.m_oCornerNum == 0)
            {
                return false;
            }
            if (temp1.m_oCornerNum != temp2.m_oCornerNum)
            {
                return false;
            }

            for (short i = 0; i < temp1.m_oCornerNum; i++)
            {
                short j;
                short bj;
                bj = (short)(i + 1);
                if (bj == temp1.m_oCornerNum)
                {
                    bj = 0;
                }
                // GetAngle returns the direction of edge i to i+1 in degrees, wrapping to corner 0
                // after the last corner, as the degree-to-radian conversion with 3.1415925f shows.
                fAn1 = TGsGlobal.GetAngle(temp1.m_pCorner[i].x, temp1.m_pCorner[i].y, temp1.m_pCorner[bj].x, temp1.m_pCorner[bj].y);
                float tcos = (float)Math.Cos(fAn1 * 3.1415925f / 180.0f);
                float tsin = (float)Math.Sin(fAn1 * 3.1415925f / 180.0f);

                
                for (j = 0; j < temp2.m_oCornerNum; j++)
                {
                    short jj;
                    jj = (short)(j + 1);
                    if (jj == temp2.m_oCornerNum)
                    {
                        jj = 0;
                    }
                    fAn2 = TGsGlobal.GetAngle(temp2.m_pCorner[j].x, temp2.m_pCorner[j].y, temp2.m_pCorner[jj].x, temp2.m_pCorner[jj].y);
                    float tcos1 = (float)Math.Cos(fAn2 * 3.1415925f / 180.0f);
                    float tsin1 = (float)Math.Sin(fAn2 * 3.1415925f / 180.0f);

					short k,l;
                    for (k = 0; k < temp2.m_oCornerNum; k++)
                    {
                        // Both walks advance together from their start corners and wrap modulo the
                        // corner count, so k pairs corner i+k of temp1 with corner j+k of temp2.
                        l=(short)(i + k);
                        if (l >= temp1.m_oCornerNum)
                        {
                            l -= temp1.m_oCornerNum;
                        }
                        short m;
                        m=(short)(j + k);
                        if (m >= temp2.m_oCornerNum)
                        {
                            m -= temp2.m_oCornerNum;
                        }
                        // Rotating by minus the edge angle maps the start edge onto the x axis.
                        // For example, with an edge pointing at 90 degrees, the corner (0, 1)
                        // becomes (1, 0).
                        float tx=temp1.m_pCorner[l].x*tcos+temp1.m_pCorner[l].y*tsin;
                        float ty=-temp1.m_pCorner[l].x*tsin+temp1.m_pCorner[l].y*tcos;
                        float tx1=temp2.m_pCorner[m].x*tcos1+temp2.m_pCorner[m].y*tsin1;
                        float ty1=-temp2.m_pCorner[m].x*tsin1+temp2.m_pCorner[m].y*tcos1;

                        // Positions must agree within 0.004 on both axes; any failed check
                        // abandons this start edge j and tries the next.
                        if (Math.Abs(tx - tx1) > 0.004f || Math.Abs(ty - ty1) > 0.004f)
                        {
                            goto nextfAn2;
                        }
                        if (temp1.m_pchStretch[l] != temp2.m_pchStretch[m])
                        {
                            goto nextfAn2;	
                        }
                        // Stretch angles are compared modulo 360 within 5 degrees, so 358 and 2
                        // match. The YZ flag is checked only for corners whose stretch flag is 1.
                        if (temp1.m_pchStretch[l] == 1)
                        {
                            if (Math.Abs(temp1.m_pfStretchAngle[l] - temp2.m_pfStretchAngle[m]) > 5 &&
                                Math.Abs(Math.Abs(temp1.m_pfStretchAngle[l] - temp2.m_pfStretchAngle[m])-360) > 5)
                            {
                                goto nextfAn2;
                            }
                            if (temp1.m_pchYZFlag[l] != temp2.m_pchYZFlag[m])
                            {
                                goto nextfAn2;	
                            }
                        }
                        // Lc lengths take part only when the Lc drawing option is 1, with a
                        // tolerance of 0.05.
                        if (TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
                        {
                            if (Math.Abs(temp1.m_pfLcLen[l]-temp2.m_pfLcLen[m]) > 0.05f)
                            {
                                goto nextfAn2;
                            }
                        }
                    }
                    // The first pairing where all corners pass ends the search, and fAn1 and fAn2
                    // keep that pairing's angles.
                    return true;
                nextfAn2: ;
                }
            }

            return false;
        }

		/// <summary>
		/// Mirror counterpart of CompYXAColGeo. temp2 is walked backwards and its rotated y
		/// coordinate is negated, which reflects it across its start edge. A true result means
		/// temp1 matches a mirror image of temp2.
		/// </summary>
		public bool CompYXAColAntiGeo(TGBACol temp1,TGBACol temp2,ref float fAn1,ref float fAn2)
		{
			if(temp1.m_oCornerNum==0)	{return false;}
			if(temp1.m_oCornerNum!=temp2.m_oCornerNum)	{return false;}
			
			float tx,ty,tx1,ty1;
			for(int i=0;i<temp1.m_oCornerNum;i++)
			{
				short j,bj;
				bj=(short)(i+1);
				if(bj==temp1.m_oCornerNum)
				{
					bj=0;
				}
				fAn1=TGsGlobal.GetAngle(temp1.m_pCorner[i].x,temp1.m_pCorner[i].y,temp1.m_pCorner[bj].x,temp1.m_pCorner[bj].y);
				float tcos=(float)Math.Cos(fAn1*3.1415925f/180.0f);
				float tsin=(float)Math.Sin(fAn1*3.1415925f/180.0f);
				
				for(j=(short)(temp2.m_oCornerNum-1);j>=0;j--)
				{
					short jj;
					// temp2's start edge runs from corner j to corner j-1, wrapping to the last
					// corner, matching the reversed walk.
					jj=(short)(j-1);
					if(jj<0)
					{
						jj=(short)(temp2.m_oCornerNum-1);
					}
					fAn2=TGsGlobal.GetAngle(temp2.m_pCorner[j].x,temp2.m_pCorner[j].y,temp2.m_pCorner[jj].x,temp2.m_pCorner[jj].y);
					float tcos1=(float)Math.Cos(fAn2*3.1415925f/180.0f);
					float tsin1=(float)Math.Sin(fAn2*3.1415925f/180.0f);
					
					short k,l,m;
					for(k=0;k<temp2.m_oCornerNum;k++)
					{
						l=(short)(i+k);
						if(l>=temp1.m_oCornerNum)
						{
							l-=temp1.m_oCornerNum;
						}
						m=(short)(j-k);
						if(m<0)
						{
							m+=temp2.m_oCornerNum;
						}
						tx=temp1.m_pCorner[l].x*tcos+temp1.m_pCorner[l].y*tsin;
						ty=-temp1.m_pCorner[l].x*tsin+temp1.m_pCorner[l].y*tcos;
						tx1=temp2.m_pCorner[m].x*tcos1+temp2.m_pCorner[m].y*tsin1;
						// Negating the y coordinate reflects temp2 across the x axis after
						// rotation.
						ty1=-(-temp2.m_pCorner[m].x*tsin1+temp2.m_pCorner[m].y*tcos1);
						
						if(Math.Abs(tx-tx1)>0.004f||Math.Abs(ty-ty1)>0.004f)
						{
							goto nextfAn2;
						}
						// Stretch attributes of temp2 are read at n, one index before m, because
						// that is the edge the reversed walk takes from m.
						short n;
						n=(short)(m-1);
						if(n<0)
						{
							n=(short)(temp2.m_oCornerNum-1);
						}
						if(temp1.m_pchStretch[l]!=temp2.m_pchStretch[n]
						   ||(temp1.m_pchStretch[l]==1
						      &&Math.Abs(temp1.m_pfStretchAngle[l]-temp2.m_pfStretchAngle[n])>5
						      &&Math.Abs(Math.Abs(temp1.m_pfStretchAngle[l]-temp2.m_pfStretchAngle[n])-360)>5))
						{
							goto nextfAn2;
						}
						if(TGsGlobal.WStates.ShowParameter.chAColTableDrawLc==1)
						{
							if(Math.Abs(temp1.m_pfLcLen[l]-temp2.m_pfLcLen[n])>0.05f)
							{
								goto nextfAn2;
							}
						}

					}
					return true;
		
					nextfAn2:;
				}
			}

			return false;			
		}
        /// <summary>
        /// Replaces c2 with c1 in the first numacol GBACol slots of every wall whose graph type is
        /// 1. Only walls that changed are renumbered.
        /// </summary>
        public void AssignGBACol(TGBACol c1, TGBACol c2)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    if (tempNode.Value.GetGraphType() == 1)
                    {
                        short j;
                        bool ischanged = false;
                        for (j = 0; j < tempNode.Value.numacol; j++)
                        {
                            if (tempNode.Value.GBACol[j] == c2)
                            {
                                tempNode.Value.GBACol[j] = c1;
                                ischanged = true;
                            }
                        }
                        if (ischanged)
                        {
                            ((TWWall)tempNode.Value).GetAColAndBranchNo();
                        }
                    }                    

                    tempNode = tempNode.Next;
                } while (tempNode != null);

            }
        }


        /// <summary>
        /// Toggles the AColdc flag of every slot referring to c1, in every node of ColWallHead
        /// whatever its graph type. Calling it twice restores the flags.
        /// </summary>
        public void ChangeDC(TGBACol c1)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    for (short j = 0; j < tempNode.Value.numacol; j++)
                    {
                        if (tempNode.Value.GBACol[j] == c1)
                        {
                            // A value of 1 becomes 0, and any other value becomes 1.
                            if (tempNode.Value.AColdc[j] == 1)
                            {
                                tempNode.Value.AColdc[j] = 0;

                            }
                            else
                            {
                                tempNode.Value.AColdc[j] = 1;
                            }                            
                        }                        
                    }
                    tempNode = tempNode.Next;
                } while (tempNode != null);
            }
        }
        /// <summary>
        /// Adds fDeltaAngle to AColangle of every slot referring to c1, wrapping once at 360. For
        /// example, 300 plus 90 gives 390, which is stored as 30.
        /// </summary>
        public void ChangeAColAngle(TGBACol c1, float fDeltaAngle)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    for (short j = 0; j < tempNode.Value.numacol; j++)
                    {
                        if (tempNode.Value.GBACol[j] == c1)
                        {
                            TWWall tempWall = (TWWall)tempNode.Value;
                            if ((tempWall.AColangle[j] += fDeltaAngle) >= 360)
                            {
                                tempWall.AColangle[j] -= 360;
                            }
                        }
                    }
                    tempNode = tempNode.Next;
                } while (tempNode != null);
            }
        }

        /// <summary>
        /// Asks each wall of graph type 1 to recompute its own branch numbers.
        /// </summary>
        public void CompBranchNum()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    if (tempNode.Value.GetGraphType() == 1)
                    {
                        ((TWWall)tempNode.Value).CompBranchNum();
                    }
                    tempNode = tempNode.Next;
                } while (tempNode != null);

            }
        }

        /// <summary>
        /// Orders the branch list by m_oBranchNum, largest first, using an exchange sort. Values
        /// are swapped between node positions, so the node objects stay in place. Numbering is then
        /// redone by SortAColBranch.
        /// </summary>
        public void SortBranchForBranchNum()
        {
            if (GBBranchHead != null && GBBranchHead.First != null)
            {
                if (GBBranchHead.Count == 1)
                {
                    return;
                }
                TGBBranch TWGBBranchTemp;
                TLinkedListNode<TGBBranch> node2;
                TLinkedListNode<TGBBranch> node1 = GBBranchHead.First;
                do
                {
                    node2 = node1.Next;
                    while (node2 != null)
                    {
                        if (node1.Value.m_oBranchNum < node2.Value.m_oBranchNum)
                        {
                            TWGBBranchTemp = node1.Value;
                            node1.Value = node2.Value;
                            node2.Value = TWGBBranchTemp;
                        }
                        node2 = node2.Next;
                    }
                    node1 = node1.Next;
                } while (node1 != null);
                this.SortAColBranch(0);
            }
        }
        /// <summary>
        /// Clears the display state of every type 1 wall first, so each section or branch mark
        /// lands on at most one wall.
        /// </summary>
        public void SetWallSimShow()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> tempNode;
                tempNode = this.ColWallHead.First;
                do
                {
                    if (tempNode.Value.GetGraphType() == 1)
                    {
                        ((TWWall)tempNode.Value).SetWallShow(0);
                    }
                    tempNode = tempNode.Next;
                } while (tempNode != null);
            }
            // When section marks are enabled, each section is offered to the walls in list order.
            // The break stops at the first wall whose SetWallAColShow returns true.
            if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1&&GBAColHead!=null&&GBAColHead.First!=null)
            {
                TLinkedListNode<TGBACol> node1 = GBAColHead.First;
                do
                {
                    if (ColWallHead != null && ColWallHead.First != null)
                    {
                        TLinkedListNode<TColumnWall> tempNode;
                        tempNode = this.ColWallHead.First;
                        do
                        {
                            if (tempNode.Value.GetGraphType() == 1)
                            {
                                if (((TWWall)tempNode.Value).SetWallAColShow(node1.Value))
                                {
                                    break;
                                }                                
                            }
                            tempNode = tempNode.Next;
                        } while (tempNode != null);
                    }
                    node1 = node1.Next;
                } while (node1 != null);
            }
            // Branch marks follow the same rule: each branch goes to the first type 1 wall that
            // accepts it.
            if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && GBBranchHead != null && GBBranchHead.First != null)
            {
                TLinkedListNode<TGBBranch> node1 = GBBranchHead.First;
                do
                {
                    if (ColWallHead != null && ColWallHead.First != null)
                    {
                        TLinkedListNode<TColumnWall> tempNode;
                        tempNode = this.ColWallHead.First;
                        do
                        {
                            if (tempNode.Value.GetGraphType() == 1)
                            {
                                if (((TWWall)tempNode.Value).SetWallBranchShow(node1.Value))
                                {
                                    break;
                                }
                            }
                            tempNode = tempNode.Next;
                        } while (tempNode != null);
                    }
                    node1 = node1.Next;
                } while (node1 != null);
            }
        }

        /// <summary>
        /// Reflects a point across the line through (xmirror, ymirror) at angle amirror in degrees.
        /// The point is split into components along the axis and across it, then rebuilt with the
        /// cross component negated. For example, with amirror 0 and the axis point at the origin,
        /// (3, 4) becomes (3, -4).
        /// </summary>
        public void MirrorCoord(float xxx,float yyy,out float xx,out float yy)
        {
            float temp;
            temp=amirror;
            temp*=3.1415925f; temp/=180.0f;
            float tcos=(float)Math.Cos(temp);
            float tsin=(float)Math.Sin(temp);
			
            float j=(xxx-xmirror)*tcos+(yyy-ymirror)*tsin;
            float k=-(xxx-xmirror)*tsin+(yyy-ymirror)*tcos;

            xx=j*tcos+k*tsin+xmirror;
            yy=j*tsin-k*tcos+ymirror;
        }

        /// <summary>
        /// The mirrored direction is 2*amirror - a1, with each step wrapped once. For example,
        /// amirror 90 and a1 30 give 150.
        /// </summary>
        public void MirrorAngle(float a1, out float a2)
        {
            float an;
            an = 2.0f * amirror;
            if (an >= 360)
            {
                an -= 360;
            }
            a2 = an - a1;
            if (a2 < 0)
            {
                a2 = a2 + 360;
            }

        }

		/// <summary>
		/// Rotates a point by the shared GraphGroup rotation angle arot about (xrot, yrot), then
		/// shifts it by (delxrot, delyrot). For example, arot 90 with a zero centre and zero shift
		/// maps (1, 0) to (0, 1).
		/// </summary>
		public void RotCoord(float xxx,float yyy,out float xx,out float yy)
		{
			float temp;
			temp=TGsGlobal.WStates.GraphGroup.arot;
		    temp*=3.1415925f; temp/=180.0f;
		    float tcos=(float)Math.Cos(temp);
		    float tsin=(float)Math.Sin(temp);

		    xx=(xxx-xrot)*tcos-
		                (yyy-yrot)*tsin+xrot+delxrot;
		    yy=(xxx-xrot)*tsin+
		                (yyy-yrot)*tcos+yrot+delyrot;
		}
		
        /// <summary>
        /// Adds the shared rotation angle and wraps once at 360.
        /// </summary>
        public void RotAngle(float a1, out float a2)
        {
            if ((a2 = a1 + TGsGlobal.WStates.GraphGroup.arot) >= 360)
            {
                a2 = a2 - 360;
            }
        }

        /// <summary>
        /// For each hoop with more than three corners, finds corners j where edge bj to j and edge
        /// dj to cj have the same direction within 2 degrees, counting 359 and 1 as equal. That
        /// means the edges on either side of j to cj run in opposite directions. bSects and bHorn
        /// are indexed [corner, hoop].
        /// </summary>
        public void JudgeHornFromDensity(short iHoopNum, short[] iHoopCoordNum, TCoord[,] pDensityCorner,ref bool[,] bSects, ref bool[,] bHorn)
        {
            for (int i = 0; i < iHoopNum; i++)
            {
                if (iHoopCoordNum[i] > 3)
                {
                    for (int j = 0; j < iHoopCoordNum[i]; j++)
                    {
                        int bj, cj,dj;
                        bj = j - 1;
                        if (bj < 0)
                        {
                            bj = iHoopCoordNum[i] - 1;
                        }
                        cj = j + 1;
                        if (cj == iHoopCoordNum[i])
                        {
                            cj = 0;
                        }
                        dj = cj + 1;
                        if (dj == iHoopCoordNum[i])
                        {
                            dj = 0;
                        }
                        // The second angle is taken from dj back to cj, so a reversed following
                        // edge gives a near-zero difference.
                        float fAn = TGsGlobal.GetAngle(pDensityCorner[bj,i].x, pDensityCorner[bj,i].y, pDensityCorner[j,i].x, pDensityCorner[j,i].y);
                        float fAn1 = TGsGlobal.GetAngle(pDensityCorner[dj,i].x, pDensityCorner[dj,i].y, pDensityCorner[cj,i].x, pDensityCorner[cj,i].y);
                        float temp = (float)Math.Abs(fAn - fAn1);
                        int k;
						// For example, angles 359.5 and 0.5 differ by 359, which is within 2 of
						// 360 and passes; 359 and 1 differ by 358 and do not pass.
						if (temp < 2 || (float)Math.Abs(temp - 360) < (float)2.0)
						{
                            // A horn is recorded only where JudgeSectInform set bSects for j. bj
                            // and cj are always marked, but bHorn[j] itself is not set.
                            if (bSects[j, i])
                            {
                                bHorn[bj, i] = true;
                                bHorn[cj, i] = true;
								// The corners one step further out, dj and the corner before bj,
								// are marked only if they are not section corners themselves.
								if(bSects[dj,i]==false)
								{
	                                bHorn[dj, i] = true;
								}
                                k = bj - 1;
                                if (k < 0)
                                {
                                    k = iHoopCoordNum[i] - 1;
                                }
								if(bSects[k,i]==false)
								{
	                                bHorn[k, i] = true;
								}
                            }
						}
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same opposite-edges test as JudgeHornFromDensity. For each passing corner j,
        /// it stores in bSects whether a stretch crosses the gap between corner j and corner dj.
        /// Corners that fail the test keep their previous bSects value.
        /// </summary>
        public void JudgeSectInform(short iHoopNum, short[] iHoopCoordNum, TCoord[,] pDensityCorner, short oStretchNum, 
							TCoord[] pStrectchFromPos, TCoord[] pStrectchToPos,float[] pfStretchAngle, ref bool[,] bSects)
        {
            for (int i = 0; i < iHoopNum; i++)
            {
                if (iHoopCoordNum[i] > 3)
                {
                    for (int j = 0; j < iHoopCoordNum[i]; j++)
                    {
                        int bj, cj;
                        bj = j - 1;
                        if (bj < 0)
                        {
                            bj = iHoopCoordNum[i] - 1;
                        }
                        cj = j + 1;
                        if (cj == iHoopCoordNum[i])
                        {
                            cj = 0;
                        }
                        int dj = cj + 1;
                        if (dj == iHoopCoordNum[i])
                        {
                            dj = 0;
                        }

                        float fAn = TGsGlobal.GetAngle(pDensityCorner[bj, i].x, pDensityCorner[bj, i].y, pDensityCorner[j, i].x, pDensityCorner[j, i].y);
                        float fAn1 = TGsGlobal.GetAngle(pDensityCorner[dj, i].x, pDensityCorner[dj, i].y, pDensityCorner[cj, i].x, pDensityCorner[cj, i].y);
                        float temp = (float)Math.Abs(fAn - fAn1);
						if (temp < 2 || (float)Math.Abs(temp - 360) < (float)2.0)
						{
							bSects[j,i]=HasSect(pDensityCorner[j, i].x, pDensityCorner[j, i].y, pDensityCorner[dj, i].x, pDensityCorner[dj, i].y,fAn,
								oStretchNum,pStrectchFromPos,pStrectchToPos,pfStretchAngle);
						}
                    }
                }
            }
        }

		/// <summary>
		/// Returns true if any stretch runs close to the direction fAn, within 5 degrees modulo
		/// 360, and crosses the gap between the two points. The frame is centred at the points'
		/// midpoint and aligned with fAn, so x is measured along fAn and y across it.
		/// </summary>
		public bool HasSect(float x1,float y1,float x2,float y2,float fAn,short oStretchNum,
					TCoord[] pStrectchFromPos,TCoord[] pStrectchToPos,float[] pfStretchAngle)
		{
			float fAn1;
            float tcos, tsin;
            tcos = (float)Math.Cos(fAn * 3.1415925f / 180.0f);
            tsin = (float)Math.Sin(fAn * 3.1415925f / 180.0f);

			int i;
			float ty,ty1;
			float x0,y0,x3,ddy;
			float dx=(float)0.5*(x1+x2);
			float dy=(float)0.5*(y1+y2);
			ty=-(x1-dx)*tsin+(y1-dy)*tcos;
			ty1=-(x2-dx)*tsin+(y2-dy)*tcos;
			// dis is half the cross-direction distance between the two points.
			float dis=(float)0.5*Math.Abs(ty1-ty);
			for(i=0;i<oStretchNum;i++)
			{
                fAn1 = Math.Abs(fAn - pfStretchAngle[i]);
                if (fAn1 < 5 || Math.Abs(fAn1 - 360) < 5)
                {
                    x0 = (pStrectchFromPos[i].x - dx) * tcos + (pStrectchFromPos[i].y - dy) * tsin;
                    y0 = -(pStrectchFromPos[i].x - dx) * tsin + (pStrectchFromPos[i].y - dy) * tcos;
                    x3 = (pStrectchToPos[i].x - dx) * tcos + (pStrectchToPos[i].y - dy) * tsin;
                    ddy = -(pStrectchToPos[i].x - dx) * tsin + (pStrectchToPos[i].y - dy) * tcos;
                    // Both stretch ends must lie at or ahead of the midpoint along fAn, allowing
                    // for a small negative tolerance.
                    if (x0 > -0.0001 && x3 > -0.0001)
                    {
                        // The stretch must start beyond one point and end beyond the other in the
                        // cross direction.
                        if ((y0 < ty && ddy > ty1) || (ddy < ty && y0 > ty1))
                        {
                            // For example, with fAn 0 and points (0, -1) and (0, 1), dis is 1. A
                            // stretch from (0.5, -2) to (0.5, 2) crosses, and its mean x of 0.5 is
                            // less than 1, so the result is true.
                            if (0.5 * (x0 + x3) < dis)
                            {
                                return true;
                            }
                        }
                    }
                }
			}
			return false;
		}

		/// <summary>
		/// Multiplies by 1000 and rounds half away from zero by adding or subtracting 0.5 before
		/// the int cast truncates toward zero. For example, 1.2346 gives 1235 and -1.2346 gives
		/// -1235. Zero takes the negative branch and still yields 0.
		/// </summary>
		public int mTomm(float f)
		{

			if (f > 0)
			{
				return (int)(f*1000+0.5f);
			}
			return (int)(f * 1000 - 0.5f);
		}
    }
}

/*
 * Decides which slab reinforcement, slab numbers and bottom-steel marks are shown, compares
 * reinforcement and bottom-steel descriptions, and merges equal column table records. Continuous
 * slab groups are first numbered (NoMergeSlab) and kept sorted by number (SortContSlab), then
 * SetReinforceShow or Set11G101ReinforceShow switches show flags and renumbers groups whose number
 * is hidden. MergeAllColumn splits the column records, flags duplicates, folds each flagged
 * duplicate into its earlier match through MaxGBContColumn, MaxGBColumn and MaxCell, and then
 * numbers the records again. Most values travel through the shared TGsGlobal.WStates.Parameter
 * blocks: SizeToStates loads an object into them and StatesToSize writes them back. Any value read
 * from that state therefore belongs to whichever object was loaded last, so reads must come before
 * the next object is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PrivoNia
{
    //////////////////////////////////////////////////////////////////////////
    // TWGraphGroup.CPP
    // use to define  and implementate all needed function by class TWGraphGroup
    //////////////////////////////////////////////////////////////////////////
    public partial class TWGraphGroup : TWGraph
    {
        //////////////////////////////////////////////
        public bool CompSreinforce(TWGraph g1, TWGraph g2, TWSlab s1, TWSlab s2, short e1, short e2)
        {
            // Compares two type-6 reinforcement graphs lying on slabs s1 and s2. Two nulls count
            // as equal; one null, or any other graph type, is unequal.
            if (g1 == null && g2 == null)
                return true;
            if (g1 == null)
                return false;
            if (g2 == null)
                return false;
            if (g1.GetGraphType() != (short)6)
                return false;
            if (g2.GetGraphType() != (short)6)
                return false;
            // x1 and y1 hold the reference point of whichever graph is loaded. x2 holds that
            // graph's bar angle in radians, and angle1 holds g1's angle relative to its slab.
            float x1=0, x2, y1=0, angle1=0, angle2, rl12, ll12;
            bool bOnGraph1, bOnGraph2;
            bOnGraph1 = bOnGraph2 = false;

            // SizeToStates loads g1's values into the shared TGsGlobal.WStates.Parameter.Srein
            // block. Every Srein read until g2.SizeToStates comes from g1.
            g1.SizeToStates();

            // A negative edge index means the reference point is the bar's own x0, y0. Otherwise
            // it is the midpoint of edge e1, from corner e1 to the next corner, wrapping to corner
            // 0 on the last edge.
            if (e1 < 0)
            {
                x1 = TGsGlobal.WStates.Parameter.Srein.x0;
                y1 = TGsGlobal.WStates.Parameter.Srein.y0;
            }
            else
            {
                // e1 must be a valid index into s1.cornerpoint. For example, corners (0,0) and
                // (4,0) give the midpoint (2,0).
                x1 = s1.cornerpoint[e1].x;
                y1 = s1.cornerpoint[e1].y;

                // An index equal to edgenum - 1 names the closing edge, so it pairs with corner 0
                // instead of reading past the last corner.
                if (e1 >= s1.edgenum - 1)
                {
                    x1 += s1.cornerpoint[0].x;
                    y1 += s1.cornerpoint[0].y;
                }
                else
                {
                    x1 += s1.cornerpoint[e1 + 1].x;
                    y1 += s1.cornerpoint[e1 + 1].y;
                }
                x1 *= 0.5f;
                y1 *= 0.5f;
            }


            // Capture g1's rl2, ll2, angle, type, diameter and interval now. g2.SizeToStates below
            // overwrites the same shared Srein parameters.
            rl12 = TGsGlobal.WStates.Parameter.Srein.rl2;
            ll12 = TGsGlobal.WStates.Parameter.Srein.ll2;
            angle1 = TGsGlobal.WStates.Parameter.Srein.angle;
            // x2 is the bar angle in radians, for example 90 degrees gives about 1.5708. angle1
            // becomes the bar angle relative to the slab, kept in 0..360.
            x2 = angle1 * 3.1415925f / 180.0f;
            // Example: a bar at 30 degrees on a slab at 45 degrees gives -15, which becomes 345.
            if ((angle1 = angle1 - s1.angle) < 0)
                angle1 += 360;


            bool bS金字塔;
            sbyte chLineType, chSreinDiam;
            short oInterval;

            // These three values are compared with g2's values after the reload, so they must be
            // copied before g2.SizeToStates.
            chLineType = TGsGlobal.WStates.Parameter.Srein.type;
            chSreinDiam = TGsGlobal.WStates.Parameter.Srein.diameter;
            oInterval = TGsGlobal.WStates.Parameter.Srein.interval;
            bS金字塔 = false;

            // Probe a point at distance rl2 along the bar direction from the reference point.
            // bOnGraph1 records whether the rl2 extension lands inside s1.
            if (Math.Abs(rl12) > 0.01)
            {
                // Example: with rl12 = 1.2 and a bar angle of 0, the probe point is (x1 + 1.2,
                // y1).
                bOnGraph1 = s1.OnGraph(x1 + rl12 * (float)Math.Cos(x2), y1 + rl12 * (float)Math.Sin(x2));
            }
            else if (Math.Abs(ll12) > 0.01)
            {
                // Swing the probe to the opposite side (angle plus pi), then invert the result so
                // that true still means the rl2 side falls on s1.
                bOnGraph1 = s1.OnGraph(x1 + ll12 * (float)Math.Cos(x2 + 3.1415925f), y1 + ll12 * (float)Math.Sin(x2 + 3.1415925f));
                bOnGraph1 = !bOnGraph1;
            }
            else
            {
                // When both extension lengths are within 0.01 of zero the side test is
                // meaningless. The flag marks this, and g2 must then also have no extensions to
                // match.
                bS金字塔 = true;
            }

            // From here on, Srein holds g2's values. g1's values survive only in the locals
            // captured above.
            g2.SizeToStates();

            // Same reference-point rule as for g1, applied to s2 and e2. e2 must be a valid index
            // into s2.cornerpoint.
            if (e2 < 0)
            {
                x1 = TGsGlobal.WStates.Parameter.Srein.x0;
                y1 = TGsGlobal.WStates.Parameter.Srein.y0;
            }
            else
            {
                x1 = s2.cornerpoint[e2].x;
                y1 = s2.cornerpoint[e2].y;

                if (e2 >= s2.edgenum - 1)
                {
                    x1 += s2.cornerpoint[0].x;
                    y1 += s2.cornerpoint[0].y;
                }
                else
                {
                    x1 += s2.cornerpoint[e2 + 1].x;
                    y1 += s2.cornerpoint[e2 + 1].y;
                }
                x1 *= 0.5f;
                y1 *= 0.5f;
            }


            // Only the radian form is needed here. g2's angle relative to its slab is computed
            // further down, once the lengths have been checked.
            x2 = TGsGlobal.WStates.Parameter.Srein.angle * 3.1415925f / 180.0f;


            if (Math.Abs(TGsGlobal.WStates.Parameter.Srein.rl2) > 0.01)
            {
                bOnGraph2 = s2.OnGraph(x1 + TGsGlobal.WStates.Parameter.Srein.rl2 * (float)Math.Cos(x2), y1 + TGsGlobal.WStates.Parameter.Srein.rl2 * (float)Math.Sin(x2));
                // With the flag set, g1 had no extensions while g2 has an rl2 extension, so the
                // bars cannot match.
                if (bS金字塔)
                    return false;
            }
            else if (Math.Abs(TGsGlobal.WStates.Parameter.Srein.ll2) > 0.01)
            {
                bOnGraph2 = s2.OnGraph(x1 + TGsGlobal.WStates.Parameter.Srein.ll2 * (float)Math.Cos(x2 + 3.1415925f), y1 + TGsGlobal.WStates.Parameter.Srein.ll2 * (float)Math.Sin(x2 + 3.1415925f));
                bOnGraph2 = !bOnGraph2;
                // Same rejection as above, this time for a g2 that only has an ll2 extension.
                if (bS金字塔)
                    return false;
            }
            else
            {
                // g1 had no extensions but g2 has none either only when this branch runs with the
                // flag still set. Either g2 branch rejects when the flag is set, so a g1 with no
                // extensions matches only a g2 with none.
                if (bS金字塔 == false)
                    return false;
            }


            // Bar type, diameter and interval must be identical, with no tolerance.
            if (chLineType != TGsGlobal.WStates.Parameter.Srein.type)
                return false;
            // Bar type, diameter and interval are checked after the side tests, so a mismatch here
            // still returns false.
            if (chSreinDiam != TGsGlobal.WStates.Parameter.Srein.diameter)
                return false;
            if (oInterval != TGsGlobal.WStates.Parameter.Srein.interval)
                return false;

            // With both points taken from x0, y0 the total length rl2 + ll2 must agree within
            // 0.11.
            if (e1 == -1 && e2 == -1)
            {
                // Example: totals of 3.00 and 2.95 differ by 0.05 and pass, while 3.00 and 3.20
                // differ by 0.20 and fail.
                if (Math.Abs(rl12 + ll12
                        - TGsGlobal.WStates.Parameter.Srein.rl2
                        - TGsGlobal.WStates.Parameter.Srein.ll2) > 0.11)
                    return false;
            }

            // g2's relative angle is folded into 0..360 in the same way as angle1.
            if ((angle2 = TGsGlobal.WStates.Parameter.Srein.angle - s2.angle) < 0)
                angle2 += 360;

            // If both rl2 sides point into their slabs the same way, the same lengths must match.
            // If the sides are opposite, rl2 of one pairs with ll2 of the other, all within 0.11.
            if (!bS金字塔)
            {
                // Example: both rl2 sides point into their slabs and the values are 1.50 and 1.45.
                // They differ by 0.05, which is under 0.11, so the check passes. These side tests
                // use >= 0.11, while the total-length test above rejects only above 0.11.
                if (bOnGraph1 == bOnGraph2)
                {
                    if (bOnGraph1)
                    {
                        if (Math.Abs(rl12 - TGsGlobal.WStates.Parameter.Srein.rl2) >= 0.11)
                            return false;
                    }
                    else
                    {
                        if (Math.Abs(ll12 - TGsGlobal.WStates.Parameter.Srein.ll2) >= 0.11)
                            return false;
                    }
                }
                else
                {
                    // The sides are reversed, so g2's ll2 lies where g1's rl2 lies, and each
                    // length is matched against the other bar's opposite length.
                    if (bOnGraph1)
                    {
                        if (Math.Abs(rl12 - TGsGlobal.WStates.Parameter.Srein.ll2) >= 0.11)
                            return false;
                    }
                    else
                    {
                        if (Math.Abs(ll12 - TGsGlobal.WStates.Parameter.Srein.rl2) >= 0.11)
                            return false;
                    }
                }
            }

            // The relative angles must differ by under 5 degrees, or by about 180 or 360. Bars
            // running in reverse therefore still count as parallel. For example, 3 and 182 differ
            // by 179, which is accepted.
            angle1 =  (float)Math.Abs(angle2 - angle1);
            // Example: relative angles 2 and 358 differ by 356, which is within 5 of 360, so the
            // bars are accepted. Angles 10 and 100 differ by 90 and are rejected.
            if (angle1 < 5 || Math.Abs(angle1 - 180) < 5 || Math.Abs(angle1 - 360) < 5)
                return true;
            else
                return false;
        }
        ////////////////////////////////////////////////
        public bool CompDBSlab(short oDBDStrNum, string[] chDBBottoms, short oDBDStrNum1, string[] chDBBottoms1)
        {
            // Equal only when both counts match and each of the first count strings is equal. An
            // empty count with equal counts compares as equal.
            if (oDBDStrNum != oDBDStrNum1) return false;
            // Both arrays must hold at least oDBDStrNum entries. C# string == compares contents,
            // so two null entries count as equal.
            for (short i = 0; i < oDBDStrNum; i++)
            {
                if (chDBBottoms[i] != chDBBottoms1[i]) return false;
            }
            return true;
        }
        //////////////////////////////////////////////////
        public void  NoMergeSlab()
        {
            // Every group's SlabHead must have a first panel, because its T is read directly.
            // Example: first-panel thicknesses 0.12, 0 and 0.10 give numbers 1, 0 and 3.
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                // Numbers every continuous slab in list order, without merging equal slabs. Slabs
                // whose first panel has thickness T of 0.01 or less get number 0 and still use up
                // a sequence value.
                short i = 1;
                foreach(TContSlab t in ContSlabHead)
                {
                    if(t.SlabHead.First.Value.T > 0.01) t.number = i;
                    else t.number = 0;
		            i++;
                }
                // SetReinforceShow sorts the groups by these numbers and then sets the show flags
                // from them.
                SetReinforceShow();
            }
        }
        //////////////////////////////////////////////////
        //////////////////////////////////////////////////
        public void  SetReinforceShow()
        {
	
        	// Sort by number first. Every later pass scans in order and relies on equal numbers
        	// being adjacent and rising.
        	SortContSlab();
	        // The 11G101 display rule replaces the whole logic below.
	        if(TGsGlobal.WStates.ShowParameter.b11G101Slab)
	        {
		        Set11G101ReinforceShow();
		        return;
	        }

            // chType holds each graph's type code. oNum walks the group numbers in rising order in
            // several passes below.
            sbyte chType;
            short oNum;

	        if(GraphHead != null && GraphHead.First != null)
	        {
                foreach(TWGraph t in GraphHead)
                {
                    // Graphs of types 6 and 7 are made visible here. Later passes narrow which
                    // panel reinforcement is shown.
                    chType = t.GetGraphType();
                    if (chType == 6 || chType == 7) 
                    {
                        t.SetShow((sbyte)1);
                    }
		         }
	         }
	
	         //1.1 初始化：隐藏每块板的配筋
	         if(ContSlabHead != null &&ContSlabHead.First != null)
	         {
                 // Groups with number 0 or below keep their current flags, because every later
                 // pass only acts on positive numbers.
                 foreach (TContSlab t in ContSlabHead)
                 {
                     // Hide every panel's reinforcement in numbered groups before selectively
                     // re-showing it.
                     if (t.SlabHead != null && t.number > 0)
                     {
                         // m_chShowNumber starts at 1 for every numbered group. The later passes
                         // can only lower it to 0.
                         t.m_chShowNumber = 1;
                         foreach (TWSlab t1 in t.SlabHead)
                         {
                             t1.SetReinforceShow((short)0);
                         }
                     }
                 }
             }
		
	        //1.3 初始化板端前缀短横标注值
	        oNum = 1;
	        if(ContSlabHead != null &&ContSlabHead.First != null)
	        {
                foreach (TContSlab t in ContSlabHead)
                {
                    // oNum tracks the next unseen number. Only the first group carrying each
                    // number passes, so reinforcement is shown once per number. For example,
                    // numbers 1,1,2 show groups one and three.
                    if (oNum <= t.number)
                    {
                        if (t.SlabHead != null)
                        {
                            foreach (TWSlab t1 in t.SlabHead)
                            {
                                // Panels for which LittleSlab returns true stay hidden from the
                                // reset pass above.
                                if (!t1.LittleSlab())
                                {
                                    //板各边显示确定
                                    t1.SetReinforceShow((short)1);
                                }
                            }
                        }
                        // Example: numbers 1, 1, 3. The first group passes and oNum becomes 2. The
                        // second group's 1 is below 2 and is skipped. The third group passes, oNum
                        // jumps to 3 and then becomes 4.
                        if (oNum < t.number) oNum = t.number;
                        oNum++;
                    }
                }
            }
        	
	        //1.2 洞口边加强显示
	        if(GraphHead != null && GraphHead.First != null)
	        {
                foreach (TWGraph t in GraphHead)
                {
                    chType = t.GetGraphType();
                    // Type 6 graphs are cast to TSreinforce, so every type 6 graph in GraphHead
                    // must be one.
                    if (chType == 6)
                    {
                        ((TSreinforce)t).SetThroughShow();
                    }
                }
            }
	
	        //2.1 后面没有同号板的板跨
	        if(TGsGlobal.WStates.ShowParameter.bOnlyReinf && ContSlabHead != null &&ContSlabHead.First != null)
	        {
		        // This pass runs only when bOnlyReinf is set. For the first group of each number,
		        // it looks for a later group with the same number.
		        oNum = 1;

                TLinkedListNode<TContSlab> b1 = ContSlabHead.First;
                do
                {
                    // Every group is reset to 1 first, and only the first group of each number can
                    // be lowered to 0 afterwards.
                    b1.Value.m_chShowNumber = 1;
                    if (oNum <= b1.Value.number)
                    {
                        if (oNum < b1.Value.number) oNum = b1.Value.number;
                        // The list is sorted, so a repeat of oNum can only appear after b1.
                        // Example: numbers 1, 2, 2. Group one finds no later 1, while group two
                        // finds group three.
                        TLinkedListNode<TContSlab> a1=b1.Next; 
                        while (a1 != null)
                        {
                            if (a1.Value.number == oNum) break; 
                            a1 = a1.Next;
                        }

                        if (a1==null)
                        {
                            // A number used by a single group is hidden when its first panel has
                            // type 2 or when either ShowParameter flag is set. The first panel is
                            // read directly, so SlabHead must be non-empty.
                            if (b1.Value.SlabHead.First.Value.type == (short)2 //双向板
                                || TGsGlobal.WStates.ShowParameter.bNoSingleDouble
                                || TGsGlobal.WStates.ShowParameter.bSlabNo1)
                            {
                                b1.Value.m_chShowNumber = 0;
                            }
                        }

                        oNum++;
                    }
                    b1 = b1.Next;
                } while (b1 != null);
            }
	
	        //2.2 有下部钢筋编号的板跨不显示板号
	        if(ContSlabHead != null &&ContSlabHead.First != null)
	        {

                TLinkedListNode<TContSlab> b1 = ContSlabHead.First;
                do
                {
                    // A first panel with a bottom-steel number of 0 or more hides the group's slab
                    // number. A negative value leaves the number as it was.
                    if (b1.Value.number > 0 && b1.Value.SlabHead != null &&
                        b1.Value.SlabHead.First != null &&
                        b1.Value.SlabHead.First.Value.m_oDBNumber >= 0)
                        b1.Value.m_chShowNumber = 0;
                    b1 = b1.Next;
                }while(b1 != null);
            }
	
	        ////删除无板板跨中间号
	        if(ContSlabHead != null &&ContSlabHead.First != null)
	        {

                TLinkedListNode<TContSlab> b1;
                b1 = ContSlabHead.First;
                TLinkedListNode<TContSlab> b2;
                do
                {
                    // Example: numbers 1, 2, 3 with group one hidden. Groups two and three drop to
                    // 1 and 2, oNum ends at 3, and group one becomes 3. The hidden group therefore
                    // takes the highest number and the others close the gap.
                    if (b1.Value.number > 0 && b1.Value.m_chShowNumber == 0)
                    {
                        oNum = b1.Value.number;

                        // Groups that share the hidden group's number get the temporary -10000,
                        // which keeps them apart from the shifted numbers until they are given
                        // oNum.
                        b2 = b1.Next;
                        for (; b2 != null; b2 = b2.Next)
                        {
                            if (b2.Value.number > b1.Value.number)
                            {
                                if (oNum < b2.Value.number) oNum = b2.Value.number;
                                b2.Value.number--;
                            }
                            else if (b2.Value.number == b1.Value.number)
                                b2.Value.number = -10000;
                        }
                        b1.Value.number = oNum;
                        // This second walk moves every sharer of the hidden number to the same new
                        // highest value, so the groups stay together.
                        b2 = b1.Next;
                        for (; b2 != null; b2 = b2.Next)
                        {
                            if (b2.Value.number == -10000)
                                b2.Value.number = oNum;
                        }
                    }
                    b1 = b1.Next;
                } while (b1 != null);
                // Renumbering broke the sort order, so sort again.
                SortContSlab();
            }
	
        }
        //////////////////////////////////////////////////
        public void  Set11G101ReinforceShow()
        {
            // fLbxmm and fLbymm receive the two spans of a group's first panel from GetSpan. They
            // are compared against 3.0 below.
            short oNum;
            bool bManyPan;
            float fLbxmm, fLbymm;

            // Unlike SetReinforceShow, this rule starts by hiding every type 6 and type 7 graph.
            if (GraphHead != null && GraphHead.First != null)
            {
                foreach (TWGraph t in GraphHead)
                {
                    if (t.GetGraphType() == 6)
                    {
                        t.SetShow((sbyte)0);
                    }
                    if (t.GetGraphType() == 7)
                    {
                        t.SetShow((sbyte)0);
                    }
                }
            }
    		
	        //得到最大板面数
	        if(ContSlabHead != null &&ContSlabHead.First != null)
            {
                oNum = 1;                
                foreach (TContSlab t in ContSlabHead)
                {
                    if (oNum <= t.number)
                    {
                        if (oNum < t.number) oNum = t.number;
                        oNum++;
                    }
                }
                
                foreach (TContSlab t in ContSlabHead)
                {
                    if (t.SlabHead != null &&t.SlabHead.First != null)
                    {
                        // SetNoShowThickBottomRein is applied once per group, on the group's first
                        // panel only.
                        t.SlabHead.First.Value.SetNoShowThickBottomRein();
                    }
                }                
                //////////////显示非小板的板边配筋////
                foreach (TContSlab t in ContSlabHead)
                {
                    if (t.SlabHead != null)
                    {
                        foreach (TWSlab t1 in t.SlabHead)
                        {
                            if (!t1.LittleSlab())
                            {
                                // Every non-little panel in every group is shown here, whether or
                                // not its number repeats. The other display path shows only the
                                // first group of each number.
                                t1.SetReinforceShow((short)1);
                            }                            
                        }
                    }
                }
            }
    
	
	
	        //////////////隐藏板带钢筋////
	        if(GraphHead != null && GraphHead.First != null)
	        {
		        foreach(TWGraph t in GraphHead)
		        {
			        if(t.GetGraphType()==(short)7)t.SetShow((sbyte)0);
		        }
	        }
	
	
	
	        //////////////加强显示板标注////
            oNum = 1;
            // bManyPan starts as true so that the else branch below cannot read a2 before the
            // first numbered group has set it.
            bManyPan = true;
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> a1, a2 = null;
                a1 = ContSlabHead.First;
                do
                {
                    // The first group of each number is recorded in a2 with m_chShowOnlyNumber 0.
                    // If both of its spans are at least 3.0, the number needs no further search.
                    if (oNum <= a1.Value.number)
                    {
                        if (oNum < a1.Value.number) oNum = a1.Value.number;
                        oNum++;
                        a2 = a1;
                        a1.Value.m_chShowOnlyNumber = 0;

                        //////初始化////
                        bManyPan = false;
						// A group with no SlabHead leaves bManyPan false, so later groups with the
						// same number are still examined.
						if(a1.Value.SlabHead != null)
						{
                            // Reads the first panel directly, so a non-null SlabHead must also be
                            // non-empty.
                            a1.Value.SlabHead.First.Value.GetSpan(out fLbxmm,out fLbymm);
							if(fLbxmm >= 3.0 && fLbymm >= 3.0)	
                                bManyPan = true;
						}
                    }
                    else if (!bManyPan && a1.Value.number == a2.Value.number)
                    {
                        // Later groups with the same number must also have a non-empty SlabHead
                        // here.
                        a1.Value.SlabHead.First.Value.GetSpan(out fLbxmm, out fLbymm);
                        if (fLbxmm >= 3.0 && fLbymm >= 3.0)
                        {
                            a2.Value.m_chShowOnlyNumber = 1;
                            a1.Value.m_chShowOnlyNumber = 0;
                            bManyPan = true;
                        }
                    }
                    a1 = a1.Next;
                }while(a1 != null);
            }

	
	
	        //////////////无板板(阳台等)标注////
	        if(ContSlabHead != null &&ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> a1;
                a1 = ContSlabHead.First;
                do
                {
                    // Same rule as in SetReinforceShow: a first panel with a bottom-steel number
                    // of 0 or more hides the group's number. m_chShowNumber is never set to 1 in
                    // this method, so any other group keeps the value it already had.
                    if (a1.Value.number > 0 && a1.Value.SlabHead != null && a1.Value.SlabHead.First.Value.m_oDBNumber >= 0)
                        a1.Value.m_chShowNumber = 0;
                    a1 = a1.Next;
                } while (a1 != null);

                //////删除无板板跨中间号
                a1 = ContSlabHead.First;
                do
                {
                    // Same renumbering as in SetReinforceShow: the hidden number moves to the
                    // highest number after it, and the higher numbers shift down by one.
                    if (a1.Value.number > 0 && a1.Value.m_chShowNumber == 0)
                    {
                        oNum = a1.Value.number;
                        TLinkedListNode<TContSlab> a2 = a1.Next;
                        for (; a2 != null; a2 = a2.Next)
                        {
                            if (a2.Value.number > a1.Value.number)
                            {
                                if (oNum < a2.Value.number) oNum = a2.Value.number;
                                a2.Value.number--;
                            }
                            else if (a2.Value.number == a1.Value.number)
                                a2.Value.number = -10000;
                        }
                        a1.Value.number = oNum;
                        a2 = a1.Next;
                        for (; a2 != null; a2 = a2.Next)
                        {
                            if (a2.Value.number == -10000)
                                a2.Value.number = oNum;
                        }
                    }
                    a1 = a1.Next;
                } while (a1 != null);
                // The new numbers are out of order, so the groups are sorted again for later
                // passes that expect rising numbers.
                SortContSlab();
            }
	
	

        }
        //////////////////////////////////////////////////
        //////////////////////////////////////////////////
        public void  SortContSlab()
        {
            // A list with fewer than two groups is already sorted.
            if (ContSlabHead != null && ContSlabHead.First != null && ContSlabHead.First.Next != null)
            {
                bool bExit;
                bool bSortS = false;

                TLinkedListNode<TContSlab> t2, t1;
                // Insertion sort: t2 walks forward from the second node, and each value is moved
                // in front of the first earlier node with a strictly larger number. Example: 2, 1,
                // 3 becomes 1, 2, 3. Equal numbers never trigger a move, so groups with the same
                // number keep their relative order.
                t2 = ContSlabHead.First.Next;
                while (t2 != null)
                {
                    bExit = false;
                    t1 = ContSlabHead.First;
                    // The nodes before t2 are already sorted, so the first larger one found is the
                    // insertion point.
                    while (t1 != t2)
                    {
                        if (t1.Value.number > t2.Value.number)
                        {
                            bExit = true;
                        }

                        if (bExit)
                        {
                            
                            TContSlab InsertCont = t2.Value;
                            // t1 starts at the first node and stops before t2, so t2 always has a
                            // previous node here. Stepping back lets t2.Next below continue with
                            // the node that followed the moved value.
                            t2 = t2.Previous;/// 由于t2将被移动到t1的前面,故t2向前移动一个
                            ContSlabHead.Remove(InsertCont);
                            ContSlabHead.AddBefore(t1, InsertCont);

                            bSortS = true;
                            break;
                        }

                        t1 = t1.Next;
                    }
                    t2 = t2.Next;
                }
            }
        }
        ///////////////////////////////////////////////
        public TWSlab OnSlab(float x, float y)
        {
            // Returns the first panel found in list order whose group reports the point, or null
            // when no group does or the list is empty.
            if (ContSlabHead != null && ContSlabHead.First != null)
            {

                TWSlab pSlab;
                foreach (TContSlab t in ContSlabHead)
                {
                    if ((pSlab = t.OnSlab(x,y)) != null)
                    {
                        return pSlab;
                    }
                }
            }
            return null;
        }
        ////////////////////////////////////////////
        public bool	NoMarkBottomSteel(float fT, sbyte chSlabBottomSteelType,
     	            sbyte chSlabBottomSteelDiam, short oSlabBottomSteelInterval)
	    {
		    int	    i;
		    short	oThick;
		
		    // A thickness under 0.001 never matches. Otherwise the thickness is converted to whole
		    // millimetres, for example 0.12 gives 120. Table rows with a zero type, diameter or
		    // interval are skipped.
		    if(fT < 0.001)	return false;
		    oThick = (short)(fT*1000 + 0.001);
		
		    // The ShowParameter arrays must hold at least oNoMarkBottomNum entries.
		    for(i = 0; i < TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum; i++)
		    {
			    if(TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i] == 0
                        || TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i] == 0
                        || TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i] == 0)	continue;
			    // The first row that matches thickness, type, diameter and interval exactly
			    // returns true. No tolerance applies, so a thickness of 0.1205 rounds down to 120
			    // and still matches a 120 row.
			    if(oThick            == TGsGlobal.WStates.ShowParameter.oSlabThicks[i] && 
               chSlabBottomSteelType == TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i] &&
               chSlabBottomSteelDiam == TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i] &&
               oSlabBottomSteelInterval == TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i]
               )
					    return true;
		    }
		    return false;
	    }
        ///////////////////////////////////////////////
        public TLinkedListNode<TWBeam> OnBeam(float x, float y)
        {
            // Returns the first beam node found by any continuous beam in list order, or null.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {

                TLinkedListNode<TWBeam> pbeam;
                foreach (TContBeam t in ContBeamHead)
                {
                    if ((pbeam = t.OnBeam(x, y)) != null)
                    {
                        return pbeam;
                    }
                }
            }
            return null;
        }
        //////////////////////////////////////////////
        public TLinkedListNode<TLine> OnLineInWall(float x, float y)
        {
            // Asks each column wall's OnBranch in list order and returns the first line node
            // found, or null.
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TLine> pline;
                foreach (TColumnWall t in ColWallHead)
                {
                    if ((pline = t.OnBranch(x, y)) != null)
                    {
                        return pline;
                    }
                }
            }
            return null;
        }
        //////////////////////////////////////////////
        public void SortSreinforce()
        {
            // Each group sorts its own reinforcement. Group order and numbers are left unchanged.
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                foreach (TContSlab t in ContSlabHead)
                {
                    t.SortSreinforce();
                }
            }
        }
        //////////////////////////////////////////////
        public void  DelNullNumForContSlab()
        {
            // Sorting first means gaps are met in rising number order and each shift applies to
            // the later, larger numbers.
            SortContSlab();
            short oNum, i;
            if (ContSlabHead != null &&ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> temp1, temp2;
                // i advances only when a positive number differs from it, so it can lag behind the
                // numbers. Example: 1, 4. The 4 differs from 1, the shift is 4 - 1 - 1 = 2, and
                // the result is 1, 2.
                i = 1;
                temp1 = ContSlabHead.First;
                do
                {
                    // Closes gaps in slab numbers after sorting, but shifts by number minus i
                    // minus one. A jump from expected 2 to 5 therefore shifts by 2, not 3.
                    if (temp1.Value.number > 0 && temp1.Value.number != i)
                    {
                        oNum = (short)(temp1.Value.number - i - 1);
                        if (oNum > 0)
                        {
                            temp2 = temp1;
                            do
                            {
                                // The shift applies to temp1 and every later positive number. Zero
                                // and negative numbers are left as they are.
                                if (temp2.Value.number > 0) temp2.Value.number -= oNum;
                                temp2 = temp2.Next;
                            }while(temp2 != null);
                        }
                        i++;
                    }
                    temp1 = temp1.Next;
                }while(temp1 != null);
            }
        }
        //////////////////////////////////////////////
        public void  MergeTheLayerDBSlab()
        {
            // Resets all positive bottom-steel numbers to 0, so that 0 means unassigned and
            // negative means excluded. Each unassigned panel then starts a new number that every
            // identical panel shares.
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                short i;
                TLinkedListNode<TContSlab> t1;
                TLinkedListNode<TWSlab> t2;
                foreach (TContSlab t in ContSlabHead)
                {
                    if (t.SlabHead != null)
                    {
                        foreach (TWSlab t11 in t.SlabHead)
                        {
                            // Negative bottom-steel numbers keep their value and their display
                            // flag, so they take no part in the numbering.
                            if ((t11).m_oDBNumber > 0)
                                (t11).m_oDBNumber = 0;
                            if ((t11).m_oDBNumber >= 0)
                                (t11).m_chShowDBBottom = 0;
                        }
                    }
                }

                // Example: three panels whose bottom-steel strings are A, B, A get numbers 1, 2
                // and 1, because the first A also numbers the third panel through the overload.
                i = 1;
                foreach (TContSlab t in ContSlabHead)
                {
                    if (t.SlabHead != null)
                    {
                        foreach (TWSlab t11 in t.SlabHead)
                        {
                            if ((t11).m_oDBNumber == 0)
                            {
                                (t11).m_oDBNumber = i;
                                // The current panel was given i before the call, so the overload
                                // only numbers other unassigned panels with equal strings.
                                MergeTheLayerDBSlab(t.number,(t11).m_oDBDStrNum,(t11).m_chDBBottoms,i);
                                i++;
                            }
                        }
                    }
                }

                // Marks one panel per bottom-steel number for display, the last one scanning from
                // the end. The outer loop restarts for each next number and stops once a number is
                // not found.
                i = 1;
                bool bFound = true;
                while (bFound)
                {
                    bFound = false;
                    // Each round scans groups and panels from the end, so the panel marked for
                    // number i is the one last in list order. Numbers run consecutively from 1, so
                    // the loop stops after the highest number.
                    t1 = ContSlabHead.Last;
                    do
                    {
                        // Groups with an empty or missing panel list are passed over.
                        if (t1.Value.SlabHead != null && t1.Value.SlabHead.Last != null)
                        {
                            t2 = t1.Value.SlabHead.Last;
                            do
                            {
                                if (t2.Value.m_oDBNumber > 0 && i == t2.Value.m_oDBNumber)
                                {
                                    t2.Value.m_chShowDBBottom = 1;
                                    i++;
                                    bFound = true;
                                    break;
                                }
                                t2 = t2.Previous;
                            }while(t2 != null);
                        }
                        if (bFound) break;
                        t1 = t1.Previous;
                    }while(t1 != null);
                }
            }
        }
        //////////////////////////////////////////////
        public void  MergeTheLayerDBSlab(short oContSlabNo, short oDBDStrNum, string[] chDBBottoms, short iNum)
        {
            // Gives iNum to every panel still at 0 whose bottom-steel strings equal the given
            // ones, as compared by CompDBSlab. Panels that already have a number, or a negative
            // one, are never changed.
            if (ContSlabHead != null &&ContSlabHead.First != null)
            {
                foreach (TContSlab t in ContSlabHead)
                {
                    if (t.SlabHead != null)
                    {
                        foreach (TWSlab t11 in t.SlabHead)
                        {
                            if (t11.m_oDBNumber == 0 && CompDBSlab(
                                    oDBDStrNum, chDBBottoms, t11.m_oDBDStrNum, t11.m_chDBBottoms))
                            {
                                t11.m_oDBNumber = iNum;
                            }
                        }
                    }
                }
            }
        }
        //////////////////////////////////////////////
        public void MergeAllColumn(bool bMergeSelected = false)
        {
            // When bMergeSelected is true, only records for which HaveColPickedForGBContColumn
            // returns true are compared or merged.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                TLinkedListNode<TGBContColumn> temp1;
                temp1 = ColumnTableHead.First;
                // Any column record that fails Split or GetHeigh aborts the whole merge without
                // changes.
                do
                {
                    if (!temp1.Value.Split()) return;
                    if (!temp1.Value.GetHeigh()) return;
                    // Runs after Split and GetHeigh on each record, before any comparison takes
                    // place.
                    temp1.Value.AssignCompUvFlag();
                    temp1 = temp1.Next;
                } while (temp1 != null);

                TLinkedListNode<TGBContColumn> temp2;
                // The comparison depth passed to CompGBContColumn is eight per floor.
                short i = (short)(8 * TGsGlobal.WStates.GeneralInform.totalfloornum);
                // A single record has nothing to compare against, so it only gets the post-merge
                // steps and returns before the numbering pass.
                if (ColumnTableHead.Count == 1)
                {
                    MergeGBContColumn(); //////合并主筋位置中一样的项目
                    Get67Steel();
                    GetDensity();
                    GetHeigh();
                    return;
                }

                temp1 = ColumnTableHead.First;
                do
                {
                    // Pass one flags each later record equal to temp1. Pass two removes each
                    // flagged record or turns its flag back to positive, so no flag carries over
                    // to the next temp1.
                    if (!bMergeSelected || HaveColPickedForGBContColumn(temp1.Value))
                    {
                        temp2 = temp1.Next;
                        for (; temp2 != null; temp2 = temp2.Next)
                        {
                            if (!bMergeSelected || HaveColPickedForGBContColumn(temp2.Value))
                            {
                                // A column number is flagged as a duplicate of an earlier record
                                // by negating it through the shared ColumnNum state. SizeToStates
                                // loads it and StatesToSize writes it back.
                                if (CompGBContColumn(temp2.Value, temp1.Value, (short)i) &&
                                    temp2.Value.number != null &&
                                    temp2.Value.number.GetCellType() == (short)11)
                                {
                                    temp2.Value.number.SizeToStates();
                                    TGsGlobal.WStates.Parameter.ColumnNum.number = (short)(-TGsGlobal.WStates.Parameter.ColumnNum.number);
                                    temp2.Value.number.StatesToSize();
                                }
                            }
                        }

                        temp2 = temp1.Next;
                        while(temp2 != null)
                        {
                            if (temp2.Value.number != null && temp2.Value.number.GetCellType() == (short)11)
                            {
                                // The number is loaded into shared state so its sign can be
                                // tested.
                                temp2.Value.number.SizeToStates();
                                // A flagged duplicate whose values MaxGBContColumn can absorb is
                                // merged into temp1 and removed. Otherwise its flag is negated
                                // back to positive.
                                if (TGsGlobal.WStates.Parameter.ColumnNum.number < 0)
                                {
                                    // MaxGBContColumn keeps the larger values in temp1. The next
                                    // node is taken before temp2 is removed so the scan can go on
                                    // from it, and AssignColPoint gets both records first.
                                    if (MaxGBContColumn(temp1.Value, temp2.Value))
                                    {
                                        TLinkedListNode<TGBContColumn> temp3;
                                        temp3 = temp2.Next;
                                        AssignColPoint(temp1.Value, temp2.Value);
                                        ColumnTableHead.Remove(temp2);  // 删除temp2
                                        temp2 = temp3;
                                        continue;
                                    }
                                    else
                                    {
                                        // MaxGBContColumn can reload shared state through MaxCell,
                                        // so temp2's number is loaded again before its sign is
                                        // flipped back.
                                        temp2.Value.number.SizeToStates();
                                        TGsGlobal.WStates.Parameter.ColumnNum.number = (short)(-TGsGlobal.WStates.Parameter.ColumnNum.number);
                                        temp2.Value.number.StatesToSize();
                                    }
                                }
                            }
                            temp2 = temp2.Next;
                        }
                    }
                    // The loop stops at the last record, which has no later records to compare
                    // with.
                    temp1 = temp1.Next;
                } while (temp1 != null && temp1!=ColumnTableHead.Last);

                // The post-merge steps run once over the records that remain.
                MergeGBContColumn(); //////合并主筋位置中一样的项目
                Get67Steel();
                GetDensity();
                GetHeigh();

                //给柱编号时单楼层编号
                short[] oColumnNoStore = new short[300];
                temp1 = ColumnTableHead.First;
                short oIdx;
                short oColumnNo = 0;
                do
                {
                    // Example: records on layers 1, 2 and 1 get numbers 1, 1 and 2 in per-layer
                    // mode, and 1, 2 and 3 otherwise.
                    oColumnNo++;
                    if (temp1.Value.number != null && temp1.Value.number.GetCellType() != 11)
                        temp1.Value.number = null;
                    // A number cell of any type other than 11 is replaced with a fresh column
                    // number.
                    if (temp1.Value.number == null) temp1.Value.number = new TColumnNum();
                    temp1.Value.number.SizeToStates();
                    bool bDiff;
                    // A number that is negative at this point keeps its sign under the new value.
                    if (TGsGlobal.WStates.Parameter.ColumnNum.number < 0) bDiff = true;
                    else bDiff = false;
                    TGsGlobal.WStates.Parameter.ColumnNum.number = (short)oColumnNo;
                    if(TGsGlobal.WStates.ShowParameter.chColGBInTheLayer==1)
                    {
                        oIdx = -1;
                        if (temp1.Value.GBColumnHead != null && temp1.Value.GBColumnHead.First != null &&
                            temp1.Value.GBColumnHead.First.Value.PointHead != null &&
                            temp1.Value.GBColumnHead.First.Value.PointHead.First != null)
                            oIdx = GetStdLayerNoFromGeoLayerNo(temp1.Value.GBColumnHead.First.Value.PointHead.First.Value.fgeolayer);
                        // -1 means no layer was found from the first point, and the sequential
                        // number is kept.
                        if (oIdx != -1)
                        {
                            oColumnNoStore[oIdx - 1]++;
                            TGsGlobal.WStates.Parameter.ColumnNum.number = (short)oColumnNoStore[oIdx - 1];
                        }
                    }
                    if (bDiff) TGsGlobal.WStates.Parameter.ColumnNum.number = (short)(-TGsGlobal.WStates.Parameter.ColumnNum.number);
                    temp1.Value.number.StatesToSize();
                    temp1 = temp1.Next;
                }while(temp1 != null);
            }
        }//end MergeAllColumn()
        //////////////////////////////////////////////
        public bool	Copy(TGBColumn temp1, TGBColumn temp2)
        {
            // Every cell of temp2 is replaced by a copy, whatever it held before.
            bool	bFind = true;
            for(short i = 0; i < 21; i++)
            {
                // Copies all 21 cells. The result is false if any cell type is unknown, but the
                // remaining cells are still copied.
                if(	!Duplicate((temp1).Cell[i], out (temp2).Cell[i]  ))
                    bFind = false;					
            }		
            return bFind;
        }
        //////////////////////////////////////////////
        public bool Duplicate(TCell temp1, out TCell Cell)
        {
            Cell = null;
            // A null source or NOCELL yields a null copy and counts as success. An unknown type
            // shows a message and fails.
            if (temp1 == null) return true;
            // The source values go into shared state. The new cell of the same type reads them
            // back through StatesToSize.
            temp1.SizeToStates();
            // Example: a type 11 source creates a TColumnNum, which then reads the ColumnNum
            // values just loaded. Each case only creates the matching cell type, and the shared
            // StatesToSize call fills it.
            switch ((short)(temp1).GetCellType())
            {
                case (short)-1:    //////NOCELL
                    {
                        Cell = null;
                        return true;
                    }
                case (short)1:    //////INTEGER
                    {
                        Cell = new TInteger();
                        break;
                    }
                case (short)2:    //////MYSTRING
                    {
                        Cell = new TMyString();
                        break;
                    }
                case (short)3:    //////MAJORNUMBER
                    {
                        Cell = new TMajorNum();
                        break;
                    }
                case (short)20:   //////JKMAJORNUMBER
                    {
                        Cell = new TJKMajorNum();
                        break;
                    }
                case (short)21:   //////JKSECONDNUMBER
                    {
                        Cell = new TJKSecondNum();
                        break;
                    }
                case (short)22:   //////WMAJORNUMBER
                    {
                        Cell = new TWMajorNum();
                        break;
                    }
                case (short)23:   //////WSECONDNUMBER
                    {
                        Cell = new TWSecondNum();
                        break;
                    }
                case (short)4:    //////BRANCHNUM
                    {
                        Cell = new TBranchNum();
                        break;
                    }
                case (short)5:    //////PLUSSTEEL
                    {
                        Cell = new TPlusSteel();
                        break;
                    }
                case (short)42:   //////PLUSSTEELS
                    {
                        Cell = new TPlusSteels();
                        break;
                    }
                case (short)6:    //////DIFF
                    {
                        Cell = new TDiff();
                        break;
                    }
                case (short)7:    //////WSECT
                    {
                        Cell = new TWSect();
                        break;
                    }
                case (short)8:    //////STEEL
                    {
                        Cell = new TSteel();
                        break;
                    }
                case (short)9:    //////DENSITY
                    {
                        Cell = new TDensity();
                        break;
                    }
                case (short)10:   //////CONCRETELEVEL
                    {
                        Cell = new TConcreteLevel();
                        break;
                    }
                case (short)11:   //////COLUMNNUM
                    {
                        Cell = new TColumnNum();
                        break;
                    }
                case (short)12:   //////LAYERS
                    {
                        Cell = new TLayers();
                        break;
                    }
                case (short)13:   //////DIAMETER
                    {
                        Cell = new TDiameter();
                        break;
                    }
                case (short)14:   //////SECONDNUM
                    {
                        Cell = new TSecondNum();
                        break;
                    }
                
                case (short)15:   //////HEIGH
                    {
                        Cell = new THeigh();
                        break;
                    }
                case (short)16:   //////TWOROWSTEEL
                    {
                        Cell = new TTwoRowSteel();
                        break;
                    }
                case (short)30:   //////PLUSTWOROW
                    {
                        Cell = new TPlusTwoRow();
                        break;
                    }
                case (short)32:   //////PLUSTHREEROW
                    {
                        Cell = new TPlusThreeRow();
                        break;
                    }
                case (short)17:   //////UPDOWN
                    {
                        Cell = new TUpDownSteel();
                        break;
                    }
                case (short)18:   //////SLASH
                    {
                        Cell = new TFractor();
                        break;
                    }
                case (short)19:   //////ROWSTEEL
                    {
                        Cell = new TRowSteel();
                        break;
                    }
                case (short)40:   //////TNatNum
                    {
                        Cell = new TNatNum();
                        break;
                    }
                default:
                    {
                        // An unknown type shows a message box and returns with Cell still null.
                        MessageBox.Show("Notype");
                        return false;
                    }
            }
            (Cell).StatesToSize();
            return true;
        }
        /////////////////////////////////////
        public void  ChangeGBColumn(TGBColumn temp11, TGBColumn temp12)
        {
            // Redirects every type 2 wall entry that refers to temp11 to refer to temp12 instead.
            // The check is by reference.
            if (ColWallHead != null &&ColWallHead.First != null)
            {
                foreach (TColumnWall t in ColWallHead)
                {
                    if (t.GetGraphType() == 2)
                    {
                        if (t.GBColumn != null && t.GBColumn == temp11) //////指在墙肢当中指示暗柱配筋
                            t.GBColumn = temp12;
                    }
                }
            }
        }
        //////////////////////////////////////
        public void MergeGBContColumn()
        {
            // Each record merges its own entries. The list is not changed here.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn t in ColumnTableHead)
                    t.MergeGBContColumn();

            }
        }
        //////////////////////////////////////
        public bool	Get67Steel()
        {
            // Stops at the first record that fails. Records before it keep the results they have
            // already computed.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn t in ColumnTableHead)
                {
                    if (!t.Get67Steel()) return false;
                }
            }
            return true;
        }
        //////////////////////////////////////
        public bool	GetDensity()
        {
            // Same early stop as Get67Steel.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn t in ColumnTableHead)
                {
                    if (!t.GetDensity()) return false;
                }
            }
            return true;
        }
        //////////////////////////////////////
        public bool	GetHeigh()
        {
            // Same early stop, applying each record's GetHeigh.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn t in ColumnTableHead)
                {
                    if (!t.GetHeigh()) return false;
                }
            }
            return true;
        }
        //////////////////////////////////////
        public bool MaxGBContColumn(TGBContColumn cc1, TGBContColumn cc2)
        {
            short i;
            // Two records that both lack a row list, or both have an empty one, count as merged
            // with nothing to do.
            if (cc1.GBColumnHead == null && cc2.GBColumnHead == null) return true;
            if (cc1.GBColumnHead == null) return false;
            if (cc2.GBColumnHead == null) return false;

            if (cc1.GBColumnHead.First == null && cc2.GBColumnHead.First == null) return true;
            if (cc1.GBColumnHead.First == null) return false;
            if (cc2.GBColumnHead.First == null) return false;

            // Records match only with equal row counts. Each row pair is then merged cell by cell
            // through MaxGBColumn.
            if (cc1.GBColumnHead.Count != cc2.GBColumnHead.Count) return false;
            TLinkedListNode<TGBColumn> t1, t2;
            t1 = cc1.GBColumnHead.First;
            t2 = cc2.GBColumnHead.First;
            // The rows are walked in parallel. MaxGBColumn always returns true, so every row pair
            // is processed once the counts match.
            for (i = 0; i < cc1.GBColumnHead.Count; i++)
            {
                if (!MaxGBColumn(t1.Value, t2.Value)) return false;
                t1 = t1.Next;
                t2 = t2.Next;
            }
            return true;
        }
        //////////////////////////////////////
        public bool	MaxGBColumn(TGBColumn c1, TGBColumn c2)
        {
            short	i;
            short	j;
            // Cells 8 to 18, except 13 and 14, keep the larger of the two values in c1. When cell
            // 9 or 10 swaps, the paired cell 20 or 19 is swapped with it.
            for(i = 8; i < 19; i++)
            {
                if(i != 13 && i != 14)
                {
                    // MaxCell exchanges the cell references, so after a swap c1 holds the larger
                    // cell and c2 the smaller one.
                    if(MaxCell(ref (c1).Cell[i],ref (c2).Cell[i]))
                    {
                        // Example: c2's cell 9 is larger, so cells 9 and 20 move from c2 to c1
                        // together and stay paired.
                        if(i == 9 || i == 10)
                        {
                            if(i == 9)	j = 20;
                            else		j = 19;
                            
                            TCell	pc = (c1).Cell[j];
                            (c1).Cell[j] = (c2).Cell[j];
                            (c2).Cell[j] = pc;
                        }
                    }
                }
            }
            // Always returns true. MaxGBContColumn relies on this when it walks all rows.
            return true;
        }
        //////////////////////////////////////
        public bool MaxCell(ref TCell c1, ref TCell c2)
        {
            // Returns true when c1 took c2's value. A null c1 takes c2 outright. Integer cells
            // compare their values; other cells compare steel area from GetAs, and a positive
            // larger area in c2 swaps the two.
            if (c1 == null && c2 == null)
                return false;
            if (c1 == null)
            {
                c1 = c2;
                c2 = null;
                return true;
            }
            if (c2 == null) return false;

            TCell temp;
            bool bS=false;
            // c1 is loaded first, and its integer is copied into val1 before c2's load overwrites
            // the shared Integer block.
            c1.SizeToStates();
            
            if ((c1).GetCellType() == (c2).GetCellType() && (c1).GetCellType() == (short)1)
            {
                // Example: c1 holds 3 and c2 holds 5. State ends at 5, bS is set, and c1 is
                // rewritten to 5 below.
                short val1 = TGsGlobal.WStates.Parameter.Integer.i;
                (c2).SizeToStates();
                if(val1 < TGsGlobal.WStates.Parameter.Integer.i)
                    bS=true;
            }
            else
            {
                float a1, a2;
                // When c1's area is 0.0001 or less, nothing is compared and false is returned, so
                // c1 is kept even if c2 has area. Example: areas 1.5 and 2.0 swap the cells.
                if ((a1 = GetAs(c1, 0, -1)) > 0.0001)
                {
                    a2 = GetAs(c2, 0, -1);
                    if (a2 > 0.0001 && a1 < a2)
                    {
                        temp = c1; c1 = c2; c2 = temp;
                        return true;
                    }
                }
            }

            // For integer cells, c1 is rewritten from state, which now holds c2's value, so c1
            // gets the larger integer and c2 is unchanged.
            if(bS)
            {
                (c1).StatesToSize();
                return true;
            }
            return false;
        }
    }
}

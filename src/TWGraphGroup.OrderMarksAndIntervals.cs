/*
 * Orders reinforcement and mark positions for every continuous beam in the group, builds
 * floor-range labels, and creates dimension-line graphics for coupling beams, shear-wall columns
 * and precast members. The ordering methods walk ContBeamHead several times in a fixed sequence:
 * single beams before carry beams, and one pass kind finished across the whole list before the
 * next begins. The dimension builders map positions along a local axis into rotated world points
 * and round each length with OrderInterval. They create a TWLineInterval for each span through the
 * global GraphGroup's FormLineInterval, which appends it to that group's GraphHead, and then shift
 * label text when it is wider than its span. Shared state comes from TGsGlobal.WStates, mainly the
 * canvas proportion, font sizes and the bJudgeBeamNoLineOverLap flag.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    /// <summary>
    /// 整楼连续梁，
    /// </summary>
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// 获取层名
        /// </summary>
        public void GetJLayerName(short stdlayer,
                                  ref string s,
                                  bool bColWall = false)
        {
            // The output is cleared first so that every early return leaves a defined string.
            s = "";
            // Standard layer 0 gets a fixed label and never touches the floor tables.
            if (stdlayer == 0)
            {
                s = "基础平面层";
                return;
            }
            short startjian;
            // geostdfloor[k] holds the last 1-based floor index of standard layer k+1, so a layer
            // spans from the previous entry plus one up to its own entry. Example: geostdfloor =
            // {3, 7} and stdlayer 2 give startjian 4 and endjian 7. Layer 1 always starts at floor
            // 1.
            if (stdlayer == 1)
            {
                startjian = 1;
            }
            else
            {
                startjian = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);
            }
            short endjian = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];
            // With bBase set, layer 1 gets a fixed label instead of a floor range. This test runs
            // after the indices are computed, so geostdfloor[0] must still be readable.
            if (TGsGlobal.WStates.WorkDrawCtrl.bBase && stdlayer == 1)
            {
                s = "基础层";
                return;
            }
            // JJRelation is indexed by floor index minus one; jian is the displayed floor number
            // and tower the tower number. The tower is read only from the start floor and is used
            // for the whole range.
            short startj = TGsGlobal.WStates.JJRelation[startjian - 1].jian;
            short endj;
            short tn = TGsGlobal.WStates.JJRelation[startjian - 1].tower;
            endj = TGsGlobal.WStates.JJRelation[endjian - 1].jian;
            // For columns and walls each number is lowered by one and zero is skipped, so
            // displayed floor 1 becomes -1. Example: startj 1 and endj 3 become -1 and 2.
            if (bColWall)
            {
                startj -= 1;
                if (startj == 0)
                {
                    startj -= 1;
                }
                endj -= 1;
                if (endj == 0)
                {
                    endj -= 1;
                }
            }
            // A tower number of 0 or 1 gives a plain label: "startj-endj层" when the range covers
            // several floors, or "startj层" when it covers one.
            if (tn <= 1)
            {
                if (startjian != endjian)
                {
                    s = string.Format("{0}-{1}层", startj, endj);
                }
                else
                {
                    s = string.Format("{0}层", startj);
                }
                return;
            }
            string str1 = startj.ToString();
            // Towers from 2 upward get a letter prefix, where character 65 is 'A': tower 2 gives
            // 'A' and tower 3 gives 'B'. Example: tn 3, startj 5, endj 8 across different floors
            // give "B塔5-8层".
            s = Convert.ToChar(65 + tn - 2).ToString();
            s = s + "塔";
            if (startjian != endjian)
            {
                str1 = str1 + "-" + endj.ToString();
            }
            s = s + str1 + "层";
        }

        /// <summary>
        /// 对底筋排序
        /// </summary>
        public void OrderBottomSteel()
        {
            // The do-while loops below dereference First at once, so an empty or missing list must
            // be stopped here.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                // The beam kind is taken only from the first beam of each continuous beam; kinds
                // other than single and carry beams are never reordered here.
                TLinkedListNode<TContBeam> pcont = ContBeamHead.First;

                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM)
                    {
                        pcont.Value.OrderBottomSteel();
                    }

                    pcont = pcont.Next;
                } while (pcont != null);

                // The second pass orders carry beams, so every single beam has its bottom steel
                // ordered before any carry beam is handled.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderBottomSteel();
                    }

                    pcont = pcont.Next;
                } while (pcont != null);
            }
        }

        /// <summary>
        /// 为所有梁调整抗扭腰筋支座筋，箍筋间距改变时调用
        /// </summary>
        public void OrderAbutSteel()
        {
            // Returns without work when the continuous-beam list is missing or empty.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                // There are four passes: single beams with false, carry beams with false, then
                // single beams with true and carry beams with true. The whole group therefore
                // finishes the false step before any beam runs the true step.
                TLinkedListNode<TContBeam> pcont = ContBeamHead.First;

                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM)
                    {
                        pcont.Value.OrderAbutSteel(false);
                    }

                    pcont = pcont.Next;
                } while (pcont != null);

                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderAbutSteel(false);
                    }

                    pcont = pcont.Next;
                } while (pcont != null);

                // Third pass: single beams again, this time with the argument true.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM)
                    {
                        pcont.Value.OrderAbutSteel(true);
                    }

                    pcont = pcont.Next;
                } while (pcont != null);

                // Fourth pass: carry beams with true, after every single beam has finished its
                // true step.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderAbutSteel(true);
                    }

                    pcont = pcont.Next;
                } while (pcont != null);
            }
        }


        /// <summary>
        /// 调整集中标注位置
        /// </summary>
        public void OrderConcentratePos()
        {
            // Returns without work when the continuous-beam list is missing or empty.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> pcont = ContBeamHead.First;

                // Both mark positions of every continuous beam are flagged movable before any
                // placement pass runs.
                do
                {
                    pcont.Value.simnumpos.m_bMove = true;
                    pcont.Value.connumpos.m_bMove = true;
                    pcont = pcont.Next;
                } while (pcont != null);


                // Overlap judging against beam-number lines stays on for the passes with modes 1
                // to 4. It is switched off for the last three passes, which call with the second
                // argument false, and is set back to true on exit.
                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = true;

                // Mode 1 runs only for carry beams, so their marks are placed before any single
                // beam is considered.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderConcentratePos(1);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                //剪力墙上梁
                if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0)
                {
                    // Runs only when chLLBeamOnColWall is 0: single beams whose GB continuous beam
                    // has beam type 1 get mode 2. Beams missing GBBeam or GBContBeam are skipped.
                    pcont = ContBeamHead.First;
                    do
                    {
                        if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                            pcont.Value.BeamHead.First.Value.GBBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                        {
                            //剪力墙上梁
                            pcont.Value.OrderConcentratePos(2);
                        }
                        pcont = pcont.Next;
                    } while (pcont != null);
                }

                // Single beams of beam type 0 get mode 3 here and then mode 4 in the next pass.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                        pcont.Value.BeamHead.First.Value.GBBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 0)
                    {
                        pcont.Value.OrderConcentratePos(3);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                        pcont.Value.BeamHead.First.Value.GBBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 0)
                    {
                        pcont.Value.OrderConcentratePos(4);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                // Mode 4 is then applied to carry beams, and after them to type-1 single beams
                // when chLLBeamOnColWall is 0.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderConcentratePos(4);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                //剪力墙上梁
                if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0)
                {
                    pcont = ContBeamHead.First;
                    do
                    {
                        if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                            pcont.Value.BeamHead.First.Value.GBBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                        {
                            //剪力墙上梁
                            pcont.Value.OrderConcentratePos(4);
                        }
                        pcont = pcont.Next;
                    } while (pcont != null);
                }

                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = false;

                // With overlap judging off, mode 4 is repeated with false in the same order:
                // type-0 single beams, then carry beams, then type-1 single beams.
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                        pcont.Value.BeamHead.First.Value.GBBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                        pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 0)
                    {
                        pcont.Value.OrderConcentratePos(4, false);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_CARRYBEAM)
                    {
                        pcont.Value.OrderConcentratePos(4, false);
                    }
                    pcont = pcont.Next;
                } while (pcont != null);

                //剪力墙上梁
                if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0)
                {
                    pcont = ContBeamHead.First;
                    do
                    {
                        if (pcont.Value.BeamHead.First.Value.GetGraphType() == (int)TGLBDEF.EN_SINGLEBEAM &&
                            pcont.Value.BeamHead.First.Value.GBBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam != null &&
                            pcont.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                        {
                            //剪力墙上梁
                            pcont.Value.OrderConcentratePos(4, false);
                        }
                        pcont = pcont.Next;
                    } while (pcont != null);
                }
                // Restores the flag to true whenever the list was non-empty; an empty list leaves
                // the flag unchanged.
                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = true;
            }
        }




        /// <summary>
        /// Calls OrderDJ on every graph in GraphHead whose type is EN_DJ, in list order. Each such
        /// graph is cast to TConForce, so a graph of that type that is not a TConForce throws
        /// InvalidCastException.
        /// </summary>
        public void OrderDJ()
        {
            if (GraphHead != null && GraphHead.First != null)
            {
                foreach (TWGraph pg in GraphHead)
                {
                    if (pg.GetGraphType() == (int)TGLBDEF.EN_DJ)
                    {
                        ((TConForce)pg).OrderDJ();
                    }
                }
            }
        }

        /// <summary>
        /// 判断附加箍筋是否与已有图素重叠
        /// </summary>
        /// <param name="tempp"></param>
        /// <param name="x1">过梁起始坐标</param>
        /// <param name="y1"></param>
        /// <param name="h"></param>
        /// <param name="l"></param>
        /// <param name="cosangle"></param>
        /// <param name="sinangle"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool AbutSteelOverLap(TStrPos tempp,
                              float x1,
                              float y1,
                              float h,
                              float l,
                              float cosangle,
                              float sinangle,
                              sbyte flag)
        {
            // A box with a height or length under 1E-06 counts as never overlapping.
            if (Math.Abs(h) < 1E-06 || Math.Abs(l) < 1E-06)
            {
                return false;
            }
            TLinkedListNode<TContBeam> pcont;
            float x = x1;
            float y = y1;

            // mmtopp is the line offset LINEOFF scaled by the canvas ratio and proportion, so the
            // clearance follows the current drawing scale.
            float mmtopp = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                           * TGsGlobal.WStates.DrawWindow.CanvasWin.ratio
                           * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The axis is (cosangle, sinangle) and the side normal is (-sinangle, cosangle). Flags
            // 1 to 3 move back 0, l/2 or l along the axis and then mmtopp against the normal.
            // Flags 5 to 7 do the same after moving h+mmtopp along the normal. Flag 4 moves back
            // l/2 along the axis and h/2 along the normal. Any other flag keeps (x1, y1). Example:
            // angle 0, flag 2, x1 10, l 4 gives x 8 and y = y1 - mmtopp.
            if (flag == 1)
            {
                x = x1;
                y = y1;
                x += mmtopp * sinangle;
                y -= mmtopp * cosangle;
            }
            else if (flag == 2)
            {
                x = x1 - 0.5f * l * cosangle;
                y = y1 - 0.5f * l * sinangle;
                x += mmtopp * sinangle;
                y -= mmtopp * cosangle;
            }
            else if (flag == 3)
            {
                x = x1 - l * cosangle;
                y = y1 - l * sinangle;
                x += mmtopp * sinangle;
                y -= mmtopp * cosangle;
            }
            else if (flag == 4)
            {
                x = x1 - 0.5f * l * cosangle - 0.5f * h * sinangle;
                y = y1 - 0.5f * l * sinangle + 0.5f * h * cosangle;
            }
            else if (flag == 5)
            {
                x = x1 - h * sinangle;
                y = y1 + h * cosangle;
                x -= mmtopp * sinangle;
                y += mmtopp * cosangle;
            }
            else if (flag == 6)
            {
                x = x1 - 0.5f * l * cosangle - h * sinangle;
                y = y1 - 0.5f * l * sinangle + h * cosangle;
                x -= mmtopp * sinangle;
                y += mmtopp * cosangle;
            }
            else if (flag == 7)
            {
                x = x1 - l * cosangle - h * sinangle;
                y = y1 - l * sinangle + h * cosangle;
                x -= mmtopp * sinangle;
                y += mmtopp * cosangle;
            }
            // Every continuous beam's OverLapNoBeamNo is tried in list order, and the first hit
            // returns true.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.OverLapNoBeamNo(tempp,
                                                    x,
                                                    y,
                                                    h,
                                                    l,
                                                    cosangle,
                                                    sinangle))
                    {
                        return true;
                    }
                    pcont = pcont.Next;
                } while (pcont != null);
            }
            // Walls are tested after the beams, through the global GraphGroup rather than this
            // instance.
            if (TGsGlobal.WStates.GraphGroup.OverLapWall(x,
                                                         y,
                                                         h,
                                                         l,
                                                         cosangle,
                                                         sinangle,
                                                         1,
                                                         true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 求与此点在同一条线上的梁，若没有找到返回NULL
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fAn"></param>
        /// <returns></returns>
        public TLinkedListNode<TWBeam> OnSameDirBeam(float x,
                                                     float y,
                                                     float fAn)
        {
            // Returns the first match in continuous-beam list order, or null when no beam matches
            // or the list is empty.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> pcont = ContBeamHead.First;
                do
                {
                    TLinkedListNode<TWBeam>  node;
                    if ((node = pcont.Value.OnSameDirBeam(x,y,fAn)) != null)
                    {
                        return node;
                    }
                    pcont = pcont.Next;
                } while (pcont != null);
            }
            return null;
        }




        /// <summary>
        /// Tests the segment (x1,y1)-(x2,y2) against the edges of every density region except
        /// region k. pDensityCorner[i, j] holds corner i of region j. Starting from corner 3, the
        /// edges are 3→0, 0→1, 1→2 and 2→3. A hit needs both ends within 0.01 of the edge's line
        /// (by PointToLine), a squared segment length below the edge's, and the GetRatio test at
        /// the segment midpoint to exceed -1e-05.
        /// </summary>
        public bool OverLapDensity(short k,
                            float x1,
                            float y1,
                            float x2,
                            float y2,
                            short oDensityNum,
                            TCoord[,] pDensityCorner,
                            bool bCanSameLen = false)
        {
            short i, j;
            float x, y;
            float xx, yy;
            float fSameAllowDist = 0;
            // Adding 0.0001 to the squared edge length lets a segment of the same length as the
            // edge pass the length test.
            if (bCanSameLen)
            {
                fSameAllowDist = 0.0001f;
            }
            j = 0;
            for (; j < oDensityNum; j++)
            {
                if (j != k)
                {
                    x = pDensityCorner[3, j].x;
                    y = pDensityCorner[3, j].y;
                    i = 0;
                    for (; i < 4; i++)
                    {
                        xx = pDensityCorner[i, j].x;
                        yy = pDensityCorner[i, j].y;
                        if (Math.Abs(TGsGlobal.WStates.GraphGroup.PointToLine(x1, y1, x, y, xx, yy)) < 0.01f
                            && Math.Abs(TGsGlobal.WStates.GraphGroup.PointToLine(x2, y2, x, y, xx, yy)) < 0.01f
                            && (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2)
                            < (x - xx) * (x - xx) + (y - yy) * (y - yy) + fSameAllowDist
                            && TGsGlobal.GetRatio(x,
                                                  y,
                                                  xx,
                                                  yy,
                                                  0.5f * (x1 + x2),
                                                  0.5f * (y1 + y2),
                                                  0.5f * (x1 + x2) + (y2 - y1),
                                                  0.5f * (y1 + y2) - (x2 - x1)) > -1e-05)
                             {
                            return true;
                        }
                        x = xx;
                        y = yy;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 格式化间距
        /// </summary>
        /// <param name="iLen"></param>
        public void OrderInterval(ref long iLen)
        {
            // tt is the last decimal digit. 9 and 4 round up and 1 and 6 round down, which snaps
            // lengths toward multiples of 5. Examples: 1249→1250, 1241→1240, 1254→1255, 1256→1255.
            // Other digits, and negative values (whose remainder is negative), stay unchanged.
            long tt = iLen - iLen / 10 * 10;
            if (tt == 9)
            {
                iLen = iLen + 1;
                return;
            }
            if (tt == 1)
            {
                iLen = iLen - 1;
                return;
            }
            if (tt == 4)
            {
                iLen = iLen + 1;
                return;
            }
            if (tt == 6)
            {
                iLen = iLen - 1;
            }
        }


        /// <summary>
        /// 如果距其他坐标太近，则不插入
        /// </summary>
        public void InsertXY(float x,
                             ref short numxy,
                             float[] XY,
                             sbyte[] chFlags = null,
                             sbyte chFlag = 1,
                             float fErr = 0.01f)// 默认 chFlag = 1
        {
            // XY holds at most 200 entries; at that count a new value is dropped without notice.
            // The array needs room for 200 elements.
            if (numxy == 200)
            {
                return;
            }
            short i;
            bool found = false;
            i = 0;
            // A value within fErr of any stored value counts as a duplicate and is not inserted,
            // which keeps XY free of near-equal entries.
            for (; i < numxy; i++)
            {
                if (Math.Abs(XY[i] - x) < fErr)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                // The insertion slot is the first entry greater than x, or the end of the list, so
                // XY stays sorted in ascending order. Example: XY {0, 1.5, 3} with x = 2 gives num
                // 2, and the result is {0, 1.5, 2, 3}.
                short num = numxy;
                i = 0;
                for (; i < numxy; i++)
                {
                    if (x < XY[i])
                    {
                        num = i;
                        break;
                    }
                }
                // Entries from num upward are shifted one slot right, working from the top down so
                // that none is overwritten. chFlags is shifted in step so that each flag stays
                // paired with its coordinate.
                i = numxy;
                for (; i > num; i--)
                {
                    XY[i] = XY[i - 1];
                    if (chFlags != null)
                    {
                        chFlags[i] = chFlags[i - 1];
                    }
                }
                //插入num
                XY[num] = x;
                if (chFlags != null)
                {
                    chFlags[num] = chFlag;
                }
                numxy += 1;
            }
        }



        /// <summary>
        /// Calls FormAllInterval on every column wall, then marks the project as modified. The flag
        /// is set only when at least one wall exists, and the method always returns true.
        /// </summary>
        public bool FormAllColWallMark()
        {
            TLinkedListNode<TColumnWall> node1;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                node1 = ColWallHead.First;
                do
                {
                    node1.Value.FormAllInterval();
                    node1 = node1.Next;
                } while (node1 != null);
                TGsGlobal.WStates.Prj.ModWD = true;
            }
            return true;
        }

        /// <summary>
        /// 标注连梁实际梁长，不参与计算
        /// </summary>
        public void MarkLLBeam()
        {
            // Returns without work when the continuous-beam list is missing or empty.
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> pcont;
                TLinkedListNode<TWBeam> pbeam;
                string szBeamLen;
                sbyte chBeamLenType;
                long iLen;
                string InTerval = "剪力墙柱钢筋尺寸";
                bool left;
                float LMidPoint1x;
                float LMidPoint1y;
                float LMidPoint2x;
                float LMidPoint2y;
                float LMarky;
                float LMarkx;
                float RMarky;
                float RMarkx;
                float RDimy;
                float RDimx;
                float LDimy;
                float LDimx;
                float lmidys;
                float lmidxs;
                float lmidx;
                float lmidy;
                float[] ksixy = new float[2];
                pcont = ContBeamHead.First;
                do
                {
                    if (pcont.Value.BeamHead != null && pcont.Value.BeamHead.First != null)
                    {
                        pbeam = pcont.Value.BeamHead.First;
                        do
                        {
                            // A beam is marked only when it has a side chosen (1 means left), a GB
                            // continuous beam of beam type 1, and a first line whose type is not
                            // 3.
                            if (pbeam.Value.m_chMarkLeftRight != 0 &&
                                pbeam.Value.GBBeam != null &&
                                pbeam.Value.GBBeam.GBContBeam != null &&
                                pbeam.Value.GBBeam.GBContBeam.m_chBeamType == 1 &&
                                pbeam.Value.LineHead != null &&
                                pbeam.Value.LineHead.First != null &&
                                pbeam.Value.LineHead.First.Value.GetLineType() != 3)
                            {
                                // The axis runs between the midpoints of the two inner-point
                                // pairs; the angle of that line sets the rotation used below.
                                LMidPoint1x = 0.5f * (pbeam.Value.innerpoint1[0].x + pbeam.Value.innerpoint2[0].x);
                                LMidPoint1y = 0.5f * (pbeam.Value.innerpoint1[0].y + pbeam.Value.innerpoint2[0].y);
                                LMidPoint2x = 0.5f * (pbeam.Value.innerpoint1[1].x + pbeam.Value.innerpoint2[1].x);
                                LMidPoint2y = 0.5f * (pbeam.Value.innerpoint1[1].y + pbeam.Value.innerpoint2[1].y);
                                float an = TGsGlobal.GetAngle(LMidPoint1x,
                                                              LMidPoint1y,
                                                              LMidPoint2x,
                                                              LMidPoint2y);
                                if (pbeam.Value.m_chMarkLeftRight == 1)
                                {
                                    left = true;
                                }
                                else
                                {
                                    left = false;
                                }
                                // In the local frame the beam faces lie at plus or minus half the
                                // width, and the dimension line sits at m_fMarkDist. The side flag
                                // chooses which face the extension lines start from.
                                float pnum = 0.5f * pbeam.Value.GetWidth();
                                lmidys = -pnum;
                                lmidxs = pnum;
                                if (left)
                                {
                                    lmidx = lmidxs;

                                    lmidy = pbeam.Value.m_fMarkDist;
                                    LDimx = lmidy + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                                else
                                {
                                    lmidx = lmidys;

                                    lmidy = pbeam.Value.m_fMarkDist;
                                    LDimx = lmidy - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                                // A local point (s, t) maps to the world point (P1x + s·cos −
                                // t·sin, P1y + s·sin + t·cos). LDimy and RDimy receive x
                                // coordinates and LDimx and RDimx receive y coordinates, so the
                                // names are crossed.
                                float cosan = (float)Math.Cos(an * 3.1415925f / 180);
                                float sinan = (float)Math.Sin(an * 3.1415925f / 180);
                                ksixy[0] = 0;
                                ksixy[1] = pbeam.Value.GetLength();
                                LMarkx = ksixy[0] * cosan - lmidx * sinan + LMidPoint1x;
                                LMarky = ksixy[0] * sinan + lmidx * cosan + LMidPoint1y;
                                LDimy = ksixy[0] * cosan - lmidy * sinan + LMidPoint1x;
                                LDimx = ksixy[0] * sinan + lmidy * cosan + LMidPoint1y;

                                RMarkx = ksixy[1] * cosan - lmidx * sinan + LMidPoint1x;
                                RMarky = ksixy[1] * sinan + lmidx * cosan + LMidPoint1y;
                                RDimy = ksixy[1] * cosan - lmidy * sinan + LMidPoint1x;
                                RDimx = ksixy[1] * sinan + lmidy * cosan + LMidPoint1y;

                                // The beam length is scaled by 1000, rounded half up and snapped.
                                // Example: a length of 2.349 gives 2349, which becomes 2350.
                                iLen = (long)((ksixy[1] - ksixy[0]) * 1000 + 0.5f);
                                OrderInterval(ref iLen);
                                szBeamLen = iLen.ToString();
                                chBeamLenType = 0;
                                // The rounded length is drawn as a dimension spanning the whole
                                // beam, with edgeaxis 0 and the layer named in InTerval; the text
                                // sits at the midpoint of the dimension line.
                                if (TGsGlobal.WStates.GraphGroup.FormLineInterval(LDimy,
                                                                                  LDimx,
                                                                                  RDimy,
                                                                                  RDimx,
                                                                                  LMarkx,
                                                                                  LMarky,
                                                                                  RMarkx,
                                                                                  RMarky,
                                                                                  0.5f * (LDimy + RDimy),
                                                                                  0.5f * (LDimx + RDimx),
                                                                                  chBeamLenType,
                                                                                  szBeamLen,
                                                                                  InTerval,
                                                                                  false) == null)
                                {
                                    // A failed creation stops the whole method, so the remaining
                                    // beams in every list are left unmarked.
                                    return;
                                }
                            }
                            pbeam = pbeam.Next;
                        } while (pbeam != null);
                    }
                    pcont = pcont.Next;

                } while(pcont != null);
            }
        }

        /// <summary>
        /// Builds one dimension graphic from its data. (x1,y1)-(x2,y2) is the dimension line, the
        /// four fLine values are the ends of the extension lines, and (x3, y3) is the text
        /// position. The graphic is appended to this instance's GraphHead and returned; bShow does
        /// not reach the object.
        /// </summary>
        public TWLineInterval FormLineInterval(float x1,
                                               float y1,
                                               float x2,
                                               float y2,
                                               float fLineX1,
                                               float fLineY1,
                                               float fLineX2,
                                               float fLineY2,
                                               float x3,
                                               float y3,
                                               sbyte edgeaxis,
                                               string interval,
                                               string szGraphLayerName = null,
                                               bool bPicked = false,
                                               bool bShow = false)
        {
            TWLineInterval pa = new TWLineInterval();
            if (pa == null)
            {
                return null;
            }
            pa.interval = interval;
            pa.x1 = x1;
            pa.y1 = y1;
            pa.x2 = x2;
            pa.y2 = y2;
            pa.edgeaxis = edgeaxis;
            pa.charpos.x = x3;
            pa.charpos.y = y3;

            pa.m_fLineX1 = fLineX1; 
            pa.m_fLineY1 = fLineY1; 
            pa.m_fLineX2 = fLineX2; 
            pa.m_fLineY2 = fLineY2; 

            pa.picked = bPicked;
            pa.m_szGraphLayerName = szGraphLayerName;

            
            // Callers in this file call this on TGsGlobal.WStates.GraphGroup, so their intervals
            // go into that group's list.
            GraphHead.AddLast(pa);
            return pa;
        }

        /// <summary>
        /// Draws a chain of dimensions between the sorted axis positions XY[0..numxy-1], in a frame
        /// whose origin is (x0, y0) and whose angle is angl in degrees. The left face lies at
        /// +fLeftB and the right face at -fRightB. It returns false as soon as an interval cannot
        /// be created.
        /// </summary>
        public bool FormFirstSecondInter(float x0,
                                         float y0,
                                         float fLeftB,
                                         float fRightB,
                                         short numxy,
                                         float[] XY,
                                         float angl,
                                         float fLeftL,
                                         float fRightL,
                                         float fMarkRatio,
                                         TColumnWall pColWall = null,
                                         sbyte[] chFlags = null, // 默认参数:chFlags:^char := NULL

                                         bool bMoveWallMark = false,// 下移剪力墙柱标注，为引线标注让位
                                         bool bMarkColumn = false)// 当墙长小于250时，标注位置增大
        {
            // With fewer than two positions there is no span to dimension, which counts as
            // success.
            if (numxy < 2)
            {
                return true;
            }
            TWLineInterval[] intv = new TWLineInterval[numxy - 1];
            // Side choice: left when fLeftL is under 0.1; otherwise right when fRightL is under
            // 0.1 or fRightL <= fLeftL; otherwise left. Example: fLeftL 2 and fRightL 1 give the
            // right side.
            bool bLeft = true;
            if (fLeftL < 0.1f)
            {
                bLeft = true;
            }
            else if (fRightL < 0.1f)
            {
                bLeft = false;
            }
            else if (fRightL <= fLeftL)
            {
                bLeft = false;
            }


            long iLen;
            string szdispstr;
            string szGraphLayerName;
            float mmtopp;
            // The offset is based on the colAs font value and doubles when bMarkColumn is set.
            if (bMarkColumn)
            {
                mmtopp = TGsGlobal.WStates.ShowFont.colAs * 2;
            }
            else
            {
                mmtopp = TGsGlobal.WStates.ShowFont.colAs + 0.001f;
            }
            // m_chFormWallSteelSize 1 sends the dimensions to the steel-size layer; any other
            // value uses the plain size layer.
            if (this.m_chFormWallSteelSize == 1)
            {
                szGraphLayerName = "剪力墙柱钢筋尺寸";
            }
            else
            {
                szGraphLayerName = "剪力墙柱尺寸";
            }
            sbyte chBeamLenType = 1;



            sbyte chLineType = 0;

            float dimarklen;
            float lx1;
            float ly1;
            float lx2 = 0;
            float ly2 = 0;
            float rx1;
            float ry1;
            float rx2;
            float ry2;
            float lmidx;
            float lmidy;
            float lmidxs;
            float lmidys;
            float rmidx;
            float rmidy;
            if (numxy > 1)
            {
                // Narrow case: the dimension line sits (mmtopp+0.0035)·proportion outside the
                // face; otherwise the fixed distance is 0.013·proportion.
                if (numxy == 2 || chBeamLenType == 1)//此时两边水平开间和净距太窄，特殊处理
                {
                    dimarklen = (mmtopp + 0.0035f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                else
                {
                    dimarklen = 0.013f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                // Moving the wall mark pushes the dimension line further out by
                // (mmtopp+0.002)·proportion, which leaves room for leader marks.
                if (bMoveWallMark)
                {
                    dimarklen += (mmtopp + 0.002f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }


                lmidy = -fRightB;
                lmidx = fLeftB;//左侧

                // lmidxs is the face offset where extension lines start, and lmidx is the outer
                // offset. lmidys holds the dimension line, pulled back toward the face by 0.002 or
                // 0.007·proportion. Example, left side: fLeftB 0.1 and dimarklen 0.5 give lmidxs
                // 0.1, lmidx 0.6 and lmidys 0.6−0.002·proportion.
                if (bLeft)
                {
                    lmidxs = lmidx;

                    lmidx += dimarklen;
                    if (numxy == 2 || chBeamLenType == 1)//此时两边水平开间和净距太窄，特殊处理
                    {
                        lmidys = lmidx - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                    else
                    {
                        lmidys = lmidx - 0.007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }

                }
                else
                {
                    lmidxs = lmidy;

                    lmidx = lmidy - dimarklen;
                    if (numxy == 2 || chBeamLenType == 1)//此时两边水平开间和净距太窄，特殊处理
                    {
                        lmidys = lmidx + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                    else
                    {
                        lmidys = lmidx + 0.007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                }
                // Degrees are converted to radians with the constant 3.1415925.
                float cosan = (float)Math.Cos(angl * 3.1415925f / 180);
                float sinan = (float)Math.Sin(angl * 3.1415925f / 180);



                // The same rotation as in MarkLLBeam: l-points lie on the face at lmidxs, and
                // r-points lie on the dimension line at lmidys.
                rmidx = XY[0] * cosan - lmidx * sinan + x0;
                rmidy = XY[0] * sinan + lmidx * cosan + y0;
                lx1 = XY[0] * cosan - lmidxs * sinan + x0;
                ly1 = XY[0] * sinan + lmidxs * cosan + y0;
                rx1 = XY[0] * cosan - lmidys * sinan + x0;
                ry1 = XY[0] * sinan + lmidys * cosan + y0;
                short i = 1;
                for (; i < numxy; i++)
                {
                    lx2 = XY[i] * cosan - lmidxs * sinan + x0;
                    ly2 = XY[i] * sinan + lmidxs * cosan + y0;
                    rmidx = XY[i] * cosan - lmidx * sinan + x0;
                    rmidy = XY[i] * sinan + lmidx * cosan + y0;
                    rx2 = XY[i] * cosan - lmidys * sinan + x0;
                    ry2 = XY[i] * sinan + lmidys * cosan + y0;
	                // With flags present, span i is skipped when both of its end flags are 5 or
	                // when the start flag is -100. With chFlags null every span is considered.
	                if (chFlags == null
		                  || (!(chFlags[i] == 5 && chFlags[i] == chFlags[i - 1])
			                  && chFlags[i - 1] != -100))
	                {
		                // A span is also skipped when the points a quarter and three quarters
		                // along its dimension segment both lie on pColWall.
		                if (pColWall == null
			                  || !(pColWall.OnGraph(0.75f * rx1 + 0.25f * rx2,
							                        0.75f * ry1 + 0.25f * ry2)
			                       && pColWall.OnGraph(0.25f * rx1 + 0.75f * rx2,
							                           0.25f * ry1 + 0.75f * ry2)))
		                {
			                // The span is scaled by 1000 / fMarkRatio and rounded half up before
			                // snapping. Example: positions 0 and 0.249 with a ratio of 1 give 249,
			                // which becomes 250.
			                iLen = (long)((XY[i] - XY[i - 1]) * 1000 / fMarkRatio + 0.5f);
			                OrderInterval(ref iLen);
			                szdispstr = iLen.ToString();
			                if ((intv[i - 1] = TGsGlobal.WStates.GraphGroup.FormLineInterval(rx1,
					                ry1,
					                rx2,
					                ry2,
					                lx1,
					                ly1,
					                lx2,
					                ly2,
					                0.5f * (rx1 + rx2),
					                0.5f * (ry1 + ry2),
					                chLineType,
					                szdispstr,
					                szGraphLayerName,
					                false)) == null)
			                {
				                // On failure the intervals created earlier stay in the global
				                // graph list; only the local array is dropped.
				                intv = null;
				                return false;
			                }
		                }
		                else
		                {
			                intv[i - 1] = null;
		                }
	                }
	                else
	                {
		                intv[i - 1] = null;
	                }
                    // The end points become the start of the next span, even when this span was
                    // skipped, so the chain stays continuous.
                    lx1 = lx2;
                    ly1 = ly2;
                    rx1 = rx2;
                    ry1 = ry2;
                }
                float fSameAllowDist = 0.0001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                i = 0;
                for (; i < numxy - 1; i++)
                {
                    if (intv[i] != null)
                    {
                        // Text size is measured into charpos; charpos.l is then compared with the
                        // span length to detect labels wider than their span.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(intv[i].interval,
                                                                                 out intv[i].charpos.h,
                                                                                 out intv[i].charpos.l);
                    }
                }

                //调整后判断是否重合
                bool ttt = false;
                // Each label wider than its span is moved. The first span shifts back along the
                // axis by half the overflow if the next label also overflows. The last span shifts
                // forward if the previous label overflows. A middle label whose neighbours both
                // overflow is lifted by its height plus a small gap along (sin, −cos), and ttt
                // stops the next crowded middle label from being lifted as well. Example: a span
                // of 0.2 with a label of 0.3 shifts 0.05.
                i = 0;
                for (; i < numxy - 1; i++)
                {
                    if (intv[i] != null && intv[i].charpos.l > (float)(Math.Abs(XY[i + 1] - XY[i])))
                    {
                        if (i == 0)
                        {
                            if (numxy > 2
                                && intv[i + 1] != null
                                && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                            }
                        }
                        else if (i == numxy - 2)
                        {
                            if (numxy > 2
                                && intv[i - 1] != null
                                && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1])))
                            {
                                intv[i].charpos.x += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                            }
                        }
                        else
                        {
                            if (!ttt
                                && intv[i - 1] != null
                                && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1]))
                                && intv[i + 1] != null
                                && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x += (intv[i].charpos.h + fSameAllowDist) * sinan;
                                intv[i].charpos.y -= (intv[i].charpos.h + fSameAllowDist) * cosan;
                                ttt = true;
                            }
                            else if (!ttt
                                     && intv[i - 1] != null
                                     && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1])))
                            {
                                intv[i].charpos.x += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                                ttt = false;
                            }
                            else if (intv[i + 1] != null
                                     && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                                ttt = false;
                            }
                            else
                            {
                                ttt = false;
                            }
                        }
                    }
                }

                //后挪一层尺寸
	            if (numxy > 2 && chBeamLenType != 1)
	            {
		            // The overall dimension runs from XY[0] to XY[numxy-1], 0.002·proportion
		            // inside the outer offset lmidx, in a row apart from the span chain.
		            if (bLeft)
		            {
			            lmidys = lmidx - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
		            }
		            else
		            {
			            lmidys = lmidx + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
		            }
		            ry1 = XY[0] * sinan + lmidys * cosan + y0;
		            ry2 = XY[numxy - 1] * sinan + lmidys * cosan + y0;
		            rx1 = XY[0] * cosan - lmidys * sinan + x0;
		            rx2 = XY[numxy - 1] * cosan - lmidys * sinan + x0;

		            // The total length is divided by fMarkRatio before the ×1000 scaling, then
		            // rounded and snapped the same way as each span.
		            iLen = (long)((XY[numxy - 1] - XY[0]) / fMarkRatio * 1000 + 0.5f);
		            OrderInterval(ref iLen);
		            szdispstr = iLen.ToString();
		            if (TGsGlobal.WStates.GraphGroup.FormLineInterval(rx1,
				            ry1,
				            rx2,
				            ry2,
				            lx2,
				            ly2,
				            lx1,
				            ly1,
				            0.5f * (rx1 + rx2),
				            0.5f * (ry1 + ry2),
				            chLineType,
				            szdispstr,
				            szGraphLayerName,
				            false) == null)
		            {
			            intv = null;
			            return false;
		            }
	            }

            }
            // Success; each interval already belongs to the graph list, so only the local array is
            // released.
            intv = null;
            return true;

        }

        /// <summary>
        /// 形成预制构件尺寸
        /// </summary>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <param name="bLeft"></param>
        /// <param name="fLeftB"></param>
        /// <param name="fRightB"></param>
        /// <param name="ll"></param>
        /// <param name="numxy"></param>
        /// <param name="XY"></param>
        /// <param name="angl"></param>
        /// <param name="bPicked"></param>
        /// <returns></returns>

        public bool FormPrecastInter(float x0,
                              float y0,
                              bool bLeft,
                              float fLeftB,
                              float fRightB,
                              float ll,
                              short numxy,
                              float[] XY,
                              float angl,
                              bool bPicked = false)
        {
            // With fewer than two positions there is nothing to dimension, which counts as
            // success.
            if (numxy < 2)
            {
                return true;
            }
            // The precast dimensions use a fixed ratio of 1, so XY distances ×1000 give the label
            // value directly.
            float fMarkRatio = 1f;
            TWLineInterval[] intv = new TWLineInterval[numxy - 1];
            float mmtopp = TGsGlobal.WStates.ShowFont.colAs;
            long iLen;
            string szGraphLayerName = "预制构件尺寸";
            string szdispstr;
            sbyte chLineType = 0;

            float lx1;
            float ly1;
            float lx2;
            float ly2;
            float rx1;
            float ry1;
            float rx2;
            float ry2;
            float lmidx;
            float lmidy;
            float lmidxs;
            float lmidys;
            float rmidx;
            float rmidy;
            if (numxy > 1)
            {

                lmidy = -fRightB;
                lmidx = fLeftB;//左侧

                // The caller picks the side, and ll is the distance from the face to the outer
                // offset. The dimension line sits 0.002·proportion back toward the face.
                if (bLeft)
                {
                    lmidxs = lmidx;
                    lmidx += ll;
                    lmidys = lmidx - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                else
                {
                    lmidxs = lmidy;
                    lmidx = lmidy - ll;
                    lmidys = lmidx + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }



                // Degrees are converted to radians; the rotation below maps each local (s, t) to
                // world coordinates around (x0, y0).
                float cosan = (float)Math.Cos(angl * 3.1415925f / 180);
                float sinan = (float)Math.Sin(angl * 3.1415925f / 180);



                rmidx = XY[0] * cosan - lmidx * sinan + x0;
                rmidy = XY[0] * sinan + lmidx * cosan + y0;
                lx1 = XY[0] * cosan - lmidxs * sinan + x0;
                ly1 = XY[0] * sinan + lmidxs * cosan + y0;
                rx1 = XY[0] * cosan - lmidys * sinan + x0;
                ry1 = XY[0] * sinan + lmidys * cosan + y0;
                short i = 1;
                for (; i < numxy; i++)
                {
                    lx2 = XY[i] * cosan - lmidxs * sinan + x0;
                    ly2 = XY[i] * sinan + lmidxs * cosan + y0;
                    rmidx = XY[i] * cosan - lmidx * sinan + x0;
                    rmidy = XY[i] * sinan + lmidx * cosan + y0;
                    rx2 = XY[i] * cosan - lmidys * sinan + x0;
                    ry2 = XY[i] * sinan + lmidys * cosan + y0;

                    // Every span gets an interval here, with no skip rule. Each length is scaled
                    // by 1000, rounded half up and snapped.
                    iLen = (long)((XY[i] - XY[i - 1]) * 1000 / fMarkRatio + 0.5f);
                    OrderInterval(ref iLen);
                    szdispstr = iLen.ToString();
                    if ((intv[i - 1] = TGsGlobal.WStates.GraphGroup.FormLineInterval(rx1,
                                                                                     ry1,
                                                                                     rx2,
                                                                                     ry2,
                                                                                     lx1,
                                                                                     ly1,
                                                                                     lx2,
                                                                                     ly2,
                                                                                     0.5f * (rx1 + rx2),
                                                                                     0.5f * (ry1 + ry2),
                                                                                     chLineType,
                                                                                     szdispstr,
                                                                                     szGraphLayerName,
                                                                                     false)) == null)
                    {
                        // Returning false leaves the intervals created so far in the global graph
                        // list.
                        intv = null;
                        return false;
                    }
                    lx1 = lx2;
                    ly1 = ly2;
                    rx1 = rx2;
                    ry1 = ry2;
                    // The picked state is set after creation, because FormLineInterval is always
                    // called with picked false.
                    intv[i - 1].picked = bPicked;
                }
                // The gap added when a label is lifted off its dimension line, scaled by the
                // canvas proportion.
                float fSameAllowDist = 0.0001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                i = 0;
                for (; i < numxy - 1; i++)
                {
                    if (intv[i] != null)
                    {
                        // Text size is measured into charpos.h and charpos.l; l is compared with
                        // each span to find labels that do not fit.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(intv[i].interval,
                                                                                 out intv[i].charpos.h,
                                                                                 out intv[i].charpos.l);
                    }
                }

                //调整后判断是否重合
                bool ttt = false;
                i = 0;
                // Same crowding rules as in FormFirstSecondInter, except that the first and last
                // spans are lifted perpendicular by the text height plus the gap instead of being
                // shifted along the axis.
                for (; i < numxy - 1; i++)
                {
                    if (intv[i] != null && intv[i].charpos.l > (float)(Math.Abs(XY[i + 1] - XY[i])))
                    {
                        if (i == 0)
                        {
                            if (numxy > 2
                                && intv[i + 1] != null
                                && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x += (intv[i].charpos.h + fSameAllowDist) * sinan;
                                intv[i].charpos.y -= (intv[i].charpos.h + fSameAllowDist) * cosan;
                            }
                        }
                        else if (i == numxy - 2)
                        {
                            if (numxy > 2
                                && intv[i - 1] != null
                                && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1])))
                            {
                                intv[i].charpos.x += (intv[i].charpos.h + fSameAllowDist) * sinan;
                                intv[i].charpos.y -= (intv[i].charpos.h + fSameAllowDist) * cosan;
                            }
                        }
                        else
                        {
                            if (!ttt
                                && intv[i - 1] != null
                                && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1]))
                                && intv[i + 1] != null
                                && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x += (intv[i].charpos.h + fSameAllowDist) * sinan;
                                intv[i].charpos.y -= (intv[i].charpos.h + fSameAllowDist) * cosan;
                                ttt = true;
                            }
                            else if (!ttt
                                     && intv[i - 1] != null
                                     && intv[i - 1].charpos.l > (float)(Math.Abs(XY[i] - XY[i - 1])))
                            {
                                intv[i].charpos.x += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y += 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                                ttt = false;
                            }
                            else if (intv[i + 1] != null
                                     && intv[i + 1].charpos.l > (float)(Math.Abs(XY[i + 2] - XY[i + 1])))
                            {
                                intv[i].charpos.x -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * cosan;
                                intv[i].charpos.y -= 0.5f * (intv[i].charpos.l - (XY[i + 1] - XY[i])) * sinan;
                                ttt = false;
                            }
                            else
                            {
                                ttt = false;
                            }
                        }
                    }
                }
            }
            // Success; the created intervals stay in the global graph list.
            intv = null;
            return true;
        }
    }
}

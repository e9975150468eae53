/*
 * Summarises a continuous beam's spans into nine summary cells, decides which per-span cells are
 * drawn, and writes the summary into element parameters. Most GetMost* methods count how often
 * each distinct value of one span cell slot occurs, keeping up to ten distinct values compared
 * with CompCell, and copy the most frequent one into a slot of Cell. GetConcentrate runs them in a
 * fixed order and GetBeamNum builds the span-count text. SetCellShow then hides span cells that
 * repeat the summary, BTThrough merges support and mid-span bars on short spans, and
 * FillShareParam formats the summary into text. Cell values are read by calling SizeToStates and
 * then reading TGsGlobal.WStates.Parameter, a shared area that each call overwrites, so every read
 * must come straight after the SizeToStates of its own cell.
 */
using System;
using System.Linq;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    /// <summary>
    /// Holds one continuous beam: its number cell, nine summary cells and the ordered list of spans
    /// (TGBBeam). Each span carries its own Cell array, and fixed slots of it are read throughout.
    /// Those slots are 0 (branch number), 1, 3 (section), 4 (an integer used as span length), 13,
    /// 21, 24, 27, 33, 39 to 41 and 47.
    /// </summary>
    public class TGBContBeam
    {
        public bool picked = false;
        /// <summary>
        /// Beam number cell. When it is null, IsMajor returns true and IsSecond and IsXL return
        /// false, and Write puts the -1 marker in its place.
        /// </summary>
        public TCell number = null;
        /// <summary>
        /// Summary slots, named after the methods that fill them: 0 span-count text, 1 section, 2
        /// to 4 stirrup parts, 5 mid-span top bar, 6 waist bar, 7 height, 8 common bottom bar.
        /// Write persists only slots 0 to 7.
        /// </summary>
        public TCell[] Cell = null;
        /// <summary>
        /// Spans in order along the beam. GetGBBeamOrder numbers them from 1 in this order, and the
        /// neighbour rules in SetCellShow and BTThrough walk Previous and Next over it.
        /// </summary>
        public TLinkedList<TGBBeam> GBBeamHead = null;
        public int m_iGLDELementID;
        public int m_iGLDELementIDForMirror;

        /// <summary>
        /// Written first by Write and read first by Read. The value 1 turns on special handling in
        /// SetCellShow and BTThrough, and it makes IsLittleBeam false.
        /// </summary>
        public sbyte m_chBeamType = 0;
        public float m_fShowUpLeftX = 0;
        public float m_fShowUpLeftY = 0;	//当m_iGLDELementID大于0时,建筑布置图的坐标
        public float m_fShowDownRightX = 0;
        public float m_fShowDownRightY = 0;
        public short m_oTempFlag = 0;

        /// <summary>
        /// Allocates the nine summary slots and an empty span list. Read appends to this list
        /// without clearing it, so Read expects a fresh instance.
        /// </summary>
        public TGBContBeam()
        {
            Cell = new TCell[9];

            GBBeamHead = new TLinkedList<TGBBeam>();
        }

        /// <summary>
        /// Drops the summary cells and empties the span list when the object is collected.
        /// </summary>
        ~TGBContBeam()
        {
            Cell = null;
            if (GBBeamHead != null)
            {
                GBBeamHead.Clear();
                GBBeamHead = null;
            }
        }

        /// <summary>
        /// Stream layout: the sbyte type, then the number cell or -1, then Cell[0] to Cell[7] each
        /// as a cell or -1, then a one-byte span count, then each span. Cell[8] is left out, so
        /// after a read it exists only once GetMostBeamBottom runs again.
        /// </summary>
        public void Write(BinaryWriter stream)
        {
            stream.Write(m_chBeamType);

            // The same -1 byte stands in for a missing number cell and for every missing summary
            // slot, so the nine positions keep a fixed order in the stream.
            sbyte chNoCell = -1;

            if (number != null)
            {
                number.Write(stream);
            }
            else
            {
                stream.Write(chNoCell);
            }

            for (short i = 0; i < 8; i++)
            {
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(chNoCell);
                }
            }

            // The count is cast to one unsigned byte, and Read takes it back as a signed byte. The
            // layout therefore round-trips span counts from 0 to 127.
            byte length = 0;
            if (GBBeamHead != null)
            {
                length = (byte)GBBeamHead.Count;
            }

            stream.Write(length);
            if (GBBeamHead != null)
            {
                foreach (var beam in GBBeamHead)
                {
                    beam.Write(stream);
                }
            }

        }

        /// <summary>
        /// Mirrors Write in the same order: type, number cell, eight summary cells, signed span
        /// count, spans. Returns false as soon as any cell or span fails. Everything read up to
        /// that point stays on the object, including spans already appended.
        /// </summary>
        public bool Read(BinaryReader stream)
        {
            m_chBeamType = stream.ReadSByte();

            TCell pPP = null;

            // ReadACell sets pPP through ref. The same variable is reused for each slot, so each
            // assignment below takes only the value just read.
            if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref pPP))
            {
                return false;
            }
            this.number = pPP;

            short i = 0;
            for (i = 0; i < 8; i++)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref pPP))
                {
                    return false;
                }
                Cell[i] = pPP;
            }

            // A count of zero or a negative count reads no spans and leaves GBBeamHead as it was.
            sbyte length = stream.ReadSByte();
            for (i = 0; i < length; i++)
            {
                TGBBeam pBeam = new TGBBeam();

                if (!pBeam.Read(stream))
                {
                    return false;
                }

                GBBeamHead.AddLast(pBeam);

            }

            return true;
        }

        /// <summary>
        /// Returns the 1-based position of pGBBeam in GBBeamHead, matched by reference; for
        /// example, the third span gives num = 3. When the span is absent or the list is null, num
        /// is 0 and the result is false.
        /// </summary>
        public bool GetGBBeamOrder(TGBBeam pGBBeam, ref short num)
        {
            short pp = 0;

            if (GBBeamHead != null)
            {
                foreach (TGBBeam pTemp in GBBeamHead)
                {
                    pp++;

                    if (pGBBeam == pTemp)
                    {
                        num = pp;
                        return true;
                    }
                }
            }

            num = 0;

            return false;
        }

        /// <summary>
        /// Inverse of GetGBBeamOrder: num 1 gives the first span. Zero, negative and past-the-end
        /// values all return null.
        /// </summary>
        public TGBBeam GetGBBeamForOrder(short num)
        {
            short pp = 0;

            if (GBBeamHead != null)
            {

                foreach (TGBBeam pTemp in GBBeamHead)
                {
                    pp++;
                    if (pp == num)
                    {
                        return pTemp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Points each span's GBContBeam back at temp1. CheckThroughDiamSameAsAbut finds its
        /// TContBeam by comparing that field with this object, so the link must be set before that
        /// search can succeed.
        /// </summary>
        public void SetGBContBeam(TGBContBeam temp1)
        {
            if (GBBeamHead != null)
            {
                foreach (TGBBeam pGBBeam in GBBeamHead)
                {
                    pGBBeam.GBContBeam = temp1;
                }
            }
        }

        // 是否主梁
        public bool IsMajor()
        {
            // A beam without a number cell counts as major.
            if (number == null)
            {
                return true;
            }

            // Three number types count as major. Any other type counts as not major, including the
            // three that IsSecond accepts.
            switch (number.GetCellType())
            {
                case TCellTypes.ect_TGJLNumber:
                case TCellTypes.ect_TGLNumber:
                case TCellTypes.ect_TKLNumber:
                    return true;
                default:
                    break;
            }
            return false;
        }
        //是否次梁
        public bool IsSecond()
        {
            // A beam without a number cell is never secondary.
            if (number == null)
            {
                return false;
            }

            switch (number.GetCellType())
            {
                case TCellTypes.ect_TLNumber:
                case TCellTypes.ect_TKLNumber2:
                case TCellTypes.ect_TLNumber2:
                    return true;
                default:
                    break;
            }
            return false;
        }

        //是否悬臂
        public bool IsXL()
        {
            // True only when all of these hold: Cell[0] holds the text built by GetBeamNum, the
            // number is one of the three major types, that text contains A, and the beam has
            // exactly one span. For example, a single P-marked span gives "(A)" and so true.
            // GetBeamNum must have run first.
            bool isXL = false;

            if (Cell[0] != null)
            {
                if (Cell[0].GetCellType() == TCellTypes.ect_TMyString)
                {
                    if (number == null)
                    {
                        return false;
                    }

                    switch (number.GetCellType())
                    {
                        case TCellTypes.ect_TGJLNumber:
                        case TCellTypes.ect_TGLNumber:
                        case TCellTypes.ect_TKLNumber:
                            // SizeToStates loads the text into Parameter.MyString, which the next
                            // check reads.
                            Cell[0].SizeToStates();

                            if (TGsGlobal.WStates.Parameter.MyString.str.Contains("A") && GBBeamHead.Count == 1)
                            {
                                isXL = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return isXL;
        }

        /// <summary>
        /// Builds Cell[0] as "(" + count of spans not P-marked + a letter + ")". One P-marked span
        /// adds A, two add B, and more add no letter. Four spans with one P-marked give "(3A)"; two
        /// spans, both P-marked, give "(B)". With no spans Cell[0] ends null. Returns true on every
        /// path.
        /// </summary>
        public bool GetBeamNum()
        {
            short beam_num = 0;
            short connectBeamNum = 0;//两悬挑梁的根部连着的梁的数目

            // Walks the spans once. It counts every span in beam_num, and counts in connectBeamNum
            // the spans whose branch number contains an upper-case P.
            if(GBBeamHead != null & GBBeamHead.First != null)
            {
                TLinkedListNode<TGBBeam> pFirst = GBBeamHead.First;
                do
                {
                    beam_num += 1;

                    if (pFirst.Value.Cell[0] != null)
                    {
                        if (pFirst.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            pFirst.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                            {
                                connectBeamNum += 1;
                            }
                        }
                    }
                    pFirst = pFirst.Next;
                } while (pFirst != null);
            }
            // Clears the old text first, so an empty span list leaves no stale Cell[0].
            if (Cell[0] != null)
            {
                Cell[0] = null;
            }

            if (beam_num != 0)
            {
                String p = "(";
                // The digit is dropped when every span is P-marked, leaving only the letter.
                if (beam_num - connectBeamNum > 0)
                {
                    short z = (short)(beam_num - connectBeamNum);
                    p += z.ToString();
                }
                if (connectBeamNum == 1)
                {
                    p += "A";
                }
                else if (connectBeamNum == 2)
                {
                    p += "B";
                }
                p += ")";
                Cell[0] = new TMyString(p);
            }

            return true;

        }

        //取标高,已变
        public bool GetMostBeamHeigh()
        {
            // Picks the most frequent value of span slot 1 into Cell[7]. pCell holds up to ten
            // distinct candidates and hum holds their counts.
            TCell[] pCell = new TCell[10]; //材料表
            short[] hum = new short[10];
            TCell pCell2;
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
            // hum[0] starts at 1, but when no span is counted pCell[0] stays null, so Cell[7] ends
            // null.
            hum[0] = 1;
            short n = 1;

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // isConnectBeam stays true only if no span carries a branch number without an
                // upper-case P; spans with no branch cell do not clear it. When it stays true,
                // every span is counted. Otherwise the P-marked spans are skipped in the tally
                // below. The other tallies repeat this pre-pass.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与标高统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    // Slot n is fixed at 1 during the tally. n is reused afterwards as the loop
                    // index over the candidates.
                    if (!isSkip && B1Beam.Value.Cell[n] != null)
                    {
                        bool found = false;
                        // Linear search of the candidates so far, using CompCell. The first match
                        // adds one to that candidate's count.
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n], false))
                            {
                                found = true;
                                hum[k]++;
                                break;
                            }
                        } // for
                        // An eleventh distinct value is dropped without notice, while matches to
                        // the first ten keep counting.
                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n];
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            pCell2 = pCell[0];
            k = hum[0];
            // A strictly higher count replaces the pick. On an equal count, a later THeigh
            // candidate replaces the pick when its height is within 0.005 of slabheigh × 0.001.
            // For example, with slabheigh 120, values 0.000 and 0.120 on two spans each give
            // 0.120. Other ties keep the earlier value.
            for (n = 1; n < oCount; n++)
            {
                 if (k < hum[n])
                {
                    pCell2 = pCell[n];
                    k = hum[n];
                }
                else if (k == hum[n] && pCell[n] != null && pCell[n].GetCellType() == TCellTypes.ect_THeigh)
                {
                    // 最常见的是 -0.150 梁顶, 其次是 跟随板厚变化...
                    pCell[n].SizeToStates();
                    // Parameter.Heigh holds the candidate loaded by the SizeToStates just above.
                    if (Math.Abs(TGsGlobal.WStates.Parameter.Heigh.heigh - TGsGlobal.WStates.GraphGroup.slabheigh * 0.001) < 0.005)
                    {
                        pCell2 = pCell[n];
                        k = hum[n];
                    }
                }
            }

            if (Cell[7] != null)
            {
                Cell[7] = null;
            } // if
            // Duplicate fills Cell[7] through its out argument. A null pick leaves the slot null.
            if (pCell2 == null)
            {
                Cell[7] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(pCell2, out Cell[7]);
            } // if
            return true;
        }

        //取梁截面
        public bool GetMostBeamSect()
        {
            // Same tally as GetMostBeamHeigh, run on span slot 3 with the result in Cell[1]. hum2
            // keeps, for each candidate, the largest TInteger found in slot 4 of the spans counted
            // for it.
            TCell[] pCell = new TCell[10]; //材料表
            short[] hum = new short[10];
            TCell pCell2;
            short i;
            short k, maxNum;
            short oCount = 0;			//材料表中不同截面数
            short n = 3;//为查询梁表需要，把n变为3，这是梁的截面
            short aa;

            short[] hum2 = new short[10];//2.8.2做一处修改，找同样截面配筋量最大的截面
            for (i = 0; i < 10; i++)
            {
                hum2[i] = 0;
            }
            
            pCell[0] = null;
            hum[0] = 1;

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Same P-marked pre-pass as in GetMostBeamHeigh.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    if (!isSkip && B1Beam.Value.Cell[n] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n], false))
                            {
                                found = true;
                                hum[k]++;
                              
                                // 支持ZCB19G329-1图集截面有(9/12/5)的写法
                                if (B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                                {
                                    // Keeps the largest slot-4 integer for this candidate; for
                                    // example, spans of 3000 and then 4500 leave 4500.
                                    if (hum2[k] < ((TInteger)(B1Beam.Value.Cell[4])).i)
                                    {
                                        hum2[k] = ((TInteger)(B1Beam.Value.Cell[4])).i;
                                    }
                                }
                                break;
                            }
                        }

                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n];
                            hum[oCount] = 1;
                            // 支持ZCB19G329-1图集截面有(9/12/5)的写法
                            if (B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                            {
                                // A new candidate starts with its first span's slot-4 integer, or
                                // 0 when slot 4 is not a TInteger.
                                hum2[oCount] = ((TInteger)(B1Beam.Value.Cell[4])).i;
                            }
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            pCell2 = pCell[0];
            maxNum = hum[0];//2.8.4修改，找最多的截面时可以先找非箍筋加密区的截面，否则箍筋加密区的截面会先入选
            aa = hum2[0];
            // A strictly higher count wins. On an equal count, a later candidate wins when its
            // hum2 exceeds aa. For example, two sections on two spans each, with largest slot-4
            // values 4000 and 6000, give the second section.
            for (i = 1; i < oCount; i++)
            {
                if (maxNum < hum[i])
                {
                    pCell2 = pCell[i];
                    maxNum = hum[i];
                }
                else if (maxNum == hum[i] && aa < hum2[i])//找同样截面配筋量最大的截面
                {
                    // Reached only on an equal count. aa is not changed inside the loop, so every
                    // later tie is measured against the first candidate's hum2.
                    pCell2 = pCell[i];
                    maxNum = hum[i];
                }
            }
            if (Cell[1] != null)
            {
                Cell[1] = null;
            } // if
            // A beam with no counted span, or no slot 3 on any counted span, ends with Cell[1]
            // null.
            if (pCell2 == null)
            {
                Cell[1] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(pCell2, out Cell[1]);
            } // if
            return true;
        }

        //取梁籍筋材料,已变 未判断 TInteger TWSect3
        public bool GetMostBeamHoop()
        {
            // Tallies span slots 39, 40 and 41 as one triple: a span matches a candidate only when
            // all three agree under CompCell. The most frequent triple goes into Cell[2], Cell[3]
            // and Cell[4]; a null part leaves its slot null. GetConcentrate calls this method, not
            // the three single-slot variants below.
            TCell[] pCell = new TCell[10]; //材料表
            TCell[] pCell2 = new TCell[10];
            TCell[] pCell3 = new TCell[10];
            short[] hum = new short[10];
            TCell ppCell;
            TCell ppCell2;
            TCell ppCell3;
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
            pCell2[0] = null;
            pCell3[0] = null;
            hum[0] = 1;
            short n1 = 39;
            short n2 = 40;
            short n3 = 41;

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Same P-marked pre-pass as in GetMostBeamHeigh.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    // Only slot 39 decides whether a span is counted. Slots 40 and 41 may be null
                    // and are stored as such in the candidate.
                    if (!isSkip && B1Beam.Value.Cell[n1] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            // All three comparisons must pass. A span whose slot 39 matches but
                            // whose slot 40 differs becomes a new candidate, up to the limit of
                            // ten.
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n1], false) && TGsGlobal.WStates.GraphGroup.CompCell(pCell2[k], B1Beam.Value.Cell[n2], false) && TGsGlobal.WStates.GraphGroup.CompCell(pCell3[k], B1Beam.Value.Cell[n3], false))
                            {
                                found = true;
                                hum[k]++;
                                break;
                            }
                        } // for
                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n1];
                            pCell2[oCount] = B1Beam.Value.Cell[n2];
                            pCell3[oCount] = B1Beam.Value.Cell[n3];
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = pCell[0];
            ppCell2 = pCell2[0];
            ppCell3 = pCell3[0];
            k = hum[0];
            // Only a strictly higher count replaces the pick, so ties keep the triple met first
            // along the beam.
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                    ppCell2 = pCell2[i];
                    ppCell3 = pCell3[i];
                    k = hum[i];
                }
            }

            if (Cell[2] != null)
            {
                Cell[2] = null;
            } // if
            if (ppCell == null)
            {
                Cell[2] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[2]);
            } // if

            if (Cell[3] != null)
            {
                Cell[3] = null;
            } // if
            if (ppCell2 == null)
            {
                Cell[3] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell2, out Cell[3]);
            } // if

            if (Cell[4] != null)
            {
                Cell[4] = null;
            } // if
            if (ppCell3 == null)
            {
                Cell[4] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell3, out Cell[4]);
            } // if

            return true;
        }
        //取非加密区间距
        public bool GetMostBeamHoop1()
        {
            // Single-slot variant for span slot 39, writing Cell[2]. It overwrites whatever
            // GetMostBeamHoop left in that slot. Ties keep the earliest value.
            TCell[] pCell = new TCell[10]; //材料表
           
            short[] hum = new short[10];
            TCell ppCell;
           
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
           
            hum[0] = 1;
            short n1 = 39;
           
            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Same P-marked pre-pass and skip rule as in GetMostBeamHeigh.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    if (!isSkip && B1Beam.Value.Cell[n1] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n1], false))
                            {
                                found = true;
                                hum[k]++;
                               
                                break;
                            }
                        } // for
                        // As in the other tallies, values beyond the tenth distinct one are not
                        // added.
                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n1];
                           
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = pCell[0];
           
            k = hum[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                   
                    k = hum[i];
                }
            }

            if (Cell[2] != null)
            {
                Cell[2] = null;
            } // if
            // No counted span with slot 39 leaves Cell[2] null.
            if (ppCell == null)
            {
                Cell[2] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[2]);
            } // if
            return true;
        }
        //取加密区间距
        public bool GetMostBeamHoop2()
        {
            // Single-slot variant for span slot 40, writing Cell[3]. It overwrites whatever
            // GetMostBeamHoop left in that slot. Ties keep the earliest value.
            TCell[] pCell = new TCell[10]; //材料表
           
            short[] hum = new short[10];
            TCell ppCell;
            
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
          
            hum[0] = 1;
            short n2 = 40;
            

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    // Spans with no slot 40 do not take part and do not stop the tally.
                    if (!isSkip && B1Beam.Value.Cell[n2] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n2], false))
                            {
                                found = true;
                                hum[k]++;
                                
                                break;
                            }
                        } // for
                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n2];
                           
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = pCell[0];
           
            k = hum[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                   
                    k = hum[i];
                }
            }

            if (Cell[3] != null)
            {
                Cell[3] = null;
            } // if
            // No counted span with slot 40 leaves Cell[3] null.
            if (ppCell == null)
            {
                Cell[3] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[3]);
            } // if

            return true;
        }
        //取加密区肢数或其他
        public bool GetMostBeamHoop3()
        {
            // Single-slot variant for span slot 41, writing Cell[4]. It overwrites whatever
            // GetMostBeamHoop left in that slot. Ties keep the earliest value.
            TCell[] pCell = new TCell[10]; //材料表
         
            short[] hum = new short[10];
            TCell ppCell;
           
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
          
            hum[0] = 1;
            short n3 = 41;

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    // Spans with no slot 41 do not take part and do not stop the tally.
                    if (!isSkip && B1Beam.Value.Cell[n3] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n3], false))
                            {
                                found = true;
                                hum[k]++;
                            
                                break;
                            }
                        } // for
                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n3];
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = pCell[0];
            k = hum[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                    k = hum[i];
                }
            }

         

            if (Cell[4] != null)
            {
                Cell[4] = null;
            } // if
            // No counted span with slot 41 leaves Cell[4] null.
            if (ppCell == null)
            {
                Cell[4] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[4]);
            } // if
            return true;
        }

        //取梁跨中纵筋,已修改仅North
        public bool GetMostBeam45()
        {
            // Tallies span slot 33 into Cell[5], using the same slot-4 tie-break through hum2 as
            // GetMostBeamSect.
            TCell[] pCell = new TCell[10]; //材料表
            short[] hum = new short[10];
            short[] hum2 = new short[10];
            TCell ppCell;
            short k;
            int rtn;
            for (int i = 0; i < 10; i++)
            {
                hum2[i] = 0;
            } // for
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
            hum[0] = 1;
            short n = 33;
            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Unlike the other tallies, this pre-pass also ends the all-P check when a span
                // has no slot-0 cell. isConnectBeam stays true only when every span carries a
                // branch number containing P.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    else if (B1Beam.Value != null)
                    {
                        // A span with no branch cell at all also ends the all-P check here.
                        isConnectBeam = false;
                        break;
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    if (!isSkip && B1Beam.Value.Cell[n] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n], false))
                            {
                                found = true;
                                hum[k]++;
                               
                                // 支持ZCB19G329-1图集截面有(9/12/5)的写法
                                if (B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                                {
                                    if (hum2[k] < ((TInteger)(B1Beam.Value.Cell[4])).i)
                                    {
                                        hum2[k] = ((TInteger)(B1Beam.Value.Cell[4])).i;
                                    }
                                }

                                break;
                            }
                        }

                        if (found == false && oCount < 10) // 增加
                        {
                            pCell[oCount] = B1Beam.Value.Cell[n];
                            hum[oCount] = 1;
                            // 支持ZCB19G329-1图集截面有(9/12/5)的写法
                            if (B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                            {
                                hum2[oCount] = ((TInteger)(B1Beam.Value.Cell[4])).i;
                            }
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);

                // For a single span that passed the all-P check, the slot-33 tally is replaced by
                // one candidate: its slot 24, or its slot 27 when 24 is null. If both are null,
                // the slot-33 tally stands.
                if (isConnectBeam && GBBeamHead.Count == 1)
                {
                    if (GBBeamHead.First.Value.Cell[24] != null)
                    {
                        pCell[0] = GBBeamHead.First.Value.Cell[24];
                        hum[0] = 1;
                        oCount = 1;
                    }
                    else if (GBBeamHead.First.Value.Cell[27] != null)
                    {
                        pCell[0] = GBBeamHead.First.Value.Cell[27];
                        hum[0] = 1;
                        oCount = 1;
                    } // if 
                } // if 
            }
            ppCell = pCell[0];
            k = hum[0];
            // rtn holds hum2[0] for every tie comparison below. A later tie wins only when its
            // hum2 exceeds the first candidate's.
            rtn = hum2[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                    k = hum[i];
                }
                else if (k == hum[i] && rtn < hum2[i])
                {
                    ppCell = pCell[i];
                    k = hum[i];
                }
            }
            if (Cell[5] != null)
            {
                Cell[5] = null;
            } // if
            if (ppCell == null)
            {
                Cell[5] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[5]);
            } // if
            return true;
        }
        //取腰筋
        public bool GetMostBeamWaist()
        {
            // Tallies span slot 47 into Cell[6], with ties keeping the earliest value.
            TCell[] pCell = new TCell[10]; //材料表
            short[] hum = new short[10];
            TCell ppCell;
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            pCell[0] = null;
            hum[0] = 1;
            short n = 47;
            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Same P-marked pre-pass as in GetMostBeamHeigh.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    // Skipped P-marked spans do not count against the rule below.
                    if (!isSkip)
                    {
                        if (B1Beam.Value.Cell[n] != null)
                        {
                            bool found = false;
                            for (k = 0; k < oCount; k++)
                            {
                                if (TGsGlobal.WStates.GraphGroup.CompCell(pCell[k], B1Beam.Value.Cell[n], false))
                                {
                                    found = true;
                                    hum[k]++;
                                    break;
                                }
                            } // for
                            if (found == false && oCount < 10) // 增加
                            {
                                pCell[oCount] = B1Beam.Value.Cell[n];
                                hum[oCount] = 1;
                                oCount++;
                            } // if 
                        }
                        else // 跳出
                        {
                            // Any counted span without slot 47 clears Cell[6] and returns at once.
                            // A waist bar is therefore summarised only when every counted span has
                            // one.
                            if (Cell[6] != null)
                            {
                                Cell[6] = null;
                            }
                            return true;
                        }
                    }
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = pCell[0];
            k = hum[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = pCell[i];
                    k = hum[i];
                }
            }
            if (Cell[6] != null)
            {
                Cell[6] = null;
            } // if
            if (ppCell == null)
            {
                Cell[6] = null;
            }
            else
            {
                TGsGlobal.WStates.GraphGroup.Duplicate(ppCell, out Cell[6]);
            } // if
            return true;
        }
        //取梁底筋或跨中底筋
        public bool GetMostBeamBottom()
        {
            // Sets Cell[8] to a bottom bar shared by the spans' slot 13, trying three rules in
            // turn; later rules may overwrite an earlier result. The first rule compares against
            // Cell[5], so GetMostBeam45 must run first, as GetConcentrate arranges. Cell[8] is
            // cleared up front, so a beam that meets no rule ends with none.
            if (Cell[8] != null)
            {
                Cell[8] = null;
            }

            TLinkedListNode<TGBBeam> B1Beam;
            bool isConnectBeam = false;//是否为悬挑梁或者连接悬挑梁的梁段
            // A single-span beam whose branch number contains P skips the first rule. The second
            // rule then runs whatever the display option.
            if (GBBeamHead != null && GBBeamHead.First != null && GBBeamHead.Count == 1 && GBBeamHead.First.Value.Cell[0] != null && GBBeamHead.First.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
            {
                GBBeamHead.First.Value.Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                {
                    isConnectBeam = true;
                }
            }

            // 如果是悬挑梁，则悬挑段不参与统计
            if (!isConnectBeam)
            {
                if (GBBeamHead != null && GBBeamHead.First != null)
                {
                    bool isBranchBeam = false;//是否为悬挑梁或者连接悬挑梁的梁段
                    // If either end span is P-marked, the first rule is skipped.
                    if (GBBeamHead.First.Value.Cell[0] != null && GBBeamHead.First.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        GBBeamHead.First.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                        {
                            isBranchBeam = true;
                        }
                    }
                    if (GBBeamHead.Last.Value.Cell[0] != null && GBBeamHead.Last.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        GBBeamHead.Last.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                        {
                            isBranchBeam = true;
                        }
                    }

                    // First rule: Cell[5] must equal the first span's slot 24. Each adjacent pair
                    // must agree in slots 13 and 24 where both are present, and each span's own
                    // slots 24 and 27 must agree. When all hold, the first non-null slot 13 is
                    // copied and the method returns, so the later rules do not run.
                    if (!isBranchBeam)
                    {
                        // isBranchBeam is reused from here on as the all-agree flag.
                        isBranchBeam = true;
                        if (TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[5], GBBeamHead.First.Value.Cell[24], false))
                        {
                            B1Beam = GBBeamHead.First;
                            do
                            {
                                // The last span has no Next, so the pair checks stop before it.
                                // The check of slot 24 against slot 27 still covers the last span.
                                if (B1Beam != GBBeamHead.Last)
                                {
                                    if (B1Beam.Value.Cell[13] != null && B1Beam.Next.Value.Cell[13] != null && !TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[13], B1Beam.Next.Value.Cell[13], false))
                                    {
                                        isBranchBeam = false;
                                        break;
                                    }
                                    if (B1Beam.Value.Cell[24] != null && B1Beam.Next.Value.Cell[24] != null && !TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[24], B1Beam.Next.Value.Cell[24], false))
                                    {
                                        isBranchBeam = false;
                                        break;
                                    }
                                }
                                //图标支座钢筋算在梁内的情况支持一下圆规处理，因为迁到支座不好拉支座钢筋线。20190605                      
                                if (B1Beam.Value.Cell[24] != null && B1Beam.Value.Cell[27] != null && !TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[24], B1Beam.Value.Cell[27], false))
                                {
                                    isBranchBeam = false;
                                    break;
                                }
                                B1Beam = B1Beam.Next;
                            } while (B1Beam != null);
                            if (isBranchBeam)
                            {
                                B1Beam = GBBeamHead.First;
                                do
                                {
                                    if (B1Beam.Value.Cell[13] != null)
                                    {
                                        TGsGlobal.WStates.GraphGroup.Duplicate(B1Beam.Value.Cell[13], out Cell[8]);
                                        return true;
                                    }
                                    B1Beam = B1Beam.Next;
                                } while (B1Beam != null);
                            } // if 
                        } // if 
                    }
                }
            }
            // Second rule: runs when the display option is on, or for a single P-marked span. It
            // copies the first non-null slot 13 when every adjacent pair of present slot-13 cells
            // agrees.
            if (TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamSteel == 1 || isConnectBeam)
            {
                bool result = true;
                // For a single span the comparison loop is skipped, so its slot 13 is taken
                // directly.
                if (GBBeamHead.Count > 1)
                {
                    B1Beam = GBBeamHead.First;
                    // The loop stops once B1Beam reaches the last span, so Next is always a span
                    // inside it.
                    do
                    {
                        if (B1Beam.Value.Cell[13] != null && B1Beam.Next.Value.Cell[13] != null && !TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[13], B1Beam.Next.Value.Cell[13], false))
                        {
                            result = false;
                            break;
                        }
                        B1Beam = B1Beam.Next;
                    } while (B1Beam != GBBeamHead.Last);
                }
                if (result)
                {
                    B1Beam = GBBeamHead.First;
                    do
                    {
                        if (B1Beam.Value.Cell[13] != null)
                        {
                            TGsGlobal.WStates.GraphGroup.Duplicate(B1Beam.Value.Cell[13], out Cell[8]);
                            break;
                        }
                        B1Beam = B1Beam.Next;
                    } while (B1Beam != null);
                } // if 
            }
            // Third rule: copies the most frequent slot 13 only when at least two spans share it.
            // A count of one leaves Cell[8] as the earlier rules set it.
            if (TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamBottomSteel == 1)
            {
                TCell pCell = null;
                short num = GetMostBeamBottomSteel(13, ref pCell);
                if (num > 1 && pCell != null)
                {
                    TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out Cell[8]);
                }
            }
            return true;
        }

        /// <summary>
        /// Generic tally of span slot kk, with the same P-marked skipping as the other tallies.
        /// Returns the count of the most frequent value and sets pCell to it. For example, slot-13
        /// values A, A, B give 2 and A. With no counted span it returns 0 and pCell is null. Ties
        /// keep the earliest value.
        /// </summary>
        public short GetMostBeamBottomSteel(short kk, ref TCell pCell)
        {
            TCell[] qCell = new TCell[10]; //材料表
            short[] hum = new short[10];
            // pCell is reset to null first, so it is defined on every return.
            pCell = null;
            TCell ppCell;
            short k;
            short oCount = 0;			//材料表中不同规格钢筋数
            qCell[0] = null;
            hum[0] = 1;


            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Same P-marked pre-pass as in GetMostBeamHeigh.
                bool isConnectBeam = true;//是否为悬挑梁或者连接悬挑梁的梁段
                TLinkedListNode<TGBBeam> B1Beam;
                B1Beam = GBBeamHead.First;
                do
                {
                    if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                    {
                        if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") == false)
                            {
                                isConnectBeam = false;
                                break;
                            }
                        }
                    }
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);

                B1Beam = GBBeamHead.First;
                do
                {
                    bool isSkip = false;
                    // 如果是悬挑梁，则悬挑段不参与统计
                    if (!isConnectBeam)
                    {
                        if (B1Beam.Value != null && B1Beam.Value.Cell[0] != null)
                        {
                            if (B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P"))
                                {
                                    isSkip = true;
                                }
                            }
                        }
                    }

                    if (!isSkip && B1Beam.Value.Cell[kk] != null)
                    {
                        bool found = false;
                        for (k = 0; k < oCount; k++)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompCell(qCell[k], B1Beam.Value.Cell[kk], false))
                            {
                                found = true;
                                hum[k]++;
                                break;
                            }
                        } // for
                        if (found == false && oCount < 10) // 增加
                        {
                            qCell[oCount] = B1Beam.Value.Cell[kk];
                            hum[oCount] = 1;
                            oCount++;
                        } // if 
                    } //if B1Beam.Value.Cell[i] 
                    B1Beam = B1Beam.Next;
                }
                while (B1Beam != null);
            }
            ppCell = qCell[0];
            k = hum[0];
            for (int i = 1; i < oCount; i++)
            {
                if (k < hum[i])
                {
                    ppCell = qCell[i];
                    k = hum[i];
                }
            }
            pCell = ppCell;
            if (ppCell == null)
            {
                return 0;
            } // if 
            // k is at least 1 here, because ppCell is non-null only when some span was counted.
            return k;
        }


        //设置图形是否显示  已变
        public void SetCellShow()
        {
            // Saves GBRatio.gbint and forces it to 0 for the whole pass; the last line of the
            // method restores it.
            short saveGb = TGsGlobal.WStates.GBRatio.gbint;
            TGsGlobal.WStates.GBRatio.gbint = 0;
            short str_i;
            TLinkedListNode<TGBBeam> B1Beam = null;
            // wCell maps summary position i+1 to a span slot: 3 to Cell[1], 39 to Cell[2], 40 to
            // Cell[3], 41 to Cell[4], 33 to Cell[5], 47 to Cell[6] and 1 to Cell[7]. Entry 7, slot
            // 21, is compared with Cell[2] in its own branch below.
            short[] wCell = new short[8]; //集中标注对应的cell序号
            short i;
            // The slab height scaled by 0.001, compared with Parameter.Heigh.heigh when Cell[7] is
            // checked near the end.
            float fSlabHeigh = 0.001f * TGsGlobal.WStates.GraphGroup.slabheigh;

            wCell[0] = 3;
            wCell[1] = 39;
            wCell[2] = 40;
            wCell[3] = 41;
            wCell[4] = 33;
            wCell[5] = 47;
            wCell[6] = 1;
            wCell[7] = 21;

            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Cleared by the detail step. While it is false, the span loop leaves slot 33 as
                // the detail step set it.
                bool isPosiB5Show = true;//B5是否显示跨中正筋
                bool isShowWaistBar;
                bool isConnectBeam;
                bool isAfterBeamBranch;

                // 1. 细部显示
                if (TGsGlobal.WStates.ShowParameter.chNoShowJLSteel == 1)
                {
                    // Detail step, run when chNoShowJLSteel is 1. Cell[5] is shown, and for a beam
                    // whose TContBeam has through equal to 0, each span's slot 33 is shown or
                    // hidden by bar diameter and span length.
                    if (Cell[5] != null)
                    {
                        Cell[5].SetCellShow(1);
                    } // if
                    // 只有100%贯通才值得考虑
                    TLinkedListNode<TContBeam> cont1 = TGsGlobal.WStates.GraphGroup.GetContBeamFromGBBeam(GBBeamHead.First.Value);
                    // Applies only when GetContBeamFromGBBeam finds a TContBeam for the first
                    // span.
                    if (cont1 != null && cont1.Value.through == 0)
                    {
                        // Any slot 33 of a steel type other than TMsteel9 stops the diameter rule
                        // for the whole beam.
                        bool hasOtherSteel = false;
                        B1Beam = GBBeamHead.First;
                        do
                        {
                            if (B1Beam.Value.Cell[33] != null && B1Beam.Value.Cell[33].GetCellType() != TCellTypes.ect_TMsteel9)
                            {
                                hasOtherSteel = true;  // 包含图片钢筋的话则不太适合直径提高的调整
                                break;
                            }
                            B1Beam = B1Beam.Next;
                        } while (B1Beam != null);

                        if (!hasOtherSteel)
                        {
                            bool bbb11 = false;
                            B1Beam = GBBeamHead.First;
                            do
                            {
                                // A span with no integer length is treated as 3000 long.
                                short len = 3000;
                                if (B1Beam.Value.Cell[4] != null && (B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger))
                                {
                                    B1Beam.Value.Cell[4].SizeToStates();
                                    len = TGsGlobal.WStates.Parameter.Integer.i;
                                }

                                if (B1Beam.Value.Cell[33] != null)
                                {
                                    // 跨中通常钢筋
                                    if (Cell[5] != null && TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[5], B1Beam.Value.Cell[33], false))
                                    {
                                        // A slot 33 equal to Cell[5] is hidden, and any other
                                        // value is shown. The diameter rule below may hide it
                                        // further.
                                        B1Beam.Value.Cell[33].SetCellShow(0);
                                    }
                                    else
                                    {
                                        B1Beam.Value.Cell[33].SetCellShow(1);
                                    } // if
                                    // 跨中大跨梁钢筋
                                    if (B1Beam.Value.Cell[33].GetCellType() == TCellTypes.ect_TMsteel9)
                                    {
                                        B1Beam.Value.Cell[33].SizeToStates();
                                        // Thresholds by length: under 4000, diameters up to 12 are
                                        // hidden; under 6000, up to 14; otherwise up to 16. For
                                        // example, a 5000 span with a 14 bar is hidden. With a 16
                                        // bar, its earlier visibility stays and bbb11 is set.
                                        if (len < 4000) // 钢筋之间要间隔一个
                                        {
                                            if (TGsGlobal.WStates.Parameter.Steel.diameter <= 12) // 钢筋之间靠得太近了
                                            {
                                                B1Beam.Value.Cell[33].SetCellShow(0);
                                            }
                                            else
                                            {
                                                bbb11 = true;
                                            } // if
                                        }
                                        else if (len < 6000)
                                        {
                                            if (TGsGlobal.WStates.Parameter.Steel.diameter <= 14) // 钢筋之间靠得太近了
                                            {
                                                B1Beam.Value.Cell[33].SetCellShow(0);
                                            }
                                            else
                                            {
                                                bbb11 = true;
                                            } // if
                                        }
                                        else
                                        {
                                            if (TGsGlobal.WStates.Parameter.Steel.diameter <= 16) // 钢筋之间靠得太近了
                                            {
                                                B1Beam.Value.Cell[33].SetCellShow(0);
                                            }
                                            else
                                            {
                                                bbb11 = true;
                                            } // if
                                        } // if 
                                    } // if 
                                } // if 
                                B1Beam = B1Beam.Next;
                            } while (B1Beam != null);
                            // From here on, the span loop below leaves slot 33 alone.
                            isPosiB5Show = false;

                            // Cell[5] stays visible only if at least one TMsteel9 span went over
                            // its diameter threshold; otherwise Cell[5] is hidden as well.
                            if (!bbb11)
                            {
                                if (Cell[5] != null)
                                {
                                    Cell[5].SetCellShow(0);
                                }
                            }
                            else
                            {
                                if (Cell[5] != null)
                                {
                                    Cell[5].SetCellShow(1);
                                } // if
                            } // if 
                        } // if 
                    } // if 
                } // if 
                isShowWaistBar = true;

                // Defaults, used only when the first span has no TWSect. In the waist check these
                // two hold the section b and h, whatever their names say. Later,
                // fStirrupFirstPosition is reused for each span's h.
                float fStirrupBeamHeightMin = 200;//梁单主梁截面最小高度
                float fStirrupFirstPosition = 500;//梁第一道箍筋起始距柱
                // Waist check, for beam type 1 with chLLWaistSameHorn on. If the designed waist
                // bar in Cell[6] already reaches the minimum diameter, Cell[6] and every span's
                // slot 47 are hidden.
                if (m_chBeamType == 1 && TGsGlobal.WStates.ShowParameter.chLLWaistSameHorn == 1) // 20190628 增加悬挑梁选筋
                {
                    if (GBBeamHead.First.Value.Cell[3] != null && GBBeamHead.First.Value.Cell[3].GetCellType() == TCellTypes.ect_TWSect)
                    {
                        GBBeamHead.First.Value.Cell[3].SizeToStates();
                        fStirrupBeamHeightMin = TGsGlobal.WStates.Parameter.WSect.b;
                        fStirrupFirstPosition = TGsGlobal.WStates.Parameter.WSect.h;
                    }
                    if ((fStirrupBeamHeightMin * fStirrupFirstPosition) > 0
                        && Cell[6] != null && Cell[6].GetCellType() == TCellTypes.ect_TMsteel9)
                    {
                        Cell[6].SizeToStates();
                        // The bar count from Cell[6], taken as absolute, since a negative count is
                        // allowed, as FillShareParam shows.
                        float fAsUsed = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                        if (fAsUsed > 0)
                        {
                            float fAsReq;
                            // The required ratio is 0.25 when GetBeamEarthQuake gives 3 or less,
                            // else 0.2. The formula below multiplies it by 0.01.
                            if (TGsGlobal.WStates.GraphGroup.GetBeamEarthQuake(GBBeamHead.First.Value) <= 3)
                            {
                                fAsReq = 0.25f;
                            }
                            else
                            {
                                fAsReq = 0.2f;
                            }
                            // Diameter from area: sqrt(4 · ratio · 0.01 · b · h / π / n), then +
                            // 0.9 and truncation. For example, with b 200, h 500, ratio 0.25 and n
                            // 4: the area is 250, each bar gets 62.5, sqrt(79.6) ≈ 8.92, adding
                            // 0.9 gives 9.82, so the result is 9.
                            sbyte chDia = (sbyte)(Math.Sqrt(4f * fAsReq * 0.01 * fStirrupBeamHeightMin * fStirrupFirstPosition / 3.1415926f / fAsUsed) + 0.9f);
                            // The minimum diameter is raised to at least 8.
                            if (chDia < 8) // 最小腰筋
                            {
                                chDia = 8;
                            }

                            sbyte chDia2;
                            if (TGsGlobal.WStates.GraphGroup.GetSteel(chDia, out chDia2, 3))
                            {
                                // GetSteel maps chDia to chDia2. When chDia2 is no larger than the
                                // diameter in Parameter.Steel, the waist bar is hidden.
                                if (chDia2 <= TGsGlobal.WStates.Parameter.Steel.diameter) // 已经设计好的腰筋大于最小腰筋 20190705 加判断
                                {
                                    Cell[6].SetCellShow(0);
                                    isShowWaistBar = false;
                                }
                            } // if 
                        } // if 
                    } // if 
                } // if 
                // 绘图层面显示梁顶梁底
                B1Beam = GBBeamHead.First;
                // Per-span pass: slots 13, 24 and 27 are made visible. Then each wCell slot is
                // shown, and hidden again where it repeats the summary.
                do
                {
                    if (B1Beam.Value.Cell[13] != null)
                    {
                        B1Beam.Value.Cell[13].SetCellShow(1);
                    } // if 
                    if (B1Beam.Value.Cell[24] != null)
                    {
                        B1Beam.Value.Cell[24].SetCellShow(1);
                    } // if 
                    if (B1Beam.Value.Cell[27] != null)
                    {
                        B1Beam.Value.Cell[27].SetCellShow(1);
                    } // if 
                    for (i = 0; i < 8; i++)
                    {

                        if (B1Beam.Value.Cell[wCell[i]] != null)
                        {
                            // Slot 33 (i = 4) is skipped after the detail step ran, so that step's
                            // choices stand.
                            if (i != 4 || isPosiB5Show)
                            {
                                B1Beam.Value.Cell[wCell[i]].SetCellShow(1);
                                // 梁腰筋
                                if (i == 5 && !isShowWaistBar)
                                {
                                    // The waist slot is hidden after a passing waist check. When
                                    // it was not hidden, i = 5 goes on to the final comparison
                                    // with Cell[6].
                                    B1Beam.Value.Cell[wCell[i]].SetCellShow(0);
                                } // if 
                                else if (i == 2)
                                {
                                    // Slot 40 is hidden on spans not marked P or p whose length is
                                    // under three times the section h; for example, h 600 and
                                    // length 1500 < 1800. Slot 40 is also hidden when it equals
                                    // Cell[3].
                                    if (B1Beam.Value.Cell[3] != null && B1Beam.Value.Cell[3].GetCellType() == TCellTypes.ect_TWSect && B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                                    {
                                        B1Beam.Value.Cell[3].SizeToStates();
                                        fStirrupFirstPosition = TGsGlobal.WStates.Parameter.WSect.h;
                                        B1Beam.Value.Cell[4].SizeToStates();
                                        str_i = TGsGlobal.WStates.Parameter.Integer.i;
                                        isConnectBeam = false;
                                        if (B1Beam.Value.Cell[0] != null && B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                                        {
                                            B1Beam.Value.Cell[0].SizeToStates();
                                            // This and the later show steps accept a lower-case p
                                            // too; the tallies above check only upper-case P.
                                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                                TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                            {
                                                isConnectBeam = true;
                                            } // if 
                                        } // if 
                                        if (!isConnectBeam && str_i < 3 * fStirrupFirstPosition) // 梁的实跨小于梁高*3？
                                        {
                                            B1Beam.Value.Cell[wCell[i]].SetCellShow(0);
                                        } // if 
                                    } // if 
                                    if (TGsGlobal.WStates.GraphGroup.CompCell(Cell[i + 1], B1Beam.Value.Cell[wCell[i]], false))
                                    {
                                        B1Beam.Value.Cell[wCell[i]].SetCellShow(0);
                                    } // if 
                                } // if 
                                else if (wCell[i] == 21)
                                {
                                    // Slot 21 is matched against Cell[2] rather than against
                                    // Cell[i + 1].
                                    if (TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[2], B1Beam.Value.Cell[wCell[i]], false))
                                    {
                                        B1Beam.Value.Cell[wCell[i]].SetCellShow(0);
                                    } // if 
                                }
                                else if (TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[i + 1], B1Beam.Value.Cell[wCell[i]], false))
                                {
                                    B1Beam.Value.Cell[wCell[i]].SetCellShow(0);
                                } // if 
                            } // if 
                        } // if 
                    } // for
                    B1Beam = B1Beam.Next;
                } while (B1Beam != null);
                // The summary height is hidden when within 0.0015 of the scaled slab height; for
                // example, slabheigh 120 against a height of 0.120. SetBeamHeighShow is called in
                // either case.
                if (this.Cell[7] != null && this.Cell[7].GetCellType() == TCellTypes.ect_THeigh)
                {
                    this.Cell[7].SizeToStates();
                    if (Math.Abs(fSlabHeigh - TGsGlobal.WStates.Parameter.Heigh.heigh) < 0.0015)
                    {
                        this.Cell[7].SetCellShow(0);
                    }
                    TGsGlobal.WStates.GraphGroup.SetBeamHeighShow(this, this.Cell[7]);
                } // if 

                // Multi-span rules: first duplicate support marks between neighbours, then short
                // spans.
                if (GBBeamHead.Count != 1)
                {
                    // 高低端梁筋判定统一
                    B1Beam = GBBeamHead.First;
                    isConnectBeam = false;//当前梁是否有悬挑
                    isAfterBeamBranch = false;//后一根梁是否有悬挑
                    do
                    {
                        //20190620 悬挑梁连接的梁通常会调整钢筋规格
                        isConnectBeam = false;
                        if (B1Beam.Value.Cell[0] != null && B1Beam.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                        {
                            B1Beam.Value.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                              TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                            {
                                isConnectBeam = true;
                            } // if 
                        } // if 

                        if (B1Beam != GBBeamHead.Last)
                        {
                            //当前梁不是最后一根梁时
                            isAfterBeamBranch = false;//后一根梁是否有悬挑
                            //判断后一根梁是否有悬挑
                            if (B1Beam.Next.Value.Cell[0] != null && B1Beam.Next.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                B1Beam.Next.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                  TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                {
                                    isAfterBeamBranch = true;
                                } // if 
                            } // if 

                            // Applies where this span's slot 27 and the next span's slot 24 are
                            // both shown and equal, neither span is marked P, and both have
                            // integer lengths. The mark on the shorter span is then hidden.
                            // Lengths 6000 then 4000 hide the next span's 24; equal lengths hide
                            // this span's 27.
                            if (B1Beam.Value.Cell[27] != null && B1Beam.Value.Cell[27].GetCellShow() == 1 && B1Beam.Next.Value.Cell[24] != null && B1Beam.Next.Value.Cell[24].GetCellShow() == 1 && (!isConnectBeam) && (!isAfterBeamBranch) && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Next.Value.Cell[24], B1Beam.Value.Cell[27], false) && B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger && B1Beam.Next.Value.Cell[4] != null && B1Beam.Next.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger) // 20190606 修复当前梁为悬挑梁时支座钢筋判重错误
                            {
                                B1Beam.Value.Cell[4].SizeToStates();
                                str_i = TGsGlobal.WStates.Parameter.Integer.i;
                                B1Beam.Next.Value.Cell[4].SizeToStates();
                                if (str_i > TGsGlobal.WStates.Parameter.Integer.i)
                                {
                                    B1Beam.Next.Value.Cell[24].SetCellShow(0);
                                }
                                else
                                {
                                    B1Beam.Value.Cell[27].SetCellShow(0);
                                } // if 
                            } // if 
                        } // if 
                        // Mirror check against the previous span. A pair already handled by the
                        // forward check fails the visibility test, so each pair loses at most one
                        // mark.
                        if (B1Beam != GBBeamHead.First)
                        {
                            //当前梁不是第一根梁时
                            isAfterBeamBranch = false;//前一根梁是否有悬挑
                            //判断前一根梁是否有悬挑
                            if (B1Beam.Previous.Value.Cell[0] != null && B1Beam.Previous.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                            {
                                // isAfterBeamBranch is reused here for the previous span.
                                B1Beam.Previous.Value.Cell[0].SizeToStates();
                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                  TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                {
                                    isAfterBeamBranch = true;
                                } // if 
                            } // if 

                            if (B1Beam.Value.Cell[24] != null && B1Beam.Value.Cell[24].GetCellShow() == 1 && B1Beam.Previous.Value.Cell[27] != null && B1Beam.Previous.Value.Cell[27].GetCellShow() == 1 && (!isConnectBeam) && (!isAfterBeamBranch) && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Previous.Value.Cell[27], B1Beam.Value.Cell[24], false) && B1Beam.Value.Cell[4] != null && B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger && B1Beam.Previous.Value.Cell[4] != null && B1Beam.Previous.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger) // 20190606 修复当前梁为悬挑梁时支座钢筋判重错误
                            {
                                B1Beam.Value.Cell[4].SizeToStates();
                                str_i = TGsGlobal.WStates.Parameter.Integer.i;
                                B1Beam.Previous.Value.Cell[4].SizeToStates();
                                if (str_i > TGsGlobal.WStates.Parameter.Integer.i)
                                {
                                    B1Beam.Previous.Value.Cell[27].SetCellShow(0);
                                }
                                else
                                {
                                    B1Beam.Value.Cell[24].SetCellShow(0);
                                } // if 
                            } // if 
                        } // if 

                        B1Beam = B1Beam.Next;
                    } while (B1Beam != null);

                    // 小净跨梁小规格的跨中钢筋去掉
                    B1Beam = GBBeamHead.First;
                    do
                    {
                        if (B1Beam.Value.Cell[4] != null && (B1Beam.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger))
                        {
                            B1Beam.Value.Cell[4].SizeToStates();
                            str_i = TGsGlobal.WStates.Parameter.Integer.i;
                            // Short-span rule for spans with length at most 2500, or at most
                            // (fLittleBeam + 0.1) × 1000, or any span of a type-1 beam. For
                            // example, fLittleBeam 3.0 gives 3100, so a 2800 span qualifies.
                            if (str_i <= 2500 || str_i <= (TGsGlobal.WStates.ShowParameter.fLittleBeam + 0.1f) * 1000f || m_chBeamType == 1)
                            {
                                // When slots 24, 27 and 33 all agree, only the mid-span mark is
                                // shown. Neighbours' facing supports equal to it are hidden,
                                // unless that neighbour is marked P or p.
                                if (B1Beam.Value.Cell[24] != null && (B1Beam.Value.Cell[27] != null) && B1Beam.Value.Cell[33] != null && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[24], B1Beam.Value.Cell[33], false) && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[27], B1Beam.Value.Cell[33], false))
                                {
                                    B1Beam.Value.Cell[33].SetCellShow(1);
                                    B1Beam.Value.Cell[24].SetCellShow(0);
                                    B1Beam.Value.Cell[27].SetCellShow(0);
                                    if (B1Beam != GBBeamHead.Last)
                                    {
                                        isAfterBeamBranch = false;
                                        if (B1Beam.Next.Value.Cell[0] != null && B1Beam.Next.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                                        {
                                            B1Beam.Next.Value.Cell[0].SizeToStates();
                                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                              TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                            {
                                                isAfterBeamBranch = true;
                                            } // if 
                                        } // if 
                                        if ((!isAfterBeamBranch) && B1Beam.Next.Value.Cell[24] != null && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Next.Value.Cell[24], B1Beam.Value.Cell[33], false))
                                        {
                                            B1Beam.Next.Value.Cell[24].SetCellShow(0);
                                        } // if 
                                    } // if 
                                    if (B1Beam != GBBeamHead.First)
                                    {
                                        isAfterBeamBranch = false;
                                        if (B1Beam.Previous.Value.Cell[0] != null && B1Beam.Previous.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                                        {
                                            B1Beam.Previous.Value.Cell[0].SizeToStates();
                                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                              TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                            {
                                                isAfterBeamBranch = true;
                                            } // if 
                                        } // if 
                                        if ((!isAfterBeamBranch) && B1Beam.Previous.Value.Cell[27] != null && TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Previous.Value.Cell[27], B1Beam.Value.Cell[33], false))
                                        {
                                            B1Beam.Previous.Value.Cell[27].SetCellShow(0);
                                        } // if 
                                    } // if 
                                } // if 
                            } // if 
                        } // if 
                        B1Beam = B1Beam.Next;
                    } while (B1Beam != null);
                }
                // 合并统一支座与跨中以及腰筋等钢筋,要判断是否悬挑梁等
                bool isConnectBeam1 = false;
                // isConnectBeam1 marks a single-span beam whose branch number contains P or p. It
                // forces the two merge steps further down.
                if (GBBeamHead != null && GBBeamHead.First != null && GBBeamHead.Count == 1 && GBBeamHead.First.Value.Cell[0] != null && GBBeamHead.First.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                {
                    GBBeamHead.First.Value.Cell[0].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                      TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                    {
                        isConnectBeam1 = true;
                    } // if 
                } // if 

                if (!isConnectBeam1)
                {
                    // ------ 如果梁端部有悬挑则不参与梁端钢筋统一--开始
                    isConnectBeam = false;//当前梁是否为悬挑梁
                    if (GBBeamHead.First.Value.Cell[0] != null && GBBeamHead.First.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        GBBeamHead.First.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                          TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        {
                            isConnectBeam = true;
                        } // if 
                    } // if 
                    if (GBBeamHead.Last.Value.Cell[0] != null && GBBeamHead.Last.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        GBBeamHead.Last.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                          TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        {
                            isConnectBeam = true;
                        } // if 
                    } // if 
                    // Whole-beam merge, when neither end span is marked. It needs Cell[8], Cell[5]
                    // equal to the first span's slot 24, every slot 13 equal to Cell[8], adjacent
                    // slot 24s equal, and each span's 24 equal to its 27. Then slots 13, 24, 27
                    // and 33 are hidden on all spans.
                    if (!isConnectBeam)
                    {
                        // isConnectBeam is reused here as the all-agree flag.
                        isConnectBeam = true;
                        if (TGsGlobal.WStates.GraphGroup.CompCell(Cell[5], GBBeamHead.First.Value.Cell[24], false) && this.Cell[8] != null)
                        {
                            B1Beam = GBBeamHead.First;
                            do
                            {
                                if (B1Beam.Value.Cell[13] != null)
                                {
                                    if (!TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[13], this.Cell[8], false))
                                    {
                                        isConnectBeam = false;
                                        break;
                                    }
                                }

                                // The Next null test lets this pass walk the last span as well.
                                if (B1Beam.Value.Cell[24] != null && B1Beam.Next != null && B1Beam.Next.Value.Cell[24] != null)
                                {
                                    if (!TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[24], B1Beam.Next.Value.Cell[24], false))
                                    {
                                        isConnectBeam = false;
                                        break;
                                    }
                                }
                                //图标支座钢筋算在梁内的情况支持一下圆规处理，因为迁到支座不好拉支座钢筋线。20190605
                                if (B1Beam.Value.Cell[24] != null && B1Beam.Value.Cell[27] != null && !TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[24], B1Beam.Value.Cell[27], false))
                                {
                                    isConnectBeam = false;
                                    break;
                                } // if 
                                B1Beam = B1Beam.Next;
                            } while (B1Beam != null);
                            if (isConnectBeam)
                            {
                                B1Beam = GBBeamHead.First;
                                do
                                {
                                    if (B1Beam.Value.Cell[13] != null)
                                    {
                                        B1Beam.Value.Cell[13].SetCellShow(0);
                                    }
                                    if (B1Beam.Value.Cell[24] != null)
                                    {
                                        B1Beam.Value.Cell[24].SetCellShow(0);
                                    }
                                    if (B1Beam.Value.Cell[27] != null)
                                    {
                                        B1Beam.Value.Cell[27].SetCellShow(0);
                                    }
                                    if (B1Beam.Value.Cell[33] != null)
                                    {
                                        B1Beam.Value.Cell[33].SetCellShow(0);
                                    }
                                    B1Beam = B1Beam.Next;
                                } while (B1Beam != null);
                            } // if 
                        } // if 

                        // ------ 如果梁端部有悬挑则不参与梁端钢筋统一--结束

                    } // if 
                }

                // Support and mid-span marks equal to Cell[5] are hidden on every span.
                if (TGsGlobal.WStates.ShowParameter.chNoShowConSameAbutBeamSteel == 1 || isConnectBeam1)
                {
                    // 支座钢筋与跨中钢筋重合显示规格代替只显示数量
                    B1Beam = GBBeamHead.First;
                    do
                    {
                        if (B1Beam.Value.Cell[24] != null && TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[5], B1Beam.Value.Cell[24], false))
                        {
                            B1Beam.Value.Cell[24].SetCellShow(0);
                        }
                        if (B1Beam.Value.Cell[27] != null && TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[5], B1Beam.Value.Cell[27], false))
                        {
                            B1Beam.Value.Cell[27].SetCellShow(0);
                        }
                        if (B1Beam.Value.Cell[33] != null && TGsGlobal.WStates.GraphGroup.CompCell(this.Cell[5], B1Beam.Value.Cell[33], false))
                        {
                            B1Beam.Value.Cell[33].SetCellShow(0);
                        } // if 
                        B1Beam = B1Beam.Next;
                    } while (B1Beam != null);
                } // if 
                if (TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamSteel == 1 || isConnectBeam1)
                {
                    // 通长钢筋显示除数量外的规格
                    // ------ 如果梁跨之间的纵筋与贯通筋不重合则不参与梁跨间钢筋标注--开始
                    if (Cell[8] != null)
                    {
                        // Every present slot 13 must equal Cell[8] before any of them is hidden.
                        bool result = true;
                        B1Beam = GBBeamHead.First;
                        do
                        {
                            if (B1Beam.Value.Cell[13] != null)
                            {
                                if (!TGsGlobal.WStates.GraphGroup.CompCell(B1Beam.Value.Cell[13], Cell[8], false))
                                {
                                    result = false;
                                    break;
                                }
                            }

                            B1Beam = B1Beam.Next;
                        } while (B1Beam != null);
                        if (result)
                        {
                            B1Beam = GBBeamHead.First;
                            do
                            {
                                if (B1Beam.Value.Cell[13] != null)
                                {
                                    B1Beam.Value.Cell[13].SetCellShow(0);
                                } // if 

                                B1Beam = B1Beam.Next;
                            } while (B1Beam != null);
                        } // if 
                    } // if 
                    // ------ 如果梁跨之间的纵筋与贯通筋不重合则不参与梁跨间钢筋标注--结束
                }
                // With no Cell[8], the most frequent slot 13 shared by at least two spans is
                // hidden wherever it appears. With Cell[8], the slot-13 marks equal to it are
                // hidden.
                if (TGsGlobal.WStates.ShowParameter.chNoShowConSameBeamBottomSteel == 1)
                {
                    // 梁跨中底筋显示除数量外的规格
                    TCell ppCell = null;
                    if (Cell[8] == null)
                    {
                        short num = GetMostBeamBottomSteel(13, ref ppCell);
                        if (num > 1 && ppCell != null)
                        {
                            B1Beam = GBBeamHead.First;
                            do
                            {
                                if (B1Beam.Value.Cell[13] != null)
                                {
                                    if (TGsGlobal.WStates.GraphGroup.CompCell(ppCell, B1Beam.Value.Cell[13], false))
                                    {
                                        B1Beam.Value.Cell[13].SetCellShow(0);
                                    } // if 
                                } // if 
                                B1Beam = B1Beam.Next;
                            } while (B1Beam != null);
                        } // if 
                    }
                    else
                    {
                        B1Beam = GBBeamHead.First;
                        do
                        {
                            if (B1Beam.Value.Cell[13] != null)
                            {
                                if (TGsGlobal.WStates.GraphGroup.CompCell(Cell[8], B1Beam.Value.Cell[13], false))
                                {
                                    B1Beam.Value.Cell[13].SetCellShow(0);
                                } // if 
                            } // if 
                            B1Beam = B1Beam.Next;
                        } while (B1Beam != null);
                    } // if 
                } // if 
            } // if 
            // Restores the value saved at the top.
            TGsGlobal.WStates.GBRatio.gbint = saveGb;
        }

        //返回梁跨中下部钢筋构件 已变
        public TCell IsBottomSteelInCon()
        {
            // Returns Cell[8] when it is set. Otherwise it returns the first span's slot 13 that
            // SetCellShow left hidden, which stands for the repeated bottom bar, or null. The
            // flags it reads are those set by SetCellShow.
            if (Cell[8] != null)
            {
                return Cell[8];
            }
            else // 判断是否存在只显示数量的下部钢筋
            {
                if (GBBeamHead != null && GBBeamHead.First != null)
                {
                    TLinkedListNode<TGBBeam> B1Beam;
                    B1Beam = GBBeamHead.First;
                    do
                    {
                        if (B1Beam.Value.Cell[13] != null)
                        {
                            if (B1Beam.Value.Cell[13].GetCellShow() == 0)
                            {
                                return B1Beam.Value.Cell[13];
                            } // if 
                        } // if 
                        B1Beam = B1Beam.Next;
                    } while (B1Beam != null);

                } // if 
            } // if 
            return null;
        }

        //判断梁是否为小跨度相同配置节点 已变
        public bool IsLittleBeam()
        {
            // True for a beam whose type is not 1 and that has exactly one span, provided that
            // span's IsXBL is false and its integer length is at most mTomm(fLittleBeam) + 100.
            // For example, if mTomm gives 2000, the limit is 2100.
            if (m_chBeamType != 1) // 悬挑梁不算
            {
                // 小梁(小跨度相同配置节点)
                if (GBBeamHead != null && GBBeamHead.First != null && GBBeamHead.Count == 1 && GBBeamHead.First.Value.IsXBL() == false && GBBeamHead.First.Value.Cell[4] != null
                && GBBeamHead.First.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                {
                    GBBeamHead.First.Value.Cell[4].SizeToStates();
                    // Parameter.Integer holds the span length loaded by the SizeToStates just
                    // above.
                    if (TGsGlobal.WStates.Parameter.Integer.i <= TGsGlobal.mTomm(TGsGlobal.WStates.ShowParameter.fLittleBeam) + 100)
                    {
                        return true;
                    } // if 
                } // if 
            }
            return false;
        }

        /// <summary>
        /// Fixed order: height, section, stirrups, mid-span, waist, bottom, then span count.
        /// GetMostBeamBottom must follow GetMostBeam45 because it compares against Cell[5].
        /// </summary>
        public bool GetConcentrate()
        {
            GetMostBeamHeigh();
            GetMostBeamSect();
            GetMostBeamHoop();
            GetMostBeam45();
            GetMostBeamWaist();
            GetMostBeamBottom();//取梁底筋
         
            GetBeamNum();
            // Slots 0 to 7 are made visible. Cell[8] keeps whatever flag it has.
            for (short i = 0; i <= 7; i++)//要除梁数目cell 
            {
                if (Cell[i] != null)
                {
                    Cell[i].SetCellShow(1);
                }
            } // for
            return true;
        }

        /// <summary>
        /// Reads the first bar group of Cell[5] (number, diameter, type) for five steel types;
        /// other types, or a null Cell[5], return false. Then looks for a span slot 24 or 27 whose
        /// first-group diameter differs. On a difference, it refills this beam's TContBeam through
        /// FillContent and BTPostProcess and returns true.
        /// </summary>
        public bool CheckThroughDiamSameAsAbut()
        {
            sbyte t1, t2, t3;
            if (this.Cell[5] != null)
            {
                // SizeToStates must come before the Parameter reads below. The type decides which
                // Parameter group holds the values.
                this.Cell[5].SizeToStates();
                sbyte tTemp = this.Cell[5].GetCellType();
                if (tTemp == TCellTypes.ect_TMsteel9)
                {
                    t1 = TGsGlobal.WStates.Parameter.Steel.number;
                    t2 = TGsGlobal.WStates.Parameter.Steel.diameter;
                    t3 = TGsGlobal.WStates.Parameter.Steel.type;
                }
                else if (tTemp == TCellTypes.ect_TPMsteel)
                {
                    t1 = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                    t2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    t3 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                }
                else if (tTemp == TCellTypes.ect_TTMsteel)
                {
                    t1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    t2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    t3 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                }
                else if (tTemp == TCellTypes.ect_TPTwoRow)
                {
                    t1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    t2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    t3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                }
                else if (tTemp == TCellTypes.ect_TPThreeRow)
                {
                    t1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    t2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    t3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            bool isNotMeetPlus = false; //是否符合跨中钢筋不是支座钢筋的规格
            // Only the diameter takes part in the comparison below; number and type go to
            // FillContent.
            sbyte diameterMid = t2; //跨中钢筋直径

            //判断支座钢筋与跨中钢筋规格关系，是否支座钢筋规格与跨中钢筋规格不同
            if (GBBeamHead == null || GBBeamHead.First == null)
            {
                return false;
            }
            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                TLinkedListNode<TGBBeam> pFirst = GBBeamHead.First;
                do
                {
                    if (pFirst.Value.Cell[24] != null)
                    {
                        pFirst.Value.Cell[24].SizeToStates();
                        // Support types outside the five listed never count as a difference.
                        switch (pFirst.Value.Cell[24].GetCellType())
                        {
                            case TCellTypes.ect_TPMsteel:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TMsteel9:
                                if (diameterMid != TGsGlobal.WStates.Parameter.Steel.diameter)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TTMsteel:
                                if (diameterMid != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TPTwoRow:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TPThreeRow:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // The first difference ends the scan.
                    if (isNotMeetPlus)
                    {
                        break;
                    }
                    if (pFirst.Value.Cell[27] != null)
                    {
                        pFirst.Value.Cell[27].SizeToStates();
                        switch (pFirst.Value.Cell[27].GetCellType())
                        {
                            case TCellTypes.ect_TPMsteel:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TMsteel9:
                                if (diameterMid != TGsGlobal.WStates.Parameter.Steel.diameter)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TTMsteel:
                                if (diameterMid != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TPTwoRow:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            case TCellTypes.ect_TPThreeRow:
                                if (diameterMid != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1)
                                {
                                    isNotMeetPlus = true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    if (isNotMeetPlus)
                    {
                        break;
                    }
                    pFirst = pFirst.Next;
                } while (pFirst != null);
            }

            if (isNotMeetPlus)//支座钢筋与跨中钢筋规格不同
            {
                if (TGsGlobal.WStates.GraphGroup.ContBeamHead != null && TGsGlobal.WStates.GraphGroup.ContBeamHead.First != null)
                {
                    // Searches the global TContBeam list for one whose TWBeam spans point back at
                    // this object through GBBeam.GBContBeam, the link SetGBContBeam sets.
                    TLinkedListNode<TContBeam> pContBeam = TGsGlobal.WStates.GraphGroup.ContBeamHead.First;
                    do
                    {
                        TLinkedListNode<TWBeam> pFirst = pContBeam.Value.BeamHead.First;
                        do
                        {
                            if (pFirst.Value.GBBeam != null && (pFirst.Value.GBBeam.GBContBeam != null) && (pFirst.Value.GBBeam.GBContBeam == this))
                            {
                                // 跨数有变换的连续梁不需调整标注形式
                                if (pContBeam.Value.through != 1)
                                {
                                    // When that TContBeam's through is not 1, only the inner walk
                                    // stops, and the search goes on with the next TContBeam.
                                    break;
                                } // if 
                                string sname = pContBeam.Value.GetBeamNumber(0);
                                // The text from GetBeamNumber(0) sets GraphGroup.m_chBeamType
                                // before FillContent runs: 3 when it contains any listed
                                // substring, else 4.
                                if (sname.Contains("KL") || sname.Contains("LL")
                                || sname.Contains("LLk") || sname.Contains("KZL")
                                || sname.Contains("TZL") || sname.Contains("XL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.m_chBeamType = 3;//挑梁
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.m_chBeamType = 4;//非框架梁
                                }

                                // The arguments are passed in the order number, type, diameter.
                                pContBeam.Value.FillContent(t1, t3, t2);	//用第一个梁式段（即集中标注信息来填）
                                // BTPostProcess runs BTThrough on the freshly filled values.
                                BTPostProcess(); // 20190620通长筋有调整规格后支座钢筋和跨中钢筋也需要进行判断
                                return true;
                            } // if 

                            pFirst = pFirst.Next;
                        } while (pFirst != null);
                        pContBeam = pContBeam.Next;
                    } while (pContBeam != null);
                } // if 
            } // if 
            return false;
        }

        public void BTThrough() // 对齐二色线
        {
            // Two phases over the spans. The first equalises all support, mid-span and bottom bars
            // of a beam made only of short spans. The second merges each qualifying span's
            // supports and mid-span into the largest nearby value.
            if (GBBeamHead != null && GBBeamHead.First != null)
            {
                // Thresholds from the show parameters, scaled by 1000 and truncated after a small
                // offset; for example, fAbutThroughBeamLength 2.5 gives leftGirth 2500.
                short leftGirth = (short)(TGsGlobal.WStates.ShowParameter.fAbutThroughBeamLength * 1000f + 0.001f);
                short uDist = (short)(TGsGlobal.WStates.ShowParameter.fAbutThroughSteelDist * 1000f + 0.001f);
                bool isCanEqual = true; // 相邻跨跨长相近时才调整名称方向
                short num, num2, num3, num7;
                sbyte branchCheck;
                TCell pCell;

                // 支持的场景：支座配筋相同，两端净跨距不超过2.5m，跨中通长筋，跨中通长筋两端间距相同
                //判断是否悬挑梁
                bool isConnectBeam = true;
                short num1 = 0;
                isConnectBeam = true; //默认从第一跨开始就设置跨是悬梁
                TLinkedListNode<TGBBeam> pFirst = GBBeamHead.First;
                do
                {
                    branchCheck = 0;
                    if (pFirst.Value.Cell[0] != null && pFirst.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        pFirst.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                          TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        {
                            branchCheck = 1;
                        } // if 
                    }

                    if (branchCheck == 1)
                    {
                        isConnectBeam = false;
                        break;
                    }
                    if ((branchCheck == 0) && (pFirst.Value.Cell[4] != null) && pFirst.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)//20190629 非框架梁也需设置，但悬梁不需要
                    {

                        pFirst.Value.Cell[4].SizeToStates();
                        num2 = TGsGlobal.WStates.Parameter.Integer.i;
                        // Later spans are compared with the first span's length. A difference over
                        // 500 clears isCanEqual; for example, 2000 and then 2600.
                        if (pFirst == GBBeamHead.First)
                        {
                            num1 = num2; //梁第一跨跨长
                        }
                        else if (Math.Abs(num1 - num2) > 500)//20190629 相邻跨长度相差若超过500则认为梁跨度变化不同
                        {
                            isCanEqual = false;
                        }
                        if (num2 > leftGirth)
                        {
                            isConnectBeam = false;
                            break;
                        } // if 

                    } // if 
                    pFirst = pFirst.Next;
                } while (pFirst != null);

                // 支座配筋相同的相邻跨跨长不相同搜索不是主端的标注简化
                if (isConnectBeam)
                {
                    // With all spans short, the largest slot 24 or 27 by CompMaxCell becomes the
                    // value of every present 24, 27 and 33. Likewise, the largest slot 13 becomes
                    // every present 13. isEqual is cleared when either largest value is missing.
                    bool isEqual = true;
                    pCell = null;
                    pFirst = GBBeamHead.First;
                    do
                    {
                        // When CompMaxCell returns true, the candidate replaces the running pCell,
                        // which starts null.
                        if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Value.Cell[24], pCell))
                        {
                            if (pCell != null)
                            {
                                pCell = null;
                            }
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[24], out pCell);
                        } // if 
                        if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Value.Cell[27], pCell))
                        {
                            if (pCell != null)
                            {
                                pCell = null;
                            }
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[27], out pCell);
                        } // if 
                        pFirst = pFirst.Next;
                    } while (pFirst != null);
                    if (pCell != null)
                    {
                        pFirst = GBBeamHead.First;
                        do
                        {
                            if (pFirst.Value.Cell[24] != null)
                            {
                                pFirst.Value.Cell[24] = null;
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[24]);
                            } // if 
                            if (pFirst.Value.Cell[27] != null)
                            {
                                pFirst.Value.Cell[27] = null;
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[27]);
                            } // if 
                            if (pFirst.Value.Cell[33] != null)
                            {
                                pFirst.Value.Cell[33] = null;
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[33]);
                            } // if 
                            pFirst = pFirst.Next;
                        } while (pFirst != null);
                        if (pCell != null)
                        {
                            pCell = null;
                        } // if 
                    }
                    else
                    {
                        isEqual = false;
                    } // if 
                    pCell = null;
                    pFirst = GBBeamHead.First;
                    do
                    {
                        if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Value.Cell[13], pCell))
                        {
                            if (pCell != null)
                            {
                                pCell = null;
                            }
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[13], out pCell);
                        } // if 
                        pFirst = pFirst.Next;
                    } while (pFirst != null);
                    if (pCell != null)
                    {
                        pFirst = GBBeamHead.First;
                        do
                        {
                            if (pFirst.Value.Cell[13] != null)
                            {
                                pFirst.Value.Cell[13] = null;
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[13]);
                            } // if 
                            pFirst = pFirst.Next;
                        } while (pFirst != null);
                        if (pCell != null)
                        {
                            pCell = null;
                        } // if 
                    }
                    else
                    {
                        isEqual = false;
                    } // if 
                    // ChangeRightLeftToLeftRight runs only when both replacements happened and no
                    // span length differed from the first by more than 500.
                    if (isEqual)
                    {
                        if (isCanEqual)
                        {
                            TGsGlobal.WStates.GraphGroup.ChangeRightLeftToLeftRight(this);
                        } // if 
                    } // if 
                } // if
                // 支持的场景：支座配筋相同，净跨距不超过2.5m，跨中通筋，支座配筋与跨中通筋比值与梁截面高约小
                pFirst = GBBeamHead.First;
                // Phase two, per span: decides whether this span's support and mid-span bars merge
                // into one value.
                do
                {
                    branchCheck = 0;
                    if (pFirst.Value.Cell[0] != null && pFirst.Value.Cell[0].GetCellType() == TCellTypes.ect_TBranchNum)
                    {
                        pFirst.Value.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                          TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        {
                            branchCheck = 1;
                        } // if 
                    } // if 
                    isConnectBeam = false; //默认从第一跨开始就设置跨不是悬梁
                    // Every span of a type-1 beam, or of a beam passing IsLittleBeam, merges.
                    if (m_chBeamType == 1 // 20180720增加悬挑梁支持
                        || IsLittleBeam())
                    {
                        isConnectBeam = true;
                    }
                    else
                    {
                        // Otherwise, an unmarked span with integer length L merges in three cases:
                        // L ≤ leftGirth, L at most half a neighbour's length, or the middle left
                        // after the two end thirds at most uDist.
                        if ((branchCheck == 0) && pFirst.Value.Cell[4] != null && pFirst.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                        {
                            pFirst.Value.Cell[4].SizeToStates();
                            num2 = TGsGlobal.WStates.Parameter.Integer.i;
                            if (num2 <= leftGirth)
                            {
                                isConnectBeam = true;
                            } // if 

                            // num7 and num start at L / 3. They are raised to a third of the next
                            // and of the previous span length respectively. For example, L 6000
                            // between two 9000 spans: both become 3000, 6000 − 6000 = 0 ≤ uDist,
                            // so the span merges.
                            num = num7 = (short)(num2 / 3.0f);

                            if (pFirst != GBBeamHead.Last)
                            {
                                if (pFirst.Next.Value.Cell[4] != null && pFirst.Next.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                                {
                                    pFirst.Next.Value.Cell[4].SizeToStates();
                                } // if 
                                num1 = TGsGlobal.WStates.Parameter.Integer.i;
                                // For example, L 1500 next to a 4000 span: 1500 ≤ 2000, so the
                                // span merges.
                                if (num2 <= (num1 / 2))
                                {
                                    isConnectBeam = true;
                                } // if 
                                //20180926 调整为两种情况采用间距小者，因为图集大跨公布三种跨度
                                num3 = (short)(num1 / 3.0f);
                                if (num7 < num3)
                                {
                                    num7 = num3;
                                } // if 
                            } // if 
                            if (pFirst != GBBeamHead.First)
                            {
                                if (pFirst.Previous.Value.Cell[4] != null && pFirst.Previous.Value.Cell[4].GetCellType() == TCellTypes.ect_TInteger)
                                {
                                    pFirst.Previous.Value.Cell[4].SizeToStates();
                                } // if 
                                num1 = TGsGlobal.WStates.Parameter.Integer.i;
                                if (num2 <= (num1 / 2))
                                {
                                    isConnectBeam = true;
                                } // if 
                                //20180926 调整为两种情况采用间距小者，因为图集大跨公布三种跨度
                                num3 = (short)(num1 / 3.0f);
                                if (num < num3)
                                {
                                    num = num3;
                                } // if 
                            } // if 
                            if (num2 - (num + num7) <= uDist)
                            {
                                isConnectBeam = true;
                            } // if 
                        } // if    
                    }
                    // 如为悬挑梁则标跨中钢筋为支座钢筋
                    if (isConnectBeam)
                    {
                        // pCell becomes the largest of this span's slots 24, 33 and 27 and the
                        // facing supports of its neighbours.
                        pCell = null;
                        if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Value.Cell[24], pFirst.Value.Cell[33]))
                        {
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[24], out pCell);
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[33], out pCell);
                        } // if 
                        if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Value.Cell[27], pCell))
                        {
                            if (pCell != null)
                            {
                                pCell = null;
                            }
                            TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Value.Cell[27], out pCell);
                        } // if 
                        if (pFirst != GBBeamHead.Last)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Next.Value.Cell[24], pCell))
                            {
                                if (pCell != null)
                                {
                                    pCell = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Next.Value.Cell[24], out pCell);
                            } // if 
                        } // if 
                        if (pFirst != GBBeamHead.First)
                        {
                            if (TGsGlobal.WStates.GraphGroup.CompMaxCell(pFirst.Previous.Value.Cell[27], pCell))
                            {
                                if (pCell != null)
                                {
                                    pCell = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(pFirst.Previous.Value.Cell[27], out pCell);
                            } // if 
                        } // if 

                        // isDecline is true for a type-1 beam with chLBeamTable 1, or for a beam
                        // passing IsLittleBeam; && binds first, so IsLittleBeam alone is enough.
                        // It forces every replacement below.
                        bool isDecline = false; //是否降标 20190630 解决两跨梁不到2m支座钢筋一边为XX则跨中钢筋显示成XX
                        if (m_chBeamType == 1 && TGsGlobal.WStates.ShowParameter.chLBeamTable == 1 ||
                            IsLittleBeam()) // 小净跨悬臂梁完全贯通
                        {
                            isDecline = true;
                        } // if 
                        if (pCell != null)
                        {
                            // A cell is replaced by pCell when isDecline holds, when
                            // CompSteelRelativeErr is below 0.2, or when IsLittleAs accepts it
                            // with tolerance dif 500.
                            float dif = 500f;//钢筋面积相差在此范围内认为可以合并跨中钢筋
                            bool isEqual = true;
                            if (isDecline || TGsGlobal.WStates.GraphGroup.CompSteelRelativeErr(pCell, pFirst.Value.Cell[24]) < 0.2f ||
                            TGsGlobal.WStates.GraphGroup.IsLittleAs(pCell, pFirst.Value.Cell[24], dif))
                            {
                                if (pFirst.Value.Cell[24] != null)
                                {
                                    pFirst.Value.Cell[24] = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[24]);
                            }
                            else
                            {
                                isEqual = false;
                            } // if
                            if (isDecline || TGsGlobal.WStates.GraphGroup.CompSteelRelativeErr(pCell, pFirst.Value.Cell[27]) < 0.2f ||
                            TGsGlobal.WStates.GraphGroup.IsLittleAs(pCell, pFirst.Value.Cell[27], dif))
                            {
                                if (pFirst.Value.Cell[27] != null)
                                {
                                    pFirst.Value.Cell[27] = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[27]);
                            }
                            else
                            {
                                isEqual = false;
                            } // if 
                            // Slot 33 is replaced only when both of this span's supports were
                            // replaced.
                            if (isEqual)
                            {
                                if (pFirst.Value.Cell[33] != null)
                                {
                                    pFirst.Value.Cell[33] = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Value.Cell[33]);
                            }
                            // The neighbours' facing supports use the same test, independent of
                            // isEqual.
                            if (pFirst != GBBeamHead.Last)
                            {
                                if (isDecline || (TGsGlobal.WStates.GraphGroup.CompSteelRelativeErr(pCell, pFirst.Next.Value.Cell[24]) < 0.2f ||
                                TGsGlobal.WStates.GraphGroup.IsLittleAs(pCell, pFirst.Next.Value.Cell[24], dif)))
                                {
                                    if (pFirst.Next.Value.Cell[24] != null)
                                    {
                                        pFirst.Next.Value.Cell[24] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Next.Value.Cell[24]);
                                } // if 
                            } // if 
                            if (pFirst != GBBeamHead.First)
                            {
                                if (isDecline || (TGsGlobal.WStates.GraphGroup.CompSteelRelativeErr(pCell, pFirst.Previous.Value.Cell[27]) < 0.2f ||
                                TGsGlobal.WStates.GraphGroup.IsLittleAs(pCell, pFirst.Previous.Value.Cell[27], dif)))
                                {
                                    if (pFirst.Previous.Value.Cell[27] != null)
                                    {
                                        pFirst.Previous.Value.Cell[27] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(pCell, out pFirst.Previous.Value.Cell[27]);
                                } // if 
                            } // if 
                            if (pCell != null)
                            {
                                pCell = null;
                            } // if 
                        } // if 
                    } // if 
                    pFirst = pFirst.Next;
                } while (pFirst != null);
            } // if 
        }

        /// <summary>
        /// Runs BTThrough. CheckThroughDiamSameAsAbut calls it after FillContent.
        /// </summary>
        public void BTPostProcess() 
        {
            BTThrough();
        }

        public bool CanThrough()
        {
            // True when every span's slots 24 and 27 of a listed steel type match Cell[5] group
            // for group; support cells of other types are not checked. Cell[5] must be TMsteel9 or
            // TPMsteel.
            if (Cell[5] == null)
            {
                return false;
            }
            if (GBBeamHead == null || GBBeamHead.First == null)
            {
                return false;
            }
            sbyte tt1 = this.Cell[5].GetCellType();
            if (tt1 != TCellTypes.ect_TMsteel9 && tt1 != TCellTypes.ect_TPMsteel)
            {
                // 其他类型
                return false;
            }
            // The second-group values stay 0 when Cell[5] is TMsteel9.
            int a = 0;
            sbyte diameter, type, number, diameter3, type3, number3;
            diameter3 = (sbyte)a;
            type3 = (sbyte)a;
            number3 = (sbyte)a;
            diameter = (sbyte)a;
            type = (sbyte)a;
            number = (sbyte)a;

            this.Cell[5].SizeToStates();

            //支座钢筋与跨中钢筋规格都相同
            if (tt1 == TCellTypes.ect_TPMsteel)
            {
                diameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                type = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                number = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                diameter3 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                type3 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                number3 = TGsGlobal.WStates.Parameter.PlusSteel.number2;
            }
            else if (tt1 == TCellTypes.ect_TMsteel9)
            {
                diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                type = TGsGlobal.WStates.Parameter.Steel.type;
                number = TGsGlobal.WStates.Parameter.Steel.number;
            }

            TCell pCell;
            // level alternates between 24 and 27 on each span before moving to the next, so the
            // supports are checked in order along the beam.
            short level = 24;
            TLinkedListNode<TGBBeam> pFirst = GBBeamHead.First;
            while (true)
            {
                pCell = pFirst.Value.Cell[level];
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    tt1 = pCell.GetCellType();
                    switch (tt1)
                    {
                        case TCellTypes.ect_TMsteel9:
                            if (diameter != TGsGlobal.WStates.Parameter.Steel.diameter)
                            {
                                return false;
                            }
                            if (type != TGsGlobal.WStates.Parameter.Steel.type)
                            {
                                return false;
                            }
                            if (number != TGsGlobal.WStates.Parameter.Steel.number)
                            {
                                return false;
                            }

                            // A single-group support cannot match a Cell[5] that has a second
                            // group.
                            if (number3 != 0)
                            {
                                return false;
                            }
                            break;
                        // Both groups must match. For example, a TMsteel9 Cell[5] of 2 × 20
                        // against a support of 2 × 20 + 2 × 22 fails because diameter2 is 22 and
                        // diameter3 is 0.
                        case TCellTypes.ect_TPMsteel:
                            if (diameter != TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                            {
                                return false;
                            }
                            if (type != TGsGlobal.WStates.Parameter.PlusSteel.type1)
                            {
                                return false;
                            }
                            if (number != TGsGlobal.WStates.Parameter.PlusSteel.number1)
                            {
                                return false;
                            }
                            if (diameter3 != TGsGlobal.WStates.Parameter.PlusSteel.diameter2)
                            {
                                return false;
                            }
                            if (type3 != TGsGlobal.WStates.Parameter.PlusSteel.type2)
                            {
                                return false;
                            }
                            if (number3 != TGsGlobal.WStates.Parameter.PlusSteel.number2)
                            {
                                return false;
                            }
                            break;
                        case TCellTypes.ect_TTMsteel:
                            if (diameter != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
                            {
                                return false;
                            }
                            if (type != TGsGlobal.WStates.Parameter.TwoRowSteel.type1)
                            {
                                return false;
                            }
                            if (number != TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                            {
                                return false;
                            }

                            if (number3 != 0)
                            {
                                return false;
                            }

                            break;
                        case TCellTypes.ect_TPTwoRow:
                            if (diameter != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1)
                            {
                                return false;
                            }
                            if (type != TGsGlobal.WStates.Parameter.PlusTwoRow.type1)
                            {
                                return false;
                            }
                            if (number != TGsGlobal.WStates.Parameter.PlusTwoRow.number1)
                            {
                                return false;
                            }
                            // Cell[5]'s second group is compared with this type's third group.
                            if (diameter3 != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3)
                            {
                                return false;
                            }
                            if (type3 != TGsGlobal.WStates.Parameter.PlusTwoRow.type3)
                            {
                                return false;
                            }
                            if (number3 != TGsGlobal.WStates.Parameter.PlusTwoRow.number3)
                            {
                                return false;
                            }

                            break;
                        case TCellTypes.ect_TPThreeRow:
                            if (diameter != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1)
                            {
                                return false;
                            }
                            if (type != TGsGlobal.WStates.Parameter.PlusThreeRow.type1)
                            {
                                return false;
                            }
                            if (number != TGsGlobal.WStates.Parameter.PlusThreeRow.number1)
                            {
                                return false;
                            }
                            if (diameter3 != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3)
                            {
                                return false;
                            }
                            if (type3 != TGsGlobal.WStates.Parameter.PlusThreeRow.type3)
                            {
                                return false;
                            }
                            if (number3 != TGsGlobal.WStates.Parameter.PlusThreeRow.number3)
                            {
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                }
                if (level == 24)
                {
                    level = 27;
                }
                else
                {
                    level = 24;
                    pFirst = pFirst.Next;
                    if (pFirst == null)
                    {
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 填充连续梁自定义参数
        /// </summary>
        /// <param name="through">是否能完全贯通</param>
        /// <param name="isbeam">是否需要带B/T 框梁和非框架梁需要添加B/T,空心次梁和空心主梁不需要添加B/T</param>
        public void FillShareParam(Autodesk.Revit.DB.Element pEle, sbyte through, sbyte isbeam)
        {
            // With a null element, nothing is written. Values are written through
            // TGsGlobal.States.GraphGroup.ModEleProperty, while the formatting reads
            // TGsGlobal.WStates.
            if (pEle == null)
            {
                return;
            }
            // Section text is written only when Cell[1] is a TWSect.
            if (Cell[1] != null && Cell[1].GetCellType() == TCellTypes.ect_TWSect)
            {
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁截面", Cell[1].GetCellStr(false));
            }
            string mark;
            // Stirrup text needs Cell[2] and Cell[3] as TWSect2 and Cell[4] as TInteger. stand and
            // zoom are the two spacings.
            if (Cell[2] != null && Cell[2].GetCellType() == TCellTypes.ect_TWSect2 &&
                Cell[3] != null && Cell[3].GetCellType() == TCellTypes.ect_TWSect2
                && Cell[4] != null && Cell[4].GetCellType() == TCellTypes.ect_TInteger)
            {
                Cell[2].SizeToStates();
                short stand = TGsGlobal.WStates.Parameter.Density.interval;
                Cell[3].SizeToStates();
                short zoom = TGsGlobal.WStates.Parameter.Density.interval;
                Cell[4].SizeToStates();
                // With chShow65 on, diameter 6 prints as 6.5. For example, diameter 8, spacings
                // 200 and 100, and integer 2 give the symbol + "8@200/100(2)". Equal spacings give
                // the symbol + "8@200(2)".
                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                {
                    if (stand == zoom)
                    {
                        mark = String.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5, stand, TGsGlobal.WStates.Parameter.Integer.i);
                    }
                    else
                    {
                        mark = String.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5, stand, zoom, TGsGlobal.WStates.Parameter.Integer.i);
                    }
                }
                else
                {
                    if (stand == zoom)
                    {
                        mark = String.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, stand, TGsGlobal.WStates.Parameter.Integer.i);
                    }
                    else
                    {
                        mark = String.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, stand, zoom, TGsGlobal.WStates.Parameter.Integer.i);
                    }
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁箍筋", mark);
            }
            //填充是否带B/T
            bool noBeam;
            // isbeam −1 turns on the B and T prefixes; any other value leaves them off.
            if (isbeam == -1)
            {
                noBeam = true;
            }
            else
            {
                noBeam = false;
            }
            if (Cell[5] != null)
            {
                mark = "";
                string bottomMark = "";
                TCell c0;
                // Bottom text comes from IsBottomSteelInCon, whose fallback reads the flags
                // SetCellShow sets.
                if ((c0 = IsBottomSteelInCon()) != null)
                {
                    c0.SizeToStates();
                    if (c0.GetCellType() == TCellTypes.ect_TMsteel9)
                    {
                        if (TGsGlobal.WStates.Parameter.Steel.m_chNum > 0)
                        {
                            // Adds the suffix (-m) when m_chNum is positive. For example, 4 bars
                            // of 20 with m_chNum 2 give 4 + symbol + "20(-2)".
                            bottomMark = String.Format("{0}{1}{2}(-{3})", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter, TGsGlobal.WStates.Parameter.Steel.m_chNum);
                        }
                        else
                        {
                            bottomMark = String.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                        }
                    }
                    else if (c0.GetCellType() == TCellTypes.ect_TTMsteel)
                    {
                        // When both rows share a diameter, the text is total count, symbol,
                        // diameter, then the row counts with number2 first. For example, number1
                        // 2, number2 4 and diameter 25 give 6 + symbol + "25 4/2".
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 == TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                            }
                            else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2} {3}(-{4})/{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                            }
                            else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2} {3}/{4}(-{5})", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                            }
                            else
                            {
                                bottomMark = String.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                            }
                        }
                        else
                        {
                            // With different diameters, the number2 group is written before the
                            // number1 group, both with the type1 symbol.
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}(-{7})", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                            }
                            else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                            }
                            else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0)
                            {
                                bottomMark = String.Format("{0}{1}{2}/{3}{4}{5}(-{6})", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                            }
                            else
                            {
                                bottomMark = String.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                            }
                        }
                    }
                    else if (c0.GetCellType() == TCellTypes.ect_TPMsteel)
                    {
                        // Two groups joined by +, each with an optional (-m) suffix.
                        if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 > 0)
                        {
                            bottomMark = String.Format("{0}{1}{2}(-{3})+{4}{5}{6}(-{7})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2);
                        }
                        else if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 > 0)
                        {
                            bottomMark = String.Format("{0}{1}{2}+{3}{4}{5}(-{6})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2);
                        }
                        else if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 > 0)
                        {
                            bottomMark = String.Format("{0}{1}{2}(-{3})+{4}{5}{6}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                        }
                        else
                        {
                            bottomMark = String.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                        }
                    }
                    else if (c0.GetCellType() == TCellTypes.ect_TPTwoRow)
                    {
                        // Bottom texts for TPTwoRow and TPThreeRow come from GraphGroup helpers
                        // that fill bottomMark.
                        TGsGlobal.WStates.GraphGroup.GetBottomPlusTwoRowStr(ref bottomMark);
                    }
                    else if (c0.GetCellType() == TCellTypes.ect_TPThreeRow)
                    {
                        TGsGlobal.WStates.GraphGroup.GetBottomPlusThreeRowStr(ref bottomMark);
                    }
                }
                bool isConnectBeam = false;
                // CanThrough runs only when through is 0 or Cell[5] is TPMsteel; otherwise
                // isConnectBeam stays false.
                if (through == 0 || this.Cell[5].GetCellType() == TCellTypes.ect_TPMsteel)
                {
                    isConnectBeam = CanThrough();
                }
                // Reloads Cell[5] after IsBottomSteelInCon's cell and CanThrough have overwritten
                // the shared Parameter. The reads below depend on this order.
                Cell[5].SizeToStates();
                mark = "";
                switch (this.Cell[5].GetCellType())
                {
                    case TCellTypes.ect_TMsteel9:
                        // When not through-capable and through is 0, the text is bracketed, for
                        // example "(2" + symbol + "20)"; otherwise it is plain.
                        if (!isConnectBeam && through == 0)
                        {
                            mark = String.Format("({0}{1}{2})", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                        }
                        else
                        {
                            mark = String.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                        }
                        break;
                    case TCellTypes.ect_TPMsteel:
                        // When through-capable, both groups are plain; otherwise the second group
                        // is bracketed.
                        if (isConnectBeam)
                        {
                            mark = String.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                        }
                        else
                        {
                            mark = String.Format("{0}{1}{2}+({3}{4}{5})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                        }
                        break;
                    case TCellTypes.ect_TTMsteel:
                        // Different row diameters give n1 d1 / n2 d2. The same diameter gives
                        // total, symbol, diameter, then n1/n2.
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                        {
                            mark = String.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                        }
                        else
                        {
                            mark = String.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2);
                        }
                        break;
                    case TCellTypes.ect_TPTwoRow:
                        // A third group puts n3 d3 after n1 d1 with +, ahead of / n2 d2.
                        if (TGsGlobal.WStates.Parameter.PlusTwoRow.number3 > 0)
                        {
                            mark = String.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}",
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number3, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3,
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                        }
                        else if (TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1 == TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2)
                        {
                            mark = String.Format("{0}{1}{2} {3}/{4}",
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.Parameter.PlusTwoRow.number2);
                        }
                        else
                        {
                            mark = String.Format("{0}{1}{2}/{3}{4}{5}",
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                        }
                        break;
                    case TCellTypes.ect_TPThreeRow:
                        // When all used diameters are equal, the text is total, one diameter, then
                        // (n1 + n3)/n2/n4.
                        if (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2 &&
                            TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4
                            && (TGsGlobal.WStates.Parameter.PlusThreeRow.number3 == 0 || TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3))
                        {
                            short n1 = (short)(TGsGlobal.WStates.Parameter.PlusThreeRow.number4 + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3);
                            mark = String.Format("{0}{1}{2} {3}/{4}/{5}", n1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1, TGsGlobal.WStates.Parameter.PlusThreeRow.number1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3, TGsGlobal.WStates.Parameter.PlusThreeRow.number2, TGsGlobal.WStates.Parameter.PlusThreeRow.number4);
                        }
                        else if (TGsGlobal.WStates.Parameter.PlusThreeRow.number3 > 0)
                        {
                            mark = String.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}/{9}{10}{11}",
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number3, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3,
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4
                            );
                        }
                        else
                        {
                            mark = String.Format("{0}{1}{2}/{3}{4}{5}/{6}{7}{8}",
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                TGsGlobal.WStates.Parameter.PlusThreeRow.number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1), TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4
                                );
                        }
                        break;
                }
                // Prefixes go only on non-empty texts, and empty texts are not written.
                if (noBeam)
                {
                    if (mark.Length > 0)
                    {
                        mark = "B" + mark;
                    }
                    if (bottomMark.Length > 0)
                    {
                        bottomMark = "T" + bottomMark;
                    }
                }
                if (mark.Length > 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁贯通和架立筋", mark);
                }
                if (bottomMark.Length > 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁底筋", bottomMark);
                }
            }
            if (this.Cell[6] != null &&
                this.Cell[6].GetCellType() == TCellTypes.ect_TMsteel9 &&
                this.Cell[6].GetCellShow() == 1)
            {
                Cell[6].SizeToStates();
                mark = "";
                // A non-negative count writes G + count, unless chNoMarkWaist is set. A negative
                // count writes N with its absolute value; for example, −4 gives N4 + symbol +
                // diameter.
                if (TGsGlobal.WStates.Parameter.Steel.number >= 0)
                {
                    if (TGsGlobal.WStates.ShowParameter.chNoMarkWaist == 0)
                    {
                        mark = String.Format("G{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                    }
                }
                else
                {
                    mark = String.Format("N{0}{1}{2}", Math.Abs(TGsGlobal.WStates.Parameter.Steel.number), TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                }
                if (mark.Length > 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁腰筋", mark);
                }
            }
            if (this.Cell[7] != null &&
               this.Cell[7].GetCellType() == TCellTypes.ect_THeigh &&
               this.Cell[7].GetCellShow() == 1)
            {
                Cell[7].SizeToStates();
                float fH = TGsGlobal.WStates.Parameter.Heigh.heigh;
                // A height under 0.001 in size gives (0.0). A height whose thousandths digit is 0
                // after truncation gets two decimals, else three, and positive heights carry +.
                // For example, 0.125 gives (+0.125) and −0.5 gives (-0.50).
                if (Math.Abs(fH) < 0.001)
                {
                    mark = "(0.0)";
                }
                else if (fH < 0)
                {
                    if (((int)(fH * 1000)) % 10 == 0)
                    {
                        mark = String.Format("({0:F2})", fH);
                    }
                    else
                    {
                        mark = String.Format("({0:F3})", fH);
                    }
                }
                else
                {
                    if (((int)(fH * 1000)) % 10 == 0)
                    {
                        mark = String.Format("(+{0:F2})", fH);
                    }
                    else
                    {
                        mark = String.Format("(+{0:F3})", fH);
                    }
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁标高", mark);
            }
        }

    }
}

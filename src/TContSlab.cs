/*
 * A graph object that owns an ordered list of TWSlab strips and mostly passes each operation on to
 * every strip in list order. Write emits graphtype, number, the show flag and a signed-byte strip
 * count, then each strip after renumbering. Read starts at number, so the graphtype that Write
 * puts first must already be consumed by the caller. m_chShowOnlyNumber is not in the stream and
 * keeps its constructor value of 1 after Read.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 基础端跨板
    /// </summary>
    public class TContSlab : TWGraph
    {
        /// <summary>
        /// 显示板区域号
        /// </summary>
        public sbyte m_chShowNumber;

        /// <summary>
        /// 仅显示数字
        /// </summary>
        public sbyte m_chShowOnlyNumber;

        /// <summary>
        /// 基础板的各个板带
        /// </summary>
        public TLinkedList<TWSlab> SlabHead;

        public TContSlab()
        {
            // Type tag 17 is the first value Write emits.
            graphtype = 17;
            SlabHead = new TLinkedList<TWSlab>();
            m_chShowNumber = 1;

            m_chShowOnlyNumber = 1;
        }

        ~TContSlab()
        {
            if (SlabHead != null)
            {
                SlabHead.Clear();
                SlabHead = null;
            }
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            stream.Write(m_chShowNumber);

            // The count is stored as a signed byte, so only up to 127 strips round-trip as a
            // positive count.
            var num = (sbyte)0;

            if (SlabHead != null)
            {
                num = (sbyte)SlabHead.Count;
            }
            stream.Write(num);

            if (SlabHead != null)
            {
                var num2 = (sbyte)0;
                foreach (TWSlab tWSlab in SlabHead)
                {
                    // Strips are renumbered 1..n in list order on every write. The stored
                    // branchnum values therefore always match the current list order.
                    num2 += 1;
                    tWSlab.branchnum = num2;
                    tWSlab.Write(stream);
                }
            }
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_chShowNumber = stream.ReadSByte();
            var num = stream.ReadSByte();
            // Each strip is appended before it is read. On failure the partly read strip stays in
            // SlabHead, the remaining strips are not read, and false is returned.
            for (short num2 = 0; num2 < (short)num; num2 += 1)
            {
                var tWSlab = new TWSlab();
                SlabHead.AddLast(tWSlab);
                if (!tWSlab.Read(stream))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 为所有直线段添加基础端跨板区域
        /// </summary>
        public void SetContSlab(TContSlab csb)
        {
            // Unlike the other methods, this one has no null check on SlabHead. Each strip is
            // pointed at the given container.
            foreach (TWSlab tWSlab in SlabHead)
            {
                tWSlab.ContSlab = csb;
            }
        }

        /// <summary>
        /// 按照反序重排序号
        /// </summary>
        public void AntNumber()
        {
            if (SlabHead != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    // With 3 strips, branchnum 1 becomes 3, 2 stays 2, and 3 becomes 1. The result
                    // only stays in 1..Count if the numbers already run 1..Count, as Write leaves
                    // them.
                    tWSlab.branchnum = (sbyte)(SlabHead.Count - tWSlab.branchnum + 1);
                }
            }
        }

        /// <summary>
        /// 判断x,y是否在板区域内
        /// </summary>
        public TWSlab OnSlab(float x, float y)
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                // The first strip that contains the point is returned, so where strips overlap the
                // earlier one in the list wins. The method returns null when no strip matches.
                foreach (TWSlab tWSlab in SlabHead)
                {
                    if (tWSlab.OnGraph(x, y))
                    {
                        return tWSlab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 钢筋号排序
        /// </summary>
        public void SortSreinforce()
        {
            if (SlabHead != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    tWSlab.SortSreinforce();
                }
            }
        }

        public bool AssignReinforce()
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    // Assignment stops at the first strip that fails. Strips earlier in the list
                    // keep what they were assigned.
                    if (!tWSlab.AssignReinforce())
                        return false;
                }
            }
            return true;
        }

        public void FormReinfNo()
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    tWSlab.FormReinfNo();
                }
            }
        }

        /// <summary>
        /// 修改板上钢筋信息
        /// </summary>
        public void ChangeSlabReinforce(TWGraph g1, TWGraph g2)
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    // Every strip receives the same pair of graphs, in list order.
                    tWSlab.ChangeSlabReinforce(g1, g2);
                }
            }
        }

        public void ChangeSlabReinforce1(TWGraph g1, TWGraph g2, TWGraph g3)
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    tWSlab.ChangeSlabReinforce1(g1, g2, g3);
                }
            }
        }

        public void NullSlabReinforce(TWGraph gn)
        {
            if (SlabHead != null && SlabHead.First != null)
            {
                foreach (TWSlab tWSlab in SlabHead)
                {
                    tWSlab.NullSlabReinforce(gn);
                }
            }
        }
    }
}

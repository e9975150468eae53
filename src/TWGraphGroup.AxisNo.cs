/*
 * Labels unlabelled grid axes in GraphHead. It first collects the labels already in use, then
 * splits the unlabelled axes into steep and flat groups and sorts each group by midpoint. The
 * steep group is numbered with digits and the flat group with letters, skipping labels that are
 * taken; both passes share one used-label set.
 */
using System;
using System.Collections.Generic;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// 给 GraphHead 中没有轴号的轴线(TEdgeAxis)编号：竖向轴线从左到右 1,2,3…，其它轴线从下到上
        /// A,B,C…(不用 I、O、Z，用完后 AA,BA… )。已用的轴号跳过，同一位置的轴线取同一轴号。
        /// </summary>
        public void FormRevitAxisNo()
        {
            if (GraphHead == null || GraphHead.First == null)
            {
                return;
            }
            HashSet<string> usedNos = new HashSet<string>();
            List<TEdgeAxis> vertAxes = new List<TEdgeAxis>();
            List<TEdgeAxis> horzAxes = new List<TEdgeAxis>();
            for (TLinkedListNode<TWGraph> node = GraphHead.First; node != null; node = node.Next)
            {
                TEdgeAxis pAxis = node.Value as TEdgeAxis;
                // Both the TEdgeAxis type and graph type 13 must hold; any other graph is ignored.
                if (pAxis == null || node.Value.GetGraphType() != 13)
                {
                    continue;
                }
                if (pAxis.title != null && pAxis.title.Length > 0)
                {
                    // Existing labels are only reserved, never changed, so new numbering steps
                    // over them.
                    usedNos.Add(pAxis.title);
                }
                else if (Math.Abs(pAxis.x2 - pAxis.x1) < Math.Abs(pAxis.y2 - pAxis.y1))
                {
                    // An axis counts as vertical only when |dx| < |dy|; an axis at exactly 45
                    // degrees goes to the letter group.
                    vertAxes.Add(pAxis);
                }
                else
                {
                    horzAxes.Add(pAxis);
                }
            }
            // 竖向轴线按中点 x 排序，水平轴线按中点 y 排序
            vertAxes.Sort((a, b) => (a.x1 + a.x2).CompareTo(b.x1 + b.x2));
            horzAxes.Sort((a, b) => (a.y1 + a.y2).CompareTo(b.y1 + b.y2));
            NumberAxes(vertAxes, true, usedNos);
            NumberAxes(horzAxes, false, usedNos);
        }

        private void NumberAxes(List<TEdgeAxis> axes, bool bVert, HashSet<string> usedNos)
        {
            const string sLetters = "ABCDEFGHJKLMNPQRSTUVWXY";
            // iNo keeps climbing through the whole group, including the values skipped because
            // their label was taken.
            int iNo = 0;
            float fPrePos = 0;
            string sPreNo = null;
            foreach (TEdgeAxis pAxis in axes)
            {
                float fPos = bVert ? 0.5f * (pAxis.x1 + pAxis.x2) : 0.5f * (pAxis.y1 + pAxis.y2);
                // 与上一根轴线在同一位置(误差 1mm, 用户单位为 m)，共用轴号
                if (sPreNo != null && Math.Abs(fPos - fPrePos) < 0.001f)
                {
                    // Only the previous axis is compared, so coincident axes share a label only
                    // when the sort has put them next to each other.
                    pAxis.title = sPreNo;
                    continue;
                }
                string sNo;
                do
                {
                    if (bVert)
                    {
                        sNo = (iNo + 1).ToString();
                    }
                    else
                    {
                        // The first letter cycles through the 23 letters and a suffix letter is
                        // added from iNo / 23 - 1. So iNo 22 gives "Y", 23 gives "AA", 24 gives
                        // "BA" and 46 gives "AB".
                        sNo = sLetters[iNo % sLetters.Length].ToString();
                        if (iNo >= sLetters.Length)
                        {
                            sNo += sLetters[iNo / sLetters.Length - 1];
                        }
                    }
                    iNo++;
                } while (usedNos.Contains(sNo));
                // Recording the label keeps later axes in this group and the next pass from
                // reusing it.
                usedNos.Add(sNo);
                pAxis.title = sNo;
                sPreNo = sNo;
                fPrePos = fPos;
            }
        }
    }
}

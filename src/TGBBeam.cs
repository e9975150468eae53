/*
 * Holds one beam span's annotations in 55 cell slots and turns them into a byte stream, a section
 * code, a trimmed bottom-bar annotation and Revit element property strings. To read a cell, a
 * method calls SizeToStates on it and then reads the decoded values from the shared
 * TGsGlobal.WStates.Parameter block. A value must therefore be read or copied before another cell
 * is decoded, and edits go back into the cell through StatesToSize. Write and Read walk the slots
 * in index order, and BeamBottomCut rewrites slot 13 using support bar areas from GraphGroup.
 * FillShareParam uses SameEndDensity, which in turn uses IsXBL, to decide how stirrup text is
 * split between end properties and the middle property.
 */
namespace PrivoNia{
    using System;
    using System.IO;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;

    /// <summary>
    /// Pairs the span's cells with its continuous beam. GBContBeam is read only by FillShareParam,
    /// where a null value sends the elevation text down the bracketed two-or-three-decimal branch.
    /// </summary>
    public class TGBBeam
    {
        /// <summary>
        /// Fixed 55-slot store indexed by position. A null slot means that annotation is absent.
        /// The methods test a slot for null and for its CellType before decoding it; for example,
        /// slot 41 counts only when it is Integer.
        /// </summary>
        public TCell[] Cell;
        public TGBContBeam GBContBeam;
        public sbyte m_chRightToLeft;
        public TLinkedList<TBeamPoint> PointHead;
        public int m_iGLDSpanLen;

        /// <summary>
        /// Every slot starts null, so a freshly built beam is written by Write as 55 one-byte -1
        /// flags.
        /// </summary>
        public TGBBeam()
        {
            Cell = new TCell[55];
        }

        ~ TGBBeam()
        {
            Cell = null;
        }
        /// <summary>
        /// Emits all 55 slots in index order, so the stream always holds exactly 55 entries for
        /// Read to restore by position. A present cell writes its own encoding, and an empty slot
        /// writes the single sbyte -1.
        /// </summary>
        public void Write(BinaryWriter stream)
        {
            short i;
            sbyte Flag = -1;
            for (i = ((short)(0)); (i) < 55; i++)
            {
                if (Cell[i] != null)
                    Cell[i].Write(stream);
                else
                    stream.Write((sbyte)Flag);
            }
        }
        /// <summary>
        /// Restores the slots in the order Write used, delegating each entry to
        /// GraphGroup.ReadACell. It returns false at the first entry that fails; by then the lower
        /// slots have already been overwritten, so the beam is left partly loaded.
        /// </summary>
        public bool Read(BinaryReader stream)
        {
            TCell pCell = null;
            bool bRtn;
            for (short i = ((short)(0)); (i) < 55; i++)
            {
                // pCell is passed by ref and reused for every slot, so whatever ReadACell leaves
                // in it, null included, becomes slot i.
                bRtn = TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref pCell);
                if (!bRtn)
                    return false;
                Cell[i] = pCell;
            }
            return true;
        }
        /// <summary>
        /// True only when slot 0 is a hide-type cell whose decoded BranchNum text contains a P in
        /// either case. SameEndDensity returns true at once for such a beam, and BeamBottomCut
        /// repeats the same test to leave the bottom bars alone.
        /// </summary>
        public bool IsXBL()
        {
            if (Cell[0] != null && Cell[0].GetCellType() == CellType.hide)
            {
                // Decoding has to come before the Contains checks, because BranchNum is read from
                // the shared parameter block and not from the cell itself.
                Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                    return true;
            }
            return false;
        }
        //获取梁截面类型,是否是异形梁,矩形梁返回1,横为U,竖为V,左斜W,右斜X,昼字Y,'Z'代表自动生成截面,返回'S'为失败。
        //根据截面标识,返回  1为矩形,12为U变形，13为V变形，14为W变形(左斜)，15为X变形(右斜)，16为Y变形(里斜)，17为Y变形(外斜)，18为Z变形，19为自生成Z型截面
        public sbyte GetBeamSect()
        {
            // 这个pState是截面
            if (Cell[2] == null)
                return (sbyte)BeamType.R;
            // Maps the first character of slot 2's string to a BeamType. A missing slot, a
            // non-string slot or any other first letter gives R. The comparison is case-sensitive,
            // so a lowercase u also yields R.
            if (Cell[2].GetCellType() != CellType.cString)
                return (sbyte)BeamType.R;
            Cell[2].SizeToStates();
            // 把截面截取，获取特征文字
            string chr = TGsGlobal.WStates.Parameter.MyString.str.Substring(0, 1);
            if (chr == "U")
                return (sbyte)BeamType.U;
            else if (chr == "V")
                return (sbyte)BeamType.V;
            else if (chr == "W")
                return (sbyte)BeamType.W;
            else if (chr == "X")
                return (sbyte)BeamType.X;
            else if (chr == "Y")
                return (sbyte)BeamType.Y;
            else if (chr == "Z")
                return (sbyte)BeamType.Z;
            return (sbyte)BeamType.R;
        }
        //梁底筋上让， 首先设定一个底筋系数的最小取值
        public void BeamBottomCut()
        {
            // Trims the bottom-bar annotation in slot 13 so that only enough bars to cover the
            // area fDelta remain counted. The number set aside in each bar group goes into the
            // m_chNum fields and is saved with StatesToSize. The method leaves the annotation
            // unchanged when slot 13 is empty, the P test passes, slot 4 holds at most 2000, slot
            // 41 gives no limit, or a plain Steel annotation already has no more bars than the
            // limit.
            if (Cell[13] == null)//底筋为空
                return;
            if (Cell[0] != null && Cell[0].GetCellType() == CellType.hide)
            {
                //主筋判断
                Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                    return;
            }
            if (Cell[4] != null && Cell[4].GetCellType() == CellType.Integer)
            {
                //梁跨对比
                Cell[4].SizeToStates();
                if (TGsGlobal.WStates.Parameter.Integer.i <= 2000)
                    return; //跨径太小那么就不让底筋
            }
            // oBottomNumLmt acts as both a switch and a floor. Zero stops all trimming; otherwise,
            // where the code applies it, a group keeps at least this many bars, less the bars
            // already kept in earlier groups.
            short oBottomNumLmt = 0;//底筋数量限制
            if (Cell[41] != null && Cell[41].GetCellType() == CellType.Integer)
            {
                //箍筋肢数
                Cell[41].SizeToStates();//处理
                oBottomNumLmt = TGsGlobal.WStates.Parameter.Integer.i;
            }
            if (oBottomNumLmt == 0)//没有底筋箍筋肢数的话就不让
                return;

            //选底筋
            if (Cell[13].GetCellType() == CellType.Steel && ((TSteel)Cell[13]).number <= oBottomNumLmt)//直接钢筋底筋,根数已经小于等于箍筋了,退出
                return;//其它钢筋形式不做控制
            float fDelta = 0f;//面积差
            float fMainSteelArea;//主筋面积
            // chGBLoadState starts at 5 and is overwritten through the ref argument. Only a state
            // of 3 or less reaches the support-bar minimum below; if the call leaves 5, fDelta is
            // used as returned.
            sbyte chGBLoadState = 5;//荷载设定
            //左右支座平均钢筋面积比
            fDelta = TGsGlobal.WStates.GraphGroup.GetLeftRightBottomAs(this, ref chGBLoadState);
            // For states up to 3, fDelta is raised to at least fCoe times the area of each of the
            // support annotations in slots 24 and 27, and the larger value wins. With state 2,
            // fCoe is 0.3, so support areas of 1000 and 1500 lift an fDelta of 200 first to 300,
            // then to 450.
            if (chGBLoadState <= 3)
            {
                float fCoe;
                if (chGBLoadState < 1)
                    fCoe = 0.5f;//左
                else
                    fCoe = 0.3f;//中右取系数0.3
                //比例则继续，确定两增强筋
                if (Cell[24] != null && Cell[24].GetCellType() != CellType.cString)
                {
                    fMainSteelArea = TGsGlobal.WStates.GraphGroup.GetAs(Cell[24], 3, TGsGlobal.WStates.GeneralInform.beammainsteel); //钢筋面积，考虑整个跨
                    if (fDelta < fCoe * fMainSteelArea)
                        fDelta = fCoe * fMainSteelArea;
                }
                if (Cell[27] != null && Cell[27].GetCellType() != CellType.cString)
                {
                    fMainSteelArea = TGsGlobal.WStates.GraphGroup.GetAs(Cell[27], 3, TGsGlobal.WStates.GeneralInform.beammainsteel); //钢筋面积，考虑整个跨
                    if (fDelta < fCoe * fMainSteelArea)
                        fDelta = fCoe * fMainSteelArea;
                }
            }//if chGBLoadState <= 3
            short oMinNum;//这个代表两种钢筋的最小情况
            short oMaxNum;//代表两种钢筋的最大情况
            sbyte chMinDiameter;//取其中一种小的直径
            sbyte chMaxDiameter;//以及大的直径
            sbyte chDia3;//第三种钢筋
            short oNum3;//以及按这个方式来进行计算
            float fMainSteelArea1;
            float fMainSteelArea2;
            // Decoding slot 13 fills the shared block for its type. Each case then reads counts
            // and diameters from that block, edits its m_chNum fields and commits them with
            // StatesToSize. A case that breaks before StatesToSize leaves the annotation as it
            // was; an unlisted cell type also changes nothing.
            Cell[13].SizeToStates();
			int i;
			int j;
            switch (Cell[13].GetCellType())
            {
                // Two groups: group 1 (number1, diameter1) is used up first, then group 2
                // (number2, diameter2). chMinDiameter and chMaxDiameter hold group 1's and group
                // 2's diameters in that order, and oMinNum holds their combined count.
                case (int)CellType.PlusSteel:// 直接加钢筋
                    chMinDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    chMaxDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                    oNum3 = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                    oMaxNum = TGsGlobal.WStates.Parameter.PlusSteel.number2;
                    oMinNum = (short)(TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2);
                    if (oMinNum <= oBottomNumLmt)//已经小于等于最小的了,不再减少了
                        break;
                    // A non-positive diameter would make the per-bar area in the divisions below
                    // zero or negative, and a negative fDelta has no bars to count, so either
                    // stops the case.
                    if (chMinDiameter <= 0 || chMaxDiameter <= 0 || fDelta < 0)
                        break;//右标出错
                    // Area of all of group 1: for example, 4 bars of diameter 20 give 4 × 0.25 ×
                    // 3.1415925 × 400 ≈ 1256.6.
                    fMainSteelArea = (float)(oNum3 * 0.25 * 3.1415925 * chMinDiameter * chMinDiameter);//底部加的小钢筋面积
                    if (oNum3 > oBottomNumLmt && fDelta <= fMainSteelArea)
                    {
                        //判断是否底筋上浮
                        i = (int)(fDelta / ((float)(0.25 * chMinDiameter * chMinDiameter * 3.1415925)) + 0.99f);//拆分后的根数
                        if (i < oBottomNumLmt)
                            i = oBottomNumLmt;
                        if (i < oNum3)//并且保证符合成束要求
                        {
                            // When the annotation's total bar count is even, the number set aside
                            // (group count minus kept) is rounded down to an even number by
                            // keeping one more bar where needed. With 5 bars in group 1, 3 in
                            // group 2 and i = 2, j goes from 3 to 2, i becomes 3 and m_chNum1 gets
                            // 2.
                            if ((oNum3 + oMaxNum) % 2 == 0)
                            {
                                j = oNum3 - i;
                                j = (short)(j / 2 * 2);
                                i = (oNum3 - j);
                            }
                            // Group 1 keeps i bars and sets aside the rest. m_chNum2 is set to the
                            // whole of group 2, which sets that group aside entirely because group
                            // 1 already covers fDelta.
                            TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 = (sbyte) (oNum3 - i); //括号改小
                            TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 = (sbyte) oMaxNum; //另一种钢筋放大
                            Cell[13].StatesToSize();
                            break;
                        }
                    }
                    // Group 1 alone falls short, or may not be reduced, so it is counted in full
                    // and the remaining area is met from group 2.
                    fDelta -= fMainSteelArea;//计算剩余面积
                    if (fDelta < 0)
                        fDelta = 0;

                    // 底筋加一部分
                    i = (int)(fDelta / ((float)(0.25 * chMaxDiameter * chMaxDiameter * 3.1415925)) + 0.99f);//拆分后的根数
                    // The floor for group 2 is the limit less group 1's count. For example, a
                    // limit of 4 with 2 bars in group 1 keeps at least 2 bars of group 2.
                    if (i < (oBottomNumLmt - oNum3)) //最大的不能小于0.3%压弯构件 顶底配筋率的限制
                        i = (oBottomNumLmt - oNum3);
                    // If all of group 2 is needed, nothing is set aside and the annotation stays
                    // unchanged. On this path m_chNum1 is not assigned, so it keeps its current
                    // value in the shared block.
                    if (i >= oMaxNum)
                        break;
                    if ((oNum3 + oMaxNum) % 2 == 0)
                    {
                        j = oMaxNum - i;
                        j = (short)(j / 2 * 2);
                        i = (oMaxNum - j);
                    }
                    TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 = (sbyte)(oMaxNum - i);

                    Cell[13].StatesToSize();
                    break;
                // Single group: keeps the larger of i and the limit, and rounds the set-aside
                // count down to even when the group count is even. For example, 7 bars of diameter
                // 25 (≈490.9 each) with fDelta 1200 and a limit of 2 keep 3 bars; 7 is odd, so 4
                // are set aside.
                case (int)CellType.Steel://单纯的钢筋,不满足则不退
					chMaxDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
					oMinNum = TGsGlobal.WStates.Parameter.Steel.number;
					if (oMinNum <= oBottomNumLmt)//已经小于等于箍筋的数了,不再减少了
						break;
					if (chMaxDiameter <= 0 || fDelta < 0)
						break;//右标出错
					i = (int) (fDelta/((float) (0.25*chMaxDiameter*chMaxDiameter*3.1415925)) + 0.99f);//拆分后的根数
					if (i < oBottomNumLmt)
						i = oBottomNumLmt;
					if (i >= oMinNum)
						break;
					if (oMinNum%2 == 0)
					{
						j = oMinNum - i;
						j = (short) (j/2*2);
						i = (oMinNum - j);
					}
					TGsGlobal.WStates.Parameter.Steel.m_chNum = (sbyte) (oMinNum - i); //括号改小
					Cell[13].StatesToSize(); //默认为底筋,则可以
					break;
				// Same two-group order as the plus case, but parity is judged per group: group 1's
				// count for group 1 and group 2's count for group 2. Group 2 also gets no floor
				// from oBottomNumLmt.
				case (int)CellType.TwoRowSteel://双排筋的情况
					chMinDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
					chMaxDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
					oNum3 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
					oMaxNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
					oMinNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
					if (chMinDiameter <= 0 || chMaxDiameter <= 0 || fDelta < 0)
						break;//右标出错
					fMainSteelArea = (float) (oNum3*0.25*3.1415925*chMinDiameter*chMinDiameter); //底部加的小钢筋面积
					if (oNum3 > oBottomNumLmt && fDelta <= fMainSteelArea)
					{
						i = (int) (fDelta/((float) (0.25*chMinDiameter*chMinDiameter*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oBottomNumLmt)
							i = oBottomNumLmt;
						if (i < oNum3)//并且保证符合成束要求
						{
							if (oNum3%2 == 0)
							{
								j = oNum3 - i;
								j = (short) (j/2*2);
								i = (oNum3 - j);
							}
							TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 = (sbyte) (oNum3 - i); //括号改小
							TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 = (sbyte) oMaxNum; //另一种钢筋放大
							Cell[13].StatesToSize();
							break;
						}
					}
					fDelta -= fMainSteelArea; //计算剩余面积
					if (fDelta < 0)
						fDelta = 0;
					i = (int) (fDelta/((float) (0.25*chMaxDiameter*chMaxDiameter*3.1415925)) + 0.99f); //拆分后的根数
					if (i >= oMaxNum)
						break;
					if (oMaxNum%2 == 0)
					{
						j = oMaxNum - i;
						j = (short) (j/2*2);
						i = (oMaxNum - j);
					}
					TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 = (sbyte) (oMaxNum - i); //括号改小
					Cell[13].StatesToSize(); //默认为底筋,则可以
					break;
				// Three groups are used up in the order group 1, group 3 (number3/diameter3, held
				// in oNum4/chDia3), then group 2 (number2/diameter2, held in
				// oMaxNum/chMaxDiameter). Each stage trims the current group and sets aside all
				// later ones; an m_chNum of 0 means that group is kept whole.
				case (int)CellType.PlusTwoRow:
					//2＋2,2＋2＋,2＋2＋2等
					chMinDiameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
					chMaxDiameter = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
					chDia3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
					oNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
					oMaxNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
					short oNum4 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
					// oMinNum here is the count of groups 1 and 3, and it gates the second stage
					// against the limit.
					oMinNum = (short)(TGsGlobal.WStates.Parameter.PlusTwoRow.number1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3);
					if (chMinDiameter <= 0 || chMaxDiameter <= 0 || fDelta < 0)
						break;//右标出错
					//先解决大直径面积是否足够的问题,算最底了
					fMainSteelArea = (float) (oNum3*0.25*3.1415925*chMinDiameter*chMinDiameter);
					if (oNum3 > oBottomNumLmt && fDelta <= fMainSteelArea)
					{
						i = (int) (fDelta/((float) (0.25*chMinDiameter*chMinDiameter*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oBottomNumLmt)
							i = oBottomNumLmt;
						if (i < oNum3)//并且保证符合成束要求
						{
							if ((oNum3 + oNum4)%2 == 0)
							{
								j = oNum3 - i;
								j = (short) (j/2*2);
								i = (oNum3 - j);
							}
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 = (sbyte) (oNum3 - i); //括号改小
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 = (sbyte) oMaxNum;
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 = (sbyte) oNum4;
							Cell[13].StatesToSize();
							break;
						}
					}
					// Stage two keeps group 1 whole and takes the rest from group 3. For example,
					// with a group 1 area of 600, an fDelta of 900 and group 3 bars of diameter 16
					// (≈201.1 each), 300 / 201.1 + 0.99 → 2 bars of group 3 are kept.
					fMainSteelArea1 = (float) (oNum3*0.25*3.1415925*chMinDiameter*chMinDiameter);
					fMainSteelArea2 = (float) (oNum4*0.25*3.1415925*chDia3*chDia3);
					if (oMinNum > oBottomNumLmt && fDelta <= fMainSteelArea1 + fMainSteelArea2)
					{
						//中直径
						fMainSteelArea = fDelta - fMainSteelArea1;
						if (fMainSteelArea < 0)
							fMainSteelArea = 0;
						i = (int) (fMainSteelArea/((float) (0.25*chDia3*chDia3*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oBottomNumLmt - oNum3)
							i = oBottomNumLmt - oNum3;
						if (i < oNum4)
						{
							if ((oNum3 + oNum4)%2 == 0)
							{
								j = oNum4 - i;
								j = (short) (j/2*2);
								i = (oNum4 - j);
							}

							// Group 1 is kept whole, group 2 is set aside in full, and group 3
							// loses oNum4 - i bars.
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 = 0;
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 = (sbyte) oMaxNum;
							TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 = (sbyte) (oNum4 - i);
							Cell[13].StatesToSize();
							break;
						}
					}
					// Groups 1 and 3 together fall short, so only group 2 can be trimmed, and
					// groups 1 and 3 count in full.
					fDelta -= fMainSteelArea1 + fMainSteelArea2; //计算剩余面积
					if (fDelta < 0)
						fDelta = 0;

					// 底筋加一部分
					i = (int) (fDelta/((float) (0.25*chMaxDiameter*chMaxDiameter*3.1415925)) + 0.99f); //拆分后的根数
					if (i >= oMaxNum)
						break;
					if (oMaxNum%2 == 0)
					{
						j = oMaxNum - i;
						j = (short) (j/2*2);
						i = (oMaxNum - j);
					}

					// Groups 1 and 3 stay whole, and only group 2 is reduced.
					TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 = 0;
					TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 = 0;
					TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 = (sbyte) (oMaxNum - i);
					Cell[13].StatesToSize(); //默认为底筋,则可以
					break;
				// Four groups are used up in the order group 1, group 3, group 2, then group 4
				// (diameter4/number4, held in chDia4/oNum5). The first two stages match the
				// three-group case, except that group 4 is also set aside whole while an earlier
				// stage suffices.
				case (int)CellType.PlusThreeRow:
					//2＋2＋2+2,2＋2＋2＋等
					chMinDiameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
					chMaxDiameter = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
					chDia3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
					sbyte chDia4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
					oNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
					oMaxNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
					oNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
					short oNum5 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
					oMinNum = (short)(TGsGlobal.WStates.Parameter.PlusThreeRow.number1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3);
					if (chMinDiameter <= 0 || chMaxDiameter <= 0 || fDelta < 0)
						break;//右标出错
					//先解决大直径面积是否足够的问题,算最底了
					fMainSteelArea = (float) (oNum3*0.25*3.1415925*chMinDiameter*chMinDiameter);
					if (oNum3 > oBottomNumLmt && fDelta <= fMainSteelArea)
					{
						i = (int) (fDelta/((float) (0.25*chMinDiameter*chMinDiameter*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oBottomNumLmt)
							i = oBottomNumLmt;
						if (i < oNum3)//并且保证符合成束要求
						{
							if ((oNum3 + oNum4)%2 == 0)
							{
								j = oNum3 - i;
								j = (short) (j/2*2);
								i = (oNum3 - j);
							}
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1 = (sbyte) (oNum3 - i); //括号改小
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2 = (sbyte) oMaxNum;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3 = (sbyte) oNum4;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4 = (sbyte) oNum5;
							Cell[13].StatesToSize();
							break;
						}
					}
					fMainSteelArea1 = (float) (oNum3*0.25*3.1415925*chMinDiameter*chMinDiameter);
					fMainSteelArea2 = (float) (oNum4*0.25*3.1415925*chDia3*chDia3);
					if (oMinNum > oBottomNumLmt && fDelta <= fMainSteelArea1 + fMainSteelArea2)
					{
						//中直径
						fMainSteelArea = fDelta - fMainSteelArea1;
						if (fMainSteelArea < 0)
							fMainSteelArea = 0;
						i = (int) (fMainSteelArea/((float) (0.25*chDia3*chDia3*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oBottomNumLmt - oNum3)
							i = oBottomNumLmt - oNum3;
						if (i < oNum4)
						{
							if ((oNum3 + oNum4)%2 == 0)
							{
								j = oNum4 - i;
								j = (short) (j/2*2);
								i = (oNum4 - j);
							}

							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1 = 0;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2 = (sbyte) oMaxNum;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4 = (sbyte) oNum5;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3 = (sbyte) (oNum4 - i);
							Cell[13].StatesToSize();
							break;
						}
					}
					// Combined area of groups 1, 3 and 2. If fDelta fits within it, group 2 is
					// trimmed, groups 1 and 3 stay whole and group 4 is set aside.
					float fMainSteelArea3 = (float)(oNum3 * 0.25 * 3.1415925 * chMinDiameter* chMinDiameter)
						+ (float)(oNum4 * 0.25 * 3.1415925 * chDia3 * chDia3)
						+ (float)(oMaxNum * 0.25 * 3.1415925 * chMaxDiameter * chMaxDiameter);
					if (fDelta <= fMainSteelArea3)
					{
						//小直径补筋
						fMainSteelArea = fDelta - (fMainSteelArea1 + fMainSteelArea2);
						if (fMainSteelArea < 0)
							fMainSteelArea = 0;
						i = (int) (fMainSteelArea/((float) (0.25*chMaxDiameter*chMaxDiameter*3.1415925)) + 0.99f); //拆分后的根数
						if (i < oMaxNum)
						{
							if (oMaxNum%2 == 0)
							{
								j = oMaxNum - i;
								j = (short) (j/2*2);
								i = (oMaxNum - j);
							}
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1 = 0;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3 = 0;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4 = (sbyte) oNum5;
							TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2 = (sbyte) (oMaxNum - i);
							Cell[13].StatesToSize();
							break;
						}
					}
					// Only when groups 1 to 3 together fall short is group 4 trimmed. m_chNum2 = 0
					// then keeps group 2 whole, like groups 1 and 3.
					fDelta -= fMainSteelArea3; //计算剩余面积
					if (fDelta < 0)
						fDelta = 0;
					i = (int) (fDelta/((float) (0.25*chDia4*chDia4*3.1415925)) + 0.99f); //拆分后的根数
					if (i >= oNum5)
						break;
					if (oNum5%2 == 0)
					{
						j = oNum5 - i;
						j = (short) (j/2*2);
						i = (oNum5 - j);
					}

					TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1 = 0;
					TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3 = 0;
					TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4 = (sbyte) (oNum5 - i);
					TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2 = 0;
					Cell[13].StatesToSize(); //默认为底筋,则可以
					break;
				default:
					break;
            }//switch Cell[13].GetCellType()
		}

        /// <summary>
        /// Decides whether the two end stirrups can be shown as one value. It returns true for a
        /// beam passing the P test or lacking slot 21. It returns false when slots 39 and 40 are
        /// both Density cells with different diameters, or when CompCell finds slot 39 unlike slot
        /// 21 or slot 9 unlike slot 10.
        /// </summary>
        public bool SameEndDensity()//是否两端箍筋相同
        {
            if (IsXBL())//悬臂梁为非标准梁
                return true;
            //验证是否两侧箍筋相同;
            if (Cell[39] != null && Cell[39].GetCellType() == CellType.Density && Cell[40] != null && Cell[40].GetCellType() == CellType.Density)
            {
                Cell[39].SizeToStates();//处理
                // The diameter is copied before slot 40 is decoded, because that decoding refills
                // the shared Density block.
                sbyte diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                Cell[40].SizeToStates();//处理
                if (diameter != TGsGlobal.WStates.Parameter.Density.diameter)
                    return false;
            }
            if (Cell[21] == null)//有梁跨，而没有加密区
            {
                return true;
            }

            //两边相同就只有一道箍筋
            if (!(TGsGlobal.WStates.GraphGroup.CompCell(Cell[39], Cell[21], false) && TGsGlobal.WStates.GraphGroup.CompCell(Cell[9], Cell[10], false)))
            {
                return false;
            }
            return true;
		}//SameEndDensity

	    public void CheckBeamSteel(TWBeam pBeam, sbyte chCheckAllBeam = 0) //配筋计算.chCheckAllBeam是否一律修改标注(0不修改,1左修改,2中间修改,3右修改,4不确定)
	    {

	    }

	    /// <summary>
	    /// Writes this span's annotations onto pBeam's Revit element as named properties through
	    /// States.GraphGroup.ModEleProperty, decoding cells through WStates. bLeftToRight decides
	    /// which support slot, and which end-stirrup text, is labelled left and which right.
	    /// </summary>
	    public void FillShareParam(TBeam pBeam, TWBeam pWBeam, bool bMirror, bool bLeftToRight, sbyte chHeadTailFlag,
	        short oSpanNo) //给构件填充参数
	    {
			Autodesk.Revit.DB.Element ele = pBeam.m_ele;
			// Without a Revit element nothing is written, not even the span number.
			if (ele == null)
				return;
			TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁跨号", oSpanNo.ToString());//梁跨号
			string chTmpStr;
			if (Cell[3] != null && Cell[3].GetCellType() == CellType.CompString)
			{
				// The section text is the GetCellStr(false) output, followed by a slash and slot
				// 9's value when slot 9 holds an Integer. For example, "250x600" and 2 become
				// "250x600/2".
				chTmpStr = Cell[3].GetCellStr(false);//去掉以后的标注
				if (Cell[9] != null && Cell[9].GetCellType() == CellType.Integer)
				{
					Cell[9].SizeToStates();
					string chTmpStr1 = string.Format("/{0}", TGsGlobal.WStates.Parameter.Integer.i);
					chTmpStr += chTmpStr1;
				}
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁截面", chTmpStr);//梁截面
			}
			if (Cell[1] != null && Cell[1].GetCellType() == CellType.EleHeigh)
			{
				Cell[1].SizeToStates();
				// The three-decimal form is used when chLBeamTable is 1 and the continuous beam's
				// type is 1, or when GBContBeam.IsLittleBeam() holds. Zero prints as 0.000 without
				// brackets; other values print signed in brackets, for example 0.3 → (+0.300).
				if (GBContBeam != null && ((TGsGlobal.WStates.ShowParameter.chLBeamTable == 1 && GBContBeam.m_chBeamType == 1) ||
					    GBContBeam.IsLittleBeam()))
				{
					if (Math.Abs(TGsGlobal.WStates.Parameter.Heigh.heigh) < 0.00001)
						chTmpStr = "0.000";
					else if (TGsGlobal.WStates.Parameter.Heigh.heigh < 0.0f)
					{
						chTmpStr = string.Format("({0:F3})", TGsGlobal.WStates.Parameter.Heigh.heigh);
					}
					else
					{
						chTmpStr = string.Format("(+{0:F3})", TGsGlobal.WStates.Parameter.Heigh.heigh);
					}
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁标高", chTmpStr);
				}
				else
				{
					if (Math.Abs(TGsGlobal.WStates.Parameter.Heigh.heigh) < 0.00001)
						chTmpStr = "(0.0)";
					else if (TGsGlobal.WStates.Parameter.Heigh.heigh < 0.0f)
					{
						// The other form drops to two decimals when the thousandths digit is zero.
						// For example, -0.05 gives (int)(-50) % 10 = 0 and prints (-0.05), while
						// 0.125 gives 125 % 10 = 5 and prints (+0.125); zero prints as (0.0).
						if ((int)(TGsGlobal.WStates.Parameter.Heigh.heigh * 1000) % 10 == 0)
							chTmpStr = string.Format("({0:F2})", TGsGlobal.WStates.Parameter.Heigh.heigh);
						else
							chTmpStr = string.Format("({0:F3})", TGsGlobal.WStates.Parameter.Heigh.heigh);
					}
					else
					{
						if ((int)(TGsGlobal.WStates.Parameter.Heigh.heigh*1000)%10 == 0)
							chTmpStr = string.Format("(+{0:F2})", TGsGlobal.WStates.Parameter.Heigh.heigh);
						else
							chTmpStr = string.Format("(+{0:F3})", TGsGlobal.WStates.Parameter.Heigh.heigh);
					}
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁标高", chTmpStr);
				}
			}
			//左边筋
			if (bLeftToRight)
			{
				// When drawn left to right, slot 24 supplies the left text and slot 27 the right;
				// otherwise the two swap.
				if (Cell[24] != null)
				{
					chTmpStr = Cell[24].GetCellStr(true);
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁左筋", chTmpStr);
				}
			}
			else
			{
				if (Cell[27] != null)
				{
					chTmpStr = Cell[27].GetCellStr(true);
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁左筋", chTmpStr);
				}
			}
			//贯通,架立筋
			if (Cell[33] != null)
			{
				chTmpStr = Cell[33].GetCellStr(true);
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁贯通和架立筋", chTmpStr);
			}
			//右边筋
			if (bLeftToRight)
			{
				if (Cell[27] != null)
				{
					chTmpStr = Cell[27].GetCellStr(true);
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁右筋", chTmpStr);
				}
			}
			else
			{
				if (Cell[24] != null)
				{
					chTmpStr = Cell[24].GetCellStr(true);
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁右筋", chTmpStr);
				}
			}
			//下筋
			if (Cell[13] != null)
			{
				// The bottom-bar flag is raised only for this GetCellStr call and cleared right
				// after, so it does not stay set on the cell once the method ends.
				Cell[13].m_chBottomSteel = 1;
				chTmpStr = Cell[13].GetCellStr(true);
				Cell[13].m_chBottomSteel = 0;
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁底筋", chTmpStr);
			}
			//腰筋
			if (Cell[47] != null)
			{
				chTmpStr = "";
				// Only a plain Steel cell gets a prefix: G when its decoded count is zero or more,
				// and N when it is negative. Other cell types are written without a prefix.
				if (Cell[47].GetCellType() == CellType.Steel)
				{
					Cell[47].SizeToStates();
					if (TGsGlobal.WStates.Parameter.Steel.number >= 0)
						chTmpStr += "G";
					else
						chTmpStr += "N";
				}
				chTmpStr += Cell[47].GetCellStr(true);
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁腰筋", chTmpStr);
			}
			//加密区
			bool bLeftUpperBarSet = false;//左边是否布上排筋
			bool bRightUpperBarSet = false;//右边是否布上排筋
			// Separate end stirrups are written only when SameEndDensity is false. The two flags
			// record whether each end property was written, and they choose the middle format
			// below.
			chTmpStr = "";
			if (!SameEndDensity())
			{
				// The first end uses slot 39, with slot 9 as an optional second interval and slot
				// 41 as the count in brackets.
				if (Cell[39] != null && Cell[39].GetCellType() == CellType.Density
					&& (Cell[9] == null || (Cell[9] != null && Cell[9].GetCellType() == CellType.Density))
					&& Cell[41] != null && Cell[41].GetCellType() == CellType.Integer)
				{
					if (Cell[9] != null && Cell[9].GetCellType() == CellType.Density)
					{
						Cell[39].SizeToStates();
						short lm = TGsGlobal.WStates.Parameter.Density.interval; //上端箍筋间距
						Cell[9].SizeToStates();
						short sm2 = TGsGlobal.WStates.Parameter.Density.interval; //下端箍筋间距
						// Slot 41 is decoded last to supply the count. The type and diameter
						// printed are read from the Density block after slot 9 was the last
						// Density cell decoded.
						Cell[41].SizeToStates();
						// A chShow65 of 1 prints a diameter-6 stirrup as 6.5. For example,
						// diameter 8, intervals 100 and 200 and count 2 give the GetSteelNo mark
						// followed by 8@100/200(2), and equal intervals give 8@100(2).
						if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
						{
							if (lm == sm2)
								chTmpStr =
									string.Format("{0}{1}@{2}({3})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
										TGsGlobal.WStates.Parameter.Integer.i);
							else
								chTmpStr =
									string.Format("{0}{1}@{2}/{3}({4})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
										sm2, TGsGlobal.WStates.Parameter.Integer.i);
						}
						else
						{
							if (lm == sm2)
								chTmpStr =
									string.Format("{0}{1}@{2}({3})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
										TGsGlobal.WStates.Parameter.Density.diameter, lm, TGsGlobal.WStates.Parameter.Integer.i);
							else
								chTmpStr =
									string.Format("{0}{1}@{2}/{3}({4})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
										TGsGlobal.WStates.Parameter.Density.diameter, lm, sm2,
										TGsGlobal.WStates.Parameter.Integer.i);
						}

					}
					else
					{
						Cell[39].SizeToStates();
						short sm = TGsGlobal.WStates.Parameter.Density.interval;
						Cell[41].SizeToStates();
						if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
							chTmpStr = string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, sm,
								TGsGlobal.WStates.Parameter.Integer.i);
						else
							chTmpStr = string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
								TGsGlobal.WStates.Parameter.Density.diameter, sm, TGsGlobal.WStates.Parameter.Integer.i);
					}
					// This end is labelled left when drawn left to right and right otherwise; the
					// second end below gets the opposite label.
					if (bLeftToRight)
						TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁左箍筋", chTmpStr);
					else
						TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁右箍筋", chTmpStr);
					bLeftUpperBarSet = true;//左边布上道箍筋
				}
				if (Cell[39] != null && Cell[39].GetCellType() == CellType.Density
					&& (Cell[10] == null || (Cell[10] != null && Cell[10].GetCellType() == CellType.Density))
					&& Cell[41] != null && Cell[41].GetCellType() == CellType.Integer)
				{
					if (Cell[10] != null && Cell[10].GetCellType() == CellType.Density)
					{
						// The second end's first interval comes from slot 21 when it exists, else
						// from slot 39, and slot 10 supplies its optional second interval.
						if (Cell[21] == null)
							Cell[39].SizeToStates(); //跨以前箍筋,按24->20的顺序处理
						else
							Cell[21].SizeToStates(); //跨以后箍筋
						short lm = TGsGlobal.WStates.Parameter.Density.interval;
						Cell[10].SizeToStates();
						short sm2 = TGsGlobal.WStates.Parameter.Density.interval;
						Cell[41].SizeToStates();
						if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
						{
							if (lm == sm2)
								chTmpStr =
									string.Format("{0}{1}@{2}({3})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
										TGsGlobal.WStates.Parameter.Integer.i);
							else
								chTmpStr =
									string.Format("{0}{1}@{2}/{3}({4})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
										sm2, TGsGlobal.WStates.Parameter.Integer.i);
						}
						else
						{
							if (lm == sm2)
								chTmpStr =
									string.Format("{0}{1}@{2}({3})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
										TGsGlobal.WStates.Parameter.Density.diameter, lm, TGsGlobal.WStates.Parameter.Integer.i);
							else
								chTmpStr =
									string.Format("{0}{1}@{2}/{3}({4})",
										TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
										TGsGlobal.WStates.Parameter.Density.diameter, lm, sm2,
										TGsGlobal.WStates.Parameter.Integer.i);
						}
					}
					else
					{
						if (Cell[21] == null)
							Cell[39].SizeToStates();
						else
							Cell[21].SizeToStates(); //跨以后箍筋
						short sm = TGsGlobal.WStates.Parameter.Density.interval;
						Cell[41].SizeToStates();
						if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
							chTmpStr = string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, sm,
								TGsGlobal.WStates.Parameter.Integer.i);
						else
							chTmpStr = string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
								TGsGlobal.WStates.Parameter.Density.diameter, sm, TGsGlobal.WStates.Parameter.Integer.i);
					}
					if (bLeftToRight)
						TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁右箍筋", chTmpStr);
					else
						TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁左箍筋", chTmpStr);
					bRightUpperBarSet = true;//右边布上道箍筋
				}
			}
			// The middle property needs slots 39, 40 and 41. When both ends were already written,
			// it shows only slot 40's interval; otherwise it shows slot 39's interval, followed by
			// slot 40's after a slash when they differ.
			if (Cell[39] != null && Cell[39].GetCellType() == CellType.Density
				&& Cell[40] != null && Cell[40].GetCellType() == CellType.Density
				&& Cell[41] != null && Cell[41].GetCellType() == CellType.Integer)
			{
				chTmpStr = ""; //最后设置
				Cell[39].SizeToStates();
				short lm = TGsGlobal.WStates.Parameter.Density.interval;
				Cell[40].SizeToStates();
				short sm2 = TGsGlobal.WStates.Parameter.Density.interval;
				Cell[41].SizeToStates();

				if (bLeftUpperBarSet && bRightUpperBarSet)
				{
					//两端都有上排筋
					if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
						chTmpStr =
							string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, sm2,
								TGsGlobal.WStates.Parameter.Integer.i);
					else
						chTmpStr =
							string.Format("{0}{1}@{2}({3})",
								TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
								TGsGlobal.WStates.Parameter.Density.diameter, sm2, TGsGlobal.WStates.Parameter.Integer.i);
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁箍筋", chTmpStr);
				}
				else
				{
					//两端无上排筋,或者只有一端有
					if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
					{
						if (lm == sm2)
							chTmpStr =
								string.Format("{0}{1}@{2}({3})",
									TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
									TGsGlobal.WStates.Parameter.Integer.i);
						else
							chTmpStr =
								string.Format("{0}{1}@{2}/{3}({4})",
									TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, lm,
									sm2, TGsGlobal.WStates.Parameter.Integer.i);
					}
					else
					{
						if (lm == sm2)
							chTmpStr =
								string.Format("{0}{1}@{2}({3})",
									TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
									TGsGlobal.WStates.Parameter.Density.diameter, lm, TGsGlobal.WStates.Parameter.Integer.i);
						else
							chTmpStr =
								string.Format("{0}{1}@{2}/{3}({4})",
									TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type),
									TGsGlobal.WStates.Parameter.Density.diameter, lm, sm2,
									TGsGlobal.WStates.Parameter.Integer.i);
					}
					// The property is written in this case as well as when both ends were written.
					TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁箍筋", chTmpStr);
				}
			}
			//梁预制编号
			if (pWBeam.m_chYZNames.Length > 0)
			{
				// The precast name is cut before the first occurrence of 叠合 when present. For
				// example, that text at index 5 keeps only the first five characters.
				string chyzName = pWBeam.m_chYZNames;
				int icount = chyzName.IndexOf("叠合");
				if (icount >= 0)
				{
					chyzName = chyzName.Substring(0, icount);
				}
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁预制编号", chyzName);
			}
			// GetJianLayerRange fills chTmpStr by ref for the standard layer, and the property is
			// written only when the result is non-empty.
			TGsGlobal.WStates.GraphGroup.GetJianLayerRange(TGsGlobal.WStates.DrawWindow.stdlayer, ref chTmpStr);
			if (chTmpStr.Length > 0)
				TGsGlobal.States.GraphGroup.ModEleProperty(ele, "梁钢筋楼层范围", chTmpStr);
		}
	}
}

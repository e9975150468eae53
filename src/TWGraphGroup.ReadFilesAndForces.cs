/*
 * Loads and saves a drawing group's data. Binary readers rebuild linked lists of graph records,
 * reinforcement tables, force records and layer definitions, and matching writers emit the same
 * layouts. The files sit beside the project file, whose last extension is replaced with ".F" or
 * ".Q" plus the standard-layer number, or with ".CFC" or ".WF". Each reader takes fields in a
 * fixed order, and every count comes just before its items, so any change to a reader needs the
 * same change to its writer. Readers append to lists such as GraphHead, ColWallHead and the force
 * lists, and DeleteAll is the member that empties them. ReadWorkDraw runs several follow-up passes
 * after the load, each only while the earlier steps succeeded, and CmFileSave writes only the
 * parts whose modified flags are set and then clears the flags.
 */
using Autodesk.Revit.Creation;
using System;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
	/// <summary> 绘图组类
	/// </summary>
    public partial class TWGraphGroup : TWGraph
    {
        #region 读墙 
        /// <summary>
        /// Reads the two sections that WriteWallTable writes, in the same order. Each section opens
        /// with a 20-character tag: the "NO ..." tag marks an empty section and carries no count,
        /// and any other tag is followed by a 16-bit count and that many records. Records are
        /// appended to GBAColHead and GBBranchHead without clearing them first. The first record
        /// whose own Read returns false stops the method with false, and the records read before it
        /// stay in the lists.
        /// </summary>
        public bool LoadWallTable(BinaryReader myReader) 
        {
            short i, n;
            string leixing;

            leixing = CyriLin.ReadString(myReader, 20, null);
            // Only the exact text "NO ACol" means an empty section. A header such as "ACol TABLE
            // 1.0", or any other text, leads to reading a count.
            if (leixing != "NO ACol") 
            {	//梁A类钢筋
                // A count of zero or less skips the loop, so the section then reads as empty.
                n = myReader.ReadInt16();
                for (i = 0; i < n; i++)
                {
                    TGBACol pTGBACol = new TGBACol();
                    if (pTGBACol.Read(myReader) == false)
                        return false;
                    GBAColHead.AddLast(pTGBACol);
                }
            }

            // The branch section always comes after the A-class section, whether or not that
            // section was empty, so the two reads can't be reordered.
            leixing = CyriLin.ReadString(myReader, 20, null);
            if (leixing != "NO Branch") 
            {	//梁上分支表
                n = myReader.ReadInt16();
                for (i = 0; i < n; i++) 
                {
                    TGBBranch pTGBBranch = new TGBBranch();
                    if (pTGBBranch.Read(myReader) == false) 
                        return false;
                    GBBranchHead.AddLast(pTGBBranch);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the output path from the project file name: it cuts the name at the last dot and
        /// appends ".Q" plus stdlayer, so "tower.prj" with layer 3 becomes "tower.Q3". It returns
        /// false without touching any file when the name is empty or has no dot. Each section is
        /// written either as the "NO ..." tag alone or as a header tag, a 16-bit count and each
        /// record's own Write, which is the layout LoadWallTable expects.
        /// </summary>
        public bool WriteWallTable(short stdlayer) 
        {
            int lastPosition;

            string szName = TGsGlobal.WStates.Path.FileName;
            if (szName.Length == 0) 
                return false;
            // LastIndexOf finds the final dot, so only the last extension is replaced: "a.b.prj"
            // with layer 2 becomes "a.b.Q2".
            lastPosition = szName.LastIndexOf(".");
            if (lastPosition < 0) 
                return false;
            szName = szName.Substring(0, lastPosition);

            szName = szName + ".Q" + stdlayer.ToString();   //".Q"代表墙通长筋的文件
            FileStream myFile = new FileStream(szName, FileMode.OpenOrCreate, FileAccess.Write);
            BinaryWriter myWriter = new BinaryWriter(myFile);

            short count;

            //  A类钢筋表  //
            if (GBAColHead != null && GBAColHead.First != null && GBAColHead.Count > 0) 
            {
                // The header and count are written only when the list has items. A null or empty
                // list writes the "NO ACol" tag alone, and LoadWallTable reads that as an empty
                // section without looking for a count.
                CyriLin.WriteString(myWriter, "ACol TABLE 1.0", 20, null);
                // The count is stored in 16 bits to match the ReadInt16 in LoadWallTable, so the
                // number of records it can announce is limited to the range of a short.
                count = (short)GBAColHead.Count;
                myWriter.Write(count);
                foreach (TGBACol pTGBACol in GBAColHead) 
                {
                    pTGBACol.Write(myWriter);
                }
            }
            else 
            {
                CyriLin.WriteString(myWriter, "NO ACol", 20, null);
            }

            //  分支表  // 
            if (GBBranchHead != null && GBBranchHead.Count > 0) 
            {
                // This is the same pattern as the A-class section. An empty or null branch list
                // writes only "NO Branch", so the reader doesn't expect a count after it.
                CyriLin.WriteString(myWriter, "Branch TABLE 1.0", 20, null);
                count = (short)GBBranchHead.Count;
                myWriter.Write(count);
                foreach (TGBBranch pTGBBranch in GBBranchHead) 
                {
                    pTGBBranch.Write(myWriter);
                }
            }
            else 
            {
                CyriLin.WriteString(myWriter, "NO Branch", 20, null);
            }
            // Closing the writer first flushes its buffered bytes into the file before the
            // underlying stream is closed.
            myWriter.Close();
            myFile.Close();
            return true;
        }
		
		#endregion

		//  图形对象清单初始化  //
		#region 图形对象清单初始化
        public void DeleteAll() 
        {
            // Empties every list the group owns, including the force lists filled by ReadColForce
            // and ReadWallForce and the layer table filled by ReadGraphLayerMan. Null lists are
            // skipped. Clear keeps each list object, so later loads can append to it again.
            if (MajorTableHead != null) 
                MajorTableHead.Clear();
            if (SecondTableHead != null)
                SecondTableHead.Clear();
            if (ColumnTableHead != null)
                ColumnTableHead.Clear();
            if (GBAColHead != null)
                GBAColHead.Clear();
            if (GBBranchHead != null)
                GBBranchHead.Clear();
            if (ContBeamHead != null)
                ContBeamHead.Clear();
            if (ColWallHead != null)
                ColWallHead.Clear();
            if (ContSlabHead != null)
                ContSlabHead.Clear();
            if (GraphHead != null)
                GraphHead.Clear();
            if (OrigAxisHead != null)
                OrigAxisHead.Clear();
            if (WCPGraphHead != null)
                WCPGraphHead.Clear();
            if (ColForceHead != null)
                ColForceHead.Clear();
            if (WallForceHead != null)
                WallForceHead.Clear();
            if (CrossHead != null)
                CrossHead.Clear();
            if (NatTableHead != null)
                NatTableHead.Clear();
            if (DetailDrawHead != null)
                DetailDrawHead.Clear();
			if (FColWallHead != null)
				FColWallHead.Clear();
            if (BandTableHead != null)
                BandTableHead.Clear();
            if (m_pGraphLayerMan != null)
                m_pGraphLayerMan.Clear();
        }
		#endregion

		//	写单元类对象	//
		#region Cell
        public bool ReadACell(BinaryReader stream, ref TCell Cell) 
        {
            // Reads a one-byte type code, creates the cell class that matches it, and then lets
            // that cell read its own body from the stream. Cell is set to null first, so a false
            // return for an unknown code leaves nothing from before in the caller's variable.
            Cell = null;
            // The code is a signed byte, which is what allows -1 to be stored as a code.
            sbyte type = stream.ReadSByte();
            switch (type) 
            {
                // Code -1 marks an absent cell. Nothing more is read for it and the call succeeds
                // with Cell null, so callers must accept a null cell on a true result.
                case -1:    //NoType
                    Cell = null; return true;
                // The codes are not contiguous: 20 and 22 follow 3, 42 follows 5, and 30 and 32
                // follow 16. A new cell class needs its own case here, because this code is the
                // only link between a stored cell and its class.
                case 1:     //Integer
                    Cell = new TInteger();		break;
                case 2:     //MyString
                    Cell = new TMyString();		break;
                case 3:     //MajorNum
                    Cell = new TMajorNum();		break;
                case 20:    //JKMajorNum
                    Cell = new TJKMajorNum();	break;
                case 22:    //WMajorNum
                    Cell = new TWMajorNum();		break;
                case 4:     //BranchNum
                    Cell = new TBranchNum();		break;
                case 5:     //PlusSteel
                    Cell = new TPlusSteel();		break;
                case 42:    //PlusSteels
                    Cell = new TPlusSteels();		break;
                case 6:     //Diff
                    Cell = new TDiff();			break;
                case 7:     //WSect
                    Cell = new TWSect();			break;
                case 8:     //Steel
                    Cell = new TSteel();			break;
                case 9:     //Density
                    Cell = new TDensity();		break;
                case 10:    //CLevel
                    Cell = new TConcreteLevel();	break;
                case 11:    //ColumnNum
                    Cell = new TColumnNum();		break;
                case 12:    //Layers
                    Cell = new TLayers();		break;
                case 13:    //Diameter
                    Cell = new TDiameter();		break;
                case 14:    //SecondNum
                    Cell = new TSecondNum();		break;
                case 21:    //JKSecondNum
                    Cell = new TJKSecondNum();	break;
                case 23:    //WSecondNum
                    Cell = new TWSecondNum();		break;
                case 15:    //Heigh
                    Cell = new THeigh();			break;
                case 16:    //TwoRowSteel
                    Cell = new TTwoRowSteel();	break;
                case 30:    //PlusTwoRow
                    Cell = new TPlusTwoRow();	break;
                case 32:    //PlusThreeRow
                    Cell = new TPlusThreeRow();	break;
                case 17:    //UpDownSteel
                    Cell = new TUpDownSteel();	break;
                case 18:    //Fractor
                    Cell = new TFractor();		break;
                case 19:    //RowSteel
                    Cell = new TRowSteel();		break;
                case 40:    //NatNum
                    Cell = new TNatNum();		break;
                // Any code not listed shows a message box and returns false. Nothing more is read,
                // so the stream is left just after the code byte.
                default:
                    MessageBox.Show("Notype");
                    return false;
            }
            // The result is the cell's own Read result. A body that fails to parse also fails
            // here, and Cell is still set to the partly read object.
            return Cell.Read(stream);
        }
		#endregion

		//  获取类成员  //
		#region Get类成员
        public TGBACol GetGBACol(short num) 
        {
            // Searches in order and returns the first A-class record whose number equals num. It
            // returns null when the list is null, empty, or has no match. When numbers repeat,
            // only the record added earliest can be found.
            if (GBAColHead != null && GBAColHead.First != null) 
            {
                foreach (TGBACol pTGBACol in GBAColHead) 
                {
                    if (num == pTGBACol.number) 
                        return pTGBACol;
                }
            }
            return null;
        }

        public TGBBranch GetGBBranch(short num) 
        {
            // The same first-match search as GetGBACol, run over the branch table.
            if (GBBranchHead != null && GBBranchHead.First != null) 
            {
                foreach (TGBBranch pTGBBranch in GBBranchHead) 
                {
                    if (num == pTGBBranch.number) 
                        return pTGBBranch;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds which table holds GBBeam. grt == 3 selects MajorTableHead and any other value
        /// selects SecondTableHead. benum receives the 1-based position of the first table entry
        /// whose own GetGBBeamOrder reports a match, and brnum keeps whatever that call wrote to
        /// it. If the chosen list is null or nothing matches, both outputs become 0, so a benum of
        /// 0 means the beam was not found. For example, a match in the third major-table entry
        /// gives benum = 3.
        /// </summary>
        public void GetGBBeamOrder(TGBBeam GBBeam, ref short benum, ref short brnum, sbyte grt) 
        {
            short i;
            TLinkedList<TGBContBeam> GBGraphHead;
            // leixing always starts at 2, so the check below always runs and grt alone decides
            // which table is searched.
            sbyte leixing = 2;  //2-未知类型; 1-主梁表; 0-次梁表;

            //首先判断鼠标选取的梁是主梁还是次梁
            i = 0;
            if (leixing == 2) 
            {
                if (grt == 3) 
                    leixing = 1;		//主梁表
                else 
                    leixing = 0;		//次梁表
            }

            if (leixing == 1) 
                GBGraphHead = MajorTableHead;	//主梁表
            else
                GBGraphHead = SecondTableHead;	//次梁表
            //如果指定的Graph是主梁，在主梁表中找序号
            if (GBGraphHead != null) 
            {
                //对主梁的梁配筋表链表进行查询
                foreach (TGBContBeam pTGBContBeam in GBGraphHead) 
                {
                    // The counter is raised before the test, which makes positions 1-based.
                    // GetGBMajorForOrder and GetGBSecondForOrder count the same way, so benum can
                    // be passed to them as num1.
                    i++;
                    if (pTGBContBeam.GetGBBeamOrder(GBBeam, ref brnum)) 
                    {		//找到相应的主梁(次梁)配筋表
                        benum = i;
                        return;
                    }
                }
            }
            // Both outputs are zeroed on this path so callers can test benum against 0.
            benum = 0;
            brnum = 0;
        }
		#endregion

        //  读取绘图数据  //
        #region 读取绘图数据
        public bool ReadWorkDraw(short stdlayer) 
        {
            // Both steel flags are reset before the load. LoadWorkDraw sets m_bHaveSteelCol again
            // when it reads a column with material code 5, and m_bHaveSteelBeam stays false unless
            // a later step sets it.
            m_bHaveSteelBeam = false;
            m_bHaveSteelCol = false;

            // An empty project name, or a missing ".F" file, counts as success with nothing
            // loaded. A name without a dot is a failure. The path is built as in WriteWallTable,
            // so "tower.prj" with layer 2 gives "tower.F2".
            string szName = TGsGlobal.WStates.Path.FileName;
            if (szName.Length == 0) 
                return true;

            int lastPosition = szName.LastIndexOf(".");
            if (lastPosition < 0) 
                return false;
            szName = szName.Substring(0, lastPosition);

            szName = szName + ".F" + stdlayer.ToString();   //".F"代表绘图数据的文件
            if (File.Exists(szName) == false) 
                return true;

            bool bSuccess;
            FileStream myWorkDrawFile = new FileStream(szName, FileMode.Open, FileAccess.Read);
            BinaryReader myWorkDrawReader = new BinaryReader(myWorkDrawFile);

            // The steps run in a fixed order. ReadGraphGroupSetting uses the same reader right
            // after a successful load, so it continues from where LoadWorkDraw stopped.
            // AssignReinforce's result then decides whether SetBeam, GetMaxBeamMoment and
            // AssignBreinforceSlabThick run.
            if ((bSuccess = LoadWorkDraw(myWorkDrawFile, myWorkDrawReader))) 
                ReadGraphGroupSetting(myWorkDrawReader);
            if (bSuccess) 
                bSuccess = AssignReinforce();
            if (bSuccess) 
                SetBeam();
            if (bSuccess) 
                GetMaxBeamMoment();
            if (bSuccess) 
                AssignBreinforceSlabThick();     //根据对象梁的顶标高设置梁的上标高属性
            // The reader and file are closed on success and on failure alike, after the last step
            // that ran.
            myWorkDrawReader.Close();
            myWorkDrawFile.Close();
            return bSuccess;
        }

        /// <summary>
        /// Parses the ".F" layout. It holds a 30-character file mark that is read and discarded,
        /// then the proportion and extents, the slab and bar values and a 16-character software
        /// tag. From byte offset 200 come an unsigned 16-bit record count and that many records,
        /// each starting with a one-byte type code, and then the title block. FStream must be the
        /// stream that stream reads from, because the Seek moves the position the reader continues
        /// from.
        /// </summary>
        public bool LoadWorkDraw(FileStream FStream, BinaryReader stream) 
        {
            //  文件信息  //
            CyriLin.ReadString(stream, 30, null);//文件标记    30
            m_iPorportion = stream.ReadInt16();//比例   2
            m_fMinsizeX = stream.ReadSingle();
            m_fMinsizeY = stream.ReadSingle();
            m_fMaxsizeX = stream.ReadSingle();
            m_fMaxsizeY = stream.ReadSingle();
            // The proportion and extents are stored in this object's fields and also in the global
            // work-draw range, so code that reads the global state sees the loaded drawing.
            TGsGlobal.WStates.GraphRange.WorkDraw.proportion = m_iPorportion;
            TGsGlobal.WStates.GraphRange.WorkDraw.x_minsize = m_fMinsizeX;
            TGsGlobal.WStates.GraphRange.WorkDraw.y_minsize = m_fMinsizeY;
            TGsGlobal.WStates.GraphRange.WorkDraw.x_maxsize = m_fMaxsizeX;
            TGsGlobal.WStates.GraphRange.WorkDraw.y_maxsize = m_fMaxsizeY;

            //板顶标高   21 - 28
            slabheigh = stream.ReadInt16();
            slabthick = stream.ReadInt16();
            rightdowndes.x = stream.ReadSingle();
            rightdowndes.y = stream.ReadSingle();
            middowndes.x = stream.ReadSingle();
            middowndes.y = stream.ReadSingle();
            slabdeltheigh = stream.ReadSingle();
            mgnum = stream.ReadSByte();
            mgtype = stream.ReadSByte();
            mgdiameter = stream.ReadSByte();
            djnum = stream.ReadSByte();
            djtype = stream.ReadSByte();
            djdiameter = stream.ReadSByte();

            // The software tag is kept only if it contains one of the listed substrings, and
            // otherwise it becomes an empty string. The test uses Contains, so any tag containing
            // the two-letter entry passes, and that entry also matches two of the longer ones.
            szCompSoft = CyriLin.ReadString(stream, 16, null);
            if (!szCompSoft.Contains("GSSAP") && !szCompSoft.Contains("SATWE") && !szCompSoft.Contains("YJK") && !szCompSoft.Contains("SSW") && !szCompSoft.Contains("SS") && !szCompSoft.Contains("TBSA"))
                szCompSoft = "";

            //  图形对象  //
            FStream.Seek(200, SeekOrigin.Begin);
            {
                ushort i;
                // Reading continues at absolute offset 200 however many bytes the header used, so
                // the header fields above must end before that offset and the record count must
                // sit exactly there.
                ushort count = stream.ReadUInt16();
                for (i = 0; i < count; i++) 
                {
                    // Records are sorted by their type code as they are read. Walls and columns go
                    // to ColWallHead, beam and slab sequence records go to ContBeamHead and
                    // ContSlabHead, and every other known type goes to GraphHead, each list
                    // keeping file order.
                    sbyte GraphType = stream.ReadSByte();
                    if (GraphType == (sbyte)EGraphType.gt_GWall)
                    {                               //墙		1
                        TWWall pTWWall = new TWWall();
                        if (pTWWall.Read(stream) == false) 
                            return false;
                        ColWallHead.AddLast(pTWWall);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_Gcolumn)
                    {                      //框架柱	2
                        TWColumn pTWColumn = new TWColumn();
                        if (pTWColumn.Read(stream) == false) 
                            return false;
                        ColWallHead.AddLast(pTWColumn);
                        // Material code 5 on any column marks the drawing as having steel columns.
                        // This loop only sets the flag and never clears it.
                        if (pTWColumn.m_chMaterial == 5) 
                            m_bHaveSteelCol = true;
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GSreinforce)
                    {                      //T形定位		6
                        TWGraph pTSreinforce = new TSreinforce();
                        if (pTSreinforce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSreinforce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GBreinforce)
                    {					//直线定位		7
                        TWGraph pTBreinforce = new TBreinforce();
                        if (pTBreinforce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTBreinforce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDescribe)
                    {						//文字描述		8	
                        TWGraph pTDescribe = new TDescribe();
                        if (pTDescribe.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTDescribe);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GLineSeg)    //直线		9
                    {
                        TWGraph pTWLineSeg = new TWLineSeg();
                        if (pTWLineSeg.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWLineSeg);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GBeamSect)
                    {//梁截面	10
                        TWGraph pTBeamSect = new TBeamSect();
                        if (pTBeamSect.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTBeamSect);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GLinInterval)
                    {//直线梁定位		11
                        TWGraph pTWLineInterval = new TWLineInterval();
                        if (pTWLineInterval.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWLineInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_CraInterval)
                    {//弧线梁定位		12
                        TWGraph pTWArcInterval = new TWArcInterval();
                        if (pTWArcInterval.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTWArcInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GEdgeAxis)
                    {//边界轴		13
                        TWGraph pTEdgeAxis = new TEdgeAxis();
                        if (pTEdgeAxis.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTEdgeAxis);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GArcSeg)
                    {            //弧线		14
                        TWGraph pTWArcSeg = new TWArcSeg();
                        if (pTWArcSeg.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWArcSeg);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ContBeam)
                    {//梁连接图元序列线	16
                        TContBeam pTContBeam = new TContBeam();
                        if (pTContBeam.Read(stream) == false) 
                            return false;
                        ContBeamHead.AddLast(pTContBeam);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ContSlab)
                    {//板连接图元序列线	17
                        TContSlab pTContSlab = new TContSlab();
                        if (pTContSlab.Read(stream) == false) 
                            return false;
                        ContSlabHead.AddLast(pTContSlab);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_SlabThick)
                    {//板厚		18
                        TWGraph pTSlabThick = new TSlabThick();
                        if (pTSlabThick.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSlabThick);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_SlabHeigh)
                    {//板顶标高		19
                        TWGraph pTSlabHeigh = new TSlabHeigh();
                        if (pTSlabHeigh.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSlabHeigh);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GEdge)
                    {//边界		20
                        TGraphEdge pTGraphEdge = new TGraphEdge();
                        if (pTGraphEdge.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTGraphEdge);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ConForce)
                    {//连接梁内力	21
                        TConForce pTConForce = new TConForce();
                        if (pTConForce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTConForce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GraphGroup)
                    {//绘图组	22
                        // A nested group is read by TWGraphGroup.Read, which has its own layout,
                        // not by LoadWorkDraw. Its records go into that nested object's own lists,
                        // and only the group itself is added to this GraphHead.
                        TWGraphGroup pTWGraphGroup = new TWGraphGroup();
                        if (pTWGraphGroup.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWGraphGroup);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GCircle)
                    { //圆 	23
                        TWGraph pTWCircle = new TWCircle();
                        if (pTWCircle.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTWCircle);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_CirInterval)
                    {//圆梁定位	24
                        TWGraph pTRadiusInterval = new TRadiusInterval();
                        if (pTRadiusInterval.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTRadiusInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDot)
                    {       //圆点	26
                        TWGraph pTDot = new TDot();
                        if (pTDot.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTDot);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GPolygon)
                    {  //任意多边形	27
                        TWGraph pTPolygon = new TPolygon();
                        if (pTPolygon.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTPolygon);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDonut)
                    { //空心图形	28
                        TWGraph pTDonut = new TDonut();
                        if (pTDonut.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTDonut);
                    }
                    else 
                    {
                        // An unknown code shows a message and stops the whole load. Records carry
                        // no length before them, so the bytes of an unknown record can't be
                        // skipped to reach the next one.
                        MessageBox.Show("Notype");
                        return false;
                    }
                }
            }

            // The title block is read straight after the last record. The method's result depends
            // only on whether the records parsed.
            DrawWorkTitle.Read(stream);      //图纸各种信息
            return true;
        }
        #endregion

        /// <summary>
        /// Reads a 32-bit layer count and then, for each layer, a 32-bit byte length, that many
        /// name bytes decoded with Encoding.Default, and four 32-bit style values. Each layer is
        /// appended to m_pGraphLayerMan, in the layout WriteGraphLayerMan produces. The method
        /// always returns true, so a stream that ends too soon surfaces as an exception from the
        /// reader or decoder.
        /// </summary>
        public bool ReadGraphLayerMan(BinaryReader stream) 
        {
            int iNum = stream.ReadInt32();
            SGraphLayer item;

            // Encoding.Default depends on the machine's code page, so names come back unchanged
            // only when the writing and reading machines share the same default encoding.
            System.Text.Encoding encoder = System.Text.Encoding.Default;
            for (int i=0; i<iNum; i++) 
            {
                item = new SGraphLayer();
                // The length is a byte count, not a character count, which matches what
                // WriteGraphLayerMan writes for names with multi-byte characters.
                int iLength = stream.ReadInt32();
                byte[] bytes = stream.ReadBytes(iLength);
                item.pszName = encoder.GetString(bytes, 0, iLength);
                item.nTypeIndex = stream.ReadInt32();
                item.nLineType = stream.ReadInt32();
                item.nLineWidth = stream.ReadInt32();
                item.nColor = stream.ReadInt32();
                m_pGraphLayerMan.AddLast(item);
            }

            return true;
        }

        /// <summary>
        /// Writes the count and then each layer's fields in the order ReadGraphLayerMan reads them.
        /// It assumes m_pGraphLayerMan is not null, since the count is taken from it directly.
        /// </summary>
        public void WriteGraphLayerMan(BinaryWriter stream) 
        {
            int itemp = 0;

            itemp = m_pGraphLayerMan.Count;
            stream.Write(itemp);

            //依次写出各层定义结构中的内容
            System.Text.Encoding encoder = System.Text.Encoding.Default;
            foreach (SGraphLayer item in m_pGraphLayerMan) 
            {
                // The name is encoded first so the length written is its byte length. For example,
                // a two-character name that takes two bytes each writes a length of 4.
                byte[] bytes = encoder.GetBytes(item.pszName);
                int iLength = bytes.Length;
                stream.Write(iLength);
                stream.Write(bytes);
                stream.Write(item.nTypeIndex);
                stream.Write(item.nLineType);
                stream.Write(item.nLineWidth);
                stream.Write(item.nColor);
            }
        }

        /// <summary>
        /// Writes the group as a nested graph record. The layout is the type code and number, a
        /// 30-character mark, the 64-character layer name, the proportion and extents, 88 zero
        /// bytes of reserved space, the record count, the records list by list, and the layer
        /// table. Read starts at the number, because the type code written first is consumed by the
        /// parent's loop before it calls Read.
        /// </summary>
        public override void Write(BinaryWriter stream) 
        {
            stream.Write(graphtype);
            stream.Write(number);

            //文件标记  
            CyriLin.WriteString(stream, "RENVEVEL10.0 2004.08.26", 30, null);

            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(m_iPorportion);
            stream.Write(m_fMinsizeX);
            stream.Write(m_fMinsizeY);
            stream.Write(m_fMaxsizeX);
            stream.Write(m_fMaxsizeY);
            // The 88 zero bytes fill the reserved block that Read skips with ReadBytes(88), so the
            // size must be the same on both sides.
            byte[] nklMissing = new byte[88];
            stream.Write(nklMissing);
            // The graph count is always written, because Read always reads a count at this
            // position; it covers every list that Read fills.
            ushort count = 0;
            // The count is the ushort sum of the four list sizes. For example, 5 graphs, 2 walls
            // or columns, 1 beam sequence and no slab sequences write 8, and Read then loops 8
            // times.
            if (GraphHead != null)
                count += (ushort)GraphHead.Count;
            if (ColWallHead != null)
                count += (ushort)ColWallHead.Count;
            if (ContBeamHead != null)
                count += (ushort)ContBeamHead.Count;
            if (ContSlabHead != null)
                count += (ushort)ContSlabHead.Count;
            stream.Write(count);
            // GraphHead is written first, then walls and columns, then beam and slab sequences.
            // Read sorts records into lists by type code, so only the order within each list
            // survives a reload.
            if (GraphHead != null && GraphHead.First != null) 
            {
                // WriteGraph is called only when GraphHead has a first node, so an empty list adds
                // nothing after the count.
                WriteGraph(stream);
            }
            if (ColWallHead != null)
            {
                // Read dispatches on a leading type byte, so each element's Write has to start
                // with its type code.
                foreach (TColumnWall pTColumnWall in ColWallHead)
                    pTColumnWall.Write(stream);
            }
            if (ContBeamHead != null)
            {
                foreach (TContBeam pTContBeam in ContBeamHead)
                    pTContBeam.Write(stream);
            }
            if (ContSlabHead != null)
            {
                foreach (TContSlab pTContSlab in ContSlabHead)
                    pTContSlab.Write(stream);
            }
            // The layer table closes the record, matching the ReadGraphLayerMan call at the end of
            // Read.
            this.WriteGraphLayerMan(stream);
        }

        //  图形 	//
        public void WriteGraph(BinaryWriter stream) 
        {
            // Writes every GraphHead element through its own Write, in list order.
            foreach (TWGraph pTWGraph in GraphHead) 
            {
                pTWGraph.Write(stream);
            }
        }

        public override bool Read(BinaryReader stream) 
        {
            // Reads the fields that Write puts after the type code. Unlike LoadWorkDraw, it
            // doesn't seek, reads no slab or title data, and leaves the global drawing range
            // untouched.
            number = stream.ReadInt16();
            CyriLin.ReadString(stream, 30, null);	//文件标记
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            m_iPorportion = stream.ReadInt16();
            m_fMinsizeX = stream.ReadSingle();
            m_fMinsizeY = stream.ReadSingle();
            m_fMaxsizeX = stream.ReadSingle();
            m_fMaxsizeY = stream.ReadSingle();
            // The reserved block is skipped by its size, so this must stay equal to the 88 bytes
            // Write pads with.
            stream.ReadBytes(88);			//REV
            {
                ushort i;
                // This record loop has the same branches as LoadWorkDraw's, so a new graph type
                // has to be added to both.
                ushort count = stream.ReadUInt16();
                for (i = 0; i < count; i++) 
                {
                    sbyte GraphType = stream.ReadSByte();
                    if (GraphType == (sbyte)EGraphType.gt_GWall)
                    {						//墙		1
                        TWWall pTWWall = new TWWall();
                        if (pTWWall.Read(stream) == false) 
                            return false;
                        ColWallHead.AddLast(pTWWall);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_Gcolumn)
                    {					//框架柱	2
                        TWColumn pTWColumn = new TWColumn();
                        if (pTWColumn.Read(stream) == false) 
                            return false;
                        ColWallHead.AddLast(pTWColumn);
                        if (pTWColumn.m_chMaterial == 5) 
                            m_bHaveSteelCol = true;
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GSreinforce) 
                    {					//T形定位		6
                        TWGraph pTSreinforce = new TSreinforce();
                        if (pTSreinforce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSreinforce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GBreinforce) 
                    {					//直线定位		7
                        TWGraph pTBreinforce = new TBreinforce();
                        if (pTBreinforce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTBreinforce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDescribe)
                    {					//文字描述		8
                        TWGraph pTDescribe = new TDescribe();
                        if (pTDescribe.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTDescribe);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GLineSeg)
                    {					//直线		9
                        TWGraph pTWLineSeg = new TWLineSeg();
                        if (pTWLineSeg.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWLineSeg);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GBeamSect)
                    {					//梁截面	10
                        TWGraph pTBeamSect = new TBeamSect();
                        if (pTBeamSect.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTBeamSect);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GLinInterval)
                    {			//直线梁定位		11
                        TWGraph pTWLineInterval = new TWLineInterval();
                        if (pTWLineInterval.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWLineInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_CraInterval)
                    {			//弧线梁定位		12
                        TWGraph pTWArcInterval = new TWArcInterval();
                        if (pTWArcInterval.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWArcInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GEdgeAxis)
                    {			//边界轴		13
                        TWGraph pTEdgeAxis = new TEdgeAxis();
                        if (pTEdgeAxis.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTEdgeAxis);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GArcSeg)
                    {				//弧线		14
                        TWGraph pTWArcSeg = new TWArcSeg();
                        if (pTWArcSeg.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWArcSeg);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ContBeam)
                    {	//梁连接图元序列线	16
                        TContBeam pTContBeam = new TContBeam();
                        if (pTContBeam.Read(stream) == false) 
                            return false;
                        ContBeamHead.AddLast(pTContBeam);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ContSlab)
                    {	//板连接图元序列线	17
                        TContSlab pTContSlab = new TContSlab();
                        if (pTContSlab.Read(stream) == false) 
                            return false;
                        ContSlabHead.AddLast(pTContSlab);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_SlabThick)
                    {	//板厚		18
                        TWGraph pTSlabThick = new TSlabThick();
                        if (pTSlabThick.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSlabThick);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_SlabHeigh)
                    {	//板顶标高		19
                        TWGraph pTSlabHeigh = new TSlabHeigh();
                        if (pTSlabHeigh.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTSlabHeigh);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GEdge)
                    {	//边界		20
                        TGraphEdge pTGraphEdge = new TGraphEdge();
                        if (pTGraphEdge.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTGraphEdge);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_ConForce)
                    {	//连接梁内力	21
                        TConForce pTConForce = new TConForce();
                        if (pTConForce.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTConForce);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GraphGroup)
                    {	//绘图组	22
                        // Groups nest recursively: an inner group is read by this same method, and
                        // each level fills its own lists.
                        TWGraphGroup pTWGraphGroup = new TWGraphGroup();
                        if (pTWGraphGroup.Read(stream) == false) 
                            return false;
                        GraphHead.AddLast(pTWGraphGroup);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GCircle)
                    { //圆 	23
                        TWGraph pTWCircle = new TWCircle();
                        if (pTWCircle.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTWCircle);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_CirInterval)
                    {//圆梁定位	24
                        TWGraph pTRadiusInterval = new TRadiusInterval();
                        if (pTRadiusInterval.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTRadiusInterval);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDot)
                    {       //圆点	26
                        TWGraph pTDot = new TDot();
                        if (pTDot.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTDot);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GPolygon)
                    {  //任意多边形	27
                        TWGraph pTPolygon = new TPolygon();
                        if (pTPolygon.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTPolygon);
                    }
                    else if (GraphType == (sbyte)EGraphType.gt_GDonut)
                    { //空心图形	28
                        TWGraph pTDonut = new TDonut();
                        if (pTDonut.Read(stream) == false)
                            return false;
                        GraphHead.AddLast(pTDonut);
                    }
                    else 
                    {
                        MessageBox.Show("Notype");
                        return false;
                    }
                }
            }

            // ReadGraphLayerMan always returns true, so only the record loop can make Read fail.
            this.ReadGraphLayerMan(stream);
            return true;
        }

        /// <summary>
        /// Walks MajorTableHead with a 1-based counter. At position num1 it returns the entry's
        /// beam at position num2, taken from GetGBBeamForOrder. A num1 of zero or less, or past the
        /// end of the list, gives null. A benum from GetGBBeamOrder with grt 3 is a valid num1
        /// here.
        /// </summary>
        public TGBBeam GetGBMajorForOrder(short num1, short num2)
        {	//梁编号1 在主梁表发现的序号 梁编号2 在梁配筋表中发现的序号
            short i;
            i = 0;
            foreach (TGBContBeam pTGBContBeam in MajorTableHead)
            {
                i++;
                if (i == num1)
                    return pTGBContBeam.GetGBBeamForOrder(num2);
            }
            return null;
        }

        /// <summary>
        /// The same positional lookup as GetGBMajorForOrder, run over SecondTableHead. It pairs
        /// with GetGBBeamOrder when grt is not 3.
        /// </summary>
        public TGBBeam GetGBSecondForOrder(short num1, short num2)
        {	//梁编号1 在次梁表发现的序号 梁编号2 在梁配筋表中发现的序号
            short i;
            i = 0;
            foreach (TGBContBeam pTGBContBeam in SecondTableHead)
            {
                i++;
                if (i == num1)
                    return pTGBContBeam.GetGBBeamForOrder(num2);
            }
            return null;
        }

        /// <summary>
        /// Loads column force records from the project name with its extension replaced by ".CFC",
        /// so "tower.prj" gives "tower.CFC". An empty name or a missing file counts as success with
        /// nothing read, and a name without a dot is a failure. The file holds a 16-bit count
        /// followed by fixed-layout records. Each record is appended to ColForceHead without
        /// clearing it, so a second call adds the same records again.
        /// </summary>
        public bool ReadColForce()
        { // 读柱汇总信息内力文件  //
            string szName = TGsGlobal.WStates.Path.FileName;
            if (szName.Length == 0)
                return true;

            int lastPosition = szName.LastIndexOf(".");
            if (lastPosition < 0)
                return false;
            szName = szName.Substring(0, lastPosition);
            szName += ".CFC";        //".CFC"代表柱信息文件
            if (!File.Exists(szName))
                return true;

            FileStream GSCForceFile = new FileStream(szName, FileMode.Open, FileAccess.Read);
            BinaryReader GSCForceFileReader = new BinaryReader(GSCForceFile);
            // A count of zero or less reads nothing more, and the file is closed with the list
            // unchanged.
            short ColForceCount = GSCForceFileReader.ReadInt16();
            short i;
            for (i = 0; i < ColForceCount; i++)
            {
                TColForce pTColForce = new TColForce();

                // Fields are read in strict file order: 16-bit integers, 32-bit floats and signed
                // bytes. Changing the type or position of any field shifts every later field and
                // record.
                pTColForce.number = GSCForceFileReader.ReadInt16();
                // Together with number, layer forms the key that GetColForce matches against the
                // current geolayer.
                pTColForce.layer = GSCForceFileReader.ReadInt16();
                pTColForce.At = GSCForceFileReader.ReadInt16();
                pTColForce.Ad = GSCForceFileReader.ReadInt16();
                pTColForce.Al = GSCForceFileReader.ReadInt16();
                pTColForce.Ar = GSCForceFileReader.ReadInt16();
                pTColForce.Apr = GSCForceFileReader.ReadSingle();
                pTColForce.Uv = GSCForceFileReader.ReadSingle();
                pTColForce.Av = GSCForceFileReader.ReadInt16();
                pTColForce.Avx = GSCForceFileReader.ReadInt16();
                pTColForce.Avy = GSCForceFileReader.ReadInt16();
                pTColForce.CAvx = GSCForceFileReader.ReadInt16();
                pTColForce.CAvy = GSCForceFileReader.ReadInt16();
                pTColForce.oJMAvx = GSCForceFileReader.ReadInt16();
                pTColForce.oJMAvy = GSCForceFileReader.ReadInt16();
                pTColForce.JKB = GSCForceFileReader.ReadSingle();
                pTColForce.kzz = GSCForceFileReader.ReadSByte();
                pTColForce.Asc = GSCForceFileReader.ReadInt16();//柱上下端同截面 至少1个小于0
                pTColForce.earthquakelevel = GSCForceFileReader.ReadSByte();

                // These six fields follow earthquakelevel directly and close each record. The next
                // record's number starts right after m_oColLinkAs.
                pTColForce.m_fDirectStressRat = GSCForceFileReader.ReadSingle();
                pTColForce.m_fXStabilityStressRat = GSCForceFileReader.ReadSingle();
                pTColForce.m_fYStabilityStressRat = GSCForceFileReader.ReadSingle();
                pTColForce.m_chXSlendernessRat = GSCForceFileReader.ReadSByte();
                pTColForce.m_chYSlendernessRat = GSCForceFileReader.ReadSByte();
                pTColForce.m_oColLinkAs = GSCForceFileReader.ReadInt16();

                ColForceHead.AddLast(pTColForce);
            }

            GSCForceFileReader.Close();
            GSCForceFile.Close();
            return true;
        }

        /// <summary>
        /// Loads wall force records from the ".WF" file beside the project file, with the same
        /// rules as ReadColForce for an empty name, a missing file or a name without a dot. Each
        /// record has a variable length: number, layer, four count-prefixed groups of parallel
        /// arrays, and one float between the third and fourth groups. Records are appended to
        /// WallForceHead without clearing it.
        /// </summary>
        public bool ReadWallForce()
        { // 读墙信息内力文件  //
            string szName = TGsGlobal.WStates.Path.FileName;
            if (szName.Length == 0)
                return true;

            int lastPosition = szName.LastIndexOf(".");
            if (lastPosition < 0)
                return false;
            szName = szName.Substring(0, lastPosition);
            szName += ".WF";         //".WF"代表墙信息文件
            if (!File.Exists(szName))
                return true;

            FileStream GSWForceFile = new FileStream(szName, FileMode.Open, FileAccess.Read);
            BinaryReader GSWForceFileReader = new BinaryReader(GSWForceFile);

            short WallForceCount = GSWForceFileReader.ReadInt16();
            short i, j;
            for (i = 0; i < WallForceCount; i++)
            {
                TWallForce pTWallForce = new TWallForce();

                pTWallForce.number = GSWForceFileReader.ReadInt16();
                pTWallForce.layer = GSWForceFileReader.ReadInt16();
                // Each count is followed directly by its items. For a count of zero or less the
                // array stays null and the loop does nothing, so code that uses these arrays must
                // treat null as empty.
                pTWallForce.numAas = GSWForceFileReader.ReadInt16();
                pTWallForce.Aas = null;
                if (pTWallForce.numAas > 0)
                    pTWallForce.Aas = new short[pTWallForce.numAas];
                for (j = 0; j < pTWallForce.numAas; j++)
                {
                    pTWallForce.Aas[j] = GSWForceFileReader.ReadInt16();

                }
                pTWallForce.numQas = GSWForceFileReader.ReadInt16();
                pTWallForce.i1 = null;
                pTWallForce.i2 = null;
                pTWallForce.Qas = null;
                pTWallForce.VertQas = null;
                pTWallForce.Apr = null;
                pTWallForce.m_oLinkAs = null;
                // All six arrays share the count numQas and the index j, so i1[j], i2[j], Qas[j],
                // VertQas[j], Apr[j] and m_oLinkAs[j] describe the same entry.
                if (pTWallForce.numQas > 0)
                {
                    pTWallForce.i1 = new short[pTWallForce.numQas];
                    pTWallForce.i2 = new short[pTWallForce.numQas];
                    pTWallForce.Qas = new short[pTWallForce.numQas];
                    pTWallForce.VertQas = new short[pTWallForce.numQas];
                    pTWallForce.Apr = new float[pTWallForce.numQas];
                    pTWallForce.m_oLinkAs = new short[pTWallForce.numQas];
                    for (short k = 0; k < pTWallForce.numQas; k++)
                        pTWallForce.m_oLinkAs[k] = -1;
                }
                for (j = 0; j < pTWallForce.numQas; j++)
                {
                    // The file stores each entry's fields together in the order i1, i2, Qas,
                    // VertQas, Apr, link, not one array after another. For example, numQas 2 uses
                    // 2 × (5 × 2 + 4) = 28 bytes.
                    pTWallForce.i1[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.i2[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.Qas[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.VertQas[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.Apr[j] = GSWForceFileReader.ReadSingle();
                    pTWallForce.m_oLinkAs[j] = GSWForceFileReader.ReadInt16();
                }
                // The third group has its own count and one array, read exactly like the first
                // group.
                pTWallForce.numPKPMAas = GSWForceFileReader.ReadInt16();
                pTWallForce.PKPMAas = null;
                if (pTWallForce.numPKPMAas > 0)
                    pTWallForce.PKPMAas = new short[pTWallForce.numPKPMAas];
                for (j = 0; j < pTWallForce.numPKPMAas; j++)
                {
                    pTWallForce.PKPMAas[j] = GSWForceFileReader.ReadInt16();
                }
                pTWallForce.numPKPMQas = GSWForceFileReader.ReadInt16();
                pTWallForce.PKPMi1 = null;
                pTWallForce.PKPMi2 = null;
                pTWallForce.PKPMQas = null;
                pTWallForce.PKPMApr = null;
                // This group has four parallel arrays and no link column. Each entry takes 2 + 2 +
                // 2 + 4 = 12 bytes.
                if (pTWallForce.numPKPMQas > 0)
                {
                    pTWallForce.PKPMi1 = new short[pTWallForce.numPKPMQas];
                    pTWallForce.PKPMi2 = new short[pTWallForce.numPKPMQas];
                    pTWallForce.PKPMQas = new short[pTWallForce.numPKPMQas];
                    pTWallForce.PKPMApr = new float[pTWallForce.numPKPMQas];
                }
                for (j = 0; j < pTWallForce.numPKPMQas; j++)
                {
                    pTWallForce.PKPMi1[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.PKPMi2[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.PKPMQas[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.PKPMApr[j] = GSWForceFileReader.ReadSingle();
                }

                // This single float sits between the third group and the last count, so it must be
                // read exactly here or every later field shifts.
                pTWallForce.fMaxBHRatio = GSWForceFileReader.ReadSingle();
                pTWallForce.numSATWEACol = GSWForceFileReader.ReadInt16();
                pTWallForce.oSATWENodeNo = null;
                pTWallForce.oSATWEAColAs = null;
                pTWallForce.fSATWEAColUv = null;
                pTWallForce.chDesignTypes = null;
                pTWallForce.chWallPoses = null;
                if (pTWallForce.numSATWEACol > 0)
                {
                    pTWallForce.oSATWENodeNo = new short[pTWallForce.numSATWEACol];
                    pTWallForce.oSATWEAColAs = new short[pTWallForce.numSATWEACol];
                    pTWallForce.fSATWEAColUv = new float[pTWallForce.numSATWEACol];
                    pTWallForce.chDesignTypes = new sbyte[pTWallForce.numSATWEACol];
                    pTWallForce.chWallPoses = new sbyte[pTWallForce.numSATWEACol];
                }
                // Each entry of the last group takes 2 + 2 + 4 + 1 + 1 = 10 bytes, with the two
                // signed bytes read last. The next record starts right after this group.
                for (j = 0; j < pTWallForce.numSATWEACol; j++)
                {
                    pTWallForce.oSATWENodeNo[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.oSATWEAColAs[j] = GSWForceFileReader.ReadInt16();
                    pTWallForce.fSATWEAColUv[j] = GSWForceFileReader.ReadSingle();
                    pTWallForce.chDesignTypes[j] = GSWForceFileReader.ReadSByte();
                    pTWallForce.chWallPoses[j] = GSWForceFileReader.ReadSByte();
                }

                WallForceHead.AddLast(pTWallForce);
            }
            GSWForceFileReader.Close();
            GSWForceFile.Close();
            return true;
        }

        /// <summary>
        /// Calls SetColForce on every wall and column in ColWallHead, in list order. Nothing
        /// happens when the list is null or empty.
        /// </summary>
        public void SetColForce()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach (TColumnWall pTColumnWall in ColWallHead)
                    pTColumnWall.SetColForce();
            }
        }

        /// <summary>
        /// Returns the first record whose layer equals TGsGlobal.WStates.DrawWindow.geolayer and
        /// whose number matches. The same number on another layer is ignored, so the result changes
        /// when that global changes. It returns null when the list is null or empty or nothing
        /// matches.
        /// </summary>
        public TColForce GetColForce(short number)
        {
            if (ColForceHead != null && ColForceHead.First != null)
            {
                foreach (TColForce pTColForce in ColForceHead)
                {
                    if (pTColForce.layer == TGsGlobal.WStates.DrawWindow.geolayer && number == pTColForce.number)
                        return pTColForce;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the same pass as SetColForce, calling each element's SetWallForce instead.
        /// </summary>
        public void SetWallForce()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach (TColumnWall pTColumnWall in ColWallHead)
                    pTColumnWall.SetWallForce();
            }
        }

        /// <summary>
        /// Uses the same layer-and-number first-match lookup as GetColForce, run over
        /// WallForceHead.
        /// </summary>
        public TWallForce GetWallForce(short number)
        {
            if (WallForceHead != null && WallForceHead.First != null)
            {
                foreach (TWallForce pTWallForce in WallForceHead) 
                {
                    if (pTWallForce.layer == TGsGlobal.WStates.DrawWindow.geolayer && number == pTWallForce.number)
                        return pTWallForce;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes each part whose modified flag is set and passes the current stdlayer to the
        /// per-layer writers. It then clears every flag, including ModWCP, which starts no write
        /// here. The writers' return values are not examined, so the flags are cleared whatever
        /// they return.
        /// </summary>
        public void CmFileSave()
        {
            if (TGsGlobal.WStates.Prj.ModDSN) WriteInform();
            if (TGsGlobal.WStates.Prj.ModWD) WriteWorkDraw(TGsGlobal.WStates.DrawWindow.stdlayer);
            if (TGsGlobal.WStates.Prj.ModBT) WriteBeamTable(TGsGlobal.WStates.DrawWindow.stdlayer);
            // ModDD starts WriteWallTable, which writes the ".Q" file for the current standard
            // layer.
            if (TGsGlobal.WStates.Prj.ModDD) WriteWallTable(TGsGlobal.WStates.DrawWindow.stdlayer);
            if (TGsGlobal.WStates.Prj.ModCT) WriteColTable();
            TGsGlobal.WStates.Prj.ModDSN = false;
            TGsGlobal.WStates.Prj.ModWD = false;
            TGsGlobal.WStates.Prj.ModWCP = false;
            TGsGlobal.WStates.Prj.ModCT = false;
            TGsGlobal.WStates.Prj.ModBT = false;
            TGsGlobal.WStates.Prj.ModDD = false;
        }
    }

}

/*
 * Stores, labels and draws one column of a structural drawing. Write and Read stream its geometry,
 * label anchors and section shape in one fixed order. SetGBColWall and SetColForce fetch the
 * linked reinforcement record and the force results by column number, and most later methods
 * return early or fall back when those are null. SetInitColNoPos, SetInitColSimNoPos and Order
 * place the labels, and OverLap lets other labels test against them. The Show methods draw text,
 * bars and outlines, and the Fill methods copy the same texts into element properties. Many steps
 * call SizeToStates on a cell and then read the shared TGsGlobal.WStates.Parameter, so the order
 * of those calls matters.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Fields such as number, layer, cornerpoint, numcornerpoint, scaler, offset_x, offset_y,
    /// GBColumn, m_pBlock and m_chFormGraph are not declared here and come from TColumnWall or its
    /// bases. Methods here read and write them freely, and several of them temporarily change
    /// shared fields such as angle and scaler.
    /// </summary>
    public class TWColumn : TColumnWall
    {
        public float Nhu;     //  上端（偏心受压柱上偏心，受弯构件上截面）最不利组合弯矩设计值(kN*m)
        public float Qhu;     //  上端（偏心受压柱上偏心，受弯构件上截面）最不利组合轴力设计值(kN)
        public float Mhu;     //  上端（偏心受压柱上偏心，受弯构件上截面）最不利组合剪力设计值(kN)
        public float Aghu;    //  柱上端计算实配面积（cm2）
        public float Muhu;    //  上端（偏心受压柱上偏心，受弯构件上截面）最不利组合弯矩设计值(kN*m,存组合不调整)
        public float Nbu;     //  上端（偏心受压柱下偏心，受弯构件下截面）最不利组合弯矩设计值
        public float Qbu;     //  上端（偏心受压柱下偏心，受弯构件下截面）最不利组合轴力设计值
        public float Mbu;     //  上端（偏心受压柱下偏心，受弯构件下截面）最不利组合剪力设计值
        public float Agbu;    //  柱下端计算实配面积（cm2）
        public float Mubu;    //  上端（偏心受压柱下偏心，受弯构件下截面）最不利组合弯矩设计值(存组合不调整)
        public float Nhd;     //  下端（偏心受压柱上偏心，受弯构件上截面）最不利组合弯矩设计值
        public float Qhd;     //  下端（偏心受压柱上偏心，受弯构件上截面）最不利组合轴力设计值
        public float Mhd;     //  下端（偏心受压柱上偏心，受弯构件上截面）最不利组合剪力设计值
        public float Aghd;    //  柱上端计算实配面积（cm2）
        public float Muhd;    //  下端（偏心受压柱上偏心，受弯构件上截面）最不利组合弯矩设计值(存组合不调整)
        public float Nbd;     //  下端（偏心受压柱下偏心，受弯构件下截面）最不利组合弯矩设计值
        public float Qbd;     //  下端（偏心受压柱下偏心，受弯构件下截面）最不利组合轴力设计值
        public float Mbd;     //  下端（偏心受压柱下偏心，受弯构件下截面）最不利组合剪力设计值
        public float Agbd;    //  柱下端计算实配面积（cm2）
        public float Mubd;    //  下端（偏心受压柱下偏心，受弯构件下截面）最不利组合剪力设计值(存组合不调整)
        public float Av;      //  矩形截面单肢箍面积
        public float Uv;      //  柱体积配箍率
        /// <summary>
        /// Five label anchors for bar strings. The constructor fills every slot, and Write and Read
        /// stream all five x/y pairs unconditionally. OverLap and ShowSteel use slots 0, 1, 2 and
        /// 4, depending on the corner count. ShowSteel writes each drawn text's height and length
        /// into h and l, and OverLap then uses them as the box size of that text.
        /// </summary>
        public TStrPos[] steelpos = new TStrPos[5];  //  柱内钢筋编号（四个截面角筋、中部筋）
        /// <summary>
        /// Anchor of the plain column number, in user coordinates. ShowNumber writes the measured
        /// text height and length into h and l. Order and OverLap then use those values as the size
        /// of the label box when testing for collisions.
        /// </summary>
        public TStrPos numpos;         //  柱编号位置（相对于用户坐标原点）
        public TStrPos numwcppos;      //  圆柱虎口编号位置（相对于用户坐标原点）
        /// <summary>
        /// Centre of the column. It is used by the hit test, by the round outline, as the rotation
        /// centre for bar positions, and as the origin of the projections in FormAllInterval.
        /// </summary>
        public float x0;           //  柱中心形心坐标
        public float y0;           //  柱中心形心坐标
        /// <summary>
        /// Used when the column has no corner list. Write stores it instead of corner points when
        /// numcornerpoint is zero. Several methods also treat a count of one as round and use this
        /// value.
        /// </summary>
        public float diameter;     //  圆柱圆形直径 
        /// <summary>
        /// Rotation in degrees. When chdir is 1, OverLap and ShowSteel (for up to four corners) and
        /// ShowRecColDensity add 90 to this field while they work and put the old value back
        /// afterwards. Any read of the field during those calls sees the turned value.
        /// </summary>
        public float angle;        //  柱角度
        /// <summary>
        /// Besides choosing the frame, the value 1 swaps which slot receives the Cell[9] and
        /// Cell[10] texts in ShowSteel and OverLap. It also flips the B/H side mapping in
        /// FillShareParam.
        /// </summary>
        public sbyte chdir;        //  1 表示地面坐标系的柱，0 为用户坐标系的柱
        public sbyte locthreadtype;// 局部丝头：0-不绘制，1-绘制为90度方向；2-向左旋90度；3-向右旋90度；4-初始方向90度
        public float lrx, lry;     // 局部丝头相对于编号的偏移值
        /// <summary>
        /// Section shape. The type selects the drawing branch in ShowHollowCol, and types 13 to 16
        /// limit FormAllInterval to four corners. GetB and GetH give the B×H rectangle that
        /// OnTheColumn and OverLap test against.
        /// </summary>
        public TBH m_pSize = new TBH(0.2f, 0.5f); /* 实板板截面形状及结构 */
        public float PSB;          //  普通钢板B长
        public float PSH;          //  普通钢板H长
        public float meshangle;    //  网格角度
        public sbyte JZ;           //  是否加重
        /// <summary>
        /// Set by SetColForce. When it is null, FillResultShareParam writes nothing and the label
        /// prefix stays KZ instead of ZHZ.
        /// </summary>
        public TColForce ColForce; //  单根柱的内力与配筋结果数据
        /// <summary>
        /// Anchor of the heavy label block, kept in user coordinates and converted to device
        /// coordinates before drawing or overlap tests. ShowNumber stores the block's total height
        /// in h and its widest line in l.
        /// </summary>
        public TStrPos connumpos;  //  加重柱的编号位置
        /// <summary>
        /// Zero selects the plain number at numpos, and ShowSteel and ShowDensity return at once
        /// for it. ShowNumber and OverLap treat any non-zero value as heavy mode. Order handles the
        /// heavy case only for the value 1.
        /// </summary>
        public sbyte numshow;      //  表示是否按加重方式出图，加重出图还需要分局部方式重叠和全局方式重叠，局部方式查看可能大一些，全局方式查看可能小一些；
        /// <summary>
        /// FillResultShareParam takes its steel-column branch only for the value 5.
        /// </summary>
        public sbyte m_chMaterial; //  柱类型:0 --- 混凝土柱；1 --- 钢柱
        /// <summary>
        /// Appended after the built label number. Write and Read stream it through CyriLin with the
        /// same fixed width of 32. A non-empty value makes ShowNumber draw it as a separate piece
        /// of text beside the label.
        /// </summary>
        public string m_chYZNames = ""; // 编号后继 
        /// <summary>
        /// Number of entries of m_pStrPos that are streamed. Write indexes that many entries, so
        /// the array must be at least this long before writing.
        /// </summary>
        public sbyte m_chCharPosNum;  //  相对位置字符数量  
        public TStrPos[] m_pStrPos;       //  相对位置字符   
        public TO m_pColumn;              //  对应的墙柱图元 
        // 以下为重载函数
        public TWColumn()
        {
            // Type tag for this element. Write emits it first, but Read starts at number, so
            // whoever reads the stream must take this leading value before calling Read.
            graphtype = 2;
            numpos = new TStrPos();
            numwcppos = new TStrPos();
            connumpos = new TStrPos();
            // Every steelpos slot gets an object here, because Read assigns x and y into the slots
            // directly and Write reads all five.
            for (int i = 0; i < 5; i++)
            {
                steelpos[i] = new TStrPos();
            } 
        }
        ~TWColumn()
        {
        }
        /// <summary>
        /// Serialises the column in exactly the order Read expects. A field added or moved here
        /// must change in Read at the same position, or every later value will be misread.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            stream.Write(layer);
            stream.Write(m_chHollow);
            // m_chFormGraph is recomputed from m_pBlock before it is written. The value 0 means a
            // graph block follows at the very end of the record; 1 means none does.
            if (m_pBlock != null)
            {
                m_chFormGraph = 0;
            }
            else
            {
                m_chFormGraph = 1;
            }

            stream.Write(m_chFormGraph);
            stream.Write(JZ);
            stream.Write(x0);
            stream.Write(y0);
            stream.Write(angle);
            stream.Write(chdir);
            // The width of 32 is used on both sides, so the fields after the string stay at a
            // predictable position.
            CyriLin.WriteString(stream, m_chYZNames, 32);
            stream.Write(numcornerpoint);
            // Zero corners means a round column stored only by its diameter, one float. Otherwise
            // numcornerpoint x/y pairs follow, 8 bytes per corner, so a rectangle adds 32 bytes.
            if (numcornerpoint == 0)
            {
                stream.Write(diameter);
            }
            else
            {
                for (short i = 0; i < numcornerpoint; i++)
                {
                    stream.Write(cornerpoint[i].x);  //  用户坐标数组
                    stream.Write(cornerpoint[i].y);  //  用户坐标数组
                }
            }
            // Label anchors are stored as bare x/y floats. Their h and l sizes are not stored; the
            // Show methods measure them again when they draw the text.
            stream.Write(numpos.x);
            stream.Write(numpos.y);
            stream.Write(numwcppos.x);
            stream.Write(numwcppos.y);

            stream.Write(locthreadtype);
            stream.Write(lrx);
            stream.Write(lry);
            stream.Write(PSB);
            stream.Write(PSH);
            stream.Write(meshangle);
            stream.Write(numshow);
            // Scale and offset of the element are stored with the label data. FormAllInterval
            // later reads them to place the interval projections.
            stream.Write(scaler);
            stream.Write(offset_x);
            stream.Write(offset_y);
            stream.Write(connumpos.x);
            stream.Write(connumpos.y);
            for (short i = 0; i < 5; i++)
            {
                stream.Write(steelpos[i].x);
                stream.Write(steelpos[i].y);
            }
            // The count is a single signed byte, so at most 127 position strings can be stored.
            stream.Write(m_chCharPosNum);
            for (short i = 0; i < m_chCharPosNum; i++)
            {
                stream.Write(m_pStrPos[i].x);
                stream.Write(m_pStrPos[i].y);
            }
            // Section shape: one type byte and six floats, in the same order Read restores them.
            stream.Write(m_pSize.type);
            stream.Write(m_pSize.B);
            stream.Write(m_pSize.H);
            stream.Write(m_pSize.U);
            stream.Write(m_pSize.T);
            stream.Write(m_pSize.D);
            stream.Write(m_pSize.F);

            stream.Write(m_chMaterial);
            // The block goes last and only when one exists, which matches the flag written
            // earlier.
            if (m_chFormGraph == 0 && m_pBlock != null)
            {
                m_pBlock.Write(stream);
            }
        }
        /// <summary>
        /// Restores the fields written by Write, starting after the type tag. It does no range
        /// checks and returns true whenever it completes.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            layer = stream.ReadInt16();
            m_chHollow = stream.ReadSByte();
            m_chFormGraph = stream.ReadSByte();
            JZ = stream.ReadSByte();
            x0 = stream.ReadSingle();
            y0 = stream.ReadSingle();
            angle = stream.ReadSingle();
            chdir = stream.ReadSByte();
            m_chYZNames = CyriLin.ReadString(stream, 32);
            // A positive count replaces cornerpoint with a new array of that length. Zero or a
            // negative count means a round column, and the diameter is read instead.
            numcornerpoint = stream.ReadInt16();
            if (numcornerpoint > 0)
            {
                cornerpoint = null;
                cornerpoint = new TCoord[numcornerpoint];
                for (short i = 0; i < numcornerpoint; i++)
                {
                    cornerpoint[i].x = stream.ReadSingle();  //  用户坐标数组
                    cornerpoint[i].y = stream.ReadSingle();  //  用户坐标数组
                }
            }
            else
            {
                diameter = stream.ReadSingle();
            }
            // The anchor objects must already exist (the constructor creates them), since only
            // their coordinates are assigned here.
            numpos.x = stream.ReadSingle();
            numpos.y = stream.ReadSingle();
            numwcppos.x = stream.ReadSingle();
            numwcppos.y = stream.ReadSingle();
             
            locthreadtype = stream.ReadSByte();
            lrx = stream.ReadSingle();
            lry = stream.ReadSingle();
            PSB = stream.ReadSingle();
            PSH = stream.ReadSingle();
            meshangle = stream.ReadSingle();
            numshow = stream.ReadSByte();
            scaler = stream.ReadSingle();
            offset_x = stream.ReadSingle();
            offset_y = stream.ReadSingle();
            connumpos.x = stream.ReadSingle();
            connumpos.y = stream.ReadSingle();
            for (short i = 0; i < 5; i++)
            {
                steelpos[i].x = stream.ReadSingle();
                steelpos[i].y = stream.ReadSingle();
            }
            // A new m_pStrPos is allocated only for a positive count. With zero, the previous
            // array stays in place and the loop does nothing.
            m_chCharPosNum = stream.ReadSByte();
            if (m_chCharPosNum > 0)
                m_pStrPos = new TStrPos[m_chCharPosNum];
            for (short i = 0; i < m_chCharPosNum; i++)
            {
                m_pStrPos[i] = new TStrPos();
                m_pStrPos[i].x = stream.ReadSingle();
                m_pStrPos[i].y = stream.ReadSingle();
            }
            m_pSize.type = stream.ReadSByte();
            m_pSize.B = stream.ReadSingle();
            m_pSize.H = stream.ReadSingle();
            m_pSize.U = stream.ReadSingle();
            m_pSize.T = stream.ReadSingle();
            m_pSize.D = stream.ReadSingle();
            m_pSize.F = stream.ReadSingle();

            m_chMaterial = stream.ReadSByte();
            // The flag value 0 means a block follows. A fresh TWGraphGroup replaces any old one,
            // one signed byte in front of the block data is skipped, and then the block reads
            // itself.
            if (m_chFormGraph == 0)
            {
                m_pBlock = null;
                m_pBlock = new TWGraphGroup();
                stream.ReadSByte();
                m_pBlock.Read(stream);
            }
            return true;
        }

        /// <summary>
        /// Looks up the reinforcement record for this column number. The result can be null, and
        /// the drawing and fill methods check for that before using it.
        /// </summary>
        public override void SetGBColWall()
        {
            GBColumn = TGsGlobal.WStates.GraphGroup.GetGBColumn(number);
        }
        /// <summary>
        /// Looks up the force and reinforcement results by number. ShowNumber, SetInitColSimNoPos,
        /// FillShareParam and FillResultShareParam read kzz and the area fields from it when it is
        /// not null.
        /// </summary>
        public override void SetColForce()
        {
            ColForce = TGsGlobal.WStates.GraphGroup.GetColForce(number);
        }
        public override void SetShow(sbyte s)
        {
            numshow = s;
        }
        public override sbyte GetShow()
        {
            return numshow;
        }
        // 为加重柱分配编号和坐标
        public void AssignGBColCoord()
        {
            // Several columns can share one GBContColumn. This method keeps in it the position of
            // the column that should carry the shared number, chosen by the sort-direction
            // settings. m_oTempFlag at 0 marks a slot nobody has claimed, and it rises by one each
            // time a column takes the slot over.
            if (GBColumn != null)
            {
                if (GBColumn.GBContColumn != null)
                {
                    if (GBColumn.GBContColumn.m_oTempFlag == 0)// 表示还没有赋值
                    {
                        // The first column to arrive claims the slot unconditionally.
                        GBColumn.GBContColumn.m_oTempFlag++;
                        GBColumn.GBContColumn.m_fX = x0;
                        GBColumn.GBContColumn.m_fY = y0;
                    }
                    else
                    {
                        bool flag = false;
                        // Columns whose y differs by less than 1.0 count as one row and are
                        // compared by x; otherwise y decides. The 0.01 margins keep equal
                        // coordinates from swapping the owner. Example with both sort flags at 0:
                        // stored (5, 3) and this column at (2, 3.5) are in the same row, 5 > 2.01,
                        // so (2, 3.5) takes over and the counter becomes 2.
                        if (System.Math.Abs(GBColumn.GBContColumn.m_fY - y0) < 1.0f)
                        {
                            // With chWallNoLeftToRightSort at 0 the smallest x wins; any other
                            // value lets the largest x win.
                            if (TGsGlobal.WStates.ShowParameter.chWallNoLeftToRightSort == 0)
                            {
                                if (GBColumn.GBContColumn.m_fX > x0 + 0.01f)
                                {
                                    flag = true;
                                }
                            }
                            else if (GBColumn.GBContColumn.m_fX < x0 - 0.01f)
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            // With chWallNoDownToUpSort at 0 the smallest y wins; otherwise the
                            // largest y wins.
                            if (TGsGlobal.WStates.ShowParameter.chWallNoDownToUpSort == 0)
                            {
                                if (GBColumn.GBContColumn.m_fY > y0 + 0.01f)
                                {
                                    flag = true;
                                }
                            }
                            else if (GBColumn.GBContColumn.m_fY < y0 - 0.01f)
                            {
                                flag = true;
                            }
                        }
                        if (flag)
                        {
                            GBColumn.GBContColumn.m_oTempFlag++;
                            GBColumn.GBContColumn.m_fX = x0;
                            GBColumn.GBContColumn.m_fY = y0;
                        }
                    }
                }
            }
        }
        // 计算初始的编号位置
        public void SetInitColNoPos()
        {
            // Computes the starting anchor of the heavy label block (connumpos) from the column's
            // top corner. The user point is converted to device coordinates, pushed out along a
            // 60° line and by four font heights in y, and converted back to user coordinates.
            float x;    // X坐标
            float y;    // Y坐标
            float left;
            float top;
            float h, l;
            // Zero or one corners are handled as round. 0.3535·diameter is half the diameter times
            // cos 45°, so (x, y) is the point on the circle at 45° from the centre. A diameter of
            // 0.6 gives an offset of about 0.212 on both axes.
            if (numcornerpoint <= 1)
            {
                x = x0 + (float)0.3535 * diameter;
                y = y0 + (float)0.3535 * diameter;
                // The 60° push has length 0.004·proportion. With a proportion of 100 it is 0.4,
                // which moves x by 0.2 and y by about 0.346 (cos and sin of π/3).
                l = (float)0.004 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                UserToDevice(x, y, out left, out top);
                x = left + l * (float)System.Math.Cos((float)(3.1415925f / 3));
                y = top + l * (float)System.Math.Sin((float)(3.1415925f / 3)) + 4 * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                DeviceToUser(out left, out top, x, y);
                connumpos.x = left;
                connumpos.y = top;
                return;
            }
            // Keeps the corner with the largest y, and among corners within 0.01 of that y the
            // largest x, by comparing each corner with the best so far. For corners (0,0), (1,0),
            // (1,2), (0,2): (1,0) wins on x, (1,2) wins on y, and (0,2) ties in y with a smaller
            // x, so (1,2) stays.
            x = cornerpoint[0].x;
            y = cornerpoint[0].y;
            for (short i = 1; i < numcornerpoint; i++)
            {
                if (System.Math.Abs(y - cornerpoint[i].y) < 0.01)  // 如果y 相等，则取x最大
                {
                    if (x < cornerpoint[i].x)
                    {
                        x = cornerpoint[i].x;
                        y = cornerpoint[i].y;
                    }
                }
                else   // 如果y 不相等，则取y最大
                {
                    if (y < cornerpoint[i].y)
                    {
                        x = cornerpoint[i].x;
                        y = cornerpoint[i].y;
                    }
                }
            }
            // The same 60° push and four-font-height shift as the round case, applied from the
            // chosen corner.
            l = (float)0.004 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(x, y, out left, out top);
            x = left + l * (float)System.Math.Cos((float)(3.1415925f / 3));
            y = top + l * (float)System.Math.Sin((float)(3.1415925f / 3)) + 4 * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            DeviceToUser(out left, out top, x, y);
            connumpos.x = left;
            connumpos.y = top;
        }
        /// <summary>
        /// Computes the starting anchor of the plain number (numpos). It first rebuilds the label
        /// text to learn its length in characters. It then picks a corner as SetInitColNoPos does,
        /// but shifts x by that length times the font height and y by 1.5 font heights.
        /// </summary>
        public void SetInitColSimNoPos()
        {
            float x;    // X坐标
            float y;    // Y坐标
            float left, top;
            float h, l;
            // Default width of three characters, used when no number label is built.
            float chara = 3;
            short i;
            if (GBColumn != null && GBColumn.GBContColumn != null)
            {
                if (GBColumn.GBContColumn.number != null)
                {
                    // Cell type 11 marks a number field; only then is the label rebuilt and its
                    // length measured.
                    if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
                    {
                        GBColumn.GBContColumn.number.SizeToStates();
                        String s;
                        // The prefix is ZHZ when the result flag kzz is 1, otherwise KZ. A missing
                        // ColForce also gives KZ.
                        if (ColForce != null && ColForce.kzz == 1)
                        {
                            s = "ZHZ";
                        }
                        else
                        {
                            s = "KZ";
                        }
                        // A single rectangular section (Cell[4] of type 7 and no Cell[5]) below
                        // the limit in both b and h gets the prefix GZ. The section values are
                        // read from WSect after Cell[4] is loaded.
                        if (GBColumn.Cell[5] == null && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)  // 如果是矩形截面
                        { 
                            // The limit is fGZColMaxSize times 1000, plus a small bias, so a
                            // setting of 0.3 truncates to 300 rather than 299. ShowNumber and
                            // FillShareParam use a fixed 300 instead.
                            short g = (short)(TGsGlobal.WStates.WorkDrawCtrl.fGZColMaxSize * 1000 + 0.001f);
                            GBColumn.Cell[4].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.WSect.b < g && TGsGlobal.WStates.Parameter.WSect.h < g)
                            {
                                s = "GZ";
                            }
                        }
                        if (TGsGlobal.WStates.ShowParameter.chColNoAddHeng == 1)
                            s += "-";
                        // The displayed number is ColumnNum.number + FromNumber.column − 1. With
                        // number 5 and numbering starting at 10 the label ends in 14, so with the
                        // hyphen option on, "KZ-14" gives chara 5. The suffix m_chYZNames does not
                        // count toward the length.
                        int num = TGsGlobal.WStates.Parameter.ColumnNum.number + TGsGlobal.WStates.FromNumber.column - 1;
                        s += num.ToString();
                        chara = s.Length;
                    }
                }
            }
            // The rest mirrors SetInitColNoPos, except that chara font widths move the anchor
            // sideways, 1.5 font heights shift it in y, and the result goes to numpos.
            if (numcornerpoint <= 1)  // 是圆柱或圆形方柱
            {
                x = x0 + (float)0.3535 * diameter;
                y = y0 + (float)0.3535 * diameter;
                l = (float)0.004 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                UserToDevice(x, y, out left, out top);
                x = left + l * (float)System.Math.Cos((float)(3.1415925f / 3)) + chara * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                y = top + l * (float)System.Math.Sin((float)(3.1415925f / 3)) + (float)1.5 * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                DeviceToUser(out left, out top, x, y);
                numpos.x = left;
                numpos.y = top;
                return;
            }
            x = cornerpoint[0].x;
            y = cornerpoint[0].y;
            for (i = 1; i < numcornerpoint; i++)
            {
                if (System.Math.Abs(y - cornerpoint[i].y) < 0.01)  // 如果y 相等，则取x最大
                {
                    if (x < cornerpoint[i].x)
                    {
                        x = cornerpoint[i].x;
                        y = cornerpoint[i].y;
                    }
                }
                else   // 如果y 不相等，则取y最大
                {
                    if (y < cornerpoint[i].y)
                    {
                        x = cornerpoint[i].x;
                        y = cornerpoint[i].y;
                    }
                }
            }
            l = (float)0.004 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(x, y, out left, out top);
            x = left + l * (float)System.Math.Cos((float)(3.1415925f / 3)) + chara * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y = top + l * (float)System.Math.Sin((float)(3.1415925f / 3)) + (float)1.5 * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            DeviceToUser(out left, out top, x, y);
            numpos.x = left;
            numpos.y = top;
        }
        // 判断点是否在柱内
        public bool OnTheColumn(float x, float y)
        {
            // Hit test in user coordinates. Round columns are tested against the square of side
            // diameter around the centre, so points in that square's corners outside the circle
            // also hit. Other columns are tested against the B×H rectangle of m_pSize turned by
            // angle, not against the corner list.
            float a, h;
            if (numcornerpoint <= 1)  // 是圆柱或圆形方柱
            {
                if (System.Math.Abs(x - x0) < 0.5 * diameter && System.Math.Abs(y - y0) < 0.5 * diameter)
                {
                    return true;
                }
                return false;
            }
            // Half sizes get a 0.001 margin so that points exactly on an edge count as inside.
            a = 0.5f * m_pSize.GetB() + 0.001f;
            h = 0.5f * m_pSize.GetH() + 0.001f;
            // Quick reject: a+h is never smaller than the half diagonal, so a point farther than
            // that on either axis is outside at any rotation.
            if (System.Math.Abs(x - x0) > a + h)
            {
                return false;
            }
            if (System.Math.Abs(y - y0) > a + h)
            {
                return false;
            }
            // Rotates the offset by −angle into the column's own frame. Example: angle 90, a
            // 0.201, h 0.501, point 0.3 above the centre: tx = 0.3 and ty = 0, and 0.3 is not
            // below 0.201, so the point is outside.
            float mcos = (float)System.Math.Cos(angle * 3.1415925f / 180);
            float msin = (float)System.Math.Sin(angle * 3.1415925f / 180);
            float tx = (x - x0) * mcos + (y - y0) * msin;
            float ty = -(x - x0) * msin + (y - y0) * mcos;
            if (System.Math.Abs(tx) < a && System.Math.Abs(ty) < h)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hit test used by the base type; it forwards to OnTheColumn, so round columns use the
        /// square test there.
        /// </summary>
        public override bool OnGraph(float x, float y)
        {
            return OnTheColumn(x, y);
        }

        // 先判断小范围内是否有交叉，快速预判
        public bool NeedJudgeOverLap(float x, float y, float h, float l)
        {
            // Cheap pre-check for OverLap. It returns false when the point is more than 10 + h + l
            // from the centre on either axis. The locals x0 and y0 shadow the fields with the same
            // values. Example: h 2 and l 5, point 20 units right of the centre: 20 > 17, so no
            // closer test is needed.
            float x0, y0;
            float xf = 10;
            float yf = 10;
            x0 = this.x0;
            y0 = this.y0;
            if (System.Math.Abs(x - x0) > System.Math.Abs(yf + h + l))
            { // 判断判断小范围距离
                return false;
            }
            if (System.Math.Abs(y - y0) > System.Math.Abs(xf + h + l))
            {  // 判断判断小范围距离
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tests a text box at (xx, yy) with size hh × ll and direction cosangle/sinangle against
        /// the column body. The four comparisons reject boxes whose reach hh + ll cannot get to the
        /// centre. Otherwise GraphGroup.OverLap tests the rotated B×H rectangle, widened by
        /// 0.001·proportion, with shape code 4.
        /// </summary>
        public bool OverLap(float xx, float yy, float hh, float ll,
             float cosangle, float sinangle)
        {
            if (x0 < xx - hh - ll)
            {
                return false;
            }
            if (x0 > xx + hh + ll)
            {
                return false;
            }
            if (y0 < yy - hh - ll)
            {
                return false;
            }
            if (y0 > yy + hh + ll)
            {
                return false;
            }
            float H, B, cx, cy;
            sbyte chForm = 4;
            H = m_pSize.GetH() + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            B = m_pSize.GetB() + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            cx = x0;
            cy = y0;
            return TGsGlobal.WStates.GraphGroup.OverLap(cx, cy, H, B, angle, chForm,
                xx, yy, hh, ll, cosangle, sinangle);
        }
        /// <summary>
        /// Lets another label (strpos, with box x, y, h, l and a direction) ask whether it hits any
        /// text this column draws. Each check is skipped when strpos is that same anchor object, so
        /// a label never collides with itself. Anchors hold user coordinates; they are overwritten
        /// with device coordinates for each test and restored on every path out.
        /// </summary>
        public override bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle)
        {
            // Without a reinforcement record no labels are drawn, so nothing can collide.
            if (GBColumn == null)
            {
                return false;
            }
            if (!NeedJudgeOverLap(x, y, h, l))  // 先判断小范围内是否有交叉，快速预判
            {
                return false;
            }
            // Plain mode has only the number label to test. Heavy mode tests the label block first
            // and then the bar strings.
            if (numshow == 0)
            {
                if (strpos != numpos)// 不是这个钢筋编号
                {
                    // The number label is tested only when the number cell is a number field (type
                    // 11), with zero angle and alignment code 7.
                    if (GBColumn.GBContColumn.number.GetCellType() == 11 &&
                        numpos.OverLap(0, (sbyte)7, x, y, h, l, cosangle, sinangle))
                    {
                        // 钢筋编号
                        return true;
                    }
                }
            }
            else
            {
                float tx, ty, ox, oy;
                if (strpos != connumpos)// 不是这个钢筋编号
                {
                    // ox and oy keep the user values of connumpos while it holds its device
                    // position for the test. They are written back whether the test hits or not.
                    UserToDevice(connumpos.x, connumpos.y, out tx, out ty);
                    ox = connumpos.x;
                    oy = connumpos.y;
                    connumpos.x = tx;
                    connumpos.y = ty;
                    if (connumpos.OverLap(0, (sbyte)1, x, y, h, l, cosangle, sinangle))
                    {
                        connumpos.x = ox;
                        connumpos.y = oy;
                        return true;
                    }
                    connumpos.x = ox;
                    connumpos.y = oy;
                }
                // Bar strings exist only for polygon columns. One to four corners use slots 1 and
                // 2; six, eight or twelve corners use slots 0, 1 and 4. Other corner counts test
                // no bar strings.
                if (numcornerpoint > 0)
                {
                    // These locals shadow the field angle; this.angle below always means the
                    // field.
                    float angle, angle1;
                    if (numcornerpoint <= 4)
                    {
                        // With chdir 1 the field angle is turned by 90° while the tests run. The
                        // same flag swaps which slot (1 or 2) holds the Cell[9] and Cell[10]
                        // texts, matching the choice ShowSteel makes when drawing them.
                        bool dm = false;
                        if (chdir == 1)
                            dm = true;
                        float fa = 0;
                        if (dm)
                        {
                            fa = this.angle;
                            if ((this.angle += 90) >= 360)
                            {
                                this.angle -= 360;
                            }
                        }
                        try
                        {
                        // angle is the direction perpendicular to the column angle, kept within 0
                        // to 360. Cell[9] text runs along it, and Cell[10] text runs along the
                        // column angle itself.
                        angle = this.angle - 90;
                        if (angle < 0)
                            angle += 360;
                        if (GBColumn.Cell[9] != null && GBColumn.Cell[9].GetCellType() == 8) // 钢筋字串
                        {
                            if (!dm)
                            {
                                if (strpos != steelpos[1])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[1].x, steelpos[1].y, out tx, out ty);
                                    ox = steelpos[1].x;
                                    oy = steelpos[1].y;
                                    steelpos[1].x = tx;
                                    steelpos[1].y = ty;

                                    // Directions above 92° up to 272° are turned by 180° so the
                                    // text reads upright, and the box is then tested left-aligned
                                    // (2) instead of right-aligned (6). Example: 180 lies in that
                                    // range, becomes 0 and is tested left-aligned, while 90 is
                                    // tested unchanged and right-aligned. Both 90 and 270
                                    // therefore end up at 90.
                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[1].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[1].x = ox;
                                            steelpos[1].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[1].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[1].x = ox;
                                        steelpos[1].y = oy;
                                        return true;
                                    }

                                    steelpos[1].x = ox;
                                    steelpos[1].y = oy;
                                }
                            }
                            else
                            {
                                if (strpos != steelpos[2])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[2].x, steelpos[2].y, out tx, out ty);
                                    ox = steelpos[2].x;
                                    oy = steelpos[2].y;
                                    steelpos[2].x = tx;
                                    steelpos[2].y = ty;

                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[2].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[2].x = ox;
                                            steelpos[2].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[2].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[2].x = ox;
                                        steelpos[2].y = oy;
                                        return true;
                                    }

                                    steelpos[2].x = ox;
                                    steelpos[2].y = oy;
                                }
                            }
                        }
                        // Cell[10] lies on the other pair of sides, so its slot is the opposite of
                        // Cell[9]'s: slot 1 when chdir is 1, slot 2 otherwise.
                        if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 8) // 钢筋字串
                        {
                            if (dm)
                            {
                                if (strpos != steelpos[1])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[1].x, steelpos[1].y, out tx, out ty);
                                    ox = steelpos[1].x;
                                    oy = steelpos[1].y;
                                    steelpos[1].x = tx;
                                    steelpos[1].y = ty;

                                    if (this.angle > 92 && this.angle <= 272)
                                    {
                                        if ((angle1 = this.angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[1].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[1].x = ox;
                                            steelpos[1].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[1].OverLap(this.angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[1].x = ox;
                                        steelpos[1].y = oy;
                                        return true;
                                    }

                                    steelpos[1].x = ox;
                                    steelpos[1].y = oy;
                                }
                            }
                            else
                            {
                                if (strpos != steelpos[2])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[2].x, steelpos[2].y, out tx, out ty);
                                    ox = steelpos[2].x;
                                    oy = steelpos[2].y;
                                    steelpos[2].x = tx;
                                    steelpos[2].y = ty;

                                    if (this.angle > 92 && this.angle <= 272)
                                    {
                                        if ((angle1 = this.angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[2].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[2].x = ox;
                                            steelpos[2].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[2].OverLap(this.angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[2].x = ox;
                                        steelpos[2].y = oy;
                                        return true;
                                    }

                                    steelpos[2].x = ox;
                                    steelpos[2].y = oy;
                                }
                            }
                        }
                        }
                        finally
                        {
                            // Every return inside the try passes through here, so the field angle
                            // is restored before the caller continues, even if a test throws.
                            if (dm)
                                this.angle = fa;
                        }
                    }
                    else if (numcornerpoint == 6)
                    {
                        // Six-corner columns test Cell[8] at slot 0 along the column angle, and
                        // Cell[9] at slot 1 and Cell[12] at slot 4 along the perpendicular.
                        // Cell[8] and Cell[9] count when they are bar strings (8) or two-row bars
                        // (16); Cell[12] counts when it is a bar string or type 5.
                        angle = this.angle - 90;
                        if (angle < 0)
                            angle += 360;
                        if (GBColumn.Cell[8] != null)
                        {
                            sbyte tp = GBColumn.Cell[8].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                            {
                                if (strpos != steelpos[0])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[0].x, steelpos[0].y, out tx, out ty);
                                    ox = steelpos[0].x;
                                    oy = steelpos[0].y;
                                    steelpos[0].x = tx;
                                    steelpos[0].y = ty;

                                    if (this.angle > 92 && this.angle <= 272)
                                    {
                                        if ((angle1 = this.angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[0].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[0].x = ox;
                                            steelpos[0].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[0].OverLap(this.angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[0].x = ox;
                                        steelpos[0].y = oy;
                                        return true;
                                    }

                                    steelpos[0].x = ox;
                                    steelpos[0].y = oy;
                                }
                            }
                        }
                        if (GBColumn.Cell[9] != null)
                        {
                            sbyte tp = GBColumn.Cell[9].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                            {
                                if (strpos != steelpos[1])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[1].x, steelpos[1].y, out tx, out ty);
                                    ox = steelpos[1].x;
                                    oy = steelpos[1].y;
                                    steelpos[1].x = tx;
                                    steelpos[1].y = ty;

                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[1].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[1].x = ox;
                                            steelpos[1].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[1].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[1].x = ox;
                                        steelpos[1].y = oy;
                                        return true;
                                    }

                                    steelpos[1].x = ox;
                                    steelpos[1].y = oy;
                                }
                            }
                        }
                        if (GBColumn.Cell[12] != null)
                        {
                            sbyte tp = GBColumn.Cell[12].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 5/*4.角筋加中部筋*/)
                            {
                                if (strpos != steelpos[4])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[4].x, steelpos[4].y, out tx, out ty);
                                    ox = steelpos[4].x;
                                    oy = steelpos[4].y;
                                    steelpos[4].x = tx;
                                    steelpos[4].y = ty;

                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[4].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[4].x = ox;
                                            steelpos[4].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[4].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[4].x = ox;
                                        steelpos[4].y = oy;
                                        return true;
                                    }

                                    steelpos[4].x = ox;
                                    steelpos[4].y = oy;
                                }
                            }
                        }
                    }
                    else if (numcornerpoint == 8 || numcornerpoint == 12)
                    {
                        // Eight- and twelve-corner columns use the same slots as six-corner ones,
                        // but here Cell[8] follows the perpendicular and Cell[9] the column angle,
                        // the same directions ShowSteel draws them in.
                        angle = this.angle - 90;
                        if (angle < 0)
                            angle += 360;
                        if (GBColumn.Cell[8] != null)
                        {
                            sbyte tp = GBColumn.Cell[8].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                            {
                                if (strpos != steelpos[0])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[0].x, steelpos[0].y, out tx, out ty);
                                    ox = steelpos[0].x;
                                    oy = steelpos[0].y;
                                    steelpos[0].x = tx;
                                    steelpos[0].y = ty;

                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[0].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[0].x = ox;
                                            steelpos[0].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[0].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[0].x = ox;
                                        steelpos[0].y = oy;
                                        return true;
                                    }

                                    steelpos[0].x = ox;
                                    steelpos[0].y = oy;
                                }
                            }
                        }
                        if (GBColumn.Cell[9] != null)
                        {
                            sbyte tp = GBColumn.Cell[9].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                            {
                                if (strpos != steelpos[1])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[1].x, steelpos[1].y, out tx, out ty);
                                    ox = steelpos[1].x;
                                    oy = steelpos[1].y;
                                    steelpos[1].x = tx;
                                    steelpos[1].y = ty;

                                    if (this.angle > 92 && this.angle <= 272)
                                    {
                                        if ((angle1 = this.angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[1].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[1].x = ox;
                                            steelpos[1].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[1].OverLap(this.angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[1].x = ox;
                                        steelpos[1].y = oy;
                                        return true;
                                    }

                                    steelpos[1].x = ox;
                                    steelpos[1].y = oy;
                                }
                            }
                        }
                        if (GBColumn.Cell[12] != null)
                        {
                            sbyte tp = GBColumn.Cell[12].GetCellType();
                            if (tp == 8/*3.钢筋字串*/|| tp == 5/*4.角筋加中部筋*/)
                            {
                                if (strpos != steelpos[4])// 不是这个钢筋编号
                                {
                                    UserToDevice(steelpos[4].x, steelpos[4].y, out tx, out ty);
                                    ox = steelpos[4].x;
                                    oy = steelpos[4].y;
                                    steelpos[4].x = tx;
                                    steelpos[4].y = ty;

                                    if (angle > 92 && angle <= 272)
                                    {
                                        if ((angle1 = angle + 180) >= 360)
                                        {
                                            angle1 -= 360;
                                        }
                                        if (steelpos[4].OverLap(angle1, (sbyte)2/*左对齐*/, x, y, h, l, cosangle, sinangle))
                                        {
                                            steelpos[4].x = ox;
                                            steelpos[4].y = oy;
                                            return true;
                                        }
                                    }
                                    else if (steelpos[4].OverLap(angle, 6/*右对齐*/, x, y, h, l, cosangle, sinangle))
                                    {
                                        steelpos[4].x = ox;
                                        steelpos[4].y = oy;
                                        return true;
                                    }

                                    steelpos[4].x = ox;
                                    steelpos[4].y = oy;
                                }
                            }
                        }
                    }
                }
            }

            // No label of this column was hit.
            return false;
        }

        /// <summary>
        /// Moves this column's labels when they collide with other drawing content. With chOverLap
        /// 1, only the plain number is considered and OverLapReinf does the test. With any other
        /// value, OverLapColWallAndInter tests the plain number, and for numshow 1 the heavy label
        /// block is searched for a free spot.
        /// </summary>
        public override void Order(sbyte chOverLap = 1)
        {
            if (chOverLap == 1)
            {
                if (GBColumn != null && GBColumn.GBContColumn.number != null)
                {
                    if (numshow == 0)
                    {
                        if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
                        {
                            // If the current anchor is already clear, the label stays where it is.
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, numpos.x, numpos.y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                            {
                                return;
                            }
                            float left, top, right, bottom;
                            // left and right are the smallest and largest x, and top and bottom
                            // the smallest and largest y, of the column, taken from the corner
                            // list or from the square around the circle.
                            if (numcornerpoint == 0)  // 是圆柱或圆形方柱
                            {
                                left = x0 - 0.5f * diameter;
                                right = x0 + 0.5f * diameter;
                                top = y0 - 0.5f * diameter;
                                bottom = y0 + 0.5f * diameter;
                            }
                            else
                            {
                                left = cornerpoint[0].x;
                                right = cornerpoint[0].x;
                                top = cornerpoint[0].y;
                                bottom = cornerpoint[0].y;
                                for (short i = 1; i < numcornerpoint; i++)
                                {
                                    if (left > cornerpoint[i].x)
                                        left = cornerpoint[i].x;
                                    if (right < cornerpoint[i].x)
                                        right = cornerpoint[i].x;
                                    if (top > cornerpoint[i].y)
                                        top = cornerpoint[i].y;
                                    if (bottom < cornerpoint[i].y)
                                        bottom = cornerpoint[i].y;
                                }
                            }
                            // Candidates, in order: the right end of the bottom edge, the middle
                            // of that edge, its left end, then the middle of the left side and its
                            // top end just outside. The first clear one is taken. If all five
                            // collide, the method returns and numpos keeps its old place.
                            float x, y;
                            x = right;
                            // The 0.001·proportion gap keeps the label off the outline by a
                            // distance tied to the canvas proportion.
                            y = bottom + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                            {
                                x = 0.5f * (left + right);
                                if (TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                {
                                    x = left;
                                    if (TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                    {
                                        x = left - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        y = 0.5f * (top + bottom);
                                        if (TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                        {
                                            y = top;
                                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(numpos, x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            // 表示没有重叠
                            numpos.x = x;
                            numpos.y = y;
                        }
                    }
                    // In the chOverLap 1 mode the heavy label is never moved.
                    return;
                }
            }
            if (GBColumn != null && GBColumn.GBContColumn.number != null)
            {
                // The plain-number part here runs only when the current numpos collides according
                // to OverLapColWallAndInter.
                if (numshow == 0 && GBColumn.GBContColumn.number.GetCellType() == 11 &&
                    TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos, numpos.x, numpos.y, numpos.h, numpos.l, 1f, 0f, 7))
                {   // 判断与其它墙柱是否重叠
                    float left, top, right, bottom;
                    // 表示重叠，需要重排编号
                    if (numcornerpoint == 0)  // 是圆柱或圆形方柱
                    {
                        left = x0 - 0.5f * diameter;
                        right = x0 + 0.5f * diameter;
                        top = y0 - 0.5f * diameter;
                        bottom = y0 + 0.5f * diameter;
                    }
                    else
                    {
                        left = cornerpoint[0].x;
                        right = cornerpoint[0].x;
                        top = cornerpoint[0].y;
                        bottom = cornerpoint[0].y;
                        for (short i = 1; i < numcornerpoint; i++)
                        {
                            if (left > cornerpoint[i].x)
                                left = cornerpoint[i].x;
                            if (right < cornerpoint[i].x)
                                right = cornerpoint[i].x;
                            if (top > cornerpoint[i].y)
                                top = cornerpoint[i].y;
                            if (bottom < cornerpoint[i].y)
                                bottom = cornerpoint[i].y;
                        }
                    }
                    float x, y;
                    // Six candidates: right of the body by the label length at the bottom edge (x
                    // = right + 0.001·proportion + l), the same x at mid height, the middle of the
                    // bottom edge 0.003·proportion away, the left end of that edge, then the
                    // middle of the left side and its top just outside. placed turns false only
                    // when all six collide, leaving numpos unchanged.
                    bool placed = true;
                    x = right + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + numpos.l;
                    y = bottom + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                 x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                    {
                        y = (top + bottom) * 0.5f;
                        if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                     x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                        {
                            x = (left + right) * 0.5f;
                            y = bottom + 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                       x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                            {
                                x = left;
                                if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                               x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                {
                                    x = left - 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    y = (top + bottom) * 0.5f;
                                    if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                                 x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                    {
                                        y = top;
                                        if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(numpos,
                                     x, y, numpos.h, numpos.l, 1, 0, (sbyte)7))
                                        {
                                            placed = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // 表示没有重叠
                    if (placed)
                    {
                        numpos.x = x;
                        numpos.y = y;
                    }
                }
                // Heavy mode, value 1 only. connumpos is in user coordinates, so each trial point
                // is converted to device coordinates before the test.
                if (numshow == 1 && GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号显示
                {
                    float left, top, right, bottom;
                    // 如果显示加重截面编号， 需要判断加重编号是否重叠
                    float xD, yD;  //  设备坐标方位的中心点
                    UserToDevice(connumpos.x, connumpos.y, out xD, out yD);
                    if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                    {
                        return;
                    }
                    if (numcornerpoint == 0)  // 是圆柱或圆形方柱
                    {
                        left = x0 - 0.5f * diameter;
                        right = x0 + 0.5f * diameter;
                        top = y0 - 0.5f * diameter;
                        bottom = y0 + 0.5f * diameter;
                    }
                    else
                    {
                        left = cornerpoint[0].x;
                        right = cornerpoint[0].x;
                        top = cornerpoint[0].y;
                        bottom = cornerpoint[0].y;
                        for (short i = 1; i < numcornerpoint; i++)
                        {
                            if (left > cornerpoint[i].x)
                                left = cornerpoint[i].x;
                            if (right < cornerpoint[i].x)
                                right = cornerpoint[i].x;
                            if (top > cornerpoint[i].y)
                                top = cornerpoint[i].y;
                            if (bottom < cornerpoint[i].y)
                                bottom = cornerpoint[i].y;
                        }
                    }
                    // Search rounds. Steps i from j to n−1 move the anchor by 0.2·i·h in +y, then
                    // +x, −y and −x; the first round (steps 1 to 3) also tries five fixed points
                    // around the body. Then j and n advance by three, giving steps 4 to 6 and then
                    // 7 to 9. With h 0.5, the offsets run from 0.1 to 0.9.
                    short n = 4; // 首次循环
                    short j = 1;
                    float x, y;  //  用户方位的中心点
                    bool found = false;
                    while (true)
                    {
                        y = connumpos.y;
                        x = connumpos.x;
                        // Each step starts again from connumpos, so the offsets do not add up from
                        // one step to the next.
                        for (short i = j; i < n; i++)
                        {
                            y = connumpos.y + 0.2f * i * connumpos.h;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                        y = connumpos.y;
                        for (short i = j; i < n; i++)
                        {
                            x = connumpos.x + 0.2f * i * connumpos.h;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                        x = connumpos.x;
                        for (short i = j; i < n; i++)
                        {
                            y = connumpos.y - 0.2f * i * connumpos.h;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                        y = connumpos.y;
                        for (short i = j; i < n; i++)
                        {
                            x = connumpos.x - 0.2f * i * connumpos.h;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                        // Fixed candidates, tried once: the right end of the bottom edge, its
                        // middle, its left end pushed out by the label width l/scaler, then the
                        // middle of the left side and its top at that pushed-out x.
                        if (j == 1) // 首次循环
                        {
                            x = right + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            y = bottom + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                            x = 0.5f * (left + right);
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                            x = left - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - connumpos.l / scaler;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                            x = left - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - connumpos.l / scaler;
                            y = 0.5f * (top + bottom);
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                            y = top;
                            UserToDevice(x, y, out xD, out yD);
                            if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(connumpos, xD, yD, connumpos.h, connumpos.l, 1, 0, (sbyte)1))
                            {
                                found = true;
                                break;
                            }
                        }

                        // The search stops after the round that ends at step 9, even if no free
                        // spot was found.
                        if (n >= 10)  // 运行10次，找不到可放的位置，则退出
                            break;
                        j = n;
                        n += 3; // 每次多找几个
                    }

                    // x and y still hold the last tried point when nothing was found, so the
                    // anchor is written only on success.
                    if (found)
                    {
                        connumpos.x = x;
                        connumpos.y = y;
                    }
                }
            }
        }

        // 取离给定设备坐标点最近的柱角点（圆柱取圆周八等分点），以设备坐标返回
        public bool GetNearCorner(float x2, float y2, out float fX, out float fY)
        {
            // Returns, in device coordinates, the column corner nearest to a given device point.
            // Round columns (zero or fewer corners) use eight points around the circle. Squared
            // distances are compared, so no square root is needed, and ties keep the earlier
            // point. The method returns true in every case.
            float x, y;
            DeviceToUser(out x, out y, x2, y2);
            if (numcornerpoint <= 0)  // 是圆柱
            {
                TCoord[] coord = new TCoord[8];
                short i;
                for (i = 0; i < 8; i++)
                {
                    // The eight points sit at 0°, 45°, …, 315°; with diameter 0.6, point 2 lies at
                    // (x0, y0 + 0.3).
                    coord[i].x = x0 + 0.5f * diameter * (float)System.Math.Cos(i * 45 * 3.1415925f / 180);
                    coord[i].y = y0 + 0.5f * diameter * (float)System.Math.Sin(i * 45 * 3.1415925f / 180);
                }
                x2 = coord[0].x;
                y2 = coord[0].y;
                float dist = (coord[0].x - x) * (coord[0].x - x) + (coord[0].y - y) * (coord[0].y - y), temp;
                for (i = 1; i < 8; i++)
                {
                    temp = ((coord[i].x - x) * (coord[i].x - x) + (coord[i].y - y) * (coord[i].y - y));
                    if (temp < dist)
                    {
                        x2 = coord[i].x;
                        y2 = coord[i].y;
                        dist = temp;
                    }
                }
                UserToDevice(x2, y2, out fX, out fY);
                return true;
            }
            x2 = cornerpoint[0].x;
            y2 = cornerpoint[0].y;
            float dist1 = (cornerpoint[0].x - x) * (cornerpoint[0].x - x) + (cornerpoint[0].y - y) * (cornerpoint[0].y - y), temp1;
            for (short i = 1; i < numcornerpoint; i++)
            {
                temp1 = ((cornerpoint[i].x - x) * (cornerpoint[i].x - x) + (cornerpoint[i].y - y) * (cornerpoint[i].y - y));
                if (temp1 < dist1)
                {
                    x2 = cornerpoint[i].x;
                    y2 = cornerpoint[i].y;
                    dist1 = temp1;
                }
            }
            UserToDevice(x2, y2, out fX, out fY);
            return true;
        }

        // 在柱角筋或墙端筋旁标示钢筋信息
        // pGraph 非 0,相应图元要加入图库,pView 非 0出施工图时填图层
        public void ShowNumberOnSlabSteel(TGraph pGraph = null, View pView = null)
        {
            // Only assigns the layer and, when pGraph is given and the number cell is a number
            // field, adds a tag at numpos with code 300. It draws no text itself. LINEOFF is set
            // to 0 for the call and restored at the end.
            TO tag = null;
            if (pGraph != null)
            {
                // pGraph is cast to TO through object. A TGraph that is not a TO makes this cast
                // throw.
                tag = (TO)(object)pGraph;
            }
            float oldlineoff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
            float oldlinespace = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱编号");
            if (GBColumn != null && GBColumn.GBContColumn.number != null)
            {
                if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
                {
                    if (tag != null)
                    {
                        tag.AddATag(pView, numpos.x, numpos.y, 300);
                    }
                }
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = oldlineoff;
        }

        /// <summary>
        /// Draws the column number, or in heavy mode the whole label block with a leader line. It
        /// records the text size in numpos or connumpos for later overlap tests. LINEOFF is zeroed
        /// while drawing and restored at the end.
        /// </summary>
        public override void ShowNumber(TGraph pGraph = null, View pView = null)
        {
            TO tag = null;
            if (pGraph != null)
            {
                tag = (TO)(object)pGraph;
            }
            string s;
            float oldlineoff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
            float oldlinespace = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱号");
            if (GBColumn != null && GBColumn.GBContColumn.number != null)
            {
                if (numshow == 0)
                {
                    if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
                    {
                        // SizeToStates on the number cell runs before the label is built, so the
                        // shared Parameter holds this column's number when ColumnNum.number is
                        // read below.
                        GBColumn.GBContColumn.number.SizeToStates();
                        if (ColForce != null && ColForce.kzz == 1)
                        {
                            s = "ZHZ";
                        }
                        else
                        {
                            s = "KZ";
                        }
                        // The GZ test here uses a fixed limit of 300 on both b and h, whereas
                        // SetInitColSimNoPos takes its limit from fGZColMaxSize, so the two can
                        // disagree on the prefix.
                        if (GBColumn.Cell[5] == null && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)  // 如果是矩形截面
                        {
                            GBColumn.Cell[4].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.WSect.b < 300 && TGsGlobal.WStates.Parameter.WSect.h < 300)
                            {
                                s = "GZ";
                            }
                        }
                        if (TGsGlobal.WStates.ShowParameter.chColNoAddHeng == 1)
                            s += "-";
                        int n2 = TGsGlobal.WStates.Parameter.ColumnNum.number + TGsGlobal.WStates.FromNumber.column - 1;
                        string n = n2.ToString();
                        s += n;
                        // The font is set with the chosen text style before drawing and removed
                        // with DelFont once the tag is placed.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0,
                            TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chColNoTextStyle]);
                        // With a suffix, the suffix is drawn right-aligned at numpos first, and
                        // the main label is drawn to its left 0.001·proportion apart; numpos.l
                        // becomes the sum of both lengths. Without a suffix, only the label is
                        // drawn and measured.
                        if (m_chYZNames.Length > 0)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(numpos.x, numpos.y, m_chYZNames,
                                out numpos.h, out numpos.l);
                            float left = numpos.x - numpos.l - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            float x2, y2;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(left, numpos.y, s,
                                 out x2, out y2);
                            numpos.l += y2;
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(numpos.x, numpos.y, s,
                                out numpos.h, out numpos.l);
                        }
                        if (tag != null)
                        {
                            // The tag sits 0.0007·proportion right of the text anchor and the same
                            // distance lower in y.
                            ElementId hl = tag.AddATag(pView,
                                numpos.x + 0.0007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                                numpos.y - 0.0007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion, 300);
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        // Optional leader line. scaler is forced to 1 while the line is built and
                        // restored afterwards. (X, Y) is the device position of a corner of the
                        // label box. The end facing the column is chosen by comparing the box
                        // middle, X + ½l0 and Y − ½h0, with x0 and y0.
                        if (TGsGlobal.WStates.ShowParameter.chAllColumnNoHasLine == 1)
                        {
                            float OldScaler = scaler;
                            scaler = 1;
                            float X, Y;  	//  钢筋字串的左下角坐标
                            float X0, Y0;	 	//  用户坐标转设备坐标
                            float h0 = numpos.h;
                            float l0 = numpos.l;
                            UserToDevice(numpos.x - l0, numpos.y + h0 - 0.0007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion, out X, out Y);
                            //抓住角相比较
                            if (X + 0.5f * l0 >= x0)
                            {
                                if (Y - 0.5f * h0 >= y0)
                                {
                                    X0 = X;
                                    Y0 = Y - h0;
                                }
                                else
                                {
                                    X0 = X;
                                    Y0 = Y;
                                }
                            }
                            else
                            {
                                if (Y - 0.5f * h0 >= y0)
                                {
                                    X0 = X + l0;
                                    Y0 = Y - h0;
                                }
                                else
                                {
                                    X0 = X + l0;
                                    Y0 = Y;
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                            float XX0, YY0;
                            if (!GetNearCorner(X0, Y0, out XX0, out YY0))
                            {
                                XX0 = x0;
                                YY0 = y0;
                            }
                            // The first line joins the nearest column corner to the chosen end of
                            // the label; the second underlines the text over its length l0.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(XX0, YY0, X0, Y0, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(X0, Y0, X0 + l0, Y0, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                            scaler = OldScaler;
                        }
                    }
                }
                else   // 显示加重钢筋编号
                {
                    // Heavy mode. Lines are drawn left-aligned, one under another, from the device
                    // position of connumpos. y00 sums the line heights, high keeps the longest
                    // line, and y moves by each line's height plus the line spacing.
                    float x, y;  	//  钢筋字串的左下角坐标
                    float y00 = 0;	 	//  字串累计高度
                    float l = 0, w = 0;
                    y = 0;
                    float high = 0;
                    UserToDevice(connumpos.x, connumpos.y, out x, out y);
                    if (tag != null)
                    {
                        // The tag for the block uses code 310, against 300 for the plain number.
                        tag.AddATag(pView, x, y, 310);
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0,
                        TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chColNoTextStyle]);
                    // The line-spacing setting is scaled by the canvas proportion and taken as an
                    // absolute value, so the gap is positive even for a negative setting.
                    float oldlinespace1 = (float)System.Math.Abs(oldlinespace * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                    if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
                    {
                        GBColumn.GBContColumn.number.SizeToStates();
                        if (ColForce != null && ColForce.kzz == 1)
                        {
                            s = "ZHZ";
                        }
                        else
                        {
                            s = "KZ";
                        }
                        if (GBColumn.Cell[5] == null && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)  // 如果是矩形截面
                        {
                            GBColumn.Cell[4].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.WSect.b < 300 && TGsGlobal.WStates.Parameter.WSect.h < 300)
                            {
                                s = "GZ";
                            }
                        }
                        if (TGsGlobal.WStates.ShowParameter.chColNoAddHeng == 1)
                            s += "-";
                        int n2 = TGsGlobal.WStates.Parameter.ColumnNum.number + TGsGlobal.WStates.FromNumber.column - 1;
                        string n = n2.ToString();
                        s += n;
                        // Here the suffix goes to the right of the label, the reverse of plain
                        // mode, and l sums both lengths.
                        if (m_chYZNames.Length > 0)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                            float left = x + l + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            float y2;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(left, y, m_chYZNames, out w, out y2);
                            l += y2;
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                        }
                        if (l > high)
                            high = l;
                        y00 += w + oldlinespace1;
                        y -= w + oldlinespace1;
                    }
                    // The later lines of the block go to the bar-string layer and use the GS_Rein
                    // text style.
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋字串");

                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    // 柱截面
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0,
                        TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    // Section line: "b x h" from Cell[4], or "b x h/b x h" when Cell[5] is also a
                    // section. A round section writes the diameter from Cell[4] as an integer
                    // instead.
                    if (GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)   // B*h
                    {
                        GBColumn.Cell[4].SizeToStates();
                        String bh = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                        if (GBColumn.Cell[5] != null && GBColumn.Cell[5].GetCellType() == 7)   // B*h/B*h
                        {
                            GBColumn.Cell[5].SizeToStates();
                            string bh2 = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                            bh = bh + "/" + bh2;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, bh, out w, out l);
                        y00 += w + oldlinespace1;
                        if (l > high)
                            high = l;
                        y -= w + oldlinespace1;
                    }
                    if (GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 1)  // 圆柱直径
                    {
                        GBColumn.Cell[4].SizeToStates();
                        s = TGsGlobal.WStates.Parameter.Integer.i.ToString();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                        y00 += w + oldlinespace1;
                        if (l > high)
                            high = l;
                        y -= w + oldlinespace1;
                    }
                    // Corner bars for up to four corners. A round column shows the count, the
                    // grade symbol from GetSteelNo and the diameter from the cell. A rectangle
                    // always shows 4 bars, so diameter 25 gives "4", the symbol and "25".
                    if (numcornerpoint <= 4 && GBColumn.Cell[8] != null
                        && GBColumn.Cell[8].GetCellType() == 8)      // 角筋
                    {
                        GBColumn.Cell[8].SizeToStates();
                        if (numcornerpoint == 0) //圆柱
                        {
                            s = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number,
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                        }
                        else
                        {
                            s = string.Format("4{0}{1}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                TGsGlobal.WStates.Parameter.Steel.diameter);
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                        y00 += w + oldlinespace1;
                        if (l > high)
                            high = l;
                        y -= w + oldlinespace1;
                    }
                    // Stirrups need both Cell[16] and Cell[15]. The intervals come from Cell[16]
                    // and then Cell[15], and type and diameter are read after Cell[15] is loaded,
                    // so they are that cell's. Equal intervals print once ("@100"), different ones
                    // as "@100/200". With chShow65 on, diameter 6 prints as 6.5.
                    if (GBColumn.Cell[16] != null && GBColumn.Cell[16].GetCellType() == 9
                        && GBColumn.Cell[15] != null && GBColumn.Cell[15].GetCellType() == 9)      // 箍筋
                    {
                        GBColumn.Cell[16].SizeToStates();
                        short ntemp = TGsGlobal.WStates.Parameter.Density.interval;
                        GBColumn.Cell[15].SizeToStates();
                        short nstemp = TGsGlobal.WStates.Parameter.Density.interval;
                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                        {
                            if (ntemp == nstemp)
                            {
                                s = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                                  ntemp);
                            }
                            else
                            {
                                s = string.Format("{0}{1}@{2}/{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                                    ntemp, nstemp);
                            }
                        }
                        else
                        {
                            if (ntemp == nstemp)
                            {
                                s = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                                    ntemp);
                            }
                            else
                            {
                                s = string.Format("{0}{1}@{2}/{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                                    ntemp, nstemp);
                            }
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                        // Stirrup lines add only their own height, with no extra line spacing,
                        // unlike the lines above.
                        y00 += w;
                        if (l > high)
                            high = l;
                        y -= w;
                    }
                    bool twoline = false;
                    // A dense-zone line in parentheses is added only when Cell[18] exists and
                    // CompCell finds it different from Cell[16]. twoline then records that the
                    // block ends with this extra line.
                    if (GBColumn.Cell[16] != null
                        && GBColumn.Cell[16].GetCellType() == 9
                        && GBColumn.Cell[18] != null
                        && GBColumn.Cell[18].GetCellType() == 9
                        && !TGsGlobal.WStates.GraphGroup.CompCell(GBColumn.Cell[16], GBColumn.Cell[18], false))      // 加密区箍筋
                    {
                        GBColumn.Cell[18].SizeToStates();
                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                        {
                            s = string.Format("({0}{1}@{2})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                                TGsGlobal.WStates.Parameter.Density.interval);
                        }
                        else
                        {
                            s = string.Format("({0}{1}@{2})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                                TGsGlobal.WStates.Parameter.Density.interval);
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, s, out w, out l);
                        y00 += w;
                        if (l > high)
                            high = l;
                        y -= w;
                        twoline = true;
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    // The block's total height and widest line become the size of connumpos, which
                    // Order and OverLap use for collision tests.
                    connumpos.h = y00;
                    connumpos.l = high;
                    // These locals shadow the fields; the column centre is read as this.x0 and
                    // this.y0 below.
                    float x0, y0;
                    float Xx0, Yy0;
                    UserToDevice(connumpos.x, connumpos.y, out x0, out y0);
                    // (x, y) is the middle of the text block. The leader's end is the block's left
                    // edge when that middle is at or past this.x0, otherwise its right edge. When
                    // the middle is at or past this.y0, the end moves to y0 − y00, raised by the
                    // last line height w when twoline is set; otherwise it stays at the anchor's
                    // y.
                    x = x0 + 0.5f * high;
                    y = y0 - 0.5f * y00;
                    if (x >= this.x0)
                    {
                        if (y >= this.y0)
                        {
                            Xx0 = x0;
                            Yy0 = y0 - y00;
                            if (twoline)
                            {
                                Yy0 += w;
                            }
                        }
                        else
                        {
                            Xx0 = x0;
                            Yy0 = y0;
                        }
                    }
                    else
                    {
                        if (y >= this.y0)
                        {
                            Xx0 = x0 + high;
                            Yy0 = y0 - y00;
                            if (twoline)
                            {
                                Yy0 += w;
                            }
                        }
                        else
                        {
                            Xx0 = x0 + high;
                            Yy0 = y0;
                        }
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                    // With chColNoLineFromCorner 1 the leader starts at the nearest column corner;
                    // otherwise it starts at the column centre.
                    if (TGsGlobal.WStates.ShowParameter.chColNoLineFromCorner == 1)
                    {
                        float tempX, tempY;
                        if (!GetNearCorner(Xx0, Yy0, out tempX, out tempY))
                        {
                            tempX = this.x0;
                            tempY = this.y0;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(tempX, tempY, Xx0, Yy0, 256);
                    }
                    else
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(this.x0, this.y0, Xx0, Yy0, 256);
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                }
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = oldlineoff;
        }
        /// <summary>
        /// Draws the bar strings of heavy mode beside the column, choosing the slot, direction and
        /// upright turn the same way OverLap tests them. It stores each text's height and length
        /// back into its steelpos entry. It returns without drawing when there is no reinforcement
        /// record or the column is in plain mode.
        /// </summary>
        public void ShowSteel(TGraph pGraph = null, View pView = null)
        {
            if (GBColumn == null)
            {
                return;
            }
            if (numshow == 0)
            {
                return;
            }
            TO tag = null;
            if (pGraph != null)
            {
                tag = (TO)(object)pGraph;
            }
            float x, y; // 方位坐标转换
            string s;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋字串");
            if (numcornerpoint > 0)
            {
                float angle, angle1;
                if (numcornerpoint <= 4)
                {
                    bool dm = false;
                    if (chdir == 1)
                        dm = true;
                    float fa = 0;
                    // As in OverLap, the field angle is turned by 90° for chdir 1, and it is put
                    // back at the end of this branch.
                    if (dm)
                    {
                        fa = this.angle;
                        if ((this.angle += 90) >= 360)
                        {
                            this.angle -= 360;
                        }
                    }
                    angle = this.angle - 90;
                    if (angle < 0)
                        angle += 360;
                    float h, l;
                    if (GBColumn.Cell[9] != null && GBColumn.Cell[9].GetCellType() == 8) // 钢筋字串
                    {
                        s = GBColumn.Cell[9].GetCellStr();// 格式化
                        if (!dm)
                        {
                            UserToDevice(steelpos[1].x, steelpos[1].y, out x, out y);
                        }
                        else
                        {
                            UserToDevice(steelpos[2].x, steelpos[2].y, out x, out y);
                        }

                        // Text turned by 180° is drawn with DrawOnUMiddle and tag position code 3;
                        // unturned text with DrawOnDMiddle and code 1. Tags from Cell[9] carry
                        // code 320 and those from Cell[10] code 321.
                        if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                        {
                            if ((angle1 = angle + 180) >= 360)
                            {
                                angle1 -= 360;
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out h, out l);
                            if (tag != null)
                            {
                                float tempX, tempY;
                                TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, h, l,
                                    (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                    out tempX, out tempY);
                                ElementId hl = tag.AddATag(pView, tempX, tempY, 320);
                            }
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out h, out l);
                            if (tag != null)
                            {
                                float tempX, tempY;
                                TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, 1, x, y, h, l,
                                    (float)System.Math.Cos(angle * 3.1415925f / 180), (float)System.Math.Sin(angle * 3.1415925f / 180),
                                    out tempX, out tempY);
                                ElementId hl = tag.AddATag(pView, tempX, tempY, 320);

                            }
                        }
                        // The measured size goes to the same slot the text was drawn at, so later
                        // OverLap calls test the real box.
                        if (!dm)
                        {
                            steelpos[1].h = h;
                            steelpos[1].l = l;
                        }
                        else
                        {
                            steelpos[2].h = h;
                            steelpos[2].l = l;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    }
                    // Cell[10] uses the slot opposite to Cell[9] and follows the column angle
                    // itself rather than the perpendicular.
                    if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 8) // 钢筋字串
                    {
                        s = GBColumn.Cell[10].GetCellStr();// 格式化
                        if (dm)
                        {
                            UserToDevice(steelpos[1].x, steelpos[1].y, out x, out y);
                        }
                        else
                        {
                            UserToDevice(steelpos[2].x, steelpos[2].y, out x, out y);
                        }
                        if (this.angle > 92 && this.angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                        {
                            if ((angle1 = this.angle + 180) >= 360)
                            {
                                angle1 -= 360;
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out h, out l);
                            if (tag != null)
                            {
                                float tempX, tempY;
                                TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, h, l,
                                    (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                    out tempX, out tempY);
                                ElementId hl = tag.AddATag(pView, tempX, tempY, 321);

                            }
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, this.angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out h, out l);
                            if (tag != null)
                            {
                                float tempX, tempY;
                                TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)1, x, y, h, l,
                                    (float)System.Math.Cos(this.angle * 3.1415925f / 180), (float)System.Math.Sin(this.angle * 3.1415925f / 180),
                                    out tempX, out tempY);
                                ElementId hl = tag.AddATag(pView, tempX, tempY, 321);
                            }
                        }
                        if (dm)
                        {
                            steelpos[1].h = h;
                            steelpos[1].l = l;
                        }
                        else
                        {
                            steelpos[2].h = h;
                            steelpos[2].l = l;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    }
                    // Restores the field angle changed at the start of this branch.
                    if (dm)
                        this.angle = fa;
                }
                else if (numcornerpoint == 6)
                {
                    // Six corners: Cell[8] text runs along the column angle at slot 0, and Cell[9]
                    // and Cell[12] along the perpendicular at slots 1 and 4. For turned text,
                    // Cell[8] uses DrawOnDMiddle while Cell[9] uses DrawOnUMiddle.
                    angle = this.angle - 90;
                    if (angle < 0)
                        angle += 360;
                    if (GBColumn.Cell[8] != null)
                    {
                        sbyte tp = GBColumn.Cell[8].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                        {
                            s = GBColumn.Cell[8].GetCellStr();// 格式化
                            UserToDevice(steelpos[0].x, steelpos[0].y, out x, out y);
                            if (this.angle > 92 && this.angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                            {
                                if ((angle1 = this.angle + 180) >= 360)
                                {
                                    angle1 -= 360;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[0].h, out steelpos[0].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)1, x, y, steelpos[0].h, steelpos[0].l,
                                        (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 321);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, this.angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[0].h, out steelpos[0].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, steelpos[0].h, steelpos[0].l,
                                        (float)System.Math.Cos(this.angle * 3.1415925f / 180), (float)System.Math.Sin(this.angle * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 321);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        }
                    }
                    if (GBColumn.Cell[9] != null)
                    {
                        sbyte tp = GBColumn.Cell[9].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                        {
                            s = GBColumn.Cell[9].GetCellStr();// 格式化
                            UserToDevice(steelpos[1].x, steelpos[1].y, out x, out y);
                            if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                            {
                                if ((angle1 = angle + 180) >= 360)
                                {
                                    angle1 -= 360;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[1].h, out steelpos[1].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, steelpos[1].h, steelpos[1].l,
                                        (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 320);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[1].h, out steelpos[1].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)1, x, y, steelpos[1].h, steelpos[1].l,
                                        (float)System.Math.Cos(angle * 3.1415925f / 180), (float)System.Math.Sin(angle * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 320);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        }
                    }
                    // Cell[12] is drawn and measured at slot 4 without a tag.
                    if (GBColumn.Cell[12] != null)
                    {
                        sbyte tp = GBColumn.Cell[12].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 5/*4.角筋加中部筋*/)
                        {
                            s = GBColumn.Cell[12].GetCellStr();// 格式化
                            UserToDevice(steelpos[4].x, steelpos[4].y, out x, out y);
                            if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                            {
                                if ((angle1 = angle + 180) >= 360)
                                {
                                    angle1 -= 360;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            return;
                        }
                    }
                }
                else if (numcornerpoint == 8 || numcornerpoint == 12)
                {
                    // Eight or twelve corners: Cell[8] follows the perpendicular and Cell[9] the
                    // column angle. Their tags carry codes 320 and 321.
                    angle = this.angle - 90;
                    if (angle < 0)
                        angle += 360;
                    if (GBColumn.Cell[8] != null)
                    {
                        sbyte tp = GBColumn.Cell[8].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                        {
                            s = GBColumn.Cell[8].GetCellStr();// 格式化
                            UserToDevice(steelpos[0].x, steelpos[0].y, out x, out y);
                            if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                            {
                                if ((angle1 = angle + 180) >= 360)
                                {
                                    angle1 -= 360;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[0].h, out steelpos[0].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)1, x, y, steelpos[0].h, steelpos[0].l,
                                        (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 320);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[0].h, out steelpos[0].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, steelpos[0].h, steelpos[0].l,
                                        (float)System.Math.Cos(angle * 3.1415925f / 180), (float)System.Math.Sin(angle * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 320);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        }
                    }
                    if (GBColumn.Cell[9] != null)
                    {
                        sbyte tp = GBColumn.Cell[9].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 16/*两排钢筋*/)
                        {
                            s = GBColumn.Cell[9].GetCellStr();// 格式化
                            UserToDevice(steelpos[1].x, steelpos[1].y, out x, out y);
                            if (this.angle > 92 && this.angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                            {
                                if ((angle1 = this.angle + 180) >= 360)
                                {
                                    angle1 -= 360;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[1].h, out steelpos[1].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)3, x, y, steelpos[1].h, steelpos[1].l,
                                        (float)System.Math.Cos(angle1 * 3.1415925f / 180), (float)System.Math.Sin(angle1 * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 321);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, this.angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[1].h, out steelpos[1].l);
                                if (tag != null)
                                {
                                    float tempX, tempY;
                                    TGsGlobal.States.GraphGroup.GetTagXY((sbyte)2, (sbyte)1, x, y, steelpos[1].h, steelpos[1].l,
                                        (float)System.Math.Cos(this.angle * 3.1415925f / 180), (float)System.Math.Sin(this.angle * 3.1415925f / 180),
                                        out tempX, out tempY);
                                    ElementId hl = tag.AddATag(pView, tempX, tempY, 321);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        }
                    }
                    if (GBColumn.Cell[12] != null)
                    {
                        sbyte tp = GBColumn.Cell[12].GetCellType();
                        if (tp == 8/*3.钢筋字串*/|| tp == 5/*4.角筋加中部筋*/)
                        {
                            s = GBColumn.Cell[12].GetCellStr();// 格式化
                            UserToDevice(steelpos[4].x, steelpos[4].y, out x, out y);
                            // Cell[12] is drawn at slot 4 without a tag; turned text uses
                            // DrawOnUMiddle for both corner counts.
                            if (numcornerpoint == 8)  //  中部筋在左下方
                            {
                                if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                                {
                                    if ((angle1 = angle + 180) >= 360)
                                    {
                                        angle1 -= 360;
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                                }
                            }
                            else
                            {
                                if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                                {
                                    if ((angle1 = angle + 180) >= 360)
                                    {
                                        angle1 -= 360;
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x, y, s, out steelpos[4].h, out steelpos[4].l);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        }
                    }
                }
            }
        }
        public override bool FormAllInterval()  // 计算柱图元的包围盒
        {
            // Registers the column's extents with GraphGroup along two directions: the column
            // angle and its perpendicular, each folded into the upright-text range. For each
            // direction, corner projections along the axis go into HL through InsertXY, and the
            // farthest offsets on either side of the axis are tracked before FormFirstSecondInter
            // receives them. Returns true in every case, even without a reinforcement record.
            if (GBColumn == null)
            {
                return true;
            }
            float OldScaler = scaler;
            // Room for up to 200 projected values per direction; count is reset between the two
            // directions.
            float[] HL = new float[200];
            // Mode 2 forces scaler to 1, which sends the work through the unscaled branch below.
            // The old scaler is restored at the end.
            if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 2)
            {
                scaler = 1;
            }
            // 编号位置
            short count = 0;
            short i;
            float HX, HY, UX, UY, UH, UL;
            // 以柱角度为编号角度
            float angle = this.angle;
            if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
            {
                if ((angle = angle + 180) >= 360)
                {
                    angle -= 360;
                }
            }
            UH = (float)System.Math.Cos(angle * 3.1415925f / 180);
            UL = (float)System.Math.Sin(angle * 3.1415925f / 180);
            float SX, SY;
            SY = SX = 0;
            // Plain mode, or an element scaled below 1.001, works in user coordinates with scale
            // 1. Otherwise corners are first converted to device coordinates, the circle radius is
            // multiplied by scaler, and FormFirstSecondInter gets scaler and true as its trailing
            // arguments.
            if (numshow == 0 || scaler < 1.001f)
            {
                // The first value inserted is the projection of the element offset onto the axis.
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                if (numcornerpoint > 0)
                {
                    short n;
                    // Section types 13 to 16 contribute only their first four corners.
                    if (m_pSize.type == 13 || m_pSize.type == 14 || m_pSize.type == 16 || m_pSize.type == 15)
                    {
                        n = 4;
                    }
                    else
                    {
                        n = numcornerpoint;
                    }
                    for (i = 0; i < n; i++)
                    {
                        // HX is the distance along the axis and HY the distance across it. SY
                        // keeps the largest positive HY and SX the most negative, and both are
                        // made positive after the loop. Example: axis angle 0 and corners at y
                        // ±0.3 from the centre give SY = SX = 0.3.
                        HX = (cornerpoint[i].x - x0) * UH + (cornerpoint[i].y - y0) * UL;
                        HY = -(cornerpoint[i].x - x0) * UL + (cornerpoint[i].y - y0) * UH;
                        TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                        if (SY < HY)
                            SY = HY;
                        if (SX > HY)
                            SX = HY;
                    }
                    SY = (float)System.Math.Abs(SY);
                    SX = (float)System.Math.Abs(SX);
                }
                else
                {
                    // A round column adds ±radius on the axis and uses the radius as the extent on
                    // both sides.
                    TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * diameter, ref count, HL, null, 1);
                    TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * diameter, ref count, HL, null, 1);
                    SY = 0.5f * diameter;
                    SX = 0.5f * diameter;
                }

                UX = SY;
                UY = SX;
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                // The two side extents are passed as they are in UX and UY, and as square roots in
                // the later arguments.
                TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(x0, y0, UX, UY, count, HL,
                     angle, (float)System.Math.Sqrt(SY), (float)System.Math.Sqrt(SX), 1, null, null, false, false);
                count = 0;
                // Second direction: the perpendicular to the column angle, folded into the upright
                // range the same way as the first.
                if ((angle = this.angle - 90) < 0)
                    angle += 360;
                if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                {
                    if ((angle = angle + 180) >= 360)
                    {
                        angle -= 360;
                    }
                }
                UH = (float)System.Math.Cos(angle * 3.1415925f / 180);
                UL = (float)System.Math.Sin(angle * 3.1415925f / 180);
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                if (numcornerpoint > 0)
                {
                    short n;
                    if (m_pSize.type == 13 || m_pSize.type == 14 || m_pSize.type == 16 || m_pSize.type == 15)
                    {
                        n = 4;
                    }
                    else
                    {
                        n = numcornerpoint;
                    }
                    for (i = 0; i < n; i++)
                    {
                        HX = (cornerpoint[i].x - x0) * UH + (cornerpoint[i].y - y0) * UL;
                        HY = -(cornerpoint[i].x - x0) * UL + (cornerpoint[i].y - y0) * UH;
                        TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                        if (SY < HY)
                            SY = HY;
                        if (SX > HY)
                            SX = HY;
                    }
                    SY = (float)System.Math.Abs(SY);
                    SX = (float)System.Math.Abs(SX);
                }
                else
                {
                    TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * diameter, ref count, HL, null, 1);
                    TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * diameter, ref count, HL, null, 1);
                    SY = 0.5f * diameter;
                    SX = 0.5f * diameter;
                }

                UX = SY;
                UY = SX;
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(x0, y0, UX, UY, count, HL,
                     angle, (float)System.Math.Sqrt(SY), (float)System.Math.Sqrt(SX), 1, null, null, false, false);
            }
            else
            {
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                if (numcornerpoint > 0)
                {
                    float a, b;
                    short n;
                    if (m_pSize.type == 13 || m_pSize.type == 14 || m_pSize.type == 16 || m_pSize.type == 15)
                    {
                        n = 4;
                    }
                    else
                    {
                        n = numcornerpoint;
                    }
                    for (i = 0; i < n; i++)
                    {
                        UserToDevice(cornerpoint[i].x, cornerpoint[i].y, out a, out b);
                        HX = (a - x0) * UH + (b - y0) * UL;
                        HY = -(a - x0) * UL + (b - y0) * UH;
                        TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                        if (SY < HY)
                            SY = HY;
                        if (SX > HY)
                            SX = HY;
                    }
                    SY = (float)System.Math.Abs(SY);
                    SX = (float)System.Math.Abs(SX);
                }
                else
                {
                    // In the scaled branch the circle's extents are multiplied by scaler, so they
                    // match the device-space corner projections above.
                    TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * diameter * scaler, ref count, HL, null, 1);
                    TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * diameter * scaler, ref count, HL, null, 1);
                    SY = 0.5f * diameter * scaler;
                    SX = 0.5f * diameter * scaler;
                }

                UX = SY;
                UY = SX;
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(x0, y0, UX, UY, count, HL,
                     angle, (float)System.Math.Sqrt(SY), (float)System.Math.Sqrt(SX), scaler, null, null, false, true);
                count = 0;
                if ((angle = this.angle - 90) < 0)
                    angle += 360;
                if (angle > 92 && angle <= 272)  // 水平线在第1 、 第四象限，指向左？
                {
                    if ((angle = angle + 180) >= 360)
                    {
                        angle -= 360;
                    }
                }
                UH = (float)System.Math.Cos(angle * 3.1415925f / 180);
                UL = (float)System.Math.Sin(angle * 3.1415925f / 180);
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                if (numcornerpoint > 0)
                {
                    float a, b;
                    short n;
                    if (m_pSize.type == 13 || m_pSize.type == 14 || m_pSize.type == 16 || m_pSize.type == 15)
                    {
                        n = 4;
                    }
                    else
                    {
                        n = numcornerpoint;
                    }
                    for (i = 0; i < n; i++)
                    {
                        UserToDevice(cornerpoint[i].x, cornerpoint[i].y, out a, out b);
                        HX = (a - x0) * UH + (b - y0) * UL;
                        HY = -(a - x0) * UL + (b - y0) * UH;
                        TGsGlobal.WStates.GraphGroup.InsertXY(HX, ref count, HL, null, 1);
                        if (SY < HY)
                            SY = HY;
                        if (SX > HY)
                            SX = HY;
                    }
                    SY = (float)System.Math.Abs(SY);
                    SX = (float)System.Math.Abs(SX);
                }
                else
                {
                    TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * diameter * scaler, ref count, HL, null, 1);
                    TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * diameter * scaler, ref count, HL, null, 1);
                    SY = 0.5f * diameter * scaler;
                    SX = 0.5f * diameter * scaler;
                }

                UX = SY;
                UY = SX;
                HX = (offset_x - x0) * UH + (offset_y - y0) * UL;
                TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(x0, y0, UX, UY, count, HL,
                     angle, (float)System.Math.Sqrt(SY), (float)System.Math.Sqrt(SX), scaler, null, null, false, true);
            }
            // scaler goes back to the value saved at the start, undoing the forced 1 of mode 2.
            HL = null;
            scaler = OldScaler;
            return true;
        }
        /// <summary>
        /// Returns the largest distance of any corner from the line through (xx0, yy0) at fAn
        /// degrees, on either side. Round columns give the radius. Example: corners (±1, ±0.5)
        /// around the origin with fAn 0 give HY of ±0.5, so the result is 0.5.
        /// </summary>
        public float GetMaxDist(float fAn, float xx0, float yy0)
        {
            float HY;
            float UH = (float)System.Math.Cos(fAn * 3.1415925f / 180);
            float UL = (float)System.Math.Sin(fAn * 3.1415925f / 180);
            float SY, SX;
            SY = SX = 0;
            if (numcornerpoint > 0)
            {
                for (short i = 0; i < numcornerpoint; i++)
                {
                    HY = -(cornerpoint[i].x - xx0) * UL + (cornerpoint[i].y - yy0) * UH;
                    // SY and SX start at 0, so a side with no corners contributes 0 rather than a
                    // negative value.
                    if (SY < HY)
                        SY = HY;
                    if (SX > HY)
                        SX = HY;
                }
                SY = (float)System.Math.Abs(SY);
                SX = (float)System.Math.Abs(SX);
            }
            else
            {
                SY = 0.5f * diameter;
                SX = 0.5f * diameter;
            }
            if (SY > SX)
                return SY;
            return SX;
        }

        public void GetCenter(out float fX, out float fY)
        {
            fX = x0;
            fY = y0;
        }

        // 给图元填填充参数
        public void FillResultShareParam(TO pCol)
        {
            // Copies calculation results from ColForce into properties of the element held by
            // pCol. Nothing is written without a reinforcement record or results. Steel columns
            // (material 5) get stress ratios and slenderness checks; others get bar areas, axial
            // compression ratio, stirrup areas, volumetric ratio and shear span ratio.
            if (GBColumn == null)
            {
                return;
            }
            Element CurCol = pCol.m_ele;
            if (ColForce == null)
            {
                return;
            }
            String tt;
            if (m_chMaterial == 5)   // 钢柱出图填充
            {
                // Ratios are written with two decimals. The slenderness entries are written only
                // when their result flag is 0, and then with a fixed failure text.
                tt = string.Format("{0:F2}", ColForce.m_fDirectStressRat);
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "钢柱正应力比", tt, "");
                tt = string.Format("{0:F2}", ColForce.m_fXStabilityStressRat);
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "钢柱X向稳定应力比", tt, "");
                tt = string.Format("{0:F2}", ColForce.m_fYStabilityStressRat);
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "钢柱Y向稳定应力比", tt, "");
                if (ColForce.m_chXSlendernessRat == 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "钢柱X向长细比", "通不过", "");
                }
                if (ColForce.m_chYSlendernessRat == 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "钢柱Y向长细比", "通不过", "");
                }
                return;
            }
            // Truncates the area to a multiple of 10 and divides by 100: Asc 1234.5 gives 123,
            // which prints as 12.3.
            tt = string.Format("{0:F1}", 0.01f * (short)(0.1f * ColForce.Asc) * 10f);   // 柱角纵筋计算面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱角筋计算面积", tt, "");
            short Ar, Al, At, Ad;
            Ar = ColForce.Ar;
            Al = ColForce.Al;
            At = ColForce.At;
            Ad = ColForce.Ad;
            // Each side area is cut to a multiple of 10 in short arithmetic, e.g. 457 → 45 → 450,
            // and then written as 4.5 after the 0.01 factor.
            Ar = (short)((short)(0.1f * Ar) * 10);
            Al = (short)((short)(0.1f * Al) * 10);
            At = (short)((short)(0.1f * At) * 10);
            Ad = (short)((short)(0.1f * Ad) * 10);
            tt = string.Format("{0:F1}", 0.01f * At);   // 柱B边钢筋计算面积(上)
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边钢筋计算面积(上)", tt, "");
            tt = string.Format("{0:F1}", 0.01f * Ad);   // 柱B边钢筋计算面积(下)
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边钢筋计算面积(下)", tt, "");
            tt = string.Format("{0:F1}", 0.01f * Al);   // 柱H边钢筋计算面积(左)
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边钢筋计算面积(左)", tt, "");
            tt = string.Format("{0:F1}", 0.01f * Ar);   // 柱H边钢筋计算面积(右)
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边钢筋计算面积(右)", tt, "");
            tt = string.Format("{0:F2}", ColForce.Apr);   // 柱轴压比
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱轴压比", tt, "");
            // Stirrup areas are scaled by 0.01; non-dense and core values get one decimal,
            // dense-zone values two.
            tt = string.Format("{0:F1}", ColForce.Avx * 0.01f);   // 柱沿B边非加密区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿B边非加密区箍筋面积", tt, "");
            tt = string.Format("{0:F1}", ColForce.Avy * 0.01f);   // 柱沿H边非加密区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿H边非加密区箍筋面积", tt, "");
            tt = string.Format("{0:F2}", ColForce.oJMAvx * 0.01f);   // 柱沿B边加密区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿B边加密区箍筋面积", tt, "");
            tt = string.Format("{0:F2}", ColForce.oJMAvy * 0.01f);   // 柱沿H边加密区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿H边加密区箍筋面积", tt, "");
            tt = string.Format("{0:F1}", ColForce.CAvx * 0.01f);   // 柱沿B边核心区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿B边核心区箍筋面积", tt, "");
            tt = string.Format("{0:F1}", ColForce.CAvy * 0.01f);   // 柱沿H边核心区箍筋面积
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱沿H边核心区箍筋面积", tt, "");
            tt = string.Format("{0:F1}", ColForce.Uv);   // 柱体积配箍率
            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱体积配箍率", tt, "");
            // Shear span ratios above 1000 are left out of the properties.
            if (!(ColForce.JKB > 1000))
            {
                tt = string.Format("{0:F2}", ColForce.JKB);   // 柱最小剪跨比
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱最小剪跨比", tt, "");
            }
        }
        // 给图元填填充参数
        public void FillShareParam(TO pCol)
        {
            // Copies the label texts that ShowNumber draws into element properties: number,
            // section, corner bars, stirrups, middle bars per side, stirrup pattern and bar height
            // range. Unlike the drawing, it decides which side counts as B and which as H relative
            // to the element passed in.
            if (GBColumn == null)
            {
                return;
            }
            Element CurCol = pCol.m_ele;    // 这是图元
            string tt;

            // 柱编号字段
            if (GBColumn.GBContColumn.number.GetCellType() == 11)   // 编号字段
            {
                GBColumn.GBContColumn.number.SizeToStates();
                String s;
                int n2;
                if (ColForce != null && ColForce.kzz == 1)
                {
                    s = "ZHZ";
                }
                else
                {
                    s = "KZ";
                }
                if (GBColumn.Cell[5] == null && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)  // 如果是矩形截面
                {
                    GBColumn.Cell[4].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.WSect.b < 300 && TGsGlobal.WStates.Parameter.WSect.h < 300)
                    {
                        s = "GZ";
                    }
                }
                if (TGsGlobal.WStates.ShowParameter.chColNoAddHeng == 1)
                    s += "-";
                n2 = TGsGlobal.WStates.Parameter.ColumnNum.number + TGsGlobal.WStates.FromNumber.column - 1;
                string n = n2.ToString();
                s += n;
                // Here the suffix is joined to the label with a space into a single property
                // value.
                if (m_chYZNames.Length > 0)
                {
                    s = s + " " + m_chYZNames;
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱编号", s, "");
            }

            float angle;
            float r;
            sbyte n1;
            short ntemp, nstemp;

            // 柱截面
            if (GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)   // B*h
            {
                GBColumn.Cell[4].SizeToStates();
                String bh = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                if (GBColumn.Cell[5] != null && GBColumn.Cell[5].GetCellType() == 7)   // B*h/B*h
                {
                    GBColumn.Cell[5].SizeToStates();
                    string bh2 = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                    bh = bh + "/" + bh2;
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱截面", bh, "");
            }
            else if (GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 1)  // 圆柱直径
            {
                GBColumn.Cell[4].SizeToStates();
                string str = TGsGlobal.WStates.Parameter.Integer.i.ToString();
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱截面", str, "");
            }
            // 柱角筋信息
            if (numcornerpoint > 0 && numcornerpoint <= 4 && GBColumn.Cell[8] != null
               && GBColumn.Cell[8].GetCellType() == 8)      // 角筋
            {
                GBColumn.Cell[8].SizeToStates();
                if (numcornerpoint == 0) //圆柱
                {
                    tt = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number,
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                }
                else
                {
                    tt = string.Format("4{0}{1}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                        TGsGlobal.WStates.Parameter.Steel.diameter);
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱角筋", tt, "");
            }
            // 箍筋
            if (GBColumn.Cell[16] != null && GBColumn.Cell[16].GetCellType() == 9
                && GBColumn.Cell[15] != null && GBColumn.Cell[15].GetCellType() == 9)      // 箍筋
            {
                GBColumn.Cell[16].SizeToStates();
                ntemp = TGsGlobal.WStates.Parameter.Density.interval;
                GBColumn.Cell[15].SizeToStates();
                nstemp = TGsGlobal.WStates.Parameter.Density.interval;
                // As in ShowNumber, type and diameter are read after Cell[15] was loaded, so they
                // belong to that cell, while the first interval comes from Cell[16].
                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                {
                    if (ntemp == nstemp)
                    {
                        tt = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                         ntemp);
                    }
                    else
                    {
                        tt = string.Format("{0}{1}@{2}/{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                            ntemp, nstemp);
                    }
                }
                else
                {
                    if (ntemp == nstemp)
                    {
                        tt = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                         ntemp);
                    }
                    else
                    {
                        tt = string.Format("{0}{1}@{2}/{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                            ntemp, nstemp);
                    }
                }
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱箍筋", tt, "");
            }

            if (GBColumn.Cell[16] != null
                && GBColumn.Cell[16].GetCellType() == 9
                && GBColumn.Cell[18] != null
                && GBColumn.Cell[18].GetCellType() == 9
                && !TGsGlobal.WStates.GraphGroup.CompCell(GBColumn.Cell[16], GBColumn.Cell[18], false))      // 加密区箍筋
            {
                GBColumn.Cell[18].SizeToStates();
                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                {
                    tt = string.Format("({0}{1}@{2})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f,
                        TGsGlobal.WStates.Parameter.Density.interval);
                }
                else
                {
                    tt = string.Format("({0}{1}@{2})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter,
                        TGsGlobal.WStates.Parameter.Density.interval);
                }
                // The entry built from Cell[18] is stored under the property name for core-zone
                // stirrups.
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱核心区箍筋", tt, "");
            }

            // dm true means the middle-bar cells map to the opposite sides. For a rectangle (type
            // 1) with B ≠ H, dm starts true when this section's B and H match the element's H and
            // B. It is flipped when the column angle plus 90 differs from the element angle by
            // more than 45° away from 0, 180 and 360, and flipped again for chdir 1.
            bool dm = false;     // B为长
            if (m_pSize.type == 1) // 矩形
            {
                if (System.Math.Abs(m_pSize.GetB() - m_pSize.GetH()) > 0.01)  // B 不等于 H
                {   // 相交叉
                    if (System.Math.Abs(m_pSize.GetB() - pCol.GetH()) < 0.01 &&
                        System.Math.Abs(m_pSize.GetH() - pCol.GetB()) < 0.01)
                    {
                        dm = true;
                    }
                }
                angle = this.angle + 90;
                if (angle >= 360)
                {
                    angle -= 360;
                }
                // Example: B 0.4 and H 0.6, element 0.6 × 0.4, angle 0, element angle 90, chdir 0.
                // dm starts true, r = |90 − 90| = 0 does not flip it, so Cell[9] goes to the H
                // side.
                r = (float)System.Math.Abs(angle - pCol.m_fAngle);
                if (r > 45 && System.Math.Abs(r - 180) > 45 && System.Math.Abs(r - 360) > 45)
                {
                    // 表示交叉
                    if (dm)
                    {
                        dm = false;
                    }
                    else
                    {
                        dm = true;
                    }
                }
                if (this.chdir == 1)
                {
                    if (dm)
                    {
                        dm = false;
                    }
                    else
                    {
                        dm = true;
                    }
                }
            }

            // Up to four corners: Cell[9] and Cell[10] go to the B and H sides, swapped by dm. Six
            // corners map Cell[8] to H and Cell[9] to B; eight or twelve corners the reverse;
            // Cell[12] becomes the corner-bar entry. A round column writes Cell[8] as all
            // longitudinal bars.
            if (numcornerpoint > 0)
            {
                if (numcornerpoint <= 4)
                {
                    if (GBColumn.Cell[9] != null && GBColumn.Cell[9].GetCellType() == 8)   // 中部筋
                    {
                        tt = GBColumn.Cell[9].GetCellStr();// 格式化
                        if (!dm)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边中部筋", tt, "");
                        }
                        else
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边中部筋", tt, "");
                        }
                    }
                    if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 8)   // 中部筋
                    {
                        tt = GBColumn.Cell[10].GetCellStr();// 格式化
                        if (!dm)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边中部筋", tt, "");
                        }
                        else
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边中部筋", tt, "");
                        }
                    }
                }
                else if (numcornerpoint == 6)
                {
                    if (GBColumn.Cell[8] != null)
                    {
                        n1 = GBColumn.Cell[8].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 16/*两排钢筋*/)
                        {
                            tt = GBColumn.Cell[8].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边中部筋", tt, "");
                        }
                    }
                    if (GBColumn.Cell[9] != null)
                    {
                        n1 = GBColumn.Cell[9].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 16/*两排钢筋*/)
                        {
                            tt = GBColumn.Cell[9].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边中部筋", tt, "");
                        }
                    }
                    if (GBColumn.Cell[12] != null)
                    {
                        n1 = GBColumn.Cell[12].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 5/*4.角筋加中部筋*/)
                        {
                            tt = GBColumn.Cell[12].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱角筋", tt, "");
                        }
                    }
                }
                else if (numcornerpoint == 8 || numcornerpoint == 12)
                {
                    if (GBColumn.Cell[8] != null)
                    {
                        n1 = GBColumn.Cell[8].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 16/*两排钢筋*/)
                        {
                            tt = GBColumn.Cell[8].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱B边中部筋", tt, "");
                        }
                    }
                    if (GBColumn.Cell[9] != null)
                    {
                        n1 = GBColumn.Cell[9].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 16/*两排钢筋*/)
                        {
                            tt = GBColumn.Cell[9].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱H边中部筋", tt, "");
                        }
                    }
                    if (GBColumn.Cell[12] != null)
                    {
                        n1 = GBColumn.Cell[12].GetCellType();
                        if (n1 == 8/*3.钢筋字串*/|| n1 == 5/*4.角筋加中部筋*/)
                        {
                            tt = GBColumn.Cell[12].GetCellStr();// 格式化
                            TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱角筋", tt, "");
                        }
                    }
                }
            }
            else
            {
                if (GBColumn.Cell[8] != null)
                {
                    n1 = GBColumn.Cell[8].GetCellType();
                    if (n1 == 8/*3.钢筋字串*/)
                    {
                        tt = GBColumn.Cell[8].GetCellStr();// 格式化
                        TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱全部纵筋", tt, "");
                    }
                }
            }
            // 箍筋查找
            sbyte t = -1;
            short nx;
            short ny;
            ny = nx = 1;
            // Stirrup pattern from the symbol in Cell[3]. Most letters map to a fixed code; code 1
            // stands for compound stirrups with ny × nx legs, so "C" gives 2 × 4. "I" takes the
            // counts from Cell[19] and Cell[20], each plus 2. A symbol not listed leaves t at −1,
            // and no property is written.
            if (GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2) // 有箍筋符号
            {
                GBColumn.Cell[3].SizeToStates();
                if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                {
                    t = 8;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                {
                    t = 9;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    t = 10;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "J")
                {
                    t = 6;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "K")
                {
                    t = 7;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {
                    t = 7;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "A")
                {
                    t = 2;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "B")
                {
                    t = 1;
                    ny = 2;
                    nx = 3;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "C")
                {
                    t = 1;
                    ny = 2;
                    nx = 4;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "D1")
                {
                    t = 3;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "E")
                {
                    t = 1;
                    ny = 4;
                    nx = 3;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "F")
                {
                    t = 1;
                    ny = 4;
                    nx = 4;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "G")
                {
                    t = 1;
                    ny = 5;
                    nx = 4;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "H")
                {
                    t = 1;
                    ny = 5;
                    nx = 5;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "I")
                {
                    short x1, y1;
                    x1 = y1 = 0;
                    if (GBColumn.Cell[19] != null && GBColumn.Cell[19].GetCellType() == 1)  // 数字
                    {
                        GBColumn.Cell[19].SizeToStates();
                        x1 = TGsGlobal.WStates.Parameter.Integer.i;
                    }
                    if (GBColumn.Cell[20] != null && GBColumn.Cell[20].GetCellType() == 1)  // 数字
                    {
                        GBColumn.Cell[20].SizeToStates();
                        y1 = TGsGlobal.WStates.Parameter.Integer.i;
                    }
                    t = 1;
                    ny = (short)(2 + y1);
                    nx = (short)(2 + x1);
                }
            }
            if (t > 0)
            {
                // Compound stirrups print as 1(ny x nx), or as 1(nx x ny) when dm swaps the sides,
                // so "E" with dm false gives 1(4x3). Other codes print as the number alone, e.g.
                // "J" gives 6.
                if (t == 1)  // 表示复合箍
                {
                    if (!dm)
                    {
                        tt = string.Format("1({0}x{1})", ny, nx);
                    }
                    else
                    {
                        tt = string.Format("1({0}x{1})", nx, ny);
                    }
                }
                else
                {
                    tt = string.Format("{0}", t);
                }

                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱箍筋类型", tt, "");
            }

            // 钢筋标高范围
            float H1, H2;
            // 钢筋顶部和底部标高
            if (GBColumn.GetHeighRange(out H1, out H2))
            {
                // Written as two three-decimal values joined by a tilde, and only when
                // GetHeighRange succeeds.
                tt = string.Format("{0:F3}~{1:F3}", H1, H2);
                TGsGlobal.States.GraphGroup.ModEleProperty(CurCol, "柱钢筋标高范围", tt, "");
            }
        }
        /// <summary>
        /// Draws the bars and stirrups of heavy mode with a red brush and pen, dispatching on the
        /// corner count: 4 for a rectangle, 0 for round, and 6, 8 or 12 for the other shapes.
        /// Counts not listed draw nothing.
        /// </summary>
        public void ShowDensity()
        {
            if (numshow == 0)
            { // 加重还不需要显示密度
                return;
            }
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            // The pen width comes from chColDensityWide unless chPolyNoWidth is 1, which forces
            // width 0.
            int w0 = TGsGlobal.WStates.ShowParameter.chColDensityWide;
            if (TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1)
            {
                w0 = 0;
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetBrush(TGsGlobal.WStates.RED);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, w0, TGsGlobal.WStates.RED);
            if (numcornerpoint == 4)
            {
                ShowRecColDensity();
            }
            else if (numcornerpoint == 0)
            {
                ShowCircleDensity();
            }
            else if (numcornerpoint == 6)
            {
                ShowLDensity();
            }
            else if (numcornerpoint == 8)
            {
                ShowTDensity();
            }
            else if (numcornerpoint == 12)
            {
                ShowXDensity();
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelBrush();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
        }
        /// <summary>
        /// Draws the bars and stirrups of a rectangular column in device coordinates. Bar centres
        /// are the section corners moved inward by the cover and turned by angle − 90 about the
        /// centre. Middle bars are spread evenly along each side, and the symbol in Cell[3] selects
        /// which inner hoops and ties DrawColDensity draws.
        /// </summary>
        public void ShowRecColDensity()
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            bool dm = false;     // B为长
            if (this.chdir == 1)
            {
                dm = true;
            }
            float fa = 0;
            // For chdir 1 the field angle is turned by 90° for the whole drawing and restored at
            // the end.
            if (dm)
            {
                fa = this.angle;
                if ((this.angle += 90) >= 360)
                {
                    this.angle -= 360;
                }
            }
            TCoord[] coord = new TCoord[4];
            TCoord[] dest = new TCoord[4];
            float a, b;     // 半宽、半高
            float c, d;     // 角度余弦、正弦
            float tx, ty, tx2, ty2;
            float angle;
            float db, bl;  // 直径， 保护层
            short i;

            // Needs a stirrup symbol in Cell[3] (type 2) and a b × h section in Cell[4] (type 7);
            // otherwise only the angle restore runs.
            if (GBColumn != null && GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2
                && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7)   // 柱尺寸
            {
                // 计算柱各钢筋中心位置
                bl = (0.5f * TGsGlobal.WStates.ShowParameter.chColSteelWide +
                    TGsGlobal.WStates.ShowParameter.chColDensityWide +
                    TGsGlobal.WStates.ShowParameter.chColProtect) * (float)1e-5 *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/*um->dm==0.0001*0.1*/ / scaler;
                db = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide; /* um->m */
                GBColumn.Cell[4].SizeToStates();
                // The half sizes a and b are half of b and h, scaled by 0.001, less the cover bl
                // computed above. bl adds half the bar width, the stirrup width and the cover
                // setting, then scales by proportion and divides by scaler. Example: b 400 and bl
                // 0.03 give a = 0.17.
                a = 0.001f * TGsGlobal.WStates.Parameter.WSect.b * 0.5f - bl;
                b = 0.001f * TGsGlobal.WStates.Parameter.WSect.h * 0.5f - bl;

                // Corner bars in the local frame, anticlockwise from the bottom left: 0 (−a, −b),
                // 1 (a, −b), 2 (a, b), 3 (−a, b).
                coord[0].x = -a;
                coord[0].y = -b;
                coord[1].x = a;
                coord[1].y = -b;
                coord[2].x = a;
                coord[2].y = b;
                coord[3].x = -a;
                coord[3].y = b;

                // The local frame is turned by angle − 90 and moved to the centre, and then each
                // point is converted to device coordinates.
                if ((angle = this.angle - 90) < 0)
                    angle += 360;          // -90 - 270
                angle = (float)(angle * 3.1415925f / 180);
                c = (float)System.Math.Cos(angle);
                d = (float)System.Math.Sin(angle);
                for (i = 0; i < 4; i++)
                {
                    dest[i].x = coord[i].x * c - coord[i].y * d + x0;
                    dest[i].y = coord[i].x * d + coord[i].y * c + y0;
                    UserToDevice(dest[i].x, dest[i].y, out tx, out ty);
                    dest[i].x = tx;
                    dest[i].y = ty;
                }
                for (i = 0; i < 4; i++)     // 画4角筋
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[i].x, dest[i].y, false);
                }
                // nB and nH are −1 when the cell exists but is not a bar string, and 0 when it is
                // missing. Either value stops the stirrup patterns below, which need at least one
                // middle bar.
                short nB = -1, nH = -1;
                float XB, YB;
                float XH, YH;
                float w = 0;
                float h = 0;
                if (GBColumn.Cell[9] != null)
                {
                    nB = -1;
                }
                else
                    nB = 0;
                if (GBColumn.Cell[10] != null)
                {
                    nH = -1;
                }
                else
                    nH = 0;
                if (GBColumn.Cell[9] != null && GBColumn.Cell[9].GetCellType() == 8)// 钢筋字串
                {
                    GBColumn.Cell[9].SizeToStates();
                    nB = TGsGlobal.WStates.Parameter.Steel.number;
                    // Spacing along B is 2a/(nB+1), so nB bars split the inner side into equal
                    // parts; a 0.17 with nB 3 gives 0.085. It becomes a device length by
                    // converting (w, 0) and the origin and taking the x difference. The bars then
                    // step from corners 0 and 3 along the turned x axis.
                    w = 2 * a / (nB + 1);   // 钢筋间距明确
                    UserToDevice(0, 0, out tx, out ty);
                    UserToDevice(w, 0, out tx2, out ty2);
                    w = tx2 - tx;
                    XB = w * c;
                    YB = w * d;
                    tx = dest[0].x;
                    ty = dest[0].y;
                    tx2 = dest[3].x;
                    ty2 = dest[3].y;
                    for (i = 0; i < nB; i++)
                    {
                        tx += XB;
                        ty += YB;
                        tx2 += XB;
                        ty2 += YB;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, tx, ty, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, tx2, ty2, false);
                    }
                }
                if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 8)// 钢筋字串
                {
                    GBColumn.Cell[10].SizeToStates();
                    nH = TGsGlobal.WStates.Parameter.Steel.number;
                    // Same for the H sides: spacing 2b/(nH+1), stepping from corners 0 and 1 along
                    // the turned y axis.
                    h = 2 * b / (nH + 1);
                    UserToDevice(0, 0, out tx, out ty);
                    UserToDevice(h, 0, out tx2, out ty2);
                    h = tx2 - tx;
                    XH = -h * d;
                    YH = h * c;
                    tx = dest[0].x;
                    ty = dest[0].y;
                    tx2 = dest[1].x;
                    ty2 = dest[1].y;
                    for (i = 0; i < nH; i++)
                    {
                        tx += XH;
                        ty += YH;
                        tx2 += XH;
                        ty2 += YH;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, tx, ty, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, tx2, ty2, false);
                    }
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                // Outer hoop through the four corner bars.
                DrawColDensity(dest, (short)4, false);// 画柱角筋边框边的密度

                // Cell[3] is loaded here so that MyString holds this column's stirrup symbol for
                // the comparisons below.
                GBColumn.Cell[3].SizeToStates();
                // B: one two-point tie from the side through corner 0 to the side through corner
                // 1, at middle-bar row nH/2 + 1. nH 3 puts it at row 2, the middle bar.
                if (TGsGlobal.WStates.Parameter.MyString.str == "B")
                {
                    if (nH > 0)
                    {
                        coord[0].x = dest[0].x - h * d * (nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH / 2 + 1);
                        coord[1].x = dest[1].x - h * d * (nH / 2 + 1);
                        coord[1].y = dest[1].y + h * c * (nH / 2 + 1);

                        DrawColDensity(coord, (short)(-2), false);  // 画边筋边框边的密度
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "C")
                {
                    // C: an inner hoop between H rows nH/2 and nH − nH/2 + 1. nH 3 gives rows 1
                    // and 3 around the middle bar, and nH 4 gives rows 2 and 3.
                    if (nH > 1)
                    {
                        coord[0].x = dest[0].x - h * d * (nH - nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH - nH / 2 + 1);
                        coord[3].x = dest[1].x - h * d * (nH - nH / 2 + 1);
                        coord[3].y = dest[1].y + h * c * (nH - nH / 2 + 1);

                        coord[1].x = dest[0].x - h * d * (nH / 2);
                        coord[1].y = dest[0].y + h * c * (nH / 2);
                        coord[2].x = dest[1].x - h * d * (nH / 2);
                        coord[2].y = dest[1].y + h * c * (nH / 2);

                        DrawColDensity(coord, (short)4, false);  // 画B边箍筋，等效，角筋
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "D1")
                {
                    // D1: one hoop through B bar nB/2 + 1 and H row nH/2 + 1, passed to
                    // DrawColDensity with its last flag set.
                    if (nH > 0 && nB > 0)
                    {
                        coord[1].x = dest[0].x + w * c * (nB / 2 + 1);
                        coord[1].y = dest[0].y + w * d * (nB / 2 + 1);
                        coord[3].x = dest[3].x + w * c * (nB / 2 + 1);
                        coord[3].y = dest[3].y + w * d * (nB / 2 + 1);

                        coord[0].x = dest[0].x - h * d * (nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH / 2 + 1);
                        coord[2].x = dest[1].x - h * d * (nH / 2 + 1);
                        coord[2].y = dest[1].y + h * c * (nH / 2 + 1);

                        DrawColDensity(coord, (short)4, true);  // 画边筋边框边的密度
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "E")
                {
                    // E: the tie of pattern B plus an inner hoop between B bars nB/2 and nB − nB/2
                    // + 1 on both B sides.
                    if (nH > 0 && nB > 1)
                    {
                        coord[0].x = dest[0].x - h * d * (nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH / 2 + 1);
                        coord[1].x = dest[1].x - h * d * (nH / 2 + 1);
                        coord[1].y = dest[1].y + h * c * (nH / 2 + 1);

                        DrawColDensity(coord, (short)(-2), false);  // 画边筋边框边的密度

                        coord[1].x = dest[0].x + w * c * (nB / 2);
                        coord[1].y = dest[0].y + w * d * (nB / 2);
                        coord[2].x = dest[0].x + w * c * (nB - nB / 2 + 1);
                        coord[2].y = dest[0].y + w * d * (nB - nB / 2 + 1);

                        coord[0].x = dest[3].x + w * c * (nB / 2);
                        coord[0].y = dest[3].y + w * d * (nB / 2);
                        coord[3].x = dest[3].x + w * c * (nB - nB / 2 + 1);
                        coord[3].y = dest[3].y + w * d * (nB - nB / 2 + 1);

                        DrawColDensity(coord, (short)4, false);  // 画B边箍筋，等效，角筋
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "F")
                {
                    // F: inner hoops in both directions, built like C and like the hoop of E.
                    if (nH > 1 && nB > 1)
                    {
                        coord[0].x = dest[0].x - h * d * (nH - nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH - nH / 2 + 1);
                        coord[3].x = dest[1].x - h * d * (nH - nH / 2 + 1);
                        coord[3].y = dest[1].y + h * c * (nH - nH / 2 + 1);

                        coord[1].x = dest[0].x - h * d * (nH / 2);
                        coord[1].y = dest[0].y + h * c * (nH / 2);
                        coord[2].x = dest[1].x - h * d * (nH / 2);
                        coord[2].y = dest[1].y + h * c * (nH / 2);

                        DrawColDensity(coord, (short)4, false);  // 画边筋边框边的密度

                        coord[1].x = dest[0].x + w * c * (nB / 2);
                        coord[1].y = dest[0].y + w * d * (nB / 2);
                        coord[2].x = dest[0].x + w * c * (nB - nB / 2 + 1);
                        coord[2].y = dest[0].y + w * d * (nB - nB / 2 + 1);

                        coord[0].x = dest[3].x + w * c * (nB / 2);
                        coord[0].y = dest[3].y + w * d * (nB / 2);
                        coord[3].x = dest[3].x + w * c * (nB - nB / 2 + 1);
                        coord[3].y = dest[3].y + w * d * (nB - nB / 2 + 1);

                        DrawColDensity(coord, (short)4, false);  // 画B边箍筋，等效，角筋
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "G")
                {
                    // G: as F, plus an extra two-point tie at B bar nB/2 + 1.
                    if (nH > 1 && nB > 2)
                    {
                        coord[0].x = dest[0].x - h * d * (nH - nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH - nH / 2 + 1);
                        coord[3].x = dest[1].x - h * d * (nH - nH / 2 + 1);
                        coord[3].y = dest[1].y + h * c * (nH - nH / 2 + 1);

                        coord[1].x = dest[0].x - h * d * (nH / 2);
                        coord[1].y = dest[0].y + h * c * (nH / 2);
                        coord[2].x = dest[1].x - h * d * (nH / 2);
                        coord[2].y = dest[1].y + h * c * (nH / 2);

                        DrawColDensity(coord, (short)4, false);  // 画边筋边框边的密度

                        coord[1].x = dest[0].x + w * c * (nB / 2);
                        coord[1].y = dest[0].y + w * d * (nB / 2);
                        coord[2].x = dest[0].x + w * c * (nB - nB / 2 + 1);
                        coord[2].y = dest[0].y + w * d * (nB - nB / 2 + 1);

                        coord[0].x = dest[3].x + w * c * (nB / 2);
                        coord[0].y = dest[3].y + w * d * (nB / 2);
                        coord[3].x = dest[3].x + w * c * (nB - nB / 2 + 1);
                        coord[3].y = dest[3].y + w * d * (nB - nB / 2 + 1);

                        DrawColDensity(coord, (short)4, false);  // 画B边箍筋，等效，角筋
                        coord[0].x = dest[3].x + w * c * (nB / 2 + 1);
                        coord[0].y = dest[3].y + w * d * (nB / 2 + 1);
                        coord[1].x = dest[0].x + w * c * (nB / 2 + 1);
                        coord[1].y = dest[0].y + w * d * (nB / 2 + 1);

                        DrawColDensity(coord, (short)2, false);  // 画B边筋边框边的密度
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "H")
                {
                    // H: as G, plus a two-point tie at H row nH/2 + 1.
                    if (nH > 2 && nB > 2)
                    {
                        coord[0].x = dest[0].x - h * d * (nH - nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH - nH / 2 + 1);
                        coord[3].x = dest[1].x - h * d * (nH - nH / 2 + 1);
                        coord[3].y = dest[1].y + h * c * (nH - nH / 2 + 1);

                        coord[1].x = dest[0].x - h * d * (nH / 2);
                        coord[1].y = dest[0].y + h * c * (nH / 2);
                        coord[2].x = dest[1].x - h * d * (nH / 2);
                        coord[2].y = dest[1].y + h * c * (nH / 2);

                        DrawColDensity(coord, (short)4, false);  // 画边筋边框边的密度

                        coord[0].x = dest[0].x - h * d * (nH / 2 + 1);
                        coord[0].y = dest[0].y + h * c * (nH / 2 + 1);
                        coord[1].x = dest[1].x - h * d * (nH / 2 + 1);
                        coord[1].y = dest[1].y + h * c * (nH / 2 + 1);

                        DrawColDensity(coord, (short)2, false);  // 画边筋边框边的密度

                        coord[1].x = dest[0].x + w * c * (nB / 2);
                        coord[1].y = dest[0].y + w * d * (nB / 2);
                        coord[2].x = dest[0].x + w * c * (nB - nB / 2 + 1);
                        coord[2].y = dest[0].y + w * d * (nB - nB / 2 + 1);

                        coord[0].x = dest[3].x + w * c * (nB / 2);
                        coord[0].y = dest[3].y + w * d * (nB / 2);
                        coord[3].x = dest[3].x + w * c * (nB - nB / 2 + 1);
                        coord[3].y = dest[3].y + w * d * (nB - nB / 2 + 1);

                        DrawColDensity(coord, (short)4, false);  // 画B边箍筋，等效，角筋
                        coord[0].x = dest[3].x + w * c * (nB / 2 + 1);
                        coord[0].y = dest[3].y + w * d * (nB / 2 + 1);
                        coord[1].x = dest[0].x + w * c * (nB / 2 + 1);
                        coord[1].y = dest[0].y + w * d * (nB / 2 + 1);

                        DrawColDensity(coord, (short)2, false);  // 画B边筋边框边的密度
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "I")
                {
                    // I: the number of ties across each direction comes from Cell[19] for the H
                    // rows and from Cell[20] for the B bars, capped at the bar count; a missing
                    // count draws none. Tie k of K sits at row (n+1)(k+1)/(K+1), rounded with
                    // +0.49 in the first half and +0.51 in the second. Example: nH 4 and K 2 give
                    // 1.67 → 2 and 3.33 → 3.
                    if (nH >= 0 && nB >= 0)
                    {
                        short temp1;
                        short temp3;
                        float temp4;
                        if (nH > 0)
                        {
                            temp1 = nH;
                            if (GBColumn.Cell[19] != null && GBColumn.Cell[19].GetCellType() == 1)  // 数字
                            {
                                GBColumn.Cell[19].SizeToStates();
                                temp1 = TGsGlobal.WStates.Parameter.Integer.i;
                                if (temp1 > nH)
                                {
                                    temp1 = nH;
                                }
                            }
                            else
                            {
                                temp1 = 0;
                            }
                            if (temp1 > 0)
                            {
                                TCoord[] leftC = new TCoord[temp1];
                                TCoord[] rightC = new TCoord[temp1];
                                if (leftC != null && rightC != null)
                                {
                                    for (i = 0; i < temp1; i++)
                                    {
                                        temp4 = (nH + 1) * (i + 1) / (temp1 + 1.0f);
                                        if (i >= temp1 / 2)
                                        {
                                            temp3 = (short)(temp4 + 0.51f);
                                        }
                                        else
                                        {
                                            temp3 = (short)(temp4 + 0.49f);
                                        }
                                        rightC[i].x = dest[0].x - h * d * (temp3);
                                        rightC[i].y = dest[0].y + h * c * (temp3);
                                        leftC[i].x = dest[1].x - h * d * (temp3);
                                        leftC[i].y = dest[1].y + h * c * (temp3);
                                    }
                                    DrawColDensity(leftC, rightC, temp1);  // 画边筋边框边的密度
                                    rightC = null;
                                    leftC = null;
                                }
                            }
                        }
                        if (nB > 0)
                        {
                            temp1 = nB;
                            if (GBColumn.Cell[20] != null && GBColumn.Cell[20].GetCellType() == 1)  // 数字
                            {
                                GBColumn.Cell[20].SizeToStates();
                                temp1 = TGsGlobal.WStates.Parameter.Integer.i;
                                if (temp1 > nB)
                                {
                                    temp1 = nB;
                                }
                            }
                            else
                            {
                                temp1 = 0;
                            }
                            if (temp1 > 0)
                            {
                                TCoord[] rightC = new TCoord[temp1];
                                TCoord[] leftC = new TCoord[temp1];
                                if (rightC != null && leftC != null)
                                {
                                    for (i = 0; i < temp1; i++)
                                    {
                                        temp4 = (nB + 1) * (i + 1) / (temp1 + 1.0f);
                                        if (i >= temp1 / 2)
                                        {
                                            temp3 = (short)(temp4 + 0.51f);
                                        }
                                        else
                                        {
                                            temp3 = (short)(temp4 + 0.49f);
                                        }
                                        leftC[i].x = dest[3].x + w * c * (temp3);
                                        leftC[i].y = dest[3].y + w * d * (temp3);
                                        rightC[i].x = dest[0].x + w * c * (temp3);
                                        rightC[i].y = dest[0].y + w * d * (temp3);
                                    }
                                    DrawColDensity(rightC, leftC, temp1);  // 画边筋边框边的密度
                                    leftC = null;
                                    rightC = null;
                                }
                            }
                        }
                    }
                }
            }
            if (dm)
                this.angle = fa;
        }
        /// <summary>
        /// Draws the bars and ties of a round column. nsteel bars from Cell[8] sit evenly on a
        /// circle of radius R, the diameter less the cover, starting at 90°. A circular stirrup
        /// passes through bars nsteel/2 and nsteel/2 + 1 via DrawCircleDensity, and when the symbol
        /// contains K, cross hoops run through four bars each.
        /// </summary>
        public void ShowCircleDensity()
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            TCoord[] coord = new TCoord[4];
            float l;
            float a, b;
            float fR;
            float c, d;
            float db, R;  // 直径， 半径
            short i;

            if (GBColumn != null && GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2
                && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 1)   // 柱尺寸
            {
                // 计算柱各钢筋中心位置
                fR = (0.5f * TGsGlobal.WStates.ShowParameter.chColSteelWide +
                    TGsGlobal.WStates.ShowParameter.chColDensityWide +
                    TGsGlobal.WStates.ShowParameter.chColProtect) * (float)1e-5 *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/*um->dm==0.0001*0.1*/ / scaler;
                db = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide; /* um->m */
                GBColumn.Cell[4].SizeToStates();
                // R is half the diameter from Cell[4], scaled by 0.001, minus the cover fR.
                R = 0.001f * TGsGlobal.WStates.Parameter.Integer.i * 0.5f - fR;

                short nsteel;
                if (GBColumn.Cell[8] != null && GBColumn.Cell[8].GetCellType() == 8)   // 角筋
                {
                    GBColumn.Cell[8].SizeToStates();
                    nsteel = TGsGlobal.WStates.Parameter.Steel.number;
                    if (nsteel > 0)
                    {
                        const float center = 0;
                        float chi0 = center, chi1 = center, chj0 = center, chj1 = center;
                        // Angle step between bars; 8 bars give 45°, so bar i sits at 90° + 45°·i.
                        l = 2 * 3.1415925f / nsteel;

                        for (i = 0; i < nsteel; i++)
                        {
                            a = x0 + R * (float)System.Math.Cos(1.5707963f + i * l);
                            b = y0 + R * (float)System.Math.Sin((1.5707963f + i * l));
                            UserToDevice(a, b, out c, out d);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, c, d, false);
                            // For 8 bars these are bars 4 and 5, at 270° and 315°. Their device
                            // positions, the device radius and the device centre go to
                            // DrawCircleDensity.
                            if (i == nsteel / 2)
                            {
                                chi0 = c;
                                chj0 = d;
                            }
                            else if (i == nsteel / 2 + 1)
                            {
                                chi1 = c;
                                chj1 = d;
                            }
                        }
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        UserToDevice(0, 0, out a, out b);
                        UserToDevice(R, 0, out c, out d);
                        fR = (float)System.Math.Abs(c - a);
                        UserToDevice(x0, y0, out a, out b);
                        DrawCircleDensity(chi0, chj0, chi1, chj1, fR, a, b);

                        GBColumn.Cell[3].SizeToStates();
                        // K needs at least 4 bars and draws one hoop; KK with at least 8 bars
                        // draws two. A number in Cell[19] replaces that count.
                        if (TGsGlobal.WStates.Parameter.MyString.str.Contains("K") && nsteel >= 4)
                        {
                            short kmm = 1;
                            if (TGsGlobal.WStates.Parameter.MyString.str.Contains("KK") && nsteel >= 8)
                            {
                                kmm = 2;
                            }
                            if (GBColumn.Cell[19] != null && GBColumn.Cell[19].GetCellType() == 1)  // 数字
                            {
                                GBColumn.Cell[19].SizeToStates();
                                kmm = TGsGlobal.WStates.Parameter.Integer.i;
                            }
                            // Each hoop links the bars at k, n/2 − k, n/2 + k and n − k, shifted
                            // by i·n/8, where k is n/8 rounded. Example: 8 bars and i 0 give k 1,
                            // so bars 1, 3, 5 and 7, at 135°, 225°, 315° and 45°, form a square.
                            for (i = 0; i < kmm; i++)
                            {
                                // 左边第一行
                                a = x0 + R * (float)System.Math.Cos(1.5707963f +
                                    ((short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                b = y0 + R * (float)System.Math.Sin(1.5707963f +
                                    ((short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                UserToDevice(a, b, out c, out d);
                                coord[0].x = c;
                                coord[0].y = d;
                                a = x0 + R * (float)System.Math.Cos(1.5707963f +
                                    (nsteel / 2 - (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                b = y0 + R * (float)System.Math.Sin(1.5707963f +
                                    (nsteel / 2 - (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                UserToDevice(a, b, out c, out d);
                                coord[1].x = c;
                                coord[1].y = d;
                                // 右边第一行
                                a = x0 + R * (float)System.Math.Cos(1.5707963f +
                                    (nsteel / 2 + (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                b = y0 + R * (float)System.Math.Sin(1.5707963f +
                                    (nsteel / 2 + (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                UserToDevice(a, b, out c, out d);
                                coord[2].x = c;
                                coord[2].y = d;
                                a = x0 + R * (float)System.Math.Cos(1.5707963f +
                                    (nsteel - (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                b = y0 + R * (float)System.Math.Sin(1.5707963f +
                                    (nsteel - (short)(nsteel / 8.0f + 0.5f) + i * nsteel / 8.0f) * l);
                                UserToDevice(a, b, out c, out d);
                                coord[3].x = c;
                                coord[3].y = d;
                                DrawColDensity(coord, (short)4, false);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Draws the bars and ties of a six-corner (L-shaped) column. Cell[4] gives one leg (width
        /// fW, length fH) and Cell[5] the other (fW0, fH0), both less twice the cover. Eight bar
        /// positions are placed, and extra bars come from Cell[8], Cell[9] and Cell[12]. Two hoops
        /// enclose the legs, and rows from Cell[10] and Cell[11] add ties across each leg.
        /// </summary>
        public void ShowLDensity()
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            TCoord[] coord = new TCoord[8];
            TCoord[] LCoord = new TCoord[8];
            TCoord[] dest = new TCoord[4];
            float a, b;
            float fW, fH, fW0, fH0;
            float fR, x, y;
            float xx, yy;
            float c, d;     // 角度余弦、正弦
            float db, R;  // 直径， 半径
            short i;
            float w;
            float angle;
            float h1, h0;
            if (GBColumn != null && GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2
                && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7
                && GBColumn.Cell[5] != null && GBColumn.Cell[5].GetCellType() == 7)   // 柱尺寸
            {
                // 计算柱各钢筋中心位置
                fR = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide +
                    TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                    TGsGlobal.WStates.ShowParameter.chWallProtect) * (float)1e-5 *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/*um->dm==0.0001*0.1*/ / scaler;
                // R is a fixed length taken off a leg's length when row ties are spaced. w is the
                // offset of a second bar row, 0.001·proportion.
                R = 0.001f;
                w = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                db = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide; /* um->m */
                GBColumn.Cell[4].SizeToStates();
                fW = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;
                GBColumn.Cell[5].SizeToStates();
                fW0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;

                // Local frame: one leg runs along +x from −fW0/2 to fH − fW0/2 with thickness fW,
                // the other along +y from −fW/2 to fH0 − fW/2 with thickness fW0. Points 0, 1, 4
                // and 7 bound the shared corner square, 2 and 3 end the x leg, and 5 and 6 end the
                // y leg.
                coord[0].x = -fW0 * 0.5f;
                coord[0].y = -fW * 0.5f;
                coord[1].x = fW0 * 0.5f;
                coord[1].y = -fW * 0.5f;
                coord[2].x = fH - fW0 * 0.5f;
                coord[2].y = -fW * 0.5f;
                coord[3].x = fH - fW0 * 0.5f;
                coord[3].y = fW * 0.5f;
                coord[4].x = fW0 * 0.5f;
                coord[4].y = fW * 0.5f;
                coord[5].x = fW0 * 0.5f;
                coord[5].y = fH0 - fW * 0.5f;
                coord[6].x = -fW0 * 0.5f;
                coord[6].y = fH0 - fW * 0.5f;
                coord[7].x = -fW0 * 0.5f;
                coord[7].y = fW * 0.5f;

                if ((angle = this.angle - 90) < 0)
                    angle += 360;          // -90 - 270
                angle = (float)(angle * 3.1415925f / 180);
                c = (float)System.Math.Cos(angle);
                d = (float)System.Math.Sin(angle);
                for (i = 0; i < 8; i++)
                {
                    LCoord[i].x = coord[i].x * c - coord[i].y * d + x0;
                    LCoord[i].y = coord[i].x * d + coord[i].y * c + y0;
                    UserToDevice(LCoord[i].x, LCoord[i].y, out a, out b);
                    LCoord[i].x = a;
                    LCoord[i].y = b;
                }
                for (i = 0; i < 8; i++)     // 画8  角筋
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, LCoord[i].x, LCoord[i].y, false);
                }
                // Cell[8] belongs to the end of the x leg. Three bars add one between points 2 and
                // 3; two rows (type 16) add a second pair set back by w along the leg, plus a
                // middle bar in either row that has three.
                if (GBColumn.Cell[8] != null)
                {
                    if (GBColumn.Cell[8].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[2].x + LCoord[3].x),
                                    0.5f * (LCoord[2].y + LCoord[3].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[8].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[2].x - w * c;
                        coord[2].y = LCoord[2].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[3].x - w * c;
                        coord[3].y = LCoord[3].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[2].x + LCoord[3].x),
                                    0.5f * (LCoord[2].y + LCoord[3].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                    }
                }
                // Cell[9] does the same at the end of the y leg, between points 5 and 6, with the
                // second row set back along that leg.
                if (GBColumn.Cell[9] != null)
                {
                    if (GBColumn.Cell[9].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[5].x + LCoord[6].x),
                                    0.5f * (LCoord[5].y + LCoord[6].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[9].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[5].x + w * d;
                        coord[2].y = LCoord[5].y - w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[6].x + w * d;
                        coord[3].y = LCoord[6].y - w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[5].x + LCoord[6].x),
                                    0.5f * (LCoord[5].y + LCoord[6].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                    }
                }
                // Cell[12] with 6 or more bars adds bars at the middles of sides 0–7 and 0–1 of
                // the corner square, and with 8 or more also at the middles of 4–7 and 4–1.
                if (GBColumn.Cell[12] != null)
                {
                    if (GBColumn.Cell[12].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[12].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number >= 6)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[0].x + LCoord[7].x),
                                    0.5f * (LCoord[0].y + LCoord[7].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[0].x + LCoord[1].x),
                                    0.5f * (LCoord[0].y + LCoord[1].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.Steel.number >= 8)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[4].x + LCoord[7].x),
                                    0.5f * (LCoord[4].y + LCoord[7].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[4].x + LCoord[1].x),
                                    0.5f * (LCoord[4].y + LCoord[1].y), false);
                            }
                        }
                    }
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                // Two hoops: points 5, 6, 0, 1 enclose the whole y leg, and 3, 7, 0, 2 the whole x
                // leg.
                dest[0].x = LCoord[5].x;
                dest[0].y = LCoord[5].y;
                dest[1].x = LCoord[6].x;
                dest[1].y = LCoord[6].y;
                dest[2].x = LCoord[0].x;
                dest[2].y = LCoord[0].y;
                dest[3].x = LCoord[1].x;
                dest[3].y = LCoord[1].y;
                DrawColDensity(dest, (short)4, false);// 画柱角筋边框边的密度
                dest[0].x = LCoord[3].x;
                dest[0].y = LCoord[3].y;
                dest[1].x = LCoord[7].x;
                dest[1].y = LCoord[7].y;
                dest[2].x = LCoord[0].x;
                dest[2].y = LCoord[0].y;
                dest[3].x = LCoord[2].x;
                dest[3].y = LCoord[2].y;
                DrawColDensity(dest, (short)4, false);// 画柱角筋边框边的密度
                sbyte ntemp;
                
                // Row bars (type 19) in Cell[10]: ntemp pairs on both faces of the x leg, centred
                // on the middle of its free part and spaced (length − 2R)/(ntemp + 1) along it;
                // each pair gets a two-point tie.
                if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[10].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;


                    x = 0.5f * (LCoord[3].x + LCoord[4].x);
                    y = 0.5f * (LCoord[3].y + LCoord[4].y);
                    xx = 0.5f * (LCoord[1].x + LCoord[2].x);
                    yy = 0.5f * (LCoord[1].y + LCoord[2].y);

                    w = ((float)System.Math.Sqrt((LCoord[3].x - LCoord[4].x) * (LCoord[3].x - LCoord[4].x) +
                        (LCoord[3].y - LCoord[4].y) * (LCoord[3].y - LCoord[4].y)) - 2 * R) / (ntemp + 1);

                    h1 = w * c;
                    h0 = w * d;
                    // The start moves back by (ntemp − 1)/2 steps, so ntemp 3 places rows at −1, 0
                    // and +1 steps, and ntemp 2 at −0.5 and +0.5.
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        // The layer switches for each row, so bars go to the longitudinal-bar
                        // layer and ties to the stirrup layer.
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
                // Cell[11] does the same on the y leg, stepping along the turned y axis.
                if (GBColumn.Cell[11] != null && GBColumn.Cell[11].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[11].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;

                    x = 0.5f * (LCoord[6].x + LCoord[7].x);
                    y = 0.5f * (LCoord[6].y + LCoord[7].y);
                    xx = 0.5f * (LCoord[4].x + LCoord[5].x);
                    yy = 0.5f * (LCoord[4].y + LCoord[5].y);

                    w = ((float)System.Math.Sqrt((LCoord[5].x - LCoord[4].x) * (LCoord[5].x - LCoord[4].x) +
                        (LCoord[5].y - LCoord[4].y) * (LCoord[5].y - LCoord[4].y)) - 2 * R) / (ntemp + 1);

                    h1 = -w * d;
                    h0 = w * c;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the bars and ties of an eight-corner (T-shaped) column: a stem from Cell[4] and a
        /// flange from Cell[5], ten bar positions, extra bars from Cell[8], Cell[9] and Cell[12],
        /// two hoops, and row ties from Cell[10] and Cell[11].
        /// </summary>
        public void ShowTDensity()
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            TCoord[] coord = new TCoord[10];
            TCoord[] LCoord = new TCoord[10];
            TCoord[] dest = new TCoord[4];
            float a, b;
            float fW, fH, fW0, fH0;
            float fR, x, y;
            float xx, yy;
            float c, d;     // 角度余弦、正弦
            float db, R;  // 直径， 半径
            short i;
            float w;
            float angle;
            float h1, h0;
            sbyte ntemp;
            if (GBColumn != null && GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2
                && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7
                && GBColumn.Cell[5] != null && GBColumn.Cell[5].GetCellType() == 7)   // 柱尺寸
            {
                // 计算柱各钢筋中心位置
                fR = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide +
                    TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                    TGsGlobal.WStates.ShowParameter.chWallProtect) * (float)1e-5 *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/*um->dm==0.0001*0.1*/ / scaler;
                R = 0.001f;
                w = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                db = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide; /* um->m */
                GBColumn.Cell[4].SizeToStates();
                fW = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;
                GBColumn.Cell[5].SizeToStates();
                fW0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;

                // Local frame: the stem of width fW runs along −y and ends at points 1 and 2. The
                // flange of thickness fW0 runs along x from −fH0/2 to fH0/2, with its ends at 8–9
                // and 4–5. Points 0, 3, 6 and 7 mark where the stem meets the flange.
                coord[0].x = -fW * 0.5f;
                coord[0].y = -fW0 * 0.5f;
                coord[1].x = -fW * 0.5f;
                coord[1].y = -(fH - fW0 * 0.5f);
                coord[2].x = fW * 0.5f;
                coord[2].y = -(fH - fW0 * 0.5f);
                coord[3].x = fW * 0.5f;
                coord[3].y = -fW0 * 0.5f;
                coord[4].x = fH0 * 0.5f;
                coord[4].y = -fW0 * 0.5f;
                coord[5].x = fH0 * 0.5f;
                coord[5].y = fW0 * 0.5f;
                coord[6].x = fW * 0.5f;
                coord[6].y = fW0 * 0.5f;
                coord[7].x = -fW * 0.5f;
                coord[7].y = fW0 * 0.5f;
                coord[8].x = -fH0 * 0.5f;
                coord[8].y = fW0 * 0.5f;
                coord[9].x = -fH0 * 0.5f;
                coord[9].y = -fW0 * 0.5f;

                if ((angle = this.angle - 90) < 0)
                    angle += 360;          // -90 - 270
                angle = (float)(angle * 3.1415925f / 180);
                c = (float)System.Math.Cos(angle);
                d = (float)System.Math.Sin(angle);
                for (i = 0; i < 10; i++)
                {
                    LCoord[i].x = coord[i].x * c - coord[i].y * d + x0;
                    LCoord[i].y = coord[i].x * d + coord[i].y * c + y0;
                    UserToDevice(LCoord[i].x, LCoord[i].y, out a, out b);
                    LCoord[i].x = a;
                    LCoord[i].y = b;
                }
                for (i = 0; i < 10; i++)     // 画10  角筋
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, LCoord[i].x, LCoord[i].y, false);
                }
                // Cell[8] belongs to the stem end (1–2); its second row is set back by w along the
                // stem.
                if (GBColumn.Cell[8] != null)
                {
                    if (GBColumn.Cell[8].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[1].x + LCoord[2].x),
                                    0.5f * (LCoord[1].y + LCoord[2].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[8].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[1].x - w * d;
                        coord[2].y = LCoord[1].y + w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[2].x - w * d;
                        coord[3].y = LCoord[2].y + w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[1].x + LCoord[2].x),
                                    0.5f * (LCoord[1].y + LCoord[2].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                    }
                }
                // Cell[9] belongs to both flange ends, 8–9 and 4–5. Each end gets its own middle
                // bar or second row, set back toward the centre.
                if (GBColumn.Cell[9] != null)
                {
                    if (GBColumn.Cell[9].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[8].x + LCoord[9].x),
                                    0.5f * (LCoord[8].y + LCoord[9].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[4].x + LCoord[5].x),
                                    0.5f * (LCoord[4].y + LCoord[5].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[9].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[8].x + w * c;
                        coord[2].y = LCoord[8].y + w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[9].x + w * c;
                        coord[3].y = LCoord[9].y + w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[8].x + LCoord[9].x),
                                    0.5f * (LCoord[8].y + LCoord[9].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                        coord[4].x = LCoord[4].x - w * c;
                        coord[4].y = LCoord[4].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[4].x, coord[4].y, false);
                        coord[5].x = LCoord[5].x - w * c;
                        coord[5].y = LCoord[5].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[5].x, coord[5].y, false);
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[5].x + LCoord[4].x),
                                    0.5f * (LCoord[5].y + LCoord[4].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[4].x + coord[5].x), 0.5f * (coord[4].y + coord[5].y), false);
                            }
                        }
                    }
                }
                // Cell[12] adds one bar at the middle of 6–7, over the stem, when a type 5 cell
                // has three bars in its first group or a bar string has five.
                if (GBColumn.Cell[12] != null)
                {
                    if (GBColumn.Cell[12].GetCellType() == 5)   // 单肢钢筋字串
                    {
                        GBColumn.Cell[12].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.PlusSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[6].x + LCoord[7].x),
                                    0.5f * (LCoord[6].y + LCoord[7].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[12].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[12].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 5)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[6].x + LCoord[7].x),
                                    0.5f * (LCoord[6].y + LCoord[7].y), false);
                            }
                        }
                    }
                }
                // Hoops: points 1, 2, 6, 7 enclose the stem, and 8, 9, 4, 5 the whole flange.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                // 画柱边筋边框边的密度
                dest[0].x = LCoord[1].x;
                dest[0].y = LCoord[1].y;
                dest[1].x = LCoord[2].x;
                dest[1].y = LCoord[2].y;
                dest[2].x = LCoord[6].x;
                dest[2].y = LCoord[6].y;
                dest[3].x = LCoord[7].x;
                dest[3].y = LCoord[7].y;
                DrawColDensity(dest, (short)4, false);
                dest[0].x = LCoord[8].x;
                dest[0].y = LCoord[8].y;
                dest[1].x = LCoord[9].x;
                dest[1].y = LCoord[9].y;
                dest[2].x = LCoord[4].x;
                dest[2].y = LCoord[4].y;
                dest[3].x = LCoord[5].x;
                dest[3].y = LCoord[5].y;
                DrawColDensity(dest, (short)4, false);
                // Cell[10] rows tie the stem's two faces, centred on its free part. Cell[11] rows
                // tie both flange wings, the right wing 3–4 with 6–5 and the left wing 7–8 with
                // 9–0, each with its own spacing.
                if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[10].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;


                    x = 0.5f * (LCoord[0].x + LCoord[1].x);
                    y = 0.5f * (LCoord[0].y + LCoord[1].y);
                    xx = 0.5f * (LCoord[3].x + LCoord[2].x);
                    yy = 0.5f * (LCoord[3].y + LCoord[2].y);

                    w = ((float)System.Math.Sqrt((LCoord[0].x - LCoord[1].x) * (LCoord[0].x - LCoord[1].x) +
                        (LCoord[0].y - LCoord[1].y) * (LCoord[0].y - LCoord[1].y)) - 2 * R) / (ntemp + 1);

                    h1 = -w * d;
                    h0 = w * c;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
                if (GBColumn.Cell[11] != null && GBColumn.Cell[11].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[11].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;

                    x = 0.5f * (LCoord[3].x + LCoord[4].x);
                    y = 0.5f * (LCoord[3].y + LCoord[4].y);
                    xx = 0.5f * (LCoord[6].x + LCoord[5].x);
                    yy = 0.5f * (LCoord[6].y + LCoord[5].y);

                    w = ((float)System.Math.Sqrt((LCoord[3].x - LCoord[4].x) * (LCoord[3].x - LCoord[4].x) +
                        (LCoord[3].y - LCoord[4].y) * (LCoord[3].y - LCoord[4].y)) - 2 * R) / (ntemp + 1);

                    h1 = w * c;
                    h0 = w * d;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }

                    x = 0.5f * (LCoord[7].x + LCoord[8].x);
                    y = 0.5f * (LCoord[7].y + LCoord[8].y);
                    xx = 0.5f * (LCoord[9].x + LCoord[0].x);
                    yy = 0.5f * (LCoord[9].y + LCoord[0].y);

                    w = ((float)System.Math.Sqrt((LCoord[7].x - LCoord[8].x) * (LCoord[7].x - LCoord[8].x) +
                        (LCoord[7].y - LCoord[8].y) * (LCoord[7].y - LCoord[8].y)) - 2 * R) / (ntemp + 1);

                    h1 = w * c;
                    h0 = w * d;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the bars and ties of a twelve-corner (cross-shaped) column. Cell[4] gives the arm
        /// along y (width fW, length fH) and Cell[5] the arm along x (thickness fW0, length fH0).
        /// Twelve bar positions are placed, extra end bars come from Cell[8] and Cell[9], two hoops
        /// enclose the arms, and row ties come from Cell[10] and Cell[11].
        /// </summary>
        public void ShowXDensity()
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            TCoord[] coord = new TCoord[12];
            TCoord[] LCoord = new TCoord[12];
            TCoord[] dest = new TCoord[4];
            float a, b;
            float fW, fH, fW0, fH0;
            float fR, x, y;
            float xx, yy;
            float c, d;     // 角度余弦、正弦
            float db, R;  // 直径， 半径
            short i;
            float w;
            float angle;
            float h1, h0;
            sbyte ntemp;
            if (GBColumn != null && GBColumn.Cell[3] != null && GBColumn.Cell[3].GetCellType() == 2
                && GBColumn.Cell[4] != null && GBColumn.Cell[4].GetCellType() == 7
                && GBColumn.Cell[5] != null && GBColumn.Cell[5].GetCellType() == 7) // 柱尺寸
            {
                // 计算柱各钢筋中心位置
                fR = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide +
                    TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                    TGsGlobal.WStates.ShowParameter.chWallProtect) * (float)1e-5 *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/*um->dm==0.0001*0.1*/ / scaler;
                R = 0.001f;
                w = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                db = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide; /* um->m */
                GBColumn.Cell[4].SizeToStates();
                fW = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;
                GBColumn.Cell[5].SizeToStates();
                fW0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2 * fR;
                fH0 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * fR;
                // Points 1–2 and 7–8 end the y arm, 10–11 and 4–5 end the x arm, and 0, 3, 6 and 9
                // are the inner corners where the arms meet.
                coord[0].x = -fW * 0.5f;
                coord[0].y = -fW0 * 0.5f;
                coord[1].x = -fW * 0.5f;
                coord[1].y = -fH * 0.5f;

                coord[2].x = fW * 0.5f;
                coord[2].y = -fH * 0.5f;
                coord[3].x = fW * 0.5f;
                coord[3].y = -fW0 * 0.5f;
                coord[4].x = fH0 * 0.5f;
                coord[4].y = -fW0 * 0.5f;
                coord[5].x = fH0 * 0.5f;
                coord[5].y = fW0 * 0.5f;
                coord[6].x = fW * 0.5f;
                coord[6].y = fW0 * 0.5f;
                coord[7].x = fW * 0.5f;
                coord[7].y = fH * 0.5f;
                coord[8].x = -fW * 0.5f;
                coord[8].y = fH * 0.5f;
                coord[9].x = -fW * 0.5f;
                coord[9].y = fW0 * 0.5f;
                coord[10].x = -fH0 * 0.5f;
                coord[10].y = fW0 * 0.5f;
                coord[11].x = -fH0 * 0.5f;
                coord[11].y = -fW0 * 0.5f;
                if ((angle = this.angle - 90) < 0)
                    angle += 360;          // -90 - 270
                angle = (float)(angle * 3.1415925f / 180);
                c = (float)System.Math.Cos(angle);
                d = (float)System.Math.Sin(angle);
                for (i = 0; i < 12; i++)
                {
                    LCoord[i].x = coord[i].x * c - coord[i].y * d + x0;
                    LCoord[i].y = coord[i].x * d + coord[i].y * c + y0;
                    UserToDevice(LCoord[i].x, LCoord[i].y, out a, out b);
                    LCoord[i].x = a;
                    LCoord[i].y = b;
                }
                for (i = 0; i < 12; i++)     // 画12  角筋
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, LCoord[i].x, LCoord[i].y, false);
                }
                // Cell[8] serves both ends of the y arm and Cell[9] both ends of the x arm. Three
                // bars add a middle bar at each end; two rows add a set-back second row at each
                // end.
                if (GBColumn.Cell[8] != null)
                {
                    if (GBColumn.Cell[8].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[1].x + LCoord[2].x),
                                    0.5f * (LCoord[1].y + LCoord[2].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[7].x + LCoord[8].x),
                                    0.5f * (LCoord[7].y + LCoord[8].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[8].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[1].x - w * d;
                        coord[2].y = LCoord[1].y + w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[2].x - w * d;
                        coord[3].y = LCoord[2].y + w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[8].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[1].x + LCoord[2].x),
                                    0.5f * (LCoord[1].y + LCoord[2].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                        coord[4].x = LCoord[7].x + w * d;
                        coord[4].y = LCoord[7].y - w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[4].x, coord[4].y, false);
                        coord[5].x = LCoord[8].x + w * d;
                        coord[5].y = LCoord[8].y - w * c;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[5].x, coord[5].y, false);
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[7].x + LCoord[8].x),
                                    0.5f * (LCoord[7].y + LCoord[8].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[4].x + coord[5].x), 0.5f * (coord[4].y + coord[5].y), false);
                            }
                        }
                    }
                }
                if (GBColumn.Cell[9] != null)
                {
                    if (GBColumn.Cell[9].GetCellType() == 8)   // 钢筋字串
                    {
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[10].x + LCoord[11].x),
                                    0.5f * (LCoord[10].y + LCoord[11].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[4].x + LCoord[5].x),
                                    0.5f * (LCoord[4].y + LCoord[5].y), false);
                            }
                        }
                    }
                    if (GBColumn.Cell[9].GetCellType() == 16)   // 两排钢筋
                    {
                        coord[2].x = LCoord[10].x + w * c;
                        coord[2].y = LCoord[10].y + w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[2].x, coord[2].y, false);
                        coord[3].x = LCoord[11].x + w * c;
                        coord[3].y = LCoord[11].y + w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[3].x, coord[3].y, false);
                        GBColumn.Cell[9].SizeToStates();
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[10].x + LCoord[11].x),
                                    0.5f * (LCoord[10].y + LCoord[11].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[2].x + coord[3].x), 0.5f * (coord[2].y + coord[3].y), false);
                            }
                        }
                        coord[4].x = LCoord[4].x - w * c;
                        coord[4].y = LCoord[4].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[4].x, coord[4].y, false);
                        coord[5].x = LCoord[5].x - w * c;
                        coord[5].y = LCoord[5].y - w * d;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, coord[5].x, coord[5].y, false);
                        {
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (LCoord[5].x + LCoord[4].x),
                                    0.5f * (LCoord[5].y + LCoord[4].y), false);
                            }
                            if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db,
                                    0.5f * (coord[4].x + coord[5].x), 0.5f * (coord[4].y + coord[5].y), false);
                            }
                        }
                    }
                }
                // Hoops: points 1, 2, 7, 8 enclose the y arm, and 10, 11, 4, 5 the x arm.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                // 画柱边筋边框边的密度
                dest[0].x = LCoord[1].x;
                dest[0].y = LCoord[1].y;
                dest[1].x = LCoord[2].x;
                dest[1].y = LCoord[2].y;
                dest[2].x = LCoord[7].x;
                dest[2].y = LCoord[7].y;
                dest[3].x = LCoord[8].x;
                dest[3].y = LCoord[8].y;
                DrawColDensity(dest, (short)4, false);
                dest[0].x = LCoord[10].x;
                dest[0].y = LCoord[10].y;
                dest[1].x = LCoord[11].x;
                dest[1].y = LCoord[11].y;
                dest[2].x = LCoord[4].x;
                dest[2].y = LCoord[4].y;
                dest[3].x = LCoord[5].x;
                dest[3].y = LCoord[5].y;
                DrawColDensity(dest, (short)4, false);
                // Cell[10] ties the lower and upper parts of the y arm, and Cell[11] the right and
                // left parts of the x arm, each part centred on its own free length with its own
                // spacing.
                if (GBColumn.Cell[10] != null && GBColumn.Cell[10].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[10].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;


                    x = 0.5f * (LCoord[0].x + LCoord[1].x);
                    y = 0.5f * (LCoord[0].y + LCoord[1].y);
                    xx = 0.5f * (LCoord[3].x + LCoord[2].x);
                    yy = 0.5f * (LCoord[3].y + LCoord[2].y);

                    w = ((float)System.Math.Sqrt((LCoord[0].x - LCoord[1].x) * (LCoord[0].x - LCoord[1].x) +
                        (LCoord[0].y - LCoord[1].y) * (LCoord[0].y - LCoord[1].y)) - 2 * R) / (ntemp + 1);

                    h1 = -w * d;
                    h0 = w * c;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                    x = 0.5f * (LCoord[6].x + LCoord[7].x);
                    y = 0.5f * (LCoord[6].y + LCoord[7].y);
                    xx = 0.5f * (LCoord[8].x + LCoord[9].x);
                    yy = 0.5f * (LCoord[8].y + LCoord[9].y);

                    w = ((float)System.Math.Sqrt((LCoord[6].x - LCoord[7].x) * (LCoord[6].x - LCoord[7].x) +
                        (LCoord[6].y - LCoord[7].y) * (LCoord[6].y - LCoord[7].y)) - 2 * R) / (ntemp + 1);

                    h1 = -w * d;
                    h0 = w * c;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
                if (GBColumn.Cell[11] != null && GBColumn.Cell[11].GetCellType() == 19)   // 排钢筋
                {
                    GBColumn.Cell[11].SizeToStates();
                    ntemp = TGsGlobal.WStates.Parameter.RowSteel.row;

                    x = 0.5f * (LCoord[3].x + LCoord[4].x);
                    y = 0.5f * (LCoord[3].y + LCoord[4].y);
                    xx = 0.5f * (LCoord[6].x + LCoord[5].x);
                    yy = 0.5f * (LCoord[6].y + LCoord[5].y);

                    w = ((float)System.Math.Sqrt((LCoord[3].x - LCoord[4].x) * (LCoord[3].x - LCoord[4].x) +
                        (LCoord[3].y - LCoord[4].y) * (LCoord[3].y - LCoord[4].y)) - 2 * R) / (ntemp + 1);

                    h1 = w * c;
                    h0 = w * d;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }

                    x = 0.5f * (LCoord[9].x + LCoord[10].x);
                    y = 0.5f * (LCoord[9].y + LCoord[10].y);
                    xx = 0.5f * (LCoord[11].x + LCoord[0].x);
                    yy = 0.5f * (LCoord[11].y + LCoord[0].y);

                    w = ((float)System.Math.Sqrt((LCoord[9].x - LCoord[10].x) * (LCoord[9].x - LCoord[10].x) +
                        (LCoord[9].y - LCoord[10].y) * (LCoord[9].y - LCoord[10].y)) - 2 * R) / (ntemp + 1);

                    h1 = w * c;
                    h0 = w * d;
                    x -= (ntemp - 1) / 2f * h1;
                    y -= (ntemp - 1) / 2f * h0;
                    xx -= (ntemp - 1) / 2f * h1;
                    yy -= (ntemp - 1) / 2f * h0;

                    
                    for (i = 0; i < ntemp; i++)     // 绘钢筋
                    {
                        dest[0].x = x;
                        dest[0].y = y;

                        dest[1].x = xx;
                        dest[1].y = yy;

                        x += h1;
                        y += h0;
                        xx += h1;
                        yy += h0;

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[0].x, dest[0].y, false);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, db, dest[1].x, dest[1].y, false);

                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                        DrawColDensity(dest, (short)(-2), false);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the filled outline of the column in the wall colour, between SetReactorInform(51)
        /// and DelReactorInform. Polygons with more than two corners are drawn according to shape
        /// type; otherwise round types draw circles whose radius is converted to a device length.
        /// </summary>
        public void ShowHollowCol(int iLineWide)
        {
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetReactorInform(51);   // 墙柱填充信号51
            short NP = numcornerpoint;
            float a, b, c, d, e, f;
            if (NP > 2)
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, iLineWide, TGsGlobal.WStates.GraphColor.ColWall);    // 墙柱颜色
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetBrush(TGsGlobal.WStates.GraphColor.ColWall);   // 墙柱颜色
                // Types 13 to 16 take the last four corners as a rectangle and leave them out of
                // the polygon drawn next.
                if (m_pSize.type == 13 || m_pSize.type == 14 || m_pSize.type == 15 || m_pSize.type == 16)  // 画底部
                {
                    TCoord[] dest = new TCoord[4];
                    for (short i = 0; i < 4; i++)
                    {
                        UserToDevice(cornerpoint[NP - 4 + i].x, cornerpoint[NP - 4 + i].y, out dest[i].x, out dest[i].y);
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(dest, 4);	//	画矩形 
                    NP -= 4;
                }
                // Type 9 draws two eight-point polygons, from corners 0–7 and 8–15. Types 7 and 14
                // draw two six-point polygons built from corners 0, 1, 2, 6, 5, 4 and 0, 4, 7, 6,
                // 2, 3.
                if (m_pSize.type == 7 || m_pSize.type == 14 || m_pSize.type == 9)   // 画Z 形
                {
                    TCoord[] LCoord = new TCoord[10];
                    TCoord[] dest = new TCoord[10];
                    if (m_pSize.type == 9)   // 正交Z字
                    {
                        for (short i = 0; i < 8; i++)
                        {
                            UserToDevice(cornerpoint[i].x, cornerpoint[i].y, out dest[i].x, out dest[i].y);
                            UserToDevice(cornerpoint[i + 8].x, cornerpoint[i + 8].y, out LCoord[i].x, out LCoord[i].y);
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(dest, 8);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(LCoord, 8);
                    }
                    else /* 斜交Z字 */
                    {
                        LCoord[0].x = cornerpoint[0].x;
                        LCoord[0].y = cornerpoint[0].y;
                        LCoord[1].x = cornerpoint[4].x;
                        LCoord[1].y = cornerpoint[4].y;
                        LCoord[2].x = cornerpoint[7].x;
                        LCoord[2].y = cornerpoint[7].y;
                        LCoord[3].x = cornerpoint[6].x;
                        LCoord[3].y = cornerpoint[6].y;
                        LCoord[4].x = cornerpoint[2].x;
                        LCoord[4].y = cornerpoint[2].y;
                        LCoord[5].x = cornerpoint[3].x;
                        LCoord[5].y = cornerpoint[3].y;
                        dest[0].x = cornerpoint[0].x;
                        dest[0].y = cornerpoint[0].y;
                        dest[1].x = cornerpoint[1].x;
                        dest[1].y = cornerpoint[1].y;
                        dest[2].x = cornerpoint[2].x;
                        dest[2].y = cornerpoint[2].y;
                        dest[3].x = cornerpoint[6].x;
                        dest[3].y = cornerpoint[6].y;
                        dest[4].x = cornerpoint[5].x;
                        dest[4].y = cornerpoint[5].y;
                        dest[5].x = LCoord[1].x;
                        dest[5].y = LCoord[1].y;
                        for (short i = 0; i < 6; i++)
                        {
                            UserToDevice(dest[i].x, dest[i].y, out c, out d);
                            dest[i].x = c;
                            dest[i].y = d;
                            UserToDevice(LCoord[i].x, LCoord[i].y, out c, out d);
                            LCoord[i].x = c;
                            LCoord[i].y = d;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(dest, 6);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(LCoord, 6);
                    }
                }
                else /* 任意多顶点墙 */
                {
                    // Other shapes draw the remaining corners as one polygon; the buffer holds up
                    // to 100 points.
                    TCoord[] dest = new TCoord[100];
                    for (short i = 0; i < NP; i++)
                    {
                        UserToDevice(cornerpoint[i].x, cornerpoint[i].y, out dest[i].x, out dest[i].y);
                     }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(dest, NP);	//	画任意多边形 
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelBrush();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                // Type 16 also draws a circle of radius |½·|T| − F| around the centre, with pen
                // style 3.
                if (m_pSize.type == 16)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 3, TGsGlobal.WStates.GraphColor.ColWall);    // 墙柱颜色
                    // The radius becomes a device length by converting it and the origin and
                    // taking the x difference, and the centre is converted separately.
                    UserToDevice(0, 0, out c, out d);
                    UserToDevice((float)System.Math.Abs(0.5f * (float)System.Math.Abs(m_pSize.T) - m_pSize.F), 0,
                        out a, out b);
                    UserToDevice(x0, y0, out e, out f);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)System.Math.Abs(a - c), e, f);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                }
            }
            else if (m_pSize.type == 3 || m_pSize.type == 0 || m_pSize.type == 12)   // 实圆
            {
                // Types 3 and 12 use half of B as the radius. Type 0 treats B as an area and uses
                // the radius of the circle with that area, sqrt(|B|/π), so 0.1257 gives about 0.2.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, iLineWide, TGsGlobal.WStates.GraphColor.ColWall);    // 墙柱颜色
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetBrush(TGsGlobal.WStates.GraphColor.ColWall);   // 墙柱颜色
                if (m_pSize.type != 0)
                {
                    UserToDevice(0, 0, out c, out d);
                    UserToDevice(0.5f * (float)System.Math.Abs(m_pSize.B), 0, out a, out b);
                    UserToDevice(x0, y0, out e, out f);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)System.Math.Abs(a - c), e, f);
                }
                else
                {
                    UserToDevice(0, 0, out c, out d);
                    UserToDevice((float)System.Math.Sqrt((float)System.Math.Abs(m_pSize.B) / 3.1415925f), 0,
                        out a, out b);
                    UserToDevice(x0, y0, out e, out f);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)System.Math.Abs(a - c), e, f);
                }
                // Type 12 adds an inner circle of radius ½B − H.
                if (m_pSize.type == 12)   // 内环
                {
                    UserToDevice(0, 0, out c, out d);
                    UserToDevice(0.5f * m_pSize.B - m_pSize.H, 0, out a, out b);
                    UserToDevice(x0, y0, out e, out f);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)System.Math.Abs(a - c), e, f);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelBrush();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            }
            else if (m_pSize.type == 8) // 砖墙
            {
                // Type 8 draws only an outline circle of radius ½B − H, with pen style 5 and no
                // brush.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 5/* 虚圆 */, TGsGlobal.WStates.GraphColor.ColWall);    // 墙柱颜色
                UserToDevice(0, 0, out c, out d);
                UserToDevice(0.5f * m_pSize.B - m_pSize.H, 0, out a, out b);
                UserToDevice(x0, y0, out e, out f);
                TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)System.Math.Abs(a - c), e, f);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelReactorInform();

        }
    }
}

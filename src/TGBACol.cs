/*
 * Stores one edge-member component: a shape code with its section sizes, two cells, polygon
 * corners with per-edge stretch data, per-column corner steel counts and diameters, density
 * regions and steel bar positions. Write and Read carry these fields through a binary stream in
 * one fixed order, so a change to either must be made to the other at the same point. OnGraph
 * hit-tests a point given in component-local coordinates against the outline chosen by type.
 * GetDensityAndSteel fills caller-supplied arrays with density rectangles and bar positions, then
 * rotates them by the placement angle and moves them to the placement point. Shape 1 is laid out
 * by GetRecDensityAndSteel from the first cell's steel count, shape 5 copies the stored polygon
 * data, and FormFHDensity and HadFormFH work on the stored H-flag array through the shared
 * GraphGroup object.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// Written first, as an int16, and read back first; the constructor starts it at 1.
        /// </summary>
        public short number;
        public short m_oAColNo;
        public short m_oAColNo1;
        public float m_fShowUpLeftX;
        public float m_fShowUpLeftY;
        public float m_fShowDownRightX;
        public float m_fShowDownRightY;
        public sbyte type;	   // 1 :矩形， 2：L形，3：T形，4：十字形，5：多边形
        public float B;       // X 方向长度
        public float H;       // Y 方向长度
        public float B1;      // X 方向长度(Y方向的翼缘的 分布尺寸)
        public float H1;      // Y 方向长度(X方向的翼缘的 分布尺寸）
        /// <summary>
        /// OnGraph shifts the vertical arm of shape 4 by T1 in y, and the horizontal arm of shapes
        /// 3 and 4 by T2 in x; unlike B, H, B1 and H1, neither value gets the touch tolerance added
        /// there.
        /// </summary>
        public float T1;      // Y 方向第2个翼缘 距离
        public float T2;      // X 方向第2个翼缘 距离
        public float m_fFromHeigh;
        public float m_fToHeigh;     //最低标高，最高标高
        /// <summary>
        /// The constructor makes two empty slots, and Write and Read handle exactly indices 0 and
        /// 1, so the array must keep length 2; GetRecDensityAndSteel reads only slot 0.
        /// </summary>
        public TCell[] Cell;    // 组成 构件的两个区房；墙肢，暗柱（奇中首=0,偶中首=1）
        public String m_szAColName = ""; //构件名称
        /// <summary>
        /// Divides the display inset in GetRecDensityAndSteel; the local variable of the same name
        /// in that method is a separate value.
        /// </summary>
        public float scaler;     // 构件 画图 缩放系数
        public float offset_x;  // 构件中心点x偏移量（定位构件，不是区分暗柱）
        public float offset_y;  // 构件中心点y偏移量（定位构件，不是区分暗柱）
        public float x_maxsize;  // 构件 在X方向的最大跨度
        public float y_maxsize;  // 构件 在Y方向的最大跨度
        /// <summary>
        /// FormFHDensity runs only when this is 1; GetRecDensityAndSteel passes every side bar pair
        /// to GetColDensity when it is 1 or more, or when it is -1 and the pair spacing exceeds the
        /// display limit.
        /// </summary>
        public sbyte m_chYSBY;    //一字形暗柱标志：-1不需要一字形暗柱，0:需要，但是应该程序判断，1：需要，由用户选定
        public short m_oStdLayerNo = -1;  //标准层落位
        public string m_szTempAColName;   //临时暗柱名称
        public float m_fCompMaxAs;        //构件外缘最大包络矩形X方向尺寸（mm）
        public float m_fCompMaxUv;        //构件外缘最大包络矩形Y方向尺寸（mm）
        /// <summary>
        /// Read resets the four per-corner arrays to null and reallocates them at this length;
        /// Write and OnGraph index them up to this count, so each array must hold at least
        /// m_oCornerNum entries.
        /// </summary>
        public short m_oCornerNum;          //角点数：多边形构件角点个数
        public TCoord[] m_pCorner;          //角点坐标[m_oCornerNum]：多边形构件角点坐标
        public sbyte[] m_pchStretch;        //构件轮廓边伸缩特征[m_oCornerNum],0－无伸缩，1－短边方向伸缩
        public float[] m_pfStretchAngle;   //构件轮廓边伸缩基准角度[m_oCornerNum]：与坐标X轴逆时针旋转定义
        public float[] m_pfLcLen;          //构件轮廓边伸缩基准长度[m_oCornerNum]
        public sbyte[] m_pchYZFlag;         //构件轮廓边依据翼板侧移标志[m_oCornerNum]：-1－翼缘板在构件内侧，0－无关联边，1－翼缘板在构件外侧
        /// <summary>
        /// Write and Read loop this many times over the four-entry arrays below, which Read never
        /// reallocates, so the value must stay between 0 and 4.
        /// </summary>
        public sbyte m_chColNum;            //列数：构件边缘构件截面列数
        public sbyte[] m_chColCornerSteelNums = new sbyte[4];    //角点钢筋根数[4]：边缘构件角点钢筋根数，依逆时针顺序1、2、3、4
        public sbyte[] m_chColCornerSteelDiams = new sbyte[4];   //角点钢筋直径[4]：边缘构件角点钢筋直径，依顺时针顺序1、2、3、4
        public sbyte[] m_chColNonCornerSteelNums = new sbyte[4];    //非角点钢筋根数[4]：边缘构件非角点钢筋根数，逆时针顺序1、2、3、4
        public sbyte[] m_chColNonCornerSteelDiams = new sbyte[4];   //非角点钢筋直径[4]：边缘构件非角点钢筋直径，依顺时针顺序1、2、3、4
        public short m_oDensityNum;         //密度区区域个数：构件中加密区个数
        /// <summary>
        /// First index is the corner (0 to 3), second the region. Where corners 0 and 1 coincide
        /// within 0.001 in both x and y, HadFormFH ignores the region and the mirror step in
        /// GetDensityAndSteel keeps its corner order.
        /// </summary>
        public TCoord[,] m_pDensityCorner; //加密区矩形的角点[4][m_oDensityNum]：构件中加密区矩形角点[4][m_oDensityNum]
        /// <summary>
        /// Not part of the stream: Read only allocates it zeroed at m_oDensityNum entries, and
        /// HadFormFH looks for entries equal to 1.
        /// </summary>
        public sbyte[] m_pchFHDensitys;    //[m_oDensityNum]：FALSE不构成"H"形，TRUE构成"H"形
        public short m_oSteelNum;           //钢筋加密点个数
        /// <summary>
        /// Write and Read store m_oSteelNum x,y pairs; Read leaves it null when the count is zero
        /// or negative.
        /// </summary>
        public TCoord[] m_pSteelPos;         //钢筋布置点，左边，右边，右边，左边的顺序
        public float m_fDensityDeltX;
        public float m_fDensityDeltY;
        public sbyte m_chShow;

        public short m_oShowNoInACell = 1;     //当前墙柱在组成它的 WCell中 显示 构件号 从 哪个WCell开始
        public short m_oShowNumInACell = 1;    //当前墙柱能在 属 于它的每个WCell中 显示 构件号的 数量

        public float m_fUv = -1;      //构件截面周长  （补充周长） 用于计算边缘构件最大筋距                       
        public short m_oTempFlag;
        public float m_fX;
        public float m_fY;
        public float m_fHornUvRatio;
        public float m_fUvLength;
        public float m_fTotalArea;
        public float m_fCoreArea;

        // 新版切图比例 编号
        public int m_iGLDELementID;
        /// <summary>
        /// Defaults describe a 0.2 by 0.4 rectangle (shape 1) with both cells empty, so a new
        /// instance writes the -1 marker twice and zero counts for the polygon, column, density and
        /// steel sections.
        /// </summary>
        public TGBACol()
        {
            Cell = new TCell[2]; //两个区房；墙肢，暗柱（奇中首=0,偶中首=1）
            type = 1;
            B = 0.2f;
            H = 0.4f;
            B1 = 0.2f;
            H1 = 0.4f;
            T1 = 0.1f;
            T2 = 0.1f;
            number = 1;
            x_maxsize = 0.11f;	// 构件 在X方向的最大跨度
            y_maxsize = 0.09f;	// 构件 在Y方向的最大跨度
            scaler = 1.0f;     // 构件 画图 缩放系数
            offset_x = 0;  // 构件中心点x偏移量（定位构件，不是区分暗柱）
            offset_y = 0;  // 构件中心点y偏移量（定位构件，不是区分暗柱）
        }

        /// <summary>
        /// Only drops the reference to the cell array; nothing is written or closed here.
        /// </summary>
        ~TGBACol()
        {
            Cell = null;
        }

        /// <summary>
        /// Fields go out as number (int16), type (sbyte), the six size floats, m_chYSBY, the
        /// fixed-length name, two cell records, then the polygon, column, density and steel
        /// sections, each led by its count. Read expects exactly this order and these widths;
        /// m_pchFHDensitys is not included.
        /// </summary>
        public void Write(BinaryWriter stream)
        {
            stream.Write(number);
            stream.Write(type);
            stream.Write(B);
            stream.Write(H);
            stream.Write(B1);
            stream.Write(H1);
            stream.Write(T1);
            stream.Write(T2);
            stream.Write(m_chYSBY);
            // The name is written through CyriLin.WriteString with a length of 16, and Read asks
            // CyriLin.ReadString for 16 as well; the two lengths must stay equal.
            CyriLin.WriteString(stream, m_szAColName, 16, null);

            // Slot 0 goes before slot 1, and Read fills the slots in the same order.
            for (short i = 0; i < 2; i++)
            {
                // A missing cell takes one sbyte of -1 in place of its record, so the stream stays
                // aligned for the fields after it.
                if (Cell[i] != null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    sbyte obj = -1;  // 表示无墙柱
                    stream.Write(obj);
                }
            }

            //写入多边形构件相关数据信息
            stream.Write(m_oCornerNum);
            // All corner coordinates go first, then a second pass writes the four per-edge values
            // of each corner, 10 bytes per corner (sbyte, float, float, sbyte); Read uses the same
            // two passes.
            for (short i = 0; i < m_oCornerNum; i++)
            {
                stream.Write(m_pCorner[i].x);
                stream.Write(m_pCorner[i].y);   //角点坐标*m_oCornerNum
            }
            for (short i = 0; i < m_oCornerNum; i++)
            {
                stream.Write(m_pchStretch[i]);
                stream.Write(m_pfStretchAngle[i]);
                stream.Write(m_pfLcLen[i]);
                stream.Write(m_pchYZFlag[i]);
            }
            stream.Write(m_chColNum);
            // Each column adds four sbytes in the order corner count, corner diameter, non-corner
            // count, non-corner diameter; i indexes the four-entry arrays.
            for (short i = 0; i < m_chColNum; i++)
            {
                stream.Write(m_chColCornerSteelNums[i]);
                stream.Write(m_chColCornerSteelDiams[i]);
                stream.Write(m_chColNonCornerSteelNums[i]);
                stream.Write(m_chColNonCornerSteelDiams[i]);
            }
            stream.Write(m_oDensityNum);
            // Each region writes its four corners as x,y pairs starting at corner 0, 32 bytes per
            // region.
            for (short i = 0; i < m_oDensityNum; i++)
            {
                stream.Write(m_pDensityCorner[0, i].x);
                stream.Write(m_pDensityCorner[0, i].y);
                stream.Write(m_pDensityCorner[1, i].x);
                stream.Write(m_pDensityCorner[1, i].y);
                stream.Write(m_pDensityCorner[2, i].x);
                stream.Write(m_pDensityCorner[2, i].y);
                stream.Write(m_pDensityCorner[3, i].x);
                stream.Write(m_pDensityCorner[3, i].y);
            }
            // The count is written even when zero, so Read always finds it at this position.
            stream.Write(m_oSteelNum);
            if (m_oSteelNum > 0)
            {
                for (short i = 0; i < m_oSteelNum; i++)
                {
                    stream.Write(m_pSteelPos[i].x);
                    stream.Write(m_pSteelPos[i].y);
                }
            }
        }

        /// <summary>
        /// 读取构件基本信息
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool Read(BinaryReader stream)
        {
            // Receives each cell from GraphGroup.ReadACell through ref; the same variable serves
            // both slots.
            TCell cell = null;
            number = stream.ReadInt16();
            type = stream.ReadSByte();
            B = stream.ReadSingle();
            H = stream.ReadSingle();
            B1 = stream.ReadSingle();
            H1 = stream.ReadSingle();
            T1 = stream.ReadSingle();
            T2 = stream.ReadSingle();
            m_chYSBY = stream.ReadSByte();
            m_szAColName = CyriLin.ReadString(stream, 16, null);

            // If ReadACell fails for either slot, Read returns false at once; the fields read
            // before that point are already overwritten and the rest keep their old values.
            for (short i = 0; i < 2; i++)
            {
                if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref cell))
                {
                    return false;
                }
                // Requires Cell to already have length 2, as the constructor sets up.
                this.Cell[i] = cell;
            }

            //读入多边形构件相关数据信息
            this.m_oCornerNum = stream.ReadInt16();
            // Clearing first means a zero or negative count leaves the arrays null instead of
            // keeping data from an earlier read; the loops below then run zero times.
            this.m_pCorner = null;
            this.m_pchStretch = null;
            this.m_pfStretchAngle = null;
            this.m_pfLcLen = null;
            this.m_pchYZFlag = null;
            if (m_oCornerNum > 0)
            {
                m_pCorner = new TCoord[m_oCornerNum];
                m_pchStretch = new sbyte[this.m_oCornerNum];
                m_pfStretchAngle = new float[m_oCornerNum];
                m_pfLcLen = new float[m_oCornerNum];
                m_pchYZFlag = new sbyte[m_oCornerNum];
            }
            for (short i = 0; i < m_oCornerNum; i++)
            {
                m_pCorner[i].x = stream.ReadSingle();
                m_pCorner[i].y = stream.ReadSingle();   //角点坐标
            }
            for (short i = 0; i < m_oCornerNum; i++)
            {
                m_pchStretch[i] = stream.ReadSByte();
                m_pfStretchAngle[i] = stream.ReadSingle();
                m_pfLcLen[i] = stream.ReadSingle();
                m_pchYZFlag[i] = stream.ReadSByte();
            }
            // Reuses the four-entry arrays from the field initializers, so a stored count above 4
            // cannot be held.
            this.m_chColNum = stream.ReadSByte();
            for (short i = 0; i < m_chColNum; i++)
            {
                this.m_chColCornerSteelNums[i] = stream.ReadSByte();
                this.m_chColCornerSteelDiams[i] = stream.ReadSByte();
                this.m_chColNonCornerSteelNums[i] = stream.ReadSByte();
                this.m_chColNonCornerSteelDiams[i] = stream.ReadSByte();
            }
            this.m_oDensityNum = stream.ReadInt16();
            // Same reset as for the corners; a count of 3 gives a 4 by 3 corner array and a
            // 3-entry flag array.
            this.m_pDensityCorner = null;
            this.m_pchFHDensitys = null;
            if (m_oDensityNum > 0)
            {
                this.m_pDensityCorner = new TCoord[4, m_oDensityNum];
                this.m_pchFHDensitys = new sbyte[m_oDensityNum];
            }
            for (short i = 0; i < m_oDensityNum; i++)
            {
                m_pDensityCorner[0, i].x = stream.ReadSingle();
                m_pDensityCorner[0, i].y = stream.ReadSingle();
                m_pDensityCorner[1, i].x = stream.ReadSingle();
                m_pDensityCorner[1, i].y = stream.ReadSingle();
                m_pDensityCorner[2, i].x = stream.ReadSingle();
                m_pDensityCorner[2, i].y = stream.ReadSingle();
                m_pDensityCorner[3, i].x = stream.ReadSingle();
                m_pDensityCorner[3, i].y = stream.ReadSingle();
            }
            m_pSteelPos = null;
            // Bars are read only when the count is positive, otherwise m_pSteelPos stays null.
            this.m_oSteelNum = stream.ReadInt16();
            if (m_oSteelNum > 0)
            {
                m_pSteelPos = new TCoord[m_oSteelNum];
                for (short i = 0; i < m_oSteelNum; i++)
                {
                    m_pSteelPos[i].x = stream.ReadSingle();
                    m_pSteelPos[i].y = stream.ReadSingle();
                }
            }

            // Reached only after every section has been read.
            return true;
        }
        /// <summary>
        /// Scans the regions in order and returns true at the first one whose corners 0 and 1
        /// differ by 0.001 or more in x or y and whose flag is 1. A region with corner 0 at (0,0),
        /// corner 1 at (0.2,0) and flag 1 gives true; if corner 1 were also (0,0) its flag would be
        /// ignored. With no regions the result is false.
        /// </summary>
        public bool HadFormFH()
        {
            for (short dd = 0; dd < this.m_oDensityNum; dd++)
            {
                if (!(Math.Abs(m_pDensityCorner[0, dd].x - m_pDensityCorner[1, dd].x) < 0.001f
                    && Math.Abs(m_pDensityCorner[0, dd].y - m_pDensityCorner[1, dd].y) < 0.001f))
                {
                    if (this.m_pchFHDensitys[dd] == 1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 矩形暗柱加密的Ｈ形切割
        /// </summary>
        public void FormFHDensity()
        {
            // Runs only for polygon components (type 5) with m_chYSBY equal to 1; otherwise the
            // density data stay as they are. Count, corner array and flag array go by ref, so
            // GraphGroup.FormFHDensity may replace all three.
            if (this.type == 5 && m_chYSBY == 1)
            {
                TGsGlobal.WStates.GraphGroup.FormFHDensity(
                                        ref this.m_oDensityNum,   //这个暗柱中的 点密度分布点数量
                                        ref this.m_pDensityCorner,// 点密度分布点坐标
                                        ref this.m_pchFHDensitys); //判断是否是 相应方向的 H形加密
            }
        }

        /// <summary>
        /// 暗柱加密的Ｈ形切割
        /// </summary>
        public void FormFHDensity1()
        {
            // Same call as FormFHDensity without the m_chYSBY check, so every polygon component is
            // processed.
            if (this.type == 5)
            {
                TGsGlobal.WStates.GraphGroup.FormFHDensity(
                                        ref this.m_oDensityNum,   //这个暗柱中的 点密度分布点数量
                                        ref this.m_pDensityCorner,// 点密度分布点坐标
                                        ref this.m_pchFHDensitys); //判断是否是 相应方向的 H形加密
            }
        }

        /// <summary>
        /// xx, yy是坐标，都是相对边缘构件的中心位置（也就是按照m_poCorner的坐标来计算的)
        /// </summary>
        /// <param name="xx"></param>
        /// <param name="yy"></param>
        /// <param name="bSym"></param>
        /// <param name="ang"></param>
        /// <returns></returns>
        public bool OnGraph(float xx, float yy, bool bSym, float ang)
        {
            // Added to each size below, so a shape grows by 0.005 on each side: a 0.2 by 0.4
            // rectangle hits when |xx| < 0.105 and |yy| < 0.205. Tests are strict, so a point
            // exactly on the enlarged edge misses.
            const float fTouchWide = 0.01f;   //触发宽度

            // These locals hide the fields of the same names; the fields are reached through this.
            float B, H;
            float B1, H1;
            float T1, T2;

            if (this.type == 1)  //矩形暗柱
            {
                B = this.B + fTouchWide;
                H = this.H + fTouchWide;
                if (xx < 0.5f * B && xx > -0.5f * B && yy < 0.5f * H && yy > -0.5f * H)
                {
                    return true;
                }
            }
            else if (this.type == 2)    //L形暗柱
            {
                B = this.B + fTouchWide;
                H = this.H + fTouchWide;
                B1 = this.B1 + fTouchWide;
                H1 = this.H1 + fTouchWide;
                // An L is tested as two overlapping rectangles that both contain the origin. With
                // bSym the vertical arm is B wide and runs from -B1/2 to H-B1/2 in y, and the
                // horizontal arm is B1 high and runs from -B/2 to H1-B/2 in x; the other branch
                // swaps B with B1 and H with H1.
                if (bSym)  //镜像
                {
                    if (yy < H - 0.5f * B1 && yy > -0.5f * B1 && xx < 0.5f * B && xx > -0.5f * B)
                    {
                        return true;
                    }
                    if (yy < 0.5f * B1 && yy > -0.5f * B1 && xx > -0.5f * B && xx < H1 - 0.5f * B)
                    {
                        return true;
                    }
                }
                else
                {
                    if (yy < H1 - 0.5f * B && yy > -0.5f * B && xx < 0.5f * B1 && xx > -0.5f * B1)
                    {
                        return true;
                    }
                    if (yy < 0.5f * B && yy > -0.5f * B && xx > -0.5f * B1 && xx < H - 0.5f * B1)
                    {
                        return true;
                    }
                }
            }
            else if (this.type == 3)   //T形暗柱
            {
                if (bSym)
                {
                    // Mirroring moves the vertical arm to the other end of the horizontal arm:
                    // with H1 0.6, B 0.2 and T2 0.1 the offset becomes 0.3. It uses the unenlarged
                    // sizes, and T2 never gets the touch tolerance.
                    T2 = this.H1 - this.B - this.T2;
                }
                else
                {
                    T2 = this.T2;
                }
                B = this.B + fTouchWide;
                H = this.H + fTouchWide;
                B1 = this.B1 + fTouchWide;
                H1 = this.H1 + fTouchWide;
                // Horizontal arm: B1 high, centred on y = 0, H1 long in x and ending at B/2 + T2
                // on the right. The vertical arm below is B wide and runs from B1/2 down to B1/2 -
                // H.
                if (xx > -H1 + 0.5f * B + T2 && xx < 0.5f * B + T2 && yy < 0.5f * B1 && yy > -0.5f * B1)
                {
                    return true;
                }
                if (xx < 0.5f * B && xx > -0.5f * B && yy < 0.5f * B1 && yy > -H + 0.5f * B1)
                {
                    return true;
                }
            }
            else if (this.type == 4)  //十字形暗柱
            {
                //T形柱和十字形柱的处理相同，翼缘没有对称性
                B = this.B + fTouchWide;
                H = this.H + fTouchWide;
                B1 = this.B1 + fTouchWide;
                H1 = this.H1 + fTouchWide;
                // bSym plays no part here; the vertical arm is the T-shape arm moved up by T1.
                T1 = this.T1;
                T2 = this.T2;
                if (xx > -H1 + 0.5f * B + T2 && xx < 0.5f * B + T2 && yy < 0.5f * B1 && yy > -0.5f * B1)
                {
                    return true;
                }
                if (xx < 0.5f * B && xx > -0.5f * B && yy < 0.5f * B1 + T1 && yy > -H + 0.5f * B1 + T1)
                {
                    return true;
                }
            }
            else if (this.type == 5 && this.m_oCornerNum > 0)      //多边形形暗柱
            {
                short i, j;
                // Works on a copy so that mirroring and outward expansion never change m_pCorner.
                TCoord[] coord = new TCoord[m_oCornerNum];
                float[] fmin = new float[m_oCornerNum];   //线宽数组，偏移触发
                if (coord == null || fmin == null)
                {
                    return false;
                }
                for (j = 0; j < m_oCornerNum; j++)
                {
                    fmin[j] = fTouchWide;   //将每条线的触发范围设为统一的
                    coord[j].x = m_pCorner[j].x;
                    coord[j].y = m_pCorner[j].y;
                }
                if (bSym)
                {
                    float x_map, y_map;
                    // Keeps corner 0 and reverses corners 1 to n-1: for 5 corners hf is 2, so 1
                    // swaps with 4 and 2 with 3, giving 0,4,3,2,1. Negating x afterwards flips the
                    // outline, and the reversal keeps the winding direction it had before the
                    // flip.
                    short hf = (short)Math.Floor(0.5 * m_oCornerNum + 0.0001);
                    for (i = 0; i < hf; i++)   //重排角点坐标，使之按照逆时针顺序
                    {
                        x_map = coord[i + 1].x;
                        y_map = coord[i + 1].y;
                        coord[i + 1].x = coord[m_oCornerNum - i - 1].x;
                        coord[i + 1].y = coord[m_oCornerNum - i - 1].y;
                        coord[m_oCornerNum - i - 1].x = x_map;
                        coord[m_oCornerNum - i - 1].y = y_map;
                    }
                    for (j = 0; j < m_oCornerNum; j++)     //未修正外扩长度
                    {
                        coord[j].x = -coord[j].x;
                    }
                }
                // The outline returned by ModCornerForOutLen, copied into PointStruct records with
                // z 0, is what PointRgn tests xx, yy against.
                TGsGlobal.WStates.GraphGroup.ModCornerForOutLen(m_oCornerNum, ref coord, fmin);  //获得外扩的角点坐标以及最小外扩距离数组
                PointStruct[] pointOut = new PointStruct[m_oCornerNum];
                for (j = 0; j < m_oCornerNum; j++)
                {
                    pointOut[j] = new PointStruct();
                    pointOut[j].x = coord[j].x;
                    pointOut[j].y = coord[j].y;
                    pointOut[j].z = 0;
                    pointOut[j].bCross = false;
                }
                bool bResult = TGsGlobal.WStates.GraphGroup.PointRgn(xx, yy, m_oCornerNum, pointOut);
                coord = null;
                fmin = null;
                pointOut = null;
                return bResult;
            }

            // Shapes outside 1 to 5, and shape 5 with no corners, never hit.
            return false;
        }

        /// <summary>
        /// 根据构件类型生成加密区和钢筋，并变换到构件位置
        /// </summary>
        /// <param name="oDensityNum"></param>
        /// <param name="pDensityCorner"></param>
        /// <param name="pchFHDensitys"></param>
        /// <param name="oSteelNum"></param>
        /// <param name="pSteelPos"></param>
        /// <param name="x">构件位置</param>
        /// <param name="y">构件位置</param>
        /// <param name="fAn">构件角度(度)</param>
        /// <param name="bSym">是否镜像</param>
        public void GetDensityAndSteel(ref short oDensityNum,
                                        ref TCoord[,] pDensityCorner,
                                        ref sbyte[] pchFHDensitys,
                                        ref short oSteelNum,
                                        ref TCoord[] pSteelPos,
                                        float x, float y, float fAn, bool bSym)
        {
            // Output arrays are filled in place and must already be large enough; for shape 5 that
            // means m_oDensityNum regions and m_oSteelNum bars. For shapes 1 to 4 the shape helper
            // receives the counts and arrays, and each returned region then gets H flag 0.
            short i, j;
            float xx, yy, cs, si;

            if (type == 1)
            {
                GetRecDensityAndSteel(ref oDensityNum, ref pDensityCorner, ref oSteelNum, ref pSteelPos, bSym);
                for (i = 0; i < oDensityNum; i++)
                {
                    pchFHDensitys[i] = 0;
                }
            }
            else if (type == 2)
            {
                GetLDensityAndSteel(ref oDensityNum, ref pDensityCorner, ref oSteelNum, ref pSteelPos, bSym);
                //这边要加的原因是 GetLDensityAndSteel里面计算出来的结果是相对于L形的Ｌ方向的
                fAn = fAn + 90;
                // Example: 300 becomes 390 and wraps to 30, so the shared rotation below turns an
                // L 90 degrees further than the other shapes.
                if (fAn >= 360) { fAn = fAn - 360; }
                for (i = 0; i < oDensityNum; i++)
                {
                    pchFHDensitys[i] = 0;
                }
            }
            else if (type == 3)
            {
                GetTDensityAndSteel(ref oDensityNum, ref pDensityCorner, ref oSteelNum, ref pSteelPos, bSym);
                for (i = 0; i < oDensityNum; i++)
                {
                    pchFHDensitys[i] = 0;
                }
            }
            else if (type == 4)
            {
                GetXDensityAndSteel(ref oDensityNum, ref pDensityCorner, ref oSteelNum, ref pSteelPos, bSym);
                for (i = 0; i < oDensityNum; i++)
                {
                    pchFHDensitys[i] = 0;
                }
            }
            else if (type == 5)
            {
                // Shape 5 copies the stored regions, flags and bars instead of computing them.
                oDensityNum = m_oDensityNum;
                for (i = 0; i < oDensityNum; i++)
                {
                    for (j = 0; j < 4; j++)
                    {
                        pDensityCorner[j, i].x = m_pDensityCorner[j, i].x;
                        pDensityCorner[j, i].y = m_pDensityCorner[j, i].y;
                    }
                    pchFHDensitys[i] = m_pchFHDensitys[i];
                }
                oSteelNum = m_oSteelNum;
                for (i = 0; i < oSteelNum; i++)
                {
                    pSteelPos[i].x = m_pSteelPos[i].x;
                    pSteelPos[i].y = m_pSteelPos[i].y;
                }

                if (bSym)
                {
                    float xtmp, ytmp;
                    // Equals 2 for four corners, so corner 1 swaps with 3 and corner 2 stays,
                    // giving 0,3,2,1; as in OnGraph, this pairs with the x negation below.
                    short hfs = (short)Math.Floor((double)(0.5 * 4) + 0.0001);
                    for (j = 0; j < oDensityNum; j++)
                    {
                        // H形暗柱翼缘两区域，不需镜像翻转
                        if (!(Math.Abs(pDensityCorner[0, j].x - pDensityCorner[1, j].x) < 0.001f
                            && Math.Abs(pDensityCorner[0, j].y - pDensityCorner[1, j].y) < 0.001f))
                        {
                            for (i = 0; i < hfs; i++)   //重置角点坐标，使之按顺时针
                            {
                                xtmp = pDensityCorner[i + 1, j].x;
                                ytmp = pDensityCorner[i + 1, j].y;
                                pDensityCorner[i + 1, j].x = pDensityCorner[4 - i - 1, j].x;
                                pDensityCorner[i + 1, j].y = pDensityCorner[4 - i - 1, j].y;
                                pDensityCorner[4 - i - 1, j].x = xtmp;
                                pDensityCorner[4 - i - 1, j].y = ytmp;
                            }
                        }
                        // Every region, including those whose order was kept, is mirrored about
                        // the y axis.
                        for (i = 0; i < 4; i++)     //未修正坐标轴
                        {
                            pDensityCorner[i, j].x = -pDensityCorner[i, j].x;
                        }
                    }
                    for (i = 0; i < oSteelNum; i++)
                    {
                        pSteelPos[i].x = -pSteelPos[i].x;
                    }
                }
            }
            else
            {
                // An unknown type shows a message and returns before the transform; the counts
                // keep whatever the caller passed in.
                System.Windows.Forms.MessageBox.Show("合并暗柱没有此类型");
                return;
            }

            // Rotates by fAn - 90 degrees counterclockwise and then adds (x, y). At fAn 90 only
            // the translation applies; at fAn 180 a local point (0.1, 0) maps to about (x, y +
            // 0.1).
            cs = (float)(Math.Cos((fAn - 90) * 3.1415925f / 180));
            si = (float)(Math.Sin((fAn - 90) * 3.1415925f / 180));
            for (i = 0; i < oDensityNum; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    xx = pDensityCorner[j, i].x * cs - pDensityCorner[j, i].y * si + x;
                    yy = pDensityCorner[j, i].x * si + pDensityCorner[j, i].y * cs + y;
                    pDensityCorner[j, i].x = xx;
                    pDensityCorner[j, i].y = yy;
                }
            }
            for (i = 0; i < oSteelNum; i++)
            {
                xx = pSteelPos[i].x * cs - pSteelPos[i].y * si + x;
                yy = pSteelPos[i].x * si + pSteelPos[i].y * cs + y;
                pSteelPos[i].x = xx;
                pSteelPos[i].y = yy;
            }
        }

        /// <summary>
        /// 根据内筒（矩形）构件信息计算加密区域和钢筋位置
        /// </summary>
        /// <param name="oDensityNum"></param>
        /// <param name="pDensityCorner"></param>
        /// <param name="oSteelNum"></param>
        /// <param name="pSteelPos"></param>
        /// <param name="bSym"></param>
        public void GetRecDensityAndSteel(
                                ref short oDensityNum,
                                ref TCoord[,] pDensityCorner,
                                ref short oSteelNum,
                                ref TCoord[] pSteelPos,
                                bool bSym)
        {
            float dtx, dty;
            short i;
            float xtmp, ytmp;
            float xtmp1, ytmp1;
            float x, y;    //内筒矩形坐标尺寸
            TCoord[] tmpaxy = new TCoord[4];  //内筒矩形坐标
            TCoord[] tmpcoord = new TCoord[4]; //暗柱坐标

            // Counts restart at 0, so an empty first cell or a cell type other than 8, 5 or 42
            // yields no bars and no regions. Outputs are written from index 0 and must already be
            // large enough.
            oSteelNum = 0;
            oDensityNum = 0;
            if (null == this.Cell[0])
            {
                return;
            }
            if (Cell[0].GetCellType() == 8 ||
                Cell[0].GetCellType() == 5 ||
                Cell[0].GetCellType() == 42)
            {
                //设置与 显示 矩形构件 网格线功能 有关联------------------------------------------
                float bbias = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide
                               + TGsGlobal.WStates.ShowParameter.chWallProtect)
                              * 0.00001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / this.scaler;

                // bbias, made of half the bar width, the density line width and the wall cover,
                // scaled by canvas proportion and divided by this.scaler, is taken off each face;
                // x and y are half-extents of the bar rectangle. With B = H = 0.4 and bbias 0.02,
                // x = y = 0.18.
                x = this.B * 0.5f - bbias;
                y = this.H * 0.5f - bbias;
                float scaler = 1.0F;    //自动布置时根据要求纵向离边15mm .定义了 暗柱的缩放倍数.
                // Ratio of a half-height inset 0.03 from each face to the bar half-height: with H
                // 0.4 and y 0.18 it is 0.17/0.18, about 0.944. It stays 1 when |y| is 0.001 or
                // less and is used only in the spacing test below.
                if ((float)Math.Abs(y) > 0.001) scaler = (0.5f * (this.H - 0.06f)) / y;

                //四角点钢筋自动生成-----------------------------------------------------------------------------------

                tmpcoord[0].x = -x;
                // Corners run (-x,-y), (x,-y), (x,y), (-x,y), starting bottom-left and going
                // counterclockwise with y up; they become the first four bars and, at the end, the
                // four-point call to GetColDensity.
                tmpcoord[0].y = -y;
                tmpcoord[1].x = x;
                tmpcoord[1].y = -y;
                tmpcoord[2].x = x;
                tmpcoord[2].y = y;
                tmpcoord[3].x = -x;
                tmpcoord[3].y = y;

                for (i = 0; i < 4; i++)
                {
                    pSteelPos[oSteelNum].x = tmpcoord[i].x;
                    pSteelPos[oSteelNum].y = tmpcoord[i].y;
                    oSteelNum++;
                }
                //根据the width调整 对应 排数。这里的数字单位 肯定是 M
                short times;
                // times counts the bars along each x face, corners included: B 0.4 gives 3 and B
                // 0.8 gives 5.
                if (this.B < 0.29)
                {
                    times = 2;
                }
                else if (this.B < 0.41)
                {
                    times = 3;
                }
                else if (this.B < 0.71)
                {
                    times = 4;
                }
                else
                {
                    times = 5;
                }


                //通过times 布置 内筒矩形暗柱 中 水平方向 的 钢筋----------------------------------------

                if (times > 2)
                {
                    // Splits the face width into times - 1 gaps: with x 0.18 and times 3 the gap
                    // is 0.18 and one bar pair sits at x 0. Each step adds a bottom and a top bar
                    // and passes that pair to GetColDensity.
                    dtx = (tmpcoord[1].x - tmpcoord[0].x) / (times - 1);
                    xtmp = tmpcoord[0].x;
                    ytmp = tmpcoord[0].y;
                    xtmp1 = tmpcoord[3].x;
                    ytmp1 = tmpcoord[3].y;

                    for (i = 0; i < (short)((int)times - 2); i++)  //去除最左 与 最右 2排
                    {
                        xtmp += dtx;
                        xtmp1 += dtx;
                        pSteelPos[oSteelNum].x = xtmp;
                        pSteelPos[oSteelNum].y = ytmp;
                        oSteelNum++;
                        pSteelPos[oSteelNum].x = xtmp1;
                        pSteelPos[oSteelNum].y = ytmp1;
                        oSteelNum++;

                        //tmpaxy 数组对应记录 内筒矩形 上下边 内侧 位置（也就是基于构件中心点的位置）
                        tmpaxy[0].x = xtmp;
                        tmpaxy[0].y = ytmp;
                        tmpaxy[1].x = xtmp1;
                        tmpaxy[1].y = ytmp1;
                        GetColDensity(tmpaxy, (short)2, ref oDensityNum, ref pDensityCorner);
                    }
                }

                //通过times 布置 内筒矩形暗柱 中 垂直方向 的 钢筋----------------------------------------

                //根据编辑布置时设定的 侧面 伸缩钢筋数量来 生成钢筋.
                this.Cell[0].SizeToStates();  //计算当前构件 在 编辑布置界面中的面积.
                short times1;
                // times1 counts the extra bars on each y face: half the total bar count, by
                // integer division, minus times; 12 bars with times 3 give 3. For cell type 42 the
                // cell must be a TPlusSteels, or the cast throws.
                if (this.Cell[0].GetCellType() == 8)
                    times1 = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - times);
                else if (this.Cell[0].GetCellType() == 5)
                    times1 = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - times);
                else
                    times1 = (short)(((TPlusSteels)(object)this.Cell[0]).GetSteelTotalNum() / 2 - times);

                if (times1 > 0)
                {
                    // Splits the bar height into times1 + 1 gaps: y 0.18 and times1 3 give dty
                    // 0.09 and bars at y -0.09, 0 and 0.09 on both sides.
                    dty = (tmpcoord[3].y - tmpcoord[0].y) / (times1 + 1);
                    ytmp = tmpcoord[0].y;
                    xtmp = tmpcoord[0].x;
                    xtmp1 = tmpcoord[1].x;
                    ytmp1 = tmpcoord[1].y;
                    bool newblock = false;

                    //当前暗柱如果配筋率较小 则不需要生成加密区 .所以原来的4个角点坐标不能传入 加密区.
                    //目的是保证生成的加密区 的 配筋值 均大于 0.8右.
                    bool conditionnodependity = false;
                    // With dty 0.09 and scaler 0.944 the pair spacing 2 * dty * scaler is about
                    // 0.17; only a value above fNoDensityMaxDist, and only with m_chYSBY equal to
                    // -1, sets the flag.
                    if (this.m_chYSBY == -1 && 2.0f * dty * scaler > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * 1.0f)
                    {
                        conditionnodependity = true;
                    }

                    // Bars total 4 + 2 * (times - 2) + 2 * times1; with times 3 and times1 3 that
                    // is 12, equal to the total count used above, so pSteelPos needs at least that
                    // many slots.
                    for (i = 0; i < times1; i++)
                    {
                        ytmp += dty;
                        ytmp1 += dty;
                        pSteelPos[oSteelNum].x = xtmp;
                        pSteelPos[oSteelNum].y = ytmp;
                        oSteelNum++;
                        pSteelPos[oSteelNum].x = xtmp1;
                        pSteelPos[oSteelNum].y = ytmp1;
                        oSteelNum++;
                        // Unless every pair qualifies, newblock alternates: the first pair only
                        // sets it and the second goes to GetColDensity, and so on, so with times1
                        // 3 only pair 2 is passed.
                        if (newblock == true || m_chYSBY >= 1 || conditionnodependity)
                        {
                            tmpaxy[0].x = xtmp;
                            tmpaxy[0].y = ytmp;
                            tmpaxy[1].x = xtmp1;
                            tmpaxy[1].y = ytmp1;
                            GetColDensity(tmpaxy, (short)2, ref oDensityNum, ref pDensityCorner);
                            newblock = false;
                        }
                        else
                        {
                            //只有 形成上下两组后 才 生成 加密区,保证两个加密区 对应 一对钢筋 的关系.
                            newblock = true;
                        }
                    }
                }
                //编辑全图输入暗柱加密区
                GetColDensity(tmpcoord, (short)4, ref oDensityNum, ref pDensityCorner);
            }
        }
    }
}

/*
 * Defines result records for columns and walls, plus two plan elements, a wall beam (TJBrick) and
 * a beam (TJBeam), that save themselves to a binary stream and load themselves back. TColForce and
 * TWallForce only hold fields and have no methods. Each Write emits the graph type tag and then
 * the element's fields. The matching Read starts at number, so the caller must already have read
 * the tag to choose the class. Read must take values in exactly the order and widths that Write
 * emits them, so adding or moving a field means changing both methods together; otherwise every
 * later value in the file shifts.
 */
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    #region 柱力学数据
    /// <summary>
    /// Holds per-column reinforcement and check results as plain fields; the class has no methods,
    /// so any consistency between fields is up to the code that fills them.
    /// </summary>
    public class TColForce
    {
        public short number;               //暗柱编号
        public short layer;                //暗柱层号
        public short Ar;						    //角部钢筋
        public short Al;						    //左侧暗柱纵筋
        public short At;						    //上侧暗柱纵筋
        public short Ad;						    //下侧暗柱纵筋
        public float Apr;					    //体积配箍率
        public float Uv;					    //轴压比
        public short Av;                   //剪力要求的箍筋直径
        public short Avx;						//暗柱箍筋面积 x方向
        public short Avy;						//暗柱箍筋面积 y方向
        public short CAvx;					    //约束暗柱区域箍筋面积 x方向
        public short CAvy;					    //约束暗柱区域箍筋面积 y方向
        public short oJMAvx;					//全截面箍筋面积 x方向
        public short oJMAvy;					//全截面箍筋面积 y方向
        public float JKB;					    //给筋梁跨高比
        public sbyte kzz;						    //独柱类型 (0表示边柱(外侧迎风面***4变矩形面积附加面积***) 1表示中柱 2表示角柱) **新版本**
        public short Asc;						    //给筋柱 直径

        public sbyte earthquakelevel;    //抗震设防等级
        public float m_fDirectStressRat;	//轴压比
        public float m_fXStabilityStressRat;//稳定验算强度比
        public float m_fYStabilityStressRat;
        public sbyte m_chXSlendernessRat;	//长细比验算结果；
        public sbyte m_chYSlendernessRat;


        public short m_oColLinkAs;	//该柱上下层柱的配筋信息；对该面而言x方向的值, y方向的值和特殊配筋
    };
    #endregion

    #region 墙内力
    /// <summary>
    /// Holds per-wall reinforcement results; each num* count sits beside its array, but nothing in
    /// this class ties a count to its array's length.
    /// </summary>
    public class TWallForce
    {
        public short number;                 //墙编号
        public short layer;                  //墙层号
        public short numAas;					//暗柱配筋数量
        public short[] Aas;					//暗柱配筋面积 -1表示不需要暗柱
        public short numQas;					//水平筋配筋数量
        public short[] i1, i2;				//配筋的范围
        public short[] Qas;					//水平筋配筋面积 -1表示不需要水平筋
        public short[] VertQas;				//其他方向上附加配筋面积(不包括在水平筋配筋内，例如稳定验算；针对简体的翼墙和腹墙)
        public float[] Apr;					//墙配箍率
        public short[] m_oLinkAs;            //关联构件内力数据

        public short numPKPMAas;             //pkpm暗柱数量
        public short[] PKPMAas;				 //PKPM暗柱配筋面积, -1表示不需要暗柱
        public short numPKPMQas;				//pkpm水平筋数量
        public short[] PKPMi1, PKPMi2;		//pkpm配筋的范围
        public short[] PKPMQas;				//pkpm水平筋配筋面积 -1表示不需要水平筋
        public float[] PKPMApr;				//pkpm配箍率
        public float fMaxBHRatio;	//墙肢最大长厚比
        public short numSATWEACol;			//2005 07 20加 表示satwe暗柱的数量
        public short[] oSATWENodeNo;			//2005 07 20加 表示该处节点号
        public short[] oSATWEAColAs;			//2005 07 20加 表示该处的计算支座面积
        public float[] fSATWEAColUv;			//2005 07 20加 表示该处的计算支座的轴压比！！！
        public sbyte[] chDesignTypes;			//2005 07 20加 表示该支座是设计支座1 中间支座0
        public sbyte[] chWallPoses;			//2005 07 20加 表示该支座在墙左侧0 右侧1 中间2  
    };
    #endregion

    /// <summary>
    /// A wall beam drawn between (x1,y1) and (x2,y2) that carries its holes, several sets of
    /// combined internal forces and a size record, all saved and loaded by Write and Read.
    /// </summary>
    public class TJBrick : TWGraph
    {
        public float x1, y1;
        public float x2, y2;
        public TStrPos numpos = new TStrPos();			//!!墙号坐标			
        public TBH m_pSize = new TBH(0.2f, 0.5f);			//墙梁尺寸		
	    public TCoord[] innerpoint1 = new TCoord[2];	//右侧 x轴向上为正向 orgin to a different local sys 圆心到第一点的法向量
        public TCoord[] innerpoint2 = new TCoord[2];

        public short m_iWorkNum;							//几种组合		
        public SFORCE[] m_pPreForce;                        //可能是标准组合			
        public short m_iBasicForceNum;						//几个跨的基本组合内力
        public SFORCE[] m_pBasicForce;						//!!两个相邻跨的组合中取大的（不区分左跨、右跨、跨中）
        public short m_iStdForceNum;							//几个跨的标准组合内力
        public SFORCE[] m_pStdForce;						//!!三个相邻跨的组合中取最大值（区分左跨、右跨、跨中）
        public SFORCE m_cBasicForceForBase;					//!!两个相邻跨的组合中取大的应用于计算墙身
        public SFORCE m_cStdForceForBase;					//!!三个相邻跨的组合中取最大值应用于计算墙身
        public SFORCE m_cQuasiForceForBase;					//准永久组合
        public SFORCE[] m_pBasicMaxMinForce;	//!!基本组合下墙内力的最小最大值
        public SFORCE[] m_pStdMaxMinForce;  //!!标准组合下墙内力的最小最大值

        /// <summary>
        /// All six values are saved as floats in the order declared here, after the fixed 20-entry
        /// max/min force blocks.
        /// </summary>
        public float m_fDown, m_fUp, m_fLowDown, m_fPunchRatio, m_fShearRatio, m_fLocRatio;

        public short m_oDivideSec;							//分布数
        public bool m_bLeft, m_bRight;                      //左右边界是否断开
        public sbyte m_chTravel;								//已改为梁的方向，不明确左右

        public TWGraph Bear;                                //梁对应的墙体
        public short bearnum;           //存入时用的 - 读取时indead还没被赋值

        public TLinkedList<TWallHole> HoleHead;             //梁内的墙洞口
        public sbyte girth;						//圆周角的点数，从-[girth,girth]， 默认值为3个点线性化 


        /// <summary>
        /// Setting graphtype here is what makes Write emit the G_JBRICK tag first.
        /// </summary>
        public TJBrick()
        {
            graphtype = WGraphType.G_JBRICK;
        }
        ~TJBrick()
        {
        }

        #region 写入读取
        /// <summary>
        /// Layout: tag, number, bearnum, end points, four centre points, girth, holes, force
        /// blocks, six ratios, label position, then size. TJBrick writes no layer name, unlike
        /// TJBeam and the classes in the other file.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);

            // bearnum is refreshed from Bear on every write, so the saved value follows the
            // current link; with no Bear, 0 is written.
            if (Bear != null)
            {
                bearnum = Bear.number;
            }
            else
                bearnum = 0;
            stream.Write(bearnum);

            stream.Write(x1);
            stream.Write(y1);
            stream.Write(x2);
            stream.Write(y2);
            //债梁按弧【有的市圆的】的两个圆心 

            stream.Write(innerpoint1[0].x);		  //收入扣除了悬挑，（直接收图柱中间去掉悬挑部分）或不扣除的两端圆心坐标
            stream.Write(innerpoint1[0].y);
            stream.Write(innerpoint1[1].x);
            stream.Write(innerpoint1[1].y);
            stream.Write(innerpoint2[0].x);
            stream.Write(innerpoint2[0].y);
            stream.Write(innerpoint2[1].x);
            stream.Write(innerpoint2[1].y);

            stream.Write(girth);   //圆心角处的点个数，默认为3

            // Holes go between the geometry and the forces, and Read calls ReadHole at the same
            // point; moving either call misaligns everything after it.
            WriteHole(stream);//梁内所有的洞口

            stream.Write(m_oDivideSec);
            stream.Write(m_iWorkNum);
            // m_pPreForce must hold at least m_iWorkNum entries here; each record is written as N,
            // Mx, My, Vx, Vy, T and chType.
            for (short i = 0; i < m_iWorkNum; i++)
            {
                stream.Write(m_pPreForce[i].N);    //每种组合下，长度等于所段梁的段个数
                stream.Write(m_pPreForce[i].Mx);
                stream.Write(m_pPreForce[i].My);
                stream.Write(m_pPreForce[i].Vx);
                stream.Write(m_pPreForce[i].Vy);
                stream.Write(m_pPreForce[i].T);
                stream.Write(m_pPreForce[i].chType);
            }

            // A zero count writes no records. Read then pads such an array to one entry and raises
            // the count to 1, so saving a loaded object writes one record here.
            stream.Write(m_iBasicForceNum);     //基本组合下，长度等于所段梁的段个数
            for (short i = 0; i < m_iBasicForceNum; i++)
            {
                stream.Write(m_pBasicForce[i].N);
                stream.Write(m_pBasicForce[i].Mx);
                stream.Write(m_pBasicForce[i].My);
                stream.Write(m_pBasicForce[i].Vx);
                stream.Write(m_pBasicForce[i].Vy);
                stream.Write(m_pBasicForce[i].T);
                stream.Write(m_pBasicForce[i].chType);
            }

            stream.Write(m_iStdForceNum);     //标准组合下机

            for (short i = 0; i < m_iStdForceNum; i++)
            {
                stream.Write(m_pStdForce[i].N);
                stream.Write(m_pStdForce[i].Mx);
                stream.Write(m_pStdForce[i].My);
                stream.Write(m_pStdForce[i].Vx);
                stream.Write(m_pStdForce[i].Vy);
                stream.Write(m_pStdForce[i].T);
                stream.Write(m_pStdForce[i].chType);
            }

            stream.Write(m_cBasicForceForBase.N);   //供墙的配筋计算使用的内力
            stream.Write(m_cBasicForceForBase.Mx);
            stream.Write(m_cBasicForceForBase.My);
            stream.Write(m_cBasicForceForBase.Vx);
            stream.Write(m_cBasicForceForBase.Vy);
            stream.Write(m_cBasicForceForBase.T);
            stream.Write(m_cBasicForceForBase.chType);

            stream.Write(m_cStdForceForBase.N);
            stream.Write(m_cStdForceForBase.Mx);
            stream.Write(m_cStdForceForBase.My);
            stream.Write(m_cStdForceForBase.Vx);
            stream.Write(m_cStdForceForBase.Vy);
            stream.Write(m_cStdForceForBase.T);
            stream.Write(m_cStdForceForBase.chType);

            stream.Write(m_cQuasiForceForBase.N);
            stream.Write(m_cQuasiForceForBase.Mx);
            stream.Write(m_cQuasiForceForBase.My);
            stream.Write(m_cQuasiForceForBase.Vx);
            stream.Write(m_cQuasiForceForBase.Vy);
            stream.Write(m_cQuasiForceForBase.T);
            stream.Write(m_cQuasiForceForBase.chType);

            // Exactly 20 records are written for each max/min block, whatever the count fields
            // say. Both arrays must hold at least 20 entries, and only Read allocates them in this
            // class.
            for (short i = 0; i < 20; i++)
            {
                stream.Write(m_pBasicMaxMinForce[i].N);   //长度等于所段梁的段个数
                stream.Write(m_pBasicMaxMinForce[i].Mx);
                stream.Write(m_pBasicMaxMinForce[i].My);
                stream.Write(m_pBasicMaxMinForce[i].Vx);
                stream.Write(m_pBasicMaxMinForce[i].Vy);
                stream.Write(m_pBasicMaxMinForce[i].T);
                stream.Write(m_pBasicMaxMinForce[i].chType);
            }

            for (short i = 0; i < 20; i++)
            {
                stream.Write(m_pStdMaxMinForce[i].N);
                stream.Write(m_pStdMaxMinForce[i].Mx);
                stream.Write(m_pStdMaxMinForce[i].My);
                stream.Write(m_pStdMaxMinForce[i].Vx);
                stream.Write(m_pStdMaxMinForce[i].Vy);
                stream.Write(m_pStdMaxMinForce[i].T);
                stream.Write(m_pStdMaxMinForce[i].chType);
            }

            stream.Write(m_fDown);
            stream.Write(m_fUp);
            stream.Write(m_fLowDown);
            stream.Write(m_fPunchRatio);
            stream.Write(m_fShearRatio);
            stream.Write(m_fLocRatio);

            stream.Write(numpos.x);					//字符的位置
            stream.Write(numpos.y);

            // Read takes type back as an SByte, so the stream value must be one byte wide for the
            // remaining six floats to line up.
            stream.Write(m_pSize.type);
            stream.Write(m_pSize.B);
            stream.Write(m_pSize.H);
            stream.Write(m_pSize.U);
            stream.Write(m_pSize.T);
            stream.Write(m_pSize.D);
            stream.Write(m_pSize.F);
       
        }
        /// <summary>
        /// Reading starts at number because the graphtype tag was already taken from the stream to
        /// pick this class; the method returns true unless a read throws.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            // Only the number of the linked wall is restored; the Bear reference is left unchanged
            // and has to be resolved from bearnum afterwards.
            bearnum = stream.ReadInt16();

            x1 = stream.ReadSingle();
            y1 = stream.ReadSingle();
            x2 = stream.ReadSingle();
            y2 = stream.ReadSingle();
            //债梁按弧【有的市圆的】的两个圆心 

            innerpoint1[0].x = stream.ReadSingle();		  //收入扣除了悬挑，（直接收图柱中间去掉悬挑部分）或不扣除的两端圆心坐标
            innerpoint1[0].y = stream.ReadSingle();
            innerpoint1[1].x = stream.ReadSingle();
            innerpoint1[1].y = stream.ReadSingle();
            innerpoint2[0].x = stream.ReadSingle();
            innerpoint2[0].y = stream.ReadSingle();
            innerpoint2[1].x = stream.ReadSingle();
            innerpoint2[1].y = stream.ReadSingle();

            girth = stream.ReadSByte();   //圆心角处的点个数，默认为3 

            ReadHole(stream);//梁内所有的洞口

            m_oDivideSec = stream.ReadInt16();
            // Each force record read here takes six floats and one byte, 25 bytes in all.
            m_iWorkNum = stream.ReadInt16();
            // m_pPreForce is reallocated here to hold m_iWorkNum entries.
            m_pPreForce = new SFORCE[m_iWorkNum];
            for (short i = 0; i < m_iWorkNum; i++)
            {
                m_pPreForce[i].N = stream.ReadSingle();    //每种组合下，长度等于所段梁的段个数
                m_pPreForce[i].Mx = stream.ReadSingle();
                m_pPreForce[i].My = stream.ReadSingle();
                m_pPreForce[i].Vx = stream.ReadSingle();
                m_pPreForce[i].Vy = stream.ReadSingle();
                m_pPreForce[i].T = stream.ReadSingle();
                m_pPreForce[i].chType = stream.ReadByte();
            }

            m_iBasicForceNum = stream.ReadInt16();
            m_pBasicForce = null;
            // A zero count still gets a one-entry array, so later code can index element 0 without
            // a null check; that entry is not filled from the stream.
            if (m_iBasicForceNum != 0)
                m_pBasicForce = new SFORCE[m_iBasicForceNum];
            else
                m_pBasicForce = new SFORCE[1];
            for (short i = 0; i < m_iBasicForceNum; i++)
            {
                m_pBasicForce[i].N = stream.ReadSingle();
                m_pBasicForce[i].Mx = stream.ReadSingle();
                m_pBasicForce[i].My = stream.ReadSingle();
                m_pBasicForce[i].Vx = stream.ReadSingle();
                m_pBasicForce[i].Vy = stream.ReadSingle();
                m_pBasicForce[i].T = stream.ReadSingle();
                m_pBasicForce[i].chType = stream.ReadByte();
            }

            m_iStdForceNum = stream.ReadInt16();
            m_pStdForce = null;
            if (m_iStdForceNum != 0)
                m_pStdForce = new SFORCE[m_iStdForceNum];
            else
                m_pStdForce = new SFORCE[1];

            for (short i = 0; i < m_iStdForceNum; i++)
            {
                m_pStdForce[i].N = stream.ReadSingle();
                m_pStdForce[i].Mx = stream.ReadSingle();
                m_pStdForce[i].My = stream.ReadSingle();
                m_pStdForce[i].Vx = stream.ReadSingle();
                m_pStdForce[i].Vy = stream.ReadSingle();
                m_pStdForce[i].T = stream.ReadSingle();
                m_pStdForce[i].chType = stream.ReadByte();
            }

            m_cBasicForceForBase.N = stream.ReadSingle();   //供墙的配筋计算使用的内力
            m_cBasicForceForBase.Mx = stream.ReadSingle();
            m_cBasicForceForBase.My = stream.ReadSingle();
            m_cBasicForceForBase.Vx = stream.ReadSingle();
            m_cBasicForceForBase.Vy = stream.ReadSingle();
            m_cBasicForceForBase.T = stream.ReadSingle();
            m_cBasicForceForBase.chType = stream.ReadByte();

            m_cStdForceForBase.N = stream.ReadSingle();
            m_cStdForceForBase.Mx = stream.ReadSingle();
            m_cStdForceForBase.My = stream.ReadSingle();
            m_cStdForceForBase.Vx = stream.ReadSingle();
            m_cStdForceForBase.Vy = stream.ReadSingle();
            m_cStdForceForBase.T = stream.ReadSingle();
            m_cStdForceForBase.chType = stream.ReadByte();

            m_cQuasiForceForBase.N = stream.ReadSingle();
            m_cQuasiForceForBase.Mx = stream.ReadSingle();
            m_cQuasiForceForBase.My = stream.ReadSingle();
            m_cQuasiForceForBase.Vx = stream.ReadSingle();
            m_cQuasiForceForBase.Vy = stream.ReadSingle();
            m_cQuasiForceForBase.T = stream.ReadSingle();
            m_cQuasiForceForBase.chType = stream.ReadByte();

            // m_pBasicMaxMinForce and m_pStdMaxMinForce are reallocated here to hold 20 entries.
            m_pBasicMaxMinForce = new SFORCE[20];
            m_pStdMaxMinForce = new SFORCE[20];
            // The two fixed blocks take 20 × 25 = 500 bytes each from the stream.
            for (short i = 0; i < 20; i++)
            {
                m_pBasicMaxMinForce[i].N = stream.ReadSingle();   //长度等于所段梁的段个数
                m_pBasicMaxMinForce[i].Mx = stream.ReadSingle();
                m_pBasicMaxMinForce[i].My = stream.ReadSingle();
                m_pBasicMaxMinForce[i].Vx = stream.ReadSingle();
                m_pBasicMaxMinForce[i].Vy = stream.ReadSingle();
                m_pBasicMaxMinForce[i].T = stream.ReadSingle();
                m_pBasicMaxMinForce[i].chType = stream.ReadByte();
            }

            for (short i = 0; i < 20; i++)
            {
                m_pStdMaxMinForce[i].N = stream.ReadSingle();
                m_pStdMaxMinForce[i].Mx = stream.ReadSingle();
                m_pStdMaxMinForce[i].My = stream.ReadSingle();
                m_pStdMaxMinForce[i].Vx = stream.ReadSingle();
                m_pStdMaxMinForce[i].Vy = stream.ReadSingle();
                m_pStdMaxMinForce[i].T = stream.ReadSingle();
                m_pStdMaxMinForce[i].chType = stream.ReadByte();
            }

            m_fDown = stream.ReadSingle();
            m_fUp = stream.ReadSingle();
            m_fLowDown = stream.ReadSingle();
            m_fPunchRatio = stream.ReadSingle();
            m_fShearRatio = stream.ReadSingle();
            m_fLocRatio = stream.ReadSingle();

            numpos.x = stream.ReadSingle();					//字符的位置
            numpos.y = stream.ReadSingle();

            // The size fields are read back in the same type, B, H, U, T, D, F order that Write
            // uses.
            m_pSize.type = stream.ReadSByte();
            m_pSize.B = stream.ReadSingle();
            m_pSize.H = stream.ReadSingle();
            m_pSize.U = stream.ReadSingle();
            m_pSize.T = stream.ReadSingle();
            m_pSize.D = stream.ReadSingle();
            m_pSize.F = stream.ReadSingle();

            // Counts of zero are raised to 1 only after all loops have run, so no record is
            // consumed for them; this matches the padded one-entry arrays allocated above.
            if (m_iBasicForceNum == 0)
                m_iBasicForceNum = 1;

            if (m_iStdForceNum == 0)
                m_iStdForceNum = 1;
            return true;
        }

        /// <summary>
        /// Writes a 16-bit hole count, then nine values per hole in a fixed order; a null HoleHead
        /// is written as zero holes.
        /// </summary>
        public void WriteHole(BinaryWriter stream)//墙内洞
        {
              
            // The count is narrowed to short, so only lists of up to 32767 holes fit the field.
            short number = 0;
            if(HoleHead != null)
                number = (short)HoleHead.Count;
            stream.Write(number);
            if(HoleHead != null)
            {
                foreach (TWallHole wallholl in HoleHead)
                {
                    stream.Write(wallholl.X);
                    stream.Write(wallholl.Y);
                    stream.Write(wallholl.B);
                    stream.Write(wallholl.H);
                    stream.Write(wallholl.x1);
                    stream.Write(wallholl.y1);
                    stream.Write(wallholl.x2);
                    stream.Write(wallholl.y2);
                    stream.Write(wallholl.thick);
                }
            }
        }

        /// <summary>
        /// Reads the count and hole records written by WriteHole; it always returns true.
        /// </summary>
        public bool ReadHole(BinaryReader stream)//墙内洞
        {
            short number = stream.ReadInt16();     //读入数据
            // With a count of 0 the list is not created, so an element saved with no holes loads
            // with HoleHead still null, the same state WriteHole treats as empty. Holes already in
            // an existing list are kept, and the loaded ones follow them.
            if (HoleHead == null && number > 0)
                HoleHead = new TLinkedList<TWallHole>();
            for (short i = 0; i < number; i++)
            {
                TWallHole wallholl = new TWallHole();
                wallholl.X = stream.ReadSingle();
                wallholl.Y = stream.ReadSingle();
                wallholl.B = stream.ReadSingle();
                wallholl.H = stream.ReadSingle();
                wallholl.x1 = stream.ReadSingle();
                wallholl.y1 = stream.ReadSingle();
                wallholl.x2 = stream.ReadSingle();
                wallholl.y2 = stream.ReadSingle();
                wallholl.thick = stream.ReadSingle();
                // Holes are appended to HoleHead, which is created above if it does not exist yet.
                HoleHead.AddLast(wallholl);
            }
            return true;
        }

        #endregion
    }

    /// <summary>
    /// A beam between (x1,y1) and (x2,y2) with a load list, a size, fixed-length force and area
    /// arrays, and binary Write/Read in matching order.
    /// </summary>
    public class TJBeam : TWGraph
    {
        public TLinkedList<CFemLoad> m_pLoadHead;			//荷载链
        public TBH m_pSize;				//梁尺寸
        //梁上的力
        public float x1, y1;       //中轴线的坐标点
        public float x2, y2;

        /// <summary>
        /// The lengths 5, 5, 5, 5 and 2 set by these initializers are the exact loop counts in
        /// Write and Read. Read fills these arrays in place and does not reallocate them.
        /// </summary>
        public SFORCE[] m_pBasicMaxMoment = new SFORCE[5];
        public SFORCE[] m_pBasicMinMoment = new SFORCE[5];
        public SFORCE[] m_pBasicMaxV = new SFORCE[2];
        /*拉梁通常理解的拉力，符号是ETABS中的符号	  ^
					                                      | 
					                                      | ----->>>>>>
					                                      | sign = (SFORCE,N)
					                                      */
        public SFORCE m_BasicMaxT;
        public float[] m_fmaxAs = new float[5];				//配筋大小
        public float[] m_fminAs = new float[5];
        public float m_fBeamEndAv;
        public float m_fFlangeAs;
        public float m_fFlangePunch;
        public float m_fFlangeShear;
        public float m_fBeamAst;
        public float m_fLQuasiMoment;
        public float m_fMQuasiMoment;
        public float m_fRQuasiMoment;
        public short m_oDivideSec;						//分布数
        public bool m_bLeft, m_bRight;						//左右边界是否断开
        public sbyte m_chTravel;							//已改为梁的方向，不明确左右

        /// <summary>
        /// Creating the load list and a default 0.2 × 0.5 size here lets Read fill m_pSize and
        /// append loads without null checks.
        /// </summary>
        public TJBeam()
        {
            graphtype = WGraphType.G_JBEAM;
            m_pLoadHead = new TLinkedList<CFemLoad>();
            m_pSize = new TBH(0.2f, 0.5f);
        }
        ~TJBeam()
        {
            if (m_pLoadHead != null)
            {
                m_pLoadHead.Clear();
                m_pLoadHead = null;
            }

            m_pSize = null;
        }

        #region 写入读取
        /// <summary>
        /// Layout: tag, number, layer name, end points, size, m_oDivideSec, 5 max and 5 min
        /// moments, 2 shears, the torsion record, three quasi moments, 5 + 5 areas, five single
        /// values, then the loads.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            // The layer name is passed with a width argument of 64, and Read uses the same width;
            // the two must stay equal.
            CyriLin.WriteString(stream, m_szGraphLayerName, 64);
            stream.Write(x1);
            stream.Write(y1);
            stream.Write(x2);
            stream.Write(y2);
            stream.Write(m_pSize.type);
            stream.Write(m_pSize.B);
            stream.Write(m_pSize.H);
            stream.Write(m_pSize.U);
            stream.Write(m_pSize.T);
            stream.Write(m_pSize.D);
            stream.Write(m_pSize.F);
            stream.Write(m_oDivideSec);
            for (short i = 0; i < 5; i++)
            {
                WriteForce(m_pBasicMaxMoment[i], stream);
            }
            for (short i = 0; i < 5; i++)
            {
                WriteForce(m_pBasicMinMoment[i], stream);
            }
            for (short i = 0; i < 2; i++)
            {
                WriteForce(m_pBasicMaxV[i], stream);
            }
            WriteForce(m_BasicMaxT, stream);
            stream.Write(m_fLQuasiMoment);
            stream.Write(m_fMQuasiMoment);
            stream.Write(m_fRQuasiMoment);
            for (short i = 0; i < 5; i++)
            {
                stream.Write(m_fmaxAs[i]);
            }
            for (short i = 0; i < 5; i++)
            {
                stream.Write(m_fminAs[i]);
            }
            stream.Write(m_fBeamEndAv);
            stream.Write(m_fFlangeAs);
            stream.Write(m_fFlangePunch);
            stream.Write(m_fFlangeShear);
            stream.Write(m_fBeamAst);
            // Loads are written last because ReadLoad can stop early on an unknown type, and
            // nothing else follows them.
            WriteLoad(stream);
        }
        /// <summary>
        /// Like TJBrick.Read, this starts at number. Its result is ReadLoad's, so an unreadable
        /// load makes the whole element report failure after the fixed fields have already been
        /// filled.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            x1 = stream.ReadSingle();
            y1 = stream.ReadSingle();
            x2 = stream.ReadSingle();
            y2 = stream.ReadSingle();
            m_pSize.type = stream.ReadSByte();
            m_pSize.B = stream.ReadSingle();
            m_pSize.H = stream.ReadSingle();
            m_pSize.U = stream.ReadSingle();
            m_pSize.T = stream.ReadSingle();
            m_pSize.D = stream.ReadSingle();
            m_pSize.F = stream.ReadSingle();
            m_oDivideSec = stream.ReadInt16();
            for (short i = 0; i < 5; i++)
            {
                // Passing the element by ref lets ReadForce fill the array slot itself.
                ReadForce(ref m_pBasicMaxMoment[i], stream);
            }
            for (short i = 0; i < 5; i++)
            {
                ReadForce(ref m_pBasicMinMoment[i], stream);
            }
            for (short i = 0; i < 2; i++)
            {
                ReadForce(ref m_pBasicMaxV[i], stream);
            }
            ReadForce(ref m_BasicMaxT, stream);
            m_fLQuasiMoment = stream.ReadSingle();
            m_fMQuasiMoment = stream.ReadSingle();
            m_fRQuasiMoment = stream.ReadSingle();
            for (short i = 0; i < 5; i++)
            {
                m_fmaxAs[i] = stream.ReadSingle();
            }
            for (short i = 0; i < 5; i++)
            {
                m_fminAs[i] = stream.ReadSingle();
            }
            m_fBeamEndAv = stream.ReadSingle();
            m_fFlangeAs = stream.ReadSingle();
            m_fFlangePunch = stream.ReadSingle();
            m_fFlangeShear = stream.ReadSingle();
            m_fBeamAst = stream.ReadSingle();
            return ReadLoad(stream);
        }
        /// <summary>
        /// Writes a 16-bit load count, then lets each load write its own record; a null list is
        /// written as zero loads.
        /// </summary>
        public void WriteLoad(BinaryWriter stream)
        {
            short number = 0;
            if (m_pLoadHead != null)
                number = (short)m_pLoadHead.Count;
            stream.Write(number);
            if (m_pLoadHead != null)
            {
                foreach (CFemLoad load in m_pLoadHead)
                {
                    load.Write(stream);
                }
            }
        }
        /// <summary>
        /// For each load, reads a header of type, case number and coordinate, builds the matching
        /// load object, then lets it read the rest. Loads are appended to m_pLoadHead, so reading
        /// into a beam that already has loads keeps the old ones.
        /// </summary>
        public bool ReadLoad(BinaryReader stream)
        {
            short number = stream.ReadInt16();     //读入数据
            for (short i = 0; i < number; i++)
            {
                sbyte type = stream.ReadSByte();
                short commonNo = stream.ReadInt16();
                sbyte sbcoord = stream.ReadSByte();
                CFemLoad pload;
                // Only CFML_UNIFORCE is accepted; any other type ends the read. Loads read before
                // it stay in the list, and the stream is left after that load's header.
                if (type == (sbyte)LoadType.CFML_UNIFORCE)
                    pload = new CFemUniForce();
                else
                {
                    System.Windows.Forms.MessageBox.Show("无此类型梁荷载");
                    return false;
                }
                // The case number and coordinate come from the header read here, so pload.Read is
                // expected to start after those three fields.
                pload.m_oCaseNo = commonNo;
                pload.m_chCoord = sbcoord;
                if (pload.Read(stream) == false)
                    return false;
                m_pLoadHead.AddLast(pload);
            }
            return true;
        }
        #endregion
    }

}

/*
 * Defines the data held for pile and raft foundation members: default pile settings, wall-pile
 * options, soil layers, piles, rafts, text notes, and column and wall bases with their load
 * arrays. The graph classes derive from TWGraph and override its binary Write and Read. Each
 * constructor except TFColumnWall's sets graphtype to its own code from 31 to 36. Walls and
 * columns share the force fields of TFColumnWall. A wall adds per-segment arrays with 300 slots,
 * and piles and rafts each refer to a TEarthMat for soil data.
 */
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using HtmlAgilityPack;
using System.Drawing.Printing;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using PrivoNiaTools;
using System.Data.SQLite;
using Autodesk.Revit.UI.Events;
using System.Linq.Expressions;
using Autodesk.Revit.DB.Structure;
namespace PrivoNia
{
    /// <summary>
    /// Field initializers set the defaults, so a new instance starts at diameter 0.48, length 15,
    /// compression 600, tension 300 and mode 1. TWallPilePar repeats these same five fields and
    /// defaults.
    /// </summary>
    public class TPilePar
    {
        //桩的直径
        public float diameter = 0.48f;
        //桩插入土中的深度
        public float length = 15.0f;
        //桩所能承受的最大压力
        public float compressforce = 600.0f;
        //桩所能承受的最大拉力
        public float tensilforce = 300.0f;
        //桩的分布模式
        public sbyte m_chPileMode = 1;
    }
    //
    //类说明: 筏板桩数据
    //
    public class TWallPilePar
    {
        //是否考虑墙基桩
        public bool bWallPile = false;
        //地下室顶板板厚
        public float fBear_SlabThick;
        //是否考虑墙基桩区域板厚变化
        //当板厚不均匀时,距离筏板较近桩长取小值
        public bool bSlabLocalThicked = false;
        //墙基桩范围内板厚,小于该厚度桩全部退，大于该厚度桩最大退量
        public float fSlabLocalThick;
        //用于墙基桩的模式
        //桩墩沿墙基通长长度控制比
        //一般设置在0.5-1之间，如果设置大于1，则墙基桩全部设在矩形区域外
        public float fMinPileDisRat;

        //桩的直径
        public float diameter = 0.48f;
        //桩插入土中的深度
        public float length = 15.0f;
        //桩所能承受的最大压力
        public float compressforce = 600.0f;
        //桩所能承受的最大拉力
        public float tensilforce = 300.0f;
        //桩的分布模式
        public sbyte m_chPileMode = 1;
    }
    /////////////////////////////////////////////////////////
    ///
	/// 类 名: TEarthMat 
	///
	/// 说 明: 土壤参数
	///        ( 8 --- 10 )
	///
	/////////////////////////////////////////////////////////
    public class TEarthMat : TWGraph
    {
        /// <summary>
        /// x0, y0, numlayer and distance have no initializer, so they start at zero.
        /// </summary>
        public float x0,y0;
        public sbyte numlayer;
        public float distance;
        /// <summary>
        /// thick, Es and Eci are allocated together with 15 slots each, so any index used on them
        /// must stay between 0 and 14.
        /// </summary>
        public float[] thick = new float[15];
        public float[] Es = new float[15];
        public float[] Eci = new float[15];

        /// <summary>
        /// graphtype 35 marks this object apart from the other TWGraph subclasses here, which use
        /// 31 to 34 and 36.
        /// </summary>
        public TEarthMat()
        {
            graphtype = 35;
        }
        ~TEarthMat()
        {
        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
		}


    }



    //类说明: 桩构件
    //-----------------------------------------------------------------
    public class TPile : TWGraph
    {
        /// <summary>
        /// All pile geometry and capacity fields start at zero; none of the TPilePar defaults are
        /// copied in.
        /// </summary>
        public float m_fX0;
        public float m_fY0;
	    public float m_fDiameter;
	    public float m_fLength;
	    public float m_fCompressForce;
	    public float m_fTensileForce;
        public sbyte m_chPileMode;
        public float m_fPunchRatio;            //冲切比
	    public float m_fShearRatio;            //剪切比
	    public SFORCE m_cMaxN;
	    public SFORCE m_cMinN;
        public SFORCE m_cQuasiN;
        public float m_fDown;
	    /// <summary>
	    /// This TEarthMat reference is not created by the constructor, so it stays null until it is
	    /// assigned.
	    /// </summary>
	    public TEarthMat EarthMat;
        public SFORCE m_cMaxBasicN;

		/// <summary>
		/// Sets graphtype 36 so that piles can be told apart from rafts (33) and soil data (35).
		/// </summary>
		public TPile()
		{
            graphtype = 36;
	    }
        ~TPile()
        {
        }

		//[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
		{

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
		}

    }




    //
    // 类说明: 基础构件
    //
    public class TBear : TWGraph
    {
        public sbyte m_chBearType;           //筏板类型
        public sbyte piletype;
        /// <summary>
        /// The count is a short, and cornerpoint is not allocated here, so whoever fills the
        /// corners must create the array with at least numcornerpoint slots.
        /// </summary>
        public short numcornerpoint;
        public TCoord[] cornerpoint;
        /// <summary>
        /// pilepoint is also left null and is counted by numpile, so the same allocation rule
        /// applies as for the corners.
        /// </summary>
        public short numpile;
        public TCoord[] pilepoint;      //桩的位置
        /// <summary>
        /// All four TStrPos label positions are created at construction, so they are non-null on a
        /// new raft.
        /// </summary>
        public TStrPos numpos = new TStrPos();       //桩容许承载力编号的位置
        public TStrPos heighpos = new TStrPos();
        public TStrPos forcepos = new TStrPos();
        public TStrPos pilelenpos = new TStrPos();

        public TEarthMat EarthMat;

        public float x0, y0;
        public float angle;
        public short gbnum;
        public float[] XY;
        public short numxy;
        /// <summary>
        /// These fields are kept beside angle, but nothing in this class works them out from it, so
        /// any code that changes angle must also update them.
        /// </summary>
        public float cosangle, sinangle;
        public sbyte heighshow, forceshow, pilelenshow;    //标高承载力标注开关
        public sbyte list;         //标注排序方式
        public float DPRatio;       //集中力作用面积比例
        public float DPX, DPY;      //集中力作用位置
        public float D1, RNP, D0, RLL;
        public float HH0;
        public float m_fH;         //截面重心高度
        public float m_fDepth;     //筏板的埋深
        public float m_fEarthThick;    //筏板上方的填土厚度
        public float m_fMagCoefForEq;  //地震影响系数
        public float m_fMagCoefForWind;    //风荷载影响系数

        public float m_fDown;
        public float m_fUp;
        public float m_fLowDown;       //边角系数影响

        public sbyte m_chGDTallBuilding;        //是否是高层建筑
        public bool m_bIsEqComb;
        public bool m_bIsGuardComb;            //是否包括供电组合
        /// <summary>
        /// Each combination keeps 4 edge-stress slots. Any index into these arrays must stay
        /// between 0 and 3.
        /// </summary>
        public float[] m_fStdEdgeStress = new float[4];        ////标准组合边缘应力值,两值中取大		
        public float[] m_fBasicEdgeStress = new float[4];      //基本组合边缘应力值,两值中取大	
        public float[] m_fQuasiEdgeStress = new float[4];

        public float piledia;
        public TPile[] m_pPileInfo;
        /// <summary>
        /// The four node arrays and m_pElementThick are parallel and indexed by element, so each
        /// needs m_iNumOfElement entries. They are all null until they are allocated elsewhere.
        /// </summary>
        public int m_iNumOfElement;
        public int[] m_pEleNode1;
        public int[] m_pEleNode2;
        public int[] m_pEleNode3;
        public int[] m_pEleNode4;
        public float[] m_pElementThick;

        /// <summary>
        /// m_pNodex and m_pNodey hold one coordinate each per node and must both have m_iNumOfNode
        /// entries.
        /// </summary>
        public int m_iNumOfNode;
        public float[] m_pNodex;
        public float[] m_pNodey;
        /// <summary>
        /// The five CFinitResult arrays, one per load combination, are left null by the
        /// constructor.
        /// </summary>
        public CFinitResult[] m_pMaxBasicFinitNodeResult;    //边缘应力计算时,保存节点填距计算的之值
        public CFinitResult[] m_pMinBasicFinitNodeResult;
        public CFinitResult[] m_pMaxStdFinitNodeResult;
        public CFinitResult[] m_pMinStdFinitNodeResult;
        public CFinitResult[] m_pQuasiFinitNodeResult;

        /// <summary>
        /// This two-dimensional array is not allocated here, and its size is not fixed by this
        /// class.
        /// </summary>
        public float[,] m_pDistForStiff;     //存储每一个节点与他相邻的节点之间的距离,用于计算弹性地基梁系数

        public sbyte m_chCompMethod;         ////筏板计算方法	1 --- 交互数法  ；  0 ---  弹性地基梁 

        /// <summary>
        /// Sets graphtype 33 to mark a raft, the type that walls link to through m_pBranchBear.
        /// </summary>
        public TBear()
        {
            graphtype = 33;
        }
        ~TBear()
        {

        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
        }
    }



    //
    // 类 名: TWDDescrible   构件说明
    //
    public class TWDDescrible : TWGraph
    {
        public TStrPos despos = new TStrPos();

        /// <summary>
        /// Sets graphtype 34. despos is created when the field is declared, so it is ready before
        /// the constructor body runs.
        /// </summary>
        public TWDDescrible()
        {
            graphtype = 34;
        }
        ~TWDDescrible()
        {

        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
        }
    }


    //类 名: TFColumnWall
    //
    //-----------------------------------------------------------------

    public class TFColumnWall : TWGraph
    {
        /// <summary>
        /// The five arrays are allocated with 10 slots each, so any index into them must stay
        /// between 0 and 9.
        /// </summary>
        public float[] WNc = new float[10];  //风雪N
        public float[] WMx = new float[10];
        public float[] WMy = new float[10];
        public float[] WVx = new float[10];
        public float[] WVy = new float[10];
        public TStrPos numpos = new TStrPos();
        public short m_oGeoLayerNo;
        public sbyte m_chFormGraph;
        public short numcornerpoint;
        public TCoord[] cornerpoint;
        public short numforce;
        public float Nc, Mx, My, Vx, Vy;
        public TGraph Bear;
        /// <summary>
        /// x0, y0, angle and the section sizes Ac and Bc all start at zero.
        /// </summary>
        public float x0, y0;
        public float angle;
        public short bearnum;
        public short numofcol;
        public float Ac, Bc;
        public short m_iWorkNum;
	    /// <summary>
	    /// The force arrays are null on construction. The short count fields next to them must be
	    /// set by the code that allocates the arrays.
	    /// </summary>
	    public SFORCE[] m_pPreForce;   //标准工况数组
	    public short m_iBasicForceNum;
	    public SFORCE[] m_pBasicForce;  //基本组合内力数组
	    public short m_iStdForceNum;
	    public SFORCE[] m_pStdForce;  //标准组合内力数组
	    public SFORCE m_cBasicForceForBase;	  //用于基础计算基本组合平衡内力
	    public SFORCE m_cStdForceForBase;	  //用于基础计算的平衡内力
	    public SFORCE m_cQuasiForceForBase;  //准永久组合计算内力
	    public SFORCE[] m_pBasicMaxMinForce;//基本组合最大最小内力数组,用于基础验算的内力
	    public SFORCE[] m_pStdMaxMinForce; //标准组合最大最小内力数组,用于基础验算的内力
	    public float m_fDown;            //一般部位取
	    public float m_fUp;             //塔顶部位取
	    public float m_fLowDown;          //塔底部位取
	    public float m_fPunchRatio;       //冲切比
	    public float m_fShearRatio;       //剪切比
	    public float m_fLocalRatio;       //局压比

        /// <summary>
        /// Unlike its subclasses, this constructor leaves graphtype at the value the base class
        /// gives it.
        /// </summary>
        public TFColumnWall()
        {
            
        }
        ~TFColumnWall()
        {

        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
        }
    }




    //
    //  类 名: TFWall
    //
    //-----------------------------------------------------------------
    public class TFWall : TFColumnWall
    {
        /// <summary>
        /// The node pairs, per-segment balance forces and raft numbers all have 300 slots, so a
        /// segment index must stay below 300.
        /// </summary>
        public short[] m_iNode1 = new short[300];
        public short[] m_iNode2 = new short[300];
        public short m_iNumSegForForce;        //线上线段的个数
        /// <summary>
        /// These two-dimensional branch force arrays are not allocated here, so their sizes are set
        /// wherever they are first created.
        /// </summary>
        public SFORCE[,] m_pBranchPreForce;    //每一段上的荷载数组
        public SFORCE[,] m_pBranchBasicForce;    //每一段上的荷载数组
        public SFORCE[,] m_pBranchStdForce;    //每一段上的荷载数组
        public SFORCE[] m_cBranchBasicForceForBase = new SFORCE[300];  //每一段上基本组合平衡内力用于地基验算
        public SFORCE[] m_cBranchStdForceForBase = new SFORCE[300];   //每一段上的平衡内力用于地基验算
        public SFORCE[] m_cBranchQuasiForceForBase = new SFORCE[300];    //每一段上的平衡内力用于地基验算
        public SFORCE[,] m_pBranchBasicMaxMinForce;    //每一段上的基本组合荷载数组
        public SFORCE[,] m_pBranchStdMaxMinForce;    //每一段上的标准组合荷载数组
        public short[] m_oBearNos = new short[300];    //存储筏板序号
        /// <summary>
        /// m_pBranchBear, LineHead and innerpoint start null. numinnerpoint has to match the length
        /// of innerpoint once it is filled.
        /// </summary>
        public TBear[] m_pBranchBear;       //每一段上的筏板数组
        public TLinkedList<TLine> LineHead;   //线
        public short numinnerpoint;
        public TCoord[] innerpoint;

        /// <summary>
        /// Sets graphtype 31, which marks a wall as distinct from a column (32), although both
        /// share the fields of TFColumnWall.
        /// </summary>
        public TFWall()
        {
            graphtype = 31;
        }
        ~TFWall()
        {

        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
        }
    }


    //类 名: TFColumn
    //
    //-----------------------------------------------------------------
    public class TFColumn : TFColumnWall
    {
        /// <summary>
        /// diameter starts at zero, and m_pSize is not created by the constructor.
        /// </summary>
        public float diameter;
        public TBH m_pSize;    //柱截面尺寸
        /// <summary>
        /// Sets graphtype 32 for a column.
        /// </summary>
        public TFColumn()
        {
            graphtype = 32;
        }
        ~TFColumn()
        {

        }
        //[ 写入盘文件(二进制方式) ]
        public override void Write(BinaryWriter stream)
        {

        }
        //[ 读入盘文件(二进制方式) ]
        public override bool Read(BinaryReader stream)
        {

            return true;
        }


    }





}

/*
 * Data holders for the drawing state. They cover the canvas and current layers, project-wide
 * settings, text heights, colours, drawing-control parameters, layer switches, merge factors,
 * start numbers, the family types used for detail symbols, a bar-grouping record and a concrete
 * property table. None of these types has methods; each holds only fields and their defaults. The
 * fixed-size arrays are sized by MAXREINF and MAXTHROUGH, so code that indexes them must stay
 * within those bounds.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 绘图窗口：画布及当前标准层、几何层
    /// </summary>
    public class TDrawWindow
    {
        public const short STDLAYERString = 1;                     //基础所在的标准层号
        public TCanvasWin CanvasWin = new TCanvasWin();
        public short stdlayer = 1;
        public short geolayer = 1;
    }

    /// <summary>
    /// 施工图工程的总信息（读自 .PFD 工程文件）
    /// </summary>
    public class TWGeneralInform
    {
        public const int MAXREINF = 50;
        public short totalfloornum;
        public float x_minsize;
        public float y_minsize;
        public float x_maxsize;
        public float y_maxsize;
        public TStdfloor StdFloor;
        public TStdfloor BeamTable;
        public TStdfloor WCP;
        public TStdfloor ColSteel;
        public TConcreteClass ColConcreteClass;
        public TConcreteClass BeamConcreteClass;
        public TConcreteClass SlabConcreteClass;
        public TIntensityClass Mortar;
        public TIntensityClass Brick;
        public sbyte frameantiquakelevel;
        public float discountcoef = 1.0f;
        public short beammainsteel;
        public short colmainsteel;
        public short wallmainsteel;
        public short beamdensity;
        public short coldensity;
        public short walldistribute;
        public short slabsteelclass;
        public short steelno;
        public short steelreinforcedno;
        public sbyte chStructType;
        public sbyte chResultShowType;
        /// <summary>
        /// Both arrays start with MAXREINF (50) empty strings rather than nulls, so string
        /// operations on any slot work before it is set.
        /// </summary>
        public string[] chReinf = Enumerable.Repeat("", MAXREINF).ToArray();
        public string[] chReinfStr = Enumerable.Repeat("", MAXREINF).ToArray();
        public short oSlabReinfNum;
    }

    /// <summary>
    /// 施工图文字高度（图纸上的米）
    /// </summary>
    public class TShowFont
    {
        /// <summary>
        /// Heights are in drawing metres, so 0.0035 is 3.5 mm of text on the sheet.
        /// </summary>
        public float beamAg = 0.0035f;
        public float beamnumber = 0.0035f;
        public float beamsize = 0.003f;
        public float colnumber = 0.0035f;
        public float colAs = 0.003f;
        public float reinforce = 0.0025f;
        public float slabheigh = 0.003f;
        public float tabDimen = 0.0025f;
    }

    public class TGraphColor
    {
        /// <summary>
        /// Revit DB colours built from red, green and blue components.
        /// </summary>
        public Color Text = new Color(0, 0, 0);
        public Color ColWall = new Color(128, 128, 128);
        public Color Beam = new Color(0, 0, 255);
        public Color BeamTable = new Color(0, 0, 0);
        public Color Picked = new Color(255, 0, 0);
        public Color Reinforce = new Color(255, 0, 0);
    }

    /// <summary>
    /// 施工图控制参数（读自 .PFD 工程文件）
    /// </summary>
    public class TWorkDrawCtrl
    {
        public const int MAXTHROUGH = 100;
        public bool bBase;
        public short sscad;
        public sbyte IDensity;
        public sbyte colminhoop;
        public sbyte coltwoclasshoop;
        public sbyte chColI6As65;
        public sbyte chBeamI6As65;
        public sbyte chSlabI6As65;
        public sbyte chWallI6As65;
        public float bottomh;
        public short oAColMaxSteelDist;
        public short oYAColMaxSteelDist;
        public short oSlabThroughLayerNum;
        public short oThroughNum;
        /// <summary>
        /// Four parallel arrays of MAXTHROUGH entries; index i in each describes the same
        /// through-bar entry.
        /// </summary>
        public short[] oThroughLayerNos = new short[MAXTHROUGH];
        public short[] oThroughIntervals = new short[MAXTHROUGH];
        public sbyte[] chThroughTypes = new sbyte[MAXTHROUGH];
        public sbyte[] chThroughDiams = new sbyte[MAXTHROUGH];
        public float fColDensityBranchDist;
        public float fMaxOtherCrack = 0.3f;
        public float fMaxProofCrack = 0.2f;
        public float fGZColMaxSize;
        public float fMinSreinLen;
    }

    public class TStockGLayerItem
    {
        public bool bShow = true;
    }

    /// <summary>
    /// 梁钢筋的图层显示开关
    /// </summary>
    public class TStockGLayer
    {
        public TStockGLayerItem pBeamMajorXSteel = new TStockGLayerItem();
        public TStockGLayerItem pBeamMajorYSteel = new TStockGLayerItem();
        public TStockGLayerItem pBeamSecondXSteel = new TStockGLayerItem();
        public TStockGLayerItem pBeamSecondYSteel = new TStockGLayerItem();
    }

    /// <summary>
    /// 归并系数
    /// </summary>
    public class TGBRatio
    {
        public short gbint = 50;
        public float gbcol;
        public float gbmajor;
        public float gbsecond;
        public float ratio;
        public float fAColMergeDist;
    }

    /// <summary>
    /// 构件编号的起始号
    /// </summary>
    public class TFromNumber
    {
        /// <summary>
        /// Every numbering sequence starts at 1 by default.
        /// </summary>
        public short column = 1;
        public short majorbeam = 1;
        public short secondbeam = 1;
        public short slab = 1;
        public short oLLBeamFirstNo = 1;
        public short oXLBeamFirstNo = 1;
    }

    public class CStartNumber
    {
        /// <summary>
        /// Integer start numbers for columns, main beams, secondary beams and slabs, also starting
        /// at 1.
        /// </summary>
        public int m_iCol = 1;
        public int m_iMBeam = 1;
        public int m_iSBeam = 1;
        public int m_iSlab = 1;
    }

    /// <summary>
    /// 施工图所用的详图族类型
    /// </summary>
    public class TGraphFamily
    {
        public FamilySymbol SlabSreinfamilySymbolThroughSrein;
        public FamilySymbol SlabSreinfamilySymbolDoubleStrecth;
        public FamilySymbol SlabSreinfamilySymbolSingleStrecth;
        public FamilySymbol SlabBreinfamilySymbolXieHook;
        public FamilySymbol SlabBreinfamilySymbolNoHook;
        public FamilySymbol SlabBreinfamilySymbolCircleHook;
        public FamilySymbol BeamConForcefamilySymbol0;
        public FamilySymbol BeamConForcefamilySymbol90;
    }

    /// <summary>
    /// 板负筋、正筋的归类
    /// </summary>
    public struct TSreinSort
    {
        /// <summary>
        /// Parallel lists, null until created. Copying this struct copies the list references, so
        /// both copies share the same lists.
        /// </summary>
        public List<sbyte> diameter;
        public List<short> interval;
        public List<short> length;
        public int number;
    }

    /// <summary>
    /// 混凝土材料表：C15 起每 5 一级的弹性模量、抗压设计值、抗拉标准值（N/mm2）
    /// </summary>
    public class TConcreteMat
    {
        /// <summary>
        /// Index i corresponds to grade C(15+5i), so the 14 entries run from C15 to C80. For C30,
        /// index 3 gives E 3.00e4, fc 14.3 and ftk 2.01.
        /// </summary>
        public float[] fE = { 2.20e4f, 2.55e4f, 2.80e4f, 3.00e4f, 3.15e4f, 3.25e4f, 3.35e4f, 3.45e4f, 3.55e4f, 3.60e4f, 3.65e4f, 3.70e4f, 3.75e4f, 3.80e4f };
        public float[] fFc = { 7.2f, 9.6f, 11.9f, 14.3f, 16.7f, 19.1f, 21.1f, 23.1f, 25.3f, 27.5f, 29.7f, 31.8f, 33.8f, 35.9f };
        public float[] fFtk = { 1.27f, 1.54f, 1.78f, 2.01f, 2.20f, 2.39f, 2.51f, 2.64f, 2.74f, 2.85f, 2.93f, 2.99f, 3.05f, 3.11f };
    }
}

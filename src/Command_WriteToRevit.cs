/*
 * Imports a structural model read through the CssCadInterface calls into the active Revit document
 * as columns, beams, walls, slabs and wall openings. Execute shows the settings dialog with this
 * command set as its parent. The overload of ConvertGSToRevit that takes that dialog does the
 * import: it copies the chosen layers and component switches into fields, opens the model, and in
 * a first transaction adds shared parameters and levels and creates the static design and geometry
 * helpers. A second transaction walks each standard layer, turns each component into a marshalled
 * struct and dispatches it by its name to a Form method; that method resolves levels and offsets
 * and places the element. Walls with openings are queued and cut once each layer is done. The run
 * ends by styling and activating a 3D view.
 */
#region Namespaces

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

#endregion // Namespaces

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]                                   //工作模式
    [Regeneration(RegenerationOption.Manual)]                               //再生模式
    [Journaling(JournalingMode.NoCommandData)]                              //日志模式
    public partial class Command_WriteToRevit : IExternalCommand
    {
        #region 全局属性变量列表
        /// <summary>
        /// 全局属性列表
        /// </summary>
        public String m_sPath = "";                                     //读取三维结构计算模型文件数据
        /// <summary>
        /// Set at the start of the command-data overload. Later used to reach the active UI
        /// document when the import switches the active view and when arc beams are created.
        /// </summary>
        private UIApplication m_revit;                                  //当前的revit应用文件
        private Document m_Doc;                                         //当前活动的revit文档
        private int m_sscad;                                            //Revit转换文件中标准层号
        /// <summary>
        /// Filled by reference in RENVEVEL.Initialize. Then passed unchanged to every
        /// bFormWallColu, bFormBeamSlab and GetJianLayerAndHeight call, so it must be set before
        /// any component is placed.
        /// </summary>
        private float m_bottomh = 0.0f;                                 //标准层底标高到revit文件中时的标高
        /// <summary>
        /// Copied from the dialog's m_fLayerZ at the start of the import and passed into
        /// RENVEVEL.Initialize and each fallback level lookup.
        /// </summary>
        private float m_bheight = 0.0f;                                 //衔接判断标准层
        public int m_iLayerNo = 1;                                      //标准层层号
        public float m_fLayerZ = 0.0f;                                  //起始工作层层高
        /// <summary>
        /// Filled by RENVEVEL.Initialize. Added to a component's model Z before the
        /// TGsGlobal.States level lookups; the RENVEVEL fallback lookups get the raw model Z
        /// instead.
        /// </summary>
        private float m_fRevitBootomH;                                  //导入revit的构件的底标高
        /// <summary>
        /// The level count and the height array are outputs of RENVEVEL.Initialize. m_fJianHeight
        /// stays null until that call runs.
        /// </summary>
        private int m_iNumJian = 0;                                     //Revit模型中建层数
        private float[] m_fJianHeight;                                  //Revit模型建层高度
        /// <summary>
        /// One Transaction object serves both phases of the import: parameters and levels, then
        /// element creation. It is also passed by reference to the family symbol getters, and
        /// during creation it is published in TGsGlobal.States.m_ptransAction.
        /// </summary>
        public Transaction m_Trans;                                     //事务管理，用于执行某次特定的操作
        /// <summary>
        /// Static, so the setting outlives a single command instance. It gates the slab tag symbol
        /// lookup, the tag type changes after creation, and the tags on arc beams and on walls
        /// flagged by ColWallDHGSCADToRevit.
        /// </summary>
        public static bool m_bFormTag = false;                          //是否形成属性标注
        /// <summary>
        /// 各类构件是否读取信息
        /// </summary>
        public bool m_bReadCol = true;                                  //是否导入GSCAD柱构件
        public bool m_bReadBeam = true;                                 //是否导入GSCAD梁构件
        public bool m_bReadSecondBeam = true;                           //是否导入GSCAD次梁构件
        public bool m_bReadWall = true;                                 //是否导入GSCAD墙构件
        public bool m_bReadWallHole = true;                             //是否导入GSCAD墙洞口
        public bool m_bReadSlab = true;                                 //是否导入GSCAD板构件
        /// <summary>
        /// The import appends one entry per dialog layer. The list then goes to RENVEVEL.Initialize
        /// and to the bFormWallColu and bFormBeamSlab range checks.
        /// </summary>
        public List<LayerInfo> m_LayerInfo = new List<LayerInfo>();     //GSCAD层信息
        /// <summary>
        /// Static level table. RENVEVEL.Initialize fills it by reference, and every fallback
        /// GetJianLayerAndHeight call reads it.
        /// </summary>
        public static SortedList m_levels = new SortedList();
        /// <summary>
        /// Queue of walls that have openings. The wall methods add to it while a layer is placed;
        /// after the layer, CreateHole consumes the queue and it is cleared.
        /// </summary>
        public TLinkedList<THoleParam> m_pHoleParamHead = new TLinkedList<THoleParam>();   //构件洞口属性
        #endregion

        #region 构件属性参数命名空间
        /// <summary>
        /// 梁
        /// </summary>
        public static SBeamDesign m_pSBeamDesign = null;                            //梁设计参数
        /// <summary>
        /// Tag symbols. A Form method skips a tag when its symbol is null.
        /// </summary>
        public static FamilySymbol m_BeamTagfamilySymbol = null;                    //梁标记族类型
        public static TLineBeam m_pLineBeam = null;                                 //梁元素线几何数据
        public static TArcBeam m_pArcBeam = null;                                   //梁元素弧几何数据

        public static FamilySymbol m_BeamLoadTagfamilySymbol = null;                //梁荷载标记族类型

        /// <summary>
        /// 板
        /// </summary>
        public static SSlabDesign m_pSSlabDesign = null;                            //板设计参数
        public static FamilySymbol m_SlabTagfamilySymbol = null;                    //板标记族类型
        public static TSlab m_pSlab = null;
        public static FamilySymbol m_SlabLoadTagfamilySymbol = null;                //板荷载标记族类型

        /// <summary>
        /// 柱
        /// </summary>
        public static SColDesign m_pSColDesign = null;                              //柱设计参数
        public static FamilySymbol m_ColTagfamilySymbol = null;                     //柱标记族类型
        public static TO m_pCol = null;
        public static FamilySymbol m_ColLoadTagfamilySymbol = null;                 //柱荷载标记族类型

        /// <summary>
        /// 墙
        /// </summary>
        public static SWallDesign m_pSWallDesign = null;                            //墙设计参数
        public static FamilySymbol m_WallTagfamilySymbol = null;                    //墙标记族类型
        public static TLineWall m_pLineWall = null;
        public static TArcWall m_pArcWall = null;
        public static FamilySymbol m_WallLoadTagfamilySymbol = null;                //墙荷载标记族类型
        #endregion

        #region CSModel接口 导入Revit
        /// <summary>
        /// revit平台执行程序
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //更换的方法
            return ConvertGSToRevit(commandData);                           //方法一：通过界面参数控制CSModel接口导入Revit
        }
        /// <summary>
        /// GSCAD模型添加到Revit平台
        /// </summary>
        /// <param name="commandData"></param>
        /// <returns></returns>
        public Result ConvertGSToRevit(ExternalCommandData commandData)
        {
            // Command entry. It returns Succeeded once the dialog closes, whatever the import
            // inside it did. It returns Failed only when no document is active or the dialog fails
            // to initialise.
            m_revit = commandData.Application;                          //获取revit应用程序，包括正在激活的文档等
            m_Doc = m_revit.ActiveUIDocument.Document;                  //获取正在激活的revit文档
            //指向外部数据库的文件
            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            //获取正在编辑的文件
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);

            // Clears the shared current-element pointer so no element from an earlier command
            // carries into this one.
            TGsGlobal.States.m_pCurrentElement = null;
            if (m_Doc == null)
                return Result.Failed;
            // Derives layer data from the document's existing levels before the dialog is built.
            TGsGlobal.States.GetLayerInformFromHeigh();                     //从标高获得层信息
            //打开GSCAD接口
            FormReadRENVEVEL dlg = new FormReadRENVEVEL();
            // Gives the dialog this command, so the dialog has access to its fields and its import
            // overload.
            dlg.m_FatherCommand = this;
            // If initialisation fails, the dialog is never shown and the command reports failure.
            if (!dlg.Initialize())
                return Result.Failed;
            dlg.ShowDialog();                                                   //显示GSCAD接口界面
            dlg.Dispose();                                                      //关闭后释放，不留给退出时的终结器
            return Result.Succeeded;
        }
        /// <summary>
        /// byte[]转对象
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object BytesToStruct(byte[] bytes, Type type)
        {
            // Marshal.SizeOf gives the unmanaged size of the target struct. A shorter array is
            // swapped for a zero-filled one of full size, so the copy never reads past its end and
            // the result has every field at its default. A longer array is read only for its first
            // size bytes.
            int size = Marshal.SizeOf(type);
            if (bytes.Length < size)
            {
                bytes = new byte[size];
            }

            // The bytes are staged in unmanaged memory because PtrToStructure reads from a
            // pointer. The block is released as soon as the managed object exists.
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            //将byte数组拷贝到分配好的内存空间 
            Marshal.Copy(bytes, 0, structPtr, size);

            //将内存空间转换为目标结构体对象
            object obj = Marshal.PtrToStructure(structPtr, type);

            //释放内存空间
            Marshal.FreeHGlobal(structPtr);

            return obj;
        }

        #region 将GSCAD模型添加到Revit模型中
        /// <summary>
        /// 将GSCAD模型添加到Revit模型中
        /// </summary>
        /// <param name="dlg"></param>
        /// <returns></returns>
        public bool ConvertGSToRevit(FormReadRENVEVEL dlg)
        {
            #region 将GSCAD模型选择层添加到PrivoNia软件中
            // Counts the checked layers in the dialog.
            int count = 0;
            // Drops the last four characters of the project path, so "model.abc" becomes "model".
            // A name shorter than four characters makes Substring throw.
            string m_sPrjFileName = dlg.m_sPrjFileName.Substring(0, dlg.m_sPrjFileName.Length - 4);
            m_sscad = dlg.m_iLayerNo;                                           //获取接口中转换的标准层号
            m_bheight = dlg.m_fLayerZ;                                          //获取接口中标准层的层高
            m_bReadCol = dlg.m_bReadCol;                                        //柱是否转换
            m_bReadBeam = dlg.m_bReadBeam;                                      //梁是否转换
            m_bReadSecondBeam = dlg.m_bReadSecondBeam;                          //次梁是否转换（该属性被舍弃）
            m_bReadWall = dlg.m_bReadWall;                                      //墙是否转换
            m_bReadWallHole = dlg.m_bReadWallHole;                              //墙洞是否转换
            m_bReadSlab = dlg.m_bReadSlab;                                      //板是否转换
            LayerInfo linfo;
            linfo = new LayerInfo();
            //读取标准层，读到相关的m_LayerInfo

            for (int i = 0; i < dlg.m_LayerInfos.Count(); ++i)                  //逐标准层判断，加入GSCAD转换的层号
            {
                linfo.sLayerName = dlg.m_LayerInfos.ElementAt(i).sLayerName;    //标准层楼层号
                linfo.bChecked = dlg.m_LayerInfos.ElementAt(i).bChecked;        //标准层为空
                linfo.fLayerZ = dlg.m_LayerInfos.ElementAt(i).fLayerZ;          //标准层高程
                linfo.fLayerHeight = dlg.m_LayerInfos.ElementAt(i).fLayerHeight;//标准层层高
                m_LayerInfo.Add(linfo);                                         //将linfo存储到m_LayerInfo指向的dlg.m_LayerInfo中
                if (dlg.m_LayerInfos.ElementAt(i).bChecked)
                    ++count;
            }

            // The dialog must supply at least one layer; ElementAt(0) throws on an empty list.
            m_fLayerZ = dlg.m_LayerInfos.ElementAt(0).fLayerZ;                  //最下面的标准层位于Revit坐标的地方（往里导入标准层模型的时候需要一个第一个标准层的层高）
            //同时也是GSCAD中的默认0层所在的绝对标高位置（因为Revit中0层是相对标高，我们需要在GSCAD中默认层0设置为最下一个标准层）

            CssCadInterface.InitRENVEVEL(m_sPrjFileName);                          //初始化GSCAD接口（确认当前模型是哪个）
            // If the model cannot be read, the method returns before any transaction starts, so
            // the document is left unchanged.
            if (!CssCadInterface.ReadGSGenAndLayerInform())                     //读取GSCAD模型到接口
            {
                return false;
            }

            #endregion

            #region 参数添加
            // First transaction: shared parameters, application settings, levels and the helper
            // objects. It is committed before any component is placed.
            m_Trans = new Transaction(m_Doc, "添加共享参数和标高");               //事务管理
            m_Trans.Start();                                                    //事务管理启动

            // Adds the shared parameter groups the later design, material, load and numbering
            // writes rely on. AddMatShareParams runs three times, with arguments 1, 2 and 3.
            TGsGlobal.States.GraphGroup.AddHeighShareParams();
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            TGsGlobal.States.GraphGroup.AddMatShareParams(1);
            TGsGlobal.States.GraphGroup.AddMatShareParams(2);
            TGsGlobal.States.GraphGroup.AddMatShareParams(3);
            TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_StructConnections);            //自定义的参数
            TGsGlobal.States.GraphGroup.AddNumberShareParams();

            // Sets application-wide options: black background, structural analysis off, structural
            // as the default view discipline.
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.BackgroundColor = new Color(0, 0, 0);
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.IsStructuralAnalysisEnabled = false;
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.DefaultViewDiscipline = ViewDiscipline.Structural;

            // Builds the levels and fills m_bottomh, m_fRevitBootomH, m_iNumJian, m_fJianHeight
            // and m_levels by reference. Every later level lookup and range check reads these
            // outputs, so this call must come first.
            RENVEVEL.Initialize(m_Doc, m_LayerInfo, m_bheight, m_sscad, ref m_bottomh, ref m_fRevitBootomH, ref m_iNumJian, ref m_fJianHeight, ref m_levels);		 //将GSCAD中的标高信息读取到Revit的建层信息中

            TGsGlobal.States.m_cGeneralInform.WriteRENVEVELToRevit();              //将GSCAD读取的Revit标高信息转换为回馈

            #endregion
             
            #region 加载构件，材料信息
            #region 选择的标高数据生成建层信息列表
            // Fresh helpers on every run, so static state from an earlier import is replaced
            // before this one places anything.
            m_pSBeamDesign = new SBeamDesign();
            m_pLineBeam = new TLineBeam();
            m_pArcBeam = new TArcBeam();

            m_pSSlabDesign = new SSlabDesign();
            // The slab tag symbol is only looked up when tags are on; otherwise the static keeps
            // its earlier value.
            if (m_bFormTag)
                m_SlabTagfamilySymbol = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_StructConnections);
            m_pSlab = new TSlab();

            m_pSColDesign = new SColDesign();
            m_pCol = new TO();

            m_pSWallDesign = new SWallDesign();
            m_pLineWall = new TLineWall();
            m_pArcWall = new TArcWall();

            // Commits the first transaction.
            m_Trans.Commit();                                                   //加载构件完毕，提交事物
            #endregion

            #region 构件实例添加
            CssCadInterface.CGSSapGeneralInfrom info;
            info = new CssCadInterface.CGSSapGeneralInfrom();
            // Fills the general model info by reference; only totalfloornum is read from it here.
            CssCadInterface.GetGsSapGeneralInform(ref info);


            int totalfloornum = info.totalfloornum;                             //标准层总数据
            // A model with no standard layers ends the import here with true. Parameters and
            // levels are already committed, and no view is changed.
            if (totalfloornum < 1)
                return true;
            // Buffer of totalfloornum ints. Passing piLayerNo[0] by reference lets the interface
            // write the layer numbers into the array, and pNum receives the layer count that
            // bounds the loop below.
            int[] piLayerNo = new int[totalfloornum];
            int pNum = 0;

            CssCadInterface.GetStdLayerInform(ref pNum, ref piLayerNo[0]);      //获取模型中标准层信息
            CssCadInterface.CGSIOParams[] pParam;
            // One-slot array, reused for every component read in the loop.
            pParam = new CssCadInterface.CGSIOParams[1];

            // The failure options go on the transaction before it is started again. This routes
            // Revit warnings raised while elements are created to FailureHandler, and failure
            // messages are cleared if the transaction rolls back.
            FailureHandlingOptions failOpt = m_Trans.GetFailureHandlingOptions();   //事物管理类
            FailureHandler failureHandler = new FailureHandler();                   //事物管理启动
            failOpt.SetFailuresPreprocessor(failureHandler);
            failOpt.SetClearAfterRollback(true);
            m_Trans.SetFailureHandlingOptions(failOpt);
            // Second transaction: all element creation. It is also published through
            // TGsGlobal.States.m_ptransAction until the commit.
            m_Trans.Start("生成Revit墙柱梁板");                            //开启当前文件转换的构件启动
            TGsGlobal.States.m_ptransAction = m_Trans;

            #region 逐标准层转换

            int nFloorNum;
            int nGJNum;
            for (int ii = 0; ii < pNum; ii++)
            {
                // Spreads 0 to 97 percent over the layers. With pNum = 4, the first layer shows
                // floor(1*97/4) = 24 and the last shows 97, leaving 99 and 100 for the closing
                // steps.
                int percent = (int)Math.Floor((ii + 1) * 97.0 / pNum);          //构件百分比
                dlg.SetProgressInfo("正在转换第" + (ii + 1) + "标准层...", percent);
                // Loads one standard layer, by its 1-based number, into the interface's buffers
                // and returns how many components it holds.
                nFloorNum = CssCadInterface.WriteAStdLayerToParam(ii + 1);      //转换当前标准层到相应的变量中
                nGJNum = nFloorNum;                                             //标准层构件数量（当前的标准层，不提取上下层的数据）
                for (int jj = 0; jj < nGJNum; jj++)
                {
                    try
                    {
                        // Sizes the buffer to the struct and lets the interface fill it. Any
                        // exception while fetching or converting skips just that component.
                        byte[] iByte = new byte[Marshal.SizeOf(typeof(CssCadInterface.CGSIOParams))];
                        CssCadInterface.GetAGJParam(jj, iByte);                 //提取结构构件，并转换
                        pParam[0] = BytesToCGSIOParams(iByte);
                    }
                    catch
                    {
                        continue;
                    }
                    // The dispatcher's result is not checked, so a component that is filtered out
                    // or not placed does not stop the layer.
                    CreatRevitGJ(m_Doc, m_revit, pParam[0], jj);                //在当前revit模型中添加生成构件

                }
                // Openings are cut only after every component of the layer exists. Regenerate runs
                // first so the queued walls have up-to-date geometry.
                if (m_pHoleParamHead.Count > 0)                                 //洞口数据
                {
                    m_Doc.Regenerate();                                         //当前文档开启模型转换
                    CreateHole();                                               //在当前标准层生成洞口
                    // Empties the queue so the next layer does not cut the same walls again.
                    m_pHoleParamHead.Clear();
                }
                // Frees the interface's data for this layer before the next layer is loaded.
                CssCadInterface.DeleteAllGSData();                              //删除所有标准层的转换数据
            }
            #endregion

            // When tags are on, switches every tag kind and number tag kind to the configured
            // types, then hides all tags.
            if (m_bFormTag)                                                      //是否显示属性标记，实际sym对应族
            {
                TGsGlobal.States.GraphGroup.ChangeTagType(true, true, true, true, true,
                   true, true, true, null);
                TGsGlobal.States.GraphGroup.ChangeNumTagType(true, true, true, true, null);
                TGsGlobal.States.HideAllTag();
            }
            // Removes column and beam types that ended up with no instances.
            TGsGlobal.States.GraphGroup.DelNoUseColFamilyType(m_Doc);                   //删除柱子类型
            TGsGlobal.States.GraphGroup.DelNoUseBeamFamilyType(m_Doc);                  //删除梁的类型

            // Creates the 3D view that receives the overrides below and becomes active at the end.
            View3D view3d = RENVEVEL.CreateView3D(m_Doc, "三维视图");                        //创建.cfa 三维视图显示属性

            #region 视觉属性设置
            // Finds a solid fill pattern. First throws if the document has none, so at least one
            // solid fill pattern must exist.
            FilteredElementCollector hEle = new FilteredElementCollector(m_Doc);
            hEle.OfClass(typeof(FillPatternElement));
            FillPatternElement fPEle = null;
            fPEle = (from m in hEle where (m as FillPatternElement).GetFillPattern().IsSolidFill == true select m).First() as FillPatternElement;
            // Four categories, given by fixed ids, each get solid projection and cut fill in their
            // own colour, grey 220 lines and a surface transparency. The first three use 20, the
            // fourth uses 80. The second and fourth also turn their fill patterns visible.
            ElementId id = new ElementId(-2001330);
            OverrideGraphicSettings settings = view3d.GetCategoryOverrides(id);
            Color color = new Color(220, 220, 220);
            Color color1 = new Color(0, 210, 210);
            TGsGlobal.GS_SetProjectionFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetCutFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetProjectionFillColor(color1, ref settings);
            TGsGlobal.GS_SetCutFillColor(color1, ref settings);
            settings.SetCutLineColor(color);
            settings.SetProjectionLineColor(color);
            settings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(id, settings);

            ElementId id1 = new ElementId(-2000011);
            settings = view3d.GetCategoryOverrides(id1);
            Color color3 = new Color(0, 123, 0);
            TGsGlobal.GS_SetProjectionFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetCutFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetProjectionFillColor(color3, ref settings);
            TGsGlobal.GS_SetCutFillColor(color3, ref settings);
            settings.SetCutLineColor(color);
            settings.SetProjectionLineColor(color);
            TGsGlobal.GS_SetCutFillPatternVisible(true, ref settings);
            TGsGlobal.GS_SetProjectionFillPatternVisible(true, ref settings);
            settings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(id1, settings);

            ElementId id2 = new ElementId(-2001320);
            settings = view3d.GetCategoryOverrides(id2);
            Color color4 = new Color(0, 128, 192);
            TGsGlobal.GS_SetProjectionFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetCutFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetProjectionFillColor(color4, ref settings);
            TGsGlobal.GS_SetCutFillColor(color4, ref settings);
            settings.SetCutLineColor(color);
            settings.SetProjectionLineColor(color);
            settings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(id2, settings);

            ElementId id3 = new ElementId(-2000032);
            settings = view3d.GetCategoryOverrides(id3);
            Color color5 = new Color(200, 200, 200);
            TGsGlobal.GS_SetProjectionFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetCutFillPatternId(ref fPEle, ref settings);
            TGsGlobal.GS_SetProjectionFillColor(color5, ref settings);
            TGsGlobal.GS_SetCutFillColor(color5, ref settings);
            settings.SetCutLineColor(color);
            settings.SetProjectionLineColor(color);
            settings.SetSurfaceTransparency(80);
            TGsGlobal.GS_SetCutFillPatternVisible(true, ref settings);
            TGsGlobal.GS_SetProjectionFillPatternVisible(true, ref settings);
            view3d.SetCategoryOverrides(id3, settings);

            // Makes sure the rebar category is shown in the new view.
            Category normalCategory = m_Doc.Settings.Categories.get_Item(BuiltInCategory.OST_NormalRebar);
            view3d.SetCategoryHidden(normalCategory.Id, false);

            // For this fifth category only the surface transparency is changed, to 20.
            ElementId id4 = new ElementId(-2000151);
            settings = view3d.GetCategoryOverrides(id4);
            settings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(id4, settings);
            #endregion

            // Ends the creation transaction and clears the published reference, so nothing else
            // uses a finished transaction.
            m_Trans.Commit();
            TGsGlobal.States.m_ptransAction = null;
            #region 视图方向的建立
            // The active view is changed after the commit, with no transaction open. The two view
            // parameters are then set in a short transaction of their own.
            if (view3d != null)	    //三维视图不是空的就切换视图为三维
            {
                m_revit.ActiveUIDocument.ActiveView = view3d;
                Transaction trans1 = new Transaction(m_Doc);       //在当前文件下启动事务管理
                trans1.Start("Change to 3D view");                 //添加事务类型
                view3d.get_Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL).Set(1);                //将当前详细程度设置为粗略
                view3d.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE).Set(6);            //设置模型显示样式
                trans1.Commit();
            }
            #endregion

            // Frees the interface data once more before reporting completion.
            dlg.SetProgressInfo("删除接口占用内存", 99);
            CssCadInterface.DeleteAllGSData();
            dlg.SetProgressInfo("转换完毕！", 100);

            MessageBox.Show("模型转换完成！");                                   //显示模型转换完成
            return true;
            #endregion

            #endregion
        }
        #endregion
        #endregion

        #region 筛选
        /// <summary>
        /// 添加构件
        /// </summary>
        /// <param name="Doc"></param>添加柱，梁，板，墙构件到Revit模型中
        /// <param name="revit"></param>添加柱，梁，板，墙构件到Revit模型中
        /// <param name="pParam"></param>添加柱，梁，板，墙构件到Revit模型中
        /// <param name="iGJNo"></param>添加柱，梁，板，墙构件到Revit模型中
        /// <returns></returns>
        public bool CreatRevitGJ(Document Doc, UIApplication revit, CssCadInterface.CGSIOParams pParam, int iGJNo)
        {
            #region 添加族梁
            // Dispatches on an exact match of the component's name, so "圆弧梁" never falls into the
            // "梁" branch. A branch returns its Form method's result only when the matching read
            // switch is on. A switch that is off, axis and dimension names, 3D plate and rod
            // names, and unknown names all return false without creating anything.
            if (pParam.szName.Equals("圆弧梁"))    //添加圆弧梁
            {
                if (m_bReadBeam)
                {
                    return FormAnArcBeam(iGJNo, pParam);   //显示当前标高的圆弧梁
                }
            }
            else if (pParam.szName.Equals("梁"))   //添加直线梁
            {
                if (m_bReadBeam)
                {
                    return FormABeam(iGJNo, pParam);
                }
            #endregion

            #region 添加族墙
            }
            else if (pParam.szName.Equals("砖墙"))                              //添加砖墙
            {
                // Brick, arc and plain walls share m_bReadWall, and each calls its method with
                // flip and structural both true.
                if (m_bReadWall)
                {
                    return FormABrickWall(iGJNo, pParam, true, true);
                }
            }
            else if (pParam.szName.Equals("圆弧墙"))                             //添加圆弧墙
            {
                if (m_bReadWall)
                {
                    return FormAnArcWall(iGJNo, pParam, true, true);
                }
            }
            else if (pParam.szName.Equals("墙"))                                 //添加普通墙体
            {
                if (m_bReadWall)
                {
                    return FormAWall(iGJNo, pParam, true, true);
                }
            #endregion

            #region 添加族板
            }
            else if ((pParam.szName.Equals("板")))                                //添加板
            {
                // Slabs go to FormASlab with its flag true, and only when m_bReadSlab is on.
                if (m_bReadSlab)
                {
                    return FormASlab(iGJNo, pParam, true);
                }
            #endregion

            #region 添加族柱
            }
            else if (pParam.szName.Equals("L形柱"))                                //添加L形柱
            {
                // L, T, cross and plain columns share m_bReadCol, but each shape has its own
                // placement method.
                if (m_bReadCol)
                {
                    return FormALCol(iGJNo, pParam);
                }
            }
            else if (pParam.szName.Equals("T形柱"))                                //添加T形柱
            {
                if (m_bReadCol)
                {
                    return FormATCol(iGJNo, pParam);
                }
            }
            else if (pParam.szName.Equals("十形柱"))                                //添加十形柱
            {
                if (m_bReadCol)
                {
                    return FormAXCol(iGJNo, pParam);
                }
            }
            else if (pParam.szName.Equals("柱"))                                    //添加柱构件
            {
                if (m_bReadCol)
                {
                    return FormACol(iGJNo, pParam);
                }
            #endregion

            #region 添加族用于生成大空间自动洞口的轴线段
            }
            else if (pParam.szName.Equals("圆弧轴线段") ||
                pParam.szName.Equals("圆弧轴线") ||
                pParam.szName.Equals("轴线段") ||
                pParam.szName.Equals("轴线") ||
                pParam.szName.Equals("轴号") ||
                pParam.szName.Equals("圆弧尺寸线") ||
                pParam.szName.Equals("尺寸线"))
            {
            #endregion

            #region 用族形成三维板
            }
            else if (pParam.szName.Equals("三维板") ||
                pParam.szName.Equals("三维杆"))
            {
            }
            #endregion
            return false;
        }
        #endregion

        #region 柱梁
        /// <summary>
        /// 将梁柱构件转换到FamilySymbol中
        /// </summary>
        /// <param name="pParam"></param>
        public void FormColAndBeamSymbol(CssCadInterface.CGSIOParams pParam)
        {
            #region 添加列
            // Resolves the family symbol for a column or beam component without placing anything.
            // The first chain handles "柱" and "梁", the second the shaped columns, so any name
            // matches at most one call, and arc beams match none.
            if (pParam.szName.Equals("柱"))
            {
                if (m_bReadCol)
                {
                    RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
                }
            #endregion

            #region 添加梁
            }
            else if (pParam.szName.Equals("梁"))
            {
                if (m_bReadBeam)
                {
                    RENVEVEL.GetBeamFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
                }
            }
            #endregion
            #region 添加L形柱
            if (pParam.szName.Equals("L形柱"))
            {
                if (m_bReadCol)
                {
                    RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
                }

            #endregion

            #region 添加T形柱
            }
            else if (pParam.szName.Equals("T形柱"))
            {
                if (m_bReadCol)
                {
                    RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
                }
            }
            #endregion

            #region 添加十型柱
            else if (pParam.szName.Equals("十形柱"))
            {
                if (m_bReadCol)
                {
                    RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
                }
            }
            #endregion
        }
        #endregion

        #region 洞口
        /// <summary>
        /// 对于每一个洞创建孔
        /// </summary>
        public void CreateHole()
        {
            // Every queued element comes from one of the wall methods, so the cast to Wall holds.
            // Each opening is looked up by the component number stored with its wall.
            foreach (THoleParam it in m_pHoleParamHead)
            {
                TGsGlobal.States.GraphGroup.HoleRENVEVELToRevit(it.iGJNo, (Wall)(it.pEle));
            }
        }
        #endregion

        #region 自定义柱添加
        /// <summary>
        /// 修改柱的载入方式
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormACol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // Only classifies the column and calls the method that places it. It returns true
            // whenever no range check fails, even if nothing ends up placed.
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Column.x1;
            y1 = pParam.cGSIOParam.Column.y1;
            z1 = pParam.cGSIOParam.Column.z1;
            x2 = pParam.cGSIOParam.Column.x2;
            y2 = pParam.cGSIOParam.Column.y2;
            z2 = pParam.cGSIOParam.Column.z2;

            // If both ends match within 0.1 on every axis, the column is skipped and true is
            // returned.
            if (x1 - x2 > 0.1 || x1 - x2 < -0.1 || y1 - y2 > 0.1 || y1 - y2 < -0.1 || z1 - z2 > 0.1 || z1 - z2 < -0.1)
            {

                // After the swap, end 1 is the lower end. The slope and the range checks below
                // rely on that order.
                if (z1 > z2)                    //柱构件高度自动反转
                {
                    float tx, ty, tz;
                    tx = x1;
                    ty = y1;
                    tz = z1;
                    x1 = x2;
                    y1 = y2;
                    z1 = z2;
                    x2 = tx;
                    y2 = ty;
                    z2 = tz;
                }

                // More than 0.1 of offset in plan marks the column as inclined; otherwise it is
                // vertical.
                if (x1 - x2 > 0.1 || x1 - x2 < -0.1 || y1 - y2 > 0.1 || y1 - y2 < -0.1)    //柱构件判断不垂于平面的构架认为是梁
                {//斜柱
                    // Full 3D length. A length of 0.01 or less returns false before any angle is
                    // taken.
                    double risk = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2));
                    double a = 0.0;
                    // Angle above horizontal, from the rise over the length. Ends (0,0,0) and
                    // (3,0,1) give asin(1/3.162) = 0.322 rad, about 18 degrees. Ends (0,0,0) and
                    // (1,0,3) give about 1.249 rad, about 72 degrees.
                    if (risk > 0.01)
                        a = Math.Asin((z2 - z1) / risk);
                    else
                        return false;

                    // The limit is pi/6, or 30 degrees. Shallower members become beams and are
                    // range-checked on their top Z; steeper ones stay inclined columns and are
                    // checked on their bottom Z.
                    if (a < 0.5235987755982988)           //主要判断梁的邻界
                    {
                        if (!RENVEVEL.bFormBeamSlab(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, z2))
                            return false;
                        FormABeamFromXCol(iGJNo, pParam);                   //将该构件处理为梁
                    }
                    else
                    {
                        if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, z1))
                            return false;
                        FormAXieCol(iGJNo, pParam);                         //形成结构斜柱
                    }
                }
                else												//垂直放置柱
                {
                    // Vertical columns are checked on their bottom Z before placement.
                    if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, z1))
                        return false;
                    FormANormalCol(iGJNo, pParam);
                }
            }
            return true;
        }
        /// <summary>
        /// 放置正常柱
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormANormalCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // Re-reads the raw ends and repeats the swap, because the caller's swap changed only
            // its own locals.
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Column.x1;
            y1 = pParam.cGSIOParam.Column.y1;
            z1 = pParam.cGSIOParam.Column.z1;
            x2 = pParam.cGSIOParam.Column.x2;
            y2 = pParam.cGSIOParam.Column.y2;
            z2 = pParam.cGSIOParam.Column.z2;

            if (z1 > z2)
            {
                float tx, ty, tz;
                tx = x1;
                ty = y1;
                tz = z1;
                x1 = x2;
                y1 = y2;
                z1 = z2;
                x2 = tx;
                y2 = ty;
                z2 = tz;

            }

            // A null symbol means no column is placed, but the method still returns true.
            FamilySymbol pSymbol = RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);    //获取柱符号

            // Insertion point in plan at Z = 0. The column's height comes entirely from its two
            // levels and offsets.
            XYZ xyz1 = new XYZ(Utils.mToFeet(x1), Utils.mToFeet(y1), 0);             //获取柱插入点
            double d11, d21;
            d11 = d21 = 0;
            double angle;
            angle = Utils.dToHudu(pParam.cGSIOParam.Column.fAngle);

            Level pLevel1 = null;
            Level pLevel2 = null;

            // Bottom level first: the shared state is asked with the absolute height, z1 +
            // m_fRevitBootomH. If that lookup fails, RENVEVEL looks it up with the raw z1. For
            // example, z1 = 3.0 with m_fRevitBootomH = 0.5 asks the shared state for 3.5 and the
            // fallback for 3.0.
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, z1 + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, z1, ref pLevel1, ref d11, m_fLayerZ);
            }

            // The top end uses the non-"Down" lookup, with the same fallback.
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, z2 + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, z2, ref pLevel2, ref d21, m_fLayerZ);
            }


            // Placement needs a symbol and both levels; any of them missing skips placement
            // quietly.
            if (pSymbol != null && pLevel1 != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAColumnIns(iGJNo, m_Doc, xyz1, pSymbol, pLevel1, pLevel2, d11, d21, angle);//添加族列
            }
            return true;
        }
        /// <summary>
        /// 放置结构斜柱
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormAXieCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Column.x1;
            y1 = pParam.cGSIOParam.Column.y1;
            z1 = pParam.cGSIOParam.Column.z1;
            x2 = pParam.cGSIOParam.Column.x2;
            y2 = pParam.cGSIOParam.Column.y2;
            z2 = pParam.cGSIOParam.Column.z2;

            if (z1 > z2)
            {
                float tx, ty, tz;
                tx = x1;
                ty = y1;
                tz = z1;
                x1 = x2;
                y1 = y2;
                z1 = z2;
                x2 = tx;
                y2 = ty;
                z2 = tz;
            }

            FamilySymbol pSymbol = RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);

            //获取当前柱两端的标高信息
            Level pLevel1 = null;
            Level pLevel2 = null;
            double d11, d21;
            d11 = d21 = 0;
            // Both ends are resolved only through RENVEVEL.GetJianLayerAndHeight. There is no
            // shared-state lookup first, as there is for vertical columns.
            RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                m_iNumJian, m_fJianHeight, m_levels, z1, ref pLevel1, ref d11, m_fLayerZ);
            RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                m_iNumJian, m_fJianHeight, m_levels, z2, ref pLevel2, ref d21, m_fLayerZ);

            // Each end's Z is its level offset converted to feet, not the raw model Z, so both
            // points are relative to their own levels.
            XYZ xyz1 = new XYZ(Utils.mToFeet(x1), Utils.mToFeet(y1), Utils.mToFeet(d11));
            XYZ xyz2 = new XYZ(Utils.mToFeet(x2), Utils.mToFeet(y2), Utils.mToFeet(d21));
            double angle;
            angle = Utils.dToHudu(pParam.cGSIOParam.Column.fAngle);

            if (pSymbol != null && pLevel1 != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAXieColumnIns(iGJNo, m_Doc,
                   m_revit, xyz1, xyz2, pLevel1, pLevel2, pSymbol, d11, d21, angle);
            }
            return true;
        }
        /// <summary>
        /// 形成L形柱
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormALCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // The range check uses the column's bottom height, fDownH.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight,
                m_LayerInfo, pParam.cGSIOParam.LColumn.fDownH))
            {
                return false;
            }

            FamilySymbol pSymbol = RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);

            //求得L型柱的插入基点
            double angle;
            // Degrees to radians, done inline: 90 gives pi/2.
            angle = pParam.cGSIOParam.LColumn.fAngle * 3.141592653589793 / 180;
            // Moves the insertion point by half of (H - B1) along the column's direction. With H =
            // 0.6, B1 = 0.2 and angle 0 the point moves +0.2 in X; at 90 degrees it moves +0.2 in
            // Y instead.
            float fSubL = (float)(0.5 * (pParam.cGSIOParam.LColumn.H - pParam.cGSIOParam.LColumn.B1) * Math.Cos(angle));
            float fSubH = (float)(0.5 * (pParam.cGSIOParam.LColumn.H - pParam.cGSIOParam.LColumn.B1) * Math.Sin(angle));
            XYZ xyz1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.LColumn.x + fSubL), Utils.mToFeet(pParam.cGSIOParam.LColumn.y + fSubH), 0);

            double d11, d21;
            d11 = d21 = 0;
            // Turns the family by -90 degrees and wraps into 0 to 360, so fAngle 30 becomes -60
            // and then 300, while 120 becomes 30.
            float fRotAngle = pParam.cGSIOParam.LColumn.fAngle - 90;
            if (fRotAngle < 0)
                fRotAngle += 360;
            double d91 = Utils.dToHudu(fRotAngle);

            //添加支持荷载但不添加连接
            Level pLevel1 = null;
            Level pLevel2 = null;
            // Bottom from fDownH and top from z, each tried in the shared state first with
            // m_fRevitBootomH added, then through RENVEVEL with the raw value.
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.LColumn.fDownH + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.LColumn.fDownH, ref pLevel1, ref d11, m_fLayerZ);
            }
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.LColumn.z + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.LColumn.z, ref pLevel2, ref d21, m_fLayerZ);
            }
            if (pSymbol != null && pLevel1 != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAColumnIns(iGJNo, m_Doc, xyz1, pSymbol, pLevel1, pLevel2, d11, d21, d91);
            }
            return true;
        }

        /// <summary>
        /// 根据构件信息获取t型柱
        /// </summary>
        /// <param name="iGJNo">构件号</param>
        /// <param name="pParam">构件结构信息</param>
        /// <returns></returns>
        public bool FormATCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // The range check uses the T column's bottom height, fDownH.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.TColumn.fDownH))
            {
                return false;
            }

            FamilySymbol pSymbol = RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);

            //求得T形柱的插入基点
            XYZ xyz1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.TColumn.x), Utils.mToFeet(pParam.cGSIOParam.TColumn.y), 0);
            double d11, d21;
            d11 = d21 = 0;
            // Turns by -180 degrees and wraps, so fAngle 90 becomes 270 and 200 becomes 20.
            float fRotAngle = pParam.cGSIOParam.TColumn.fAngle - 180;       //求T型柱在模型中的布置角度
            if (fRotAngle < 0)
                fRotAngle += 360;
            double d91 = Utils.dToHudu(fRotAngle);

            //添加支持荷载但不添加连接
            Level pLevel1 = null;
            Level pLevel2 = null;
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.TColumn.fDownH + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.TColumn.fDownH, ref pLevel1, ref d11, m_fLayerZ);
            }
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.TColumn.z + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.TColumn.z, ref pLevel2, ref d21, m_fLayerZ);
            }
            if (pSymbol != null && pLevel1 != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAColumnIns(iGJNo, m_Doc, xyz1, pSymbol, pLevel1, pLevel2, d11, d21, d91);
            }
            return true;
        }

        /// <summary>
        /// 根据构件结构建立十形柱到revit模型中
        /// </summary>
        /// <param name="iGJNo">构件号</param>
        /// <param name="pParam">构件结构体信息</param>
        /// <returns></returns>
        public bool FormAXCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // The range check uses the cross column's bottom height, fDownH.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.XColumn.fDownH))
            {
                return false;
            }

            FamilySymbol pSymbol = RENVEVEL.GetColFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);

            XYZ xyz1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.XColumn.x), Utils.mToFeet(pParam.cGSIOParam.XColumn.y), 0);
            double d11, d21;
            d11 = d21 = 0;
            double angle;
            // The cross column keeps its stored angle with no extra turn, and its insertion point
            // is not shifted.
            angle = Utils.dToHudu(pParam.cGSIOParam.XColumn.fAngle);

            //添加支持荷载但不添加连接
            Level pLevel1 = null;
            Level pLevel2 = null;
            // Bottom from fDownH and top from z, each with the shared-state lookup first and the
            // RENVEVEL fallback second.
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.XColumn.fDownH + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.XColumn.fDownH, ref pLevel1, ref d11, m_fLayerZ);
            }

            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.XColumn.z + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.XColumn.z, ref pLevel2, ref d21, m_fLayerZ);
            }

            if (pSymbol != null && pLevel1 != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAColumnIns(iGJNo, m_Doc, xyz1, pSymbol, pLevel1, pLevel2, d11, d21, angle);
            }
            return true;
        }
        #endregion

        #region 墙实例添加
        /// <summary>
        /// 根据构件号和构件结构信息添加
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <param name="flip"></param>墙体状态指示
        /// <param name="structural"></param>结构状态指示
        /// <returns></returns>
        public bool FormAWall(int iGJNo, CssCadInterface.CGSIOParams pParam,
            bool flip = true, bool structural = true)
        {
            // The range check uses the wall's bottom Z; a wall outside the imported range returns
            // false.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.Wall.z1))
            {
                return false;
            }

            //构建墙类型的类型
            String s21 = "GS-混凝土墙- ";
            float wallWidth = Utils.mTomm10Model(pParam.cGSIOParam.Wall.T);
            s21 += wallWidth.ToString();
            WallType pWallType = RENVEVEL.GetWallType(m_Doc, "外部 - 300mm 混凝土", s21, wallWidth, 0);
            if (pWallType == null)
                return false;

            #region 墙底部顶部标高
            //添加底部标高
            double d11, d21;
            d11 = d21 = 0;
            Level pLevel1 = null;
            Level pLevel2 = null;
            // Bottom from z1 and top from z2, each tried in the shared state first with
            // m_fRevitBootomH added, then through RENVEVEL.
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.Wall.z1 + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.Wall.z1, ref pLevel1, ref d11, m_fLayerZ);
            }

            //添加顶部标高
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.Wall.z2 + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.Wall.z2, ref pLevel2, ref d21, m_fLayerZ);
            }

            // The lookups return offsets in model units; Wall.Create and the offset parameters
            // need feet.
            d11 = Utils.mToFeet(d11);
            d21 = Utils.mToFeet(d21);
            #endregion

            // The height passed to Wall.Create is only a starting value. The top constraint and
            // top offset set below decide where the wall actually ends.
            double height = Utils.mToFeet(pParam.cGSIOParam.Wall.z2 - pParam.cGSIOParam.Wall.z1);
            // Both ends lie at Z = 0, and only plan length counts. Line.CreateBound throws if the
            // two plan points coincide.
            XYZ xyzStart = new XYZ(Utils.mToFeet(pParam.cGSIOParam.Wall.x1), Utils.mToFeet(pParam.cGSIOParam.Wall.y1), 0);          //构件起点
            XYZ xyzEnd = new XYZ(Utils.mToFeet(pParam.cGSIOParam.Wall.x2), Utils.mToFeet(pParam.cGSIOParam.Wall.y2), 0);           //构件终点
            Line geomLine = Line.CreateBound(xyzStart, xyzEnd);

            Wall pWall = null;
            //添加墙构件
            if (pWallType != null && pLevel1 != null && pLevel2 != null)
            {
                // The wall is created on the bottom level with the bottom offset, then
                // re-constrained between the two levels.
                pWall = Wall.Create(m_Doc, geomLine, pWallType.Id, pLevel1.Id, height, d11, flip, structural);
            }
            if (pWall != null)
            {
                // Sets the wall's key reference parameter to 0 when the parameter exists.
                Parameter para = pWall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM);
                if (para != null)
                {
                    para.Set(0);
                }
                // Writes the base level, top level and both offsets. The wall then follows both
                // levels instead of keeping a fixed height.
                Parameter pWallLevelBase = pWall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                Parameter pWallLevelTop = pWall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                Parameter pWallLevelOffsetBase = pWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                Parameter pWallLevelOffsetTop = pWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);

                if (pWallLevelBase != null)
                {
                    ElementId pl1 = pLevel1.Id;
                    pWallLevelBase.Set(pl1);
                }
                if (pWallLevelTop != null)
                {
                    ElementId pl2 = pLevel2.Id;
                    pWallLevelTop.Set(pl2);
                }
                if (pWallLevelOffsetBase != null)
                {
                    pWallLevelOffsetBase.Set(d11);
                }
                if (pWallLevelOffsetTop != null)
                {
                    pWallLevelOffsetTop.Set(d21);
                }
                // Writes the design parameters for this component number. A property tag of kind
                // 22 is added only when design properties were set and a wall tag symbol exists.
                m_pSWallDesign.RENVEVELToRevit(iGJNo, pWall);     //墙构件
                if (m_pSWallDesign.IsPropertySet(pWall) && m_WallTagfamilySymbol != null)
                {
                    m_pLineWall.m_ele = pWall;
                    m_pLineWall.GetParamFromElement(null);
                    m_pLineWall.AddPropertyTag(m_WallTagfamilySymbol, 22);
                }
                // A positive result from the load writer means loads were attached. The shared
                // line-wall helper is rebound only when it points at another element, so
                // GetParamFromElement is not run twice for the same wall.
                if (TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pWall) > 0)
                {
                    if (m_pLineWall.m_ele == null || (m_pLineWall.m_ele.Id != pWall.Id))
                    {
                        m_pLineWall.m_ele = pWall;
                        m_pLineWall.GetParamFromElement(null);
                    }
                    if (m_WallLoadTagfamilySymbol != null)
                    {
                        m_pLineWall.AddPropertyTag(m_WallLoadTagfamilySymbol, 2);
                    }       //墙荷载标注族不是空
                }

                // When this wall-related check passes and tags are on, a tag of kind 32 is added
                // with no symbol.
                if (TGsGlobal.States.GraphGroup.ColWallDHGSCADToRevit(iGJNo, pWall))
                {
                    if (m_bFormTag)
                    {
                        if (m_pLineWall.m_ele == null || (m_pLineWall.m_ele.Id != pWall.Id))
                        {
                            m_pLineWall.m_ele = pWall;
                            m_pLineWall.GetParamFromElement(null);
                        }
                        m_pLineWall.AddPropertyTag(null, 32);
                    }
                }
                // GetGJHoleNum takes the component number by reference. The queued entry stores
                // the value after the call, which CreateHole later hands to the opening writer.
                if (m_bReadWallHole)
                {
                    if (CssCadInterface.GetGJHoleNum(ref iGJNo) > 0)
                    {
                        THoleParam holep;
                        holep = new THoleParam();
                        holep.iGJNo = iGJNo;
                        holep.pEle = pWall;
                        m_pHoleParamHead.AddLast(holep);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 添加砖墙构件
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <param name="flip"></param>
        /// <param name="structural"></param>
        /// <returns></returns>
        public bool FormABrickWall(int iGJNo, CssCadInterface.CGSIOParams pParam,
            bool flip = true, bool structural = true)
        {
            // Brick walls follow the concrete wall steps with a different type name, template and
            // kind 1. They write no design parameters and get no property tag, and they return
            // false when no wall is created.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.BrickWall.z1))
            {
                return false;
            }

            //获取砖墙厚度
            string s21 = String.Format("GS-砖墙-");
            float wallWidth1 = Utils.mTomm10Model(pParam.cGSIOParam.BrickWall.T);
            s21 += wallWidth1.ToString();
            // A missing brick type ends the method with false before any levels are looked up.
            WallType pWallType = RENVEVEL.GetWallType(m_Doc, "常规 - 200mm", s21, wallWidth1, 1);       //创建墙的类型
            if (pWallType == null)
                return false;

            #region 墙底部顶部标高
            double d11, d21;
            Level pLevel1 = null;
            Level pLevel2 = null;
            d11 = d21 = 0;
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.BrickWall.z1 + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.BrickWall.z1, ref pLevel1, ref d11, m_fLayerZ);
            }

            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.BrickWall.z2 + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.BrickWall.z2, ref pLevel2, ref d21, m_fLayerZ);
            }
            // Offsets are converted to feet after both lookups, as the wall creation and offset
            // parameters need.
            d11 = Utils.mToFeet(d11);
            d21 = Utils.mToFeet(d21);
            #endregion
            // Height, X, Y and the levels all come from the BrickWall fields.
            double height = Utils.mToFeet(pParam.cGSIOParam.BrickWall.z2 - pParam.cGSIOParam.BrickWall.z1);
            XYZ xyzStart = new XYZ(Utils.mToFeet(pParam.cGSIOParam.BrickWall.x1), Utils.mToFeet(pParam.cGSIOParam.BrickWall.y1), 0);
            XYZ xyzEnd = new XYZ(Utils.mToFeet(pParam.cGSIOParam.BrickWall.x2), Utils.mToFeet(pParam.cGSIOParam.BrickWall.y2), 0);
            Line geomLine = Line.CreateBound(xyzStart, xyzEnd);

            //添加砖墙构件
            Wall pWall = null;
            if (pWallType != null && pLevel1 != null && pLevel2 != null)
            {
                pWall = Wall.Create(m_Doc, geomLine, pWallType.Id, pLevel1.Id, height, d11, flip, structural);
            }
            if (pWall != null)
            {
                Parameter para = pWall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM);
                if (para != null)
                {
                    para.Set(0);
                }
                Parameter pWallLevelBase = pWall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);  //修改墙的底部层
                Parameter pWallLevelTop = pWall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);       //修改墙的上顶部层
                Parameter pWallLevelOffsetBase = pWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);    //修改墙的底部偏移值
                Parameter pWallLevelOffsetTop = pWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);  //修改墙的顶部，修正偏移值

                if (pWallLevelBase != null)
                {
                    ElementId pl1 = pLevel1.Id;
                    pWallLevelBase.Set(pl1);
                }
                if (pWallLevelTop != null)
                {
                    ElementId pl2 = pLevel2.Id;
                    pWallLevelTop.Set(pl2);
                }

                if (pWallLevelOffsetBase != null)
                {
                    pWallLevelOffsetBase.Set(d11);      //修正器
                }
                if (pWallLevelOffsetTop != null)
                {
                    pWallLevelOffsetTop.Set(d21);
                }
            }
            // Without a wall there is nothing to load or cut, so the method returns false.
            if (pWall == null)
                return false;

            //支持荷载卸载到构件中
            if (TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pWall) > 0)
            {
                if (m_pLineWall.m_ele == null || (m_pLineWall.m_ele.Id != pWall.Id))
                {
                    m_pLineWall.m_ele = pWall;
                    m_pLineWall.GetParamFromElement(null);
                }
                if (m_WallLoadTagfamilySymbol != null)
                {
                    m_pLineWall.AddPropertyTag(m_WallLoadTagfamilySymbol, 2);
                }
            }
            //墙构件中添加洞口
            if (m_bReadWallHole)
            {
                // The stored component number is the value after GetGJHoleNum has run.
                if (CssCadInterface.GetGJHoleNum(ref iGJNo) > 0)
                {
                    THoleParam holep;
                    holep = new THoleParam();
                    holep.iGJNo = iGJNo;
                    holep.pEle = pWall;
                    m_pHoleParamHead.AddLast(holep);
                }
            }
            return true;
        }
        /// <summary>
        /// 添加圆弧墙
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <param name="flip"></param>
        /// <param name="structural"></param>
        /// <returns></returns>
        public bool FormAnArcWall(int iGJNo, CssCadInterface.CGSIOParams pParam,
            bool flip = true, bool structural = true)
        {
            // The range check uses the arc wall's bottom height, fDownH.
            if (!RENVEVEL.bFormWallColu(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.ArcWall.fDownH))
            {
                return false;
            }

            // Arc walls use the concrete wall template and kind 0, named by their converted
            // thickness.
            string s21 = String.Format("GS-混凝土墙-");
            float wallWidth = Utils.mTomm10Model(pParam.cGSIOParam.ArcWall.T);
            s21 += wallWidth.ToString();
            WallType pWallType = RENVEVEL.GetWallType(m_Doc, "外部 - 300mm 混凝土", s21, wallWidth, 0);
            if (pWallType == null)
                return false;

            //添加墙高程
            #region 添加墙下部上部标高
            double d11, d21;
            Level pLevel1 = null;
            Level pLevel2 = null;
            d11 = d21 = 0;
            // Bottom from fDownH and top from fH, shared-state lookup first and RENVEVEL fallback
            // second.
            if (!TGsGlobal.States.GetDownJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.ArcWall.fDownH + m_fRevitBootomH, ref pLevel1, ref d11))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.ArcWall.fDownH, ref pLevel1, ref d11, m_fLayerZ);
            }

            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.ArcWall.fH + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.ArcWall.fH, ref pLevel2, ref d21, m_fLayerZ);
            }

            d11 = Utils.mToFeet(d11);
            d21 = Utils.mToFeet(d21);
            #endregion

            //确定圆弧墙位置
            double height = Utils.mToFeet(pParam.cGSIOParam.ArcWall.fH);
            // The arc centre sits at the top level's elevation, with the world X and Y axes as the
            // arc's frame, so pLevel2 must have been found by this point.
            XYZ xyz1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.ArcWall.xcenter), Utils.mToFeet(pParam.cGSIOParam.ArcWall.ycenter), pLevel2.Elevation);
            double d5 = Utils.mToFeet(pParam.cGSIOParam.ArcWall.radius);
            XYZ xyz3 = new XYZ(1, 0, 0);
            XYZ xyz2 = new XYZ(0, 1, 0);
            // If the start angle is past the end angle, the start is moved back one full turn so
            // the arc runs counter-clockwise. For example, 300 to 60 degrees becomes -60 to 60, a
            // 120-degree arc through 0.
            double d31 = Utils.dToHudu(pParam.cGSIOParam.ArcWall.angle1);
            double d = Utils.dToHudu(pParam.cGSIOParam.ArcWall.angle2);
            CurveArray cur = new CurveArray();
            if (d31 > d)
                d31 = d31 - 3.141593f * 2;

            Wall pFideWall = null;
            // Builds the arc from centre, radius, start and end angles, and the two axes.
            Arc curve = Arc.Create(xyz1, d5, d31, d, xyz3, xyz2);
            cur.Append(curve);

            if (cur != null && pWallType != null && pLevel1 != null && pLevel2 != null)
            {
                // The array holds just the one arc, so a single wall is created, then constrained
                // to both levels with both offsets.
                for (int i = 0; i < cur.Size; ++i)
                {
                    pFideWall = Wall.Create(m_Doc, cur.get_Item(i), pWallType.Id, pLevel1.Id, height, d11, flip, structural);
                    if (pFideWall != null)
                    {
                        Parameter para = pFideWall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM);
                        if (para != null)
                        {
                            para.Set(0);
                        }
                        Parameter pWallLevelBase = pFideWall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                        Parameter pWallLevelTop = pFideWall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                        Parameter pWallLevelOffsetBase = pFideWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                        Parameter pWallLevelOffsetTop = pFideWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);

                        if (pWallLevelBase != null)
                        {
                            ElementId pl1 = pLevel1.Id;
                            pWallLevelBase.Set(pl1);
                        }
                        if (pWallLevelTop != null)
                        {
                            ElementId pl2 = pLevel2.Id;
                            pWallLevelTop.Set(pl2);
                        }
                        if (pWallLevelOffsetBase != null)
                        {
                            pWallLevelOffsetBase.Set(d11);
                        }
                        if (pWallLevelOffsetTop != null)
                        {
                            pWallLevelOffsetTop.Set(d21);
                        }
                    }
                }
            }
            // Design, load tag and openings all need the created wall, so the method stops with
            // false without it.
            if (pFideWall == null)
                return false;

            //写入圆弧墙设计参数
            m_pSWallDesign.RENVEVELToRevit(iGJNo, pFideWall);
            // The property tag (kind 22) goes on the arc-wall helper and needs both set design
            // properties and a wall tag symbol.
            if (m_pSWallDesign.IsPropertySet(pFideWall) && m_WallTagfamilySymbol != null)
            {
                m_pArcWall.m_ele = pFideWall;
                m_pArcWall.GetParamFromElement(null);
                m_pArcWall.AddPropertyTag(m_WallTagfamilySymbol, 22);
            }
            //圆弧墙荷载
            if (TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pFideWall) > 0)
            {
                if (m_pArcWall.m_ele == null || (m_pArcWall.m_ele.Id != pFideWall.Id))
                {
                    m_pArcWall.m_ele = pFideWall;
                    m_pArcWall.GetParamFromElement(null);
                }
                if (m_WallLoadTagfamilySymbol != null)
                {
                    m_pArcWall.AddPropertyTag(m_WallLoadTagfamilySymbol, 2);    //支持荷载标记不为空时
                }
            }
            //在墙构件中形成洞口
            if (m_bReadWallHole)
            {
                // Openings are queued with the component number as it stands after GetGJHoleNum.
                if (CssCadInterface.GetGJHoleNum(ref iGJNo) > 0)
                {
                    THoleParam holep;
                    holep = new THoleParam();
                    holep.iGJNo = iGJNo;
                    holep.pEle = pFideWall;
                    m_pHoleParamHead.AddLast(holep);
                }
            }
            return true;
        }
        #endregion

        #region 梁实例添加
        /// <summary>
        /// 添加普通直梁布置
        /// </summary>
        /// <param name="iGJNo"></param>梁构件编号
        /// <param name="pParam"></param>梁布置数据
        /// <returns></returns>
        public bool FormABeam(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // Skips beams whose ends match within 0.1 on every axis; that case returns true with
            // nothing placed.
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Beam.x1;
            y1 = pParam.cGSIOParam.Beam.y1;
            z1 = pParam.cGSIOParam.Beam.z1;
            x2 = pParam.cGSIOParam.Beam.x2;
            y2 = pParam.cGSIOParam.Beam.y2;
            z2 = pParam.cGSIOParam.Beam.z2;
            if (x1 - x2 > 0.1 || x1 - x2 < -0.1 || y1 - y2 > 0.1 ||
                y1 - y2 < -0.1 || z1 - z2 > 0.1 || z1 - z2 < -0.1)
            {

                // After the swap, z2 is the higher end. The range check below and the placement
                // both rely on that.
                if (z1 > z2)
                {
                    float tx, ty, tz;
                    tx = x1;
                    ty = y1;
                    tz = z1;
                    x1 = x2;
                    y1 = y2;
                    z1 = z2;
                    x2 = tx;
                    y2 = ty;
                    z2 = tz;
                }
                // The slab and beam check uses the top Z, after the ends are swapped.
                if (!RENVEVEL.bFormBeamSlab(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, z2))
                {
                    return false;
                }
                // Every beam that passes the range check is placed by FormANormalBeam, whatever
                // its slope.
                FormANormalBeam(iGJNo, pParam);                             //以线性布置
            }
            return true;
        }
        /// <summary>
        /// 形成非斜梁
        /// </summary>
        /// <param name="iGJNo"></param>构件号
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormANormalBeam(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            // Re-reads and re-swaps the ends, since the caller's ordering lived only in its
            // locals.
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Beam.x1;
            y1 = pParam.cGSIOParam.Beam.y1;
            z1 = pParam.cGSIOParam.Beam.z1;
            x2 = pParam.cGSIOParam.Beam.x2;
            y2 = pParam.cGSIOParam.Beam.y2;
            z2 = pParam.cGSIOParam.Beam.z2;
            if (z1 > z2)
            {
                float tx, ty, tz;
                tx = x1;
                ty = y1;
                tz = z1;
                x1 = x2;
                y1 = y2;
                z1 = z2;
                x2 = tx;
                y2 = ty;
                z2 = tz;
            }
            FamilySymbol pSymbol = RENVEVEL.GetBeamFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);      //获取梁类型
            double d11, d21;
            d11 = d21 = 0;
            double angle = Utils.dToHudu(pParam.cGSIOParam.Beam.fAngle);
            Level pLevel2 = null;
            // Only the top end's level is looked up; the beam is hosted on that one level.
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, z2 + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,    //获取当前梁当前所在层的信息，转化为revit梁对象所在跨度labl信息
                    m_iNumJian, m_fJianHeight, m_levels, z2, ref pLevel2, ref d21, m_fLayerZ);
            }

            // The start offset sits below the end offset by the beam's rise, still in model units.
            // With z1 = 3.0, z2 = 3.6 and d21 = 0, d11 = -0.6.
            d11 = d21 - z2 + z1;
            bool ff = true;
            // Compares the squared length with 1.5, so the cut is about 1.22 in length. A 1.0 beam
            // gives 1.0 and clears ff; a 1.3 beam gives 1.69 and keeps it true.
            if ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2) < 1.5f)
            {
                ff = false;
            }

            // Both line ends lie at the level's elevation. The slope comes only from the start and
            // end offsets passed to PlaceABeamIns.
            XYZ xyz1 = new XYZ(Utils.mToFeet(x1), Utils.mToFeet(y1), pLevel2.Elevation);      //当前梁绝对xyz位置信息
            XYZ xyz2 = new XYZ(Utils.mToFeet(x2), Utils.mToFeet(y2), pLevel2.Elevation);
            Line geomLine = Line.CreateBound(xyz1, xyz2);

            if (pSymbol != null && pLevel2 != null)
            {
                // Placed with mode 0. A null symbol or level skips placement, but the method still
                // returns true.
                RENVEVEL.PlaceABeamIns(iGJNo, m_Doc, m_revit, geomLine, pLevel2, pSymbol, d11, d21, angle, 0, ff);//添加梁构件族

            }
            return true;
        }
        /// <summary>
        /// 形成斜梁
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormAXieBeam(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Beam.x1;
            y1 = pParam.cGSIOParam.Beam.y1;
            z1 = pParam.cGSIOParam.Beam.z1;
            x2 = pParam.cGSIOParam.Beam.x2;
            y2 = pParam.cGSIOParam.Beam.y2;
            z2 = pParam.cGSIOParam.Beam.z2;
            if (z1 > z2)
            {
                float tx, ty, tz;
                tx = x1;
                ty = y1;
                tz = z1;
                x1 = x2;
                y1 = y2;
                z1 = z2;
                x2 = tx;
                y2 = ty;
                z2 = tz;
            }
            // Inclined-beam variant: both ends are built at their own offset heights instead of on
            // a flat line.
            FamilySymbol pSymbol = RENVEVEL.GetBeamFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);      //获取梁类型

            //获取当前梁两端的标高信息
            double d11, d21;
            d11 = d21 = 0;
            double angle = Utils.dToHudu(pParam.cGSIOParam.Beam.fAngle);      //求该梁按照轴线的绝对角度
            Level pLevel2 = null;
            RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,    //获取当前梁当前所在层的信息，转化为revit梁对象所在跨度labl信息
                m_iNumJian, m_fJianHeight, m_levels, z2, ref pLevel2, ref d21, m_fLayerZ);

            // Start offset = end offset plus the drop to the lower end, the same value
            // FormANormalBeam computes.
            d11 = d21 + z1 - z2;

            // The offsets are converted to feet and used directly as Z, so the points are relative
            // to the top end's level.
            XYZ xyz1 = new XYZ(Utils.mToFeet(x1), Utils.mToFeet(y1), Utils.mToFeet(d11));
            XYZ xyz2 = new XYZ(Utils.mToFeet(x2), Utils.mToFeet(y2), Utils.mToFeet(d21));

            if (pSymbol != null && pLevel2 != null)
            {
                RENVEVEL.PlaceAXieBeamIns(iGJNo, m_Doc, m_revit,
                    xyz1, xyz2, pLevel2, pSymbol,
                    d11, d21, angle);         //添加排斜梁实例化
            }
            return true;
        }
        /// <summary>
        /// 将平缓的斜柱转化为梁布置
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormABeamFromXCol(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {
            float x1 = 0.0f, y1 = 0.0f, z1 = 0.0f, x2 = 0.0f, y2 = 0.0f, z2 = 0.0f;
            x1 = pParam.cGSIOParam.Column.x1;
            y1 = pParam.cGSIOParam.Column.y1;
            z1 = pParam.cGSIOParam.Column.z1;
            x2 = pParam.cGSIOParam.Column.x2;
            y2 = pParam.cGSIOParam.Column.y2;
            z2 = pParam.cGSIOParam.Column.z2;
            if (z1 > z2)
            {
                float tx, ty, tz;
                tx = x1;
                ty = y1;
                tz = z1;
                x1 = x2;
                y1 = y2;
                z1 = z2;
                x2 = tx;
                y2 = ty;
                z2 = tz;
            }
            // The shallow inclined column keeps its Column coordinates but gets its type from the
            // XCol-specific beam symbol lookup.
            FamilySymbol pSymbol = RENVEVEL.GetBeamFamilySymbolFromXCol(ref m_Trans, m_Doc, m_revit, pParam);  //获取梁族类型
            double d11, d21;
            d11 = d21 = 0;
            double angle = Utils.dToHudu(pParam.cGSIOParam.Beam.fAngle);

            //获取梁层跨度
            Level pLevel2 = null;
            // The top end decides the hosting level through RENVEVEL alone, with no shared-state
            // lookup first.
            RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,    //获取当前梁当前所在层的信息
                m_iNumJian, m_fJianHeight, m_levels, z2, ref pLevel2, ref d21, m_fLayerZ);

            // As for straight beams, the start offset is the end offset lowered by the rise.
            d11 = d21 - z2 + z1;

            XYZ xyzStart = new XYZ(Utils.mToFeet(x1), Utils.mToFeet(y1), pLevel2.Elevation);
            XYZ xyzEnd = new XYZ(Utils.mToFeet(x2), Utils.mToFeet(y2), pLevel2.Elevation);
            Line geomLine = Line.CreateBound(xyzStart, xyzEnd);

            if (pSymbol != null && pLevel2 != null)
            {
                // Placed with mode 1 and the flag forced true, whatever the member's length.
                RENVEVEL.PlaceABeamIns(iGJNo, m_Doc, m_revit, geomLine, pLevel2, pSymbol, d11, d21, angle, 1, true);  //添加梁构件族
            }
            return true;
        }

        /// <summary>
        /// 添加圆弧梁
        /// </summary>
        /// <param name="iGJNo"></param>
        /// <param name="pParam"></param>
        /// <returns></returns>
        public bool FormAnArcBeam(int iGJNo, CssCadInterface.CGSIOParams pParam)
        {//对于每个标高所显示的圆弧梁在构建中显示圆弧梁
         //根据模型添加圆弧梁类型
            if (!RENVEVEL.bFormBeamSlab(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, pParam.cGSIOParam.ArcBeam.fH))
            {
                return false;
            }
            FamilySymbol pSymbol = RENVEVEL.GetBeamFamilySymbol(ref m_Trans, m_Doc, m_revit, pParam);
            if (pSymbol == null)
                return false;

            //获取当前梁两端的标高信息
            double d11, d21;
            d11 = d21 = 0;
            Level pLevel2 = null;
            // The level for fH is tried in the shared state first with m_fRevitBootomH added, then
            // through RENVEVEL.
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, pParam.cGSIOParam.ArcBeam.fH + m_fRevitBootomH, ref pLevel2, ref d21))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,    //获取当前梁当前所在层的信息，转化为revit梁对象所在跨度labl信息
                    m_iNumJian, m_fJianHeight, m_levels, pParam.cGSIOParam.ArcBeam.fH, ref pLevel2, ref d21, m_fLayerZ);
            }

            // The arc lies in a horizontal plane at the level's elevation, centred on the stored
            // point.
            XYZ xyz1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.ArcBeam.xcenter), Utils.mToFeet(pParam.cGSIOParam.ArcBeam.ycenter), pLevel2.Elevation);
            double d5 = Utils.mToFeet(pParam.cGSIOParam.ArcBeam.radius);
            XYZ xyz3 = new XYZ(1, 0, 0);
            XYZ xyz2 = new XYZ(0, 1, 0);
            double d3 = Utils.dToHudu(pParam.cGSIOParam.ArcBeam.angle1);            //逆时针方向
            double d4 = Utils.dToHudu(pParam.cGSIOParam.ArcBeam.angle2);            //逆时针方向
            CurveArray cur = new CurveArray();

            // As for arc walls, a start angle past the end angle is moved back a full turn so the
            // arc runs counter-clockwise.
            if (d3 > d4)
                d3 -= Math.PI * 2;

            FamilyInstance pFamilyInstance = null;
            Arc curve = Arc.Create(xyz1, d5, d3, d4, xyz3, xyz2);                   //3D绘制圆弧curve，逆时针方向
            cur.Append(curve);

            if (cur != null && pLevel2 != null)
            {
                for (int i = 0; i < cur.Size; ++i)
                {
                    // The beam is created as a curve-based structural instance on the level.
                    pFamilyInstance = m_revit.ActiveUIDocument.Document.Create.NewFamilyInstance(cur.get_Item(i), pSymbol, pLevel2, StructuralType.Beam);
                    if (pFamilyInstance != null)      //一根圆弧梁
                    {
                        // The end offset is zeroed first; both offsets are then overwritten with
                        // the same value below.
                        Parameter para = pFamilyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END_LEVEL_OFFSET_PARAM);
                        if (para != null)
                        {
                            para.Set(0);
                        }
                        // Both ends get the same offset, fH in feet minus the level's elevation,
                        // so the arc beam stays level. If mToFeet(fH) is 20 and the elevation is
                        // 18, both offsets are 2.
                        d21 = Utils.mToFeet(pParam.cGSIOParam.ArcBeam.fH) - pLevel2.Elevation;     //求梁底顶标高
                        d11 = d21;
                        Parameter B0fset = pFamilyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_START_LEVEL_OFFSET_PARAM);    //获取梁起始点偏移值
                        Parameter E0fset = pFamilyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END_LEVEL_OFFSET_PARAM);      //获取梁终点偏移值
                        Parameter pKX = pFamilyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END_EXTENSION_TRIM);             //获取梁跨端的裁剪方式

                        if (B0fset != null) { B0fset.Set(d11); }
                        if (E0fset != null) { E0fset.Set(d21); }
                        // Sets the end extension trim parameter to 0 when it exists.
                        if (pKX != null) { pKX.Set(0); }

                        m_pSBeamDesign.RENVEVELToRevit(iGJNo, pFamilyInstance);        //添加梁的配筋（连接）
                        // Unlike walls, arc beam tags also need m_bFormTag: tag kind 23 for design
                        // properties and kind 3 for loads.
                        if (m_pSBeamDesign.IsPropertySet(pFamilyInstance) && m_bFormTag)
                        {
                            m_pArcBeam.m_ele = pFamilyInstance;
                            m_pArcBeam.GetParamFromElement(null);
                            m_pArcBeam.AddPropertyTag(m_BeamTagfamilySymbol, 23);
                        }
                        if (TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pFamilyInstance) > 0 && m_bFormTag)
                        {
                            if (m_pArcBeam.m_ele == null || (m_pArcBeam.m_ele.Id != pFamilyInstance.Id))
                            {
                                m_pArcBeam.m_ele = pFamilyInstance;
                                m_pArcBeam.GetParamFromElement(null);
                            }
                            if (m_BeamLoadTagfamilySymbol != null)
                            {
                                m_pArcBeam.AddPropertyTag(m_BeamLoadTagfamilySymbol, 3);    //圆弧梁荷载和标记不能为空
                            }
                        }
                        // Returns on the first instance created. If no instance is created,
                        // control reaches the false at the end.
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

    }
}

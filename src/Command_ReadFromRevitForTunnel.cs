/*
 * Converts a Revit model into tunnel analysis data sent through CssCadInterface. Execute collects
 * walls, structural columns, structural framing, floors and grids, then lets
 * FormWriteRENVEVELTunnel choose the project file, the layers, what to read and the tunnel
 * parameters. It then sends the general tunnel data, the soil layer data and the layer table, and
 * exports each checked layer. For each layer, the AddGs* methods turn elements into
 * CssCadInterface calls through one shared CGSIOParam passed by ref, and WriteGSDataForTunnel
 * closes that layer. Fields filled by Execute (m_Doc, m_LayerInfo, m_FloorNum, elemBottomOffset)
 * must be set before SetGSLayerInfo and the wall methods read them. GetRevitLayerInfo and
 * GetGsLayerInfo build a separate layer table from Revit levels named like "3F".
 */
#region </summary>
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Color = Autodesk.Revit.DB.Color;
using Document = Autodesk.Revit.DB.Document;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using GsNetTools;
using ComboBox = System.Windows.Forms.ComboBox;
#endregion

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        #region 全局变量
        const double _offset = 0.1; //elevation adjust
        /// <summary>
        /// Set at the start of Execute; m_Doc is what the wall methods use to resolve the levels
        /// referenced by wall parameters.
        /// </summary>
        Autodesk.Revit.UI.UIApplication m_revit;
        Autodesk.Revit.DB.Document m_Doc;
        /// <summary>
        /// Added to every profile-point Z in AddGsWallTunnel; Execute sets it to zero before the
        /// layer loop, so it currently shifts nothing.
        /// </summary>
        float elemBottomOffset;

        /// <summary>
        /// Count of all layers from the dialog, checked or not; it sizes the height array in
        /// SetGSLayerInfo, and iStdLayerId == m_FloorNum - 1 marks the top layer in the wall
        /// methods.
        /// </summary>
        int m_FloorNum;
        #endregion

        /// <summary>
        /// Runs the whole export in a fixed order: collect elements, run the dialog, initialise the
        /// output from the project name, send layers, tunnel and soil data, then write each checked
        /// layer. Returns Cancelled if the dialog fails to initialise or is not confirmed, and
        /// Succeeded after the last layer is written.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            m_revit = commandData.Application;
            m_Doc = m_revit.ActiveUIDocument.Document;
            // Publishes the command data and active UI document on TGsGlobal.States.GraphGroup
            // before any collector or dialog work.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            // Walls must pass both the Wall class filter and the Walls category filter, so other
            // element classes in that category are excluded.
            ElementClassFilter wallfilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Wall));
            ElementCategoryFilter wallCateFilter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            LogicalAndFilter wallLogicFilter = new LogicalAndFilter(wallfilter, wallCateFilter);
            FilteredElementCollector collectorWall = new FilteredElementCollector(m_Doc);
            // The collector is filtered with a fresh AND of the same two filters; it is only
            // enumerated later, once per checked layer, inside AddGsWallTunnel.
            collectorWall.WherePasses(new LogicalAndFilter(wallfilter, wallCateFilter));

            // Columns are family instances in the StructuralColumns category; GetAllFamilyTypes
            // fills the column section data and the family and symbol lists that the dialog
            // receives.
            ElementClassFilter colfilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.FamilyInstance));
            ElementCategoryFilter colCateFilter = new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns);
            LogicalAndFilter colLogicFilter = new LogicalAndFilter(colfilter, colCateFilter);
            FilteredElementCollector collectorCol = new FilteredElementCollector(m_Doc);
            collectorCol.WherePasses(colLogicFilter);
            RENVEVEL.GetAllFamilyTypes(ref m_ColGsSectData, ref m_ColFamilysList, ref m_ColFamilySymbolsList, collectorCol);

            // Beams follow the same pattern as columns, using the StructuralFraming category and
            // the beam lists.
            ElementClassFilter beamfilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.FamilyInstance));
            ElementCategoryFilter beamCateFilter = new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming);
            LogicalAndFilter beamLogicFilter = new LogicalAndFilter(beamfilter, beamCateFilter);
            FilteredElementCollector collectorBeam = new FilteredElementCollector(m_Doc);
            collectorBeam.WherePasses(beamLogicFilter);
            RENVEVEL.GetAllFamilyTypes(ref m_BeamGsSectData, ref m_BeamFamilysList, ref m_BeamFamilySymbolsList, collectorBeam);

            // Slabs are Floor elements in the Floors category, passed unchanged to AddGsSlabTunnel
            // for each layer.
            ElementClassFilter slabflter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Floor));
            ElementCategoryFilter slabCateFilter = new ElementCategoryFilter(BuiltInCategory.OST_Floors);
            LogicalAndFilter slabLogicFilter = new LogicalAndFilter(slabflter, slabCateFilter);
            FilteredElementCollector collectorSlab = new FilteredElementCollector(m_Doc);
            collectorSlab.WherePasses(slabLogicFilter);

            // Grids are selected by class only, with no category filter, and are used by AddGsAxis
            // when axes are chosen.
            ElementClassFilter filter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Grid));
            FilteredElementCollector collectorAxis = new FilteredElementCollector(m_Doc);
            collectorAxis.WherePasses(filter);


            int iLayerCheckNum = 0; // checked floor number

            // The dialog gets the document and the family lists gathered above. It must return
            // from Initialize and ShowDialog before anything is sent to CssCadInterface.
            FormWriteRENVEVELTunnel formRENVEVEL = new FormWriteRENVEVELTunnel();
            formRENVEVEL.m_sParameterName = m_sParameterName;
            formRENVEVEL.m_revit = m_revit;
            formRENVEVEL.m_Doc = m_Doc;
            formRENVEVEL.m_ColFamilysList = m_ColFamilysList;
            formRENVEVEL.m_ColFamilySymbolsList = m_ColFamilySymbolsList;
            formRENVEVEL.m_BeamFamilysList = m_BeamFamilysList;
            formRENVEVEL.m_BeamFamilySymbolsList = m_BeamFamilySymbolsList;
            formRENVEVEL.m_BeamGsSectData = m_BeamGsSectData;
            formRENVEVEL.m_ColGsSectData = m_ColGsSectData;
            if (!formRENVEVEL.Initialize())
            {
                // Nothing has been written to CssCadInterface yet, because InitRENVEVEL runs only
                // after the dialog, so cancelling leaves no partial output.
                return Result.Cancelled;
            }
            // Any dialog result other than OK, including closing the window, cancels the command.
            if (formRENVEVEL.ShowDialog() != DialogResult.OK)
            {
                return Result.Cancelled;
            }

            // Section data are read back from the form after it closes, so the values the form
            // holds at that point are the ones used later.
            m_BeamGsSectData = formRENVEVEL.m_BeamGsSectData;
            m_ColGsSectData = formRENVEVEL.m_ColGsSectData;

            // These flags decide which AddGs* calls run in the per-layer loop; an unset flag skips
            // that element kind on every layer.
            m_bReadCol = formRENVEVEL.m_bReadCol;
            m_bReadBeam = formRENVEVEL.m_bReadBeam;
            m_bReadAxis = formRENVEVEL.m_bReadAxis;
            m_bReadWall = formRENVEVEL.m_bReadWall;
            m_bReadWallHole = formRENVEVEL.m_bReadWallHole;
            m_bReadSlab = formRENVEVEL.m_bReadSlab;

            m_sPath = formRENVEVEL.m_sPrjFileName;
            
            // Drops the last four characters of the chosen file name, so a name ending in a dot
            // plus three letters loses its extension. For example "C:\p\model.abc" becomes
            // "C:\p\model", which InitRENVEVEL receives.
            string sFileNameWoExt = formRENVEVEL.m_sPrjFileName.Substring(0, formRENVEVEL.m_sPrjFileName.Length - 4);
            

            // 图层信息
            LayerInfo layerinfo = new LayerInfo();
            // Copies each dialog layer into m_LayerInfo in dialog order, so a layer index here
            // matches floor_index in the export loop. sTopLayerName is set to the layer's own
            // name.
            for (int i = 0; i < formRENVEVEL.m_LayerInfos.Count(); i++)
            {
                layerinfo.sLayerName = formRENVEVEL.m_LayerInfos.ElementAt(i).sLayerName;
                layerinfo.sTopLayerName = layerinfo.sLayerName;
                layerinfo.sStdLayerName = formRENVEVEL.m_LayerInfos.ElementAt(i).sStdLayerName;
                layerinfo.bChecked = formRENVEVEL.m_LayerInfos.ElementAt(i).bChecked;
                layerinfo.fLayerZ = formRENVEVEL.m_LayerInfos.ElementAt(i).fLayerZ;
                layerinfo.fLayerHeight = formRENVEVEL.m_LayerInfos.ElementAt(i).fLayerHeight;
                m_LayerInfo.Add(layerinfo);

                //是否将此图层数据读入到GSCAD
                if (formRENVEVEL.m_LayerInfos.ElementAt(i).bChecked)
                {
                    iLayerCheckNum++;
                }
            }
            // m_FloorNum must be set before SetGSLayerInfo, which sizes its height array from it.
            m_FloorNum = m_LayerInfo.Count();
            // Initialises the output from the project name before any layer, tunnel or element
            // data is sent.
            CssCadInterface.InitRENVEVEL(sFileNameWoExt);
            CssCadInterface.CGSIOParam GSIOParam = new CssCadInterface.CGSIOParam();
            CssCadInterface.CGSIOParamAxisNo GSIOParamAxisNo = new CssCadInterface.CGSIOParamAxisNo();
            // Must follow the filling of m_LayerInfo and m_FloorNum, since it reads both.
            SetGSLayerInfo();//设置GSCAD的楼层信息



            #region//
            // The tunnel parameters are copied into locals because the interface takes every value
            // by ref, and properties cannot be passed by ref in C#.
            float fX_Maxsize;
            float fY_Maxsize;
            float fX_Minsize;
            float fY_Minsize;
            float fZ_Maxsize;
            float fZ_Minsize;
            int   iNbase;//基础类型
            int   iNfix;//基础单元数
            float fNaf; //地基承载力
            char kd;//扰动土
            char Ner;//地震强度
            char Nf;//风级数
            char Nw;//浪级
            float FIb;//隧道支护层主筋等效直径
            float FJb;//隧道支护层主筋等效间距
            float FIc;//隧道衬砌层主筋等效直径
            float FJc;//隧道衬砌层主筋等效间距
            float FIw;//隧道支护层主筋等效直径
            float FJwh;//隧道支护层主筋等效间距
            float FSlabSteel;//底板配筋
            float FMux;//钢筋材料安全系数
            float FMuy;//钢筋材料安全系数
            float FMuz;//钢筋材料安全系数
            float BaseMaxPress;//基础接触面最大压力
            float FloorLoad;//地板附加载荷
            float EarthHeight;//填土高度
            float WaterHeight;//水位深度
            char Mear;//地震方向数
            float fLiveLoadOnTunnelBottom;
            float fLiveLoadOnTunnelTop;
            float SlabGuardLoad;
            float OutWallFloorLoad;
            float InnerWallLiveLoad;
            float WallGuardLoad;
            float EarthSelfWeight;

            fX_Maxsize = (float)formRENVEVEL.tunnelParameters.X_Maxsize;
            fY_Maxsize = (float)formRENVEVEL.tunnelParameters.Y_Maxsize;
            fX_Minsize = (float)formRENVEVEL.tunnelParameters.X_Minsize;
            fY_Minsize = (float)formRENVEVEL.tunnelParameters.Y_Minsize;
            fZ_Maxsize = (float)formRENVEVEL.tunnelParameters.Z_Maxsize;
            fZ_Minsize = (float)formRENVEVEL.tunnelParameters.Z_Minsize;
            // The casts fix each value's width for the by-ref call. Values cast to char travel as
            // small integer codes, so for example (char)3 carries the number 3, not the digit '3'.
            iNbase = (int)formRENVEVEL.tunnelParameters.Nbase;
            iNfix = (int)formRENVEVEL.tunnelParameters.Nfix;
            fNaf = (float)formRENVEVEL.tunnelParameters.Naf;
            kd = (char)formRENVEVEL.tunnelParameters.Kd;
            Ner = (char)formRENVEVEL.tunnelParameters.Ner;
            Nf = (char)formRENVEVEL.tunnelParameters.Nf;
            Nw = (char)formRENVEVEL.tunnelParameters.Nw;
            FIb = formRENVEVEL.tunnelParameters.FIb;
            FJb = formRENVEVEL.tunnelParameters.FJb;
            FIc = formRENVEVEL.tunnelParameters.FIc;
            FJc = formRENVEVEL.tunnelParameters.FJc;
            FIw = formRENVEVEL.tunnelParameters.FIw;
            FJwh = formRENVEVEL.tunnelParameters.FJwh;
            FSlabSteel = formRENVEVEL.tunnelParameters.FSlabSteel;
            FMux = formRENVEVEL.tunnelParameters.FMux;
            FMuy = formRENVEVEL.tunnelParameters.FMuy;
            FMuz = formRENVEVEL.tunnelParameters.FMuz;
            BaseMaxPress = formRENVEVEL.tunnelParameters.BaseMaxPress;
            FloorLoad = formRENVEVEL.tunnelParameters.FloorLoad;
            EarthHeight = (float)formRENVEVEL.tunnelParameters.EarthHeight;
            WaterHeight = (float)formRENVEVEL.tunnelParameters.WaterHeight;
            Mear = (char)formRENVEVEL.tunnelParameters.Mear;
            fLiveLoadOnTunnelBottom = (float)formRENVEVEL.tunnelParameters.LiveLoadOnTunnelBottom;
            fLiveLoadOnTunnelTop = (float)formRENVEVEL.tunnelParameters.LiveLoadOnTunnelTop;
            SlabGuardLoad = (float)formRENVEVEL.tunnelParameters.SlabGuardLoad;
            OutWallFloorLoad = (float)formRENVEVEL.tunnelParameters.OutWallFloorLoad;
            InnerWallLiveLoad = (float)formRENVEVEL.tunnelParameters.InnerWallLiveLoad;
            WallGuardLoad = (float)formRENVEVEL.tunnelParameters.WallGuardLoad;
            EarthSelfWeight = (float)formRENVEVEL.tunnelParameters.EarthSelfWeight;
            // Sends the extents, foundation, steel and load values in this exact argument order.
            CssCadInterface.SetGsSapGeneralInformForTunnel(ref fX_Maxsize,
                                                           ref fY_Maxsize,
                                                           ref fX_Minsize,
                                                           ref fY_Minsize,
                                                           ref iNbase,
                                                           ref iNfix,
                                                           ref fNaf, 
                                                           ref kd,
                                                           ref Ner,
                                                           ref Nf,
                                                           ref Nw,
                                                           ref FIb,
                                                           ref FJb,
                                                           ref FIc,
                                                           ref FJc,
                                                           ref FIw,
                                                           ref FJwh,
                                                           ref FSlabSteel,
                                                           ref FMux,
                                                           ref FMuy,
                                                           ref FMuz,
                                                           ref BaseMaxPress,
                                                           ref FloorLoad,
                                                           ref EarthHeight,
                                                           ref WaterHeight,
                                                           ref Mear,
                                                           ref fLiveLoadOnTunnelBottom,
                                                           ref fLiveLoadOnTunnelTop,
                                                           ref SlabGuardLoad,
                                                           ref OutWallFloorLoad,
                                                           ref InnerWallLiveLoad,
                                                           ref WallGuardLoad,
                                                           ref EarthSelfWeight);

            float X, Y;
            char NumOfSole;
            // X and Y are the midpoints of the plan extents. For example, X_Minsize 20 and
            // X_Maxsize 100 give X = 60.
            X = (float)((formRENVEVEL.tunnelParameters.X_Maxsize + formRENVEVEL.tunnelParameters.X_Minsize) / 2.0);
            Y = (float)((formRENVEVEL.tunnelParameters.Y_Maxsize + formRENVEVEL.tunnelParameters.Y_Minsize) / 2.0);
            // NumOfSole counts every soil thickness the dialog supplied, cast to char as a small
            // integer.
            NumOfSole = (char)formRENVEVEL.tunnelParameters.EarthThick.Count();

            List<float> earthList = formRENVEVEL.tunnelParameters.EarthThick.ToList();
            // Pads the thickness list with zeros up to 15 entries so H1..H15 can always be read.
            // For example, thicknesses [2, 3, 5] give H1=2, H2=3, H3=5 and H4..H15=0. Entries past
            // the fifteenth are not passed.
            while (earthList.Count() < 15)
            {
                earthList.Add(0f);
            }
            float H1, H2, H3, H4, H5, H6, H7, H8, H9, H10, H11, H12, H13, H14, H15;
            H1 = earthList[0];
            H2 = earthList[1];
            H3 = earthList[2];
            H4 = earthList[3];
            H5 = earthList[4];
            H6 = earthList[5];
            H7 = earthList[6];
            H8 = earthList[7];
            H9 = earthList[8];
            H10 = earthList[9];
            H11 = earthList[10];
            H12 = earthList[11];
            H13 = earthList[12];
            H14 = earthList[13];
            H15 = earthList[14];

            // The soil moduli get the same zero padding to 15 entries, matched by position with
            // H1..H15.
            List<float> EsList = formRENVEVEL.tunnelParameters.Es.ToList();
            while (EsList.Count < 15)
            {
                EsList.Add(0f);
            }
            float ES1, ES2, ES3, ES4, ES5, ES6, ES7, ES8, ES9, ES10, ES11, ES12, ES13, ES14, ES15;
            ES1 = EsList[0];
            ES2 = EsList[1];
            ES3 = EsList[2];
            ES4 = EsList[3];
            ES5 = EsList[4];
            ES6 = EsList[5];
            ES7 = EsList[6];
            ES8 = EsList[7];
            ES9 = EsList[8];
            ES10 = EsList[9];
            ES11 = EsList[10];
            ES12 = EsList[11];
            ES13 = EsList[12];
            ES14 = EsList[13];
            ES15 = EsList[14];
            // Sends the midpoint, the soil layer count, the 15 thicknesses and the 15 moduli in
            // one call.
            CssCadInterface.SetEarthMatData(ref X, ref Y, ref NumOfSole,
                                            ref H1, ref H2, ref H3, ref H4, ref H5, ref H6, ref H7, ref H8, ref H9, ref H10, ref H11, ref H12, ref H13, ref H14, ref H15,
                                            ref ES1, ref ES2, ref ES3, ref ES4, ref ES5, ref ES6, ref ES7, ref ES8, ref ES9, ref ES10, ref ES11, ref ES12, ref ES13, ref ES14, ref ES15);
            #endregion//
            // Fixes the profile Z shift used by AddGsWallTunnel at zero for this run.
            elemBottomOffset = -0;//GsRoom 顶面 相对于上一层地面的 偏移- //

            // 逐层热屋数据
            for (int floor_index = 0; floor_index < m_LayerInfo.Count(); floor_index++)
            {
                // 不处理未选择的楼层图层
                if (!m_LayerInfo[floor_index].bChecked)
                {
                    // Unchecked layers get no element calls and no WriteGSDataForTunnel call.
                    continue;
                }
                // The same GSIOParam is passed by ref to every element routine on every layer, so
                // values left in it by one call stay there for the next.
                if (m_bReadWall)
                {
                    AddGsWallTunnel(collectorWall, ref GSIOParam, floor_index);
                }
                if (m_bReadCol)
                {
                    //导入柱
                    AddGsColumnForTunnel(collectorCol, ref GSIOParam, floor_index);
                }
                if (m_bReadBeam)
                {
                    // 导入梁
                    AddGsBeamForTunnel(collectorBeam, ref GSIOParam, floor_index);
                }
                if (m_bReadSlab)
                {
                    //导入楼板
                    AddGsSlabTunnel(collectorSlab, ref GSIOParam, floor_index);
                }
                if (m_bReadAxis)
                {
                    AddGsAxis(collectorAxis, ref GSIOParam, ref GSIOParamAxisNo, floor_index);
                }
                // Closes the layer. The number passed is the standard layer name with its first
                // three characters removed, parsed as an integer; int.Parse throws FormatException
                // if the remainder is not a whole number.
                CssCadInterface.WriteGSDataForTunnel(int.Parse(m_LayerInfo[floor_index].sStdLayerName.Remove(0, 3)));
            }
            //post operation
            MessageBox.Show("模型转换完成!");
            return Result.Succeeded;
        }
        #region 读取图层信息
        /// <summary>
        /// 设置GSCAD种的图层信息
        /// </summary>
        public void SetGSLayerInfo()
        {
            // Counts the checked layers and copies every layer's height, checked or not, into an
            // array of length m_FloorNum.
            int iLayerCheckNum = 0; // checked floor number
            float[] fLayerHeight = new float[m_FloorNum]; // floor height
            for (int i = 0; i < m_LayerInfo.Count(); i++)
            {
                fLayerHeight[i] = m_LayerInfo[i].fLayerHeight;
                if (m_LayerInfo[i].bChecked)
                {
                    iLayerCheckNum++;
                }
            }
            if (iLayerCheckNum == 0)
            {
                // With no checked layer, none of the three interface calls below is made.
                return;
            }
            // iLayers gets the index of every checked layer except the first one, followed by
            // m_FloorNum. The size works out exactly: one fewer than the checked count, plus one.
            // For example, with 5 layers and checks at 0, 2 and 3, iLayers becomes [2, 3, 5].
            int[] iLayers = new int[iLayerCheckNum];
            int k = 0;
            bool bFriteLayerCheck = true;
            for (int i = 0; i < m_LayerInfo.Count(); i++)
            {
                if (m_LayerInfo[i].bChecked)
                {
                    if (bFriteLayerCheck)
                    {
                        bFriteLayerCheck = false;
                        continue;
                    }
                    iLayers[k++] = i;
                }
            }
            iLayers[k++] = m_FloorNum;

            // The three calls pass the total layer count, then the checked-layer count with the
            // boundary list, then every layer height. Passing element 0 by ref hands over the
            // start of each array.
            CssCadInterface.SetGsSapGeneralInform2(ref m_FloorNum);//楼层总数
            CssCadInterface.SetStdLayerInform(ref iLayerCheckNum, ref iLayers[0]);//设置标准层信息
            CssCadInterface.SetLayerHeight(ref m_FloorNum, ref fLayerHeight[0]);//层高 Revit中数据-mm GSCAD中数据-m
        }

        /// <summary>
        /// Rebuilds m_RevitLayerInfos from the document's levels. Only levels whose name is an
        /// optional minus sign, digits and a capital F are kept, such as "3F", "12F" or "-1F";
        /// names like "B1" or "3f" are skipped.
        /// </summary>
        public void GetRevitLayerInfo(Document doc)
        {
            m_RevitLayerInfos.Clear();
            Regex regex = new Regex(@"^-?\d+F$", RegexOptions.Compiled);
            FilteredElementCollector levelFilter = new FilteredElementCollector(doc);
            levelFilter.OfClass(typeof(Level));
            FilteredElementIterator iter = levelFilter.GetElementIterator();
            while (iter.MoveNext())
            {
                Level level = iter.Current as Level;
                TRevitLayerInfo revitLayerInfo = new TRevitLayerInfo();
                if (regex.Match(level.Name).Success)
                {
                    revitLayerInfo.sJianName = level.Name;
                    // Level.Elevation is in Revit internal feet and is converted with
                    // Utils.FeetTom before being stored.
                    revitLayerInfo.fHeight = (float)Utils.FeetTom(level.Elevation);
                     m_RevitLayerInfos.Add(revitLayerInfo);
                }
            }
            // Sorted with the list's default comparison; GetGsLayerInfo relies on this order when
            // it subtracts neighbouring heights.
            m_RevitLayerInfos.Sort();
        }

        /// <summary>
        /// Builds one layer record per gap between consecutive entries of m_RevitLayerInfos, so n
        /// levels give n-1 layers. Returns false with a message when fewer than two levels were
        /// found.
        /// </summary>
        public bool GetGsLayerInfo()
        {
            if (m_RevitLayerInfos.Count <= 1)
            {
                MessageBox.Show("找不到Revit层信息");
                return false;
            }

            int lCount = m_RevitLayerInfos.Count - 1;
            CssCadInterface.TGsLayerInfo[] LayerInfo = new CssCadInterface.TGsLayerInfo[lCount];
            for (int i = 1; i < m_RevitLayerInfos.Count; i++)
            {
                int countIdx = i - 1;
                // Layer numbers start at 1, and iLowerfloor is the zero-based index of the level
                // below. For example, heights 0, 3.6 and 7.2 give two layers, each 3.6 high, with
                // Stdfloor 1 and 2 and iLowerfloor 0 and 1.
                LayerInfo[countIdx].Stdfloor = i;
                
                LayerInfo[countIdx].iLowerfloor = countIdx;
                LayerInfo[countIdx].highness = m_RevitLayerInfos[i].fHeight - m_RevitLayerInfos[countIdx].fHeight;
                // Tower id and all material classes are fixed values written identically to every
                // layer.
                LayerInfo[countIdx].iTowerID = 1;
                LayerInfo[countIdx].ColConcreteClass = (char)25;
                LayerInfo[countIdx].BeamConcreteClass = (char)20;
                LayerInfo[countIdx].SlabConcreteClass = (char)20;
                LayerInfo[countIdx].MortarIntensityclass = (float)5.0;
                LayerInfo[countIdx].BrickIntensityclass = (float)7.5;
                LayerInfo[countIdx].SlantElasticity = (float)25.0;
                LayerInfo[countIdx].Slantcompress = (float)0.0;
                LayerInfo[countIdx].TubeElasticity = (float)25.0;
                LayerInfo[countIdx].Tubecompress = (float)0.0;
                LayerInfo[countIdx].TubeTensile = (float)1.0;
            }
            // The struct array is turned into pointers for SetLayerInform and released only after
            // that call returns.
            IntPtr[] its = Utils.SetStructToPtr(ref LayerInfo);
            CssCadInterface.SetLayerInform(lCount, its);
            Utils.ReleaseStructPtr(its);
            return true;
        }
        #endregion 读取图层信息

        #region 导入墙
        /// <summary>
        /// Exports straight and arc walls using absolute top elevations, with no JudgeInLayer test,
        /// so every wall in the collector is tested against the layer.
        /// </summary>
        public void AddGsWall(FilteredElementCollector collectorWall, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            foreach (Element element in collectorWall)
            {
                float fWallHeight = 0.0f;
                float fWallTopElevation = 0.0f;
                float fWallButtomElevation = 0.0f;
                float fLayerHeight = 0.0f;

                Autodesk.Revit.DB.Wall wall = (Wall)element;
                if (wall != null)
                {

                    Level level = null;
                    Level topLevel = null;
                    level = null;
                    // Variable names aside, param holds the base constraint level, paramTopLevel
                    // the top constraint level, paramTopOffset the top offset and paramTopHeigh
                    // the base offset. A wall missing any of them is skipped.
                    Autodesk.Revit.DB.Parameter param = wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                    Parameter paramTopLevel = wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                    Parameter paramTopOffset = wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                    Parameter paramTopHeigh = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                    if (param != null && paramTopLevel != null&&paramTopOffset!=null&&paramTopHeigh!=null)
                    {    
                        level = m_Doc.GetElement(paramTopLevel.AsElementId()) as Level;
                        if (level != null)
                        {
                            // fWallHeight is the wall's absolute top: the top-constraint level
                            // elevation plus the top offset, in the units Utils.FeetTom returns.
                            fWallHeight = (float)Utils.FeetTom(level.Elevation) + (float)Utils.FeetTom(paramTopOffset.AsDouble());
                            // The layer's upper boundary is the next layer's fLayerZ scaled by
                            // 0.001. The top layer has no next layer, so its own Z plus its
                            // unscaled fLayerHeight is used instead.
                            if(iStdLayerId == m_FloorNum - 1)
                            {
                                fWallTopElevation = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f + m_LayerInfo[iStdLayerId].fLayerHeight;
                            }
                            else
                            {
                                fWallTopElevation = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;
                            }
                            fWallButtomElevation = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;
                            fLayerHeight = (float)Utils.FeetTom(level.Elevation) + (float)Utils.FeetTom(paramTopOffset.AsDouble()) - fWallTopElevation;
                            topLevel = m_Doc.GetElement(param.AsElementId()) as Level;

                            double topHeight = Utils.FeetTom(topLevel.Elevation);
                            double height1 = Utils.FeetTom(paramTopHeigh.AsDouble());

                            float fTopLayerHeight = m_LayerInfo[iStdLayerId].fLayerHeight;
                            // A wall is taken when its base and top levels share one elevation, or
                            // when its top lies at least 0.5 above this layer's base and at most
                            // 0.5 above the upper boundary; && binds before ||. For example, with
                            // base 3.6 and boundary 7.2, a top of 7.5 passes (3.9 and 0.3), while
                            // a top of 8.0 fails (0.8 above the boundary).
                            if (level.Elevation == topLevel.Elevation || fWallHeight - fWallButtomElevation >= 0.5 && fWallHeight - fWallTopElevation <= 0.5)
                            {
                                // Only straight lines and arcs are exported; a wall whose curve is
                                // neither is left out.
                                LocationCurve Locwall = (LocationCurve)element.Location;                                
                                Autodesk.Revit.DB.Line lines = Locwall.Curve as Autodesk.Revit.DB.Line;
                                Autodesk.Revit.DB.Arc arc = Locwall.Curve as Autodesk.Revit.DB.Arc;
                                if (lines != null)
                                {    //存储与起始相关的信息                                         
                                    Autodesk.Revit.DB.XYZ pbegin = Locwall.Curve.GetEndPoint(0);
                                    Autodesk.Revit.DB.XYZ pend = Locwall.Curve.GetEndPoint(1);
                                        float fThickness = (float)Utils.FeetTom(((Wall)element).Width);
                                        // Wall types whose name contains "砖墙" go out as kind 1
                                        // through the BrickWall slot; every other straight wall
                                        // goes out as kind 2 through the Wall slot. Both run from
                                        // z 0 to fWallHeight.
                                        if (((Wall)element).WallType.Name.Contains("砖墙"))
                                        {
                                            GSIOParam.BrickWall.x1 = (float)Utils.FeetTom(pbegin.X);
                                            GSIOParam.BrickWall.y1 = (float)Utils.FeetTom(pbegin.Y);
                                            GSIOParam.BrickWall.z1 = 0;
                                            GSIOParam.BrickWall.x2 = (float)Utils.FeetTom(pend.X);
                                            GSIOParam.BrickWall.y2 = (float)Utils.FeetTom(pend.Y);
                                            GSIOParam.BrickWall.z2 = fWallHeight;
                                            GSIOParam.BrickWall.T = fThickness;

                                            // FormAWall receives copies of the fields, so anything
                                            // it writes back through ref does not change
                                            // GSIOParam.
                                            float tx1 = GSIOParam.BrickWall.x1;
                                            float ty1 = GSIOParam.BrickWall.y1;
                                            float tz1 = GSIOParam.BrickWall.z1;
                                            float tx2 = GSIOParam.BrickWall.x2;
                                            float ty2 = GSIOParam.BrickWall.y2;
                                            float tz2 = GSIOParam.BrickWall.z2;
                                            float tt = GSIOParam.BrickWall.T;
                                            CssCadInterface.FormAWall(1, ref tx1, ref ty1, ref tz1, ref tx2, ref ty2, ref tz2, ref tt);
                                        }
                                        else
                                        {
                                            GSIOParam.Wall.x1 = (float)Utils.FeetTom(pbegin.X);
                                            GSIOParam.Wall.y1 = (float)Utils.FeetTom(pbegin.Y);
                                            GSIOParam.Wall.z1 = 0;
                                            GSIOParam.Wall.x2 = (float)Utils.FeetTom(pend.X);
                                            GSIOParam.Wall.y2 = (float)Utils.FeetTom(pend.Y);
                                            GSIOParam.Wall.z2 = fWallHeight;
                                            GSIOParam.Wall.T = fThickness;

                                            float tx1 = GSIOParam.Wall.x1;
                                            float ty1 = GSIOParam.Wall.y1;
                                            float tz1 = GSIOParam.Wall.z1;
                                            float tx2 = GSIOParam.Wall.x2;
                                            float ty2 = GSIOParam.Wall.y2;
                                            float tz2 = GSIOParam.Wall.z2;
                                            float tt = GSIOParam.Wall.T;
                                            CssCadInterface.FormAWall(2, ref tx1, ref ty1, ref tz1, ref tx2, ref ty2, ref tz2, ref tt);
                                        }
                                }
                                else if (arc != null)
                                {
                                    float fThickness = (float)Utils.FeetTom(((Wall)element).Width);
                                    Autodesk.Revit.DB.XYZ arcBegin = Locwall.Curve.GetEndPoint(0);
                                    Autodesk.Revit.DB.XYZ arcEnd = Locwall.Curve.GetEndPoint(1);
                                    Autodesk.Revit.DB.XYZ center = arc.Center;
                                    double radius = arc.Radius;

                                    // Arc walls send centre, radius, start and end angles from
                                    // Utils.getAngle, thickness and height. They reuse FormAWall's
                                    // seven slots as kind 3: tz1 carries the radius, tx2 and ty2
                                    // the angles, and tz2 the height.
                                    GSIOParam.ArcWall.xcenter = (float)Utils.FeetTom(center.X);
                                    GSIOParam.ArcWall.ycenter = (float)Utils.FeetTom(center.Y);
                                    GSIOParam.ArcWall.radius = (float)Utils.FeetTom(radius);
                                    double angle1 = Utils.getAngle(center.X, center.Y, arcBegin.X, arcBegin.Y);
                                    double angle2 = Utils.getAngle(center.X, center.Y, arcEnd.X, arcEnd.Y);

                                    GSIOParam.ArcWall.angle1 = (float)angle1;
                                    GSIOParam.ArcWall.angle2 = (float)angle2;
                                    GSIOParam.ArcWall.T = fThickness;
                                    GSIOParam.ArcWall.fH = fWallHeight;

                                    float tx1 = GSIOParam.ArcWall.xcenter;
                                    float ty1 = GSIOParam.ArcWall.ycenter;
                                    float tz1 = GSIOParam.ArcWall.radius;
                                    float tx2 = GSIOParam.ArcWall.angle1;
                                    float ty2 = GSIOParam.ArcWall.angle2;
                                    float tz2 = GSIOParam.ArcWall.fH;
                                    float tt = GSIOParam.ArcWall.T;
                                    CssCadInterface.FormAWall(3, ref tx1, ref ty1, ref tz1, ref tx2, ref ty2, ref tz2, ref tt);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 导入墙
        /// </summary>
        public void AddGsWallTunnel(FilteredElementCollector collectorWall, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            // Tunnel variant: only walls that JudgeInLayer places in this layer are exported, and
            // straight non-brick walls are sent as four profile points instead of a start, an end
            // and a height.
            foreach (Element element in collectorWall)
            {
                if (!JudgeInLayer(element, iStdLayerId))//判断是否在层内
                {
                    continue;
                }

                float fLayerHeight = 0.0f;
                float fWallButtomElevation = 0.0f;

                Autodesk.Revit.DB.Wall wall = (Wall)element;
                if (wall == null)
                {
                    continue;
                }
                Level level = null;
                Level topLevel = null;
                Autodesk.Revit.DB.Parameter param = wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                Parameter paramTopLevel = wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                Parameter paramTopOffset = wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                Parameter paramTopHeigh = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                // Walls without all four level and offset parameters, or without a resolvable
                // top-constraint level, are skipped.
                if (param == null || paramTopLevel == null || paramTopOffset == null || paramTopHeigh == null)
                {
                    continue;
                }

                level = m_Doc.GetElement(paramTopLevel.AsElementId()) as Level;
                if (level == null)
                {
                    continue;
                }
                double topHeight = Utils.FeetTom(level.Elevation);
                double offsetHeigh = Utils.FeetTom(paramTopOffset.AsDouble());

                // fWallButtomElevation is set to the layer's upper boundary, computed the same way
                // as in AddGsWall: the next layer's fLayerZ times 0.001, or for the top layer its
                // own Z plus fLayerHeight.
                if (iStdLayerId == m_FloorNum - 1)
                {
                    fWallButtomElevation = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f + m_LayerInfo[iStdLayerId].fLayerHeight;
                }
                else
                {
                    fWallButtomElevation = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;
                }
                float fTopLayerHeight = m_LayerInfo[iStdLayerId].fLayerHeight;

                fLayerHeight = (float)Utils.FeetTom(level.Elevation) + (float)Utils.FeetTom(paramTopOffset.AsDouble()) - fWallButtomElevation;
                // topLevel is resolved from the base constraint and dereferenced directly, so that
                // level must exist for a wall that reaches this point.
                topLevel = m_Doc.GetElement(param.AsElementId()) as Level;
                topHeight = Utils.FeetTom(topLevel.Elevation);
                offsetHeigh = Utils.FeetTom(paramTopHeigh.AsDouble());

                LocationCurve Locwall = (LocationCurve)wall.Location;
                Autodesk.Revit.DB.Line lines = Locwall.Curve as Autodesk.Revit.DB.Line;
                Autodesk.Revit.DB.Arc arc = Locwall.Curve as Autodesk.Revit.DB.Arc;
                if (lines != null)  //存储与起始相关的信息                                         
                {
                    Autodesk.Revit.DB.XYZ pbegin = Locwall.Curve.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ pend = Locwall.Curve.GetEndPoint(1);
                    float fThickness = (float)Utils.FeetTom(((Wall)element).Width);
                    // Straight brick walls go out as kind 1 running from z 0 to the layer's upper
                    // boundary.
                    if (((Wall)element).WallType.Name.Contains("砖墙"))
                    {
                        GSIOParam.BrickWall.x1 = (float)Utils.FeetTom(pbegin.X);
                        GSIOParam.BrickWall.y1 = (float)Utils.FeetTom(pbegin.Y);
                        GSIOParam.BrickWall.z1 = 0;
                        GSIOParam.BrickWall.x2 = (float)Utils.FeetTom(pend.X);
                        GSIOParam.BrickWall.y2 = (float)Utils.FeetTom(pend.Y);
                        GSIOParam.BrickWall.z2 = fWallButtomElevation;
                        GSIOParam.BrickWall.T = fThickness;

                        float tx1 = GSIOParam.BrickWall.x1;
                        float ty1 = GSIOParam.BrickWall.y1;
                        float tz1 = GSIOParam.BrickWall.z1;
                        float tx2 = GSIOParam.BrickWall.x2;
                        float ty2 = GSIOParam.BrickWall.y2;
                        float tz2 = GSIOParam.BrickWall.z2;
                        float tt = GSIOParam.BrickWall.T;
                        CssCadInterface.FormAWall(1, ref tx1, ref ty1, ref tz1, ref tx2, ref ty2, ref tz2, ref tt);
                    }
                    else
                    {
                        // The four profile points come from GetWallProfilePoint. The floor
                        // thickness at the midpoint of the first two points is read so that only
                        // those two points can be raised by it.
                        List<XYZ> wall_points = GetWallProfilePoint(element as Wall, 0);
                        float fTopThick = GetWallTopFloorThick((wall_points[0] + wall_points[1]) * 0.5, iStdLayerId);
                        XYZ p1 = wall_points[0];
                        XYZ p2 = wall_points[1];
                        XYZ p3 = wall_points[2];
                        XYZ p4 = wall_points[3];
                        float fLayerZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;

                        // Every Z is made relative to the layer base by subtracting fLayerZ*0.001,
                        // then elemBottomOffset is added. The first two points also get fTopThick.
                        // For example, a point at 7.2 on a layer with fLayerZ 3600 and fTopThick
                        // 0.3 ends at 7.2 - 3.6 + 0.3 = 3.9.
                        var position1 = (float)Utils.FeetTom(p1.X);
                        var position2 = (float)Utils.FeetTom(p1.Y);
                        var position3 = (float)Utils.FeetTom(p1.Z) - fLayerZ + fTopThick + elemBottomOffset;

                        var position4 = (float)Utils.FeetTom(p2.X);
                        var position5 = (float)Utils.FeetTom(p2.Y);
                        var position6 = (float)Utils.FeetTom(p2.Z) - fLayerZ + fTopThick + elemBottomOffset;

                        var position7 = (float)Utils.FeetTom(p3.X);
                        var position8 = (float)Utils.FeetTom(p3.Y);
                        var position9 = (float)Utils.FeetTom(p3.Z) - fLayerZ + elemBottomOffset;

                        var position10 = (float)Utils.FeetTom(p4.X);
                        var position11 = (float)Utils.FeetTom(p4.Y);
                        var position12 = (float)Utils.FeetTom(p4.Z) - fLayerZ + elemBottomOffset;
                        float tt = fThickness;
                        // Sends the twelve coordinates in point order p1 to p4, followed by the
                        // wall thickness.
                        CssCadInterface.FormAWallWithHeigh(1, 1,
                            ref position1, ref position2, ref position3,
                            ref position4, ref position5, ref position6,
                            ref position7, ref position8, ref position9,
                            ref position10, ref position11, ref position12, ref tt);
                    }

                }
                else if (arc != null)
                {
                    // Arc walls are sent as in AddGsWall, except that the height slot gets the
                    // layer's upper boundary instead of the wall's own top.
                    float fThickness = (float)Utils.FeetTom(((Wall)element).Width);
                    Autodesk.Revit.DB.XYZ arcBegin = Locwall.Curve.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ arcEnd = Locwall.Curve.GetEndPoint(1);
                    Autodesk.Revit.DB.XYZ center = arc.Center;
                    double radius = arc.Radius;

                    GSIOParam.ArcWall.xcenter = (float)Utils.FeetTom(center.X);
                    GSIOParam.ArcWall.ycenter = (float)Utils.FeetTom(center.Y);
                    GSIOParam.ArcWall.radius = (float)Utils.FeetTom(radius);
                    double angle1 = Utils.getAngle(center.X, center.Y, arcBegin.X, arcBegin.Y);
                    double angle2 = Utils.getAngle(center.X, center.Y, arcEnd.X, arcEnd.Y);

                    GSIOParam.ArcWall.angle1 = (float)angle1;
                    GSIOParam.ArcWall.angle2 = (float)angle2;
                    GSIOParam.ArcWall.T = fThickness;
                    GSIOParam.ArcWall.fH = fWallButtomElevation;

                    float tx1 = GSIOParam.ArcWall.xcenter;
                    float ty1 = GSIOParam.ArcWall.ycenter;
                    float tz1 = GSIOParam.ArcWall.radius;
                    float tx2 = GSIOParam.ArcWall.angle1;
                    float ty2 = GSIOParam.ArcWall.angle2;
                    float tz2 = GSIOParam.ArcWall.fH;
                    float tt = GSIOParam.ArcWall.T;
                    CssCadInterface.FormAWall(3, ref tx1, ref ty1, ref tz1, ref tx2, ref ty2, ref tz2, ref tt);
                }
            }
        }
        #endregion 导入墙
    }
}

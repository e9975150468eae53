using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /// <summary>
    /// GS与Revit模型交换的公用函数: 建层标高、视图、构件类型和构件实例的生成
    /// 标高单位: GS数据为m, Revit为英尺
    /// </summary>
    public static class RENVEVEL
    {
        const float k_fTol = 0.001f;

        #region 标高与视图
        /// <summary>
        /// 从GS读建层高度, 按层信息在Revit中生成(或找到)各建层标高及其结构平面,
        /// levels: GS标高(m) -> Level
        /// </summary>
        public static void Initialize(Document doc, List<LayerInfo> layerInfo, float bheight, int sscad,
            ref float bottomh, ref float fRevitBottomH, ref int iNumJian, ref float[] fJianHeight, ref SortedList levels)
        {
            int[] iNpoint = new int[500];
            float[] fBasePoint = new float[500];
            iNumJian = Math.Max(0, Math.Min(500, CssCadInterface.GetJianHeigh(sscad, bheight, ref bottomh, ref iNpoint[0], ref fBasePoint[0])));
            fJianHeight = new float[iNumJian];
            Array.Copy(fBasePoint, fJianHeight, iNumJian);

            levels.Clear();
            fRevitBottomH = 0.0f;
            if (layerInfo.Count == 0)
            {
                return;
            }
            // 已有同名的底层标高时, GS的标高按它平移
            Level pFirst = FindLevel(doc, layerInfo[0].sLayerName);
            if (pFirst != null)
            {
                fRevitBottomH = (float)Utils.FeetTom(pFirst.Elevation) - layerInfo[0].fLayerZ;
            }
            LayerInfo pLast = layerInfo[layerInfo.Count - 1];
            for (int i = 0; i <= layerInfo.Count; i++)
            {
                string sName = i < layerInfo.Count ? layerInfo[i].sLayerName : "屋面层";
                float z = i < layerInfo.Count ? layerInfo[i].fLayerZ : pLast.fLayerZ + pLast.fLayerHeight;
                Level pLevel = FindLevel(doc, sName);
                if (pLevel == null)
                {
                    pLevel = (Level)CreteLevel(doc, sName, Utils.mToFeet(z + fRevitBottomH));
                }
                CreateViewPlan(doc, pLevel, sName, -0.05);
                levels[(float)Math.Round(z, 3)] = pLevel;
            }
        }

        private static Level FindLevel(Document doc, string sName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().FirstOrDefault(l => l.Name == sName);
        }

        /// <summary>
        /// 新建标高, dElevation为英尺
        /// </summary>
        public static Element CreteLevel(Document doc, string sName, double dElevation)
        {
            Level pLevel = Level.Create(doc, dElevation);
            pLevel.Name = sName;
            return pLevel;
        }

        /// <summary>
        /// 标高的结构平面(同名已有则沿用), 视图范围底部和深度偏移dOffset(m)
        /// </summary>
        public static ViewPlan CreateViewPlan(Document doc, Level pLevel, string sName, double dOffset)
        {
            List<ViewPlan> plans = new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>().Where(v => !v.IsTemplate).ToList();
            ViewPlan pView = plans.FirstOrDefault(v => v.Name == sName && v.GenLevel != null && v.GenLevel.Id == pLevel.Id);
            if (pView == null)
            {
                ViewPlan pModel = plans.FirstOrDefault(v => v.ViewType == ViewType.EngineeringPlan) ?? plans.FirstOrDefault();
                if (pModel == null)
                {
                    return null;
                }
                pView = ViewPlan.Create(doc, pModel.GetTypeId(), pLevel.Id);
                // 与别的视图重名时不改名, 保留Revit给的名称
                if (!plans.Any(v => v.Name == sName))
                {
                    pView.Name = sName;
                }
            }
            PlanViewRange range = pView.GetViewRange();
            range.SetOffset(PlanViewPlane.BottomClipPlane, Utils.mToFeet(dOffset));
            range.SetOffset(PlanViewPlane.ViewDepthPlane, Utils.mToFeet(dOffset));
            pView.SetViewRange(range);
            return pView;
        }

        /// <summary>
        /// 名为sName的三维视图, 没有时复制一个已有的三维视图
        /// </summary>
        public static View3D CreateView3D(Document doc, string sName)
        {
            List<View3D> views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().Where(v => !v.IsTemplate).ToList();
            View3D pView = views.FirstOrDefault(v => v.Name == sName);
            if (pView != null || views.Count == 0)
            {
                return pView;
            }
            pView = doc.GetElement(views[0].Duplicate(ViewDuplicateOption.Duplicate)) as View3D;
            if (pView != null)
            {
                pView.Name = sName;
            }
            return pView;
        }

        /// <summary>
        /// z(m, GS标高)所在的建层标高及z与该标高的差(m)
        /// </summary>
        public static void GetJianLayerAndHeight(Document doc, float bheight, float bottomh, int iNumJian, float[] fJianHeight,
            SortedList levels, float z, ref Level pLevel, ref double dOffset, float fLayerZ)
        {
            if (levels == null || levels.Count == 0)
            {
                return;
            }
            int iIndex = 0;
            for (int i = 0; i < levels.Count; i++)
            {
                if ((float)levels.GetKey(i) <= z + k_fTol)
                {
                    iIndex = i;
                }
            }
            pLevel = (Level)levels.GetByIndex(iIndex);
            dOffset = z - (float)levels.GetKey(iIndex);
        }

        // 建层k的底标高(m)
        private static float JianBottom(float bottomh, float[] fJianHeight, int k)
        {
            return k == 0 ? bottomh : fJianHeight[k - 1];
        }

        /// <summary>
        /// 底标高为z的墙柱所在建层是否被选中转换
        /// </summary>
        public static bool bFormWallColu(float bottomh, int iNumJian, float[] fJianHeight, List<LayerInfo> layerInfo, float z)
        {
            int n = Math.Min(iNumJian, fJianHeight.Length);
            for (int k = 0; k < n && k < layerInfo.Count; k++)
            {
                if ((k == 0 || z >= JianBottom(bottomh, fJianHeight, k) - k_fTol) && z < fJianHeight[k] - k_fTol)
                {
                    return layerInfo[k].bChecked;
                }
            }
            return false;
        }

        /// <summary>
        /// 顶标高为z的梁板所在建层是否被选中转换
        /// </summary>
        public static bool bFormBeamSlab(float bottomh, int iNumJian, float[] fJianHeight, List<LayerInfo> layerInfo, float z)
        {
            int n = Math.Min(iNumJian, fJianHeight.Length);
            for (int k = 0; k < n && k < layerInfo.Count; k++)
            {
                if ((k == 0 || z > JianBottom(bottomh, fJianHeight, k) + k_fTol) && z <= fJianHeight[k] + k_fTol)
                {
                    return layerInfo[k].bChecked;
                }
            }
            return false;
        }
        #endregion

        #region 构件类型
        /// <summary>
        /// 构件集合所用的族和族类型(类型与截面数据一一对应, 截面数据由对话框形成)
        /// </summary>
        public static void GetAllFamilyTypes(ref List<GsSectData> sectData, ref List<Family> families, ref List<FamilySymbol> symbols, FilteredElementCollector collector)
        {
            foreach (Element ele in collector)
            {
                FamilyInstance pIns = ele as FamilyInstance;
                if (pIns == null || pIns.Symbol == null || symbols.Any(s => s.Id == pIns.Symbol.Id))
                {
                    continue;
                }
                symbols.Add(pIns.Symbol);
                sectData.Add(new GsSectData());
                Family pFamily = pIns.Symbol.Family;
                if (pFamily != null && !families.Any(f => f.Id == pFamily.Id))
                {
                    families.Add(pFamily);
                }
            }
        }

        private static TSect ToSect(byte chSectType, float B, float H, float U, float T, float D, float F, float U1)
        {
            TSect sect = new TSect();
            sect.chSectType = chSectType;
            sect.B = B; sect.H = H; sect.U = U; sect.T = T; sect.D = D; sect.F = F; sect.U1 = U1;
            return sect;
        }

        private static TSect ToSect(byte chSectType, CssCadInterface.TLColumn c)
        {
            TSect sect = new TSect();
            sect.chSectType = chSectType;
            sect.B = c.B; sect.H = c.H; sect.B1 = c.B1; sect.H1 = c.H1; sect.T1 = c.T1; sect.T2 = c.T2;
            return sect;
        }

        // 事务已开启时由调用者提交, 否则族类型函数自行开启事务
        private static bool NeedOwnTransaction(Transaction trans)
        {
            return trans == null || trans.GetStatus() != TransactionStatus.Started;
        }

        /// <summary>
        /// GS柱(含L、T、十形柱)截面对应的柱族类型
        /// </summary>
        public static FamilySymbol GetColFamilySymbol(ref Transaction trans, Document doc, UIApplication revit, CssCadInterface.CGSIOParams pParam)
        {
            CssCadInterface.CGSIOParam p = pParam.cGSIOParam;
            TSect sect;
            // L、T、十形柱的结构布局相同, 都按LColumn读取
            if (pParam.szName == "L形柱")
            {
                sect = ToSect(17, p.LColumn);
            }
            else if (pParam.szName == "T形柱")
            {
                sect = ToSect(18, p.LColumn);
            }
            else if (pParam.szName == "十形柱")
            {
                sect = ToSect(19, p.LColumn);
            }
            else
            {
                sect = ToSect(p.Column.chSectType, p.Column.B, p.Column.H, p.Column.U, p.Column.T, p.Column.D, p.Column.F, p.Column.U1);
            }
            return TGsGlobal.States.GraphGroup.GetColFamilySymbol(sect, NeedOwnTransaction(trans));
        }

        /// <summary>
        /// GS梁(直梁、圆弧梁)截面对应的梁族类型
        /// </summary>
        public static FamilySymbol GetBeamFamilySymbol(ref Transaction trans, Document doc, UIApplication revit, CssCadInterface.CGSIOParams pParam)
        {
            CssCadInterface.CGSIOParam p = pParam.cGSIOParam;
            TSect sect;
            if (pParam.szName == "圆弧梁")
            {
                sect = ToSect(p.ArcBeam.chSectType, p.ArcBeam.B, p.ArcBeam.H, p.ArcBeam.U, p.ArcBeam.T, p.ArcBeam.D, p.ArcBeam.F, p.ArcBeam.U1);
                sect.T1 = p.ArcBeam.T1;
            }
            else
            {
                sect = ToSect(p.Beam.chSectType, p.Beam.B, p.Beam.H, p.Beam.U, p.Beam.T, p.Beam.D, p.Beam.F, p.Beam.U1);
            }
            return TGsGlobal.States.GraphGroup.GetBeamFamilySymbol(sect, NeedOwnTransaction(trans));
        }

        /// <summary>
        /// 按梁布置的平缓斜柱: 柱截面对应的梁族类型
        /// </summary>
        public static FamilySymbol GetBeamFamilySymbolFromXCol(ref Transaction trans, Document doc, UIApplication revit, CssCadInterface.CGSIOParams pParam)
        {
            CssCadInterface.TColumn c = pParam.cGSIOParam.Column;
            return TGsGlobal.States.GraphGroup.GetBeamFamilySymbol(ToSect(c.chSectType, c.B, c.H, c.U, c.T, c.D, c.F, c.U1), NeedOwnTransaction(trans));
        }

        /// <summary>
        /// 名为sName、厚fWidth(mm)的墙类型, 没有时由模板类型sTemplate复制生成; iKind: 0-混凝土墙, 1-砖墙
        /// </summary>
        public static WallType GetWallType(Document doc, string sTemplate, string sName, float fWidth, int iKind)
        {
            return TGsGlobal.States.GraphGroup.GetWallType(doc, sTemplate, sName, fWidth * 0.001f, iKind);
        }
        #endregion

        #region 构件实例
        // GS构件的设计、荷载和大样数据写到新构件
        private static void LoadGSData(int iGJNo, Element pEle)
        {
            TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pEle);
            TGsGlobal.States.GraphGroup.ColWallDHGSCADToRevit(iGJNo, pEle);
        }

        private static void SetParam(Element pEle, BuiltInParameter bip, double dValue)
        {
            Parameter para = pEle.get_Parameter(bip);
            if (para != null && !para.IsReadOnly)
            {
                para.Set(dValue);
            }
        }

        private static void SetParam(Element pEle, BuiltInParameter bip, ElementId id)
        {
            Parameter para = pEle.get_Parameter(bip);
            if (para != null && !para.IsReadOnly)
            {
                para.Set(id);
            }
        }

        // 柱底顶标高和偏移(m)
        private static void SetColumnLevels(FamilyInstance pIns, Level pLevel1, Level pLevel2, double d11, double d21)
        {
            SetParam(pIns, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, pLevel1.Id);
            SetParam(pIns, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, pLevel2.Id);
            SetParam(pIns, BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, Utils.mToFeet(d11));
            SetParam(pIns, BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, Utils.mToFeet(d21));
        }

        private static void ActivateSymbol(FamilySymbol pSymbol)
        {
            if (!pSymbol.IsActive)
            {
                pSymbol.Activate();
            }
        }

        /// <summary>
        /// 布置竖直柱: xyz为平面插入点(英尺), d11/d21为底顶相对标高的偏移(m), dAngle为转角(弧度)
        /// </summary>
        public static FamilyInstance PlaceAColumnIns(int iGJNo, Document doc, XYZ xyz, FamilySymbol pSymbol, Level pLevel1, Level pLevel2,
            double d11, double d21, double dAngle)
        {
            ActivateSymbol(pSymbol);
            XYZ pt = new XYZ(xyz.X, xyz.Y, pLevel1.Elevation);
            FamilyInstance pIns = doc.Create.NewFamilyInstance(pt, pSymbol, pLevel1, StructuralType.Column);
            if (pIns == null)
            {
                return null;
            }
            SetColumnLevels(pIns, pLevel1, pLevel2, d11, d21);
            if (Math.Abs(dAngle) > 1e-6)
            {
                ElementTransformUtils.RotateElement(doc, pIns.Id, Line.CreateBound(pt, pt + XYZ.BasisZ), dAngle);
            }
            Command_WriteToRevit.m_pSColDesign?.RENVEVELToRevit(iGJNo, pIns);
            LoadGSData(iGJNo, pIns);
            return pIns;
        }

        /// <summary>
        /// 布置斜柱: xyz1/xyz2的Z为相对各自标高的偏移(英尺)
        /// </summary>
        public static FamilyInstance PlaceAXieColumnIns(int iGJNo, Document doc, UIApplication revit, XYZ xyz1, XYZ xyz2,
            Level pLevel1, Level pLevel2, FamilySymbol pSymbol, double d11, double d21, double dAngle)
        {
            ActivateSymbol(pSymbol);
            XYZ p1 = new XYZ(xyz1.X, xyz1.Y, pLevel1.Elevation + xyz1.Z);
            XYZ p2 = new XYZ(xyz2.X, xyz2.Y, pLevel2.Elevation + xyz2.Z);
            if (p1.DistanceTo(p2) < 0.01)
            {
                return null;
            }
            Line axis = Line.CreateBound(p1, p2);
            FamilyInstance pIns = doc.Create.NewFamilyInstance(axis, pSymbol, pLevel1, StructuralType.Column);
            if (pIns == null)
            {
                return null;
            }
            SetColumnLevels(pIns, pLevel1, pLevel2, d11, d21);
            if (Math.Abs(dAngle) > 1e-6)
            {
                ElementTransformUtils.RotateElement(doc, pIns.Id, axis, dAngle);
            }
            Command_WriteToRevit.m_pSColDesign?.RENVEVELToRevit(iGJNo, pIns);
            LoadGSData(iGJNo, pIns);
            return pIns;
        }

        // 梁端偏移(m)、转角和设计参数, 标注
        private static void SetBeamData(int iGJNo, FamilyInstance pIns, double d11, double d21, double dAngle, int iKind, bool bTag)
        {
            SetParam(pIns, BuiltInParameter.STRUCTURAL_BEAM_START_LEVEL_OFFSET_PARAM, Utils.mToFeet(d11));
            SetParam(pIns, BuiltInParameter.STRUCTURAL_BEAM_END_LEVEL_OFFSET_PARAM, Utils.mToFeet(d21));
            SetParam(pIns, BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, dAngle);
            // iKind: 0-GS梁, 1-按梁布置的斜柱(设计数据是柱的, 不按梁读入)
            SBeamDesign pDesign = Command_WriteToRevit.m_pSBeamDesign;
            if (iKind == 0 && pDesign != null)
            {
                pDesign.RENVEVELToRevit(iGJNo, pIns);
            }
            bool bLoad = TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pIns) > 0;
            TLineBeam pLineBeam = Command_WriteToRevit.m_pLineBeam;
            // 过短的梁不加标注
            if (!bTag || !Command_WriteToRevit.m_bFormTag || pLineBeam == null)
            {
                return;
            }
            pLineBeam.m_ele = pIns;
            pLineBeam.GetParamFromElement(null);
            if (iKind == 0 && pDesign != null && pDesign.IsPropertySet(pIns) && Command_WriteToRevit.m_BeamTagfamilySymbol != null)
            {
                pLineBeam.AddPropertyTag(Command_WriteToRevit.m_BeamTagfamilySymbol, 23);
            }
            if (bLoad && Command_WriteToRevit.m_BeamLoadTagfamilySymbol != null)
            {
                pLineBeam.AddPropertyTag(Command_WriteToRevit.m_BeamLoadTagfamilySymbol, 3);
            }
        }

        /// <summary>
        /// 布置梁: geomLine在标高pLevel上, d11/d21为两端相对标高的偏移(m)
        /// </summary>
        public static FamilyInstance PlaceABeamIns(int iGJNo, Document doc, UIApplication revit, Line geomLine, Level pLevel, FamilySymbol pSymbol,
            double d11, double d21, double dAngle, int iKind, bool bTag)
        {
            ActivateSymbol(pSymbol);
            FamilyInstance pIns = doc.Create.NewFamilyInstance(geomLine, pSymbol, pLevel, StructuralType.Beam);
            if (pIns != null)
            {
                SetBeamData(iGJNo, pIns, d11, d21, dAngle, iKind, bTag);
            }
            return pIns;
        }

        /// <summary>
        /// 布置斜梁: xyz1/xyz2的Z为两端相对标高的偏移(英尺)
        /// </summary>
        public static FamilyInstance PlaceAXieBeamIns(int iGJNo, Document doc, UIApplication revit, XYZ xyz1, XYZ xyz2, Level pLevel,
            FamilySymbol pSymbol, double d11, double d21, double dAngle)
        {
            XYZ p1 = new XYZ(xyz1.X, xyz1.Y, pLevel.Elevation);
            XYZ p2 = new XYZ(xyz2.X, xyz2.Y, pLevel.Elevation);
            if (p1.DistanceTo(p2) < 0.01)
            {
                return null;
            }
            return PlaceABeamIns(iGJNo, doc, revit, Line.CreateBound(p1, p2), pLevel, pSymbol, d11, d21, dAngle, 0, true);
        }
        #endregion
    }
}

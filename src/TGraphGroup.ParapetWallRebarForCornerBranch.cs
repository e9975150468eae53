/*
 * Rebuilds the reinforcement of one precast corner-branch parapet wall instance. It reads the
 * wall's thickness, height and length, deletes the steel and embedded parts already attached to
 * it, then places lifting and demoulding embedments, two sleeves, vertical bars, shaped horizontal
 * bars with tie bars, and L-shaped corner bars. Positions are metre offsets in the element's local
 * frame, with x along the length centred on zero and z rising from the bottom, and CoorTransform
 * is handed to each helper to place them. Chosen results are written into the shared
 * TEleSteelParapetWall slot arrays, which are nulled first. Bar sizes and spacings come from
 * density strings parsed into global state, or from fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data.SQLite;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;

using View = Autodesk.Revit.DB.View;

using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using System.Drawing.Printing;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Runs straight through, and each block reuses locals set by earlier blocks (fY1, fZ1,
        /// aRBT, s_eyeNum and s_HoriInval are reassigned several times), so moving a block changes
        /// the values the following blocks see.
        /// </summary>
        public void SteelParapetWallForCornerBranch(Autodesk.Revit.DB.Element pEle)
        {
            // The cast throws InvalidCastException when pEle is not a FamilyInstance, before
            // anything is deleted.
            Autodesk.Revit.DB.FamilyInstance sEle = (Autodesk.Revit.DB.FamilyInstance)pEle;

            short z_deal = 2;//同一层构件图纸处理标志
            float z_leng = 0;
            float z_hh = 0;
            float z_thick = 0;
            // The size is read before any deletion, so when it cannot be read the method returns
            // with the existing steel and embedments left in place.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(sEle, ref z_thick, ref z_hh, ref z_leng))
                return;

          
            TLinkedList<Autodesk.Revit.DB.Element> sel = new TLinkedList<Autodesk.Revit.DB.Element>();
            {
                //删除构件
                sel.AddLast(pEle);
                // 将sel中的构件删除，同时将相应变化信息保存到DataBase中
                DelSteelOnPrecast(sel);
            }

            sel.Clear();

            // 删除构件附带的预埋件和钢筋
            DelBuildInOnPrecast(pEle, null);
                       
            Autodesk.Revit.DB.Transform CoorTransform; // 构件的坐标转换关系

            // The instance transform is taken once and passed to every placement helper below; its
            // BasisX is the length direction used to orient embedments and its BasisY is passed
            // with each straight bar.
            CoorTransform = sEle.GetTransform();
            // 应该充值构件的各个内置指针

            int i;

            // The slot arrays are cleared so that slots this call does not refill, such as
            // m_pM2s[4..7] on walls lower than 0.9 m or m_pVertSteels[1] on walls shorter than 2.0
            // m, stay null instead of keeping elements from an earlier wall.
            for (i = 0; i < TEleSteelParapetWall.m_pTTs.Length; i++) TEleSteelParapetWall.m_pTTs[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM1s.Length; i++) TEleSteelParapetWall.m_pM1s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; i++) TEleSteelParapetWall.m_pM2s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM3s.Length; i++) TEleSteelParapetWall.m_pM3s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pVertSteels.Length; i++) TEleSteelParapetWall.m_pVertSteels[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pHornSteels.Length; i++) TEleSteelParapetWall.m_pHornSteels[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pPullSteels.Length; i++) TEleSteelParapetWall.m_pPullSteels[i] = null;

            // 布置内置构件
            // 1、获取相关内置构件
            // 吊装预埋件要用
            Autodesk.Revit.DB.FamilySymbol pBFS_Support = null;
            // Each family symbol is looked up only when its family name is non-empty; a null
            // symbol makes the matching placement blocks below skip entirely.
            if (TEleSteelParapetWall.m_bSupportFamilyName != null && TEleSteelParapetWall.m_bSupportFamilyName.Length > 0)
            {
                pBFS_Support = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel,
                    TEleSteelParapetWall.m_bSupportFamilyName, TEleSteelParapetWall.m_bSupportName);
            }

            // 套筒需要用
            Autodesk.Revit.DB.FamilySymbol pBFS_Sockets = null;
            if (TEleSteelParapetWall.m_bSocketFamilyName != null && TEleSteelParapetWall.m_bSocketFamilyName.Length > 0)
            {
                pBFS_Sockets = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel,
                    TEleSteelParapetWall.m_bSocketFamilyName, TEleSteelParapetWall.m_bSocketName);
            }


            Autodesk.Revit.DB.Face ExternalWallFace; // 墙外表面
            Autodesk.Revit.DB.Face pBottomFace, pConFace1;

            pConFace1 = null;
            ExternalWallFace = null;
            pBottomFace = null;

            // 布置吊装埋件(底部拿吊装预埋件用)

            float z_joint_thick = 0.290f;//结合面在板凸出部分厚度计算-lmm

            // 获取构件上下表面
            float lLeft = -0.060f, lRight = 0.100f + z_joint_thick, lhL = -0.5f * z_leng, lhR = 0.5f * z_leng, lhD = 0f, lhU = z_hh;
            // The box passed here spans x from -L/2 to L/2, y from -0.060 to 0.390 (0.100 plus the
            // 0.290 joint block) and z from 0 to the height; the external face and pConFace1 found
            // in it receive the embedments and sleeves.
            GetPrecastParapetWallFace(pEle, CoorTransform, lhL, lhR, lLeft, lRight, lhD, lhU, ref pBottomFace, ref ExternalWallFace, ref pConFace1);
            
            Autodesk.Revit.DB.XYZ DRct1 = CoorTransform.BasisX;
            // d1 is a fifth of the length rounded to the nearest 50 mm: for L = 3.0, 3.0/5 = 0.6,
            // then 600/50 + 0.5 = 12.5 truncates to 12, giving 0.600 m, so dd = 0.300 m.
            float d1 = ((int)((z_leng / 5f) * 1000f / 50f + 0.5f)) * 50 * 0.001f;
            float dd = d1 - 0.300f; //埋件据两端水平尺寸-lmm

            if (ExternalWallFace != null && pBFS_Support != null)
            {
                // Two pairs 120 mm apart sit at the top (z = height): the left pair starts dd from
                // the left end, the right pair d1 from the right end; for L = 3.0 that gives x =
                // -1.20, -1.08, 0.90 and 0.78.
                TEleSteelParapetWall.m_pM2s[0] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd, 0.02f, z_hh, ExternalWallFace, DRct1, pBFS_Support, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[1] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd + 0.12f, 0.02f, z_hh, ExternalWallFace, DRct1, pBFS_Support, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[2] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1, 0.02f, z_hh, ExternalWallFace, DRct1, pBFS_Support, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[3] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1 - 0.12f, 0.02f, z_hh, ExternalWallFace, DRct1, pBFS_Support, "吊装用埋件");
               
            }

            // 脱模斜撑用埋件
            if (pConFace1 != null && pBFS_Support != null)
            {
                // Walls at least 0.9 m high get two rows of four on pConFace1, 0.3 m below the top
                // and 0.3 m above the bottom, at the same x positions as the lifting embedments.
                if (z_hh >= 0.9f)
                {
                    TEleSteelParapetWall.m_pM2s[4] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd, 0.100f, z_hh - 0.300f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[5] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd + 0.12f, 0.100f, z_hh - 0.300f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[6] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1, 0.100f, z_hh - 0.300f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[7] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1 - 0.12f, 0.100f, z_hh - 0.300f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                   
                    TEleSteelParapetWall.m_pM2s[8] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd, 0.100f, 0.300f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[9] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd + 0.12f, 0.100f, 0.30f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[10] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1, 0.100f, 0.30f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[11] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1 - 0.12f, 0.100f, 0.30f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                }
                else
                {
                    // Lower walls get one row at mid-height plus 10 mm in slots 8 to 11, leaving
                    // slots 4 to 7 null.
                    TEleSteelParapetWall.m_pM2s[8] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd, 0.100f, 0.5f * z_hh + 0.010f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[9] = AddBuildIn(CoorTransform, -0.5f * z_leng + dd + 0.12f, 0.100f, 0.5f * z_hh + 0.010f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[10] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1, 0.100f, 0.5f * z_hh + 0.010f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[11] = AddBuildIn(CoorTransform, 0.5f * z_leng - d1 - 0.12f, 0.100f, 0.5f * z_hh + 0.010f, pConFace1, DRct1, pBFS_Support, "脱模斜撑用埋件");                   
                }
            }

            // 设置脱模粗糙度
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; i++)
            {
                if (TEleSteelParapetWall.m_pM2s[i] != null)
                {
                    // Every filled slot of m_pM2s gets h = 0.1 m, the lifting embedments in slots
                    // 0 to 3 as well as the demoulding ones; Utils.mToFeet converts the metre
                    // value before it is set.
                    TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pM2s[i], "h", Utils.mToFeet(Convert.ToDouble(0.1f)));
                }
            }

            // 布置套筒 * (构件左右两边各放置了两个)
            if (pConFace1 != null && pBFS_Sockets != null)
            {
                float lSTZeye_x = 0.2f;
                
                // The two sleeves sit at fixed x = -0.865 and 0.635 whatever the length, 0.1 m
                // deep and 0.17 m above the bottom, and face -DRct1, the reverse of the embedment
                // direction.
                TEleSteelParapetWall.m_pTTs[0] = AddBuildIn(CoorTransform, -0.865f, 0.1f, lSTZeye_x - 0.030f, pConFace1, -DRct1, pBFS_Sockets, "套筒");
                TEleSteelParapetWall.m_pTTs[1] = AddBuildIn(CoorTransform, 0.635f, 0.1f, lSTZeye_x - 0.030f, pConFace1, -DRct1, pBFS_Sockets, "套筒");

                // Both sleeves get the same upper extension of 30 mm and distance of 140 mm,
                // converted to feet.
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[0], "上端延伸", Utils.mToFeet(Convert.ToDouble(0.030f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[0], "距离", Utils.mToFeet(Convert.ToDouble(0.140f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[1], "上端延伸", Utils.mToFeet(Convert.ToDouble(0.030f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[1], "距离", Utils.mToFeet(Convert.ToDouble(0.140f)));
            }


            // 布置配筋
            // 1、垂直配筋

            float fX, fY1, fY2, fY3, fZ1, fZ2;

            Autodesk.Revit.DB.Structure.Rebar aRebar;

            int t2;

            int s_eyeNum;
            int n_DbarNum = 0;//垂直配筋数量
            short s_VerIntval = 200;//默认200
            sbyte iVerDiam = 8;//钢筋默认直径
            sbyte iVerType = 3;//钢筋类型

            Autodesk.Revit.DB.Structure.RebarBarType aRBT;

            Autodesk.Revit.DB.Structure.RebarShape aRBS;


            TCell pCell = null, pCellT = null;



            // A spec string is used only when TransDensity succeeds and yields a cell of type 9;
            // SizeToStates then loads its values into the global Density, which is read at once
            // because the next TransDensity call reuses pCell and overwrites that state. Otherwise
            // the defaults above stay.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref pCell, ref pCellT, ref z_deal) && pCell != null && pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                iVerDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                s_VerIntval = TGsGlobal.WStates.Parameter.Density.interval;
                iVerType = TGsGlobal.WStates.Parameter.Density.type;
            }
            // The returned diameter is treated as millimetres: every later use multiplies it by
            // 0.001 before adding it to metre offsets.
            float fHZeyeD = GetSteelDiam(iVerDiam, 3);

            // 水平配筋参数

            short s_HoriInval = 150;//水平钢筋间隔
            // Horizontal bars default to size 8 at 150 mm and tie bars to size 6 at 600 mm when
            // their spec strings are not parsed.
            sbyte iHoriDiam = 8, iPullDiam = 6;
            sbyte iHoriType = 3, iPullType = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sHornSteel, ref pCell, ref pCellT, ref z_deal) && pCell != null && pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                iHoriDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                s_HoriInval = TGsGlobal.WStates.Parameter.Density.interval;
                iHoriType = TGsGlobal.WStates.Parameter.Density.type;
            }
            float fHoriDiam = GetSteelDiam(iHoriDiam, 3);

            short s_PullInval = 600;//拉筋间隔
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sPullSteel, ref pCell, ref pCellT, ref z_deal) && pCell != null && pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                iPullDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                s_PullInval = TGsGlobal.WStates.Parameter.Density.interval;
                iPullType = TGsGlobal.WStates.Parameter.Density.type;
            }
            float fPullDiam = GetSteelDiam(iPullDiam, 3);


            // 设置钢筋形状
            aRBS = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            fZ1 = 0.020f;//垂直配筋钢筋起始Z
            fZ2 = z_hh - 0.020f;//垂直配筋钢筋结束Z
            // The two vertical layers start from y = -0.035 and 0.070 and move inward by half a
            // vertical plus half a horizontal diameter, so each vertical bar lies inside the
            // horizontal bar; with both diameters at 8 the layers are at -0.027 and 0.062.
            fY1 = -0.035f + 0.5f * fHZeyeD * 0.001f + 0.5f * fHoriDiam * 0.001f;//第一排垂直配筋钢筋Y
            fY2 = 0.070f - 0.5f * fHZeyeD * 0.001f - 0.5f * fHoriDiam * 0.001f;//第二排垂直配筋钢筋Y

            //垂直配筋1布置范围
            float fVertSteelSpan = z_leng - 0.290f - 0.5f * fHZeyeD * 0.001f - 0.5f * fHoriDiam * 0.001f - 0.050f;
            // The span takes 0.290 m, 0.050 m and half of both diameters off the length; the count
            // floors span over spacing less 0.001, so an exact multiple gives one bar fewer. For L
            // = 3.0, diameters 8 and spacing 200: span 2.652, 13.26 floors to 13.
            n_DbarNum = ((int)(fVertSteelSpan / (s_VerIntval * 0.001f) - 0.001f));
            // A span shorter than one spacing still yields one bar.
            if (n_DbarNum < 1)
                n_DbarNum = 1;
            //垂直配筋1中心坐标X-lmm
            float fVertSteelBeginX = 0.5f * (0.5f * z_leng - 0.290f - 0.025f - 0.5f * z_leng + 0.025f + 0.5f * fHZeyeD * 0.001f + 0.5f * fHoriDiam * 0.001f);

            aRBT = GetRebarBarType(iVerType, iVerDiam);

            #region 垂直配筋1
            //垂直配筋1
            for (t2 = 0; t2 < n_DbarNum; t2++)
            {
                // fVertSteelBeginX is the midpoint between the right end bar at L/2 - 0.315 and
                // the left end bar placed below, and the length cancels out, so it is -0.141 with
                // 8 mm diameters; the loop spreads bars evenly about it, for 13 bars at 0.2 from x
                // = 1.059 down to -1.341.
                fX = fVertSteelBeginX + 0.5f * (n_DbarNum - 1) * s_VerIntval * 0.001f - t2 * s_VerIntval * 0.001f;
                // Each loop position gets one bar in each layer, fY1 then fY2, both running from
                // 20 mm above the bottom to 20 mm below the top.
                aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
                aRebar = Create_reber_Byline(CoorTransform, fX, fY2, fZ1, fX, fY2, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            }

            // The right end bar sits 0.315 m in from the right end (0.290 plus 25 mm); only its
            // fY2 bar is kept in m_pVertSteels[0], since aRebar is overwritten by the second call.
            fX = 0.5f * z_leng - 0.290f - 0.025f;
            aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            aRebar = Create_reber_Byline(CoorTransform, fX, fY2, fZ1, fX, fY2, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            TEleSteelParapetWall.m_pVertSteels[0] = aRebar;

            // The left end bar is 25 mm plus half of both diameters in from the left end, so its
            // distance to the right end bar equals fVertSteelSpan, 2.652 for L = 3.0.
            fX = -0.5f * z_leng + 0.025f + 0.5f * fHZeyeD * 0.001f + 0.5f * fHoriDiam * 0.001f;
            aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            aRebar = Create_reber_Byline(CoorTransform, fX, fY2, fZ1, fX, fY2, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");

            // 垂直配筋2
            fX = 0.5f * z_leng - 0.025f;
            // Only the fY1 layer gets this bar, 25 mm from the right end.
            aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");

            // 垂直配筋 3--墙体加强筋
            fX = 0.5f * z_leng - 0.025f - 0.145f;
            // Placed 0.170 m from the right end, again only in the fY1 layer.
            aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");


            //垂直配筋4
            fX = -0.5f * z_leng + 0.025f + 0.5f * fHZeyeD * 0.001f + 0.5f * fHoriDiam * 0.001f;
            // At the left end x this bar runs at y = 0.100 + 0.290 - 0.025 = 0.365, inside the
            // joint block, and the next one sits halfway between it and fY1, at 0.169 with 8 mm
            // diameters.
            fY3 = 0.100f + z_joint_thick - 0.025f;
            aRebar = Create_reber_Byline(CoorTransform, fX, fY3, fZ1, fX, fY3, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            fY3 = 0.5f * (fY3 + fY1);
            aRebar = Create_reber_Byline(CoorTransform, fX, fY3, fZ1, fX, fY3, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aRBT, null, null, "垂直分布筋", "1");
            #endregion

            //垂直配筋5
            if (z_leng >= 2.0f)
            {
                // Walls of length 2.0 m or more get one size-20 bar at the centre, y = 0.020, from
                // 0.400 below the top to 0.140 above it, kept in m_pVertSteels[1]; fY1 and fY2 are
                // overwritten here and reset before the horizontal bars use them.
                Autodesk.Revit.DB.Structure.RebarBarType aTopRBT = GetRebarBarType(iVerType, 20);
                fX = 0f;
                fY1 = fY2 = 0.020f;
                fZ1 = z_hh - 0.400f;
                fZ2 = z_hh + 0.140f;
                aRebar = Create_reber_Byline(CoorTransform, fX, fY1, fZ1, fX, fY1, fZ2, pEle, CoorTransform.BasisY, m_activeUIDocument.Document, aRBS, aTopRBT, null, null, "垂直分布筋", "5");
                TEleSteelParapetWall.m_pVertSteels[1] = aRebar;
            }

            // 计算水平配筋参数
            float fHoriBeginX = -0.5f * z_leng + 0.025f;//闭口筋起点X
            // Horizontal bars start 25 mm from the left end and the inner-layer bar stops 90 mm
            // from the right end.
            float fHoriEndX = 0.5f * z_leng - 0.090f;//闭口筋终点X
            fY1 = -0.035f;
            fY2 = 0.070f;
            // The rows fill the height less 35 mm at the top and 35 mm at the bottom; fY1 and fY2
            // are back at -0.035 and 0.070 for the horizontal layers.
            float fHoriRange = z_hh - 0.070f;//水平钢筋布置范围
            float[] ptXs;

            {
                //水平钢筋数量
                s_eyeNum = ((int)(fHoriRange / (s_HoriInval * 0.001f) - 0.001f));
                // A range shorter than one spacing still yields one row.
                if (s_eyeNum < 1)
                    s_eyeNum = 1;

                // ptXs holds the vertical gaps between successive rows; the loop below walks
                // indices s_eyeNum down to 1, so ptXs[0] ends up as the gap from the lowest middle
                // row down to z = 0.035.
                ptXs = new float[s_eyeNum + 1];

                // Half of what remains after n-1 spacings goes to each partial gap; for height
                // 1.1: range 1.03, six rows, ptXs[0] = 0.5 x (1.03 - 0.75) = 0.14.
                ptXs[0] = 0.5f * (fHoriRange - s_HoriInval * 0.001f * (s_eyeNum - 1));
                // When that half is no more than half a spacing, both halves merge into ptXs[0]
                // and one row is dropped; for height 0.2 the range 0.13 gives one row, ptXs[0] =
                // 0.065 becomes 0.13 and the count 0, so no middle rows are drawn.
                if (ptXs[0] <= 0.5f * s_HoriInval * 0.001f)
                {
                    ptXs[0] = 2 * ptXs[0];
                    s_eyeNum--;
                    for (t2 = 1; t2 < s_eyeNum - 1 + 2; t2++)
                    {
                        ptXs[t2] = s_HoriInval * 0.001f;
                    }
                }
                else
                {
                    // Otherwise ptXs[1] repeats ptXs[0], so the two partial gaps are the two
                    // lowest ones and every gap above them is a full spacing.
                    ptXs[1] = ptXs[0];
                    for (t2 = 2; t2 < s_eyeNum - 1 + 2; t2++)
                    {
                        ptXs[t2] = s_HoriInval * 0.001f;
                    }
                }

                //第一根距端部接近0.135m时微调
                if (s_eyeNum > 1 && Math.Abs(0.135f - ptXs[0]) < 0.02)
                {
                    // The lowest middle row sits at 0.035 + ptXs[0]; when that lands within 20 mm
                    // of 0.170, the height the sleeves use, it moves 5 mm further away and ptXs[1]
                    // absorbs the change, so rows above stay put. Height 1.1: 0.175 becomes 0.180.
                    if (0.035f + ptXs[0] > 0.170f)
                    {
                        ptXs[0] = ptXs[0] + 0.005f;
                        ptXs[1] = ptXs[1] - 0.005f;
                    }
                    else
                    {
                        ptXs[0] = ptXs[0] - 0.005f;
                        ptXs[1] = ptXs[1] + 0.005f;
                    }
                }
            }

            // From here aRBT holds the horizontal bar type; the vertical bars were already created
            // with the vertical type.
            aRBT = GetRebarBarType(iHoriType, iHoriDiam);

            List<Autodesk.Revit.DB.XYZ> ptXY = new List<Autodesk.Revit.DB.XYZ>();
            {
                double lx = 0, ly = 0, lz = 0;

                // bNotPullHori, fPullDist and ftwo carry state across the row loop below to decide
                // which rows also get tie bars.
                bool bNotPullHori = true;//是否不绘制拉筋和水平筋
                float fPullIntve = s_PullInval * 0.001f;//拉筋间隔
                float fPullDist = 0f;//距上一道拉筋的距离
                // Tie bar ends lie at y = 0.035 and 0.075 plus half a horizontal diameter.
                float fPullY1 = 0.035f + 0.5f * fHoriDiam * 0.001f;
                float fPullY2 = 0.075f + 0.5f * fHoriDiam * 0.001f;
                //拉筋-起点
                float fPullBeginDvalue = (fVertSteelSpan - (n_DbarNum - 1) * 0.001f * s_VerIntval) / 2.0f;

                Autodesk.Revit.DB.Structure.RebarBarType aPullRBT;
                aPullRBT = GetRebarBarType(iPullType, iPullDiam);
                bool ftwo = false;

                //顶部水平筋
                fZ1 = z_hh - 0.035f;
                // Each row gets a three-point outer bar: from the joint block at y = 0.370 along
                // the left end to the outer layer, then along it to 20 mm from the right end; the
                // top one is kept in m_pHornSteels[1].
                UserToDevice(-0.5f * z_leng + 0.025f, 0.100f + z_joint_thick - 0.020f, ref lx, ref ly);//z_joint_thick -结合处block长度
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(-0.5f * z_leng + 0.025f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(0.5f * z_leng - 0.020f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "3");
                ptXY.Clear();

                TEleSteelParapetWall.m_pHornSteels[1] = aRebar;

                // The inner bar is a four-point shape at y = 0.070 from fHoriBeginX to fHoriEndX
                // with both ends bent 120 mm downward.
                UserToDevice(fHoriBeginX, fY2, ref lx, ref ly);
                UserToDevice(fZ1 - 0.120f, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fHoriEndX, fY2, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fZ1 - 0.120f, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "2");
                ptXY.Clear();

                // fPullBeginDvalue, half of the vertical span left after n-1 spacings, equals the
                // gap between each end vertical bar and the nearest loop bar, 0.126 for L = 3.0.
                Draw3DWallPullSteelForMaxInterval(CoorTransform, fZ1, fPullY1, fPullY2, fPullBeginDvalue,
                    n_DbarNum, fPullIntve, fHZeyeD, s_VerIntval, fHoriDiam, fPullDiam, pEle, aRBS, aPullRBT, "拉筋", "6", 5, false, 0, true, -1, fVertSteelBeginX);

                // The start index s_eyeNum - 1 + 2 - 1 is s_eyeNum, so gaps are taken from the end
                // of ptXs back to index 1; for height 1.1 the rows fall at 0.915, 0.765, 0.615,
                // 0.465, 0.315 and, after the tweak, 0.180.
                for (t2 = s_eyeNum - 1 + 2 - 1; t2 > 0; t2--)
                {
                    fZ1 = fZ1 - ptXs[t2];

                    UserToDevice(-0.5f * z_leng + 0.025f, 0.100f + z_joint_thick - 0.020f, ref lx, ref ly);
                    UserToDevice(fZ1, ref lz);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(-0.5f * z_leng + 0.025f, fY1, ref lx, ref ly);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(0.5f * z_leng - 0.020f, fY1, ref lx, ref ly);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "3");
                    ptXY.Clear();

                    UserToDevice(fHoriBeginX, fY2, ref lx, ref ly);
                    UserToDevice(fZ1 - 0.120f, ref lz);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(fZ1, ref lz);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(fHoriEndX, fY2, ref lx, ref ly);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(fZ1 - 0.120f, ref lz);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "2");
                    ptXY.Clear();

                    // The first clause matches the second row from the top. A skipped row clears
                    // bNotPullHori, forcing the next row to draw, so ties land on every other row,
                    // or on every row once two spacings exceed the tie spacing plus 1 mm, e.g. 350
                    // mm spacing against 600.
                    if (t2 == s_eyeNum - 1 + 2 - 2 || fPullDist + 0.001f * s_HoriInval > fPullIntve + 0.001f || !bNotPullHori)
                    {
                        Draw3DWallPullSteelForMaxInterval(CoorTransform, fZ1, fPullY1, fPullY2, fPullBeginDvalue,
                            n_DbarNum, fPullIntve, fHZeyeD, s_VerIntval, fHoriDiam, fPullDiam, pEle, aRBS, aPullRBT, "拉筋", "6", 5, false, -1, ftwo, -1, fVertSteelBeginX);
                        // ftwo flips after each tie row and is passed to the helper, so successive
                        // tie rows alternate that argument; the top and bottom calls pass true.
                        if (ftwo)
                            ftwo = false;
                        else
                            ftwo = true;
                        fPullDist = 0f;
                        bNotPullHori = true;
                    }
                    else
                    {
                        bNotPullHori = false;
                    }
                    fPullDist += 0.001f * s_HoriInval;
                }

                //底部水平筋
                fZ1 = 0.050f;
                // The bottom row at z = 0.050 repeats the three-point outer bar.
                UserToDevice(-0.5f * z_leng + 0.025f, 0.100f + z_joint_thick - 0.020f, ref lx, ref ly);
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(-0.5f * z_leng + 0.025f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(0.5f * z_leng - 0.020f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "3");
                ptXY.Clear();

                UserToDevice(fHoriBeginX, fY2, ref lx, ref ly);
                // Here the inner bar's legs bend 120 mm upward instead of downward.
                UserToDevice(fZ1 + 0.120f, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fHoriEndX, fY2, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fZ1 + 0.120f, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "2");
                ptXY.Clear();

                // m_pHornSteels[0] receives the bottom inner bar, not the outer three-point one,
                // because aRebar was last set by the inner bar.
                TEleSteelParapetWall.m_pHornSteels[0] = aRebar;

                Draw3DWallPullSteelForMaxInterval(CoorTransform, fZ1, fPullY1, fPullY2, fPullBeginDvalue,
                    n_DbarNum, fPullIntve, fHZeyeD, s_VerIntval, fHoriDiam, fPullDiam, pEle, aRBS, aPullRBT, "拉筋", "6", 5, false, -1, true, -1, fVertSteelBeginX);

                // 转角处L形水平筋
                s_HoriInval = 100;
                // The corner L-bars use a fixed 100 mm spacing over the height less 50 mm at the
                // top and 60 mm at the bottom; s_HoriInval is overwritten only after every row
                // using the spec spacing is drawn.
                fHoriRange = z_hh - 0.050f - 0.060f;
                s_eyeNum = ((int)(fHoriRange / (s_HoriInval * 0.001f) - 0.001f));
                if (s_eyeNum < 1)
                    s_eyeNum = 1;

                fZ1 = z_hh - 0.050f;
                // The L-bars stand 0.135 m from the left end, and fY1 moves inward by a full
                // horizontal plus a full vertical diameter, giving -0.019 with 8 mm bars.
                fX = -0.5f * z_leng + 0.060f + 0.100f - 0.025f;
                fY1 = -0.035f + 0.5f * fHoriDiam * 0.001f + fHZeyeD * 0.001f + 0.5f * fHoriDiam * 0.001f;

                // Each L-bar runs from y = fY1 + 0.490 (0.490 - 0.290 plus the 0.290 joint
                // thickness) in the branch down to fY1, then 120 mm along x; the top one at height
                // - 0.050 is kept in m_pHornSteels[2].
                UserToDevice(fX, fY1 + 0.490f - 0.290f + z_joint_thick, ref lx, ref ly);
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fX, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fX + 0.120f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "4");
                ptXY.Clear();

                TEleSteelParapetWall.m_pHornSteels[2] = aRebar;

                for (t2 = 0; t2 < s_eyeNum; t2++)
                {
                    // Middle L-bars are centred on the midpoint of the top and bottom L-bars; for
                    // height 1.0: range 0.89 gives 8 bars about 0.505, from 0.855 to 0.155,
                    // leaving 95 mm gaps to the top bar at 0.950 and the bottom at 0.060.
                    fZ1 = 0.5f * (z_hh - 0.050f + 0.060f) + 0.5f * (s_eyeNum - 1) * s_HoriInval * 0.001f - t2 * s_HoriInval * 0.001f;
                    UserToDevice(fX, fY1 + 0.490f - 0.290f + z_joint_thick, ref lx, ref ly);
                    UserToDevice(fZ1, ref lz);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(fX, fY1, ref lx, ref ly);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    UserToDevice(fX + 0.120f, fY1, ref lx, ref ly);
                    ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                    aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "4");
                    ptXY.Clear();
                }

                // The last L-bar sits 60 mm above the bottom, closing the corner set.
                fZ1 = 0.060f;
                UserToDevice(fX, fY1 + 0.490f - 0.290f + z_joint_thick, ref lx, ref ly);
                UserToDevice(fZ1, ref lz);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fX, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                UserToDevice(fX + 0.120f, fY1, ref lx, ref ly);
                ptXY.Add(new Autodesk.Revit.DB.XYZ(lx, ly, lz));
                aRebar = Create_reber_Bylines(CoorTransform, ptXY, pEle, m_activeUIDocument.Document, aRBT, "水平分布筋", "4");
                ptXY.Clear();
            }
        }
    }
}

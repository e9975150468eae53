/*
 * Builds a wireframe section view through one precast wall instance that has a single opening, and
 * annotates it with dimension chains and rebar tags. DrawWall11ViewForOneHole first reads the
 * wall, skirting and opening sizes. It then parses rebar spec strings into diameters and spacings,
 * and creates the view from a box aligned with the instance transform. The new view is stored on
 * the drawing canvas while the method runs, so the MarkInter and AddATag calls that follow land in
 * it, and the reference is cleared at the end. Positions are given in local wall coordinates,
 * centred on zero. Spacings and bar diameters are scaled by 0.001 into the same units as Width and
 * Height.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Returns without drawing when pEle is not exactly a FamilyInstance, because subclasses
        /// fail the GetType comparison, or when GetPreWallSize rejects the instance.
        /// </summary>
        public void DrawWall11ViewForOneHole(Element pEle)
        {
            if(pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            float UWidth = 0, Width = 0, Height = 0;
            // Width and Height are the two section extents used throughout: x runs over Width
            // centred on zero, and y runs over Height centred on zero.
            if(!TGsGlobal.States.GraphGroup.GetPreWallSize(pIns, ref Height, ref Width, ref UWidth))
            {
                return;
            }
            float OAppendSkirtingWidth = 0, PAppendSkirtingWidth = 0, LAppendSkirtingWidth = 0;
            float OAppendSkirtingLen = 0, PAppendSkirtingLen = 0, LAppendSkirtingLen = 0, UAppendSkirtingLen = 0;
            // The returned flag only affects the top dimension row, which it raises above the
            // skirting widths; the lengths feed LeftRightLen and the widths feed the crop box
            // whatever the flag is.
            bool bAppendSkitting = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pIns, ref OAppendSkirtingWidth, ref OAppendSkirtingLen, ref LAppendSkirtingLen,
                ref LAppendSkirtingWidth, ref PAppendSkirtingWidth, ref PAppendSkirtingLen, ref UAppendSkirtingLen);
            float Area = 0, AreaHeight = 0, AreaLen = 0, HoleH = 0;
            // The opening spans x from -0.5 * Width + Area to that point plus AreaLen, and
            // AreaHeight is its height; the solid length to the right is Width - Area - AreaLen.
            // The result is not checked, so the zero defaults stand if the call fails.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pIns, ref Area, ref AreaHeight, ref AreaLen, ref HoleH);
            //xy反转，并宽度方向为从外到内
            string sViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewName = "1";
            BoundingBoxXYZ pBoundbox = new BoundingBoxXYZ();
            Transform trf = pIns.GetTransform();
            Transform TT = Transform.Identity;
            // BasisX is kept while BasisY and BasisZ are negated, which turns the frame 180
            // degrees about the instance x axis; negating two axes keeps the frame right-handed.
            TT.BasisX = new XYZ(trf.BasisX.X, trf.BasisX.Y, trf.BasisX.Z);
            TT.BasisZ = new XYZ(-trf.BasisZ.X, -trf.BasisZ.Y, -trf.BasisZ.Z);
            TT.BasisY = new XYZ(-trf.BasisY.X, -trf.BasisY.Y, -trf.BasisY.Z);
            float left = 0, w = 0.08f;
            double ix, iy, iz;
            ix = iy = iz = 0;

            // iz comes from w via UserToDevice. The box origin is the point (0, 0, iz) in instance
            // coordinates, mapped to world space through trf.
            UserToDevice(w, ref iz);
            XYZ pEX = new XYZ(ix, iy, iz);
            if (trf != null)
                pEX = trf.OfPoint(pEX);
            TT.Origin = pEX;

            pBoundbox.Transform = TT;


            // With the scale of 20 set above, Add = 0.001 * 20 = 0.02, and every dimension-row
            // offset below is a multiple of it.
            float Add = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // LeftRightLen becomes the largest of the side extension and the four skirting
            // lengths, so the crop box widens to whichever sticks out furthest; the dimension rows
            // still use m_fLeftRightLen itself.
            float LeftRightLen = TEleSteelWall.m_fLeftRightLen;
            if (LeftRightLen < OAppendSkirtingLen)
                LeftRightLen = OAppendSkirtingLen;
            if (LeftRightLen < LAppendSkirtingLen)
                LeftRightLen = LAppendSkirtingLen;
            if (LeftRightLen < PAppendSkirtingLen)
                LeftRightLen = PAppendSkirtingLen;
            if (LeftRightLen < UAppendSkirtingLen)
                LeftRightLen = UAppendSkirtingLen;


            // These are the half-extents of a box symmetric about the origin. Along x they clear
            // the side extension plus 8 * Add of stacked dimension rows; along y they clear both
            // skirting widths plus 6 * Add. For example, Width 2.0 with LeftRightLen 0.2 gives 1.0
            // + 0.2 + 0.16 = 1.36 before conversion.
            UserToDevice(0.5f * Width + LeftRightLen + 8 * Add, 0.5f * Height + OAppendSkirtingWidth + PAppendSkirtingWidth + 6 * Add, ref ix, ref iy);
            UserToDevice(0.02f, ref iz);
            pBoundbox.Min = new XYZ(-ix, -iy, -iz);
            pBoundbox.Max = new XYZ(ix, iy, iz);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sViewName, pBoundbox);
            // Storing the view on the canvas lets the marking and tagging calls below target it
            // until it is reset at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            // The description is only written when the view exposes that parameter.
            Parameter pScalePar = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pScalePar != null)
                pScalePar.Set("1-1");

            SetSteelShowInView(pEle, pView, false);//隐藏箍筋
            // Spacing 300 and diameter 16 remain in force unless the vertical bar spec parses into
            // a type-9 density cell.
            short vInter = 300;
            sbyte diam = 16;
            short pType = 2;
            TCell p1 = null, p2 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref p1, ref p2, ref pType) && p1 != null)
            {
                if (p1.GetCellType() == 9)
                {
                    // SizeToStates copies the cell's values into the shared Parameter.Density
                    // state, so the diameter and interval are read from there right after it.
                    p1.SizeToStates();
                    diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    vInter = TGsGlobal.WStates.Parameter.Density.interval;
                    short vType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The overall-height dimension sits outermost, at 8 * Add, past the
            // edge-member dimensions placed at offsets of 0 and 4 * Add.
            float px = 0.5f * Width + Add + TEleSteelWall.m_fLeftRightLen + 8 * Add;
            // MarkInter takes a start point, an end point, then the same two points shifted by 6 *
            // Add, and finally an optional label; on this side the shift is along +x, away from
            // the wall.
            float py = -0.5f * Height;
            float pz = w;
            float fPoint_px = px;
            float fPoint_py = 0.5f * Height;
            float fPoint_pz = pz;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px + 6 * Add, py, pz, fPoint_px + 6 * Add, fPoint_py, fPoint_pz, null); //下墙


            //水平分布筋
            sbyte HonzDensity = 8;
            // p1 and p2 are reused from the previous parse. Diameter 8 applies unless this spec
            // yields a type-9 cell.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref p1, ref p2, ref pType) && p1 != null)
            {
                if (p1.GetCellType() == 9)
                {
                    p1.SizeToStates();
                    HonzDensity = TGsGlobal.WStates.Parameter.Density.diameter;
                    short vHinterval = TGsGlobal.WStates.Parameter.Density.interval;
                    short vHType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float HonzDiam = GetSteelDiam(HonzDensity, 3);
            //竖向网片基本密度筋
            float VerHDiam = GetSteelDiam(diam, 3);
            //水平通长加强筋
            short GHorizInterval = 200;
            sbyte GhDiam = 8;
            float GhDia = GetSteelDiam(GhDiam, 3);
            //水平约束边缘构件加强筋
            sbyte GbDiam = 8;
            float GbDia = GetSteelDiam(GbDiam, 3);

            //竖向加强筋 直径
            sbyte SuiZDiam = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref p1, ref p2, ref pType) && p1 != null)
            {//继续判断
                if (p1.GetCellType() == 9)
                {
                    p1.SizeToStates();
                    SuiZDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    short QInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    short QType = TGsGlobal.WStates.Parameter.Density.type;

                }
            }
            // Diameters from GetSteelDiam are multiplied by 0.001 wherever they are used in
            // positions below.
            float SuiZDia = GetSteelDiam(SuiZDiam, 3);
            //暗柱配筋 暗柱
            sbyte AnDiam = 16;
            // Here SizeToStates runs before the type check, and the diameter is read from
            // Parameter.Steel only when the parsed cell is type 8.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref p1, true) && p1 != null)
            {
                p1.SizeToStates();
                if (p1.GetCellType() == 8)
                {
                    short AnType = TGsGlobal.WStates.Parameter.Steel.type;
                    AnDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            float AnDia = GetSteelDiam(AnDiam, 3);
            //
            float AnInterval = 0.055f;    //暗柱间距---必须为整数
            // The 0.055 initial value is always overwritten by m_fDistToEdge, the offset from each
            // y face used by the edge dimensions that follow.
            AnInterval = TEleSteelWall.m_fDistToEdge;
            // 留置插筋规格
            float chaDia = 0.04f;
            // chaDia is used directly in wall units, while LiuDia is scaled by 0.001 where it is
            // used.
            float LiuDia = GetSteelDiam(10, 3);

            //下墙内暗柱引出线
            px = 0.5f * Width + Add + TEleSteelWall.m_fLeftRightLen;
            py = -0.5f * Height;
            pz = w;
            fPoint_px = px;
            // The end point sits AnInterval above the bottom face, less half of chaDia and half
            // the vertical bar diameter. With AnInterval 0.055 and SuiZDia 8 that is 0.055 - 0.02
            // - 0.004 = 0.031 above it.
            fPoint_py = -0.5f * Height + AnInterval - 0.5f * chaDia - 0.5f * SuiZDia * 0.001f;
            fPoint_pz = pz;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px + 6 * Add, py, pz, fPoint_px + 6 * Add, fPoint_py, fPoint_pz, null); //下墙
            // This is the mirror of the previous dimension: it runs from the same distance below
            // the top face up to the top face.
            py = 0.5f * Height - AnInterval + 0.5f * chaDia + 0.5f * SuiZDia * 0.001f;
            fPoint_py = 0.5f * Height;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px + 6 * Add, py, pz, fPoint_px + 6 * Add, fPoint_py, fPoint_pz, null); //下墙
                                                                                        //
            px = 0.5f * Width + Add + TEleSteelWall.m_fLeftRightLen + 4 * Add;
            py = -0.5f * Height;
            pz = w;
            fPoint_px = px;
            fPoint_py = 0.5f * Height;
            fPoint_pz = pz;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px + 6 * Add, py, pz, fPoint_px + 6 * Add, fPoint_py, fPoint_pz, null); //下墙

            ///上墙
            px = -(0.5f * Width + Add + TEleSteelWall.m_fLeftRightLen);
            py = -0.5f * Height;
            pz = w;
            fPoint_px = px;
            fPoint_py = -0.5f * Height + AnInterval - 0.5f * AnDia * 0.001f + 0.5f * LiuDia * 0.001f;
            fPoint_pz = pz;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px - 6 * Add, py, pz, fPoint_px - 6 * Add, fPoint_py, fPoint_pz, null); //上墙
            py = 0.5f * Height - AnInterval + 0.5f * AnDia * 0.001f - 0.5f * LiuDia * 0.001f;
            fPoint_py = 0.5f * Height;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px - 6 * Add, py, pz, fPoint_px - 6 * Add, fPoint_py, fPoint_pz, null); //上墙

            // From here until the top row, py, pz, fPoint_py and fPoint_pz stay fixed. Every
            // dimension therefore shares one line Add below the bottom face at pz = -Add, with its
            // shifted copy 6 * Add further down.
            py = -(0.5f * Height + Add);
            pz = -Add;
            fPoint_py = py;
            fPoint_pz = pz;
            // These are the side extensions: from m_fLeftRightLen beyond the left face to the left
            // face, then from the right face outward by the same length.
            px = -0.5f * Width - TEleSteelWall.m_fLeftRightLen;
            fPoint_px = -0.5f * Width;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
            px = 0.5f * Width;
            fPoint_px = 0.5f * Width + TEleSteelWall.m_fLeftRightLen;
            MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);


            //竖向纵筋位置引出并标与墙
            //左边  
            float fw_1, fw_2, fw_3;
            // The left solid part is detailed only when it is at least 0.44 long. That leaves at
            // least 0.06 beyond the 0.38 taken by the 0.03 end offset, the 0.05 next to the
            // opening and the two 0.15 bays.
            if (Area >= 0.44f)
            {
                px = -0.5f * Width;
                fPoint_px = -0.5f * Width + 0.03f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                // iNum counts the vInter steps that fit in Area - 0.38, and the +0.001 absorbs
                // float error just under an exact multiple. Area 0.8 with vInter 300 gives 0.42 /
                // 0.3 = 1.4, so iNum is 1.
                int iNum = (int)((Area - 0.030f - 0.050f - 0.3f) / (0.001f * vInter) + 0.001f);

                float fx = -0.5f * Width + Area - 0.05f - 0.30f;
                fPoint_px = fx;

                // The loop walks left from fx in vInter steps, chaining each dimension from the
                // previous point. When less than 0.07 would remain, the point snaps to -0.5 *
                // Width + 0.07. With Area 0.7, one step leaves 0.02, so it snaps and the closing
                // dimension measures 0.04; with Area 0.8 it lands at -0.5 * Width + 0.15 and the
                // closing dimension measures 0.12.
                for (int i = 0; i < iNum; i++)
                {
                    if (Area - 0.030f - 0.05f - 0.30f - 0.001f * vInter * (i + 1) < 0.07f)
                    {
                        px = fx - (Area - 0.05f - 0.30f - 0.07f);
                    }
                    else
                    {
                        px = fx - 0.001f * vInter * (i + 1);
                    }
                    MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                        px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                    fPoint_px = px;
                }
                px = -0.5f * Width + 0.03f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                //约束边缘构件
                fPoint_px = -0.5f * Width + Area - 0.05f;
                px = fPoint_px - 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                fPoint_px = px;
                px = fPoint_px - 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                //底层上起始位置标注
                if (TEleSteelWall.m_pAColDensitySteels[6] != null)
                {//基本密度筋引出；
                    // Tags sit 12 * Add below the bottom face, with left at zero, and are spread
                    // along x near the edge member so they do not overlap.
                    fw_1 = -0.5f * Width + Area - 0.05f - 0.15f + 0.02f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pAColDensitySteels[6], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }
                if (TEleSteelWall.m_pAColDensitySteels[2] != null)
                {//构件箍筋
                    fw_1 = -0.5f * Width + Area - 0.05f - 0.15f - 0.15f;
                    // Above 0.55 this tag moves 0.02 away from the opening, otherwise 0.02 toward
                    // it. The horizontal-bar tag moves 0.05 in the same direction, so the two stay
                    // 0.03 apart.
                    if (Area > 0.55f)
                        fw_1 -= 0.02f;
                    else
                        fw_1 += 0.02f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pAColDensitySteels[2], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }

                if (TEleSteelWall.m_pHornSteels[1] != null)
                {//水平加强筋
                    fw_1 = -0.5f * Width + Area - 0.05f - 0.15f - 0.15f;
                    if (Area > 0.55f)
                        fw_1 -= 0.05f;
                    else
                        fw_1 += 0.05f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pHornSteels[1], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }

                if (TEleSteelWall.m_pPullSteels[2] != null)
                {
                    // The tag is placed 0.08 in from the left face, just past the 0.03 end offset.
                    fw_1 = -0.5f * Width + 0.03f + 0.05f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pPullSteels[2], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }
            }



            //中间墙
            float fd_1 = 0, fd_2 = AreaHeight;
            float fd_lines_1 = 0, fd_lines_2 = 0;
            // fd_lines_1 and fd_lines_2 extend the opening 0.05 into each neighbouring solid part.
            // When a part is 0.05 or shorter, they stop at the opening edge on the left, or at the
            // right face on the right.
            if (Area > 0.05f)
                fd_lines_1 = -0.5f * Width + Area - 0.05f;
            else
                fd_lines_1 = -0.5f * Width + Area;
            if (Width - Area - AreaLen > 0.05f)
                fd_lines_2 = -0.5f * Width + Area + AreaLen + 0.05f;
            else
                fd_lines_2 = 0.5f * Width;
            // A span or opening height under 0.01 gets a plain chain: fd_lines_1 to the opening's
            // left edge, across the opening, then on to fd_lines_2.
            if (fd_lines_2 - fd_lines_1 < 0.010f || fd_2 - fd_1 < 0.010f)
            {//两条引线

                px = fd_lines_1;
                fPoint_px = -0.5f * Width + Area;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                px = fPoint_px;
                fPoint_px = -0.5f * Width + Area + AreaLen;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                px = fPoint_px;
                fPoint_px = fd_lines_2;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
            }
            else
            {//三条引线
                float AreaLineLength = fd_lines_2 - fd_lines_1;//暗柱之间范围总长度
                // colNum is floor(span / 0.2 - 0.001), with a minimum of 1; the -0.001 makes an
                // exact multiple round down. HafCol splits what remains after colNum - 1 spacings
                // equally between the two ends. A span of 1.1 gives colNum 5 and HafCol (1.1 -
                // 0.8) / 2 = 0.15.
                int colNum = (int)(AreaLineLength / (0.001f * GHorizInterval) - 0.001f);//基本密度筋个数-； 1定1移
                if (colNum < 1) colNum = 1;
                float HafCol = (AreaLineLength - (colNum - 1) * 0.001f * GHorizInterval) / 2;
                px = fd_lines_1;
                fPoint_px = -0.5f * Width + Area;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                // The points are swapped, so this dimension runs from the opening's left edge to
                // fd_lines_1 + HafCol; in the 1.1 example it measures 0.15 - 0.05 = 0.10.
                fPoint_px = px + HafCol;
                px = -0.5f * Width + Area;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                px = fPoint_px;

                // The repeated spacing is drawn as one dimension of (colNum - 1) * 0.2, labelled
                // like 200x4 only when more than two bars give more than one spacing. With colNum
                // 1 nothing is drawn, and the chain carries on from the same point.
                if (colNum >= 2)
                {
                    fPoint_px = px + (colNum - 1) * 0.001f * GHorizInterval;
                    if (colNum == 2)
                        MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                            px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                    else
                    {
                        string noteDiamInter = GHorizInterval.ToString() + "x" + (colNum - 1).ToString();
                        MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                            px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, noteDiamInter);
                    }
                }
                // These close the chain: to the opening's right edge, then on to fd_lines_2. In
                // the 1.1 example they measure 0.10 and 0.05, mirroring the left end.
                px = fPoint_px;
                fPoint_px = -0.5f * Width + Area + AreaLen;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                px = -0.5f * Width + Area + AreaLen;
                fPoint_px = fd_lines_2;

                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
            }



            //右边
            float h = Width - Area - AreaLen;
            if (h >= 0.44f)
            {
                px = 0.5f * Width - 0.03f;
                fPoint_px = 0.5f * Width;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                // This mirrors the left loop. It starts 0.35 right of the opening and walks toward
                // the right face, snapping to 0.5 * Width - 0.07 when less than 0.07 would remain,
                // then closes at 0.5 * Width - 0.03.
                int hnum = (int)((h - 0.03f - 0.05f - 0.300f) / (0.001f * vInter) + 0.001f);
                float hnumx = -0.5f * Width + Area + AreaLen + 0.05f + 0.30f;
                px = hnumx;
                for (int i = 0; i < hnum; i++)
                {
                    if (h - 0.03f - 0.05f - 0.3f - 0.001f * vInter * (i + 1) < 0.07f)
                    {
                        fPoint_px = hnumx + (h - 0.05f - 0.30f - 0.07f);
                    }
                    else
                    {
                        fPoint_px = hnumx + 0.001f * vInter * (i + 1);
                    }
                    MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                        px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                    px = fPoint_px;
                }
                fPoint_px = 0.5f * Width - 0.03f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                //边缘构件
                px = -0.5f * Width + Area + AreaLen + 0.05f;
                fPoint_px = px + 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);
                px = fPoint_px;
                fPoint_px = px + 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py - 6 * Add, pz, fPoint_px, fPoint_py - 6 * Add, fPoint_pz, null);

                // The right-side tags use their own array slots and mirror the left offsets toward
                // positive x.
                if (TEleSteelWall.m_pAColDensitySteels[16] != null)
                {//基本密度筋引出；
                    fw_1 = -0.5f * Width + Area + AreaLen + 0.05f + 0.15f - 0.02f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pAColDensitySteels[16], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }
                if (TEleSteelWall.m_pAColDensitySteels[12] != null)
                {//构件箍筋
                    fw_1 = -0.5f * Width + Area + AreaLen + 0.05f + 0.15f + 0.15f;
                    // Here an h above 0.55 moves the tag right, away from the opening; the
                    // horizontal-bar tag below moves 0.05 the same way.
                    if (h > 0.55f)
                        fw_1 += 0.02f;
                    else
                        fw_1 -= 0.02f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pAColDensitySteels[12], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }

                if (TEleSteelWall.m_pHornSteels[11] != null)
                {//水平加强筋
                    fw_1 = -0.5f * Width + Area + AreaLen + 0.05f + 0.15f + 0.15f;
                    if (h > 0.55f)
                        fw_1 += 0.05f;
                    else
                        fw_1 -= 0.05f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pHornSteels[11], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }

                if (TEleSteelWall.m_pPullSteels[12] != null)
                {
                    // The tag is placed 0.08 in from the right face.
                    fw_1 = 0.5f * Width - 0.03f - 0.05f;
                    fw_2 = left - 0.5f * Height - 6 * Add - 6 * Add;
                    fw_3 = w;
                    AddATag(trf, pView, TEleSteelWall.m_pPullSteels[12], fw_1, fw_2, fw_3, (short)((int)ViewHori.HoriBottom | (int)ViewVert.VertOut));
                }
            }




            //上墙加强筋
            py = 0.5f * Height + Add;
            if (bAppendSkitting)
                py += PAppendSkirtingWidth + OAppendSkirtingWidth;
            pz = -Add;
            fPoint_py = py;
            fPoint_pz = pz;
            if (Area >= 0.44f)
            {
                px = -0.5f * Width;
                // This row measures to bar centres: the end offset is 0.03 less half LiuDia and
                // half SuiZDia. It is followed by one undivided dimension up to the edge-member
                // start, a span the bottom row splits into vInter steps.
                fPoint_px = -0.5f * Width + 0.03f - 0.5f * LiuDia * 0.001f - 0.5f * SuiZDia * 0.001f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                int hnum = (int)((Area - 0.03f - 0.05f - 0.300f) / (0.001f * vInter) + 0.001f);
                float hnumx = -0.5f * Width + Area - 0.05f - 0.30f;
                px = fPoint_px;
                fPoint_px = hnumx + 0.5f * chaDia + 0.5f * SuiZDia * 0.001f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                //

                fPoint_px = -0.5f * Width + Area;
                // The dimension runs from the opening edge back to 0.05 short of it, adjusted by
                // half chaDia and half SuiZDia. Two 0.15 bays then step left from that point.
                px = -0.5f * Width + Area - 0.05f + 0.5f * chaDia + 0.5f * SuiZDia * 0.001f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                fPoint_px = px;
                px = fPoint_px - 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                fPoint_px = px;
                px = fPoint_px - 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
            }

            h = Width - Area - AreaLen;
            if (h >= 0.44f)
            {
                // This mirrors the left top row, with the bar-centre adjustments applied in the
                // opposite direction.
                px = 0.5f * Width - 0.03f + 0.5f * LiuDia * 0.001f + 0.5f * SuiZDia * 0.001f;
                fPoint_px = 0.5f * Width;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                int hnum = (int)((h - 0.03f - 0.05f - 0.300f) / (0.001f * vInter) + 0.001f);
                float hnumx = -0.5f * Width + Area + AreaLen + 0.05f + 0.30f;
                fPoint_px = px;
                px = hnumx - 0.5f * chaDia - 0.5f * SuiZDia * 0.001f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                //      
                px = -0.5f * Width + Area + AreaLen;
                // The dimension runs from the opening's right edge to 0.05 past it, less the same
                // half diameters. Two 0.15 bays then step right.
                fPoint_px = -0.5f * Width + Area + AreaLen + 0.05f - 0.5f * chaDia - 0.5f * SuiZDia * 0.001f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                px = fPoint_px;
                fPoint_px = fPoint_px + 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
                px = fPoint_px;
                fPoint_px = fPoint_px + 0.15f;
                MarkInter(trf, pEle, px, py, pz, fPoint_px, fPoint_py, fPoint_pz,
                    px, py + 6 * Add, pz, fPoint_px, fPoint_py + 6 * Add, fPoint_pz, null);
            }
            // Clearing the reference means later drawing on the canvas no longer targets this
            // section view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

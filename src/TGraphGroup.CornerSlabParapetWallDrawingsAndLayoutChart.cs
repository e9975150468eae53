/*
 * Builds Revit drawings for a corner parapet wall element (one reinforcement elevation and two
 * sections), plus a precast layout plan with tags and dimensions. Each Draw method reads the
 * element's width, height and thickness, builds a section box in the instance's local frame and
 * asks the graph group for a view. While dimensions and bar tags are added, the shared canvas view
 * TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView points at that view, and it is set back to null
 * at the end. FormLayoutChart duplicates the active plan view, sets its cut plane and category
 * transparency, then passes the collected generic model instances and grids on for tagging and
 * sizing. AddPrecastSize prepares the canvas, text type and dimension type, runs slab and wall
 * sizing, shows the picked entries in the shared graph list, and clears that list before and
 * after.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Returns early unless the element is exactly a FamilyInstance and its parapet size can be
        /// read. Lengths are local to the instance: X runs across the thickness, Y along the width
        /// and Z upward, in the same unit as interval*0.001.
        /// </summary>
        public void DrawParapetWallSteelWorkDrawForCornerSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFi = (FamilyInstance)pEle;
            float width = 0, height, thick;
            width = height = thick = 0F;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFi, ref width, ref height, ref thick))
                return;
            string pName = "";
            // Proportion 20 makes prop = 0.02 further down. prop is the unit for every offset, so
            // a dimension line sits 6*prop = 0.12 outside what it measures.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            pName = "配筋图";
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform trans = pFi.GetTransform();				//转化矩阵	局部坐标系到世界坐标系
            Transform sectionTranfrom = Transform.Identity;
            // The view basis is X = -local X, Y = local Z and Z = local Y. The view plane
            // therefore spans thickness and height and looks along the width axis.
            sectionTranfrom.BasisX = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            sectionTranfrom.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            sectionTranfrom.BasisZ = new XYZ(trans.BasisY.X, trans.BasisY.Y, trans.BasisY.Z);
            double ex = 0, ey = 0, ez = 0;
            float xx, yy, zz;
            xx = 0;
            yy = -0.5F * width;
            zz = 0.5F * height;
            // The two-value overload writes the first value into ey and the second into ez, and
            // XYZ(ey, ez, ex) is built from them. The origin is local (0, -width/2, height/2):
            // mid-thickness, at one width end, half way up.
            UserToDevice(xx, yy, ref ey, ref ez);
            UserToDevice(zz, ref ex);
            XYZ pt = new XYZ(ey, ez, ex);
            pt = trans.OfPoint(pt);
            sectionTranfrom.Origin = pt;
            sectionBox.Transform = sectionTranfrom;
            float prop = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001F;
            // Box half-extents in view axes are X = thick/2 + 10*prop (0.2 at this proportion), Y
            // = height/2 + 5*prop, and a fixed depth of 0.071. ey and ex are reused here with new
            // meanings.
            UserToDevice(0.5F * thick + 10 * prop, 0.071F, ref ey, ref ex);
            UserToDevice(0.5F * height + 5 * prop, ref ez);
            sectionBox.Min = new XYZ(-ey, -ez, -ex);
            sectionBox.Max = new XYZ(ey, ez, ex);
            View pOutView = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙压顶-有拐角剖面图", pName, sectionBox, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pOutView;
            pOutView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter p = pOutView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null)
                p.Set("配筋图");
            short vOrh = 2;
            TCell pCell;
            TCell pCell1 = null;
            pCell = null;
            // The bar spec comes back in pCell. After SizeToStates, diameter, interval and type
            // are read from WStates.Parameter.Density, so that call must run before the reads.
            // Only cells of type 9 are used.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel, ref pCell, ref pCell1, ref vOrh))
            {
                if ((pCell != null) && (pCell.GetCellType() == 9))
                {
                    pCell.SizeToStates();
                    short diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    short interval = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel, ref pCell, ref pCell1, ref vOrh))
            {
                if ((pCell != null) && (pCell.GetCellType() == 9))
                {
                    pCell.SizeToStates();
                    short diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    short interval = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Vertical dimension chain just outside the -thick/2 face, at the same width end as
            // the origin. Its segments are 0 to 0.03, 0.03 to height-0.04, and height-0.04 to
            // height. Each MarkInter call gets the measured segment and then the same segment
            // moved 6*prop further out in -X.
            float p0x = -0.5F * thick - prop;
            float p0y = yy;
            float p0z, p1z;
            float p1x = p0x;
            float p1y = p0y;
            p0z = 0;
            p1z = p0z + 0.03F;
            MarkInter(trans, pEle, p0x, p0y, p0z, p0x, p0y, p1z, p0x - 6 * prop, p0y, p0z, p0x - 6 * prop, p0y, p1z, null);
            p0z = p1z;
            p1z = height - 0.04F;
            MarkInter(trans, pEle, p0x, p0y, p0z, p0x, p0y, p1z, p0x - 6 * prop, p0y, p0z, p0x - 6 * prop, p0y, p1z, null);
            p0z = p1z;
            p1z = height;
            MarkInter(trans, pEle, p0x, p0y, p0z, p0x, p0y, p1z, p0x - 6 * prop, p0y, p0z, p0x - 6 * prop, p0y, p1z, null);
            // Horizontal chain at height+prop above the top, measuring the 0.04 strip at each
            // face. Its dimension line is placed 6*prop higher.
            p0y = yy;
            p0z = height + prop;
            p1y = p0y;
            p1z = p0z;
            p0x = -0.5F * thick;
            p1x = p0x + 0.04F;
            MarkInter(trans, pEle, p0x, p0y, p0z, p1x, p1y, p1z, p0x, p0y, p0z + 6 * prop, p1x, p1y, p1z + 6 * prop, null);
            p0x = 0.5F * thick - 0.04F;
            p1x = 0.5F * thick;
            MarkInter(trans, pEle, p0x, p0y, p0z, p1x, p1y, p1z, p0x, p0y, p0z + 6 * prop, p1x, p1y, p1z + 6 * prop, null);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Builds section 1-1, a horizontal cut near the top, with dimension chains in both plan
        /// directions, bar counts derived from spacing, and tags for up to four bar sets.
        /// </summary>
        public void DrawParapetWall11ViewForCornerSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFi = (FamilyInstance)pEle;
            float width = 0, height, thick;
            width = height = thick = 0F;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFi, ref width, ref height, ref thick))
                return;
            string pName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            pName = "1";
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform trans = pFi.GetTransform();				//转化矩阵	局部坐标系到世界坐标系
            Transform sectionTranfrom = Transform.Identity;
            // The view basis is X = local X, Y = -local Y and Z = -local Z, so the view looks
            // along the local vertical axis.
            sectionTranfrom.BasisX = new XYZ(trans.BasisX.X, trans.BasisX.Y, trans.BasisX.Z);
            sectionTranfrom.BasisZ = new XYZ(-trans.BasisZ.X, -trans.BasisZ.Y, -trans.BasisZ.Z);   
            sectionTranfrom.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);    
            double ex = 0, ey = 0, ez = 0;
            float xx, zz;
            xx = 0;
            zz = height - 0.05F;
            // Only ex is converted here, and ey and ez are still 0. The origin is therefore local
            // (0, 0, height-0.05), which is 0.05 below the top.
            UserToDevice(zz, ref ex);
            XYZ pt = new XYZ(ey, ez, ex);
            pt = trans.OfPoint(pt);
            sectionTranfrom.Origin = pt;
            sectionBox.Transform = sectionTranfrom;
            float prop = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001F;
            // Half-extents are thick/2 + 8*prop across and width/2 + 0.14 + 6*prop along, so the
            // box reaches 0.14 past half the width. The depth of 0.03 keeps the cut thin around
            // the origin level.
            UserToDevice(0.5F * thick + 8 * prop, 0.5F * width + 0.14F + 6 * prop, ref ey, ref ez);
            UserToDevice(0.03F, ref ex);
            sectionBox.Min = new XYZ(-ey, -ez, -ex);
            sectionBox.Max = new XYZ(ey, ez, ex);
            View pOutView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", pName, sectionBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pOutView;
            pOutView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter p = pOutView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null)
                p.Set("1-1");
            SetSteelShowInView(pEle, pOutView, false);
            float p0z, p1z;
            float p0x, p1x;
            float p0y, p1y;
            // From here each MarkInter call gets (p0z, p0y, p0x). p0z/p1z hold the local X
            // coordinate, p0y/p1y local Y, and p0x/p1x the level, so the z-named variables move
            // across the thickness.
            float vTep = 0.5F * thick + prop + 4 * prop;
            float posHS = -0.5F * width;             //横标
            float posLev = zz;						//标高
            p0x = posLev; p1x = posLev;
            p0y = posHS; p1y = 0.5F * width;
            p0z = vTep; p1z = vTep;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                          p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                          null);
            // Chain along local X at Y = width/2 + 0.14 + prop. It runs 0.04, then to -thick/2 +
            // width/2, then to -thick/2 + width - 0.04, then a final 0.04, covering -thick/2 to
            // -thick/2 + width.
            posHS = 0.5F * width + 0.14F + prop;	//横标
            posLev = zz;							//标高
            p0x = posLev; p1x = posLev;
            p0y = posHS; p1y = posHS;
            p0z = -0.5F * thick; p1z = p0z + 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                          p0z, p0y + 6 * prop, p0x, p1z, p1y + 6 * prop, p1x,
                          null);
            p0z = p1z; p1z = -0.5F * thick + 0.5F * width;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                          p0z, p0y + 6 * prop, p0x, p1z, p1y + 6 * prop, p1x,
                          null);
            p0z = p1z; p1z = -0.5F * thick + width - 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                          p0z, p0y + 6 * prop, p0x, p1z, p1y + 6 * prop, p1x,
                          null);
            p0z = p1z; p1z = -0.5F * thick + width;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                          p0z, p0y + 6 * prop, p0x, p1z, p1y + 6 * prop, p1x,
                          null);
            // dimension stays 200 unless a type-9 density cell supplies an interval. It is the
            // spacing used for the bar count and the positions below.
            short vOrh = 2, dimension = 200;
            TCell pCell;
            TCell pCell1 = null;
            pCell = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel, ref pCell, ref pCell1, ref vOrh))
            {
                if ((pCell != null) && (pCell.GetCellType() == 9))
                {
                    pCell.SizeToStates();
                    short diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    dimension = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Example: thick 0.6, width 0.2, spacing 200 gives 0.4 / 0.2 - 0.001 = 1.999, which
            // truncates to 1. Subtracting 0.001 stops an exact multiple from counting one extra
            // bar. A result below 1 is raised to 1.
            int vVertSlabSteelCount = (int)((thick - width) / ((float)dimension * 0.001F) - 0.001F);
            if (vVertSlabSteelCount < 1)
                vVertSlabSteelCount = 1;
            // This chain sits on the opposite side at Y = -width/2 - prop, with its line offset by
            // -6*prop. It starts with the 0.04 strip at -thick/2.
            posHS = -0.5F * width - prop;           //横标
            posLev = zz;                            //标高
            p0x = posLev; p1x = posLev;
            p0y = posHS; p1y = posHS;
            p0z = -0.5F * thick; p1z = p0z + 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                null);
            p1z = -0.5F * thick + width - 0.04F;
            // With fewer than four bars, each bar position gets its own segment. From four bars
            // up, the middle spacings are merged into one labelled span.
            if (vVertSlabSteelCount < 4)
            {
                for (int i = 0; i < vVertSlabSteelCount; i++)
                {
                    p0z = p1z;
                    // Bar positions are centred on 0.5*(width-0.08). Example: width 0.2, spacing
                    // 200, three bars gives 0.06 - 0.2 + i*0.2, which is -0.14, 0.06 and 0.26.
                    p1z = 0.5F * (width - 0.04F - 0.04F) - 0.5F * (vVertSlabSteelCount - 1) * dimension * 0.001F + i * dimension * 0.001F;
                    MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                        p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                        null);
                }
            }
            else
            {
                // The first segment runs to the first bar. The next covers all (n-1) spacings in
                // one span, labelled like "200x4" when there are five bars.
                p0z = p1z;
                p1z = 0.5F * (width - 0.04F - 0.04F) - 0.5F * (vVertSlabSteelCount - 1) * dimension * 0.001F;
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                    null);
                p0z = p1z;
                p1z = 0.5F * (width - 0.04F - 0.04F) + 0.5F * (vVertSlabSteelCount - 1) * dimension * 0.001F;
                string strHelp = string.Concat(dimension.ToString(), "x", (vVertSlabSteelCount - 1).ToString());
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                    strHelp);
            }
            // Closes the chain with segments to thick/2 - 0.04 and then thick/2.
            p0z = p1z; p1z = 0.5F * thick - 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                null);
            p0z = p1z; p1z = 0.5F * thick;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z, p0y - 6 * prop, p0x, p1z, p1y - 6 * prop, p1x,
                null);
            // The transverse spacing is read on its own and defaults to 200 when no type-9 cell is
            // returned.
            short hDimension = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel, ref pCell, ref pCell1, ref vOrh))
            {
                if ((pCell != null) && (pCell.GetCellType() == 9))
                {
                    pCell.SizeToStates();
                    short diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    hDimension = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Example: width 0.5, spacing 200 gives 0.42 / 0.2 - 0.001 = 2.099, which truncates to
            // 2. The count is never below 1.
            int vHornSlabSteelCount = (int)((width - 0.08F) / ((float)hDimension * 0.001F) - 0.001F);
            if (vHornSlabSteelCount < 1)
                vHornSlabSteelCount = 1;
            p0z = -0.5F * thick - prop; p1z = p0z;
            p0x = posLev; p1x = p0x;
            p0y = -0.5F * width; p1y = p0y + 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                null);
            if (vHornSlabSteelCount < 4)
            {
                for (int i = 0; i < vHornSlabSteelCount; i++)
                {
                    p0y = p1y;
                    // These positions are symmetric about Y = 0. Example: two bars at spacing 200
                    // sit at -0.1 and 0.1.
                    p1y = -0.5F * (vHornSlabSteelCount - 1) * hDimension * 0.001F + i * hDimension * 0.001F;
                    MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                        p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                        null);
                }
            }
            else
            {
                p0y = p1y;
                p1y = -0.5F * (vHornSlabSteelCount - 1) * hDimension * 0.001F;
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                    null);
                p0y = p1y;
                p1y = p0y + 0.001F * hDimension * (vHornSlabSteelCount - 1);
                string strHelp = string.Concat(hDimension.ToString(), "x", (vHornSlabSteelCount - 1).ToString());
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                    strHelp);
            }
            p0y = p1y; p1y = 0.5F * width - 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                null);
            // On this side the chain continues past width/2 to width/2 + 0.14, ending with a 0.04
            // strip.
            p0y = p1y; p1y = 0.5F * width + 0.14F - 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                null);
            p0y = p1y; p1y = 0.5F * width + 0.14F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z - 6 * prop, p0y, p0x, p1z - 6 * prop, p1y, p1x,
                null);
            // The same spacing chain is repeated on the +X side at thick/2 + prop. This one ends
            // at width/2.
            p0z = 0.5F * thick + prop; p1z = p0z;
            p0x = posLev; p1x = p0x;
            p0y = -0.5F * width; p1y = p0y + 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                null);
            if (vHornSlabSteelCount < 4)
            {
                for (int i = 0; i < vHornSlabSteelCount; i++)
                {
                    p0y = p1y;
                    p1y = -0.5F * (vHornSlabSteelCount - 1) * hDimension * 0.001F + i * hDimension * 0.001F;
                    MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                        p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                        null);
                }
            }
            else
            {
                p0y = p1y;
                p1y = -0.5F * (vHornSlabSteelCount - 1) * hDimension * 0.001F;
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                    null);
                p0y = p1y;
                p1y = p0y + 0.001F * hDimension * (vHornSlabSteelCount - 1);
                string strHelp = string.Concat(hDimension.ToString(), "x", (vHornSlabSteelCount - 1).ToString());
                MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                    p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                    strHelp);
            }
            p0y = p1y; p1y = 0.5F * width - 0.04F;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                null);
            p0y = p1y; p1y = 0.5F * width;
            MarkInter(trans, pEle, p0z, p0y, p0x, p1z, p1y, p1x,
                p0z + 6 * prop, p0y, p0x, p1z + 6 * prop, p1y, p1x,
                null);

            // Each tag is added only if that bar set exists. This first tag sits 1.5 spacings past
            // the first bar position, which places it between bars.
            if (TEleSteelParapetWall.m_pHornSteels[0] != null)
            {      //纵向钢筋
                float ppx = 0.5F * (width - 0.04F - 0.04F) - 0.5F * (vVertSlabSteelCount - 1) * dimension * 0.001F + 1.5F * dimension * 0.001F;
                float ppy = 0.5F * width + 4 * prop;
                float ppz = posLev;
                AddATag(trans, pOutView, TEleSteelParapetWall.m_pHornSteels[0], ppx, ppy, ppz, 810);
            }
            if (TEleSteelParapetWall.m_pHornSteels[1] != null)
            {		//纵向钢筋
                float ppx = -0.5F * thick + 0.25F * width;
                float ppy = 0.5F * width + 0.14F + 4 * prop;
                float ppz = posLev;
                AddATag(trans, pOutView, TEleSteelParapetWall.m_pHornSteels[1], ppx, ppy, ppz, 810);
            }
            // Tags for the two other bar sets go outside the +X face and beyond the width end, all
            // at the cut level.
            if (TEleSteelParapetWall.m_pVertSteels[0] != null)
            {		//横向钢筋
                float ppx = 0.5F * thick + 4 * prop;
                float ppy = -0.25F * width;
                float ppz = posLev;
                AddATag(trans, pOutView, TEleSteelParapetWall.m_pVertSteels[0], ppx, ppy, ppz, 810);
            }
            if (TEleSteelParapetWall.m_pVertSteels[1] != null)
            {		//横向钢筋
                float ppx = -0.5F * thick + width + 4 * prop;
                float ppy = 0.5F * width + 0.07F;
                float ppz = posLev;
                AddATag(trans, pOutView, TEleSteelParapetWall.m_pVertSteels[1], ppx, ppy, ppz, 810);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Builds section 2-2, a vertical cut through one bar line, and tags its pull bar.
        /// </summary>
        public void DrawParapetWall22SectForCornerSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFi = (FamilyInstance)pEle;
            float width = 0, height, thick;
            width = height = thick = 0F;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFi, ref width, ref height, ref thick))
                return;
            string pName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            short vOrh = 2;					//竖向
            short dimension = 200;			//间距
            TCell pCell;
            TCell pCell1 = null;
            pCell = null;
            // The spacing is read before the box is built because it sets both the cut position
            // and the box depth. This density comes from m_sVertSteel.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref pCell, ref pCell1, ref vOrh))
            {
                if ((pCell != null) && (pCell.GetCellType() == 9))
                {
                    pCell.SizeToStates();
                    short diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    dimension = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Same count rule as in section 1-1: truncate (thick - width) / spacing - 0.001, with
            // a minimum of 1.
            int vVertSlabSteelCount = (int)((thick - width) / ((float)dimension * 0.001F) - 0.001F);
            if (vVertSlabSteelCount < 1)
                vVertSlabSteelCount = 1;
            pName = "2";
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform trans = pFi.GetTransform();				//转化矩阵	局部坐标系到世界坐标系
            Transform sectionTranfrom = Transform.Identity;
            // The view basis is Z = -local X, Y = local Z and X = -local Y, so the view looks
            // along the thickness axis.
            sectionTranfrom.BasisZ = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            sectionTranfrom.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            sectionTranfrom.BasisX = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            float tTem = 0;
            // The loop stops after j = 1. tTem is therefore the second bar position when there are
            // two or more bars, otherwise the first. Example: width 0.2, spacing 200, three bars
            // gives -0.14 at j = 0 and 0.06 at j = 1.
            for (int j = 0; j < vVertSlabSteelCount; j++)
            {//纵向钢筋
                tTem = 0.5F * (width - 0.04F - 0.04F) - 0.5F * (vVertSlabSteelCount - 1) * dimension * 0.001F + j * dimension * 0.001F;
                if (j == 1)
                    break;
            }
            double ex = 0, ey = 0, ez = 0;
            float xx, yy, zz;
            xx = tTem;
            yy = 0;
            zz = 0.5F * height;
            UserToDevice(xx, yy, ref ey, ref ez);
            UserToDevice(zz, ref ex);
            XYZ pt = new XYZ(ey, ez, ex);
            pt = trans.OfPoint(pt);
            sectionTranfrom.Origin = pt;
            sectionBox.Transform = sectionTranfrom;
            float prop = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001F;
            // The two-value overload writes into ex and ey here. The depth half-extent is
            // spacing/2 + 0.003 (0.103 for 200), so bars one full spacing away fall outside the
            // cut. The horizontal half-extent is width/2 + 0.14 + 10*prop.
            UserToDevice(0.5F * dimension * 0.001F + 0.003F, 0.5F * width + 0.14F + 10 * prop, ref ex, ref ey);
            UserToDevice(0.5F * height + 5 * prop, ref ez);
            sectionBox.Min = new XYZ(-ey, -ez, -ex);
            sectionBox.Max = new XYZ(ey, ez, ex);
            View pOutView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", pName, sectionBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pOutView;
            Parameter p = pOutView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null)
                p.Set("2-2");
            // The pull bar tag goes at the cut position, half way up and 4*prop beyond half the
            // width.
            if (TEleSteelParapetWall.m_pPullSteels[0] != null)
            {		//横向钢筋
                float ppx = tTem;
                float ppy = 0.5F * width + 4 * prop;
                float ppz = 0.5F * height;
                AddATag(trans, pOutView, TEleSteelParapetWall.m_pPullSteels[0], ppx, ppy, ppz, 810);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        public void FormLayoutChart(Level pCurrentViewLevel, Level pDownLevel)
        {
            // The new view's name is the active view's name plus a suffix. Any older plan view
            // with that name is deleted first so the rename below does not clash, since Revit view
            // names must be unique.
            string pCheck = m_activeUIDocument.Document.ActiveView.Name + "预制构件平面布置图";
            DeleteOldPlanView(pCheck);
            // The active view is duplicated together with its detailing. An invalid id or a
            // missing element ends the method without changes.
            ElementId ip = m_activeUIDocument.Document.ActiveView.Duplicate(ViewDuplicateOption.WithDetailing);
            if (ip == ElementId.InvalidElementId)
                return;
            Autodesk.Revit.DB.Element pView = m_activeUIDocument.Document.GetElement(ip);
            if (pView == null)
                return;
            pView.Name = pCheck;
            View sView = (View)pView;
            //获得构件集
            FilteredElementCollector collectorPrecast = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Only FamilyInstance elements in the generic model category are collected. Grids are
            // collected separately so wall sizing can refer to the axes.
            collectorPrecast.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            FilteredElementCollector collectorAxis = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collectorAxis.OfClass(typeof(Grid));
            // Only a ViewPlan gets the range and override changes and goes on to tagging and
            // sizing. Any other view type returns here.
            switch (pView)
            {
                case ViewPlan pPlanView:
                    PlanViewRange range = pPlanView.GetViewRange();
                    double targetline = 0;
                    float refTop = -0.1F;
                    // refTop starts at -0.1 and may be updated by GetMostPrecastSlabH. The cut
                    // plane offset becomes refTop - 0.03, so a refTop of 3.0 gives 2.97 before
                    // conversion.
                    GetMostPrecastSlabH(collectorPrecast, pCurrentViewLevel, ref refTop);
                    TGsGlobal.States.GraphGroup.UserToDevice(refTop - 0.03F, ref targetline);
                    range.SetOffset(PlanViewPlane.CutPlane, targetline);
                    pPlanView.SetViewRange(range);
                    ElementId categroyId = new ElementId(BuiltInCategory.OST_GenericModel);
                    OverrideGraphicSettings ogs = pPlanView.GetCategoryOverrides(categroyId);
                    // Generic model surfaces get 20 percent transparency in this view only.
                    ogs.SetSurfaceTransparency(20);
                    pPlanView.SetCategoryOverrides(categroyId, ogs);
                    break;
                default:
                    return;
            }
            // Tags are placed before dimensions, both limited by the current and lower levels.
            AddPrecastMemberTag(collectorPrecast, (Autodesk.Revit.DB.View)pView, pCurrentViewLevel, pDownLevel);
            AddPrecastSize(collectorPrecast, collectorAxis, (Autodesk.Revit.DB.View)pView, pCurrentViewLevel, pDownLevel);
        }
        public void AddPrecastSize(FilteredElementCollector collectorPrecast, FilteredElementCollector collectorAxis, View pView, Level pCurrentViewLevel, Level pDownLevel)
        {
            // The shared graph list is cleared first so entries from an earlier run are not shown
            // again.
            if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
                TGsGlobal.WStates.GraphGroup.GraphHead.Clear();
            // AddPrecastSize copies the command data and active document from TGsGlobal.States
            // into TGsGlobal.WStates, because the drawing code below works through WStates.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            // prop is a text height factor. With a view scale of 100, the style name becomes "GS-"
            // + (short)(0.0025*1000*100 + 0.001), which is "GS-250". The dimension text size dr is
            // (short)2.501, which is 2.
            float prop = 0.0025F;
            TextNoteType ttype = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(prop);
            // The new text note type becomes the document default, so text created afterwards uses
            // it.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, ttype.Id);
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = (short)pView.Scale;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0F;
            string dt = string.Format("GS-{0}", (short)(prop * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double dr = (short)(prop * 1000 + 0.001);       //标记长度数字高度
            ElementType oe = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(dt, 0.8, 4, 1, 4, 1, "Revit",
                                                                            dr, new Color(0, 0, 0), 1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = oe;
            // The dimension type is stored on the canvas and also set as the document's default
            // linear dimension type.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, oe.Id);
            // The canvas view must be set before slab and wall sizing run, because they draw
            // through the canvas.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            AddPrecastSlabSize(collectorPrecast, pView, pCurrentViewLevel);
            AddPrecastWallSize(collectorPrecast, collectorAxis, pView, pDownLevel);

            //绘制钢筋底筋标注
            foreach (FamilyInstance pFi in collectorPrecast)
            {
                // Only slab instances whose family name contains the given text and that sit on
                // the current view level are considered. Elements whose size cannot be read are
                // skipped.
                if (pFi.Symbol.Family.Name.Contains("叠合底板") && pFi.LevelId == pCurrentViewLevel.Id)
                {
                    float width, height, thick, protect;
                    width = height = thick = protect = 0F;
                    if (!TGsGlobal.States.GraphGroup.GetPreSlabSize(pFi, ref width, ref height, ref thick, ref protect))
                        continue;
                    Transform trans = pFi.GetTransform();				//转化矩阵	局部坐标系到世界坐标系
                }
            }

            //开始批量次序输出
            if ((TGsGlobal.WStates.GraphGroup.GraphHead != null) && (TGsGlobal.WStates.GraphGroup.GraphHead.First != null))
            {
                // Only entries of graph type 11 with the picked flag set are shown, in list order,
                // in the target view.
                foreach (TWGraph pG in TGsGlobal.WStates.GraphGroup.GraphHead)
                {
                    if ((pG.GetGraphType() == 11) && pG.picked)
                        pG.Show(pView, 0);
                }
            }
            // The canvas view is reset and the list cleared so later drawings do not reuse this
            // view or these entries.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
                TGsGlobal.WStates.GraphGroup.GraphHead.Clear();
        }
        public void AddPrecastWallSize(FilteredElementCollector collectorPrecast, FilteredElementCollector collectorAxis, View pView, Level pDownLevel)
        {
            TLinkedList<Autodesk.Revit.DB.Element> pPrecasts;
            // The precast elements are copied out of the collector into a linked list, which is
            // then walked.
            GetPrecastFromCollector(collectorPrecast, out pPrecasts);
            foreach (Autodesk.Revit.DB.Element pEle in pPrecasts)
            {
                // This is an exact type comparison, so only plain FamilyInstance elements pass,
                // not derived types.
                if (pEle.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFi = (FamilyInstance)pEle;
                    // Walls are matched by family name text and must belong to pDownLevel, not to
                    // the current view level.
                    if (pFi.Symbol.Family.Name.Contains("预制墙") && pFi.LevelId == pDownLevel.Id)
                        MarkPrecastWall(pFi, collectorPrecast, collectorAxis, pDownLevel);
                }
            }
        }
    }
}

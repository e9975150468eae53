/*
 * Creates four annotated section views of a wall family instance, then a drawing sheet that
 * collects named views and a schedule. Each Draw method reads the instance's width, thickness and
 * depth. It builds a crop box from the instance transform and gets the view from FormPartSectView.
 * It then adds dimension chains through MarkInter while the shared canvas field points at that
 * view. Every Draw method sets the canvas proportion to 20 before deriving the spacing step
 * hinterval, and clears the canvas view at the end. The sheet method finds views only by exact
 * name, so it can place only views that already exist when it runs.
 */
using System;
using System.Collections.Generic;

//revit
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the view named by strViewName with a thin crop slab at height vertical along the
        /// wall's Z, then lays one dimension chain along the length and one across the section.
        /// </summary>
        public void DrawParapetWallUpViewForBranch(Element pEle)
        {
            // The check compares the exact runtime type, so any element that is not exactly a
            // FamilyInstance returns before any view or canvas state is touched.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pWall = (FamilyInstance)pEle;
            float width, depth, thickness;
            thickness = depth = width = 0;
            // The sizes come back by reference; if the lookup fails the method returns before the
            // proportion is set or a view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pWall,
                ref width, ref thickness, ref depth))
                return;
            string strViewName = "";

            // hinterval below is 0.001 times this value, so with 20 every spacing step is 0.02;
            // this must run before hinterval is computed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//绘图比例

            // Default used when the vertical steel text does not yield a density cell; 16 falls in
            // the largest LabelZoom band.
            sbyte diameter = 16;

            short spaceInterval = 2;
            TCell pDensity = null;
            TCell pSteel = null;
            //纵向钢筋
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel,
                        ref pDensity, ref pSteel, ref spaceInterval) &&
                pDensity != null &&
                pDensity.GetCellType() == (sbyte)TCell.CELLTYPE.CELL_DENSITYTSTEEL)
            {
                // The diameter is read from the shared Density parameter right after SizeToStates.
                // If the parse fails or the cell has another type, diameter stays at 16.
                pDensity.SizeToStates();
                diameter = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            float LabelZoom;
            // A diameter of 12 or less gives 160*0.0009 = 0.144, 13 or 14 gives 0.159, and
            // anything larger gives 0.174. With 16, vertical below is 0.087 and the crop half
            // thickness is 0.5*(0.174-0.07) = 0.052.
            if (diameter <= 12) LabelZoom = 160 * 0.0009f;
            else if (diameter <= 14) LabelZoom = 0.159f;
            else LabelZoom = 0.174f;
            strViewName = "底面图";
            //生成剖面图
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform wallTransform = pWall.GetTransform();
            Transform CropTransform = Transform.Identity;
            // The crop axes keep the wall's Z and flip its X and Y. (-X) cross (-Y) equals Z, so
            // the set stays right-handed.
            CropTransform.BasisX = new XYZ(-wallTransform.BasisX.X,
                                            -wallTransform.BasisX.Y,
                                            -wallTransform.BasisX.Z);
            CropTransform.BasisZ = new XYZ(wallTransform.BasisZ.X,
                                            wallTransform.BasisZ.Y,
                                            wallTransform.BasisZ.Z);
            CropTransform.BasisY = new XYZ(-wallTransform.BasisY.X,
                                            -wallTransform.BasisY.Y,
                                            -wallTransform.BasisY.Z);
            // The crop origin sits on the wall's local Z axis at this height.
            float vertical = 0.5f * LabelZoom;
            double x = 0.0;
            double y, z;
            y = z = x;

            // Only x is converted; y and z stay 0, so vect is (0, 0, converted height) in wall
            // coordinates until the wall transform maps it into the model.
            UserToDevice(vertical, ref x);
            XYZ vect = new XYZ(z, y, x);

            if (wallTransform != null)
            {
                vect = wallTransform.OfPoint(vect);
            }
            CropTransform.Origin = vect;
            bbox.Transform = CropTransform;

            // With proportion 20 this is 0.02. It is the step for dimension offsets and crop
            // margins in the rest of the method.
            float hinterval = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // x, y and z are reused here as half extents, so the origin above has to be built
            // first. With depth 3.0 the half length before conversion is 1.5 + 0.1 = 1.6, and the
            // half width is 0.5*width + 0.16.
            UserToDevice(0.5f * depth + 5 * hinterval, 0.5f * width + 8 * hinterval, ref z, ref y);
            UserToDevice(0.5f * (LabelZoom - 0.07f), ref x);
            // Min and Max are symmetric about the crop origin. In crop coordinates the components
            // run along the length, across the wall, and through the slab.
            bbox.Min = (new XYZ(-z, -y, -x));
            bbox.Max = (new XYZ(z, y, x));


            // The view name passed here is the one the sheet method later matches exactly when it
            // places viewports.
            View pview = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", strViewName, bbox);
            // The canvas field refers to the new view while the MarkInter calls run and is reset
            // to null at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pview;//画布

            pview.DisplayStyle = DisplayStyle.HLR;
            // The description parameter is set only when the lookup returns one.
            Parameter peleParaList = pview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (peleParaList != null)
                peleParaList.Set("底面图");

            SetSteelShowInView(pEle, pview, false);//吊耳和钢筋相关都不显示

            float x1, x2, y1, y2, z1, z2;
            // The points sit at y = 0.1 + hinterval (0.12 with proportion 20). Each is paired with
            // the same point shifted 6*hinterval = 0.12 further out.
            y1 = 0.1f + hinterval;
            y2 = y1;
            z1 = vertical;
            z2 = z1;
            x1 = -0.5f * depth;
            x2 = x1 + 0.29f;
            // The stations are -0.5*depth, then +0.29, -0.75, 0.75, 0.5*depth-0.29 and 0.5*depth.
            // With depth 3.0 that gives -1.5, -1.21, -0.75, 0.75, 1.21, 1.5. The chain stays in
            // ascending order only while depth is above 2.08.
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);	//外一尺寸线水平
            // Each segment starts where the previous one ended, so the five calls form one
            // unbroken chain.
            x1 = x2;
            x2 = -0.75f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);
            x1 = x2;
            x2 = 0.75f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);
            x1 = x2;
            x2 = 0.5f * depth - 0.29f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);
            x1 = x2;
            x2 = 0.5f * depth;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            // This chain sits one hinterval beyond the left end. It splits the cross direction at
            // -0.06, 0 and 0.1, and its offset goes 6*hinterval further left.
            x1 = -0.5f * depth - hinterval;
            x2 = x1;
            z1 = vertical;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.0f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 - 6 * hinterval, y1, z1, x2 - 6 * hinterval, y2, z2);	//外二尺寸线
            y1 = y2;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 - 6 * hinterval, y1, z1, x2 - 6 * hinterval, y2, z2);

            // Clearing the shared field keeps it from referring to this view after the method
            // returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the view named "平面图". The crop basis keeps wall X and flips Y and Z, and the slab
        /// is centred 0.05 short of the full thickness along wall Z.
        /// </summary>
        public void DrawParapetWallDownViewForBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pWall = (FamilyInstance)pEle;
            float width, depth, thickness;
            thickness = depth = width = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pWall,
                ref width, ref thickness, ref depth))
                return;
            string strViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//绘图比例

            strViewName = "平面图";

            //生成剖面图
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform wallTransform = pWall.GetTransform();
            Transform CropTransform = Transform.Identity;
            // X cross (-Y) equals -Z, which matches the flipped BasisZ, so the axes stay
            // right-handed.
            CropTransform.BasisX = new XYZ(wallTransform.BasisX.X,
                                            wallTransform.BasisX.Y,
                                            wallTransform.BasisX.Z);
            CropTransform.BasisZ = new XYZ(-wallTransform.BasisZ.X,
                                            -wallTransform.BasisZ.Y,
                                            -wallTransform.BasisZ.Z);
            CropTransform.BasisY = new XYZ(-wallTransform.BasisY.X,
                                            -wallTransform.BasisY.Y,
                                            -wallTransform.BasisY.Z);
            // horiz is used only for the tag's y position at the end, where it adds 0.
            float horiz = 0;
            // The crop reaches 0.05 either side of this origin through the slab, so it ends at the
            // wall's full thickness on one side.
            float vertical = thickness - 0.050f;
            double x = 0.0;
            double y, z;
            y = z = x;

            UserToDevice(vertical, ref x);
            XYZ vect = new XYZ(z, y, x);

            if (wallTransform != null)
            {
                vect = wallTransform.OfPoint(vect);
            }
            CropTransform.Origin = vect;
            bbox.Transform = CropTransform;

            float hinterval = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Both margins are 6*hinterval = 0.12, unlike the 5 and 8 steps used by the first view
            // method.
            UserToDevice(0.5f * depth + 6 * hinterval, 0.5f * width + 6 * hinterval, ref z, ref y);
            UserToDevice(0.050f, ref x);
            bbox.Min = (new XYZ(-z, -y, -x));
            bbox.Max = (new XYZ(z, y, x));


            View pview = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", strViewName, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pview;//画布

            pview.DisplayStyle = DisplayStyle.HLR;
            Parameter peleParaList = pview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (peleParaList != null)
                peleParaList.Set("平面图");

            SetSteelShowInView(pEle, pview, false);//吊耳和钢筋相关都不显示

            float x1, x2, y1, y2, z1, z2;
            // The first outer chain covers the whole depth in one segment.
            x1 = -0.5f * depth;
            // y1 here lies beyond half the width by hinterval.
            y1 = 0.5f * width + hinterval;
            z1 = vertical;
            x2 = 0.5f * depth;
            y2 = y1;
            z2 = z1;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);	//外一尺寸线水平

            // The second outer chain splits at -0.5*depth + 0.29 and 0.5*depth - 0.29. With depth
            // 3.0 that gives -1.5, -1.21, 1.21, 1.5.
            y1 = 0.1f + hinterval;
            y2 = y1;
            x1 = -0.5f * depth;
            x2 = x1 + 0.29f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);	//外二尺寸线水平
            x1 = x2;
            x2 = 0.5f * depth - 0.29f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);	//外二尺寸线水平
            x1 = x2;
            x2 = 0.5f * depth;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);	//外二尺寸线水平

            //内一尺寸
            float LabelZoom = (int)(depth / 5 * 1000 / 50 + 0.5f) * 50 * 0.001f;

            // LabelZoom above is depth/5 rounded to the nearest 0.05: the count of 0.05 steps is
            // truncated after adding 0.5. Depth 3.0 gives 12 steps, so 0.6. Depth 3.1 gives 12.4,
            // still 0.6. Depth 3.2 gives 12.8 + 0.5, which truncates to 13, so 0.65. Here it
            // serves as a length.
            y1 = -0.06f - hinterval;
            y2 = y1;
            // With depth 3.0 and LabelZoom 0.6, the inner stations are -1.5, -0.9, -0.78, 0.78,
            // 0.9, 1.5, mirrored about the centre. Offsets go 6*hinterval toward negative y.
            x1 = -0.5f * depth;
            x2 = -0.5f * depth + LabelZoom;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 - 6 * hinterval, z1, x2, y2 - 6 * hinterval, z2);	//内一尺寸线水平
            x1 = x2;
            x2 = x1 + 0.12f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 - 6 * hinterval, z1, x2, y2 - 6 * hinterval, z2);	//内二尺寸线水平
            x1 = x2;
            x2 = 0.5f * depth - LabelZoom - 0.12f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 - 6 * hinterval, z1, x2, y2 - 6 * hinterval, z2);	//内二尺寸线水平
            x1 = x2;
            x2 = 0.5f * depth - LabelZoom;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 - 6 * hinterval, z1, x2, y2 - 6 * hinterval, z2);	//内二尺寸线水平
            x1 = x2;
            x2 = 0.5f * depth;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 - 6 * hinterval, z1, x2, y2 - 6 * hinterval, z2);	//内二尺寸线水平

            //外侧尺寸线
            x1 = -0.5f * depth - hinterval;
            x2 = x1;
            y1 = -0.06f;
            y2 = 0f;
            // This cross chain at the left end matches the one in the first view method: -0.06 to
            // 0, then 0 to 0.1, offset to the left.
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 - 6 * hinterval, y1, z1, x2 - 6 * hinterval, y2, z2);	//外侧尺寸线
            y1 = 0f;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 - 6 * hinterval, y1, z1, x2 - 6 * hinterval, y2, z2);

            // A second cross chain stands one hinterval past the station 0.5*depth - LabelZoom. It
            // splits at 0.020000001 instead of 0, and its offset goes toward positive x.
            x1 = 0.5f * depth - LabelZoom + hinterval;
            x2 = x1;
            y1 = -0.06f;
            y2 = 0.020000001f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 + 6 * hinterval, y1, z1, x2 + 6 * hinterval, y2, z2);	//外侧尺寸线
            y1 = y2;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1 + 6 * hinterval, y1, z1, x2 + 6 * hinterval, y2, z2);	//外侧尺寸线

            {
                // The tag is added only when the second entry of m_pM2s exists. Its x is
                // 4*hinterval past the station -0.5*depth + LabelZoom + 0.12; with depth 3.0 that
                // is -0.78 + 0.08 = -0.7. Its y is 8*hinterval = 0.16 because horiz is 0.
                if (TEleSteelParapetWall.m_pM2s[1] != null)
                {
                    float x3 = -0.5f * depth + LabelZoom + 0.12f + 4 * hinterval;
                    float y3 = horiz + 8 * hinterval;
                    float z3 = vertical;
                    AddATag(wallTransform, pview, TEleSteelParapetWall.m_pM2s[1], x3,
                        y3, z3, 800);
                }
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the view named "右侧立面图", looking along the wall's X axis. The origin is at the +X
        /// end face, at half thickness up wall Z.
        /// </summary>
        public void DrawParapetWallRightViewForBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pWall = (FamilyInstance)pEle;
            float width, depth, thickness;
            thickness = depth = width = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pWall,
                ref width, ref thickness, ref depth))
                return;
            string strViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//绘图比例

            strViewName = "右侧立面图";

            //生成剖面图
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform wallTransform = pWall.GetTransform();
            Transform CropTransform = Transform.Identity;
            // BasisX is -wall Y, BasisY is wall Z, and BasisZ is -wall X. (-Y) cross Z equals -X,
            // so the set is right-handed.
            CropTransform.BasisZ = new XYZ(-wallTransform.BasisX.X,
                                            -wallTransform.BasisX.Y,
                                            -wallTransform.BasisX.Z);
            CropTransform.BasisY = new XYZ(wallTransform.BasisZ.X,
                                            wallTransform.BasisZ.Y,
                                            wallTransform.BasisZ.Z);
            CropTransform.BasisX = new XYZ(-wallTransform.BasisY.X,
                                            -wallTransform.BasisY.Y,
                                            -wallTransform.BasisY.Z);
            // horiz goes into y and transpos into z, and vect is built as (y, z, x). That makes
            // the origin (0.5*depth, 0, 0.5*thickness) in wall coordinates before the transform.
            float horiz = 0.5f * depth;
            float transpos = 0.0f;
            float vertical = 0.5f * thickness;
            double x = 0.0;
            double y, z;
            y = z = x;
            UserToDevice(horiz, transpos, ref y, ref z);

            UserToDevice(vertical, ref x);
            XYZ vect = new XYZ(y, z, x);

            if (wallTransform != null)
            {
                vect = wallTransform.OfPoint(vect);
            }
            CropTransform.Origin = vect;
            bbox.Transform = CropTransform;

            float hinterval = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Min and Max are built as (-y, -z, -x). So y, from width, spans across the wall; z,
            // from thickness, spans the height; and x, from depth, spans through the view and
            // covers the whole length plus 0.1. The extra 0.14 + 5*hinterval on z leaves 0.24
            // above the top and below the base. That room holds the chain at thickness +
            // 2*hinterval with its 6*hinterval offset (0.16) and the one at -hinterval (0.14).
            UserToDevice(0.5f * depth + 5 * hinterval, 0.5f * width + 10 * hinterval, ref x, ref y);
            UserToDevice(0.5f * thickness + 0.14f + 5 * hinterval, ref z);

            bbox.Min = (new XYZ(-y, -z, -x));
            bbox.Max = (new XYZ(y, z, x));

            View pview = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", strViewName, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pview;//画布

            Parameter peleParaList = pview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (peleParaList != null)
                peleParaList.Set("右侧立面图");
            pview.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, pview, false);//吊耳和钢筋相关都不显示

            // Every dimension point here uses x = 0.5*depth, the end face the crop origin sits on.
            float x0 = horiz;
            float y0 = -hinterval;

            float x1, x2, y1, y2, z1, z2;
            x1 = x0;
            x2 = x1;		//尺寸线垂直方向
            // y0 is used as a height, so the first two segments lie just below the base at z =
            // -0.02, offset 6*hinterval further down.
            z1 = y0;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.0f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6 * hinterval, x2, y2, z2 - 6 * hinterval);

            y1 = 0.0f;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6 * hinterval, x2, y2, z2 - 6 * hinterval);

            // One segment covering the full -0.06 to 0.1 span sits 2*hinterval above the top and
            // is offset upward.
            z1 = thickness + 2 * hinterval;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 + 6 * hinterval, x2, y2, z2 + 6 * hinterval);

            // This chain up the height splits at 0.45 and 0.51 and ends at thickness. It stays in
            // ascending order only while thickness is above 0.51.
            y1 = 0.1f + hinterval;
            y2 = y1;
            z1 = 0.0f;
            z2 = 0.45f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            z1 = z2;
            z2 = z1 + 0.06f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            z1 = z2;
            z2 = thickness;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Mirrors the right-side method. The basis uses the wall's Y, Z and X unflipped, the
        /// origin sits at the -X end (-0.5*depth), and the dimension steps are identical.
        /// </summary>
        public void DrawParapetWallLeftViewForBranch(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pWall = (FamilyInstance)pEle;
            float width, depth, thickness;
            thickness = depth = width = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pWall,
                ref width, ref thickness, ref depth))
                return;
            string strViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//绘图比例

            strViewName = "左侧立面图";

            //生成剖面图
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform wallTransform = pWall.GetTransform();
            Transform CropTransform = Transform.Identity;
            // Y cross Z equals X, so the unflipped axes are right-handed as they stand.
            CropTransform.BasisZ = new XYZ(wallTransform.BasisX.X,
                                            wallTransform.BasisX.Y,
                                            wallTransform.BasisX.Z);
            CropTransform.BasisY = new XYZ(wallTransform.BasisZ.X,
                                            wallTransform.BasisZ.Y,
                                            wallTransform.BasisZ.Z);
            CropTransform.BasisX = new XYZ(wallTransform.BasisY.X,
                                            wallTransform.BasisY.Y,
                                            wallTransform.BasisY.Z);
            float horiz = -0.5f * depth;
            float transpos = 0.0f;
            float vertical = 0.5f * thickness;
            double x = 0.0;
            double y, z;
            y = z = x;
            UserToDevice(horiz, transpos, ref y, ref z);

            UserToDevice(vertical, ref x);
            XYZ vect = new XYZ(y, z, x);

            if (wallTransform != null)
            {
                vect = wallTransform.OfPoint(vect);
            }
            CropTransform.Origin = vect;
            bbox.Transform = CropTransform;

            float hinterval = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.5f * depth + 5 * hinterval, 0.5f * width + 10 * hinterval, ref x, ref y);
            UserToDevice(0.5f * thickness + 0.14f + 5 * hinterval, ref z);

            bbox.Min = (new XYZ(-y, -z, -x));
            bbox.Max = (new XYZ(y, z, x));

            View pview = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", strViewName, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pview;//画布

            Parameter peleParaList = pview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (peleParaList != null)
                peleParaList.Set("左侧立面图");
            pview.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, pview, false);//吊耳和钢筋相关都不显示

            float x0 = horiz;
            float y0 = -hinterval;

            float x1, x2, y1, y2, z1, z2;
            x1 = x0;
            x2 = x1;		//尺寸线垂直方向
            z1 = y0;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.0f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6 * hinterval, x2, y2, z2 - 6 * hinterval);

            y1 = 0.0f;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6 * hinterval, x2, y2, z2 - 6 * hinterval);

            z1 = thickness + 2 * hinterval;
            z2 = z1;
            y1 = -0.06f;
            y2 = 0.1f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 + 6 * hinterval, x2, y2, z2 + 6 * hinterval);

            y1 = 0.1f + hinterval;
            y2 = y1;
            z1 = 0.0f;
            z2 = 0.45f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            z1 = z2;
            z2 = z1 + 0.06f;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            z1 = z2;
            z2 = thickness;
            MarkInter(wallTransform, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1 + 6 * hinterval, z1, x2, y2 + 6 * hinterval, z2);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// This rebuilds the template sheet. It removes any sheet with the same number,
        /// creates a new one, and places the named section views, the 3D view and the
        /// embedded-parts schedule at fixed offsets from the layout centre.
        /// </summary>
        public void FormPreParapetWallJGTemplateForBranch(Element pEle)//预制女儿墙墙身模板图
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pWall = (FamilyInstance)pEle;
            float width, depth, thickness;
            thickness = depth = width = 0;
            // If the size lookup fails, the method returns before any sheet is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pWall,
                ref width, ref depth, ref thickness))
                return;
            string strViewName = "";

            strViewName = "非保温式女儿墙墙身模板图(直板)";

            // Every sheet in the document is scanned, not only ones tied to this instance.
            FilteredElementCollector ptFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            ptFilter.OfClass(typeof(ViewSheet));
            IList<Element> pOList = ptFilter.ToElements();

            foreach (Element pProj in pOList)
            {
                ViewSheet pText = pProj as ViewSheet;
                // A sheet with the number "1.<type name>" is removed, whatever its name. Deleting
                // it first keeps the new sheet's number from clashing, because sheet numbers must
                // be unique in the document.
                if (pText.SheetNumber.Equals("1." + pWall.Symbol.Name))
                {
                    // If the sheet to delete is the active view, the first non-template plan other
                    // than the sheet is made active before the delete. If no plan qualifies, no
                    // switch takes place.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pText.Id)
                    {
                        FilteredElementCollector ptFilter2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        ptFilter2.OfClass(typeof(ViewPlan));
                        foreach (Element pro in ptFilter2.ToElements())
                        {
                            ViewPlan pPlan = pro as ViewPlan;
                            if (!pPlan.IsTemplate && pText.Id != pPlan.Id)
                            {
                                // Revit does not allow the active view to change inside an open
                                // transaction. So the current transaction's name is saved, the
                                // transaction is committed, and a new one is started under the
                                // same name after the switch.
                                string strCommandName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                this.m_activeUIDocument.ActiveView = pPlan;
                                TGsGlobal.States.Start(strCommandName, false);//新加的命令！
                                break;
                            }
                        }
                    }
                    // pOList was gathered by ToElements before the loop, so removing a sheet does
                    // not change what is being iterated.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pText.Id);
                }
            }

            // InvalidElementId creates the sheet without a title block.
            ViewSheet pViewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            // The number matches the one deleted above, so running this again replaces the sheet
            // instead of adding a second one.
            pViewSheet.SheetNumber = "1." + pWall.Symbol.Name;
            pViewSheet.Name = strViewName;

            // This is half the outline's width and height. It equals the true centre only when the
            // outline's minimum is at (0, 0).
            UV layoutCenter = new UV(
                                (pViewSheet.Outline.Max.U - pViewSheet.Outline.Min.U) / 2,
                                (pViewSheet.Outline.Max.V - pViewSheet.Outline.Min.V) / 2);//底图中心点
            float wValue = 0.500f;//轴网线段中线之间的长度
            float hValue = 0.400f;
            double x = 0;
            double y = 0;
            // x and y become the converted lengths of 0.5 and 0.4. Every placement below is
            // layoutCenter plus a fraction of them; for example, the view at U - 0.5*x sits 0.25*x
            // left of the one at U - 0.25*x.
            UserToDevice(wValue, hValue, ref x, ref y);
            //计算出组件原点再页面上的投影点

            XYZ wllcns = new XYZ(0, 0, 0);
            Transform wltrans = pWall.GetTransform();
            if (wltrans != null)
            {
                wllcns = wltrans.OfPoint(wllcns);
            }

            #region 上
            {
                // Each block scans all ViewSection elements, takes the first whose Name equals
                // strViewName exactly, and stops. With no match, nothing is placed and no error is
                // raised.
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();
                strViewName = "正立面图";

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // Placed 0.25*x left of centre. The next two views share this U and sit
                        // 0.2*y below and above it.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U - 0.25f * x, layoutCenter.V, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        ViewSection pView = pProj as ViewSection;
                        // HideSectionInView is applied only to this view, which is passed as the
                        // target.
                        HideSectionInView("配筋图", pView);
                        break;
                    }
                }
            }
            #endregion

            #region 下
            {
                strViewName = "底面图";
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // 0.2*y below the view placed in the first block.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U - 0.25f * x, layoutCenter.V - 0.2 * y, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            #endregion

            #region 左
            {
                strViewName = "平面图";
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // 0.2*y above the view placed in the first block.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U - 0.25f * x, layoutCenter.V + 0.2 * y, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            #endregion

            #region 右
            {
                strViewName = "右侧立面图";
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // 0*x keeps this view on the centre line, between the views at -0.25*x and
                        // +0.25*x.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U + 0 * x, layoutCenter.V, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            #endregion

            #region 背
            {
                strViewName = "左侧立面图";
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // 0.5*x left of centre, the leftmost placement.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U - 0.5f * x, layoutCenter.V, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            #endregion
            #region 背面辅助
            {
                strViewName = "背立面图";
                FilteredElementCollector wallViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                wallViewList.OfClass(typeof(ViewSection));

                IList<Element> wViewOList = wallViewList.ToElements();

                foreach (Element pProj in wViewOList)
                {
                    if (pProj.Name.Equals(strViewName))
                    {
                        // 0.25*x right of centre.
                        Viewport pplg = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, pProj.Id, new XYZ(layoutCenter.U + 0.25f * x, layoutCenter.V, 0));//后面的点根据图纸底图有关
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pplg, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            #endregion

            #region 三维
            {
                // Only 3D views are scanned, and the name includes the family type name, so each
                // type looks for its own 3D view.
                FilteredElementCollector _3dViewList = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _3dViewList.OfClass(typeof(View3D));

                IList<Element> _3DViewOList = _3dViewList.ToElements();
                strViewName = pWall.Symbol.Name + "三维示意图";
                foreach (Element _3DViewProj in _3DViewOList)
                {
                    if (_3DViewProj.Name.Equals(strViewName))
                    {
                        Viewport _3pview = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                pViewSheet.Id, _3DViewProj.Id, new XYZ(layoutCenter.U + 0.2 * x, layoutCenter.V - 0.25f * y, 0));//后面的点根据图纸底图有关
                        // This viewport gets a label type without the "+视图比例" part that the
                        // section viewports use.
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref _3pview, "GS-视图名称");
                        break;
                    }
                }
            }
            #endregion

            #region 表格
            {
                // The schedule is placed through ScheduleSheetInstance rather than Viewport, so no
                // viewport label is replaced for it.
                FilteredElementCollector _schedule = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                _schedule.OfClass(typeof(ViewSchedule));

                IList<Element> _scheduleList = _schedule.ToElements();

                strViewName = "预埋配件明细表";
                foreach (Element _scheduleView in _scheduleList)
                {
                    if (_scheduleView.Name.Equals(strViewName))
                    {
                        // Placed 0.1*x right of and 0.2*y above centre.
                        ScheduleSheetInstance scheduleSheet = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                            _scheduleView.Id, new XYZ(layoutCenter.U + 0.1 * x, layoutCenter.V + 0.2 * y, 0));//后面的点根据图纸底图有关
                        break;
                    }
                }
            }
            #endregion
        }

    }
}

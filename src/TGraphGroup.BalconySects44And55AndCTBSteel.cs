/*
 * Builds precast-slab shop drawings in Revit: the 4-4 and 5-5 section views of a three-side
 * cantilevered balcony slab, the rebar and embedded parts of an air-conditioner slab (CTB), and
 * the full CTB drawing set. SteelCTB nulls and then refills the static arrays
 * TEleSteelSlab.m_pSteels, m_pMJ1s and m_pMJ2s. The section drawers read m_pSteels, so a tag
 * appears only where an entry has already been filled. GetCTBSpanSteelPos and GetCTBWideSteelPos
 * turn slab dimensions into bar offsets centred on the slab. CTBWorkDraw creates the shared
 * WStates.DrawWindow.CanvasWin and its dimension style, then runs the 3D view, the drawings and
 * the schedules in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Events;
using PrivoNia;
using Autodesk.Revit.DB.Structure;
using static PrivoNia.TGsGlobal;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.DB.Architecture;
namespace PrivoNia
{
    //导图组
    public partial class TGraphGroup : TGraph
    {
        #region//预制阳台板加工图
        /// <summary>
        /// 三面挑阳台4--4
        /// </summary>
        public void DrawBalconySect44(Element pEle)
        {
            // Only an element whose runtime type is exactly FamilyInstance is drawn. Anything else
            // returns before a view is created.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance fIns = (FamilyInstance)pEle;
            float fB = 0, fH = 0, fT = 0;
            if (!States.GraphGroup.GetPreBalconySize(fIns, ref fB, ref fT, ref fH)) return;   //获取预制阳台板尺寸
            // Lengths are in metres. The later tests treat 0.05 as 50 mm.
            float f1 = 0.2f, f2 = 0.2f, f3 = 0.5f, f4 = 0.11f, f5 = 0.33f;  //f1、f2悬挑长 f3、H' 阳台护栏下口距阳台边 f4、H-f3-a 阳台护栏下口距阳台板顶面 f5、H0 阳台护栏预留孔道下口距阳台板顶面距离     
            if (!States.GraphGroup.GetPreBalconyEdgeSize(fIns, ref f1, ref f2, ref f3, ref f4, ref f5)) return;     //获取阳台板边尺寸
            string sSect = "";
            // Scale 1:20. It also sets fOffset below to 0.001 * 20 = 0.02, the spacing unit for
            // box margins and dimension offsets.
            WStates.DrawWindow.CanvasWin.proportion = 20;
            sSect = "4";  //剖面图4--4
            BoundingBoxXYZ bBox = new BoundingBoxXYZ();   //剖面图包围盒 #3
            Transform tInv = fIns.GetTransform();
            Transform tDraw = Transform.Identity;
            // The section looks along the instance's Y axis, with instance Z as up. X is negated
            // so that (-X) × Z = Y and the frame stays right-handed.
            tDraw.BasisZ = new XYZ(tInv.BasisY.X, tInv.BasisY.Y, tInv.BasisY.Z);
            tDraw.BasisY = new XYZ(tInv.BasisZ.X, tInv.BasisZ.Y, tInv.BasisZ.Z);
            tDraw.BasisX = new XYZ(-tInv.BasisX.X, -tInv.BasisX.Y, -tInv.BasisX.Z);
            double dX = 0, dY, dZ;
            XYZ xyz = new XYZ(dX, dY = dX, dZ = dX);
            float x = 0, y = 0;
            // The expression reduces to 0.5 * f3. For f3 = 0.5 the cut plane lies at y = 0.25 in
            // the instance's own coordinates.
            y = 0.5f * (-0.5f * fT + f3 + 0.5f * fT);
            UserToDevice(x, y, ref dZ, ref dY);
            xyz = new XYZ(dZ, dY, 0);
            // The local cut point becomes the model-space origin of the section box.
            if (tInv != null) xyz = tInv.OfPoint(xyz);
            tDraw.Origin = xyz;
            bBox.Transform = tDraw;
            float fOffset = 0.001f * WStates.DrawWindow.CanvasWin.proportion;
            // The half-width is 0.5 * fB plus ten offsets, so fB = 3 gives 1.5 + 0.2 = 1.7. The
            // second value becomes the half-depth in dX.
            UserToDevice(0.5f * fB + 10 * fOffset, 0.5f * (fT - f3 - 0.3f), ref dZ, ref dX);    //包围盒长120mm
            // Half-height is the larger of the distance above the top (f4 + fH) and the distance
            // below (f5). This lets a box symmetric about the origin cover both.
            float fDist = (f4 + fH);
            if (fDist < f5) fDist = f5;
            UserToDevice(fDist + 10 * fOffset, ref dY);
            // Min and Max mirror each other about the box origin. dZ spans the view width, dY the
            // height and dX the depth along the view direction.
            bBox.Min = new XYZ(-dZ, -dY, -dX);
            bBox.Max = new XYZ(dZ, dY, dX);

            //2、创建加工图视图
            Autodesk.Revit.DB.View view = States.GraphGroup.FormPartSectView("预制阳台剖面图", sSect, bBox);   //创建剖面视图 #4
            // The canvas holds the new view only while the dimensions and tags below are added,
            // and is set back to null at the end.
            WStates.DrawWindow.CanvasWin.m_pView = view;      //WStates.DrawWindow.CanvasWin未创建

            //3、设置视图参数
            Parameter p = view.get_Parameter(BuiltInParameter.VIEWER_NAME); //设置剖面视图名称 #5
            if (p != null) p.Set("4-4");

            //4、绘制视图详图
            float x1, y1, z1, x2, y2, z2;
            x1 = -0.5f * fB;
            x2 = 0.5f * fB;
            y1 = y2 = y;
            z1 = z2 = -f5 - fOffset;
            // A full-width dimension, from -0.5 * fB to 0.5 * fB, sits just below the lowest point
            // (-f5). Its line is offset a further 6 * fOffset = 0.12 downward.
            MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fOffset, x2, y2, z2 - 6 * fOffset, null);  //标高
            z1 = z2 = f4 + fH + fOffset;
            // The left segment length is fT - f1 - f3. A 100 mm dimension at the top is drawn only
            // when that length exceeds 50 mm.
            if (fT - f1 - f3 > 0.05f) //左边板长>50
            {
                // The 0.1 span ends at the inner edge of the left strip of width f3.
                x1 = -0.5f * fB + f3 - 0.1f; x2 = -0.5f * fB + f3;
                MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fOffset, x2, y2, z2 + 6 * fOffset, null);  //标高
            }
            if (fT - f2 - f3 > 0.05f) //右边板长>50
            {
                x1 = 0.5f * fB - f3; x2 = 0.5f * fB - f3 + 0.1f;
                MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fOffset, x2, y2, z2 + 6 * fOffset, null);  //标高
            }
            // The tag is added only when SteelCTB or other code has filled entry 7. The right side
            // takes priority, and the left is used only when the right segment is too short.
            if (TEleSteelSlab.m_pSteels[7] != null)
            {
                float x0 = 0, y0, zTag;
                x0 = -f5 * 1.0f / 3; y0 = y;
                if (fT - f2 - f3 > 0.05f) //右边板长>50
                {
                    // The value is 0.08 beyond the right edge. For fB = 3 it gives 1.58. It is
                    // passed as the first coordinate, and x0 = -f5 / 3 as the third.
                    zTag = 0.5f * fB + 4 * fOffset;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[7], zTag, y0, x0, 810);
                }
                else if (fT - f1 - f3 > 0.05f) //左边板长>50
                {
                    zTag = -0.5f * fB - 4 * fOffset;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[7], zTag, y0, x0, 810);
                }
            }
            // Clears the view reference so later canvas work does not target this section.
            WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 三面挑阳台5--5
        /// </summary>
        public void DrawBalconySect55(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance fIns = (FamilyInstance)pEle;
            float fB = 0, fH = 0, fT = 0;
            if (!States.GraphGroup.GetPreBalconySize(fIns, ref fB, ref fT, ref fH)) return;   //获取预制阳台板尺寸
            float f1 = 0.2f, f2 = 0.2f, f3 = 0.5f, f4 = 0.11f, f5 = 0.33f;  //f1、f2悬挑长 f3、H' 阳台护栏下口距阳台边 f4、H-f3-a 阳台护栏下口距阳台板顶面 f5、H0 阳台护栏预留孔道下口距阳台板顶面距离     
            if (!States.GraphGroup.GetPreBalconyEdgeSize(fIns, ref f1, ref f2, ref f3, ref f4, ref f5)) return;     //获取阳台板边尺寸
            string sSect = "";
            WStates.DrawWindow.CanvasWin.proportion = 20;
            sSect = "5";  //剖面图5--5
            BoundingBoxXYZ bBox = new BoundingBoxXYZ();   //剖面图包围盒 #3
            Transform tInv = fIns.GetTransform();
            Transform tDraw = Transform.Identity;
            // The section looks along the instance's negative X, with instance Z up. The frame
            // (-Y) × Z = -X is right-handed.
            tDraw.BasisZ = new XYZ(-tInv.BasisX.X, -tInv.BasisX.Y, -tInv.BasisX.Z);
            tDraw.BasisY = new XYZ(tInv.BasisZ.X, tInv.BasisZ.Y, tInv.BasisZ.Z);
            tDraw.BasisX = new XYZ(-tInv.BasisY.X, -tInv.BasisY.Y, -tInv.BasisY.Z);
            float x = 0, y = 0;
            // The cut runs through the middle of the guard strip of width f3 on the right side, or
            // on the left if only that side is long enough. For fB = 3 and f3 = 0.5, x = 1.5 -
            // 0.25 = 1.25.
            if (fT - f2 - f3 > 0.05f) //右边板长>50
            {
                x = 0.5f * fB - 0.5f * f3;
            }
            else if (fT - f1 - f3 > 0.05f) //左边板长>50
            {
                x = -0.5f * fB + 0.5f * f3;
            }
            else return;
            double dX = 0, dY, dZ;
            XYZ xyz = new XYZ(dX, dY = dX, dZ = dX);
            UserToDevice(x, y, ref dZ, ref dY);
            xyz = new XYZ(dZ, dY, 0);
            if (tInv != null) xyz = tInv.OfPoint(xyz);
            tDraw.Origin = xyz;
            bBox.Transform = tDraw;
            float fOffset = 0.001f * WStates.DrawWindow.CanvasWin.proportion;
            // The half-width across the slab depth is 0.5 * fT + 0.2. The half-thickness 0.5 * f3
            // - 0.02 gives 0.23 for f3 = 0.5, just inside the strip.
            UserToDevice(0.5f * fT + 10 * fOffset, 0.5f * f3 - 0.02f, ref dZ, ref dX);    //包围盒长120mm
            float fDist = (f4 + fH);
            if (fDist < f5) fDist = f5;
            UserToDevice(fDist + 10 * fOffset, ref dY);
            bBox.Min = new XYZ(-dZ, -dY, -dX);
            bBox.Max = new XYZ(dZ, dY, dX);

            //2、创建加工图视图
            Autodesk.Revit.DB.View view = States.GraphGroup.FormPartSectView("预制阳台剖面图", sSect, bBox);   //创建剖面视图 #4
            WStates.DrawWindow.CanvasWin.m_pView = view;      //WStates.DrawWindow.CanvasWin未创建

            //3、设置视图参数
            Parameter p = view.get_Parameter(BuiltInParameter.VIEWER_NAME); //设置剖面视图名称 #5
            if (p != null) p.Set("5-5");

            //4、绘制视图详图
            float x1, y1, z1, x2, y2, z2;
            x1 = x2 = x;
            // The vertical dimension from -f5 up to fH + f4 sits just outside the -y face, with
            // its line shifted 0.12 further out.
            y1 = y2 = -(0.5f * fT + fOffset);
            z1 = -f5;
            z2 = fH + f4;
            MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);  //标高
            // The top dimension spans the full depth fT, with x1 and x2 still at the cut position.
            z1 = z2 = fH + f4 + fOffset;
            y1 = 0.5f * fT;
            y2 = -0.5f * fT;
            MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fOffset, x2, y2, z2 + 6 * fOffset, null);  //标高
            float x0, y0, zTag;
            if (TEleSteelSlab.m_pSteels[4] != null)
            {
                zTag = fH + f4 + 4 * fOffset;
                if (fT - f2 - f3 > 0.05f)   //右边板长>50
                {
                    // This simplifies to 0.5 * (f3 - f2). With f3 = 0.5 and f2 = 0.2 the tag sits
                    // at y = 0.15, above the top at fH + f4 + 0.08.
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f2);
                    x0 = 0.5f * fB - 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[4], x0, y0, zTag, 810);
                }
                else if (fT - f1 - f3 > 0.05f) //左边板长>50
                {
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f1);
                    x0 = -0.5f * fB + 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[4], x0, y0, zTag, 810);
                }
            }
            if (TEleSteelSlab.m_pSteels[5] != null)
            {
                // Entry 5 uses the same plan spot as entry 4, but below the bottom at -f5 - 0.08.
                zTag = -f5 - 4 * fOffset;
                if (fT - f2 - f3 > 0.05f)   //右边板长>50
                {
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f2);
                    x0 = 0.5f * fB - 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[5], x0, y0, zTag, 810);
                }
                else if (fT - f1 - f3 > 0.05f) //左边板长>50
                {
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f1);
                    x0 = -0.5f * fB + 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[5], x0, y0, zTag, 810);
                }
            }
            if (TEleSteelSlab.m_pSteels[15] != null)
            {
                // Entry 15 is tagged 0.05 beyond the +y face, at fH + 0.2.
                zTag = fH + 10 * fOffset;
                if (fT - f2 - f3 > 0.05f)   //右边板长>50
                {
                    y0 = 0.5f * fT + 0.05f;
                    x0 = 0.5f * fB - 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[15], x0, y0, zTag, 810);

                }
                else if (fT - f1 - f3 > 0.05f) //左边板长>50
                {
                    y0 = 0.5f * fT + 0.05f;
                    x0 = -0.5f * fB + 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[15], x0, y0, zTag, 810);

                }
                // Two more dimensions sit at fH + fOffset along the cut line. The first covers 0.1
                // outside the +y face and the second 0.3 inside it.
                z1 = z2 = fH + fOffset;
                y1 = 0.5f * fT + 0.1f; y2 = 0.5f * fT;
                MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fOffset, x2, y2, z2 + 6 * fOffset, null);  //标高
                y1 = 0.5f * fT; y2 = 0.5f * fT - 0.3f;
                MarkInter(tInv, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fOffset, x2, y2, z2 + 6 * fOffset, null);  //标高
            }
            if (TEleSteelSlab.m_pSteels[16] != null)
            {
                zTag = fH + f4 + 4 * fOffset;
                if (fT - f2 - f3 > 0.05f)   //右边板长>50
                {
                    // This uses the same spot and height as the entry-4 tag, moved 0.1 toward -y.
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f2) - 0.1f;
                    x0 = 0.5f * fB - 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[16], x0, y0, zTag, 810);
                }
                else if (fT - f1 - f3 > 0.05f) //左边板长>50
                {
                    y0 = 0.5f * (-0.5f * fT + f3 + 0.5f * fT - f1) - 0.1f;
                    x0 = -0.5f * fB + 0.5f * f3;
                    AddATag(tInv, view, TEleSteelSlab.m_pSteels[16], x0, y0, zTag, 810);
                }
            }
            WStates.DrawWindow.CanvasWin.m_pView = null;

        }
        #endregion      //预制阳台加工图
        #region//预制空调板加工图
        public void SteelCTB(Element pEle)
        {
            FamilyInstance pFIns = (FamilyInstance)pEle;
            float fB = 0, fH = 0, fT = 0;
            // When the size lookup fails, the method returns before anything is removed or
            // rebuilt.
            if (!States.GraphGroup.GetCTBSize(pFIns, ref fB, ref fT, ref fH)) return;   //获取预制空调板尺寸

            //回填钢筋
            TLinkedList<Element> lineEles = new TLinkedList<Element>();
            // The element goes to DelSteelOnPrecast through a one-item list.
            lineEles.AddLast((Element)pEle);
            DelSteelOnPrecast(lineEles);
            lineEles.Clear();

            //回填预埋件
            DelBuildInOnPrecast(pEle);

            //清除钢筋、预埋件实体信息
            int i;
            Transform tInv = pFIns.GetTransform();
            // Every slot of the three shared arrays is nulled. Entries filled for a previous
            // element cannot survive, and the drawers that test them for null see only this slab's
            // bars and parts.
            for (i = 0; i < TEleSteelSlab.m_pSteels.Length; i++) TEleSteelSlab.m_pSteels[i] = null;
            for (i = 0; i < TEleSteelSlab.m_pMJ1s.Length; i++) TEleSteelSlab.m_pMJ1s[i] = null;
            for (i = 0; i < TEleSteelSlab.m_pMJ2s.Length; i++) TEleSteelSlab.m_pMJ2s[i] = null;

            //跨度箍筋布置，计算跨度纵筋数量及布置，计算跨度筛筋数量及布置

            RebarBarType rebarBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType))
                .FirstOrDefault(t => t.Name == "8 HPB300") as RebarBarType;
            RebarShape rebarShape = GetReBarShape(m_activeUIDocument.Document, "01");

            //钢筋信息
            TCell pDensity, pRecord = null;
            pDensity = null;
            short mi;
            sbyte dc = 8, dt = 3;
            mi = 0;
            // The defaults of diameter code 8 and type 3 remain unless the span text parses into a
            // cell of type 9.
            if (WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pDensity, ref pRecord, ref mi))
            {
                if (pDensity != null && pDensity.GetCellType() == 9)
                {
                    // SizeToStates puts the density into WStates.Parameter.Density, and the next
                    // lines read diameter and type from there.
                    pDensity.SizeToStates();
                    dc = WStates.Parameter.Density.diameter;
                    short di = (short)(WStates.Parameter.Density.interval + 0.001);
                    dt = WStates.Parameter.Density.type;
                }
            }
            sbyte dc1 = 8, dt1 = 3;
            // The same ref variables are passed again, so this call starts with whatever the span
            // call left in pDensity, pRecord and mi.
            if (WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pDensity, ref pRecord, ref mi))
            {
                if (pDensity != null && pDensity.GetCellType() == 9)
                {
                    pDensity.SizeToStates();
                    dc1 = WStates.Parameter.Density.diameter;
                    short di = (short)(WStates.Parameter.Density.interval + 0.001);
                    dt1 = WStates.Parameter.Density.type;
                }
            }
           
            // Diameters come back in millimetres, which is why every use below multiplies by
            // 0.001.
            float dSz = GetSteelDiam(dc, 3);  //跨度钢筋直径
            float dSz1 = GetSteelDiam(dc1, 3);  //宽度钢筋直径
            float dSp = 0.02f;  //跨度钢筋距板边距离
            rebarBarType = GetRebarBarType(dt, dc);
                
            //空调板跨度两端纵筋（限制直2#/直3#两端距板边20mm）--1#
            Rebar rebar;
            List<float> sPos = new List<float>();
            GetCTBSpanSteelPos(fB, sPos);
            List<XYZ> xyzPoint = new List<XYZ>();
            float fTz;
            // Anchorage extension = 1.1 * 0.14 * fy / ft * d. For example, GetFy = 300 and GetFt =
            // 1.5 give a ratio of 28. Then 1.1 * 28 * 8 mm = 0.2464 m beyond the slab edge.
            float fDist1 = 0.14f * GetFy(dt) / GetFt(30);
            fDist1 = 1.1f * fDist1 * dc * 0.001f;
            if (sPos.Count > 0)     //跨度纵筋数量>0
            {
                rebarBarType = GetRebarBarType(dt, dc);
                // The bar centre lies 20 mm of cover plus half a diameter below the top face.
                fTz = fH - dSp - 0.5f * dSz * 0.001f;
                float fY;
                double dX = 0, dY = 0, dZ = 0;
                for (i = 0; i < sPos.Count; i++)
                {
                    fY = sPos[i];
                    // The first two points form a 40 mm downturn at the -y end, rising to bar
                    // level.
                    UserToDevice(fY, -0.5f * fT + dSp + 0.5f * dSz * 0.001f, ref dX, ref dZ);   //纵筋-
                    UserToDevice(fTz - 0.04f, ref dY);
                    xyzPoint.Add(new XYZ(dX, dZ, dY));
                    UserToDevice(fTz, ref dY);
                    xyzPoint.Add(new XYZ(dX, dZ, dY));

                    // The run continues past the +y edge by fDist1. dY still holds fTz, so this
                    // point is at bar level before the final 40 mm downturn.
                    UserToDevice(fY, 0.5f * fT + fDist1, ref dX, ref dZ);   //纵筋-
                    xyzPoint.Add(new XYZ(dX, dZ, dY));
                    UserToDevice(fTz - 0.04f, ref dY);
                    xyzPoint.Add(new XYZ(dX, dZ, dY));

                    rebar = Create_reber_Bylines(tInv, xyzPoint, pEle, m_activeUIDocument.Document, rebarBarType, "跨度钢筋", "1");         //↘预制空调板钢筋-跨度纵筋
                    // The second-to-last bar is kept for tagging. With seven positions (fB = 1.2)
                    // this is index 5, at x = 0.37.
                    if (i == sPos.Count - 2)
                        TEleSteelSlab.m_pSteels[0] = rebar;
                    // The point list is reused for every bar, so it must be emptied after each
                    // Create_reber_Bylines call.
                    xyzPoint.Clear();
                }
            }

            //宽度方向钢筋（最下排-8、8 2层HPB300中距0.2m、最上排1排）
            sPos.Clear();
            // The slab depth fT is passed, so these bars run across the width at positions along
            // the depth.
            GetCTBWideSteelPos(fT, sPos);
            if (sPos.Count > 0)     //宽度钢筋数量>0
            {
                rebarBarType = GetRebarBarType(dt1, dc1);
                // This layer sits directly under the span bars: 20 mm cover, a full span-bar
                // diameter, and half its own diameter.
                fTz = fH - dSp - dSz * 0.001f - 0.5f * dSz1 * 0.001f;
                float fX;
                for (i = 0; i < sPos.Count; i++)
                {
                    fX = sPos[i];
                    double dX = 0, dY = 0, dZ = 0;
                    // Both ends stop at cover plus half a diameter inside the side faces, each
                    // with a 40 mm downturn. dX still holds fTz when the third point is added.
                    UserToDevice(-0.5f * fB + dSp + 0.5f * dSz1 * 0.001f, fX, ref dY, ref dZ);   //纵筋-
                    UserToDevice(fTz - 0.04f, ref dX);
                    xyzPoint.Add(new XYZ(dY, dZ, dX));
                    UserToDevice(fTz, ref dX);
                    xyzPoint.Add(new XYZ(dY, dZ, dX));

                    UserToDevice(0.5f * fB - dSp - 0.5f * dSz1 * 0.001f, fX, ref dY, ref dZ);   //纵筋-
                    xyzPoint.Add(new XYZ(dY, dZ, dX));
                    UserToDevice(fTz - 0.04f, ref dX);
                    xyzPoint.Add(new XYZ(dY, dZ, dX));

                    rebar = Create_reber_Bylines(tInv, xyzPoint, pEle, m_activeUIDocument.Document, rebarBarType, "宽度钢筋", "2");         //↘预制空调板钢筋-宽度钢筋
                    // The second wide bar is kept as entry 1 for tagging.
                    if (i == 1)
                        TEleSteelSlab.m_pSteels[1] = rebar;
                    xyzPoint.Clear();
                }
            }

            //格式化族族名
            sPos.Clear();
            FamilySymbol fySymbol = null;
            // Each embedded-part family is looked up only when its configured name is non-empty.
            // Otherwise the matching parts below are skipped.
            if (TEleSteelSlab.m_bHangerNameForCTB != null && TEleSteelSlab.m_bHangerNameForCTB.Length > 0)
            {
                fySymbol = States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelSlab.m_bHangerFamilyNameForCTB, TEleSteelSlab.m_bHangerNameForCTB);    //吊装预埋件
            }
            FamilySymbol fySymbol1 = null;
            if (TEleSteelSlab.m_bInstallNameForCTB != null && TEleSteelSlab.m_bInstallNameForCTB.Length > 0)
            {
                fySymbol1 = States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelSlab.m_bInstallFamilyNameForCTB, TEleSteelSlab.m_bInstallNameForCTB);    //安装预埋件
            }
            //寻找板侧面face
            Face pFaceL = null;
            GetPrecastFace(pEle, tInv, ref pFaceL);

            //查找预制板四周边测中点位置（左边测中点、右边测中点、下边测中点、上边测中点）
            XYZ revitNorm1 = tInv.BasisY;
            // Four installation parts are placed 0.1 inside each side face, at y = 0 and at 85 mm
            // from the -y face, all at top height fH.
            if (pFaceL != null && fySymbol1 != null)
            {
                TEleSteelSlab.m_pMJ2s[0] = AddBuildIn(tInv, -0.5f * fB + 0.1f, -0 * fT, fH, pFaceL, revitNorm1, fySymbol1, "安装预埋件");     //左边
                TEleSteelSlab.m_pMJ2s[1] = AddBuildIn(tInv, -0.5f * fB + 0.1f, -0.5f * fT + 0.085f, fH, pFaceL, revitNorm1, fySymbol1, "安装预埋件");     //左边
                TEleSteelSlab.m_pMJ2s[2] = AddBuildIn(tInv, 0.5f * fB - 0.1f, -0 * fT, fH, pFaceL, revitNorm1, fySymbol1, "安装预埋件");    //右边
                TEleSteelSlab.m_pMJ2s[3] = AddBuildIn(tInv, 0.5f * fB - 0.1f, -0.5f * fT + 0.085f, fH, pFaceL, revitNorm1, fySymbol1, "安装预埋件");    //右边
            }
            if (pFaceL != null && fySymbol != null)
            {
                // Two lifting parts are placed at the quarter points of the width, ±0.25 * fB, on
                // the centre line.
                TEleSteelSlab.m_pMJ1s[0] = AddBuildIn(tInv, -0.25f * fB, -0 * fT, fH, pFaceL, revitNorm1, fySymbol, "吊装预埋件");     //左边
                TEleSteelSlab.m_pMJ1s[1] = AddBuildIn(tInv, 0.25f * fB, -0 * fT, fH, pFaceL, revitNorm1, fySymbol, "吊装预埋件");     //右边
            }
        }

        //空调板上跨度钢筋布置位置
        public void GetCTBSpanSteelPos(float fB, List<float> pDensityPos)
        {
            // Widths below 0.1 give no bars. Widths from 0.1 up to 0.2 also give none, since no
            // branch adds any.
            if (fB < 0.1f) return;
            float fDist = 0.03f;
            // The two edge bars sit 30 mm inside each side and are added first and last, so the
            // list runs from -x to +x.
            if (fB >= 0.2f) pDensityPos.Add(-0.5f * fB + fDist);
            if (fB >= 0.5f)
            {
                pDensityPos.Add(-0.5f * fB + fDist + 0.2f);
                // For fB = 1.2 the interior gap is 1.2 - 0.06 - 0.4 = 0.74. Then j = (int)(3.7 +
                // 0.999) = 4 and the spacing is 0.185, which adds -0.185, 0 and 0.185.
                float ddist = fB - fDist * 2 - 0.2f * 2, ddist1;
                int j;
                if (ddist > 0.2f)
                {
                    // Adding 0.999 before truncating rounds up, so spacing never exceeds 0.2. An
                    // exact quotient such as 3.0 stays 3.
                    j = (int)(ddist / 0.2f + 0.999f);
                    if (j < 1) j = 1;
                    ddist1 = ddist / j;
                    for (int i = 1; i < j; i++)
                        pDensityPos.Add(-0.5f * j * ddist1 + ddist1 * i);
                }
                pDensityPos.Add(0.5f * fB - fDist - 0.2f);
            }
            else   //fB < 0.5f
            {
                // For fB = 0.4 the gap is 0.34, so j = 2 and a single bar at 0 is added between
                // the edge bars at ±0.17.
                float ddist = fB - fDist * 2, ddist1;
                int j;
                if (ddist > 0.2f)
                {
                    j = (int)(ddist / 0.2f + 0.999f);
                    if (j < 1) j = 1;
                    ddist1 = ddist / j;
                    for (int i = 1; i < j; i++)
                        pDensityPos.Add(-0.5f * j * ddist1 + ddist1 * i);
                }
            }
            if (fB >= 0.2f) pDensityPos.Add(0.5f * fB - fDist);
        }

        //空调板上宽度钢筋布置位置
        public void GetCTBWideSteelPos(float fH, List<float> pDensityPos)
        {
            // The argument here is the slab depth from SteelCTB. Values below 0.1 return no
            // positions, and those below 0.2 also get no edge bars.
            if (fH < 0.1f) return;
            float dist;
            dist = 0.05f;
            if (fH >= 0.2f) pDensityPos.Add(-0.5f * fH + dist);
            if (fH >= 0.5f)
            {
                float ddist = fH - 2 * dist;
                int j;
                // Subtracting 0.001 before truncating rounds down. For fH = 0.8, ddist = 0.7 and j
                // = (int)(3.499) = 3.
                j = (int)(ddist / 0.2f - 0.001f);
                if (j < 1) j = 1;
                float dist1 = 0.0f;
                // For an odd count the side margin is checked. In the 0.8 case dist2 = 0.15 leaves
                // 0.05 ≥ 0.04, so all bars shift +0.04 to -0.16, 0.04 and 0.24. Otherwise one more
                // bar is added.
                if (j % 2 != 0)
                {
                    float dist2 = (ddist - (j - 1) * 0.2f) / 2;
                    if ((0.2f - dist2) >= 0.04f)
                        dist1 = 0.04f;
                    else
                        j++;
                }
                // The j bars are spaced 0.2 apart and centred on zero before the shift.
                for (int i = 0; i < j; i++)
                    pDensityPos.Add(-0.5f * (j - 1) * 0.2f + 0.2f * i + dist1);
            }
            if (fH >= 0.2f) pDensityPos.Add(0.5f * fH - dist);
        }

        //单板配筋图
        public void CTBWorkDraw(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance fIns = (FamilyInstance)pEle;
            Transform tInv = fIns.GetTransform();
            // The slab must be unrotated, with local X and Y matching model X and Y within 0.001.
            // Otherwise a message is shown and nothing is drawn.
            if (Math.Abs(tInv.BasisX.X - 1) > 0.001 || Math.Abs(tInv.BasisY.Y - 1) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("提示：阳台不旋转才能自动画加工图！"));
                return;
            }
            
            //1、初始化画图对象
            WStates.GraphGroup.m_commandData = States.GraphGroup.m_commandData;
            WStates.GraphGroup.m_activeUIDocument = States.GraphGroup.m_activeUIDocument;

            // A new canvas is created on each call. Every drawing step below depends on it and on
            // the settings that follow.
            WStates.DrawWindow.CanvasWin = new TCanvasWin();
            WStates.DrawWindow.CanvasWin.GetRevitFont();
            // The text height is 0.0025, and it selects the default text note type.
            float fHeight = 1.0f / 400;
            TextNoteType textNodeTextNoteType = WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fHeight);  //0.0025取得默认字体
            States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, textNodeTextNoteType.Id);
            WStates.DrawWindow.CanvasWin.proportion = 20;  //比例 1:20
            WStates.DrawWindow.CanvasWin.scaler = 1000;  //@@屏幕浏览像素 mm
            string sT;   //@@起始标志
            // 0.0025 * 1000 * 20 = 50, so the dimension style is named "GS-50".
            sT = String.Format("GS-{0}", (short)(fHeight * 1000.0f * WStates.DrawWindow.CanvasWin.proportion + 0.001));
            //标注
            double dot = (short)(fHeight * 1000.0f + 0.001);
            ElementType dimtype = WStates.DrawWindow.CanvasWin.GetGsDimStyle(sT, 0.8, 4, 1, 4, 1, "Revit", dot, new Color(0, 0, 0), 1);
            WStates.DrawWindow.CanvasWin.m_pDimElementType = dimtype;
            // New linear dimensions in the document default to this style.
            States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, dimtype.Id);

            //##########################
            // 三维真实图
            //##########################
            string sName = "";
            // The 3D view is named after the slab's family type.
            sName = String.Format("{0}空调板三维真实图", ((FamilyInstance)fIns).Symbol.Name);
            View3D view3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sName);
            view3D.Scale = 20;
            view3D.DetailLevel = ViewDetailLevel.Fine;
            view3D.DisplayStyle = DisplayStyle.Realistic;

            SetSteelShowIn3DView(pEle, view3D, true, true);
            States.GraphGroup.Draw3DCTBSteel(pEle);

            //##########################
            // as 平面配筋图
            //##########################
            States.GraphGroup.DrawCTBTemplate(pEle);   //空调板模板图
            States.GraphGroup.DrawCTBSect11(pEle);    //空调板1-1剖面图（过跨度锚固位置剖）              
            States.GraphGroup.DrawCTBSect22(pEle);    //空调板2-2剖面图（空调板钢筋图剖面图）
            States.GraphGroup.DrawCTBSteel(pEle);     //空调板钢筋图
            States.GraphGroup.DrawCTBSect33(pEle);    //空调板3-3剖面图（过外伸立筋剖）
            States.GraphGroup.DrawCTBSect44(pEle);    //空调板4-4剖面图（过预留锚固孔剖）    

            //##########################
            // as 配件明细表
            //##########################
            sT = "预埋配件明细表";
            // The embedded-part schedule and the rebar schedule are created after all drawings.
            WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(States.GraphGroup.m_activeUIDocument.Document, sT);
            sT = "空调板配筋表";
            WStates.DrawWindow.CanvasWin.CreateSteelSchedule(States.GraphGroup.m_activeUIDocument.Document, sT);

            //##########################
            // as 其他
            //##########################
            States.GraphGroup.ChangeMemberWorkDrawTagType();   //更改深化图中加工图标签类型
            States.GraphGroup.FormCTBJGWorkDraw(pEle);  //构件编号、列表、备注
        }
        #endregion      //预制空调板加工图
    }
}

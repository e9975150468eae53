/*
 * Builds two annotated Revit views for one precast wall family instance: a reinforcement elevation
 * and a thin 1-1 section. Both methods read the wall size and protruding-bar lengths through
 * TGsGlobal.States.GraphGroup. They set the canvas proportion to 20, so step is 0.02, and fit a
 * BoundingBoxXYZ around the wall in the instance's own frame before GraphGroup creates the view.
 * The new view sits in CanvasWin.m_pView while MarkInter draws chains of segments (each starting
 * where the last ended) and AddATag adds tags; it is set back to null at the end. Bar spacing and
 * diameter come from TransDensity on TEleSteelWall's steel strings, with fixed defaults otherwise.
 */
using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //绘制钢筋加工图
        public void DrawWallSteelWorkDraw(Element pEle)
        {
            // An exact type comparison: only an element whose runtime type is FamilyInstance
            // itself passes, and anything else, including a derived type, makes the method draw
            // nothing.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pInstance = (FamilyInstance)pEle;
            //墙高
            float fHeight = 0.0f;
            float fWidth = 0.0f, fLength = 0.0f;
            // Width, length and height are used only when GetPreWallSize returns true; on false
            // the method returns before any view is created or CanvasWin.m_pView is touched.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pInstance, ref fWidth, ref fLength, ref fHeight))
            {
                return;
            }
            //外露钢筋伸出长度
            float fUpDownLen = 0.0f, fLeftRightLen = 0.0f, fLeftLen = 0.0f, fFrontLen = 0.0f, fBackLen = 0.0f,
                fRightLen = 0.0f, fDownLen = 0.0f;
            // The return value is not checked; any length the call leaves at its 0 initial value
            // simply takes part in the fXX maximum below as 0.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pInstance, ref fUpDownLen, ref fLeftRightLen, ref fLeftLen,
                ref fFrontLen, ref fBackLen, ref fRightLen, ref fDownLen);
            string name = "";
            // A proportion of 20 makes step (0.001 * proportion) equal 0.02, the unit for every
            // mark offset in this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            name = "配筋图";
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTransEle = pInstance.GetTransform();
            Transform pTransPoint = Transform.Identity;
            // Box frame: X runs opposite to the element's X, the element's Z becomes the box's Y
            // and the element's Y becomes the box's Z.
            pTransPoint.BasisX = new XYZ(-pTransEle.BasisX.X, -pTransEle.BasisX.Y, -pTransEle.BasisX.Z);
            pTransPoint.BasisY = new XYZ(pTransEle.BasisZ.X, pTransEle.BasisZ.Y, pTransEle.BasisZ.Z);
            pTransPoint.BasisZ = new XYZ(pTransEle.BasisY.X, pTransEle.BasisY.Y, pTransEle.BasisY.Z);
            double x = 0, y = 0, z = 0;
            float x1 = 0;
            // y1 = -0.5 * fWidth is the wall face through the box origin and is reused as the
            // second coordinate of every mark in this view; z1 is the midpoint of the wall height
            // plus the top protrusion m_fUpLen.
            float y1 = -0.5f * fWidth;
            float z1 = 0.5f * (fHeight + TEleSteelWall.m_fUpLen);
            // Only these box values pass through UserToDevice before becoming XYZ; the mark
            // coordinates handed to MarkInter later are passed in the same units as fLength,
            // without conversion here.
            UserToDevice(x1, y1, ref x, ref y);
            UserToDevice(z1, ref z);
            //最左下角坐标
            XYZ minPoint = new XYZ(x, y, z);
            // The origin is worked out in element coordinates and then mapped into the model by
            // the instance transform.
            if (pTransEle != null)
                minPoint = pTransEle.OfPoint(minPoint);
            pTransPoint.Origin = minPoint;
            pBox.Transform = pTransPoint;
            float fTal = TEleSteelWall.m_fUpLen;
            float step = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // fXX is the largest of the class-level side protrusion and the four instance lengths,
            // so the box reaches whichever bars stick out furthest; for example, m_fLeftRightLen
            // 0.3 with fRightLen 0.5 gives 0.5.
            float fXX = TEleSteelWall.m_fLeftRightLen;
            if (fXX < fRightLen)
                fXX = fRightLen;
            if (fXX < fLeftRightLen)
                fXX = fLeftRightLen;
            if (fXX < fLeftLen)
                fXX = fLeftLen;
            if (fXX < fDownLen)
                fXX = fDownLen;
            // The half extents are 0.5 * fLength + fXX + 8 * step along the length, 0.5 * fWidth
            // through the wall, and 0.5 * (fHeight + fTal) + 5 * step in height. The second value
            // goes into z and the height call fills y, matching the swapped basis. Min is the
            // negation of Max, so the box is centred on the origin.
            UserToDevice(0.5f * fLength + fXX + 8 * step, 0.5f * fWidth, ref x, ref z);
            UserToDevice(0.5f * (fHeight + fTal) + 5 * step, ref y);
            pBox.Min = new XYZ(-x, -y, -z);
            pBox.Max = new XYZ(x, y, z);
            // GraphGroup builds the elevation from the box; the view stays in CanvasWin.m_pView
            // until the end of the method.
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制墙剖面图", name, pBox, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            //设置出图名称
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("配筋图");
            //1.画横筋标记
            short sLen = 2;
            TCell pInfor = null;
            TCell pCell = null;
            short sHproportion = 200;
            // sHproportion keeps its default of 200 unless TransDensity succeeds and yields a
            // density cell. The interval is read from the shared WStates.Parameter.Density only
            // after pInfor.SizeToStates has been called.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pInfor, ref pCell, ref sLen))
            {
                if (pInfor != null && pInfor.GetCellType() == TCellType.TCellType_Density)
                {
                    pInfor.SizeToStates();
                    sHproportion = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }

            int icount;
            // fLenW is the height left for evenly spaced bars after the fixed bands 0.04, 0.08,
            // 0.12 and 0.4 (0.64 in total) are taken off.
            float fLenW = fHeight - 0.04f - 0.08f - 0.12f - 0.4f;

            // Counts the bars that fit. Subtracting 0.001 before truncation pushes an exact
            // multiple down by one: fLenW 2.2 at spacing 200 gives 10.999, so 10, and fLenW 2.16
            // gives 10.799, also 10. Short walls are raised to 1.
            icount = (int)(fLenW / (sHproportion * 0.001f) - 0.001f);
            if (icount < 1)
                icount = 1;
            // istep is half of what is left after icount - 1 spacings. For 2.16 it is 0.5 * (2.16
            // - 1.8) = 0.18; for 2.2 it is exactly the 0.2 spacing.
            float istep = 0.5f * (fLenW - sHproportion * 0.001f * (icount - 1));

            // The negative-X chain sits one step beyond the side protrusion, and each call's last
            // two points are shifted a further 6 * step outward. The stage runs 0, 0.08, 0.6, then
            // across fLenW, then adds 0.04, ending at exactly fHeight.
            float fTbaseX = -(0.5f*fLength + TEleSteelWall.m_fLeftRightLen + step); //基线起点X位置
            float fTbaseZ = y1; //基线起点Z位置
            float fChildStage = 0.0f;
            float fTbaseXd = fTbaseX;
            float fTbaseZd = fTbaseZ;
            float fChildStaged = 0.08f;
            // Each MarkInter call receives the segment start (base X, base Z, stage), its end, and
            // both points again with the offset applied. The optional final string is a label
            // built as spacing, "x", count.
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX - 6 * step,
                fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.52f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX - 6 * step,
                fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            // When istep equals the spacing, the two end gaps are whole spacings and merge into
            // one label of icount + 1: fLenW 2.2 gives "200x11" spanning 2.2. Otherwise icount - 1
            // spacings are labelled and the two istep gaps are marked after them: "200x9" spanning
            // 1.8, then 0.18 and 0.18. Either way the span is exactly fLenW.
            if (Math.Abs(istep - 0.001f * sHproportion) < 0.001)
            {
                string sname = sHproportion+"x"+(icount-1+2).ToString();
                fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1 + 2);
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX - 6 * step, fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged, sname);
            }
            else
            {
                string sname = sHproportion + "x" + (icount-1).ToString();
                fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1);
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX - 6 * step, fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged, sname);
                fChildStage = fChildStaged;
                fChildStaged = fChildStage + istep;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX - 6 * step, fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
                fChildStage = fChildStaged;
                fChildStaged = fChildStage + istep;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX - 6 * step, fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
            }

            // The closing 0.04 band completes 0.08 + 0.52 + fLenW + 0.04 = fHeight.
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.04f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX - 6 * step,
                fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
            // The inner chain on the +X side has four 0.1 segments from stage 0.2 up to 0.6, with
            // offsets pushed toward +X.
            fTbaseX = (0.5f*fLength + TEleSteelWall.m_fLeftRightLen + step); //基线起点X位置
            fTbaseZ = y1; //基线起点Z位置
            fChildStage = 0.08f + 0.12f;
            fTbaseXd = fTbaseX;
            fTbaseZd = fTbaseZ;
            fChildStaged = fChildStage + 0.1f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.1f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.1f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.1f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);

            // The outer +X chain lies 4 * step further out and holds 0.08 and 0.12 bands. One of
            // four layouts follows, and every layout ends at fHeight - 0.04 before the final 0.04.
            fTbaseX = 0.5f*fLength + TEleSteelWall.m_fLeftRightLen + 4 * step; //基线起点X位置
            fTbaseZ = y1; //基线起点Z位置
            fChildStage = 0.0f;
            fTbaseXd = fTbaseX;
            fTbaseZd = fTbaseZ;
            fChildStaged = 0.08f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.12f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            fChildStage = fChildStaged;
            if (Math.Abs(istep - 0.001f * sHproportion) < 0.001)
            {
                // A spacing of 200 (0.2 after scaling) lets the two 0.2 segments join the spacing
                // group. With istep also equal to the spacing, the label counts icount + 3:
                // fHeight 2.84 gives icount 10 and "200x13" spanning 2.6, from 0.2 to 2.8.
                if (Math.Abs(0.2f - 0.001f * sHproportion) < 0.001)
                {
                    string sname = sHproportion + "x" + (icount-1+2+2).ToString();
                    fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1 + 2+2);
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged, sname);
                }
                else
                {
                    // Other spacings get two separate 0.2 segments and then icount + 1 spacings,
                    // which equals fLenW here because istep matched the spacing.
                    fChildStaged = fChildStage + 0.2f;
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
                    fChildStage = fChildStaged;
                    fChildStaged = fChildStage + 0.2f;
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
                    fChildStage = fChildStaged;
                    string sname = sHproportion + "x" + (icount-1+2).ToString();
                    fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1+2);
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged, sname);
                }
            }
            else
            {
                // istep differs from the spacing but the spacing is 200: the two 0.2 segments plus
                // icount - 1 spacings form one label of icount + 1, and the two istep gaps are
                // marked after this if/else.
                if (Math.Abs(0.2f - 0.001f * sHproportion) < 0.001)
                {
                    fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1 + 2);
                    string sname = sHproportion + "x" + (icount-1+2).ToString();
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged, sname);
                }
                else
                {
                    // The general case marks two 0.2 segments, icount - 1 spacings and then the
                    // two istep gaps. For fHeight 2.8 at spacing 250: fLenW 2.16, icount 8, istep
                    // 0.205, and the stages run 0.2, 0.4, 0.6, 2.35, 2.555, 2.76.
                    fChildStaged = fChildStage + 0.2f;
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
                    fChildStage = fChildStaged;
                    fChildStaged = fChildStage + 0.2f;
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
                    fChildStage = fChildStaged;
                    fChildStaged = fChildStage + 0.001f * sHproportion * (icount - 1);
                    string sname = sHproportion + "x" + (icount-1).ToString();
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                        fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged, sname);
                }

                fChildStage = fChildStaged;
                fChildStaged = fChildStage + istep;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
                fChildStage = fChildStaged;
                fChildStaged = fChildStage + istep;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged,
                    fTbaseX + 6 * step, fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
            }

            fChildStage = fChildStaged;
            fChildStaged = fChildStage + 0.04f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);

            //2.画竖筋标记
            short sVsproportion = 300;
            // This is the same lookup used for the horizontal bars, applied to m_sVertSteel with a
            // default spacing of 300.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pInfor, ref pCell, ref sLen))
            {
                if (pInfor != null && pInfor.GetCellType() == TCellType.TCellType_Density)
                {
                    pInfor.SizeToStates();
                    sVsproportion = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }

            // fLena is the length minus two 0.05 end covers. isVend bars are spaced across it, and
            // isVstep is the equal gap left at each end: fLength 2.0 at 300 gives 1.9, isVend 6
            // and isVstep (1.9 - 1.5) / 2 = 0.2.
            float fLena = fLength - 0.1f;

            int isVend = (int)(fLena / (sVsproportion * 0.001f) - 0.001f);
            if (isVend < 1)
                isVend = 1;
            float isVstep = (fLena - (isVend - 1) * 0.001f * sVsproportion) / 2.0f;

            // The bottom chain runs at stage -3 * step, with its offset points 6 * step lower, and
            // walks from +X to -X. Each segment copies the previous start into fTbaseXd, so
            // consecutive segments share endpoints. The first segment spans the +X protrusion.
            fTbaseX = 0.5f*fLength; //基线起点X位置
            fTbaseZ = y1; //基线起点Z位置
            fChildStage = -3 * step;
            fTbaseXd = 0.5f*fLength + TEleSteelWall.m_fLeftRightLen;
            fTbaseZd = fTbaseZ;
            fChildStaged = fChildStage;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
           
            fTbaseXd = fTbaseX; //基线起点X位置
            
            fTbaseX = 0.5f*fLength - 0.05f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
           
            fTbaseXd = fTbaseX; //基线起点X位置
            
            // 0.5 * fLength - 0.05 - isVstep reduces to 0.5 * (isVend - 1) * spacing, the same
            // position the loop formula gives for i = 0; it is 0.75 in the example.
            fTbaseX = 0.5f*fLength - isVstep - 0.05f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
           
            // Bar positions are centred on X = 0 at 0.5 * (isVend - 1) * spacing - spacing * i, so
            // the example gives 0.75, 0.45, ... down to -0.75. The loop adds isVend - 1
            // one-spacing segments. With isVend 1 it adds none and the chain stands at 0.
            for (int i = 1; i < isVend; i++)
            {
                fTbaseXd = fTbaseX;
                fTbaseX = 0.5f* (isVend- 1) * 0.001f * sVsproportion - 0.001f * sVsproportion * i;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                    fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
            }

            fTbaseXd = fTbaseX;
            // By symmetry this segment is again isVstep long (from -0.75 to -0.95 in the example);
            // the 0.05 cover and the -X protrusion follow it.
            fTbaseX = -0.5f*fLength + 0.05f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
           
            fTbaseXd = fTbaseX;
            fTbaseX = -0.5f* fLength;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
            
            fTbaseXd = fTbaseX;//基线起点X位置
            
            fTbaseX = -(0.5f*fLength + TEleSteelWall.m_fLeftRightLen);
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage - 6 * step, fTbaseXd, fTbaseZd, fChildStaged - 6 * step);
            
            //画三个标记
            if (TEleSteelWall.m_pHornSteels[0] != null)
            {
                float fSDiamx = -0.5f* fLength + 0.05f + istep + (isVend / 2 - 1) * 0.001f * sVsproportion;
                float fSDiamy = y1;
                float fSDiamz = -4 * step;
                AddATag(pTransEle, pView, TEleSteelWall.m_pHornSteels[0], fSDiamx, fSDiamy, fSDiamz,
                    ((int)(SystemType.GeneralSteelType.GST_SMARK)));
            }

            if (TEleSteelWall.m_pHornSteels[1] != null)
            {
                float fSDiamx = -0.5f* fLength + 0.05f + istep + isVend / 2 * 0.001f * sVsproportion;
                float fSDiamy = y1;
                float fSDiamz = -4 * step;
                AddATag(pTransEle, pView, TEleSteelWall.m_pHornSteels[1], fSDiamx, fSDiamy, fSDiamz,
                    ((int)(SystemType.GeneralSteelType.GST_SMARK)));
            }

            if (TEleSteelWall.m_pHornSteels[2] != null)
            {
                float fSDiamx = -0.5f* fLength + 0.05f + istep + (isVend / 2 + 1) * 0.001f * sVsproportion;
                float fSDiamy = y1;
                float fSDiamz = -4 * step;
                AddATag(pTransEle, pView, TEleSteelWall.m_pHornSteels[2], fSDiamx, fSDiamy, fSDiamz,
                    ((int)(SystemType.GeneralSteelType.GST_SMARK)));
            }

            // The top chain sits above the wall at fHeight + m_fUpLen + step, with offsets 6 *
            // step higher, and starts with the +X protrusion.
            fTbaseX = 0.5f*fLength; //基线起点X位置
            fTbaseZ = y1; //基线起点Z位置
            fChildStage = fHeight + TEleSteelWall.m_fUpLen + step;
            fTbaseXd = 0.5f*fLength + TEleSteelWall.m_fLeftRightLen;
            fTbaseZd = fTbaseZ;
            fChildStaged = fChildStage;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage + 6 * step, fTbaseXd, fTbaseZd, fChildStaged + 6 * step);
            

            // bLen alternates, starting true, so i = 0 is skipped and only odd indices are marked;
            // each segment after the first spans two spacings. isVend 6 marks 0.5 * fLength, 0.45,
            // -0.15, -0.75. With isVend 1 nothing is marked here.
            bool bLen = true;
            for (int i = 0; i < isVend; i++)
            {
                if (!bLen)
                {
                    fTbaseXd = fTbaseX;
                    fTbaseX = 0.5f* (isVend- 1) * 0.001f * sVsproportion - 0.001f * sVsproportion * i;
                    MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                        fTbaseZ, fChildStage + 6 * step, fTbaseXd, fTbaseZd, fChildStaged + 6 * step);
                    bLen = true;
                }
                else
                {
                    bLen = false;
                }
            }

            // Runs from the last marked bar (or from 0.5 * fLength when none was marked) to the
            // wall end, then across the -X protrusion.
            fTbaseXd = fTbaseX;
            
            fTbaseX = -0.5f* fLength;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage + 6 * step, fTbaseXd, fTbaseZd, fChildStaged + 6 * step);
           
            fTbaseXd = fTbaseX;//基线起点X位置

            fTbaseX = -(0.5f * fLength + TEleSteelWall.m_fLeftRightLen);
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ, fChildStage + 6 * step, fTbaseXd, fTbaseZd, fChildStaged + 6 * step);
            
            // The canvas refers to this view only between its creation and here, so no view stays
            // attached after a normal return.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        
        
        //绘制1-1视图
        public void DrawWall11View(Element pEle)
        {
             // This uses the same exact-type gate and size lookup as the elevation; failing either
             // returns before any view exists.
             if (pEle.GetType() != typeof(FamilyInstance))
             {
                 return;
             }
             FamilyInstance pInstance = (FamilyInstance)pEle;
             float fWidth = 0.0f;
             float fLength = 0.0f, fHeight = 0.0f;
             if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pInstance, ref fWidth, ref fLength, ref fHeight))
             {
                 return;
             }

             float fUpDownLen = 0.0f, fLeftRightLen = 0.0f, fLeftLen = 0.0f, fFrontLen = 0.0f, fBackLen = 0.0f,
                 fRightLen = 0.0f, fDownLen = 0.0f;
             TGsGlobal.States.GraphGroup.GetPreOutWallSize(pInstance, ref fUpDownLen, ref fLeftRightLen, ref fLeftLen,
                ref fFrontLen, ref fBackLen, ref fRightLen, ref fDownLen);
             string name = "";
             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
             // The vertical bars are looked up first, with diameter 16 and spacing 300 as
             // defaults; pInfor and pCell are reused for the horizontal lookup further down.
             short sVsproportion = 300;
             sbyte sVDiam=16;
             short sLen = 2;
             TCell pInfor = null;
             TCell pCell = null;
             if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pInfor, ref pCell, ref sLen))
             {
                 if (pInfor != null && pInfor.GetCellType() == TCellType.TCellType_Density)
                 {
                     pInfor.SizeToStates();
                     sVDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                     sVsproportion = TGsGlobal.WStates.Parameter.Density.interval;
                 }
             }
             name = "1";
             BoundingBoxXYZ pBox = new BoundingBoxXYZ();
             Transform pTransEle = pInstance.GetTransform();
             Transform pTransPoint = Transform.Identity;
             // The box frame keeps the element's X and reverses its Y and Z. Since X × (-Y) = -Z,
             // the reversed pair still forms a right-handed frame.
             pTransPoint.BasisX = new XYZ(pTransEle.BasisX.X, pTransEle.BasisX.Y, pTransEle.BasisX.Z);
             pTransPoint.BasisZ = new XYZ(-pTransEle.BasisZ.X, -pTransEle.BasisZ.Y, -pTransEle.BasisZ.Z);
             pTransPoint.BasisY = new XYZ(-pTransEle.BasisY.X, -pTransEle.BasisY.Y, -pTransEle.BasisY.Z);
             // offset 0.08 places the box origin 0.08 along the element's Z from the instance
             // origin, and the marks below use the same value as their stage.
             float offset = 0.08f;
             double x = 0, y = 0, z = 0;
             UserToDevice(offset, ref z);
             //最左下角坐标
             XYZ minPoint = new XYZ(x, y, z);
             if (pTransEle != null)
                 minPoint = pTransEle.OfPoint(minPoint);
             pTransPoint.Origin = minPoint;
             pBox.Transform = pTransPoint;
             float step = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
             float fXX = TEleSteelWall.m_fLeftRightLen;
             if (fXX < fRightLen)
                 fXX = fRightLen;
             if (fXX < fLeftRightLen)
                 fXX = fLeftRightLen;
             if (fXX < fLeftLen)
                 fXX = fLeftLen;
             if (fXX < fDownLen)
                 fXX = fDownLen;
             // The half extents are 0.5 * fLength + fXX + 8 * step along the length and 0.5 *
             // fWidth + fUpDownLen + fBackLen + 6 * step across the wall. z is reused: it held the
             // 0.08 origin offset and now becomes a 0.02 half depth, so the origin must be built
             // first.
             UserToDevice(0.5f * fLength + fXX + 8 * step, 0.5f * fWidth + fUpDownLen + fBackLen + 6 * step, ref x,
                 ref y);
             UserToDevice(0.02f, ref z);
             pBox.Min = new XYZ(-x, -y, -z);
             pBox.Max = new XYZ(x, y, z);
             View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", name, pBox);
             TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
             pView.DisplayStyle = DisplayStyle.Wireframe;
             //设置出图名称
             Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
             if (pPara != null)
                 pPara.Set("1-1");

             // 隐藏含钢筋的标注视图
             SetSteelShowInView(pEle, pView, false);
            
             //基线起点X位置
             float fTbaseX = 0.5f*fLength + step + TEleSteelWall.m_fLeftRightLen;
             // In this view the second coordinate runs across the wall thickness from -0.5 *
             // fWidth to 0.5 * fWidth; this first mark spans the full thickness on the +X side.
             float fTbaseZ = -0.5f*fWidth; //基线起点Z位置
             float fChildStage = offset;
             float fTbaseXd = fTbaseX;
          
             float fTbaseZd = 0.5f*fWidth;
          
             float fChildStaged = fChildStage;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
             //horn
             sbyte sHDiam=8;
             // The horizontal diameter defaults to 8; its spacing is not read in this view.
             if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pInfor, ref pCell, ref sLen))
             {
                 if (pInfor != null && pInfor.GetCellType() == TCellType.TCellType_Density)
                 {
                     pInfor.SizeToStates();
                     sHDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                 }
             }
             // GetSteelDiam results are multiplied by 0.001 wherever they enter a coordinate
             // below.
             float fhdiam = GetSteelDiam(sHDiam, 3);
             float fvdiam = GetSteelDiam(sVDiam, 3);
             float fCDist = 0.055f; //暗柱距端头尺寸
             fCDist = TEleSteelWall.m_fDistToEdge;
             float DAWidth = 0.04f; //暗柱宽度
             float fAWidth = GetSteelDiam(12, 3);
             //左侧
             fTbaseX = 0.5f * fLength + step + TEleSteelWall.m_fLeftRightLen;
             fTbaseZ = -0.5f*fWidth;
             fChildStage = offset;
             fTbaseXd = fTbaseX;
             fTbaseZd = -(0.5f * fWidth) + fCDist - 0.5f * DAWidth - 0.5f * fhdiam * 0.001f;
             fChildStaged = fChildStage;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
             fTbaseZ = fTbaseZd;
             fTbaseZd = 0.5f * fWidth - fCDist + 0.5f * DAWidth + 0.5f * fhdiam * 0.001f;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
             fTbaseZ = fTbaseZd;
             fTbaseZd = 0.5f * fWidth;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
             // A second full-width mark sits 4 * step further out.
             fTbaseX = 0.5f*fLength + step + TEleSteelWall.m_fLeftRightLen + 4 * step;
             fTbaseZ = -0.5f*fWidth;
             fChildStage = offset;
             fTbaseXd = fTbaseX;
             fTbaseZd = 0.5f*fWidth;
             fChildStaged = fChildStage;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX + 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd + 6 * step, fTbaseZd, fChildStaged);
             // On the -X side, fTbaseZ still holds -0.5 * fWidth. The first segment runs from that
             // face to fCDist in, less half the vertical diameter and plus half of
             // GetSteelDiam(12, 3). The segment at the other face mirrors it, and the middle is
             // left unmarked.
             fTbaseX = -(0.5f*fLength + step + TEleSteelWall.m_fLeftRightLen);
             fTbaseXd = fTbaseX;
            
             fTbaseZd = -0.5f*fWidth + fCDist - 0.5f * fvdiam * 0.001f + 0.5f * fAWidth * 0.001f;
             fChildStaged = fChildStage;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX - 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);
             
             fTbaseZ = 0.5f*fWidth - fCDist + 0.5f * fvdiam * 0.001f - 0.5f * fAWidth * 0.001f;
             fTbaseZd = 0.5f*fWidth;
             MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX - 6 * step,
                 fTbaseZ, fChildStage, fTbaseXd - 6 * step, fTbaseZd, fChildStaged);

            // The vertical bar layout matches the elevation, but this chain lies just outside the
            // -0.5 * fWidth face at stage -step. Its offsets shift 6 * step in the cross-wall
            // coordinate rather than the stage.
            int isVend = (int)((fLength - 0.1f) / (0.001f * sVsproportion) - 0.001f);
            if (isVend < 1)
                isVend = 1;
            float isVstep = (fLength - 0.1f - (isVend - 1) * 0.001f * sVsproportion) / 2.0f;

            fTbaseX = 0.5f*fLength; //基线起点X位置
            fTbaseZ = -(0.5f*fWidth + step); //基线起点Z位置
            fChildStage = -step;
            fTbaseXd = 0.5f*fLength + TEleSteelWall.m_fLeftRightLen;
            fTbaseZd = fTbaseZ;
            fChildStaged = fChildStage;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
           
            fTbaseXd = fTbaseX; //基线起点X位置
           
            fTbaseX = 0.5f*fLength - 0.05f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
           
            fTbaseXd = fTbaseX; //基线起点X位置
            
            fTbaseX = 0.5f*fLength - 0.05f - isVstep;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);


            // These are the same centred bar positions; here every bar is marked, unlike the
            // alternating top chain of the elevation.
            for (int i = 1; i < isVend; i++)
            {
                fTbaseXd = fTbaseX;
                fTbaseX = 0.5f* (isVend- 1) * 0.001f * sVsproportion - 0.001f * sVsproportion * i;
                MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                    fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
            }

            fTbaseXd = fTbaseX;
           
            fTbaseX = -0.5f*fLength + 0.05f;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
           
            fTbaseXd = fTbaseX;
           
            fTbaseX = -0.5f*fLength;
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
           
            fTbaseXd = fTbaseX;
            
            fTbaseX = -(0.5f*fLength + TEleSteelWall.m_fLeftRightLen);
            MarkInter(pTransEle, pEle, fTbaseX, fTbaseZ, fChildStage, fTbaseXd, fTbaseZd, fChildStaged, fTbaseX,
                fTbaseZ - 6 * step, fChildStage, fTbaseXd, fTbaseZd - 6 * step, fChildStaged);
             // Releases the canvas's reference to the section view once all its marks are in
             // place.
             TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

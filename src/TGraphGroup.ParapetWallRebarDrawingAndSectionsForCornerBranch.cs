/*
 * Builds four Revit views of a precast parapet wall with a corner: an elevation rebar drawing plus
 * sections 1-1, 2-2 and 3-3, each annotated with marked segments and rebar tags. Each method
 * checks that the element is exactly a FamilyInstance and reads its height, length and width
 * through GetPreParapetWallSize. It then derives a section-box frame from the instance transform,
 * sizes the box in wall-local offsets converted by UserToDevice, and creates the view. Next it
 * sets the view description and places MarkInter chains and AddATag tags in instance-local
 * coordinates. Before the annotation calls, each method sets the shared canvas proportion to 20
 * and points CanvasWin.m_pView at the new view, and it sets m_pView back to null at the end of the
 * normal path. Bar diameters and spacings are read from the TEleSteelParapetWall strings through
 * TransDensity and the global Density parameter, with fixed defaults as fallbacks.
 */
using Autodesk.Revit.DB;
using PrivoNia;
using System;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //----绘制有拐角的女儿墙墙身
        public void DrawParapetWallSteelWorkDrawForCornerBranch(Element pEle)
        {
            // Draws the rebar elevation. Three MarkInter chains follow the bar layout: one along
            // the length on the +X side, one across the width below the wall, and one at 100
            // spacing on the -X side. Tags are placed for the horizontal bars and for both
            // vertical bar sets. Positions are in wall-local metres, and fUnit-scaled offsets keep
            // marks clear of the outline.
            FamilyInstance pFamilyInstance;
            float height, length, width;
            length = height = width = 0;
            //项目、图集
            string strDrawItem, strDrawAltas;
            int i;
            double fMarkX, fMarkY, fMarkZ;
            BoundingBoxXYZ pFamilyBoundingBox = new BoundingBoxXYZ();
            View pView = null;

            // The comparison is exact, so a subclass of FamilyInstance also returns here. A null
            // pEle throws on GetType before any check.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            pFamilyInstance = (FamilyInstance)pEle;
            // The three sizes start at 0 and come only from this call. On false, the method stops
            // before any view is created or shared canvas state is touched.
            if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref height, ref length, ref width) == false)
            {
                return;
            }
            // This must be set before fUnit is computed below. At 20, fUnit is 0.02, so an offset
            // of 6*fUnit puts a mark 0.12 from its measured points.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strDrawItem = "非保温式预制女儿墙墙身-有拐角剖面图";
            strDrawAltas = "配筋图";

            pFamilyBoundingBox = new BoundingBoxXYZ();
            Transform pTransform = pFamilyInstance.GetTransform();
            // The view frame maps instance X to BasisX, instance Z to BasisY and negated instance
            // Y to BasisZ. Because X cross Z equals -Y, the frame stays right-handed whenever the
            // instance frame is, and the view looks along the instance Y axis with the wall length
            // running up the view.
            Transform transform = Transform.Identity;
            transform.BasisX = new XYZ(pTransform.BasisX.X, pTransform.BasisX.Y, pTransform.BasisX.Z);
            transform.BasisY = new XYZ(pTransform.BasisZ.X, pTransform.BasisZ.Y, pTransform.BasisZ.Z);
            transform.BasisZ = new XYZ(-pTransform.BasisY.X, -pTransform.BasisY.Y, -pTransform.BasisY.Z);
            {
                // The origin is the local point (0, 0.1, half the length) taken through
                // UserToDevice and then into world space. This centres the box on the wall's
                // mid-length.
                float temp0 = 0.000f;
                float temp1 = 0.100f;
                float temp2 = 0.5f * length;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                UserToDevice(temp0, temp1, ref doubletemp0, ref doubletemp1);
                UserToDevice(temp2, ref doubletemp2);
                XYZ temp = new XYZ(doubletemp0, doubletemp1, doubletemp2);
                if (pTransform != null)
                {
                    temp = pTransform.OfPoint(temp);
                }
                transform.Origin = temp;
                pFamilyBoundingBox.Transform = transform;
            }
            // fUnit is the drawing-scale step used for every mark offset in this method. It
            // depends on proportion, so it must come after that assignment.
            float fUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            {
                // These are box half-extents around the origin. Across, the box reaches half the
                // width plus 10 fUnit. Along the length it reaches half the length plus the 0.140
                // top projection plus 5 fUnit. In depth it is 0.161. With length 1.25 the vertical
                // half-extent is 0.625 + 0.14 + 0.1 = 0.865.
                float temp0 = 0.500f * width + 10.0f * fUnit;
                float temp1 = 0.161f;
                float temp2 = 0.500f * length + 0.140f + 5.0f * fUnit;
                fMarkX = fMarkY = fMarkZ = 0;
                // The second value goes into fMarkZ and the length value into fMarkY, so depth
                // lands on the BasisZ axis and length on BasisY, matching the frame above.
                UserToDevice(temp0, temp1, ref fMarkX, ref fMarkZ);
                UserToDevice(temp2, ref fMarkY);
                pFamilyBoundingBox.Min = new XYZ(-fMarkX, -fMarkY, -fMarkZ);
                pFamilyBoundingBox.Max = new XYZ(fMarkX, fMarkY, fMarkZ);
                // The created view is also stored as the canvas view while the marks and tags
                // below are placed. It is used without a null check.
                pView = TGsGlobal.States.GraphGroup.FormPartElevationView(strDrawItem, strDrawAltas, pFamilyBoundingBox, false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                pView.DisplayStyle = DisplayStyle.Wireframe;
                // The built-in view description parameter receives the same text as strDrawAltas,
                // when the parameter exists.
                Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
                if (pParameter != null)
                {
                    pParameter.Set(strDrawAltas);
                }
            }
            // The defaults are 200 spacing and diameter code 8. They are replaced only when
            // TransDensity succeeds and yields a type-9 cell, after which SizeToStates lets the
            // diameter and interval be read from the global Density. sNumber is passed by ref and
            // reused, so the second call receives whatever the first left in it.
            short sNumber = 2;
            TCell cell;
            TCell tempCell = null;
            cell = null;
            short sVertSteel = 200;
            sbyte cVertSteelDiam = 8;
            float fVertSteelDiam;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref cell, ref tempCell, ref sNumber) && (cell != null) && (cell.GetCellType() == 9))
            {
                cell.SizeToStates();
                cVertSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                sVertSteel = (short)TGsGlobal.WStates.Parameter.Density.interval;
            }
            // The diameter code is turned into a float. Later lines scale it by 0.001, the same
            // way millimetre spacings are scaled into wall units.
            fVertSteelDiam = GetSteelDiam(cVertSteelDiam, 3);
            short sHornSteel = 150;
            sbyte cHornSteelDiam = 8;
            float fHornSteelDiam;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sHornSteel, ref cell, ref tempCell, ref sNumber) && (cell != null) && (cell.GetCellType() == 9))
            {
                cell.SizeToStates();
                cHornSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                sHornSteel = (short)TGsGlobal.WStates.Parameter.Density.interval;
            }
            fHornSteelDiam = GetSteelDiam(cHornSteelDiam, 3);
            //竖拉筋
            float[] fVertPull;
            // The vertical pull bars are laid over the length less 0.070 at the horizontal-bar
            // spacing. The count truncates length/spacing - 0.001 and is at least 1. With length
            // 1.25 and spacing 150, 1.18/0.15 is about 7.87, so the count is 7.
            float fVertLength = length - 0.070f;
            int sVertSteelTemp = (int)(fVertLength / (sHornSteel * 0.001f) - 0.001f);
            if (sVertSteelTemp < 1) sVertSteelTemp = 1;
            // The layout is held as gaps: index 0 and index 1 are the two equal end gaps, and the
            // following entries are full spacings. The end gap is half of what remains after
            // count-1 spacings. For the example, 0.5*(1.18 - 0.9) = 0.14.
            fVertPull = new float[sVertSteelTemp + 1];
            fVertPull[0] = 0.500f * (fVertLength - ((float)sHornSteel * 0.001f) * (sVertSteelTemp - 1));
            // Because the count truncates with a margin, this branch is reached only when the
            // count was raised to 1 and the usable length is at most one spacing. The single gap
            // then becomes the whole usable length, the count drops to 0, no spacing entries are
            // filled, and index 1 stays 0.
            if (fVertPull[0] <= (0.500f * sHornSteel * 0.001f))
            {
                fVertPull[0] = fVertPull[0] * 2.0f;
                sVertSteelTemp--;
                for (i = 1; i < sVertSteelTemp - 1 + 2; i++)
                {
                    fVertPull[i] = sHornSteel * 0.001f;
                }
            }
            else
            {
                // Both end gaps are equal here, so the gaps plus count-1 spacings add up to the
                // usable length. For the example that is 0.14 + 0.14 + 6*0.15 = 1.18.
                fVertPull[1] = fVertPull[0];
                for (i = 2; i < sVertSteelTemp - 1 + 2; i++)
                {
                    fVertPull[i] = sHornSteel * 0.001f;
                }
            }
            // A first gap within 0.02 of 0.135 is moved 0.005 away from it, and the second gap
            // takes the opposite change, so the total is unchanged. For the example, 0.035 + 0.14
            // = 0.175 exceeds 0.170, so the gaps become 0.145 and 0.135.
            if ((sVertSteelTemp > 1) && (Math.Abs(0.135f - fVertPull[0]) < 0.02))
            {
                if ((0.035f + fVertPull[0]) > 0.170f)
                {
                    fVertPull[0] = fVertPull[0] + 0.005f;
                    fVertPull[1] = fVertPull[1] - 0.005f;
                }
                else
                {
                    fVertPull[0] = fVertPull[0] - 0.005f;
                    fVertPull[1] = fVertPull[1] + 0.005f;
                }
            }

            // The first chain runs along the length at x = half width + fUnit and y = 0.100. Each
            // call gets the measured segment and the same segment shifted 6 fUnit further in +X.
            // Each segment starts at the previous fMarkEnd, so the order of the calls below sets
            // the chain.
            float fVertStart = 0.5f * width + fUnit;
            float fHornStart = 0.100f;
            float fMarkStart = fVertStart;
            float fMarkStart2 = fHornStart;
            //标注
            float fMarkLast = 0.000f;
            float fMarkEnd = fMarkLast + 0.050f;
            // The first segment runs from 0 to 0.050, the bottom cover zone.
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            fMarkLast = fMarkEnd;
            // The second segment ends 0.035 plus the first gap from the bottom. The next one adds
            // the second gap.
            fMarkEnd = 0.035f + fVertPull[0];
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            fMarkLast = fMarkEnd;
            fMarkEnd = fMarkLast + fVertPull[1];
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            // Fewer than four full spacings are marked one by one. Four or more collapse into one
            // segment labelled with spacing and count. For the example, 6 spacings give one 0.9
            // segment.
            if ((sVertSteelTemp - 1) > 0)
            {
                if ((sVertSteelTemp - 1) < 4)
                {
                    for (i = 0; i < sVertSteelTemp - 1; i++)
                    {
                        fMarkLast = fMarkEnd;
                        fMarkEnd = fMarkLast + (float)sHornSteel * 0.001f;
                        MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
                    }
                }
                else
                {
                    fMarkLast = fMarkEnd;
                    fMarkEnd = fMarkLast + (0.001f * sHornSteel) * (sVertSteelTemp - 1);
                    // The label joins the spacing in millimetres, an x, and the number of
                    // spacings, for example 150x6.
                    string strText = sHornSteel + "x" + (sVertSteelTemp - 1);
                    MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, strText);
                }
            }
            // The chain then closes at length - 0.035, at the full length, and at length + 0.14,
            // the top of the marked outline.
            fMarkLast = fMarkEnd;
            fMarkEnd = length - 0.035f;
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            fMarkLast = fMarkEnd;
            fMarkEnd = length;
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            fMarkLast = fMarkEnd;
            fMarkEnd = length + 0.14f;
            MarkInter(pTransform, pEle, fMarkStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fMarkStart + 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart + 6.0f * fUnit, fMarkStart2, fMarkEnd, null);

            // The second chain runs across the width at z = -fUnit, below the wall's start, with
            // its shifted copy 6 fUnit lower.
            fHornStart = 0.100f;
            fMarkStart2 = fHornStart;
            fMarkEnd = -fUnit;
            // 横拉筋
            int sHornSteelTemp = (int)((width - 0.29f - 0.5f * fVertSteelDiam * 0.001f - 0.5f * fHornSteelDiam * 0.001f - 0.05f) / (sVertSteel * 0.001f) - 0.001f);
            if (sHornSteelTemp < 1) sHornSteelTemp = 1;
            // The width terms cancel, leaving 0.5*(-0.29 + half diameters). This is the midpoint
            // between the first marked point, set just below, and 0.5*width - 0.315. The bars are
            // centred there whatever the width.
            float fHornStartTemp = 0.5f * (0.500f * width - 0.29f - 0.025f - 0.500f * width + 0.025f + 0.5f * fVertSteelDiam * 0.001f + 0.5f * fHornSteelDiam * 0.001f);
            fVertStart = -0.5f * width;
            // This first inner point sits 0.025 plus half of each diameter in from the -X face,
            // and the chain starts from the -X face itself.
            fMarkStart = -0.5f * width + 0.025f + 0.5f * fVertSteelDiam * 0.001f + 0.5f * fHornSteelDiam * 0.001f;

            //标注
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, null);
            // With fewer than four bars each bar position is marked. Otherwise only the first bar
            // is marked, followed by one labelled span to the last bar.
            if (sHornSteelTemp < 4)
            {
                for (i = 0; i < sHornSteelTemp; i++)
                {
                    fVertStart = fMarkStart;
                    // Bar i sits at the centre minus half of (count-1) spacings, plus i spacings.
                    // For 2 bars at 200 spacing, they lie 0.1 either side of the centre.
                    fMarkStart = fHornStartTemp - 0.5f * (sHornSteelTemp - 1) * sVertSteel * 0.001f + i * sVertSteel * 0.001f;
                    MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, null);
                }
            }
            else
            {
                fVertStart = fMarkStart;
                fMarkStart = fHornStartTemp - 0.5f * (sHornSteelTemp - 1) * sVertSteel * 0.001f;
                MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, null);
                fVertStart = fMarkStart;
                fMarkStart = fHornStartTemp + 0.5f * (sHornSteelTemp - 1) * sVertSteel * 0.001f;
                // The label counts spacings, not bars. For 5 bars at 200 the text is 200x4.
                string strText = sVertSteel + "x" + (sHornSteelTemp - 1);
                MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, strText);
            }
            fVertStart = fMarkStart;
            // After the bars, the chain ends at 0.5*width - 0.315 and then at 0.5*width - 0.290.
            fMarkStart = 0.500f * width - 0.290f - 0.025f;
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, null);
            fVertStart = fMarkStart;
            fMarkStart = 0.500f * width - 0.290f;
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd - 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd - 6.0f * fUnit, null);

            //标注
            fHornStart = 0.100f;
            fMarkStart2 = fHornStart;
            // A single segment from x = half width to x = 0 sits at the top, at length + 0.140,
            // with its copy 6 fUnit higher.
            fMarkEnd = length + 0.140f;
            fVertStart = 0.500f * width;
            fMarkStart = 0.000f;

            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkEnd, fMarkStart, fMarkStart2, fMarkEnd, fVertStart, fHornStart, fMarkEnd + 6.0f * fUnit, fMarkStart, fMarkStart2, fMarkEnd + 6.0f * fUnit, null);
            //标注横筋
            if (TEleSteelParapetWall.m_pHornSteels[0] != null)
            {
                // sHornSteelTemp / 2 is integer division. For 5 bars this gives 2*s - 2*s - 2.5*s,
                // so the tag lands 2.5 spacings left of the bar centre, 4 fUnit above the full
                // length.
                fMarkStart = fHornStartTemp + 0.5f * (sHornSteelTemp - 1) * sVertSteel * 0.001f - sHornSteelTemp / 2 * sVertSteel * 0.001f - 2.5f * sVertSteel * 0.001f;
                fMarkEnd = 0.100f;
                fVertStart = length + 4.0f * fUnit;
                AddATag(pTransform, pView, TEleSteelParapetWall.m_pHornSteels[0], fMarkStart, fMarkEnd, fVertStart, 810);
            }
            if (TEleSteelParapetWall.m_pVertSteels[0] != null)
            {
                //标注竖拉筋
                fMarkStart = -0.5f * width - 4.0f * fUnit;
                fMarkEnd = 0.100f;
                // This places the tag half a spacing above the bottom end of the centred span of
                // count-1 spacings, using the count after any drop in the branch above, at 4 fUnit
                // outside the -X face.
                fVertStart = 0.5f * length - 0.5f * (sVertSteelTemp - 1) * sHornSteel * 0.001f + 0.5f * sHornSteel * 0.001f;
                AddATag(pTransform, pView, TEleSteelParapetWall.m_pVertSteels[0], fMarkStart, fMarkEnd, fVertStart, 810);
            }
            if (TEleSteelParapetWall.m_pVertSteels[1] != null)
            {
                //标注竖筋
                fMarkStart = -4.0f * fUnit;
                fMarkEnd = 0.100f;
                // The tag for the second vertical set sits at x = -4 fUnit, 0.070 above the full
                // length.
                fVertStart = length + 0.070f;
                AddATag(pTransform, pView, TEleSteelParapetWall.m_pVertSteels[1], fMarkStart, fMarkEnd, fVertStart, 810);
            }

            //标注
            short sSpace = 100;
            fVertLength = length - 0.050f - 0.060f;
            // The count is (length - 0.11)/0.1 truncated with the -0.001 margin, and at least 1.
            // For length 1.25 this is 1.14/0.1 = 11.4, giving 11 marks.
            int sSpaceNum = (int)(fVertLength / (sSpace * 0.001f) - 0.001f);
            if (sSpaceNum < 1) sSpaceNum = 1;
            fVertStart = -0.5f * width - fUnit;
            fHornStart = 0.100f;
            fMarkStart = fVertStart;
            fMarkStart2 = fHornStart;
            fMarkLast = 0.000f;
            fMarkEnd = fMarkLast + 0.060f;
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            if (sSpaceNum < 4)
            {
                for (i = 0; i < sSpaceNum; i++)
                {
                    fMarkLast = fMarkEnd;
                    // The marks are centred on 0.5*(length + 0.01), the midpoint of 0.060 and
                    // length - 0.050. For length 1.25 the centre is 0.63, and 11 marks run from
                    // 0.13 to 1.13.
                    fMarkEnd = 0.5f * (length - 0.050f + 0.060f) - 0.5f * (sSpaceNum - 1) * sSpace * 0.001f + i * sSpace * 0.001f;
                    MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
                }
            }
            else
            {
                fMarkLast = fMarkEnd;
                fMarkEnd = 0.5f * (length - 0.050f + 0.060f) - 0.5f * (sSpaceNum - 1) * sSpace * 0.001f;
                MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
                fMarkLast = fMarkEnd;
                fMarkEnd = 0.5f * (length - 0.050f + 0.060f) + 0.5f * (sSpaceNum - 1) * sSpace * 0.001f;
                // For the 11-mark example the collapsed span is labelled 100x10.
                string strText = sSpace + "x" + (sSpaceNum - 1);
                MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, strText);
            }
            // The chain closes at length - 0.050 and then at the full length.
            fMarkLast = fMarkEnd;
            fMarkEnd = length - 0.050f;
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            fMarkLast = fMarkEnd;
            fMarkEnd = length;
            MarkInter(pTransform, pEle, fVertStart, fHornStart, fMarkLast, fMarkStart, fMarkStart2, fMarkEnd, fVertStart - 6.0f * fUnit, fHornStart, fMarkLast, fMarkStart - 6.0f * fUnit, fMarkStart2, fMarkEnd, null);
            // The shared canvas view is cleared only here, after all marks and tags are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        //----绘制有拐角的 1-1剖面图
        public void DrawParapetWall11ViewForCornerBranch(Element pEle)
        {
            // Builds section 1-1, a thin cut near the top of the wall at length - 0.050. Height is
            // marked along instance Y on the +X side, and width and edge offsets are marked along
            // instance X above the wall. Tags are added for the second horizontal set, the first
            // pull bar and the third horizontal set.
            FamilyInstance pFamilyInstance;
            float height, length, width;
            length = height = width = 0;
            //项目、图集
            string strDrawItem, strDrawAltas;
            BoundingBoxXYZ pFamilyBoundingBox;
            View pView = null;

            // This uses the same exact-type check as the other methods, and returns without
            // touching shared state.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            pFamilyInstance = (FamilyInstance)pEle;
            if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref height, ref length, ref width) == false)
            {
                return;
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strDrawItem = "非保温式预制女儿墙墙身-有拐角剖面图";
            strDrawAltas = "1";
            pFamilyBoundingBox = new BoundingBoxXYZ();
            Transform originalTransform = pFamilyInstance.GetTransform();
            Transform transform = Transform.Identity;
            // BasisX and BasisZ are the negated instance X and Z axes, and BasisY is the instance
            // Y axis. (-X) cross Y equals -Z, so the frame stays right-handed while the cut is
            // viewed along instance Z.
            transform.BasisX = new XYZ(-originalTransform.BasisX.X, -originalTransform.BasisX.Y, -originalTransform.BasisX.Z);
            transform.BasisZ = new XYZ(-originalTransform.BasisZ.X, -originalTransform.BasisZ.Y, -originalTransform.BasisZ.Z);
            transform.BasisY = new XYZ(+originalTransform.BasisY.X, originalTransform.BasisY.Y, originalTransform.BasisY.Z);
            // fMarkZ is both the cut position and the z coordinate of every mark and tag in this
            // section, so all of them lie in the cut plane.
            float fMarkZ = length - 0.050f;
            {
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                XYZ temp;
                UserToDevice(fMarkZ, ref doubletemp2);
                temp = new XYZ(doubletemp0, doubletemp1, doubletemp2);
                if (originalTransform != null)
                {
                    temp = originalTransform.OfPoint(temp);
                }
                transform.Origin = temp;
                pFamilyBoundingBox.Transform = transform;
            }

            float fUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fHeight = 0.290f;
            {
                // The half-extents are half the width plus 8 fUnit across, 0.390 plus 6 fUnit in
                // the Y direction, and 0.030 in depth. The box is symmetric about the origin.
                float temp0 = 0.500f * width + 8.00f * fUnit;
                float temp1 = 0.100f + fHeight + 6.0f * fUnit;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                UserToDevice(temp0, temp1, ref doubletemp0, ref doubletemp1);
                UserToDevice(0.030f, ref doubletemp2);
                pFamilyBoundingBox.Min = new XYZ(-doubletemp0, -doubletemp1, -doubletemp2);
                pFamilyBoundingBox.Max = new XYZ(doubletemp0, doubletemp1, doubletemp2);
            }
            // Unlike the elevation, this view comes from FormPartSectView, which takes no extra
            // flag.
            pView = TGsGlobal.States.GraphGroup.FormPartSectView(strDrawItem, strDrawAltas, pFamilyBoundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set("1-1");
            }
            //
            SetSteelShowInView(pEle, pView, false);

            // The full height is marked from -0.5*height to +0.5*height at 5 fUnit outside the +X
            // face, with the copy a further 6 fUnit out.
            float fStartX = 0.500f * width + fUnit + 4.0f * fUnit;
            float fStartY = -0.500f * height;
            float fStartZ = fMarkZ;
            float fEndX = fStartX;
            float fEndY = 0.500f * height;
            float fEndZ = fStartZ;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX + 6.0f * fUnit, fStartY, fStartZ, fEndX + 6.0f * fUnit, fEndY, fEndZ, null);
            // At fUnit outside the +X face, the segments mark Y from -0.060 to -0.035, then to
            // 0.070, then to 0.100. Each segment starts where the previous one ended.
            fStartX = 0.500f * width + fUnit;
            fStartZ = fMarkZ;
            fEndX = fStartX;
            fEndZ = fStartZ;
            fStartY = -0.060f;
            fEndY = -0.035f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX + 6.0f * fUnit, fStartY, fStartZ, fEndX + 6.0f * fUnit, fEndY, fEndZ, null);
            fStartY = fEndY;
            fEndY = 0.070f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX + 6.0f * fUnit, fStartY, fStartZ, fEndX + 6.0f * fUnit, fEndY, fEndZ, null);
            fStartY = fEndY;
            fEndY = 0.100f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX + 6.0f * fUnit, fStartY, fStartZ, fEndX + 6.0f * fUnit, fEndY, fEndZ, null);
            // Just above y = 0.100, the width is marked in two halves from -0.5*width to 0 and
            // from 0 to +0.5*width, with the copies shifted 6 fUnit in +Y.
            fStartY = 0.100f + fUnit;
            fStartZ = fMarkZ;
            fEndY = fStartY;
            fEndZ = fStartZ;
            fStartX = -0.5f * width;
            fEndX = 0.000f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fUnit, fStartZ, fEndX, fEndY + 6.0f * fUnit, fEndZ, null);
            fStartX = 0.000f;
            fEndX = 0.500f * width;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fUnit, fStartZ, fEndX, fEndY + 6.0f * fUnit, fEndZ, null);
            // At the 0.290 level above 0.100, the offsets from the -X face are marked: 0.025, then
            // 0.060, then 0.135.
            fStartY = 0.100f + fHeight + fUnit;
            fStartZ = fMarkZ;
            fEndY = fStartY;
            fEndZ = fStartZ;
            fStartX = -0.5f * width;
            fEndX = -0.5f * width + 0.025f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fUnit, fStartZ, fEndX, fEndY + 6.0f * fUnit, fEndZ, null);
            fStartX = fEndX;
            fEndX = -0.500f * width + 0.060f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fUnit, fStartZ, fEndX, fEndY + 6.0f * fUnit, fEndZ, null);
            fStartX = fEndX;
            fEndX = -0.500f * width + 0.060f + 0.075f;
            MarkInter(originalTransform, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fUnit, fStartZ, fEndX, fEndY + 6.0f * fUnit, fEndZ, null);

            // This is the same spacing and diameter read as in the elevation, but for the
            // horizontal bars only the diameter is taken. Bar positions below therefore depend
            // only on the vertical spacing.
            short nNum = 2;
            TCell pCellLatticDiam;
            TCell pTempCell = null;
            pCellLatticDiam = null;
            short sVertSteel = 200;
            sbyte cVertSteelDiam = 8;
            float fVertSteelDiam;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref pCellLatticDiam, ref pTempCell, ref nNum) && (pCellLatticDiam != null) && (pCellLatticDiam.GetCellType() == 9))
            {
                pCellLatticDiam.SizeToStates();
                cVertSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                sVertSteel = (short)TGsGlobal.WStates.Parameter.Density.interval;
            }
            fVertSteelDiam = GetSteelDiam(cVertSteelDiam, 3);
            sbyte cHornSteelDiam = 8;
            float fHornSteelDiam;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sHornSteel, ref pCellLatticDiam, ref pTempCell, ref nNum) && (pCellLatticDiam != null) && (pCellLatticDiam.GetCellType() == 9))
            {
                pCellLatticDiam.SizeToStates();
                cHornSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            fHornSteelDiam = GetSteelDiam(cHornSteelDiam, 3);
            // 横拉筋
            int sHornSteelTemp = (int)((width - 0.29f - 0.5f * fVertSteelDiam * 0.001f - 0.5f * fHornSteelDiam * 0.001f - 0.05f) / (sVertSteel * 0.001f) - 0.001f);
            if (sHornSteelTemp < 1) sHornSteelTemp = 1;
            float fHornStartTemp = 0.5f * (0.500f * width - 0.29f - 0.025f - 0.500f * width + 0.025f + 0.5f * fVertSteelDiam * 0.001f + 0.5f * fHornSteelDiam * 0.001f);

            // Tags are added only for stored rebar elements, all in the cut plane at fMarkZ.
            if ((TEleSteelParapetWall.m_pHornSteels[1]) != null)
            {
                //标注横拉筋
                fStartX = fHornStartTemp - 0.5f * (sHornSteelTemp - 1) * sVertSteel * 0.001f + 1.5f * sVertSteel * 0.001f;
                fStartY = -0.060f - 4.0f * fUnit;
                fStartZ = fMarkZ;
                AddATag(originalTransform, pView, TEleSteelParapetWall.m_pHornSteels[1], fStartX, fStartY, fStartZ, 810);
            }
            if ((TEleSteelParapetWall.m_pPullSteels[0]) != null)
            {
                //标注拉筋
                fStartX = 0.500f * width - 0.290f - 0.025f;
                fStartY = -0.060f - 4.0f * fUnit;
                fStartZ = fMarkZ;
                AddATag(originalTransform, pView, TEleSteelParapetWall.m_pPullSteels[0], fStartX, fStartY, fStartZ, 810);
            }
            if ((TEleSteelParapetWall.m_pHornSteels[2]) != null)
            {
                //标注横筋
                fStartY = 0.100f + 4.0f * fUnit;
                fStartX = -0.500f * width + 0.060f + 0.075f + 6.0f * fUnit;
                fStartZ = fMarkZ;
                AddATag(originalTransform, pView, TEleSteelParapetWall.m_pHornSteels[2], fStartX, fStartY, fStartZ, 810);
            }
            // Clears the shared canvas view once this section's annotations are done.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //
        //----绘制有拐角的 2-2剖面图
        public void DrawParapetWall22SectForCornerBranch(Element pEle)
        {
            // Builds section 2-2, a cut across instance X at the wall's mid-length. It marks the Y
            // offsets -0.060, -0.035, 0.070 and 0.100 below the bottom, and -0.060, 0.020 and
            // 0.100 above the top. Only the vertical bar spacing is read, and it sets the cut
            // depth.
            FamilyInstance pFamilyInstance;
            float height, length, width;
            length = height = width = 0;
            BoundingBoxXYZ pFamilyBoundingBox;
            View pView = null;
            //项目、图集
            string strDrawItem, strDrawAltas;

            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            pFamilyInstance = (FamilyInstance)pEle;
            if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref height, ref length, ref width) == false)
            {
                return;
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The spacing defaults to 200 and is replaced only on a successful type-9 TransDensity
            // result. The diameter is not used in this section.
            short sVertSteel = 200;
            short nNum = 2;
            TCell pCellLatticDiam;
            TCell pTempCell = null;
            pCellLatticDiam = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, ref pCellLatticDiam, ref pTempCell, ref nNum) && (pCellLatticDiam != null) && (pCellLatticDiam.GetCellType() == 9))
            {
                pCellLatticDiam.SizeToStates();
                sVertSteel = (short)TGsGlobal.WStates.Parameter.Density.interval;
            }
            strDrawItem = "非保温式预制女儿墙墙身-有拐角剖面图";
            strDrawAltas = "2";

            pFamilyBoundingBox = new BoundingBoxXYZ();
            Transform originalTransform = pFamilyInstance.GetTransform();
            Transform transform = Transform.Identity;
            // Instance -Y becomes BasisX, instance Z becomes BasisY, and instance -X becomes
            // BasisZ. (-Y) cross Z equals -X, so the frame is right-handed, and the wall length
            // runs up the view.
            transform.BasisZ = new XYZ(-originalTransform.BasisX.X, -originalTransform.BasisX.Y, -originalTransform.BasisX.Z);
            transform.BasisY = new XYZ(+originalTransform.BasisZ.X, originalTransform.BasisZ.Y, originalTransform.BasisZ.Z);
            transform.BasisX = new XYZ(-originalTransform.BasisY.X, -originalTransform.BasisY.Y, -originalTransform.BasisY.Z);
            {
                // The origin is instance (0, 0, half the length) taken through UserToDevice and
                // then into world space.
                float temp0 = 0.000f;
                float temp1 = 0.000f;
                float temp2 = 0.500f * length;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                UserToDevice(temp0, temp1, ref doubletemp0, ref doubletemp1);
                UserToDevice(temp2, ref doubletemp2);
                XYZ temp = new XYZ(doubletemp0, doubletemp1, doubletemp2);
                if (originalTransform != null)
                {
                    temp = originalTransform.OfPoint(temp);
                }
                transform.Origin = temp;
                pFamilyBoundingBox.Transform = transform;
            }

            float fUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            {
                // The depth half-extent is one vertical spacing plus 0.010, so with 200 spacing
                // the cut is 0.21 deep either side. The width half-extent is half the height plus
                // 10 fUnit, and the height half-extent is half the length plus 0.140 plus 8 fUnit.
                float temp0 = sVertSteel * 0.001f + 0.010f;
                float temp1 = 0.500f * height + 10.0f * fUnit;
                float temp2 = 0.500f * length + 0.140f + 8.00f * fUnit;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                // The out-parameters are swapped on purpose: the first value goes to depth
                // (BasisZ) and the second to the X half-extent. This matches BasisX lying along
                // instance Y.
                UserToDevice(temp0, temp1, ref doubletemp2, ref doubletemp0);
                UserToDevice(temp2, ref doubletemp1);
                pFamilyBoundingBox.Min = new XYZ(-doubletemp0, -doubletemp1, -doubletemp2);
                pFamilyBoundingBox.Max = new XYZ(doubletemp0, doubletemp1, doubletemp2);
            }
            // The view comes from FormPartSectView and is shared through m_pView while the marks
            // below are placed.
            pView = TGsGlobal.States.GraphGroup.FormPartSectView(strDrawItem, strDrawAltas, pFamilyBoundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set("2-2");
            }
            // temp3 and temp4 alternate as the segment ends, and each call swaps which one is the
            // start. This way each segment begins where the previous one ended.
            float temp3;
            float temp4;
            temp3 = -0.060f;
            temp4 = -0.035f;

            {
                // Below the wall, at z = -fUnit, the segment from -0.060 to -0.035 is marked, with
                // its copy 6 fUnit lower.
                float temp5 = 0.000f;
                float temp7 = -fUnit;
                float temp8 = temp5;
                float temp10 = temp7;
                MarkInter(originalTransform, pEle, temp5, temp3, temp7, temp8, temp4, temp10, temp5, temp3, temp7 - 6.0f * fUnit, temp8, temp4, temp10 - 6.0f * fUnit, null);
            }
            temp3 = 0.070f;

            {
                float temp5 = 0.000f;
                float temp7 = -fUnit;
                float temp8 = temp5;
                float temp10 = temp7;
                MarkInter(originalTransform, pEle, temp5, temp4, temp7, temp8, temp3, temp10, temp5, temp4, temp7 - 6.0f * fUnit, temp8, temp3, temp10 - 6.0f * fUnit, null);
            }
            temp4 = 0.100f;

            {
                float temp5 = 0.000f;
                float temp7 = -fUnit;
                float temp8 = temp5;
                float temp10 = temp7;
                MarkInter(originalTransform, pEle, temp5, temp3, temp7, temp8, temp4, temp10, temp5, temp3, temp7 - 6.0f * fUnit, temp8, temp4, temp10 - 6.0f * fUnit, null);
            }
            // Above the top, at length + 0.140, the segments from -0.060 to 0.020 and from 0.020
            // to 0.100 are marked, with copies 6 fUnit higher.
            temp3 = -0.060f;
            temp4 = 0.020f;

            {
                float temp5 = 0.000f;
                float temp7 = length + 0.140f;
                float temp8 = temp5;
                float temp10 = temp7;
                MarkInter(originalTransform, pEle, temp5, temp3, temp7, temp8, temp4, temp10, temp5, temp3, temp7 + 6.0f * fUnit, temp8, temp4, temp10 + 6.0f * fUnit, null);
            }
            temp3 = 0.100f;

            {
                float temp5 = 0.000f;
                float temp7 = length + 0.140f;
                float temp8 = temp5;
                float temp10 = temp7;
                MarkInter(originalTransform, pEle, temp5, temp4, temp7, temp8, temp3, temp10, temp5, temp4, temp7 + 6.0f * fUnit, temp8, temp3, temp10 + 6.0f * fUnit, null);
            }
            // Clears the shared canvas view after the 2-2 marks.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //
        //----绘制有拐角的女儿墙 3-3剖面图
        public void DrawParapetWall33SectForCornerBranch(Element pEle)
        {
            // Builds section 3-3. It uses the same frame as 2-2 but a thin cut at x = 0.5*width -
            // 0.170. Two segments are marked below the wall: Y from -0.060 to -0.035 and from
            // -0.035 to 0.
            FamilyInstance pFamilyInstance;
            float height, length, width;
            length = height = width = 0;
            //项目、图集
            string strDrawItem, strDrawAltas;

            BoundingBoxXYZ pFamilyBoundingBox;
            View pView = null;
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            pFamilyInstance = (FamilyInstance)pEle;
            if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamilyInstance, ref height, ref length, ref width) == false)
            {
                return;
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strDrawItem = "非保温式预制女儿墙墙身-有拐角剖面图";
            strDrawAltas = "3";
            pFamilyBoundingBox = new BoundingBoxXYZ();
            Transform originalTransform = pFamilyInstance.GetTransform();
            Transform transform = Transform.Identity;
            // The axis mapping repeats the 2-2 frame, a right-handed frame with the length running
            // up the view.
            transform.BasisZ = new XYZ(-originalTransform.BasisX.X, -originalTransform.BasisX.Y, -originalTransform.BasisX.Z);
            transform.BasisY = new XYZ(+originalTransform.BasisZ.X, originalTransform.BasisZ.Y, originalTransform.BasisZ.Z);
            transform.BasisX = new XYZ(-originalTransform.BasisY.X, -originalTransform.BasisY.Y, -originalTransform.BasisY.Z);
            // The cut sits 0.025 + 0.145 inside the +X face. The same fMarkX places the origin and
            // both marks, so the marks lie in the cut.
            float fMarkX = 0.500f * width - 0.025f - 0.145f;
            {
                // The origin is moved to y = -0.030, so the box's 0.080 Y half-extent spans
                // instance Y from -0.110 to 0.050, covering the marked -0.060 to 0 range.
                float temp1 = -0.030f;
                float temp2 = 0.500f * length;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                UserToDevice(fMarkX, temp1, ref doubletemp0, ref doubletemp1);
                UserToDevice(temp2, ref doubletemp2);
                XYZ temp = new XYZ(doubletemp0, doubletemp1, doubletemp2);
                if (originalTransform != null)
                {
                    temp = originalTransform.OfPoint(temp);
                }
                transform.Origin = temp;
                pFamilyBoundingBox.Transform = transform;
            }

            float fUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            {
                // The depth half-extent is only 0.010 here. As in 2-2, the first value goes to
                // depth and the second to the X half-extent.
                float temp0 = 0.010f;
                float temp1 = 0.080f;
                float temp2 = 0.500f * length + 0.140f + 8.00f * fUnit;
                double doubletemp0 = 0, doubletemp1 = 0, doubletemp2 = 0;
                UserToDevice(temp0, temp1, ref doubletemp2, ref doubletemp0);
                UserToDevice(temp2, ref doubletemp1);
                pFamilyBoundingBox.Min = new XYZ(-doubletemp0, -doubletemp1, -doubletemp2);
                pFamilyBoundingBox.Max = new XYZ(doubletemp0, doubletemp1, doubletemp2);
            }
            pView = TGsGlobal.States.GraphGroup.FormPartSectView(strDrawItem, strDrawAltas, pFamilyBoundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set("3-3");
            }

            //标注
            {
                // Both segments lie at z = -fUnit below the wall start, with copies 6 fUnit lower,
                // and the second starts where the first ends.
                float temp0 = -0.060f;
                float temp1 = -fUnit;
                float temp2 = -0.035f;
                MarkInter(originalTransform, pEle, fMarkX, temp0, temp1, fMarkX, temp2, temp1, fMarkX, temp0, temp1 - 6.0f * fUnit, fMarkX, temp2, temp1 - 6.0f * fUnit, null);
                temp0 = temp2;
                temp2 = 0.000f;
                MarkInter(originalTransform, pEle, fMarkX, temp0, temp1, fMarkX, temp2, temp1, fMarkX, temp0, temp1 - 6.0f * fUnit, fMarkX, temp2, temp1 - 6.0f * fUnit, null);
            }
            // Clears the shared canvas view after the 3-3 marks.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //

    }
}

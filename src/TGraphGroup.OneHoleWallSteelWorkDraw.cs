/*
 * Builds a reinforcement elevation view for one family instance with a single opening, then fills
 * it with dimension chains and rebar tags. DrawWallSteelWorkDrawForOneHole reads the wall,
 * outer-stub and opening sizes from TGsGlobal.States.GraphGroup. It sizes a section box in the
 * instance's own frame and asks FormPartElevationView for the view. While it draws, it stores that
 * view in CanvasWin.m_pView and clears the field at the end. All points are worked in a local
 * frame: X runs across the wall centred on 0, Y is fixed at the mid-thickness plane, and Z rises
 * from the wall base. Each MarkInter and AddATag call is given the instance transform.
 */
#define CODE_CHECK
#undef DYNAMIC
#define PLANE_COORD

using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using PrivoNiaTools;
using PrivoNia;

namespace PrivoNia
{
    /// <summary>
    ///  图形集合，大量的绘图函数封装在这里 图纸元素和图形为最大的类，该类的父类为TGraph
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Takes any Revit element and returns without drawing unless it is a family instance whose
        /// wall sizes can be read. Both early exits happen before a view is created or
        /// CanvasWin.m_pView is touched. Otherwise it creates one new view and draws, in order: two
        /// vertical dimension chains, a bottom chain with its tags, and a top chain with its tags.
        /// </summary>
        public void DrawWallSteelWorkDrawForOneHole(Element pEle)
        {
            // An exact runtime-type comparison, not an "is" test, so an object of a type derived
            // from FamilyInstance also returns here without drawing.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pFam = (FamilyInstance)pEle;

            // GetPreWallSize fills hc, wp and hp. From their use below, wp is the width along X
            // centred on 0, hp is the height along Z measured from 0, and hc is the thickness
            // along Y.
            float hc = 0;
            float wp = 0;
            float hp = hc;
            // A false result aborts before any view exists, so no cleanup is needed on this path.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFam, ref hc, ref wp, ref hp))
                return;

            // Only pleftsecond, prightfirst, pupsecond and pdownfirst are read afterwards, and
            // only to widen the view box. Any value the call leaves at 0 simply drops out of that
            // maximum.
            float pleftfirst = 0;
            float pleftsecond = 0;
            float prightfirst = 0;
            float prightsecond = 0;
            float pupfirst = prightfirst;
            float pupsecond = pupfirst;
            float pdownfirst = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFam,
                ref pleftfirst,
                ref pleftsecond,
                ref prightfirst,
                ref prightsecond,
                ref pupfirst,
                ref pupsecond,
                ref pdownfirst);
            float psty = 0;
            float ppos = 0;
            float pshape = 0;
            float pstand = 0;
            // From their use below, the opening spans X from -0.5*wp+pshape to -0.5*wp+pshape+ppos
            // and Z from psty to psty+pstand. So pshape is the pier to the left of the opening,
            // ppos its width, psty the sill height and pstand the opening height.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref pshape, ref psty, ref ppos, ref pstand);
            string strgrouptitle = "";

            // The proportion must be set before fPaperPropotionTimeDevConst is derived from it:
            // 0.001*20 gives 0.02. Every label offset below is a multiple of that constant, e.g.
            // 6*0.02 = 0.12 user units between a measured line and its dimension line.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strgrouptitle = "配筋图";

            // The box frame flips the instance X axis and swaps Y and Z. The box's local Y
            // therefore follows the instance Z (height) and its local Z follows the instance Y
            // (thickness), which is why the height extent is placed in the Y components of Min and
            // Max.
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform trans = pFam.GetTransform();
            Autodesk.Revit.DB.Transform newtrans = Autodesk.Revit.DB.Transform.Identity;
            newtrans.BasisX = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            newtrans.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            newtrans.BasisZ = new XYZ(trans.BasisY.X, trans.BasisY.Y, trans.BasisY.Z);
            float fcenterX = 0;
            // The box centre sits on the mid-thickness plane, halfway up the wall plus the
            // m_fUpLen extension above it. For example, hp 2.8 and m_fUpLen 0.2 put the centre at
            // Z 1.5.
            float fcenterY = -0.5f * hc;
            float fcenterZ = 0.5f * (hp + TEleSteelWall.m_fUpLen);

            double dcenterX = 0;
            double dcenterY = 0;
            double dcenterZ = 0;
            // The centre is converted with UserToDevice first and only then mapped through the
            // instance transform. The box origin therefore lands in model coordinates at the
            // wall's own position.
            UserToDevice(fcenterX, fcenterY, ref dcenterX, ref dcenterY);
            UserToDevice(fcenterZ, ref dcenterZ);
            XYZ xyzOrigin = new XYZ(dcenterX, dcenterY, dcenterZ);
            if (trans != null)
            {
                xyzOrigin = trans.OfPoint(xyzOrigin);
            }

            newtrans.Origin = xyzOrigin;

            bb.Transform = newtrans;
            float heightplus = TEleSteelWall.m_fUpLen;
            float fPaperPropotionTimeDevConst = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // f becomes the largest of m_fLeftRightLen and the four outer lengths, so the
            // half-width covers whichever stub reaches furthest. For example, wp 2.4 and f 0.4
            // give 1.2+0.4+8*0.02 = 1.76 before conversion.
            float f = TEleSteelWall.m_fLeftRightLen;
            if (f < pleftsecond)
                f = pleftsecond;
            if (f < prightfirst)
                f = prightfirst;
            if (f < pupsecond)
                f = pupsecond;
            if (f < pdownfirst)
                f = pdownfirst;

            // The second value goes into dcenterZ because the box's local Z is the wall thickness
            // (hc-0.005). The half-height in dcenterY adds 5*0.02 of margin. Min and Max are
            // mirror images, so the box stays centred on the origin set above.
            UserToDevice(0.5f * wp + f + 8 * fPaperPropotionTimeDevConst, hc - 0.005f, ref dcenterX, ref dcenterZ);
            UserToDevice(0.5f * (hp + heightplus) + 5 * fPaperPropotionTimeDevConst, ref dcenterY);
            bb.Min = new XYZ(-dcenterX, -dcenterY, -dcenterZ);
            bb.Max = new XYZ(dcenterX, dcenterY, dcenterZ);
            // The new view is kept in CanvasWin.m_pView until the very end of the method. It is
            // also passed directly to every AddATag call.
            Autodesk.Revit.DB.View noergview = TGsGlobal.States.GraphGroup.FormPartElevationView("预制墙剖面图", strgrouptitle, bb, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = noergview;
            noergview.DisplayStyle = DisplayStyle.Wireframe;
            // The description parameter is set only if the view exposes it; a null lookup just
            // skips the text.
            Parameter par = noergview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (par != null)
            {
                par.Set("配筋图");
            }

            // nvert, pInterval and pDiameter are ref outputs shared by all three TransDensity
            // calls. pInterval is reused, and its cell type is checked again after each call.
            short nvert = 2;
            TCell pInterval = null;
            TCell pDiameter = null;
            pInterval = null;

            ////处理竖向配筋间距
            short diaCol = 200;
            // TransDensity parses the density text. When it yields an interval cell, SizeToStates
            // writes that interval into WStates.Parameter.Density.interval, and diaCol is read
            // from there. Otherwise diaCol stays at the default 200.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pInterval, ref pDiameter, ref nvert))
            {
                if (pInterval != null && pInterval.GetCellType() == (short)TDensityCell.CellType.CellT_Density_Interval)
                {
                    pInterval.SizeToStates();
                    diaCol = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // The second density string sets diaVert, default 300. It is the spacing of the pier
            // dimensions along X on both the bottom and the top chains.
            short diaVert = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pInterval, ref pDiameter, ref nvert))
            {
                if (pInterval != null && pInterval.GetCellType() == (short)TDensityCell.CellType.CellT_Density_Interval)
                {
                    pInterval.SizeToStates();
                    diaVert = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }


            int ncount;

            // userlength is hp less the 0.655 that the right-hand vertical chain spends on fixed
            // pieces (0.08, 0.12, four 0.1 steps and the final 0.055).
            float userlength = hp - 0.055f - 0.08f - 0.12f - 0.4f;
            // Subtracting 0.001 before truncating makes an exact multiple count one spacing fewer.
            // For example, userlength 2.0 at spacing 0.2 gives 9, not 10, so the leftover becomes
            // exactly one spacing. ncount is never below 1.
            ncount = (int)(userlength / (diaCol * 0.001f) - 0.001f);
            if (ncount < 1)
                ncount = 1;
            // Half of what the ncount-1 spacings leave over. For example, hp 2.8 gives userlength
            // 2.145; at diaCol 200, ncount is 10 and each half is (2.145-1.8)/2 = 0.1725.
            float fsinglesupjoinused = 0.5f * (userlength - diaCol * 0.001f * (ncount - 1));
            // The first vertical chain stands just outside the stub on the negative X side. Each
            // MarkInter call gets the measured points, then the same points shifted 6*0.02 further
            // out, then an optional label (null means no label text is passed).
            float fbeginX = -(0.5f * wp + TEleSteelWall.m_fLeftRightLen + fPaperPropotionTimeDevConst);
            float fbeginY = fcenterY;
            float fbeginZ = 0;
            float fendX = fbeginX;
            float fendY = fbeginY;
            float fendZ = psty;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX - 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                fendX - 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

            // The three segments run from base to sill (psty), across the opening height (pstand),
            // and from its top to hp, so the chain totals hp.
            fbeginZ = fendZ;
            fendZ = psty + pstand;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX - 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                fendX - 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

            fbeginZ = fendZ;
            fendZ = hp;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX - 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                fendX - 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);
            //////////////////////////////////////////////////////左
            fbeginX = 0.5f * wp + TEleSteelWall.m_fLeftRightLen + fPaperPropotionTimeDevConst;
            fbeginY = fcenterY;
            fbeginZ = 0;
            fendX = fbeginX;
            fendY = fbeginY;
            // The second vertical chain mirrors the first on the positive X side. It starts with
            // fixed 0.08 and 0.12 pieces, and its shift runs toward +X.
            fendZ = 0.08f;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

            fbeginZ = fendZ;
            fendZ = fbeginZ + 0.12f;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

            fbeginZ = fendZ;
            // Every branch below covers 0.4 + userlength. Together with 0.08, 0.12 and the final
            // 0.055 the chain always ends at hp, only its grouping and labels differ.
            string strUser;
            // This case applies when each leftover half equals one spacing within 0.001, as after
            // an exact multiple. The two halves are then folded into the labelled run, hence the
            // +2 on ncount-1.
            if (Math.Abs(fsinglesupjoinused - 0.001f * diaCol) < 0.001)
            {
                // At a spacing of 0.1 the four 0.1 steps are also whole spacings and are folded in
                // as well. For example, ncount 20 gives one segment labelled "100x25" spanning
                // 2.5.
                if (Math.Abs(0.1f - 0.001f * diaCol) < 0.001)
                {
                    strUser = diaCol.ToString() + "x" + (ncount - 1 + 2 + 2 + 2).ToString();
                    fendZ = fbeginZ + 0.001f * diaCol * (ncount - 1 + 2 + 2 + 2);
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, strUser);
                }
                else
                {
                    // For other spacings the four 0.1 steps stay as separate unlabelled segments
                    // before the labelled run.
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);


                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);


                    fbeginZ = fendZ;
                    // The run takes ncount+1 spacings: ncount-1 regular ones plus the two leftover
                    // halves that equal a spacing.
                    fendZ = fbeginZ + 0.001f * diaCol * (ncount - 1 + 2);
                    strUser = diaCol.ToString() + "x" + (ncount - 1 + 2).ToString();
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, strUser);
                }
            }
            else
            {
                // Here the leftovers differ from a spacing, but at 0.1 spacing the four 0.1 steps
                // still merge into the run, giving ncount+3 spacings, followed by the two leftover
                // pieces.
                if (Math.Abs(0.1f - 0.001f * diaCol) < 0.001)
                {
                    fendZ = fbeginZ + 0.001f * diaCol * (ncount - 1 + 2 + 2);
                    strUser = diaCol.ToString() + "x" + (ncount - 1 + 2 + 2).ToString();
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, strUser);
                }
                else
                {
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);


                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

                    fbeginZ = fendZ;
                    fendZ = fbeginZ + 0.1f;
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);


                    fbeginZ = fendZ;
                    // Only the regular ncount-1 spacings are labelled here. The leftover halves
                    // follow as two separate segments, e.g. 200x9 then 0.1725 and 0.1725 for hp
                    // 2.8.
                    fendZ = fbeginZ + 0.001f * diaCol * (ncount - 1);
                    strUser = diaCol.ToString() + "x" + (ncount - 1).ToString();
                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, strUser);
                }

                fbeginZ = fendZ;
                // Both leftover halves are drawn one after another, so the bars stay centred
                // between the fixed pieces.
                fendZ = fbeginZ + fsinglesupjoinused;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);


                fbeginZ = fendZ;
                fendZ = fbeginZ + fsinglesupjoinused;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                        fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);
            }

            fbeginZ = fendZ;
            // The closing 0.055 piece brings the chain to hp.
            fendZ = fbeginZ + 0.035f + 0.02f;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX + 6 * fPaperPropotionTimeDevConst, fbeginY, fbeginZ,
                    fendX + 6 * fPaperPropotionTimeDevConst, fendY, fendZ, null);

            ///////////////////////////////////////////////////////////  二个小标注
            fbeginX = -0.5f * wp - TEleSteelWall.m_fLeftRightLen;
            // The bottom chain starts with the two outer stubs. Its Z of -3*0.02 (-0.06) is not
            // changed again until the top chain, so every bottom dimension and its downward 6*0.02
            // shift share that level.
            fendX = -0.5f * wp;
            fbeginY = fcenterY;
            fbeginZ = -3 * fPaperPropotionTimeDevConst;
            fendY = fbeginY;
            fendZ = fbeginZ;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

            fbeginX = 0.5f * wp;
            // This is the mirror stub on the positive X side, from the wall face out by
            // m_fLeftRightLen.
            fendX = 0.5f * wp + TEleSteelWall.m_fLeftRightLen;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

            int nVert;
            // These scratch values are reused by every following section. fbegin and fend, set for
            // the zone under the opening, are read again by the stirrup check of the top chain.
            float fbegin, fend, fbeginSteel, fendSteel, fprever;
            ////////////////////左边的侧面筋
            if (pshape >= 0.44f)
            {
                // The left pier is dimensioned only when pshape is at least 0.44. The chain starts
                // with a 0.03 piece at the outer face.
                fbeginX = -0.5f * wp;
                fendX = -0.5f * wp + 0.03f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                // nVert counts whole spacings that fit between the 0.03 face piece and the 0.35
                // kept beside the opening. The +0.001 keeps exact multiples from rounding down.
                // For example, pshape 1.0 at spacing 0.3 gives nVert 2.
                nVert = (int)((pshape - 0.03f - 0.05f - 0.3f) / (0.001f * diaVert) + 0.001f);
                float fprelen = -0.5f * wp + pshape - 0.05f - 0.3f;
                fendX = fprelen;
                // The loop walks from fprelen (0.35 short of the opening edge) toward the outer
                // face, one spacing per segment, each segment starting where the previous one
                // ended.
                for (int i = 0; i < nVert; i++)
                {
                    // When less than 0.07 would remain, the segment is stretched to stop at
                    // -0.5*wp+0.07 instead. For pshape 1.0 at 0.3 the segments are 0.30 and then
                    // 0.28, ending at 0.07.
                    if (pshape - 0.03f - 0.05f - 0.3f - 0.001f * diaVert * (i + 1) < 0.07f)
                    {
                        fbeginX = fprelen - (pshape - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        fbeginX = fprelen - 0.001f * diaVert * (i + 1);
                    }

                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                        fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                    fendX = fbeginX;
                }

                // The closing segment joins the 0.03 face piece to wherever the loop stopped. If
                // nVert is 0 it spans straight to fprelen.
                fbeginX = -0.5f * wp + 0.03f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                // Two fixed 0.15 segments fill the 0.3 between fprelen and a point 0.05 short of
                // the opening edge, completing the pier chain.
                fendX = -0.5f * wp + pshape - 0.05f;
                fbeginX = fendX - 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                fendX = fbeginX;
                fbeginX = fendX - 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);
                ///////////////////////保护层和四角筋
                ////////////////////保护层
                if (TEleSteelWall.m_pAColSteels[0] != null)
                {
                    // The tag sits 4*0.02 outside the left face, at a height derived from ncount
                    // using integer arithmetic.
                    float ptextX = -0.5f * wp - 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    // For example, ncount 10 and diaCol 200 give nVert 8 and a tag height of
                    // 0.6+1.6-0.075 = 2.125.
                    nVert = ncount * 4 / 5;
                    // Below 130 the count is rounded down to an even number, e.g. 9 becomes 8.
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColSteels[0], ptextX, ptextY, ptextZ, 810);
                }

                ////////////////////////侧面筋的标注
                if (TEleSteelWall.m_pAColSteels[1] != null)
                {

                    float ptextX = -0.5f * wp - 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    // This tag sits one spacing lower than the previous one, or two lower when the
                    // count was rounded to even. For ncount 10 at 200 that is 0.6+1.4-0.075 =
                    // 1.925.
                    nVert = ncount * 4 / 5;
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2 - 2;
                    else
                        nVert -= 1;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColSteels[1], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pVertSteels[2] != null)
                {
                    float ptextX = -0.5f * wp - 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    nVert = ncount * 4 / 5;
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2 - 2;
                    else
                        nVert -= 1;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    AddATag(trans, noergview, TEleSteelWall.m_pVertSteels[2], ptextX, ptextY, ptextZ, 810);
                }
                /////////////////四角筋
                if (TEleSteelWall.m_pAColDensitySteels[3] != null)
                {
                    // Both corner tags sit below the bottom chain, at the centre of the inner 0.15
                    // segment, which is 0.275 short of the opening edge.
                    float ptextX = -0.5f * wp + pshape - 0.05f - 0.15f - 0.075f;
                    float ptextY = fcenterY;
                    float ptextZ = -4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColDensitySteels[3], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pHornSteels[2] != null)
                {
                    float ptextX = -0.5f * wp + pshape - 0.05f - 0.15f - 0.075f;
                    float ptextY = fcenterY;
                    float ptextZ = -4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pHornSteels[2], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pPullSteels[0] != null)
                {
                    // The pull-bar tag is offset up and toward +X by 4*0.02 from the stored left
                    // pull coordinates.
                    float ptextX = TEleSteelWall.m_fLeftPullX + 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    float ptextZ = TEleSteelWall.m_fLeftPullZ + 4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pPullSteels[0], ptextX, ptextY, ptextZ, 810);
                }
            }
            //////////////注意窗户下方侧面筋的纳入与不纳入
            fbeginSteel = 0;
            // fbeginSteel and fendSteel span the zone under the opening, from the base up to psty.
            // Together with fbegin and fend they decide whether that zone is dimensioned.
            fendSteel = psty;
            // The zone starts 0.05 left of the opening edge unless the pier is 0.05 or narrower,
            // in which case it starts at the edge itself.
            if (pshape > 0.05f)
                fbegin = -0.5f * wp + pshape - 0.05f;
            else
                fbegin = -0.5f * wp + pshape;

            // The zone ends 0.05 right of the opening unless the right pier is 0.05 or narrower,
            // in which case it ends at the wall face.
            if ((wp - pshape - ppos) > 0.05f)
                fend = -0.5f * wp + pshape + ppos + 0.05f;
            else
                fend = 0.5f * wp;
            // If the zone is under 0.01 wide or the sill is under 0.01 high, only the two short
            // pieces flanking the opening edges are dimensioned.
            if ((fend - fbegin) < 0.01f || (fendSteel - fbeginSteel) < 0.01f)
            {
                fbeginX = fbegin;
                fendX = -0.5f * wp + pshape;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = -0.5f * wp + pshape + ppos;
                fendX = fend;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);
            }
            else
            {
                // The spacing is forced to 200 for this zone only. diaVert is restored afterwards
                // because both right-pier loops and the top chain still use it.
                short nvert_used = diaVert;
                diaVert = 200;
                fprever = fend - fbegin;
                // Same rounding as ncount. For example, a span of 1.3 gives 1.3/0.2 = 6.5, so
                // ncount2 is 6 and each end piece is (1.3-1.0)/2 = 0.15.
                int ncount2 = (int)(fprever / (0.001f * diaVert) - 0.001f);
                if (ncount2 < 1)
                    ncount2 = 1;
                float fsingle = (fprever - (ncount2 - 1) * 0.001f * diaVert) / 2;
                fbeginX = fbegin;
                fendX = fbeginX + fsingle;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = fendX;
                // With ncount2 equal to 1, no middle run is drawn and the span splits into two
                // equal halves. With 2, the single spacing is left unlabelled. Above 2 it is
                // labelled, e.g. "200x5".
                if (ncount2 >= 2)
                {
                    fendX = fbeginX + (ncount2 - 1) * 0.001f * diaVert;
                    if (ncount2 == 2)
                    {
                        MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                            fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);
                    }
                    else
                    {
                        strUser = diaVert.ToString() + "x" + (ncount2 - 1).ToString();
                        MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                            fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, strUser);
                    }
                }
                fbeginX = fendX;
                fendX = fend;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                /////////////绘制窗户侧面加强筋的文字标注
                if (TEleSteelWall.m_pDownWindowSteels[0] != null)
                {
                    // The first bar is at centre - 0.5*(ncount2-1) spacings, and ncount2/2
                    // (integer) steps reach a middle bar. The two tags go half a spacing on either
                    // side of it, at psty+4*0.02.
                    float ptextX = 0.5f * (fbegin + fend) - 0.5f * (ncount2 - 1) * 0.001f * diaVert + ncount2 / 2 * 0.001f * diaVert - 0.001f * diaVert * 0.5f;
                    float ptextY = fcenterY;
                    float ptextZ = psty + 4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pDownWindowSteels[0], ptextX, ptextY, ptextZ, 810);
                }
                if (TEleSteelWall.m_pDownWindowSteels[1] != null)
                {
                    float ptextX = 0.5f * (fbegin + fend) - 0.5f * (ncount2 - 1) * 0.001f * diaVert + ncount2 / 2 * 0.001f * diaVert + 0.001f * diaVert * 0.5f;
                    float ptextY = fcenterY;
                    float ptextZ = psty + 4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pDownWindowSteels[1], ptextX, ptextY, ptextZ, 810);
                }

                // Restores the spacing parsed from m_sVertSteel.
                diaVert = nvert_used;
            }

            // The right pier is the width left beside the opening, wp-pshape-ppos, and gets the
            // same 0.44 threshold as the left pier.
            fprever = wp - pshape - ppos;
            if (fprever >= 0.44f)
            {
                fbeginX = 0.5f * wp - 0.03f;
                fendX = 0.5f * wp;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                // This mirrors the left loop, walking from 0.35 past the opening edge toward +X.
                // The clamp stops at 0.5*wp-0.07, and the closing piece then reaches the 0.03 face
                // piece.
                nVert = (int)((fprever - 0.03f - 0.05f - 0.3f) / (0.001f * diaVert) + 0.001f);
                float fprelen = -0.5f * wp + pshape + ppos + 0.05f + 0.3f;
                fbeginX = fprelen;
                for (int i = 0; i < nVert; i++)
                {
                    if (fprever - 0.03f - 0.05f - 0.3f - 0.001f * diaVert * (i + 1) < 0.07f)
                    {
                        fendX = fprelen + (fprever - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        fendX = fprelen + 0.001f * diaVert * (i + 1);
                    }

                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                        fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                    fbeginX = fendX;
                }

                fendX = 0.5f * wp - 0.03f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                // These are the two fixed 0.15 segments starting 0.05 right of the opening edge.
                fbeginX = -0.5f * wp + pshape + ppos + 0.05f;
                fendX = fbeginX + 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = fendX;
                fendX = fbeginX + 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ - 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ - 6 * fPaperPropotionTimeDevConst, null);
                ///////////////////////保护层和四角筋
                ////////////////////保护层
                if (TEleSteelWall.m_pAColSteels[10] != null)
                {

                    // The tag sits 4*0.02 outside the right face, at the same height rule as the
                    // first left tag.
                    float ptextX = 0.5f * wp + 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    nVert = ncount * 4 / 5;
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColSteels[10], ptextX, ptextY, ptextZ, 810);
                }

                ////////////////////////侧面筋的标注
                if (TEleSteelWall.m_pAColSteels[11] != null)
                {

                    float ptextX = 0.5f * wp + 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    nVert = ncount * 4 / 5;
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2 - 2;
                    else
                        nVert -= 1;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    // The height actually passed is 0.6 plus ncount*2/3-1 spacings. For example,
                    // ncount 10 at 200 gives 0.6+5*0.2 = 1.6.
                    ptextZ = 0.6f + (ncount * 2 / 3 - 1) * diaCol * 0.001f;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColSteels[11], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pVertSteels[12] != null)
                {
                    float ptextX = 0.5f * wp + 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    nVert = ncount * 4 / 5;
                    if (diaCol < 130)
                        nVert = nVert / 2 * 2 - 2;
                    else
                        nVert -= 1;
                    float ptextZ = 0.6f + nVert * diaCol * 0.001f - 0.075f;
                    ptextZ = 0.6f + (ncount * 2 / 3 - 1) * diaCol * 0.001f;
                    AddATag(trans, noergview, TEleSteelWall.m_pVertSteels[12], ptextX, ptextY, ptextZ, 810);
                }
                /////////////////四角筋
                if (TEleSteelWall.m_pAColDensitySteels[13] != null)
                {
                    // These corner tags sit below the chain, centred on the outer 0.15 segment,
                    // 0.275 right of the opening edge.
                    float ptextX = -0.5f * wp + pshape + ppos + 0.05f + 0.15f + 0.075f;
                    float ptextY = fcenterY;
                    float ptextZ = -4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pAColDensitySteels[13], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pHornSteels[12] != null)
                {
                    float ptextX = -0.5f * wp + pshape + ppos + 0.05f + 0.15f + 0.075f;
                    float ptextY = fcenterY;
                    float ptextZ = -4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pHornSteels[12], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pPullSteels[10] != null)
                {
                    // The right pull-bar tag is shifted toward -X, the mirror of the left one.
                    float ptextX = TEleSteelWall.m_fRightPullX - 4 * fPaperPropotionTimeDevConst;
                    float ptextY = fcenterY;
                    float ptextZ = TEleSteelWall.m_fRightPullZ + 4 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pPullSteels[10], ptextX, ptextY, ptextZ, 810);
                }
            }
            //////////////开始绘制横向筋
            fbeginY = fcenterY;
            // The top chain sits just above hp+m_fUpLen, and its dimension lines shift upward by
            // 6*0.02. fbeginSteel and fendSteel now span the zone above the opening, from its top
            // to hp.
            fbeginZ = hp + TEleSteelWall.m_fUpLen + fPaperPropotionTimeDevConst;
            fendY = fbeginY;
            fendZ = fbeginZ;
            fbeginSteel = psty + pstand;
            fendSteel = hp;
            fbeginX = -0.5f * wp - TEleSteelWall.m_fLeftRightLen;
            fendX = -0.5f * wp;
            MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);
            {
                fbeginX = 0.5f * wp;
                fendX = 0.5f * wp + TEleSteelWall.m_fLeftRightLen;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);
            }
            // This repeats the left-pier spacing loop at the top level, but the closing segment
            // runs to the wall face itself, with no 0.03 piece.
            if (pshape >= 0.44f)
            {
                nVert = (int)((pshape - 0.03f - 0.05f - 0.3f) / (0.001f * diaVert) + 0.001f);
                float fprelen = -0.5f * wp + pshape - 0.05f - 0.3f;
                fendX = fprelen;
                for (int i = 0; i < nVert; i++)
                {
                    if (pshape - 0.03f - 0.05f - 0.3f - 0.001f * diaVert * (i + 1) < 0.07f)
                    {
                        fbeginX = fprelen - (pshape - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        fbeginX = fprelen - 0.001f * diaVert * (i + 1);
                    }

                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                        fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                    fendX = fbeginX;
                }

                fbeginX = -0.5f * wp;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                fendX = -0.5f * wp + pshape - 0.05f;
                fbeginX = fendX - 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                fendX = fbeginX;
                fbeginX = fendX - 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);
            }
            ////////////////////开始绘制箍筋的正视图
            if ((fend - fbegin) >= 0.01f && (fendSteel - fbeginSteel) >= 0.01f)
            {
                // Stirrups are dimensioned only when the zone under the opening was wide enough
                // and the zone above it is at least 0.01 high. The width reuses fbegin and fend
                // from below. The default spacing is 100 unless m_sDensitySteel yields an interval
                // cell.
                short diaVert1 = 100;

                ////处理箍筋的间距
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref pInterval, ref pDiameter, ref nvert))
                {
                    if (pInterval != null && pInterval.GetCellType() == (short)TDensityCell.CellType.CellT_Density_Interval)
                    {
                        pInterval.SizeToStates();
                        diaVert1 = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                    // pDiameter is pushed to the states only when it reports the interval cell
                    // type. Nothing in this method reads it back.
                    if (pDiameter != null && pDiameter.GetCellType() == (short)TDensityCell.CellType.CellT_Density_Interval)
                    {
                        pDiameter.SizeToStates();
                    }
                }

                //////绘制横向间距
                fprever = fend - fbegin;
                // Same split as below the opening, at the stirrup spacing. For example, a span of
                // 1.3 at 100 gives ncount2 12 and end pieces of 0.1, labelled "100x11".
                int ncount2 = (int)(fprever / (0.001f * diaVert1) - 0.001f);
                if (ncount2 < 1)
                    ncount2 = 1;
                float fsingle = (fprever - (ncount2 - 1) * 0.001f * diaVert1) / 2;
                fbeginX = fbegin;
                fendX = fbeginX + fsingle;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = fendX;
                if (ncount2 >= 2)
                {
                    fendX = fbeginX + (ncount2 - 1) * 0.001f * diaVert1;
                    if (ncount2 == 2)
                    {
                        MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                            fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);
                    }
                    else
                    {
                        strUser = diaVert1.ToString() + "x" + (ncount2 - 1).ToString();
                        MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                            fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, strUser);
                    }
                }
                fbeginX = fendX;
                fendX = fend;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                ////绘制标注
                if (TEleSteelWall.m_pBeamSteels[1] != null)
                {
                    // Both tags use the same middle-bar rule. m_pBeamSteels[1] goes half a spacing
                    // to its right, 0.14 above hp. m_pBeamSteels[0] goes half a spacing to its
                    // left, just below the opening top.
                    float ptextX = 0.5f * (fbegin + fend) - 0.5f * (ncount2 - 1) * 0.001f * diaVert1 + ncount2 / 2 * 0.001f * diaVert1 + 0.001f * diaVert1 * 0.5f;
                    float ptextY = fcenterY;
                    float ptextZ = hp + 0.14f + 4 * fPaperPropotionTimeDevConst;

                    AddATag(trans, noergview, TEleSteelWall.m_pBeamSteels[1], ptextX, ptextY, ptextZ, 810);
                }

                if (TEleSteelWall.m_pBeamSteels[0] != null)
                {
                    float ptextX = 0.5f * (fbegin + fend) - 0.5f * (ncount2 - 1) * 0.001f * diaVert1 + ncount2 / 2 * 0.001f * diaVert1 - 0.001f * diaVert1 * 0.5f;
                    float ptextY = fcenterY;
                    float ptextZ = psty + pstand - 5 * fPaperPropotionTimeDevConst;
                    AddATag(trans, noergview, TEleSteelWall.m_pBeamSteels[0], ptextX, ptextY, ptextZ, 810);
                }
            }

            fprever = wp - pshape - ppos;
            if (fprever >= 0.44f)
            {
                // This mirrors the right-pier loop at the top level, closing at the wall face
                // 0.5*wp rather than 0.03 inside it.
                nVert = (int)((fprever - 0.03f - 0.05f - 0.3f) / (0.001f * diaVert) + 0.001f);
                float fprelen = -0.5f * wp + pshape + ppos + 0.05f + 0.3f;
                fbeginX = fprelen;
                for (int i = 0; i < nVert; i++)
                {
                    if (fprever - 0.03f - 0.05f - 0.3f - 0.001f * diaVert * (i + 1) < 0.07f)
                    {
                        fendX = fprelen + (fprever - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        fendX = fprelen + 0.001f * diaVert * (i + 1);
                    }

                    MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                        fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                    fbeginX = fendX;
                }

                fendX = 0.5f * wp;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = -0.5f * wp + pshape + ppos + 0.05f;
                fendX = fbeginX + 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);

                fbeginX = fendX;
                fendX = fbeginX + 0.15f;
                MarkInter(trans, pEle, fbeginX, fbeginY, fbeginZ, fendX, fendY, fendZ, fbeginX, fbeginY, fbeginZ + 6 * fPaperPropotionTimeDevConst,
                    fendX, fendY, fendZ + 6 * fPaperPropotionTimeDevConst, null);
            }
            // Clears the view reference set after FormPartElevationView. This is reached only when
            // the method runs through without an early return.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

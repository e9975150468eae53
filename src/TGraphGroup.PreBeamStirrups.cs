/*
 * Builds precast-beam stirrup rebar in a Revit model and drives the generation of a precast beam's
 * working drawings. The array form of DrawBeamDensity walks two matching rows of section points
 * two at a time. It hands each four-point quad or two-point leg to the quad form, which turns it
 * into an open U-shaped stirrup through Draw3DDoubleHookDensity or into one straight bar. The
 * Draw3D* methods share one pattern: user-coordinate corner points pass through UserToDevice into
 * XYZ points, and then Create_reber_Bylines builds a bar under pTransform, and 135-degree hooks
 * are set when a hook type is found. GetPrecastBeamFace picks a top face by normal and area.
 * PreBeamWorkDraw prepares a shared canvas, text and dimension styles, then calls the view,
 * section and schedule generators in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Compression;
using System.Media;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Animation;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using ModelLine = Autodesk.Revit.DB.Line;
using Application = Autodesk.Revit.ApplicationServices.Application;

using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.Exceptions;
using Microsoft.CSharp;


namespace PrivoNia
{
    /// <summary>
    /// 绘图组图形元素处理类
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 取得梁顶面
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="pTransform"></param>
        /// <param name="dArea"></param>
        /// <param name="pBeamTopFace"></param>
        public void GetPrecastBeamFace(Element pEle, Transform pTransform, double dArea,ref Face pBeamTopFace)
        {
            // Reset first so the caller receives null when no face matches; tempBeamTopFace keeps
            // the PlanarFace form of the current best so its Origin.Z can be compared.
            pBeamTopFace = null;
            PlanarFace tempBeamTopFace = null;
            Options opts = new Options();
            // ComputeReferences is on so the faces found carry Reference objects that later API
            // calls can use.
            opts.ComputeReferences = true;
            GeometryElement geo = pEle.get_Geometry(opts);

            // Only GeometryInstance objects are searched; a solid lying directly in the element
            // geometry is never examined, so such an element leaves the result null.
            foreach (GeometryObject geoObj in geo)
            {
                if (geoObj is GeometryInstance)
                {
                    GeometryInstance geoin = geoObj as GeometryInstance;
                    if (geoin != null)
                    {
                        // GetSymbolGeometry gives the family's own geometry in symbol coordinates,
                        // not the instance geometry as placed, so the normals and origins below
                        // are in those coordinates.
                        GeometryElement eInfo = geoin.GetSymbolGeometry();
                        if (eInfo != null)
                        {
                            foreach (GeometryObject eObj in eInfo)
                            {
                                if (eObj is Solid)
                                {
                                    Solid so = eObj as Solid;
                                    if (null != so)
                                    {
                                        foreach (Face cg in so.Faces)
                                        {
                                            PlanarFace fa = cg as PlanarFace;
                                            if (null != fa)
                                            {                                                
                                                // Curved faces were dropped by the cast above; of
                                                // the planar ones, only those whose normal matches
                                                // the placement's Z axis are candidates.
                                                if (fa.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                                                {

                                                    // Area match in Revit internal square feet with a
                                                    // 0.01 tolerance: for dArea 2.50, a face of 2.495
                                                    // passes but 2.52 does not, so the caller must know
                                                    // the expected top-face area.
                                                    double area = Math.Abs(fa.Area - dArea);
                                                    
                                                    if (area< 0.01) 
                                                    {
                                                        // When several faces pass, the one with the highest
                                                        // origin Z wins; on equal Z the first one found is
                                                        // kept.
                                                        if (null == tempBeamTopFace || fa.Origin.Z > tempBeamTopFace.Origin.Z)
                                                        {
                                                            tempBeamTopFace = fa;
                                                            // The out parameter and the PlanarFace tracker are
                                                            // updated together so they always refer to the same
                                                            // face.
                                                            pBeamTopFace = cg;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 画梁密度柱子
        /// </summary>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="oNumDensity"></param>
        /// <param name="chManDiam"></param>
        /// <param name="chDensityDiam"></param>
        /// <param name="pTransform"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="pEle"></param>
        public void DrawBeamDensity(TCoord[] pos11, TCoord[] pos22, short oNumDensity, sbyte chManDiam, sbyte chDensityDiam, Transform pTransform, float x, float y, float z, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "", float fPartLen=0.0f,int iCoef=5)
        {
            // Counts below 1 draw nothing; otherwise both arrays must hold at least oNumDensity
            // entries, since indices up to oNumDensity - 1 are read.
            if(oNumDensity < 1 ) return;
            if (null == pos11 || null == pos22)
            {
                return;
            }
            // Points are used two at a time: the loop takes pairs from both ends toward the
            // middle, a middle quad is drawn when num is odd, and a leftover single point becomes
            // a straight leg. For 7 points num is 3: the loop draws (0,1) and (5,6), the odd num
            // draws (2,3), and the leg is at 4. For 9 points num is 4: the loop draws (0,1),
            // (7,8), (2,3), (5,6), and the leg is at 4.
            short num = (short)(oNumDensity / 2);
            short i;
            // One buffer is reused for every call and only x and y are written; each quad
            // overwrites all four entries, and two-point calls read only the first two.
            TCoord[] pos = new TCoord[4];
            Rebar rebar;
            for (i = 1; i < num; i += 2)
            {
                // Quad order is top row i-1, top row i, bottom row i, bottom row i-1; the quad
                // overload takes width from entries 0 and 1 and height from entries 0 and 3, so
                // this order matters.
                pos[0].x = pos11[i - 1].x;
                pos[0].y = pos11[i - 1].y;

                pos[1].x = pos11[i].x;
                pos[1].y = pos11[i].y;

                pos[2].x = pos22[i].x;
                pos[2].y = pos22[i].y;

                pos[3].x = pos22[i - 1].x;
                pos[3].y = pos22[i - 1].y;
                rebar=DrawBeamDensity(pos, 4, chManDiam, chDensityDiam, pTransform, x, y, z, pEle, doc, bartype, name, sSteelNo,iCoef);
                // Only when a part length above 0.001 is given, the new bar's "右分割线" parameter is
                // set to fPartLen converted by TGsGlobal.mTomm, as text; a bar without that
                // parameter is skipped silently. The same step follows every call below.
                if (rebar != null && fPartLen>0.001f)
                {
                    Parameter oPartLen = rebar.LookupParameter("右分割线");
                    if (oPartLen != null) oPartLen.Set(TGsGlobal.mTomm(fPartLen).ToString());

                }
                // Mirror pair from the far end: for i = 1 and 8 points this uses indices 6 and 7.
                pos[0].x = pos11[oNumDensity - 1 - i].x;
                pos[0].y = pos11[oNumDensity - 1 - i].y;

                pos[1].x = pos11[oNumDensity - i].x;
                pos[1].y = pos11[oNumDensity - i].y;

                pos[2].x = pos22[oNumDensity - i].x;
                pos[2].y = pos22[oNumDensity - i].y;

                pos[3].x = pos22[oNumDensity - 1 - i].x;
                pos[3].y = pos22[oNumDensity - 1 - i].y;
                rebar =DrawBeamDensity(pos, 4, chManDiam, chDensityDiam, pTransform, x, y, z, pEle, doc, bartype, name, sSteelNo,iCoef);
                if (rebar != null && fPartLen > 0.001f)
                {
                    Parameter oPartLen = rebar.LookupParameter("右分割线");
                    if (oPartLen != null) oPartLen.Set(TGsGlobal.mTomm(fPartLen).ToString());
                }
            }
            // An odd num leaves one pair in the middle at indices num-1 and num; for 6 points num
            // is 3, the loop draws (0,1) and (4,5), and this draws (2,3).
            if (num % 2 != 0)
            {
                pos[0].x = pos11[num - 1].x;
                pos[0].y = pos11[num - 1].y;

                pos[1].x = pos11[num].x;
                pos[1].y = pos11[num].y;

                pos[2].x = pos22[num].x;
                pos[2].y = pos22[num].y;

                pos[3].x = pos22[num - 1].x;
                pos[3].y = pos22[num - 1].y;
                rebar = DrawBeamDensity(pos, 4, chManDiam, chDensityDiam, pTransform, x, y, z, pEle, doc, bartype, name, sSteelNo, iCoef);
                if (rebar != null && fPartLen > 0.001f)
                {
                    Parameter oPartLen = rebar.LookupParameter("右分割线");
                    if (oPartLen != null) oPartLen.Set(TGsGlobal.mTomm(fPartLen).ToString());
                }
                // Both num and oNumDensity are odd here, so one point remains at index num+1 and
                // becomes a straight bar from the pos22 point to the pos11 point.
                if (oNumDensity % 2 != 0)
                {
                    pos[0].x = pos22[num + 1].x;
                    pos[0].y = pos22[num + 1].y;

                    pos[1].x = pos11[num + 1].x;
                    pos[1].y = pos11[num + 1].y;
                    rebar =DrawBeamDensity(pos, 2, chManDiam, chDensityDiam, pTransform, x, y, z, pEle, doc, bartype, name, sSteelNo, iCoef);
                    if (rebar != null && fPartLen > 0.001f)
                    {
                        Parameter oPartLen = rebar.LookupParameter("右分割线");
                        if (oPartLen != null) oPartLen.Set(TGsGlobal.mTomm(fPartLen).ToString());
                    }
                }

            }
            else if ((oNumDensity - 2 * num ) == 1)
            {
                // With a count of 1, num is 0 and index 0 is used.
                if (num == 0)
                {
                    pos[0].x = pos22[0].x;
                    pos[0].y = pos22[0].y;
                    pos[1].x = pos11[0].x;
                    pos[1].y = pos11[0].y;
                }
                else
                {
                    pos[0].x = pos22[num].x;
                    pos[0].y = pos22[num].y;
                    pos[1].x = pos11[num].x;
                    pos[1].y = pos11[num].y;
                }
                rebar = DrawBeamDensity(pos, 2, chManDiam, chDensityDiam, pTransform, x, y, z, pEle, doc, bartype, name, sSteelNo, iCoef);
                if (rebar != null && fPartLen > 0.001f)
                {
                    Parameter oPartLen = rebar.LookupParameter("右分割线");
                    if (oPartLen != null) oPartLen.Set(TGsGlobal.mTomm(fPartLen).ToString());
                }
            }
        }
        /// <summary>
        /// 画梁构造密度柱子
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="numpos"></param>
        /// <param name="chManDiam"></param>
        /// <param name="chDensityDiam"></param>
        /// <param name="pTransform"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="pEle"></param>
        public Rebar DrawBeamDensity(TCoord[] pos, short numpos, sbyte chManDiam, sbyte chDensityDiam, Transform pTransform, float x, float y, float z, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "",int iCoef=5)
        {
            // A numpos of 4 means a quad and 2 a single leg; any other value creates nothing and
            // returns null.
            if (numpos == 4)
            {
                float temp, temp1;
                float fManSteelDiam, fDensityDiam;

                // Both diameters are scaled by 0.001 before being added to the point values.
                fManSteelDiam = GetSteelDiam(chManDiam, 3);
                fDensityDiam = GetSteelDiam(chDensityDiam, 3);

                // Width is the spacing of the two points plus one main-bar and one stirrup
                // diameter, widening the outline by half of each on either side; for x values 0.10
                // and 0.30 with diameters 20 and 10 this gives 0.20 + 0.02 + 0.01 = 0.23. Height
                // is not widened.
                temp = (float)(Math.Abs(pos[1].x - pos[0].x)) + fManSteelDiam * 0.001f + fDensityDiam * 0.001f;
                temp1 = (float)(Math.Abs(pos[3].y - pos[0].y));

                // Section x maps to model y and section y to model z; the centre is the midpoint
                // of the first two x values and of the y values of entries 0 and 3. bFormUp is
                // false, so no separate top bar is made.
                return Draw3DDoubleHookDensity(pTransform, chDensityDiam, x, y + (float)(0.5 * (pos[0].x + pos[1].x)), z + (float)(0.5 * (pos[0].y + pos[3].y)), temp, temp1, pEle, doc, bartype, name, sSteelNo,false, iCoef);
            }
            else if (numpos == 2)
            {
                float fManSteelDiam, fDensityDiam;

                fManSteelDiam = GetSteelDiam(chManDiam, 3);
                fDensityDiam = GetSteelDiam(chDensityDiam, 3);

                // The straight shape is looked up by the name "01" in the active UI document's
                // document.
                RebarShape preShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
                // Both ends shift in y by half the sum of the two diameters, the same shift each
                // side gets in the quad case.
                Rebar rebar =
                    Create_reber_Byline(pTransform, x, y + pos[0].x -0.5f*(fManSteelDiam*0.001f +  fDensityDiam*0.001f), z + pos[0].y,
                    x, y + pos[1].x -0.5f*(fManSteelDiam * 0.001f +  fDensityDiam * 0.001f), z + pos[1].y,
                        pEle, pTransform.BasisX, doc, preShape, bartype, null, null, name,sSteelNo);

                if (rebar != null)
                {
                    // Hook type for 135 degrees and iCoef; when none is returned, no hook is set
                    // here.
                    RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                    if(null!= rebarHookType)
                    {
                        rebar.SetHookTypeId(0, rebarHookType.Id);
                        rebar.SetHookTypeId(1, rebarHookType.Id);
                    }
                }
                return rebar;
            }
            return null;
        }
        /// <summary>
        /// 描画3D闭合密集箍筋
        /// </summary>
        /// <param name="pTransform"></param>
        /// <param name="sFENum"></param>
        /// <param name="chDensityDiam"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="oB"></param>
        /// <param name="oH"></param>
        /// <param name="pEle"></param>
        public Rebar Draw3DCloseDensity(Transform pTransform,  sbyte chDensityDiam, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "",int iCoef=5)
        {
            float fDensityDiam;

            fDensityDiam = GetSteelDiam(chDensityDiam, 3);

            // Five points trace a closed rectangle at section x, centred on (y, z): bottom right,
            // bottom left, top left, top right, then down the right side again. The start is
            // pushed out by half a stirrup diameter in y and the end by half a diameter below the
            // bottom, so the ends overlap past the closing corner instead of meeting at it.
            List<XYZ> pods = new List<XYZ>();
            double devicex = 0, devicey = 0, devicez = 0;
            // The two-coordinate form of UserToDevice fills the horizontal pair and the
            // one-coordinate form fills the vertical value, so each point needs both calls.
            UserToDevice(x,
                y + 0.5f * fTempB + 0.5f * fDensityDiam * 0.001f,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y + 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y + 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH - 0.5f * fDensityDiam * 0.001f, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            // The whole point list becomes one bar under pTransform.
            Rebar rebar = Create_reber_Bylines(pTransform,
                        pods,
                        pEle,
                    doc, bartype, name, sSteelNo);

            if (rebar != null)
            {
                RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                if (null != rebarHookType)
                {
                    rebar.SetHookTypeId(0, rebarHookType.Id);
                    rebar.SetHookTypeId(1, rebarHookType.Id);
                }
            }
            pods.Clear();
            return rebar;
        }
        /// <summary>
        /// 描画3D双钩密集箍筋
        /// </summary>
        /// <param name="pTransform"></param>
        /// <param name="sFENum"></param>
        /// <param name="chDensityDiam"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="oB"></param>
        /// <param name="oH"></param>
        /// <param name="pEle"></param>
        public Rebar Draw3DDoubleHookDensity(Transform pTransform,  sbyte chDensityDiam, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "", bool bFormUp=true,int iCoef=5)
        {
                        
            // Four points form an open U: top right, down to bottom right, across to bottom left,
            // up to top left, so the open side is at the top and both hooked ends sit there.
            List<XYZ> pods = new List<XYZ>();
            double devicex = 0, devicey = 0, devicez = 0;

            UserToDevice(x,
                y + 0.5f * fTempB ,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH , ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y + 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH , ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH , ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            Rebar rebar = Create_reber_Bylines(pTransform,
                        pods,
                        pEle,
                    doc, bartype, name, sSteelNo);

            if (rebar != null)
            {
                RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                if(null!= rebarHookType)
                {
                    rebar.SetHookTypeId(0, rebarHookType.Id);
                    rebar.SetHookTypeId(1, rebarHookType.Id);
                }
            }
            // With bFormUp a separate straight bar closes the open top from -B/2 to +B/2 at z +
            // H/2, set back one stirrup diameter in -x so it lies beside the U's plane. Only the U
            // is returned, so callers that set parameters on the result touch the U alone.
            if (bFormUp)
            {
                float tempDiam = GetSteelDiam(chDensityDiam, 3);
                RebarShape preShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
                Rebar rebar1 =
                    Create_reber_Byline(pTransform,
                    x - tempDiam * 0.001f,
                     y - 0.5f * fTempB,
                     z + 0.5f * fTempH,
                     x - tempDiam * 0.001f,
                     y + 0.5f * fTempB,
                     z + 0.5f * fTempH - 0.0f,
                        pEle, pTransform.BasisX, doc, preShape, bartype, null, null, name, sSteelNo);

                if (rebar1 != null)
                {
                    RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                    if (null != rebarHookType)
                    {
                        rebar1.SetHookTypeId(0, rebarHookType.Id);
                        rebar1.SetHookTypeId(1, rebarHookType.Id);
                    }
                }
            }
            pods.Clear();
            return rebar;
        }
        /// <summary>
        /// 描画单钩密集箍筋
        /// </summary>
        /// <param name="pTransform"></param>
        /// <param name="sFENum"></param>
        /// <param name="chDensityDiam"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="oB"></param>
        /// <param name="oH"></param>
        /// <param name="pEle"></param>
        public Rebar Draw3DSingleHookDensity(Transform pTransform,  sbyte chDensityDiam, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "",int iCoef=5)
        {

            // Same open U as in Draw3DDoubleHookDensity, with hooks at both top ends.
            List<XYZ> pods = new List<XYZ>();
            double devicex = 0, devicey = 0, devicez = 0;

            UserToDevice(x,
                y + 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y + 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH , ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z - 0.5f * fTempH, ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            UserToDevice(x,
                y - 0.5f * fTempB,
                ref devicex, ref devicey);
            UserToDevice(z + 0.5f * fTempH , ref devicez);
            pods.Add(new XYZ(devicex, devicey, devicez));

            Rebar rebar = Create_reber_Bylines(pTransform,
                        pods,
                        pEle,
                    doc, bartype, name, sSteelNo);

            if (rebar != null)
            {
                RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                if (null != rebarHookType)
                {
                    rebar.SetHookTypeId(0, rebarHookType.Id);
                    rebar.SetHookTypeId(1, rebarHookType.Id);
                }
            }
            // The top cap here is a three-point bar one diameter back in x: from top left across
            // to top right, then down 0.1 along the right leg. Only its start gets a hook here.
            float tempDiam;
            tempDiam = GetSteelDiam(chDensityDiam, 3);
            
                List<XYZ> pods1 = new List<XYZ>();
                // x is a value parameter, so this shift moves only the cap points.
                x -= tempDiam * 0.001f;

                UserToDevice(x,
                    y - 0.5f * fTempB ,
                    ref devicex, ref devicey);
                UserToDevice(z + 0.5f * fTempH , ref devicez);
                pods1.Add(new XYZ(devicex, devicey, devicez));

                UserToDevice(x,
                    y + 0.5f * fTempB ,
                    ref devicex, ref devicey);
                UserToDevice(z + 0.5f * fTempH , ref devicez);
                pods1.Add(new XYZ(devicex, devicey, devicez));

                UserToDevice(x,
                    y + 0.5f * fTempB ,
                    ref devicex, ref devicey);
                // The 0.1 drop is in the same units as fTempH; for fTempH 0.5 and z 0 the cap ends
                // at 0.15.
                UserToDevice(z + 0.5f * fTempH - 0.1f, ref devicez);
                pods1.Add(new XYZ(devicex, devicey, devicez));

                Rebar rebar1 = Create_reber_Bylines(pTransform,
                            pods1,
                            pEle,
                        doc, bartype, name, sSteelNo);

                if (rebar1 != null)
                {
                    RebarHookType rebarHookType = GetRebarHookType(135,iCoef);
                    if (null != rebarHookType)
                    {
                        rebar1.SetHookTypeId(0, rebarHookType.Id);
                    }
                }
            
            pods.Clear();
            // Only the U bar is returned; the cap bar is not.
            return rebar;
        }
        /// <summary>
        /// 绘图组预制梁运输加工图绘制
        /// </summary>
        /// <param name="pEle"></param>
        public void PreBeamWorkDraw(Element pEle)
        {
            
            // Exact type comparison: only FamilyInstance itself passes, so a derived type also
            // returns silently.
            if (pEle.GetType() != typeof(FamilyInstance) )  return ;
            FamilyInstance oEle = (FamilyInstance)pEle;

            Transform pTransform = oEle.GetTransform();
            // The placement must be unrotated in plan, with BasisX.X and BasisY.Y within 0.001 of
            // 1; otherwise a message is shown and nothing is drawn.
            if (Math.Abs(pTransform.BasisX.X - 1) > 0.001 || Math.Abs(pTransform.BasisY.Y - 1) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show("提示：预制梁平放才能自动画加工图！");
                return;
            }
            // The WStates group gets the same command data and UI document as States before any
            // drawing, so calls through either object act on one document.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;

            // A new canvas is made each run, and its font is loaded before the text note type is
            // requested from it.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            // The text height factor 0.0025 drives both the text note type, set as the document
            // default, and the dimension style values below.
            float scalerH = 0.0025f;
            TextNoteType oneTextNodeType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(scalerH);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, oneTextNodeType.Id);

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;

            // With 0.0025 and proportion 20, (short)(50.001) gives the name "GS-50"; scaleRatioTxt
            // is (short)(2.501), which the cast truncates to 2.
            string scaleRatio = string.Format("GS-{0}", (short)(scalerH * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double scaleRatioTxt = (short)(scalerH * 1000 + 0.001);
            ElementType dimElementType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(scaleRatio, 0.8, 4, 1, 4.0, 1.0, "Revit", scaleRatioTxt, new Autodesk.Revit.DB.Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = dimElementType;
            // The new dimension type is also stored on the canvas and set as the document default
            // for linear dimensions drawn afterwards.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, dimElementType.Id);


            string ViewName ="";

            ViewName = oEle.Symbol.Name + "梁三维真实图";
            // The view name is the family type name plus a fixed suffix.
            View3D v1 = RENVEVEL.CreateView3D(m_activeUIDocument.Document, ViewName);
            
            // Scale 20, fine detail and realistic style are set before rebar visibility is changed
            // for this view.
            v1.Scale = 20;
            v1.DetailLevel = ViewDetailLevel.Fine;
            v1.DisplayStyle = DisplayStyle.Realistic;

            SetSteelShowIn3DView(pEle, v1, true, true);

            // The template, sections, proof sections and 3D drawing are run through
            // TGsGlobal.States.GraphGroup, not through this instance, in this order.
            TGsGlobal.States.GraphGroup.DrawBeamTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamSect11(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamSect22(pEle);
            TGsGlobal.States.GraphGroup.DrawProoveSect22(pEle);
            TGsGlobal.States.GraphGroup.DrawProoveSect11(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreBeam(pEle);

            ViewName = "预制梁参数表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBeamParamSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ViewName);
            ViewName = "预制梁配筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBeamSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ViewName);
            // The embedded-parts schedule is made only when one of the first two entries of
            // TEleSteelBeam.m_pMJ1s is set, so that array must have at least two entries.
            if (null != TEleSteelBeam.m_pMJ1s[0] || null != TEleSteelBeam.m_pMJ1s[1]) 
            {
                ViewName = "预埋配件明细表";
                TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ViewName);
            }

            // The working-drawing sheet step runs last, after all views and schedules exist.
            TGsGlobal.States.GraphGroup.FormPreBeamJGWorkDraw(pEle);

        }

    }
}

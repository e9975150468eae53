/*
 * Builds Revit reinforcement and fabrication drawings for a precast column. GetPrecastColFace
 * sorts a column's planar faces by axis-aligned normals. The array overload of DrawColDensity
 * pairs up two parallel rows of bar positions. It hands each pair, as four corners or as two ends,
 * to the single-group overload. That overload sizes the group and creates either a closed hooked
 * stirrup through Draw3DColCloseDensity or a straight hooked tie through Create_reber_Byline.
 * PreColWorkDraw checks the column's orientation, installs default text and dimension types, then
 * runs the view, section and schedule steps one after another.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Fills the five ref faces by matching each planar face's normal against +Z, +Y, -Y, -X
        /// and +X. If several faces share a normal, the last one enumerated wins. A face with no
        /// match stays null, so callers must check every output.
        /// </summary>
        public void GetPrecastColFace(Element pEle, Transform pTransform, ref Face pColTopFace,ref Face pColBUpLateralFace,
        ref Face pColBDownLateralFace, ref Face pColHLeftLateralFace,ref Face pColHRightLateralFace)
        {
            // Clears all outputs first, so a face left over from the caller's variables can never
            // be returned.
            pColTopFace = pColBUpLateralFace = pColBDownLateralFace = pColHLeftLateralFace=pColHRightLateralFace= null;

            XYZ facenormalUp = new XYZ(0, 0, 1);
            XYZ facenormalUpLateral = new XYZ(0, 1, 0);
            XYZ facenormalDownLateral = new XYZ(0,-1, 0);
            XYZ facenormalLeftLateral = new XYZ(-1,0, 0);
            XYZ facenormalRightLateral = new XYZ(1, 0, 0);

            
            // ComputeReferences makes the returned faces carry references, which Revit needs
            // before they can be used for dimensions or hosting.
            Options opt1=new Options();
            opt1.ComputeReferences=true;
            GeometryElement GeElement = pEle.get_Geometry(opt1);
            foreach (GeometryObject geomobject in GeElement)
            {
                if (geomobject is Solid)
                {
                    Solid geomsolid = geomobject as Solid;
                    if (null != geomsolid)
                    {
                        foreach (Face geomface in geomsolid.Faces)
                        {
                            PlanarFace face = geomface as PlanarFace;
                            if (null != face)
                            {
                                
                                // Normals are compared with IsAlmostEqualTo, so only faces
                                // parallel to an axis within Revit's tolerance are caught. Sloped
                                // or curved faces are ignored.
                                if (face.FaceNormal.IsAlmostEqualTo(facenormalUp))
                                {
                                    pColTopFace = geomface;
                                }
                                if (face.FaceNormal.IsAlmostEqualTo(facenormalUpLateral))
                                {
                                    pColBUpLateralFace = geomface;
                                }
                                
                                if (face.FaceNormal.IsAlmostEqualTo(facenormalDownLateral))
                                {
                                    pColBDownLateralFace = geomface;
                                }
                                if (face.FaceNormal.IsAlmostEqualTo(facenormalRightLateral))
                                {
                                    pColHRightLateralFace = geomface;
                                }
                                
                                 if (face.FaceNormal.IsAlmostEqualTo(facenormalLeftLateral))
                                {
                                    pColHLeftLateralFace = geomface;
                                }
                                
                                continue;
                            }
                        }
                    }
                }

            }
             // A top face among the element's own solids counts as success. The instance geometry
             // is searched only when none was found.
             if (pColTopFace !=null )
             {
                     return;
             }
            // The second pass may overwrite lateral faces already found in the first pass, since
            // it assigns on every match.
            foreach (GeometryObject geomobject in GeElement)
            {
                if (geomobject is GeometryInstance)
                {
                    GeometryInstance geominst = geomobject as GeometryInstance;
                    if (geominst != null)
                    {
                        // GetSymbolGeometry returns the family's geometry in its own coordinate
                        // system, so the normals tested here are family-local rather than model
                        // axes.
                        GeometryElement geomelement = geominst.GetSymbolGeometry();
                        if (geomelement != null)
                        {
                            foreach (GeometryObject geomobject1 in geomelement)
                            {
                                if (geomobject1 is Solid)
                                {
                                    Solid geomsolid = geomobject1 as Solid;
                                    if (null != geomsolid)
                                    {
                                        foreach (Face geomface in geomsolid.Faces)
                                        {
                                            PlanarFace face = geomface as PlanarFace;
                                            if (null != face)
                                            {
                                                if (face.FaceNormal.IsAlmostEqualTo(facenormalUp))
                                                {
                                                    pColTopFace = geomface;
                                                }
                                                if (face.FaceNormal.IsAlmostEqualTo(facenormalUpLateral))
                                                {
                                                    pColBUpLateralFace = geomface;
                                                }
                                            
                                                if (face.FaceNormal.IsAlmostEqualTo(facenormalDownLateral))
                                                {
                                                    pColBDownLateralFace = geomface;
                                                }
                                                if (face.FaceNormal.IsAlmostEqualTo(facenormalRightLateral))
                                                {
                                                    pColHRightLateralFace = geomface;
                                                }
                                
                                                 if (face.FaceNormal.IsAlmostEqualTo(facenormalLeftLateral))
                                                {
                                                    pColHLeftLateralFace = geomface;
                                                }
                                                continue;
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
        /// Walks two parallel rows of bar positions, pos11 and pos22, each with at least
        /// oNumDensity entries. It groups neighbouring columns into closed four-bar stirrups,
        /// working inward from both ends, and covers a single leftover column with a straight
        /// two-bar tie.
        /// </summary>
        public void DrawColDensity(TCoord[] pos11, TCoord[] pos22,short oNumDensity, sbyte chManDiam,bool bCompManDiam, sbyte chDensityDiam,
             Transform pTransform, float x, float y, float z, Element pEle, Document doc, RebarBarType bartype, string name,string sSteelNo = "",bool bHDir=true)
        {
            if (oNumDensity < 1)
            {
                return;
            }
            // i is half the bar count, rounded down. With 7 bars, i is 3. The loop then takes
            // pairs (0,1) and (5,6), the odd-i branch takes pair (2,3), and index 4 gets a tie.
            short i =(short)(oNumDensity / 2);
            TCoord[] pos = new TCoord[4];
            // j steps 1, 3, 5 while below i. Each pass draws pair (j-1, j) from the start and the
            // mirrored pair (n-1-j, n-j) from the end. With 8 bars this gives (0,1), (6,7), (2,3)
            // and (4,5).
            for (short j = 1; j < i; j = (short)(j + 2))
            {
                // Corners go pos11[j-1], pos11[j], pos22[j], pos22[j-1], so they run around the
                // rectangle. The single-group overload relies on this when it measures width from
                // corners 0 and 1 and height from corners 0 and 3.
                pos[0].x = pos11[j - 1].x; pos[0].y = pos11[j - 1].y;
                pos[1].x = pos11[j + 0].x; pos[1].y = pos11[j + 0].y;
                pos[2].x = pos22[j + 0].x; pos[2].y = pos22[j + 0].y;
                pos[3].x = pos22[j - 1].x; pos[3].y = pos22[j - 1].y;
                DrawColDensity(pos, 4, chManDiam, bCompManDiam, chDensityDiam, pTransform,
                  x, y, z, pEle,  doc , bartype, name, sSteelNo,bHDir);
                pos[0].x = pos11[oNumDensity - 1 - j].x; pos[0].y = pos11[oNumDensity - 1 - j].y;
                pos[1].x = pos11[oNumDensity - 0 - j].x; pos[1].y = pos11[oNumDensity - 0 - j].y;
                pos[2].x = pos22[oNumDensity - 0 - j].x; pos[2].y = pos22[oNumDensity - 0 - j].y;
                pos[3].x = pos22[oNumDensity - 1 - j].x; pos[3].y = pos22[oNumDensity - 1 - j].y;
                DrawColDensity(pos, 4, chManDiam, bCompManDiam, chDensityDiam, pTransform,
                    x, y, z, pEle,  doc , bartype, name, sSteelNo,bHDir);
            }
            // An odd i leaves the middle pair (i-1, i) unclaimed by the loop. With 6 bars, i is 3,
            // the loop stops after j = 1, and pair (2,3) is drawn here.
            if (0 != i % 2)
            {
                pos[0].x = pos11[i - 1].x; pos[0].y = pos11[i - 1].y;
                pos[1].x = pos11[i + 0].x; pos[1].y = pos11[i + 0].y;
                pos[2].x = pos22[i + 0].x; pos[2].y = pos22[i + 0].y;
                pos[3].x = pos22[i - 1].x; pos[3].y = pos22[i - 1].y;
                DrawColDensity(pos, 4, chManDiam, bCompManDiam, chDensityDiam, pTransform,
                     x, y, z, pEle,  doc , bartype, name, sSteelNo,bHDir);
                // With an odd i and an odd count, one column at index i+1 remains. With 3 bars,
                // pair (0,1) is drawn above and index 2 gets a straight tie here.
                if (0 != oNumDensity % 2)
                {
                    pos[0].x = pos22[i + 1].x; pos[0].y = pos22[i + 1].y;
                    pos[1].x = pos11[i + 1].x; pos[1].y = pos11[i + 1].y;
                    DrawColDensity(pos, 2, chManDiam, bCompManDiam, chDensityDiam, pTransform,
                   x, y, z, pEle, doc, bartype, name, sSteelNo, bHDir);
                }
            }
            else
            {
                // With an even i, the loop has used every pair up to 2i. A remainder of 1 means
                // one odd column is left at index i. With 5 bars, pairs (0,1) and (3,4) are drawn
                // and index 2 is tied.
                if (oNumDensity - 2 * i == 1)
                {
                    // With one bar, i is 0 and the tie goes on index 0. This gives the same index
                    // as the else branch, since i equals 0.
                    if (0 == i)
                    {
                        pos[0].x = pos22[0].x; pos[0].y = pos22[0].y;
                        pos[1].x = pos11[0].x; pos[1].y = pos11[0].y;
                    }
                    else
                    {
                        pos[0].x = pos22[i].x; pos[0].y = pos22[i].y;
                        pos[1].x = pos11[i].x; pos[1].y = pos11[i].y;
                    }
                    DrawColDensity(pos, 2, chManDiam, bCompManDiam, chDensityDiam, pTransform,
                   x, y, z, pEle,  doc , bartype, name, sSteelNo,bHDir);
                }
            }
           
        }
        /// <summary>
        /// Draws one bar group. Four points become a closed rectangular stirrup and two points a
        /// straight tie. The coordinates are offsets added to x and y, and no other point count
        /// draws anything.
        /// </summary>
        public void DrawColDensity(TCoord[] pos, short numpos, sbyte chManDiam, bool bCompManDiam,sbyte chDensityDiam,
             Transform pTransform, float x, float y, float z, Element pEle,  Document doc ,RebarBarType bartype, string name, string sSteelNo = "",bool bHDir=true)
        {
             if (4 == numpos)
             {
                float steellen,steelhigh;
                float mansteel;
                // When bCompManDiam is set, the main bar code is resolved through GetSteelDiam.
                // Otherwise chManDiam is used directly as the diameter.
                if (bCompManDiam) mansteel=GetSteelDiam(chManDiam,3);
                else mansteel = chManDiam;
                float density = GetSteelDiam(chDensityDiam,3);
                if(bHDir){
                  // Measured between bar centres, then widened by one main-bar and one stirrup
                  // diameter, both scaled by 0.001. This puts the stirrup centreline outside the
                  // bars. Example: centres 0.2 apart with diameters 20 and 8 give 0.2 + 0.020 +
                  // 0.008 = 0.228.
                  steellen = (float)(Math.Abs(pos[1].x - pos[0].x) + mansteel * 0.001f + density * 0.001f);
                  steelhigh = (float)(Math.Abs(pos[3].y - pos[0].y) + mansteel * 0.001f + density * 0.001f);
                }
                else
                {
                   // With bHDir false the rows run the other way, so width comes from corners 0
                   // and 3 and height from corners 0 and 1.
                   steellen = (float)(Math.Abs(pos[3].x - pos[0].x) + mansteel * 0.001f + density * 0.001f);
                   steelhigh = (float)(Math.Abs(pos[1].y - pos[0].y) + mansteel * 0.001f + density * 0.001f);

                }
                // The stirrup is centred on the average of the four corners, which is then added
                // to the caller's x and y offsets.
                float centerx, centery;
                centerx = centery = 0;
                for (int i = 0; i < 4; i++)
                {
                    centerx += pos[i].x;
                    centery += pos[i].y;
                }
                centerx /= 4; centery /= 4;
                x += centerx; y += centery;
                Draw3DColCloseDensity(pTransform, (float)x, (float)y, (float)z, (float)steellen, (float)steelhigh,
                    pEle, doc, bartype, name, sSteelNo);
            }
            else if (2 == numpos)
            {
                float mansteel;
                if (bCompManDiam) mansteel = GetSteelDiam(chManDiam, 3);
                else mansteel = chManDiam;
                float density = GetSteelDiam(chDensityDiam, 3);
                
                // Looks up the straight bar shape "01" from the active document, not from doc, so
                // both must refer to the same document.
                RebarShape rebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
                Rebar rebar;
                if (bHDir)
                {
                    // Both ends move by half of (main + stirrup diameter) in x. In y the start
                    // moves down and the end moves up by that amount plus half a stirrup diameter.
                    // With diameters 20 and 8, x shifts by -0.014 and each end is pushed out by
                    // 0.018.
                    rebar = Create_reber_Byline(pTransform, x + pos[0].x - 0.5f * (mansteel * 0.001f + density * 0.001f),
                        y + pos[0].y - 0.5f * (mansteel * 0.001f + density * 0.001f)-0.5f*density*0.001f , (float)z,
                        x + pos[1].x - 0.5f * (mansteel * 0.001f + density * 0.001f),
                        y + pos[1].y + 0.5f * (mansteel * 0.001f + density * 0.001f)+0.5f*density*0.001f, (float)z, pEle, pTransform.BasisZ,
                      doc, rebarShape, bartype, null, null, name, sSteelNo);
                }
                else
                {
                    // For the other direction the roles swap. The start moves +0.018 and the end
                    // -0.018 in x, and both move -0.014 in y, using the same 20 and 8 example.
                    rebar = Create_reber_Byline(pTransform, x + pos[0].x + 0.5f * (mansteel * 0.001f + density * 0.001f)+0.5f*density*0.001f,
                        y + pos[0].y - 0.5f * (mansteel * 0.001f + density * 0.001f) , (float)z,
                        x + pos[1].x - 0.5f * (mansteel * 0.001f + density * 0.001f)-0.5f*density*0.001f,
                        y + pos[1].y - 0.5f * (mansteel * 0.001f + density * 0.001f), (float)z, pEle, pTransform.BasisZ,
                      doc, rebarShape, bartype, null, null, name, sSteelNo);
                }
                
                if (null != rebar)
                {
                    // A 135-degree hook type is requested with parameter 10 and put on both ends.
                    // If none is found, the tie stays without hooks rather than failing.
                    RebarHookType rebarHookType = GetRebarHookType(135, 10);

                    if (null != rebarHookType)
                    {
                        rebar.SetHookTypeId(0, rebarHookType.Id);
                        rebar.SetHookTypeId(1, rebarHookType.Id);
                    }

                }
            }
        }
        /// <summary>
        /// Builds a closed rectangle of width fTempB and height fTempH centred on (x, y). It starts
        /// at the top-right corner and runs through bottom-right, bottom-left and top-left. It then
        /// returns to the first corner, giving five points for Create_reber_Bylines.
        /// </summary>
        public Rebar Draw3DColCloseDensity(Transform pTransform, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc,
           RebarBarType bartype, string name, string sSteelNo = "")
        {
            List<XYZ> pt = new List<XYZ>();
            double refx = 0, refy, refz; refx = refy = refz = 0;

            // UserToDevice maps drawing units to model coordinates. It is called for every corner,
            // but z is converted only once, so all points share one elevation.
            UserToDevice(x + 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
           
            UserToDevice(z,  ref refz);
            
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x + 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x - 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x - 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));
            // Repeating the first corner closes the loop, so both hook ends sit on the same
            // corner.
            UserToDevice(x + 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
            pt.Add(new XYZ(refx, refy, refz));



          
            // Returns null when Create_reber_Bylines does not produce a bar. Hooks are then
            // skipped and the null reaches the caller.
            Rebar rebar = Create_reber_Bylines(pTransform, pt, pEle, doc, bartype, name, sSteelNo);
            if (null != rebar)
            {
                RebarHookType rebarHookType = GetRebarHookType(135, 10);

                if (null != rebarHookType)
                {
                    rebar.SetHookTypeId(0, rebarHookType.Id);
                    rebar.SetHookTypeId(1, rebarHookType.Id);
                }

            }
            return rebar;
        }
        /// <summary>
        /// Same rectangle as the column stirrup, but it starts and ends at the middle of the +x
        /// side, (x + B/2, y), giving six points. Both hook slots are cleared, so the ends join in
        /// a plain lap on that side.
        /// </summary>
        public Rebar Draw3DWallCloseDensity(Transform pTransform, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, 
           RebarBarType bartype, string name, string sSteelNo = "")
        {
            List<XYZ> pt = new List<XYZ>();
            double refx = 0, refy, refz; refx = refy = refz = 0;

            UserToDevice(x + 0.5f * fTempB, y,  ref refx, ref refy);
            UserToDevice(z, ref refz);
           
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x + 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x - 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));

            UserToDevice(x - 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
            
            pt.Add(new XYZ(refx, refy, refz));
            UserToDevice(x + 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
            pt.Add(new XYZ(refx, refy, refz));
            // The last point returns to the mid-side start, closing the loop there instead of at a
            // corner.
            UserToDevice(x + 0.5f * fTempB, y, ref refx, ref refy);
            pt.Add(new XYZ(refx, refy, refz));



          
            Rebar rebar =Create_reber_Bylines(pTransform, pt, pEle, doc, bartype, name, sSteelNo);
            if (null != rebar)
            {
                // InvalidElementId removes any hook that the bar type or creation call may have
                // applied.
                rebar.SetHookTypeId(0,ElementId.InvalidElementId);
                rebar.SetHookTypeId(1, ElementId.InvalidElementId);
            }

            return rebar;
        }
        /// <summary>
        /// Builds an open, unhooked U of four points around a B by H rectangle. bLeft chooses which
        /// x side stays open. With true the path runs (-,-), (+,-), (+,+), (-,+), so the -x side is
        /// open. With false it mirrors this and the +x side is open.
        /// </summary>
        public Rebar Draw3DBeamWallCloseDensity(Transform pTransform, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, 
            RebarBarType bartype, string name, string sSteelNo = "",bool bLeft=true)
        {
            List<XYZ> pt = new List<XYZ>();
            double refx = 0, refy, refz; refx = refy = refz = 0;

            // Elevation is converted once, before either branch, and shared by all four points.
            UserToDevice(z, ref refz);
            if (false == bLeft)
            {
                UserToDevice(x + 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));

                UserToDevice(x - 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));

                UserToDevice(x - 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));
                UserToDevice(x + 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));
            }
            else
            {
                UserToDevice(x - 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));
                UserToDevice(x + 0.5f * fTempB, y - 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));

                UserToDevice(x + 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));
                UserToDevice(x - 0.5f * fTempB, y + 0.5f * fTempH, ref refx, ref refy);
                pt.Add(new XYZ(refx, refy, refz));
            }
          
            Rebar rebar =Create_reber_Bylines(pTransform, pt, pEle, doc, bartype, name, sSteelNo);
            if (null != rebar)
            {
                rebar.SetHookTypeId(0, ElementId.InvalidElementId);
                rebar.SetHookTypeId(1, ElementId.InvalidElementId);
            }

            return rebar;
        }
        /// <summary>
        /// Produces the full fabrication drawing set for one precast column. It sets up styles and
        /// a 3D view, then calls the template, section, 3D, schedule and tagging steps in turn on
        /// the shared graph group.
        /// </summary>
        public void PreColWorkDraw(Element pEle)
        {
            // Compares the exact runtime type, so only FamilyInstance itself passes. Any subclass
            // returns here as well.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pFamilyEle = (FamilyInstance)pEle;
            Transform pTransform = pFamilyEle.GetTransform();
            // Requires BasisX.X and BasisY.Y to be within 0.001 of 1, meaning no rotation.
            // Otherwise it shows a message box and draws nothing.
            if (Math.Abs(pTransform.BasisX.X - 1) > 0.001 || Math.Abs(pTransform.BasisY.Y - 1.0) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show("提示：预制柱竖放不旋转才能自动画加工图！");
                return;
            }

            // Copies the command data and UI document from the main graph group into the working
            // state, so the drawing helpers there use the same Revit session.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            // A new canvas window is created on every call, so settings from a previous run do not
            // carry over.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            // Text height 0.0025 is passed to GetRevitTextNodeType. The type it returns becomes
            // the document default for new text notes.
            float textht = 0.0025f;
            TextNoteType pRevitTextType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(textht);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pRevitTextType.Id);


            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // The name is built from textht × 1000 × proportion. 0.0025 × 1000 × 20 + 0.001
            // truncates to 50, giving "GS-50". The +0.001 keeps float error from dropping the
            // value to 49.
            string sName = String.Format("GS-{0}",(short)(textht * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion+0.001));
            // 0.0025 × 1000 + 0.001 = 2.501, and the cast to short truncates this to 2.
            double dText = (short)(textht * 1000 + 0.001);
            ElementType pDimElementType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sName, 0.8, 4, 1, 4, 1, "Revit",
                dText, new Autodesk.Revit.DB.Color(0, 0, 0),1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimElementType;
            // Making the dimension style the document default lets linear dimensions created
            // without an explicit type use it.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDimElementType.Id);



            string sViewName = "";

            // The view name is the symbol name plus a fixed suffix, so each column type gets its
            // own 3D view name.
            sViewName = pFamilyEle.Symbol.Name + "柱三维真实图";
            View3D pView3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel =ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.Realistic; 
        

             // Rebar visibility is set for the new view before the drawing steps run.
             SetSteelShowIn3DView(pEle, pView3D, true, true);


            TGsGlobal.States.GraphGroup.DrawColTemplate(pEle);

            TGsGlobal.States.GraphGroup.DrawColSect11(pEle);
            TGsGlobal.States.GraphGroup.DrawColSect22(pEle);
            TGsGlobal.States.GraphGroup.DrawColSect33(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreCol(pEle);

            // Each schedule gets a fixed name and is created in the active document.
            sViewName="预制柱参数表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateColParamSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            sViewName = "预制柱配筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateColSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            sViewName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);



            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();

            TGsGlobal.States.GraphGroup.FormPreColJGWorkDraw(pEle);

        }
        }
        
    }

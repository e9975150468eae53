/*
 * Adds dimension chains for precast wall instances and for precast instances whose family name
 * carries the slab marker, in a Revit plan drawing. MarkPrecastWall finds one wall's reference
 * point and angle. It asks LookNearPrecastWall and LookNearAxisLine for gaps to collinear
 * neighbouring walls and to crossing grid lines on each side, then lays out points along the wall
 * axis and hands them to FormPrecastInter. AddPrecastSlabSize dimensions each slab on the view's
 * level, then scans the interval objects in the shared graph list and labels or dimensions small
 * gaps between collinear intervals. Points move between Revit and user coordinates through
 * UserToDevice and DeviceToUser, and both searches return zero through their ref parameters when
 * nothing qualifies.
 */
using System;
using System.Linq;
// Revit API wrapper
using Autodesk.Revit.DB;
// Revit API UI framework 
using Autodesk.Revit.UI;
using System.Windows;



namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {

       /// <summary>
       /// Finds the nearest grid line past one end of a wall segment whose centre is (xx0, yy0),
       /// half-length fLen and direction fAngle in degrees. bLeft false looks along the direction
       /// and true looks against it. The result is the gap from the segment end to a grid that
       /// crosses the axis, accepted in (-0.001, 1.0], with the smallest kept. Example: fAngle 0,
       /// centre (0,0), fLen 2, vertical grid at x = 2.5 from y = -5 to 5 gives 2.5 - 2 = 0.5.
       /// </summary>
       public void LookNearAxisLine(Autodesk.Revit.DB.FilteredElementCollector collectorAxis, bool bLeft, float xx0, float yy0, float fLen, float fAngle, ref float fDist)
       {

           // Zero means no grid was found. Callers only use results above 0.001, so a grid lying
           // exactly at the end counts the same as none.
           fDist = 0;

           // Cos and sin form the unit vector along the wall. Dot products with it give distances
           // along the axis, and the form -dx*sin + dy*cos gives offsets across it.
           float axisMakeAngle = (float)Math.Cos(fAngle * Math.PI / (float)180.0);	//视口倾斜角余弦
           float axisMakeAngle1 = (float)Math.Sin(fAngle * Math.PI / (float)180.0);	//视口倾斜角正弦

           float distx, disty;
           float rDist,lDist;
           // Marks that no grid has been accepted yet, so the first hit replaces the initial zero
           // instead of being compared with it.
           bool bjut = true;

           foreach (Element e in collectorAxis)
           {

               // Grids whose curve is not a straight Line come back null and are skipped.
               Autodesk.Revit.DB.Line line = (e as Grid).Curve as Autodesk.Revit.DB.Line;
               if (null == line)
               {
                   continue;
               }
        

               Autodesk.Revit.DB.XYZ xyz1 = line.GetEndPoint(0);
               Autodesk.Revit.DB.XYZ xyz2 = line.GetEndPoint(1);

               float x1 = 0, x2 = 0, y1 = 0, y2 = 0;

               // Brings both endpoints into the same user coordinates as xx0 and yy0 before any
               // comparison.
               TGsGlobal.States.GraphGroup.DeviceToUser(ref x1, ref y1, xyz1.X, xyz1.Y);
               TGsGlobal.States.GraphGroup.DeviceToUser(ref x2, ref y2, xyz2.X, xyz2.Y);

               // Coarse box test: a grid is dropped when the centre lies more than fLen + 1 beyond
               // both endpoints along x or along y, because it cannot then be within reach of
               // either end.
               if (xx0 > x1 + fLen+1f && xx0 > x2 + fLen+1f)
               {
                   continue;
               }
               if (xx0 < x1 - fLen-1f && xx0 < x2 - fLen-1f)
               {
                   continue;
               }

               if (yy0 > y1 + fLen+1f && yy0 > y2 + fLen+1f)
               {
                   continue;
               }
               if (yy0 < y1 - fLen-1f && yy0 < y2 - fLen-1f)
               {
                   continue;
               }

               // The grid direction turned by 90 degrees must match fAngle within 1 degree, or
               // differ by 180 or 360. This keeps only grids perpendicular to the wall, whichever
               // way they were drawn.
               distx = TGsGlobal.GetAngle(x1, y1, x2, y2);//线段的角度
               distx += 90;
               if (distx >= 360)
               {
                   distx -= 360;
               }

               distx = (float)Math.Abs(distx - fAngle);
               if (distx >= 1 && Math.Abs(distx - 180.0f) >= 1 && Math.Abs(distx - 360.0f) >= 1)
               {
                   continue;
               }

               float xx, yy;

               // Signed offsets of the two endpoints from the wall's axis line. A product below
               // -0.001 means they lie on opposite sides, so the grid crosses the axis. A grid
               // that only touches it, or lies wholly on one side, is rejected.
               xx = -(x1 - xx0) * axisMakeAngle1 + (y1 - yy0) * axisMakeAngle;
               yy = -(x2 - xx0) * axisMakeAngle1 + (y2 - yy0) * axisMakeAngle;


               if (xx * yy >= -0.001f)
               {
                   continue;
               }

               if (bLeft == false)
               {
                   // Projects the grid midpoint onto the axis and subtracts the half-length,
                   // giving the distance past the positive end. Using the midpoint works because
                   // the grid was already checked to be perpendicular.
                   rDist = (float)((0.5f*(x1+x2) - xx0) * axisMakeAngle + (0.5f * (y1 + y2) - yy0) * axisMakeAngle1 - fLen);
                   // Grids up to 1.0 past the end are accepted, with a tiny negative tolerance for
                   // a grid on the end itself. Among several, the smaller gap wins.
                   if (rDist <= 1.000f && rDist > -0.001f)
                   {
                       if (bjut == true)
                       {
                           fDist = rDist;
                           bjut=false;
                       }
                       else
                       {
                           if (fDist > rDist)
                           {
                               fDist = rDist;
                           }
                       }
                   }
               }
               else
               {
                   // Same gap measured past the negative end: the projection is negated so
                   // distances beyond that end come out positive.
                   lDist = (float)(-((0.5f*(x1+x2)- xx0) * axisMakeAngle + (0.5f * (y1 + y2) - yy0) * axisMakeAngle1)- fLen);
                   if (lDist <= 1.000f && lDist > -0.001f)
                   {
                       if (bjut == true)
                       {
                           fDist = lDist;
                           bjut = false;
                       }
                       else
                       {
                           if (fDist > lDist)
                           {
                               fDist = lDist;
                           }
                       }
                   }
               }          
            }

       }

       /// <summary>
       /// Looks for the first precast wall on pDownLevel, other than pFamilyInstance1, that is
       /// parallel to and on the same axis line as the segment centred at (xx0, yy0), and just
       /// beyond one end. fLen is the half-length including the outer extension on the searched
       /// side, and fLen1 is the half-length without it. fOutDist receives the gap between outer
       /// extensions, and fConcreteDist the gap between the walls' structural ends.
       /// </summary>
       public void LookNearPrecastWall(Autodesk.Revit.DB.FamilyInstance pFamilyInstance1, Autodesk.Revit.DB.FilteredElementCollector collectorPrecast, Autodesk.Revit.DB.Level pDownLevel, bool bLeft, 
                                       float xx0, float yy0, float fLen,float fLen1, float fAngle, ref float fOutDist,ref float fConcreteDist)
       {
           // Both outputs stay zero unless a neighbour qualifies.
           fOutDist = fConcreteDist = 0;
           //标注预制墙  

           float makeangle = (float)Math.Cos(fAngle * Math.PI / (float)180.0);	//视口倾斜角余弦
           float makeangle1 = (float)Math.Sin(fAngle * Math.PI / (float)180.0);	//视口倾斜角正弦

           float distx,disty;
           distx = disty = 0;
           double ddx = 0;

           Autodesk.Revit.DB.XYZ p1;
           double xx2, yy2;
           xx2 = yy2 = 0;

           // The user origin is converted to device units, placed through each instance's
           // transform and converted back. This gives that instance's reference point in user
           // coordinates.
           UserToDevice(0, 0, ref xx2, ref yy2);

           float distw = 0;
           float distm, distl, distr;
           distr = distl = distm = distw;

           float fdist1,fdist2,fdist3,fdist4,fdist5,fdist6,fdist7;
           fdist7 = fdist6 = fdist5 = fdist4 = fdist3 = fdist2 = fdist1 = distw;

           foreach (FamilyInstance fam in collectorPrecast)
           {
               // Only instances whose family name contains the wall marker, that sit on the given
               // level, and that are not the wall being dimensioned are considered.
               if (fam.Symbol.Family.Name.Contains("预制墙") == false || fam.LevelId != pDownLevel.Id || fam.Id == pFamilyInstance1.Id)
               {
                   continue;
               }

               GetAFamilyInstanceAngle(fam, ref ddx);

               distx = (float)ddx;

               distx = (float)Math.Abs(distx - fAngle);
               // Parallel test: angles within 1 degree, or 360 apart. A wall whose angle differs
               // by 180 is not matched here.
               if (distx >= 1 && Math.Abs(distx - 360.0f) >= 1)
               {
                   continue;
               }

               //将墙的尺寸信息放置到Graph中进行标注

               Autodesk.Revit.DB.Transform tran = fam.GetTransform();
               // Without a transform the device-unit origin is used as it stands.
               p1 = new Autodesk.Revit.DB.XYZ(xx2, yy2, 0);
               if (tran != null)
               {
                   p1 = tran.OfPoint(p1);
               }

               // distx, which held the angle difference, is reused as the neighbour's reference x.
               DeviceToUser(ref distx, ref disty, p1.X, p1.Y);

             

               // Sizes are reset before each query. A neighbour whose size lookup fails is skipped
               // entirely.
               distm = distl = distr = distw;
               if (TGsGlobal.States.GraphGroup.GetPreWallSize(fam, ref distr,  ref distl,  ref distm) == false)
               {
                   continue;
               }

               fdist7 = fdist6 = fdist5 = fdist4 = fdist3 = fdist2 = fdist1 = distw;

               // Neighbours that report outer-wall extensions are handled here. Every path in this
               // branch either continues or returns, so they never reach the non-outer test below.
               if (TGsGlobal.States.GraphGroup.GetPreOutWallSize(fam, ref fdist1, ref fdist2, ref fdist3, ref fdist4, ref fdist5, ref fdist6, ref fdist7) == true)
               {
                   // The neighbour's reference point must lie on the axis line, within 0.001
                   // across it.
                   if(Math.Abs(-(distx - xx0) * makeangle1 + (disty - yy0) * makeangle) >=0.001f)
                   {
                       continue;
                   }   

                     if (bLeft == false)
                     {
                         // Gap past the positive end, from the current outer end to the
                         // neighbour's negative-side extension fdist6. Example: centre 0, fLen
                         // 1.7, neighbour at 3.4 with half-length 1.5 and fdist6 0.2 gives 0.0,
                         // and the concrete gap is 3.4 - 1.5 - 1.5 = 0.4.
                         fdist3 = (float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1 - fLen - 0.5f * distl - fdist6);

                         // Gaps over 0.5, or clearly negative, skip this neighbour. The first
                         // neighbour in collector order that fits ends the search, which need not
                         // be the closest.
                         if (fdist3 > 0.5f || fdist3 <= -0.001f)
                         {
                             continue;
                         }
                         fOutDist = fdist3;
                         // The concrete gap uses fLen1, so neither wall's outer extension is
                         // included.
                         fConcreteDist = (float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1 - fLen1 - 0.5f * distl);
                         return;
                     }
                     else
                     {
                         // Mirror of the right-side case: the projection is negated, and the
                         // neighbour's positive-side extension fdist7 faces this end.
                         fdist3 = -(float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1) - fLen - 0.5f * distl-fdist7;
                         if (fdist3 > 0.5f || fdist3 <= -0.001f)
                         {
                             continue;
                         }

                         fOutDist = fdist3;
                         fConcreteDist = -(float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1) - fLen1 - 0.5f * distl;
                         return;

                     }

               }

               //非预制外墙
               if (Math.Abs(-(distx - xx0) * makeangle1 + (disty - yy0) * makeangle) < 0.001f)
               {
                   // For a neighbour without outer extensions only the concrete gap is measured,
                   // and fOutDist stays zero.
                   if (bLeft == false)
                   {
                       fdist3 = (float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1 - fLen1 - 0.5f * distl);

                       if (fdist3 > 0.5f || fdist3 <= -0.001f)
                       {
                           continue;
                       }
                       // Reports no outer gap, since this neighbour has no outer extension to
                       // measure from.
                       fOutDist = 0;
                       fConcreteDist =  fdist3;
                       return;
                   }
                   else
                   {
                       // Left-side version: the negated projection measures past the negative end.
                       fdist3 = -(float)((distx - xx0) * makeangle + (disty - yy0) * makeangle1) - fLen1 - 0.5f * distl;
                       if (fdist3 > 0.5f || fdist3 <= -0.001f)
                       {
                           continue;
                       }

                       fOutDist = 0;
                       fConcreteDist = fdist3;
                       return;

                   }
               }
               
               
           }


       }

       /// <summary>
       /// Builds the dimension chains for one precast wall. It reads the wall's sizes and whether
       /// it is an outer wall, finds its reference point and angle, and runs the neighbour and grid
       /// searches on both sides. It then fills fArray with positions along the axis, measured from
       /// the wall centre, for the family-name layout that applies. Outer walls get two chains, one
       /// including the outer extensions and one with structural ends only. Other walls get a
       /// single chain.
       /// </summary>
       public void MarkPrecastWall(Autodesk.Revit.DB.FamilyInstance pFamilyInstance, Autodesk.Revit.DB.FilteredElementCollector collectorPrecast,Autodesk.Revit.DB.FilteredElementCollector collectorAxis, 
                            Autodesk.Revit.DB.Level pDownLevel)
       {
           float distw = 0;
           float distl, distr, distm;
           distr = distl = distm = distw;

           // Without sizes nothing is drawn. distl is the length along the axis, since every
           // position is built from ±0.5 * distl.
           if (TGsGlobal.States.GraphGroup.GetPreWallSize(pFamilyInstance,  ref distr, ref distl, ref distm) == false)
           {
               return;
           }

           float distz, dista, distb, distx, disty;
           dista = distz = disty = distx = distb = 0;

           //判断是否是预制外墙
           float fdist1, fdist2, fdist3, fdist4, fdist5, fdist6, fdist7;
           fdist7 = fdist6 = fdist5 = fdist4 = fdist3 = fdist2 = fdist1 = distw;

           // When this succeeds the wall has outer extensions: fdist6 on the negative side and
           // fdist7 on the positive side, as the inserted positions show.
           bool bOutWall = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamilyInstance, ref fdist1, ref fdist2, ref fdist3, ref fdist4, ref fdist5, ref fdist6, ref fdist7);

         

           short len = 0;
           // Shared position buffer of 100 entries. len counts the entries in use and is passed by
           // reference to InsertXY.
           float[] fArray = new float[100];
           len = 0;
           // Scale-dependent spacing unit taken from the canvas proportion. Chain offsets are
           // multiples of it (fLen, 4 * fLen, 6 * fLen).
           float fLen = (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001f;

           float xx0, yy0;
           xx0 = yy0 = 0;

           float distLeft,distRight;
           distLeft=distRight=0;

           double ddx = 0;



           // The reference point is found as in LookNearPrecastWall, so the neighbour distances
           // and this wall's centre share one frame.
           Autodesk.Revit.DB.Transform tran = pFamilyInstance.GetTransform();

           GetAFamilyInstanceAngle(pFamilyInstance, ref ddx);

           distx = (float)ddx;

           double xx2=0, yy2=0;

           UserToDevice(0, 0, ref xx2, ref yy2);

           Autodesk.Revit.DB.XYZ p1 = new Autodesk.Revit.DB.XYZ(xx2, yy2, 0);

           if (tran != null)
           {
               p1 = tran.OfPoint(p1);
           }
           DeviceToUser(ref xx0, ref yy0, p1.X, p1.Y);

         

           // Right-side neighbour search: the outer gap goes to distLeft and the concrete gap to
           // distRight, as the variables are named.
           LookNearPrecastWall(pFamilyInstance,collectorPrecast, pDownLevel, false, xx0, yy0, 0.5f*distl+fdist7, 0.5f*distl, distx, ref distLeft, ref distRight);

           // Distance from the structural positive end to a crossing grid, in dista.
           LookNearAxisLine(collectorAxis,false, xx0,yy0,0.5f*distl,distx, ref dista);

           // Left-side neighbour search, measured from this wall's negative outer extension
           // fdist6.
           LookNearPrecastWall(pFamilyInstance, collectorPrecast, pDownLevel, true, xx0, yy0, 0.5f * distl + fdist6, 0.5f * distl, distx, ref disty, ref distb);

           // The left grid is looked up only when no left neighbour was found. Otherwise distz
           // stays zero and no grid point is added at that end.
           if (disty < 0.001f && distb < 0.001f)
           {
               LookNearAxisLine(collectorAxis,true, xx0, yy0, 0.5f * distl, distx, ref distz);
           }
  

           // Three layouts, chosen by family-name markers: one marker for no opening, three
           // markers for two openings, and every other name for one opening.
           if (pFamilyInstance.Symbol.Family.Name.Contains("无洞口"))
           {
               if (bOutWall == true)
               {
                   // Outer chain points: outer and structural ends on both sides. Example: distl
                   // 3, fdist6 0.2, fdist7 0.3 gives -1.7, -1.5, 1.5, 1.8.
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - fdist6, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7, ref len, fArray, null, 1, 0.01f);
                   // The outer gap to the right neighbour is added past the positive outer end,
                   // and only when it exceeds 0.001.
                   if (distLeft > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7 + distLeft, ref len, fArray, null, 1, 0.01f);
                   }

                   // First chain, with flag true, at offset 0.5 * distr + fdist1 + fdist5 + fLen.
                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);


                   // Resets the count so the second chain overwrites fArray from the start.
                   len = 0;
                   // Second chain: structural ends, plus the concrete gap to the right neighbour
                   // and the grid gaps on both sides.
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl,  ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz, ref len, fArray, null, 1, 0.01f);
                   }

                   // Drawn with flag false and a second offset of 0.5 * distr + 4 * fLen, unlike
                   // the first chain.
                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, false, 0.5f * distr + fdist1 + fdist5 + fLen, 0.5f * distr + 4.0f * fLen, 6.0f * fLen, len, fArray, distx, true);

               }
               else
               {
                   // Non-outer wall: one chain of structural ends, neighbour concrete gap and grid
                   // gaps.
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);

                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz , ref len, fArray, null, 1, 0.01f);
                   }
                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);
               }
           }
           else if (pFamilyInstance.Symbol.Family.Name.Contains("洞2") == true || pFamilyInstance.Symbol.Family.Name.Contains("窗2") == true || pFamilyInstance.Symbol.Family.Name.Contains("门2") == true)
           {
               // Sizes of two openings. Each is given as an offset from the negative end (ln) and
               // a width (rn), plus lm and rm, which are only checked for being non-zero.
               float fdistln, fdistlm, fdistrn, fdistrm, fdistln1, fdistlm1, fdistrn1, fdistrm1;
               fdistlm1 = fdistrn1 = fdistln1 = fdistrm1 = fdistlm = fdistrn = fdistln = fdistrm = 0;

               bool bjut2=false;

               bool bjut1 = TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance,  ref fdistln, ref fdistlm, ref fdistrn, ref fdistrm);
               // The second opening is queried only when the first reports non-zero rn and rm.
               if (bjut1 == true && Math.Abs(fdistrn) >= 0.001f && Math.Abs(fdistrm) >= 0.001f)
               {
                   bjut2 = TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFamilyInstance, ref fdistln1, ref fdistlm1, ref fdistrn1, ref fdistrm1);
                   if (bjut2 == true && Math.Abs(fdistrn1) >= 0.001f && Math.Abs(fdistrm1) >= 0.001f)
                   {
                       // Swaps the openings so the first one ends nearer the negative end.
                       // Example: first at 2 with width 1 ends at 3, and second at 0.5 with width
                       // 1 ends at 1.5, so they swap.
                       if (fdistln + fdistrn > fdistln1 + fdistrn1)
                       {
                           float fgg, fhh, fjj, fkk;
                           fgg = fdistln;
                           fhh = fdistlm;
                           fjj = fdistrn;
                           fkk = fdistrm;

                           fdistln = fdistln1;
                           fdistlm = fdistlm1;
                           fdistrn = fdistrn1;
                           fdistrm = fdistrm1;

                           fdistln1 = fgg;
                           fdistlm1 = fhh;
                           fdistrn1 = fjj;
                           fdistrm1 = fkk;
                       }
                   }

               }

               if (bOutWall == true)
               {

                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - fdist6, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7, ref len, fArray, null, 1, 0.01f);

                   // In the outer chain, opening edges are added only when both openings report
                   // non-zero sizes.
                   if (bjut1 == true && Math.Abs(fdistrn) >= 0.001f && Math.Abs(fdistrm) >= 0.001f)
                   {
                       if (bjut2 == true && Math.Abs(fdistrn1) >= 0.001f && Math.Abs(fdistrm1) >= 0.001f)
                       {
                           TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl +fdistln, ref len, fArray, null, 1, 0.01f);
                           TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn +fdistln, ref len, fArray, null, 1, 0.01f);
                           TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl +fdistln1, ref len, fArray, null, 1, 0.01f);
                           TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn1 + fdistln1, ref len, fArray, null, 1, 0.01f);
                       }
                   }


                   if (distLeft > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7 + distLeft, ref len, fArray,null, 1, 0.01f);
                   }

                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);


                   len = 0;
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz, ref len, fArray, null, 1, 0.01f);
                   }

                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, false, 0.5f * distr + fdist1 + fdist5 + fLen, 0.5f * distr + 4.0f * fLen, 6.0f * fLen, len, fArray, distx, true);


               }
               else
               {
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);

                   // Each opening edge is placed at -0.5 * distl + offset, and at that point plus
                   // the width.
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistln, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn + fdistln, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistln1, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn1 + fdistln1, ref len, fArray, null, 1, 0.01f);

                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz, ref len, fArray, null, 1, 0.01f);
                   }
                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);
               }
           }
           else
           {

               //预制墙上带有一个洞口
               float fdistln, fdistlm, fdistrn, fdistrm;
     
               // Single-opening case: one set of sizes from GetPreWallHoleSize.
               fdistlm  = fdistrn  = fdistln  = fdistrm = 0;

               bool bjut1 = TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance, ref fdistln, ref fdistlm, ref fdistrn, ref fdistrm);

               if (bOutWall == true)
               {

                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - fdist6, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7, ref len, fArray, null, 1, 0.01f);

                   // The opening edges are added only when the lookup succeeded and its rn and rm
                   // are non-zero.
                   if (bjut1 == true && Math.Abs(fdistrn) >= 0.001f && Math.Abs(fdistrm) >= 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistln, ref len, fArray, null, 1, 0.01f);
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn + fdistln, ref len, fArray, null, 1, 0.01f);
                   }

                   if (distLeft > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + fdist7 + distLeft,ref len, fArray, null, 1, 0.01f);
                   }

                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);


                   len = 0;
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz, ref len, fArray, null, 1, 0.01f);
                   }

                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, false, 0.5f * distr + fdist1 + fdist5 + fLen, 0.5f * distr + 4.0f * fLen, 6.0f * fLen, len, fArray, distx, true);


               }
               else
               {
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl, ref len, fArray, null, 1, 0.01f);

                   // Opening start and end, measured from the negative structural end.
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistln, ref len, fArray, null, 1, 0.01f);
                   TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl + fdistrn + fdistln, ref len, fArray, null, 1, 0.01f);

                   if (distRight > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + distRight, ref len, fArray, null, 1, 0.01f);
                   }
                   if (dista > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(0.5f * distl + dista, ref len, fArray, null, 1, 0.01f);
                   }
                   if (distz > 0.001f)
                   {
                       TGsGlobal.WStates.GraphGroup.InsertXY(-0.5f * distl - distz, ref len, fArray, null, 1, 0.01f);
                   }
                   TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, true, 0.5f * distr + fdist1 + fdist5 + fLen, 0.0f * fLen, 6.0f * fLen, len, fArray, distx, true);
               }
              
           }

      

       }

       /// <summary>
       /// Adds a two-point width chain for each precast instance on the current view level whose
       /// family name carries the slab marker. It then scans every line-interval object in the
       /// shared graph list for pairs that are collinear and nearly touching. Touching pairs get an
       /// "MF" label. Pairs up to 0.5 apart get a "JF" label and a new interval of the gap rounded
       /// to thousandths, passed through OrderInterval. Both objects of each matched pair are
       /// flagged as picked.
       /// </summary>
       public void AddPrecastSlabSize(Autodesk.Revit.DB.FilteredElementCollector collectorPrecast, Autodesk.Revit.DB.View pView, 
                                      Autodesk.Revit.DB.Level pCurrentViewLevel)
       {
           short len =0 ;
           float[] fArray = new float[100];
           len = 0;
           // Subtracted from the half-width to place each slab chain slightly inside the slab
           // edge.
           float jut = 0.5f;

           double ddx = 0;
           float angle;
           float xx0, yy0;
           xx0 = yy0 = 0;

           double x1, y1;
           x1 = y1 = 0;
          

           // Side flag passed to FormPrecastInter for every slab chain.
           bool bdg = false;

           Autodesk.Revit.DB.Transform tran;
           Autodesk.Revit.DB.XYZ p1;

           foreach (FamilyInstance fam in collectorPrecast)
           {
               // Skips instances on other levels and families without the slab marker.
               if (fam.LevelId != pCurrentViewLevel.Id || fam.Symbol.Family.Name.Contains("叠合底板") == false)
               {
                   continue;
               }

               float distx = 0;
               float disty = 0;
               float distz = 0;
               float distw = 0;

               // A failed size lookup returns from the whole method, so the interval scan below
               // does not run either.
               if (TGsGlobal.States.GraphGroup.GetPreSlabSize(fam, ref distz, ref disty, ref distw,  ref distx) == false)
               {
                   return;
               }

               tran = fam.GetTransform();

               GetAFamilyInstanceAngle(fam, ref ddx);

               angle = (float)ddx;

               // The slab's reference point is found the same way as for walls: origin to device
               // units, through the transform, and back.
               UserToDevice(0, 0, ref x1, ref y1);
               p1 = new Autodesk.Revit.DB.XYZ(x1, y1, 0);

               if (tran != null)
               {
                   p1 = tran.OfPoint(p1);
               }

               DeviceToUser(ref xx0, ref yy0, p1.X, p1.Y);

               len = 2;
       
               // Example: distz 6 gives points -3 and 3 about the reference point, and disty 2
               // gives an offset of 0.5 * 2 - 0.5 = 0.5.
               fArray[0] = -0.5f*distz;
               fArray[1] = 0.5f*distz;

               TGsGlobal.WStates.GraphGroup.FormPrecastInter(xx0, yy0, bdg, 0.0f, 0.0f, 0.5f*disty - jut, len, fArray, angle, false);      
           }

                     //添加预制底板尺寸

           float distx1,disty1;
           float angle1;

           float distx2, disty2, xxbb;
           float angle2;
           float dist, dist1, dist2;


           // Second pass over the interval objects in the shared graph list. Nothing is scanned
           // when the list head is null.
           if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
           {
               TLinkedListNode<TWGraph> pListNode = TGsGlobal.WStates.GraphGroup.GraphHead.First;
               // The loops stop at the node that was last when the pass began, so nodes added
               // after it, such as intervals this pass may create, are not visited.
               TLinkedListNode<TWGraph> pListNodeLast = TGsGlobal.WStates.GraphGroup.GraphHead.Last;

               //扫描文字标注信息
               if (TGsGlobal.WStates.GraphGroup.GraphHead.First != null)
               {
                   do
                   {
                       // Objects that are not line intervals are stepped over, ending the scan
                       // once the saved last node is reached.
                       if (pListNode.Value.GetGraphType() != (int)tWLineType.TWLINEINTERVAL)
                       {
                           if (pListNode.Value == pListNodeLast.Value)
                           {
                               break;
                           }
                           pListNode = pListNode.Next;
                           continue;
                       }

                       TWLineInterval twLine1 = (TWLineInterval)(pListNode.Value);

                       // The direction of the first interval gives the unit vector (aa, bb), used
                       // for along and across distances.
                       angle1 = TGsGlobal.GetAngle(twLine1.x1, twLine1.y1, twLine1.x2, twLine1.y2);

                       float aa, bb;

                       aa = (float)(Math.Cos(angle1 * Math.PI / 180.0));
                       bb = (float)(Math.Sin(angle1 * Math.PI / 180.0));
                       // Text angle, perpendicular to the interval and flipped by 180 when it
                       // falls in [92, 272). Example: angle 180 gives 270, which flips to 90.
                       // Angle 90 gives 180, which flips to 0.
                       distx1 = angle1 + 90;
                       if (distx1 >= 360)
                       {
                           distx1 -= 360;
                       }
                       if (distx1 >= 92 && distx1 < 272)
                       {
                           distx1 += 180;
                           if (distx1 >= 360)
                           {
                               distx1 -= 360;
                           }
                       }


                       // The inner scan visits every interval in the list, including those before
                       // the current one, but never pairs an object with itself.
                       TLinkedListNode<TWGraph> pListNode1 = TGsGlobal.WStates.GraphGroup.GraphHead.First;

                       do
                       {
                           if (pListNode1.Value.GetGraphType() == (int)tWLineType.TWLINEINTERVAL && pListNode.Value != pListNode1.Value)
                           {
                               TWLineInterval twLine2 = (TWLineInterval)(pListNode1.Value);

                               distx2 = TGsGlobal.GetAngle(twLine2.x1, twLine2.y1, twLine2.x2, twLine2.y2);
                               distx2 = (float)Math.Abs(distx2 - angle1);

                               // Same direction within 1 degree, or 360 apart: the gap runs from
                               // the first interval's end point to the second's start point.
                               if (distx2 < 1 || Math.Abs(distx2 - 360.0f) < 1)
                               {
                                   xxbb = (twLine2.x1 - twLine1.x2) * aa + (twLine2.y1 - twLine1.y2) * bb;

                                   // The second start must lie on the first interval's line,
                                   // within 0.001 across it.
                                   if (Math.Abs(-(twLine2.x1 - twLine1.x2) * bb + (twLine2.y1 - twLine1.y2) * aa) < 0.001)
                                   {
                                       // Only gaps up to 0.5 are handled, with a tiny negative
                                       // tolerance for endpoints that coincide.
                                       if (xxbb <= 0.5 && xxbb > -0.001f)
                                       {
                                           // A gap under 0.001 only places the "MF" label at the
                                           // midpoint between the two intervals' m_fLine points.
                                           if (xxbb < 0.001)//说明都在同一个点处
                                           {
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, distx1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (twLine2.m_fLineX1 + twLine1.m_fLineX2), 0.5f * (twLine2.m_fLineY1 + twLine1.m_fLineY2), "MF", out dist, out dist2, 256);
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                           }
                                           else
                                           {
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, distx1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(0.5f * (twLine2.m_fLineX1 + twLine1.m_fLineX2), 0.5f * (twLine2.m_fLineY1 + twLine1.m_fLineY2), "JF", out dist, out dist2, 256);
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                               long linetesm;

                                               // Rounds the gap to the nearest millimetre. For
                                               // example, 0.3 becomes 300, before OrderInterval
                                               // adjusts it.
                                               linetesm = (long)(xxbb * 1000 + 0.5);

                                               TGsGlobal.WStates.GraphGroup.OrderInterval(ref linetesm);

                                               string gg = linetesm.ToString();
                                               // The new interval spans from the first end to the
                                               // second start, with its text at their midpoint and
                                               // the rounded gap as its value.
                                               TGsGlobal.WStates.GraphGroup.FormLineInterval(twLine1.x2, twLine1.y2, twLine2.x1, twLine2.y1, twLine1.m_fLineX2, twLine1.m_fLineY2, twLine2.m_fLineX1, twLine2.m_fLineY1,
                                                                                               (twLine1.x2 + twLine2.x1) * 0.5f, (twLine1.y2 + twLine2.y1) * 0.5f, 0, gg, "预制构件尺寸", true, false);
                                           }

                                           // Both objects of a matched pair are flagged picked.
                                           pListNode.Value.picked = true;
                                           pListNode1.Value.picked = true;
                                       }
                                   }
                               }
                               else if (Math.Abs(distx2 - 180.0f) < 1)
                               {
                                   // Along-axis gap between the two end points, measured in the
                                   // first interval's direction.
                                   xxbb = (twLine2.x2 - twLine1.x2) * aa + (twLine2.y2 - twLine1.y2) * bb;

                                   if (Math.Abs(-(twLine2.x2 - twLine1.x2) * bb + (twLine2.y2 - twLine1.y2) * aa) < 0.001)
                                   {
                                       if (xxbb <= 0.5 && xxbb > -0.001f)
                                       {
                                           // Same labelling as the same-direction case, drawn
                                           // through DrawOnDMiddle and DrawOnMMiddle at the
                                           // midpoint of the two end-side m_fLine points.
                                           if (xxbb < 0.001)//说明都在同一个点处
                                           {
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, distx1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(0.5f * (twLine2.m_fLineX2 + twLine1.m_fLineX2), 0.5f * (twLine2.m_fLineY2 + twLine1.m_fLineY2), "MF", out dist, out dist2, 256);
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                           }
                                           else
                                           {
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, distx1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(0.5f * (twLine2.m_fLineX2 + twLine1.m_fLineX2), 0.5f * (twLine2.m_fLineY2 + twLine1.m_fLineY2), "JF", out dist, out dist2, 256);
                                               TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                               long linetesm;

                                               // Rounded to thousandths, as in the same-direction
                                               // case, then passed through OrderInterval.
                                               linetesm = (long)(xxbb * 1000 + 0.5);
                                               TGsGlobal.WStates.GraphGroup.OrderInterval(ref linetesm);

                                               string gg = linetesm.ToString();
                                               TGsGlobal.WStates.GraphGroup.FormLineInterval(twLine1.x2, twLine1.y2, twLine2.x2, twLine2.y2, twLine1.m_fLineX2, twLine1.m_fLineY2, twLine2.m_fLineX2, twLine2.m_fLineY2,
                                                                                                (twLine1.x2 + twLine2.x2) * 0.5f, (twLine1.y2 + twLine2.y2) * 0.5f, 0, gg, "预制构件尺寸", true, false);
                                           }

                                           pListNode.Value.picked = true;
                                           pListNode1.Value.picked = true;
                                       }
                                   }
                               }
                           }

                           // Stops at the saved last node, so intervals appended during the pass
                           // are never paired.
                           if (pListNode1.Value == pListNodeLast.Value)
                           {
                               break;
                           }
                           pListNode1 = pListNode1.Next;
                       } while (pListNode1 != null);

                       if (pListNode.Value == pListNodeLast.Value)
                       {
                           break;
                       }
                       pListNode = pListNode.Next;

                   } while (pListNode != null);
               }

           }



       }

    }
}

/*
 * Extends TGraphGroup with Revit routines for precast parts that are generic-model family
 * instances, recognised by substrings of their family names. One routine writes a per-level table
 * of each part's volume and the share counted as overlap, and adds both into totals held by the
 * caller. Another places number tags on 叠合底板 instances. The rest pick slabs, beams, columns or
 * walls by a point, a rectangle or a given list, and pass each one to SteelSlab, SteelBeam,
 * SteelCol or SteelWall. When the matching formwork flag is set, each picked element is first
 * swapped for a re-oriented copy from PreRotForWorkDraw, and that same element then goes to the
 * formwork drawing step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace PrivoNia
{
    public partial class TGraphGroup:TGraph
    {
        /// <summary>
        /// 获取预制率信息清单
        /// </summary>
        /// <param name="uplevel"></param>
        /// <param name="downlevel"></param>
        /// <param name="pstreamWriter"></param>
        /// <param name="fLayerV"></param>
        /// <param name="fLayerOverlapV"></param>
        /// <param name="iGJNo"></param>
        public void GetPrecastRatioInform(Level uplevel, Level downlevel, StreamWriter pstreamWriter, ref float fLayerV, ref float fLayerOverlapV, ref int iGJNo)
        {
            // Every generic-model instance is counted on the upper level, where the split commands
            // place it (walls and columns under their top level). fLayerV and
            // fLayerOverlapV are reset here, but iGJNo is not, so row numbers keep running across
            // calls made with the same counter.
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Both filters narrow the same collector, so only family instances in the
            // generic-model category are read, and a precast part modelled any other way never
            // appears in the table.
            collector.OfClass(typeof(FamilyInstance));
            BuiltInCategory builtInCategorytemp = BuiltInCategory.OST_GenericModel;
            collector.OfCategory(builtInCategorytemp);

            fLayerV = fLayerOverlapV = 0;
            float Volume, OverlapV;
            String s;
            String sOutName;
            Parameter para;
            // These position variables are shared by every instance in the loop. Each branch
            // refreshes them through GetAFamilyInstancePos and DeviceToUser before reading them,
            // so a failed position lookup leaves that instance's overlap at zero instead of using
            // the last point.
            double dx0, dy0;
            dx0 = dy0 = 0;
            float fDeviceX0, fDeviceY0;
            fDeviceX0 = fDeviceY0 = 0;
            // Each instance produces at most one row, because the two level-matched branches below
            // are exclusive and both need a computed volume before a row is written.
            foreach (Element ele in collector.ToElements())
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    // This name test decides how an instance's overlap is found. "预制梁墙" does
                    // not contain "预制墙", so beam-walls need their own entry here. Because they are
                    // listed here, they never reach the "预制梁" test in the else branch.
                    if (sample.Symbol.Family.Name.Contains("预制墙") || sample.Symbol.Family.Name.Contains("预制梁墙")
                        || sample.Symbol.Family.Name.Contains("预制柱") || sample.Symbol.Family.Name.Contains("预制凸窗")
                        || sample.Symbol.Family.Name.Contains("预制楼梯"))
                    {
                        // Only instances whose level matches uplevel are counted in this branch.
                        if (sample.LevelId == uplevel.Id)
                        {
                            // HOST_VOLUME_COMPUTED is held in Revit's internal cubic feet. An
                            // instance without it gets no row and no number, and it adds nothing
                            // to either total.
                            para = sample.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                            if (para != null)
                            {
                                // Conversion example: 35.3147 cubic feet becomes 1.000 cubic
                                // metre, the value shown with three decimals in the row.
                                Volume = (float)UnitUtils.Convert(para.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                                // The counter advances only for instances that produce a row, so
                                // the numbers stay consecutive within the table.
                                iGJNo++;

                                sOutName = sample.Name;
                                // Overlap defaults to zero. Names matched only by 预制凸窗 or 预制楼梯
                                // fall through every branch below and keep that zero.
                                OverlapV = 0;
                                if (sample.Symbol.Family.Name.Contains("预制墙"))
                                {
                                    // The instance's position is converted to the user coordinates
                                    // that OnWall and OnBeam take, and those lookups search
                                    // uplevel, the same level the instance belongs to.
                                    if (GetAFamilyInstancePos(sample, ref dx0, ref dy0))
                                    {
                                        DeviceToUser(ref fDeviceX0, ref fDeviceY0, dx0, dy0);

                                        // A wall found above a wall or beam of this level first
                                        // counts its whole volume as overlap. The size-based
                                        // figure below replaces that only when the size getters
                                        // succeed.
                                        if (TGsGlobal.States.GraphGroup.OnWall(fDeviceX0, fDeviceY0, uplevel, null) != null ||
                                            TGsGlobal.States.GraphGroup.OnBeam(fDeviceX0, fDeviceY0, uplevel, null) != null)
                                        {   //在上层结构之上
                                            OverlapV = Volume;

                                            float fo0 = 0, fo1 = 0, fo2 = 0, fo3 = 0, fo4 = 0, fo5 = 0, fo6 = 0;
                                            // Success of GetPreOutWallSize gates the size-based
                                            // computation. If it fails, the overlap stays at the
                                            // full volume.
                                            if (TGsGlobal.States.GraphGroup.GetPreOutWallSize(sample, ref fo0, ref fo1, ref fo2, ref fo3, ref fo4, ref fo5, ref fo6))
                                            {
                                                float f3 = 0, f4 = 0, f5 = 0;
                                                if (TGsGlobal.States.GraphGroup.GetPreWallSize(sample, ref f3, ref f4, ref f5))
                                                {
                                                    float f6 = 0, f7 = 0, f8 = 0, f9 = 0;
                                                    // The solid overlap is f3 × f4 × f5, and each
                                                    // opening is subtracted with f3 as its depth. With
                                                    // f3 = 0.2, f4 = 3 and f5 = 2.8 the solid is 1.68; a
                                                    // first hole with f8 = 1.0 and f9 = 1.5 removes 0.3,
                                                    // leaving 1.38.
                                                    OverlapV = f3 * f5 * f4;

                                                    if (TGsGlobal.States.GraphGroup.GetPreWallHoleSize(sample, ref f6, ref f7, ref f8, ref f9))
                                                    {
                                                        OverlapV = OverlapV - f3 * f8 * f9;
                                                    }

                                                    float f10 = 0, f11 = 0, f12 = 0, f13 = 0;
                                                    // A second opening is subtracted the same way,
                                                    // whether or not the first one was found.
                                                    if (TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(sample, ref f10, ref f11, ref f12, ref f13))
                                                    {
                                                        OverlapV = OverlapV - f3 * f12 * f13;
                                                    }

                                                    // The clamp stops large openings from giving a
                                                    // negative overlap that would lower fLayerOverlapV.
                                                    // For example, a 1.0 solid with 1.2 of holes reports
                                                    // 0.
                                                    if (OverlapV < 0)
                                                    {
                                                        OverlapV = 0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (sample.Symbol.Family.Name.Contains("预制梁墙"))
                                {
                                    // Beam-walls are checked only against beams of this level, and
                                    // their overlap is all or nothing: the full volume when a beam
                                    // is found, otherwise zero.
                                    if (GetAFamilyInstancePos(sample, ref dx0, ref dy0))
                                    {
                                        DeviceToUser(ref fDeviceX0, ref fDeviceY0, dx0, dy0);

                                        if (TGsGlobal.States.GraphGroup.OnBeam(fDeviceX0, fDeviceY0, uplevel, null) != null)
                                        {   //在上层结构之上
                                            OverlapV = Volume;
                                        }
                                    }
                                }
                                else if (sample.Symbol.Family.Name.Contains("预制柱"))
                                {
                                    // A column counts its full volume as overlap when OnColumn
                                    // finds a column of uplevel at its position point.
                                    if (GetAFamilyInstancePos(sample, ref dx0, ref dy0))
                                    {
                                        DeviceToUser(ref fDeviceX0, ref fDeviceY0, dx0, dy0);

                                        if (TGsGlobal.States.GraphGroup.OnColumn(fDeviceX0, fDeviceY0, uplevel) != null)
                                        {   //在上层结构之上
                                            OverlapV = Volume;
                                        }
                                    }
                                }

                                // Fields are right-aligned to widths 5, 16, 10, 12 and 12, with
                                // both volumes at three decimals. The embedded \n plus WriteLine's
                                // own line terminator leaves an empty line after every row.
                                s = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}{4,12:F3}\n", iGJNo, sOutName, sample.Id, Volume, OverlapV);
                                pstreamWriter.WriteLine(s);

                                // Both sums grow per row, so fLayerV covers every listed part and
                                // fLayerOverlapV only the overlap share of each.
                                fLayerV += Volume;
                                fLayerOverlapV += OverlapV;
                            }
                        }
                    }
                    else
                    {
                        // Every other generic-model instance, such as composite slabs and beams,
                        // is taken from the upper level too.
                        if (sample.LevelId == uplevel.Id)
                        {
                            // The same volume rule applies as in the first branch: no computed
                            // volume means no row and no number.
                            para = sample.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                            if (para != null)
                            {
                                Volume = (float)UnitUtils.Convert(para.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                                iGJNo++;

                                sOutName = sample.Name;
                                OverlapV = 0;
                                // Any family with 叠合 in its name is checked against slabs. This
                                // test comes before the 预制梁 test, so a name that holds both
                                // substrings is handled as a slab.
                                if (sample.Symbol.Family.Name.Contains("叠合"))
                                {
                                    if (GetAFamilyInstancePos(sample, ref dx0, ref dy0))
                                    {
                                        DeviceToUser(ref fDeviceX0, ref fDeviceY0, dx0, dy0);

                                        // A 叠合 instance counts its full volume as overlap when
                                        // OnSlab finds a slab of uplevel at its position point.
                                        if (TGsGlobal.States.GraphGroup.OnSlab(fDeviceX0, fDeviceY0, uplevel) != null)
                                        {//此板上面有梁或墙或板
                                            OverlapV = Volume;
                                        }
                                    }
                                }
                                else if (sample.Symbol.Family.Name.Contains("预制梁"))
                                {
                                    if (GetAFamilyInstancePos(sample, ref dx0, ref dy0))
                                    {
                                        DeviceToUser(ref fDeviceX0, ref fDeviceY0, dx0, dy0);

                                        // A 预制梁 instance counts its full volume as overlap when
                                        // OnBeam finds a beam of uplevel at its position point.
                                        if (TGsGlobal.States.GraphGroup.OnBeam(fDeviceX0, fDeviceY0, uplevel, null) != null)
                                        {//此板上面有梁
                                            OverlapV = Volume;
                                        }
                                    }
                                }

                                // Rows from both branches share one layout, so the table lists all
                                // part kinds together, in the order the collector returns them.
                                s = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}{4,12:F3}\n", iGJNo, sOutName, sample.Id, Volume, OverlapV);
                                pstreamWriter.WriteLine(s);

                                fLayerV += Volume;
                                fLayerOverlapV += OverlapV;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示叠合底板编号
        /// </summary>
        /// <param name="pView"></param>
        /// <param name="pLevel"></param>
        /// <returns></returns>
        public Boolean ShowDBNo(View pView, Level pLevel)
        {
            // A tag is added for every 叠合底板 instance on pLevel whose three lookups succeed. There
            // is no failing path: the method returns true even when nothing was tagged.
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance));

            BuiltInCategory builtInCategorytemp = BuiltInCategory.OST_GenericModel;
            collector.OfCategory(builtInCategorytemp);

            float tX1, tY1, tX2, tY2;
            tX1 = tY1 = tX2 = tY2 = 0;

            foreach (Element ele in collector.ToElements())
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    if (sample.LevelId == pLevel.Id)
                    {
                        if (sample.Symbol.Family.Name.Contains("叠合底板"))
                        {
                            double dx0, dy0, dx1, dy1, dang;
                            dx0 = dy0 = dx1 = dy1 = dang = 0;
                            // All three lookups must succeed. dang is passed to both
                            // GetAFamilyInstanceBH and GetAFamilyInstanceAngle, and because &&
                            // evaluates left to right, the angle lookup runs last.
                            if (GetAFamilyInstancePos(sample, ref dx0, ref dy0) && GetAFamilyInstanceBH(sample, ref dx1, ref dy1, ref dang) && GetAFamilyInstanceAngle(sample, ref dang))
                            {
                                float fAngle;

                                // tX1/tY1 become the label anchor. tY2 is used below only as a
                                // length for offsetting that anchor.
                                DeviceToUser(ref tX1, ref tY1, dx0, dy0);
                                DeviceToUser(ref tX2, ref tY2, dx1, dy1);

                                fAngle = (float)dang;
                                // The label runs at right angles to the instance angle. Adding 90
                                // and wrapping keeps the value in [0, 360); for example, dang =
                                // 300 gives 390, then 30.
                                fAngle += 90;
                                if (fAngle >= 360)
                                    fAngle -= 360;

                                // Angles that would draw the text upside down are turned by half a
                                // circle. dang = 180 gives 270, then 450, then 90; dang = 0 gives
                                // 90, which lies below 92 and stays as it is.
                                if (fAngle >= 92 && fAngle < 272)
                                {
                                    fAngle += 180;
                                    if (fAngle >= 360)
                                        fAngle -= 360;
                                }

                                // The anchor is pushed a tenth of tY2 along the label direction
                                // for angles in [45, 225), and the opposite way otherwise. For
                                // fAngle = 90 and tY2 = 500, the first branch adds about 0 to tX1
                                // and 50 to tY1.
                                if (fAngle >= 45 && fAngle < 225)
                                {
                                    tX1 = tX1 + 0.1f * tY2 * (float)Math.Cos(fAngle * Math.PI / 180.0);
                                    tY1 = tY1 + 0.1f * tY2 * (float)Math.Sin(fAngle * Math.PI / 180.0);
                                }
                                else
                                {
                                    tX1 = tX1 - 0.1f * tY2 * (float)Math.Cos(fAngle * Math.PI / 180.0);
                                    tY1 = tY1 - 0.1f * tY2 * (float)Math.Sin(fAngle * Math.PI / 180.0);
                                }

                                // 700 is passed on as the tag number, which the overload below
                                // stores through SetEleUseType.
                                AddATag(ele, pView, tX1, tY1, fAngle, 700);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the tag's orientation from ang. A value within 0.1 of 90 gives a vertical tag with
        /// no extra rotation; anything else gives a horizontal tag rotated by ang through
        /// SetEleAngle. ShowDBNo's common result of 90 therefore yields a vertical tag, while 30
        /// yields a horizontal tag turned by 30.
        /// </summary>
        public void AddATag(Element pEle, View pView, float x, float y, float ang, int iTagNum)
        {
            float fTagAngle = 0;
            IndependentTag tempTag = null;
            Boolean bHorn = true;   //水平标记

            fTagAngle = ang;
            if (Math.Abs(fTagAngle - 90.0) < 0.1f)
            {
                fTagAngle = 0;
                bHorn = false;  //竖直标记
            }

            tempTag = AddATag(pEle, pView, x, y, iTagNum, bHorn);
            // A null tag, which happens when no view is given, skips the rotation step.
            if (tempTag != null)
            {
                TGsGlobal.States.GraphGroup.SetEleAngle(tempTag, fTagAngle);
            }
            return;
        }

        /// <summary>
        /// Converts the user-space point to model coordinates with z = 0, creates a category tag at
        /// that point in pView, and stores iUseType on it through SetEleUseType. Returns null only
        /// when pView is null. Like any Revit model change, it needs an open transaction, which it
        /// does not start itself.
        /// </summary>
        public IndependentTag AddATag(Element pEle, View pView, float x, float y, int iUseType, Boolean bHorn = true)
        {
            double dDeviceX, dDeviceY, dDeviceZ;
            XYZ labelpos;
            TagMode tagmode = TagMode.TM_ADDBY_CATEGORY;  // 按类别标记
            TagOrientation tagOrientation;

            if (pView == null)
            {
                return null;
            }
            dDeviceX = dDeviceY = dDeviceZ = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dDeviceX, ref dDeviceY);
            labelpos = new XYZ(dDeviceX, dDeviceY, dDeviceZ);

            if (bHorn)
            {
                tagOrientation = TagOrientation.Horizontal;
            }
            else
            {
                tagOrientation = TagOrientation.Vertical;
            }

            // new Reference(pEle) tags the element itself, and the false argument is the
            // add-leader flag, so the tag has no leader.
            IndependentTag tempTag = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                pView.Id, new Reference(pEle), false, tagmode, tagOrientation, labelpos);

            TGsGlobal.States.GraphGroup.SetEleUseType(tempTag, iUseType);
            return tempTag;
        }

        /// <summary>
        /// Builds a new list of the collector's elements whose runtime type is exactly
        /// FamilyInstance, leaving out any whose 标记 parameter reads 预埋配件. The list keeps collector
        /// order and may be empty.
        /// </summary>
        public void GetPrecastFromCollector(FilteredElementCollector collector, out TLinkedList<Element> pTLinkedListNodeHead)
        {
            Boolean bPD;
            pTLinkedListNodeHead = new TLinkedList<Element>();

            foreach (Element ele in collector.ToElements())
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    bPD = true;
                    Parameter para = ele.LookupParameter("标记");
                    if (para != null)
                    {
                        // AsString returns null for a string parameter with no value, so the null
                        // check comes before Equals. An instance with no 标记 parameter at all is
                        // kept.
                        if ((para.AsString() != null) && (para.AsString().Equals("预埋配件")))
                        {
                            bPD = false;  //预埋件跳过
                        }
                    }
                    if (bPD)
                    {
                        pTLinkedListNodeHead.AddLast(ele);
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Handles the first slab-type instance on pLevel for which OnFamilyInstanceGraph accepts
        /// the point (dx0, dy0), then returns true at once. false means nothing on that level
        /// matched.
        /// </summary>
        public Boolean SingleSteelPMPrecastSlab(FilteredElementCollector collector, double dx0, double dy0, Level pLevel)
        {
            TLinkedList<Element> pTLinkedListNodeHead;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    if (sample.LevelId == pLevel.Id)
                    {
                        // A family counts as a slab when its name holds 叠合底板 or 空调板, or holds both
                        // 叠合 and 板.
                        if (sample.Symbol.Family.Name.Contains("叠合底板") || sample.Symbol.Family.Name.Contains("空调板") ||
                            (sample.Symbol.Family.Name.Contains("叠合") && sample.Symbol.Family.Name.Contains("板")))
                        {
                            if (OnFamilyInstanceGraph(dx0, dy0, sample))
                            {
                                Element tempEle = ele;
                                // With formwork drawing on, the element may be swapped for the
                                // re-oriented copy from PreRotForWorkDraw. A null result means no
                                // copy was made, and the original is used.
                                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                // Reinforcement runs before formwork drawing, and both get the
                                // same element, so after a swap neither step touches the deleted
                                // original.
                                TGsGlobal.States.GraphGroup.SteelSlab(tempEle);

                                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreSlabWorkDraw(tempEle);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a copy of pEle turned to a standard orientation and deletes the original, or
        /// returns null when no copy is needed or none is made. Most families count as standard
        /// when their basis X and Y equal world X and Y. 叠合 slabs instead aim for a quarter turn,
        /// with basis X along world Y and basis Y along negative world X.
        /// </summary>
        public Element PreRotForWorkDraw(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))  // 不是一个family实例
            {
                return null;
            }

            FamilyInstance fTem = (FamilyInstance)pEle;
            Boolean bSpecial = false;

            Transform trans1 = fTem.GetTransform();
            // The 预制阳台 and 预制空调板 branches use the same identity test as the final else.
            if (fTem.Symbol.Family.Name.Contains("预制阳台"))
            {
                if ((Math.Abs(trans1.BasisX.X - 1) <= 0.001) && (Math.Abs(trans1.BasisY.Y - 1) <= 0.001))
                {
                    return null;
                }
            }
            else if (fTem.Symbol.Family.Name.Contains("预制空调板"))
            {
                if ((Math.Abs(trans1.BasisX.X - 1) <= 0.001) && (Math.Abs(trans1.BasisY.Y - 1) <= 0.001))
                {
                    return null;
                }
            }
            else if (fTem.Symbol.Family.Name.Contains("叠合底板") || (fTem.Symbol.Family.Name.Contains("叠合") && fTem.Symbol.Family.Name.Contains("板")))
            {
                // Example: a slab with basis X = (0, 1, 0) and basis Y = (-1, 0, 0) already
                // matches and gets null. An unrotated slab with basis X = (1, 0, 0) fails the
                // first check and is marked for the quarter turn. Both checks allow a tolerance of
                // 0.001.
                if ((Math.Abs(trans1.BasisX.Y - 1) > 0.001) || (Math.Abs(trans1.BasisY.X + 1) > 0.001))
                {
                    bSpecial = true;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if ((Math.Abs(trans1.BasisX.X - 1) <= 0.001) && (Math.Abs(trans1.BasisY.Y - 1) <= 0.001))
                {
                    return null;
                }
            }

            if (trans1 == null)
            {
                trans1 = Transform.CreateTranslation(new XYZ(0, 0, 0));
            }

            Transform trans2;
            if (bSpecial)
            {
                // CreateRotation takes radians, so 90 degrees becomes π/2, turned about the world
                // Z axis.
                trans2 = Transform.CreateRotation(new XYZ(0, 0, 1), (90.0 / 180) * Math.PI);
            }
            else
            {
                trans2 = Transform.CreateTranslation(new XYZ(0, 0, 0));
            }

            // trans1's inverse undoes the instance's own orientation, and trans2 then adds the
            // target turn, so the copy ends up with identity axes or with the quarter turn.
            // Setting the origin to zero keeps only the linear part, which is applied about the
            // model origin, so the copy's location is turned along with it.
            Transform trans3 = (trans2 * trans1.Inverse);
            trans3.Origin = new XYZ(0, 0, 0);

            TLinkedList<ElementId> elementIds = new TLinkedList<ElementId>();
            elementIds.AddLast(fTem.Id);
            // The copy is made within the same document, with trans3 applied to it.
            System.Collections.Generic.ICollection<ElementId> ElementIds_copy = 
                ElementTransformUtils.CopyElements(m_activeUIDocument.Document, elementIds, m_activeUIDocument.Document, trans3, null);
            
            Element results = null;
            // Only the first returned id is used. The original's embedded items are removed
            // through DelBuildInOnPrecast, then the original is deleted, so callers must stop
            // using pEle once a non-null result comes back. If no ids are returned, the original
            // stays and null is returned.
            if (ElementIds_copy.Count > 0)
            {
                foreach (ElementId id in ElementIds_copy)
                {
                    results = m_activeUIDocument.Document.GetElement(id);
                    DelBuildInOnPrecast(pEle, null);
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(fTem.Id);
                    break;
                }
            }

            return results;
        }

        /// <summary>
        /// Rectangle form of the slab pick. Every slab-type instance on pLevel that
        /// RectFamilyInstanceGraph accepts for the corners and bRectCross is processed, and the
        /// result is true if at least one was.
        /// </summary>
        public Boolean RectSteelPMPrecastSlab(FilteredElementCollector collector, 
            double dx1, double dy1, double dx2, double dy2, Level pLevel, Boolean bRectCross)
        {
            TLinkedList<Element> pTLinkedListNodeHead;
            Boolean bRslt = false;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    if (sample.LevelId == pLevel.Id)
                    {
                        if (sample.Symbol.Family.Name.Contains("叠合底板") || sample.Symbol.Family.Name.Contains("空调板") ||
                            (sample.Symbol.Family.Name.Contains("叠合") && sample.Symbol.Family.Name.Contains("板")))
                        {
                            if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelSlab(tempEle);

                                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreSlabWorkDraw(tempEle);
                                }

                                // The flag only ever goes from false to true and records that some
                                // slab was processed.
                                if (!bRslt)
                                    bRslt = true;
                            }
                        }
                    }
                }
            }

            return bRslt;
        }

        /// <summary>
        /// Processes every element in eList with no level or family-name filter, in the same copy,
        /// reinforce, formwork order as the pick methods. The caller decides which elements
        /// qualify.
        /// </summary>
        public void ElementSteelSlab(IList<Element> eList)
        {
            foreach (Element ele in eList)
            {
                Element tempEle = ele;
                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                {
                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (tempEle_aux != null)
                        tempEle = tempEle_aux;
                }

                TGsGlobal.States.GraphGroup.SteelSlab(tempEle);

                if (TEleSteelSlab.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreSlabWorkDraw(tempEle);
                }
            }
        }

        /// <summary>
        /// Beam version of the single-point slab pick. It uses TEleSteelBeam's formwork flag, ends
        /// in SteelBeam and PreBeamWorkDraw, and handles only the first match.
        /// </summary>
        public Boolean SingleSteelPMPrecastBeam(FilteredElementCollector collector, double dx0, double dy0, Level pLevel)
        {
            TLinkedList<Element> pTLinkedListNodeHead;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    if (sample.LevelId == pLevel.Id)
                    {
                        // Names holding 预制梁墙 also contain 预制梁, so they have to be excluded
                        // explicitly.
                        if (sample.Symbol.Family.Name.Contains("预制梁") && !sample.Symbol.Family.Name.Contains("预制梁墙"))
                        {
                            if (OnFamilyInstanceGraph(dx0, dy0, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelBeam(tempEle);

                                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBeamWorkDraw(tempEle);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rectangle form of the beam pick. Every accepted beam on pLevel is processed, and true
        /// means at least one was.
        /// </summary>
        public Boolean RectSteelPMPrecastBeam(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, Boolean bRectCross)
        {
            Boolean bRslt = false;
            TLinkedList<Element> pTLinkedListNodeHead;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;
                    if (sample.LevelId == pLevel.Id)
                    {
                        if (sample.Symbol.Family.Name.Contains("预制梁") && !sample.Symbol.Family.Name.Contains("预制梁墙"))
                        {
                            if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelBeam(tempEle);

                                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBeamWorkDraw(tempEle);
                                }

                                if (!bRslt)
                                {
                                    bRslt = true;
                                }
                            }
                        }
                    }
                }
            }

            return bRslt;
        }

        /// <summary>
        /// Beam version of ElementSteelSlab, with no filter on the list.
        /// </summary>
        public void ElementSteelBeam(IList<Element> eList)
        {
            foreach (Element ele in eList)
            {
                Element tempEle = ele;
                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                {
                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (tempEle_aux != null)
                        tempEle = tempEle_aux;
                }

                TGsGlobal.States.GraphGroup.SteelBeam(tempEle);

                if (TEleSteelBeam.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreBeamWorkDraw(tempEle);
                }
            }
        }

        /// <summary>
        /// 柱
        /// </summary>
        /// <param name="dx0"></param>
        /// <param name="dy0"></param>
        /// <param name="pLevel"></param>
        /// <param name="downlevel"></param>
        /// <returns></returns>
        public Boolean SingleSteelPMPrecastCol(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, Level downlevel)
        {
            TLinkedList<Element> pTLinkedListNodeHead;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;

                    // The bottom elevation decides which of the two levels may supply the column.
                    // An instance without the parameter keeps dz = 0, which passes both level
                    // tests.
                    Parameter para = ele.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM);
                    double dz = 0;
                    if (para != null)
                    {
                        dz = para.AsDouble();
                    }

                    // An instance qualifies when it sits on pLevel with dz ≤ 0 (or with any dz
                    // while formwork drawing is on), or on downlevel with dz ≥ 0. Example: dz = 0
                    // passes on either level; dz = 3.0 passes only on downlevel unless the flag is
                    // on; dz = -1.0 passes only on pLevel.
                    if ((sample.LevelId == pLevel.Id && (dz <= 0 || TEleSteelCol.m_bAutoFormWorkDraw)) || (sample.LevelId == downlevel.Id && dz >= 0))
                    {
                        if (sample.Symbol.Family.Name.Contains("预制柱"))
                        {
                            // Only the first qualifying column whose shape accepts the point is
                            // handled before returning true.
                            if (OnFamilyInstanceGraph(dx0, dy0, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelCol.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelCol(tempEle);

                                if (TEleSteelCol.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreColWorkDraw(tempEle);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rectangle form of the column pick. It uses the same two-level elevation rule, processes
        /// every accepted column, and returns true if at least one was.
        /// </summary>
        public Boolean RectSteelPMPrecastCol(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, 
            Level downlevel, Boolean bRectCross)
        {
            TLinkedList<Element> pTLinkedListNodeHead;
            Boolean bRslt = false;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;

                    Parameter para = ele.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM);
                    double dz = 0;
                    if (para != null)
                    {
                        dz = para.AsDouble();
                    }

                    if ((sample.LevelId == pLevel.Id && (dz <= 0 || TEleSteelCol.m_bAutoFormWorkDraw)) || (sample.LevelId == downlevel.Id && dz >= 0))
                    {
                        if (sample.Symbol.Family.Name.Contains("预制柱"))
                        {
                            if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelCol.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelCol(tempEle);

                                if (TEleSteelCol.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreColWorkDraw(tempEle);
                                }

                                if (!bRslt)
                                {
                                    bRslt = true;
                                }
                            }
                        }
                    }
                }
            }

            return bRslt;
        }

        /// <summary>
        /// Column version of ElementSteelSlab, with no level, elevation or name check.
        /// </summary>
        public void ElementSteelCol(IList<Element> eList)
        {
            foreach (Element ele in eList)
            {
                Element tempEle = ele;
                if (TEleSteelCol.m_bAutoFormWorkDraw)
                {
                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (tempEle_aux != null)
                        tempEle = tempEle_aux;
                }
                
                TGsGlobal.States.GraphGroup.SteelCol(tempEle);

                if (TEleSteelCol.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreColWorkDraw(tempEle);
                }
            }
        }

        /// <summary>
        /// 墙
        /// </summary>
        /// <param name="dx0"></param>
        /// <param name="dy0"></param>
        /// <param name="pLevel"></param>
        /// <param name="downlevel"></param>
        /// <returns></returns>
        public Boolean SingleSteelPMPrecastWall(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, Level downlevel)
        {
            // Wall version of the single-point column pick. It uses the same level and
            // bottom-elevation rule, with TEleSteelWall's flag deciding the formwork steps.
            TLinkedList<Element> pTLinkedListNodeHead;

            GetPrecastFromCollector(collector, out pTLinkedListNodeHead);

            foreach (Element ele in pTLinkedListNodeHead)
            {
                if (ele.GetType() == typeof(FamilyInstance))  // 是一个family实例
                {
                    FamilyInstance sample = (FamilyInstance)ele;

                    Parameter para = ele.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM);
                    double dz = 0;
                    if (para != null)
                    {
                        dz = para.AsDouble();
                    }

                    if ((sample.LevelId == pLevel.Id && (dz <= 0 || TEleSteelWall.m_bAutoFormWorkDraw)) || (sample.LevelId == downlevel.Id && dz >= 0))
                    {
                        // The 预制墙 test does not match 预制梁墙 names, since 梁 sits between 制 and 墙, so
                        // beam-walls are never picked here.
                        if (sample.Symbol.Family.Name.Contains("预制墙"))
                        {
                            if (OnFamilyInstanceGraph(dx0, dy0, sample))
                            {
                                Element tempEle = ele;
                                if (TEleSteelWall.m_bAutoFormWorkDraw)
                                {
                                    Element tempEle_aux = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (tempEle_aux != null)
                                        tempEle = tempEle_aux;
                                }

                                TGsGlobal.States.GraphGroup.SteelWall(tempEle);

                                if (TEleSteelWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreWallWorkDraw(tempEle);
                                }

                                // Returns after the first wall is handled. false means no wall on
                                // either level accepted the point.
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}

/*
 * Works on the frame members of the active Revit document. JudgeBeamOverlap and DelOldMember walk
 * every beam or column tied to a given level: the first reports whether a beam already joins two
 * points, the second deletes members whose position lies inside a polygon. DelOldMember relies on
 * GetColTwoEnds for column ends. ModifyWorkNameForGJ reads the shared general-inform schema data,
 * rebuilds the wind angles and wind load case names from a layout angle, and writes the data back.
 * FormAnElevateView builds a section box through GetBoundBoxXYZForCreateSectionView, and OnAxis
 * finds a straight grid through a point. The steel-name methods map section library names to
 * family names and symbols. UserToDevice and DeviceToUser move values between user space and
 * element geometry so the two can be compared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    using wchar_t = System.Char;
    using int8 = System.SByte;
    using uint8 = System.Byte;
    using DWORD = System.UInt32;
    using usint = System.Int32;
    using long32 = System.Int32;
    using unsigned = System.UInt32;
    using size_t = System.UInt32;
    using double16 = System.Double;
    using Allocator = System.Int32;

    using REAL = System.Single;
    using _TCHAR = System.Char;	using coord = System.Single;

    #region TGScreen
    public partial class TGraphGroup : TGraph
    {
        #region 框架构件处理
        /// <summary>
        /// 判断杆件是否重合
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="z1"></param>
        /// <param name="x2"></param>
        /// <param name="y2"></param>
        /// <param name="z2"></param>
        /// <param name="pUpLevel"></param>
        /// <param name="collectorBeam"></param>
        /// <returns></returns>
        public bool JudgeBeamOverlap(float x1, float y1, float z1, float x2, float y2, float z2, Autodesk.Revit.DB.Level pUpLevel,
            Autodesk.Revit.DB.FilteredElementCollector collectorBeam)
        {
            // Device-space copies of the two query endpoints. The UserToDevice calls below fill
            // them, so they can be compared directly with the endpoints of each beam's location
            // line.
            double xx1 = 0, yy1 = 0, zz1 = 0;
            double xx2 = 0, yy2 = 0, zz2 = 0;

            // 坐标转换
            UserToDevice(x1, y1, ref xx1, ref yy1);
            UserToDevice(z1, ref zz1);

            UserToDevice(x2, y2, ref xx2, ref yy2);
            UserToDevice(z2, ref zz2);
            // Per-axis tolerance for endpoint matching. The 0.001 start value is overwritten two
            // lines down by 0.11 user units converted to device space, so the tolerance scales
            // with the same conversion as the coordinates.
            double jgerror = 0.001;

            UserToDevice(0.11f, ref jgerror);

            // Scratch endpoints, reassigned for every beam that passes the level test.
            Autodesk.Revit.DB.XYZ pt_start = XYZ.Zero;
            Autodesk.Revit.DB.XYZ pt_end = XYZ.Zero;

            // 遍历收集器在该视图下找到的所有图元
            foreach (Element element in collectorBeam.ToElements())
            {
                // 得到梁对象
                if (element.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance) &&
                    ((Autodesk.Revit.DB.FamilyInstance)element).StructuralType == StructuralType.Beam)
                {
                    // 设置过滤规则，找到能附加到标高的对象
                    Parameter topLevelPara = element.get_Parameter(BuiltInParameter.SCHEDULE_LEVEL_PARAM);

                    // Beams are tied to a level through the schedule level parameter. Elements
                    // without it are skipped, so only beams on pUpLevel are ever compared.
                    if (null != topLevelPara)
                    {
                        // Resolves the level element that the parameter's id points to, in the
                        // active document held by the shared GraphGroup state.
                        Autodesk.Revit.DB.Level lev = (Autodesk.Revit.DB.Level)TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.
                            GetElement(topLevelPara.AsElementId()) as Autodesk.Revit.DB.Level;

                        // Levels are compared by element id, so two distinct level objects with
                        // the same elevation do not match.
                        if (null != lev && lev.Id == pUpLevel.Id)
                        {
                            // 尝试把linecurve和一个line对象绑定
                            Line line = (element.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;


                            // 如果成功,即把regionCurve转为line.
                            if (null != line)
                            {
                                // Index 0 and 1 give the start and end of the beam's location
                                // line, in the same space as xx1..zz2.
                                pt_start = line.GetEndPoint(0);
                                pt_end = line.GetEndPoint(1);

                                // Same-direction match: all six coordinates must differ by less
                                // than jgerror. With tolerance t, a query start that is off by
                                // less than t on each of X, Y and Z still counts as the same
                                // point.
                                if (Math.Abs(pt_start.X - xx1) < jgerror && Math.Abs(pt_start.Y - yy1) < jgerror && Math.Abs(pt_start.Z - zz1) < jgerror &&
                                    Math.Abs(pt_end.X - xx2) < jgerror && Math.Abs(pt_end.Y - yy2) < jgerror && Math.Abs(pt_end.Z - zz2) < jgerror)
                                {
                                    return true;
                                }

                                // Reverse-direction match. A beam drawn from the second query
                                // point to the first also counts as overlapping, so the direction
                                // of drawing does not matter.
                                if (Math.Abs(pt_end.X - xx1) < jgerror && Math.Abs(pt_end.Y - yy1) < jgerror && Math.Abs(pt_end.Z - zz1) < jgerror &&
                                    Math.Abs(pt_start.X - xx2) < jgerror && Math.Abs(pt_start.Y - yy2) < jgerror && Math.Abs(pt_start.Z - zz2) < jgerror)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when the collector yields no beam on the level whose ends match in either
            // order, including when it is empty.
            return false;
        }

        // 得到柱子的构成点
        public bool GetColTwoEnds(Element elem, ref Autodesk.Revit.DB.XYZ startPoint, ref Autodesk.Revit.DB.XYZ endPoint)
        {
            // Stays false when the element's location is neither a curve nor a point. In that case
            // both ref points are left as the caller passed them.
            bool bSucceed = false;
            // Line-based columns give both ends straight from their location curve.
            LocationCurve lcel = elem.Location as LocationCurve;
            if (lcel != null)
            {
                startPoint = lcel.Curve.GetEndPoint(0);
                endPoint = lcel.Curve.GetEndPoint(1);

                bSucceed = true;
            }

            //针对柱状原位族
            LocationPoint lp = elem.Location as LocationPoint;
            // Point-based columns have no curve, so the ends are built from the location point's X
            // and Y. Each Z comes from a level elevation plus an offset. For example, a base level
            // at 0 with offset 0.5 gives a start Z of 0.5, and a top level at 12 with offset -1
            // gives an end Z of 11.
            if (lp != null)
            {
                //底部相关标高偏移
                Autodesk.Revit.DB.Parameter drawLevelUpPara = elem.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                Autodesk.Revit.DB.Level drawLevelUp = null;
                // The base level is looked up only when the element carries the base level
                // parameter. Without it, drawLevelUp stays null and the start point is not
                // written.
                if (null != drawLevelUpPara)
                {
                    drawLevelUp = (Autodesk.Revit.DB.Level)TGsGlobal.GetDocument().GetElement(drawLevelUpPara.AsElementId());
                }
                Autodesk.Revit.DB.Parameter baseOffsetParaUp = elem.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                if (null != drawLevelUp && null != baseOffsetParaUp)
                {
                    // Start point: location XY at base level elevation plus base offset.
                    bSucceed = true;
                    startPoint = new XYZ(lp.Point.X, lp.Point.Y, drawLevelUp.Elevation + baseOffsetParaUp.AsDouble());
                }
                else
                {
                    bSucceed = false;
                }

                //顶部相关标高偏移
                Autodesk.Revit.DB.Parameter drawLevelDownPara = elem.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                // The top level is resolved the same way. Because this block runs after the base
                // block and assigns bSucceed again, the returned flag for point-based columns
                // follows the top-level lookup.
                Autodesk.Revit.DB.Level drawLevelDown = null;
                if (null != drawLevelDownPara)
                {
                    drawLevelDown = (Autodesk.Revit.DB.Level)TGsGlobal.GetDocument().GetElement(drawLevelDownPara.AsElementId());
                }
                Autodesk.Revit.DB.Parameter sTopoffsetParaDown = elem.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                if (null != drawLevelDown && null != sTopoffsetParaDown)
                {
                    bSucceed = true;
                    // End point: location XY at top level elevation plus top offset.
                    endPoint = new XYZ(lp.Point.X, lp.Point.Y, drawLevelDown.Elevation + sTopoffsetParaDown.AsDouble());
                }
                else
                {
                    bSucceed = false;
                }
            }

            // A true result means the ref points were filled from this element. DelOldMember uses
            // only startPoint.
            return bSucceed;
        }

        // 删除老构件
        public void DelOldMember(Autodesk.Revit.DB.Level pUpLevel, short iCornerNum, TCoord[] pCornerpoint)
        {
            // Fewer than three corners cannot enclose an area, so nothing is tested or deleted.
            if (iCornerNum < 3)
                return;

            // User-space scratch coordinates, overwritten by DeviceToUser for each member tested.
            REAL x = 0f, y = 0f;

            Autodesk.Revit.DB.XYZ startPoint = Autodesk.Revit.DB.XYZ.Zero;
            Autodesk.Revit.DB.XYZ endPoint = Autodesk.Revit.DB.XYZ.Zero;
            // Set once the user agrees to delete the first member found. After that, every further
            // match in both the column pass and the beam pass is deleted without asking again.
            bool bExistOldMember = false;

            //删除原柱子
            Autodesk.Revit.DB.FilteredElementCollector collectorCol = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Collects structural column family instances from the whole active document, not only
            // one view.
            collectorCol.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns);
            foreach (Autodesk.Revit.DB.Element element in collectorCol.ToElements())
            {
                // 得到柱对象
                if (element.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance) &&
                    ((Autodesk.Revit.DB.FamilyInstance)element).StructuralType == StructuralType.Column)
                {
                    // 设置过滤规则，找到能附加到标高的对象
                    Autodesk.Revit.DB.Parameter topLevelPara = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);

                    // Columns are matched by their top level. Beams below are matched by their
                    // schedule level instead.
                    if (null != topLevelPara)
                    {
                        Autodesk.Revit.DB.Level lev = (Autodesk.Revit.DB.Level)TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.
                            GetElement(topLevelPara.AsElementId()) as Autodesk.Revit.DB.Level;

                        if (null != lev && lev.Id == pUpLevel.Id)
                        {
                            // Only columns whose two ends could be worked out are tested against
                            // the polygon.
                            bool bSucceed = GetColTwoEnds(element, ref startPoint, ref endPoint);

                            if (bSucceed)
                            {
                                // Each column is judged by its start (base) point, converted back
                                // to user space so it can be tested against pCornerpoint.
                                TGsGlobal.States.GraphGroup.DeviceToUser(ref x, ref y, startPoint.X, startPoint.Y);

                                // Point-in-polygon test over iCornerNum corners with a 0.001
                                // tolerance. Only members inside the polygon are affected.
                                if (TGsGlobal.WStates.GraphGroup.InCommonPoly(x, y, iCornerNum, pCornerpoint, 0.001f))
                                {
                                    // 直接删除，并且不用询问
                                    if (bExistOldMember)
                                    {
                                        // Document.Delete changes the model, so the caller must
                                        // already have a Revit transaction open.
                                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(element.Id);
                                    }
                                    else
                                    {
                                        // The prompt appears at most once per call, on the first
                                        // member found inside the polygon.
                                        if (MessageBox.Show("删除已有构件？", "提示",
                                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(element.Id);

                                            bExistOldMember = true;
                                        }
                                        else
                                        {
                                            // Answering No ends the whole method. No column is
                                            // deleted, and the beam pass is skipped as well.
                                            return;
                                        }	// 用户不删除
                                    }
                                }	// if(InCommonPoly)
                            }
                        }	// if(lev)
                    }
                }
            }	// foreach(element)

            //删除梁
            Autodesk.Revit.DB.FilteredElementCollector collectorBeam = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // The second pass covers structural framing instances and uses the same ask-once rule
            // through the shared bExistOldMember flag.
            collectorBeam.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming);
            //遍历收集器在该视图下找到的所有图元
            foreach (Element element in collectorBeam.ToElements())
            {
                // 得到梁对象
                if (element.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance) &&
                    ((Autodesk.Revit.DB.FamilyInstance)element).StructuralType == StructuralType.Beam)
                {
                    // 设置过滤规则，找到能附加到标高的对象
                    Parameter topLevelPara = element.get_Parameter(BuiltInParameter.SCHEDULE_LEVEL_PARAM);

                    if (null != topLevelPara)
                    {
                        Autodesk.Revit.DB.Level lev = (Autodesk.Revit.DB.Level)TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.
                            GetElement(topLevelPara.AsElementId()) as Autodesk.Revit.DB.Level;

                        if (null != lev && lev.Id == pUpLevel.Id)
                        {
                            // 尝试把linecurve和一个line对象绑定
                            Line line = (element.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;

                            //如果成功,即把regionCurve转为line.
                            if (null != line)
                            {
                                startPoint = line.GetEndPoint(0);
                                endPoint = line.GetEndPoint(1);

                                // Beams are judged by the midpoint of their line. For example,
                                // ends at (0,0) and (6,4) are tested at (3,2) after conversion to
                                // user space.
                                TGsGlobal.States.GraphGroup.DeviceToUser(ref x, ref y, 0.5 * (startPoint.X + endPoint.X), 0.5 * (startPoint.Y + endPoint.Y));

                                if (TGsGlobal.WStates.GraphGroup.InCommonPoly(x, y, iCornerNum, pCornerpoint, 0.001f))
                                {
                                    // 直接删除，并且不用询问
                                    if (bExistOldMember)
                                    {
                                        // Reached only after an earlier Yes, either in the column
                                        // pass or on a previous beam.
                                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(element.Id);
                                    }
                                    else
                                    {
                                        if (MessageBox.Show("删除已有构件？", "提示",
                                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(element.Id);

                                            bExistOldMember = true;
                                        }
                                        else
                                        {
                                            // A No here leaves the columns already deleted in this
                                            // call as they are, and stops before any further beams
                                            // are examined.
                                            return;
                                        }	// 用户不删除
                                    }
                                }	// if(InCommonPoly)
                            }
                        }	// if(lev)
                    }
                }
            }	// foreach(element)
        }

        // 生成带角度的荷载工况
        public void ModifyWorkNameForGJ(float fAngle)
        {
            // Loads the stored general-inform data into m_cGeneralInform. The wind angles and load
            // case names read below come from it, and SetGeneralInformSchemaData writes them back
            // at the end.
            TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();

            // Number of wind angles required in each of the four directions.
            sbyte iAngle0 = 0, iAngle90 = 0, iAngle180 = 0, iAngle270 = 0;

            // When byGuifan is 1, each direction needs one angle, four in all. Otherwise both
            // BuildingType branches ask for two per direction, eight in all.
            if (TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.byGuifan == 1)
            {
                iAngle0 = 1;
                iAngle90 = 1;
                iAngle180 = 1;
                iAngle270 = 1;
            }
            else
            {
                if (TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.BuildingType == 0 ||
                    TGsGlobal.States.m_cGeneralInform.gabledFrameLoad.BuildingType == 1)
                {
                    iAngle0 = 2;
                    iAngle90 = 2;
                    iAngle180 = 2;
                    iAngle270 = 2;
                }
                else
                {
                    iAngle0 = 2;
                    iAngle90 = 2;
                    iAngle180 = 2;
                    iAngle270 = 2;
                }
            }

            // 角度判断
            int iCount0 = 0, iCount90 = 0, iCount180 = 0, iCount270 = 0;

            // The four directions are fAngle, +90, +180 and +270, each wrapped below 360 by a
            // single subtraction. For example, fAngle 300 gives 300, 30, 120 and 210. A single
            // subtraction is enough only while fAngle lies in [0, 360).
            float angle_1 = fAngle;

            // 计算布图角度90°角度值
            float angle_2;
            if ((angle_2 = fAngle + 90) >= 360)
            {
                angle_2 -= 360;
            }

            float angle_3;
            if ((angle_3 = fAngle + 180) >= 360)
            {
                angle_3 -= 360;
            }

            // 计算布图角度270°角度值
            float angle_4;
            if ((angle_4 = fAngle + 270) >= 360)
            {
                angle_4 -= 360;
            }

            // Each stored angle within 1 degree of a direction is counted once, for the first
            // direction it fits, because of the else-if chain.
            for (int i = 0; i < TGsGlobal.States.m_cGeneralInform.Wind.numangle; i++)
            {
                if (Math.Abs(TGsGlobal.States.m_cGeneralInform.Wind.angle[i] - angle_1) < 1)
                {
                    iCount0++;
                }
                else if (Math.Abs(TGsGlobal.States.m_cGeneralInform.Wind.angle[i] - angle_2) < 1)
                {
                    iCount90++;
                }
                else if (Math.Abs(TGsGlobal.States.m_cGeneralInform.Wind.angle[i] - angle_3) < 1)
                {
                    iCount180++;
                }
                else if (Math.Abs(TGsGlobal.States.m_cGeneralInform.Wind.angle[i] - angle_4) < 1)
                {
                    iCount270++;
                }

                // The counts are checked after every entry. As soon as they equal the required
                // counts, the existing angles and load cases are kept unchanged. For example, with
                // byGuifan 1, fAngle 0 and stored angles 0, 90, 180, 270, the method returns after
                // the fourth entry.
                if (iCount0 == iAngle0 && iCount90 == iAngle90 && iCount180 == iAngle180 && iCount270 == iAngle270)
                {
                    // 当前布置角度荷载工况已定义
                    return;
                }
            }

            // 更新风荷载角
            TGsGlobal.States.m_cGeneralInform.Wind.numangle = (sbyte)(iAngle0 + iAngle90 + iAngle180 + iAngle270);

            float temp = 0;
            int itemp = 0;

            // 生成荷载角，从小到大排序
            for (int i = 0; i < iAngle0; i++)
            {
                TGsGlobal.States.m_cGeneralInform.Wind.angle[itemp] = angle_1;

                itemp++;
            }

            for (int i = 0; i < iAngle90; i++)
            {
                TGsGlobal.States.m_cGeneralInform.Wind.angle[itemp] = angle_2;

                itemp++;
            }

            for (int i = 0; i < iAngle180; i++)
            {
                TGsGlobal.States.m_cGeneralInform.Wind.angle[itemp] = angle_3;

                itemp++;
            }

            for (int i = 0; i < iAngle270; i++)
            {
                TGsGlobal.States.m_cGeneralInform.Wind.angle[itemp] = angle_4;

                itemp++;
            }

            // 从小到大重排序
            for (int i = 0; i < TGsGlobal.States.m_cGeneralInform.Wind.numangle; i++)
            {
                for (int j = i + 1; j < TGsGlobal.States.m_cGeneralInform.Wind.numangle; j++)
                {
                    if (TGsGlobal.States.m_cGeneralInform.Wind.angle[j] < TGsGlobal.States.m_cGeneralInform.Wind.angle[i])
                    {
                        temp = TGsGlobal.States.m_cGeneralInform.Wind.angle[j];
                        TGsGlobal.States.m_cGeneralInform.Wind.angle[j] = TGsGlobal.States.m_cGeneralInform.Wind.angle[i];
                        TGsGlobal.States.m_cGeneralInform.Wind.angle[i] = temp;
                    }
                }
            }

            // 调整工况内容
            //找到第一个存在风荷载的工况序号
            int idxStart = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count;
            // idxStart is the index of the first load case whose name contains the wind character.
            // It stays at Count when there is none.
            for (int i = 0; i < TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count; ++i)
            {
                if (TGsGlobal.States.m_cGeneralInform.szWorkNameList[i].szWorkName.Contains("风"))
                {
                    idxStart = i;

                    break;
                }
            }
            //找到最后一个风荷载工况序号的下一个
            int idxEnd = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count;
            // idxEnd is one past the last such load case, also Count when there is none. Every
            // entry between idxStart and idxEnd is treated as part of the wind block, whatever its
            // name.
            for (int i = TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count - 1; i >= 0; --i)
            {
                if (TGsGlobal.States.m_cGeneralInform.szWorkNameList[i].szWorkName.Contains("风"))
                {
                    idxEnd = i + 1;

                    break;
                }
            }

            //添加新的风荷载工况
            for (int i = TGsGlobal.States.m_cGeneralInform.Wind.numangle - 1; i >= 0; --i)
            {
                TWorkName swithName = new TWorkName();

                // Names use the angle truncated to an integer, so 30.6 becomes 30 in both the full
                // and the short name.
                swithName.szWorkName = ((int)TGsGlobal.States.m_cGeneralInform.Wind.angle[i]).ToString() + "度风荷载";
                swithName.szSimpleWorkName = ((int)TGsGlobal.States.m_cGeneralInform.Wind.angle[i]).ToString() + "风";
                swithName.chWorkCombType = 5;

                TGsGlobal.States.m_cGeneralInform.szWorkNameList.Insert(idxEnd, swithName);
            }

            //剔除原风荷载工况
            TGsGlobal.States.m_cGeneralInform.szWorkNameList.RemoveRange(idxStart, idxEnd - idxStart);

            // 交互data
            TGsGlobal.States.m_cGeneralInform.SetGeneralInformSchemaData();
        }
        #endregion

        #region 门刚立面图
        public Autodesk.Revit.DB.View FormAnElevateView(string sViewName, float x1, float y1, float x2, float y2, float fMinZ, float fMaxZ)
        {
            Transform transform = Transform.Identity;

            XYZ mPt;

            double xx = 0, yy = 0, zz = 0;

            // Device-space centre of the frame line at mid-height.
            UserToDevice(0.5f * (x1 + x2), 0.5f * (y1 + y2), ref xx, ref yy);
            UserToDevice(0.5f * (fMinZ + fMaxZ), ref zz);

            mPt = new XYZ(xx, yy, zz);

            transform.Origin = mPt;

            // Plan endpoints at z 0, used only to get the horizontal direction of the frame.
            GsNetTools.CDouble3DPoint ptMin = new GsNetTools.CDouble3DPoint(x1, y1, 0.0);
            GsNetTools.CDouble3DPoint ptMax = new GsNetTools.CDouble3DPoint(x2, y2, 0.0);

            // mVA runs along the frame in plan and mVB points straight up. mVC = mVA × Z is the
            // horizontal normal to the frame's plane.
            GsNetTools.CVectDouble3D mVA = ((CVectDouble3D)(ptMax - ptMin)).GetNormal();
            GsNetTools.CVectDouble3D mVB = new GsNetTools.CVectDouble3D(Autodesk.Revit.DB.XYZ.BasisZ.X, Autodesk.Revit.DB.XYZ.BasisZ.Y, Autodesk.Revit.DB.XYZ.BasisZ.Z);
            GsNetTools.CVectDouble3D mVC = mVA.CrossProduct(mVB);

            // Half the plan length and half the height give the box half-extents. The 0.1 margin
            // below is added to each side. For example, a 12-long frame from height 0 to 8 gives
            // xMin 6.1 and zMin 4.1.
            double xVec = GsNetTools.GsMaths.GetLength(ptMin, ptMax) * 0.5;
            double zVec = (fMaxZ - fMinZ) * 0.5;

            double deta = 0.1;
            double xMin = xVec + deta;
            double zMin = zVec + deta;
            // Depth of the box: from -2 to +2 along the viewing axis, in user units before
            // conversion.
            double yMin = 1;

            // Box corners in the view's local frame: x across the frame, y up, z along the viewing
            // axis.
            GsNetTools.CDouble3DPoint ptMinX = new GsNetTools.CDouble3DPoint(-xMin, -zMin, -yMin * 2);
            GsNetTools.CDouble3DPoint ptMaxX = new GsNetTools.CDouble3DPoint(xMin, zMin, yMin * 2);

            //中心点
            GsNetTools.CDouble3DPoint origin = GsNetTools.CDouble3DPoint.Multiply((ptMin + ptMax) as CDouble3DPoint, 0.5);
            origin.z = (fMinZ + fMaxZ) * 0.5;

            GsNetTools.CVectDouble3D directUp = mVB;
            // Looking along -mVC makes the right, up and eye vectors a right-handed set. For a
            // frame from (0,0) to (10,0), mVA is (1,0,0), mVC is (0,-1,0), eye is (0,1,0), and
            // right works out to (-1,0,0).
            GsNetTools.CVectDouble3D directEye = GsNetTools.CVectDouble3D.Multiply(mVC, -1.0);

            // The box carries both the extents and the orientation, so no other view setup is
            // needed here.
            BoundingBoxXYZ bb = GetBoundBoxXYZForCreateSectionView(origin, ptMinX, ptMaxX, directUp, directEye);

            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("刚架立面图", sViewName, bb);

            // The view takes the scale of the active view whenever command data is available, and
            // otherwise keeps the scale it was created with.
            if (m_commandData != null)
                pView.Scale = m_commandData.Application.ActiveUIDocument.Document.ActiveView.Scale;

            return pView;
        }

        /// <summary>
        /// Builds the section box from local corners and world axes. The corners and the origin go
        /// through the same UserToDevice conversion as world points, and the three direction
        /// vectors become the transform's bases.
        /// </summary>
        BoundingBoxXYZ GetBoundBoxXYZForCreateSectionView(
           GsNetTools.CDouble3DPoint origin,
           GsNetTools.CDouble3DPoint minPt,
           GsNetTools.CDouble3DPoint maxPt,
           GsNetTools.CVectDouble3D directUp,
           GsNetTools.CVectDouble3D directEye)
        {
            BoundingBoxXYZ bb = new BoundingBoxXYZ();

            double xx = 0;
            double yy = 0;
            double zz = 0;

            UserToDevice((float)minPt.x, (float)minPt.y, ref xx, ref yy);
            UserToDevice((float)minPt.z, ref zz);

            bb.Min = new XYZ(xx, yy, zz);

            UserToDevice((float)maxPt.x, (float)maxPt.y, ref xx, ref yy);
            UserToDevice((float)maxPt.z, ref zz);

            bb.Max = new XYZ(xx, yy, zz);

            Transform trans = Transform.Identity;

            // right = up × eye. With up along Z, this gives BasisX × BasisY = BasisZ, so the
            // transform stays right-handed.
            GsNetTools.CVectDouble3D directRight = directUp.CrossProduct(directEye);

            trans.BasisX = new XYZ(directRight.x, directRight.y, directRight.z);
            trans.BasisY = new XYZ(directUp.x, directUp.y, directUp.z);
            trans.BasisZ = new XYZ(directEye.x, directEye.y, directEye.z);

            UserToDevice((float)origin.x, (float)origin.y, ref xx, ref yy);
            UserToDevice((float)origin.z, ref zz);

            // The origin places the local box in the model, so minPt and maxPt are measured from
            // the frame's centre.
            trans.Origin = new XYZ(xx, yy, zz);

            bb.Transform = trans;

            return bb;
        }
        #endregion

        #region 获取/判断轴线
        /// <summary>
        /// 判断点是否在轴线上
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fAn"></param>
        /// <returns></returns>
        public Grid OnAxis(float x, float y, float fAn)
        {
            // User-space copies of each grid's endpoints and the grid's angle.
            REAL x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            REAL fAn1;
            Autodesk.Revit.DB.XYZ ptStart = Autodesk.Revit.DB.XYZ.Zero;
            Autodesk.Revit.DB.XYZ ptEnd = Autodesk.Revit.DB.XYZ.Zero;

            // 遍历收集器在该视图下找到的所有图元
            Autodesk.Revit.DB.FilteredElementCollector collectorGrid = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Collects every grid in the active document.
            collectorGrid.OfClass(typeof(Autodesk.Revit.DB.Grid));
            foreach (Element element in collectorGrid.ToElements())
            {
                if (element.GetType() == typeof(Autodesk.Revit.DB.Grid))
                {
                    Autodesk.Revit.DB.Grid grid = (Autodesk.Revit.DB.Grid)element;

                    //直线轴网
                    if (!grid.IsCurved)
                    {
                        // 尝试把linecurve和一个line对象绑定
                        Line line = grid.Curve as Autodesk.Revit.DB.Line;

                        ptStart = line.GetEndPoint(0);
                        ptEnd = line.GetEndPoint(1);

                        // Grid endpoints are converted to user space so they can be compared with
                        // x, y and fAn.
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref x1, ref y1, ptStart.X, ptStart.Y);
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref x2, ref y2, ptEnd.X, ptEnd.Y);

                        // 得到这条轴线的角度值
                        fAn1 = TGsGlobal.GetAngle(x1, y1, x2, y2);

                        // The absolute difference is tested against 0, 180 and 360 with a 1-degree
                        // tolerance, so a grid running either way counts as parallel. For example,
                        // a grid at 90 and fAn 270 differ by 180 and are accepted.
                        fAn1 = Math.Abs(fAn1 - fAn);

                        // 如果两个角度满足

                        if (fAn1 < 1 || Math.Abs(fAn1 - 180) < 1 || Math.Abs(fAn1 - 360) < 1)
                        {
                            // The point must also lie on the grid segment within 0.1 user units.
                            if (TGsGlobal.OnLineSeg(x, y, x1, y1, x2, y2, 0.1f))
                            {
                                // The first grid that passes both tests is returned.
                                return grid;
                            }
                        }
                    }
                }
            }

            // Null when no straight grid is parallel to fAn and passes through the point.
            return null;
        }
        #endregion

        #region 根据名称获取族类
        public bool IsSteelShapedColLibFamily(string sFamilyName)
        {
            // Tests the name against m_steelShapedLibColFamilyNames with that collection's own
            // Contains.
            return m_steelShapedLibColFamilyNames.Contains(sFamilyName);
        }

        public bool IsSteelShapedBeamLibFamily(string sFamilyName)
        {
            return m_steelShapedLibBeamFamilyNames.Contains(sFamilyName);
        }

        /// <summary>
        /// 根据截面类型和名字获取族类新名
        /// </summary>
        /// <param name="sMemberSectLibName"></param>
        /// <param name="sSectName"></param>
        /// <returns></returns>
        public string GetSteelColFamilyName(string sMemberSectLibName, string sSectName)
        {
            // Returned unchanged when no library keyword matches.
            string sFamilyName = "";

            // 上柱
            if (sMemberSectLibName.Contains("焊接等截面H型钢") == true)
            {
                sFamilyName = "GS-工形柱-钢";
            }
            else if (sMemberSectLibName.Contains("圆钢") == true)
            {
                sFamilyName = "GS-圆形柱-钢";
            }
            else if (sMemberSectLibName.Contains("焊接变截面H型钢柱") == true)
            {
                sFamilyName = "GS-焊接变截面H型钢柱";
            }
            else if (sMemberSectLibName.Contains("焊接变截面H型钢中柱") == true)
            {
                sFamilyName = "GS-焊接变截面H型钢中柱";
            }
            else if (sMemberSectLibName.Contains("热轧等边角钢组合") == true)
            {
                sFamilyName = "GS-热轧双角钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢长边组合") == true)
            {
                sFamilyName = "GS-热轧双角钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢短边组合") == true)
            {
                sFamilyName = "GS-热轧双角钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢][组合") == true)
            {
                // "][" and "[]" pairs map to separate families, written with full-width brackets
                // in the same order.
                sFamilyName = "GS-热轧双槽钢】【组合柱";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢][组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢】【组合柱";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢[]组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢【】组合柱";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢[]组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢【】组合柱";
            }
            else if (sMemberSectLibName.Contains("热轧等边角钢") == true)
            {
                sFamilyName = "GS-热轧角钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢") == true)
            {
                sFamilyName = "GS-热轧角钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧普通工字钢") == true)
            {
                sFamilyName = "GS-热轧工字钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧轻型工字钢") == true)
            {
                sFamilyName = "GS-热轧工字钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢") == true)
            {
                sFamilyName = "GS-热轧槽钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢") == true)
            {
                sFamilyName = "GS-热轧槽钢柱";
            }
            else if (sMemberSectLibName.Contains("欧洲标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢柱";
            }
            else if (sMemberSectLibName.Contains("日本标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢柱";
            }
            else if (sMemberSectLibName.Contains("美国标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢柱";
            }
            else if (sMemberSectLibName.Contains("热轧H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢柱";
            }
            else if (sMemberSectLibName.Contains("高频焊接轻型H型钢") == true)
            {
                sFamilyName = "GS-H焊接型钢柱";
            }
            else if (sMemberSectLibName.Contains("剖分T型钢") == true)
            {
                sFamilyName = "GS-T型钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁等边角钢") == true)
            {
                sFamilyName = "GS-薄壁角钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁不等边角钢") == true)
            {
                sFamilyName = "GS-薄壁角钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁槽钢") == true)
            {
                sFamilyName = "GS-薄壁槽钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁卷边Z形钢") == true)
            {
                sFamilyName = "GS-薄壁卷边Z形钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁卷边槽钢") == true)
            {
                sFamilyName = "GS-薄壁卷边槽钢柱";
            }
            else if (sMemberSectLibName.Contains("薄壁方形钢管") == true)
            {
                sFamilyName = "GS-薄壁方形钢管柱";
            }
            else if (sMemberSectLibName.Contains("薄壁矩形钢管") == true)
            {
                sFamilyName = "GS-薄壁矩形钢管柱";
            }
            else if (sMemberSectLibName.Contains("薄壁圆形钢管") == true ||
                sMemberSectLibName.Contains("热轧无缝钢管") == true ||
                sMemberSectLibName.Contains("焊接薄壁钢管") == true)
            {
                sFamilyName = "GS-薄壁圆形钢管柱";
            }
            else if (sMemberSectLibName.Contains("薄壁几形钢") == true)
            {
                sFamilyName = "GS-薄壁几形钢柱";
            }

            return sFamilyName;
        }

        /// <summary>
        /// 根据截面类型和名字获取族类新名
        /// </summary>
        /// <param name="sMemberSectLibName"></param>
        /// <param name="sSectName"></param>
        /// <returns></returns>
        public string GetSteelBeamFamilyName(string sMemberSectLibName, string sSectName)
        {
            // Returned unchanged when no library keyword matches.
            string sFamilyName = "";

            // 梁
            if (sMemberSectLibName.Contains("焊接等截面H型钢") == true)
            {
                sFamilyName = "GS-工形框架-钢";
            }
            else if (sMemberSectLibName.Contains("圆钢") == true)
            {
                sFamilyName = "GS-圆形框架-钢";
            }
            else if (sMemberSectLibName.Contains("焊接变截面H型钢梁") == true)
            {
                sFamilyName = "GS-焊接变截面H型钢框架";
            }
            else if (sMemberSectLibName.Contains("焊接变截面H型钢边梁") == true)
            {
                sFamilyName = "GS-焊接变截面H型钢边框架";
            }
            else if (sMemberSectLibName.Contains("热轧等边角钢组合") == true)
            {
                sFamilyName = "GS-热轧双角钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢长边组合") == true)
            {
                sFamilyName = "GS-热轧双角钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢短边组合") == true)
            {
                sFamilyName = "GS-热轧双角钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢][组合") == true)
            {
                // Paired channels keep the same bracket order as their library names.
                sFamilyName = "GS-热轧双槽钢】【组合框架";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢][组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢】【组合框架";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢[]组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢【】组合框架";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢[]组合") == true)
            {
                sFamilyName = "GS-热轧双槽钢【】组合框架";
            }
            else if (sMemberSectLibName.Contains("热轧等边角钢") == true)
            {
                sFamilyName = "GS-热轧角钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢") == true)
            {
                sFamilyName = "GS-热轧角钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧普通工字钢") == true)
            {
                sFamilyName = "GS-热轧工字钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧轻型工字钢") == true)
            {
                sFamilyName = "GS-热轧工字钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢") == true)
            {
                sFamilyName = "GS-热轧槽钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢") == true)
            {
                sFamilyName = "GS-热轧槽钢框架";
            }
            else if (sMemberSectLibName.Contains("欧洲标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢框架";
            }
            else if (sMemberSectLibName.Contains("日本标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢框架";
            }
            else if (sMemberSectLibName.Contains("美国标准宽翼缘H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢框架";
            }
            else if (sMemberSectLibName.Contains("热轧H型钢") == true)
            {
                sFamilyName = "GS-热轧H型钢框架";
            }
            else if (sMemberSectLibName.Contains("高频焊接轻型H型钢") == true)
            {
                sFamilyName = "GS-H焊接型钢框架";
            }
            else if (sMemberSectLibName.Contains("剖分T型钢") == true)
            {
                sFamilyName = "GS-T型钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁等边角钢") == true)
            {
                sFamilyName = "GS-薄壁角钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁不等边角钢") == true)
            {
                sFamilyName = "GS-薄壁角钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁槽钢") == true)
            {
                sFamilyName = "GS-薄壁槽钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁卷边Z形钢") == true)
            {
                sFamilyName = "GS-薄壁卷边Z形钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁斜卷边Z形钢") == true)
            {
                // This keyword does not contain "薄壁卷边Z形钢", so the earlier check cannot catch it.
                sFamilyName = "GS-薄壁斜卷边Z形钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁卷边槽钢") == true)
            {
                sFamilyName = "GS-薄壁卷边槽钢框架";
            }
            else if (sMemberSectLibName.Contains("薄壁方形钢管") == true)
            {
                sFamilyName = "GS-薄壁方形钢管框架";
            }
            else if (sMemberSectLibName.Contains("薄壁矩形钢管") == true)
            {
                sFamilyName = "GS-薄壁矩形钢管框架";
            }
            else if (sMemberSectLibName.Contains("薄壁圆形钢管") == true ||
                sMemberSectLibName.Contains("热轧无缝钢管") == true ||
                sMemberSectLibName.Contains("焊接薄壁钢管") == true)
            {
                sFamilyName = "GS-薄壁圆形钢管框架";
            }
            else if (sMemberSectLibName.Contains("薄壁几形钢") == true)
            {
                sFamilyName = "GS-薄壁几形钢框架";
            }

            return sFamilyName;
        }

        /// <summary>
        /// 获取钢结构柱类FamilySymbol
        /// </summary>
        /// <param name="sMemberSectLibName"></param>
        /// <param name="sSectName"></param>
        /// <returns></returns>
        public FamilySymbol GetSteelColFamilySymbol(string sMemberSectLibName, string sSectName, bool btransAction = true)
        {
            // An empty family name comes back for unknown libraries and is passed on unchanged.
            string familyName = GetSteelColFamilyName(sMemberSectLibName, sSectName);
            // Looks the symbol up under the structural column category using the family name,
            // section name and library name. btransAction is passed straight through.
            FamilySymbol pFamilySymbol = GetSteelFamilySymbolByTypeAndName(TGsGlobal.Application.Document, "结构柱", familyName, sSectName, sMemberSectLibName,
                 Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns, btransAction);

            // Revit requires a symbol to be active before instances of it are placed, so an
            // inactive symbol is activated before it is returned.
            if (pFamilySymbol != null && !pFamilySymbol.IsActive)
                pFamilySymbol.Activate();

            return pFamilySymbol;
        }
        #endregion
    }
    #endregion
}

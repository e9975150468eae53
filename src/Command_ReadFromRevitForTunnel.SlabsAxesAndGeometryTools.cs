/*
 * Converts Revit floors and grids for one standard layer into calls on CssCadInterface, and holds
 * the geometry helpers those calls rely on. A floor goes from its solid faces
 * (GetFloorBoundaryPolygons, GetBoundary) to one bounding rectangle per loop, then to the loop
 * whose rectangle encloses all the others (GetSlabOutPolygonID, GetMaxRect), and at most 15 corner
 * points are sent to the native side. The tunnel variant sends top-face points from
 * GetSlabFloorEdgePoint and then passes the element on to slab design, load and detail conversion.
 * Both slab methods read m_LayerInfo, m_FloorNum and m_revit, so these must be filled for the
 * layer index before they run. Grid lines and arcs are written into the shared CGSIOParam and sent
 * with SetGSData, while the byte helpers flatten CGSIOParam and the wall helpers order four wall
 * corners.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using System.Runtime.InteropServices;
using System.Data.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB.Structure;
using System.ComponentModel.Design;
using GsNetTools;
#endregion


namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        #region 框架结构
        /// <summary>
        /// 添加断面轮廓
        /// </summary>
        /// <param name="collectorSlab"></param>
        /// <param name="GSIOParam"></param>
        /// <param name="iStdLayerId"></param>
        public void AddGsSlab(FilteredElementCollector collectorSlab, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            // The same GSIOParam is overwritten for every floor, so afterwards it holds only the
            // thickness and edge count of the last floor processed.
            foreach (Floor slab in collectorSlab)
            {
                // The core thickness is converted once and is later passed by reference to
                // FormAPlanSlab.
                float floorThickness = (float)Utils.FeetTom(slab.get_Parameter(BuiltInParameter.STRUCTURAL_FLOOR_CORE_THICKNESS).AsDouble());
                Parameter topLevel = slab.get_Parameter(BuiltInParameter.LEVEL_PARAM);
                Parameter offset = slab.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                Parameter height = slab.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                if (topLevel != null && offset != null && height != null)
                {
                    Level level = m_Doc.GetElement(topLevel.AsElementId()) as Level;

                    double dLayerZ;
                    // For the last layer the top is this layer's fLayerZ scaled by 0.001 plus
                    // fLayerHeight; any other layer uses the next layer's fLayerZ scaled by 0.001.
                    // Example: on the last layer, fLayerZ 3000 and fLayerHeight 3.5 give 3 + 3.5 =
                    // 6.5.
                    if (iStdLayerId == m_FloorNum - 1)
                    {
                        dLayerZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001 + m_LayerInfo[iStdLayerId].fLayerHeight;
                    }
                    else
                    {
                        dLayerZ = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001;
                    }

                    double layerHeight = m_LayerInfo[iStdLayerId].fLayerHeight;
                    // Floor Z is the level elevation plus the height-above-level value, both
                    // converted with Utils.FeetTom, so it is compared with dLayerZ on the same
                    // scale.
                    double floorZ = Utils.FeetTom(level.Elevation) + Utils.FeetTom(offset.AsDouble());
                    double floorHeight = height.AsDouble();
                    //必须是这一层的
                    if (floorZ - dLayerZ < -_offset || floorZ - dLayerZ > 0.01f || floorHeight > _offset)
                    {
                        // A floor is skipped when its Z lies more than _offset below the layer top
                        // or more than 0.01 above it, or when floorHeight exceeds _offset.
                        // Example: with _offset 0.05, a floor 0.03 below the top is kept and a
                        // floor 0.02 above it is dropped.
                        continue;
                    }

                    Options ops = m_revit.Application.Create.NewGeometryOptions();
                    List<List<XYZ>> polygons = GetFloorBoundaryPolygons(slab, ops);
                    List<XYZ> boundPoints = new List<XYZ>();
                    // The result is -1 when no loop's rectangle encloses all the others; the floor
                    // then sets only the thickness and is not sent.
                    int outPolygonIdx = GetSlabOutPolygonID(polygons);

                    GSIOParam.Slab.T = floorThickness;
                    if (outPolygonIdx >= 0)
                    {
                        // Utils.GetCornerFromCoord3d reduces the outer loop to its corner points;
                        // a floor with more than 15 corners is not sent.
                        boundPoints = Utils.GetCornerFromCoord3d(polygons[outPolygonIdx]);
                        int cnt = boundPoints.Count();
                        if (cnt <= 15)
                        {
                            GSIOParam.Slab.iEdgeNum = cnt;
                            // The arrays are sized to the corner count, and passing ref x[0], ref
                            // y[0] and ref z[0] hands the start of each array to FormAPlanSlab
                            // together with cnt.
                            float[] x = new float[cnt];
                            float[] y = new float[cnt];
                            float[] z = new float[cnt];
                            for (int i = 0; i < GSIOParam.Slab.iEdgeNum; ++i)
                            {
                                x[i] = (float)Utils.FeetTom(boundPoints[i].X);
                                y[i] = (float)Utils.FeetTom(boundPoints[i].Y);
                                z[i] = (float)Utils.FeetTom(boundPoints[i].Z);
                            }
                            CssCadInterface.FormAPlanSlab(ref cnt, ref floorThickness, ref x[0], ref y[0], ref z[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 结构体转为字节数组
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        public static byte[] StructToBytes(object structObj)
        {
            // Marshal.SizeOf gives the size of the struct's marshalled layout, which sets both the
            // unmanaged block and the length of the returned array.
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(structObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);
            // The unmanaged block is freed right after the copy, so the managed array is the only
            // copy returned.
            Marshal.FreeHGlobal(structPtr);
            return bytes;
        }

        /// <summary>
        /// 参数转为字节数组，板的坐标数组单独写入
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static unsafe byte[] CGSIOParamsToBytes(string sName, ref CssCadInterface.CGSIOParam param)
        {
            byte[] bytes = StructToBytes(param);
            // Only the name "板" gets the extra coordinate pass; every other name returns the plain
            // marshalled bytes.
            if (!sName.Equals("板"))
            {
                return bytes;
            }
            // The coordinates are written as raw 4-byte floats starting at offset 8: 100 x values
            // at bytes 8–407, 100 y values at 408–807 and 100 z values at 808–1207. The marshalled
            // struct must therefore be at least 1208 bytes long.
            int pos = 8;
            int floatSize = 4;
            // fixed pins the byte array and each slab buffer so the pointers stay valid while they
            // are written and read.
            fixed (byte* pBytes = bytes)
            {
                fixed (float* px = param.Slab.x)
                {
                    for (int i = 0; i < 100; ++i)
                    {
                        *(float*)(pBytes + pos) = px[i];
                        pos += floatSize;
                    }
                }
                fixed (float* py = param.Slab.y)
                {
                    for (int i = 0; i < 100; ++i)
                    {
                        *(float*)(pBytes + pos) = py[i];
                        pos += floatSize;
                    }
                }
                fixed (float* pz = param.Slab.z)
                {
                    for (int i = 0; i < 100; ++i)
                    {
                        *(float*)(pBytes + pos) = pz[i];
                        pos += floatSize;
                    }
                }
            }
            return bytes;
        }

        /// <summary>
        /// 添加带有洞口的断面轮廓
        /// </summary>
        /// <param name="collectorSlab"></param>
        /// <param name="GSIOParam"></param>
        /// <param name="iStdLayerId"></param>
        public void AddGsSlabTunnel(FilteredElementCollector collectorSlab, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            // Only elements that JudgeInLayer ties to this layer's top name, through the named
            // parameter or through the floor's level, go on. The filter is lazy and runs while the
            // loop enumerates.
            var collectedByTask = collectorSlab.Where(element => JudgeInLayer(element, iStdLayerId));
            double dLayerZ = 0.0;
            foreach (var elem in collectedByTask)
            {
                // dLayerZ follows the same rule as in AddGsSlab and does not depend on the
                // element, so every pass gets the same value.
                if (iStdLayerId == m_FloorNum - 1)
                {
                    dLayerZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001 + m_LayerInfo[iStdLayerId].fLayerHeight;
                }
                else
                {
                    dLayerZ = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001;
                }

                double layerHeight = m_LayerInfo[iStdLayerId].fLayerHeight;

                Floor slab = (Floor)elem;
                float floorThickness = (float)Utils.FeetTom(slab.get_Parameter(BuiltInParameter.STRUCTURAL_FLOOR_CORE_THICKNESS).AsDouble());

                Options ops = m_revit.Application.Create.NewGeometryOptions();
                List<List<XYZ>> polygons = GetFloorBoundaryPolygons(slab, ops);
                List<XYZ> boundPoints = new List<XYZ>();
                int outPolygonIdx = GetSlabOutPolygonID(polygons);
                GSIOParam.Slab.T = floorThickness;
                if (outPolygonIdx >= 0)
                {
                    boundPoints = Utils.GetCornerFromCoord3d(polygons[outPolygonIdx]);
                    int cnt = boundPoints.Count();
                    // The outer loop from the solid only gates the floor here. When it has at most
                    // 15 corners, the points actually sent are the first points of the top-face
                    // edges from GetSlabFloorEdgePoint.
                    if (cnt <= 15)
                    {
                        boundPoints = GetSlabFloorEdgePoint(elem as Floor);
                        // An empty result, which means no unique top face was found, or more than
                        // 15 points skips the floor, because the native call takes exactly 15
                        // slots.
                        if (boundPoints.Count() == 0 || boundPoints.Count() > 15)
                        {
                            continue;
                        }
                        GSIOParam.Slab.iEdgeNum = boundPoints.Count();
                        cnt = boundPoints.Count();
                        // Unused slots stay 0 for the coordinates and -1 for iType; cnt is passed
                        // with them as the count of filled slots.
                        float[] x = new float[15];
                        float[] y = new float[15];
                        float[] z = new float[15];
                        int[] iType = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
                        for (int i = 0; i < GSIOParam.Slab.iEdgeNum; ++i)
                        {
                            x[i] = (float)Utils.FeetTom(boundPoints[i].X);
                            y[i] = (float)Utils.FeetTom(boundPoints[i].Y);
                            // Z is made relative to the layer top: the converted point Z minus
                            // dLayerZ plus elemBottomOffset. Example: a point at 6.4 with dLayerZ
                            // 6.5 and elemBottomOffset 0 gives -0.1.
                            z[i] = (float)Utils.FeetTom(boundPoints[i].Z) - (float)dLayerZ + elemBottomOffset;
                        }
                        // Each of the 15 slots of iType, x, y and z is passed separately by
                        // reference, along with cnt and the thickness.
                        CssCadInterface.FormAPlanSlabWithBound(ref cnt, ref floorThickness, ref iType[0], ref iType[1], ref iType[2], ref iType[3], ref iType[4], ref iType[5], ref iType[6], ref iType[7], ref iType[8], ref iType[9], ref iType[10], ref iType[11], ref iType[12], ref iType[13], ref iType[14], ref x[0], ref x[1], ref x[2], ref x[3], ref x[4], ref x[5], ref x[6], ref x[7], ref x[8], ref x[9], ref x[10], ref x[11], ref x[12], ref x[13], ref x[14], ref y[0], ref y[1], ref y[2], ref y[3], ref y[4], ref y[5], ref y[6], ref y[7], ref y[8], ref y[9], ref y[10], ref y[11], ref y[12], ref y[13], ref y[14], ref z[0], ref z[1], ref z[2], ref z[3], ref z[4], ref z[5], ref z[6], ref z[7], ref z[8], ref z[9], ref z[10], ref z[11], ref z[12], ref z[13], ref z[14]);
                        TSlab pSlab = new TSlab();
                        SSlabDesign ssd = new SSlabDesign();
                        // After the geometry has been sent, the same element is handed to
                        // SSlabDesign, then to load conversion and then to detail conversion.
                        ssd.RevitToRENVEVEL(elem);
                        // m_ele is assigned before FormFemLoadFromShareParam runs, and m_pLoadHead
                        // is passed on only after that call.
                        pSlab.m_ele = elem;
                        //荷载
                        pSlab.FormFemLoadFromShareParam();
                        TGsGlobal.States.GraphGroup.LoadRevitToRENVEVEL(pSlab.m_pLoadHead);
                        //大样
                        TGsGlobal.States.GraphGroup.SlabDHRevitToRENVEVEL(elem);
                    }
                }
            }
        }

        public void AddGsAxis(FilteredElementCollector collectorAxis, ref CssCadInterface.CGSIOParam GSIOParam, ref CssCadInterface.CGSIOParamAxisNo GSIOParamAxisNo, int iStdLayerId)
        {
            // Each element is cast to Grid. Straight grids and arc grids are handled, and any
            // other curve type is ignored.
            foreach (Element elem in collectorAxis)
            {
                Grid grid = elem as Grid;
                Curve gridExtend = grid.Curve;
                Line line = gridExtend as Line;
                Arc arc = gridExtend as Arc;
                if (line != null)
                {
                    XYZ newPointStart = line.GetEndPoint(0);
                    XYZ newPointEnd = line.GetEndPoint(1);
                    // The endpoints are converted and Z is forced to 0, so the axis lies in plan.
                    GSIOParam.LineSeg.x1 = (float)Utils.FeetTom(newPointStart.X);
                    GSIOParam.LineSeg.y1 = (float)Utils.FeetTom(newPointStart.Y);
                    GSIOParam.LineSeg.z1 = 0.0f;
                    GSIOParam.LineSeg.x2 = (float)Utils.FeetTom(newPointEnd.X);
                    GSIOParam.LineSeg.y2 = (float)Utils.FeetTom(newPointEnd.Y);
                    GSIOParam.LineSeg.z2 = 0.0f;
                    // The segment is sent before the axis-number fields are filled, so
                    // GSIOParamAxisNo is not passed to SetGSData here and is only updated for the
                    // caller.
                    CssCadInterface.SetGSData("轴线", ref GSIOParam);
                    GSIOParamAxisNo.pszName = grid.Name;
                    // For a horizontal axis (exactly equal y), x1,y1 of the number takes the
                    // endpoint with the larger x. Example: (0,5)-(10,5) gives x1=10 and x2=0.
                    if (GSIOParam.LineSeg.y1 == GSIOParam.LineSeg.y2)
                    {
                        if (GSIOParam.LineSeg.x1 < GSIOParam.LineSeg.x2)
                        {
                            GSIOParamAxisNo.x1 = GSIOParam.LineSeg.x2;
                            GSIOParamAxisNo.y1 = GSIOParam.LineSeg.y2;
                            GSIOParamAxisNo.x2 = GSIOParam.LineSeg.x1;
                            GSIOParamAxisNo.y2 = GSIOParam.LineSeg.y1;
                        }
                        else
                        {
                            GSIOParamAxisNo.x1 = GSIOParam.LineSeg.x1;
                            GSIOParamAxisNo.y1 = GSIOParam.LineSeg.y1;
                            GSIOParamAxisNo.x2 = GSIOParam.LineSeg.x2;
                            GSIOParamAxisNo.y2 = GSIOParam.LineSeg.y2;
                        }
                    }
                    // For a vertical axis, x1,y1 takes the endpoint with the smaller y. Example:
                    // (3,8)-(3,2) gives y1=2 and y2=8. A slanted axis matches neither test, so its
                    // number coordinates keep the values set for the previous grid, while the name
                    // is still updated.
                    if (GSIOParam.LineSeg.x1 == GSIOParam.LineSeg.x2)
                    {
                        if (GSIOParam.LineSeg.y1 < GSIOParam.LineSeg.y2)
                        {
                            GSIOParamAxisNo.x1 = GSIOParam.LineSeg.x1;
                            GSIOParamAxisNo.y1 = GSIOParam.LineSeg.y1;
                            GSIOParamAxisNo.x2 = GSIOParam.LineSeg.x2;
                            GSIOParamAxisNo.y2 = GSIOParam.LineSeg.y2;
                        }
                        else
                        {
                            GSIOParamAxisNo.x1 = GSIOParam.LineSeg.x2;
                            GSIOParamAxisNo.y1 = GSIOParam.LineSeg.y2;
                            GSIOParamAxisNo.x2 = GSIOParam.LineSeg.x1;
                            GSIOParamAxisNo.y2 = GSIOParam.LineSeg.y1;
                        }
                    }
                }
                else if (arc != null)
                {
                    XYZ circleCenter = arc.Center;
                    XYZ circlePointStart = arc.GetEndPoint(0);
                    XYZ circlePointEnd = arc.GetEndPoint(1);
                    float radius = (float)Utils.FeetTom(arc.Radius);
                    // The angles are computed from the raw center and end coordinates; only the
                    // center and the radius are converted.
                    float startAngle = (float)Utils.getAngle(circleCenter.X, circleCenter.Y, circlePointStart.X, circlePointStart.Y);
                    float endAngle = (float)Utils.getAngle(circleCenter.X, circleCenter.Y, circlePointEnd.X, circlePointEnd.Y);
                    // angle1 takes the end-point angle and angle2 takes the start-point angle.
                    GSIOParam.ArcLine.angle1 = endAngle;
                    GSIOParam.ArcLine.angle2 = startAngle;
                    GSIOParam.ArcLine.xcenter = (float)Utils.FeetTom(circleCenter.X);
                    GSIOParam.ArcLine.ycenter = (float)Utils.FeetTom(circleCenter.Y);
                    GSIOParam.ArcLine.radius = radius;
                    CssCadInterface.SetGSData("圆弧轴线", ref GSIOParam);
                }
            }
        }
        #endregion

        #region 辅助工具
        static bool GetBoundary(List<List<XYZ>> polygons, Solid solid)
        {
            // Holds the planar face whose origin has the smallest Z. Non-planar faces are ignored,
            // and when two faces have equal Z the first one found is kept.
            PlanarFace topFace = null;
            foreach (object obj in solid.Faces)
            {
                PlanarFace f = obj as PlanarFace;
                if (null != f)
                {
                    if (null == topFace || f.Origin.Z < topFace.Origin.Z)
                    {
                        topFace = f;
                    }
                }
            }
            if (null != topFace)
            {
                EdgeArrayArray edgeArrayArr = topFace.EdgeLoops;
                // Every edge loop of that face becomes its own polygon, so the outer boundary and
                // each opening appear as separate lists.
                foreach (EdgeArray edges in edgeArrayArr)
                {
                    List<XYZ> boundary = new List<XYZ>();
                    foreach (object obj in edges)
                    {
                        Edge edge = obj as Edge;
                        IList<XYZ> tessellatedPoints = edge.Tessellate();
                        int iCount = tessellatedPoints.Count();
                        // Each edge adds all of its tessellated points except the last, and every
                        // point is moved down by _offset along Z.
                        for (int i = 0; i < iCount - 1; ++i)
                        {
                            XYZ p = tessellatedPoints[i];
                            p -= _offset * XYZ.BasisZ;
                            boundary.Add(p);
                        }
                    }
                    polygons.Add(boundary);
                }
            }
            // Reports whether a planar face was found; when there is none, polygons is left
            // unchanged.
            return null != topFace;
        }

        /// <summary>
        /// 获取楼板开洞边界数组
        /// </summary>
        /// <param name="floor"></param>
        /// <param name="opt"></param>
        /// <returns></returns>
        public static List<List<XYZ>> GetFloorBoundaryPolygons(Floor floor, Options opt)
        {
            List<List<XYZ>> polygons = new List<List<XYZ>>();

            // Loops from every solid are appended in order, so a floor with several solids yields
            // the loops of all of them; non-solid objects are skipped.
            GeometryElement geomElem = floor.get_Geometry(opt);
            foreach (GeometryObject geomObj in geomElem)
            {
                Solid solid = geomObj as Solid;
                if (null != solid)
                {
                    GetBoundary(polygons, solid);
                }
            }
            return polygons;
        }

        private int GetSymbolsListIndex(string szFamilyName, string szSymbolName)
        {
            // Column symbols are searched first and beam symbols second, and both the family name
            // and the type name must match exactly. A column match wins, the returned index points
            // into whichever list matched, and the result is -1 when neither list matches.
            for (int i = 0; i < m_ColFamilySymbolsList.Count(); ++i)
            {
                if (szFamilyName.Equals(m_ColFamilySymbolsList.ElementAt(i).Family.Name) && szSymbolName.Equals(m_ColFamilySymbolsList.ElementAt(i).Name))
                {
                    return i;
                }
            }
            for (int i = 0; i < m_BeamFamilySymbolsList.Count(); ++i)
            {
                if (szFamilyName.Equals(m_BeamFamilySymbolsList.ElementAt(i).Family.Name) && szSymbolName.Equals(m_BeamFamilySymbolsList.ElementAt(i).Name))
                {
                    return i;
                }
            }
            return -1;
        }

        public static int GetSlabOutPolygonID(List<List<XYZ>> polygons)
        {
            //找最大边坐标值
            List<CDoubleRect> rects = new List<CDoubleRect>();
            // One rectangle is built per loop in the same order, so the returned index points into
            // polygons. An empty list gives -1.
            for (int i = 0; i < polygons.Count(); ++i)
            {
                CDoubleRect rect = new CDoubleRect(0, 0, 0, 0);
                GetPolygonRect(polygons[i], ref rect);
                rects.Add(rect);
            }
            return GetMaxRect(ref rects);
        }

        //外包矩形。包含其余所有矩形的为外边
        static int GetMaxRect(ref List<CDoubleRect> rects)
        {
            // Returns the first rectangle that contains every other one within 1e-5 on all sides.
            // Example: an outer loop of 0..10 by 0..8 and an opening of 2..4 by 3..5 give the
            // outer index, because the opening fails its first comparison. A single rectangle
            // gives 0, and two disjoint loops give -1.
            for (int idx1 = 0; idx1 < rects.Count(); ++idx1)
            {
                int idx2 = 0;
                for (idx2 = 0; idx2 < rects.Count(); ++idx2)
                {
                    if (idx1 != idx2)
                    {
                        if (rects[idx1].left - 1e-5 <= rects[idx2].left &&
                            rects[idx1].right + 1e-5 >= rects[idx2].right &&
                            rects[idx1].top - 1e-5 <= rects[idx2].top &&
                            rects[idx1].bottom + 1e-5 >= rects[idx2].bottom)
                        {

                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // idx2 reaches the count only when no break occurred, that is, when every other
                // rectangle lay inside this one.
                if (idx2 >= rects.Count())
                {
                    return idx1;
                }
            }
            return -1;
        }

        //多边形的外包矩形
        static void GetPolygonRect(List<XYZ> polygon, ref CDoubleRect rect)
        {
            // top and bottom hold the minimum and maximum Y, with top the smaller, and Z is
            // ignored. The polygon must have at least one point.
            rect.left = rect.right = polygon[0].X;
            rect.top = rect.bottom = polygon[0].Y;
            for (int i = 1; i < polygon.Count(); ++i)
            {
                if (rect.left > polygon[i].X) { rect.left = polygon[i].X; }
                if (rect.right < polygon[i].X) { rect.right = polygon[i].X; }
                if (rect.top > polygon[i].Y) { rect.top = polygon[i].Y; }
                if (rect.bottom < polygon[i].Y) { rect.bottom = polygon[i].Y; }
            }
        }

        /// <summary>
        /// 获取墙的轮廓点,引入无顶高时的墙高,暂时没用到
        /// </summary>
        /// <param name="wall"></param>
        /// <param name="wallHeight"></param>
        /// <returns></returns>
        private List<XYZ> GetWallProfilePoint(Wall wall, double wallHeight = 0)
        {
            List<XYZ> wallProfilePoints = new List<XYZ>();
            try
            {
                // Takes the start point of every curve in each loop of the IFC exporter's
                // elevation profile.
                IList<CurveLoop> profile = ExporterIFCUtils.GetElevationProfile(wall);
                foreach (CurveLoop item in profile)
                {
                    wallProfilePoints.AddRange(item.Select(curve => curve.GetEndPoint(0)));
                }
            }
            catch (Exception)
            {
                // Any exception falls back to four corners. The bottom is the base level elevation
                // plus the base offset, and the top adds Utils.GetWallHeight; the points are added
                // as end-top, start-top, start-bottom, end-bottom.
                Parameter levelParameter = wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                Parameter levelHeightParameter = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                Level preWallLevel = m_Doc.GetElement(levelParameter.AsElementId()) as Level;
                double preHeight = preWallLevel.Elevation + levelHeightParameter.AsDouble();
                Curve wallCurve = (wall.Location as LocationCurve).Curve;
                XYZ startPoint = wallCurve.GetEndPoint(0);
                XYZ endPoint = wallCurve.GetEndPoint(1);

                endPoint = new XYZ(endPoint.X, endPoint.Y, preHeight);
                startPoint = new XYZ(startPoint.X, startPoint.Y, preHeight);
                double hightOfTopHeight = Utils.GetWallHeight(wall);
                wallProfilePoints.Add(new XYZ(endPoint.X, endPoint.Y, endPoint.Z + hightOfTopHeight));
                wallProfilePoints.Add(new XYZ(startPoint.X, startPoint.Y, startPoint.Z + hightOfTopHeight));
                wallProfilePoints.Add(startPoint);
                wallProfilePoints.Add(endPoint);
            }

            // Both paths return their points through SortWallPoint.
            return SortWallPoint(wallProfilePoints);
        }

        /// <summary>
        /// 排序墙的轮廓点
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        private List<XYZ> SortWallPoint(List<XYZ> points)
        {
            List<XYZ> sortedPoints = new List<XYZ>();
            // Only exactly four points are reordered; any other count is returned unchanged.
            if (points.Count != 4) { return points; }

            //以X,Y坐标为XOY平面坐标为参考系
            XYZ point1 = Utils.SetPointZZero(points[0]);
            XYZ point2 = Utils.SetPointZZero(points[1]);
            //防止重合
            if (point1.IsAlmostEqualTo(point2))
            {
                // When the first two points share a plan position, as on a vertical edge, the
                // fourth point is used as the second plan point.
                point2 = Utils.SetPointZZero(points[3]);
            }

            // When the angle from point1 to point2 given by Utils.GetAngle is above 92 and at most
            // 270, the two points are swapped.
            float angle = Utils.GetAngle(point1, point2);
            if (angle > 92 && angle <= 270)
            {
                XYZ len = point1;
                point1 = point2;
                point2 = len;
            }
            // The result is ordered as the top of point1, the top of point2, the bottom of point1
            // and the bottom of point2.
            sortedPoints.Add(GetSamexyPoint(points, point1, true));
            sortedPoints.Add(GetSamexyPoint(points, point2, true));
            sortedPoints.Add(GetSamexyPoint(points, point1, false));
            sortedPoints.Add(GetSamexyPoint(points, point2, false));
            return sortedPoints;
        }

        private XYZ GetSamexyPoint(List<XYZ> points, XYZ point, bool bMax)
        {
            // Keeps the points whose plan projection equals point, which already has Z 0, and
            // sorts them by Z descending. bMax takes the highest and otherwise the lowest; with no
            // match, First and Last throw InvalidOperationException.
            List<XYZ> tempPoints = (from p in (from p in points select p) where point.IsAlmostEqualTo(Utils.SetPointZZero(p)) select p).ToList();
            tempPoints = (from p in tempPoints orderby p.Z descending select p).ToList();
            if (!bMax)
            {
                return tempPoints.Last();
            }
            return tempPoints.First();
        }

        /// <summary>
        /// 楼板顶面边界点数据
        /// </summary>
        /// <param name="floor"></param>
        /// <returns></returns>
        private List<XYZ> GetSlabFloorEdgePoint(Floor floor)
        {
            List<XYZ> edgePoints = new List<XYZ>();
            // Returns an empty list when the floor does not have exactly two faces matching its
            // area.
            PlanarFace topFace = GetTopOrBottomFloorFace(floor, true);
            if (topFace == null)
            {
                return edgePoints;
            }
            // Loops for openings are appended to the same list as the outer loop. Each edge adds
            // the first of its tessellated points, so a rectangular floor without openings gives 4
            // points.
            foreach (EdgeArray edgeArray in topFace.EdgeLoops)
            {
                foreach (Edge edge in edgeArray)
                {
                    IList<XYZ> faceTopEdgePoints = edge.Tessellate();
                    edgePoints.Add(faceTopEdgePoints.First());
                }
            }
            return edgePoints;
        }

        private PlanarFace GetTopOrBottomFloorFace(Floor floor, bool beUp = false)
        {
            List<PlanarFace> floorTopAndBottomFace = GetFloorTopAndBottomFace(floor);
            // Exactly two area-matched faces are required, otherwise the result is null. beUp
            // defaults to false, which selects the bottom face.
            if (floorTopAndBottomFace == null || floorTopAndBottomFace.Count != 2)
            {
                return null;
            }
            return GetFloorTopFace(floorTopAndBottomFace, beUp);
        }

        private PlanarFace GetFloorTopFace(List<PlanarFace> listPlanarFace, bool beUp)
        {
            PlanarFace topFaceRet = null;
            if (listPlanarFace == null || listPlanarFace.Count != 2)
            {
                return topFaceRet;
            }
            double height0 = listPlanarFace[0].Origin.Z;
            double height1 = listPlanarFace[1].Origin.Z;
            // When both faces have equal Z, listPlanarFace[1] is returned for either value of
            // beUp.
            if (beUp)
            {
                topFaceRet = height0 > height1 ? listPlanarFace[0] : listPlanarFace[1];
            }
            else
            {
                topFaceRet = height0 < height1 ? listPlanarFace[0] : listPlanarFace[1];
            }
            return topFaceRet;
        }

        private List<PlanarFace> GetFloorTopAndBottomFace(Floor floor)
        {
            List<PlanarFace> listPlanarFace = new List<PlanarFace>();
            double area = GetFloorArea(floor);
            var options = m_revit.Application.Create.NewGeometryOptions();
            // References and non-visible objects are left out of the geometry.
            options.ComputeReferences = false;
            options.IncludeNonVisibleObjects = false;
            GeometryElement geometryElement = floor.get_Geometry(options);
            if (null == geometryElement)
            {
                return null;
            }

            IEnumerator<GeometryObject> enumerator = geometryElement.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                GeometryObject geometryObject = enumerator.Current;
                // The type test is exact, so only objects whose runtime type is Solid itself are
                // examined.
                if (typeof(Solid) != geometryObject.GetType())
                {
                    continue;
                }
                Solid solid = geometryObject as Solid;
                if (solid is null || solid.Faces is null || solid.Faces.Size < 1)
                    continue;
                foreach (Face face in solid.Faces)
                {
                    // Faces whose area lies within 0.0164042 of HOST_AREA_COMPUTED are kept as top
                    // and bottom candidates.
                    if (Math.Abs(face.Area - area) < 0.0164042)
                    {
                        listPlanarFace.Add(face as PlanarFace);
                    }
                }
            }
            return listPlanarFace;
        }

        private double GetFloorArea(Floor floor)
        {
            // HOST_AREA_COMPUTED is read as a double in Revit internal units and compared with raw
            // face areas.
            Parameter parameter = floor.get_Parameter(BuiltInParameter.HOST_AREA_COMPUTED);
            return parameter.AsDouble();
        }
        #endregion
    }
}

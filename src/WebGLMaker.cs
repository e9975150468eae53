/*
 * Reads the family instances, walls, floors and stairs of the active Revit document. It turns the
 * solid faces of each into an indexed triangle list in metres and writes three.js statements that
 * build one mesh for each element whose geometry is not null. MakeScript drives the flow.
 * GetRevitObjectData fills a list of WebGLGeometry through four collector methods, and
 * CreateAWebGLObject turns each entry into script text. That text then replaces the __ADDGRAPH__
 * marker inside GsView.js, which is read from the add-in directory starting at its first line that
 * begins with "var". GetProjectRect stands apart and projects a box onto the camera axes set in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public class WebGLMaker
    {
        /// <summary>
        /// Holds one element's mesh: vertex positions in metres, triangles as index triples into
        /// m_vertexs, a colour string, and material transparency. The constructor sets
        /// m_transparent back to false, so a new instance is opaque with opacity 1 unless a caller
        /// changes it, as the floor reader does.
        /// </summary>
        public class WebGLGeometry
        {
            public List<CDouble3DPoint> m_vertexs;
            /// <summary>
            /// Each array holds exactly three indices into m_vertexs, which CreateAWebGLObject
            /// writes out as one THREE.Face3.
            /// </summary>
            public List<int[]> m_faces;
            /// <summary>
            /// Pasted verbatim into the generated JavaScript material literal, so it must already
            /// be a valid script number such as 0xff0000.
            /// </summary>
            public string m_sColor;
            public bool m_transparent = true;
            public double m_opacity;

            public WebGLGeometry()
            {
                m_vertexs = new List<CDouble3DPoint>();
                m_faces = new List<int[]>();
                m_sColor = "";
                m_transparent = false;
                m_opacity = 1.0;
            }
        }

        /// <summary>
        /// The camera fields are read only by GetProjectRect; the script generation never uses
        /// them.
        /// </summary>
        private CVectDouble3D m_cameraUp;
        private CVectDouble3D m_cameraRight;
        private CDouble3DPoint m_ptEye;
        private CDouble3DPoint m_ptLookAt;

        /// <summary>
        /// With these defaults the view axis runs from the origin to an eye 2000 units up Z, so the
        /// normalized back axis is (0,0,1) and the right and up axes are X and Y.
        /// </summary>
        public WebGLMaker()
        {
            m_cameraRight = CVectDouble3D.BasisX;
            m_cameraUp = CVectDouble3D.BasisY;
            m_ptLookAt = CDouble3DPoint.Zero;
            m_ptEye = new CDouble3DPoint(0, 0, 2000);
        }

        /// <summary>
        /// Returns the template text with the generated geometry statements in place of the marker.
        /// It returns an empty string when no line starting with "var" is found, or when that line
        /// is the last line of the file, because EndOfStream is then already true.
        /// </summary>
        public string MakeScript()
        {
            List<WebGLGeometry> geometrys;

            GetRevitObjectData(out geometrys);

            StringBuilder webGLGraph = new StringBuilder();

            // The first mesh is written without leading tabs because it replaces the marker in
            // place, after whatever text precedes the marker on its template line; later meshes
            // start on fresh lines and carry their own indentation.
            if (geometrys.Count > 0)
            {
                CreateAWebGLObject(true, geometrys[0], ref webGLGraph);
                for (int i = 1; i < geometrys.Count; i++)
                {
                    CreateAWebGLObject(false, geometrys[i], ref webGLGraph);
                }
            }
            // The template path is the add-in directory plus \WebGL\GsView.js, read as UTF-8.
            StreamReader file = new StreamReader(
                TGsGlobal.Application.AddinDir
                + @"\WebGL\GsView.js", System.Text.Encoding.UTF8);

            string sline = "";

            // Drops every line before the first one whose first three characters are exactly
            // "var". The test is case-sensitive and has no trimming, so "var scene;" matches but "
            // var x" or "Var" does not, and lines shorter than three characters never match.
            while (!file.EndOfStream)
            {
                sline = file.ReadLine();
                if (sline.Length >= 3)
                {
                    if (sline.Substring(0, 3) == "var")
                    {
                        break;
                    }
                }
            }

            if (file.EndOfStream)
            {
                return "";
            }

            // Output starts with a CRLF, and every kept line, including the matching "var" line,
            // is prefixed with two tabs and ended with CRLF.
            StringBuilder hack = new StringBuilder();

            hack.Append("\r\n\t\t");
            hack.Append(sline);
            hack.Append("\r\n");

            while (!file.EndOfStream)
            {
                sline = file.ReadLine();
                hack.Append("\t\t");
                hack.Append(sline);
                hack.Append("\r\n");
            }
            file.Close();

            // Every occurrence of the marker is replaced. If the template lacks the marker, the
            // template comes back unchanged and no geometry is included.
            string hackflag = @"__ADDGRAPH__";
            hack.Replace(hackflag, webGLGraph.ToString());

            return hack.ToString();
        }

        /// <summary>
        /// The call order fixes the order of meshes in the script: family instances first, then
        /// walls, floors and stairs. Only the very first entry gets the bFirst formatting.
        /// </summary>
        private void GetRevitObjectData(out List<WebGLGeometry> geometrys)
        {
            geometrys = new List<WebGLGeometry>();

            Document document = TGsGlobal.Application.Document;
            GetRevitInstanceData(document, ref geometrys);
            GetRevitWallData(document, ref geometrys);
            GetRevitFloorData(document, ref geometrys);
            GetRevitStairsData(document, ref geometrys);
        }

        private void GetRevitInstanceData(Document document, ref List<WebGLGeometry> geometrys)
        {
            // Tolerance used when merging triangle corners into shared vertices; corners closer
            // than this map to one index.
            double precision = RevitMaths.RevitPrecisionZero();

            FilteredElementCollector collector = new FilteredElementCollector(document);

            IList<Element> instances = collector.OfClass(typeof(FamilyInstance)).ToElements();

            // Fine detail and non-visible objects are requested, so hidden solids of the element
            // are triangulated as well.
            Options options = new Options();
            options.ComputeReferences = true;
            options.DetailLevel = ViewDetailLevel.Fine;
            options.IncludeNonVisibleObjects = true;

            int count = 0;

            foreach (Element element in instances)
            {
                count++;
                GeometryElement geometryElement = element.get_Geometry(options);
                if (geometryElement == null)
                {
                    continue;
                }

                // An element with no single material is drawn pure red (255,0,0).
                Material material = RevitCommon.GetSingleMaterial(document, element);

                Autodesk.Revit.DB.Color color;
                if (material == null)
                {
                    color = new Autodesk.Revit.DB.Color(255, 0, 0);
                }
                else
                {
                    color = material.Color;
                }

                // Each channel is written as two lowercase hex digits, so Color(255,128,10)
                // becomes "0xff800a".
                string sColor = string.Format("0x{0:x2}{1:x2}{2:x2}",
                    color.Red, color.Green, color.Blue);

                List<XYZ> xyzs = new List<XYZ>();
                List<int[]> faces = new List<int[]>();

               // Solids at the top level of the element geometry and those inside a
               // GeometryInstance (in model coordinates) are read. Other geometry types are skipped.
               foreach (GeometryObject geometryObject in FlattenInstances(geometryElement))
               {
                    Solid solid = geometryObject as Solid;
                    if (solid == null)
                    {
                        continue;
                    }

                    foreach (Face face in solid.Faces)
                    {
                        // A face that yields no mesh contributes no triangles; the loop moves on
                        // to the next face.
                        Mesh mesh = face.Triangulate();

                        if (mesh == null)
                        {
                            continue;
                        }

                        for (int i = 0; i < mesh.NumTriangles; i++)
                        {
                            MeshTriangle triangle = mesh.get_Triangle(i);
                            int[] iFace = new int[3];
                            for (int j = 0; j < 3; j++)
                            {
                                XYZ xyz = triangle.get_Vertex(j);
                                // A non-negative result is treated as the index of an already
                                // stored point within precision and reused. For example, two
                                // triangles sharing an edge give indices 0,1,2 for the first,
                                // while the second reuses two of those and adds one new point as
                                // index 3.
                                int ipt = xyzs.Contain3DPoint(xyz, precision);
                                if (ipt < 0)
                                {
                                    xyzs.Add(xyz);
                                    ipt = xyzs.Count - 1;
                                }
                                iFace[j] = ipt;
                            }
                            faces.Add(iFace);
                        }
                    }
                }

                // Revit coordinates are in feet; each is converted to metres here, in the same
                // order as xyzs, so the face indices stay valid.
                List<CDouble3DPoint> vertexs = new List<CDouble3DPoint>();
                foreach (XYZ xyz in xyzs)
                {
                    CDouble3DPoint item = new CDouble3DPoint();

                    item.x = RevitMaths.FtToM_d(xyz.X);
                    item.y = RevitMaths.FtToM_d(xyz.Y);
                    item.z = RevitMaths.FtToM_d(xyz.Z);

                    vertexs.Add(item);
                }
                // The geometry is added even when no solid was found, giving a mesh with no
                // vertices or faces, with the default opaque material.
                WebGLGeometry geometry = new WebGLGeometry();
                geometry.m_vertexs = vertexs;
                geometry.m_faces = faces;
                geometry.m_sColor = sColor;
                geometrys.Add(geometry);

            }

        }

        /// <summary>
        /// Yields top-level objects unchanged and replaces each GeometryInstance by the objects
        /// from GetInstanceGeometry, which Revit returns in model coordinates. Only one level is
        /// expanded, so a GeometryInstance nested inside another is passed on as is and then
        /// skipped by the caller's Solid test.
        /// </summary>
        private static IEnumerable<GeometryObject> FlattenInstances(GeometryElement geometryElement)
        {
            foreach (GeometryObject geometryObject in geometryElement)
            {
                GeometryInstance geometryInstance = geometryObject as GeometryInstance;
                if (geometryInstance == null)
                {
                    yield return geometryObject;
                    continue;
                }
                foreach (GeometryObject geoObject in geometryInstance.GetInstanceGeometry())
                {
                    yield return geoObject;
                }
            }
        }

        /// <summary>
        /// Reads walls the same way as family instances, except that only Solid objects directly in
        /// the element geometry are used; GeometryInstance entries are ignored.
        /// </summary>
        private void GetRevitWallData(Document document, ref List<WebGLGeometry> geometrys)
        {
            double precision = RevitMaths.RevitPrecisionZero();

            FilteredElementCollector collector = new FilteredElementCollector(document);



            IList<Element> instances = collector.OfClass(typeof(Wall)).ToElements();

            Options options = new Options();
            options.ComputeReferences = true;
            options.DetailLevel = ViewDetailLevel.Fine;
            options.IncludeNonVisibleObjects = true;

            foreach (Element element in instances)
            {
                LocationCurve locationCurve
                    = (LocationCurve)element.Location;
                Curve curve = locationCurve.Curve;
                XYZ start = curve.GetEndPoint(0);
                XYZ end = curve.GetEndPoint(1);
                GeometryElement geometryElement = element.get_Geometry(options);
                if (geometryElement == null)
                {
                    continue;
                }

                Material material = RevitCommon.GetSingleMaterial(document, element);

                Autodesk.Revit.DB.Color color;
                if (material == null)
                {
                    color = new Autodesk.Revit.DB.Color(255, 0, 0);
                }
                else
                {
                    color = material.Color;
                }

                string sColor = string.Format("0x{0:x2}{1:x2}{2:x2}",
                    color.Red, color.Green, color.Blue);

                List<XYZ> xyzs = new List<XYZ>();
                List<int[]> faces = new List<int[]>();

                // Only direct Solid children are triangulated; instance geometry is not expanded
                // here.
                foreach (GeometryObject geometryObject in geometryElement)
                {
                    Solid solid = geometryObject as Solid;
                    if (solid == null)
                    {
                        continue;
                    }

                    foreach (Face face in solid.Faces)
                    {
                        Mesh mesh = face.Triangulate();

                        for (int i = 0; i < mesh.NumTriangles; i++)
                        {
                            MeshTriangle triangle = mesh.get_Triangle(i);
                            int[] iFace = new int[3];
                            for (int j = 0; j < 3; j++)
                            {
                                XYZ xyz = triangle.get_Vertex(j);
                                int ipt = xyzs.Contain3DPoint(xyz, precision);
                                if (ipt < 0)
                                {
                                    xyzs.Add(xyz);
                                    ipt = xyzs.Count - 1;
                                }
                                iFace[j] = ipt;
                            }
                            faces.Add(iFace);
                        }
                    }
                }

                List<CDouble3DPoint> vertexs = new List<CDouble3DPoint>();
                foreach (XYZ xyz in xyzs)
                {
                    CDouble3DPoint item = new CDouble3DPoint();

                    item.x = RevitMaths.FtToM_d(xyz.X);
                    item.y = RevitMaths.FtToM_d(xyz.Y);
                    item.z = RevitMaths.FtToM_d(xyz.Z);

                    vertexs.Add(item);
                }
                WebGLGeometry geometry = new WebGLGeometry();
                geometry.m_vertexs = vertexs;
                geometry.m_faces = faces;
                geometry.m_sColor = sColor;
                geometrys.Add(geometry);
            }
        }

        /// <summary>
        /// Reads floors like walls, from top-level solids only, but marks the material transparent.
        /// </summary>
        private void GetRevitFloorData(Document document, ref List<WebGLGeometry> geometrys)
        {
            double precision = RevitMaths.RevitPrecisionZero();

            FilteredElementCollector collector = new FilteredElementCollector(document);



            IList<Element> instances = collector.OfClass(typeof(Floor)).ToElements();

            Options options = new Options();
            options.ComputeReferences = true;
            options.DetailLevel = ViewDetailLevel.Fine;
            options.IncludeNonVisibleObjects = true;

            foreach (Element element in instances)
            {
                GeometryElement geometryElement = element.get_Geometry(options);
                if (geometryElement == null)
                {
                    continue;
                }

                Material material = RevitCommon.GetSingleMaterial(document, element);

                Autodesk.Revit.DB.Color color;
                if (material == null)
                {
                    color = new Autodesk.Revit.DB.Color(255, 0, 0);
                }
                else
                {
                    color = material.Color;
                }

                string sColor = string.Format("0x{0:x2}{1:x2}{2:x2}",
                    color.Red, color.Green, color.Blue);

                List<XYZ> xyzs = new List<XYZ>();
                List<int[]> faces = new List<int[]>();

                foreach (GeometryObject geometryObject in geometryElement)
                {
                    Solid solid = geometryObject as Solid;
                    if (solid == null)
                    {
                        continue;
                    }

                    foreach (Face face in solid.Faces)
                    {
                        Mesh mesh = face.Triangulate();

                        for (int i = 0; i < mesh.NumTriangles; i++)
                        {
                            MeshTriangle triangle = mesh.get_Triangle(i);
                            int[] iFace = new int[3];
                            for (int j = 0; j < 3; j++)
                            {
                                XYZ xyz = triangle.get_Vertex(j);
                                int ipt = xyzs.Contain3DPoint(xyz, precision);
                                if (ipt < 0)
                                {
                                    xyzs.Add(xyz);
                                    ipt = xyzs.Count - 1;
                                }
                                iFace[j] = ipt;
                            }
                            faces.Add(iFace);
                        }
                    }
                }

                List<CDouble3DPoint> vertexs = new List<CDouble3DPoint>();
                foreach (XYZ xyz in xyzs)
                {
                    CDouble3DPoint item = new CDouble3DPoint();

                    item.x = RevitMaths.FtToM_d(xyz.X);
                    item.y = RevitMaths.FtToM_d(xyz.Y);
                    item.z = RevitMaths.FtToM_d(xyz.Z);

                    vertexs.Add(item);
                }
                WebGLGeometry geometry = new WebGLGeometry();
                geometry.m_vertexs = vertexs;
                geometry.m_faces = faces;
                geometry.m_sColor = sColor;
                geometry.m_transparent = true;
                // Floors get 0.9 opacity, so geometry behind or beneath a floor stays faintly
                // visible in the viewer.
                geometry.m_opacity = 0.9;
                geometrys.Add(geometry);
            }
        }

        /// <summary>
        /// Reads stairs the opposite way to walls and floors: only solids found inside
        /// GeometryInstance entries are used, and solids at the top level of the element geometry
        /// are skipped.
        /// </summary>
        private void GetRevitStairsData(Document document, ref List<WebGLGeometry> geometrys)
        {
            double precision = RevitMaths.RevitPrecisionZero();

            FilteredElementCollector collector = new FilteredElementCollector(document);



            IList<Element> instances = collector.OfClass(typeof(Stairs)).ToElements();

            Options options = new Options();
            options.ComputeReferences = true;
            options.DetailLevel = ViewDetailLevel.Fine;
            options.IncludeNonVisibleObjects = true;

            foreach (Element element in instances)
            {
                GeometryElement geometryElement = element.get_Geometry(options);
                if (geometryElement == null)
                {
                    continue;
                }

                Material material = RevitCommon.GetSingleMaterial(document, element);

                Autodesk.Revit.DB.Color color;
                if (material == null)
                {
                    color = new Autodesk.Revit.DB.Color(255, 0, 0);
                }
                else
                {
                    color = material.Color;
                }

                string sColor = string.Format("0x{0:x2}{1:x2}{2:x2}",
                    color.Red, color.Green, color.Blue);

                List<XYZ> xyzs = new List<XYZ>();
                List<int[]> faces = new List<int[]>();

                // Each GeometryInstance is expanded with GetInstanceGeometry, which gives model
                // coordinates, so the vertices line up with those of the other element types.
                foreach (GeometryObject geometryObject in geometryElement)
                {
                    GeometryInstance geometryInstance = geometryObject as GeometryInstance;

                    if (geometryInstance == null)
                    {
                        continue;
                    }
                    {
                        foreach (GeometryObject geoObject in geometryInstance.GetInstanceGeometry())
                        {
                            Solid solid = geoObject as Solid;
                            if (solid == null)
                            {
                                continue;
                            }
                            foreach (Face face in solid.Faces)
                            {
                                Mesh mesh = face.Triangulate();

                                for (int i = 0; i < mesh.NumTriangles; i++)
                                {
                                    MeshTriangle triangle = mesh.get_Triangle(i);
                                    int[] iFace = new int[3];
                                    for (int j = 0; j < 3; j++)
                                    {
                                        XYZ xyz = triangle.get_Vertex(j);
                                        int ipt = xyzs.Contain3DPoint(xyz, precision);
                                        if (ipt < 0)
                                        {
                                            xyzs.Add(xyz);
                                            ipt = xyzs.Count - 1;
                                        }
                                        iFace[j] = ipt;
                                    }
                                    faces.Add(iFace);
                                }
                            }
                        }
                    }
                }

                List<CDouble3DPoint> vertexs = new List<CDouble3DPoint>();
                foreach (XYZ xyz in xyzs)
                {
                    CDouble3DPoint item = new CDouble3DPoint();

                    item.x = RevitMaths.FtToM_d(xyz.X);
                    item.y = RevitMaths.FtToM_d(xyz.Y);
                    item.z = RevitMaths.FtToM_d(xyz.Z);

                    vertexs.Add(item);
                }

                WebGLGeometry geometry = new WebGLGeometry();
                geometry.m_vertexs = vertexs;
                geometry.m_faces = faces;
                geometry.m_sColor = sColor;
                geometrys.Add(geometry);
            }
        }

        /// <summary>
        /// Projects the eight corners of the box onto the camera's right, up and back axes and
        /// returns their 2D bounding rectangle. With the constructor defaults the axes are X, Y and
        /// Z and the look-at point is the origin, so the result is simply x_min..x_max by
        /// y_min..y_max.
        /// </summary>
        public CDoubleRect GetProjectRect(CDoubleBox box)
        {
            CDouble3DPoint[] vertexs = new CDouble3DPoint[]
            {
                new CDouble3DPoint(box.x_min, box.y_min, box.z_min),
                new CDouble3DPoint(box.x_max, box.y_min, box.z_min),
                new CDouble3DPoint(box.x_max, box.y_max, box.z_min),
                new CDouble3DPoint(box.x_min, box.y_max, box.z_min),
                new CDouble3DPoint(box.x_min, box.y_min, box.z_max),
                new CDouble3DPoint(box.x_max, box.y_min, box.z_max),
                new CDouble3DPoint(box.x_max, box.y_max, box.z_max),
                new CDouble3DPoint(box.x_min, box.y_max, box.z_max)
            };

            CVectDouble3D basisx = m_cameraRight;
            CVectDouble3D basisy = m_cameraUp;
            CVectDouble3D basisz = m_ptEye - m_ptLookAt;

            // The axes are normalized so that each dot product below gives a distance along that
            // axis; the code does not make them perpendicular to each other.
            basisx.Normalize();
            basisy.Normalize();
            basisz.Normalize();

            for (int i = 0; i < vertexs.Count(); i++)
            {
                // Corners are taken relative to the look-at point before projection, and the
                // look-at point is added back afterwards, so the rectangle is offset by its
                // coordinates.
                CDouble3DPoint ptMinut = vertexs[i] - m_ptLookAt;

                CDouble3DPoint pt = new CDouble3DPoint();

                pt.x = ptMinut.x * basisx.x
                    + ptMinut.y * basisx.y
                    + ptMinut.z * basisx.z;
                pt.y = ptMinut.x * basisy.x
                    + ptMinut.y * basisy.y
                    + ptMinut.z * basisy.z;
                pt.z = ptMinut.x * basisz.x
                    + ptMinut.y * basisz.y
                    + ptMinut.z * basisz.z;

                pt = pt + m_ptLookAt;
                vertexs[i] = pt;
            }

            CDoubleRect rc = new CDoubleRect();
            // The rectangle is seeded with the first projected corner and then widened; top holds
            // the largest y and bottom the smallest.
            rc.left = rc.right = vertexs[0].x;
            rc.bottom = rc.top = vertexs[0].y;
            for (int i = 1; i < vertexs.Count(); i++)
            {
                rc.left = GsMaths.Min(rc.left, vertexs[i].x);
                rc.right = GsMaths.Max(rc.right, vertexs[i].x);
                rc.bottom = GsMaths.Min(rc.bottom, vertexs[i].y);
                rc.top = GsMaths.Max(rc.top, vertexs[i].y);
            }

            return rc;
        }

        /// <summary>
        /// Appends script for one mesh. The statements reuse the JavaScript names g, p, f and m,
        /// declare h with var each time, and rely on a scene variable defined by the template.
        /// Vertices are pushed in list order, so the Face3 indices match the indices in m_vertexs.
        /// </summary>
        private void CreateAWebGLObject(bool bFirst, WebGLGeometry geometry,
            ref StringBuilder builder)
        {
            if (bFirst)
            {
                builder.AppendLine("g = new THREE.Geometry();");
            }
            else
            {
                builder.AppendLine("\t\t\tg = new THREE.Geometry();");
            }
            foreach (CDouble3DPoint xyz in geometry.m_vertexs)
            {
                // Each coordinate is formatted with F3, which is millimetre resolution given metre
                // units, through the helper before going into a Vector3 constructor.
                string sX = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", xyz.x);
                string sY = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", xyz.y);
                string sZ = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", xyz.z);

                string vertex = string.Format("\t\t\tp=new THREE.Vector3({0},{1},{2});", sX, sY, sZ);
                builder.AppendLine(vertex);
                builder.AppendLine("\t\t\tg.vertices.push(p);");
            }
            foreach (int[] xyz in geometry.m_faces)
            {

                // Indices are written as plain decimal integers with D.
                string face = string.Format("\t\t\tf=new THREE.Face3({0:D},{1:D},{2:D});", xyz[0], xyz[1], xyz[2]);
                builder.AppendLine(face);
                builder.AppendLine("\t\t\tg.faces.push(f);");
            }
            // Face normals are needed by MeshLambertMaterial for lighting; they are computed after
            // all faces are pushed.
            builder.AppendLine("\t\t\tg.computeFaceNormals();");

            {
                // Produces, for example, {color: 0xff0000}, with the hex string used as a
                // JavaScript numeric literal.
                string sColor = "\t\t\tm=new THREE.MeshLambertMaterial({color: " + geometry.m_sColor + "});";
                builder.AppendLine(sColor);
                sColor = "\t\t\tm.transparent=";
                // bool.ToString gives "True" or "False"; lowering it yields the JavaScript
                // literals true and false.
                sColor += geometry.m_transparent.ToString().ToLower();
                sColor += ";";
                builder.AppendLine(sColor);
                sColor = "\t\t\tm.opacity=";
                // Invariant culture keeps the decimal point, so 0.9 is written as "0.9" rather
                // than "0,9" under cultures that use a comma.
                sColor += geometry.m_opacity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                sColor += ";";
                builder.AppendLine(sColor);

                builder.AppendLine("\t\t\tvar h=new THREE.Mesh(g, m);");
                builder.AppendLine("\t\t\tscene.add(h);");
            }
        }

    }
}

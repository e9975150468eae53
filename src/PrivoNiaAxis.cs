/*
 * Builds Revit grids for two kinds of axis mesh: a rectangular mesh that can be rotated (TZJMesh)
 * and a radial-and-arc mesh (TYHMesh). Each subclass first fills the shared X and Y interval lists
 * from a FormAxisInput dialog in GetMeshPara. FormAllAxis then walks those lists from an insertion
 * point and creates each grid through the base class's FormALineGrid or FormAArcGrid. It names
 * each grid with successive labels from GetNextAxisNo when HasAxisName finds the label unused.
 * GetMeshPara must succeed first, because empty lists produce no grids. Every grid is created in
 * the document of TGsGlobal.States.GraphGroup.m_activeUIDocument.
 */
namespace PrivoNia
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using PrivoNiaTools;
    /// <summary>
    /// One entry of an interval list. fInterval is a distance or, in a TYHMesh Y list, an angle in
    /// degrees. chFlag is compared with EAxisFlag values to choose which ends of the grid are
    /// extended, and it defaults to 1.
    /// </summary>
    public class TAxisLineInterval
    {
        public TAxisLineInterval()
        {
        }

        public float fInterval;
        public sbyte chFlag = 1;
    }

    /// <summary>
    /// 轴网
    /// </summary>
    public class TAxisMesh : TGraph
    {
        public TAxisMesh()
        {
            this.m_pXInterval = new TLinkedList<TAxisLineInterval>();
            this.m_pYInterval = new TLinkedList<TAxisLineInterval>();
            this.m_sXAxisNo = "";
            this.m_sYAxisNo = "";
        }

        ~TAxisMesh()
        {
            this.m_pXInterval = this.m_pYInterval = null;
        }

        /// <summary>
        /// 返回下一个轴网编号
        /// </summary>
        /// <param name="sAxisNo">输入编号</param>
        /// <returns></returns>
        public string GetNextAxisNo(string sAxisNo)
        {
            // The first letter found is incremented, skipping I, so "H" becomes "J" and "A1"
            // becomes "B1". With no letter, a number after "/" is incremented ("1/3" to "1/4");
            // otherwise the whole string is read as an integer ("9" to "10"). Null, empty or other
            // text returns null, and a null label stops naming in FormAllAxis.
            if (sAxisNo == null || sAxisNo.Length <= 0)
                return null;
            char[] c = sAxisNo.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (Char.IsLetter(c[i]))
                {
                    if ((c[i] = Convert.ToChar(c[i] + 1)) == 'I') //  I 和 1 会的太像，要跳过它
                        c[i] = Convert.ToChar(c[i] + 1);
                    return new string(c);
                }
            }
            int pos = sAxisNo.IndexOf("/");
            int n;
            if (pos >= 0)
            {
                string str = sAxisNo.Substring(pos + 1);
                if (str.Length > 0 && int.TryParse(str, out n))
                {
                    n++;
                    return sAxisNo.Remove(pos + 1) + n.ToString();
                }
            }
            if (int.TryParse(sAxisNo, out n))
            {
                n++;
                return n.ToString();
            }
            return null;
        }

        /// <summary>
        /// Sums every fInterval of each list. This gives the total spans for a TZJMesh, and for a
        /// TYHMesh the outer radius (xlen) and the end angle in degrees (ylen).
        /// </summary>
        public void GetXYLength(ref float xlen, ref float ylen)
        {
            xlen = ylen = 0;
            if (this.m_pYInterval != null && this.m_pYInterval.First != null)
            {
                TLinkedListNode<TAxisLineInterval> node = this.m_pYInterval.First;
                do
                {
                    ylen += node.Value.fInterval;
                    node = node.Next;
                }
                while (node != null);

            }
            if (this.m_pXInterval != null && this.m_pXInterval.First != null)
            {
                TLinkedListNode<TAxisLineInterval> node = this.m_pXInterval.First;
                do
                {
                    xlen += node.Value.fInterval;
                    node = node.Next;
                }
                while (node != null);
            }

        }

        /// <summary>
        /// Returns null when the two ends lie within 0.1 of each other in both x and y. Otherwise
        /// chFlag decides which ends move outward by (fDeltX, fDeltY): both ends, only the start,
        /// or only the end.
        /// </summary>
        public Grid FormALineGrid(float x1, float y1, float x2, float y2, float fDeltX, float fDeltY, sbyte chFlag)
        {
            if (Math.Abs(x1 - x2) < 0.1f && Math.Abs(y1 - y2) < 0.1f)
                return null;

            if (chFlag == (int)EAxisFlag.eDoubleEdge)
            {
                x1 -= fDeltX;
                y1 -= fDeltY;
                x2 += fDeltX;
                y2 += fDeltY;
            }
            else if (chFlag == (int)EAxisFlag.eLeftEdge)
            {
                x1 -= fDeltX;
                y1 -= fDeltY;
            }
            else if (chFlag == (int)EAxisFlag.eRightEdge)
            {
                x2 += fDeltX;
                y2 += fDeltY;
            }
            // Any other chFlag value leaves both ends unchanged. The points go through
            // GraphGroup.UserToDevice before the line is built, and the grid's 3D extents are
            // maximized.
            double x = 0.0, xt = 0.0, y = 0.0, yt = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref x, ref y);
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref xt, ref yt);
            XYZ start = new XYZ(x, y, 0);
            XYZ end = new XYZ(xt, yt, 0);
            Line line = Line.CreateBound(start, end);
            Grid grid = Grid.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, line);
            grid.Maximize3DExtents();
            return (grid);
        }

        /**
			AngleDegrees: Distance in degrees between startAngle, endAngle, and XVector
			XVector - Vector with length equal to radius
			YVector - Vector with length equal to radius* sin(90)
			   Resultant Equation	
				   startAngle - start point of arc curve   (start point equals XVector if startAngle == 0 , and endAngle == 360) 
			 
				arc.Evaluate(degree) = (XVector*cos(degree)) + (YVector*sin(degree))
		*/
        public Grid FormAArcGrid(float x0, float y0, float radius, float fAngle1, float fAngle2, float fStrechAn, sbyte chFlag)
        {
            // A radius under 0.1 or a sweep under 1 degree returns null. The sweep wraps past 360:
            // fAngle1 300 and fAngle2 60 give 120 degrees, and a1 is moved back a full turn to -60
            // degrees so that a1 stays below a2.
            if (radius < 0.1f)
                return null;
            float fAngle = fAngle2 - fAngle1; // 弧段圆心角
            if (fAngle < 0.0f)
                fAngle += 360.0f;
            if (fAngle < 1.0f)
                return null;
            double a1 = TGsGlobal.dToHudu(fAngle1); // 角度
            double a2 = TGsGlobal.dToHudu(fAngle2);
            if (fAngle2 < fAngle1)
                a1 -= 2.0 * Math.PI;
            // fStrechAn is in degrees and widens the arc at the ends chFlag selects, the same way
            // FormALineGrid extends lines.
            double fStrechAnHudu = TGsGlobal.dToHudu(fStrechAn);
            if (chFlag == (int)EAxisFlag.eDoubleEdge)
            {
                a1 -= fStrechAnHudu;
                a2 += fStrechAnHudu;
            }
            else if (chFlag == (int)EAxisFlag.eLeftEdge)
                a1 -= fStrechAnHudu;
            else if (chFlag == (int)EAxisFlag.eRightEdge)
                a2 += fStrechAnHudu;
            double x = 0.0, y = 0.0, Radius = 0.0, dst = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref x, ref y);
            TGsGlobal.States.GraphGroup.UserToDevice(radius, ref Radius);
            XYZ OriginPtTmp = new XYZ(x, y, 0);


            // 根据fAngle1，fAngle2，fStrechAnHudu,fRadius  构造点算法的参数：OriginPt,radius,XVector,YVector
            XYZ XVectorTmp = new XYZ(dst + 1, dst, dst);	// 构造出竖直面向右指向的基准向量，为了求捐度，运算简便
            XYZ YVectorTmp = new XYZ(dst, dst + 1, dst);

            // With dst 0 the basis vectors are unit X and Y, so the arc lies in the XY plane with
            // angles counted from +X. The radius was converted by the one-value UserToDevice
            // overload.
            Arc arcTmp = Arc.Create(OriginPtTmp, Radius, a1, a2, XVectorTmp, YVectorTmp);
            Grid gridTmp = Grid.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, arcTmp);
            gridTmp.Maximize3DExtents();
            return (gridTmp);
        }

        /// <summary>
        /// Scans every Grid in the active document for an exact name match, and returns false when
        /// there is no active UI document. FormAllAxis calls it once for each axis it creates.
        /// </summary>
        public bool HasAxisName(string cAxisNo)
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector col = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                col.OfClass(typeof(Grid));
                foreach (Element elem in col.ToElements())
                {
                    if (elem.GetType() == typeof(Grid) && (elem as Grid).Name == cAxisNo)
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }

        /// <summary>
        /// 水平轴信息
        /// </summary>
        public float m_fAngle;
        /// <summary>
        /// In a TZJMesh, X entries are offsets along the rotated x direction and Y entries offsets
        /// along the rotated y direction, each list starting with 0. In a TYHMesh, X entries are
        /// radius steps starting with the inner radius, and Y entries are angle steps in degrees
        /// starting with the start angle.
        /// </summary>
        public TLinkedList<TAxisLineInterval> m_pXInterval;
        public TLinkedList<TAxisLineInterval> m_pYInterval;
        /// <summary>
        /// Subtracted from the insertion point at the start of FormAllAxis.
        /// </summary>
        public float m_fOriginOffsetX, m_fOriginOffsetY;
        /// <summary>
        /// Labels for the first grid in each direction; FormAllAxis skips naming while a label is
        /// null.
        /// </summary>
        public string m_sXAxisNo, m_sYAxisNo;
    }

    public class TZJMesh : TAxisMesh
    {
        public TZJMesh()
        {

        }

        /// <summary>
        /// 根据交互获得轴网要素
        /// </summary>
        /// <returns>是否成功</returns>
        public bool GetMeshPara()
        {
            // Dialog mode 0; cancelling returns false and leaves the mesh unchanged. Offsets and
            // spacings are scaled by 0.001 and appended. Nothing clears the lists first, so a
            // second successful call adds to the entries from the first.
            FormAxisInput f = new FormAxisInput(0);
            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return (false);
            this.m_fAngle = f.m_fAngle;
            this.m_fOriginOffsetX = 0.001f * f.m_fOriginOffsetX;
            this.m_fOriginOffsetY = 0.001f * f.m_fOriginOffsetY;
            // The leading 0 entry puts the first line of each direction through the insertion
            // point, so GetXYLength yields the total span.
            TAxisLineInterval interval = new TAxisLineInterval();
            interval.fInterval = 0.0f;
            this.m_pXInterval.AddLast(interval);
            for (int i = 0; i < f.m_fXInterval.Count; i++)
            {
                interval = new TAxisLineInterval();
                interval.fInterval = 0.001f * f.m_fXInterval[i];
                this.m_pXInterval.AddLast(interval);
            }

            interval = new TAxisLineInterval();
            interval.fInterval = 0.0f;
            this.m_pYInterval.AddLast(interval);
            for (int i = 0; i < f.m_fYInterval.Count; i++)
            {
                interval = new TAxisLineInterval();
                interval.fInterval = 0.001f * f.m_fYInterval[i];
                this.m_pYInterval.AddLast(interval);
            }
            this.m_sXAxisNo = f.m_sXAxisNo;
            this.m_sYAxisNo = f.m_sYAxisNo;
            return (true);
        }

        public void FormAllAxis(float x, float y)
        {
            x -= this.m_fOriginOffsetX;
            y -= this.m_fOriginOffsetY;
            // lineWidth is how far flagged ends are pushed along the line; (deltX, deltY) is that
            // push along the rotated x direction.
            float lineWidth = 3.2f;
            float deltX = 0, deltY = 0, xLen = 0, yLen = 0;
            this.GetXYLength(ref xLen, ref yLen);
            float cosa, sina;
            cosa = (float)Math.Cos(this.m_fAngle * Math.PI / 180.0);
            sina = (float)Math.Sin(this.m_fAngle * Math.PI / 180.0);
            deltX = lineWidth * cosa;
            deltY = lineWidth * sina;
            float xBegin, yBegin, x1, y1, x2, y2;
            xBegin = x;
            yBegin = y;
            string sAxisNo;
            Grid lineAxis;
            if (this.m_pYInterval != null && this.m_pYInterval.First != null)
            {
                sAxisNo = this.m_sYAxisNo;
                x1 = xBegin;
                y1 = yBegin;
                TLinkedListNode<TAxisLineInterval> node = this.m_pYInterval.First;
                do
                {
                    // Each Y entry moves the start along the rotated y direction (-sin, cos), and
                    // the line then runs xLen along (cos, sin). With angle 0, Y entries 0, 6, 6
                    // and xLen 12, lines sit at y, y+6 and y+12, each 12 long.
                    x1 -= node.Value.fInterval * sina;
                    y1 += node.Value.fInterval * cosa;
                    x2 = x1 + xLen * cosa;
                    y2 = y1 + xLen * sina;
                    lineAxis = this.FormALineGrid(x1, y1, x2, y2, deltX, deltY, node.Value.chFlag);
                    // A label already used in the document leaves the new grid with its default
                    // name, but the label still advances. A null grid uses up no label.
                    if (lineAxis != null && sAxisNo != null)
                    {
                        if (!this.HasAxisName(sAxisNo))
                            lineAxis.Name = sAxisNo;
                        sAxisNo = this.GetNextAxisNo(sAxisNo);
                    }
                    node = node.Next;
                }
                while (node != null);

            }

            if (this.m_pXInterval != null && this.m_pXInterval.First != null)
            {
                sAxisNo = this.m_sXAxisNo;
                x1 = xBegin;
                y1 = yBegin;
                TLinkedListNode<TAxisLineInterval> node = this.m_pXInterval.First;
                do
                {
                    // X entries step along (cos, sin), and each line runs yLen along (-sin, cos).
                    // The extension is therefore rotated to (-deltY, deltX) to point along the
                    // line.
                    x1 += node.Value.fInterval * cosa;
                    y1 += node.Value.fInterval * sina;
                    x2 = x1 + (-yLen) * sina;
                    y2 = y1 + yLen * cosa;

                    lineAxis = this.FormALineGrid(x1, y1, x2, y2, -deltY, deltX, node.Value.chFlag);
                    if (lineAxis != null && sAxisNo != null)
                    {
                        if (!this.HasAxisName(sAxisNo))
                            lineAxis.Name = sAxisNo;
                        sAxisNo = this.GetNextAxisNo(sAxisNo);
                    }
                    node = node.Next;
                }
                while (node != null);


            }

        }
    }


    public class TYHMesh : TAxisMesh
    {
        public TYHMesh()
        {

        }

        /// <summary>
        /// 根据交互获得轴网要素
        /// </summary>
        /// <returns>是否成功</returns>
        public bool GetMeshPara()
        {
            // Dialog mode 1. The first X entry is the scaled inner radius from m_fDistance, and
            // the first Y entry is the dialog's start angle. The Y angle steps stay in degrees
            // without scaling. The mesh's own m_fAngle is not set here.
            FormAxisInput f = new FormAxisInput(1);
            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return (false);
            this.m_fOriginOffsetX = 0.001f * f.m_fOriginOffsetX;
            this.m_fOriginOffsetY = 0.001f * f.m_fOriginOffsetY;
            TAxisLineInterval interval = new TAxisLineInterval();
            interval.fInterval = 0.001f * f.m_fDistance;
            this.m_pXInterval.AddLast(interval);
            for (int i = 0; i < f.m_fXInterval.Count; i++)
            {
                interval = new TAxisLineInterval();
                interval.fInterval = 0.001f * f.m_fXInterval[i];
                this.m_pXInterval.AddLast(interval);
            }

            interval = new TAxisLineInterval();
            interval.fInterval = f.m_fAngle;
            this.m_pYInterval.AddLast(interval);
            for (int i = 0; i < f.m_fYInterval.Count; i++)
            {
                interval = new TAxisLineInterval();
                interval.fInterval = f.m_fYInterval[i];
                this.m_pYInterval.AddLast(interval);
            }
            this.m_sXAxisNo = f.m_sXAxisNo;
            this.m_sYAxisNo = f.m_sYAxisNo;
            return (true);

        }

        public void FormAllAxis(float x, float y)
        {
            x -= this.m_fOriginOffsetX;
            y -= this.m_fOriginOffsetY;
            float bubbleRadius = 5.0f;
            float lineWidth = 3.2f;
            float deltX = 0, deltY = 0, deltXTmp = 0, angle1, angle2, xLen = 0, yLen = 0;
            this.GetXYLength(ref xLen, ref yLen);
            float cosa, sina;
            cosa = (float)Math.Cos(this.m_fAngle * Math.PI / 180.0);
            sina = (float)Math.Sin(this.m_fAngle * Math.PI / 180.0);
            deltX = lineWidth * cosa;
            deltY = lineWidth * sina;

            float xBegin, yBegin, x1, y1, x2, y2;

            xBegin = x;
            yBegin = y;
            float innerRadius = 0.0f;
            // innerRadius is the first X entry, while xLen from GetXYLength is the outer radius.
            if ((m_pXInterval != null) && (m_pXInterval.First != null))
                innerRadius = m_pXInterval.First.Value.fInterval;
            string sAxisNo;
            Grid lineAxis;


            // 画出径向轴线
            if ((m_pYInterval != null) && (m_pYInterval.First != null))
            {
                sAxisNo = this.m_sYAxisNo;
                TLinkedListNode<TAxisLineInterval> node = this.m_pYInterval.First;
                angle1 = 0.0f;
                do
                {
                    // angle1 adds up the Y entries in radians, so the first radial line lies at
                    // the start angle. Y entries 30, 45, 45 give lines at 30, 75 and 120 degrees,
                    // each running from innerRadius out to xLen.
                    angle1 += node.Value.fInterval * 3.1415925f / 180.0f;
                    cosa = (float)Math.Cos(angle1);
                    sina = (float)Math.Sin(angle1);
                    x1 = xBegin + innerRadius * cosa;
                    y1 = yBegin + innerRadius * sina;
                    x2 = x1 + (xLen - innerRadius) * cosa;
                    y2 = y1 + (xLen - innerRadius) * sina;
                    // The extension is recomputed for each line, so it follows that line's radial
                    // direction.
                    deltX = lineWidth * cosa;
                    deltY = lineWidth * sina;
                    lineAxis = this.FormALineGrid(x1, y1, x2, y2, deltX, deltY, node.Value.chFlag);
                    if (lineAxis != null && sAxisNo != null)
                    {
                        if (!HasAxisName(sAxisNo))
                            lineAxis.Name = sAxisNo;
                        sAxisNo = this.GetNextAxisNo(sAxisNo);
                    }
                    node = node.Next;
                } while (node != null);
            }


            //画出环向轴线
            if ((m_pXInterval != null) && (m_pXInterval.First != null))
            {
                sAxisNo = this.m_sXAxisNo;
                deltXTmp = 0.0f;
                angle1 = 0.0f;
                // Every arc runs from the start angle (the first Y entry) to yLen, the sum of all
                // Y entries, which is the angle of the last radial line.
                if ((m_pYInterval != null) && (m_pYInterval.First != null))
                    angle1 = m_pYInterval.First.Value.fInterval;
                angle2 = yLen;
                TLinkedListNode<TAxisLineInterval> node2 = this.m_pXInterval.First;
                do
                {
                    // Radii add up the X entries: 5, 6, 6 give arcs of radius 5, 11 and 17.
                    // bubbleRadius is passed as the stretch angle, so flagged ends extend by 5
                    // degrees. A first entry under 0.1 creates no arc and uses up no label.
                    deltXTmp += node2.Value.fInterval;
                    lineAxis = this.FormAArcGrid(xBegin, yBegin, deltXTmp, angle1, angle2, bubbleRadius, node2.Value.chFlag);
                    if (lineAxis != null && sAxisNo != null)
                    {
                        if (!HasAxisName(sAxisNo))
                            lineAxis.Name = sAxisNo;
                        sAxisNo = this.GetNextAxisNo(sAxisNo);
                    }
                    node2 = node2.Next;
                } while (node2 != null);
            }

        }
    }

    /// <summary>
    /// Holds only fields: edgeaxis starts as EAxisFlag.eDoubleEdge and interval as an empty string,
    /// while the coordinates keep their default of 0.
    /// </summary>
    public class TLineInterval : TGraph
    {
        public TLineInterval()
        {
            edgeaxis = (int)EAxisFlag.eDoubleEdge;
            interval = "";
        }
        ~TLineInterval()
        {
        }

        public sbyte edgeaxis;
        public string interval;
        public float x3, y3;
        public float x1, y1, x2, y2;
        public float m_fLineX1, m_fLineY1, m_fLineX2, m_fLineY2;
    }

    /// <summary>
    /// Same defaults as TLineInterval, with a center, a radius and an angle pair in place of line
    /// end points.
    /// </summary>
    public class TArcInterval : TGraph
    {
        public TArcInterval()
        {
            edgeaxis = (int)EAxisFlag.eDoubleEdge;
            interval = "";
        }
        ~TArcInterval()
        {
        }

        public sbyte edgeaxis;
        public string interval;
        public float x3, y3;
        public float x_center, y_center;
        public float radius;
        public float angle1, angle2;
        public float m_fLineRadius1, m_fLineRadius2;
    }
}

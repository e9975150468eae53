/*
 * A user control that maps workstation points to pixels with one scale and two offsets. Project
 * keeps x across and z up. InitializeSize fits the bounding box after SetWorkStation. Paint,
 * click, pan and wheel all read or change the same scale, offsets and locate point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GsNetTools;

namespace GsNetControlLibrary
{
    /// <summary>
    /// Drawing control for template previews: shows the graphs of a workstation on the XZ plane,
    /// fitted into the control; wheel zooms, middle button pans, and a click
    /// moves the locate point (in user coordinates).
    /// </summary>
    public class GsCanvas : UserControl
    {
        /// <summary>
        /// Both directions used show the XZ plane of the templates: X across and Z up.
        /// </summary>
        public enum EViewDirection { ZX, VIEW_TOP_Z_POSITIVE }

        public EViewDirection ViewDirection { get; set; }
        public Color BackgroundColor { get { return BackColor; } set { BackColor = value; } }
        public Size CanvasMargin { get; set; }
        public bool CanZoomed { get; set; }
        public bool CanPaned { get; set; }
        public bool CanRotated { get; set; }
        public bool ShowLocatePoint { get; set; }
        public Color LocatePointColor { get; set; }
        public float LocatePointLineWidth { get; set; }
        public float LocatePointRadius { get; set; }

        private CSimpleWorkStation m_workStation;
        /// <summary>
        /// Device x is u*m_dScale + m_dOffsetX. Device y counts up from the bottom edge, so
        /// m_dOffsetY is measured from the bottom.
        /// </summary>
        private double m_dScale = 1, m_dOffsetX, m_dOffsetY;
        /// <summary>
        /// The locate point is kept in projected (u, v) units, not in pixels.
        /// </summary>
        private double m_dLocateU, m_dLocateV;
        private Point m_ptPanStart;
        private bool m_bPanning;

        public GsCanvas()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
            LocatePointColor = Color.Cyan;
            LocatePointLineWidth = 1;
            LocatePointRadius = 5;
        }

        public void SetWorkStation(CSimpleWorkStation workStation)
        {
            m_workStation = workStation;
        }

        /// <summary>
        /// The two screen coordinates (across, up) of a point.
        /// </summary>
        private void Project(CDouble3DPoint p, out double u, out double v)
        {
            // The y coordinate is dropped.
            u = p.x;
            v = p.z;
        }

        public PointF UserToDevice(CDouble3DPoint p)
        {
            double u, v;
            Project(p, out u, out v);
            // This flips v because screen y grows downward. With height 400, scale 2, offsetY 10
            // and v = 50, y is 400 - 110 = 290.
            return new PointF((float)(u * m_dScale + m_dOffsetX), (float)(ClientSize.Height - (v * m_dScale + m_dOffsetY)));
        }

        /// <summary>
        /// Fits the workstation's bounding box into the control less CanvasMargin.
        /// </summary>
        public void InitializeSize()
        {
            // Without a workstation, the scale and offsets keep their previous values.
            if (m_workStation == null)
                return;
            CDoubleBox box = m_workStation.GetBounding();
            double u1, v1, u2, v2;
            Project(new CDouble3DPoint(box.x_min, box.y_min, box.z_min), out u1, out v1);
            Project(new CDouble3DPoint(box.x_max, box.y_max, box.z_max), out u2, out v2);
            // Margins are taken on both sides. Max(...,1) keeps the area positive when the control
            // is smaller than its margins.
            double w = Math.Max(ClientSize.Width - 2 * CanvasMargin.Width, 1), h = Math.Max(ClientSize.Height - 2 * CanvasMargin.Height, 1);
            // A flat box gets 1e-9 so it does not divide by zero, and the other direction then
            // decides the scale through Min.
            double du = Math.Max(Math.Abs(u2 - u1), 1e-9), dv = Math.Max(Math.Abs(v2 - v1), 1e-9);
            // The smaller ratio fits both directions. An area of 400x300 and a box of 200 by 50
            // give Min(2, 6) = 2.
            m_dScale = Math.Min(w / du, h / dv);
            // This centres the box, so the box's middle lands at half the control's width and
            // height.
            m_dOffsetX = ClientSize.Width * 0.5 - (u1 + u2) * 0.5 * m_dScale;
            m_dOffsetY = ClientSize.Height * 0.5 - (v1 + v2) * 0.5 * m_dScale;
        }

        public void SetLocatePointAsUserCoordinate(CDouble3DPoint point)
        {
            Project(point, out m_dLocateU, out m_dLocateV);
        }

        /// <summary>
        /// The locate point in user coordinates, with y = 0.
        /// </summary>
        public CDouble3DPoint GetLocatePoint()
        {
            return new CDouble3DPoint(m_dLocateU, 0, m_dLocateV);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_workStation != null)
                m_workStation.Draw(e.Graphics, UserToDevice);
            if (ShowLocatePoint)
            {
                // The same mapping as UserToDevice, applied to the stored (u, v).
                float x = (float)(m_dLocateU * m_dScale + m_dOffsetX), y = (float)(ClientSize.Height - (m_dLocateV * m_dScale + m_dOffsetY));
                using (Pen pen = new Pen(LocatePointColor, LocatePointLineWidth))
                    e.Graphics.DrawEllipse(pen, x - LocatePointRadius, y - LocatePointRadius, 2 * LocatePointRadius, 2 * LocatePointRadius);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Middle-button panning is checked first. A left click moves the locate point only
            // while it is shown.
            if (e.Button == MouseButtons.Middle && CanPaned)
            {
                m_bPanning = true;
                m_ptPanStart = e.Location;
            }
            else if (e.Button == MouseButtons.Left && ShowLocatePoint)
            {
                // This reverses the UserToDevice mapping, including the vertical flip.
                m_dLocateU = (e.X - m_dOffsetX) / m_dScale;
                m_dLocateV = (ClientSize.Height - e.Y - m_dOffsetY) / m_dScale;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_bPanning)
            {
                m_dOffsetX += e.X - m_ptPanStart.X;
                // The offset is subtracted because device y grows downward while m_dOffsetY counts
                // upward.
                m_dOffsetY -= e.Y - m_ptPanStart.Y;
                m_ptPanStart = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing any button ends panning.
            m_bPanning = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Zooms about the pointer.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (CanZoomed)
            {
                // Each wheel event scales by 1.2 or 1/1.2, whatever the size of Delta.
                double dFactor = e.Delta > 0 ? 1.2 : 1 / 1.2;
                double yUp = ClientSize.Height - e.Y;
                // This keeps the point under the cursor fixed. With offset 100, cursor x 300 and
                // factor 1.2, the offset becomes 300 - 200*1.2 = 60.
                m_dOffsetX = e.X - (e.X - m_dOffsetX) * dFactor;
                m_dOffsetY = yUp - (yUp - m_dOffsetY) * dFactor;
                m_dScale *= dFactor;
                Invalidate();
            }
            base.OnMouseWheel(e);
        }
    }
}

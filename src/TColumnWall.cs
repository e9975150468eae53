/*
 * Base class for drawing wall-column graphs. It holds the outline points, a scale and offset
 * between user and device coordinates, and reinforcement tables for the column, hidden columns and
 * branches. Its virtual hooks default to doing nothing (returning null or false) for subclasses to
 * replace. Its drawing helpers either pass straight to TGBACol or draw on the shared canvas.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 施工图墙柱图元基类: TWColumn(柱)与TWWall(墙)共用的轮廓、比例和钢筋表数据。
    /// </summary>
    public class TColumnWall : TWGraph
    {
        public short layer;                 //所属几何层
        public sbyte m_chHollow;            //是否有底色，0填充 1空心
        public sbyte m_chFormGraph = 1;     //0 后面带有图块m_pBlock, 1 没有
        public short numcornerpoint;        //轮廓点数, 0为圆柱
        public TCoord[] cornerpoint;        //轮廓点(用户坐标)
        public float scaler = 1;            //用户坐标到设备坐标的比例
        public float offset_x, offset_y;    //设备坐标偏移
        public TGBColumn GBColumn;          //柱的配筋表
        public short numacol;               //墙内暗柱数
        public TGBACol[] GBACol;            //墙内暗柱的配筋表
        public sbyte[] AColdc;              //暗柱是否为端柱(1)
        public short numqas;                //墙的杆件数
        public TGBBranch[] GBBranch;        //杆件的配筋表

        public void UserToDevice(float x, float y, out float xx, out float yy)
        {
            // Scales the point, then subtracts the offset. With scaler 2 and offset_x 1, a user x
            // of 3 becomes device x 5.
            xx = x * scaler - offset_x;
            yy = y * scaler - offset_y;
        }

        public void DeviceToUser(out float x, out float y, float xx, float yy)
        {
            // Reverses UserToDevice: (5 + 1) / 2 gives back 3. scaler must not be zero.
            x = (xx + offset_x) / scaler;
            y = (yy + offset_y) / scaler;
        }

        public virtual void SetGBColWall() { }
        public virtual void SetColForce() { }
        public virtual void SetWallForce() { }
        public virtual TLinkedListNode<TLine> OnBranch(float x, float y) { return null; }
        /// <summary>
        /// By default the angle is ignored and the two-argument lookup is used.
        /// </summary>
        public virtual TLinkedListNode<TLine> OnBranch(float x, float y, float fAn) { return OnBranch(x, y); }
        public virtual void ShowNumber(TGraph pGraph = null, View pView = null) { }
        public virtual bool FormAllInterval() { return false; }

        public void DrawColDensity(TCoord[] pos, short numpos, bool bSmall = false, float fScale = 1f, bool[] bHorn = null)
        {
            TGBACol.DrawColDensity(pos, numpos, bSmall, fScale, bHorn);
        }

        public void DrawColDensity(TCoord[] pos11, TCoord[] pos22, short oNumDensity, float fScale = 1f)
        {
            TGBACol.DrawColDensity(pos11, pos22, oNumDensity, fScale);
        }

        /// <summary>
        /// 圆柱箍筋(设备坐标): 圆心(cx, cy)半径R的整圆, 在相邻两根纵筋(x1, y1)、(x2, y2)处各画一个伸向圆心的135°弯钩。
        /// </summary>
        public static void DrawCircleDensity(float x1, float y1, float x2, float y2, float R, float cx, float cy)
        {
            TCanvasWin cw = TGsGlobal.WStates.DrawWindow.CanvasWin;
            // Nothing is drawn when the canvas has no view or when the radius is not positive.
            if (cw.m_pView == null || R <= 0)
                return;
            cw.YHArc(0, 360, R, cx, cy);
            // The hook length is chArcHookLen scaled by 0.001, then by 0.01, then by the canvas
            // proportion.
            float fLen = TGsGlobal.WStates.ShowParameter.chArcHookLen * 0.001f * 0.01f * cw.proportion;
            // Gets the angle from each bar toward the centre, in radians, so each hook points
            // inward.
            float a1 = TGsGlobal.GetAngle(x1, y1, cx, cy) * 3.1415926f / 180, a2 = TGsGlobal.GetAngle(x2, y2, cx, cy) * 3.1415926f / 180;
            cw.Line(x1, y1, x1 + fLen * (float)System.Math.Cos(a1), y1 + fLen * (float)System.Math.Sin(a1));
            cw.Line(x2, y2, x2 + fLen * (float)System.Math.Cos(a2), y2 + fLen * (float)System.Math.Sin(a2));
        }
    }
}

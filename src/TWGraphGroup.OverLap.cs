using System;

namespace PrivoNia
{
    public partial class TWGraphGroup
    {
        //标注框(定位点x,y, 角度的cos,sin, 定位点位置flag同上面的OverLap)与本组各图素的标注是否重叠
        public bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            if (GraphHead == null) return false;
            float xx, yy;
            AnchorToTopLeft(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TWGraph pGraph in GraphHead)
            {
                if (pGraph != this && pGraph.OverLap(strpos, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            return false;
        }

        //两个标注框是否重叠: 定位点与高、长取自TStrPos, 角度为度, flag同上
        public bool OverLap(TStrPos pos1, float angle1, sbyte flag1, TStrPos pos2, float angle2, sbyte flag2)
        {
            float rad = angle2 * 3.1415925f / 180.0f;
            float cosangle = (float)Math.Cos(rad), sinangle = (float)Math.Sin(rad), xx, yy;
            AnchorToTopLeft(pos2.x, pos2.y, pos2.h, pos2.l, cosangle, sinangle, flag2, out xx, out yy);
            return OverLap(pos1.x, pos1.y, pos1.h, pos1.l, angle1, flag1, xx, yy, pos2.h, pos2.l, cosangle, sinangle);
        }

        //按flag把定位点换成框的左上角, 即上面OverLap中矩形b的定位点
        private static void AnchorToTopLeft(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag, out float xx, out float yy)
        {
            float ex = l * cosangle, ey = l * sinangle, jx = -h * sinangle, jy = h * cosangle, dx = 0, dy = 0;
            if (flag == 1) { dx = jx; dy = jy; }
            else if (flag == 2) { dx = jx + 0.5f * ex; dy = jy + 0.5f * ey; }
            else if (flag == 3) { dx = ex + jx; dy = ey + jy; }
            else if (flag == 4) { dx = 0.5f * (ex + jx); dy = 0.5f * (ey + jy); }
            else if (flag == 6) { dx = 0.5f * ex; dy = 0.5f * ey; }
            else if (flag == 7) { dx = ex; dy = ey; }
            xx = x - dx + jx;
            yy = y - dy + jy;
        }
    }
}

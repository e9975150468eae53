/*
 * Column hoop drawing hands each call unchanged to the static routines of TGBACol, or of
 * TColumnWall for circles, so columns and concealed columns share one drawing path. No method here
 * reads or keeps instance state.
 */
namespace PrivoNia
{
    public partial class TGBColumn
    {
        //柱箍筋与暗柱箍筋画法相同
        public void DrawColDensity(TCoord[] pos, short numpos, bool bSmall = false, float fScale = 1f, bool[] bHorn = null)
        {
            // When a caller omits them, TGBACol receives these defaults: bSmall false, scale 1 and
            // bHorn null. They must keep meaning the same thing there.
            TGBACol.DrawColDensity(pos, numpos, bSmall, fScale, bHorn);
        }

        public void DrawColDensity(TCoord[] pos11, TCoord[] pos22, short oNumDensity, float fScale = 1f)
        {
            TGBACol.DrawColDensity(pos11, pos22, oNumDensity, fScale);
        }

        public void DrawColCJDensity(TCoord[] pos, short numpos, float fDensityDeltX, float fDensityDeltY, bool[] bHorn = null)
        {
            TGBACol.DrawColCJDensity(pos, numpos, fDensityDeltX, fDensityDeltY, bHorn);
        }

        public void DrawColCJDensity(TCoord[] pos11, TCoord[] pos22, short numpos, float fDensityDeltX, float fDensityDeltY)
        {
            TGBACol.DrawColCJDensity(pos11, pos22, numpos, fDensityDeltX, fDensityDeltY);
        }

        public void DrawCircleDensity(float x1, float y1, float x2, float y2, float R, float cx, float cy)
        {
            TColumnWall.DrawCircleDensity(x1, y1, x2, y2, R, cx, cy);
        }
    }
}

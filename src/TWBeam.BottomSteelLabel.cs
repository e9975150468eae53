/*
 * Moves a beam's bottom-steel label along the beam direction so that it stops overlapping other
 * beams in the drawing. The beam's direction and a search length come from its first line segment,
 * or from innerpoint1 when that segment is straight. The label position pfstrpos[4] is then tested
 * against GraphGroup.OverLapBeam at evenly spaced offsets. Both pfstrpos[4] and the companion
 * position pfstrpos[6] are changed in place, and the companion is always shifted by the same
 * amount so the two stay aligned. The method returns at the first free offset, and pfstrpos[4]
 * stays put if no offset is free.
 */
using System;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.IFC;


namespace PrivoNia
{
  public partial class TWBeam:TWGraph
  {
    public void OrderBottomSteel()
    {
      if (GBBeam == null) return;

      float x1, y1, x0, y0, ag, cx, cy, h;

      // For line type 3 the angle and length come from two points at unit distance from the
      // segment's GetCPara centre, at the angles held in innerpoint1[*].y, and the method returns
      // right after computing them.
      if (LineHead.First.Value.GetLineType() == 3)
      {
        ((TCBeamSeg)LineHead.First.Value).GetCPara(out cx, out cy);
        ag = innerpoint1[0].y * 3.1415925f / 180.0f;
        x1 = cx + (float)(Math.Cos(ag));
        y1 = cy + (float)(Math.Sin(ag));
        ag = innerpoint1[1].y * 3.1415925f / 180.0f;
        x0 = cx + (float)(Math.Cos(ag));
        y0 = cy + (float)(Math.Sin(ag));

        ag = TGsGlobal.GetAngle(x1, y1, x0, y0);
        // The search length h is one fifth of the distance between the two points.
        h = 0.2f * (float)Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1));
        return;
      }
      else
      {
        ag = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);
        h = 0.2f * (float)Math.Sqrt((innerpoint1[1].x - innerpoint1[0].x) * (innerpoint1[1].x - innerpoint1[0].x)
          + (innerpoint1[1].y - innerpoint1[0].y) * (innerpoint1[1].y - innerpoint1[0].y));
      }
      // Caps the search length at 0.01 times the canvas proportion, so a long beam does not push
      // its label far along the line.
      if (h > 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) h = 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;


      // Turns angles in (92, 272] by 180 degrees, so 200 becomes 20 and the label keeps the same
      // reading direction.
      if (ag > 92.0 && ag <= 272.0) ag -= 180.0f;

      TCell[] Cell = new TCell[4];
      bool PostTension = false;
      sbyte celltpye = 0;

      if (GBBeam != null)
      {
        if (GBBeam.Cell[0] != null)
        {
          celltpye = GBBeam.Cell[0].GetCellType();
          if (celltpye == 4)
          {
            GBBeam.Cell[0].SizeToStates();
            // A cell of type 4 whose branch number contains P or p sets PostTension, which makes
            // the method return before any search.
            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p")) PostTension = true;
          }
        }
      }
      // Returns without moving anything when cells 13 and 47 both exist and both report a show
      // value of 0.
      if (GBBeam.Cell[13] != null && GBBeam.Cell[13].GetCellShow() == 0 && GBBeam.Cell[47] != null && GBBeam.Cell[47].GetCellShow() == 0) return;

      bool BiZhen;
      if (isbeam == -1) BiZhen = true;
      else BiZhen = false;

      TStrPos pos;
      TStrPos postemp;

      pos = this.pfstrpos[4];

      postemp = this.pfstrpos[6];
      if (pos != null)
      {
        short i, j;
        float dx, dy, ax, ay, sx, sy;
        float cs = (float)Math.Cos(ag * 3.1415925f / 180.0f);
        float sn = (float)Math.Sin(ag * 3.1415925f / 180.0f);

        sbyte bottomleftOrright;


        // With chBottomEveryLine set to 1, the companion line is placed one label height plus the
        // scaled line spacing away, across the beam. It goes to one side when isbeam is -1 and to
        // the other side otherwise.
        if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 1)
        {
          float tempdis = TGsGlobal.WStates.ShowParameter.fStringLineInter;
          if (BiZhen)
          {
            postemp.x = pos.x - (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * sn;
            postemp.y = pos.y + (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * cs;
          }
          else
          {
            postemp.x = pos.x + (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * sn;
            postemp.y = pos.y - (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * cs;
          }
        }

        if (PostTension)   //有预应力筋，钢筋紧靠在梁上
        {
          return;
        }

        if (BiZhen) bottomleftOrright = 6;
        else bottomleftOrright = 2;
        // If the two labels overlap, the companion is moved to the side used when isbeam is not
        // -1.
        if (TGsGlobal.WStates.GraphGroup.OverLap(pos, ag, bottomleftOrright, postemp, ag, bottomleftOrright))
        {
          float tempdis = TGsGlobal.WStates.ShowParameter.fStringLineInter;

          postemp.x = pos.x + (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * sn;
          postemp.y = pos.y - (pos.h + tempdis * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * cs;
        }

        float dis = 0.5f * TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
        // j is the number of steps of about half the scaled beamAg font size that fit in h, and it
        // is at least 1. The step is then h/j, and j gets 2 extra steps.
        j = (short)(h / dis);
        if (j <= 0) j = 1;
        var tempspace = h / j;
        j += 2;
        dx = tempspace * cs;
        dy = tempspace * sn;
        sx = pos.x;
        sy = pos.y;

        // The search runs in this order: forward 1..j/2 steps, backward 1..j/2, forward j/2+1..j,
        // then backward j/2+1..j. For example, h=3 and dis=1 give j=3, a step of 1 and then j=5,
        // so the tried offsets are +1, +2, -1, -2, +3, +4, +5, -3, -4, -5.
        if (TGsGlobal.WStates.GraphGroup.OverLapBeam(pos.x, pos.y, pos.h, pos.l, cs, sn, bottomleftOrright, true))  //判断是否有重叠
        {

          for (i = 1; i <= (short)(j / 2); i++)
          {
            ax = sx + i * dx;
            ay = sy + i * dy;
            if (!TGsGlobal.WStates.GraphGroup.OverLapBeam(ax, ay, pos.h, pos.l, cs, sn, bottomleftOrright, true))
            {
              pos.x = ax;
              pos.y = ay;
              if (postemp != null)
              {
                // Moves the companion label by the same displacement so the gap between the two
                // labels does not change.
                postemp.x = postemp.x + ax - sx;
                postemp.y = postemp.y + ay - sy;
              }
              return;
            }
          }

          for (i = 1; i <= (short)(j / 2); i++)
          {
            ax = sx - i * dx;
            ay = sy - i * dy;
            if (!TGsGlobal.WStates.GraphGroup.OverLapBeam(ax, ay, pos.h, pos.l, cs, sn, bottomleftOrright, true))
            {
              pos.x = ax;
              pos.y = ay;
              if (postemp != null)
              {
                postemp.x = postemp.x + ax - sx;
                postemp.y = postemp.y + ay - sy;
              }
              return;
            }
          }

          for (i = (short)(j / 2 + 1); i <= j; i++)
          {
            ax = sx + i * dx;
            ay = sy + i * dy;
            if (!TGsGlobal.WStates.GraphGroup.OverLapBeam(ax, ay, pos.h, pos.l, cs, sn, bottomleftOrright, true))
            {
              pos.x = ax;
              pos.y = ay;
              if (postemp != null)
              {
                postemp.x = postemp.x + ax - sx;
                postemp.y = postemp.y + ay - sy;
              }
              return;
            }
          }

          for (i = (short)(j / 2 + 1); i <= j; i++)
          {
            ax = sx - i * dx;
            ay = sy - i * dy;
            if (!TGsGlobal.WStates.GraphGroup.OverLapBeam(ax, ay, pos.h, pos.l, cs, sn, bottomleftOrright, true))
            {
              pos.x = ax;
              pos.y = ay;
              if (postemp != null)
              {
                postemp.x = postemp.x + ax - sx;
                postemp.y = postemp.y + ay - sy;
              }
              return;
            }
          }
        }
      }
    }
  }
}

/*
 * Builds Revit stairs from a slab outline, attaches stair loads to them, and reads loads and
 * precast sizes from element parameters. FormStairSlab chooses the route: if any two neighbouring
 * corners differ in height it calls FormStairSeg to sketch an inclined run, otherwise
 * FormStairPlate to sketch a flat landing. Both routes run inside one StairsEditScope and the
 * shared transaction held in TGsGlobal.States. Both builders ask GetStairType for a stairs type
 * named after its riser, tread and thickness, and that method in turn gets or duplicates matching
 * run and landing types, so later calls with equal values reuse one type.
 * FormFemLoadFromShareParam turns numbered text parameters into load records, and the two
 * GetPreSlabSize overloads read width, span, thickness and web sizes from a family type, falling
 * back to its instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using FailuresPreprocessor = PrivoNia.CGsFailuresPreProcessor;
using System.Windows.Forms;
using System.Data.SQLite;

namespace PrivoNia
{
  /// <summary>
  /// 基本图元-楼梯
  ///  </summary>
  public partial class TGraphGroup : TGraph
  {
    public bool FormStairSlab(float fScale, float fFirstLayerHeight, CSlabInfoAboutStair pSlabInfoAboutStair, Level uplevel, Level downlevel) // 厚现浇板或梯段、平台混合结构
    {
      // Stays false for an empty outline, which sends it to FormStairPlate; that method reads the
      // first corner, so at least one corner is required.
      bool isMixed = false;
      // Each corner is compared with its predecessor, and corner 0 with the last one, so every
      // edge of the closed outline is tested; a height step above 0.1 on any edge makes the slab
      // an inclined run.
      for (int i = 0; i < pSlabInfoAboutStair.pCorners.Count; i++)
      {
        int j;
        if (i == 0)
        {
          j = pSlabInfoAboutStair.pCorners.Count - 1;
        }
        else
        {
          j = i - 1;
        }
        if (Math.Abs(((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).z - ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).z) > 0.1f)
        {
          isMixed = true;
          break;
        }
      }
      if (isMixed)
      {
        // The edit scope creates the stairs element between the lower and upper levels. The shared
        // transaction, when present, is opened only after Start and committed before the scope's
        // own commit, so all type, run, landing and load changes fall inside the scope.
        StairsEditScope editScope = new StairsEditScope(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, "布置楼梯");
        ElementId newStairsId = editScope.Start(downlevel.Id, uplevel.Id);
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.Start();
        }
        // FormStairSeg may replace pCorners with its reduced corner list. On failure both the
        // transaction and the scope are undone, which also discards the stairs created by Start.
        if (!FormStairSeg(fScale, fFirstLayerHeight, pSlabInfoAboutStair, newStairsId, uplevel, downlevel))
        {
          if (TGsGlobal.States.m_ptransAction != null)
          {
            TGsGlobal.States.m_ptransAction.RollBack();
          }
          editScope.Cancel();
          return false;
        }
        Element pEleStair = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(newStairsId);

        // A load is attached only when its magnitude exceeds 0.01, so a zero value adds no record.
        // Case 1 carries the dead load and case 2 the live load, and the same number is passed as
        // the second argument of AddFemLoad.
        if (Math.Abs(pSlabInfoAboutStair.m_fStairDeadLoad) > 0.01f)
        {
          CFemPlainUniForce pFemLoad = new CFemPlainUniForce();// 壳恒载
          pFemLoad.m_oCaseNo = 1;
          pFemLoad.m_fF = pSlabInfoAboutStair.m_fStairDeadLoad;
          TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, 1, pEleStair);
        }

        if (Math.Abs(pSlabInfoAboutStair.m_fStairLiveLoad) > 0.01f)
        {
          CFemPlainUniForce pFemLoad = new CFemPlainUniForce();// 壳活载
          pFemLoad.m_oCaseNo = 2;
          pFemLoad.m_fF = pSlabInfoAboutStair.m_fStairLiveLoad;
          TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, 2, pEleStair);
        }
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.Commit();
        }
        // Committing the scope last finalizes the stairs, and the preprocessor passed here
        // receives whatever failures Revit reports at that point.
        editScope.Commit(new FailuresPreprocessor());
      }
      else
      {
        // Same sequence as the inclined branch, except that FormStairPlate sketches one flat
        // landing instead of a run.
        StairsEditScope editScope = new StairsEditScope(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, "布置楼梯");
        ElementId newStairsId = editScope.Start(downlevel.Id, uplevel.Id);
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.Start();
        }
        // On failure the outer transaction is rolled back and the edit scope cancelled.
        if (!FormStairPlate(fScale, fFirstLayerHeight, pSlabInfoAboutStair, newStairsId, uplevel, downlevel))
        {
          if (TGsGlobal.States.m_ptransAction != null)
          {
            TGsGlobal.States.m_ptransAction.RollBack();
          }
          editScope.Cancel();
          return false;
        }
        Element pEleStair = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(newStairsId);

        // Loads are attached exactly as in the inclined branch, after the landing exists and
        // before any commit.
        if (Math.Abs(pSlabInfoAboutStair.m_fStairDeadLoad) > 0.01f)
        {
          CFemPlainUniForce pFemLoad = new CFemPlainUniForce();// 壳恒载
          pFemLoad.m_oCaseNo = 1;
          pFemLoad.m_fF = pSlabInfoAboutStair.m_fStairDeadLoad;
          TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, 1, pEleStair);
        }

        if (Math.Abs(pSlabInfoAboutStair.m_fStairLiveLoad) > 0.01f)
        {
          CFemPlainUniForce pFemLoad = new CFemPlainUniForce();// 壳活载
          pFemLoad.m_oCaseNo = 2;
          pFemLoad.m_fF = pSlabInfoAboutStair.m_fStairLiveLoad;
          TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, 2, pEleStair);
        }
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.Commit();
        }
        editScope.Commit(new FailuresPreprocessor());

      }

      return true;
    }

    /// <summary>
    /// Sketches a flat landing over the whole outline. The outline goes to device coordinates point
    /// by point and is closed back on its first corner; the landing height comes from the first
    /// corner alone and is passed separately. Returns false only when no stairs type can be found
    /// or duplicated.
    /// </summary>
    public bool FormStairPlate(float fScale, float fFirstLayerHeight, CSlabInfoAboutStair pSlabInfoAboutStair, ElementId newStairsId, Level uplevel, Level downlevel)
    {
      Stairs pStair = (Stairs)TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(newStairsId);

      double zz = 0;
      double x, y;
      float z;
      double dTemp = zz;
      y = zz;
      x = zz;
      // Converts the first corner's plan position; x and y stay untouched until the curve loop
      // below uses them as its start point.
      TGsGlobal.States.GraphGroup.UserToDevice(((CFloat3DPoint)pSlabInfoAboutStair.pCorners[0]).x, ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[0]).y, ref x, ref y);
      z = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[0]).z * fScale;

      // A landing lower than twice the slab thickness is lifted. The stairs base is offset down by
      // 2·thick and z is raised by the same amount, so the landing keeps its absolute height.
      // Example: z 0.10 and thickness 0.12 give a base offset of −0.24 and a landing 0.34 above
      // that base, i.e. still 0.10. If the parameter is missing, nothing changes.
      if (z < 2 * pSlabInfoAboutStair.m_fThick)
      {
        Parameter pParam = pStair.get_Parameter(BuiltInParameter.STAIRS_BASE_OFFSET);
        if (pParam != null)
        {
          double dValue = 0;
          TGsGlobal.States.GraphGroup.UserToDevice(-2 * pSlabInfoAboutStair.m_fThick, ref dValue);
          pParam.Set(dValue);
          z += 2 * pSlabInfoAboutStair.m_fThick;
        }
      }
      TGsGlobal.States.GraphGroup.UserToDevice(z, ref dTemp);

      // A flat landing has no risers to size, so a fixed 0.05 riser limit is used, and tread width
      // 0 leaves the duplicated type's minimum tread depth as it is. The name carries these
      // values, so one thickness always reuses one type.
      float fMaxThreHeight = 0.05f;
      string szStairsTypeName = "GS-" + TGsGlobal.mTomm(fMaxThreHeight) + "最大踢面" + TGsGlobal.mTomm(pSlabInfoAboutStair.m_fThick) + "结构厚现浇平台";
      StairsType stairsType = GetStairType(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                 new List<string>() { "整体浇筑楼梯", "Monolithic Stair" },
                 szStairsTypeName, 0, fMaxThreHeight, pSlabInfoAboutStair.m_fThick);
      if (stairsType == null)
      {
        MessageBox.Show("缺少整体浇筑楼梯");
        return false;
      }
      // The stairs switch to the found or duplicated type before sketching, so the landing is
      // generated with that type's landing type.
      pStair.ChangeTypeId(stairsType.Id);

      CurveLoop curveLoop = new CurveLoop();
      XYZ orgPoint3 = new XYZ(x, y, (double)0), curPoint3;
      // Each pass draws the edge from the previous point to corner i+1, wrapping to corner 0 on
      // the last pass. So n corners give n lines, the loop closes on the point converted above,
      // and every curve lies at z 0.
      for (int i = 0; i < pSlabInfoAboutStair.pCorners.Count; i++)
      {
        int NextCurveNodeNum = i + 1;
        if (NextCurveNodeNum == pSlabInfoAboutStair.pCorners.Count) { NextCurveNodeNum = 0; }
        TGsGlobal.States.GraphGroup.UserToDevice(((CFloat3DPoint)pSlabInfoAboutStair.pCorners[NextCurveNodeNum]).x, ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[NextCurveNodeNum]).y, ref x, ref y);
        curPoint3 = new XYZ(x, y, (double)0);
        Line geomLine = Line.CreateBound(orgPoint3, curPoint3);
        curveLoop.Append(geomLine);
        orgPoint3 = curPoint3;
      }
      // dTemp is measured from the stairs base, which may have been lowered above.
      StairsLanding.CreateSketchedLanding(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newStairsId, curveLoop, dTemp);
      return true;
    }

    /// <summary>
    /// 形成楼梯梯段
    /// 第一步计算出最低的那段
    /// </summary>
    /// <param name="fScale">一米等于几</param>
    /// <param name="fFirstLayerHeight">第一层层高，为零则以伸缩缝定位，不为零则以带边梁（柱）定位</param>
    /// <param name="pSlabInfoAboutStair">板信息</param>
    /// <param name="newStairsId">要布置的楼梯Id</param>
    /// <param name="uplevel">楼梯所处的上层楼层</param>
    /// <param name="downlevel">楼梯所处的下层楼层</param>
    /// <returns>成功布置楼梯返回真</returns>
    public bool FormStairSeg(float fScale, float fFirstLayerHeight, CSlabInfoAboutStair pSlabInfoAboutStair, ElementId newStairsId, Level uplevel, Level downlevel)
    {
      // These are the boundary, riser and path curves for CreateSketchedRun; list_landingCurve
      // receives the single path line passed as the last argument.
      IList<Curve> list_baseCurve = new List<Curve>();
      IList<Curve> list_runCurve = new List<Curve>();
      IList<Curve> list_landingCurve = new List<Curve>();
      float fLineXb, fLineYb, fLineXe, fLineYe, fLineXp, fLineYp, fLineXe1, fLineYe1;
      int i, j;
      List<XYZ> points3 = new List<XYZ>();
      List<XYZ> points4 = new List<XYZ>();
      for (i = 0; i < pSlabInfoAboutStair.pCorners.Count; i++)
      {
        XYZ point = new XYZ(((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).x, ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).y, ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).z);
        points3.Add(point);
      }
      // Utils.GetCornerFromCoord3d reduces the raw outline. With fewer than four points the method
      // returns true without sketching a run, so the caller proceeds as on success.
      points4 = Utils.GetCornerFromCoord3d(points3);
      if (points4.Count() < 4)
      {
        return true;
      }
      // The reduced corners replace pCorners on the caller's object, so every index below refers
      // to the reduced list.
      pSlabInfoAboutStair.pCorners = new List<CFloat3DPoint>();
      for (i = 0; i < points4.Count; i++)
      {
        pSlabInfoAboutStair.pCorners.Add(new CFloat3DPoint((float)points4[i].X, (float)points4[i].Y, (float)points4[i].Z));
      }
      points3.Clear();
      points3 = null;
      points4.Clear();
      points4 = null;
      // 找到较低架的那端起点和平台高度
      int iStartNum = 0;
      float fLowestHeight = 0;
      // Picks the edge (i, i+1) whose two end heights have the lowest mean, and iStartNum is its
      // first corner. Ties keep the earlier edge because only a strictly lower mean replaces it.
      // Example: corner heights 0, 0, 3, 3 give edge means 0, 1.5, 3, 1.5 and iStartNum 0.
      for (i = 0; i < pSlabInfoAboutStair.pCorners.Count; i++)
      {
        j = i + 1;
        if (j == pSlabInfoAboutStair.pCorners.Count) { j = 0; }
        if (i == 0)
        {
          iStartNum = 0;
          fLowestHeight = (((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).z + ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).z) * 0.5f;
        }
        else
        {
          float ftemp = (((CFloat3DPoint)pSlabInfoAboutStair.pCorners[i]).z + ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).z) * 0.5f;
          if (ftemp < fLowestHeight)
          {
            iStartNum = i;
            fLowestHeight = ftemp;
          }
        }
      }
      // 找到较低架的那端的起始顶部中点
      j = iStartNum + 1;
      // With p = iStartNum, the four points read are p+1 (b), p+2 (e), p (p) and p−1 (e1), all
      // wrapping around the list. For a four-corner outline p–b is the low edge, e1–e the opposite
      // edge, and b→e and p→e1 the two sides.
      if (j == pSlabInfoAboutStair.pCorners.Count) { j = 0; }
      fLineXb = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).x;
      fLineYb = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).y;
      j++;
      if (j == pSlabInfoAboutStair.pCorners.Count) { j = 0; }
      fLineXe = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).x;
      fLineYe = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).y;
      fLineXp = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[iStartNum]).x;
      fLineYp = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[iStartNum]).y;
      j = iStartNum - 1;
      if (j < 0) { j = pSlabInfoAboutStair.pCorners.Count - 1; }
      fLineXe1 = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).x;
      fLineYe1 = ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).y;

      double dX1 = 0, dY1 = 0, dX2 = 0, dY2 = 0, dX3 = 0, dY3 = 0, dX4 = 0, dY4 = 0;
      double d = dY4;
      dX4 = d;
      d = (dX3 = d);
      d = (dY3 = d);
      d = (dX2 = d);
      d = (dY2 = d);
      d = (dX1 = d);
      d = (dY1 = d);
      TGsGlobal.States.GraphGroup.UserToDevice(fLineXb, fLineYb, ref dX1, ref dY1);
      TGsGlobal.States.GraphGroup.UserToDevice(fLineXe, fLineYe, ref dX2, ref dY2);
      TGsGlobal.States.GraphGroup.UserToDevice(fLineXp, fLineYp, ref dX3, ref dY3);
      TGsGlobal.States.GraphGroup.UserToDevice(fLineXe1, fLineYe1, ref dX4, ref dY4);
      XYZ _basePo1 = new XYZ(dX1, dY1, (double)0), _basePo2 = new XYZ(dX2, dY2, (double)0);
      XYZ _basePo3 = new XYZ(dX3, dY3, (double)0), _basePo4 = new XYZ(dX4, dY4, (double)0);
      // The two side lines, from the low edge towards the opposite edge, become the run's boundary
      // curves.
      list_baseCurve.Add(Line.CreateBound(_basePo1, _basePo2));
      list_baseCurve.Add(Line.CreateBound(_basePo3, _basePo4));

      // 每一步一级踏步，
      float fLineXt = 0.5f * (fLineXb + fLineXp), fLineYt = 0.5f * (fLineYb + fLineYp);
      float fLineXd = 0.5f * (fLineXe + fLineXe1), fLineYd = 0.5f * (fLineYe + fLineYe1);
      float fLineDis1 = (float)Math.Sqrt((double)(((fLineXd - fLineXt) * (fLineXd - fLineXt) + (fLineYd - fLineYt) * (fLineYd - fLineYt))));
      float fStartZ, fEndZ;
      double fStart = 0, fEnd = 0;
      j = iStartNum + 1;
      if (j == pSlabInfoAboutStair.pCorners.Count) { j = 0; }
      // Start and end heights are the mean heights of the low edge and of the opposite edge
      // (corners p+2 and p−1), scaled by fScale, then converted to device units for the offsets
      // set below.
      fStartZ = 0.5f * (((CFloat3DPoint)pSlabInfoAboutStair.pCorners[iStartNum]).z + ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).z) * fScale;
      j = iStartNum - 1;
      if (j < 0) { j = pSlabInfoAboutStair.pCorners.Count - 1; }
      int jj = iStartNum + 2;
      if (jj >= pSlabInfoAboutStair.pCorners.Count)
      {
        jj = jj - pSlabInfoAboutStair.pCorners.Count;
      }
      fEndZ = 0.5f * (((CFloat3DPoint)pSlabInfoAboutStair.pCorners[jj]).z + ((CFloat3DPoint)pSlabInfoAboutStair.pCorners[j]).z) * fScale;
      TGsGlobal.States.GraphGroup.UserToDevice(fStartZ, ref fStart);
      TGsGlobal.States.GraphGroup.UserToDevice(fEndZ, ref fEnd);
      Stairs pStair = (Stairs)TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(newStairsId);
      // This first lookup only supplies a minimum tread depth for sizing the steps; the type
      // actually assigned is the one duplicated below with matching risers and treads.
      StairsType stairsType = GetStairType(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                         new List<string>() { "整体浇筑楼梯", "Monolithic Stair" }, "GS-整体浇筑楼梯");
      if (stairsType == null)
      {
        MessageBox.Show("缺少整体浇筑楼梯");
        return false;
      }
      float fMaxThreWidth = (float)Utils.FeetTom(stairsType.MinTreadDepth);
      // The step count is the run length divided by the minimum tread, rounded down and at least
      // 1, and the tread is then stretched to fill the length exactly. The riser is the height
      // difference over the same count, never below 0.01. Example: length 3.0 and minimum tread
      // 0.28 give 10 steps of 0.30, and a height difference of 1.5 gives 0.15 risers.
      int iCurveNum = (int)(fLineDis1 / fMaxThreWidth);
      if (iCurveNum < 1) { iCurveNum = 1; }
      fMaxThreWidth = fLineDis1 / iCurveNum;
      float fMaxThreHeight = (fEndZ - fStartZ) / iCurveNum;
      if (fMaxThreHeight < 0.01f)
      {
        fMaxThreHeight = 0.01f;
      }
      string szStairsTypeName = "GS-" + TGsGlobal.mTomm(fMaxThreHeight) + "最大踢面" + TGsGlobal.mTomm(fMaxThreWidth) + "最小踏板" + TGsGlobal.mTomm(pSlabInfoAboutStair.m_fThick) + "结构厚现浇梯段";
      stairsType = GetStairType(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                  new List<string>() { "整体浇筑楼梯", "Monolithic Stair" },
                  szStairsTypeName, fMaxThreWidth, fMaxThreHeight, pSlabInfoAboutStair.m_fThick);
      if (stairsType == null)
      {
        MessageBox.Show("缺少整体浇筑楼梯");
        return false;
      }
      // The type is assigned before sketching, so the run is generated with these riser, tread and
      // thickness limits.
      pStair.ChangeTypeId(stairsType.Id);
      // Riser lines are evenly spaced along the two sides. Line i joins the points at fraction
      // i/iCurveNum on b→e and on p→e1, so iCurveNum+1 lines run from the low edge (i = 0) to the
      // opposite edge, all at z 0.
      for (i = 0; i <= iCurveNum; i++)
      {
        XYZ orgPoint1 = new XYZ(dX1 + (dX2 - dX1) * i / iCurveNum, dY1 + (dY2 - dY1) * i / iCurveNum, (double)0);
        XYZ orgPoint2 = new XYZ(dX3 + (dX4 - dX3) * i / iCurveNum, dY3 + (dY4 - dY3) * i / iCurveNum, (double)0);
        list_runCurve.Add(Line.CreateBound(orgPoint1, orgPoint2));
      }
      // The path runs from the midpoint of the low edge to the midpoint of the opposite edge,
      // along the same line whose length set the step count.
      XYZ orgPoint5 = (_basePo1 + _basePo3) / 2, orgPoint6 = (_basePo2 + _basePo4) / 2;
      list_landingCurve.Add(Line.CreateBound(orgPoint5, orgPoint6));
      Parameter pParam = pStair.get_Parameter(BuiltInParameter.STAIRS_BASE_OFFSET);
      // The base offset raises the stairs base to the low edge's height above the lower level;
      // magnitudes under 0.001 are snapped to 0.
      if (pParam != null)
      {
        double dValue = fStart;
        if (Math.Abs(dValue) < 0.001)
          dValue = 0;
        pParam.Set(dValue);
      }
      pParam = pStair.get_Parameter(BuiltInParameter.STAIRS_TOP_OFFSET);
      if (pParam != null)
      {
        // The top offset is measured from the upper level, so it is the end height minus the level
        // spacing. Example: end height 1.5 with levels 3.0 apart gives −1.5.
        double dValue = fEnd - (uplevel.Elevation - downlevel.Elevation);
        if (Math.Abs(dValue) < 0.001)
          dValue = 0;
        pParam.Set(dValue);
      }
      // The run starts at elevation 0 relative to the stairs base, since its height already lies
      // in the base offset.
      StairsRun.CreateSketchedRun(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newStairsId, (double)0, list_baseCurve, list_runCurve, list_landingCurve);
      return true;
    }
    /// <summary>
    /// Returns an existing stairs type with the exact name unchanged. Otherwise it duplicates,
    /// under the requested name, the first type whose name is in defaultStairTypeNames, or failing
    /// that the first whose name contains 楼梯. Returns null when both searches fail; once a copy
    /// exists, later calls with that name find it by exact match.
    /// </summary>
    public StairsType GetStairType(Document Doc, List<string> defaultStairTypeNames, string szStairsTypeName) // 方法1
    {
      FilteredElementCollector collectorStairsType = new FilteredElementCollector(Doc).OfClass(typeof(StairsType));
      StairsType stairsType1 = null, stairsType2 = null;
      // 如果已经有了同名，就返回之
      foreach (Element oneEle in collectorStairsType)
      {
        if (oneEle.Name == szStairsTypeName)
        {
          stairsType1 = oneEle as StairsType;
          return stairsType1;
        }
      }
      foreach (Element oneEle in collectorStairsType)
      {
        if (defaultStairTypeNames.Contains(oneEle.Name))
        {
          stairsType1 = oneEle as StairsType;
          break;
        }
      }
      if (stairsType1 == null)
      {
        foreach (Element oneEle in collectorStairsType)
        {
          StairsType ole = oneEle as StairsType;
          if (ole.Name.Contains("楼梯"))
          {
            stairsType1 = ole;
            break;
          }
        }
      }
      if (stairsType1 != null)
      {
        stairsType2 = (StairsType)stairsType1.Duplicate(szStairsTypeName);
      }
      return stairsType2;
    }
    /// <summary>
    /// Same search as the first overload, but a newly duplicated type also gets its riser, tread
    /// and run and landing types from the arguments. A type found by exact name comes back as it
    /// is, which relies on callers encoding those values in the name. Zero or negative values leave
    /// the matching property as duplicated.
    /// </summary>
    public StairsType GetStairType(Document Doc, List<string> defaultStairTypeNames, string szStairsTypeName, float fWidth, float fHeigh, float fThick) // 方法2
    {
      FilteredElementCollector collectorStairsType = new FilteredElementCollector(Doc).OfClass(typeof(StairsType));
      StairsType stairsType1 = null, stairsType2 = null;
      // 如果已经有了同名，就返回之
      foreach (Element oneEle in collectorStairsType)
      {
        if (oneEle.Name == szStairsTypeName)
        {
          stairsType1 = oneEle as StairsType;
          return stairsType1;
        }
      }
      foreach (Element oneEle in collectorStairsType)
      {
        if (defaultStairTypeNames.Contains(oneEle.Name))
        {
          stairsType1 = oneEle as StairsType;
          break;
        }
      }
      if (stairsType1 == null)
      {
        foreach (Element oneEle in collectorStairsType)
        {
          StairsType ole = oneEle as StairsType;
          if (ole.Name.Contains("楼梯"))
          {
            stairsType1 = ole;
            break;
          }
        }
      }
      if (stairsType1 != null)
      {
        stairsType2 = (StairsType)stairsType1.Duplicate(szStairsTypeName);
        if (stairsType2 != null)
        {
          if (fHeigh > 0f)
          {
            stairsType2.MaxRiserHeight = Utils.mToFeet(fHeigh);
          }
          if (fWidth > 0f)
          {
            stairsType2.MinTreadDepth = Utils.mToFeet(fWidth);
          }
          // Run and landing types are looked up or duplicated under names built from the thickness
          // and assigned only when found, so without a monolithic source the duplicated defaults
          // remain.
          if (fThick > 0f)
          {
            string szStairsRunTypeName = "GS-" + TGsGlobal.mTomm(fThick) + "整体梯段";
            StairsRunType stairsRunType = GetStairsRunType(Doc, szStairsRunTypeName, fThick);
            if (stairsRunType != null)
            {
              stairsType2.RunType = stairsRunType.Id;
            }
            string szStairsLandingTypeName = "GS-" + TGsGlobal.mTomm(fThick) + "整体平台";
            StairsLandingType stairsLandingType = GetStairsLandingType(Doc, szStairsLandingTypeName, fThick);
            if (stairsLandingType != null)
            {
              stairsType2.LandingType = stairsLandingType.Id;
            }
          }
        }
      }
      return stairsType2;
    }
    /// <summary>
    /// Returns the run type with the exact name unchanged. Otherwise it duplicates the first
    /// monolithic run type under that name and sets its structural depth from fThick through
    /// Utils.mToFeet. Returns null when the document has no monolithic run type.
    /// </summary>
    public StairsRunType GetStairsRunType(Document Doc, string szStairsRunTypeName, float fThick)
    {
      FilteredElementCollector collectorStairsType = new FilteredElementCollector(Doc).OfClass(typeof(StairsRunType));
      StairsRunType stairsRunType1 = null, stairsRunType2 = null;
      // 如果已经有了同名，就返回之
      foreach (Element oneEle in collectorStairsType)
      {
        if (oneEle.Name == szStairsRunTypeName)
        {
          stairsRunType1 = oneEle as StairsRunType;
          return stairsRunType1;
        }
      }
      if (stairsRunType1 == null)
      {
        foreach (Element oneEle in collectorStairsType)
        {
          StairsRunType ole = oneEle as StairsRunType;
          if (ole.IsMonolithic)
          {
            stairsRunType1 = ole;
            break;
          }
        }
      }
      if (stairsRunType1 != null)
      {
        stairsRunType2 = (StairsRunType)stairsRunType1.Duplicate(szStairsRunTypeName);
        stairsRunType2.StructuralDepth = Utils.mToFeet(fThick);
      }
      return stairsRunType2;
    }
    /// <summary>
    /// Returns the landing type with the exact name unchanged. Otherwise it duplicates the first
    /// monolithic landing type under that name and sets its thickness from fThick through
    /// Utils.mToFeet. Returns null when none is monolithic.
    /// </summary>
    public StairsLandingType GetStairsLandingType(Document Doc, string szStairsLandingTypeName, float fThick)
    {
      FilteredElementCollector collectorStairsType = new FilteredElementCollector(Doc).OfClass(typeof(StairsLandingType));
      StairsLandingType stairsLandingType1 = null, stairsLandingType2 = null;
      // 如果已经有了同名，就返回之
      foreach (Element oneEle in collectorStairsType)
      {
        if (oneEle.Name == szStairsLandingTypeName)
        {
          stairsLandingType1 = oneEle as StairsLandingType;
          return stairsLandingType1;
        }
      }
      if (stairsLandingType1 == null)
      {
        foreach (Element oneEle in collectorStairsType)
        {
          StairsLandingType ole = oneEle as StairsLandingType;
          if (ole.IsMonolithic)
          {
            stairsLandingType1 = ole;
            break;
          }
        }
      }
      if (stairsLandingType1 != null)
      {
        stairsLandingType2 = (StairsLandingType)stairsLandingType1.Duplicate(szStairsLandingTypeName);
        stairsLandingType2.Thickness = Utils.mToFeet(fThick);
      }
      return stairsLandingType2;
    }
    /// 按共享参数取回构件的荷载值
    /// 荷载是面荷载加载方法，单位如下
    /// 活荷载单位是KW/m2，K标准值，W为静载，Q为活载。6kPa就写成Q 6.0，静荷载4.2kPa写成W4.2；
    public void FormFemLoadFromShareParam(Element pEle, ref TLinkedList<CFemLoad> pLoadHead)
    {
      // Refills the caller's list from text parameters 荷载1 to 荷载9, in that order, reading only the
      // first parameter of each name and skipping absent ones. Clearing rather than replacing
      // keeps an existing list reference valid.
      if (pLoadHead != null)
      {
        pLoadHead.Clear();
      }
      else
      {
        pLoadHead = new TLinkedList<CFemLoad>();
      }
      string szTemp;
      IList<Parameter> pParamList;
      Parameter pParam;
      string szName;
      for (short oNum = 1; oNum < 10; oNum++)
      {
        szName = "荷载" + oNum;
        pParamList = pEle.GetParameters(szName);
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            szTemp = pParam.AsString();
            // A true result is taken to mean FormSlabLoadFromStr appended a record at the end, so
            // the last node is tagged with the element and its slot number.
            if (TGsGlobal.States.GraphGroup.FormSlabLoadFromStr(szTemp, pLoadHead))
            {
              pLoadHead.Last.Value.m_ele = pEle;
              pLoadHead.Last.Value.m_oNum = oNum;
            }
          }
        }
      }
    }
    /// <summary>
    /// 取得预制梁或柱中的B/H/T/Tw参数
    /// </summary>
    /// <param name="familySymbol"></param>
    /// <param name="fB">长度</param>
    /// <param name="fH">高度</param>
    /// <param name="fT">板厚</param>
    /// <param name="fTw">腹板厚</param>
    /// <returns></returns>
    public bool GetPreSlabSize(FamilySymbol familySymbol, ref float fB, ref float fH, ref float fT, ref float fTw)
    {
      // Reads three required sizes from the family type, each by a short name first and a fallback
      // second: B or 宽度 into fB, H or 跨度 into fH, T or 厚度 into fT, all converted with
      // Utils.FeetTom. A missing pair returns false at once, possibly after earlier outputs were
      // written; tw is optional and leaves fTw unchanged when absent.
      bool bRet = false;
      IList<Parameter> pParamList = familySymbol.GetParameters("B");
      Parameter pParam;
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fB = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = familySymbol.GetParameters("宽度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fB = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      // bRet is reset before each required size, so each name pair is judged on its own.
      bRet = false;
      pParamList = familySymbol.GetParameters("H");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fH = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = familySymbol.GetParameters("跨度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fH = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      bRet = false;
      pParamList = familySymbol.GetParameters("T");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fT = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = familySymbol.GetParameters("厚度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fT = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      pParamList = familySymbol.GetParameters("tw");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fTw = (float)Utils.FeetTom(pParam.AsDouble());
        }
      }
      if (!bRet)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// 取得预制梁或柱中的B/H/T/Tw参数
    /// </summary>
    /// <param name="pEle"></param>
    /// <param name="fB">长度</param>
    /// <param name="fH">高度</param>
    /// <param name="fT">板厚</param>
    /// <param name="fTw">腹板厚</param>
    /// <returns></returns>
    public bool GetPreSlabSize(Element pEle, ref float fB, ref float fH, ref float fT, ref float fTw)
    {
      // The cast requires a family instance. The type's parameters are tried first, and a full
      // match returns at once; otherwise the same name pairs are read from the instance itself,
      // overwriting any values the type lookup already wrote.
      FamilySymbol element = ((FamilyInstance)pEle).Symbol;
      if (TGsGlobal.States.GraphGroup.GetPreSlabSize(element, ref fB, ref fH, ref fT, ref fTw))
        return true;
      bool bRet = false;
      IList<Parameter> pParamList = pEle.GetParameters("B");
      Parameter pParam;
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fB = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = pEle.GetParameters("宽度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fB = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      bRet = false;
      pParamList = pEle.GetParameters("H");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fH = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = pEle.GetParameters("跨度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fH = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      bRet = false;
      pParamList = pEle.GetParameters("T");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fT = (float)Utils.FeetTom(pParam.AsDouble());
          bRet = true;
        }
      }
      if (!bRet)
      {
        pParamList = pEle.GetParameters("厚度");
        if (pParamList.Count > 0)
        {
          pParam = pParamList[0];
          if (pParam != null)
          {
            fT = (float)Utils.FeetTom(pParam.AsDouble());
            bRet = true;
          }
        }
        if (!bRet)
        {
          return false;
        }
      }
      // tw is still read from the type, not the instance, and its absence does not affect the
      // result.
      pParamList = element.GetParameters("tw");
      if (pParamList.Count > 0)
      {
        pParam = pParamList[0];
        if (pParam != null)
        {
          fTw = (float)Utils.FeetTom(pParam.AsDouble());
        }
      }
      if (!bRet)
      {
        return false;
      }
      return true;
    }
  }
}

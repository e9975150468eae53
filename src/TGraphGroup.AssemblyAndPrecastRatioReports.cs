/*
 * Writes per-level text reports that measure how much of a Revit model's structure is precast,
 * using element volumes and areas. GetZPRatioInform reports vertical members (columns, walls) by
 * volume and horizontal members (beams, slabs) by projected area. Each of those sections is split
 * into precast and cast-in-place. GetYZRatioInform lists every column, wall, beam and slab volume,
 * then the precast volumes and their overlap, and combines them into level totals. Both drivers
 * reset the ref totals, write section headers and call per-category helpers. Each helper walks one
 * of the group's linked lists, keeps only elements on the given level, writes one row per element
 * and adds into the caller's totals and shared row counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
  public partial class TGraphGroup : TGraph
  {
    /// <summary>
    /// Fills fLayerV/fLayerPrecastV with the level's vertical-member volume and precast volume in
    /// m³. Fills fLayerS/fLayerPrecastS with the horizontal-member projected area and precast area
    /// in m². Any values passed in are discarded. Each WriteLine argument already ends in "\n", so
    /// every header, row and total is followed by an extra blank line.
    /// </summary>
    public void GetZPRatioInform(Level uplevel, StreamWriter pstreamWriter, ref float fLayerV, ref float fLayerPrecastV, ref float fLayerS, ref float fLayerPrecastS)
    {
       pstreamWriter.WriteLine("\n");
       pstreamWriter.WriteLine("建筑层号：" +  uplevel.Name + "\n");
       pstreamWriter.WriteLine("1.柱、支撑、承重墙、延性墙板等竖向构件\n");
       pstreamWriter.WriteLine("  序 号            构件名称    构件ID    体积(m3)  预制体积(m3)\n");
       // Totals must start at zero because the helpers only add to them; the caller's incoming
       // values would otherwise leak into this level's sums.
       fLayerV=fLayerPrecastV=0.0f;
       int iGJNo = 0;
       // Columns are listed first, then walls, and both share iGJNo, so row numbers run on from
       // the last column into the walls.
       GetColZPRatioInform( uplevel,  pstreamWriter,ref  fLayerV,ref  fLayerPrecastV, ref iGJNo);
       GetWallZPRatioInform( uplevel,  pstreamWriter, ref fLayerV,ref fLayerPrecastV, ref iGJNo);
       pstreamWriter.WriteLine("---------------------------------------------------------------\n");
       string str;
       // Field widths 12 and 14 match the volume columns the wall and column helpers write, so the
       // totals line up under them.
       str = string.Format("  合计:                              {0,12:F3}{1,14:F3}\n", fLayerV, fLayerPrecastV);
       pstreamWriter.WriteLine(str);
       pstreamWriter.WriteLine("2.梁、板、楼梯、阳台、空调板等构件\n");
       pstreamWriter.WriteLine("  序 号            构件名称    构件ID    投影面积(m2)  预制投影面积(m2)\n");
       fLayerS = fLayerPrecastS = 0.0f;
       // Numbering restarts at 1 for the beam/slab section; only the area totals carry into the
       // section-2 sums.
       iGJNo = 0;
       GetBeamZPRatioInform( uplevel,  pstreamWriter,ref	fLayerS, ref fLayerPrecastS, ref iGJNo);
       GetSlabZPRatioInform( uplevel,  pstreamWriter, ref fLayerS, ref fLayerPrecastS, ref iGJNo);
       pstreamWriter.WriteLine("---------------------------------------------------------------\n");
       // Widths 16 and 18 match the area columns the beam and slab helpers print.
       str = string.Format("  合计:                              {0,16:F3}{1,18:F3}\n", fLayerS, fLayerPrecastS);
       pstreamWriter.WriteLine(str);
    }
    /// <summary>
    /// Produces the level's total volume and precast volume. Only uplevel selects the model
    /// elements; downlevel is passed solely to GetPrecastRatioInform. Unlike GetZPRatioInform, the
    /// section-1 volume sums every element on the level regardless of whether it carries a precast
    /// number.
    /// </summary>
    public void GetYZRatioInform(Level uplevel, Level downlevel, StreamWriter pstreamWriter, ref float fLayerV, ref float fLayerPrecastV)
    {
       fLayerV=fLayerPrecastV=0.0f;
       float fLayerV1;
       pstreamWriter.WriteLine("\n");
       pstreamWriter.WriteLine("建筑层号：" +  uplevel.Name + "\n");
       pstreamWriter.WriteLine("1.计算模型中的墙柱梁板体积\n");
       pstreamWriter.WriteLine("  序 号            构件名称    构件ID    体积(m3)\n");
       // fLayerV1 collects the calculation-model volume of all four categories, numbered in one
       // run across columns, walls, beams and slabs.
       fLayerV1 = 0.0f;
       int iGJNo = 0;
       GetColYZRatioInform( uplevel,  pstreamWriter, ref fLayerV1, ref iGJNo);
       GetWallYZRatioInform( uplevel,  pstreamWriter,ref	fLayerV1, ref iGJNo);
       GetBeamYZRatioInform( uplevel,  pstreamWriter, ref fLayerV1, ref iGJNo);
       GetSlabYZRatioInform( uplevel,  pstreamWriter, ref fLayerV1, ref iGJNo);
       pstreamWriter.WriteLine("---------------------------------------------------------------\n");
       string str;
       str = string.Format("  合计:                              {0,12:F3}\n", fLayerV1);
       pstreamWriter.WriteLine(str);
       float fLayerV2, fLayerVDie;
       pstreamWriter.WriteLine("2.预制构件体积、与计算模型重叠体积\n");
       pstreamWriter.WriteLine("  序 号            构件名称    构件ID  预制构件体积(m3)    重叠体积(m3)\n");
       fLayerV2 = fLayerVDie = 0.0f;
       iGJNo = 0;
       // Fills fLayerV2 with precast component volume and fLayerVDie with the part of it that
       // overlaps the model volume already counted in section 1.
       GetPrecastRatioInform(  uplevel,  downlevel, pstreamWriter, ref fLayerV2,ref fLayerVDie, ref iGJNo);
       pstreamWriter.WriteLine("---------------------------------------------------------------\n");
       str = string.Format("  合计:                              {0,18:F3}{1,16:F3}\n", fLayerV2, fLayerVDie);
       pstreamWriter.WriteLine(str);
       fLayerPrecastV = fLayerV2;
       // Overlap is removed once so precast volume is not counted twice. Example: model 100 m³,
       // overlap 8 m³, precast 10 m³ gives total 102 m³ and precast 10 m³.
       fLayerV = fLayerV1-fLayerVDie + fLayerV2;
       str = string.Format("  本层总体积(m3)=计算模型中的墙柱梁板体积-重叠体积+预制构件体积={0:F3}\n", fLayerV);
       pstreamWriter.WriteLine(str);
       str = string.Format("  本层预制构件体积(m3)={0:F3}\n", fLayerPrecastV);
       pstreamWriter.WriteLine(str);
    }
    /// <summary>
    /// Lists walls on uplevel in two passes so all precast rows come before all cast-in-place rows,
    /// and adds each wall's volume to fLayerV. A wall counts as precast when its 预制编号 lookup
    /// returns a non-empty value. Such a wall also adds its full volume to fLayerPrecastV; a
    /// cast-in-place wall adds 0 there. iGJNo continues from whatever the caller passes in.
    /// </summary>
    public void GetWallZPRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV,ref float fLayerPrecastV, ref int iGJNo)
 {
    // An absent or empty wall list adds nothing and leaves the totals and counter untouched.
    if ((m_pWallHead == null) || (m_pWallHead.First == null)) return;
    string strFind = "预制编号";
    string strValue = "";
    string strIDValue = "";
    TLinkedListNode<TGraph> pTmp;
    pTmp = m_pWallHead.First;
    while (pTmp != null)
     {
        TWall pGraph;
        // Every node in the wall list must hold a TWall and its m_ele must be a Wall, or the casts
        // throw InvalidCastException.
        pGraph = (TWall)pTmp.Value;
        pTmp = pTmp.Next;
        // Only elements whose graph belongs to uplevel and that are bound to a Revit element are
        // reported.
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {// 先处理预制构件
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            // A non-empty strIDValue marks the wall as precast; the second pass uses the exact
            // opposite test so each wall lands in one pass only.
            if ((strIDValue != null) && (strIDValue.Length > 0))
              {
                 Wall pFamily = (Wall)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 // Walls without a computed-volume parameter are skipped entirely, without a row
                 // number.
                 if(pPara!=null)
                 {
                 float fV, fVPrecast;
                 // Revit stores volumes in cubic feet internally; the report works in cubic metres
                 // (1 ft³ ≈ 0.0283 m³).
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.WallType.Name;
                  // A precast wall is counted as wholly precast, so its row shows the same value
                  // in both columns.
                  fVPrecast = fV;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}{4,14:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV, fVPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
                  fLayerPrecastV = fLayerPrecastV + fVPrecast;
                 }
              }
          }
     }
      //处理现浇构件
      TLinkedListNode<TGraph> pTmpEnd;
       pTmpEnd = m_pWallHead.First;
       // The second pass restarts from the list head because the first pass left pTmp at null.
       pTmp = pTmpEnd;
      while (pTmp != null)
   {
        TWall pGraph;
        pGraph = (TWall)pTmp.Value;
        pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
        {
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue == null) || (strIDValue.Length <= 0))
              {
                 Wall pFamily = (Wall)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 if(pPara!=null)
                 {
                 float fV, fVPrecast;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.WallType.Name;
                  // Cast-in-place walls contribute their volume to the level total but nothing to
                  // the precast total.
                  fVPrecast =0.0f;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}{4,14:F3}\n",iGJNo, strName, pGraph.m_ele.Id, fV, fVPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
                  fLayerPrecastV = fLayerPrecastV + fVPrecast;
                 }
              }
          }
     }
}
    /// <summary>
    /// Same two-pass precast-then-cast-in-place listing as the wall helper, but for the column
    /// list. Entries are TO graphs whose elements must be FamilyInstances. The row shows the family
    /// symbol name in a 20-wide field instead of 16.
    /// </summary>
    public void GetColZPRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV,ref float fLayerPrecastV, ref int iGJNo)
 {
    if ((m_pColHead == null) || (m_pColHead.First == null)) return;
    string strFind = "预制编号";
    string strValue = "";
    string strIDValue = "";
    TLinkedListNode<TGraph> pTmp;
    pTmp = m_pColHead.First;
    while (pTmp != null)
     {
        TO pGraph;
        pGraph = (TO)pTmp.Value;
        pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {// 先处理预制构件
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue != null) && (strIDValue.Length > 0))
              {
                 // Column elements are FamilyInstances, so the name comes from the family Symbol
                 // rather than a wall type.
                 FamilyInstance pFamily = (FamilyInstance)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 if(pPara!=null)
                 {
                 float fV, fVPrecast;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  fVPrecast = fV;
                  string str;
                  str = string.Format("  {0,5}{1,20}{2,10}{3,12:F3}{4,14:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV, fVPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
                  fLayerPrecastV = fLayerPrecastV + fVPrecast;
                 }
              }
          }
     }
      //处理现浇构件
      TLinkedListNode<TGraph> pTmpEnd;
       pTmpEnd = m_pColHead.First;
       pTmp = pTmpEnd;
      while (pTmp != null)
   {
        TO pGraph;
        pGraph = (TO)pTmp.Value;
        pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
        {
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            // Columns with no precast number are listed here after all precast columns, adding 0
            // to the precast volume.
            if ((strIDValue == null) || (strIDValue.Length <= 0))
              {
                 FamilyInstance pFamily = (FamilyInstance)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 if(pPara!=null)
                 {
                 float fV, fVPrecast;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  fVPrecast =0.0f;
                  string str;
                  str = string.Format("  {0,5}{1,20}{2,10}{3,12:F3}{4,14:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV, fVPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
                  fLayerPrecastV = fLayerPrecastV + fVPrecast;
                 }
              }
          }
     }
}

    /// <summary>
    /// Two-pass listing of slabs by projected area instead of volume. A slab is precast when its
    /// 叠合编号 lookup is non-empty, a different parameter name from walls and columns. The computed
    /// area is converted to m². On a sloped slab it is reduced to its horizontal projection before
    /// being added to fLayerS and, for precast slabs, to fLayerPrecastS.
    /// </summary>
    public void GetSlabZPRatioInform(Level uplevel,  StreamWriter pstreamWriter , ref float fLayerS,  ref float fLayerPrecastS, ref int iGJNo)
 {
    if ((m_pSlabHead == null) || (m_pSlabHead.First == null)) return;
    string strFind = "叠合编号";
    string strValue = "";
    string strIDValue = "";
      TLinkedListNode<TGraph> pTmp;
      pTmp = m_pSlabHead.First;
      while (pTmp != null)
   {
        TSlab pGraph;
       pGraph = (TSlab) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {// 先处理预制构件
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue != null) && (strIDValue.Length > 0))
              {
                 Floor  pFamily = (Floor)pGraph.m_ele;
                 // Reads the host's computed area rather than its volume; Revit's internal unit is
                 // square feet.
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_AREA_COMPUTED );
                 if(pPara!=null)
                 {
                 float fS, fSPrecast;
                 fS = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_SQUARE_FEET,DisplayUnitType.DUT_SQUARE_METERS));
				  // The slope correction needs three corner points; with fewer, the area is used
				  // as computed.
				  if((pGraph.m_pCornerpoint.First!=null)&&(pGraph.m_pCornerpoint.First.Next!=null)&&(pGraph.m_pCornerpoint.First.Next.Next!=null))
				  {
					double zSlope;
					// z1–z3 are the first corner's x, y, z, z4–z6 the second's and z7–z9 the
					// third's.
					float z1 = pGraph.m_pCornerpoint.First.Value.x;
					float z2 = pGraph.m_pCornerpoint.First.Value.y;
					float z3 = pGraph.m_pCornerpoint.First.Value.z;
					float z4 = pGraph.m_pCornerpoint.First.Next.Value.x;
					float z5 = pGraph.m_pCornerpoint.First.Next.Value.y;
					float z6 = pGraph.m_pCornerpoint.First.Next.Value.z;
					float z7 = pGraph.m_pCornerpoint.First.Next.Next.Value.x;
					float z8 = pGraph.m_pCornerpoint.First.Next.Next.Value.y;
					float z9 = pGraph.m_pCornerpoint.First.Next.Next.Value.z;
					// If the three corners differ in height by no more than 0.001 the slab is
					// treated as level and no correction is applied.
					if ((Math.Abs(z3-z6)>0.001)||(Math.Abs(z3-z9)>0.001))
					{
						float x=0,y=0,z=1.0f;
						// Derives the slab plane's normal direction from the three corners into x,
						// y, z.
						Utils.GetOnlyNormDir(z1,z2,z3,z4,z5,z6,z7,z8,z9,ref x,ref y,ref z);
						float fMinusZ = 1.0f;
						float fZCos = 0;
						// zSlope comes from the normal; it is applied below as a gradient.
						zSlope = TGsGlobal.GetSlopAngle(x,y,z,ref fMinusZ,ref fZCos);
						if (Math.Abs(zSlope)>0.01)
							{
							    // Scales the area by 1/√(1+slope²), i.e. the cosine for a gradient
							    // slope. Example: slope 0.5 gives factor 1/√1.25 ≈ 0.894, so 10 m²
							    // becomes 8.944 m². Slopes within ±0.01 leave the area unchanged.
							    fS = fS*(1.0f/(float)Math.Sqrt((1+zSlope*zSlope)));
							}
					}
				  }				
                  fSPrecast = fS;
                  iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.FloorType.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,16:F3}{4,18:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fS, fSPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerS = fLayerS + fS;
                  fLayerPrecastS = fLayerPrecastS + fSPrecast;
                 }
              }
          }
     }
      //处理现浇构件
      TLinkedListNode<TGraph> pTmpEnd;
       pTmpEnd = m_pSlabHead.First;
       pTmp = pTmpEnd;
      while (pTmp != null)
   {
        TSlab pGraph;
       pGraph = (TSlab) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
        {
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue == null) || (strIDValue.Length <= 0))
              {
                 Floor  pFamily = (Floor)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_AREA_COMPUTED );
                 if(pPara!=null)
                 {
                 float fS, fSPrecast;
                 fS = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_SQUARE_FEET,DisplayUnitType.DUT_SQUARE_METERS));
				  // Cast-in-place slabs get the same slope correction as precast ones so both
				  // passes report comparable projected areas.
				  if((pGraph.m_pCornerpoint.First!=null)&&(pGraph.m_pCornerpoint.First.Next!=null)&&(pGraph.m_pCornerpoint.First.Next.Next!=null))
				  {
					double zSlope;
					float z1 = pGraph.m_pCornerpoint.First.Value.x;
					float z2 = pGraph.m_pCornerpoint.First.Value.y;
					float z3 = pGraph.m_pCornerpoint.First.Value.z;
					float z4 = pGraph.m_pCornerpoint.First.Next.Value.x;
					float z5 = pGraph.m_pCornerpoint.First.Next.Value.y;
					float z6 = pGraph.m_pCornerpoint.First.Next.Value.z;
					float z7 = pGraph.m_pCornerpoint.First.Next.Next.Value.x;
					float z8 = pGraph.m_pCornerpoint.First.Next.Next.Value.y;
					float z9 = pGraph.m_pCornerpoint.First.Next.Next.Value.z;
					if ((Math.Abs(z3-z6)>0.001)||(Math.Abs(z3-z9)>0.001))
					{
						float x=0,y=0,z=1.0f;
						Utils.GetOnlyNormDir(z1,z2,z3,z4,z5,z6,z7,z8,z9,ref x,ref y,ref z);
						float fMinusZ = 1.0f;
						float fZCos = 0;
						zSlope = TGsGlobal.GetSlopAngle(x,y,z,ref fMinusZ,ref fZCos);
						if (Math.Abs(zSlope)>0.01)
							{
							    fS = fS*(1.0f/(float)Math.Sqrt((1+zSlope*zSlope)));
							}
					}
				  }
                  // Cast-in-place slabs add their projected area to fLayerS only.
                  fSPrecast =0.0f;
                  iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.FloorType.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,16:F3}{4,18:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fS, fSPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerS = fLayerS + fS;
                  fLayerPrecastS = fLayerPrecastS + fSPrecast;
                 }
              }
          }
     }
}
/// <summary>
/// Two-pass listing of beams keyed on the 叠合编号 lookup, reporting an area derived from volume. The
/// beam's computed volume in m³ is divided by the b value GetBH returns. For a sloped beam the
/// result is then scaled to its horizontal projection.
/// </summary>
public void GetBeamZPRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerS, ref float fLayerPrecastS, ref int iGJNo)
 {
    if ((m_pBeamHead == null) || (m_pBeamHead.First == null)) return;
    string strFind = "叠合编号";
    string strValue = "";
    string strIDValue = "";
     // h and b are shared across iterations; GetBH overwrites them for each beam before use.
     float h, b;
       h = b = 0.0f;
       float fLength,fLength2;
     TLinkedListNode<TGraph> pTmp;
      pTmp = m_pBeamHead.First;
      while (pTmp != null)
   {
        TBeam pGraph;
       pGraph = (TBeam) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {// 先处理预制构件
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue != null) && (strIDValue.Length > 0))
              {
                 FamilyInstance  pFamily = (FamilyInstance)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 if(pPara!=null)
                 {
                 float fS, fSPrecast;
                 pGraph.GetBH(ref h, ref b);
                 // A b of 0.001 or less would make the division meaningless, so such beams report
                 // 0 area but are still numbered and listed.
                 if(b>0.001f)
                 {
                  fS = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS))/b;
                 }
                 else fS =0.0f;
                 // Ends more than 0.01 apart in height mark the beam as inclined.
                 if(Math.Abs(pGraph.m_End1.z-pGraph.m_End2.z)>0.01) //不在一个平面时
                 {
                  fLength2=(pGraph.m_End1.x-pGraph.m_End2.x)*(pGraph.m_End1.x-pGraph.m_End2.x)
                    +(pGraph.m_End1.y-pGraph.m_End2.y)*(pGraph.m_End1.y-pGraph.m_End2.y);
                  fLength = fLength2 + (pGraph.m_End1.z-pGraph.m_End2.z)*(pGraph.m_End1.z-pGraph.m_End2.z);
                  // fLength2 is the squared plan length and fLength the squared true length, so
                  // the factor is plan/true length. Example: ends 3 apart in plan and 4 in height
                  // give √(9/25) = 0.6.
                  fS = fS*(float)Math.Sqrt(fLength2/fLength);
                 }
                  fSPrecast = fS;
                  iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  string str;
                  str = string.Format("  {0,5}{1,20}{2,10}{3,16:F3}{4,18:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fS, fSPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerS = fLayerS + fS;
                  fLayerPrecastS = fLayerPrecastS + fSPrecast;
                 }
              }
          }
     }
      //处理现浇构件
      TLinkedListNode<TGraph> pTmpEnd;
       pTmpEnd = m_pBeamHead.First;
       pTmp = pTmpEnd;
      while (pTmp != null)
   {
        TBeam pGraph;
       pGraph = (TBeam) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
        {
            TGsGlobal.States.GraphGroup.GetValueFromString(pGraph.m_ele, strFind, strValue, ref strIDValue);
            if ((strIDValue == null) || (strIDValue.Length <= 0))
              {
                 FamilyInstance  pFamily = (FamilyInstance)pGraph.m_ele;
                 Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
                 if(pPara!=null)
                 {
                 float fS, fSPrecast;
                 pGraph.GetBH(ref h, ref b);
                 if(b>0.001f)
                 {
                  fS = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS))/b;
                 }
                 else fS =0.0f;
                 if(Math.Abs(pGraph.m_End1.z-pGraph.m_End2.z)>0.01) //不在一个平面时
                 {
					fLength2=(pGraph.m_End1.x-pGraph.m_End2.x)*(pGraph.m_End1.x-pGraph.m_End2.x)
						+(pGraph.m_End1.y-pGraph.m_End2.y)*(pGraph.m_End1.y-pGraph.m_End2.y);
					fLength = fLength2 + (pGraph.m_End1.z-pGraph.m_End2.z)*(pGraph.m_End1.z-pGraph.m_End2.z);
					fS = fS*(float)Math.Sqrt(fLength2/fLength);
                 }
                  // Cast-in-place beams add their area to fLayerS only; fSPrecast stays 0.
                  fSPrecast = 0;
                  iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  string str;
                  str = string.Format("  {0,5}{1,20}{2,10}{3,16:F3}{4,18:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fS, fSPrecast);
                  pstreamWriter.WriteLine(str);
                  fLayerS = fLayerS + fS;
                  fLayerPrecastS = fLayerPrecastS + fSPrecast;
                 }
              }
          }
     }
}
    /// <summary>
    /// Single-pass listing of every column on uplevel with its volume in m³, added to fLayerV. No
    /// precast split is made. iGJNo continues from the caller so rows number on across categories.
    /// </summary>
    public void GetColYZRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV, ref int iGJNo)
 {
    if ((m_pColHead == null) || (m_pColHead.First == null)) return;
     TLinkedListNode<TGraph> pTmp;
      pTmp = m_pColHead.First;
      while (pTmp != null)
   {
        TO pGraph;
        pGraph = (TO)(pTmp.Value);
        pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {
              FamilyInstance pFamily = (FamilyInstance)pGraph.m_ele;
              Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
              if(pPara!=null)
              {
				float fV;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
              }
          }
     }
}

    /// <summary>
    /// Single-pass listing of every wall on uplevel with its volume in m³, continuing the shared
    /// row counter and volume total.
    /// </summary>
    public void GetWallYZRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV, ref int iGJNo)
 {
    if ((m_pWallHead == null) || (m_pWallHead.First == null)) return;
     TLinkedListNode<TGraph> pTmp;
      pTmp = m_pWallHead.First;
      while (pTmp != null)
   {
        TWall pGraph;
        pGraph = (TWall)(pTmp.Value);
        pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {
              Wall pFamily = (Wall)pGraph.m_ele;
              Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
              if(pPara!=null)
              {
				float fV;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.WallType.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
              }
          }
     }
}

/// <summary>
/// Single-pass listing of every beam on uplevel with its raw volume in m³; unlike the area report,
/// no division by b or slope correction is applied.
/// </summary>
public void GetBeamYZRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV, ref int iGJNo)
 {
    if ((m_pBeamHead == null) || (m_pBeamHead.First == null)) return;
     TLinkedListNode<TGraph> pTmp;
      pTmp = m_pBeamHead.First;
      while (pTmp != null)
   {
        TBeam pGraph;
       pGraph = (TBeam) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {
              FamilyInstance  pFamily = (FamilyInstance)pGraph.m_ele;
              Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
              if(pPara!=null)
              {
				float fV;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.Symbol.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
              }
          }
     }
}

/// <summary>
/// Single-pass listing of every slab on uplevel. This report uses the slab's computed volume, not
/// its area, so no slope correction applies.
/// </summary>
public void GetSlabYZRatioInform(Level uplevel,  StreamWriter pstreamWriter, ref float fLayerV, ref int iGJNo)
 {
    if ((m_pSlabHead == null) || (m_pSlabHead.First == null)) return;
     TLinkedListNode<TGraph> pTmp;
      pTmp = m_pSlabHead.First;
      while (pTmp != null)
   {
        TSlab pGraph;
       pGraph = (TSlab) (pTmp.Value);
       pTmp = pTmp.Next;
        if ((pGraph.IsLayerGraph(uplevel)) && (pGraph.m_ele != null))
          {
              Floor  pFamily = (Floor)pGraph.m_ele;
              Parameter pPara=pGraph.m_ele.get_Parameter( BuiltInParameter.HOST_VOLUME_COMPUTED );
              // Slabs lacking a computed-volume parameter add nothing and do not consume a row
              // number.
              if(pPara!=null)
              {
				float fV;
                 fV = (float)(UnitUtils.Convert( pPara.AsDouble(),DisplayUnitType.DUT_CUBIC_FEET,DisplayUnitType.DUT_CUBIC_METERS));
                 iGJNo = iGJNo+1;
                 string strName;
                  strName = pFamily.FloorType.Name;
                  string str;
                  str = string.Format("  {0,5}{1,16}{2,10}{3,12:F3}\n", iGJNo, strName, pGraph.m_ele.Id, fV);
                  pstreamWriter.WriteLine(str);
                  fLayerV = fLayerV + fV;
              }
          }
     }
}

  }
}

/*
 * Turns slab records from the GS interface into Revit floors. BytesToCGSIOParams marshals the raw
 * bytes into the parameter struct and, for slabs only, copies the three coordinate arrays out
 * directly. FormASlab takes the level and offset from the slab's highest corner, draws a flat
 * boundary at that height, and creates the floor. It then applies the floor type by thickness and
 * the offset, and writes the design data, tags, loads and slab data onto the new floor.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class Command_WriteToRevit
    {
        /// <summary>
        /// GS接口取出的字节转为构件参数; 板的坐标数组(各100个float)按CGSIOParamsToBytes的布局单独读出
        /// </summary>
        public static unsafe CssCadInterface.CGSIOParams BytesToCGSIOParams(byte[] bytes)
        {
            // Every record is marshalled generically first, and records that are not slabs are
            // returned as they are.
            CssCadInterface.CGSIOParams param = (CssCadInterface.CGSIOParams)BytesToStruct(bytes, typeof(CssCadInterface.CGSIOParams));
            if (param.szName != "板")
            {
                return param;
            }
            // 板: iEdgeNum, T 之后依次为 x[100], y[100], z[100]
            int pos = (int)Marshal.OffsetOf(typeof(CssCadInterface.CGSIOParams), "cGSIOParam") + 8;
            // If the buffer is too short for all 300 floats, the marshalled values are returned
            // unchanged.
            if (bytes.Length < pos + 300 * sizeof(float))
            {
                return param;
            }
            for (int i = 0; i < 100; i++)
            {
                param.cGSIOParam.Slab.x[i] = BitConverter.ToSingle(bytes, pos + i * 4);
                param.cGSIOParam.Slab.y[i] = BitConverter.ToSingle(bytes, pos + 400 + i * 4);
                param.cGSIOParam.Slab.z[i] = BitConverter.ToSingle(bytes, pos + 800 + i * 4);
            }
            return param;
        }

        /// <summary>
        /// 添加板构件: 以板最高点所在的建层标高为基准, 板厚T(m)对应楼板类型
        /// </summary>
        public unsafe bool FormASlab(int iGJNo, CssCadInterface.CGSIOParams pParam, bool structural = true)
        {
            // The edge count is capped at 100 because each coordinate array holds 100 points.
            int iNum = Math.Min((int)pParam.cGSIOParam.Slab.iEdgeNum, 100);
            if (iNum < 3)
            {
                return false;
            }
            // The highest corner decides whether the slab is made, and also fixes its level and
            // offset.
            float zTop = pParam.cGSIOParam.Slab.z[0];
            for (int i = 1; i < iNum; i++)
            {
                zTop = Math.Max(zTop, pParam.cGSIOParam.Slab.z[i]);
            }
            // When bFormBeamSlab rejects this height, no floor is made and false is returned.
            if (!RENVEVEL.bFormBeamSlab(m_bottomh, m_iNumJian, m_fJianHeight, m_LayerInfo, zTop))
            {
                return false;
            }

            Level pLevel = null;
            double dOffset = 0;
            // The floor list in TGsGlobal.States is tried first, with the height shifted by
            // m_fRevitBootomH. If that fails, RENVEVEL works out the level from the storey data
            // held by this command.
            if (!TGsGlobal.States.GetJianLayerAndHeight(pParam.oLayerNo, zTop + m_fRevitBootomH, ref pLevel, ref dOffset))
            {
                RENVEVEL.GetJianLayerAndHeight(m_Doc, m_bheight, m_bottomh,
                    m_iNumJian, m_fJianHeight, m_levels, zTop, ref pLevel, ref dOffset, m_fLayerZ);
            }
            float fT = pParam.cGSIOParam.Slab.T;
            // GetFloorType gets the document, "常规 - 150mm", a name made of "GS-楼板-" and the
            // thickness from Utils.mTommModel, and T itself.
            FloorType pFloorType = TGsGlobal.States.GraphGroup.GetFloorType(m_Doc, "常规 - 150mm", "GS-楼板-" + Utils.mTommModel(fT).ToString(), fT);
            if (pLevel == null || pFloorType == null)
            {
                return false;
            }

            //板边界
            CurveArray profile = new CurveArray();
            // Every boundary point is placed at the level elevation plus the offset, in feet, so
            // the corners' own z values do not shape the floor.
            double dZ = pLevel.Elevation + Utils.mToFeet(dOffset);
            for (int i = 0; i < iNum; i++)
            {
                int j = (i + 1) % iNum;
                XYZ p1 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.Slab.x[i]), Utils.mToFeet(pParam.cGSIOParam.Slab.y[i]), dZ);
                XYZ p2 = new XYZ(Utils.mToFeet(pParam.cGSIOParam.Slab.x[j]), Utils.mToFeet(pParam.cGSIOParam.Slab.y[j]), dZ);
                // Edges shorter than 0.001 ft are skipped, so repeated corners do not become
                // degenerate lines.
                if (p1.DistanceTo(p2) > 0.001)
                {
                    profile.Append(Line.CreateBound(p1, p2));
                }
            }
            // If fewer than three edges remain after the short ones are skipped, no floor is made.
            if (profile.Size < 3)
            {
                return false;
            }
            Floor pFloor = null;
            try
            {
                XYZ pStart = profile.get_Item(0).GetEndPoint(0);
                // The slope arrow runs from the first corner along X with slope 0, so the slab is
                // flat. An exception from NewSlab makes the method return false.
                pFloor = m_Doc.Create.NewSlab(profile, pLevel, Line.CreateBound(pStart, pStart + XYZ.BasisX), 0.0, structural);
            }
            catch (Exception)
            {
                return false;
            }
            if (pFloor == null)
            {
                return false;
            }
            pFloor.FloorType = pFloorType;
            Parameter pOffset = pFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            if (pOffset != null)
            {
                // The offset is also written to the height-above-level parameter, converted from
                // metres to feet.
                pOffset.Set(Utils.mToFeet(dOffset));
            }

            // The design data is written before the tag test, because the tag is only added once
            // IsPropertySet is true for the floor. 24 is the value of TAG_SLAB_TITLE.
            m_pSSlabDesign.RENVEVELToRevit(iGJNo, pFloor);
            if (m_bFormTag && m_pSSlabDesign.IsPropertySet(pFloor) && m_SlabTagfamilySymbol != null)
            {
                m_pSlab.m_ele = pFloor;
                m_pSlab.GetParamFromElement(null);
                m_pSlab.AddPropertyTag(m_SlabTagfamilySymbol, 24);
            }
            // A load tag is added only when LoadRENVEVELToRevit reports more than zero loads and a
            // load tag type is available.
            if (TGsGlobal.States.GraphGroup.LoadRENVEVELToRevit(iGJNo, pFloor) > 0 && m_SlabLoadTagfamilySymbol != null)
            {
                m_pSlab.m_ele = pFloor;
                m_pSlab.GetParamFromElement(null);
                m_pSlab.AddPropertyTag(m_SlabLoadTagfamilySymbol, 4);
            }
            // The slab data is written last, and once the floor exists the method returns true.
            TGsGlobal.States.GraphGroup.SlabDHGSCADToRevit(iGJNo, pFloor);
            return true;
        }
    }
}

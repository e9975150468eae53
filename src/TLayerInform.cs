/*
 * Mirrors a Revit Level's structural-layer parameters in the fields of TLayerInform and moves them
 * between the element and the object. GetParamFromElement reads each named parameter as text and
 * parses it into its field, falling back to a fixed value when parsing fails. SetParamToElement
 * writes every field back as text. ModLayerInform compares another TLayerInform with this one and
 * writes only the differing values to the element; it also renames the level, moves column and
 * wall bottoms, and changes the elevation. All of these work on the inherited m_ele, which
 * GetParamFromElement, GetJianName and ModLayerInform cast to Level.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Each parameter is looked up by its display name through GetParameters, and only the first
    /// match is used. A second parameter with the same name is ignored.
    /// </summary>
    public class TLayerInform : TGraph
    {
        /// <summary>
        /// The initial values survive GetParamFromElement whenever the matching parameter is
        /// absent, has no value, or holds an empty string, because those cases skip the assignment.
        /// -1 also marks a number that failed to parse.
        /// </summary>
        public int m_iGeoNo = -1;
        public string m_sJianName = "";
        public string m_sDownJianName = "";
        /// <summary>
        /// Filled from Level.Elevation through DeviceToUser in GetParamFromElement, and sent back
        /// through UserToDevice in ModLayerInform.
        /// </summary>
        public float m_fJianHeigh = 3;
        /// <summary>
        /// Grades are stored as sbyte, so the text must parse within -128 to 127. For example,
        /// "C30" or "130" fails TryParse, and 30 is stored instead.
        /// </summary>
        public sbyte m_chColConcreteClass = 30;
        public sbyte m_chBeamConcreteClass = 25;
        public sbyte m_chSlabConcreteClass = 25;
        public float m_fMortarIntensityClass = (float)5.0f;
        public float m_fBrickIntensityClass = (float)7.5;
        /// <summary>
        /// Tower and standard-layer numbers start at 1 and are reset to 1 when their text does not
        /// parse as an int.
        /// </summary>
        public int m_iTowerNo = 1;
        public int m_iStdNo = 1;
        /// <summary>
        /// Mirrors the "同时修改" parameter. It is true only when that parameter's text is exactly "是",
        /// and it is written back as "是" or an empty string.
        /// </summary>
        public bool m_bSameMod = false;
        public string m_sOldJianName = null;
        public TLayerInform()
        {
        }
        /// <summary>
        /// Returns true whenever it completes. A missing, valueless or empty parameter leaves its
        /// field as it was before the call, so reusing one instance for several levels can carry
        /// values over from the previous level.
        /// </summary>
        public override bool GetParamFromElement(Document pDoc = null)
        {
            string szParamName = "结构层号";
            IList<Parameter> parms = m_ele.GetParameters(szParamName);
            Parameter pParam;
            string szValue;
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        // TryParse writes 0 into the field on failure, so the explicit -1 is
                        // needed to keep the unread marker. For example, "3F" gives -1 and "12"
                        // gives 12.
                        if (!int.TryParse(szValue, out m_iGeoNo))
                            m_iGeoNo = -1;
                    }
                }
            }

            szParamName = "下端建筑层名字";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                // Unlike the numeric blocks, the name is copied without an emptiness check, so an
                // empty parameter value replaces the field.
                if (pParam != null && pParam.HasValue)
                    m_sDownJianName = pParam.AsString();
            }

            szParamName = "墙柱砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!sbyte.TryParse(szValue, out m_chColConcreteClass))
                            m_chColConcreteClass = 30;
                    }
                }
            }

            szParamName = "梁砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!sbyte.TryParse(szValue, out m_chBeamConcreteClass))
                            m_chBeamConcreteClass = 25;
                    }
                }
            }

            szParamName = "板砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!sbyte.TryParse(szValue, out m_chSlabConcreteClass))
                            m_chSlabConcreteClass = 25;
                    }
                }
            }

            szParamName = "砂浆强度等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!float.TryParse(szValue, out m_fMortarIntensityClass))
                            m_fMortarIntensityClass = (float)7.5;
                    }
                }
            }

            szParamName = "砌块强度等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!float.TryParse(szValue, out m_fBrickIntensityClass))
                            m_fBrickIntensityClass = (float)5.0;
                    }
                }
            }

            szParamName = "竖向塔块号";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!int.TryParse(szValue, out m_iTowerNo))
                            m_iTowerNo = 1;
                    }
                }
            }

            szParamName = "标准层号";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    if (szValue != null && szValue.Length > 0)
                    {
                        if (!int.TryParse(szValue, out m_iStdNo))
                            m_iStdNo = 1;
                    }
                }
            }

            szParamName = "同时修改";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null && pParam.HasValue)
                {
                    szValue = pParam.AsString();
                    // Any value other than exactly "是", including null or an empty string, clears
                    // the flag. The flag is changed only when the parameter exists and has a
                    // value.
                    if (szValue != null && szValue == "是")
                        m_bSameMod = true;
                    else
                        m_bSameMod = false;
                }
            }

            // The cast throws InvalidCastException if m_ele is not a Level. The name and height
            // come from the Level itself, not from custom parameters.
            Level pLevel = (Level)m_ele;
            m_sJianName = pLevel.Name;
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fJianHeigh, pLevel.Elevation);

            return (true);
        }

        /// <summary>
        /// Writes every field as text without checking HasValue, so values this object never read
        /// still overwrite the element. As with any Revit model change, an open transaction is
        /// needed. The level name and elevation are not written here.
        /// </summary>
        public override void SetParamToElement()
        {
            string szParamName = "结构层号";
            IList<Parameter> parms = m_ele.GetParameters(szParamName);
            Parameter pParam;
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_iGeoNo.ToString());
            }

            szParamName = "下端建筑层名字";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_sDownJianName);
            }

            szParamName = "墙柱砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_chColConcreteClass.ToString());
            }

            szParamName = "梁砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_chBeamConcreteClass.ToString());
            }

            szParamName = "板砼等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_chSlabConcreteClass.ToString());
            }

            szParamName = "砂浆强度等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                // float.ToString and the float.TryParse used when reading both follow the current
                // culture, so 7.5 may be written as "7,5" and still read back on the same machine.
                if (pParam != null)
                    pParam.Set(m_fMortarIntensityClass.ToString());
            }

            szParamName = "砌块强度等级";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_fBrickIntensityClass.ToString());
            }

            szParamName = "竖向塔块号";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_iTowerNo.ToString());
            }

            szParamName = "标准层号";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                    pParam.Set(m_iStdNo.ToString());
            }

            szParamName = "同时修改";
            parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                pParam = parms[0];
                if (pParam != null)
                {
                    // An empty string stands for false. GetParamFromElement reads anything other
                    // than "是" as false, so both states round-trip.
                    if (m_bSameMod)
                        pParam.Set("是");
                    else
                        pParam.Set("");
                }
            }
        }

        /// <summary>
        /// Writes only the same-modify flag, using the same "是"/empty encoding as
        /// SetParamToElement, and touches no other parameter.
        /// </summary>
        public void SetSameModFlag()
        {
            //同时修改标志
            string szParamName = "同时修改";
            IList<Parameter> parms = m_ele.GetParameters(szParamName);
            if (parms.Count > 0)
            {
                Parameter pParam = parms[0];
                if (pParam != null)
                {
                    if (m_bSameMod)
                        pParam.Set("是");
                    else
                        pParam.Set("");
                }
            }
        }

        //返回建筑层名字
        public string GetJianName()
        {
            // Reads the name live from the Level rather than from m_sJianName, so it reflects a
            // rename made by ModLayerInform, which does not update that field.
            Level pLevel = (Level)m_ele;
            return pLevel.Name;
        }
        //修改图元信息
        public void ModLayerInform(TLayerInform pLayerInform, TLinkedList<TLayerInform> pLayerInformHead)
        {
            // Treats pLayerInform as the edited values and this instance as the current ones. Each
            // differing field is written to m_ele and equal fields are skipped. This instance's
            // fields are not updated, and m_bSameMod is not compared.
            string szParamName;
            IList<Parameter> parms;
            Parameter pParam;
            double fValue;
            Level pLevel;
            TLayerInform pDownLayerInform;
            TLayerInform pNewLayerInform;

            if (pLayerInform.m_iGeoNo != m_iGeoNo)//修改结构层号信息
            {
                szParamName = "结构层号";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_iGeoNo.ToString());
                }
            }
            if (pLayerInform.m_sJianName != m_sJianName)//修改建筑层名称信息
            {
                pLevel = (Level)m_ele;
                // Revit requires level names to be unique, so RenameSameNameLevel is called with
                // the new name before the assignment rather than after it.
                TGsGlobal.RenameSameNameLevel(pLayerInform.m_sJianName);
                pLevel.Name = pLayerInform.m_sJianName;
            }
            if (pLayerInform.m_sDownJianName != m_sDownJianName)//修改下端建筑层名称
            {
                // The current down level is found from this layer, and the new one is found by
                // name in pLayerInformHead. Columns and walls are moved only when both resolve to
                // elements with different Ids.
                pDownLayerInform = TGsGlobal.States.GetDownLayerInform(this);
                pNewLayerInform = TGsGlobal.States.GetLayerInformForJianName(pLayerInform.m_sDownJianName, pLayerInformHead);
                if (pDownLayerInform != null && pNewLayerInform != null && pDownLayerInform.m_ele != null &&
                    pNewLayerInform.m_ele != null && m_ele != null && pDownLayerInform.m_ele.Id != pNewLayerInform.m_ele.Id)
                    TGsGlobal.States.GraphGroup.ModColWallDownLevel((Level)m_ele, (Level)pDownLayerInform.m_ele, (Level)pNewLayerInform.m_ele);
                // The down-level name parameter is written even when either lookup failed or the
                // move was skipped.
                szParamName = "下端建筑层名字";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_sDownJianName);
                }
            }
            // The remaining blocks share one pattern: compare a field, look up the parameter by
            // name, and set the first match to the field's text.
            if (pLayerInform.m_chColConcreteClass != m_chColConcreteClass)//墙柱砼等级
            {
                szParamName = "墙柱砼等级";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_chColConcreteClass.ToString());
                }
            }
            if (pLayerInform.m_chBeamConcreteClass != m_chBeamConcreteClass)//梁砼等级
            {
                szParamName = "梁砼等级";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_chBeamConcreteClass.ToString());
                }
            }
            if (pLayerInform.m_chSlabConcreteClass != m_chSlabConcreteClass)//板砼等级
            {
                szParamName = "板砼等级";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_chSlabConcreteClass.ToString());
                }
            }
            if (pLayerInform.m_fMortarIntensityClass != m_fMortarIntensityClass)//砂浆强度等级
            {
                szParamName = "砂浆强度等级";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_fMortarIntensityClass.ToString());
                }
            }
            if (pLayerInform.m_fBrickIntensityClass != m_fBrickIntensityClass)//砌块强度等级
            {
                szParamName = "砌块强度等级";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_fBrickIntensityClass.ToString());
                }
            }
            if (pLayerInform.m_iTowerNo != m_iTowerNo)//竖向塔块号
            {
                szParamName = "竖向塔块号";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_iTowerNo.ToString());
                }
            }
            if (pLayerInform.m_iStdNo != m_iStdNo)//标准层号
            {
                szParamName = "标准层号";
                parms = m_ele.GetParameters(szParamName);
                if (parms.Count > 0)
                {
                    pParam = parms[0];
                    if (pParam != null)
                        pParam.Set(pLayerInform.m_iStdNo.ToString());
                }
            }
            // Heights are compared with a 0.001 tolerance. For example, 3.0 against 3.0005 leaves
            // the elevation alone, while 3.0 against 3.2 sets it.
            if (Math.Abs(pLayerInform.m_fJianHeigh - m_fJianHeigh) > 0.001)//修改建筑层高度
            {
                fValue = 0;
                pLevel = (Level)m_ele;
                // UserToDevice fills fValue from the edited height, the reverse of the
                // DeviceToUser step in GetParamFromElement, and the result becomes
                // Level.Elevation.
                TGsGlobal.States.GraphGroup.UserToDevice(pLayerInform.m_fJianHeigh, ref fValue);
                pLevel.Elevation = fValue;
            }
        }
    }
}

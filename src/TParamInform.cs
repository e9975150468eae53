/*
 * Holds one row of a parameter specification table: its name and dimension string, which
 * CParamTable parses. It also has slots for a resolved family type and a section, which are not
 * set in this constructor.
 */
using System;

using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace PrivoNia
{
    public class TParamInform   //参数规格表格类
    {
        public String m_sName;      //表格名称
        public String m_sParam;             //表格中的尺寸串
        public FamilySymbol m_familySymbol;     //表格类型化对应族类型，
        public CSection m_section;      //截面梁构架

        /// <summary>
        /// Private, so each row must be created with a name and a dimension string.
        /// </summary>
        TParamInform() //禁止空建
        {

        }
        public TParamInform(string sName, string sParam)
        {
            m_sName = sName;
            m_sParam = sParam;

        }

        public void Load()
        {

        }

        public void Save()
        {
        }

        public void Load(string sFilePath)
        {

        }

        public void Save(String sFilePath)
        {

        }
    }
}

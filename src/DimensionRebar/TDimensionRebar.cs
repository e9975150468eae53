/*
 * Reads the stair type parameter "CH" from a family instance's symbol. An empty setting is
 * returned when the instance, its symbol or the parameter is missing.
 */
using Autodesk.Revit.DB;

namespace PrivoNia.DimensionRebar
{
    /// <summary>
    /// 预制楼梯钢筋尺寸标注的设置, 取自楼梯族类型的参数。
    /// </summary>
    public class TDimensionRebar
    {
        public class TGsStairDhPara
        {
            public string m_CH = "";        //族类型参数"CH"(楼梯端部构造代号), 无此参数时为空
        }

        public TGsStairDhPara GetStairDimensionSetFromSymbol(FamilyInstance pInstance)
        {
            TGsStairDhPara para = new TGsStairDhPara();
            if (pInstance == null || pInstance.Symbol == null)
                return para;
            Parameter p = pInstance.Symbol.LookupParameter("CH");
            // Text parameters are read with AsString and other storage types with their display
            // string; a null result becomes empty.
            if (p != null)
                para.m_CH = (p.StorageType == StorageType.String ? p.AsString() : p.AsValueString()) ?? "";
            return para;
        }
    }
}

using System;
using Autodesk.Revit.DB;

namespace PrivoNiaTools
{
    /// <summary>
    /// 显示单位与Revit内部单位（英尺、平方英尺、立方英尺、弧度、kg·ft/s²）之间的换算；其余单位原值不变
    /// </summary>
    public static class RevitUnitConvert
    {
        private static double InternalPerUnit(DisplayUnitType unit)
        {
            const double k_dFt = 0.3048;
            switch (unit)
            {
                case DisplayUnitType.DUT_METERS: return 1.0 / k_dFt;
                case DisplayUnitType.DUT_DECIMETERS: return 0.1 / k_dFt;
                case DisplayUnitType.DUT_CENTIMETERS: return 0.01 / k_dFt;
                case DisplayUnitType.DUT_MILLIMETERS: return 0.001 / k_dFt;
                case DisplayUnitType.DUT_SQUARE_METERS: return 1.0 / (k_dFt * k_dFt);
                case DisplayUnitType.DUT_SQUARE_CENTIMETERS: return 1e-4 / (k_dFt * k_dFt);
                case DisplayUnitType.DUT_SQUARE_MILLIMETERS: return 1e-6 / (k_dFt * k_dFt);
                case DisplayUnitType.DUT_CUBIC_METERS: return 1.0 / (k_dFt * k_dFt * k_dFt);
                case DisplayUnitType.DUT_CUBIC_CENTIMETERS: return 1e-6 / (k_dFt * k_dFt * k_dFt);
                case DisplayUnitType.DUT_CUBIC_MILLIMETERS: return 1e-9 / (k_dFt * k_dFt * k_dFt);
                case DisplayUnitType.DUT_DECIMAL_DEGREES: return Math.PI / 180.0;
                case DisplayUnitType.DUT_NEWTONS: return 1.0 / k_dFt;
                case DisplayUnitType.DUT_KILONEWTONS: return 1000.0 / k_dFt;
                default: return 1.0;
            }
        }

        /// <summary>显示单位的值转为内部单位，如1毫米得1/304.8英尺</summary>
        public static double CovertToAPI(double dValue, DisplayUnitType unit) { return dValue * InternalPerUnit(unit); }
        /// <summary>内部单位的值转为显示单位</summary>
        public static double CovertFromAPI(DisplayUnitType unit, double dValue) { return dValue / InternalPerUnit(unit); }
    }
}

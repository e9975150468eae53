/*
 * Shared members of the TGraphGroup partial class: small enum codes for cell and line types, the
 * metre-to-feet factor used when converting user coordinates to Revit units, precast stair flags,
 * schema ids, and lists of steel composite family names, along with a routine that binds text
 * shared parameters to a category set.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup
    {
        public enum enumCell : sbyte { Steel = 8 }                  //钢筋字段的单元类型
        public enum m_ECellType : byte { DENSITY = 9 }               //箍筋(密度)字段的单元类型
        public enum tWLineType { TWLINEINTERVAL = 11 }              //施工图直线定位图元类型(gt_GLinInterval)

        /// <summary>
        /// Holds the number of feet in one metre (about 3.2808); for example GetBeamJustOffset
        /// divides a Revit length by it to get user units.
        /// </summary>
        public double m_fScaler = UnitUtils.Convert(1.0, DisplayUnitType.DUT_METERS, DisplayUnitType.DUT_DECIMAL_FEET); //用户坐标(米)到Revit坐标(英尺)
        public bool is_have_two_holes;      //预制楼梯是否有两个销键孔
        public float dbFirstLen;            //预制楼梯首段(低端)平台长度
        private readonly Guid m_UserTypeschemaId = new Guid("7BAFF73F-6537-4457-AE9A-19085CC1E1D3");  //构件使用类型
        private readonly Guid m_TagAngleschemaId = new Guid("E469DB1D-C7AA-4632-B5BC-F410AE786ED7");  //构件标签角度
        public List<string> m_steelShapedLibColFamilyNames = new List<string>();   //型钢组合柱族名
        public List<string> m_steelShapedLibBeamFamilyNames = new List<string>();  //型钢组合梁族名

        /// <summary>
        /// 在共享参数组defGroup中取得或创建各文字参数defNames, 并以实例参数绑定到类别catSet, 放入参数组paramGroup。
        /// </summary>
        public bool AddShareParams(DefinitionGroup defGroup, string[] defNames, CategorySet catSet, BuiltInParameterGroup paramGroup)
        {
            Document doc = m_commandData.Application.ActiveUIDocument.Document;
            // One instance binding is built for the whole call, so every parameter in defNames is
            // bound to the same catSet.
            InstanceBinding binding = m_commandData.Application.Application.Create.NewInstanceBinding(catSet);
            bool bOk = true;
            foreach (string sName in defNames)
            {
                Definition def = GetOrCreateSharedParamsDefinition(defGroup, ParameterType.Text, sName, true);
                // A name whose definition cannot be got or created marks the whole call as failed,
                // but the remaining names are still bound.
                if (def == null)
                {
                    bOk = false;
                    continue;
                }
                // Insert returns false when the definition is already bound; ReInsert then
                // replaces that binding, and only a failure there clears bOk.
                if (!doc.ParameterBindings.Insert(def, binding, paramGroup))
                    bOk &= doc.ParameterBindings.ReInsert(def, binding, paramGroup);
            }
            // The result is true only when every name got both a definition and a binding; an
            // empty defNames returns true.
            return bOk;
        }
    }
}

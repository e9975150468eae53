/*
 * A space truss settings form. FormTrussInf passes the general information object to AddRows,
 * which adds nine rows, each bound by its value and setter lambda to one field of the space truss
 * load block. Units follow the labels, including degrees Celsius for the temperature changes and a
 * percentage for node weight.
 */
namespace PrivoNia
{
    /// <summary>
    /// 网架网壳总体信息: edits TGsGlobal.States.m_cGeneralInform.spaceTrussLoad and saves it.
    /// </summary>
    public class FormSpaceTrussInf : FormTrussInf
    {
        public FormSpaceTrussInf()
            : base("网架网壳总体信息")
        {
        }

        protected override void AddRows(TGeneralInform inform)
        {
            CSpaceTrussLoad load = inform.spaceTrussLoad;
            AddRow("上弦恒载(kN/m2)", load.UpperDeadLoad, v => load.UpperDeadLoad = v);
            AddRow("下弦恒载(kN/m2)", load.BottomDeadLoad, v => load.BottomDeadLoad = v);
            AddRow("上弦活载(kN/m2)", load.UpperLiveLoad, v => load.UpperLiveLoad = v);
            AddRow("下弦活载(kN/m2)", load.BottomLiveLoad, v => load.BottomLiveLoad = v);
            AddRow("升温(℃)", load.TempRise, v => load.TempRise = v);
            AddRow("降温(℃)", load.TempDecline, v => load.TempDecline = v);
            AddRow("节点重量比(%)", load.JointWeiRatio, v => load.JointWeiRatio = v);
            AddRow("风载体型系数", load.WindCoeff, v => load.WindCoeff = v);
            AddRow("建筑物高度(m)", load.Heigh, v => load.Heigh = v);
        }
    }
}

/*
 * A plane truss settings form. FormTrussInf calls AddRows with the general information object, and
 * each row reads one field of its plane truss load block and writes the edited value back through
 * its lambda, in the units shown in the label.
 */
namespace PrivoNia
{
    /// <summary>
    /// 平面桁架总体信息: edits TGsGlobal.States.m_cGeneralInform.planeTrussLoad and saves it.
    /// </summary>
    public class FormPlaneTrussInf : FormTrussInf
    {
        public FormPlaneTrussInf()
            : base("平面桁架总体信息")
        {
        }

        protected override void AddRows(TGeneralInform inform)
        {
            CPlaneTrussLoad load = inform.planeTrussLoad;
            AddRow("屋面恒载(kN/m2)", load.RoofDeadLoad, v => load.RoofDeadLoad = v);
            AddRow("墙面恒载(kN/m2)", load.WallDeadLoad, v => load.WallDeadLoad = v);
            AddRow("屋面活载(kN/m2)", load.LiveLoad, v => load.LiveLoad = v);
            AddRow("檩条活载(kN/m2)", load.PurlinLiveLoad, v => load.PurlinLiveLoad = v);
            AddRow("雪荷载(kN/m2)", load.SnowLoad, v => load.SnowLoad = v);
            AddRow("积灰荷载(kN/m2)", load.DustLoad, v => load.DustLoad = v);
            AddRow("建筑物高度(m)", load.Heigh, v => load.Heigh = v);
            AddRow("钢材密度系数", load.GSs, v => load.GSs = v);
        }
    }
}

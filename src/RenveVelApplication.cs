/*
 * Registers the plugin with Revit at startup. It records the Revit main window handle, passes the
 * plugin's own folder to TGsGlobal.Initialize, and then builds one ribbon tab whose panels and
 * push buttons come from the static m_sPanels table. Each button is bound to a command class found
 * by name in this same assembly, so the table entries and the class names must agree. The stored
 * window handle is read later through GetRevitMainHandle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /// <summary>
    /// 插件入口: 初始化全局状态, 建立功能区
    /// </summary>
    public class RenveVelApplication : IExternalApplication
    {
        /// <summary>
        /// 功能区页名
        /// </summary>
        public const string m_sTabName = "PrivoNia";

        /// <summary>
        /// 面板(名称同Resources中的功能区图标)及其命令: "类名|按钮文字"
        /// </summary>
        private static readonly string[][] m_sPanels =
        {
            new[] { "Axis", "轴网",
                "TEleZJ|正交轴网", "TEleYH|圆弧轴网", "TEleGridFromTxt|文件轴网", "TEleAxisNo|单根轴线", "TEleLine|定位线" },
            new[] { "Structure", "结构",
                "TEleWall|任意建墙", "TEleBeam|任意建梁", "TEleColumn|任意建柱", "TEleSlab|任意建板",
                "TEleAxisWall|轴线建墙", "TEleAxisBeam|轴线建梁", "TEleRectColumn|轴点建柱", "TEleWallHole|墙上开洞", "TEleLBeam|连梁开洞",
                "TEleAutoSlab|布现浇板", "TEleCornerSlab|角点布板", "TEleMakeStair|输入楼梯",
                "TEleModCol|改柱截面", "TEleModWall|改墙截面", "TEleModSlab|改板截面", "TEleModBeam|改梁截面", "TEleModH|修改标高",
                "TElePS|墙柱平收", "TElePXDQ|偏心对齐", "TEleChangeWallDir|改墙方向", "TEleBeamModWallLen|交叉梁修改墙长",
                "TEleCutArchWall|裁剪建筑墙", "TEleDelGraph|删除构件", "TEleLayerCopy|层间拷贝", "TEleProperty|计算属性",
                "TEleBeamLoad|梁荷载", "TEleColLoad|柱荷载", "TEleWallLoad|墙荷载", "TEleBrickLoad|砖墙荷载", "TEleSlabLoad|板荷载",
                "TEleSlabDeadLive|楼板恒活", "TEleInputLoadType|导荷方式", "TEleDelLoad|删除荷载",
                "TEleFrameGenInfo|刚架总体信息", "TEleGJTemplate|刚架模板", "TElePlaneTrussTemp|桁架模板",
                "TElePlaneTrussGenInfo|平面桁架信息", "TEleSpaceTrussGenInfo|空间桁架信息", "TEleSetGJ|布置门式刚架",
                "TEleSetPMHJ|布置平面桁架", "TEleSetColSupport|布置柱间支撑", "TEleSetWallPurlin|布置墙檩",
                "TEleSetWindowDoor|布置门窗", "TEleSetRoofSupport|布置屋面支撑" },
            new[] { "Precast", "装配式",
                "TElePartCol|分拆柱", "TElePartBeam|分拆梁", "TElePartWall|分拆墙", "TElePartSlab|分拆板",
                "TEleModColYZ|预制柱编号", "TEleModWallYZ|预制墙编号", "TEleModBeamDL|叠合梁编号", "TEleModSlabDB|叠合板编号",
                "TEleInputPreLib|从部品库导入", "TEleDelPrecast|删除预制构件", "TEleLayoutChart|生成布置图",
                "TEleDeModelComp|脱模计算", "TEleLiftComp|吊装计算", "TEleZPRatio|装配率计算书", "TEleYZRatio|预制率计算书",
                "TEleSteelCol|排布柱筋", "TEleSteelBeam|排布梁筋", "TEleSteelSlab|排布板筋", "TEleSteelStair|排布梯筋",
                "TEleSteelBayWindow|排布凸窗筋", "TEleCrashSteel|钢筋碰撞", "TEleSteelSize|钢筋加工尺寸表" },
            new[] { "GenInform", "信息与数据",
                "TEleGenInform|总体信息", "TEleLayerInform|各层信息", "TEleHabitSetting|钢筋选项设置", "TEleUserSet|用户设置",
                "Command_WriteToRevit|读入GS模型", "TEleFromDWG|提取DWG数据", "TEleFromETABS|提取ETABS数据",
                "TEleFromPKPM|读入PKPM模型", "TEleFromYJK|读入YJK模型", "TEleInsertDWG|插入DWG",
                "Command_ReadFromRevitForTunnel|管廊导出", "TEleGssapOut|整体制作", "TEleCalc|整体计算",
                "TEleYjkOut|YJK模型制作", "TEleShenTuOut|审图资料制作", "TElePfSteel|平法配筋", "TEleWebGLOut|WebGL输出",
                "THBCommand|THB" },
            new[] { "Workdraw", "施工图",
                "TEleFormWorkDraw|生成Revit施工图", "TElePFWarn|平法警告", "TEleCheck|校核审查" },
        };

        /// <summary>
        /// 启动: 设置全局状态和目录, 把程序中的每个命令放到功能区
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            // The executing assembly is both where command types are looked up and the file path
            // that every button points to.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Stored here so that GetRevitMainHandle can return it; until OnStartup runs, the
            // getter returns IntPtr.Zero.
            m_hMainWnd = application.MainWindowHandle;
            // Global state is initialised with the folder that holds the plugin DLL, which is the
            // directory part of assembly.Location.
            TGsGlobal.Initialize(Path.GetDirectoryName(assembly.Location));

            // The tab must exist before CreateRibbonPanel can place panels on it under the same
            // m_sTabName.
            application.CreateRibbonTab(m_sTabName);
            foreach (string[] sPanel in m_sPanels)
            {
                // Element 0 of each row is the panel's internal name and element 1 its displayed
                // title; the command entries start at index 2.
                RibbonPanel panel = application.CreateRibbonPanel(m_sTabName, sPanel[0]);
                panel.Title = sPanel[1];
                for (int i = 2; i < sPanel.Length; i++)
                {
                    // Each command entry is "ClassName|Text"; for "TEleZJ|正交轴网" this gives
                    // sItem[0] = "TEleZJ" and sItem[1] = "正交轴网".
                    string[] sItem = sPanel[i].Split('|');
                    // Class names are resolved inside the PrivoNia namespace, so "TEleZJ" is
                    // looked up as PrivoNia.TEleZJ.
                    Type type = assembly.GetType("PrivoNia." + sItem[0]);
                    // An entry whose class is not in this assembly gets no button and raises no
                    // error, so the panel just shows fewer items.
                    if (type == null)
                        continue;
                    // The class name doubles as the button's internal name, and Revit runs
                    // type.FullName from the DLL at assembly.Location when the button is pressed.
                    panel.AddItem(new PushButtonData(sItem[0], sItem[1], assembly.Location, type.FullName));
                }
            }
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Nothing is released on shutdown; the stored handle and the global state are left as
            // they are.
            return Result.Succeeded;
        }

        /// <summary>
        /// Holds IntPtr.Zero until OnStartup assigns Revit's main window handle.
        /// </summary>
        private static IntPtr m_hMainWnd = IntPtr.Zero;

        /// <summary>
        /// Revit主窗口句柄
        /// </summary>
        public static IntPtr GetRevitMainHandle()
        {
            return m_hMainWnd;
        }
    }
}

/*
 * Builds an arc grid mesh from one picked point. Do creates the TYHMesh when it is missing and
 * lets it gather its parameters. It then asks for a single point, converts that point with
 * GraphGroup.DeviceToUser and passes it to FormAllAxis. Any exception raised while forming the
 * mesh becomes the message and a Failed result.
 */
using System;
using System.Linq;                  // You need to add a reference to System.Core.dll for this using statement
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    /*自定义轴网生成*/
    [Transaction(TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    /*
     *平面图中生成弧线轴网命令的具体实现 
     */
    class TEleYH : TElement
    {
        /// <summary>
        /// Created only when null, so later calls to Do on the same instance reuse this mesh
        /// object.
        /// </summary>
        public TYHMesh m_pAxisMesh;

        public TEleYH() : base()
        {
            //命令参数初始化
            m_sCommandName = "圆弧轴网";
            // Read back at index 0 in Do as the point-pick prompt.
            m_sPrompts.Add("点选圆弧轴网定位点[按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");
        }
        ~TEleYH()
        {
            m_pAxisMesh = null;
        }
        //对于无交互条件下的图形，只有点一次鼠标一次性完成
        public override Result Do(ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            if (m_pAxisMesh == null)
                m_pAxisMesh = new TYHMesh();

            // A false result ends the command as Succeeded before any pick, so backing out of
            // parameter entry is not reported as an error.
            if (!m_pAxisMesh.GetMeshPara())
                return Result.Succeeded;

            //图形绘制
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;

            XYZ pPtPoint = null;
            try
            {
                pPtPoint = pSel.PickPoint(m_sPrompts.ElementAt(0));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {

                // Esc during PickPoint throws OperationCanceledException, and returning Succeeded
                // treats that as a normal exit.
                return Result.Succeeded;
            }

            float devX = 0, devY = 0;
            // The picked X and Y are written into devX and devY through the ref arguments; the
            // point's Z is not used.
            TGsGlobal.States.GraphGroup.DeviceToUser(ref devX, ref devY, pPtPoint.X, pPtPoint.Y);

            try
            {
                m_pAxisMesh.FormAllAxis(devX, devY);
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }
}

/*
 * Changes the direction of straight, non-brick walls that the user picks with a single point in a
 * Revit view. The command-data BeforeSelect looks up the local-coordinate family symbols for
 * walls, columns, beams and slabs and caches them in static fields. The level-based BeforeSelect
 * then uses those cached symbols to draw local-coordinate markers, so it depends on the first
 * lookup having run. SingleProcess hit-tests the picked point and flips the wall it finds.
 * AfterSelect sets the cache back to null, so the next run of the command looks the symbols up
 * again.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PrivoNiaTools;
using Autodesk.Revit.DB;

using PrivoNia;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class TEleChangeWallDir : TSelectPointElement
    {
        /// <summary>
        /// Static, so all instances share one cache; null means the symbol has not been looked up
        /// yet in the current run.
        /// </summary>
        public static FamilySymbol m_WallfamilySymbol=null;
        public static FamilySymbol m_ColfamilySymbol=null;
        public static FamilySymbol m_BeamfamilySymbol=null;
        public static FamilySymbol m_SlabfamilySymbol=null;

        // 构造函数 ---------------------------------------------------------
        public TEleChangeWallDir()
        {
            this.m_sCommandName = "改墙方向";
            this.m_sPrompts.Add("点选要改方向的直墙[按ESC键退出]");
            this.m_sPrompts.Add("窗选要改方向的直墙[按ESC键退出]");
            this.m_sPrompts.Add("交选要改方向的直墙[按ESC键退出]");
            this.m_bReadAxis = false;
            this.m_bReadWall = true;
            this.m_bReadCol = true;
            this.m_bReadBeam = true;
            this.m_bReadSlab = true;
        }

        // 析构函数  --------------------------------------------------------
        ~TEleChangeWallDir()
        {
        }

        // 命令开始之前等操作  ----------------------------------------------
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // If any lookup throws, the exception text goes into message and Failed is returned
            // before the transaction step below. Symbols fetched before the failure stay cached.
            try
            {
                // Each symbol is fetched only while its field is null, so repeated calls within
                // one run reuse the cached value.
                if (m_WallfamilySymbol == null)
                    m_WallfamilySymbol = TGsGlobal.States.GraphGroup.GetLocalCoordFamilySymbol((BuiltInCategory)TGBuiltInCategory.OST_GScWall);
                if (m_ColfamilySymbol == null)
                    m_ColfamilySymbol = TGsGlobal.States.GraphGroup.GetLocalCoordFamilySymbol((BuiltInCategory)TGBuiltInCategory.OST_GScCol);
                if (m_BeamfamilySymbol == null)
                    m_BeamfamilySymbol = TGsGlobal.States.GraphGroup.GetLocalCoordFamilySymbol((BuiltInCategory)TGBuiltInCategory.OST_GScBeam);
                if (m_SlabfamilySymbol == null)
                    m_SlabfamilySymbol = TGsGlobal.States.GraphGroup.GetLocalCoordFamilySymbol((BuiltInCategory)TGBuiltInCategory.OST_GScSlab);

            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

            // Commits the marker work done so far under its own name, then starts a new
            // transaction named after the command, so the direction changes that follow fall into
            // a separate transaction.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                TGsGlobal.States.m_ptransAction.SetName("添加标记");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(this.m_sCommandName);
            }
            return Result.Succeeded;
        }

        // 命令完成之后操作 -------------------------------------------------
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Resetting the cache here makes the next BeforeSelect look every symbol up again
            // instead of reusing ones from a previous run.
            m_WallfamilySymbol = null;
            m_ColfamilySymbol = null;
            m_BeamfamilySymbol = null;
            m_SlabfamilySymbol = null;
            return Result.Succeeded;
        }

        // 命令开始之前等操作 (三维) -------------------------------------------------
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // Draws the markers on the upper level only; downlevel is not used. This relies on the
            // symbols cached by the command-data BeforeSelect.
            TGsGlobal.States.GraphGroup.DrawWallLocalCoord(m_WallfamilySymbol, uplevel);
            TGsGlobal.States.GraphGroup.DrawColLocalCoord(m_ColfamilySymbol, uplevel);
            TGsGlobal.States.GraphGroup.DrawBeamLocalCoord(m_BeamfamilySymbol, uplevel);
            TGsGlobal.States.GraphGroup.DrawSlabLocalCoord(m_SlabfamilySymbol, uplevel);

            return Result.Succeeded;
        }

        // 选择单个图元的处理 -------------------------------------------------
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Result ret = Result.Succeeded;
            // Returns the node of the wall under the point on the upper level, or null when
            // nothing is hit.
            TLinkedListNode<TGraph> pNode = TGsGlobal.States.GraphGroup.OnWall(x, y , uplevel);
            // Arc walls and walls whose type name contains "砖墙" are skipped. The cast to TLineWall
            // on the next line depends on IsArc having ruled out curved walls. A miss or a skipped
            // wall still returns Succeeded.
            if (pNode != null && !((TWall)pNode.Value).IsArc() && !((Wall)pNode.Value.m_ele).WallType.Name.Contains("砖墙"))
            {
                ((TLineWall)pNode.Value).ChangeWallDir();
            }
            return ret;
        }

        // 选择矩形框后对里面所有图元的处理 ------------------------------------
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross )
        {
            return Result.Succeeded;
        }
    }
}

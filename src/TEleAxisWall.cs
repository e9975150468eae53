/*
 * Builds walls along axis lines in Revit as an interactive command on TSelectPointElement.
 * BeforeSelect(commandData) creates the wall section table and parameter forms and
 * AfterSelect(commandData) disposes them, so the picking methods, which read the table's current
 * wall type, work only in between. A point pick finds the axis under it and collects column, wall
 * and beam crossings along that whole axis into GraphGroup.m_pCrossHead. It then passes the picked
 * position to LeftCrossBetween, splits with DisassembleForMajor and forms straight or arc walls. A
 * window or crossing pick hands the rectangle to GraphGroup.CreateWall, and the static offset and
 * four end heights go unchanged to every wall-forming call.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

using CyriLin;

using GsNetObjects;

namespace PrivoNia
{
    /// <summary>
    /// Manual transaction mode leaves transaction handling to the command rather than to Revit.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]

    class TEleAxisWall : TSelectPointElement
    {
        /// <summary>
        /// Refreshed from the table at each pick, so it holds the type of the last pick that passed
        /// the checks.
        /// </summary>
        Autodesk.Revit.DB.WallType m_wallType = null;
        /// <summary>
        /// Static, so the values are shared by all instances and kept between runs. Each call to
        /// FormLineWalls, FormArcWalls and CreateWall receives them in the same order: offset,
        /// bottom left/down, bottom right/up, top left/down, top right/up.
        /// </summary>
        public static float m_fOffset = 0;
        public static float m_fBottomLeftDownHeigh = 0;
        public static float m_fBottomRighUpHeigh = 0;
        public static float m_fTopLeftDownHeigh = 0;
        public static float m_fTopRighUpHeigh = 0;

        FormParamWall m_formParam = null;
        FormParamTable m_formParamTable = null;

        /// <summary>
        /// Turns on the read flags for axes, walls, columns and beams and turns off the one for
        /// slabs, and registers two delete warnings.
        /// </summary>
        public TEleAxisWall()
        {
            m_sCommandName = "轴线建墙";
            m_sPrompts.Add("点选轴线[按ESC键退出]");
            m_sPrompts.Add("窗选轴线[按ESC键退出]");
            m_sPrompts.Add("交选轴线[按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");
            m_sDelWarnings.Add("墙重叠");

            m_bReadAxis = true;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = false;
        }
        /// <summary>
        /// A finalizer does not run on the UI thread, so the forms are closed through
        /// CloseOnUiThread.
        /// </summary>
        ~TEleAxisWall()
        {
            if (null != m_formParamTable)
            {
                TGsGlobal.CloseOnUiThread(m_formParamTable);
                m_formParamTable = null;
            }
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        /// <summary>
        /// Builds each form once and reuses it, showing it again if hidden; the table form is made
        /// first because the parameter form receives it. Shared parameters are added for design and
        /// for concrete, steel and brick materials, and the size symbol for wall tags is fetched.
        /// Unlike the slab command, no load parameters are added.
        /// </summary>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (null == m_formParamTable)
            {
                string sFileName = "";
                string sTitle = TGsGlobal.Application.FamilyLibDir;
                m_formParamTable = new FormParamTable(EParameterTableType.Wall, "墙截面尺寸表", sFileName, sTitle, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParamTable.Visible)
            {
                m_formParamTable.Visible = true;
            }
            if (null == m_formParam)
            {
                m_formParam = new FormParamWall(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }

            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);//将修改过的文件所在窗体设置焦点

            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            TGsGlobal.States.GraphGroup.AddMatShareParams((int)EMaterialType.Concrete);
            TGsGlobal.States.GraphGroup.AddMatShareParams((int)EMaterialType.Steel);
            TGsGlobal.States.GraphGroup.AddMatShareParams((int)EMaterialType.Brick);
            TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_WallTags);

            return Result.Succeeded;
        }

        /// <summary>
        /// Hides, disposes and nulls both forms so the next BeforeSelect(commandData) builds fresh
        /// ones. It then deletes wall tags of the cast-in-situ break-wall style.
        /// </summary>
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParamTable.Visible)
            {
                m_formParamTable.Visible = false;
            }
            if (m_formParam.Visible)
            {
                m_formParam.Visible = false;
            }
            m_formParamTable.Dispose();
            m_formParamTable = null;
            m_formParam.Dispose();
            m_formParam = null;

            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_WallTags, (int)((int)EWallStyle.GS_WallStyle_BreakWall_CastInSituWall));
            return Result.Succeeded;
        }

        /// <summary>
        /// Only ChangeTagType is applied here; no tag styles are hidden.
        /// </summary>
        protected override Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(true, true,
                false, false, true, true,
                false, false, null);
            return Result.Succeeded;
        }

        /// <summary>
        /// Checks run in order, and each failure shows a message and returns Succeeded: no graph
        /// head, downlevel equal to uplevel, an empty table, then no selected type.
        /// </summary>
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            //点选轴线布置墙，墙的长度由轴线决定，位置则按照轴线放置墙

            if (null == TGsGlobal.States.GraphGroup.m_pGraphHead)
            {
                MessageBox.Show("先布置轴线才能点选轴线布置墙");
                return Result.Succeeded;
            }

            if (downlevel.Id == uplevel.Id)
            {
                MessageBox.Show(uplevel.Name + "不能布置墙!");
                return Result.Succeeded;
            }

            Result rrt = Result.Succeeded;

            if (0 == m_formParamTable.GetRecordCount())
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_wallType = m_formParamTable.GetCurWallType();
            if (null == m_wallType)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;
            }

            TLinkedListNode<TGraph> pNode = null;

            //墙沿轴线布置，墙的位置按照轴线确定
            pNode = TGsGlobal.States.GraphGroup.OnAxis(x, y, uplevel);
            if (null != pNode)//点在轴线上
            {
                // The absolute Width of the wall type is converted to user units, and 0.001 is
                // added as a correction. For example, a converted width of 0.2 gives halfWallWidth
                // 0.101 and wallWidth 0.201.
                float tempWidth = 0;//注意类型相符
                TGsGlobal.States.GraphGroup.DeviceToUser(ref tempWidth, Math.Abs(m_wallType.Width));//无量纲实际化
                float halfWallWidth = tempWidth * 0.5f + 0.001f;//墙宽度的一半
                float wallWidth = tempWidth + 0.001f;//墙宽度(含偏移量修正)
                // These are exact type checks. A node whose value is neither TLineSeg nor TArcSeg,
                // including a subclass of either, matches no branch, and the method returns
                // Succeeded without forming walls.
                if (pNode.Value.GetType() == typeof(TLineSeg))//墙在直线轴线上
                {
                    // A fresh, empty list replaces m_pCrossHead before the crossing search, so no
                    // crossings from an earlier pick remain in it. Together with the reset to null
                    // at the end of the branch, the list lives only for this pick.
                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                    TLineSeg pLine = (TLineSeg)pNode.Value;
                    float fX1 = pLine.m_End1.x;
                    float fY1 = pLine.m_End1.y;
                    float fX2 = pLine.m_End2.x;
                    float fY2 = pLine.m_End2.y;
                    // The crossing search covers the whole axis from m_End1 to m_End2 using half
                    // the wall width. The picked point is used only afterwards, in
                    // LeftCrossBetween.
                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(
                        fX1,
                        fY1,
                        fX2,
                        fY2,
                        uplevel,
                        halfWallWidth,//墙宽度的一半
                        true,
                        true
                        );//在uplevel上将轴线上的柱墙梁交点取出，构造成剖分点链表
                    TGsGlobal.States.GraphGroup.LeftCrossBetween(x, y, (sbyte)EShrinkMode.BothSide);
                    TGsGlobal.States.GraphGroup.DisassembleForMajor(
                        false,
                        wallWidth,//墙宽度为偏移量修正后，墙宽度的实际尺寸
                        true,
                        true
                        );
                    // FormLineWalls takes no geometry arguments, so the wall segments come from
                    // the GraphGroup state set up by the three calls above.
                    TGsGlobal.States.GraphGroup.FormLineWalls(
                        m_wallType,
                        downlevel,
                        uplevel,
                        m_fOffset,
                        m_fBottomLeftDownHeigh,
                        m_fBottomRighUpHeigh,
                        m_fTopLeftDownHeigh,
                        m_fTopRighUpHeigh
                        );
                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;//m_pCrossHead为搜索剖分接点时用到的临时变量，用后需释放
                }
                else if (pNode.Value.GetType() == typeof(TArcSeg))//墙所在圆弧由圆弧轴线决定
                {
                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                    TArcSeg pArc = (TArcSeg)pNode.Value;
                    float fCenterX = pArc.m_fCenterX;
                    float fCenterY = pArc.m_fCenterY;
                    float fRadius = pArc.m_fRadius;
                    float fAngle1 = pArc.m_fAngle1;
                    float fAngle2 = pArc.m_fAngle2;
                    // As in the straight case, crossings are collected over the whole arc from
                    // fAngle1 to fAngle2 before the picked position is considered.
                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(
                        fCenterX,
                        fCenterY,
                        fRadius,
                        fAngle1,
                        fAngle2,
                        uplevel,
                        halfWallWidth,//墙宽度的一半
                        true,
                        true
                        );//在uplevel上将轴线上的柱墙梁交点取出，构造成剖分点链表
                    // Example: with a start angle of 300 and a pick at 30, 30 - 300 = -270, which
                    // becomes 90 after adding 360. LeftCrossBetween thus gets the angle measured
                    // from the arc start.
                    float fAngle = TGsGlobal.GetAngle(fCenterX, fCenterY, x, y);
                    fAngle -= fAngle1;//转化成从轴线起点开始的角度
                    if (fAngle < 0)
                    {
                        fAngle += 360;
                    }
                    TGsGlobal.States.GraphGroup.LeftCrossBetween(fAngle, (sbyte)EShrinkMode.BothSide);
                    // Here the width argument is a fixed 0.21 rather than wallWidth, so the split
                    // for arc axes does not follow the wall type's width.
                    TGsGlobal.States.GraphGroup.DisassembleForMajor(
                        false,
                        0.21f,
                        true,
                        true
                        );
                    // Example: a radius of 200 goes to FormLineWalls, while a radius of 100 goes
                    // to FormArcWalls, which also receives the centre and radius.
                    if (fRadius >= 150)//R大于等于150时做成直线，否则做成真正的圆弧
                    {
                        TGsGlobal.States.GraphGroup.FormLineWalls(
                            m_wallType,
                            downlevel,
                            uplevel,
                            m_fOffset,
                            m_fBottomLeftDownHeigh,
                            m_fBottomRighUpHeigh,
                            m_fTopLeftDownHeigh,
                            m_fTopRighUpHeigh
                            );
                    }
                    else
                    {
                        TGsGlobal.States.GraphGroup.FormArcWalls(
                            fCenterX,
                            fCenterY,
                            fRadius,
                            m_wallType,
                            downlevel,
                            uplevel,
                            m_fOffset,
                            m_fBottomLeftDownHeigh,
                            m_fBottomRighUpHeigh,
                            m_fTopLeftDownHeigh,
                            m_fTopRighUpHeigh
                            );
                    }
                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;//m_pCrossHead为搜索剖分接点时用到的临时变量，用后需释放
                }
            }
            else
            {//未点在轴线上暂不做处理
                return Result.Succeeded;
            }

            return rrt;
        }

        /// <summary>
        /// The first message differs only by bRectCross, and the remaining checks match
        /// SingleProcess. No axis is looked up here: the rectangle, the crossing flag, the current
        /// wall type, both levels and the static offset and heights all go to CreateWall.
        /// </summary>
        protected override Result RectProcess(float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {//窗选布墙
            if (null == TGsGlobal.States.GraphGroup.m_pGraphHead)
            {
                if (bRectCross)
                {
                    MessageBox.Show("先布置轴线才能交选轴线布置墙");
                }
                else
                {
                    MessageBox.Show("先布置轴线才能窗选轴线布置墙");
                }
                return Result.Succeeded;
            }

            if (downlevel.Id == uplevel.Id)
            {
                MessageBox.Show(uplevel.Name + "不能布置墙!");
                return Result.Succeeded;
            }

            Result rrt = Result.Succeeded;

            if (0 == m_formParamTable.GetRecordCount())
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_wallType = m_formParamTable.GetCurWallType();
            if (null == m_wallType)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;
            }

            TGsGlobal.States.GraphGroup.CreateWall(x1, y1, x2, y2, bRectCross, m_wallType, downlevel, uplevel,
                m_fOffset,
                m_fBottomLeftDownHeigh,
                m_fBottomRighUpHeigh,
                m_fTopLeftDownHeigh,
                m_fTopRighUpHeigh
                );

            return rrt;
        }

        /// <summary>
        /// Picks are filtered with TWallAndBrickSelectionFilter.
        /// </summary>
        public override void SetSelFilter()
        {
            m_selFilter = new TWallAndBrickSelectionFilter();
        }
    }
}

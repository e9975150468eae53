/*
 * Runs the coupling-beam opening command on concrete walls, picked by point, rectangle or 3D
 * selection. Static parameters give the opening's position type, distance to end, length and
 * height. BeforeSelect shows the parameter form. In a plan view it also rebuilds the graph list
 * for the view's level and adds beam size tags, committing them as their own transaction.
 * AfterSelect disposes the form and removes framing tags.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using PrivoNiaTools;

namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UserChoice)]
    class TEleLBeam : TSelectPointElement
    {
        /// <summary>
        /// These values are static, so they persist between runs and are shared by the single,
        /// rectangle and 3D paths. The meaning of m_chHolePosType's value 2 is settled by the
        /// methods that receive it.
        /// </summary>
        public static float m_fDistToEnd = 0;
        public static float m_fL = 1;
        public static float m_fH = 2;
        public static sbyte m_chHolePosType = 2;
        FormParamBeamHole m_formParam;

        public TEleLBeam()
        {
            m_sCommandName = "连梁开洞";
            m_sPrompts.Add("单选要连梁开洞的混凝土墙[按ESC键退出]");
            m_sPrompts.Add("窗选要连梁开洞的混凝土墙[按ESC键退出]");
            m_sPrompts.Add("交选要连梁开洞的混凝土墙[按ESC键退出]");

            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = false;
            m_bReadBeam = true;
            m_bReadSlab = false;

            // This command starts in single-pick mode rather than the base class's selection
            // method.
            m_selectMethod = TSelectMethod.Single;
        }
		~TEleLBeam()
		{
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}

		protected override Result BeforeSelect(ExternalCommandData commandData, ref String message)
        {
            if (m_formParam == null)
			{
				m_formParam = new FormParamBeamHole(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false) m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // Tagging happens only in a plan view whose GenLevel is set, since the graph list is
            // rebuilt for that one level.
            if (IsPlanView())
            {
                Level currentLevel = null;
                currentLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;

                if (currentLevel != null)
                {
                    DeleteGraphListNode();
                    FormGraphListNode(commandData, currentLevel);                    
                    // When tags were added and a transaction is open, that transaction is
                    // committed under its own name and a new one is started with the command name.
                    // This keeps the tag change as a separate step from the openings that follow.
                    if (TGsGlobal.States.GraphGroup.FormBeamSizeTag(currentLevel) == true)
                    {
                        if (TGsGlobal.States.m_ptransAction != null)
                        {
                            TGsGlobal.States.m_ptransAction.SetName("增加梁截面名称标记");
                            TGsGlobal.States.m_ptransAction.Commit();
                            TGsGlobal.States.Start(m_sCommandName, false);
                        }
                    }
                }
            }
            
            return Result.Succeeded;
        }
		protected override Result AfterSelect(ExternalCommandData commandData, ref String message)
		{
			if (m_formParam.Visible == true) m_formParam.Visible = false;
			m_formParam.Dispose();
			m_formParam = null;


            // Framing tags are removed through DeleteTag before returning. The value 43 is passed
            // as DeleteTag expects it.
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralFramingTags, 43);

			return Result.Succeeded;
		}

		protected override Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeSizeTagType(true, false, false, false, null);

			return Result.Succeeded;
        }

		/// <summary>
		/// Walls whose type name contains the brick-wall text are skipped. When OneToTwo1 succeeds,
		/// the original wall is deleted from the document and its node is removed from m_pWallHead.
		/// This order keeps the wall list from holding a deleted element. If OneToTwo1 fails, the
		/// wall is left untouched.
		/// </summary>
		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
			Result result = Result.Succeeded;
            TLinkedListNode<TGraph> wallNode = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null);
            if(wallNode != null )
            {
                if(((Wall)wallNode.Value.m_ele).WallType.Name.Contains("砖墙") != true)
                {
                    if( wallNode.Value.OneToTwo1(m_chHolePosType, m_fDistToEnd, m_fL, m_fH))
                    {
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(wallNode.Value.m_ele.Id);
                        TGsGlobal.States.GraphGroup.m_pWallHead.Remove(wallNode);
                    }
                }
            }
            return result;
        }

		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
            TGsGlobal.States.GraphGroup.RectPMLBeam(x1, y1, x2, y2, uplevel, bRectCross, m_chHolePosType, m_fDistToEnd, m_fL, m_fH);
            return Result.Succeeded;
		}

		public override void SetSelFilter()
		{
			m_selFilter = new TWallSelectionFilter();
		}

		protected override Result ProcessFor3D(IList<Element> eList)
		{
            TGsGlobal.States.GraphGroup.AddLBeamForElement(eList, m_chHolePosType, m_fDistToEnd, m_fL, m_fH);
            return Result.Succeeded;
		}
}
}

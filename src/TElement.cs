/*
 * Serves as the base class for Revit external commands in this add-in. Execute publishes the
 * command context on the shared TGsGlobal state and checks the active view against the m_bWin*
 * flags, offering a plan view if needed. It then stores a new Transaction on that state and runs
 * BeforeSelect, Do and AfterSelect. The transaction is committed only when the result is
 * Succeeded, and the graph lists in GraphGroup are cleared afterwards. Subclasses set
 * m_sCommandName and the view and read flags, override Do and the hooks, and call
 * FormGraphListNode to load walls, columns, beams, slabs and axes from the model.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace PrivoNia
{
	/// <summary>
	/// TElement 的摘要说明。
	/// </summary>
	public class TElement : IExternalCommand

	{
        /// <summary>
        /// There is a MultiLayer Control form to manipulate multi-layer state of SDR/SPR/IR system
        /// </summary>
        public static bool m_bMultiLayer = false;
        /// <summary>
        /// One static form is shared by every command instance and created once, when the class is
        /// first used; ShowMultiLayerControlForm shows and hides this same instance.
        /// </summary>
        private static FormMultiLayerControl m_formMultiLayerControl = new FormMultiLayerControl();


        /// <summary>
        /// 是否需要默认视图环境
        /// </summary>
        public bool m_bNeedDefaultView = true;
		/// <summary>
		/// 平面视图有效
		/// </summary>
		public bool m_bWinPM = true;
		/// <summary>
		/// 立面视图有效
		/// </summary>
		public bool m_bWinLM;
		/// <summary>
		/// 3D视图有效
		/// </summary>
		public bool m_bWin3D;
		/// <summary>
		/// 在所有视图中有效
		/// </summary>
		public bool m_bAllWindow;
		/// <summary>
		/// 命令名
		/// </summary>
		public string m_sCommandName;
		/// <summary>
		/// 在多网格环境下是否可用
		/// </summary>
		protected bool m_bIsMultiLayerable = true;
		/// <summary>
		/// 用于删除不需要显示的警告
		/// </summary>
		protected List<string> m_sDelWarnings = new List<string>();
		/// <summary>
		/// 是否需要轴符图元
		/// </summary>
		public bool m_bReadAxis = true;
		/// <summary>
		/// 是否需要墙图元
		/// </summary>
		public bool m_bReadWall = true;
		/// <summary>
		/// 是否需要柱图元 
		/// </summary>
		public bool m_bReadCol = true;
		/// <summary>
		/// 是否需要梁图元 
		/// </summary>
		public bool m_bReadBeam = true;
		/// <summary>
		/// 是否需要板图元
		/// </summary>
		public bool m_bReadSlab = true;

		/// <summary>
		/// 提示框
		/// </summary>
		protected List<string> m_sPrompts = new List<string>();

		/// <summary>
		/// TElement 构造函数
		/// </summary>
		public TElement()
		{
        }
		/// <summary>
		/// TElement 析构函数
		/// </summary>
		~TElement()
		{

		}

        /// <summary>
        /// 屏幕显示UI
        /// </summary>
        public static void ShowMultiLayerControlForm(bool bShow, int x, int y)
        {
            if (bShow)
            {
                // The form is moved first and then shown modeless, owned by the MDI client window
                // handle. Hiding only clears Visible, so the form is not disposed and can be shown
                // again.
                m_formMultiLayerControl.MoveWindow(x, y);
                m_formMultiLayerControl.Show((IWin32Window)TGsGlobal.Application.MdiClientWindowHandle);
            }
            else
                m_formMultiLayerControl.Visible = false;
        }

        /// <summary>
        /// 判断当前视图是不是平面视图
        /// </summary>
		public static bool IsPlanView()
		{
            // This only works while Execute has set m_activeUIDocument, because Execute sets it
            // back to null when it finishes. FloorPlan and EngineeringPlan both count as plan
            // views.
            var doc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            if(doc.ActiveView.ViewType == ViewType.FloorPlan ||
                doc.ActiveView.ViewType == ViewType.EngineeringPlan)

				return true;
			else
				return false;
		}
        /// <summary>
        /// 判断当前视图是不是立面视图
        /// </summary>
		public static bool IsSectionView()
		{
			if(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.ViewType == ViewType.Section)
				return true;
			else
				return false;
		}
		/// <summary>
		/// 是否在非法视图模式下运行命令
		/// </summary>
		/// <param name="document">Revit根据Documents环境</param>
		/// <param name="bWarn">弹出非法模式提示</param>
		/// <returns></returns>
		public virtual bool IsLegalViewForCommand(Document document, bool bWarn = false)
		{
			var result = false;
			// Any view type other than plan, engineering plan, 3D or section is rejected, even
			// when m_bAllWindow is set. In that case the warning follows the first set flag in the
			// order plan, 3D, section. If no flag is set, no warning is shown at all.
			if (document.ActiveView.ViewType != ViewType.FloorPlan &&
				document.ActiveView.ViewType != ViewType.EngineeringPlan &&
				document.ActiveView.ViewType != ViewType.ThreeD &&
				document.ActiveView.ViewType != ViewType.Section)
			{
				if (m_bAllWindow)
				{
					if (bWarn)
						System.Windows.Forms.MessageBox.Show("请先切换到平面、三维或立面视图!");
				}
				else
				{
					if (m_bWinPM)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到平面视图!");
					}
					else if (m_bWin3D)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到三维视图!");
					}
					else if (m_bWinLM)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到立面视图!");
					}
				}
			}
			else
			{
				if (m_bAllWindow)
				{
					result = true;
				}
				else
				{
					// Each set flag independently admits its own view type. For example, with the
					// defaults (m_bWinPM true, m_bWin3D false), an active 3D view leaves result
					// false and the plan-view warning is chosen.
					if (m_bWinPM)
					{
						if (document.ActiveView.ViewType == ViewType.FloorPlan ||
							document.ActiveView.ViewType == ViewType.EngineeringPlan)
							result = true;
					}

					if (m_bWinLM)
					{
						if (document.ActiveView.ViewType == ViewType.Section)
							result = true;
					}

					if (m_bWin3D)
					{
						if (document.ActiveView.ViewType == ViewType.ThreeD)
							result = true;
					}
				}

				// Execute calls this method without bWarn, so on that path these message boxes
				// never appear.
				if (result == false)
				{
					if (m_bWinPM)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到平面视图!");
					}
					else if (m_bWin3D)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到三维视图!");
					}
					else if (m_bWinLM)
					{
						if (bWarn)
							System.Windows.Forms.MessageBox.Show("请先切换到立面视图!");
					}
				}
			}

			return result;
		}

		/// <summary>
		/// 在规定的视图环境下进行命令操作
		/// </summary>
		/// <param name="uiDoc">UI Document根据Revit要求</param>
		/// <returns></returns>
		public virtual bool SwitchToDefaultView(UIDocument uiDoc)
		{
			// Nothing happens unless the shared layer list exists and has a first entry.
			if (!(TGsGlobal.States.m_pLayerInformHead == null || TGsGlobal.States.m_pLayerInformHead.First == null))
			{
				string aFormName = uiDoc.Document.ActiveView.Name;
				bool bFind = false;
				// The active view is accepted if its name equals the GetJianName of any layer
				// entry. The loop stops at the first match.
				foreach (TLayerInform layerInform in TGsGlobal.States.m_pLayerInformHead)
				{
					if (layerInform.GetJianName() == aFormName)
					{
						bFind = true;
						break;
					}
				}

				if (bFind == true)
					return true;

				var formSelectJianLayer = new FormSelectJianLayer(null);
				// Cancelling the dialog still returns true, so Execute carries on in the current
				// view.
				if (formSelectJianLayer.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return true;

				string aFormat = formSelectJianLayer.GetCurJianLayer();
				var viewCollector = new FilteredElementCollector(uiDoc.Document);
				viewCollector.OfClass(typeof(ViewPlan));
                IList<Element> allViewList = viewCollector.ToElements();
                ViewPlan pView = null;
                // Only ViewPlan elements are searched, and the first one whose name exactly equals
                // the chosen layer string is used. If none matches, the view is left unchanged.
                foreach ( Element allview in allViewList)
				{
					if (allview.Name.Equals(aFormat))
					{
						pView = allview as ViewPlan;
						break;
					}
				}

				if (pView != null)
				{
					// An empty transaction is committed before ActiveView is assigned. Any
					// exception from these steps is caught and rolled back, and the method still
					// returns true.
					var ptrans = new Transaction(uiDoc.Document);
					try
					{
						ptrans.Start("切换View");
						ptrans.Commit();
						uiDoc.ActiveView = pView;
					}
					catch (Exception)
					{
						ptrans.RollBack();
					}
				}
			}
			// This base version always returns true, so the early return in Execute only fires for
			// an override that returns false.
			return true;
		}


		/// <summary>
		/// 设置三维视图下的透明度(没有作用 No Effect)
		/// </summary>
		/// <param name="document">Revit文档类型</param>
		public void Set3DTransParam(Document document)
		{
			ViewType aType = document.ActiveView.ViewType;
			if (aType == ViewType.ThreeD)
			{
 
			}
		}

        /// <summary>
        /// 执行主函数入口
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
        /// <param name="message">错误消息</param>
        /// <param name="elements">Elements列表</param>
        /// <returns></returns>
        public virtual Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			// The result is Succeeded, so a subclass that does not override Do still gets its
			// empty transaction committed.
			message = "不能调用TElement基类，而要从TElement继承命令!";
			return Result.Succeeded;
		}
		/// <summary>
		/// 实现IExternalCommand中的方法，为Revit接口
		/// </summary>
		/// <param name="commandData"></param>
		/// <param name="message"></param>
		/// <param name="elements"></param>
		/// <returns></returns>
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
            // A null name stops the command before any shared state is touched or any transaction
            // is opened. An empty string passes this check.
            if (m_sCommandName == null)
            {
                message = "命令名不能为空";
                return Result.Succeeded;
            }

            // These globals are what IsPlanView, IsSectionView and FormGraphListNode read.
            // m_pCurrentElement exposes the running command instance to other code.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            TGsGlobal.States.m_pCurrentElement = this;
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
            Set3DTransParam(commandData.Application.ActiveUIDocument.Document);

            // This runs before SwitchToDefaultView, which reads
            // TGsGlobal.States.m_pLayerInformHead.
            TGsGlobal.States.GetLayerInformFromHeigh();
            // Short-circuit order matters here. A legal view goes straight on. An illegal view
            // with m_bNeedDefaultView false also proceeds in that view. Otherwise
            // SwitchToDefaultView is tried, and the command stops only if it returns false.
            if (!IsLegalViewForCommand(commandData.Application.ActiveUIDocument.Document) && m_bNeedDefaultView && !SwitchToDefaultView(commandData.Application.ActiveUIDocument))
            {
                return Result.Succeeded;
            }
            DelRevitWarnings(commandData);
            // The transaction is kept on the shared state. Execute later commits or rolls it back
            // from there and then nulls it.
            TGsGlobal.States.m_ptransAction = new Transaction(commandData.Application.ActiveUIDocument.Document);
            // Any status other than Started ends the command as Failed before any hook runs.
            if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                return Result.Failed;
            // On Failed the transaction is rolled back and the method returns at once, so
            // DeleteGraphListNode is not run and m_activeUIDocument stays set. Cancelled skips Do
            // but continues below, where the transaction is rolled back.
            Result result = BeforeSelect(commandData, ref message);
            if (result == Result.Failed)
            {
                TGsGlobal.States.m_ptransAction.RollBack();
                return result;
            }
            if (result == Result.Succeeded)
                result = Do(commandData, ref message, elements);
            // If a hook or Do has set m_ptransAction to null, AfterSelect and the commit or
            // rollback are skipped.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // AfterSelect's return value is ignored, so only the result from BeforeSelect or
                // Do decides between commit and rollback.
                AfterSelect(commandData, ref message);
                if (result == Result.Succeeded)
                    TGsGlobal.States.m_ptransAction.Commit();
                else
                    TGsGlobal.States.m_ptransAction.RollBack();
                TGsGlobal.States.m_ptransAction = null;
            }
            // Cleanup runs on every path that gets past BeforeSelect, whatever the result.
            DeleteGraphListNode();
            TGsGlobal.States.GraphGroup.m_activeUIDocument = null;
            return result;
        }

        /// <summary>
        /// 删除Revit通知警告信息
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
		protected void DelRevitWarnings(ExternalCommandData commandData)
		{
		}
		/// <summary>
		/// The handler reads the failure messages of the transaction being processed and lets
		/// processing continue when there are none.
		/// </summary>
		private void OnFailuresProcessing(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
		{
			var failuresAccessor = e.GetFailuresAccessor();

			string transactionName = failuresAccessor.GetTransactionName();

			var fmas = failuresAccessor.GetFailureMessages();

			if (fmas.Count == 0)
			{
				e.SetProcessingResult(Autodesk.Revit.DB.FailureProcessingResult.Continue);
				return;
			}

			foreach (var failureMessageAccessor in fmas)
			{
				// Error-severity messages request ProceedWithRollBack.
				if (failureMessageAccessor.GetSeverity() == Autodesk.Revit.DB.FailureSeverity.Error)
				{
					e.SetProcessingResult(Autodesk.Revit.DB.FailureProcessingResult.ProceedWithRollBack);
				}
				else if (failureMessageAccessor.GetSeverity() == Autodesk.Revit.DB.FailureSeverity.Warning)
				{
					string aText = failureMessageAccessor.GetDescriptionText();

					// A warning is deleted when its description text contains any entry of
					// m_sDelWarnings as a substring, matched with the culture-sensitive
					// IndexOf(string).
					for (int i = 0; i < m_sDelWarnings.Count; i++)
					{
						if (aText.IndexOf(m_sDelWarnings[i]) >= 0)
						{
							failuresAccessor.DeleteWarning(failureMessageAccessor);
						}
					}
				}
			}
			e.SetProcessingResult(Autodesk.Revit.DB.FailureProcessingResult.Continue);
		}
		/// <summary>
		/// 选择单元之前的操作
		/// </summary>
		/// <param name="commandData">Revit命令数据</param>
		/// <param name="message">错误消息</param>
		/// <returns></returns>
		protected virtual Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			return Result.Succeeded;
		}
		/// <summary>
		/// 选择单元时的操作
		/// </summary>
		/// <param name="downlevel">起始层高</param>
		/// <param name="uplevel">结束层高</param>
		/// <returns></returns>
		protected virtual Result BeforeSelect(Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel)
		{
			return Result.Succeeded;
		}
		/// <summary>
		/// 选择单元之后的操作
		/// </summary>
		/// <param name="commandData">Revit命令数据</param>
		/// <param name="message">错误消息</param>
		/// <returns></returns>
		protected virtual Result AfterSelect(ExternalCommandData commandData, ref string message)
		{
			return Result.Succeeded;
		}
		/// <summary>
		/// 选择单元之后的操作
		/// </summary>
		/// <returns></returns>
		protected virtual Result AfterSelect()
		{
			return Result.Succeeded;
		}
		/// <summary>
		/// 执行实际操作的函数
		/// </summary>
		/// <returns></returns>
		protected virtual Result AfterDoRealJob()
		{
			return Result.Succeeded;
		}
		/// <summary>
		/// 建立节点
		/// </summary>
		/// <param name="commandData">Revit命令数据</param>
		/// <param name="pLevel">Revit框架父节点对象</param>
		protected virtual void FormGraphListNode(ExternalCommandData commandData, Autodesk.Revit.DB.Level pLevel = null)
		{
			// Lists are loaded only while an active UI document is recorded, in the order walls,
			// columns, beams, slabs, axes. pLevel is passed unchanged to each loader. Execute does
			// not call this method, but its closing DeleteGraphListNode call clears what was
			// built.
			if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
			{
				if (m_bReadWall)
				{
					TGsGlobal.States.GraphGroup.GetWallHeadFromRevit(pLevel);
				}

				if (m_bReadCol)
				{
					TGsGlobal.States.GraphGroup.GetColHeadFromRevit(pLevel);
				}

				if (m_bReadBeam)
				{
					TGsGlobal.States.GraphGroup.GetBeamHeadFromRevit(pLevel);
				}

				if (m_bReadSlab)
				{
					TGsGlobal.States.GraphGroup.GetSlabHeadFromRevit(pLevel);
				}

				if (m_bReadAxis)
				{
					TGsGlobal.States.GraphGroup.GetAxisHeadFromRevit(pLevel);
				}
			}
		}
		/// <summary>
		/// 删除所有节点
		/// </summary>
		protected virtual void DeleteGraphListNode()
		{
			// Each list is cleared before its reference is dropped. Any other holder of the same
			// list object therefore sees it empty too.
			if (TGsGlobal.States.GraphGroup.m_pGraphHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pGraphHead.Clear();
				TGsGlobal.States.GraphGroup.m_pGraphHead = null;
			}

			if (TGsGlobal.States.GraphGroup.m_pColHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pColHead.Clear();
				TGsGlobal.States.GraphGroup.m_pColHead = null;
			}

			if (TGsGlobal.States.GraphGroup.m_pWallHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pWallHead.Clear();
				TGsGlobal.States.GraphGroup.m_pWallHead = null;
			}

			if (TGsGlobal.States.GraphGroup.m_pBeamHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pBeamHead.Clear();
				TGsGlobal.States.GraphGroup.m_pBeamHead = null;
			}

			if (TGsGlobal.States.GraphGroup.m_pSlabHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pSlabHead.Clear();
				TGsGlobal.States.GraphGroup.m_pSlabHead = null;
			}

			if (TGsGlobal.States.GraphGroup.m_pCrossHead != null)
			{
				TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
				TGsGlobal.States.GraphGroup.m_pCrossHead = null;
			}
		}
	}
}

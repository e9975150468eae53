/*
 * Runs the command that splits slabs into precast composite floor panels. Slabs are chosen per
 * picked point, per window or crossing rectangle, per 3D element list, or for a whole level
 * through DoAJobInDlg. BeforeSelect opens a section-size table and a parameter form bound to it.
 * Each process method reads and activates the table's current family symbol and passes it to
 * GraphGroup with the static direction, support-width and distance settings, and AfterSelect
 * disposes the forms. The level overload of BeforeSelect commits slab size tags as their own named
 * transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CyriLin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
	[Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
	internal class TElePartSlab : TSelectPointElement
	{
		public static FamilySymbol m_CanMovefamilySymbol = null;

		private FamilySymbol m_familySymbol;

		private FormParamPartSlabDB m_formParam;

		private FormParamTable m_formParamTable;

		/// <summary>
		/// Created and cleared only inside DoARealJob.
		/// </summary>
		protected GsProgressBar m_progressBar;

		/// <summary>
		/// Static split settings passed unchanged to every split call; a change persists across
		/// runs of the command.
		/// </summary>
		public static bool m_bDirect = false;

		public static float m_fSupportWide = 0.01f;

		public static float m_fPreDist = 0.3f;

		/// <summary>
		/// Reads walls, beams and slabs into the graph list, the walls and beams presumably serving
		/// as slab supports, and enables window selection.
		/// </summary>
		public TElePartSlab()
		{
			m_sCommandName = "分拆板";
			m_sPrompts.Add("点选要分拆的板[按ESC键退出]");
			m_sPrompts.Add("窗选要分拆的板[按ESC键退出]");
			m_sPrompts.Add("交选要分拆的板[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = true;
			m_bReadCol = false;
			m_bReadBeam = true;
			m_bReadSlab = true;
		}

		~TElePartSlab()
		{
			if (m_formParamTable != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParamTable);
				m_formParamTable = null;
			}
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}

		protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParamTable == null)
			{
				// The table is built once from the composite floor panel family file under
				// FamilyLibDir and shown modeless. The parameter form is built on it, so the order
				// of creation matters.
				string text = TGsGlobal.Application.FamilyLibDir + "\\装配\\叠合底板\\GS-叠合底板.rfa";
				string directoryName = Path.GetDirectoryName(text);
				m_formParamTable = new FormParamTable(EParameterTableType.DBSlab, "叠合底板截面尺寸表", text, directoryName, null);
				m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (!m_formParamTable.Visible)
			{
				m_formParamTable.Visible = true;
			}
			if (m_formParam == null)
			{
				m_formParam = new FormParamPartSlabDB(m_formParamTable);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (!m_formParam.Visible)
			{
				m_formParam.Visible = true;
			}
			WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
			TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_FloorTags);
			m_CanMovefamilySymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, "GS-叠合底板可拖动", "GS-叠合底板可拖动");
			return Result.Succeeded;
		}

		protected override Result BeforeSelect(Level downlevel, Level uplevel)
		{
			// Tags are added only for the level of the active view. When FormSlabSizeTag reports a
			// change, the open transaction is renamed and committed, so the tags become their own
			// undo step. A new transaction is then started under the command name for the edits
			// that follow.
			if (uplevel.Id == TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel.Id && TGsGlobal.States.GraphGroup.FormSlabSizeTag(uplevel) && TGsGlobal.States.m_ptransAction != null)
			{
				TGsGlobal.States.m_ptransAction.SetName("增加板截面名称标记");
				TGsGlobal.States.m_ptransAction.Commit();
				TGsGlobal.States.Start(m_sCommandName, false);
			}
			return Result.Succeeded;
		}

		protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
		{
			// Both forms are dereferenced without a null check, so this must only follow
			// BeforeSelect.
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
			TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_FloorTags, 44);
			return Result.Succeeded;
		}

		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
			Result result = Result.Succeeded;
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面尺寸!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (!m_familySymbol.IsActive)
			{
				m_familySymbol.Activate();
			}
			TLinkedListNode<TGraph> linkedListNode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel);
			// The node found by OnSlab is cast to TSlab without a type check, so OnSlab must only
			// return slab nodes.
			if (linkedListNode != null)
			{
				FilteredElementCollector filteredElementCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
				filteredElementCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
				TGsGlobal.States.GraphGroup.DelFamilyInstance(filteredElementCollector, linkedListNode.Value, "叠合底板");
				((TSlab)linkedListNode.Value).PartPrecast(m_bDirect, m_fSupportWide, m_fPreDist, m_familySymbol);
			}
			return result;
		}

		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
			Result result = Result.Succeeded;
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面尺寸!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (!m_familySymbol.IsActive)
			{
				m_familySymbol.Activate();
			}
			// The rectangle, its window or crossing choice and all three split settings go
			// straight to GraphGroup.RectPartPrecast.
			TGsGlobal.States.GraphGroup.RectPartPrecast(x1, y1, x2, y2, bRectCross, uplevel, m_bDirect, m_fSupportWide, m_fPreDist, m_familySymbol);
			return result;
		}

		public override void SetSelFilter()
		{
			m_selFilter = new TSlabSelectionFilter();
		}

		protected override Result ProcessFor3D(IList<Element> eList)
		{
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面尺寸!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (!m_familySymbol.IsActive)
			{
				m_familySymbol.Activate();
			}
			TGsGlobal.States.GraphGroup.PartPrecastForElement(eList, m_bDirect, m_fSupportWide, m_fPreDist, m_familySymbol);
			return Result.Succeeded;
		}

		public void DoAJobInDlg()
		{
			// Works only in plan views; elsewhere it returns without doing anything.
			if (!TElement.IsPlanView())
			{
				return;
			}
			ExternalCommandData commandData = TGsGlobal.States.GraphGroup.m_commandData;
			string message = "";
			ElementSet elements = null;
			// DoAJob runs with the command data stored on GraphGroup and a null element set.
			DoAJob(commandData, ref message, elements);
			// After the job the table form is disposed and built again from the family file, so a
			// fresh table is shown.
			if (m_formParamTable != null)
			{
				if (m_formParamTable.Visible)
				{
					m_formParamTable.Visible = false;
				}
				m_formParamTable.Dispose();
				m_formParamTable = null;
			}
			if (m_formParamTable == null)
			{
				string text = TGsGlobal.Application.FamilyLibDir + "\\装配\\叠合底板\\GS-叠合底板.rfa";
				string directoryName = Path.GetDirectoryName(text);
				m_formParamTable = new FormParamTable(EParameterTableType.DBSlab, "叠合底板截面尺寸表", text, directoryName, null);
				m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (!m_formParamTable.Visible)
			{
				m_formParamTable.Visible = true;
			}
			// The job's edits are committed under their own name, then a transaction is reopened
			// under the previous name. If that fails, the holder is set to null, and every later
			// call guarded by a null check on it is skipped.
			if (TGsGlobal.States.m_ptransAction != null)
			{
				string name = TGsGlobal.States.m_ptransAction.GetName();
				TGsGlobal.States.m_ptransAction.SetName("自动分拆所有板");
				TGsGlobal.States.m_ptransAction.Commit();
				if (TGsGlobal.States.Start(name, false) != TransactionStatus.Started)
				{
					TGsGlobal.States.m_ptransAction = null;
				}
			}
		}

		protected override void DoARealJob(Level downlevel, Level uplevel)
		{
			IntPtr revitMainHandle = RenveVelApplication.GetRevitMainHandle();
			// The progress bar is owned by the Revit main window.
			m_progressBar = new GsProgressBar(revitMainHandle, "开始生成板...", false);
			m_progressBar.Start();
			// Step: 4 + 1 = 5 slots and 100 / 5 = 20, so the two updates below show 20 and 40.
			int num = 4;
			num++;
			if (num != 0)
			{
				num = 100 / num;
				if (num < 1)
				{
					num = 1;
				}
			}
			else
			{
				num = 100;
			}
			int progress = 0;
			if ((progress += num) > 100)
			{
				progress = 100;
			}
			string text = string.Format("删除已有叠合底板---{0}...", uplevel.Name);
			m_progressBar.SetProgress(text, progress);
			// All existing precast slabs on the level are deleted before automatic placement, so a
			// rerun replaces them rather than adding to them.
			TGsGlobal.States.GraphGroup.DelAllPrecastSlab(uplevel);
			if ((progress += num) > 100)
			{
				progress = 100;
			}
			text = string.Format("根据计算板布置叠合底板---{0}...", uplevel.Name);
			m_progressBar.SetProgress(text, progress);
			TGsGlobal.States.GraphGroup.AutoAddPrecastSlab(uplevel, true);
			TGsGlobal.States.GraphGroup.AutoAddPrecastSlab(uplevel, false);
			m_progressBar.Finish();
			// Cleared so a later run builds its own bar.
			m_progressBar = null;
		}
	}
}

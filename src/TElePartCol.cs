/*
 * Splits structural columns into precast column instances of the section chosen in a section-size
 * table form. BeforeSelect opens that table, built from the GS-预制柱.rfa family path, then a
 * parameter form that is given the table, and looks up the draggable precast column symbol. Each
 * pick mode first checks that the table has records and a current symbol and activates it; then a
 * point pick removes existing precast pieces on the hit column before splitting it, and window and
 * 3D picks hand the work to GraphGroup. AfterSelect disposes both forms and deletes the column
 * tags of the MakeColTag1 graph type.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetTools;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{
	// 分拆柱
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	class TElePartCol : TSelectPointElement
	{
		/// <summary>
		/// Refreshed from the table on every pick, so changing the table's current row takes effect
		/// on the next pick.
		/// </summary>
		private FamilySymbol m_familySymbol = null;
		/// <summary>
		/// Reloaded on every BeforeSelect through GetPrecastFamilySymbol, using the same name for
		/// family and type.
		/// </summary>
		public static FamilySymbol m_CanMovefamilySymbol = null;	//"GS-预制柱可拖动"
		private FormParamPartPrecastCol m_formParam = null;
		private FormParamTable m_formParamTable = null;
		/// <summary>
		/// Written as millimetres over 1000: -500 / 1000f gives -0.5, passed unchanged to every
		/// split call.
		/// </summary>
		public static float m_fTopHeigh = -500 / 1000f;	// 预制构件顶标高

		public TElePartCol()
		{
			m_sCommandName = "分拆柱";
			m_sPrompts.Add("点选要分拆的柱[按ESC键退出]");
			m_sPrompts.Add("窗选要分拆的柱[按ESC键退出]");
			m_sPrompts.Add("交选要分拆的柱[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = false;
			m_bReadCol = true;
			m_bReadBeam = false;
			m_bReadSlab = false;
		}
		/// <summary>
		/// Runs on the garbage collector's thread, so both forms are closed through
		/// CloseOnUiThread, table first.
		/// </summary>
		~TElePartCol()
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
		/// <summary>
		/// The table must exist before the parameter form, which takes it as a constructor
		/// argument. GetDirectoryName strips GS-预制柱.rfa, leaving the 装配\预制柱 folder under
		/// FamilyLibDir.
		/// </summary>
		protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParamTable == null)
			{
				string szText = TGsGlobal.Application.FamilyLibDir + @"\装配\预制柱\" + @"GS-预制柱.rfa";
				string path = System.IO.Path.GetDirectoryName(szText);
				m_formParamTable = new FormParamTable(EParameterTableType.PreCol, "预制柱截面尺寸表", szText, path, null);
				m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParamTable.Visible == false)
				m_formParamTable.Visible = true;
			
			if (m_formParam == null)
			{
				m_formParam = new FormParamPartPrecastCol(m_formParamTable);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false)
				m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

			m_CanMovefamilySymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, "GS-预制柱可拖动", "GS-预制柱可拖动");
			return Result.Succeeded;
		}
		/// <summary>
		/// Each form is null-checked, hidden, disposed and cleared, so the next BeforeSelect builds
		/// both again.
		/// </summary>
		protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParamTable != null)
			{
				if (m_formParamTable.Visible)
					m_formParamTable.Visible = false;
				m_formParamTable.Dispose();
				m_formParamTable = null;
			}
			if (m_formParam != null)
			{
				if (m_formParam.Visible)
					m_formParam.Visible = false;
				m_formParam.Dispose();
				m_formParam = null;
			}
			TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralColumnTags, (int)EGraphType.MakeColTag1);
			return Result.Succeeded;
		}

		/// <summary>
		/// An empty table or no current row shows a message and returns Succeeded without
		/// splitting. A FamilySymbol must be active before the Revit API places instances of it,
		/// hence Activate.
		/// </summary>
		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
			Result result = Result.Succeeded;
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (m_familySymbol.IsActive == false)
			{
				m_familySymbol.Activate();
			}

			TLinkedListNode<TGraph> v;
			// Fixed at false and 0 here, not read from any setting.
			bool bEndOnRight = false;	// 在柱哪一段拿出预制柱
			float distToColEnd = 0f;	// 预制构件对柱端的距离
			// OnColumn returns null when no column lies at the point, and then nothing is done.
			if ((v = TGsGlobal.States.GraphGroup.OnColumn(x, y, uplevel)) != null)
			{
				FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
				info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
				// Instances already tied to this column under the 预制柱 label are removed before the
				// new split is made.
				TGsGlobal.States.GraphGroup.DelFamilyInstance(info, v.Value, "预制柱");
				((TO)v.Value).PartPrecast1(bEndOnRight, distToColEnd, m_fTopHeigh, m_familySymbol);
			}		

			return result;
		}
		/// <summary>
		/// Same guards as the point pick; the whole window is then passed to RectPartCol.
		/// </summary>
		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
			Result result = Result.Succeeded;
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (m_familySymbol.IsActive == false)
			{
				m_familySymbol.Activate();
			}

			bool bBottomOnRight = false;	// 在柱哪一段拿出预制柱
			float fDistToColBottom = 0f;	// 预制构件对柱端的距离
			TGsGlobal.States.GraphGroup.RectPartCol(x1, y1, x2, y2, bRectCross, uplevel, bBottomOnRight, fDistToColBottom, m_fTopHeigh, m_familySymbol);
			return result;
		}

		/// <summary>
		/// 3D picks are limited by TColSelectionFilter.
		/// </summary>
		public override void SetSelFilter()
		{
			m_selFilter = new TColSelectionFilter();
		}
		/// <summary>
		/// Same table and symbol guards, then the picked elements go to PartColForElement with the
		/// fixed end settings.
		/// </summary>
		protected override Result ProcessFor3D(IList<Element> eList)
		{
			if (m_formParamTable.GetRecordCount() == 0)
			{
				MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
				return Result.Succeeded;
			}
			m_familySymbol = m_formParamTable.GetCurFamilySymbol();
			if (m_familySymbol == null)
			{
				MessageBox.Show("没有选中截面!");
				return Result.Succeeded;
			}
			if (m_familySymbol.IsActive == false)
			{
				m_familySymbol.Activate();
			}

			bool bBottomOnRight = false;	// 在柱哪一段拿出预制柱
			float fDistToColTop = 0f;	// 预制构件对柱端的距离
			TGsGlobal.States.GraphGroup.PartColForElement(eList, bBottomOnRight, fDistToColTop, m_fTopHeigh, m_familySymbol);

			return Result.Succeeded;
		}
	}
}

/*
 * Splits walls into precast wall panels of the section chosen in a section-size table form.
 * BeforeSelect opens that table from the GS-无洞口预制墙内墙板 family path, then a parameter form that is
 * given the table. Unlike the column command, which end the panels start from, the end distance
 * and the top elevation are public static settings passed to every split. Each pick mode checks
 * that the table has records and a current symbol and activates it; a point pick splits only a
 * line wall, and window and 3D picks go to GraphGroup. AfterSelect disposes both forms and deletes
 * wall tags of the PreMakeWall graph type.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetTools;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{	// 分拆墙
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	class TElePartWall : TSelectPointElement
	{
		/// <summary>
		/// Static and overwritten from the table's current row on every pick.
		/// </summary>
		public static FamilySymbol m_familySymbol = null;
		private FormParamPartPrecastWall m_formParam = null;
		private FormParamTable m_formParamTable = null;
		public static bool m_bEndOnRight = false;	// 在墙哪一段拿出预制墙
		/// <summary>
		/// Millimetres over 1000: 300 / 1000f gives 0.3 and -500 / 1000f gives -0.5.
		/// </summary>
		public static float m_distToWallEnd = 300 / 1000f;	// 预制构件对墙端的距离
		public static float m_fTopHeigh = -500 / 1000f;	// 预制构件顶标高

		public TElePartWall()
		{
			m_sCommandName = "分拆墙";
			m_sPrompts.Add("点选要分拆的墙[按ESC键退出]");
			m_sPrompts.Add("窗选要分拆的墙[按ESC键退出]");
			m_sPrompts.Add("交选要分拆的墙[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = true;
			m_bReadCol = false;
			m_bReadBeam = false;
			m_bReadSlab = false;
		}
		/// <summary>
		/// Runs on the garbage collector's thread, so the forms are closed through CloseOnUiThread,
		/// table first.
		/// </summary>
		~TElePartWall()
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
		/// Table first, since the parameter form is constructed with it; GetDirectoryName leaves
		/// the 装配\预制墙 folder under FamilyLibDir as the table's directory.
		/// </summary>
		protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParamTable == null)
			{
				string szText = TGsGlobal.Application.FamilyLibDir + @"\装配\预制墙\" + @"GS-无洞口预制墙内墙板" + ".rfa";
				string path = System.IO.Path.GetDirectoryName(szText);
				m_formParamTable = new FormParamTable(EParameterTableType.PreWall, "预制墙截面尺寸表", szText, path, null);
				m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParamTable.Visible == false)
				m_formParamTable.Visible = true;
			
			if (m_formParam == null)
			{
				m_formParam = new FormParamPartPrecastWall(m_formParamTable);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false)
				m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

			FamilySymbol tmpFamilySymbol = TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_WallTags);
			return Result.Succeeded;
		}
		/// <summary>
		/// Both forms are null-checked, hidden, disposed and cleared so the next BeforeSelect
		/// recreates them.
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
			TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_WallTags, (int)EGraphType.PreMakeWall);
			return Result.Succeeded;
		}

		/// <summary>
		/// An empty table or no current row shows a message and returns Succeeded without
		/// splitting; the symbol is activated because the Revit API requires an active symbol
		/// before placing instances.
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

			TLinkedListNode<TGraph> v = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null);
			TLinkedListNode<TGraph> v2 = v;
			// v2 is the same node as v, so the null check covers both; any graph whose runtime
			// type is not exactly TLineWall, subclasses included, is ignored.
			if (v != null && v2.Value.GetType() == typeof(TLineWall))
			{
				FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
				info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
				// Existing instances under the 预制墙 label on this wall are removed before the new
				// split.
				TGsGlobal.States.GraphGroup.DelFamilyInstance(info, v2.Value, "预制墙");
				((TLineWall)v2.Value).PartPrecast1(m_bEndOnRight, m_distToWallEnd, m_fTopHeigh, m_familySymbol);
			}		

			return result;
		}
		/// <summary>
		/// Same guards, then the whole window goes to RectPartWall with the static end, distance
		/// and elevation settings.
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

			TGsGlobal.States.GraphGroup.RectPartWall(x1, y1, x2, y2, bRectCross, uplevel, m_bEndOnRight, m_distToWallEnd, m_fTopHeigh, m_familySymbol);
			return result;
		}

		/// <summary>
		/// 3D picks are limited by TWallAndBrickSelectionFilter.
		/// </summary>
		public override void SetSelFilter()
		{
			m_selFilter = new TWallAndBrickSelectionFilter();
		}
		/// <summary>
		/// Same table and symbol guards, then PartWallForElement splits every picked element with
		/// the current static settings.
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

			TGsGlobal.States.GraphGroup.PartWallForElement(eList, m_bEndOnRight, m_distToWallEnd, m_fTopHeigh, m_familySymbol);

			return Result.Succeeded;
		}
	}
}

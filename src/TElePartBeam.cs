/*
 * Runs the command that splits beams into precast pieces, selected by point pick, by window or
 * crossing rectangle, or as a 3D element list. BeforeSelect opens a section-size table form and a
 * parameter form bound to it. SingleProcess, RectProcess and ProcessFor3D each read the table's
 * current family symbol, activate it, and hand it to GraphGroup with the static end-side and
 * end-distance settings. AfterSelect disposes both forms and deletes tags, so the forms exist only
 * between these two calls.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CyriLin;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
	[Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
	internal class TElePartBeam : TSelectPointElement
	{
		/// <summary>
		/// Static, so the draggable precast symbol fetched in BeforeSelect can be read without an
		/// instance of this command.
		/// </summary>
		public static FamilySymbol m_CanMovefamilySymbol = null;

		private FamilySymbol m_familySymbol;

		/// <summary>
		/// Static split settings passed unchanged to every split call; a change persists across
		/// runs of the command.
		/// </summary>
		public static float m_distToBeamEnd = 0.3f;

		public static bool m_bEndOnRight = false;

		private FormParamPartPrecastBeam m_formParam;

		private FormParamTable m_formParamTable;

		/// <summary>
		/// Enables window selection and reads only beams into the graph list; the three prompts
		/// cover point, window and crossing picks.
		/// </summary>
		public TElePartBeam()
		{
			m_sCommandName = "分拆梁";
			m_sPrompts.Add("点选要分拆的梁[按ESC键退出]");
			m_sPrompts.Add("窗选要分拆的梁[按ESC键退出]");
			m_sPrompts.Add("交选要分拆的梁[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = false;
			m_bReadCol = false;
			m_bReadBeam = true;
			m_bReadSlab = false;
		}

		/// <summary>
		/// Forms still alive at finalization are closed through TGsGlobal.CloseOnUiThread, since a
		/// finalizer does not run on the UI thread.
		/// </summary>
		~TElePartBeam()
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
				// The table is built once from the precast beam family file under FamilyLibDir,
				// with that file's folder as its directory, and shown modeless over the Revit
				// client window. Later calls only reshow it.
				string text = TGsGlobal.Application.FamilyLibDir + "\\装配\\预制梁\\GS-预制梁.rfa";
				string directoryName = Path.GetDirectoryName(text);
				m_formParamTable = new FormParamTable(EParameterTableType.PreBeam, "预制梁截面尺寸表", text, directoryName, null);
				m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (!m_formParamTable.Visible)
			{
				m_formParamTable.Visible = true;
			}
			if (m_formParam == null)
			{
				// The parameter form is built on the table, so the table must exist first.
				m_formParam = new FormParamPartPrecastBeam(m_formParamTable);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (!m_formParam.Visible)
			{
				m_formParam.Visible = true;
			}
			// Focus goes back to the Revit client window so the next pick lands in the model, not
			// in the forms.
			WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
			m_CanMovefamilySymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, "GS-预制梁可拖动", "GS-预制梁可拖动");
			return Result.Succeeded;
		}

		protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParamTable != null)
			{
				if (m_formParamTable.Visible)
				{
					m_formParamTable.Visible = false;
				}
				m_formParamTable.Dispose();
				m_formParamTable = null;
			}
			if (m_formParam != null)
			{
				if (m_formParam.Visible)
				{
					m_formParam.Visible = false;
				}
				m_formParam.Dispose();
				m_formParam = null;
			}
			TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralFramingTags, 43);
			return Result.Succeeded;
		}

		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
			Result result = Result.Succeeded;
			// An empty table or no selected row shows a message and returns Succeeded without
			// splitting anything.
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
			// Revit requires a family symbol to be active before instances of it are placed.
			if (!m_familySymbol.IsActive)
			{
				m_familySymbol.Activate();
			}
			TLinkedListNode<TGraph> linkedListNode = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel, null);
			TLinkedListNode<TGraph> linkedListNode2 = linkedListNode;
			// The GetType equality accepts only TLineBeam itself, not subclasses; any other hit is
			// skipped.
			if (linkedListNode != null && linkedListNode2.Value.GetType() == typeof(TLineBeam))
			{
				// Generic-model instances matched by DelFamilyInstance against this beam and the
				// family name are removed before PartPrecast places new pieces.
				FilteredElementCollector filteredElementCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
				filteredElementCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
				TGsGlobal.States.GraphGroup.DelFamilyInstance(filteredElementCollector, linkedListNode2.Value, "预制梁");
				((TLineBeam)linkedListNode2.Value).PartPrecast(m_bEndOnRight, m_distToBeamEnd, 0f, m_familySymbol);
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
			// The rectangle, its window or crossing choice and the split settings go straight to
			// GraphGroup.RectPartBeam.
			TGsGlobal.States.GraphGroup.RectPartBeam(x1, y1, x2, y2, bRectCross, uplevel, m_bEndOnRight, m_distToBeamEnd, m_familySymbol);
			return result;
		}

		public override void SetSelFilter()
		{
			m_selFilter = new TBeamSelectionFilter();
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
			TGsGlobal.States.GraphGroup.PartBeamForElement(eList, m_bEndOnRight, m_distToBeamEnd, 0f, m_familySymbol);
			return Result.Succeeded;
		}
	}
}

/*
 * Deletes precast component instances from the active document, limited to the kinds switched on
 * in six static flags. BeforeSelect shows a parameter form once and AfterSelect disposes it, so
 * the form lives only while picking is active. A point pick is converted to device coordinates and
 * the kinds are tried one by one in a fixed order until a delete call reports success. A window
 * pick runs the delete for every enabled kind, and elements picked in 3D are passed, through the
 * nested name-based filter, to DelElement as one list.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using System.Collections.Generic;

namespace PrivoNia
{
	// 删除预制构件
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	class TEleDelPrecast : TSelectPointElement
	{
		/// <summary>
		/// Null whenever the form is not shown; set in BeforeSelect and cleared in AfterSelect, and
		/// the finalizer closes it only if it is still set.
		/// </summary>
		private FormParamDeletePrecast m_formParam = null;
		/// <summary>
		/// Static so the nested selection filter, which holds no instance reference, can read them;
		/// they keep their values across runs of the command.
		/// </summary>
		public static bool m_bDelCol = true;
		public static bool m_bDelWall = true;
		public static bool m_bDelBeam = true;
		public static bool m_bDelSlab = true;
		public static bool m_bDelGraph = true;
		public static bool m_bDelStair = true;
		public TEleDelPrecast()
		{
			m_sCommandName = "删除预制构件";
			m_sPrompts.Add("单选预制构件[按ESC键退出]");
			m_sPrompts.Add("窗选预制构件[按ESC键退出]");
			m_sPrompts.Add("交选预制构件[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = false;
			m_bReadCol = false;
			m_bReadBeam = false;
			m_bReadSlab = false;
		}
		/// <summary>
		/// A finalizer runs on the garbage collector's thread, so the form is closed through
		/// CloseOnUiThread instead of being touched directly.
		/// </summary>
		~TEleDelPrecast()
		{
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}
		/// <summary>
		/// The form is built only when none exists; on later calls it is just made visible again,
		/// and focus is then handed back to the main window's MDI client.
		/// </summary>
		protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParam == null)
			{
				m_formParam = new FormParamDeletePrecast(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false)
				m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
			return Result.Succeeded;
		}
		/// <summary>
		/// Dereferences m_formParam without a null check, so it relies on BeforeSelect having
		/// created it; nulling it lets the next BeforeSelect build a fresh form.
		/// </summary>
		protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParam.Visible)
				m_formParam.Visible = false;
			m_formParam.Dispose();
			m_formParam = null;
			return Result.Succeeded;
		}

		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
			Result result = Result.Succeeded;
			// Only generic-model family instances are searched; the kind label passed with each
			// call decides which precast kind is targeted.
			FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
			info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
			double fAreaX = 0, fAreaY = 0;
			TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref fAreaX, ref fAreaY);
			// Short-circuit chain: the order is column, wall, beam, slab, stair, other, and no
			// kind after the first call that returns true is tried. With m_bDelCol false the
			// column call is skipped entirely and the wall call runs first.
			if (m_bDelCol && TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "预制柱")) {; }
			else if (m_bDelWall && TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "预制墙")) {; }
			else if (m_bDelBeam && TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "预制梁")) {; }
			else if (m_bDelSlab && TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "叠合底板")) {; }
			else if (m_bDelStair && TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "预制楼梯")) {; }
			else if (m_bDelGraph) TGsGlobal.States.GraphGroup.SingleDelPMPrecast(info, fAreaX, fAreaY, uplevel, "其它预制构件");

			// Always Succeeded, whatever the delete calls returned.
			return result;
		}
		/// <summary>
		/// Unlike the point pick, every enabled kind gets its own call, so one window can remove
		/// several kinds; bRectCross is passed through unchanged.
		/// </summary>
		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
			FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
			info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
			double fAreaX1 = 0, fAreaY1 = 0, fAreaX2 = 0, fAreaY2 = 0;
			TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref fAreaX1, ref fAreaY1);
			TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref fAreaX2, ref fAreaY2);
			if (m_bDelCol) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "预制柱", bRectCross);
			if (m_bDelWall) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "预制墙", bRectCross);
			if (m_bDelBeam) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "预制梁", bRectCross);
			if (m_bDelSlab) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "叠合底板", bRectCross);
			if (m_bDelStair) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "预制楼梯", bRectCross);
			if (m_bDelGraph) TGsGlobal.States.GraphGroup.RectDelPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, "其它预制构件", bRectCross);
			return Result.Succeeded;
		}
		// 选择过滤器
		public class TDelPrecastSelectionFilter : ISelectionFilter
		{
			/// <summary>
			/// Only objects whose runtime type is exactly FamilyInstance pass, and then only when
			/// the family name contains the keyword of an enabled kind. The last rule accepts other
			/// precast parts: the name contains 预制 but none of the beam, column, wall or stair
			/// keywords. For example, a family named GS-预制梁 with m_bDelBeam false is rejected,
			/// because the beam keyword also excludes it from the other-kind rule.
			/// </summary>
			public bool AllowElement(Element ele)
			{
				if (ele.GetType() == typeof(FamilyInstance))
				{
					FamilyInstance familyInstance = (FamilyInstance)ele;
					if (m_bDelSlab && familyInstance.Symbol.Family.Name.Contains("叠合底板")) return true;
					if (m_bDelBeam && familyInstance.Symbol.Family.Name.Contains("预制梁")) return true;
					if (m_bDelCol && familyInstance.Symbol.Family.Name.Contains("预制柱")) return true;
					if (m_bDelWall && familyInstance.Symbol.Family.Name.Contains("预制墙")) return true;
					if (m_bDelStair && familyInstance.Symbol.Family.Name.Contains("预制楼梯")) return true;
					if (m_bDelGraph && 
						!familyInstance.Symbol.Family.Name.Contains("预制梁") &&
						!familyInstance.Symbol.Family.Name.Contains("预制柱") &&
						!familyInstance.Symbol.Family.Name.Contains("预制墙") &&
						!familyInstance.Symbol.Family.Name.Contains("预制楼梯") &&
						familyInstance.Symbol.Family.Name.Contains("预制")) return true;
				}
				return false;
			}
			/// <summary>
			/// Rejecting every reference means only whole elements can be picked, never faces or
			/// edges.
			/// </summary>
			public bool AllowReference(Reference refer, XYZ point)
			{
				return false;
			}
		}
		public override void SetSelFilter()
		{
			m_selFilter = new TDelPrecastSelectionFilter();
		}
		/// <summary>
		/// Deletes the whole list in one call; the kind flags are not checked again here.
		/// </summary>
		protected override Result ProcessFor3D(IList<Element> eList)
		{
			TGsGlobal.States.GraphGroup.DelElement(eList);
			return Result.Succeeded;
		}
	}
}

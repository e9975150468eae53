/*
 * Imports precast components from a parts library onto picked elements, limited to the kinds
 * switched on in six static flags. Further static options (concrete, steel, embedded parts and
 * their names, 180-degree rotation) default here, and other code can change them. BeforeSelect
 * shows a parameter form once and AfterSelect disposes it. A point pick tries the kinds in fixed
 * order until an import call succeeds, a window pick hands all six flags to one RectInputPMPrecast
 * call, and elements picked in 3D go through the nested name filter to InputPrecast.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using System.Collections.Generic;

namespace PrivoNia
{
	// 从构件库导入
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	class TEleInputPreLib : TSelectPointElement
	{
		/// <summary>
		/// Null whenever the form is not shown; the finalizer closes it only if it is still set.
		/// </summary>
		private FormParamPrecastParts m_formParam = null;
		/// <summary>
		/// Static so the nested filter can read them without an instance; values persist between
		/// runs.
		/// </summary>
		public static bool m_bCol = true;
		public static bool m_bWall = true;
		public static bool m_bBeam = true;
		public static bool m_bSlab = true;
		public static bool m_bGraph = true;
		public static bool m_bStair = true;

		public static bool m_bConcrete =false;
		public static bool m_bSteel=true;
		public static bool m_bEmbededPart=true;
		/// <summary>
		/// Comma-separated list that holds four names by default.
		/// </summary>
		public static string m_szEmbededPartName="套筒,吊钉,吊杆,螺母";
		public static bool m_bRot180=false;
		public TEleInputPreLib()
		{
			m_sCommandName = "从部品库导入";
			m_sPrompts.Add("单选要导入的预制构件[按ESC键退出]");
			m_sPrompts.Add("窗选要导入的预制构件[按ESC键退出]");
			m_sPrompts.Add("交选要导入的预制构件[按ESC键退出]");
			m_bAllWindow = true;
			m_bReadAxis = false;
			m_bReadWall = false;
			m_bReadCol = false;
			m_bReadBeam = false;
			m_bReadSlab = false;
		}
		/// <summary>
		/// Finalizers run on the garbage collector's thread, so closing goes through
		/// CloseOnUiThread.
		/// </summary>
		~TEleInputPreLib()
		{
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}
		/// <summary>
		/// The form is created only on the first call; afterwards it is only re-shown, and then
		/// focus returns to the MDI client window.
		/// </summary>
		protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
		{
			if (m_formParam == null)
			{
				m_formParam = new FormParamPrecastParts(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false)
				m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
			return Result.Succeeded;
		}
		/// <summary>
		/// Relies on BeforeSelect having run, since m_formParam is used without a null check;
		/// clearing it makes the next run build a new form.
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
			// Restricts the search to generic-model family instances.
			FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
			info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
			double fAreaX = 0, fAreaY = 0;
			// The picked user coordinate is converted to device space before hit testing.
			TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref fAreaX, ref fAreaY);
			// Kinds are tried as column, wall, beam, slab, stair, other; a disabled flag skips its
			// call, and the chain stops at the first call that returns true.
			if (m_bCol && TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "预制柱")) {; }
			else if (m_bWall && TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "预制墙")) {; }
			else if (m_bBeam && TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "预制梁")) {; }
			else if (m_bSlab && TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "叠合底板")) {; }
			else if (m_bStair && TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "预制楼梯")) {; }
			else if (m_bGraph) TGsGlobal.States.GraphGroup.SingleInputPMPrecast(info, fAreaX, fAreaY, uplevel, "其它预制构件");

			// Always Succeeded, whatever the import calls returned.
			return result;
		}
		/// <summary>
		/// Both corners are converted, then the enabled kinds are all passed in a single call
		/// instead of one call per kind.
		/// </summary>
		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
			FilteredElementCollector info = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
			info.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
			double fAreaX1 = 0, fAreaY1 = 0, fAreaX2 = 0, fAreaY2 = 0;
			TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref fAreaX1, ref fAreaY1);
			TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref fAreaX2, ref fAreaY2);
			TGsGlobal.States.GraphGroup.RectInputPMPrecast(info, fAreaX1, fAreaY1, fAreaX2, fAreaY2, uplevel, bRectCross, m_bCol, m_bWall, m_bBeam, m_bSlab, m_bStair, m_bGraph);
			return Result.Succeeded;
		}
		// 选择过滤器
		public class TInputPrecastSelectionFilter : ISelectionFilter
		{
			/// <summary>
			/// Accepts only objects whose runtime type is exactly FamilyInstance and whose family
			/// name carries an enabled kind's keyword. The other-kind rule needs 预制 in the name and
			/// none of the beam, column, wall or stair keywords, so GS-预制墙 with m_bWall false is
			/// rejected.
			/// </summary>
			public bool AllowElement(Element ele)
			{
				if (ele.GetType() == typeof(FamilyInstance))
				{
					FamilyInstance familyInstance = (FamilyInstance)ele;
					if (m_bSlab && familyInstance.Symbol.Family.Name.Contains("叠合底板")) return true;
					if (m_bBeam && familyInstance.Symbol.Family.Name.Contains("预制梁")) return true;
					if (m_bCol && familyInstance.Symbol.Family.Name.Contains("预制柱")) return true;
					if (m_bWall && familyInstance.Symbol.Family.Name.Contains("预制墙")) return true;
					if (m_bStair && familyInstance.Symbol.Family.Name.Contains("预制楼梯")) return true;
					if (m_bGraph && 
						!familyInstance.Symbol.Family.Name.Contains("预制梁") && 
						!familyInstance.Symbol.Family.Name.Contains("预制柱") && 
						!familyInstance.Symbol.Family.Name.Contains("预制墙") && 
						!familyInstance.Symbol.Family.Name.Contains("预制楼梯") && 
						familyInstance.Symbol.Family.Name.Contains("预制")) return true;
				}
				return false;
			}
			/// <summary>
			/// Rejecting all references limits picking to whole elements.
			/// </summary>
			public bool AllowReference(Reference refer, XYZ point)
			{
				return false;
			}
		}
		public override void SetSelFilter()
		{
			m_selFilter = new TInputPrecastSelectionFilter();
		}
		/// <summary>
		/// The list is passed on without checking the kind flags again.
		/// </summary>
		protected override Result ProcessFor3D(IList<Element> eList)
		{
			TGsGlobal.States.GraphGroup.InputPrecast(eList);

			return Result.Succeeded;
		}
	}
}

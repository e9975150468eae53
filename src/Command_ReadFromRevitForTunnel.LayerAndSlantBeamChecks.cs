using System;
using System.Windows.Controls;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GS = PrivoNiaTools;
using GsNetTools;

#if r2018 || r2019
using ElementId_CS = Autodesk.Revit.DB.ElementId;
#elif r2020 || r2021
using ElementId_CS = System.Int32;
#endif

namespace PrivoNia
{
	/// <summary>
	/// トンネル1機種用
	/// </summary>
	public partial class Command_ReadFromRevitForTunnel : IExternalCommand
	{
		//指定したパラメータの値が指定のレイヤと一致していたらTrue
		public bool JudgeInLayer(Element elem, int iStdLayerId)
		{
			Parameter prmLayer = elem.LookupParameter(m_sParameterName);
			if (prmLayer != null
				&& prmLayer.AsString() == m_LayerInfo[iStdLayerId].sTopLayerName)
				return true;

			if (elem.GetType() == typeof(Wall))
			{
				Parameter prmLayerMass = elem.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
				if (prmLayerMass != null && TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(prmLayerMass.AsElementId()) is Level levelMass
					&& levelMass.Name == m_LayerInfo[iStdLayerId].sTopLayerName)
					return true;
			}
			else if (elem.GetType() == typeof(Floor))
			{
				Parameter prmLayerMass = elem.get_Parameter(BuiltInParameter.LEVEL_PARAM);
				if (prmLayerMass != null && TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(prmLayerMass.AsElementId()) is Level levelMass
						&& levelMass.Name == m_LayerInfo[iStdLayerId].sTopLayerName)
					return true;
			}
			else if (elem.GetType() == typeof(FamilyInstance))
			{
				FamilyInstance oFamilyInstance = (FamilyInstance)elem;

				if (oFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
				{
					Parameter prmLayerMass = elem.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
					if (prmLayerMass != null && TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(prmLayerMass.AsElementId()) is Level levelMass
						&& levelMass.Name == m_LayerInfo[iStdLayerId].sTopLayerName)
						return true;
				}
				else if (oFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
				{
					Parameter prmLayerMass = elem.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
					if (prmLayerMass != null && TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(prmLayerMass.AsElementId()) is Level levelMass
						  && levelMass.Name == m_LayerInfo[iStdLayerId].sTopLayerName)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 直線の梁が傾斜しているか、床上面から離れているときTrue
		/// </summary>
		private bool IsSlantBeam(Arc arcCurve, int iStdLayerId, float fStartPointZ, float fEndPointZ, float fFloorTopZ, float fFloorBottomZ, float fTopLayerZOfSameStdLayer)
		{
			if (arcCurve != null) //円弧
				return false;

			if (Math.Abs(fStartPointZ - fEndPointZ) > 0.1f)
			{
				//梁の始点と終点のZ座標の値が0.1以上差があったら、傾斜している
				return true;
			}
			else if (Math.Abs(fEndPointZ - fFloorTopZ) <= 1.001)
			{
				return false;
			}

			//それ以外
			return true;
		}
	}
}

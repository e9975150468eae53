using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNiaTools
{
	public static class RevitCommon
	{
		public static Color WinColorToRevitColor(System.Drawing.Color winColor)
		{
			return new Color(winColor.R, winColor.G, winColor.B);
		}

		// The element's material when it has exactly one (paint left out), else null.
		public static Material GetSingleMaterial(Document doc, Element pEle)
		{
			ICollection<ElementId> ids = pEle.GetMaterialIds(false);
			if (ids.Count != 1)
				return null;
			foreach (ElementId id in ids)
				return doc.GetElement(id) as Material;
			return null;
		}

		// The family of the category already in the document that was loaded from sFilePath
		// (a family is named after its file).
		public static Family FindFamily(Document doc, BuiltInCategory category, string sFilePath)
		{
			string sName = Path.GetFileNameWithoutExtension(sFilePath);
			FilteredElementCollector collector = new FilteredElementCollector(doc);
			collector.OfClass(typeof(Family));
			foreach (Element ele in collector.ToElements())
			{
				Family family = ele as Family;
				if (family != null && family.Name == sName && family.FamilyCategory != null
					&& family.FamilyCategory.Id.IntegerValue == (int)category)
					return family;
			}
			return null;
		}

		// Formula of each family parameter driven by one, by parameter name. The family editor
		// cannot open while pTrans is open, so it is committed first and started again after.
		public static Dictionary<string, string> GetParameterFormula(Document doc, Family family, Transaction pTrans)
		{
			Dictionary<string, string> formulas = new Dictionary<string, string>();
			if (family == null)
				return formulas;
			bool bRestart = pTrans != null && pTrans.GetStatus() == TransactionStatus.Started;
			if (bRestart)
				pTrans.Commit();
			Document famDoc = doc.EditFamily(family);
			foreach (FamilyParameter param in famDoc.FamilyManager.Parameters)
			{
				if (!string.IsNullOrEmpty(param.Formula))
					formulas[param.Definition.Name] = param.Formula;
			}
			famDoc.Close(false);
			if (bRestart)
				pTrans.Start();
			return formulas;
		}
	}

	public static class RevitColor
	{
		public static Color RED
		{
			get { return new Color(255, 0, 0); }
		}

		public static bool RevitColorIsEqual(Color color1, Color color2)
		{
			if (!color1.IsValid || !color2.IsValid)
				return color1.IsValid == color2.IsValid;
			return color1.Red == color2.Red && color1.Green == color2.Green && color1.Blue == color2.Blue;
		}
	}
}

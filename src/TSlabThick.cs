using System;
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{
	/// <summary>
	/// Slab thickness text of the structural drawing (graph type 18); thick is in metres.
	/// </summary>
	public class TSlabThick : TWGraph
	{
		public float thick;
		public float angle;
		public TStrPos thickpos = new TStrPos();

		public TSlabThick()
		{
			graphtype = (sbyte)EGraphType.gt_SlabThick;
		}

		public override void Write(BinaryWriter stream)
		{
			stream.Write(graphtype);
			stream.Write(number);
			CyriLin.WriteString(stream, m_szGraphLayerName, 64);
			stream.Write(thickpos.x);
			stream.Write(thickpos.y);
			stream.Write(thick);
			stream.Write(angle);
		}

		public override bool Read(BinaryReader stream)
		{
			number = stream.ReadInt16();
			m_szGraphLayerName = CyriLin.ReadString(stream, 64);
			thickpos.x = stream.ReadSingle();
			thickpos.y = stream.ReadSingle();
			thick = stream.ReadSingle();
			angle = stream.ReadSingle();
			return true;
		}

		// Writes the thickness into the slab's "板厚" parameter and tags it in pView, the same
		// way TSlabHeigh.FormSlabHeigh does for the elevation.
		public void FormSlabThick(TSlab pSlab, View pView)
		{
			string[] szPara = { "板厚" };
			string[] szValue = { "h=" + ((int)Math.Round(thick * 1000)).ToString() };
			string[] szDescribe = { "" };
			TGsGlobal.States.GraphGroup.ModEleProperty(pSlab.m_ele, szPara, szValue, szDescribe);

			float fAngleCosa = (float)Math.Cos(angle * 3.1415926f / 180);
			float fAngleSina = (float)Math.Sin(angle * 3.1415926f / 180);
			float fx = thickpos.x - 0.5f * thickpos.h * fAngleSina;
			float fy = thickpos.y + 0.5f * thickpos.h * fAngleCosa;
			float fAngle = angle;
			bool bHor = true;
			if (Math.Abs(fAngle - 90) < 0.1)
			{
				fAngle = 0;
				bHor = false;
			}
			IndependentTag pTag = pSlab.AddATag(pView, fx, fy, (int)GraphStateType.SlabSizeTag, bHor);
			if (pTag != null)
				TGsGlobal.States.GraphGroup.SetEleAngle(pTag, fAngle);
		}
	}
}

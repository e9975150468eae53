using System;
using System.IO;

namespace PrivoNia
{
	/// <summary>
	/// Branch (limb) of a wall in the drawing: its centre line from (x1,y1) to (x2,y2) and its
	/// width. Stored with line type 1.
	/// </summary>
	public class TBranch : TLine
	{
		public float x1, y1;
		public float x2, y2;
		public float m_fWide = 0.2f;

		public TBranch()
		{
			type = 1;
		}

		public override void Write(BinaryWriter stream)
		{
			stream.Write(type);
			stream.Write((sbyte)(left ? 1 : 0));
			stream.Write((sbyte)(right ? 1 : 0));
			stream.Write(num1);
			stream.Write(num2);
			stream.Write(x1);
			stream.Write(y1);
			stream.Write(x2);
			stream.Write(y2);
			stream.Write(m_fWide);
		}

		// The type byte has already been read by the caller.
		public override bool Read(BinaryReader stream)
		{
			left = stream.ReadSByte() == 1;
			right = stream.ReadSByte() == 1;
			num1 = stream.ReadInt16();
			num2 = stream.ReadInt16();
			x1 = stream.ReadSingle();
			y1 = stream.ReadSingle();
			x2 = stream.ReadSingle();
			y2 = stream.ReadSingle();
			m_fWide = stream.ReadSingle();
			return true;
		}

		// True when (x,y) lies on the branch: between its ends and within half its width of
		// the centre line.
		public override bool OnLine(float x, float y)
		{
			float dx = x2 - x1, dy = y2 - y1;
			float fLen = (float)Math.Sqrt(dx * dx + dy * dy);
			if (fLen < 0.001f)
				return Math.Abs(x - x1) <= 0.5f * m_fWide && Math.Abs(y - y1) <= 0.5f * m_fWide;
			float fAlong = ((x - x1) * dx + (y - y1) * dy) / fLen;
			float fAcross = Math.Abs((x - x1) * dy - (y - y1) * dx) / fLen;
			return fAlong >= -0.001f && fAlong <= fLen + 0.001f && fAcross <= 0.5f * m_fWide + 0.001f;
		}

		public override float GetWide()
		{
			return m_fWide;
		}
	}
}

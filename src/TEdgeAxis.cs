using System.IO;

namespace PrivoNia
{
	/// <summary>
	/// Edge axis of the drawing (graph type 13): an axis line from (x1,y1) to (x2,y2) named title.
	/// </summary>
	public class TEdgeAxis : TWGraph
	{
		public string title = "";
		public float x1, y1;
		public float x2, y2;

		public TEdgeAxis()
		{
			graphtype = (sbyte)EGraphType.gt_GEdgeAxis;
		}

		public override void Write(BinaryWriter stream)
		{
			stream.Write(graphtype);
			stream.Write(number);
			CyriLin.WriteString(stream, m_szGraphLayerName, 64);
			stream.Write(x1);
			stream.Write(y1);
			stream.Write(x2);
			stream.Write(y2);
			CyriLin.WriteString(stream, title, 10);
		}

		public override bool Read(BinaryReader stream)
		{
			number = stream.ReadInt16();
			m_szGraphLayerName = CyriLin.ReadString(stream, 64);
			x1 = stream.ReadSingle();
			y1 = stream.ReadSingle();
			x2 = stream.ReadSingle();
			y2 = stream.ReadSingle();
			title = CyriLin.ReadString(stream, 10);
			return true;
		}
	}
}

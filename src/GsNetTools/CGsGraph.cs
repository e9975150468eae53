using System;
using System.Collections.Generic;
using System.Drawing;

namespace GsNetTools
{
	/// <summary>
	/// A graph drawn on a GsCanvas: a polyline in space with a colour and a line width.
	/// </summary>
	public abstract class CGsGraph
	{
		public Color Color = Color.White;

		public double LineWidth = 1.0;

		// The points that draw the graph, joined in order.
		public abstract List<CDouble3DPoint> GetPolyline();
	}

	/// <summary>
	/// The graphs shown on a GsCanvas and their bounding box.
	/// </summary>
	public class CSimpleWorkStation
	{
		public List<CGsGraph> m_pGraphs = new List<CGsGraph>();

		private CDoubleBox m_pBounding = new CDoubleBox();

		public void AddGraph(CGsGraph graph)
		{
			m_pGraphs.Add(graph);
		}

		public void CalcBounding()
		{
			CDoubleBox box = null;
			foreach (CGsGraph graph in m_pGraphs)
			{
				foreach (CDouble3DPoint p in graph.GetPolyline())
				{
					if (box == null)
						box = new CDoubleBox(p.x, p.y, p.z, p.x, p.y, p.z);
					else
						box.UnionPoint(p);
				}
			}
			m_pBounding = box ?? new CDoubleBox();
		}

		public CDoubleBox GetBounding()
		{
			return m_pBounding;
		}

		public void SetBounding(CDoubleBox box)
		{
			m_pBounding = box;
		}

		// Draws every graph as its polyline; toDevice maps a model point to the canvas.
		public void Draw(Graphics g, Func<CDouble3DPoint, PointF> toDevice)
		{
			foreach (CGsGraph graph in m_pGraphs)
			{
				List<CDouble3DPoint> points = graph.GetPolyline();
				if (points.Count < 2)
					continue;
				PointF[] pDevice = points.ConvertAll(p => toDevice(p)).ToArray();
				using (Pen pen = new Pen(graph.Color, (float)graph.LineWidth))
				{
					g.DrawLines(pen, pDevice);
				}
			}
		}
	}
}

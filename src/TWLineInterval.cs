/*
 * Holds one linear dimension of a construction drawing: the two measured points, the two ends of
 * the dimension line, the text and its position, and the axis-extension flag. The fields are saved
 * to and loaded from a binary stream in a fixed order. The Revit references to the measured points
 * are not stored, so after Read, GetReference must find them again among the drawn lines. Show
 * then passes those references, together with the coordinates, text and text position, to the
 * canvas to draw.
 */
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 施工图直线尺寸标注: 测点(m_fLineX1,m_fLineY1)-(m_fLineX2,m_fLineY2), 尺寸线端点(x1,y1)-(x2,y2), 文字位置charpos。
    /// </summary>
    public class TWLineInterval : TWGraph
    {
        public float x1, y1, x2, y2;                            //尺寸线两端
        public float m_fLineX1, m_fLineY1, m_fLineX2, m_fLineY2;  //两测点
        public TStrPos charpos = new TStrPos();                 //文字位置
        public sbyte edgeaxis;                                  //轴线延伸标志
        public string interval = "";                            //标注文字
        /// <summary>
        /// Both stay null until GetReference runs, and also when no Grid or curve line passes
        /// through the measured point.
        /// </summary>
        public Reference m_pRef1, m_pRef2;                      //测点所在轴线或线的参照, 没有时为null

        public TWLineInterval()
        {
            graphtype = (sbyte)EGraphType.gt_GLinInterval;
        }

        public override void Write(BinaryWriter stream)
        {
            // Write puts graphtype first, but Read starts at number, so the caller must consume
            // the type byte before calling Read; every later field must keep the same order and
            // type in both methods.
            stream.Write(graphtype);
            stream.Write(number);
            // The 64 here and the 32 for the text are width arguments given to CyriLin, and Read
            // must pass the same values or every field after them is misread.
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(edgeaxis);
            stream.Write(x1); stream.Write(y1); stream.Write(x2); stream.Write(y2);
            stream.Write(m_fLineX1); stream.Write(m_fLineY1); stream.Write(m_fLineX2); stream.Write(m_fLineY2);
            CyriLin.WriteString(stream, interval, 32, null);
            stream.Write(charpos.x); stream.Write(charpos.y);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            edgeaxis = stream.ReadSByte();
            x1 = stream.ReadSingle(); y1 = stream.ReadSingle(); x2 = stream.ReadSingle(); y2 = stream.ReadSingle();
            m_fLineX1 = stream.ReadSingle(); m_fLineY1 = stream.ReadSingle(); m_fLineX2 = stream.ReadSingle(); m_fLineY2 = stream.ReadSingle();
            interval = CyriLin.ReadString(stream, 32, null);
            charpos.x = stream.ReadSingle(); charpos.y = stream.ReadSingle();
            return true;
        }

        //两测点
        public void GetIntervalPoint(out float fx1, out float fy1, out float fx2, out float fy2)
        {
            fx1 = m_fLineX1; fy1 = m_fLineY1; fx2 = m_fLineX2; fy2 = m_fLineY2;
        }

        //取两测点所在的轴线或线(pLineHead)作为标注参照
        public void GetReference(Level pLevel, TLinkedList<TGraph> pLineHead, TLinkedList<Element> pColWallHead)
        {
            // Each point is matched on its own, so one end can find a reference while the other
            // stays null.
            m_pRef1 = FindReference(pLineHead, m_fLineX1, m_fLineY1);
            m_pRef2 = FindReference(pLineHead, m_fLineX2, m_fLineY2);
        }

        /// <summary>
        /// Returns a reference from the first graph in the list that has an element set, whose
        /// OnGraph accepts the point, and whose element is a Grid or a CurveElement. A matching
        /// graph with any other element type is skipped and the search goes on. A Grid gives a new
        /// Reference to the element, and a curve element gives its geometry curve's reference. The
        /// result is null when the list is null or nothing fits.
        /// </summary>
        public static Reference FindReference(TLinkedList<TGraph> pLineHead, float x, float y)
        {
            if (pLineHead == null)
                return null;
            foreach (TGraph pGraph in pLineHead)
            {
                if (pGraph.m_ele == null || !pGraph.OnGraph(x, y))
                    continue;
                if (pGraph.m_ele is Grid)
                    return new Reference(pGraph.m_ele);
                if (pGraph.m_ele is CurveElement)
                    return ((CurveElement)pGraph.m_ele).GeometryCurve.Reference;
            }
            return null;
        }

        public override void Show(View pView = null, double dDeviceZ = 0)
        {
            // Assigns the saved layer name before the draw call, and hands over m_pRef1 and
            // m_pRef2 as they stand, null if GetReference was not called.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer(m_szGraphLayerName);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(m_pRef1, m_pRef2, m_fLineX1, m_fLineY1, m_fLineX2, m_fLineY2,
                x1, y1, x2, y2, charpos, interval);
        }
    }
}

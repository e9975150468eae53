/*
 * Two plan annotations that save themselves to a binary stream and load themselves back.
 * TSlabHeigh is a slab-top elevation label: Show draws its text, Order places it inside the slab
 * under its position through LookAPos, OverLap tests it against another text box, and
 * FormSlabHeigh writes the text into a Revit element property and adds a tag. TGraphEdge is a slab
 * edge record with its label text and position. As in the other classes, Write starts with the
 * graph type tag and Read starts at number.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    public class TSlabHeigh : TWGraph            //结构 板顶板标高
    {
        public float heigh;					 //板顶标高值
        public float angle;					 //板顶标高旋转角度
        public TStrPos heighpos = new TStrPos();	//板顶标高字符串坐标
        public TSlabHeigh()
        {
            graphtype = WGraphType.G_SLABHEIGH;
        }
        ~TSlabHeigh()
        {
            heighpos = null;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64);
            stream.Write(heighpos.x);
            stream.Write(heighpos.y);
            stream.Write(heigh);
            stream.Write(angle);
        }
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            heighpos.x = stream.ReadSingle();
            heighpos.y = stream.ReadSingle();
            heigh = stream.ReadSingle();
            angle = stream.ReadSingle();
            return true;
        }
        /// <summary>
        /// Returns false when strpos == heighpos, so the label is not reported as overlapping
        /// itself. Otherwise the box test uses the label's angle and the same flag value that Order
        /// passes to LookAPos.
        /// </summary>
        public override bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle)
        {
            if (strpos == heighpos) return false;
            if (heighpos.OverLap(angle, 0x00000006, x, y, h, l, cosangle, sinangle) == true) return true;
            return false;
        }
        /// <summary>
        /// Uses heighpos.h and heighpos.l, which Show overwrites through DrawOnDMiddle's out
        /// arguments, so their values come from the last Show. Outside 11G101 mode the label is
        /// shifted by half its height at right angles to its angle and its height is enlarged 1.5×
        /// before LookAPos. Afterwards the same shift is subtracted and the height restored,
        /// keeping whatever position LookAPos leaves. Example: angle 0, h = 2 gives fDisc 0 and a y
        /// shift of −1, with h = 3 during LookAPos.
        /// </summary>
        public override void Order(sbyte chOverLap = 1)
        {
            TWSlab pSlab = TGsGlobal.WStates.GraphGroup.OnSlab(heighpos.x, heighpos.y);
            // With no slab under the label's position there is nothing to place it in, so the
            // label stays where it is.
            if (pSlab == null) return;
            float fAngleSina, fAngleCosa, fDisc;
            fDisc = fAngleCosa = 0;

            if (!TGsGlobal.WStates.ShowParameter.b11G101Slab)
            {
                fAngleSina = angle * 3.1415926f / 180;
                fDisc = 0.5f * heighpos.h * (float)Math.Sin(fAngleSina);
                fAngleCosa = -0.5f * heighpos.h * (float)Math.Cos(fAngleSina);
                heighpos.x += fDisc;
                heighpos.y += fAngleCosa;

                heighpos.h *= 1.5f;
            }

            pSlab.LookAPos(heighpos, angle, 0x00000006, -0.5f * heighpos.l, 0);

            if (!TGsGlobal.WStates.ShowParameter.b11G101Slab)
            {
                heighpos.x -= fDisc;
                heighpos.y -= fAngleCosa;

                heighpos.h /= 1.5f;
            }
        }
        public override void Show(Autodesk.Revit.DB.View pView = null, double dDeviceZ = 0)
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer(m_szGraphLayerName);

            // Text rule: |heigh| < 0.001 shows "   H   "; 0.3 shows "H+0.3"; −0.45 shows "H-0.45",
            // because ToString supplies the minus sign. In 11G101 mode this is replaced by
            // "(0.3)".
            string szOutput;
            if (Math.Abs(heigh) < 0.001f)
                szOutput = "   H   ";
            else if (heigh > 0) szOutput = "H+" + heigh.ToString();
            else szOutput = "H" + heigh.ToString();

            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.slabheigh, angle,
                TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

            float fx = heighpos.x;
            float fy = heighpos.y;
            if (TGsGlobal.WStates.ShowParameter.b11G101Slab)
            {
                szOutput = string.Format("({0})", heigh);
                // The 11G101 branch returns early, so it must delete the font itself; the normal
                // path deletes it below.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fx, fy, szOutput, out heighpos.h, out heighpos.l,
                    DrawFlag.SETBACK | DrawFlag.UPBACK);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                return;
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fx, fy, szOutput, out heighpos.h, out heighpos.l,
                DrawFlag.SETBACK | DrawFlag.UPBACK);

            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }
        //创建班标高族实例
        public void FormSlabHeigh(TSlab pSlab, Autodesk.Revit.DB.View pView)
        {
            // Uses the same text rule as Show, stores it in the slab element's "板标高" property,
            // then adds a tag. The tag is placed half the label height from heighpos in the
            // opposite direction to Order's shift: at angle 0 with h = 2 it lands at y + 1.
            string szOutput;
            if (Math.Abs(heigh) < 0.001f)
                szOutput = "   H   ";
            else if (heigh > 0) szOutput = "H+" + heigh.ToString();
            else szOutput = "H" + heigh.ToString();

            string[] szPara = { "板标高" };
            string[] szValue = { (szOutput) };
            string[] szDescribe = { "" };

            TGsGlobal.States.GraphGroup.ModEleProperty(pSlab.m_ele, szPara, szValue, szDescribe);

            float fx, fy;
            float fAngleCosa = (float)Math.Cos(angle * 3.1415926f / 180);
            float fAngleSina = (float)Math.Sin(angle * 3.1415926f / 180);
            fx = heighpos.x - 0.5f * heighpos.h * fAngleSina;
            fy = heighpos.y + 0.5f * heighpos.h * fAngleCosa;
            float fAngle = 0;
            fAngle = angle;

            bool bHor = true;
            // Angles within 0.1° of 90 create a non-horizontal tag with rotation 0 instead of
            // rotating a horizontal one. The rotation is applied only when AddATag returns a tag.
            if (Math.Abs(fAngle - 90) < 0.1)
            {
                fAngle = 0;
                bHor = false;
            }

            IndependentTag pTag = pSlab.AddATag(pView, fx, fy, (int)RebarSizeType.TYPE102DIM, bHor);//标注高度

            if(pTag!= null)
                TGsGlobal.States.GraphGroup.SetEleAngle(pTag, fAngle);//设置标高角度
        }
    }
    //反坎
    public class TGraphEdge : TWGraph
    {
        public TStrPos charpos;//字符坐标
        public string describe;//描述
        public string interval;//防水板间距
        public float x1, y1;//左点坐标
        public float x2, y2;//右点坐标
        public float angle;//字符旋转角度
        public sbyte edge;//反坎类型 0下反坎 1上翻边
        public sbyte despos;//反坎 字符文字相对位置  1上 2下 3左 4右
        /// <summary>
        /// A slab edge element: edge selects a lower or upper edge, despos places the text, and
        /// interval and describe are free text.
        /// </summary>
        public TGraphEdge()
        {
            graphtype = WGraphType.G_GRAPHEDGE;
            charpos = new TStrPos();
        }
        ~TGraphEdge()
        {
            charpos = null;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64);
            stream.Write(edge);
            stream.Write(despos);
            stream.Write(x1);
            stream.Write(y1);
            stream.Write(x2);
            stream.Write(y2);
            stream.Write(angle);
            // interval and describe are written with widths 7 and 12, and Read uses the same
            // widths; the two must stay equal. They sit between angle and the label position.
            CyriLin.WriteString(stream, interval, 7);
            CyriLin.WriteString(stream, describe, 12);

            stream.Write(charpos.x);
            stream.Write(charpos.y);
        }
        /// <summary>
        /// Reads the same order as Write, starting at number because the tag is already consumed;
        /// it always returns true.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            edge = stream.ReadSByte();
            despos = stream.ReadSByte();
            x1 = stream.ReadSingle();
            y1 = stream.ReadSingle();
            x2 = stream.ReadSingle();
            y2 = stream.ReadSingle();
            angle = stream.ReadSingle();
            interval = CyriLin.ReadString(stream, 7);
            describe = CyriLin.ReadString(stream, 12);

            charpos.x = stream.ReadSingle();
            charpos.y = stream.ReadSingle();

            return true;
        }
    }
}

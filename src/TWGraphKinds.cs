/*
 * Defines drawing elements that derive from TWGraph, each with a numeric graphtype set in its
 * constructor, and that save and load themselves through BinaryWriter and BinaryReader. Write puts
 * out graphtype, then number, then a layer name written by CyriLin.WriteString with size 64, then
 * the element's own fields. Read starts at number, so the caller must have consumed graphtype
 * before choosing the class, and each Read must mirror its Write field for field. Show methods
 * draw on TGsGlobal.WStates.DrawWindow.CanvasWin by setting a pen or font, drawing, then releasing
 * it. When given a view, the slab bottom bar places a Revit family instance instead, and it shares
 * its parameters with the global TGsGlobal.WStates.Parameter.Brein block.
 */
namespace PrivoNia
{
    using Autodesk.Revit.DB;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Slab bottom bar stored as a segment from (x1,y1) to (x2,y2), with a label at steelpos; Show
    /// writes the drawn label height and length back into steelpos, and OverLap uses them.
    /// </summary>
    public class TBreinforce : TWGraph //墙柱板底筋
    {
        /// <summary>
        /// Show does nothing unless this is greater than 0; OverLap also skips hidden bars unless
        /// ShowParameter.allslabreinforce is set.
        /// </summary>
        public sbyte show; //显示或不显示
        public float x1;
        public float y1;
        public float x2;
        public float y2;
        public sbyte type; //钢筋种类
        public sbyte diameter;//板钢筋直径
        public short interval;//板钢筋间距
        /// <summary>
        /// Label anchor; only x and y are persisted, while h and l are filled when Show draws the
        /// label or number.
        /// </summary>
        public TStrPos steelpos = new TStrPos();
        /// <summary>
        /// Passed to NoMarkBottomSteel; Write and Read leave it out, and in this class only
        /// StatesToSize sets it.
        /// </summary>
        public float m_fT;//厚度
        public int m_iGLDELementID;//板ID：Revit布置
        public TLinkedList<TGsCorner> m_pGsCornerHead;
        /// <summary>
        /// Defaults are type 1, diameter 8, interval 100 and shown, so a new bar is labelled with
        /// the type 1 steel prefix followed by 8@100.
        /// </summary>
        public TBreinforce()
        {
            this.type = 1;
            this.diameter = 8;
            this.interval = 100;
            this.show = 1;
            this.graphtype = 7;//墙柱构件的图素序号
        }

        ~TBreinforce()
        {
        }

        /// <summary>
        /// Record order is graphtype, number, layer name, four endpoint floats, then show, type and
        /// diameter as one byte each, interval as a short, and label x and y. Read must consume
        /// exactly this order after graphtype.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(x1);
            stream.Write(y1);
            stream.Write(x2);
            stream.Write(y2);
            stream.Write(show);
            stream.Write(type);
            stream.Write(diameter);
            stream.Write(interval);
            stream.Write(steelpos.x);
            stream.Write(steelpos.y);
        }
        
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.x1 = stream.ReadSingle();
            this.y1 = stream.ReadSingle();
            this.x2 = stream.ReadSingle();
            this.y2 = stream.ReadSingle();
            this.show = stream.ReadSByte();
            this.type = stream.ReadSByte();
            this.diameter = stream.ReadSByte();
            this.interval = stream.ReadInt16();
            this.steelpos.x = stream.ReadSingle();
            this.steelpos.y = stream.ReadSingle();
            // Bars whose angle lies above 92 and up to 272 degrees get their ends exchanged, so a
            // bar at 180 is stored pointing the other way. Angles from 90 to 92 stay as read.
            float angle = TGsGlobal.GetAngle(this.x1, this.y1, this.x2, this.y2);
            if ((angle > 92f) && (angle <= 272f))//修改旋转180度就乱了
            {
                float num2 = this.x1;
                this.x1 = this.x2;
                this.x2 = num2;
                num2 = this.y1;
                this.y1 = this.y2;
                this.y2 = num2;
            }
            return true;
        }

        /// <summary>
        /// Copies this bar into the shared Parameter.Brein block field by field, including m_fT;
        /// StatesToSize is the reverse. steelpos is copied by coordinates, so the two objects keep
        /// separate TStrPos instances.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Brein.show = this.show;
            TGsGlobal.WStates.Parameter.Brein.x1 = this.x1;
            TGsGlobal.WStates.Parameter.Brein.y1 = this.y1;
            TGsGlobal.WStates.Parameter.Brein.x2 = this.x2;
            TGsGlobal.WStates.Parameter.Brein.y2 = this.y2;
            TGsGlobal.WStates.Parameter.Brein.type = this.type;
            TGsGlobal.WStates.Parameter.Brein.diameter = this.diameter;
            TGsGlobal.WStates.Parameter.Brein.interval = this.interval;
            TGsGlobal.WStates.Parameter.Brein.steelpos.x = this.steelpos.x;
            TGsGlobal.WStates.Parameter.Brein.steelpos.y = this.steelpos.y;
            TGsGlobal.WStates.Parameter.Brein.m_fT = this.m_fT;
        }
        
        /// <summary>
        /// Loads the fields back from the shared block; the h and l of steelpos are left as they
        /// were.
        /// </summary>
        public override void StatesToSize()
        {
            this.show = TGsGlobal.WStates.Parameter.Brein.show;
            this.x1 = TGsGlobal.WStates.Parameter.Brein.x1;
            this.y1 = TGsGlobal.WStates.Parameter.Brein.y1;
            this.x2 = TGsGlobal.WStates.Parameter.Brein.x2;
            this.y2 = TGsGlobal.WStates.Parameter.Brein.y2;
            this.type = TGsGlobal.WStates.Parameter.Brein.type;
            this.diameter = TGsGlobal.WStates.Parameter.Brein.diameter;
            this.interval = TGsGlobal.WStates.Parameter.Brein.interval;
            this.steelpos.x = TGsGlobal.WStates.Parameter.Brein.steelpos.x;
            this.steelpos.y = TGsGlobal.WStates.Parameter.Brein.steelpos.y;
            this.m_fT = TGsGlobal.WStates.Parameter.Brein.m_fT; 
        }
        
        public override void SetShow(sbyte s)
        {
            this.show = s;
        }
        //判断钢筋是否与TStrPos重叠，如果重叠6，返回1
        public override bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle)
        {
            // Three early exits return false: bars whose marking NoMarkBottomSteel suppresses, a
            // query about this bar's own label position, and hidden bars while allslabreinforce is
            // off.
            if (TGsGlobal.WStates.GraphGroup.NoMarkBottomSteel(this.m_fT, this.type, this.diameter, this.interval))
            {
                return false;
            }
            // Compared as object references, so only the same TStrPos instance counts, not another
            // one with equal coordinates.
            if ((object)strpos == (object)this.steelpos)
            {
                return false;
            }
            if (!TGsGlobal.WStates.ShowParameter.allslabreinforce && (this.show <= 0))
            {
                return false;
            }
            //覆盖统计
            //墙柱板底筋编号
            float angle = TGsGlobal.GetAngle(this.x1, this.y1, this.x2, this.y2);
            // First tests this bar's label box, turned by the bar angle, against the given
            // rectangle.
            if (this.steelpos.OverLap(angle, 6, x, y, h, l, cosangle, sinangle))
            {
                return true;
            }
            // Then tests the bar itself as a strip centred on its midpoint, num long along the bar
            // angle and 0.002 times the canvas proportion wide; for example, ends (0,0) and (3,4)
            // give num 5 and centre (1.5,2).
            float num = (float)Math.Sqrt((double)((this.x1 - this.x2) * (this.x1 - this.x2)) + ((this.y1 - this.y2) * (this.y1 - this.y2)));
            float num13 = 0.5f * (this.x1 + this.x2);
            float num14 = 0.5f * (this.y1 + this.y2);
            if (TGsGlobal.WStates.GraphGroup.OverLap(num13, num14, 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion, num, angle, 6, x, y, h, l, cosangle, sinangle))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same Euclidean length as in OverLap; for example, (1,1) to (4,5) gives 5.
        /// </summary>
        public float GetLength()
        {
            return (float)Math.Sqrt((double)((this.x2 - this.x1) * (this.x2 - this.x1)) + ((this.y2 - this.y1) * (this.y2 - this.y1)));
        }

        public short GetAsPerMeter()
        {
            return TGsGlobal.WStates.GraphGroup.GetSlabSteelAsPerMeter(this.type, this.diameter, this.interval);
        }

        /// <summary>
        /// Returns the ends as stored, which is after the direction change made in Read; always
        /// returns true.
        /// </summary>
        public bool GetTwoHead(out float xl, out float yl, out float xr, out float yr)
        {
            xl = this.x1;
            yl = this.y1;
            xr = this.x2;
            yr = this.y2;
            return true;
        }

        /// <summary>
        /// Labels the bar on the canvas, or, when pView is given, places a line-based Revit family
        /// instance and writes the label into its parameters instead of drawing text. Pen and font
        /// are set and released in pairs, and DelGroupName runs at the end.
        /// </summary>
        public override void Show(View pView = null, double dDeviceZ = 0d) 
        {
            if (this.show > 0)
            {
                if (TGsGlobal.WStates.GraphGroup.NoMarkBottomSteel(this.m_fT, this.type, this.diameter, this.interval))//不显示钢筋详图
                {
                    return;
                }
                // Layer for the bar; the label switches to the 板底钢筋字串 layer further down.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板底钢筋");

                // szMarkDescribe holds the text to show. szMarkDescribe1 keeps the full prefix,
                // diameter@interval form from before any lookup shortens it.
                string szMarkDescribe = "";

                string szMarkDescribe1 = "";
                // In this mode the label is resolved up front, so an empty lookup result can
                // cancel drawing before any pen is set.
                if (TGsGlobal.WStates.ShowParameter.bNoDrawBrein && (!TGsGlobal.WStates.ShowParameter.slabdi))//平法
                {
                    // A diameter 6 bar is written as 6.5 when chShow65 is 1; otherwise diameter 8
                    // with interval 150 gives the type prefix followed by 8@150.
                    if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                    {
                        szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), 6.5f, this.interval);
                    }
                    else
                    {
                        szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), this.diameter, this.interval);
                    }
                    szMarkDescribe1 = szMarkDescribe;
                    // LookSimpleShow may replace the text through the ref argument; when it
                    // reports no match, LookSimpleShowForKENTG gets its chance.
                    if (!TGsGlobal.WStates.GraphGroup.LookSimpleShow(ref szMarkDescribe))
                    {
                        TGsGlobal.WStates.GraphGroup.LookSimpleShowForKENTG(this.diameter, this.interval, ref szMarkDescribe);
                    }
                    // An empty result means no label. l is zeroed so the overlap box has no
                    // length, and the return comes before SetPen, so nothing needs releasing.
                    if (szMarkDescribe.Length == 0)
                    {
                        this.steelpos.l = 0f;
                        return;
                    }
                }
                // Pen width comes from chSlabSteelWide unless chPolyNoWidth is 1, which forces 0.
                int wide = TGsGlobal.WStates.ShowParameter.chSlabSteelWide;
                if (TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1)
                {
                    wide = 0;
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, wide, TGsGlobal.WStates.GraphColor.Reinforce);
                // Works on local copies, so the swap below leaves the stored bar unchanged.
                float x1 = this.x1;
                float y1 = this.y1;
                float x2 = this.x2;
                float y2 = this.y2;
                float X = this.steelpos.x;
                float Y = this.steelpos.y;
                float angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
                if ((angle > 92f) && (angle <= 272f))//墙梁配筋说明夹角总是一个锐角
                {
                    float num12 = x1; float temp = y1;
                    x1 = x2; y1 = y2;
                    x2 = num12; y2 = temp;
                    // Turns the angle along with the swap: 100 becomes 280, and 180 becomes 360,
                    // which wraps to 0, so text angles stay below 360.
                    if ((angle += 180f) >= 360f)
                    {
                        angle -= 360f;
                    }
                }

                //Revit布置
                FamilyInstance slab = null;
                //钢筋参数化家族
                if (pView != null)
                {
                    FamilySymbol pFamilySymbol;
                    // With chSteel3Hook at 0, types 3 and 4 take the no-hook symbol; otherwise
                    // type 1 takes the circle-hook symbol and every other type takes
                    // SlabBreinfamilySymbolXieHook. A missing symbol ends Show here.
                    if (TGsGlobal.WStates.ShowParameter.chSteel3Hook == 0 && (this.type == 3 || this.type == 4))
                    {
                        pFamilySymbol = TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolNoHook;
                    }
                    else if (this.type == 1)
                    {
                        pFamilySymbol = TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolCircleHook;
                    }
                    else
                    {
                        pFamilySymbol = TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolXieHook;
                    }
                    if (pFamilySymbol == null) return;
                    // The possibly swapped local ends are converted from user to device
                    // coordinates and placed at height dDeviceZ to form the bound line of the
                    // instance.
                    double dStartX = 0, dStartY = 0, dEndX = 0, dEndY = 0;
                    TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref dStartX, ref dStartY);
                    TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref dEndX, ref dEndY);
                    XYZ pStart = new XYZ(dStartX, dStartY, dDeviceZ);
                    XYZ pEnd = new XYZ(dEndX, dEndY, dDeviceZ);
                    Autodesk.Revit.DB.Line pLine = Autodesk.Revit.DB.Line.CreateBound(pStart, pEnd);
                    // hL is the distance from the label anchor to the start end. It is converted
                    // with Utils.mToFeet and written to both the 编号水平尺寸 and 文字水平尺寸 parameters.
                    float hL = (float)Math.Sqrt((double)((X - x1) * (X - x1)) + ((Y - y1) * (Y - y1)));
                    // The overload that takes a line, a symbol and a view creates a view-specific
                    // line-based instance; the label parameters are set right after it.
                    slab = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pLine, pFamilySymbol, pView);

                    TGsGlobal.States.GraphGroup.ModEleProperty(slab, "编号水平尺寸", Utils.mToFeet(Convert.ToDouble(hL)));
                    TGsGlobal.States.GraphGroup.ModEleProperty(slab, "文字水平尺寸", Utils.mToFeet(Convert.ToDouble(hL)));
                    if (slab == null)
                        return;
                }
                // Releases the bar pen before the text pen is set.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                //画编号
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板底钢筋字串");

                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.Text);
                // bFind records whether a lookup produced the label text. bSort records a
                // ReinfSort match while simplification (slabdi) is on.
                bool bFind = false;
                bool bSort = false;
                if (TGsGlobal.WStates.ShowParameter.slabdi)//板底筋简化
                {
                    // The first ReinfSort entry with the same diameter and interval, at index j,
                    // gives the letter 'A'+j; for example, j 2 gives C.
                    for (short j = 0; j < TGsGlobal.WStates.ReinfSort.number; j++)
                    {
                        if ((this.diameter == TGsGlobal.WStates.ReinfSort.diameter[j]) && (this.interval == TGsGlobal.WStates.ReinfSort.interval[j]))
                        {
                            bSort = true;
                            szMarkDescribe = new string(Convert.ToChar((int)(65 + j)), 1);
                            break;
                        }
                    }
                }
                // bFind is still false here, so this block runs on every call and rebuilds the
                // label text, then sets bFind when either lookup succeeds.
                if (!bFind)
                {
                    if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                    {
                        szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), 6.5f, this.interval);
                    }
                    else
                    {
                        szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), this.diameter, this.interval);
                    }
                    szMarkDescribe1 = szMarkDescribe;
                    if (!TGsGlobal.WStates.GraphGroup.LookSimpleShow(ref szMarkDescribe))
                    {
                        if (TGsGlobal.WStates.GraphGroup.LookSimpleShowForKENTG(this.diameter, this.interval, ref szMarkDescribe))
                        {
                            bFind = true;
                        }
                    }
                    else
                    {
                        bFind = true;
                    }

                }
                // The label font uses the bar angle, so the text lies along the bar.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.reinforce, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                // Labels are written only when numbering (slabdil) is off and no ReinfSort match
                // was found.
                if ((!TGsGlobal.WStates.ShowParameter.slabdil) && //板底筋编号
                    (!bSort))
                {
                    if (bFind)
                    {
                        // For Revit, an empty lookup result keeps the full text in 钢筋 but hides
                        // it, while a non-empty result is shown.
                        if (slab != null)
                        {
                            if (szMarkDescribe.Length <= 0)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "钢筋", szMarkDescribe1, "");
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示钢筋", false);
                            }
                            else
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "钢筋", szMarkDescribe, "");
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示钢筋", true);
                            }
                        }
                        else
                        {
                            // Canvas text is drawn at the anchor with DrawOnDMiddle, and its
                            // height and length are stored in steelpos for OverLap.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(X, Y, szMarkDescribe, out this.steelpos.h, out this.steelpos.l, 0x100);
                        }
                    }
                    else
                    {
                        // No lookup matched. Revit gets the full prefix, diameter@interval text
                        // rebuilt here, while the canvas uses DrawDensityOnDMiddle, which takes
                        // the raw type, diameter and interval.
                        if (slab != null)
                        {
                            if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                            {
                                szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), 6.5f, this.interval);
                            }
                            else
                            {
                                szMarkDescribe = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), this.diameter, this.interval);
                            }
                            TGsGlobal.States.GraphGroup.ModEleProperty(slab, "钢筋", szMarkDescribe, "");
                            TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示钢筋", true);
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawDensityOnDMiddle(X, Y, angle, this.type, this.diameter, this.interval, out this.steelpos.h, out this.steelpos.l);
                        }
                    }
                }
                // Numbering matches the bar against BreinSort entries by diameter, interval and
                // length.
                if (TGsGlobal.WStates.ShowParameter.slabdil || TGsGlobal.WStates.ShowParameter.b11G101Slab)//绘制序号
                {
                    short num;
                    short num5 = 0;
                    // Length times 1000, rounded to the nearest multiple of 5: 2.5437 gives 2543,
                    // then 508.6 plus 0.5 truncates to 509, and times 5 gives 2545. The result
                    // must stay within short range.
                    short num12 = (short)(Math.Sqrt((double)((x1 - x2) * (x1 - x2)) + ((y1 - y2) * (y1 - y2))) * 1000.0);
                    num12 = (short)(((float)num12) / 5f + 0.5f);
                    num12 = (short)(num12 * 5);
                   

                    bFind = false;
                    // A stored length within 50 of the rounded one counts as equal. The number
                    // continues after the SreinSort entries, so with SreinSort.number at 3, a
                    // match at index 0 gives 4.
                    for (num = 0; num < TGsGlobal.WStates.BreinSort.number; num++)
                    {
                        if (((this.diameter == TGsGlobal.WStates.BreinSort.diameter[num]) &&
                            (this.interval == TGsGlobal.WStates.BreinSort.interval[num])) &&
                            (Math.Abs((int)(num12 - TGsGlobal.WStates.BreinSort.length[num])) <= 50))
                        {
                            bFind = true;
                            num5 = (short)(num + 1 + TGsGlobal.WStates.SreinSort.number);
                            break;
                        }
                    }
                    if (bFind)
                    {
                        szMarkDescribe = num5.ToString();
                        float CenterX = X;
                        float CenterY = Y;
                        // Revit shows the number and hides the bar text, while the canvas draws
                        // the number in a circle at the label anchor.
                        if (slab != null)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(slab, "编号", szMarkDescribe, "");
                            TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示编号", true);
                            //板底钢筋略图不显示钢筋
                            TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示钢筋", false);
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawCircleStr(CenterX, CenterY, szMarkDescribe);
                        }
                        //画带编号的钢筋图，要覆盖钢筋表达式
                        this.steelpos.h = TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        // The box is one font height tall and two font heights long, both scaled
                        // by the canvas proportion.
                        this.steelpos.l = 2.0f * TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                }

                // With simplification on and a ReinfSort match, the same search is repeated and
                // the number is index+1, so the entry that gave letter C gives 3.
                if (TGsGlobal.WStates.ShowParameter.slabdi)
                {
                    if (bSort)
                    {
                        short num6;
                        short num9 = 0;
                        bFind = false;
                        for (num6 = 0; num6 < TGsGlobal.WStates.ReinfSort.number; num6++)
                        {
                            if ((this.diameter == TGsGlobal.WStates.ReinfSort.diameter[num6]) && (this.interval == TGsGlobal.WStates.ReinfSort.interval[num6]))
                            {
                                bFind = true;
                                num9 = (short)(num6 + 1);
                                break;
                            }
                        }
                        if (bFind)
                        {
                            szMarkDescribe = num9.ToString();
                            float CenterX = X;
                            float CenterY = Y;
                            if (slab != null)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "编号", szMarkDescribe, "");
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示编号", true);
                                //板底钢筋略图不显示钢筋
                                TGsGlobal.States.GraphGroup.ModEleProperty(slab, "显示钢筋", false);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawCircleStr(CenterX, CenterY, szMarkDescribe);
                            }
                            this.steelpos.h = TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            this.steelpos.l = 2.0f * TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        }
                    }
                }
                // Releases the text pen, font and group name set up above.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
            }
        }

    }

    /// <summary>
    /// Free text anchored at describepos and turned by angle; m_chJust chooses which point of the
    /// text box the anchor marks.
    /// </summary>
    public class TDescribe : TWGraph
    {
        public float angle;
        public int color;
        /// <summary>
        /// m_bItalic, m_bStrikeOut, m_bUnderLine and m_nWeight are neither written nor read by this
        /// class.
        /// </summary>
        public sbyte m_bItalic;
        public sbyte m_bStrikeOut;
        public sbyte m_bUnderLine;
        public sbyte m_chJust;
        public float m_fLineDistTimes;
        /// <summary>
        /// Read sets this to 1. Show draws only when it is 1 or less, which includes the default 0.
        /// </summary>
        public int m_nLineNum;
        public int m_nWeight;
        public TStrPos describepos = new TStrPos();
        public float m_fWideHeighRatio;
        public string describe;
        public string name;
        public float charsize;
        public sbyte style;

        public TDescribe()
        {
            this.graphtype = 8;
        }

        ~TDescribe()
        {
        }

        /// <summary>
        /// After number and layer come anchor x and y, angle, font name, charsize, style, color,
        /// width ratio, justification and line spacing, then a short byte count and the text bytes.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(this.describepos.x);
            stream.Write(this.describepos.y);
            stream.Write(this.angle);
            CyriLin.WriteString(stream, this.name, 64, null);
            stream.Write(this.charsize);
            stream.Write(this.style);
            stream.Write(this.color);
            stream.Write(this.m_fWideHeighRatio);
            stream.Write(this.m_chJust);
            stream.Write(this.m_fLineDistTimes);
            // The prefix counts bytes of describe in Encoding.Default, not characters. describe
            // must not be null, because GetBytes rejects null. Zero-length text writes only the
            // count.
            short num = (short)Encoding.Default.GetBytes(this.describe).Length;
            stream.Write(num);
            if (num != 0)
            {
                stream.Write(Encoding.Default.GetBytes(this.describe));
            }
        }

        /// <summary>
        /// Mirrors Write; a count of zero or less yields an empty describe, and no text bytes are
        /// read.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.describepos.x = stream.ReadSingle();
            this.describepos.y = stream.ReadSingle();
            this.angle = stream.ReadSingle();
            this.name = CyriLin.ReadString(stream, 64, null);
            this.charsize = stream.ReadSingle();
            this.style = stream.ReadSByte();
            this.color = stream.ReadInt32();
            this.m_fWideHeighRatio = stream.ReadSingle();
            this.m_chJust = stream.ReadSByte();
            this.m_fLineDistTimes = stream.ReadSingle();
            short num = stream.ReadInt16();
            if (num > 0)
            {
                // The byte count read above is passed as the size to CyriLin.ReadString.
                this.describe = CyriLin.ReadString(stream, (int)num, null);
            }
            else
            {
                this.describe = "";
            }
            this.m_nLineNum = 1;
            return true;
        }

        /// <summary>
        /// Converts the anchor to the upper-left corner of the turned text box, using the h and l
        /// that Show measured, so Show must have run first for a sized result. The angle is turned
        /// into radians with 3.1415925/180.
        /// </summary>
        public void GetLeftUpCorner(out float luX, out float luY)
        {
            luX = luY = 0f;
            float h = this.describepos.h;
            float l = this.describepos.l;
            float num3 = (this.angle * 3.1415925f) / 180f;
            switch (this.m_chJust)
            {
                // Code 1 means the anchor is already the upper-left corner.
                case 1:
                    luX = this.describepos.x;
                    luY = this.describepos.y;
                    return;

                // Code 2 is top middle: step back half the length along the text, so angle 0 with
                // l 4 gives x-2, y.
                case 2:
                    luX = this.describepos.x - (((l * ((float)Math.Cos((double)num3))) / 2f));
                    luY = this.describepos.y - (((l * ((float)Math.Sin((double)num3))) / 2f));
                    return;

                // Code 3 is top right: step back the full length, so angle 90 with l 4 gives about
                // x, y-4.
                case 3:
                    luX = this.describepos.x - (l * ((float)Math.Cos((double)num3)));
                    luY = this.describepos.y - (l * ((float)Math.Sin((double)num3)));
                    return;

                case 4:
                    // Centre anchor: step back half the length along the text direction, then up
                    // half the height across it. At angle 0 with l 4 and h 2 the corner is x-2,
                    // y+1.
                    luX = (this.describepos.x - (((l * ((float)Math.Cos((double)num3))) / 2f))) - (((h * ((float)Math.Sin((double)num3))) / 2f));
                    luY = (this.describepos.y - (((l * ((float)Math.Sin((double)num3))) / 2f))) + (((h * ((float)Math.Cos((double)num3))) / 2f));
                    return;

                // Code 5 is bottom left: step up by h across the text, so angle 0 with h 2 gives
                // x, y+2.
                case 5:
                    luX = this.describepos.x - (h * ((float)Math.Sin((double)num3)));
                    luY = this.describepos.y + (h * ((float)Math.Cos((double)num3)));
                    return;

                // Codes 6 and 7 combine the step up by h from code 5 with the half or full length
                // step of codes 2 and 3.
                case 6:
                    luX = (this.describepos.x - (((l * ((float)Math.Cos((double)num3))) / 2f))) - (h * ((float)Math.Sin((double)num3)));
                    luY = (this.describepos.y - (((l * ((float)Math.Sin((double)num3))) / 2f))) + (h * ((float)Math.Cos((double)num3)));
                    return;

                case 7:
                    luX = (this.describepos.x - (l * ((float)Math.Cos((double)num3)))) - (h * ((float)Math.Sin((double)num3)));
                    luY = (this.describepos.y - (l * ((float)Math.Sin((double)num3)))) + (h * ((float)Math.Cos((double)num3)));
                    return;
            }
            // Any other code leaves the corner at the anchor.
            luX = this.describepos.x;
            luY = this.describepos.y;
        }

        /// <summary>
        /// Sets the layer and font, then draws with the Revit text call that matches m_chJust and
        /// stores the drawn height and length in describepos. Codes outside 1 to 7 are drawn as
        /// bottom-left, like code 5.
        /// </summary>
        public override void Show(View pView = null, double dDeviceZ = 0d)
        {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer(this.m_szGraphLayerName);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont(this.name, this.style, this.charsize, this.angle, TGsGlobal.WStates.BLACK, "GS_Rein");
            float x = this.describepos.x;
            float y = this.describepos.y;
            if (this.m_nLineNum <= 1)
            {
                switch (this.m_chJust)
                {
                    case 1:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnULeft(x, y, this.describe,
                            out this.describepos.h, out this.describepos.l, 0x100);
                        
                        break;

                    case 2:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnUMiddle(x, y, this.describe,
                            out this.describepos.h, out this.describepos.l, 0x100);
                        
                        break;

                    case 3:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnURight(x, y, this.describe,
                            out this.describepos.h, out this.describepos.l, 0x100);
                        break;

                    case 4:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x, y, this.describe, out this.describepos.h, out this.describepos.l, 0x100);
                        break;

                    case 5:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, y, this.describe, out this.describepos.h, out this.describepos.l, 0x100);
                        break;

                    case 6:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(x, y, this.describe, out this.describepos.h, out this.describepos.l, 0x100);
                        break;

                    case 7:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDRight(x, y, this.describe, out this.describepos.h, out this.describepos.l, 0x100);
                        break;
                    default:
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, y, this.describe, out this.describepos.h, out this.describepos.l, 0x100);
                        break;
                }
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }
    }

    /// <summary>
    /// Plain segment from (x1,y1) to (x2,y2), with linestyle, width and color carried in the
    /// stream.
    /// </summary>
    public class TWLineSeg : TWGraph
    {

        public float x1;
        public float y1;
        public float x2;
        public float y2;
        public short linestyle; //线型
        public short width;
        public int color; //颜色
        
        public TWLineSeg()
        {
            this.graphtype = 9;
        }

        ~TWLineSeg()
        {
        }

        /// <summary>
        /// After number and layer come four endpoint floats, linestyle and width as shorts, and
        /// color as an int.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(this.x1);
            stream.Write(this.y1);
            stream.Write(this.x2);
            stream.Write(this.y2);
            stream.Write(this.linestyle);
            stream.Write(this.width);
            stream.Write(this.color);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.x1 = stream.ReadSingle();
            this.y1 = stream.ReadSingle();
            this.x2 = stream.ReadSingle();
            this.y2 = stream.ReadSingle();
            this.linestyle = stream.ReadInt16();
            this.width = stream.ReadInt16();
            this.color = stream.ReadInt32();
            return true;
        }

        /// <summary>
        /// Returns the stored ends; always returns true.
        /// </summary>
        public bool GetTwoHeadCoord(out float xx1, out float yy1, out float xx2, out float yy2)
        {
            xx1 = this.x1;
            yy1 = this.y1;
            xx2 = this.x2;
            yy2 = this.y2;
            return true;
        }

        /// <summary>
        /// Draws one line in WStates.BLACK with the stored width as pen width, then releases the
        /// pen set here.
        /// </summary>
        public override void Show(View pView = null, double dDeviceZ = 0d)
        {
            int num = 1;
            int wide = (int)this.width;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer(this.m_szGraphLayerName);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(num, wide, TGsGlobal.WStates.BLACK);
            float x = this.x1;
            float y = this.y1;
            float x2 = this.x2;
            float y2 = this.y2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x, y, x2, y2, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
        }
    }

    /// <summary>
    /// Section values held in memory only: Write emits no bytes, not even graphtype, and Read
    /// consumes none and returns true.
    /// </summary>
    public class TBeamSect : TWGraph
    {
        public float b;
        public float h;
        public float rt;
        public float lt;
        public float rdelth;
        public float ldelth;
        public float x0;
        public float y0;
        public float angle;

        public TBeamSect()
        {
            this.graphtype = 10;
        }

        ~TBeamSect()
        {
        }

        public override void Write(BinaryWriter stream)
        {
        }

        public override bool Read(BinaryReader stream)
        {
            return true;
        }
    }

    /// <summary>
    /// Arc given by centre, radius, and start and end angles in degrees; xx and yy are not part of
    /// the stream.
    /// </summary>
    public class TWArcSeg : TWGraph
    {
        public short linestyle;
        public short width;
        public int color;
        public float angle1;
        public float angle2;
        public float xx;
        public float yy;
        public float x_center;
        public float y_center;
        public float radius;

        public TWArcSeg()
        {
            this.graphtype = 14;
        }

        ~TWArcSeg()
        {
        }

        /// <summary>
        /// After number and layer come centre x and y, radius, angle1 and angle2, then linestyle,
        /// width and color.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);

            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(this.x_center);
            stream.Write(this.y_center);
            stream.Write(this.radius);
            stream.Write(this.angle1);
            stream.Write(this.angle2);
            stream.Write(this.linestyle);
            stream.Write(this.width);
            stream.Write(this.color);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.x_center = stream.ReadSingle();
            this.y_center = stream.ReadSingle();
            this.radius = stream.ReadSingle();
            this.angle1 = stream.ReadSingle();
            this.angle2 = stream.ReadSingle();
            this.linestyle = stream.ReadInt16();
            this.width = stream.ReadInt16();
            this.color = stream.ReadInt32();
            return true;
        }

        public override void Show(View pView = null, double dDeviceZ = 0d)
        {
            int num = 1;
            int wide = (int)this.width;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer(this.m_szGraphLayerName);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(num, wide, TGsGlobal.WStates.BLACK);
            float theta;
            // Sweep from angle1 to angle2, wrapping past 360: angle1 300 with angle2 30 gives 90,
            // while 30 to 300 gives 270. Equal angles give 0.
            if (this.angle2 >= this.angle1)
            {
                theta = this.angle2 - this.angle1;
            }
            else
            {
                theta = (360f - this.angle1) + this.angle2;
            }
            // YHArc receives the start angle and the sweep, not the end angle.
            TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(this.angle1, theta, this.radius, this.x_center, this.y_center);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
        }
    }

    /// <summary>
    /// Circle record with centre, radius, line values and the hollow flag; no Show is defined here,
    /// and xx and yy are not in the stream.
    /// </summary>
    public class TWCircle : TWGraph
    {
        public float xx;
        public float yy;
        public float x_center;
        public float y_center;

        public float radius;
        public short linestyle; //线型
        public short width;
        public int color; //颜色
        public sbyte m_chHollow; //是否有底色，@0填充 1空心
        
        public TWCircle()
        {
            this.graphtype = 23;
        }

        ~TWCircle()
        {
        }

        /// <summary>
        /// After number and layer come centre x and y, radius, linestyle, width, color and
        /// m_chHollow.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(this.x_center);
            stream.Write(this.y_center);
            stream.Write(this.radius);
            stream.Write(this.linestyle);
            stream.Write(this.width);
            stream.Write(this.color);
            stream.Write(this.m_chHollow);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.x_center = stream.ReadSingle();
            this.y_center = stream.ReadSingle();
            this.radius = stream.ReadSingle();
            this.linestyle = stream.ReadInt16();
            this.width = stream.ReadInt16();
            this.color = stream.ReadInt32();
            this.m_chHollow = stream.ReadSByte();
            return true;
        }
    }

    /// <summary>
    /// Ring record saved and loaded like TWCircle, but with m_fRadius1 and m_fRadius2 in place of
    /// radius.
    /// </summary>
    public class TDonut : TWGraph
    {
        public float x_center;
        public float y_center;
        public float m_fRadius1;
        public float m_fRadius2;
        public short linestyle; //线型
        public short width;
        public int color; //颜色
        public sbyte m_chHollow; //是否有底色，@0填充 1空心
        
        public TDonut()
        {
            this.graphtype = 28;
        }

        ~TDonut()
        {
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(this.x_center);
            stream.Write(this.y_center);
            stream.Write(this.m_fRadius1);
            stream.Write(this.m_fRadius2);
            stream.Write(this.linestyle);
            stream.Write(this.width);
            stream.Write(this.color);
            stream.Write(this.m_chHollow);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            this.x_center = stream.ReadSingle();
            this.y_center = stream.ReadSingle();
            this.m_fRadius1 = stream.ReadSingle();
            this.m_fRadius2 = stream.ReadSingle();
            this.linestyle = stream.ReadInt16();
            this.width = stream.ReadInt16();
            this.color = stream.ReadInt32();
            this.m_chHollow = stream.ReadSByte();
            return true;
        }
    }
    /// <summary>
    /// Point record at (m_fCenterX, m_fCenterY) carrying m_oCaseNo, m_chCoord and m_fF.
    /// </summary>
    public class TCADPointForce : TWGraph
    {
        public short m_oCaseNo;
        public sbyte m_chCoord;
        public float m_fCenterX;
        public float m_fCenterY;
        public float m_fF;
        
        public TCADPointForce()
        {
            this.graphtype = 38;
        }

        ~TCADPointForce()
        {
        }

        /// <summary>
        /// The layer written is always 墙柱底内力, whatever m_szGraphLayerName holds; after it come
        /// centre x and y, m_oCaseNo, m_chCoord and m_fF.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.graphtype);
            
            stream.Write(number);
            CyriLin.WriteString(stream, "墙柱底内力", 64, null);
            stream.Write(this.m_fCenterX);
            stream.Write(this.m_fCenterY);
            stream.Write(this.m_oCaseNo);
            stream.Write(this.m_chCoord);
            stream.Write(this.m_fF);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            // The stored layer name is read to move past it and is then replaced, so a save and
            // load changes the layer from 墙柱底内力 to the name set below.
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            // 修改墙柱底图层，墙柱集中荷载图素不显示剖面图钢筋
            m_szGraphLayerName = "筏板基础荷载";
            this.m_fCenterX = stream.ReadSingle();
            this.m_fCenterY = stream.ReadSingle();
            this.m_oCaseNo = stream.ReadInt16();
            this.m_chCoord = stream.ReadSByte();
            this.m_fF = stream.ReadSingle();
            return true;
        }
    }
    
}

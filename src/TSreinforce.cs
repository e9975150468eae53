/*
 * Models one slab-top reinforcing bar as a plan mark. The bar runs through a split point (x0, y0)
 * at an angle. Each side has a pure length (ll1/rl1) and an extension beyond it (ll2/rl2), and
 * four text boxes hold the bar name and the length labels. Read and Write persist the mark to a
 * binary stream, and SizeToStates/StatesToSize copy it to and from the shared
 * TGsGlobal.WStates.Parameter.Srein record. Show draws it on the canvas or as a Revit family
 * instance, and writes the drawn label sizes into each box's h and l. OverLap, Order and
 * OrderReinf later read those sizes to move the labels, or the whole bar, off walls, beams, slab
 * numbers and other reinforcement. ReCompSreinLen and ModSreinPosMiddle rebuild the extension
 * lengths and length-label positions after a move.
 */
using System;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// Geometry convention used by every method: with dir = (cos angle, sin angle), the left end is
    /// (x0, y0) - (ll1 + ll2)·dir and the right end is (x0, y0) + (rl1 + rl2)·dir, so (x0, y0) is
    /// the split point, not the geometric midpoint, unless both sides are equal.
    /// </summary>
    public class TSreinforce : TWGraph
    {
        /// <summary>
        /// A value above zero means the mark is drawn. Show returns at once when it is zero or
        /// below. OverLap, Order and OrderReinf also skip a hidden mark unless
        /// ShowParameter.allslabreinforce is set.
        /// </summary>
        public sbyte show;			        //是否显示
        public float x0;               //板筋中点
        public float y0;
        /// <summary>
        /// In degrees. Every method turns it into radians as angle·3.1415925/180 and leaves the
        /// field itself unchanged. Read folds values in (92, 272] by half a turn.
        /// </summary>
        public float angle;            //板筋实际显示角
        public float rl1;      //板筋的纯板筋长度
        /// <summary>
        /// Extension past the end of rl1 on the right side; ll2 is the same for the left. Show
        /// prints lengths as the value times 1000, so the default 0.6 appears as 600.
        /// </summary>
        public float rl2;
        public float ll1;
        public float ll2;
        public sbyte type;				    //钢筋的类型直筋和弯筋
        public sbyte diameter;			    //钢筋的直径
        /// <summary>
        /// Printed after the "@" in the bar name that Show and Order build, e.g. diameter 8 and
        /// interval 100 give the suffix "8@100".
        /// </summary>
        public short interval;			    //钢筋的间距
        /// <summary>
        /// Box of the bar-name text. Its x and y are where the name is drawn; h and l are written
        /// by Show's draw calls and read by the overlap searches.
        /// </summary>
        public TStrPos steelpos = new TStrPos();              //钢筋块信息
        /// <summary>
        /// Box of the right extension label, drawn when the two sides are not merged into one total
        /// label. m_pLeftLenPos is the left counterpart.
        /// </summary>
        public TStrPos m_pRightLenPos = new TStrPos();        //右伸长度
        public TStrPos m_pLeftLenPos = new TStrPos();         //左伸长度
        /// <summary>
        /// Box of the single combined length label. It is used when both extensions round to the
        /// same tenth, rl1 and ll1 are zero and bSameLenTwoShow is 0.
        /// </summary>
        public TStrPos m_pLenPos = new TStrPos();             //总长度

        public int m_iGLDELementID;				//当前生成的构件的唯一ID标识
        public float m_fSlabEdgeAngle;			//进行钢筋长度计算时，参考的板边的角度值
        public float m_fLeftMaxX;					//板筋左边值最大值
        public float m_fLeftMinX;					//板筋左边值最小值
        public float m_fRightMaxX;					//板筋右边值最大值
        public float m_fRightMinX;					//板筋右边值最小值
        public float m_fPutMaxX;					//板筋布置边值最大值
        public float m_fPutMinX;					//板筋布置边值最小值
        public TLinkedList<TGsCorner> m_pGsCornerHead;

        /// <summary>
        /// Defaults give a bar with no pure length and 0.6 on each side. That is the symmetric
        /// case, so by default one combined label (600 + 600 = 1200) is shown instead of two side
        /// labels when bSameLenTwoShow is 0.
        /// </summary>
        public TSreinforce()
        {
            show = 1;			//是否显示
            rl1 = 0;			//板筋的纯板筋长度
            ll1 = 0;
            rl2 = 0.6f;
            ll2 = 0.6f;
            type = 1;	//钢筋的类型直筋和弯筋
            diameter = 8;		//钢筋的直径
            interval = 100;	//钢筋的间距
            graphtype = 6;
        }

        ~TSreinforce()
        {
        }

        /// <summary>
        /// Field order here is the file format. Read must consume the same values in the same
        /// order, apart from graphtype, which this method writes first and Read does not read.
        /// </summary>
        public override void Write(System.IO.BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            // The layer name goes through CyriLin with a fixed size argument of 64, and Read
            // passes the same 64. Changing one side without the other shifts every later field.
            CyriLin.WriteString(stream, m_szGraphLayerName, 64);
            stream.Write(x0);
            stream.Write(y0);
            stream.Write(angle);
            stream.Write(rl1);
            stream.Write(rl2);
            stream.Write(ll1);
            stream.Write(ll2);
            stream.Write(show);
            stream.Write(type);
            stream.Write(diameter);
            stream.Write(interval);
            // Only x and y of the four label boxes are persisted. Their h and l are rebuilt the
            // next time Show draws the labels.
            stream.Write(steelpos.x);
            stream.Write(steelpos.y);
            stream.Write(m_pRightLenPos.x);
            stream.Write(m_pRightLenPos.y);
            stream.Write(m_pLeftLenPos.x);
            stream.Write(m_pLeftLenPos.y);
            stream.Write(m_pLenPos.x);
            stream.Write(m_pLenPos.y);
        }

        /// <summary>
        /// Reading starts at number, so the caller must already have consumed the graphtype value
        /// that Write puts in front of it.
        /// </summary>
        public override bool Read(System.IO.BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            x0 = stream.ReadSingle();
            y0 = stream.ReadSingle();
            angle = stream.ReadSingle();
            rl1 = stream.ReadSingle();
            rl2 = stream.ReadSingle();
            ll1 = stream.ReadSingle();
            ll2 = stream.ReadSingle();
            show = stream.ReadSByte();
            type = stream.ReadSByte();
            diameter = stream.ReadSByte();
            interval = stream.ReadInt16();
            steelpos.x = stream.ReadSingle();
            steelpos.y = stream.ReadSingle();
            m_pRightLenPos.x = stream.ReadSingle();
            m_pRightLenPos.y = stream.ReadSingle();
            m_pLeftLenPos.x = stream.ReadSingle();
            m_pLeftLenPos.y = stream.ReadSingle();
            m_pLenPos.x = stream.ReadSingle();
            m_pLenPos.y = stream.ReadSingle();

            // Note. If the angle is from (92,272] then we need to flip left and right length
            if (angle > 92 && angle <= 272)
            {
                // Folds the angle into roughly the right-pointing half-plane. For inputs in [0,
                // 360) the result lies in [0, 92] or (272, 360). For example 180 becomes 0, 272
                // becomes 92 and 93 becomes 273.
                angle += 180; if (angle >= 360) angle -= 360;

                // Reversing the direction alone would mirror the bar, so the left and right
                // lengths are exchanged as well. Example: angle 180, ll1 = 1 and rl1 = 2 become
                // angle 0, ll1 = 2 and rl1 = 1, and both ends stay where they were.
                float tempFloat = ll1; ll1 = rl1; rl1 = tempFloat;
                tempFloat = ll2; ll2 = rl2; rl2 = tempFloat;
                // The label box objects themselves are exchanged by reference, so each keeps the
                // position that now belongs to its side.
                TStrPos tempStrPos = m_pRightLenPos; m_pRightLenPos = m_pLeftLenPos; m_pLeftLenPos = tempStrPos;
            }

            // Always reports success; a stream that ends early surfaces as the BinaryReader
            // exception rather than as false.
            return true;
        }

        /// <summary>
        /// Copies the mark into the shared Srein record field by field. For the label boxes only x
        /// and y are copied, so the record's h and l keep whatever they held.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Srein.show = this.show;
            TGsGlobal.WStates.Parameter.Srein.x0 = this.x0;
            TGsGlobal.WStates.Parameter.Srein.y0 = this.y0;
            TGsGlobal.WStates.Parameter.Srein.angle = this.angle;
            TGsGlobal.WStates.Parameter.Srein.rl1 = this.rl1;
            TGsGlobal.WStates.Parameter.Srein.rl2 = this.rl2;
            TGsGlobal.WStates.Parameter.Srein.ll1 = this.ll1;
            TGsGlobal.WStates.Parameter.Srein.ll2 = this.ll2;
            TGsGlobal.WStates.Parameter.Srein.type = this.type;
            TGsGlobal.WStates.Parameter.Srein.diameter = this.diameter;
            TGsGlobal.WStates.Parameter.Srein.interval = this.interval;
            TGsGlobal.WStates.Parameter.Srein.steelpos.x = this.steelpos.x;
            TGsGlobal.WStates.Parameter.Srein.steelpos.y = this.steelpos.y;
            TGsGlobal.WStates.Parameter.Srein.m_pRightLenPos.x = this.m_pRightLenPos.x;
            TGsGlobal.WStates.Parameter.Srein.m_pRightLenPos.y = this.m_pRightLenPos.y;
            TGsGlobal.WStates.Parameter.Srein.m_pLeftLenPos.x = this.m_pLeftLenPos.x;
            TGsGlobal.WStates.Parameter.Srein.m_pLeftLenPos.y = this.m_pLeftLenPos.y;
            TGsGlobal.WStates.Parameter.Srein.m_pLenPos.x = this.m_pLenPos.x;
            TGsGlobal.WStates.Parameter.Srein.m_pLenPos.y = this.m_pLenPos.y;
        }

        /// <summary>
        /// Inverse of SizeToStates: pulls the same fields back from the shared Srein record. The h
        /// and l of this object's boxes remain untouched.
        /// </summary>
        public override void StatesToSize()
        {
            this.show = TGsGlobal.WStates.Parameter.Srein.show;
            this.x0 = TGsGlobal.WStates.Parameter.Srein.x0;
            this.y0 = TGsGlobal.WStates.Parameter.Srein.y0;
            this.angle = TGsGlobal.WStates.Parameter.Srein.angle;
            this.rl1 = TGsGlobal.WStates.Parameter.Srein.rl1;
            this.rl2 = TGsGlobal.WStates.Parameter.Srein.rl2;
            this.ll1 = TGsGlobal.WStates.Parameter.Srein.ll1;
            this.ll2 = TGsGlobal.WStates.Parameter.Srein.ll2;
            this.type = TGsGlobal.WStates.Parameter.Srein.type;
            this.diameter = TGsGlobal.WStates.Parameter.Srein.diameter;
            this.interval = TGsGlobal.WStates.Parameter.Srein.interval;
            this.steelpos.x = TGsGlobal.WStates.Parameter.Srein.steelpos.x;
            this.steelpos.y = TGsGlobal.WStates.Parameter.Srein.steelpos.y;
            this.m_pRightLenPos.x = TGsGlobal.WStates.Parameter.Srein.m_pRightLenPos.x;
            this.m_pRightLenPos.y = TGsGlobal.WStates.Parameter.Srein.m_pRightLenPos.y;
            this.m_pLeftLenPos.x = TGsGlobal.WStates.Parameter.Srein.m_pLeftLenPos.x;
            this.m_pLeftLenPos.y = TGsGlobal.WStates.Parameter.Srein.m_pLeftLenPos.y;
            this.m_pLenPos.x = TGsGlobal.WStates.Parameter.Srein.m_pLenPos.x;
            this.m_pLenPos.y = TGsGlobal.WStates.Parameter.Srein.m_pLenPos.y;
        }

        /// <summary>
        /// 设置板筋的显示方式
        /// </summary>
        public override void SetShow(sbyte s)
        {
            this.show = s;
        }

        /*将通长筋设置成默认显示形式,单板筋(中间支座和简支)
        */
        public void SetThroughShow()
        {
            // Can only switch the mark on, never off. It does so when the bar has some pure length
            // on either side and an extended end lands on a slab whose first Breinforce entry is
            // shown.
            float xl, yl, xr, yr;
            // A pure length must exceed 0.1 on at least one side. A bar made only of extensions,
            // like the constructor default, is left as it is.
            if ((this.ll1 > 0.1) || (this.rl1 > 0.1))
            {
                // Gets the two outer ends, including extensions, which are used below as the probe
                // points for slab lookup.
                this.GetTwoHead(out xl, out yl, out xr, out yr);
                if (this.ll2 > 0.1)				//做端点做了支座
                {
                    // Left end: an extension over 0.1 counts as reaching a support. OnSlab finds
                    // the slab under that end, and its first Breinforce entry must exist and have
                    // show above zero.
                    TWSlab temp = TGsGlobal.WStates.GraphGroup.OnSlab(xl, yl);//悬挑一般上面也要求配筋
                    if ((temp != null) &&
                        (temp.Breinforce[0] != null) &&
                        (((TBreinforce)temp.Breinforce[0]).show > 0))
                    {
                        // First matching side wins and returns, so the right side is only examined
                        // when the left test fails.
                        this.show = 1;
                        return;
                    }
                }
                // Same test for the right end, using the slab under (xr, yr).
                if (this.rl2 > 0.1)				//做端点做了支座
                {
                    TWSlab temp = TGsGlobal.WStates.GraphGroup.OnSlab(xr, yr);//悬挑一般上面也要求配筋
                    if ((temp != null) &&
                        (temp.Breinforce[0] != null) &&
                        (((TBreinforce)temp.Breinforce[0]).show > 0))
                    {
                        this.show = 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 计算板筋的两个端点
        /// </summary>
        public bool GetTwoHead(out float xl, out float yl, out float xr, out float yr)
        {
            float fangle;
            float sinangle;
            float cosangle;

            // Converts degrees to radians locally so the stored angle is not altered.
            fangle = 3.1415925f * this.angle / 180; //angle不能破坏
            sinangle = (float)Math.Sin(fangle);
            cosangle = (float)Math.Cos(fangle);
            // Example: x0 = 0, angle 0, ll1 = 0, ll2 = 0.6, rl1 = 1 and rl2 = 0.6 give a left end
            // at x = -0.6 and a right end at x = 1.6.
            xl = x0 - (ll1 + ll2) * cosangle;
            yl = y0 - (ll1 + ll2) * sinangle;
            xr = x0 + (rl1 + rl2) * cosangle;
            yr = y0 + (rl1 + rl2) * sinangle;
            // Always returns true; callers only use the out values.
            return true;
        }
        /// <summary>
        /// 判断板筋是否与(x,y,h,l)重叠
        /// </summary>
        public override bool OverLap(TStrPos strpos, float x, float y, float h, float l,
             float cosangle, float sinangle)
        {
            // Note. No collision if overlap region is precisely itself.
            if (ReferenceEquals(strpos, this.steelpos)) return false;
            // Each of the mark's own boxes is excluded, so a search that tests one of them against
            // all marks does not collide with itself.
            if (ReferenceEquals(strpos, this.m_pLenPos)) return false;
            if (ReferenceEquals(strpos, this.m_pRightLenPos)) return false;
            if (ReferenceEquals(strpos, this.m_pLeftLenPos)) return false;

            // A hidden mark takes no room unless all slab reinforcement is forced visible.
            if ((!TGsGlobal.WStates.ShowParameter.allslabreinforce) && (this.show <= 0)) return false;
            // First test: the bar-name box with the code 6 that Order and OrderReinf also pass for
            // steelpos.
            if (steelpos.OverLap(this.angle, 6, x, y, h, l, cosangle, sinangle))
            {
                return true;
            }
            float i, temp1, temp2, fh, fl;
            float h1;
            short temp5, temp6;

            // The name box is saved, then reused as a thin box covering the whole bar for a second
            // test. Every exit below restores it, because the box is also what Show and the
            // searches rely on.
            temp1 = steelpos.x; temp2 = steelpos.y; fh = steelpos.h;
            fl = steelpos.l;
            // A very thin box, 0.001 times the canvas proportion, so the bar's drawn line is
            // tested rather than its text.
            h1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Centre of the full bar, from x0 shifted by half of (rl1 + rl2 - ll1 - ll2). Example:
            // ll2 = 0.6, rl2 = 1.0 and no pure lengths put the centre 0.2 right of x0, with a
            // length of 1.6.
            steelpos.x = this.x0 + 0.5f * (rl1 + rl2 - ll1 - ll2) * (float)Math.Cos((double)(this.angle * 3.1415925f / 180));
            steelpos.y = this.y0 + 0.5f * (rl1 + rl2 - ll1 - ll2) * (float)Math.Sin((double)(this.angle * 3.1415925f / 180));
            steelpos.h = h1;
            steelpos.l = ll1 + ll2 + rl1 + rl2;
            // LINEOFF is set to zero only for this whole-bar test and put back on both paths that
            // follow.
            i = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
            //调整为中点碰撞检测
            if (steelpos.OverLap(this.angle, 4, x, y, h, l, cosangle, sinangle))
            {
                // Restores the name box and LINEOFF before reporting a hit, so the caller sees
                // this mark unchanged.
                steelpos.x = temp1; steelpos.y = temp2; steelpos.h = fh;
                steelpos.l = fl;
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = i;
                return true;
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = i;
            steelpos.x = temp1; steelpos.y = temp2; steelpos.h = fh;
            steelpos.l = fl;

            // Extension rounded up to a tenth, expressed times 1000. Adding 0.099 before
            // truncation lets tiny excesses round up. Example: 0.6 gives 600, 0.601 gives 700 and
            // 0.65 gives 700.
            temp5 = (short)((Int16)((rl2 + 0.099) * 10) * 100);
            temp6 = (short)((Int16)((ll2 + 0.099) * 10) * 100);
            // Combined-label case: both ends round to the same tenth, there is no pure length and
            // bSameLenTwoShow is 0, so only m_pLenPos is on screen and tested.
            if ((temp5 == temp6) &&
                (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 0))
            {
                if (m_pLenPos.OverLap(angle, 2, x, y, h, l, cosangle, sinangle))
                {
                    return true;
                }
            }
            else
            {
                // The right label is tested when it is non-zero, except in the symmetric
                // no-pure-length case with bSameLenTwoShow set to 2, where only one side label is
                // kept.
                if ((temp5 != 0) &&
                    !((temp5 == temp6) &&
                      (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                      (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 2)))
                {
                    if (m_pRightLenPos.OverLap(angle, 3, x, y, h, l, cosangle, sinangle))
                    {
                        return true;
                    }
                }
                // The left label is tested whenever its rounded extension is non-zero.
                if ((temp6 != 0) && (m_pLeftLenPos.OverLap(angle, 1, x, y, h, l, cosangle, sinangle)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断长度字串平移(offx,offy)后是否与其他图元重叠
        /// </summary>
        /// <param name="bOverReinf">如果为false,仅考虑和墙梁的碰撞</param>
        private bool LenPosOverLap(float offx, float offy, float dx, float dy, short temp5, short temp6, bool bOverReinf)
        {
            // Same label selection as OverLap, but each box is shifted by (offx, offy) and checked
            // against every other mark: against reinforcement when bOverReinf is set, otherwise
            // against walls only.
            if ((temp5 == temp6) &&
                (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 0))
            {
                // Label codes match OverLap: 2 for the combined box, 3 for the right and 1 for the
                // left.
                if (bOverReinf)
                {
                    return TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, m_pLenPos.x + offx, m_pLenPos.y + offy, m_pLenPos.h, m_pLenPos.l, dx, dy, 2);
                }
                return TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLenPos.x + offx, m_pLenPos.y + offy, m_pLenPos.h, m_pLenPos.l, dx, dy, 2, false);
            }
            if ((temp5 != 0) &&
                !((temp5 == temp6) &&
                  (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                  (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 2)))
            {
                // If the right label is clear, control falls through to the left label, so both
                // must be clear for false.
                if (bOverReinf)
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pRightLenPos, m_pRightLenPos.x + offx, m_pRightLenPos.y + offy, m_pRightLenPos.h, m_pRightLenPos.l, dx, dy, 3))
                        return true;
                }
                else
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapWall(m_pRightLenPos.x + offx, m_pRightLenPos.y + offy, m_pRightLenPos.h, m_pRightLenPos.l, dx, dy, 3, false))
                        return true;
                }
            }
            // A zero temp6 means no left label is drawn, so no test is made.
            if (temp6 != 0)
            {
                if (bOverReinf)
                {
                    return TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLeftLenPos, m_pLeftLenPos.x + offx, m_pLeftLenPos.y + offy, m_pLeftLenPos.h, m_pLeftLenPos.l, dx, dy, 1);
                }
                return TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLeftLenPos.x + offx, m_pLeftLenPos.y + offy, m_pLeftLenPos.h, m_pLeftLenPos.l, dx, dy, 1, false);
            }
            // No drawn label collides, or none is drawn.
            return false;
        }

        /// <summary>
        /// 板面钢筋字串排序, 这里包含两种情况，一种是板筋和板筋的字符串是否碰撞，另外一种是和斜墙的板筋碰撞
        /// </summary>
        /// <param name="bOverReinf">如果为false,仅考虑和墙梁的碰撞</param>
        public override void OrderReinf(TWSlab pSlab, float xxx1, float yyy1, float xxx2, float yyy2, TLinkedListNode<TWGraph> temp, bool bOverReinf = true)
        {
            // Moves the whole bar sideways within a slab, perpendicular to itself, until its name
            // and length labels stop colliding. The scan along the segment (xxx1, yyy1)–(xxx2,
            // yyy2) then resets x0, the pure lengths and the label positions.
            if ((!TGsGlobal.WStates.ShowParameter.allslabreinforce) && (this.show <= 0)) return;

            short i; float fx;
            // Fixed 250-entry buffers: a slab with more than 250 edges raises
            // IndexOutOfRangeException here.
            TCoord[] p = new TCoord[250];
            float[] widen = new float[250];
            PointStruct[] r = new PointStruct[pSlab.edgenum];

            for (i = 0; i < pSlab.edgenum; i++)
            {
                // Each edge gets a widen value of -0.2, and ModCornerForOutLen adjusts the copied
                // corner list by ref. The later inside-slab tests use the adjusted outline rather
                // than the raw corners.
                widen[i] = -0.2f;
                p[i].x = pSlab.cornerpoint[i].x; p[i].y = pSlab.cornerpoint[i].y;
            }
            TGsGlobal.WStates.GraphGroup.ModCornerForOutLen(pSlab.edgenum, ref p, widen);
            for (i = 0; i < pSlab.edgenum; i++)
            {
                // PointStruct copies of the adjusted corners with z 0 and bCross false, in the
                // form PointRgn takes.
                r[i] = new PointStruct();
                r[i].x = p[i].x; r[i].y = p[i].y; r[i].z = 0; r[i].bCross = false;
            }
            float dx, dy, ax, ay, bx, by, linelen;
            float oldcx = 0, oldcy = 0;
            float h1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float templen;
            short templen1;
            bool bOverLap;
            bool bInRange;

            // Outer ends and unit direction of the bar. Every shift below is measured from these.
            GetTwoHead(out ax, out ay, out bx, out by);
            linelen = (float)Math.Sqrt(((bx - ax) * (bx - ax) + (by - ay) * (by - ay)));
            dx = (bx - ax) / linelen; dy = (by - ay) / linelen;
            // The name box is saved so each trial position can be built from the original and the
            // original restored.
            float temp1 = steelpos.x, temp2 = steelpos.y, temp4 = steelpos.h, temp3 = steelpos.l;

            // Tenth-rounded extensions, as in OverLap, decide which length labels count and are
            // handed to LenPosOverLap.
            short temp5 = (short)((Int16)((rl2 + 0.099f) * 10) * 100);
            short temp6 = (short)((Int16)((ll2 + 0.099f) * 10) * 100);
            // temp4 is the name box height used to size scan steps. If the box has never been
            // drawn (height about 0), the height of whichever length label is shown is borrowed
            // instead.
            if ((temp5 == temp6) &&
                (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 0))
            {
                if (temp4 < 1e-6) temp4 = this.m_pLenPos.h;
            }
            else
            {
                if ((temp5 != 0) &&
                    !((temp5 == temp6) &&
                      (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                      (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 2)))
                {
                    if (temp4 < 1e-6) temp4 = this.m_pRightLenPos.h;
                }
                if ((temp6 != 0) && (temp4 < 1e-6)) temp4 = this.m_pLeftLenPos.h;
            }
            // Last fallback when no box has a height: 0.002 times the canvas proportion.
            if (temp4 < 1e-6) temp4 = 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Three checks at the current position, in order: the name box with code 6, then the
            // full bar as a thin box with code 2 and LINEOFF zeroed, then the length labels. The
            // bar only needs to move if one of them collides.
            if (bOverReinf)
            {
                bOverLap = TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6);
            }
            else
            {
                bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, false);
            }

            if (!bOverLap)
            {
                // Same full-bar box as in OverLap, centred halfway between the outer ends with
                // length rl1 + rl2 + ll1 + ll2.
                steelpos.x = this.x0 + 0.5f * (rl1 + rl2 - ll1 - ll2) * dx;
                steelpos.y = this.y0 + 0.5f * (rl1 + rl2 - ll1 - ll2) * dy; steelpos.h = h1;
                steelpos.l = rl1 + rl2 + ll1 + ll2;
                // LINEOFF is cleared for the bar test and restored right after, whatever the
                // outcome.
                float oldLineOff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
                if (bOverReinf)
                {
                    bOverLap = TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 2);
                }
                else
                {
                    bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 2, false);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = oldLineOff;

                if (!bOverLap)
                {
                    // The name box is restored, with temp4 as height, before the label test, which
                    // does not read steelpos.
                    steelpos.x = temp1;
                    steelpos.y = temp2;
                    steelpos.h = temp4;
                    steelpos.l = temp3;
                    bOverLap = LenPosOverLap(0, 0, dx, dy, temp5, temp6, bOverReinf);
                }
            }

            // Note. Found a spot without overlapping anything
            if (!bOverLap) return;

            // Number of scan steps: half the segment length divided by a quarter of the label
            // height, at least 1. Example: segment 3.0 and height 0.3 give 20 steps of 0.075,
            // reaching 1.5 on each side.
            templen = (float)Math.Sqrt((double)((xxx1 - xxx2) * (xxx1 - xxx2) + (yyy1 - yyy2) * (yyy1 - yyy2)));
            if (Math.Abs(temp4) > 0.001)
            {
                templen1 = (short)(0.5f * templen / (0.25f * temp4));
                if (templen1 < 1) templen1 = 1;
            }
            else templen1 = 1;

            templen = 0.5f * templen / templen1;
            // The corners are sorted per axis into min and max, so the range tests below use the
            // segment's bounding box.
            if (xxx1 > xxx2)
            {
                fx = xxx1; xxx1 = xxx2; xxx2 = fx;
            }
            if (yyy1 > yyy2)
            {
                fx = yyy1; yyy1 = yyy2; yyy2 = fx;
            }
            bool bFound = false;
            for (i = 1; i <= templen1; i++)
            {
                // Step i first tries the side (-dy, dx)·i·step, then the opposite side (dy,
                // -dx)·i·step, so nearer offsets on both sides are tried before farther ones.
                oldcx = -i * templen * dy;
                oldcy = templen * dx * i;
                // The range check follows whichever axis spans more than 1: x first, then y. If
                // neither does, no offset is in range and nothing moves.
                if (Math.Abs(xxx1 - xxx2) > 1)
                {
                    bInRange = (x0 + oldcx >= xxx1) && (x0 + oldcx <= xxx2);
                }
                else if (Math.Abs(yyy1 - yyy2) > 1)
                {
                    bInRange = (y0 + oldcy >= yyy1) && (y0 + oldcy <= yyy2);
                }
                else bInRange = false;

                // At least one shifted outer end must lie inside the adjusted slab outline
                // according to PointRgn, which keeps the bar from sliding wholly out of the slab.
                if (bInRange &&
                    (TGsGlobal.WStates.GraphGroup.PointRgn(ax + oldcx, ay + oldcy, pSlab.edgenum, r) ||
                     TGsGlobal.WStates.GraphGroup.PointRgn(bx + oldcx, by + oldcy, pSlab.edgenum, r)))
                {
                    // The name box is moved by the trial offset for the collision test; it is
                    // restored after the loop.
                    steelpos.x = temp1 + oldcx;
                    steelpos.y = temp2 + oldcy; steelpos.h = temp4;
                    steelpos.l = temp3;

                    if (bOverReinf)
                    {
                        bOverLap = TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6);
                    }
                    else
                    {
                        bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, false);
                    }

                    // Note. Found a spot without overlapping anything
                    if (!bOverLap && !LenPosOverLap(oldcx, oldcy, dx, dy, temp5, temp6, bOverReinf))
                    {
                        bFound = true;
                        break;
                    }
                }

                oldcx = i * templen * dy;
                oldcy = -templen * dx * i;
                if (Math.Abs(xxx1 - xxx2) > 1)
                {
                    bInRange = (x0 + oldcx >= xxx1) && (x0 + oldcx <= xxx2);
                }
                else if (Math.Abs(yyy1 - yyy2) > 1)
                {
                    bInRange = (y0 + oldcy >= yyy1) && (y0 + oldcy <= yyy2);
                }
                else bInRange = false;
                // Out-of-range offsets on this side are skipped, and the loop moves on to the next
                // step.
                if (!bInRange) continue;

                if (TGsGlobal.WStates.GraphGroup.PointRgn(ax + oldcx, ay + oldcy, pSlab.edgenum, r) ||
                    TGsGlobal.WStates.GraphGroup.PointRgn(bx + oldcx, by + oldcy, pSlab.edgenum, r))
                {
                    steelpos.x = temp1 + oldcx;
                    steelpos.y = temp2 + oldcy; steelpos.h = temp4;
                    steelpos.l = temp3;
                    if (bOverReinf)
                    {
                        bOverLap = TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6);
                    }
                    else
                    {
                        bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, false);
                    }
                    // A blocked name box rejects this offset without testing the length labels.
                    if (bOverLap) continue;

                    if (!LenPosOverLap(oldcx, oldcy, dx, dy, temp5, temp6, bOverReinf))
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            // The name box is restored whether or not a spot was found. A found offset is applied
            // further down through x0.
            steelpos.x = temp1;
            steelpos.y = temp2;
            steelpos.h = temp4;
            steelpos.l = temp3;
            // No collision-free offset: the bar and its labels stay where they were.
            if (!bFound) return;

            // The length labels move rigidly by the accepted offset; the name box moves further
            // down together with x0.
            m_pRightLenPos.x = m_pRightLenPos.x + oldcx;
            m_pRightLenPos.y = m_pRightLenPos.y + oldcy;
            m_pLeftLenPos.x = m_pLeftLenPos.x + oldcx;
            m_pLeftLenPos.y = m_pLeftLenPos.y + oldcy;
            m_pLenPos.x = m_pLenPos.x + oldcx;
            m_pLenPos.y = m_pLenPos.y + oldcy;

            float x1, y1, x2, y2, ex1, ey1, ex2, ey2;
            float crx = 0, cry = 0, cx = 0, cy = 0;
            // (x1, y1)–(x2, y2) is the bar's full outer span shifted by the accepted offset.
            x1 = ax + oldcx; y1 = ay + oldcy;
            x2 = bx + x1 - ax; y2 = by + y1 - ay;
            if ((Math.Abs(ll1) < 0.001) && (Math.Abs(rl1) < 0.001))
            {
                // (x0 - dy, y0 + dx) and (x0, y0) span the line through the old split point
                // perpendicular to the bar. Its crossing with the shifted bar is that point's
                // projection onto the new line.
                float xdelta = this.x0 - dy;
                float ydelta = this.y0 + dx;
                TGsGlobal.LineCrossPoint(x1, y1, x2, y2, xdelta, ydelta, this.x0, this.y0, ref crx, ref cry);
                cy = cry;
                cx = crx;
            }
            // The shifted span is lengthened by one scan step at each end before GetSlabEdgeCross
            // examines it against temp.Value.
            ex1 = x1 - templen * dx;
            ey1 = y1 - templen * dy;
            ex2 = x2 + templen * dx;
            ey2 = y2 + templen * dy;
            int cross = TGsGlobal.WStates.GraphGroup.GetSlabEdgeCross(ref ex1, ref ey1, ref ex2, ref ey2, temp.Value, false);
            // With a result of 1, the ends returned by GetSlabEdgeCross replace the shifted span.
            if (cross == 1)
            {
                x1 = ex1;
                y1 = ey1;
                x2 = ex2;
                y2 = ey2;
            }
            // A result of 2 leaves the geometry as it is; 0 and 1 rebuild x0 and the pure lengths.
            if (cross != 2)
            {
                // For a bar with no pure length, both ends collapse onto the projected split
                // point, so x0 ends up directly across from its old position.
                if ((Math.Abs(ll1) < 0.001) && (Math.Abs(rl1) < 0.001))
                {
                    x1 = crx;
                    y1 = cry;
                    x2 = cx;
                    y2 = cy;
                }
                // The name box keeps its offset from x0 as x0 moves to the midpoint of the span.
                steelpos.x += 0.5f * (x1 + x2) - x0;
                steelpos.y += 0.5f * (y1 + y2) - y0;
                x0 = 0.5f * (x1 + x2);
                y0 = 0.5f * (y1 + y2);
                linelen = (float)Math.Sqrt(((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2)));
                if (cross == 0)
                {
                    // With result 0 the span still holds both extensions. x0 moves by half of (ll2
                    // - rl2) to the middle of the pure part, and the extensions are subtracted.
                    // Example: ll1 = 1, rl1 = 2, ll2 = rl2 = 0.5 give a span of 4, pure length 3
                    // and x0 moved 0.5 right.
                    steelpos.x += 0.5f * (ll2 - rl2) * dx;
                    steelpos.y += 0.5f * (ll2 - rl2) * dy;
                    x0 += 0.5f * (ll2 - rl2) * dx;
                    y0 += 0.5f * (ll2 - rl2) * dy;
                    linelen -= rl2 + ll2;
                }
                // The pure length is split evenly, so afterwards rl1 equals ll1. In the example
                // above both become 1.5.
                rl1 = 0.5f * linelen; ll1 = 0.5f * linelen;
            }
        }

        /// <summary>
        /// 板筋碰撞检测方向排序,按建筑施工图分法均排至右上，分布筋不碰，不排
        /// </summary>
        /// <param name="chOverLap">0普通排序;1不碰墙;2不碰墙和梁;3按规范要求</param>
        public override void Order(sbyte chOverLap = 1)
        {
            // Slides the name label, then the length labels, along the bar until they are clear.
            // chOverLap picks the obstacles, and only the first clear position found is kept.
            if ((!TGsGlobal.WStates.ShowParameter.allslabreinforce) && (this.show <= 0)) return;

            float dx; float dy;
            float fa, fb, fc, fd, beylen;
            float templen;
            float x01, y01, h, l;
            short j;
            float xadd;
            float yadd;
            float i;
            short temp3;
            short temp4;
            bool bOverLap;
            bool bFound = false;

            // The unit direction comes from the outer ends. A zero-length bar falls back to (1, 0)
            // so the stepping below still has a direction.
            GetTwoHead(out fa, out fb, out fc, out fd);
            beylen = (float)Math.Sqrt(((fc - fa) * (fc - fa) + (fd - fb) * (fd - fb)));
            if (Math.Abs(beylen) > 0.001)
            {
                dx = (fc - fa) / beylen;
                dy = (fd - fb) / beylen;
            }
            else
            {
                dx = 1;
                dy = 0;
            }

            if ((!TGsGlobal.WStates.ShowParameter.slabdl) && (!TGsGlobal.WStates.ShowParameter.slabdil) && (!TGsGlobal.WStates.ShowParameter.slabdi))
            {
                string name;
                if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                {
                    name = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                           6.5f, this.interval);
                }
                else
                {
                    name = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                           this.diameter, this.interval);
                }
                if (!TGsGlobal.WStates.GraphGroup.LookSimpleShow(ref name))
                {
                    TGsGlobal.WStates.GraphGroup.LookSimpleShowForKENTG(diameter, interval, ref name);
                }
            }

            // Mode 1 checks walls and beams, mode 3 checks walls, reinforcement and slab numbers,
            // and every other value checks reinforcement, walls and beams. The same grouping is
            // repeated at each trial position.
            if (chOverLap == 1)
            {
                bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                           TGsGlobal.WStates.GraphGroup.OverLapBeam(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, false);
            }
            else if (chOverLap == 3)
            {
                bOverLap = TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                           TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6) ||
                           TGsGlobal.WStates.GraphGroup.OverLapSlabNo(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6);
            }
            else
            {
                bOverLap = TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6) ||
                           TGsGlobal.WStates.GraphGroup.OverLapWall(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                           TGsGlobal.WStates.GraphGroup.OverLapBeam(steelpos.x, steelpos.y, steelpos.h, steelpos.l, dx, dy, 6, false);
            }

            // A clear name box is left where it is.
            if (bOverLap)
            {
                l = steelpos.l;
                if (Math.Abs(l) > 0.001)
                {
                    // Steps are a tenth of the label length, covering half the bar, rounded up.
                    // Example: bar 4.0 and label 0.5 give 40 steps of 0.05. j then grows to 41, or
                    // 42 without b11G101Slab, so the search may pass the bar's end by one or two
                    // steps.
                    j = (short)(0.5f * beylen / (0.1f * l) + 0.99f);
                    if (j < 1) j = 1;
                }
                else j = 1;

                // beylen is now the step length, measured along the bar.
                beylen = 0.5f * beylen / j;
                j = (short)(j + 1);
                if (!TGsGlobal.WStates.ShowParameter.b11G101Slab && (beylen > 0.001))   //钢筋从边线缩一个间距
                {
                    j = (short)(j + 1);
                }
                // Offsets are taken along the bar, so the label moves lengthwise and never
                // sideways.
                xadd = beylen * dx;
                yadd = beylen * dy;

                // Note. Find the space to place the rebar.
                if (rl2 >= ll2)
                {
                    //先排右
                    for (i = 1; i <= j; i++)
                    {
                        // Trials start at the midpoint of the outer ends and step toward the
                        // right, which is tried first when the right extension is at least the
                        // left.
                        x01 = 0.5f * (fa + fc) + i * xadd;
                        y01 = 0.5f * (fb + fd) + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            { continue; }
                            // The first clear trial is written into steelpos and bFound stops the
                            // opposite-side loop. If every trial collides, the name box stays put.
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                        else if (chOverLap == 3)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapSlabNo(x01, y01, steelpos.h, steelpos.l, dx, dy, 6))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                        else
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                    }

                    //再排左
                    for (i = 1; !bFound && i <= j; i++)
                    {
                        // Second pass, toward the left, runs only when the right pass found
                        // nothing.
                        x01 = 0.5f * (fa + fc) - i * xadd;
                        y01 = 0.5f * (fb + fd) - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            { continue; }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                        else if (chOverLap == 3)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapSlabNo(x01, y01, steelpos.h, steelpos.l, dx, dy, 6))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                        else
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                    }
                }
                else
                {
                    //先排左
                    for (i = 1; i <= j; i++)
                    {
                        // Mirror case: with the longer extension on the left, the left side is
                        // searched first.
                        x01 = 0.5f * (fa + fc) - i * xadd;
                        y01 = 0.5f * (fb + fd) - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            { continue; }
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                        else if (chOverLap == 3)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapSlabNo(x01, y01, steelpos.h, steelpos.l, dx, dy, 6))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                        else
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            bFound = true;
                            break;
                        }
                    }

                    //再排右
                    for (i = 1; !bFound && i <= j; i++)
                    {
                        // Right-side fallback, skipped once bFound is set.
                        x01 = 0.5f * (fa + fc) + i * xadd;
                        y01 = 0.5f * (fb + fd) + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            { continue; }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                        else if (chOverLap == 3)
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapSlabNo(x01, y01, steelpos.h, steelpos.l, dx, dy, 6))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                        else
                        {
                            if (TGsGlobal.WStates.GraphGroup.OverLapReinf(steelpos, x01, y01, steelpos.h, steelpos.l, dx, dy, 6) ||
                                TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true) ||
                                TGsGlobal.WStates.GraphGroup.OverLapBeam(x01, y01, steelpos.h, steelpos.l, dx, dy, 6, true))
                            {
                                continue;
                            }
                            steelpos.x = x01; steelpos.y = y01;
                            break;
                        }
                    }
                }
            }

            // Note. Found a spot to not overlap.
            temp3 = (short)((Int16)((rl2 + 0.099f) * 10) * 100);
            // Tenth-rounded extensions as in OverLap decide whether the combined label or the side
            // labels are placed next.
            temp4 = (short)((Int16)((ll2 + 0.099f) * 10) * 100);
            if ((temp3 == temp4) &&
                (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) && (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 0))
            {
                // The combined label is tested in mode 1 against walls only, otherwise against
                // reinforcement and walls. A clear label ends Order here.
                if (chOverLap == 1)
                {
                    if (!TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLenPos.x, m_pLenPos.y, m_pLenPos.h, m_pLenPos.l, dx, dy, 2, true))
                    {
                        return;
                    }
                }
                else
                {
                    if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, m_pLenPos.x, m_pLenPos.y, m_pLenPos.h, m_pLenPos.l, dx, dy, 2) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLenPos.x, m_pLenPos.y, m_pLenPos.h, m_pLenPos.l, dx, dy, 2, true))
                    {
                        return;
                    }
                }
                // Step count for the combined label: half the bar over a tenth of the label
                // length, at least 1, without the +0.99 rounding used for the name label.
                l = m_pLenPos.l;
                beylen = (float)Math.Sqrt(((fc - fa) * (fc - fa) + (fd - fb) * (fd - fb)));
                if (Math.Abs(l) > 0.001)
                {
                    j = (short)(0.5f * beylen / (0.1f * l));
                    if (j < 1) j = 1;
                }
                else j = 1;

                beylen = 0.5f * beylen / j;
                if (!TGsGlobal.WStates.ShowParameter.b11G101Slab && (beylen > 0.001))   //钢筋从边线缩一个间距
                {
                    j = (short)(j + 1);
                }
                xadd = beylen * dx;
                yadd = beylen * dy;

                // Same side order as for the name label, but each loop returns as soon as it
                // places the label. When nothing is clear, Order returns without touching the side
                // labels.
                if (rl2 >= ll2)
                {
                    //先排右
                    for (i = 1; i <= j; i++)
                    {
                        // Trials start at the midpoint of the outer ends and move right in steps
                        // of the computed length.
                        x01 = 0.5f * (fa + fc) + i * xadd;
                        y01 = 0.5f * (fb + fd) + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                    }

                    //再排左
                    for (i = 1; i <= j; i++)
                    {
                        // Leftward trials, reached only when no rightward trial was clear.
                        x01 = 0.5f * (fa + fc) - i * xadd;
                        y01 = 0.5f * (fb + fd) - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                    }
                }
                else
                {
                    //先排左
                    for (i = 1; i <= j; i++)
                    {
                        // Left first, mirroring the branch above.
                        x01 = 0.5f * (fa + fc) - i * xadd;
                        y01 = 0.5f * (fb + fd) - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                    }

                    //再排右
                    for (i = 1; i <= j; i++)
                    {
                        // Rightward trials, reached only when no leftward trial was clear.
                        x01 = 0.5f * (fa + fc) + i * xadd;
                        y01 = 0.5f * (fb + fd) + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLenPos, x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLenPos.h, m_pLenPos.l,
                                  dx, dy, 2, true))
                            {
                                m_pLenPos.x = x01; m_pLenPos.y = y01; return;
                            }
                        }
                    }
                }
                // In the combined case the side labels are never placed.
                return;
            }
            // Same rule for when a right label is drawn as in OverLap and LenPosOverLap.
            if ((temp3 != 0) &&
                !((temp3 == temp4) &&
                  (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                  (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 2)))
            {
                // lflag records whether the right label currently collides; only then is a new
                // spot searched.
                bool lflag = false;
                if (chOverLap == 1)
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapWall(m_pRightLenPos.x, m_pRightLenPos.y,
                            m_pRightLenPos.h, m_pRightLenPos.l,
                            dx, dy, 3, true)) lflag = true;
                }
                else
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pRightLenPos, m_pRightLenPos.x, m_pRightLenPos.y,
                            m_pRightLenPos.h, m_pRightLenPos.l,
                            dx, dy, 3))
                    {
                        lflag = true;
                    }
                    else if (TGsGlobal.WStates.GraphGroup.OverLapWall(m_pRightLenPos.x, m_pRightLenPos.y,
                            m_pRightLenPos.h, m_pRightLenPos.l,
                            dx, dy, 3, true))
                    {
                        lflag = true;
                    }
                }
                if (lflag)
                {
                    h = m_pRightLenPos.h; l = m_pRightLenPos.l;
                    if (Math.Abs(h) > 0.001)
                    {
                        // Inward steps from the right end cover half of what the extension leaves
                        // beyond the label. Example: rl2 = 1.2, l = 0.4 and h = 0.2 give 20 steps
                        // of 0.02, reaching 0.4 inward.
                        j = (short)(0.5f * (this.rl2 - l) / (0.1f * h));
                        if (j < 1) j = 1;
                    }
                    else j = 1;

                    // A step below 0.001, which happens when the label is longer than the
                    // extension, is raised to 0.001 so the trials still move.
                    templen = 0.5f * (this.rl2 - l) / j;
                    if (templen < 0.001) templen = 0.001f;
                    xadd = templen * dx;
                    yadd = templen * dy;
                    // i starts at 0, so the label is first tried exactly at the right outer end,
                    // then stepped toward x0.
                    for (i = 0; i <= j; i++)
                    {
                        x01 = fc - i * xadd;
                        y01 = fd - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3, true)) { m_pRightLenPos.x = x01; m_pRightLenPos.y = y01; return; }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pRightLenPos, x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3, true))
                            {
                                m_pRightLenPos.x = x01; m_pRightLenPos.y = y01; return;
                            }
                        }
                    }
                    // Outward trials past the end: a fixed four steps in mode 1. Other modes use
                    // half the label length over a tenth of its height, or none when the height is
                    // about zero.
                    if (chOverLap == 1) //按规范才考虑正交
                    {
                        j = 4;
                    }
                    else
                    {
                        if (Math.Abs(h) > 0.001)
                        {
                            j = (short)(0.5f * l / (0.1f * h));
                            if (j < 1) j = 1;
                        }
                        else j = 0;
                    }

                    // Trials beyond the right end continue in the same step size, moving away from
                    // the bar.
                    for (i = 1; i <= j; i++)
                    {
                        x01 = fc + i * xadd;
                        y01 = fd + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3, true)) { m_pRightLenPos.x = x01; m_pRightLenPos.y = y01; return; }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pRightLenPos, x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pRightLenPos.h, m_pRightLenPos.l,
                                 dx, dy, 3, true))
                            {
                                m_pRightLenPos.x = x01; m_pRightLenPos.y = y01; return;
                            }
                        }
                    }
                }
            }
            // Left label, handled like the right one but anchored at the left end (fa, fb).
            if (temp4 != 0)
            {
                bool lflag = false;
                if (chOverLap == 1)
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLeftLenPos.x, m_pLeftLenPos.y,
                            m_pLeftLenPos.h, m_pLeftLenPos.l,
                            dx, dy, 1, true)) lflag = true;
                }
                else
                {
                    if (TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLeftLenPos, m_pLeftLenPos.x, m_pLeftLenPos.y,
                            m_pLeftLenPos.h, m_pLeftLenPos.l,
                            dx, dy, 1))
                    {
                        lflag = true;
                    }
                    else if (TGsGlobal.WStates.GraphGroup.OverLapWall(m_pLeftLenPos.x, m_pLeftLenPos.y,
                            m_pLeftLenPos.h, m_pLeftLenPos.l,
                            dx, dy, 1, true))
                    {
                        lflag = true;
                    }
                }

                // As for the right label, a new spot is searched only when the left label
                // collides.
                if (lflag)
                {
                    h = m_pLeftLenPos.h;
                    l = m_pLeftLenPos.l;
                    if (Math.Abs(h) > 0.001)
                    {
                        // Same step rule as for the right label, using ll2 and the left label
                        // size.
                        j = (short)(0.5f * (ll2 - l) / (0.1f * h));
                        if (j < 1) j = 1;
                    }
                    else j = 1;

                    templen = 0.5f * (ll2 - l) / j;
                    if (templen < 0.001) templen = 0.001f;
                    xadd = templen * dx;
                    yadd = templen * dy;
                    // Trials start at the left end and step in +dx, toward x0.
                    for (i = 0; i <= j; i++)
                    {
                        x01 = fa + i * xadd;
                        y01 = fb + i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1, true)) { m_pLeftLenPos.x = x01; m_pLeftLenPos.y = y01; return; }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLeftLenPos, x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1, true))
                            { m_pLeftLenPos.x = x01; m_pLeftLenPos.y = y01; return; }
                        }
                    }
                    if (chOverLap == 1) //按规范才考虑正交
                    {
                        j = 4;
                    }
                    else
                    {
                        if (Math.Abs(h) > 0.001)
                        {
                            j = (short)(0.5f * l / (0.1f * h));
                            if (j < 1) j = 1;
                        }
                        else j = 0;
                    }
                    // Outward trials past the left end, in the -dx direction.
                    for (i = 1; i <= j; i++)
                    {
                        x01 = fa - i * xadd;
                        y01 = fb - i * yadd;
                        if (chOverLap == 1)
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1, true)) { m_pLeftLenPos.x = x01; m_pLeftLenPos.y = y01; return; }
                        }
                        else
                        {
                            if (!TGsGlobal.WStates.GraphGroup.OverLapReinf(m_pLeftLenPos, x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1) &&
                                !TGsGlobal.WStates.GraphGroup.OverLapWall(x01, y01, m_pLeftLenPos.h, m_pLeftLenPos.l,
                                 dx, dy, 1, true))
                            {
                                m_pLeftLenPos.x = x01; m_pLeftLenPos.y = y01; return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 需要每次板筋移动之后重算长度
        /// </summary>
        public void ReCompSreinLen()
        {
            // Works on local copies and writes only ll2 and rl2 back at the end, and only in the
            // bLenFromEdge 1 mode. The slab at each extended end supplies a base length that is
            // floored, rounded up and widened by the support width.
            float xmid = this.x0;
            float ymid = this.y0;
            float leftLen1 = this.ll1;
            float leftLen2 = this.ll2;
            float rightLen1 = this.rl1;
            float rightLen2 = this.rl2;
            float cosangle;
            float sinangle;

            // Degrees to radians, as in GetTwoHead; the stored angle is unchanged.
            float fangle = 3.1415925f * this.angle / 180; //angle不能破坏
            sinangle = (float)Math.Sin((double)fangle);
            cosangle = (float)Math.Cos((double)fangle);
            // Extensions times 1000 as whole numbers. The 0.0001 bias lifts results that land just
            // below an integer, e.g. 599.99995 becomes 600.00005 and truncates to 600.
            short temp3 = (short)(rightLen2 * 1000 + 0.0001f); short templen;
            short temp4 = (short)(leftLen2 * 1000 + 0.0001f);

            //钢筋长度取整方式
            if (TGsGlobal.WStates.ShowParameter.oIntervalInteger < 5) { return; }

            TWSlab pslab;
            // minlen is WorkDrawCtrl.fMinSreinLen times 1000 and acts as a floor on support width
            // plus rounded length.
            short minlen = (short)(TGsGlobal.WStates.WorkDrawCtrl.fMinSreinLen * 1000 + 0.0001f); float tempx, tempy;
            // Only bLenFromEdge 1 recomputes; any other value leaves the lengths alone.
            if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 1) //从图集
            {
                short glc = 0;
                short danglc = 0;
                TLinkedListNode<TWBeam> beam; TLinkedListNode<TLine> line;
                // The support width glc is read at the right inner point x0 + rl1·dir: a beam
                // width via GetWidth, else a wall line width via GetWide, else 0.
                tempx = xmid + rightLen1 * cosangle; tempy = ymid + rightLen1 * sinangle;
                beam = TGsGlobal.WStates.GraphGroup.OnBeam(tempx, tempy);
                if (beam != null) { glc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                else
                {
                    line = TGsGlobal.WStates.GraphGroup.OnLineInWall(tempx, tempy);
                    if (line != null) glc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                }

                // With no pure length the right and left supports are the same point, so danglc
                // copies glc.
                if ((Math.Abs(rightLen1) < 0.001) && (Math.Abs(leftLen1) < 0.001))
                {
                    // Zero right extension: only the left length is rebuilt, from the slab under
                    // the left outer end.
                    danglc = glc;
                    if (temp3 == 0) //仅右侧为0不显示也不需要处理长度
                    {
                        tempx = xmid - (leftLen1 + leftLen2) * cosangle; tempy = ymid - (leftLen1 + leftLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            // Base length is the slab's m_fSreinLen times 1000, truncated, then
                            // raised to minlen minus the support width if shorter.
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - danglc)) templen = (short)(minlen - danglc);
                            // Rounds up to a multiple of oIntervalInteger. Example: 880 with 50
                            // gives 17.6 + 0.99 = 18.59, truncated to 18, times 50 = 900. An exact
                            // 900 stays 900.
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            // The full support width is added back on a one-sided bar. Example:
                            // 900 plus 200 gives ll2 = 1.1.
                            templen = (short)(templen + danglc);
                            leftLen2 = 0.001f * templen;
                        }
                    }
                    else if (temp4 == 0)//仅左侧为0不显示也不需要处理长度
                    {
                        // Zero left extension: the right length is rebuilt from the slab under the
                        // right outer end.
                        tempx = xmid + (rightLen1 + rightLen2) * cosangle; tempy = ymid + (rightLen1 + rightLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - glc)) templen = (short)(minlen - glc);
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            templen = (short)(templen + glc);
                            rightLen2 = 0.001f * templen;
                        }
                    }
                    else////左右两侧都存在
                    {
                        // Both sides extend: each side is rebuilt from the slab under its own
                        // outer end.
                        tempx = xmid + (rightLen1 + rightLen2) * cosangle; tempy = ymid + (rightLen1 + rightLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            //从中末端起始
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - glc)) templen = (short)(minlen - glc);
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            // Here only half the support width is added, e.g. 900 + 100 gives rl2
                            // = 1.0, since the support is shared with the other side.
                            templen = (short)(templen + glc / 2);
                            rightLen2 = 0.001f * templen;
                        }
                        // The left side uses the same support (danglc = glc) and also adds half of
                        // it.
                        tempx = xmid - (leftLen1 + leftLen2) * cosangle; tempy = ymid - (leftLen1 + leftLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - danglc)) templen = (short)(minlen - danglc);
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            // When a slab lookup returns null, that side keeps its previous
                            // extension.
                            templen = (short)(templen + danglc / 2);
                            leftLen2 = 0.001f * templen;
                        }
                    }
                }
                else
                {
                    // With pure lengths the left support is separate, measured at the left inner
                    // point x0 - ll1·dir.
                    tempx = xmid - leftLen1 * cosangle; tempy = ymid - leftLen1 * sinangle;
                    beam = TGsGlobal.WStates.GraphGroup.OnBeam(tempx, tempy);
                    if (beam != null) { danglc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                    else
                    {
                        line = TGsGlobal.WStates.GraphGroup.OnLineInWall(tempx, tempy);
                        if (line != null) danglc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                    }
                    // Only non-zero extensions are rebuilt, each adding half of its own support
                    // width.
                    if (temp3 != 0)
                    {
                        tempx = xmid + (rightLen1 + rightLen2) * cosangle; tempy = ymid + (rightLen1 + rightLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - glc)) templen = (short)(minlen - glc);
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            templen = (short)(templen + glc / 2);
                            rightLen2 = 0.001f * templen;
                        }
                    }
                    if (temp4 != 0)
                    {
                        tempx = xmid - (leftLen1 + leftLen2) * cosangle; tempy = ymid - (leftLen1 + leftLen2) * sinangle;
                        pslab = TGsGlobal.WStates.GraphGroup.OnSlab(tempx, tempy);
                        if (pslab != null)
                        {
                            templen = (short)(pslab.m_fSreinLen * 1000);
                            if (templen < (minlen - danglc)) templen = (short)(minlen - danglc);
                            templen = (short)((short)(templen / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            templen = (short)(templen + danglc / 2);
                            leftLen2 = 0.001f * templen;
                        }
                    }
                }
                // The rebuilt extensions are stored only now, so earlier slab lookups still used
                // the old lengths.
                ll2 = leftLen2; rl2 = rightLen2;
            }
        }

        /// <summary>
        /// 根据长度字串宽度调整左右伸出长度标注的位置
        /// </summary>
        public void ModSreinPosMiddle()
        {
            float mh1;

            // The font is set so getGsTextStrWidth measures with the reinforcement font and angle;
            // DelFont at the end releases it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.reinforce,
                this.angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

            // Label values rounded to tenths as in OverLap, e.g. 0.65 gives 700. They are only
            // used here to measure text.
            short temp3 = (short)((short)(((float)rl2 + 0.099) * 10) * 100);
            short temp4 = (short)((short)(((float)ll2 + 0.099) * 10) * 100);

            //钢筋修改长度后，移动到到板的实际中点
            float temp2, temp1, temp4_p;
            string szTempLen = temp3.ToString();
            // temp4_p is half the second value getGsTextStrWidth returns for the right label text.
            TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(szTempLen, out temp2, out temp1);
            temp4_p = 0.5f * temp1;
            // Right label distance from x0: normally just inside the outer end, 0.0005 times the
            // proportion short of rl1 + rl2. It is capped at rl1 + rl2/2 + temp4_p + 0.05.
            // Example: rl1 = 0, rl2 = 1.0, proportion 100 and temp4_p = 0.15 give min(0.95, 0.7) =
            // 0.7.
            mh1 = rl1 + rl2 - 0.0005f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            if (mh1 > (rl1 + 0.5f * rl2 + temp4_p + 0.05f))
            {
                mh1 = rl1 + 0.5f * rl2 + temp4_p + 0.05f;
            }
            // Placed along the bar direction from (x0, y0).
            m_pRightLenPos.x = x0 + mh1 * (float)Math.Cos((double)(this.angle * 3.1415925f / 180));
            m_pRightLenPos.y = y0 + mh1 * (float)Math.Sin((double)(this.angle * 3.1415925f / 180));


            szTempLen = temp4.ToString();
            TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(szTempLen, out temp2, out temp1);
            temp4_p = 0.5f * temp1;
            // Left label uses the same rule with ll1, ll2 and its own text, measured toward -dir.
            mh1 = ll1 + ll2 - 0.0005f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            if (mh1 > (ll1 + 0.5f * ll2 + temp4_p + 0.05f))
            {
                mh1 = ll1 + 0.5f * ll2 + temp4_p + 0.05f;
            }
            m_pLeftLenPos.x = x0 - mh1 * (float)Math.Cos((double)(this.angle * 3.1415925f / 180));
            m_pLeftLenPos.y = y0 - mh1 * (float)Math.Sin((double)(this.angle * 3.1415925f / 180));

            // Pairs with SetFont above.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }

        /// <summary>
        /// 求得板筋Length
        /// </summary>
        public float GetLength()
        {
            // Total bar length, outer end to outer end, as a non-negative value.
            return (float)(Math.Abs(this.rl1 + this.rl2 + this.ll1 + this.ll2));
        }

        /// <summary>
        /// 返回每平方米总重量
        /// </summary>
        public Int16 GetAsPerMeter()
        {
            // Delegates to GraphGroup using type, diameter and interval only; the bar length plays
            // no part.
            return TGsGlobal.WStates.GraphGroup.GetSlabSteelAsPerMeter(type, diameter, interval);
        }
        /// <summary>
        /// 绘出板筋
        /// </summary>
        public override void Show(Autodesk.Revit.DB.View pView = null, double dDeviceZ = 0)
        {
            // Unlike the layout methods, drawing ignores allslabreinforce: a hidden mark is never
            // drawn.
            if (this.show <= 0) return;

            string szTempLen = "";
            double humantoscreenx = 0, humantoscreeny = 0, xdelta = 0, ydelta = 0;
            float mh, dyhb, mlft, mbottom;
            float ax, ay, bx, by, temp1, bDeviceZarg;
            float x0, y0, angle, ll1, ll2, rl1, rl2, steelpos_x, steelpos_y, m_pRightLenPos_x, m_pRightLenPos_y, m_pLeftLenPos_x, m_pLeftLenPos_y, m_pLenPos_x, m_pLenPos_y;
            float mh1, mh2, cosangle, sinangle;
            short temp3, temp4;

            // Every field is copied to a local so rounding below changes only what is drawn. The
            // only writes back to the object are the h and l of the label boxes through the draw
            // calls.
            x0 = this.x0; y0 = this.y0; angle = this.angle; ll1 = this.ll1;
            ll2 = this.ll2; rl1 = this.rl1; rl2 = this.rl2; steelpos_x = this.steelpos.x;
            steelpos_y = this.steelpos.y; m_pRightLenPos_x = this.m_pRightLenPos.x;
            m_pRightLenPos_y = this.m_pRightLenPos.y; m_pLeftLenPos_x = this.m_pLeftLenPos.x;
            m_pLeftLenPos_y = this.m_pLeftLenPos.y; m_pLenPos_x = this.m_pLenPos.x; m_pLenPos_y = this.m_pLenPos.y;

            // Degrees to radians for the local angle.
            float fangle = 3.1415925f * angle / 180;
            sinangle = (float)Math.Sin((double)fangle);
            cosangle = (float)Math.Cos((double)fangle);

            string steelname;

            // Extensions times 1000 as whole numbers, with the same small bias as ReCompSreinLen.
            temp3 = (short)(rl2 * 1000 + 0.0001f);
            temp4 = (short)(ll2 * 1000 + 0.0001);
            bool grounddelta = false;
            // Support-aware rounding only applies when oIntervalInteger exceeds 5 and bLenFromEdge
            // is 1 or 2. grounddelta then skips the plain rounding further down.
            if (TGsGlobal.WStates.ShowParameter.oIntervalInteger > 5)
            {
                if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 1) //从图集
                {
                    grounddelta = true;
                    short glc = 0;
                    short danglc = 0;
                    TLinkedListNode<TWBeam> beam; TLinkedListNode<TLine> line;
                    // Support width at the right inner point: a beam width, else a wall line
                    // width, else 0.
                    mh1 = x0 + rl1 * cosangle; mh2 = y0 + rl1 * sinangle;
                    beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                    if (beam != null) { glc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                    else
                    {
                        line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                        if (line != null) glc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                    }

                    // With no pure length both sides share the support found above.
                    if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                    {
                        danglc = glc;
                        if (temp3 == 0)
                        {
                            // One-sided: the full support width is removed, the rest rounded up,
                            // and the width added back. Example: 1230, support 200, step 50: 1030
                            // becomes 1050, then 1250, so ll2 = 1.25.
                            temp4 = (short)(temp4 - danglc);
                            temp4 = (short)((short)(temp4 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp4 += danglc;
                            ll2 = 0.001f * temp4;
                        }
                        else if (temp4 == 0)
                        {
                            temp3 = (short)(temp3 - glc);
                            temp3 = (short)((short)(temp3 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp3 += glc;
                            rl2 = 0.001f * temp3;
                        }
                        else
                        {
                            // Two-sided: each side removes, rounds and restores half the support
                            // width. Example: 700, support 200, step 50: 600 stays 600, then 700.
                            temp3 = (short)(temp3 - glc / 2);
                            temp3 = (short)((short)(temp3 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp3 += (short)(glc / 2);
                            rl2 = 0.001f * temp3;

                            temp4 = (short)(temp4 - danglc / 2);
                            temp4 = (short)((short)(temp4 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp4 += (short)(danglc / 2);
                            ll2 = 0.001f * temp4;
                        }
                    }
                    else
                    {
                        // With pure lengths the left support is measured separately at the left
                        // inner point.
                        mh1 = x0 - ll1 * cosangle; mh2 = y0 - ll1 * sinangle;
                        beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                        if (beam != null) { danglc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                        else
                        {
                            line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                            if (line != null) danglc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                        }

                        // Zero extensions stay zero and are not rounded.
                        if (temp3 != 0)
                        {
                            temp3 = (short)(temp3 - glc / 2);
                            temp3 = (short)((short)(temp3 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp3 += (short)(glc / 2);
                            rl2 = 0.001f * temp3;
                        }
                        if (temp4 != 0)
                        {
                            temp4 = (short)(temp4 - danglc / 2);
                            temp4 = (short)((short)(temp4 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp4 += (short)(danglc / 2);
                            ll2 = 0.001f * temp4;
                        }
                    }
                }
                else if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 2) //墙端起始
                {
                    // Wall-end mode rounds only one-sided bars with no pure length, using half the
                    // support width. Other shapes keep unrounded lengths because grounddelta is
                    // already set.
                    grounddelta = true;
                    short glc = 0;
                    short danglc = 0;
                    TLinkedListNode<TWBeam> beam; TLinkedListNode<TLine> line;
                    mh1 = x0 + rl1 * cosangle; mh2 = y0 + rl1 * sinangle;
                    beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                    if (beam != null) { glc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                    else
                    {
                        line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                        if (line != null) glc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                    }

                    if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                    {
                        danglc = glc;
                        // Example: 1230, support 240, step 50: 1230 - 120 = 1110, rounded up to
                        // 1150, plus 120 gives 1270.
                        if (temp3 == 0)
                        {
                            temp4 = (short)(temp4 - danglc / 2);
                            temp4 = (short)((short)(temp4 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp4 += (short)(danglc / 2);
                            ll2 = 0.001f * temp4;
                        }
                        else if (temp4 == 0)
                        {
                            temp3 = (short)(temp3 - glc / 2);
                            temp3 = (short)((short)(temp3 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                            temp3 += (short)(glc / 2);
                            rl2 = 0.001f * temp3;
                        }
                    }
                }
            }

            // Plain rounding up to a multiple of oIntervalInteger. Example: 1201 with 50 gives
            // 24.02 + 0.99, truncated to 25, so 1250; 1200 stays 1200.
            if (!grounddelta)
            {
                temp3 = (short)((short)(temp3 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                temp4 = (short)((short)(temp4 / (float)TGsGlobal.WStates.ShowParameter.oIntervalInteger + 0.99f) * TGsGlobal.WStates.ShowParameter.oIntervalInteger);
                rl2 = 0.001f * temp3;
                ll2 = 0.001f * temp4;
            }
            // Drawn outer ends come from the rounded extensions, so they can differ slightly from
            // GetTwoHead's stored geometry.
            ax = x0 - (ll1 + ll2) * cosangle;
            ay = y0 - (ll1 + ll2) * sinangle;
            bx = x0 + (rl1 + rl2) * cosangle;
            by = y0 + (rl1 + rl2) * sinangle;
            // Offset in the same thousandth units as the length labels: half of chSlabSteelWide
            // plus chSlabSteelProtect. It is scaled by 0.001 wherever it moves a point.
            bDeviceZarg = 0.5f * TGsGlobal.WStates.ShowParameter.chSlabSteelWide + TGsGlobal.WStates.ShowParameter.chSlabSteelProtect;
            // In slabinterval mode with either edge mode, a one-sided bar with no pure length has
            // its extended end pulled back by that offset.
            if (TGsGlobal.WStates.ShowParameter.slabinterval)
            {
                if ((TGsGlobal.WStates.ShowParameter.bLenFromEdge == 1) ||
                    (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 2))
                {
                    if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                    {
                        if (temp3 == 0)
                        {
                            // No right extension: the left outer end moves toward the right by the
                            // offset.
                            ax = ax + 0.001f * bDeviceZarg * cosangle;
                            ay = ay + 0.001f * bDeviceZarg * sinangle;
                        }
                        else if (temp4 == 0)
                        {
                            // No left extension: the right outer end moves toward the left by the
                            // offset.
                            bx = bx - 0.001f * bDeviceZarg * cosangle;
                            by = by - 0.001f * bDeviceZarg * sinangle;
                        }
                    }
                }
            }

            // When pView is given, the mark becomes a line-based Revit family instance instead of
            // canvas drawing. familyInstance being non-null is what every later branch tests.
            Autodesk.Revit.DB.FamilyInstance familyInstance = null;
            if (pView != null)
            {
                // Without the single-extension symbol nothing is drawn or created.
                Autodesk.Revit.DB.FamilySymbol ifamilySymbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolSingleStrecth;
                if (ifamilySymbol == null) { return; }

                // Both outer ends are converted through UserToDevice and placed at height
                // dDeviceZ.
                TGsGlobal.States.GraphGroup.UserToDevice(ax, ay, ref humantoscreenx, ref humantoscreeny);
                TGsGlobal.States.GraphGroup.UserToDevice(bx, by, ref xdelta, ref ydelta);
                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                // Created in pView along the outer-end line. Later branches may swap its symbol
                // and replace its curve.
                familyInstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(line, ifamilySymbol, pView);
                // Start state written through ModEleProperty: zero extensions, no number, the
                // rebar text shown, the total length shown, and the total-length dimension only in
                // slabinterval mode. Branches below override these.
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "同时显示编号和钢筋", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示编号", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", true);
                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", true);
                }
                if (familyInstance == null) return;
            }

            // DelPen(false) runs before any length text is drawn.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            szTempLen = "";
            // Combined-label rule as in OverLap, but on the rounded whole-number lengths rather
            // than tenths.
            if ((temp3 == temp4) && (Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001) &&
                (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow == 0))
            {
                // The combined text is the sum of both sides, e.g. 600 + 600 prints 1200.
                szTempLen = (temp3 + temp4).ToString();
                if (familyInstance != null)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", true);
                    if (TGsGlobal.WStates.ShowParameter.slabinterval)
                    {
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", true);
                    }
                }
                else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(m_pLenPos_x, m_pLenPos_y, szTempLen, out m_pLenPos.h, out m_pLenPos.l);
            }
            else
            {
                // Atlas mode: a support wider than 0 is looked up as before. When nothing is found
                // the width defaults to 200 rather than 0.
                if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 1)  //从图集
                {
                    short glc = 200;
                    short danglc = 200;
                    TLinkedListNode<TWBeam> beam; TLinkedListNode<TLine> line;
                    mh1 = x0 + rl1 * cosangle; mh2 = y0 + rl1 * sinangle;
                    beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                    if (beam != null) { glc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                    else
                    {
                        line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                        if (line != null) glc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                    }
                    if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                    {
                        danglc = glc;
                        if (temp3 == 0)
                        {
                            // The label shows only the part beyond the support, e.g. 1250 with
                            // support 200 prints 1050.
                            temp4 -= danglc;
                            if (familyInstance != null)
                            {
                                // The through symbol replaces the single-extension one. The
                                // instance shows the left extension instead of the total length.
                                familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;

                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                                }
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                                }

                                // The curve is replaced by a short segment from x0 back across the
                                // support, less the bDeviceZarg offset. The left extension value
                                // sits on the family parameter, passed through Utils.mToFeet.
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 - 0.001f * (danglc - bDeviceZarg) * cosangle, y0 - 0.001f * (danglc - bDeviceZarg) * sinangle, ref humantoscreenx, ref humantoscreeny);
                                TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref xdelta, ref ydelta);
                                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                                Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                                (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                            }
                        }
                        else if (temp4 == 0)
                        {
                            // Mirror of the left-only case for a bar extending only to the right.
                            temp3 -= glc;
                            if (familyInstance != null)
                            {
                                familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;

                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);

                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                                }
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);

                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                                }
                                TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref humantoscreenx, ref humantoscreeny);
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 + 0.001f * (glc - bDeviceZarg) * cosangle, y0 + 0.001f * (glc - bDeviceZarg) * sinangle, ref xdelta, ref ydelta);
                                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                                Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                                (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                            }
                        }
                        else//左右两侧不为零
                        {
                            // Two-sided with no pure length: each label drops half the shared
                            // support width.
                            temp3 = (short)(temp3 - glc / 2);
                            temp4 = (short)(temp4 - danglc / 2);
                            if (familyInstance != null)
                            {
                                familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;

                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                                }
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                                }
                                // The right extension is hidden only for an equal-length pair when
                                // bSameLenTwoShow is 2, matching the canvas rule below.
                                if ((temp3 != temp4) ||
                                    (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow != 2))
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                                    if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                    {
                                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                                    }
                                }
                                // The curve spans the support, half its width on each side of x0.
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 - 0.001f * danglc / 2 * cosangle, y0 - 0.001f * danglc / 2 * sinangle, ref humantoscreenx, ref humantoscreeny);
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 + 0.001f * glc / 2 * cosangle, y0 + 0.001f * glc / 2 * sinangle, ref xdelta, ref ydelta);
                                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                                Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                                (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                            }
                        }
                    }
                    else
                    {
                        // With pure lengths, the left support is measured separately at the left
                        // inner point.
                        mh1 = x0 - ll1 * cosangle; mh2 = y0 - ll1 * sinangle;
                        beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                        if (beam != null) { danglc = (short)(beam.Value.GetWidth() * 1000 + 0.0001f); }
                        else
                        {
                            line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                            if (line != null) danglc = (short)(line.Value.GetWide() * 1000 + 0.0001f);
                        }
                        // Each non-zero label drops half of its own support width.
                        if (temp3 != 0)
                        {
                            temp3 = (short)(temp3 - glc / 2);
                        }
                        if (temp4 != 0)
                        {
                            temp4 = (short)(temp4 - danglc / 2);
                        }
                        if (familyInstance != null)
                        {
                            // The curve covers the pure part from x0 - ll1·dir to x0 + rl1·dir,
                            // stretched by half the support on each side that still has a positive
                            // label.
                            mh = x0 - ll1 * cosangle; dyhb = y0 - ll1 * sinangle;
                            mlft = x0 + rl1 * cosangle; mbottom = y0 + rl1 * sinangle;
                            familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                            }
                            if (temp4 > 0)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                                }
                            }
                            if (temp3 > 0)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                                }
                            }
                            if (temp4 > 0)
                            {
                                TGsGlobal.States.GraphGroup.UserToDevice(mh - 0.001f * danglc / 2 * cosangle, dyhb - 0.001f * danglc / 2 * sinangle, ref humantoscreenx, ref humantoscreeny);
                            }
                            else
                            {
                                TGsGlobal.States.GraphGroup.UserToDevice(mh, dyhb, ref humantoscreenx, ref humantoscreeny);
                            }
                            if (temp3 > 0)
                            {
                                TGsGlobal.States.GraphGroup.UserToDevice(mlft + 0.001f * glc / 2 * cosangle, mbottom + 0.001f * glc / 2 * sinangle, ref xdelta, ref ydelta);
                            }
                            else
                            {
                                TGsGlobal.States.GraphGroup.UserToDevice(mlft, mbottom, ref xdelta, ref ydelta);
                            }
                            Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                            Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                            Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                            (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                        }
                    }
                }
                else if (TGsGlobal.WStates.ShowParameter.bLenFromEdge == 2)  //从墙端起始
                {
                    // Wall-end mode uses the same 200 default width but removes only half the
                    // support from one-sided labels.
                    short glc = 200;
                    short danglc = 200;
                    TLinkedListNode<TWBeam> beam; TLinkedListNode<TLine> line;
                    mh1 = x0 + rl1 * cosangle; mh2 = y0 + rl1 * sinangle;
                    beam = TGsGlobal.WStates.GraphGroup.OnBeam(mh1, mh2);
                    if (beam != null) { glc = (short)(beam.Value.GetWidth() * 1000 + 0.0001); }
                    else
                    {
                        line = TGsGlobal.WStates.GraphGroup.OnLineInWall(mh1, mh2);
                        if (line != null) glc = (short)(line.Value.GetWide() * 1000 + 0.0001);
                    }
                    // With no pure length, the instance layout depends on which sides extend.
                    if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                    {
                        danglc = glc;
                        if (temp3 == 0)
                        {
                            temp4 = (short)(temp4 - danglc / 2);
                            if (familyInstance != null)
                            {
                                familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;

                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                                }
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                                }

                                // The curve runs from x0 back by half the support less
                                // bDeviceZarg, then to x0.
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 - 0.001f * ((danglc / 2) - bDeviceZarg) * cosangle, y0 - 0.001f * ((danglc / 2) - bDeviceZarg) * sinangle, ref humantoscreenx, ref humantoscreeny);
                                TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref xdelta, ref ydelta);
                                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                                Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                                (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                            }
                        }
                        else if (temp4 == 0)
                        {
                            temp3 = (short)(temp3 - glc / 2);
                            if (familyInstance != null)
                            {
                                familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;

                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                                }
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);

                                if (TGsGlobal.WStates.ShowParameter.slabinterval)
                                {
                                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                                }
                                TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref humantoscreenx, ref humantoscreeny);
                                TGsGlobal.States.GraphGroup.UserToDevice(x0 + 0.001f * ((glc / 2) - bDeviceZarg) * cosangle, y0 + 0.001f * ((glc / 2) - bDeviceZarg) * sinangle, ref xdelta, ref ydelta);
                                Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                                Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                                Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                                (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0f)));
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                            }
                        }
                        else if (familyInstance != null)
                        {
                            // Both sides extend: the double-extension symbol is used with a curve
                            // spanning the support centred on x0. The labels keep their full
                            // rounded values.
                            familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolDoubleStrecth;

                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                            }
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                            }
                            if ((temp3 != temp4) ||
                                (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow != 2))
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                            }

                            TGsGlobal.States.GraphGroup.UserToDevice(x0 - 0.001f * danglc / 2 * cosangle, y0 - 0.001f * danglc / 2 * sinangle, ref humantoscreenx, ref humantoscreeny);
                            TGsGlobal.States.GraphGroup.UserToDevice(x0 + 0.001f * danglc / 2 * cosangle, y0 + 0.001f * danglc / 2 * sinangle, ref xdelta, ref ydelta);
                            Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                            Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                            Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                            (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                        }
                    }
                    else if (familyInstance != null)
                    {
                        // With pure lengths the curve is simply the pure part, and side labels
                        // appear only for positive values.
                        familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                        if (TGsGlobal.WStates.ShowParameter.slabinterval)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                        }
                        if (temp4 > 0)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                            }
                        }
                        if (temp3 > 0)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                            }
                        }
                        mh = x0 - ll1 * cosangle; dyhb = y0 - ll1 * sinangle;
                        mlft = x0 + rl1 * cosangle; mbottom = y0 + rl1 * sinangle;
                        TGsGlobal.States.GraphGroup.UserToDevice(mh, dyhb, ref humantoscreenx, ref humantoscreeny);
                        TGsGlobal.States.GraphGroup.UserToDevice(mlft, mbottom, ref xdelta, ref ydelta);
                        Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                        Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                        Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                        (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                    }
                }
                else if ((Math.Abs(rl1) < 0.001) && (Math.Abs(ll1) < 0.001))
                {
                    // No edge mode and no pure length: a one-sided bar keeps the total-length
                    // display on the instance.
                    if (temp3 == 0)
                    {
                        if (familyInstance != null)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", true);
                            }
                        }
                    }
                    else if (temp4 == 0)
                    {
                        if (familyInstance != null)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", true);
                            }
                        }
                    }
                    else if (familyInstance != null)
                    {
                        // Two-sided with no edge mode: the double-extension symbol with a fixed
                        // 200-wide span centred on x0, since no support width is looked up here.
                        short mh3 = 200;

                        familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolDoubleStrecth;

                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);

                        if (TGsGlobal.WStates.ShowParameter.slabinterval)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                        }

                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);

                        if (TGsGlobal.WStates.ShowParameter.slabinterval)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                        }

                        if ((temp3 != temp4) ||
                            (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow != 2))
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                            if (TGsGlobal.WStates.ShowParameter.slabinterval)
                            {
                                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                            }
                        }

                        TGsGlobal.States.GraphGroup.UserToDevice(x0 - 0.001f * mh3 / 2 * cosangle, y0 - 0.001f * mh3 / 2 * sinangle, ref humantoscreenx, ref humantoscreeny);

                        TGsGlobal.States.GraphGroup.UserToDevice(x0 + 0.001f * mh3 / 2 * cosangle, y0 + 0.001f * mh3 / 2 * sinangle, ref xdelta, ref ydelta);

                        Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                        Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                        Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                        (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;

                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                    }
                }
                else if (familyInstance != null)
                {
                    // Pure lengths and no edge mode: the through symbol over the pure part.
                    familyInstance.Symbol = TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein;
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度", false);
                    if (TGsGlobal.WStates.ShowParameter.slabinterval)
                    {
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示总长度尺寸线", false);
                    }
                    if (temp4 > 0)
                    {
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度", true);
                        if (TGsGlobal.WStates.ShowParameter.slabinterval)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示左伸出长度尺寸线", true);
                        }
                    }
                    if (temp3 > 0)
                    {
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度", true);
                        if (TGsGlobal.WStates.ShowParameter.slabinterval)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示右伸出长度尺寸线", true);
                        }
                    }
                    mh = x0 - ll1 * cosangle; dyhb = y0 - ll1 * sinangle;
                    mlft = x0 + rl1 * cosangle; mbottom = y0 + rl1 * sinangle;
                    TGsGlobal.States.GraphGroup.UserToDevice(mh, dyhb, ref humantoscreenx, ref humantoscreeny);
                    TGsGlobal.States.GraphGroup.UserToDevice(mlft, mbottom, ref xdelta, ref ydelta);
                    Autodesk.Revit.DB.XYZ xyz1 = new Autodesk.Revit.DB.XYZ(humantoscreenx, humantoscreeny, dDeviceZ);
                    Autodesk.Revit.DB.XYZ xyz2 = new Autodesk.Revit.DB.XYZ(xdelta, ydelta, dDeviceZ);
                    Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(xyz1, xyz2);
                    (familyInstance.Location as Autodesk.Revit.DB.LocationCurve).Curve = line1;
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "左伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp4)));
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "右伸出长度", Utils.mToFeet(Convert.ToDouble(0.001f * temp3)));
                }

                // Canvas side labels follow the same suppression rule. Drawing stores each label's
                // size into m_pRightLenPos or m_pLeftLenPos for later overlap tests.
                if (temp3 != 0)
                {
                    if ((temp3 != temp4) || (Math.Abs(rl1) >= 0.001) || (Math.Abs(ll1) >= 0.001) ||
                        (TGsGlobal.WStates.ShowParameter.bSameLenTwoShow != 2))
                    {
                        szTempLen = temp3.ToString();
                        if (familyInstance == null) TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(m_pRightLenPos_x, m_pRightLenPos_y, szTempLen, out m_pRightLenPos.h, out m_pRightLenPos.l);
                    }
                }
                if (temp4 != 0)
                {
                    szTempLen = temp4.ToString();
                    if (familyInstance == null) TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(m_pLeftLenPos_x, m_pLeftLenPos_y, szTempLen, out m_pLeftLenPos.h, out m_pLeftLenPos.l);
                }
            }

            // Label placement for the instance: the along-bar distance from the drawn left end,
            // via a dot product with dir, clamped at 0. Example: left end (0, 0), angle 0 and name
            // at (1.2, 0.3) give 1.2.
            if (familyInstance != null)
            {
                temp1 = (steelpos_x - ax) * cosangle + (steelpos_y - ay) * sinangle;
                if (temp1 < 0.0) temp1 = 0.0f;
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "编号水平尺寸", Utils.mToFeet(Convert.ToDouble(temp1)));
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "文字水平尺寸", Utils.mToFeet(Convert.ToDouble(temp1)));
                temp1 = (m_pLenPos_x - ax) * cosangle + (m_pLenPos_y - ay) * sinangle;
                if (temp1 < 0) temp1 = 0;
                TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "长度水平尺寸", Utils.mToFeet(Convert.ToDouble(temp1)));
            }

            // Name text goes on the same DWG layer and pen as the length labels.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板面钢筋字串");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.Text);
            szTempLen = "";
            bool find = false;
            string steelname1;

            // The name is GetSteelNo(type) followed by diameter@interval. A diameter of 6 prints
            // as 6.5 when chShow65 is 1.
            if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
            {
                steelname = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), 6.5f, this.interval);
            }
            else
            {
                steelname = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type), this.diameter, this.interval);
            }
            // The unreplaced name is kept as str_template for when the replacement comes back
            // empty.
            string str_template = steelname;

            // Note. We make a "Simple Show", i.e. we alter the steelname based on preset parameters
            //       such as collected rebar grades
            if (!TGsGlobal.WStates.GraphGroup.LookSimpleShow(ref steelname))
            {
                // find becomes true when LookSimpleShow or LookSimpleShowForKENTG rewrote the
                // name.
                if (TGsGlobal.WStates.GraphGroup.LookSimpleShowForKENTG(diameter, interval, ref steelname))
                    find = true;
            }
            else find = true;

            if (familyInstance != null)
            {
                // An empty replacement hides the rebar text on the instance but still stores the
                // template name.
                if (steelname.Length <= 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", str_template, "");
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", false);
                }
                else//钢筋不为空
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", steelname, "");
                }
            }

            // The font is set with the bar angle so the name is drawn along the bar. DelFont at
            // the end releases it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.reinforce,
                                                       angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
            // With no numbering mode on, the name or a density label is drawn. Either way the
            // drawn size goes into steelpos.h and .l.
            if ((!TGsGlobal.WStates.ShowParameter.slabdl) && (!TGsGlobal.WStates.ShowParameter.slabdil) && (!TGsGlobal.WStates.ShowParameter.slabdi))
            {
                if (find)
                {
                    if (familyInstance != null)
                    {
                        if (steelname.Length <= 0)
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", str_template, "");
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", false);
                        }
                        else
                        {
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", steelname, "");
                            TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", true);
                        }
                    }
                    else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(steelpos_x, steelpos_y, steelname, out this.steelpos.h, out this.steelpos.l);
                }
                else
                {
                    // No replacement found: the instance gets the plain formatted name, and the
                    // canvas draws a density label from type, diameter and interval.
                    if (familyInstance != null)
                    {
                        if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                        {
                            steelname1 = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                                   6.5f, this.interval);
                        }
                        else
                        {
                            steelname1 = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                                   this.diameter, this.interval);
                        }
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", steelname1, "");
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", true);
                    }
                    else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawDensityOnDMiddle(steelpos_x, steelpos_y, angle, type, diameter, interval, out this.steelpos.h, out this.steelpos.l);
                }
            }

            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板面钢筋字串");
            // Numbering modes replace the name with the 1-based index of the first matching entry
            // in a sort table.
            if (TGsGlobal.WStates.ShowParameter.slabdl || TGsGlobal.WStates.ShowParameter.slabdil || TGsGlobal.WStates.ShowParameter.slabdi)
            {
                short mh3;
                short mh4 = 0;
                // Total outer length times 1000, truncated. Example: 0.6 + 0.6 gives 1200.
                short int16mh1 = (short)((ll1 + ll2 + rl1 + rl2) * 1000);
                find = false;
                // slabdl matches diameter and a length within 50, e.g. 1200 against a table entry
                // of 1230.
                if (TGsGlobal.WStates.ShowParameter.slabdl)
                {
                    for (mh3 = 0; mh3 < TGsGlobal.WStates.SlabSort.number; mh3++)
                    {
                        if ((this.diameter == TGsGlobal.WStates.SlabSort.diameter[mh3]) &&
                            (Math.Abs(int16mh1 - TGsGlobal.WStates.SlabSort.length[mh3]) <= 50))
                        {
                            find = true; mh4 = (short)(mh3 + 1);
                            break;
                        }
                    }
                }
                // slabdil also requires the interval to match. When several modes are on, a later
                // table's match overwrites mh4.
                if (TGsGlobal.WStates.ShowParameter.slabdil)
                {
                    for (mh3 = 0; mh3 < TGsGlobal.WStates.SreinSort.number; mh3++)
                    {
                        if ((this.diameter == TGsGlobal.WStates.SreinSort.diameter[mh3]) &&
                            (this.interval == TGsGlobal.WStates.SreinSort.interval[mh3]) &&
                            (Math.Abs(int16mh1 - TGsGlobal.WStates.SreinSort.length[mh3]) <= 50))
                        {
                            find = true; mh4 = (short)(mh3 + 1);
                            break;
                        }
                    }
                }
                // slabdi matches diameter and interval only, ignoring length.
                if (TGsGlobal.WStates.ShowParameter.slabdi)
                {
                    for (mh3 = 0; mh3 < TGsGlobal.WStates.ReinfSort.number; mh3++)
                    {
                        if ((this.diameter == TGsGlobal.WStates.ReinfSort.diameter[mh3]) &&
                            (this.interval == TGsGlobal.WStates.ReinfSort.interval[mh3]))
                        {
                            find = true; mh4 = (short)(mh3 + 1);
                            break;
                        }
                    }
                }
                if (find)
                {
                    szTempLen = mh4.ToString();
                    // The circled number is offset perpendicular to the bar by half of LINEOFF
                    // times the proportion.
                    float x12 = steelpos_x - 0.5f * (TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * sinangle;
                    float y12 = steelpos_y + 0.5f * (TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * cosangle;
                    if (familyInstance != null)
                    {
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "编号", szTempLen, "");
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示编号", true);
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", false);
                    }
                    else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawCircleStr(x12, y12, szTempLen);
                    // The name box is sized from the font: height is the reinforcement font size
                    // times the proportion and length is twice that, so overlap tests match the
                    // circled number.
                    this.steelpos.h = TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    this.steelpos.l = 2 * TGsGlobal.WStates.ShowFont.reinforce * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                else
                {
                    // No table entry matched: the same fallback as for a missing replacement name
                    // is used.
                    if (familyInstance != null)
                    {
                        if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (this.diameter == 6))
                        {
                            steelname1 = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                                   6.5f, this.interval);
                        }
                        else
                        {
                            steelname1 = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(this.type),
                                   this.diameter, this.interval);
                        }
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "钢筋", steelname1, "");
                        TGsGlobal.States.GraphGroup.ModEleProperty(familyInstance, "显示钢筋", true);
                    }
                    else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawDensityOnDMiddle(steelpos_x, steelpos_y, angle, type, diameter, interval, out this.steelpos.h, out this.steelpos.l);
                }
            }
            // Releases the pen, font and group name set up during drawing.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
        }
    }

}

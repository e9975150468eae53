/*
 * Turns a beam's concentrated reinforcement mark into a binary record, a drawing and a placed
 * rebar text; contype 0 is a hanger bar and any other value is a stirrup zone. Read expects the
 * caller to have already read the graphtype value that Write emits first. OverLap and Show both
 * look up the owning continuous beam by number and class it as main or secondary and as X or Y by
 * its angle. They stop early when the matching stock layer is hidden. When Show draws the text on
 * the canvas it fills steelpos.h and steelpos.l, and OrderDJ uses those sizes to move steelpos
 * clear of other graphics and walls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Creation;

namespace PrivoNia
{
    /// <summary>
    /// Graph type 21. It serializes the number and m_szGraphLayerName it inherits from TWGraph
    /// together with its own fields.
    /// </summary>
    public class TConForce : TWGraph
    {
        /// <summary>
        /// angle is in degrees, and every method converts it with 3.1415926/180 before taking cos
        /// and sin. b is the symbol's extent along the beam axis and h its extent across it, which
        /// is how Show and OrderDJ use them.
        /// </summary>
        public float x0,y0,b,h,angle;	// 位置、宽度、高度、角度
        /// <summary>
        /// The three values numb, type and diameter build the rebar text, for example numb 2 and
        /// diameter 20 give "2" + GetSteelNo(type) + "20". The same values are compared with the
        /// group's defaults to decide whether that text is hidden.
        /// </summary>
        public sbyte numb,type,contype,diameter;	// 钢筋数量、钢筋类型、0-吊筋、1-密箍、直径

        /// <summary>
        /// Only x and y are saved. The text height h and length l are written back by the canvas
        /// path of Show and read by OrderDJ for its overlap boxes.
        /// </summary>
        public TStrPos	steelpos = new TStrPos();	// 钢筋引注坐标
        public TConForce()
        {
            // Set here so that Write emits the right type tag for this record.
            graphtype=21;
        }
        ~TConForce() { }
        public override void	Write(System.IO.BinaryWriter stream)
        {
            // The type tag goes out first, but Read does not read it back, so whatever dispatches
            // on the tag must consume it before calling Read. Both field lists must stay in the
            // same order.
            stream.Write(graphtype);
            stream.Write(number);
	        // The layer name is stored in a fixed 64-length slot, so records keep the same layout
	        // whatever the name.
	        CyriLin.WriteString(stream,m_szGraphLayerName,64);
            stream.Write(contype);
	        stream.Write(x0);
	        stream.Write(y0);
	        stream.Write(b);
	        stream.Write(h);
	        stream.Write(angle);
	        stream.Write(numb);
	        stream.Write(type);
            stream.Write(diameter);
            // h and l of steelpos are not stored; they are recomputed the next time the text is
            // drawn on the canvas.
            stream.Write(steelpos.x);
            stream.Write(steelpos.y);
        }
        /// <summary>
        /// Reads the fields back in Write's order, starting after the type tag. It does no checks
        /// and always returns true.
        /// </summary>
        public override bool Read(System.IO.BinaryReader stream)
        {
            number=stream.ReadInt16();
            m_szGraphLayerName=CyriLin.ReadString(stream,64);	// 元素所在的图层名
            contype=stream.ReadSByte();
            x0=stream.ReadSingle();
            y0=stream.ReadSingle();
            b=stream.ReadSingle();
            h=stream.ReadSingle();
            angle=stream.ReadSingle();
            numb=stream.ReadSByte();
            type=stream.ReadSByte();
            diameter=stream.ReadSByte();
            steelpos.x=stream.ReadSingle();
            steelpos.y=stream.ReadSingle();
            return true;
        }
        /// <summary>
        /// Returns true when the mark collides with a rotated box centred at (xx,yy) with height hh
        /// and length ll. It returns false when nothing collides or when the part that would
        /// collide is not shown.
        /// </summary>
        public override bool	OverLap(TStrPos strpos,float xx,float yy,float hh,float ll,
            float cosangle,float sinangle)	// 图元之间重叠切割
        {
            // This is a reference comparison. OrderDJ passes this object's own steelpos as the
            // box, and a mark must never count as colliding with itself.
            if ((object)strpos==(object)steelpos) return false;
            float	cx,cy,sx,sy,l;
            float	angle1,posx,posy; 
            posx=posy=angle1=0;
            sx=sy=cx=cy=l=0;
            TContBeam	contbeam;
            TWBeam		beam = null;
            // GetContBeam also hands back the single beam through beam, which the same-beam
            // stirrup rule below needs. Without a continuous beam the layer visibility checks are
            // skipped.
            if ((contbeam=TGsGlobal.WStates.GraphGroup.GetContBeam(number,ref beam))!=null)
            {
                String	str;
                float	beamangle=0;
                str=contbeam.GetBeamNumber(0);
                // The beam-number anchor comes from the simple position when no full label is
                // shown or when simple display is on, and from the full label position otherwise.
                if (contbeam.numshow==0 || TGsGlobal.WStates.ShowParameter.simshow)
                {
                    sx=contbeam.simnumpos.x;
                    sy=contbeam.simnumpos.y;
                    l=contbeam.simnumpos.l;
                }
                else
                {
                    sx=contbeam.connumpos.x;
                    sy=contbeam.connumpos.y;
                    l=contbeam.connumpos.l;
                }
                // Of this call's outputs only beamangle is used here, to choose between X and Y.
                contbeam.FindAPosOnBeam(l,ref sx,ref sy,ref cx,ref cy,ref beamangle,ref posx,ref posy,ref angle1);
                // A beam number containing any of these codes counts as a main beam; every other
                // number is secondary.
                if (str.Contains("KL") || str.Contains("LL")
                    || str.Contains("KZL") || str.Contains("TZL") || str.Contains("XL"))
                {	// 主梁
                    // Only angles strictly between 45 and 135 or between 225 and 315 count as Y.
                    // For example 90 and 270 are Y, while 0, 45 and 180 are X.
                    if ((beamangle>45 && beamangle<135) || (beamangle>225 && beamangle<315))
                    {
                        if (TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow==false) return false;
                    }
                    else
                    {
                        if (TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow==false) return false;
                    }
                }
                else
                {
                    if ((beamangle>45 && beamangle<135) || (beamangle>225 && beamangle<315))
                    {
                        if (TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow==false) return false;
                    }
                    else
                    {
                        if (TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow==false) return false;
                    }
                }
            }
            // A cheap square test runs first. The mark's origin must lie within hh+ll of the box
            // centre on both axes; for example xx=10, hh=1 and ll=3 accept x0 from 6 to 14.
            if ((x0>=xx-hh-ll) && (x0<=xx+hh+ll) && (y0>=yy-hh-ll) && (y0<=yy+hh+ll))
            {
                float	width1,height1;
                // The exact test treats the symbol as h wide and 3*b high, at the mark's angle,
                // with overlap kind 4.
                width1=h;
                height1=3*b;
                if (TGsGlobal.WStates.GraphGroup.OverLap(x0,y0,width1,height1,angle,4,
                    xx,yy,hh,ll,cosangle,sinangle) == true)
                    return true;
            }
            // The symbol test above runs before the checks for hidden text, so the symbol can
            // still report a collision when its text is hidden. Only the text test at the end is
            // skipped.
            if (contype == 0)
            {
                // A hanger bar whose count, type and diameter equal the group's dj defaults has no
                // text, so it cannot collide through it.
                if (numb == TGsGlobal.WStates.GraphGroup.djnum && type == TGsGlobal.WStates.GraphGroup.djtype
                    && diameter == TGsGlobal.WStates.GraphGroup.djdiameter) return false;
            }
            else
            {
                // With this option on, stirrup text is hidden only when beam cell 39 holds a
                // string, cell 21 is empty, and type and diameter match Density. SizeToStates on
                // cell 39 runs before that comparison, and Show and OrderDJ keep the same order.
                if (TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow == 1)
                {	// 相同梁号不显示避免重影 2014.12.13
                    if (beam != null && beam.GBBeam != null && beam.GBBeam.Cell[39] != null && beam.GBBeam.Cell[39].GetCellType()==ECellType.CELL_STRING && beam.GBBeam.Cell[21]==null)
                    {
                        beam.GBBeam.Cell[39].SizeToStates();
                        if (type == TGsGlobal.WStates.Parameter.Density.type
                            && TGsGlobal.WStates.Parameter.Density.diameter == diameter) return false;
                    }
                }
                else if (numb == TGsGlobal.WStates.GraphGroup.mgnum && type == TGsGlobal.WStates.GraphGroup.mgtype
                    && diameter == TGsGlobal.WStates.GraphGroup.mgdiameter) return false;
            }
            // 判断是否和引注的集中标注原位置有重叠
            if (steelpos.OverLap(angle,6,xx,yy,hh,ll,cosangle,sinangle)==true) return true;

            // Reached when the text is hidden or when neither the symbol nor the text hits the
            // box.
            return false;
        }
        /// <summary>
        /// Draws the mark. With a null pView it draws polylines on the canvas. With a view it
        /// places a family instance in one of the group's beam-steel views, and that view also
        /// becomes the canvas view.
        /// </summary>
        public override void	Show(Autodesk.Revit.DB.View pView=null, double dDeviceZ=0)
        {
            float	cx,cy,dx,dy,sx,sy,l;
            float	lx1,ly1,lx2,ly2,lex,ley;
            float	rx1,ry1,rx2,ry2,rex,rey;
            float	posx,posy,ox,oy,width,height,angle1; 
            float	right, top, stepx, stepy;
          
            TContBeam	contbeam;
            String	str;
            TWBeam		bm=null;
            // The classification and layer visibility rules here repeat OverLap's, so the two stay
            // consistent about what is visible.
            if ((contbeam=TGsGlobal.WStates.GraphGroup.GetContBeam(number,ref bm))!=null)
            {
                float	beamangle=0;
                str=contbeam.GetBeamNumber(0);
                if (contbeam.numshow==0 || TGsGlobal.WStates.ShowParameter.simshow)
                {
                    sx=contbeam.simnumpos.x;
                    sy=contbeam.simnumpos.y;
                    l=contbeam.simnumpos.l;
                }
                else
                {
                    sx=contbeam.connumpos.x;
                    sy=contbeam.connumpos.y;
                    l=contbeam.connumpos.l;
                }
                posx=posy=angle1=0;
                cx=cy=0;
                contbeam.FindAPosOnBeam(l,ref sx,ref sy,ref cx,ref cy,ref beamangle,ref posx,ref posy,ref angle1);
        
                if (str.Contains("KL") || str.Contains("LL")
                    || str.Contains("KZL") || str.Contains("TZL") || str.Contains("XL"))
                {	// 主梁
                    if ((beamangle>45 && beamangle<135) || (beamangle>225 && beamangle<315))
                    {
                        // A non-null view from the caller is replaced by the group's major Y steel
                        // view. The caller's view only switches on family mode.
                        if ((object)pView != null)
                        {
                            pView = TGsGlobal.WStates.GraphGroup.m_pMajorYBeamSteelView;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                        }

                        // Returns before any pen or font is set, so nothing has to be released.
                        if (TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow==false) return;
                        // Numbers containing LL get the LL layer names and the rest get the
                        // main-beam names; contype then picks the hanger or the stirrup layer.
                        if (str.Contains("LL"))
                        {	// 连梁判断
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁密箍");
                        }
                        else
                        {
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁密箍");
                        }
                    }
                    else
                    {
                        if ((object)pView != null)
                        {
                            pView = TGsGlobal.WStates.GraphGroup.m_pMajorXBeamSteelView;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                        }

                        if (TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow==false) return;
                        if (str.Contains("LL"))
                        {	// 连梁判断
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁密箍");
                        }
                        else
                        {
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁密箍");
                        }
                    }
                }
                else
                {
                    // Secondary beams use the secondary views and stock layers, with the same X or
                    // Y split as above.
                    if ((beamangle>45 && beamangle<135) || (beamangle>225 && beamangle<315))
                    {
                        if ((object)pView != null)
                        {
                            pView = TGsGlobal.WStates.GraphGroup.m_pSecondYBeamSteelView;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                        }

                        if (TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow==false) return;
                        if (str.Contains("LL"))
                        {	// 连梁判断
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁密箍");
                        }
                        else
                        {
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁密箍");
                        }
                    }
                    else
                    {
                        if ((object)pView != null)
                        {
                            pView = TGsGlobal.WStates.GraphGroup.m_pSecondXBeamSteelView;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                        }

                        if (TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow==false) return;
                        if (str.Contains("LL"))
                        {	// 连梁判断
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁密箍");
                        }
                        else
                        {
                            if (contype == 0)
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁吊筋");
                            else
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁密箍");
                        }
                    }
                }
            }
            else
            {
                // With no continuous beam the mark goes to the X main-beam view and layer, and no
                // stock-layer visibility check is made.
                if ((object)pView != null)
                {
                    pView = TGsGlobal.WStates.GraphGroup.m_pMajorXBeamSteelView;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
                }

                if (contype == 0)
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁吊筋");
                else
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁密箍");
            }
      
            // One point buffer serves every shape: six points for the hanger, two for each stirrup
            // tick and three for the stirrup leader.
            TCoord[]	p= new TCoord[6];

            short	w1=(short)1;
            // The pen width comes from the slab steel setting and is forced to 0 when
            // chPolyNoWidth is 1.
            short	wide=(short)TGsGlobal.WStates.ShowParameter.chSlabSteelWide;
	        if(TGsGlobal.WStates.ShowParameter.chPolyNoWidth ==1)
	        	wide =0;

            // The reinforcement pen stays active for the symbol and is released before the font is
            // set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen((short)1,wide,TGsGlobal.WStates.GraphColor.Reinforce);

            // Locals are reused here: cx/cy hold the symbol width and height, sx/sy its origin,
            // and dx/dy the text anchor.
            cx=b;cy=h;
            sx=x0;sy=y0;
            dx=steelpos.x;dy=steelpos.y;
            float	cos=(float)Math.Cos(angle*3.1415926f/180);
            float	sin=(float)Math.Sin(angle*3.1415926f/180);

            float	xx;
            // Cleared when the text is hidden by the default or same-beam rules. Only the leader
            // and the text depend on it, not the symbol.
            bool	IsDraw=true;

            // Stays null in canvas mode. Later branches test it so the symbol is not drawn a
            // second time on the canvas.
            Autodesk.Revit.DB.FamilyInstance m_familyinstance = null;
            if ((object)pView != null)
            {
                Autodesk.Revit.DB.FamilySymbol m_FamilySymbol;
                // Angles within 0.01 of 90 or 270 use the 90 symbol unrotated. Any other angle
                // uses the 0 symbol and is rotated below; for example 30 becomes the 0 symbol
                // rotated by 30 degrees, and 180 becomes the 0 symbol rotated by 180.
                if (Math.Abs(angle - 90) <= 0.01 || Math.Abs(angle - 270) <= 0.01)
                {
                    m_FamilySymbol = TGsGlobal.WStates.pGraphFamily.BeamConForcefamilySymbol90;
                }
                else
                {
                    m_FamilySymbol = TGsGlobal.WStates.pGraphFamily.BeamConForcefamilySymbol0;
                }

                // When the chosen symbol is not loaded, the call ends before anything is placed.
                if (m_FamilySymbol == null) return;

                double devicex = 0, devicey = 0;
                devicex = devicey = 0;
                // UserToDevice maps the mark's origin to model coordinates, and dDeviceZ supplies
                // the elevation.
                TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref devicex, ref devicey);
                Autodesk.Revit.DB.XYZ locat = new Autodesk.Revit.DB.XYZ(devicex, devicey, dDeviceZ);
                m_familyinstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(locat, m_FamilySymbol, pView);

                if (m_familyinstance == null) return;

                // The family shows only its hanger part or only its stirrup part, chosen by
                // contype.
                if (contype == 0)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "显示吊筋", true);
                    TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "显示密箍", false);
                }
                else
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "显示吊筋", false);
                    TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "显示密箍", true);
                }

                // 钢筋引注点
                xx = (dx - x0) * cos + (dy - y0) * sin;
                // xx above and title_y here are the text anchor in the beam's local frame: its
                // distance along the axis and along the normal, raised by half the text height.
                // For example, angle 0 with the anchor 0.5 right and 0.3 up and steelpos.h 0.2
                // gives xx 0.5 and title_y 0.4.
                float title_y = -(dx - x0) * sin + (dy - y0) * cos+0.5f*steelpos.h;
                // Both offsets are clamped so they are never below -1.
                if (xx < -1) xx = -1;
                if (title_y < -1) title_y = -1;

                // Sizes and offsets pass through Utils.mToFeet before they are set on the family,
                // so they must be in the unit that function takes.
                TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "宽", Utils.mToFeet((double)(cx)));
                TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "高", Utils.mToFeet((double)(cy)));
                TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "文字x坐标", Utils.mToFeet((double)(xx)));
                TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "文字y坐标", Utils.mToFeet((double)(title_y)));

                // The family gets the same text the canvas path draws later: count, steel symbol,
                // diameter.
                str = string.Format("{0}{1}{2}", numb, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter);
                TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "钢筋", str, "");

                // Only the 0 symbol is rotated, and only for an angle of more than 0.01; the 90
                // symbol is already laid out for 90 and 270.
                if (m_FamilySymbol.Id == TGsGlobal.WStates.pGraphFamily.BeamConForcefamilySymbol0.Id && Math.Abs(angle) > 0.01)
                {
                    // The rotation axis is vertical through the placement point and one unit tall,
                    // so the instance turns in plan about its own origin.
                    Autodesk.Revit.DB.XYZ FirstPoint = locat;
                    Autodesk.Revit.DB.XYZ SecondPoint = new Autodesk.Revit.DB.XYZ(FirstPoint.X, FirstPoint.Y, FirstPoint.Z + 1);
                    Autodesk.Revit.DB.Line axisLine = Autodesk.Revit.DB.Line.CreateBound(FirstPoint, SecondPoint);
                    m_familyinstance.Location.Rotate(axisLine,TGsGlobal.dToHudu(angle));
                }
            }
            // Hanger shape in local (u,v): a flat bottom at v=-cy/2 between u=±cx/2, legs rising
            // to v=cy/2 at u=±(cx+cy)/2, and tails out to u=±(cx+cy/2). For example b 0.2 and an
            // adjusted cy of 0.4 give the points (-0.4,0.2) (-0.3,0.2) (-0.1,-0.2) (0.1,-0.2)
            // (0.3,0.2) (0.4,0.2).
            if (contype == 0)
            {	// 吊筋
                // Reduces the height by an amount that scales with the canvas proportion.
                cy -= 0.0005f* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                ox = 0.5f * cx;
                oy = -0.5f * cy;
                width = 0.5f * (cx + cy);
                height = 0.5f * cy;
                right = cx + 0.5f * cy;
                top = 0.5f * cy;

                // Each point is a local (u,v) rotated by angle and translated to the origin: x =
                // u*cos - v*sin + sx and y = u*sin + v*cos + sy.
                rx1 = ox * cos - oy * sin + sx;
                ry1 = ox * sin + oy * cos + sy;
                rx2 = width * cos - height * sin + sx;
                ry2 = width * sin + height * cos + sy;
                rex = right * cos - top * sin + sx;
                rey = right * sin + top * cos + sy;
                lx1 = -ox * cos - oy * sin + sx;
                ly1 = -ox * sin + oy * cos + sy;
                lx2 = -width * cos - height * sin + sx;
                ly2 = -width * sin + height * cos + sy;
                lex = -right * cos - top * sin + sx;
                ley = -right * sin + top * cos + sy;

                // Drawn only in canvas mode; in family mode the family supplies the shape.
                if (m_familyinstance == null)
                {
                    p[0].x = lex;
                    p[0].y = ley;
                    p[1].x = lx2;
                    p[1].y = ly2;
                    p[2].x = lx1;
                    p[2].y = ly1;
                    p[3].x = rx1;
                    p[3].y = ry1;
                    p[4].x = rx2;
                    p[4].y = ry2;
                    p[5].x = rex;
                    p[5].y = rey;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(p, (short)6, w1);
                }

                // A hanger matching the dj defaults keeps its symbol but gets no leader or text.
                if (numb == TGsGlobal.WStates.GraphGroup.djnum && type == TGsGlobal.WStates.GraphGroup.djtype
                    && diameter == TGsGlobal.WStates.GraphGroup.djdiameter)
                    IsDraw=false;
            }
            else
            {	// 密箍
                // The tick spacing is 0.0008*proportion along the beam axis, so it follows the
                // drawing scale.
                stepx = 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cos;
                stepy = 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sin;
                // Ticks sit at u=±(cx/2+0.1) and span v from -cy/2 to cy/2, so the ticks on each
                // side step outward from the symbol.
                ox = 0.5f * cx + 0.1f;
                oy = -0.5f * cy;
                width = 0.5f * cx + 0.1f;
                height = 0.5f * cy;

                rx1 = ox * cos - oy * sin + sx;
                ry1 = ox * sin + oy * cos + sy;
                rx2 = width * cos - height * sin + sx;
                ry2 = width * sin + height * cos + sy;
                // The leader end points lie on the axis, one step past the last tick. numb/2 is
                // integer division, so numb 7 gives 3 steps.
                rex = ox * cos + sx + numb / 2 * stepx;
                rey = ox * sin + sy + numb / 2 * stepy;
                lx1 = -ox * cos - oy * sin + sx;
                ly1 = -ox * sin + oy * cos + sy;
                lx2 = -width * cos - height * sin + sx;
                ly2 = -width * sin + height * cos + sy;
                lex = -ox * cos + sx - numb / 2 * stepx;
                ley = -ox * sin + sy - numb / 2 * stepy;

                if (m_familyinstance == null)
                {
                    // Each side draws numb/2 ticks. numb 8 gives 4 per side, and numb 1 or 0 gives
                    // none.
                    for (int i = 0; i < numb / 2; i++)
                    {
                        p[0].x = rx1 + i * stepx;
                        p[0].y = ry1 + i * stepy;
                        p[1].x = rx2 + i * stepx;
                        p[1].y = ry2 + i * stepy;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(p, (short)2, w1);

                        p[0].x = lx1 - i * stepx;
                        p[0].y = ly1 - i * stepy;
                        p[1].x = lx2 - i * stepx;
                        p[1].y = ly2 - i * stepy;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(p, (short)2, w1);
                    }
                }
                // Uses the same hidden-text rules as OverLap, so what is drawn matches what is
                // tested for collisions.
                if (TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow == 1)
                {	// 相同梁号不显示避免重影 2014.12.13
                    if (bm != null && bm.GBBeam != null && bm.GBBeam.Cell[39] != null && bm.GBBeam.Cell[39].GetCellType()==ECellType.CELL_STRING && bm.GBBeam.Cell[21]==null)
                    {
                        bm.GBBeam.Cell[39].SizeToStates();
                        if (type == TGsGlobal.WStates.Parameter.Density.type
                            && TGsGlobal.WStates.Parameter.Density.diameter == diameter) IsDraw=false;
                    }
                }
                else if (numb == TGsGlobal.WStates.GraphGroup.mgnum && type == TGsGlobal.WStates.GraphGroup.mgtype
                    && diameter == TGsGlobal.WStates.GraphGroup.mgdiameter) IsDraw=false;
            }
            // Releases the reinforcement pen before the font and the beam-coloured pen are set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);		// 删除画笔

            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体",(sbyte)0,TGsGlobal.WStates.ShowFont.beamAg,angle,TGsGlobal.WStates.GraphColor.Text,"GS_Rein");
		
	        if(IsDraw==true)
	        {
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen((short)1,(short)0,TGsGlobal.WStates.GraphColor.Beam);
		        // The squared distances from the text anchor to the right and left end points pick
		        // the nearer end as the leader start.
		        float	l1=(dx-rex)*(dx-rex)+(dy-rey)*(dy-rey);
		        float	l2=(dx-lex)*(dx-lex)+(dy-ley)*(dy-ley);
		        if(l1<l2)
		        {
			        sx=rex;
			        sy=rey; 
                    // For stirrups the leader polyline runs from the far end through the near end,
                    // so it spans every tick before turning to the text.
                    if (contype == 1)
                    {
                        p[0].x = lex;
                        p[0].y = ley;
                        p[1].x = rex;
                        p[1].y = rey;
                    }
		        }
		        else
		        {
			        sx=lex;sy=ley; 
                    if (contype == 1)
                    {
                        p[1].x = lex;
                        p[1].y = ley;
                        p[0].x = rex;
                        p[0].y = rey;
                    }
		        }
		        // cx/cy are reused again, now as the text anchor shifted by h along the beam's
		        // normal.
		        cx=dx-h*sin;cy=dy+h*cos;
		        // The leader ends at whichever of the anchor and the shifted point is nearer to
		        // the start. For example, a start closer to the anchor goes straight to (dx,dy).
		        l1=(dx-sx)*(dx-sx)+(dy-sy)*(dy-sy);
		        l2=(cx-sx)*(cx-sx)+(cy-sy)*(cy-sy);
                if (contype == 0)
                {
                    if (l1 < l2) TGsGlobal.WStates.DrawWindow.CanvasWin.Line(sx, sy, dx, dy, 256);
                    else TGsGlobal.WStates.DrawWindow.CanvasWin.Line(sx, sy, cx, cy, 256);
                }
                else
                {
                    if (l1 < l2)
                    {
                        p[2].x = dx;
                        p[2].y = dy;
                    }
                    else
                    {
                        p[2].x = cx;
                        p[2].y = cy;
                    }
                    // A three-point leader: far end, near end, then the chosen target.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(p, (short)3, 256);
                }
                str = string.Format("{0}{1}{2}", numb, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter);
                if (m_familyinstance != null)
                    TGsGlobal.States.GraphGroup.ModEleProperty(m_familyinstance, "显示钢筋", true);
                else TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(dx, dy, str, out steelpos.h, out steelpos.l, 256);

		        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            }
            // Reached on every path after the font was set, so the font is always released.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }
        /// <summary>
        /// Moves steelpos to a free spot near the mark when its current spot overlaps other
        /// graphics or walls. It leaves steelpos unchanged when the text is hidden, when the
        /// current spot is free, or when every candidate is taken.
        /// </summary>
        public void	OrderDJ()
        {
            TWBeam      beam = null;
            // These early returns mirror Show's rules, so hidden text is never repositioned.
            if (contype == 0)
            {
                if (numb == TGsGlobal.WStates.GraphGroup.djnum && type == TGsGlobal.WStates.GraphGroup.djtype
                    && diameter == TGsGlobal.WStates.GraphGroup.djdiameter) return;
            }
            else
            {
                if (TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow == 1)
                {
                    // With the same-beam option on, simple display combined with an existing
                    // continuous beam also skips repositioning.
                    if (TGsGlobal.WStates.GraphGroup.GetContBeam(number,ref beam) != null && TGsGlobal.WStates.ShowParameter.simshow) return;
                    if (beam != null && beam.GBBeam != null && beam.GBBeam.Cell[39] != null && beam.GBBeam.Cell[39].GetCellType()==ECellType.CELL_STRING && beam.GBBeam.Cell[21]==null)
                    {
                        beam.GBBeam.Cell[39].SizeToStates();
                        if (type == TGsGlobal.WStates.Parameter.Density.type
                            && TGsGlobal.WStates.Parameter.Density.diameter == diameter) return;
                    }
                }
                else if (numb == TGsGlobal.WStates.GraphGroup.mgnum && type == TGsGlobal.WStates.GraphGroup.mgtype
                    && diameter == TGsGlobal.WStates.GraphGroup.mgdiameter) return;
            }
            // This applies the same simple-display skip when the option is off.
            if (TGsGlobal.WStates.ShowParameter.chMJSameBeamNoShow == 0 && TGsGlobal.WStates.GraphGroup.GetContBeam(number) != null && TGsGlobal.WStates.ShowParameter.simshow) return;
            float	cos,sin,x,y,height,length;
            float sx = steelpos.x;
            float sy = steelpos.y;
            height = steelpos.h;
            length = steelpos.l;
            cos = (float)Math.Cos(angle * 3.1415926f / 180);
            sin = (float)Math.Sin(angle * 3.1415926f / 180);
            // steelpos itself is passed as the box, so this mark's own OverLap ignores it. Only
            // other graphics and walls can make the current spot count as blocked.
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,sx,sy,height,length,
                cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(sx,sy,height,length,cos,sin,6,true)==false) return;

            float	dw,dh;
            // The offsets clear the symbol by 0.003*proportion. For example b 0.2, h 0.4 and
            // proportion 100 give dw 0.7 and dh 0.5, so the first candidate at angle 0 is (x0+0.7,
            // y0+0.5).
            dw=b+0.5f*h + 0.003f* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            dh=0.5f*h + 0.003f* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Candidates are tried in a fixed order: upper right, upper left, lower right, lower
            // left, straight above, straight below. The first free one wins.
            x=dw*cos-dh*sin+x0;y=dw*sin+dh*cos+y0;

            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注先斜右上放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            x=-dw*cos-dh*sin+x0;y=-dw*sin+dh*cos+y0;
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注再斜左上放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            x=dw*cos+dh*sin+x0;y=dw*sin-dh*cos+y0;
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注先斜右下放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            x=-dw*cos+dh*sin+x0;y=-dw*sin-dh*cos+y0;
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注后斜左下放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            // A zero offset along the axis puts the text directly over the symbol's centre.
            x=-dh*sin+x0;y=dh*cos+y0;
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注垂直上放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            x=dh*sin+x0;y=-dh*cos+y0;
            if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos,x,y,height,length,cos,sin,(sbyte)6)==false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x,y,height,length,cos,sin,6,true)==false)
            {	// 钢筋标注垂直下放
                steelpos.x=x;steelpos.y=y;
                return;
            }
            // 尽可能将结果显示在引注的上方和下方
            dh -= 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // This fallback scans positions above the symbol, now at dh = h/2, from -dw toward dw
            // in steps of half the font height times proportion. For example beamAg 0.003 and
            // proportion 100 give a step of 0.15.
            for (float w = -dw; w < dw; w += 0.5f * TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
            {
                x = w * cos - dh * sin + x0; y = w * sin + dh * cos + y0;
                if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos, x, y, height, length, cos, sin, (sbyte)6) == false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, height, length, cos, sin, 6, true) == false)
                {	// 钢筋标注垂直上放
                    steelpos.x = x; steelpos.y = y;
                    return;
                }
            }
            // The same scan runs below the symbol. When no position is free, steelpos keeps its
            // old spot.
            for (float w = -dw; w < dw; w += 0.5f * TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
            {
                x = w * cos + dh * sin + x0; y = w * sin - dh * cos + y0;
                if (TGsGlobal.WStates.GraphGroup.OverLap(steelpos, x, y, height, length, cos, sin, (sbyte)6) == false
                && TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, height, length, cos, sin, 6, true) == false)
                {	// 钢筋标注垂直下放
                    steelpos.x = x; steelpos.y = y;
                    return;
                }
            }
        }
    }
}

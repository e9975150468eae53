/*
 * Stores a steel frame template as a list of spans and turns it into members, drawings and Revit
 * elements. FormMemberInfo asks each span for its bars and fills the inherited m_cSteelBarInfos
 * list. FormDrawingGraphs turns those bars into coloured lines and hinge circles, and Draw puts
 * them on a canvas, so the calls must run in that order. SetLightingSpan only takes effect at the
 * next FormDrawingGraphs. ReadXml and WriteXml save and load the base point and spans, and
 * CreateRevitMember builds one Revit element from one bar.
 */
using System;
using System.Collections.Generic;
using global::System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GsNetTools;
using GsNetObjects;
using GsNetControlLibrary;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PrivoNiaTools;
using Color = System.Drawing.Color;

namespace PrivoNia
{
public class CGJTemplate : SSTemplate
{
    /// <summary>
    /// Each span is created with this template as its owner, so spans copied or read in always
    /// point back here.
    /// </summary>
    private List<CGJSpanInfo> m_cSpanInfos;
	/// <summary>
	/// Stays null until FormDrawingGraphs runs, and Draw reads it without a check, so
	/// FormDrawingGraphs must come first.
	/// </summary>
	private List<CGsGraph> m_cDrawingLines;

	/// <summary>
	/// Compared with each bar's m_iSpanNo when drawing; the default -1 matches no bar unless a bar
	/// carries span number -1.
	/// </summary>
	private int m_indexOfLightingSpan = -1;

    public CGJTemplate()
	{
        this.Name = "刚架模板1";
        // The default template starts with one default span, so it is never empty after
        // construction.
        m_cSpanInfos = new List<CGJSpanInfo>();
		m_cSpanInfos.Add(new CGJSpanInfo(this));
        m_cSteelBarInfos = new List<CMemberInfo>();
	}

	//开洞专用
	public CGJTemplate(bool bInitSpan)
	{
		Name = "刚架模板1";
		m_cSpanInfos = new List<CGJSpanInfo>();

		// With false the span list stays empty until Copy, ReadXml or the caller fills it.
		if(bInitSpan)
		{
			m_cSpanInfos.Add(new CGJSpanInfo(this));
		}

		m_cSteelBarInfos = new List<CMemberInfo>();
	}

    public override SSTemplate CloneTemplate()
    {
        // The default constructor adds one span, but Copy clears the list first, so the clone has
        // exactly the source's spans.
        CGJTemplate pRet = new CGJTemplate();
        pRet.Copy(this);
        return pRet;
    }

    public int FindSpan(String name)
    {
        // Linear search by m_sNo; with duplicate numbers the first index wins, and no match gives
        // -1.
        for(int ii=0; ii<m_cSpanInfos.Count; ii++)
        {
            if(m_cSpanInfos[ii].m_sNo == name)
            {
                return ii;
            }
        }

        return -1;
    }

    public override void Copy(SSTemplate src)
    {
        base.Copy(src);
        // The cast throws if src is not a CGJTemplate.
        CGJTemplate pSrc = (CGJTemplate)src;
        this.m_cSpanInfos.Clear();
        foreach(CGJSpanInfo pSpanInfo in pSrc.m_cSpanInfos)
        {
            // The new span is owned by this template, and only its values come from the source
            // span.
            CGJSpanInfo pDstSpanInfo = new CGJSpanInfo(this);
            pDstSpanInfo.Copy(pSpanInfo);
            this.m_cSpanInfos.Add(pDstSpanInfo);
        }

        this.m_cSteelBarInfos.Clear();
        foreach (CMemberInfo pSteelBarInfo in pSrc.m_cSteelBarInfos)
        {
            // Every source bar must be a CGjBarInfo or the cast throws; each clone is a new
            // object, so editing it leaves the source unchanged.
            CGjBarInfo pDstSteelBarInfo = (CGjBarInfo)pSteelBarInfo.Clone();
            this.m_cSteelBarInfos.Add(pDstSteelBarInfo);
        }
        
    }

	public void SetLightingSpan(int index)
	{
		m_indexOfLightingSpan = index;
	}

    public List<CGJSpanInfo> GetSpanInfos()
    {
        return m_cSpanInfos;
    }

    public override bool ReadXml(GsConfig config)
    {
        XmlNode containerRootNode = config.GetRoot();
        if (containerRootNode == null)
        {
            return false;
        }

        // Reads the first child under the root, which matches WriteXml adding its template node
        // directly under the root.
        XmlNode rootNode = containerRootNode.FirstChild;
        if (rootNode == null)
        {
            return false;
        }

        try
        {
            String sValue = "";

			// The base point is only replaced when GetParam returns a node; otherwise the current
			// value is kept.
			if (config.GetParam(rootNode, "绘图基点", ref sValue, "0,0,0") != null)
			{
				m_cTempBasePoint = GsMaths.StringToDouble3DPoint(sValue);
			}

            XmlNode spanNode = config.GetNode(rootNode, "单跨信息列表");
			// Only the base point and spans are read; the bar and drawing lists keep their old
			// contents until FormMemberInfo and FormDrawingGraphs run again.
			m_cSpanInfos = new List<CGJSpanInfo>();
            for(var node=spanNode.FirstChild; node!=null; node=node.NextSibling)
            {
                CGJSpanInfo pSpanInfo = new CGJSpanInfo(this);
                pSpanInfo.ReadXml(config, node);
                m_cSpanInfos.Add(pSpanInfo);
            }
        }
        catch(Exception ex)
        {
            // Any exception while reading is shown to the user and turned into a false result
            // instead of being passed on.
            MessageBox.Show(ex.Message);
            return false;
        }

        return true;
    }

	public override void WriteXml(GsConfig config)
	{
		XmlElement templateNode = config.GetNewNode(config.GetRoot(), "刚架模板");

		// Writes three decimals separated by commas, for example 1.5, 0, 2 becomes
		// "1.500,0.000,2.000", which is the form ReadXml parses back.
		String sBasePoint = String.Format("{0:F3},{1:F3},{2:F3}",
			m_cTempBasePoint.x, m_cTempBasePoint.y, m_cTempBasePoint.z);
		config.AddParam(templateNode, "绘图基点", sBasePoint);

        XmlElement spanInfosNode = config.GetNewNode(templateNode, "单跨信息列表");
        foreach(CGJSpanInfo pSpanInfo in m_cSpanInfos)
        {
            pSpanInfo.WriteXml(config, spanInfosNode);
        }
    }

    public override CDoubleBox GetBoundingBox()
    {
        CDoubleBox box = new CDoubleBox();

        // Without bars, for example before FormMemberInfo, an empty default box is returned.
        if (m_cSteelBarInfos.Count == 0)
        {
            return box;
        }

        CDouble3DPoint start = m_cSteelBarInfos[0].Start();
        CDouble3DPoint end = m_cSteelBarInfos[0].End();

        // The first bar's two ends seed the box, and every later end point only widens it.
        box.Set(start.x, start.y, start.z, end.x, end.y, end.z);
           
        for (int ii = 1; ii < m_cSteelBarInfos.Count; ii++)
        {
            box.UnionPoint(m_cSteelBarInfos[ii].Start());
            box.UnionPoint(m_cSteelBarInfos[ii].End());
        }

        return box;
    }

    /// <summary>
    /// 返回门架的左下与右上描述的长方体
    /// </summary>
    public void GetRange(out CDouble3DPoint startPoint, out CDouble3DPoint endPoint)
    {
        double dXMax = 0;
        // Starting at 1 keeps the height at least 1 even for no spans or very low columns.
        double dXZMax = 1;

        for (int i = 0; i < this.m_cSpanInfos.Count; i++)
        {
            // Lengths add up along x while height takes the largest column on either side; spans
            // of 12 and 18 with highest column 7 give an end point of 30, 0, 7.
            dXMax += this.m_cSpanInfos[i].m_dSpanLength;//累计长度
            if (dXZMax < this.m_cSpanInfos[i].m_dLeftColumnHeight)
                dXZMax = this.m_cSpanInfos[i].m_dLeftColumnHeight;
            if (dXZMax < this.m_cSpanInfos[i].GetRightColumnHeight())
                dXZMax = this.m_cSpanInfos[i].GetRightColumnHeight();


        }
        startPoint = new CDouble3DPoint(0, 0, 0);
        endPoint = new CDouble3DPoint(dXMax, 0, dXZMax);
    }


    /// <summary>
    /// 返回左右外伸长度的边界矩形
    /// </summary>
    public CDoubleBox GetRangeEx(double extensionLength)
    {
        double dXMax = 0;
        double dXZMax = 1;

        for(int i=0; i<this.m_cSpanInfos.Count; i++)
        {
            dXMax += this.m_cSpanInfos[i].m_dSpanLength;//累计长度
            if (dXZMax < this.m_cSpanInfos[i].m_dLeftColumnHeight)
                dXZMax = this.m_cSpanInfos[i].m_dLeftColumnHeight;
            if (dXZMax < this.m_cSpanInfos[i].GetRightColumnHeight())
                dXZMax = this.m_cSpanInfos[i].GetRightColumnHeight();
        }

        CDouble3DPoint startPoint = new CDouble3DPoint(0, 0, 0);
        CDouble3DPoint endPoint = new CDouble3DPoint(dXMax, 0, dXZMax);

        // Only x and y grow by extensionLength on both sides and z is left as is; with 2 the
        // earlier example spans -2, -2, 0 to 32, 2, 7.
        startPoint.x -= extensionLength;
        startPoint.y -= extensionLength;

        endPoint.x += extensionLength;
        endPoint.y += extensionLength;

        // The box is set from the two corner points, each given in x, y, z order.
        return new CDoubleBox(startPoint.x, startPoint.y, startPoint.z, endPoint.x, endPoint.y, endPoint.z);

    }

	public override void Draw(GsCanvas canvas)
	{
		CSimpleWorkStation workStation = new CSimpleWorkStation();
		
		foreach(CGsGraph graph in m_cDrawingLines)
		{
            // Sets the width on the stored graphs themselves, so it stays set after drawing.
            graph.LineWidth = 3;
			workStation.AddGraph(graph);
		}
		
		workStation.CalcBounding();

        CDoubleBox box = workStation.GetBounding();

        // Whatever the graphs cover in y, the view's y range is fixed at -0.5 to 0.5.
        box.y_min = -0.5;box.y_max = 0.5;
        workStation.SetBounding(box);

        canvas.SetWorkStation(workStation);
		canvas.InitializeSize();
		canvas.Invalidate();
	}

    //将CGJSpanInfo信息转化为CMemberInfo存在这里
    public override void FormMemberInfo()
    {
        // Rebuilt from scratch, with bars appended span by span in list order.
        m_cSteelBarInfos.Clear();

        for (int i = 0; i < m_cSpanInfos.Count; i++)
        {
            List<CGjBarInfo> singleSpanBarInfos = m_cSpanInfos[i].FormBarInfo();
            m_cSteelBarInfos.AddRange(singleSpanBarInfos);
        }
    }

    //生成绘图图元
    public override void FormDrawingGraphs()
    {
		// The existing list is reused after its first creation.
		if (m_cDrawingLines != null)
		{
			m_cDrawingLines.Clear();
		}
		else
		{
			m_cDrawingLines = new List<CGsGraph>();		
		}

		List<CGsGraph> highLightedGraphs = new List<CGsGraph>();//高亮的构件
		List<CGsGraph> normalGraphs = new List<CGsGraph>();

		foreach(CMemberInfo barInfo in m_cSteelBarInfos)
		{
			List<CGsGraph> asmGraphs;
			bool lighting = (barInfo.m_iSpanNo == m_indexOfLightingSpan);
			if (lighting)
			{
				asmGraphs = highLightedGraphs;
			}
			else
			{
				asmGraphs = normalGraphs;
			}

			CDouble3DPoint end1 = TGsGlobal.Coord3DToDouble3DPoint(barInfo.m_cEnd1);
			CDouble3DPoint end2 = TGsGlobal.Coord3DToDouble3DPoint(barInfo.m_cEnd2);
			C3DLine line = new C3DLine(end1, end2);

			// Columns and beams take red when their span is highlighted and white otherwise;
			// wind-resisting columns stay yellow and any other member name stays gray.
			Color higtlightColor = lighting? Color.Red: Color.White;

			Color colColor = higtlightColor;
			Color beamColor = higtlightColor;
			Color parapetWallColumnColor = Color.Yellow;

			line.Color = System.Drawing.Color.Gray;

			if (barInfo.m_sMemberName == "刚架边柱" || barInfo.m_sMemberName == "刚架中柱")
			{
				line.Color = colColor;

			}
			else if (barInfo.m_sMemberName == "刚架梁" || barInfo.m_sMemberName == "刚架端梁" || barInfo.m_sMemberName == "刚架中梁")
			{
				line.Color = beamColor;
			}else if (barInfo.m_sMemberName == "抗风柱(承受竖向力)" || barInfo.m_sMemberName == "抗风柱(不承受竖向力)")
			{
				line.Color = parapetWallColumnColor;
			}

            // The same radius goes to both ends; FormHingeGraphs also uses it to decide whether
            // the line is long enough to trim.
            double hingeRadiusOnSegmentLength = 0.25;//铰半径

            // A start hinge is drawn only for entries 3 to 5 equal to 0,0,1 or 1,0,0; any other
            // combination draws none.
            if ((barInfo.m_fCondition1[3] == 0 && barInfo.m_fCondition1[4] == 0 && barInfo.m_fCondition1[5] == 1)
                || (barInfo.m_fCondition1[3] == 1 && barInfo.m_fCondition1[4] == 0 && barInfo.m_fCondition1[5] == 0))//起点绕z铰接
            {
                // line is passed by ref and comes back trimmed, so the end check below sees the
                // already trimmed line.
                asmGraphs.AddRange(this.FormHingeGraphs(true, ref line, hingeRadiusOnSegmentLength));
            }
            if ((barInfo.m_fCondition2[3] == 0 && barInfo.m_fCondition2[4] == 0 && barInfo.m_fCondition2[5] == 1)
                || (barInfo.m_fCondition2[3] == 1 && barInfo.m_fCondition2[4] == 0 && barInfo.m_fCondition2[5] == 0))//绕z铰接
            {
                asmGraphs.AddRange(this.FormHingeGraphs(false, ref line, hingeRadiusOnSegmentLength));
            }

			// Added after both hinge calls so the list receives the trimmed line, not the
			// original.
			asmGraphs.Add(line);
		}

		m_cDrawingLines.AddRange(normalGraphs);

        //高亮的图元放在最后，绘制在最上面。
        m_cDrawingLines.AddRange(highLightedGraphs);

    }

    /// <summary>
    /// 生成左或右的铰
    /// </summary>
    /// <param name="bEnd1">是否为左侧铰</param>
    /// <param name="line">刚架端梁/柱线段</param>
    /// <param name="hingeRadius">铰半径</param>
    public List<CGsGraph> FormHingeGraphs(Boolean bEnd1, ref C3DLine line, double hingeRadius)
    {
        Boolean bIsUnequal = true;
        // A line shorter than the hinge diameter is not trimmed, but its circle is still drawn.
        if (hingeRadius * 2 > line.Length())
        {
            bIsUnequal = false;
        }

        List<CGsGraph> pRet = new List<CGsGraph>();
        CDouble3DPoint p1, p2;
        if (bEnd1)
        {
            p1 = line.Start(0);
            p2 = line.End(0);
        }
        else
        {
            p1 = line.End(0);
            p2 = line.Start(0);
        }
        // The direction runs from the hinged end toward the other end, so the centre sits one
        // radius inside the line.
        CDouble3DPoint deltaVect = p2 - p1;
        deltaVect.Normalize();
        deltaVect.Multiply(hingeRadius);
        CDouble3DPoint hingeCenter = p1 + deltaVect;

        if (bIsUnequal)
        {
            // Normalized again because the vector was already scaled to the radius above.
            deltaVect.Normalize();
            deltaVect.Multiply(hingeRadius * 2);

            // The hinged end moves one diameter inward; for 0,0,0 to 10,0,0 with radius 0.25 and
            // bEnd1 true, the centre is at 0.25 and the line becomes 0.5 to 10.
            CDouble3DPoint p11 = bEnd1 ? (line.Start(0) + deltaVect) : (line.Start(0));
            CDouble3DPoint p22 = bEnd1 ? (line.End(0)) : (line.End(0) + deltaVect);

            // The new line keeps the old colour, which the arc then copies.
            line = new C3DLine(p11, p22, line.Color);
        }

        C3DArc arc = new C3DArc();
        arc.SetValue(hingeCenter, new CVectDouble3D(1, 0, 0), new CVectDouble3D(0, 1, 0), hingeRadius, 0, 365, true);
        arc.Color = line.Color;

        pRet.Add(arc);

        return pRet;
    }

	/// <summary>
	/// 将边柱的位置按截面宽度的一半偏移到轴线上
	/// </summary>
	public void ModEdgeColCenterToAxis()
	{
		foreach(CMemberInfo barInfo in m_cSteelBarInfos)
		{
			// Display-only bars and bars that are not columns whose name contains the edge column
			// text are left unchanged.
			if (barInfo.m_chMemberOnlyShow == 1)
			{
				continue;
			}

			if (barInfo.m_chMemberType != 1 || !barInfo.m_sMemberName.Contains("边柱"))//1为柱
			{
				continue;
			}
			
			List<double> doSectInfo = TGsGlobal.States.GraphGroup.GetDoubleDatasFromString(barInfo.m_sMemberSectName);
			// Section names that parse to fewer than four numbers are skipped.
			if (doSectInfo.Count < 4)
			{
				continue;
			}

			// The first section number times 0.001 times 0.5 is the shift; for 400 both ends move
			// 0.2 in x. Angles above 90 move in plus x, others in minus x. Each call shifts again,
			// so calling twice doubles the move.
			if (barInfo.m_fMemberAngle > 90)
			{
				barInfo.m_cEnd1.x += 0.001f * (float)doSectInfo[0] * 0.5f;
				barInfo.m_cEnd2.x += 0.001f * (float)doSectInfo[0] * 0.5f;
			}
			else
			{
				barInfo.m_cEnd1.x -= 0.001f * (float)doSectInfo[0] * 0.5f;
				barInfo.m_cEnd2.x -= 0.001f * (float)doSectInfo[0] * 0.5f;
			}
			
			
		}
    }

    //创建Revit对象
    public override Element CreateRevitMember(Level downLevel, Level upLevel, CMemberInfo info)
    {
        Element pResultElment = null;
		//标识为仅仅是显示用的情况，
		if (info.m_chMemberOnlyShow == 1)
		{
			return pResultElment;
		}
		
		// Ends that agree within 0.001 on all three axes count as zero length, and no element is
		// built.
		if (Math.Abs(info.m_cEnd1.x - info.m_cEnd2.x) < 0.001 &&
			Math.Abs(info.m_cEnd1.y - info.m_cEnd2.y) < 0.001 &&
			Math.Abs(info.m_cEnd1.z - info.m_cEnd2.z) < 0.001)
		{
			MessageBox.Show("有构件长度为零!");
			return null;//长度为零的构件不建
		}

		if (info.m_chMemberType == 1)//表示为柱
		{
			FamilySymbol colSymbal = TGsGlobal.States.GraphGroup.GetSteelColFamilySymbol(info.m_sMemberSectLibName, info.m_sMemberSectName, false);
			// A missing column family throws, while a missing beam or generic family below just
			// returns null.
			if (colSymbal == null)
			{
				throw new Exception("找不到柱");
			}

			// Columns whose ends differ in plan by 0.001 or more are not built and return null.
			if (
					Math.Abs(info.m_cEnd1.x - info.m_cEnd2.x) < 0.001 &&
					Math.Abs(info.m_cEnd1.y - info.m_cEnd2.y) < 0.001
				)//仅处理竖直柱
			{
				float fBasePointX = info.m_cEnd1.x;
				float fBasePointY = info.m_cEnd1.y;
				float fRenderAngle = info.m_fMemberAngle;
									
				float finLevelHeight = 0, foutLevelHeight = 0;
				TGsGlobal.States.GraphGroup.DeviceToUser(ref finLevelHeight, downLevel.Elevation);
				TGsGlobal.States.GraphGroup.DeviceToUser(ref foutLevelHeight, upLevel.Elevation);
				// Each length is the end's z measured from its own level's elevation, converted by
				// DeviceToUser; note that FormACol takes the top value before the bottom one.
				float fLength = info.m_cEnd1.z - finLevelHeight;
				float fLength2 = info.m_cEnd2.z - foutLevelHeight;
				pResultElment = TGsGlobal.States.GraphGroup.FormACol(colSymbal, downLevel, upLevel, fBasePointX, fBasePointY, fRenderAngle, fLength2, fLength);

			}
		}
		else if (info.m_chMemberType == 2)//表示为梁，此时要处理两端面是否法向
		{
			String sectName = info.m_sMemberSectName;
			// Despite its name, height is the distance between the ends in plan, used as the run
			// of the slope.
			double height = Math.Sqrt((info.m_cEnd2.x - info.m_cEnd1.x) * (info.m_cEnd2.x - info.m_cEnd1.x) +
				(info.m_cEnd2.y - info.m_cEnd1.y) * (info.m_cEnd2.y - info.m_cEnd1.y));

			double slopeRatio = (info.m_cEnd2.z - info.m_cEnd1.z) / height;
			//小数点后4位有效
			if (slopeRatio >= 0)
			{
				// Keeps four decimals, moving away from zero unless the dropped part is under 0.1
				// of the last digit; 0.10003 becomes 1001.2, then 1001, then 0.1001.
				slopeRatio = (int)(slopeRatio * 10000 + 0.9) * 0.0001;
			}
			else
			{
				slopeRatio = (int)(slopeRatio * 10000 - 0.9) * 0.0001;
			}
			
			// The suffix depends on which end faces are vertical to the ground, and the family is
			// looked up by the combined name; with neither face vertical the plain section name is
			// used.
			if (info.m_chSect1VerticalToGround == 1 && info.m_chSect2VerticalToGround == 1)
			{
				sectName += "左右垂地面坡比" + slopeRatio.ToString();
			}
			else if (info.m_chSect1VerticalToGround == 1)
			{
				sectName += "左垂地面坡比" + slopeRatio.ToString();
			}
			else if (info.m_chSect2VerticalToGround == 1)
			{
				sectName += "右垂地面坡比" + slopeRatio.ToString();
			}

			FamilySymbol beamSymbal = TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(info.m_sMemberSectLibName, sectName, false);
			if (beamSymbal != null)
			{
                pResultElment = TGsGlobal.States.GraphGroup.FormALineBeam(beamSymbal, upLevel, info.m_cEnd1, info.m_cEnd2, info.m_fMemberAngle);

                // Only the vertical-face variants get the angle parameter, set to the arctangent
                // of rise over plan run.
                if (sectName.Contains("垂地面"))
                {
                    var paraList = beamSymbal.GetParameters("梁倾斜角度");
                    if (paraList.Count>0)
                    {
                        var para = paraList[0];
                        if (para != null)
                        {
                            double slopAngle = Math.Atan((info.m_cEnd2.z - info.m_cEnd1.z) / height);
                            para.Set(slopAngle);
                        }
                    }
                }
			}

		}
		else if (info.m_chMemberType == 5)//表示为钢结构常规模型
		{
			// Generic models are looked up by member name, not section name, placed at end 1 and
			// turned toward end 2 in plan.
			FamilySymbol genericSymbol = TGsGlobal.States.GraphGroup.GetSteelGenericModelFamilySymbol(info.m_sMemberSectLibName, info.m_sMemberName, false);
			if (genericSymbol != null)
			{
				float rotateAngle = TGsGlobal.GetAngle(info.m_cEnd1.x, info.m_cEnd1.y, info.m_cEnd2.x, info.m_cEnd2.y);
				float basePointX = info.m_cEnd1.x, basePointY = info.m_cEnd1.y, basePointZ = info.m_cEnd1.z;


				pResultElment = TGsGlobal.States.GraphGroup.FormAGenricModel(genericSymbol, upLevel, basePointX, basePointY, basePointZ, rotateAngle);

			}
		}

        // Member types other than 1, 2 and 5 fall through and return null.
        return pResultElment;
    }


}
}

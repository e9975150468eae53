/*
 * Stores one beam's drawing geometry, label positions, design results and load list, and moves
 * them to and from a binary stream. WriteBeam and ReadBeam must stay in exactly the same field
 * order, because nothing in the stream marks where one field ends and the next begins. WriteBeam
 * starts with graphtype, but ReadBeam starts at number. Lines and loads are written as a count
 * followed by items that each carry a type code, and a trailing marker byte says whether a block
 * group follows. OnGraph hit-tests a point against the beam's outline, which is stored in the
 * innerpoint arrays, and uses an arc test when the first line is type 3.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace PrivoNia
{
public partial class TWBeam:TWGraph
{
	/// <summary>
	/// Each of these five-element arrays, and the stress-ratio and m_fLinkAs arrays below, is
	/// written and read as exactly five floats. Changing a length changes the file layout.
	/// </summary>
	public float[] maxmoment = new float[5];
	public float[] minmoment = new float[5];
	public float[] maxAg = new float[5];
	public float[] minAg = new float[5];
	public TStrPos Sect = new TStrPos();
	public TStrPos Number = new TStrPos();

	/// <summary>
	/// The constructor fills all seven slots, and ReadBeam assigns into the existing objects, so
	/// the slots have to exist before a read.
	/// </summary>
	public TStrPos[] pfstrpos = new TStrPos[7];

	/// <summary>
	/// This default size is overwritten field by field when ReadBeam runs.
	/// </summary>
	public TBH m_pSize = new TBH(0.200f,0.500f);
	public TContBeam m_pContBeam;
	public TLinkedList<TLine> LineHead;
	/// <summary>
	/// Within this class, loads are added to this list only by ReadLoad.
	/// </summary>
	private TLinkedList<TBeamLoad> LoadHead;
	public float[] m_fDirectStressRat = new float[5];
	public float[] m_fShearStressRat = new float[5];
	public float[] m_fPrincipalStressRat = new float[5];
	public string m_chYZNames = "";
	public float[] m_fLinkAs = new float[5];

	/* 梁凸折点坐标 */
	public short numinnerpoint;
	public sbyte top;
	public sbyte isbeam;
	/// <summary>
	/// There are four parallel outline arrays, each numinnerpoint long. OnGraph uses the first two
	/// entries of innerpoint1 and innerpoint2.
	/// </summary>
	public TCoord[] innerpoint1;
	public TCoord[] innerpoint2;
	public TCoord[] innerpoint3;
	public TCoord[] innerpoint4;
	public float Ast;
	public float Av;
	public float m_fBeamMidAv;
	public float AstV;/* 加腋处斜截面 */
	public float maxshear;
	public float Lshear;/* 左右端箍筋面积 */
	public float Rshear;/* 左右端箍筋面积 */
	public float crack;
	public float crackr;
	public float crackl;
	public float flex;
	public float m_fFlangeArea;/* 壳 */
	public float m_fArcLen;
	public sbyte llimit;/* 最小弯矩支座 == 0时是固定,==1时没有约束 */
	public sbyte rlimit;
	public sbyte m_chMaterial;/* 0 :钢筋混凝土; 1 :型钢混凝土; 2 :钢结构;*/
	public TGBBeam GBBeam;
	public sbyte m_chBeamTableType;
	public short brnum;
	public short benum;
	public sbyte m_chFormGraph;
	public sbyte m_chCharPosNum;
	/// <summary>
	/// Both arrays hold m_chCharPosNum entries. The up positions are serialized before the down
	/// positions.
	/// </summary>
	public TStrPos[] m_pUpStrPos;
	public TStrPos[] m_pDownStrPos;
	public sbyte xblhead;
	public sbyte leftright;
	public sbyte chao;/* -1 没抗震等级 0:一级抗震  1:二级抗震 2:三级抗震 3:四级抗震 */
	public sbyte earthquakelevel;
	public sbyte m_chMarkLeftRight;
	public float m_fMarkDist;
	public TCell m_pHeightCell;
	public float m_fEndx1;
	public float m_fEndy1;
	public float m_fEndx2;
	public float m_fEndy2;
	public bool m_bChangeEndDir;
	public TCoord[] innerpoint;
	public sbyte XBL;
	public float a1;
	public float a2;
	public float a3;
	public float a4;
	public float Hw;
	public TContBeam ContBeam;
	public bool flaggr;
	public bool flaggl;
	public float maxconcentrate;
	public float tjbb;
	/* 梁跨度，墙梁和连梁用 */
	public float m_fLeftLen;
	public float m_fRightLen;

	public float Lmoment;
	public float Rmoment;

	public TCoord[] tjinnerpoint1 = new TCoord[2];
	public TCoord[] tjinnerpoint2 = new TCoord[2];

	/// <summary>
	/// Creates both lists empty and fills all seven pfstrpos slots, so Write and ReadBeam can use
	/// them immediately.
	/// </summary>
	public TWBeam()
	{
		LineHead = new TLinkedList<TLine>();
		LoadHead = new TLinkedList<TBeamLoad>();
		for (int i = 0; i<7; i++)
		{
			pfstrpos[i] = new TStrPos();
		}
	}
	/// <summary>
	/// Empties and drops both lists when the object is finalized.
	/// </summary>
	~TWBeam()
	{
		if (LineHead != null)
		{
			LineHead.Clear();
			LineHead = null;
		}
		if (LoadHead != null)
		{
			LoadHead.Clear();
			LoadHead = null;
		}
	}
	/* virtual */
	public override void Write(BinaryWriter stream)
	{
		WriteBeam(stream);
	}

	/// <summary>
	/// Writes every field in a fixed order that ReadBeam mirrors. Any field added here must be
	/// added at the same point in ReadBeam.
	/// </summary>
	public void WriteBeam(BinaryWriter stream)
	{
		stream.Write(graphtype);
		stream.Write(number);
		if (GBBeam != null)
		{
			// GetGBBeamOrder refreshes benum and brnum by reference just before they are written.
			// Without a GBBeam, both are written as 0.
			TGsGlobal.WStates.GraphGroup.GetGBBeamOrder(GBBeam, ref benum, ref brnum, m_chBeamTableType);
		}
		else
		{
			benum = 0;
			brnum = 0;
		}
		stream.Write(m_chBeamTableType);/* 如果是墙的连梁*/
		stream.Write(benum);
		stream.Write(brnum);
		stream.Write(top);
		short i;
		stream.Write((sbyte)isbeam);
		stream.Write(xblhead);
		stream.Write(leftright);
		stream.Write(chao);
		// The length argument 32 must match the ReadString call in ReadBeam.
		CyriLin.WriteString(stream, m_chYZNames, 32,null);
		stream.Write(earthquakelevel);
		stream.Write(m_chFormGraph);
		//梁凸折点坐标  
		stream.Write(numinnerpoint);
		// All points of innerpoint1 are written first, then all of innerpoint2, then 3, then 4.
		// Points are not interleaved across the arrays.
		for (i = 0; i < numinnerpoint; i++)
		{
			stream.Write(innerpoint1[i].x);
			stream.Write(innerpoint1[i].y);
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			stream.Write(innerpoint2[i].x);
			stream.Write(innerpoint2[i].y);
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			stream.Write(innerpoint3[i].x);
			stream.Write(innerpoint3[i].y);
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			stream.Write(innerpoint4[i].x);
			stream.Write(innerpoint4[i].y);
		}
		stream.Write(Sect.x);
		stream.Write(Sect.y);
		stream.Write(Number.x);
		stream.Write(Number.y);
		// All seven positions are always written, whatever else is set.
		for (i = 0; i < 7; i++)
		{
			stream.Write(pfstrpos[i].x);
			stream.Write(pfstrpos[i].y);
		}
		stream.Write(m_chCharPosNum);
		// The count byte above governs both loops, so both arrays need at least m_chCharPosNum
		// entries.
		for (i = 0; i < m_chCharPosNum; i++)
		{
			stream.Write(m_pUpStrPos[i].x);
			stream.Write(m_pUpStrPos[i].y);
		}
		for (i = 0; i < m_chCharPosNum; i++)
		{
			stream.Write(m_pDownStrPos[i].x);
			stream.Write(m_pDownStrPos[i].y);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(maxmoment[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(minmoment[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(maxAg[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(minAg[i]);
		}
		stream.Write(Ast);/* 保留纵向钢筋构造 */
		stream.Write(AstV);/* 加腋处斜截面 */
		stream.Write(Av);/* 100, 100的箍筋 */
		stream.Write(m_fBeamMidAv);
		stream.Write(maxshear);/* 控制剪力 */
		stream.Write(Lshear);
		stream.Write(Rshear);
		stream.Write(crack);/* 跨中裂缝*/
		stream.Write(flex);/* 挠度 */
		stream.Write(m_fArcLen);
		stream.Write(m_fFlangeArea);
		stream.Write(crackl);
		stream.Write(crackr);
		stream.Write(Lmoment);
		stream.Write(Rmoment);
		stream.Write(llimit);
		stream.Write(rlimit);
		stream.Write(m_pSize.type);
		stream.Write(m_pSize.B);
		stream.Write(m_pSize.H);
		stream.Write(m_pSize.U);
		stream.Write(m_pSize.T);
		stream.Write(m_pSize.D);
		stream.Write(m_pSize.F);
		stream.Write(m_chMaterial);
		for (i = 0; i < 5; i++)
		{
			stream.Write(m_fDirectStressRat[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(m_fShearStressRat[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(m_fPrincipalStressRat[i]);
		}
		for (i = 0; i < 5; i++)
		{
			stream.Write(m_fLinkAs[i]);
		}
		// ReadBeam reads a type byte (2 or 3) before calling each line's Read. The bytes each
		// line's Write produces therefore have to begin with that byte.
		short lineCount;
		lineCount = 0;
		if (LineHead != null)
			lineCount = (short)LineHead.Count;
		stream.Write(lineCount);
		if (LineHead != null)
		{
			foreach (TLine line in LineHead)
			{
				line.Write(stream);
			}
		}
		WriteLoad(stream);

		// A 0 byte marks "no block". ReadBeam creates a TWGraphGroup only when this byte is 22.
		if (m_pBlock == null)
		{
			stream.Write((sbyte)0);
			return;
		}
		m_pBlock.Write(stream);
	}
	// virtual 
	public override bool Read(BinaryReader stream)
	{
		return ReadBeam(stream);
	}

	/// <summary>
	/// Returns false as soon as a line has an unknown type or a line's Read fails. At that point
	/// the stream is left partway through the record.
	/// </summary>
	public bool ReadBeam(BinaryReader stream)
	{
		short i;
		number = stream.ReadInt16();
		m_chBeamTableType = stream.ReadSByte(); 
		benum = stream.ReadInt16();
		brnum = stream.ReadInt16();
		top = stream.ReadSByte();
		isbeam = stream.ReadSByte();
		xblhead = stream.ReadSByte();
		leftright = stream.ReadSByte();
		chao = stream.ReadSByte();
		m_chYZNames = CyriLin.ReadString(stream, 32,null);
		earthquakelevel = stream.ReadSByte();
		m_chFormGraph = stream.ReadSByte();

		numinnerpoint = stream.ReadInt16();
		// New arrays are allocated only for a positive count. With a count of 0, the loops below
		// do nothing and the old arrays stay in place.
		if (numinnerpoint > 0)
		{
			innerpoint1 = new TCoord[numinnerpoint];
			innerpoint2 = new TCoord[numinnerpoint];
			innerpoint3 = new TCoord[numinnerpoint];
			innerpoint4 = new TCoord[numinnerpoint];
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			innerpoint1[i].x = stream.ReadSingle();
			innerpoint1[i].y = stream.ReadSingle();
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			innerpoint2[i].x = stream.ReadSingle();
			innerpoint2[i].y = stream.ReadSingle();
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			innerpoint3[i].x = stream.ReadSingle();
			innerpoint3[i].y = stream.ReadSingle();
		}
		for (i = 0; i < numinnerpoint; i++)
		{
			innerpoint4[i].x = stream.ReadSingle();
			innerpoint4[i].y = stream.ReadSingle();
		}
		Sect.x = stream.ReadSingle();
		Sect.y = stream.ReadSingle();
		Number.x = stream.ReadSingle();
		Number.y = stream.ReadSingle();
		for (i = 0; i < 7; i++)
		{
			pfstrpos[i].x = stream.ReadSingle();
			pfstrpos[i].y = stream.ReadSingle();
		}

		m_chCharPosNum = stream.ReadSByte();
		// Unlike the innerpoint arrays, each element here gets a new TStrPos before its
		// coordinates are read.
		if (m_chCharPosNum > 0)
		{
			m_pUpStrPos = new TStrPos[m_chCharPosNum];
			m_pDownStrPos = new TStrPos[m_chCharPosNum];
		}
		for (i = 0; i < m_chCharPosNum; i++)
		{
			m_pUpStrPos[i] = new TStrPos();
			m_pUpStrPos[i].x = stream.ReadSingle();
			m_pUpStrPos[i].y = stream.ReadSingle();
		}
		for (i = 0; i < m_chCharPosNum; i++)
		{
			m_pDownStrPos[i] = new TStrPos();
			m_pDownStrPos[i].x = stream.ReadSingle();
			m_pDownStrPos[i].y = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			maxmoment[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			minmoment[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			maxAg[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			minAg[i] = stream.ReadSingle();
		}
		Ast = stream.ReadSingle();	/* 保留纵向钢筋构造 */
		AstV = stream.ReadSingle();/* 加腋处斜截面 */
		Av = stream.ReadSingle();/* 100, 100的箍筋 */
		m_fBeamMidAv = stream.ReadSingle();
		maxshear = stream.ReadSingle();/* 控制剪力 */
		Lshear = stream.ReadSingle();
		Rshear = stream.ReadSingle();
		crack = stream.ReadSingle();/* 跨中裂缝*/
		flex = stream.ReadSingle();/* 挠度 */
		m_fArcLen = stream.ReadSingle();
		m_fFlangeArea = stream.ReadSingle();
		crackl = stream.ReadSingle();
		crackr = stream.ReadSingle();
		Lmoment = stream.ReadSingle();
		Rmoment = stream.ReadSingle();
		llimit = stream.ReadSByte();
		rlimit = stream.ReadSByte();

		m_pSize.type = stream.ReadSByte();
		m_pSize.B = stream.ReadSingle();
		m_pSize.H = stream.ReadSingle();
		m_pSize.U = stream.ReadSingle();
		m_pSize.T = stream.ReadSingle();
		m_pSize.D = stream.ReadSingle();
		m_pSize.F = stream.ReadSingle();
		m_chMaterial = stream.ReadSByte();
		for (i = 0; i < 5; i++)
		{
			m_fDirectStressRat[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			m_fShearStressRat[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			m_fPrincipalStressRat[i] = stream.ReadSingle();
		}
		for (i = 0; i < 5; i++)
		{
			m_fLinkAs[i] = stream.ReadSingle();
		}
		short lineCount;
		lineCount = stream.ReadInt16();
		// Lines are appended to LineHead without clearing it first, so reading into a beam that
		// already has lines keeps the old ones in front.
		for (i = 0; i < lineCount; i++)
		{
			TLine pLine;
			sbyte type = stream.ReadSByte();
			// Type 2 creates a TBeamSeg and type 3 creates a TCBeamSeg. Any other value shows a
			// message and stops the read.
			if (type == 2)/*LINE_TYPE_BEAmSEG*/
			{
				pLine = new TBeamSeg();
			}
			else
			if (type == 3)/*LINE_TYPE_CBEAmSEG*/
			{
				pLine = new TCBeamSeg();
			}
			else
			{
				MessageBox.Show("TBeamNoType");
				return false;
			}
			// The line is added to the list before its Read, so a failed read leaves that partly
			// read line in LineHead.
			LineHead.AddLast(pLine);
			if (pLine.Read(stream) == false)
			{
				return false;
			}
		}
		ReadLoad(stream);
		// This marker byte matches the trailer written at the end of WriteBeam.
		if (stream.ReadSByte() == 22)
		{
			m_pBlock = new TWGraphGroup();
			m_pBlock.Read(stream);
		}

		return true;
	}
	/// <summary>
	/// Writes a short count, then for each load a type byte followed by that type's floats. For
	/// example, a type 3 load writes 1 + 4×4 = 17 bytes: Q1, L1, Q2, L2.
	/// </summary>
	public void WriteLoad(BinaryWriter stream)
	{
		short number;
		number = 0;
		if (LoadHead != null)
			number = (short)LoadHead.Count;
		stream.Write(number);
		foreach(TBeamLoad pLoad in LoadHead)
		{
			// A type outside 1 to 6 writes only its type byte. ReadLoad likewise reads nothing
			// more for such a type.
			sbyte i = pLoad.GetLoadType();
			stream.Write(i);
			if (i == 1)
			{
				TModel1BeamLoad p1 = (TModel1BeamLoad)pLoad;
				stream.Write(p1.Q);
			}
			else
			if (i == 2)
			{
				TModel2BeamLoad p2 = (TModel2BeamLoad)pLoad;
				stream.Write(p2.Q);
				stream.Write(p2.L);
			}
			else
			if (i == 3)
			{
				TModel3BeamLoad p3 = (TModel3BeamLoad)pLoad;
				stream.Write(p3.Q1);
				stream.Write(p3.L1);
				stream.Write(p3.Q2);
				stream.Write(p3.L2);
			}
			else
			if (i == 4)
			{
				TModel4BeamLoad p4 = (TModel4BeamLoad)pLoad;
				stream.Write(p4.QD);
			}
			else
			if (i == 5)
			{
				TModel5BeamLoad p5 = (TModel5BeamLoad)pLoad;
				stream.Write(p5.QD);
				stream.Write(p5.L);
			}
			else
			if (i == 6)
			{
				TModel6BeamLoad p6 = (TModel6BeamLoad)pLoad;
				stream.Write(p6.QD1);
				stream.Write(p6.L1);
				stream.Write(p6.QD2);
				stream.Write(p6.L2);
			}
		}
	}
	/// <summary>
	/// Reads back the layout written by WriteLoad and appends each load to LoadHead. It returns
	/// true in every path.
	/// </summary>
	public bool ReadLoad(BinaryReader stream)
	{
		TModel1BeamLoad p1;
		TModel2BeamLoad p2;
		TModel3BeamLoad p3;
		TModel4BeamLoad p4;
		TModel5BeamLoad p5;
		TModel6BeamLoad p6;

		short number1;
		number1 = stream.ReadInt16();
		for (short i = 0; i < number1; i++)
		{
			sbyte type = stream.ReadSByte();
			switch (type)
			{
			case 1:
				p1 = new TModel1BeamLoad();
				p1.Q = stream.ReadSingle();
				LoadHead.AddLast(p1);
				break;
			case 2:
				p2 = new TModel2BeamLoad();
				p2.Q = stream.ReadSingle();
				p2.L = stream.ReadSingle();
				LoadHead.AddLast(p2);
				break;
			case 3:
				p3 = new TModel3BeamLoad();
				p3.Q1 = stream.ReadSingle();
				p3.L1 = stream.ReadSingle();
				p3.Q2 = stream.ReadSingle();
				p3.L2 = stream.ReadSingle();
				LoadHead.AddLast(p3);
				break;
			case 4:
				p4 = new TModel4BeamLoad();
				p4.QD = stream.ReadSingle();
				LoadHead.AddLast(p4);
				break;
			case 5:
				p5 = new TModel5BeamLoad();
				p5.QD = stream.ReadSingle();
				p5.L = stream.ReadSingle();
				LoadHead.AddLast(p5);
				break;
			case 6:
				p6 = new TModel6BeamLoad();
				p6.QD1 = stream.ReadSingle();
				p6.L1 = stream.ReadSingle();
				p6.QD2 = stream.ReadSingle();
				p6.L2 = stream.ReadSingle();
				LoadHead.AddLast(p6);
				break;
			default:
				break;
			}
		}
		return true;
	}

	/* 确定梁的实界限 */
	// virtual 
	public virtual void SetGBBeamForOrder()
	{

	}
	/// <summary>
	/// Returns false straight away when isbeam is 0. Otherwise the first line in LineHead chooses
	/// between an arc test and a straight-band test.
	/// </summary>
	public override bool OnGraph(float x,float y)
	{
		float a,b,c;
		float dx,dy,k,vx,b1,b2;

		if (isbeam == 0)
			return false;
		//改为弧梁曲线拾取
		TLine pTempLine = (TLine)(LineHead.First.Value);
		if (3 == pTempLine.GetLineType())  //弧梁
		{
			float  arclenth,centx, centy, angle, bb;
			pTempLine.GetCPara(out centx, out centy);
			arclenth = (float)(Math.Sqrt((x - centx) * (x - centx) + (y - centy) * (y - centy)));
			//先判断距离是否符合，如果符合再去判断角度是否符合 
			if ((arclenth > (innerpoint1[0].x - 0.01f) && arclenth < (innerpoint2[0].x + 0.01f)) || (arclenth > (innerpoint2[0].x - 0.01f) && arclenth < (innerpoint1[0].x + 0.01f)))
			{
				b1 = innerpoint1[0].y;
				b2 = innerpoint1[1].y;
				angle = (float)TGsGlobal.GetAngle(centx, centy, x, y);
				if (b2 > b1)
				{
					if ((angle >= b1) && (angle <= b2))
						return true;
				}
				else
				{
					// When b2 is not above b1, the arc crosses 0 degrees. For example, with b1 =
					// 350 and b2 = 10, an angle of 5 passes through the second range.
					if (((angle >= b1) && (angle <= 360)) || ((angle >= 0) && (angle <= b2)))
						return true;
				}
			}
			return false;
		}
		// This quick rejection returns false when the point lies on the same side of all four
		// corner points in x (or, below, in y).
		if (innerpoint1[0].x >= x)
		{
			if (innerpoint1[1].x > x && innerpoint2[0].x > x && innerpoint2[1].x > x)
				return false;
		}
		else//X>=x1
		{
			if (innerpoint1[1].x < x && innerpoint2[0].x < x && innerpoint2[1].x < x)
				return false;
		}
		if (innerpoint1[0].y >= y)
		{
			if (innerpoint1[1].y > y && innerpoint2[0].y > y && innerpoint2[1].y > y)
				return false;
		}
		else//Y>=y1
		{
			if (innerpoint1[1].y < y && innerpoint2[0].y < y && innerpoint2[1].y < y)
				return false;
		}
		// a and b define the line through innerpoint1[0] and innerpoint1[1]. c is the unnormalised
		// offset of (x,y) from that line, and b1 is the offset of innerpoint2[0]. The point hits
		// when |c| ≤ |b1| + 0.01. For example, with points (0,0) and (4,0) and innerpoint2[0] =
		// (0,0.3): a = 0, b = −4, c = −4y and b1 = −1.2, so |y| ≤ 0.3025 passes. The 0.01 margin
		// is scaled by the segment length.
		dx = innerpoint1[0].x;
		dy = innerpoint1[0].y;
		vx = innerpoint1[1].x;

		a = innerpoint1[1].y - dy;
		b = dx - vx;

		c = a * x + b * y - a * dx - b * dy;
		b1 = a * innerpoint2[0].x + b * innerpoint2[0].y - a * dx - b * dy;

		if (Math.Abs(c) <= Math.Abs(b1) + 0.01f)
			return true;
		return false;
	}
	/// <summary>
	/// Returns 0.2 unless GBBeam's cell 3 has type 7. In that case, after SizeToStates, the width
	/// is WSect.b × 0.001 (250 gives 0.25), clamped below at 0.01.
	/// </summary>
	public float GetWidth()
	{
		float l;

		l = 0.2f;
		if (GBBeam != null && GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellType() == 7)
		{
			GBBeam.Cell[3].SizeToStates();
			l = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
			if (l < 0.01f)
				l = 0.01f;
		}
		return l;
	}

	/// <summary>
	/// Passes bm to every line in LineHead. An empty or null list is skipped.
	/// </summary>
	public void SetBeam(TWBeam bm)
	{
		if (LineHead!=null && LineHead.First != null)
		{
			foreach (TLine line in LineHead)
			{
				line.SetBeam(bm);
			}
		}
	}
}

}

/*
 * Stores a masonry-concrete column as 23 parameter cells plus a list of floor-range points, writes
 * and reads both in a fixed binary layout, and derives stirrup ratios and floor heights from them.
 * Nearly every calculation calls SizeToStates on a cell and then reads fields of the shared
 * TGsGlobal.WStates.Parameter. Those values therefore belong to whichever cell was sized last, so
 * each read must follow its own SizeToStates call. GetUvAndCUv caches its first Uv in m_fUv, and
 * GetMinUv returns a lower bound built from seismic tables and material strengths. GetHeigh and
 * GetHeighRange turn a layer range into heights through jianheigh.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 砖混柱（GongBoColumn）
    /// </summary>
    public partial class TGBColumn
    {
        /// <summary>
        /// Fixed set of 23 slots, any of which may be null; the indices used in this class are 0,
        /// 1, 3, 4, 5, 8, 16, 18, 19, 20 and 21, and the slot count must match the loops in Write
        /// and Read.
        /// </summary>
        public TCell[] Cell;
        public TGBContColumn      GBContColumn;      //连续墙或柱(类)   是否通长
        /// <summary>
        /// Each point marks an inclusive geolayer range (fgeolayer to tgeolayer) with a number;
        /// GetGBColumn matches against these, and Write and Read store them as a count followed by
        /// four fields per point.
        /// </summary>
        public TLinkedList<TColPoint>   PointHead;
        public float      m_fShowUpLeftX;
        public float      m_fShowUpLeftY;
        public float      m_fShowDownRightX;
        public float      m_fShowDownRightY;
        public float      m_fDensityDeltX;
        public float      m_fDensityDeltY;

        public float      scaler;
        public float      offset_x;
        public float      offset_y;

        /// <summary>
        /// A negative value means no Uv is cached yet; GetUvAndCUv stores its first computed Uv
        /// here and returns it on later calls.
        /// </summary>
        public float m_fUv;             //未按明确计算之前的Uv
        public float m_fUvLength;       //未按明确计算之前的Uv长度

        public float      m_fTotalArea;    //总面积 计算砼用
        public float      m_fCoreArea;     //普通箍筋网范围面积 计算砼用
        public int m_iGLDELementID;
        public TGBColumn()
        {
            Cell = new TCell[23];
            PointHead = new TLinkedList<TColPoint>();
            // -1 is the "not yet computed" marker tested by GetUvAndCUv.
            m_fUv = -1.0f;
        }
        ~TGBColumn()
        {
            Cell = null;
            if (PointHead != null)
            {
                PointHead.Clear();
                PointHead = null;
            }
        }

        /// <summary>
        /// Layout: for each of the 23 slots, either the cell's own serialized form or a single
        /// sbyte -1, then an int16 point count and four fields per point; Read must consume exactly
        /// this order.
        /// </summary>
        public void Write(BinaryWriter stream)
        {
            short i;
            // Written in place of a missing cell so that the stream always holds 23 slot entries.
            sbyte n = (sbyte)-1;
            for (i = 0; i < 23;i++)
            {
                if (Cell[i]!=null)
                {
                    Cell[i].Write(stream);
                }
                else
                {
                    stream.Write(n);
                }
            }
            short n1 = (short)PointHead.Count;
            stream.Write(n1);
            if (PointHead != null)
            {
                foreach (TColPoint ptPos in PointHead)
                {
                    // Read takes these four values back with ReadInt16 in this same order, so the
                    // order here and there must stay in step.
                    stream.Write(ptPos.fgeolayer);
                    stream.Write(ptPos.tgeolayer);
                    stream.Write(ptPos.number);
                    stream.Write(ptPos.type);
                }
            }
        }
        /// <summary>
        /// Stops and returns false at the first cell that ReadACell rejects; slots already read
        /// keep their new cells, and the point list is left untouched in that case. Points are
        /// appended to PointHead, so a list that already holds points grows instead of being
        /// replaced.
        /// </summary>
        public bool Read(BinaryReader stream)
        {
            int i;
            TCell pCell;
            short n;
            i = 0; 
            while (i<23) 
	        { 
	        	// Cleared before each call so that a slot cannot pick up the previous slot's cell
	        	// if ReadACell leaves the reference unchanged.
	        	pCell = null;
                if (TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref pCell) == false)
                    return false;
	        	Cell[i] = pCell;
			    i++;
	        }

            // A zero or negative count skips the loop, so no points are added.
            n = stream.ReadInt16();
            TColPoint pt;
            i = 0;
            while (i<n)
            {
                pt = new TColPoint();
                pt.fgeolayer = stream.ReadInt16();
                pt.tgeolayer = stream.ReadInt16();
                pt.number = stream.ReadInt16();
                pt.type = stream.ReadInt16();
                PointHead.AddLast(pt);
                i++;
            }
            return true;
        }
        /// <summary>
        /// Returns true when some point carries number numb and the draw window's current geolayer
        /// lies inside that point's inclusive range. Example: point with range 3..5 and number 7,
        /// geolayer 4 and numb 7 give true; geolayer 6 gives false.
        /// </summary>
        public bool GetGBColumn(short numb)
        {
            if (PointHead != null)
            {
                foreach (TColPoint ptPos in PointHead)
                {
                    if (TGsGlobal.WStates.DrawWindow.geolayer <= ptPos.tgeolayer &&
                    TGsGlobal.WStates.DrawWindow.geolayer >= ptPos.fgeolayer &&
                    numb == ptPos.number)
                        return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Uv comes from the density cell in slot 16 and CUv from the one in slot 18, each as a
        /// diameter and spacing. The string in Cell[3] picks the formula: L, M and N use two leg
        /// sections in slots 4 and 5; J, K and KK use one integer size in slot 4; any other string
        /// uses a rectangle in slot 4. Early returns yield zeros and leave m_fUv unchanged.
        /// </summary>
        public void GetUvAndCUv(out float Uv, out float CUv)
        {
            CUv = 0;
            Uv = 0;
            sbyte aType;
            short aInterval;
            // Defaults used when slot 18 holds no density cell: diameter 0 makes every CUv formula
            // 0 because it is squared, and spacing 100 keeps the division finite.
            aType = 0;
            aInterval = 100;
            if (Cell[18] != null)
            {
                if (Cell[18].GetCellType() == Tstatype.TCELLS_DENSITY)
                {
                    Cell[18].SizeToStates();
                    aType = TGsGlobal.WStates.Parameter.Density.diameter;
                    aInterval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // Without a density cell in slot 16 there is no Uv diameter, so both outputs stay 0
            // and nothing is cached.
            if (Cell[16] == null || Cell[16].GetCellType() != Tstatype.TCELLS_DENSITY)
                return;

            float RUv;
            float RCUv;
            RUv = 0.0f;
            RCUv = 0.0f;
            Cell[16].SizeToStates();
            sbyte aDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
            short aInterval1 = TGsGlobal.WStates.Parameter.Density.interval;
            // A spacing of zero or less would divide by zero or flip the sign, so both outputs
            // stay 0 and nothing is cached.
            if (aInterval1 <= 0)
                return;

            Uv = 0;
            float someAs = 0;          //马镫钢筋、拉勾钢筋(竖向方向)总面积
            if (Cell[3] != null && Cell[3].GetCellType() == Tstatype.TCELLS_STRING)
            {

                Cell[3].SizeToStates();
                // L, M and N shapes use the wall cover from GetWallProtect, while the other
                // branches use the column cover from GetColProtect.
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M" || TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    float teProtect;
                    float theDelt;
                    float delt1, delt2;

                    teProtect = TGsGlobal.WStates.GraphGroup.GetWallProtect();//墙主筋保护层
                    // The diameter is scaled by 0.001 before being added to the cover. delt1 takes
                    // off cover plus half a bar on each side, which gives the bar centre line;
                    // delt2 takes off cover plus a whole bar on each side. Example: cover 0.02 and
                    // diameter 8 give theDelt 0.008, delt1 0.048 and delt2 0.056.
                    theDelt = 0.001f * aDiameter;
                    delt2 = 2.0f * (teProtect + theDelt);
                    delt1 = 2.0f * (teProtect + 0.5f * theDelt);

                    float aw;       // 砖柱厚 (垂直于墙)
                    float al;       // 砖柱宽 (平行于墙)
                    float aw2;      // 另一肢厚
                    float al2;      // 另一肢宽
                    float f;

                    // Both legs must be rectangular-column cells; otherwise the method returns
                    // with zeros and nothing cached.
                    if (Cell[4] != null && Cell[4].GetCellType() == Tstatype.TCELLS_RECTANGLECOLUMN &&
                        Cell[5] != null && Cell[5].GetCellType() == Tstatype.TCELLS_RECTANGLECOLUMN)
                    {
                        Cell[4].SizeToStates();
                        aw = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        al = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        Cell[5].SizeToStates();
                        aw2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        al2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                    }
                    else
                        return;

                    sbyte num;      //马镫箍或连接筋数量
                    sbyte num1;   //拉勾钢筋数量(竖向方向)
                    float res1;       //中间变量

                    float quasw = 0.0f;  //计算体积配筋率时所用的砖体积
                    // Cell[4] and Cell[5] were sized after the string check, so Cell[3] is sized
                    // again before its string is compared once more.
                    Cell[3].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        aw -= delt1;
                        al -= delt1;
                        aw2 -= delt1;
                        al2 -= delt1;

                        // The clear length between legs sets the count: below 0.29 gives 0, below
                        // 0.54 gives 1, below 0.78 gives 2, and anything else gives 3. Example: al
                        // 0.60 and aw2 0.24 give 0.36, so num is 1.
                        res1 = al - aw2;

                        if (res1 < 0.29f)
                            num = 0;
                        else if (res1 < 0.54f)
                            num = 1;
                        else if (res1 < 0.78f)
                            num = 2;
                        else
                            num = 3;

                        res1 = al2 - aw;
                        if (res1 < 0.29f)
                            num1 = 0;
                        else if (res1 < 0.54f)
                            num1 = 1;
                        else if (res1 < 0.78f)
                            num1 = 2;
                        else
                            num1 = 3;

                        // quasw adds the centre-line lengths of both legs plus num and num1 extra
                        // crossings, each as long as the opposite leg's thickness.
                        quasw = 2.0f * al + aw2 + num1 * aw2 + (2.0f * al2 + aw + num * aw);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        aw -= delt1;
                        al -= delt1;
                        aw2 -= delt1;
                        al2 -= delt1;

                        res1 = al - aw2;

                        if (res1 < 0.29f)
                            num = 0;
                        else if (res1 < 0.54f)
                            num = 1;
                        else if (res1 < 0.78f)
                            num = 2;
                        else
                            num = 3;

                        // For M the second leg's clear length is halved before banding, and that
                        // leg's terms in quasw below are doubled.
                        res1 = 0.5f * (al2 - aw);
                        if (res1 < 0.29f)
                            num1 = 0;
                        else if (res1 < 0.54f)
                            num1 = 1;
                        else if (res1 < 0.78f)
                            num1 = 2;
                        else
                            num1 = 3;

                        quasw = 2.0f * al2 + aw + num * aw + (2.0f * al + 2.0f * aw2 + 2.0f * num1 * aw2);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        aw -= (delt1);
                        al -= (delt1);
                        aw2 -= (delt1);
                        al2 -= (delt1);

                        // For N both clear lengths are halved, and both legs' terms in quasw are
                        // doubled.
                        res1 = 0.5f * (al - aw2);
                        if (res1 < 0.29f)
                            num = 0;
                        else if (res1 < 0.54f)
                            num = 1;
                        else if (res1 < 0.78f)
                            num = 2;
                        else
                            num = 3;

                        res1 = 0.5f * (al2 - aw);
                        if (res1 < 0.29f)
                            num1 = 0;
                        else if (res1 < 0.54f)
                            num1 = 1;
                        else if (res1 < 0.78f)
                            num1 = 2;
                        else
                            num1 = 3;

                        quasw = 2.0f * al2 + 2.0f * aw + 2.0f * num * aw + (2.0f * al + 2.0f * aw2 + 2.0f * num1 * aw2);
                    }
                    // Adding delt1 back and then taking off delt2 leaves each dimension at its
                    // original size minus delt2. This is the core measured to the inside of the
                    // bars, which is what the area divisor uses.
                    aw += (delt1);
                    al += (delt1);
                    aw2 += (delt1);
                    al2 += (delt1);

                    aw -= (delt2);
                    al -= (delt2);
                    aw2 -= (delt2);
                    al2 -= (delt2);
                    f = 20.0f;

                    // The core area is the bounding rectangle al by al2 less the corner notch (al
                    // - aw2) by (al2 - aw). Bar area π·d²/400 times the total length is divided by
                    // ten times that area and by the spacing, then multiplied by 100.
                    RUv = quasw * 3.1415926f * aDiameter * aDiameter / f / f / (10.0f * (al * al2 - (al - aw2)*(al2 - aw))) * 100 / aInterval1;
                    // When the diameter is 6 and chColI6As65 is 1, the ratio is multiplied by a
                    // fixed factor; the same check follows each ratio in every branch.
                    if (aDiameter == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                        RUv *= 1.1736112f;
                    RCUv = quasw * 3.1415926f * aType * aType / f / f / (10.0f * (al * al2 - (al - aw2)*(al2 - aw))) * 100 / aInterval;
                    if (aType == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                        RCUv *= 1.1736112f;
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K"||
                   TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {

                    someAs += TGsGlobal.WStates.GraphGroup.GetAs(Cell[8],0,-1);
                    // A J, K or KK shape needs an integer cell in slot 4 as its single size theL;
                    // without it both ratios stay 0, which is then cached.
                    if (Cell[4] != null && Cell[4].GetCellType() == Tstatype.TCELLS_INTEGER)
                    {
                        float delt1, delt2;
                        float teProtect;
                        float theDelt;
                        teProtect = TGsGlobal.WStates.GraphGroup.GetColProtect();
                        theDelt = 0.001f*aDiameter;
                        delt2 = 2.0f * (teProtect + theDelt);
                        delt1 = 2.0f * (teProtect + 0.5f * theDelt);

                        Cell[4].SizeToStates();
                        float theL = 0.001f*TGsGlobal.WStates.Parameter.Integer.i;

                        short num;
                        num = 0;
                        // num is 0 for J, 1 for K and 2 for KK. For K and KK, an integer in slot
                        // 19 overrides it, so K with Cell[19] set to 3 gives num 3.
                        if (TGsGlobal.WStates.Parameter.MyString.str != "J")
                        {
                            num = 1;
                            if (TGsGlobal.WStates.Parameter.MyString.str == "KK")
                                num = 2;
                            if (Cell[19] != null && Cell[19].GetCellType() == Tstatype.TCELLS_INTEGER)
                            {
                                Cell[19].SizeToStates();
                                num = TGsGlobal.WStates.Parameter.Integer.i;
                            }
                        }

                        RUv = aDiameter * aDiameter / 4.0f / 100.0f / 100.0f * (3.1415926f + 2.82f * num) / (0.05f * (theL - delt2)*(theL - delt2) / (theL - delt1)) * 100.0f / aInterval1;
                        if (aDiameter == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                            RUv *= 1.1736112f;
                        // Unlike RUv, this uses the fixed 0.06 deduction and the factor 0.025 in
                        // place of the cover-based delt1 and delt2.
                        RCUv = aType * aType / 4.0f / 100.0f / 100.0f * (3.1415926f + 2.82f * num) / (0.025f * (theL - 0.06f)) * 100.0f / aInterval;
                        if (aType == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                            RCUv *= 1.1736112f;
                    }
                }
                else if (Cell[4] != null && Cell[4].GetCellType() == Tstatype.TCELLS_RECTANGLECOLUMN)
                {
                    float delt1, delt2;
                    float teProtect;
                    float theDelt;
                    teProtect = TGsGlobal.WStates.GraphGroup.GetColProtect();
                    theDelt = 0.001f*aDiameter;
                    delt2 = 2.0f * (teProtect + theDelt);
                    delt1 = 2.0f * (teProtect + 0.5f * theDelt);

                    Cell[4].SizeToStates();
                    float theA = 0.001f*TGsGlobal.WStates.Parameter.WSect.b;
                    float theH = 0.001f*TGsGlobal.WStates.Parameter.WSect.h;
                    theA -= (delt1);
                    theH -= (delt1);
                    // The base length is the centre-line perimeter; each recognised letter adds
                    // extra legs, and an unlisted letter keeps just the perimeter.
                    float theuvlen = 2.0f * (theA + theH);
                    if (TGsGlobal.WStates.Parameter.MyString.str == "B")
                    {
                        theuvlen += (theA);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "C")
                    {
                        theuvlen += (2.0f * theA);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "D1")
                    {
                        theuvlen += (2.8f * theA);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "E")
                    {
                        theuvlen += (theA + 2.0f * theH);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "F")
                    {
                        theuvlen += (2.0f * theA + 2.0f * theH);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "G")
                    {
                        theuvlen += (2.0f * theA + 3.0f * theH);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "H")
                    {
                        theuvlen += (3.0f * theA + 3.0f * theH);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "I")
                    {
                        // For I, the counts of extra legs in each direction come from integer
                        // cells in slots 19 and 20; a missing cell counts as 0.
                        short localT1 = 0;//X
                        short localT2 = 0;//Y
                        if (Cell[19] != null && Cell[19].GetCellType() == Tstatype.TCELLS_INTEGER)
                        {
                            Cell[19].SizeToStates();
                            localT1 = TGsGlobal.WStates.Parameter.Integer.i;
                        }
                        if (Cell[20] != null && Cell[20].GetCellType() == Tstatype.TCELLS_INTEGER)
                        {
                            Cell[20].SizeToStates();
                            localT2 = TGsGlobal.WStates.Parameter.Integer.i;
                        }
                        theuvlen += (localT1 * theA + localT2 * theH);
                    }
                    theA += (delt1);
                    theH += (delt1);
                    theA -= (delt2);
                    theH -= (delt2);
                    // Example with string A, b = h = 500, cover 0.03, d = 8 and spacing 100: delt1
                    // is 0.068 and delt2 is 0.076, so theuvlen = 4·0.432 = 1.728. The core is
                    // 0.424 by 0.424, area 0.1798, so RUv ≈ 1.728·0.5027/1.798 ≈ 0.483.
                    RUv = theuvlen * 3.1415926f * aDiameter * aDiameter / 20.0f / 20.0f / (10.0f * theA * theH) * 100.0f / aInterval1;//Uv，sb - "体积配箍率"
                    if (aDiameter == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                        RUv *= 1.1736112f;
                    RCUv = theuvlen * 3.1415926f * aType * aType / 20.0f / 20.0f / (10.0f * theA * theH) * 100.0f / aInterval;//CUv，bh - "体积配箍率"
                    if (aType == 6 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1)
                        RCUv *= 1.1736112f;
                }
            }
            Uv = RUv;
            CUv = RCUv;

            // On a later call the cached value is returned as Uv, and CUv is scaled by cached/new
            // so the CUv-to-Uv ratio of this call is kept. Example: cache 0.5, new Uv 0.4 and CUv
            // 0.3 give Uv 0.5 and CUv 0.375. A new Uv of 0.0001 or less leaves CUv unscaled.
            if (m_fUv >= 0)
            {
                if (Uv > 0.0001f)
                {
                    CUv = CUv * m_fUv / Uv;
                }

                Uv = m_fUv;
            }
            else
            {
                // The first result reaching here is cached, even when it is 0; after that every
                // call returns that value as Uv.
                m_fUv = Uv;
            }
        }
          /// <summary>
          /// Acts only when slot 0 holds a PREPHEIGH cell, and returns true in every case. Slot 1
          /// is replaced with a TInteger rounded height difference when heighshow is 1, and
          /// otherwise with a THeigh of the top height.
          /// </summary>
          public bool GetHeigh()
	{
		if(Cell[0]!=null)
		{
			if(Cell[0].GetCellType()==Tstatype.TCELLS_PREPHEIGH)
			{
				Cell[0].SizeToStates();
				short thigh=	TGsGlobal.WStates.Parameter.Layers.highlayer;//To
                // The bottom layer equals the top layer unless slot 21 holds the cross-layer
                // column string, in which case lowlayer is used.
                short tlow = thigh;
				if(Cell[21]!=null && Cell[21].GetCellType()==Tstatype.TCELLS_STRING)
				{
					Cell[21].SizeToStates();
					if(TGsGlobal.WStates.Parameter.MyString.str=="跨层柱")
						tlow=	TGsGlobal.WStates.Parameter.Layers.lowlayer;
				}
				float fromH=0.0f;
				float ToH=0.0f;
				// The top index is highlayer + 1; 0 is moved to 1, and negative indices on either
				// end move up by one. Example: highlayer 3, lowlayer 3 and sscad 1 give theToL 4
				// and theFroml 2. The top is jianheigh[2], the bottom jianheigh[1].
				short theToL = (short)(thigh+1);
				if(theToL==0)
					theToL++;
				short theFroml =tlow;
				if(theFroml<0)
					theFroml++;
			    if(theToL<0)
					theToL++;
				 theFroml=(short)(theFroml-2+TGsGlobal.WStates.WorkDrawCtrl.sscad); 
				// An offset bottom index of zero or below has no jianheigh entry, so the
				// work-drawing bottom height is used.
				if(theFroml<=0)
				{
					fromH=TGsGlobal.WStates.WorkDrawCtrl.bottomh;
				}
				else
                    fromH = TGsGlobal.WStates.jianheigh[theFroml - 1];
				ToH =TGsGlobal.WStates.jianheigh[theToL-2+TGsGlobal.WStates.WorkDrawCtrl.sscad-1];
				if(Cell[1]!=null)
					Cell[1]=null;
				if(TGsGlobal.WStates.heighshow==1)
				{
					// The difference is scaled by 1000 and rounded to the nearest multiple of 5.
					// Example: 3.602 gives 3602/5 + 0.5 = 720.9, truncated to 720, then times 5 =
					// 3600.
					short h=(short)((int)((ToH-fromH)*1000.0f/5.0f+0.5f)*5);
					Cell[1]=new TInteger(h);
				}
				else
					Cell[1]=new THeigh(ToH);
			}
		}
		return true;

	}

        /// <summary>
        /// Applies the same layer-to-height mapping as GetHeigh but returns the two heights without
        /// building a display cell. It returns false with both at 0 when slot 0 is not PREPHEIGH,
        /// and it clears slot 1 as a side effect.
        /// </summary>
        public bool GetHeighRange(out float ffromH, out float fToH)
        {
            ffromH = fToH = 0.0f;
            if (Cell[0] != null )
            {
                if (Cell[0].GetCellType() == Tstatype.TCELLS_PREPHEIGH)
                {
                    Cell[0].SizeToStates();
                    short thigh = TGsGlobal.WStates.Parameter.Layers.highlayer;//To
                    short tlow = TGsGlobal.WStates.Parameter.Layers.lowlayer;
                    if (Cell[21] != null && Cell[21].GetCellType() == Tstatype.TCELLS_STRING)
                    {
                        Cell[21].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.MyString.str == "跨层柱")
                            tlow = TGsGlobal.WStates.Parameter.Layers.lowlayer;
                    }
                    short theToL = (short)(thigh + 1);
                    if (theToL == 0)
                        theToL++;
                    short theFroml = tlow;
                    if (theFroml < 0)
                        theFroml++;
                    if (theToL < 0)
                        theToL++;
                    theFroml = (short)(theFroml - 2 + TGsGlobal.WStates.WorkDrawCtrl.sscad);
                    if (theFroml <= 0)
                    {
                        ffromH = TGsGlobal.WStates.WorkDrawCtrl.bottomh;
                    }
                    else
                        ffromH = TGsGlobal.WStates.jianheigh[theFroml - 1];
                    fToH = TGsGlobal.WStates.jianheigh[theToL - 2 + TGsGlobal.WStates.WorkDrawCtrl.sscad - 1];
                    if (Cell[1] != null)
                        Cell[1] = null;
                    
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// L, M and N shapes are passed whole to GetYXColMinUv. Otherwise eq picks a base minimum
        /// and an Apr-banded table, and flag picks the table for the denser zone. JKB and kzz
        /// adjust both values, and the result is the larger of the base and tetUv·fc/fyv·100.
        /// </summary>
        public float GetMinUv( bool flag, float Apr, short geolayer, float JKB, sbyte kzz, sbyte eq)
        {
            float theUv,  tetUv;
            sbyte tconcreteclass;
            short i;
	 
            //模板中中砖砼注
            if (Cell[3] != null && Cell[3].GetCellType() == Tstatype.TCELLS_STRING)
            {
                Cell[3].SizeToStates();
                int k = 0;
                // k is 2 for L, 3 for M and 4 for N; any other string leaves k at 0 and the tables
                // below are used.
                if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    k = 2;
                else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    k = 3;
                if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    k = 4;
                if (k > 0)
                {
                    return GetYXColMinUv(k, flag, Apr, geolayer, JKB, kzz, eq);
                }
            }

            // Defaults for an eq with no case below: base 0.1 and a table term of 0, so the
            // material check adds nothing.
            theUv = 0.1f;          //theUv最小体积配箍率
            tetUv = 0.0f;
            switch (eq)
            {
                case 0:
                case 1:
                    theUv = 0.8f;      //Zuv
                    if (flag)	    //加密箍区
                    {
                        // Band limits sit just above round values so that an Apr of about 0.3 or
                        // 0.4 stays in the lower row despite float rounding. Example: Apr 0.45
                        // falls in the third row, giving 0.13 here.
                        if (Apr <= 0.30100f) tetUv = 0.10f;   //3
                        else if (Apr < 0.40100f) tetUv = 0.11f;
                        else if (Apr < 0.50100f) tetUv = 0.13f;
                        else if (Apr < 0.60100f) tetUv = 0.15f;
                        else if (Apr < 0.70100f) tetUv = 0.17f;
                        else if (Apr < 0.80100f) tetUv = 0.20f;
                        else tetUv = 0.23f;
                    }
                    else
                    {
                        if (Apr <= 0.30100f) tetUv = 0.08f;    //2
                        else if (Apr < 0.40100f) tetUv = 0.09f;
                        else if (Apr < 0.50100f) tetUv = 0.11f;
                        else if (Apr < 0.60100f) tetUv = 0.13f;
                        else if (Apr < 0.70100f) tetUv = 0.15f;
                        else if (Apr < 0.80100f) tetUv = 0.18f;
                        else tetUv = 0.21f;
                    }
                    break;
                case 2:
                    theUv = 0.6f;      //Zuv
                    if (flag)
                    {
                        if (Apr <= 0.30100f) tetUv = 0.08f;//2
                        else if (Apr < 0.40100f) tetUv = 0.09f;
                        else if (Apr < 0.50100f) tetUv = 0.11f;
                        else if (Apr < 0.60100f) tetUv = 0.13f;
                        else if (Apr < 0.70100f) tetUv = 0.15f;
                        else if (Apr < 0.80100f) tetUv = 0.17f;
                        else if (Apr < 0.90100f) tetUv = 0.19f;
                        else if (Apr < 1.00100f) tetUv = 0.22f;
                        else tetUv = 0.24f;
                    }
                    else
                    {
                        if (Apr <= 0.30100f) tetUv = 0.06f;//3
                        else if (Apr < 0.40100f) tetUv = 0.07f;
                        else if (Apr < 0.50100f) tetUv = 0.09f;
                        else if (Apr < 0.60100f) tetUv = 0.11f;
                        else if (Apr < 0.70100f) tetUv = 0.13f;
                        else if (Apr < 0.80100f) tetUv = 0.15f;
                        else if (Apr < 0.90100f) tetUv = 0.17f;
                        else if (Apr < 1.00100f) tetUv = 0.20f;
                        else tetUv = 0.22f;
                    }
                    break;
                case 3:
                    theUv = 0.4f;      //Zuv
                    if (flag)
                    {
                        if (Apr <= 0.30100f) tetUv = 0.06f;//2
                        else if (Apr < 0.40100f) tetUv = 0.07f;
                        else if (Apr < 0.50100f) tetUv = 0.09f;
                        else if (Apr < 0.60100f) tetUv = 0.11f;
                        else if (Apr < 0.70100f) tetUv = 0.13f;
                        else if (Apr < 0.80100f) tetUv = 0.15f;
                        else if (Apr < 0.90100f) tetUv = 0.17f;
                        else if (Apr < 1.00100f) tetUv = 0.20f;
                        else tetUv = 0.22f;
                    }
                    else
                    {
                        if (Apr <= 0.30100f) tetUv = 0.05f;//2
                        else if (Apr < 0.40100f) tetUv = 0.06f;
                        else if (Apr < 0.50100f) tetUv = 0.07f;
                        else if (Apr < 0.60100f) tetUv = 0.09f;
                        else if (Apr < 0.70100f) tetUv = 0.11f;
                        else if (Apr < 0.80100f) tetUv = 0.13f;
                        else if (Apr < 0.90100f) tetUv = 0.15f;
                        else if (Apr < 1.00100f) tetUv = 0.18f;
                        else tetUv = 0.20f;
                    }
                    break;
                case 4:
                    theUv = 0.4f;      //Zuv
                    if (flag)
                    {
                        if (Apr <= 0.30100f) tetUv = 0.06f;//2
                        else if (Apr < 0.40100f) tetUv = 0.07f;
                        else if (Apr < 0.50100f) tetUv = 0.09f;
                        else if (Apr < 0.60100f) tetUv = 0.11f;
                        else if (Apr < 0.70100f) tetUv = 0.13f;
                        else if (Apr < 0.80100f) tetUv = 0.15f;
                        else if (Apr < 0.90100f) tetUv = 0.17f;
                        else if (Apr < 1.00100f) tetUv = 0.20f;
                        else tetUv = 0.22f;
                    }
                    else
                    {
                        if (Apr <= 0.30100f) tetUv = 0.05f;//2
                        else if (Apr < 0.40100f) tetUv = 0.06f;
                        else if (Apr < 0.50100f) tetUv = 0.07f;
                        else if (Apr < 0.60100f) tetUv = 0.09f;
                        else if (Apr < 0.70100f) tetUv = 0.11f;
                        else if (Apr < 0.80100f) tetUv = 0.13f;
                        else if (Apr < 0.90100f) tetUv = 0.15f;
                        else if (Apr < 1.00100f) tetUv = 0.18f;
                        else tetUv = 0.20f;
                    }
                    break;
            }
            // Negative eq values match no case but still take this branch. JKB below 2.01 raises
            // the base to 1.2, and kzz 1 then overrides it with 1.5 and adds 0.02 to any table
            // value above 0.1. An eq above 4 uses 0.8 only when kzz is 1.
            if (eq <= 4)
            {
                if (JKB < 2.01f)
                     theUv = 1.2f;
                if (kzz == 1)
                {
                    if (tetUv > 0.1f)
                        tetUv += 0.02f;
                    theUv = 1.5f;
                }
            }
            else
                if (kzz == 1)
                    theUv = 0.8f;
            // Takes the first entry whose floornum is at least geolayer. Example: floornum {5, 10}
            // with geolayer 7 stops at i = 1.
            i = 0;
            while (i < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number)
            {
                if (geolayer <= TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[i])
                    break;
                i++;
            }
            tconcreteclass = TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[i];
            float tfc,tfyv;
            // Classes up to 35 use 16.7 directly; higher classes take their value from GetFc.
            if (tconcreteclass <= 35)
                tfc = 16.7f;
            else
                tfc = GetFc(tconcreteclass);

            // coldensity below 5.5 acts as a band code mapped to a fixed strength; 5.5 or more is
            // used as the strength itself.
            if (TGsGlobal.WStates.GeneralInform.coldensity < 1.5f)		//HPB235
                tfyv = 270;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 2.5f)	//HPB335
                tfyv = 300;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 3.5f)	//HRB335
                tfyv = 360;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 4.5f)	//HRB400
                tfyv = 360;
            else if (TGsGlobal.WStates.GeneralInform.coldensity < 5.5f)
                tfyv = 435;
            else
                tfyv = TGsGlobal.WStates.GeneralInform.coldensity;
            // Example: eq 2, flag true, Apr 0.45, class 30 and coldensity 1 give tetUv 0.11, fc
            // 16.7 and fyv 270. The material term is 0.11·16.7/270·100 ≈ 0.680, which exceeds the
            // base 0.6 and is returned.
            if (theUv < tetUv * tfc / tfyv * 100)
                theUv = tetUv * tfc / tfyv * 100;
            return theUv;



        }

    }
}

/*
 * Helpers for a drawing-group class: a rectangle overlap test, lookups of continuous beams by beam
 * number, and conversion both ways between rebar descriptions such as "d8@200" and short display
 * codes. It also holds a collision test for multi-line concentrated annotations against the beam
 * list, an estimate of slab steel area per metre, deletion of graphs by layer name, and the
 * sequence that outputs column and wall drawings to Revit. The methods share the ContBeamHead,
 * ContSlabHead and GraphHead lists and the settings tables under TGsGlobal.WStates. LookSimpleShow
 * and LookStrFromSimpleShow read the same GeneralInform tables in opposite directions.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia;

public partial class TWGraphGroup: TWGraph
{
	//枢纽：判断两个矩形是否相交（相交或者在边上或者在其内部都返回真）
	public bool OverLap(float x,float y,float h,float l,float angle,sbyte flag,
						float xx, float yy,float hh,float ll,float cosangle,float sinangle)
	{
	//x,y为矩形a的定位点坐标，h为矩形a上边长度（小），l为矩形a左边长度（小），angle为矩形a逆时针旋转角度
	//flag=1:定位点在矩形上中 2:定位点在矩形中点 3:定位点在矩形下中 4:定位点在矩形左上角 5:定位点在矩形右上角 6:定位点在矩形左中 7:定位点在矩形左下角
	//xx,yy为矩形b的定位点坐标，hh为矩形b上边长度（小），ll为矩形b左边长度（小），cosangle为矩形b逆时针旋转角度cos值，用于点转换，sinangle为矩形b逆时针旋转角度sin值，用于点转换
		if(Math.Abs((float)hh) < 0.000001 || 
		   Math.Abs((float)ll) < 0.000001)  return false;
		// Either rectangle having a side shorter than 0.000001 makes the result false, so
		// degenerate boxes never count as overlapping.
		if(Math.Abs((float)h) < 0.000001 || 
		   Math.Abs((float)l) < 0.000001)  return false;
		// Coarse rejection: if the anchors are farther apart on either axis than the sum of all
		// four side lengths, no rotation can make the rectangles meet.
		if(Math.Abs((float)(x - xx)) > Math.Abs((float)(hh+ll+h+l)))
			return false;
		if(Math.Abs((float)(y - yy)) > Math.Abs((float)(hh+ll+h+l)))
			return false;

		// The method uses a separating-axis test: it builds a's four corners, checks them against
		// b's two edge directions, then checks b's corners against a's two edge directions. It
		// returns false as soon as one axis separates the rectangles.
		float a, b, c, d, e, f, g, i, j, k, dx = 0, dy = 0;

		float temp1 = 0.0f;
		float temp2 = 0.0f;
		float temp3, temp4, temp5, temp6, temp7, temp8;
		// Degrees are turned into radians, giving a=sin and b=cos. Corners are first built
		// relative to a corner at the origin: (e,f) lies l along the rotated direction, (j,k) lies
		// h across it, and (g,i) is the opposite corner.
		float temprad = (float)angle*3.1415925f/180.0f;
		a = (float)Math.Sin(temprad);
		b = (float)Math.Cos(temprad);
		c = 0.0f; d = 0.0f;
		e = l*b;     f = l*a;
		j = -h*a;    k = h*b;
		g = e + j;   i = f + k;
		float tempx = x;   float tempy = y;
		// flag chooses which point of rectangle a sits on (x,y), and (dx,dy) is that point's
		// offset from corner (c,d). Flag 5, or any value outside 1..7, leaves the offset at zero,
		// so (x,y) is then corner (c,d) itself.
		if 	     (flag == 1) { dx = j;  dy = k; }
		else if (flag == 2) { dx = (float)0.5*(j + g); dy = (float)0.5*(k + i); }
		else if (flag == 3) { dx = g;   dy = i; }
		else if (flag == 4) { dx = (float)0.5*(c + g); dy = (float)0.5*(d + i); }
		else if (flag == 5) { dx = 0.0f; dy =0.0f;    }
		else if (flag == 6) { dx = (float)0.5*(c + e); dy = (float)0.5*(d + f); }
		else if (flag == 7) { dx = e;   dy = f; }

		// The corner variables are overwritten with absolute coordinates, shifted so that the
		// chosen anchor point lands on (x,y).
		c = tempx - dx; d = tempy - dy; e = tempx + e - dx; f = tempy + f - dy;
		g = tempx + g - dx; i = tempy + i - dy; j = tempx + j - dx; k = tempy + k - dy;
		// Each corner of a is projected into b's frame: odd temps along (cosangle,sinangle), even
		// temps along (-sinangle,cosangle). In that frame b spans 0..ll along and -hh..0 across,
		// because its second edge runs toward (sinangle,-cosangle).
		temp1 =  (c-xx)*cosangle + (d-yy)*sinangle;
		temp2 = -(c-xx)*sinangle + (d-yy)*cosangle;
		temp3 =  (e-xx)*cosangle + (f-yy)*sinangle;
		temp4 = -(e-xx)*sinangle + (f-yy)*cosangle;
		temp5 =  (g-xx)*cosangle + (i-yy)*sinangle;
		temp6 = -(g-xx)*sinangle + (i-yy)*cosangle;
		temp7 =  (j-xx)*cosangle + (k-yy)*sinangle;
		temp8 = -(j-xx)*sinangle + (k-yy)*cosangle;
		// If all four corners lie on or beyond one edge line, that axis separates the rectangles.
		// Corners lying exactly on the line count as outside.
		if (temp1 >= ll && temp3 >= ll && temp5 >= ll && temp7 >= ll)      return false;
		if (temp1 <= 0  && temp3 <= 0  && temp5 <= 0  && temp7 <= 0)       return false;
		if (temp2 <= -hh && temp4 <= -hh && temp6 <= -hh && temp8 <= -hh)  return false;
		if (temp2 >= 0  && temp4 >= 0  && temp6 >= 0  && temp8 >= 0)       return false;

		// The reverse check projects b's corners into a's frame, taken relative to corner (c,d).
		// There a spans 0..l along its length and 0..h across it.
		temp1 = (xx - c)*b + (yy - d)*a;
		temp2 = -(xx - c)*a + (yy - d)*b;
		temp3 = (xx+ll*cosangle - c)*b + (yy+ll*sinangle - d)*a;
		temp4 = -(xx+ll*cosangle - c)*a + (yy+ll*sinangle - d)*b;
		temp5 = (xx+hh*sinangle - c)*b + (yy-hh*cosangle - d)*a;
		temp6 = -(xx+hh*sinangle - c)*a + (yy-hh*cosangle - d)*b;
		temp7 = (xx+ll*cosangle+hh*sinangle - c)*b + (yy+ll*sinangle-hh*cosangle - d)*a;
		temp8 = -(xx+ll*cosangle+hh*sinangle - c)*a + (yy+ll*sinangle-hh*cosangle - d)*b;
		if (temp1 >= l && temp3 >= l && temp5 >= l && temp7 >= l)          return false;
		if (temp1 <= 0  && temp3 <= 0  && temp5 <= 0  && temp7 <= 0 )      return false;
		if (temp2 >= h && temp4 >= h && temp6 >= h && temp8 >= h)          return false;
		if (temp2 <= 0  && temp4 <= 0  && temp6 <= 0  && temp8 <= 0)       return false;

		// Example: a with flag 5 at (0,0), h=1, l=2, angle 0 has corners (0,0),(2,0),(2,1),(0,1).
		// b at (1,0.5) with hh=ll=1 and cos=1 spans x 1..2 and y -0.5..0.5. The along-values of a
		// are -1,1,1,-1, so no axis separates them, and the method returns true.
		return true;
	}

    //***************************************************************************
	//得到梁体段
    public TContBeam GetContBeam(short num, ref TWBeam pBeam)
    {
        // pBeam is cleared first, so on a miss the caller gets null in both the return value and
        // pBeam.
        pBeam = null;
        if (ContBeamHead != null && ContBeamHead.First != null)
        {
            TLinkedListNode<TContBeam> pLNode = ContBeamHead.First;
            do
            {
                if (pLNode.Value.BeamHead != null && pLNode.Value.BeamHead.First != null)
                {
                    TLinkedListNode<TWBeam> pBNode = pLNode.Value.BeamHead.First;
                    do
                    {
                        // The search is linear over every beam of every continuous beam, and the
                        // first beam whose number matches wins.
                        if (pBNode.Value.number == num)
                        {
                            pBeam = pBNode.Value;
                            return pLNode.Value;
                        }
                        pBNode = pBNode.Next;
                    } while (pBNode != null);
                }
                pLNode = pLNode.Next;
            } while (pLNode != null);
        }
        return null;
    }

    //***************************************************************************
	//得到梁体段
    public TContBeam GetContBeam(short num)
    {
        // This overload does the same search without reporting the matching beam.
        if (ContBeamHead != null && ContBeamHead.First != null)
        {
            TLinkedListNode<TContBeam> pLNode = ContBeamHead.First;
            do
            {
                if (pLNode.Value.BeamHead != null && pLNode.Value.BeamHead.First != null)
                {
                    TLinkedListNode<TWBeam> pBNode = pLNode.Value.BeamHead.First;
                    do
                    {
                        if (pBNode.Value.number == num)
                        {
                            return pLNode.Value;
                        }
                        pBNode = pBNode.Next;
                    } while (pBNode != null);
                }
                pLNode = pLNode.Next;
            } while (pLNode != null);
        }
        return null;
    }

    //**************************************************************************
    //检查钢筋直径，间距是否是简单表示表达，如果是返回真，否则假
    public bool LookSimpleShowForKENTG(sbyte chDiam, short oInterval, ref string pSteel)
    {
        bool bExist = false;
        // With chKENTG set to 1, only the five fixed spacings map to a letter, followed by the
        // diameter. For example, spacing 150 with diameter 10 gives "N10".
        if (TGsGlobal.WStates.ShowParameter.chKENTG == 1)
        {
            if (oInterval == 200)
            {
                pSteel = "K";
                bExist = true;
            }
            else if (oInterval == 180)
            {
                pSteel = "E";
                bExist = true;
            }
            else if (oInterval == 150)
            {
                pSteel = "N";
                bExist = true;
            }
            else if (oInterval == 120)
            {
                pSteel = "T";
                bExist = true;
            }
            else if (oInterval == 100)
            {
                pSteel = "G";
                bExist = true;
            }
            // pSteel is written only when a spacing matched, so the caller's string is untouched
            // when the result is false.
            if (bExist) pSteel = pSteel + chDiam.ToString() ;
        }
        else
        {
            // Otherwise the configured spacing table is searched first, and the diameter table
            // only if no spacing matched. Entries with an empty display string are skipped. In
            // both tables the diameter is appended to the found string.
            for (short i = 0; i < TGsGlobal.WStates.ShowParameter.chSlabInterNum; i++)
            {
                if (oInterval == TGsGlobal.WStates.ShowParameter.oSlabInters[i] &&
                    TGsGlobal.WStates.ShowParameter.chSlabInterStrs[i].Length > 0)
                {
                    pSteel = TGsGlobal.WStates.ShowParameter.chSlabInterStrs[i];
                    bExist = true;
                    pSteel = pSteel + chDiam.ToString() ;
                    break;
                }
            }
            if (!bExist)
            {
                for (short i = 0; i < TGsGlobal.WStates.ShowParameter.chSlabDiamNum; i++)
                {
                    if (chDiam == TGsGlobal.WStates.ShowParameter.oSlabDiam[i] &&
                        TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[i].Length > 0)
                    {
                        pSteel = TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[i];
                        bExist = true;
                        pSteel = pSteel + chDiam.ToString()   ;
                        break;
                    }
                }
            }
        }
        return bExist;
    }

    //**************************************
    //显示时将钢筋转换成简单的表达
    public bool LookSimpleShow(ref string pSteel)
    {
        short no, chType, start_j;
        short chType2 = 1;
        // This finds which of the four steel symbols occurs in pSteel. chType2 becomes its index
        // plus 1 and stays 1 when none occurs. The index order follows the trailing comment.
        for (no = 0; no < 4; no++)
        {
            if (pSteel.Contains(TGsGlobal.WStates.ShowParameter.szSteelName[no]))
            {
                chType2 = (short)(no+1);   //1:d 2:D 3:F 4:f
                break;
            }
        }
        // Each standard description in chReinf begins with a grade letter, so every entry must be
        // non-empty. Letters d, D, F and f map to symbol indexes 0, 1, 2 and 3, and any other
        // letter maps to 0.
        for (no = 0; no < TGsGlobal.WStates.GeneralInform.oSlabReinfNum; no++)
        {
            string strTemp = TGsGlobal.WStates.GeneralInform.chReinf[no].Substring(0, 1);
            if (strTemp == "d")
            {
                chType = 0;
            }
            else if (strTemp == "D")
            {
                chType = 1;
            }
            else if (strTemp == "f")
            {
                chType = 3;
            }
            else if (strTemp == "F")
            {
                chType = 2;
            }
            else
            {
                chType = 0;
            }
            // The symbol of the standard entry's grade is assumed to lead pSteel. Its length is
            // cut off, and pSteel must be at least that long or Substring throws.
            start_j = (short)TGsGlobal.WStates.ShowParameter.szSteelName[chType].Length;
            string strTemp2 = TGsGlobal.WStates.GeneralInform.chReinf[no].Substring(1, TGsGlobal.WStates.GeneralInform.chReinf[no].Length - 1);
            // This is a substring test, not equality: the rest of pSteel only has to occur
            // somewhere in the standard entry's text after its grade letter.
            string strTemp1 = pSteel.Substring(start_j, pSteel.Length - start_j);
            if (strTemp2.Contains(strTemp1))
            {
                string strTemp3 = TGsGlobal.WStates.GeneralInform.chReinf[no].Substring(0, 1);
                // The grade letter must also agree with the symbol found in pSteel, using d=1,
                // D=2, F=3 and f=4. The matching short code from chReinfStr then replaces pSteel.
                if ((strTemp3 == "d" && chType2 == 1) ||
                    (strTemp3 == "D" && chType2 == 2) ||
                    (strTemp3 == "f" && chType2 == 4) ||
                    (strTemp3 == "F" && chType2 == 3))   //no是标准描述对应的纯数字表达的序号，但未区分钢筋等级
                {//标准化钢筋纯数字序列中存在相应的钢筋
                    pSteel = TGsGlobal.WStates.GeneralInform.chReinfStr[no];
                    return true;
                }
            }
        }
        return false;
    }

    //**************************************
    //将简单的表达转换成钢筋描述
    public bool LookStrFromSimpleShow(ref string pSteel)
    {
        short no;
        // An exact match against the standard short codes is tried first and returns the full
        // description directly.
        for (no = 0; no < TGsGlobal.WStates.GeneralInform.oSlabReinfNum; no++)
        {
            if (TGsGlobal.WStates.GeneralInform.chReinfStr[no] == pSteel)
            {
                pSteel = TGsGlobal.WStates.GeneralInform.chReinf[no];
                return true;
            }
        }
        bool bExist = false;
        short oInters = 200;
        // Substring(0,1) needs pSteel to be non-empty. The spacing stays 200 unless a letter
        // matches.
        if (TGsGlobal.WStates.ShowParameter.chKENTG == 1)
        {
            var temp = pSteel.Substring(0, 1);
            if (temp == "K")
            {
                oInters = 200;
                bExist = true;
            }
            else if (temp == "E")
            {
                oInters = 180;
                bExist = true;
            }
            else if (temp == "N")
            {
                oInters = 150;
                bExist = true;
            }
            else if (temp == "T")
            {
                oInters = 120;
                bExist = true;
            }
            else if (temp == "G")
            {
                oInters = 100;
                bExist = true;
            }
            if (bExist && pSteel.Length > 1)
            {
                temp = pSteel.Substring(1);
                // The text after the letter is the diameter. If it doesn't parse as sbyte, 8 is
                // used. Diameters of 28 or more make the result false.
                if (!sbyte.TryParse(temp, out var tempChar)) tempChar = 8;
                if (tempChar < 28)
                {
                    // The grade comes from the slab steel class. A diameter at or above
                    // coltwoclasshoop switches it to the beam main steel class. Example: "N10"
                    // with level 2 becomes "D10@150".
                    sbyte realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.slabsteelclass);
                    if (tempChar >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
                    {
                        realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.beammainsteel);
                    }
                    // The level-to-letter mapping matches GetSteelDdFf: 1→d, 2→D, 3→F, anything
                    // else→f.
                    if (realType == 1)
                        pSteel = $"d{tempChar}@{oInters}";
                    else if (realType == 2)
                        pSteel = $"D{tempChar}@{oInters}";
                    else if (realType == 3)
                        pSteel = $"F{tempChar}@{oInters}";
                    else
                        pSteel = $"f{tempChar}@{oInters}";
                }
                else
                {
                    bExist = false;
                }
            }
            else
                bExist = false; 
        }
        else
        {
            // Display strings are compared as ordinal prefixes, and the first non-empty one that
            // pSteel starts with sets the spacing.
            for (no = 0; no < TGsGlobal.WStates.ShowParameter.chSlabInterNum; no++)
            {
                if (TGsGlobal.WStates.ShowParameter.chSlabInterStrs[no].Length > 0 && 
                    pSteel.StartsWith(TGsGlobal.WStates.ShowParameter.chSlabInterStrs[no], StringComparison.Ordinal))
                {
                    oInters = (short)(TGsGlobal.WStates.ShowParameter.oSlabInters[no]);
                    bExist = true;
                    break;
                }
            }
            if (bExist && pSteel.Length > 1)
            {
                // Everything after the first character is parsed as the diameter, whatever the
                // length of the matched prefix.
                if (!sbyte.TryParse(pSteel.Substring(1), out var tempChar)) tempChar = 8;
                if (tempChar < 28)
                {
                    sbyte realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.slabsteelclass);
                    if (tempChar >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
                    {
                        realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.beammainsteel);
                    }
                    if (realType == 1)
                        pSteel = $"d{tempChar}@{oInters}";
                    else if (realType == 2)
                        pSteel = $"D{tempChar}@{oInters}";
                    else if (realType == 3)
                        pSteel = $"F{tempChar}@{oInters}";
                    else
                        pSteel = $"f{tempChar}@{oInters}";
               }
                else
                {
                    bExist = false;
                }
            }
            else
            {
                // This branch is also reached when a spacing prefix matched but pSteel has one
                // character. Then bExist stays true from that match but fails the length test, so
                // the result is false.
                sbyte chDiam = 8;
                for (no = 0; no < TGsGlobal.WStates.ShowParameter.chSlabDiamNum; no++)
                {
                    if (TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[no].Length > 0 && 
                        pSteel.StartsWith(TGsGlobal.WStates.ShowParameter.chSlabDiamStrs[no], StringComparison.Ordinal))
                    {
                        chDiam = TGsGlobal.WStates.ShowParameter.oSlabDiam[no];
                        bExist = true;
                        break;
                    }
                }
                if (bExist && pSteel.Length > 1)
                {
                    // Here the tail is a spacing in tens: "15" becomes 150, and a failed parse
                    // gives 20, then 200. The diameter comes from the matched table entry.
                    if (!short.TryParse(pSteel.Substring(1), out oInters)) oInters = 20;
                    oInters *= 10;
                    if (chDiam < 28)
                    {
                        sbyte realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.slabsteelclass);
                        if (chDiam >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
                        {
                            realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.beammainsteel);
                        }
                        if (realType == 1)
                            pSteel = $"d{chDiam}@{oInters}";
                        else if (realType == 2)
                            pSteel = $"D{chDiam}@{oInters}";
                        else if (realType == 3)
                            pSteel = $"F{chDiam}@{oInters}";
                        else
                            pSteel = $"f{chDiam}@{oInters}";
                    }
                    else
                    {
                        bExist = false;
                    }
                }
                else
                {
                    bExist = false;
                }
            }
        }
        return bExist;
    }

    //得到标准钢筋图库的 钢筋的级别D、d、F、f
    public string GetSteelDdFf(sbyte chType)
    {
        // Values outside 1..3, including 0 and negatives, all give "f".
        if (chType == 1)
            return "d";
        else if (chType == 2)
            return "D";
        else if (chType == 3)
            return "F";
        else
            return "f";
    }

    //**************************************************************************
	//得到钢筋符号钢筋标记
    public string GetSteelNo(sbyte chType)
    {
        short no;
        // The same 1..3-or-other mapping picks an index into szSteelName, in the d, D, F, f order
        // that LookSimpleShow uses.
        if (chType == 1)
            no = 0;
        else if (chType == 2)
            no = 1;
        else if (chType == 3)
            no = 2;
        else
            no = 3;
        return TGsGlobal.WStates.ShowParameter.szSteelName[no];
    }

	//枢纽：判断与集中标注是否碰撞（碰撞返回真，否则假）
	public bool ConcentrateOverLap(TContBeam pContBeam, TStrPos tempp,float x1,float y1,float h,float l,float cosangle,float sinangle, sbyte flag,sbyte chType)
	{
	//下面在集中标注左上角不好确定的情况下，试图取出左上角深入计算，没有取得很好效果
		if(tempp.m_chLineNum > 1)
		{
			// For multi-line text, the anchor is moved across the text by the whole height h and
			// back by the first line's height. Flag 4 moves half of each. This makes the per-line
			// loop start from the first line.
			if(flag == 4) //x1,y1相当左上角
			{
				x1 -= (float)0.5*h*sinangle;
				y1 += (float)0.5*h*cosangle;
				x1 += (float)0.5*tempp.m_pfHs[0]*sinangle;
				y1 -= (float)0.5*tempp.m_pfHs[0]*cosangle;
			}
			else if(flag == 5 || flag == 6 || flag == 7) //x1,y1相当左下角
			{
				// Flags 5–7 anchor the full height away, so the full h and the first line height
				// are used.
				x1 -= h*sinangle;
				y1 += h*cosangle;
				x1 += tempp.m_pfHs[0]*sinangle;
				y1 -= tempp.m_pfHs[0]*cosangle;
			}
		}

		// Each line of the annotation is tested as its own rectangle. One-line text keeps the h
		// and l passed in.
		for(sbyte i = 0; i < tempp.m_chLineNum; i++)
		{
			if(tempp.m_chLineNum != 1)
			{
				h = tempp.m_pfHs[i];
				l = tempp.m_pfLs[i];
			}
			// Lines of zero size are skipped with continue. That also skips the anchor advance at
			// the loop's end, so the next line is measured from the same place.
			if(Math.Abs((float)h) < 0.000001 || 
			   Math.Abs((float)l) < 0.000001)  
            {
                continue;
            }
			float x2 = x1, y2 = y1;
			// Each flag converts the anchor into the same reference corner: the start of the line,
			// offset by h toward (-sinangle,cosangle). Flag 1 already is that corner, and flag 7
			// moves back a full l and across a full h.
			if (flag == 1)
			{
				x2 = x1;       y2 = y1;
			}
			else if (flag == 2)
			{
				x2 = x1 - ((float)0.5*l*cosangle);    y2 = y1 - ((float)0.5*l*sinangle);
			}
			else if (flag == 3)
			{
				x2 = x1 - (l*cosangle); y2 = y1 - (l*sinangle);
			}
			else if (flag == 4)
			{
				x2 = x1 - (float)0.5*l*cosangle - (float)0.5*h*sinangle;
				y2 = y1 - (float)0.5*l*sinangle + (float)0.5*h*cosangle;
			}
			else if (flag == 5)
			{
				x2 = x1 - (h*sinangle);  y2 = y1 + (h*cosangle);
			}
			else if (flag == 6)
			{
				x2 = x1 - 0.5f*l*cosangle - h*sinangle;
				y2 = y1 - 0.5f*l*sinangle + h*cosangle;
			}
			else if (flag == 7)
			{
				x2 = x1 - l*cosangle - h*sinangle;
                y2 = y1 - l*sinangle + h*cosangle;
			}
			if (ContBeamHead != null && ContBeamHead.First != null)
			{
				// dd turns true when the walk reaches pContBeam and stays true afterwards.
				// Conditions with !dd therefore apply only to continuous beams listed before
				// pContBeam.
				bool dd = false;
				TLinkedListNode<TContBeam> pLNode = ContBeamHead.First;
				do
				{
					if (pLNode.Value == pContBeam) dd = true;
					if (chType == 1)
					{
						// For chType 1, graph type 4 beams listed earlier are tested with OverLap.
						// Every other beam, including pContBeam and those after it, uses
						// OverLapNoBeamNo. Every continuous beam needs a non-empty BeamHead here,
						// because its first beam is read without a check.
						if (pLNode.Value.BeamHead.First.Value.GetGraphType() == 4 && (!dd)) //普通梁
						{
							if (pLNode.Value.OverLap(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
						else
						{
							if (pLNode.Value.OverLapNoBeamNo(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
					}
					else if (chType == 2)
					{
						// The !dd term binds only to the beam-type-1 clause. Graph type 4 beams
						// are tested with OverLap at any position in the list.
						if (pLNode.Value.BeamHead.First.Value.GetGraphType() == 4
							|| (pLNode.Value.BeamHead.First.Value.GBBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1 && (!dd)) ) //普通梁
						{
							if (pLNode.Value.OverLap(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
						else
						{
							if (pLNode.Value.OverLapNoBeamNo(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
					}
					else if (chType == 3)
					{
						// For chType 3, graph type 4 and beam type 2 qualify anywhere in the list,
						// but beam type 0 qualifies only before pContBeam.
						if (pLNode.Value.BeamHead.First.Value.GetGraphType() == 4
							|| (pLNode.Value.BeamHead.First.Value.GBBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 2)
							|| (pLNode.Value.BeamHead.First.Value.GBBeam != null
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam != null
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 0 && (!dd))) //暗梁或剪力墙梁
						{
							if (pLNode.Value.OverLap(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
						else
						{
							if (pLNode.Value.OverLapNoBeamNo(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
					}
					else if (chType == 4) //TK探矩形碰撞用的
					{
						// chType 4 tests every continuous beam with OverLap and ignores the dd
						// position.
						if (pLNode.Value.OverLap(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
					}
					else if (chType == 10)
					{
						// chType 10 tests only beam-type-1 beams before pContBeam, and other beams
						// are not checked. Any chType not handled here finds no collision.
						if (pLNode.Value.BeamHead.First.Value.GBBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam != null 
							&& pLNode.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1 && (!dd))
						{
							if (pLNode.Value.OverLap(tempp, x2, y2, h, l, cosangle, sinangle)) return true;   //重合碰撞
						}
					}
					pLNode = pLNode.Next;
				} while (pLNode != null);
			}
			// The anchor steps one line height along (sinangle,-cosangle), which places the next
			// line just past the current one.
			x1 += h * sinangle;
			y1 -= h * cosangle;
		}
		return false;
	}

	//得到钢筋具有的大概的面积，返回单位mm2/m
    public short GetSlabSteelAsPerMeter(sbyte type, sbyte diameter, short interval)
    {
        // Spacings of 10 or less give 0.
        if (interval > 10)
        {
            // Example: diameter 10 at spacing 200 gives 785.39813*100/200 = 392.7, which is
            // truncated to 392.
            short result = (short)(785.39813f * diameter * diameter / interval); //单位mm2/m
            sbyte realType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.slabsteelclass);
            // With the switch set, diameter 6 is scaled by 42.25/36. For example, 6@200 gives 141
            // and then 165.
            if (diameter == 6 && TGsGlobal.WStates.WorkDrawCtrl.chSlabI6As65 == 1)
            {
                result = (short)(result * 42.25f / 36f);
            }
            // The ratio scaling applies only when the slab steel class resolves to level 1. Types
            // 2–5 are then multiplied by the stated ratios, and other types stay unchanged.
            if (realType == 1) //1-300N/MM2（R235）2-360N/MM2（HRB335）3-360N/MM2（HRBF335)4-435N/MM2（HRB400或HRBF400）5-335N/MM2（HRB335E）6-435N/MM2（HRB400E或HRB400HE)7-540N/MM2（HRB500E）8-540N/MM2（HRB500HE)
            {
                if (type == 2)
                {
                    result = (short)(result * 300f / 270f);
                }
                else if (type == 3)
                {
                    result = (short)(result * 360f / 270f); //HRBF335是HRB300的360/270倍
                }
                else if (type == 4)
                {
                    result = (short)(result * 360f / 270f);//HRB400是HRB300的360/270倍
                }
                else if (type == 5)
                {
                    result = (short)(result * 435f / 270f);//HRBF400是HRB300的435/270倍;
                }
            }
            return result;
        }
        else
            return 0;
    }

    //**********************************************************************
    //将引出标注字符大小恢复到插入字符大小
    public void FormSlabCharSize()
    {
        // Each slab in every continuous slab redraws its two number labels.
        if (ContSlabHead != null && ContSlabHead.First != null)
        {
            foreach (var cContSlab in ContSlabHead)
            {
                if (cContSlab.SlabHead != null && cContSlab.SlabHead.First != null)
                {
                    foreach (var cwSlab in cContSlab.SlabHead)
                    {
                        cwSlab.ShowNumber();
                        cwSlab.ShowDBNumber();
                    }
                }
            }
        }
        if (GraphHead != null && GraphHead.First != null)
        {
            foreach (var pwg in GraphHead)
            {
                var type = pwg.GetGraphType();
                // Only graphs of types 6, 7, 18 and 19 are redrawn, passing a null first argument
                // and 0.
                if (type == 6 || type == 7 || type == 18 || type == 19)
                {
                    pwg.Show(null, 0d);  //不会闪
                }
            }
        }
    }

    //**********************************************************************
    public void AssignDwgGraphLayer(string szGraphLayerName)
    {
    }

    //**********************************************************************
    //删除当前绘图板中的指定层名称的图元
    public void DelAllGraphFormName(string szGraphLayerName)
    {
        if (GraphHead != null && GraphHead.First != null)
        {
            TLinkedListNode<TWGraph> pTNode2 = GraphHead.First;
            do
            {
                // Layer names are compared with string ==, so the match is exact and
                // case-sensitive.
                if (pTNode2.Value.m_szGraphLayerName == szGraphLayerName)
                {
                    sbyte id = pTNode2.Value.GetGraphType();
                    // Graphs of types 6 and 7 are first released from the continuous slabs'
                    // references through NullSlabReinforce, before removal.
                    if (id == 6 || id == 7)
                    {
                        TGsGlobal.WStates.GraphGroup.NullSlabReinforce(pTNode2.Value);

                    }
                    TGsGlobal.WStates.Prj.ModWD = true;
                    // The next node is saved before Remove, so the walk continues from the node
                    // that followed the deleted one. ModWD is set only when something is removed.
                    TLinkedListNode<TWGraph> pTNodesave = pTNode2.Next;
                    GraphHead.Remove(pTNode2);
                    pTNode2 = pTNodesave;
                }
                else
                    pTNode2 = pTNode2.Next;
            } while (pTNode2 != null);
        }
    }

    //**********************************************************************
    //删除引出标注中的板钢筋图
    public void NullSlabReinforce(TWGraph gn)
    {
        if (ContSlabHead != null && ContSlabHead.First != null)
        {
            foreach (var cContSlab in ContSlabHead)
            {
                // Each continuous slab does its own clearing of references to gn.
                cContSlab.NullSlabReinforce(gn);
            }
        }
    }

	//*******************************************************************
	//柱墙处理成Revit大样整体输出
    public void AllColWallRevitOut(bool bGraphTemplate, bool bGraphSteelWorkingDrawing, short oSaveGeoLayerNo)
    {
        // Automatic marking first deletes the two mark layers by name, then runs
        // FormAllColWallMark twice: with m_chFormWallSteelSize 1, then 2. The flag is reset to 1
        // afterwards, so later callers see the default.
        if (TGsGlobal.WStates.ShowParameter.bAutoMarkColWall)
        {
            TGsGlobal.WStates.GraphGroup.DelAllGraphFormName("剪力墙柱尺寸");
            TGsGlobal.WStates.GraphGroup.DelAllGraphFormName("剪力墙柱钢筋尺寸");
            TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize = 1;
            TGsGlobal.WStates.GraphGroup.FormAllColWallMark();
            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1) //画墙柱上的连梁标注集中标注位置
                TGsGlobal.WStates.GraphGroup.MarkLLBeam();
            TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize = 2;
            TGsGlobal.WStates.GraphGroup.FormAllColWallMark();
            TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize = 1;
        }
        // Character sizes are restored before the optional position shortening and ordering steps
        // below, which then work with the restored sizes.
        FormColWallCharSize();
        if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 0 && TGsGlobal.WStates.ShowParameter.chAColNoNoLine == 1)
            TGsGlobal.WStates.GraphGroup.ShortAColNoPos();

        if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 0 && TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 1)
            TGsGlobal.WStates.GraphGroup.ShortBranchNoPos();                          //编号偏移插入定位法则

        // The ordering calls run in sequence: spacing first, then linked-beam annotations if
        // enabled, then the column/wall order, then OrderWallCJ with 2.
        if (TGsGlobal.WStates.ShowParameter.bAutoMoveColWallStr)
        {
            TGsGlobal.WStates.GraphGroup.OrderColWallInterval();
            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1) //将暗连梁上的集中标注和原位标注集中合理（整理）
                TGsGlobal.WStates.GraphGroup.OrderLLBeamConcentratePos();
            TGsGlobal.WStates.GraphGroup.OrderColWall();
            TGsGlobal.WStates.GraphGroup.OrderWallCJ(2);
        }
        // The layer name is the current standard layer's name followed by the drawing suffix. A
        // steel view is created only when bGraphSteelWorkingDrawing is set.
        if (bGraphSteelWorkingDrawing || bGraphTemplate)
        {
            string szLayerName = "";
            TGsGlobal.WStates.GraphGroup.GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref szLayerName, true);
            szLayerName = szLayerName + "墙柱钢筋图";
            Autodesk.Revit.DB.View pView1 = null; short pView2 = 0;
            if (bGraphSteelWorkingDrawing)
            {
                pView1 = TGsGlobal.States.GraphGroup.FormASteelView("墙柱钢筋图", szLayerName, oSaveGeoLayerNo);
            }
            // Wall forming and merging run when the steel view was created or only the template is
            // requested. If view creation failed while a steel drawing was requested, they are
            // skipped.
            if (pView1 != null || !bGraphSteelWorkingDrawing)
            {
                if (TGsGlobal.WStates.DrawWindow.stdlayer != 1)
                    pView2 = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[TGsGlobal.WStates.DrawWindow.stdlayer - 2];
                // stdlayer is used as a 1-based index here, and the previous floor is read only
                // when stdlayer is not 1.
                var thisFloor = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[TGsGlobal.WStates.DrawWindow.stdlayer - 1];
                var chType = oSaveGeoLayerNo; //用于GetAllColWallMark调用时查询
                bool bModify = false;
                TGsGlobal.States.GraphGroup.FormOnWall(chType);
                // The oSaveGeoLayerNo value is passed as the type that GetAllColWallMark queries
                // later.
                if (TGsGlobal.States.GraphGroup.MergeAllWall(chType))  //形成大墙体并合并墙
                {
                    bModify = true;
                }

                // Document.Regenerate runs only when MergeAllWall reports a change, so the Revit
                // model is updated before steel forming reads it.
                if (bModify) TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Regenerate();
                // Setting CanvasWin.m_pView routes the drawing that follows to pView1. It is reset
                // to null after FormColWallSteel.
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView1;
                if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 0)
                    TGsGlobal.WStates.GraphGroup.GetGBAColPos();
            }
            // FormColWallSteel runs whenever either output flag is set. pView1 is null when only
            // the template is wanted or the steel view could not be formed.
            TGsGlobal.States.GraphGroup.FormColWallSteel(pView1, oSaveGeoLayerNo);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        if (bGraphTemplate)
        {
            // The template pass needs both a template view and a Revit Level for the layer number.
            // It draws at that level's elevation with the canvas temporarily pointed at the
            // template view.
            if (TGsGlobal.States.GraphGroup.m_pTemplateView != null)
            {
                Level pLevel = TGsGlobal.States.GetLevelForLayerNo(oSaveGeoLayerNo);
                if (pLevel != null)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = TGsGlobal.States.GraphGroup.m_pTemplateView;
                    TGsGlobal.WStates.GraphGroup.ShowLineIntervalOnColWallTemplate(TGsGlobal.States.GraphGroup.m_pTemplateView, pLevel, pLevel.Elevation);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
                }
            }

        }
    }
}

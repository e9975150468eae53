/*
 * Moves structural data between the Revit model and an external model reached through
 * CssCadInterface, in both directions: wall holes become openings and back, and external loads
 * become shared parameters. It also splits a member's load list into two member lists at a given
 * length, adds property and load tags, and changes or deletes columns and walls by level. Loads
 * are built from numeric type codes by FormALoad, which serves both the import path and the
 * splitting path. Hole exchange wraps a wall in a temporary TLineWall or TArcWall to convert
 * coordinates. Methods that change the document need an open Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetObjects;
using GsNetTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 用编辑器添加的代码

/// <summary>
//主动添加标注
/// <summary>
public bool AddWallPropertyTag(Level uplevel, FamilySymbol TagfamilySymbol)
{
    // Walks the wall graphs from m_pWallHead and tags each one that is on uplevel, has properties
    // set and has no existing tag. Returns true once any node reaches the tag call, even if that
    // call returns null.
    bool bRes = false;

    if (m_pWallHead == null || m_pWallHead.First == null)
    {
        return bRes;
    }

    // Existing wall tags are fetched once. Each new tag is appended here so that a later node
    // holding the same element finds it and is skipped rather than tagged twice.
    TLinkedList<Autodesk.Revit.DB.IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 22);
    
    // The do-while relies on First being non-null, which the early return guarantees. Every skip
    // path must advance pNode before continue, or the loop would test the same node again forever.
    TLinkedListNode<TGraph>  pNode = m_pWallHead.First;
    //添加标注
    do
    {
        if (!pNode.Value.IsLayerGraph(uplevel))
        {
            pNode = pNode.Next;
            continue;
        }

        if (TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, pNode.Value.m_ele) != null)
        {
            pNode = pNode.Next;
            continue;
        }

        if (!pNode.Value.IsPropertySet(pNode.Value.m_ele))
        {
            pNode = pNode.Next;
            continue;
        }
           
        Autodesk.Revit.DB.IndependentTag pTag = pNode.Value.AddPropertyTag(TagfamilySymbol, 22);
        if (pTag != null)
            pTagHead.AddLast(pTag);

        bRes = true;
        pNode = pNode.Next;
    } while (pNode != null);

    if (pTagHead != null)
    {
        //清空
        pTagHead.Clear();
        pTagHead = null;
    }
    return bRes;
}

public bool AddSlabPropertyTag(Level uplevel, FamilySymbol TagfamilySymbol)
{
    // Same flow as AddWallPropertyTag, run over m_pSlabHead with floor tags and the argument 24 in
    // place of 22 for both the lookup and the new tag.
    bool bRes = false;

    if (m_pSlabHead == null || m_pSlabHead.First == null)
    {
        return bRes;
    }

    TLinkedList<Autodesk.Revit.DB.IndependentTag> pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 24);

    TLinkedListNode<TGraph>  pNode = m_pSlabHead.First;
    //添加标注
    do
    {
        if (!pNode.Value.IsLayerGraph(uplevel))
        {
            pNode = pNode.Next;
            continue;
        }

        if (TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, pNode.Value.m_ele) != null)
        {
            pNode = pNode.Next;
            continue;
        }

        if (!pNode.Value.IsPropertySet(pNode.Value.m_ele))
        {
            pNode = pNode.Next;
            continue;
        }
           
        Autodesk.Revit.DB.IndependentTag pTag = pNode.Value.AddPropertyTag(TagfamilySymbol, 24);
        if (pTag != null)
            pTagHead.AddLast(pTag);

        bRes = true;
        pNode = pNode.Next;
    } while (pNode != null);

    if (pTagHead != null)
    {
        //清空
        pTagHead.Clear();
        pTagHead = null;
    }
    return bRes;
}

//判断共享参数是否设置
public bool IsParamSet(Element pEle, string[] SharedParamsNames)
{
    // Returns true as soon as any name has a non-empty string value on pEle. An empty array gives
    // false, and a null array throws on Count().
    string SharedParamsName;
    int iCount = SharedParamsNames.Count();
    for(int i = 0 ; i < iCount ; i++)
    {
        SharedParamsName = SharedParamsNames[i];
        if (IsParamSet(pEle, SharedParamsName) == true)
            return true;
    }

    return false;
}

/// <summary>
/// Reads only the first parameter returned for the name. A missing parameter, a null AsString (as
/// for non-text parameters) or an empty string all count as not set.
/// </summary>
public bool IsParamSet(Element pEle, string kSharedParamsName)
{
    //构件属性
	IList<Parameter>
	        targetParams = pEle.GetParameters(kSharedParamsName);

    if (targetParams.Count > 0)
    {
        Parameter param = targetParams[0];
        if (param != null)
        {
            string str = param.AsString();
            if (str != null && str.Length > 0)
            {
                return true;
            }
        }
    }

    return false;
}

    /// <summary>
    /// Imports the holes of external member iGJNo as openings in pWall and returns the hole count.
    /// A count of zero or less is returned unchanged and nothing is created.
    /// </summary>
    public int HoleRENVEVELToRevit(int iGJNo, Wall pWall)
{
    int node_count = CssCadInterface.GetGJHoleNum (ref iGJNo);
    if (node_count <= 0)
    {
        return node_count;
    }
    
    TWall pGsWall;
    // A wall whose location curve is a Line gets a TLineWall wrapper, and any other curve gets a
    // TArcWall. The wrapper reads the wall's parameters so that GetHoleXY can turn in-wall hole
    // values into model points.
    if(((((LocationCurve)((Element)pWall).Location).Curve) as Line ) != null)
        pGsWall = new TLineWall();
    else
        pGsWall = new TArcWall();
            
    pGsWall.m_ele = pWall;
    pGsWall.GetParamFromElement(null);
            
    float dX=0,dY=0,dB=0,dH=0;
    XYZ pt1 = null;
    XYZ pt2 = null;
    double fx1 = .0;
    double fy1 = .0;
    double fz1 = .0;
    double fx2 = .0;
    double fy2 = .0;
    double fz2 = .0;

    for (int i = 0 ; i < node_count ; i++)
    {
        // Each hole is read by index into dX, dY, dB, dH, converted to two corner points and
        // created with NewOpening. Nothing here checks for openings already on the wall, so a
        // repeated run adds another set.
        CssCadInterface.GetGJHoleParam (ref i, ref iGJNo, ref dX, ref dY, ref dB, ref dH);
        
        pGsWall.GetHoleXY(dX,dY, dB, dH, ref fx1, ref fy1, ref fz1, ref fx2, ref fy2, ref fz2);

        pt1 = new XYZ(fx1, fy1, fz1);
        pt2 = new XYZ(fx2, fy2, fz2);
        m_activeUIDocument.Document.Create.NewOpening(pWall , pt1, pt2);
    }

    return node_count;
}

/// <summary>
/// Reverse of HoleRENVEVELToRevit: each rectangular opening hosted by pWall is turned back into dX,
/// dY, dB, dH and sent through SetGJHoleParam. A null collector does nothing.
/// </summary>
public void HoleRevitToRENVEVEL(FilteredElementCollector collectorHole, Wall pWall)
{
    if (collectorHole == null)
        return;

    float dX=0,dY=0,dB=0,dH=0;
    XYZ pt1 = null;
    XYZ pt2 = null;

    // The foreach casts every collected element to Opening, so the collector must hold only
    // openings or the cast throws. Openings on other hosts or with non-rectangular boundaries are
    // skipped.
    foreach (Autodesk.Revit.DB.Opening pOpening in collectorHole)
    {
        if (pOpening.Host.Id == pWall.Id && pOpening.IsRectBoundary== true)
        {
            // A new wall wrapper is built for each matching opening, chosen by the same
            // Line-or-arc test as on import.
            TWall pGsWall;
            if(((((LocationCurve)((Element)pWall).Location).Curve) as Line ) != null)
                pGsWall = new TLineWall();
            else
                pGsWall = new TArcWall();

            pGsWall.m_ele = pWall;
            pGsWall.GetParamFromElement(null);

            // BoundaryRect gives the two opposite corners of a rectangular opening, which
            // GetHoleXYBH turns back into in-wall position and size.
            pt1 = pOpening.BoundaryRect[0];
            pt2 = pOpening.BoundaryRect[1];
            pGsWall.GetHoleXYBH(ref dX,ref dY,ref dB,ref dH, pt1, pt2);
            
            CssCadInterface.SetGJHoleParam (ref dX, ref dY, ref dB, ref dH);
        }
    }
}

    /// <summary>
    /// Reads every load of external member iGJNo and turns each entry with a non-zero chCoord into
    /// a CFemLoad. The collected list is written onto pEle's shared parameters through
    /// FormFemLoadToShareParam. Returns the raw count; a count of zero or less returns before
    /// anything is written.
    /// </summary>
    public int LoadRENVEVELToRevit(int iGJNo, Element pEle)
    {
        int node_count = CssCadInterface.GetGJLoadNum(ref iGJNo);
        if (node_count <= 0)
        {
            return node_count;
        }

        // One parameter block and two 30-float buffers serve every pass, and GetGJLoadParam
        // refills them by reference each time.
        CssCadInterface.CGSLoadIOParams[] pGSLoadParams = new CssCadInterface.CGSLoadIOParams[1];

        TLinkedList<CFemLoad> pLoadHead = new TLinkedList<CFemLoad>();

        sbyte chLoadType = 6;
        short oCaseNo = 1;
        sbyte chCoord = 0;

        pGSLoadParams[0] = new CssCadInterface.CGSLoadIOParams();

        float[] pValues1 = new float[30];
        float[] pValues2 = new float[30];

        for (int i = 0; i < node_count; i++)
        {
            CssCadInterface.GetGJLoadParam(ref i, ref iGJNo, ref chCoord, ref oCaseNo, ref chLoadType, ref pValues1[0], ref pValues2[0], ref pGSLoadParams[0]);
            // Entries whose chCoord comes back as zero produce no load but still count in the
            // returned number.
            if (chCoord != 0)
            {
                AddFemLoad(pLoadHead, pEle, chCoord, oCaseNo, chLoadType, pGSLoadParams[0], pValues1, pValues2);
            }
        }

        TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pLoadHead, pEle, false);

        pLoadHead.Clear();

        return node_count;
}

/// <summary>
/// Builds one load through FormALoad from the given codes and the block's cGSLoadIOParam and
/// appends it to pLoadHead. An unknown type code yields null, and nothing is appended.
/// </summary>
public void AddFemLoad(TLinkedList<CFemLoad> pLoadHead, Element pEle, sbyte chLoadType, short oCaseNo, sbyte chCoord, CssCadInterface.CGSLoadIOParams pGSLoadParams, float[] pValues1, float[] pValues2)
{
    CFemLoad pFemLoad = null;

    pFemLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, pGSLoadParams.cGSLoadIOParam);
    if(pFemLoad != null)
    {
        pLoadHead.AddLast(pFemLoad);
    }
}

/// <summary>
/// Maps a numeric type code to a CFemLoad subclass: 41 CFemUniForce, 42 CFemConForce, 44
/// CFemLocTrapeForce, 46 CFemUniMoment, 47 CFemConMoment, 48 CFemLineWindUni, 51 CFemPlainUniForce,
/// 52 CFemPlainDisForce, 53 CFemPlainWindUni, 10 CFemDeltT, 81 CFemGradT, 24 CFemBroken, 25
/// CFemParabola. SplitFemLoadListToTwo picks codes from this same table.
/// </summary>
private CFemLoad FormALoad(sbyte chLoadType, sbyte chCoord, short oCaseNo ,float[] pValues1, float[] pValues2, CssCadInterface.CGSLoadParam cLoadParam)
{
    CFemLoad pFemLoad = null;

    switch(chLoadType)
    {
        case 41: 
        {
            pFemLoad = new CFemUniForce(cLoadParam);
        }break;
        case 42: 
        {
            CFemConForce tmpLoad = new CFemConForce(cLoadParam); 
            pFemLoad = tmpLoad;
        }break;
        case 44: 
        {
            pFemLoad = new CFemLocTrapeForce(cLoadParam); 
        }break;
        case 46: 
        {
            pFemLoad = new CFemUniMoment(cLoadParam); 
        }break;
        case 47: 
        {
            pFemLoad = new CFemConMoment(cLoadParam); 
        }break;
        case 48: 
        {
            pFemLoad = new CFemLineWindUni(cLoadParam); 
        }break;
        case 51: 
        {
            pFemLoad = new CFemPlainUniForce(cLoadParam); 
        }break;
        case 52: 
        {
            // Only codes 52, 24 and 25 hand the value buffers to their constructors. All other
            // types are built from cLoadParam alone.
            pFemLoad = new CFemPlainDisForce(cLoadParam, pValues1); 
        }break;
        case 53: 
        {
            pFemLoad = new CFemPlainWindUni(cLoadParam); 
        }break;
        case 10: 
        {
            pFemLoad = new CFemDeltT(cLoadParam); 
        }break;
		case 81:
		{
			pFemLoad = new CFemGradT(cLoadParam);
		}
		break;
        case 24: 
        {
            pFemLoad = new CFemBroken(cLoadParam, pValues1, pValues2); 
        }break; 
        case 25: 
        {
            pFemLoad = new CFemParabola(cLoadParam, pValues1,pValues2); 
        }break; 
        // An unknown code shows a message box and returns null, so callers must check for null. In
        // a batch, each bad load shows its own box.
        default:
		MessageBox.Show("无此类型荷载!");
		return null;
    }
    // The case number and coordinate code are set from the arguments after construction.
    if(pFemLoad != null)
    {
        pFemLoad.m_oCaseNo = oCaseNo;
		pFemLoad.m_chCoord = chCoord;
    }

    return pFemLoad;
}

/// <summary>
/// Calls RevitToRENVEVEL on each load in list order. A null list throws.
/// </summary>
public void LoadRevitToRENVEVEL(TLinkedList<CFemLoad> pLoadHead)
{
	foreach (CFemLoad cLoad in pLoadHead)
    {
        	cLoad.RevitToRENVEVEL();
    }
}

/// <summary>
/// True only for angles strictly between 90.1 and 270.1. For example, 180 and 270.05 give true,
/// while 90 and 270.1 give false.
/// </summary>
public bool IsChangeCoord(float fAn)
{
    if(fAn > 90.1f && fAn < 270.1f)
        return true;

    return false;
}

/// <summary>
/// Checks the parameters named 荷载1 through 荷载9 (the loop stops before 10) and returns true at the
/// first non-empty string. Only the first parameter per name is read.
/// </summary>
public bool HasLoadInElement(Element element)
{
    IList<Parameter> loadParams;

    string paramName;
    for(int i = 1 ; i < 10 ; i++)
    {
        paramName = "荷载" + (i).ToString();
        loadParams = element.GetParameters(paramName);
        if(loadParams.Count > 0)
        {
            Parameter param = loadParams[0];
            if(param != null)
            {
                string str = param.AsString();
                if(str != null && str.Length > 0)
                {
                    return true;
                }
            }
        }
    }
    return false;
}

/// <summary>
/// True when the parameter named 导荷模式 exists and its first instance holds a non-empty string.
/// </summary>
public bool HasLoadTypeInElement(Element element)
{
    IList<Parameter> loadParams;

    string paramName = "导荷模式";
    loadParams = element.GetParameters(paramName);
    if(loadParams.Count > 0)
    {
        Parameter param = loadParams[0];
        if(param != null)
        {
            string str = param.AsString();
            if(str != null && str.Length > 0)
            {
                return true;
            }
        }
    }

    return false;
}

/// <summary>
/// Deletes tags in the graphCategory load-tag list whose host element no longer has any 荷载n
/// parameter filled. A null or empty list returns at once.
/// </summary>
public void DelNoUseLoadTag(int graphCategory)
{
    TLinkedList<Autodesk.Revit.DB.IndependentTag> pTagHead = TGsGlobal.GetLoadTagLinkedList(graphCategory);
    if (pTagHead == null || pTagHead.Count <= 0)
        return;
    
	Document doc = TGsGlobal.GetDocument();
    foreach (Autodesk.Revit.DB.IndependentTag pTag in pTagHead)
    {
        LinkElementId hostId = pTag.TaggedElementId;
        // A tag is kept when its host lookup returns null. doc.Delete removes elements from the
        // document only and leaves this list unchanged during the foreach.
        if (hostId.HostElementId != null)
        {
            Element element = doc.GetElement(hostId.HostElementId);
            if (element != null && !HasLoadInElement(element))
            {
                    doc.Delete(pTag.Id);
            }
        }
    }
}

/// <summary>
/// Splits one member's loads at length fFirstL into two lists, the second part having length
/// fSecondL, with second-part positions measured from the split point. A false flag leaves that
/// output list untouched. Always returns true; for a null or empty source, the outputs are neither
/// created nor cleared.
/// </summary>
public bool SplitFemLoadListToTwo(    TLinkedList<CFemLoad> cSrcLoadList,
                                        ref TLinkedList<CFemLoad> cDestLoadList1, ref TLinkedList<CFemLoad> cDestLoadList2, float fFirstL, float fSecondL, 
                                        bool bFirstLoad = true, bool bSecondLoad = true)
{
    if (cSrcLoadList == null)
        return true;

    if (cSrcLoadList.Count == 0)
        return true;

    // A requested output list is created if null, or emptied otherwise, so its earlier contents
    // are discarded.
    if (bFirstLoad)
    {
        if (cDestLoadList1 == null)
        {
            cDestLoadList1 = new TLinkedList<CFemLoad>();
        }
        else
        {
            cDestLoadList1.Clear();
        }
    }

    if (bSecondLoad)
    {
        if (cDestLoadList2 == null)
        {
            cDestLoadList2 = new TLinkedList<CFemLoad>();
        }
        else
        {
            cDestLoadList2.Clear();
        }
    }

    sbyte chLoadType;
    short oCaseNo;
    sbyte chCoord;

    CFemLoad tmpLoad;

    // Zeroed buffers and one default parameter block are shared by every FormALoad call below.
    // Each new load is then filled by Copy from the source or by direct field assignment.
    float[] pValues1 = new float[30];
    float[] pValues2 = new float[30];
    CssCadInterface.CGSLoadParam cGsLoadParams;
    cGsLoadParams = new CssCadInterface.CGSLoadParam();
    System.Type type;

    foreach (CFemLoad pSrcLoad in cSrcLoadList)
    {
        if (pSrcLoad == null)
        {
            continue;
        }

        type = pSrcLoad.GetType();
        chCoord = pSrcLoad.m_chCoord;
        oCaseNo = pSrcLoad.m_oCaseNo;

        // Types are compared exactly, so a subclass of these load classes matches no branch and is
        // dropped from both lists.
        if (type == typeof(CFemConForce))//集中力
        {
            chLoadType = 42; 
            // A concentrated force strictly before fFirstL goes to list 1 unchanged; otherwise it
            // goes to list 2, shifted back by fFirstL. With fFirstL 4, m_fL 3 stays 3 in list 1,
            // while 4 becomes 0 and 5 becomes 1 in list 2.
            if ((((CFemConForce)pSrcLoad)).m_fL < fFirstL)
            {
                if (bFirstLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        cDestLoadList1.AddLast(tmpLoad);
                    }
                }
            }
            else
            {
                if (bSecondLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        ((CFemConForce)tmpLoad).m_fL = ((CFemConForce)tmpLoad).m_fL - fFirstL;
                        cDestLoadList2.AddLast(tmpLoad);
                    }
                }
            }
        }

        else if (pSrcLoad.GetType() == typeof(CFemConMoment))//集中力偶
        {
            chLoadType = 47;
            // Concentrated moments follow the same strict-less-than rule and the same shift as
            // concentrated forces.
            if ((((CFemConMoment)pSrcLoad)).m_fL < fFirstL)
            {
                if (bFirstLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        cDestLoadList1.AddLast(tmpLoad);
                    }
                }
            }
            else
            {
                if (bSecondLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        ((CFemConMoment)tmpLoad).m_fL = ((CFemConMoment)tmpLoad).m_fL - fFirstL;
                        cDestLoadList2.AddLast(tmpLoad);
                    }
                }
            }
        }

		else if(pSrcLoad.GetType() == typeof(CFemLocTrapeForce))//局部梯形面荷载
		{
			// Trapezoids use a 0.1 tolerance. One ending by fFirstL + 0.1 goes wholly to the first
			// part, one starting at or after fFirstL - 0.1 goes wholly to the second, and anything
			// else is cut at fFirstL.
			if(((CFemLocTrapeForce)pSrcLoad).m_fL2 <= fFirstL + 0.1f )
			{//第一段
				if (bFirstLoad)
				{
					// A trapezoid covering the whole first part (start ≤ 0.1, end ≥ fFirstL - 0.1)
					// with end values within 0.1 becomes a uniform force (41). It gets only the
					// edge number and the mean of the two values; Copy is not called, so no other
					// source fields carry over.
					if (((CFemLocTrapeForce)pSrcLoad).m_fL1 <= 0.1f  &&((CFemLocTrapeForce)pSrcLoad).m_fL2 >= fFirstL - 0.1f && Math.Abs(((CFemLocTrapeForce)pSrcLoad).m_fF1 - ((CFemLocTrapeForce)pSrcLoad).m_fF2) < 0.1f)
					{
						chLoadType = 41;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							((CFemUniForce)tmpLoad).m_chEdgeNo = ((CFemLocTrapeForce)pSrcLoad).m_chEdgeNo;
							((CFemUniForce)tmpLoad).m_fF = 0.5f * (((CFemLocTrapeForce)pSrcLoad).m_fF1 + ((CFemLocTrapeForce)pSrcLoad).m_fF2);
							cDestLoadList1.AddLast(tmpLoad);
						}
					}
					else 
					{
						chLoadType = 44;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							tmpLoad.Copy(pSrcLoad);
							cDestLoadList1.AddLast(tmpLoad);
						}
					}

				}
			}
			else if(((CFemLocTrapeForce)pSrcLoad).m_fL1 >= fFirstL - 0.1f )
			{//第二段
                if (bSecondLoad)
                {
	                // Same uniform conversion for the second part, tested against the span from
	                // fFirstL to fFirstL + fSecondL.
	                if (((CFemLocTrapeForce)pSrcLoad).m_fL1 <= fFirstL+ 0.1f && ((CFemLocTrapeForce)pSrcLoad).m_fL2 >= fFirstL + fSecondL- 0.1f && Math.Abs(((CFemLocTrapeForce)pSrcLoad).m_fF1 - ((CFemLocTrapeForce)pSrcLoad).m_fF2) < 0.1f)
	                {
		                chLoadType = 41;
		                if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
		                {
			                ((CFemUniForce)tmpLoad).m_chEdgeNo = ((CFemLocTrapeForce)pSrcLoad).m_chEdgeNo;
			                ((CFemUniForce)tmpLoad).m_fF = 0.5f * (((CFemLocTrapeForce)pSrcLoad).m_fF1 + ((CFemLocTrapeForce)pSrcLoad).m_fF2);
			                cDestLoadList2.AddLast(tmpLoad);
		                }
	                }
	                else
	                {
		                chLoadType = 44;
		                if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
		                {
			                // A trapezoid kept whole in the second part has both ends shifted back
			                // by fFirstL. With fFirstL 4, a span of 5..7 becomes 1..3.
			                tmpLoad.Copy(pSrcLoad);
			                ((CFemLocTrapeForce)tmpLoad).m_fL1 -= fFirstL;
			                ((CFemLocTrapeForce)tmpLoad).m_fL2 -= fFirstL;
			                cDestLoadList2.AddLast(tmpLoad);
		                }
	                }
                }
			}
			else
			{//从中间断开
				// In the cut case, a first piece exists only when the load starts more than 0.1
				// before the split.
				if(bFirstLoad && ((CFemLocTrapeForce)pSrcLoad).m_fL1 < fFirstL - 0.1f )
				{
					if (((CFemLocTrapeForce)pSrcLoad).m_fL1 <= 0.1f  && Math.Abs(((CFemLocTrapeForce)pSrcLoad).m_fF1 - ((CFemLocTrapeForce)pSrcLoad).m_fF2) < 0.1f)
					{
						chLoadType = 41;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							((CFemUniForce)tmpLoad).m_chEdgeNo = ((CFemLocTrapeForce)pSrcLoad).m_chEdgeNo;
							((CFemUniForce)tmpLoad).m_fF = 0.5f * (((CFemLocTrapeForce)pSrcLoad).m_fF1 + ((CFemLocTrapeForce)pSrcLoad).m_fF2);
							cDestLoadList1.AddLast(tmpLoad);
						}
					}
					else 
					{
						chLoadType = 44;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							// The first piece ends at fFirstL, with its end value interpolated
							// linearly. With L1 2, L2 6, F1 10, F2 20 and fFirstL 4, F2 = 10 +
							// 10*(4-2)/(6-2) = 15 over the span 2..4.
							tmpLoad.Copy(pSrcLoad);
							((CFemLocTrapeForce)tmpLoad).m_fF2 = ((CFemLocTrapeForce)tmpLoad).m_fF1 + (((CFemLocTrapeForce)tmpLoad).m_fF2 - ((CFemLocTrapeForce)tmpLoad).m_fF1)*(fFirstL - ((CFemLocTrapeForce)pSrcLoad).m_fL1)/(((CFemLocTrapeForce)pSrcLoad).m_fL2 - ((CFemLocTrapeForce)pSrcLoad).m_fL1);
							((CFemLocTrapeForce)tmpLoad).m_fL2 = fFirstL;
							cDestLoadList1.AddLast(tmpLoad);
						}
					}
				}
				// A second piece exists only when the load ends more than 0.1 past the split. Only
				// this piece's uniform test uses fSecondL.
				if(bSecondLoad && ((CFemLocTrapeForce)pSrcLoad).m_fL2 > fFirstL + 0.1f)
				{
					if (((CFemLocTrapeForce)pSrcLoad).m_fL2 >= fFirstL + fSecondL - 0.1f  && Math.Abs(((CFemLocTrapeForce)pSrcLoad).m_fF1 - ((CFemLocTrapeForce)pSrcLoad).m_fF2) < 0.1f)
					{
						chLoadType = 41;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							((CFemUniForce)tmpLoad).m_chEdgeNo = ((CFemLocTrapeForce)pSrcLoad).m_chEdgeNo;
							((CFemUniForce)tmpLoad).m_fF = 0.5f * (((CFemLocTrapeForce)pSrcLoad).m_fF1 + ((CFemLocTrapeForce)pSrcLoad).m_fF2);
							cDestLoadList2.AddLast(tmpLoad);
						}
					}
					else 
					{
						chLoadType = 44;
						if((tmpLoad = FormALoad(chLoadType,chCoord,oCaseNo,pValues1, pValues2,cGsLoadParams)) != null)
						{
							// The second piece starts at 0 with its start value interpolated at
							// the split. The same example gives F1 15 over the span 0..2 in the
							// second member's coordinates.
							tmpLoad.Copy(pSrcLoad);
							((CFemLocTrapeForce)tmpLoad).m_fF1 = ((CFemLocTrapeForce)tmpLoad).m_fF1 + (((CFemLocTrapeForce)tmpLoad).m_fF2 - ((CFemLocTrapeForce)tmpLoad).m_fF1)*(fFirstL - ((CFemLocTrapeForce)pSrcLoad).m_fL1)/(((CFemLocTrapeForce)pSrcLoad).m_fL2 - ((CFemLocTrapeForce)pSrcLoad).m_fL1);
							((CFemLocTrapeForce)tmpLoad).m_fL1 = 0;
							((CFemLocTrapeForce)tmpLoad).m_fL2 -= fFirstL;
							cDestLoadList2.AddLast(tmpLoad);
						}
					}
				}
			}
		}

        else if (type == typeof(CFemPlainWindUni))//平面风荷载
        {
            chLoadType = 53;
            // Plane wind is shared between both parts in proportion to length. fFirstL 3 and
            // fSecondL 1 give 0.75 and 0.25 of m_fArea. A combined length of 0.1 or less drops the
            // load from both lists.
            if (fFirstL + fSecondL > 0.1)//是板边，左右墙会同时建立这个荷载
            {
                if (bFirstLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        ((CFemPlainWindUni)tmpLoad).m_fArea *= (fFirstL / (fFirstL + fSecondL));
                        cDestLoadList1.AddLast(tmpLoad);
                    }
                }
                if (bSecondLoad)
                {
                    if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                    {
                        tmpLoad.Copy(pSrcLoad);
                        ((CFemPlainWindUni)tmpLoad).m_fArea *= (fSecondL / (fFirstL + fSecondL));
                        cDestLoadList2.AddLast(tmpLoad);
                    }
                }
            }
        }

        else if (type == typeof(CFemUniForce) // 均布面荷载
                    || type == typeof(CFemDeltT) //温度荷载
					|| type == typeof(CFemGradT) //梯度温度荷载
                    || type == typeof(CFemUniMoment) //均布线力偶荷载
                    || type == typeof(CFemLineWindUni) //线风荷载
                    || type == typeof(CFemPlainUniForce) //平面均布力
                    || type == typeof(CFemPlainDisForce) //平面随机力
                    )
        {
            // Uniform, temperature, line-wind and plane loads go unchanged into every enabled
            // list. The if chain only picks the matching code so that FormALoad builds the same
            // class before Copy.
            chLoadType = 41;
            
            if( type == typeof(CFemUniForce) )
            {
                chLoadType = 41;
            }
            else if( type == typeof(CFemDeltT) )
            {
                chLoadType = 10;
            }
			else if( type == typeof(CFemGradT) )
			{
				chLoadType = 81;
			}
            else if( type == typeof(CFemUniMoment) )
            {
                chLoadType = 46;
            }
            else if( type == typeof(CFemLineWindUni) )
            {
                chLoadType = 48;
            }
            else if( type == typeof(CFemPlainUniForce) )
            {
                chLoadType = 51;
            }
            else if( type == typeof(CFemPlainDisForce) )
            {
                chLoadType = 52;
            }
            
            
            if( bFirstLoad)
            {
                if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                {
                    tmpLoad.Copy(pSrcLoad);
                    cDestLoadList1.AddLast(tmpLoad);
                }
            }

            if( bSecondLoad )
            {
                if ((tmpLoad = FormALoad(chLoadType, chCoord, oCaseNo, pValues1, pValues2, cGsLoadParams)) != null)
                {
                    tmpLoad.Copy(pSrcLoad);
                    cDestLoadList2.AddLast(tmpLoad);
                }
            }
        }
    }
    return true;
}

/// <summary>
/// Tags every structural framing instance in the active document. A property tag (argument 23) is
/// added when the beam design reports properties set, and a load tag (argument 3) when any 荷载n
/// parameter is filled; both require m_bFormTag.
/// </summary>
public void AddAllBeamTag()
{
    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collector = collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

    foreach (Element element in collector)
    {
        Autodesk.Revit.DB.Line line = (element.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;

        // One shared TBeam from Command_WriteToRevit is rebound to each element and keeps its
        // state between elements. For that reason, the load branch re-reads parameters only when
        // m_ele points at a different element.
        TBeam tBeam = Command_WriteToRevit.m_pLineBeam;

        if (Command_WriteToRevit.m_pSBeamDesign.IsPropertySet(element) && Command_WriteToRevit.m_bFormTag)
        {
            tBeam.m_ele = element;
            tBeam.GetParamFromElement(null);
            tBeam.AddPropertyTag(Command_WriteToRevit.m_BeamTagfamilySymbol, 23);
        }

        if (HasLoadInElement(element)&& Command_WriteToRevit.m_bFormTag)
        {
            if(tBeam.m_ele == null || tBeam.m_ele.Id != element.Id)
            {
                tBeam.m_ele = element;
                tBeam.GetParamFromElement(null);
            }
            tBeam.AddLoadTag(Command_WriteToRevit.m_BeamLoadTagfamilySymbol, 3);
        }
    }
}

/// <summary>
/// Same pattern for floors, using the shared m_pSlab, property tag 24 and load tag 4. Each tag kind
/// is added only when its family symbol is non-null.
/// </summary>
public void AddAllSlabTag()
{
    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collector = collector.OfClass(typeof(Floor)).OfCategory(BuiltInCategory.OST_Floors);

    foreach (Element element in collector)
    {
        if (Command_WriteToRevit.m_pSSlabDesign.IsPropertySet(element) && Command_WriteToRevit.m_SlabTagfamilySymbol != null)
        {
            Command_WriteToRevit.m_pSlab.m_ele = element;
            Command_WriteToRevit.m_pSlab.GetParamFromElement(null);
            Command_WriteToRevit.m_pSlab.AddPropertyTag(Command_WriteToRevit.m_SlabTagfamilySymbol, 24);
        }

        if (HasLoadInElement(element) && Command_WriteToRevit.m_SlabLoadTagfamilySymbol != null)
        {
            if (Command_WriteToRevit.m_pSlab.m_ele == null || Command_WriteToRevit.m_pSlab.m_ele.Id != element.Id)
            {
                Command_WriteToRevit.m_pSlab.m_ele = element;
                Command_WriteToRevit.m_pSlab.GetParamFromElement(null);
            }
            Command_WriteToRevit.m_pSlab.AddLoadTag(Command_WriteToRevit.m_SlabLoadTagfamilySymbol, 4);
        }
    }
}

/// <summary>
/// Moves the base level from pOldDownLevel to pNewDownLevel for columns whose top level is
/// pTopLevel and walls whose top constraint is pTopLevel. Elements based on any other level are
/// left alone.
/// </summary>
public void ModColWallDownLevel(Level pTopLevel, Level pOldDownLevel, Level pNewDownLevel)
{
    FilteredElementCollector collectorCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collectorCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);

    foreach (Element element in collectorCol)
    {
        Autodesk.Revit.DB.Parameter pParam = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
        if (pParam != null && pParam.AsElementId() == pTopLevel.Id)
        {
            Autodesk.Revit.DB.Parameter pParamDown = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
            if (pParamDown != null && pParamDown.AsElementId() == pOldDownLevel.Id)
            {
                pParamDown.Set(pNewDownLevel.Id);
            }
        }
    }

    // Walls are matched on WALL_HEIGHT_TYPE (top constraint) and WALL_BASE_CONSTRAINT, which play
    // the roles of the column top and base level parameters.
    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collector.OfClass(typeof(Autodesk.Revit.DB.Wall)).OfCategory(BuiltInCategory.OST_Walls);

    foreach (Element element in collector)
    {
        Autodesk.Revit.DB.Parameter pParam = element.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
        if (pParam != null && pParam.AsElementId() == pTopLevel.Id)
        {
            Autodesk.Revit.DB.Parameter pParamDown = element.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            if (pParamDown != null && pParamDown.AsElementId() == pOldDownLevel.Id)
            {
                pParamDown.Set(pNewDownLevel.Id);
            }
        }
    }
}

/// <summary>
//删除柱
/// <summary>
public void DelAllCol(Level pLevel)
{
    // Deletes every structural column whose top or base level is pLevel. Ids are collected first
    // and removed in one Delete call, so the collector is not iterated while elements vanish. The
    // base level is checked only when the top-level parameter exists.
    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);
    TLinkedList<ElementId> delIds = new TLinkedList<ElementId>();

    foreach (Element element in collector)
    {
        Autodesk.Revit.DB.Parameter pParamUp = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
        if (pParamUp != null)
        {
            if (pParamUp.AsElementId() == pLevel.Id)
            {
                delIds.AddLast(element.Id);
            }
            else
            {
                Autodesk.Revit.DB.Parameter pParamDown = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                if (pParamDown != null && pParamDown.AsElementId() == pLevel.Id)
                {
                    delIds.AddLast(element.Id);
                }
            }
        }
    }
    
    if (delIds.Count > 0)
    {
        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(delIds);
    }
    
 	//清空
    delIds.Clear();
    delIds = null;
}

/// <summary>
//删除墙
/// <summary>
public void DelAllWall(Level pLevel)
{
    // Same for walls, using the top and base constraint parameters. A wall without a
    // WALL_HEIGHT_TYPE parameter is never deleted, even if its base is pLevel.
    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
    collector.OfClass(typeof(Autodesk.Revit.DB.Wall)).OfCategory(BuiltInCategory.OST_Walls);
    TLinkedList<ElementId> delIds = new TLinkedList<ElementId>();

    foreach (Element element in collector)
    {
        Autodesk.Revit.DB.Parameter pParamUp = element.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
        if (pParamUp != null)
        {
            if (pParamUp.AsElementId() == pLevel.Id)
            {
                delIds.AddLast(element.Id);
            }
            else
            {
                Autodesk.Revit.DB.Parameter pParamDown = element.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                if (pParamDown != null && pParamDown.AsElementId() == pLevel.Id)
                {
                    delIds.AddLast(element.Id);
                }
            }
        }
    }

    if (delIds.Count > 0)
    {
        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(delIds);
    }

    //清空
    delIds.Clear();
    delIds = null;
}

        #endregion
}

}

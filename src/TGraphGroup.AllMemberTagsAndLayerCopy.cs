/*
 * Extends TGraphGroup with bulk operations over its four element lists (m_pBeamHead, m_pColHead,
 * m_pWallHead, m_pSlabHead). It moves a per-element text value between a Revit parameter and
 * CssCadInterface, shows, hides and deletes tags, adds size, load, number and centroid-height tags
 * for the elements on one level, deletes a level's elements, and copies a level's beams, slabs or
 * columns to another level. Each list method starts at First, walks the list with a do/while loop,
 * filters by level, and acts through TGsGlobal.States.GraphGroup or the active UI document. None
 * of these methods opens a transaction, but Revit accepts document changes only inside an open
 * one.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using ViewType = Autodesk.Revit.DB.ViewType;
using View = Autodesk.Revit.DB.View;
using Line = Autodesk.Revit.DB.Line;
using Font = System.Drawing.Font;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		#region 用户函数

		//梁的叠合读取
		public bool BeamDHGSCADToRevit(int iGJNo, Element pEle)
		{
			// Buffer of 100 bytes that CssCadInterface.GetGJDHYZNum receives, passed by reference
			// to its first byte, together with member number iGJNo and element type 1.
			sbyte[] szYZNum = new sbyte[100];
			sbyte sEleType = 1;
			CssCadInterface.GetGJDHYZNum(ref iGJNo, ref szYZNum[0], ref sEleType);
			if (szYZNum.Length <= 0)
				return false;

			// The ANSI bytes are turned into a string. A null or empty result returns false and
			// leaves the element unchanged.
			string strYZNum = TGsGlobal.ConertANSIDataToUnicodeString(szYZNum);
			if (strYZNum == null || strYZNum.Length <= 0)
				return false;

			// Parallel one-entry arrays for ModEleProperty: parameter name, new value and reserve.
			// Together they store the text in the element's "叠合编号" parameter.
			string[] paramname = { "叠合编号" };
			string[] paramvalue = { strYZNum };
			string[] reserve = { "" };
			TGsGlobal.States.GraphGroup.ModEleProperty(pEle, paramname, paramvalue, reserve);

			return true;
		}

		//梁的叠合保存
		public void BeamDHRevitToRENVEVEL(Element pEle)
		{
			// Reverse of BeamDHGSCADToRevit. It reads "叠合编号" from the element and sends nothing
			// when the value is null or empty.
			string strYZNum = null;
			TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "叠合编号", "", ref strYZNum);
			if (strYZNum == null || strYZNum.Length <= 0)
				return;
			// Only the ANSI bytes and element type 1 go to SetGJDHYZNum. No member number is
			// passed, unlike the read direction.
			sbyte[] szYZNum = TGsGlobal.ConvertUnicodeStringToANSIData(strYZNum);
			sbyte sEleType = 1;
			CssCadInterface.SetGJDHYZNum(ref szYZNum[0], ref sEleType);
		}
		
		//柱子和墙的叠合读取
		public bool ColWallDHGSCADToRevit(int iGJNo, Element pEle)
		{
			// Same call and buffer as BeamDHGSCADToRevit. The only difference is the target
			// parameter below.
			sbyte[] szYZNum = new sbyte[100];
			sbyte sEleType = 1;
			CssCadInterface.GetGJDHYZNum(ref iGJNo, ref szYZNum[0], ref sEleType);
			if (szYZNum.Length <= 0)
				return false;

			string strYZNum = TGsGlobal.ConertANSIDataToUnicodeString(szYZNum);
			if (strYZNum == null || strYZNum.Length <= 0)
				return false;

			// The text is stored in the "预制编号" parameter, not in "叠合编号".
			string[] paramname = { "预制编号" };
			string[] paramvalue = { strYZNum };
			string[] reserve = { "" };
			TGsGlobal.States.GraphGroup.ModEleProperty(pEle, paramname, paramvalue, reserve);

			return true;
		}

		//柱子和墙的叠合保存
		public void ColWallDHRevitToRENVEVEL(Element pEle)
		{
			string strYZNum = null;
			// Reads "预制编号" and sends it with the same element type 1 that the beam version uses.
			TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "预制编号", "", ref strYZNum);
			if (strYZNum == null || strYZNum.Length <= 0)
				return;
			sbyte[] szYZNum = TGsGlobal.ConvertUnicodeStringToANSIData(strYZNum);
			sbyte sEleType = 1;
			CssCadInterface.SetGJDHYZNum(ref szYZNum[0], ref sEleType);
		}

		//显示标注
		public void ShowTag(BuiltInCategory category, int iUserType)
		{
			// Collects the ids of tags of this category and user type in the active view. Only
			// those ids are unhidden.
			TLinkedList<ElementId> pLabelList = TGsGlobal.States.GraphGroup.GetAllTagId(category, iUserType, TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView);

			// The unhide call runs only when at least one matching tag was found.
			if (pLabelList.Count > 0)
			{
				TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.UnhideElements(pLabelList);
			}
			// The local list is cleared once the view has been updated.
			if (pLabelList != null) { pLabelList.Clear(); pLabelList = null; }
		}

		//隐藏标注
		public void HideTag(BuiltInCategory category, int iUserType, View pView = null)
		{
			// With no view supplied, the active view of m_activeUIDocument is used, so callers can
			// hide tags in a view that is not on screen.
			if (pView == null)
				pView = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView;

			TLinkedList<ElementId> pLabelList = TGsGlobal.States.GraphGroup.GetAllTagId(category, iUserType, pView);

			if (pLabelList.Count > 0)
			{
				pView.HideElements(pLabelList);
			}
			if (pLabelList != null) { pLabelList.Clear(); pLabelList = null; }
		}

		//删除标注
		public void DeleteTag(BuiltInCategory category, int iUserType)
		{
			// Passes null instead of a view to GetAllTagId. Each returned tag id is then deleted
			// from the document one at a time.
			TLinkedList<ElementId> pLabelList = TGsGlobal.States.GraphGroup.GetAllTagId(category, iUserType, null);

			if (pLabelList.Count > 0)
			{
				foreach (var item in pLabelList)
				{
					m_activeUIDocument.Document.Delete(item);
				}
			}
			if (pLabelList != null) { pLabelList.Clear(); pLabelList = null; }
		}

		//标注柱子尺寸
		public void FormColumnSizeTag(Level uplevel)
		{
			// An empty or missing column list returns at once. This also keeps the do/while below
			// from reading a null First node.
			if (m_pColHead == null || m_pColHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				// Only columns for which IsLayerGraph(uplevel) holds get a size tag. Existing tags
				// are not checked, so running this twice tags a column twice.
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					thisNode.Value.AddLoadTag(null, (int)GraphStateType.ColumnSizeTag);
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			//根据现在标注集合中标注类型改变标注样式
			TGsGlobal.States.GraphGroup.ChangeSizeTagType(false, false, false, true, null);
		}

		//标注墙尺寸
		public void FormWallSizeTag(Level uplevel)
		{
			// Walls use the same pattern as columns. ChangeSizeTagType then runs with only its
			// second flag set, even when no wall matched the level.
			if (m_pWallHead == null || m_pWallHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pWallHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					thisNode.Value.AddLoadTag(null, (int)GraphStateType.WallSizeTag);
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			//根据现在标注集合中标注类型改变标注样式
			TGsGlobal.States.GraphGroup.ChangeSizeTagType(false, true, false, false, null);
		}

		//标注梁尺寸
		public bool FormBeamSizeTag(Level uplevel)
		{
			// bRes becomes true once any beam on the level is tagged. The style change and the
			// return value both depend on it.
			bool bRes = false;
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return bRes;

			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					thisNode.Value.AddLoadTag(null, (int)GraphStateType.BeamSizeTag);
					bRes = true;
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			//根据现在标注集合中标注类型改变标注样式
			if (bRes)
				TGsGlobal.States.GraphGroup.ChangeSizeTagType(true, false, false, false, null);

			return bRes;
		}

		//标注板尺寸
		public bool FormSlabSizeTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return bRes;

			// Existing slab size tags are gathered first, so a slab that already has one is
			// skipped. This is the only size-tag method that checks.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)GraphStateType.SlabSizeTag);

			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null)
					{
						thisNode.Value.AddLoadTag(null, (int)GraphStateType.SlabSizeTag);
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			//根据现在标注集合中标注类型改变标注样式
			if (bRes)
				TGsGlobal.States.GraphGroup.ChangeSizeTagType(false, false, true, false, null);

			// The temporary tag list is cleared before returning.
			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//加载板荷载标注
		public bool AddAllSlabLoadTag(Level uplevel, View pView = null)
		{
			bool bRes = false;
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return bRes;

			// Existing self-weight tags on floors are gathered first. A slab is tagged only when
			// GetTagForGraph finds none in pView and HasLoadInElement reports a load.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)Label_User_Type.USERTYPE_SELFWEIGHT);

			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, pView);
					if (pTag == null && HasLoadInElement(thisNode.Value.m_ele))
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)Label_User_Type.USERTYPE_SELFWEIGHT);
						if (pIndependentTag != null)
						{
							// A new tag is appended to pTagList so that a later node with the same
							// element finds it and is not tagged again.
							pTagList.AddLast(pIndependentTag);
						}
						// bRes is set even if AddLoadTag returned null, so true means a tag was
						// attempted, not that one exists.
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//加载梁荷载标注
		public bool AddAllBeamLoadTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return bRes;

			// Beams follow the slab load rule with framing tags of type USERTYPE_BEAM. The tag
			// lookup here uses no view.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)Label_User_Type.USERTYPE_BEAM);

			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null && HasLoadInElement(thisNode.Value.m_ele))
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)Label_User_Type.USERTYPE_BEAM);
						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//加载柱荷载标注
		public bool AddAllColLoadTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pColHead == null || m_pColHead.First == null)
				return bRes;

			// Columns follow the same load-tag rule with structural column tags of type
			// USERTYPE_COLUMN.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)Label_User_Type.USERTYPE_COLUMN);

			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null && HasLoadInElement(thisNode.Value.m_ele))
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)Label_User_Type.USERTYPE_COLUMN);

						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//加载墙荷载标注
		public bool AddAllWallLoadTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pWallHead == null || m_pWallHead.First == null)
				return bRes;

			// Walls follow the same load-tag rule with wall tags of type USERTYPE_WALL.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)Label_User_Type.USERTYPE_WALL);

			TLinkedListNode<TGraph> thisNode = m_pWallHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null && HasLoadInElement(thisNode.Value.m_ele))
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)Label_User_Type.USERTYPE_WALL);

						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载板编号
		public bool AddAllSlabNumTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return bRes;

			// Number tags are keyed by GraphStateType.SlabNo instead of a load user type.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)GraphStateType.SlabNo);

			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					// Apart from not being tagged yet, a slab needs IsDB() to return true for its
					// node cast to TSlab.
					if (pTag == null && (thisNode.Value as TSlab).IsDB())
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.SlabNo);
						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载梁编号
		public bool AddAllBeamNumTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)GraphStateType.BeamNo);

			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					// Beams need IsDL() on the node cast to TBeam.
					if (pTag == null && (thisNode.Value as TBeam).IsDL())
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.BeamNo);
						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载柱编号
		public bool AddAllColNumTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pColHead == null || m_pColHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)GraphStateType.ColumnNo);

			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					// Columns need IsYZ() on the node cast to TO.
					if (pTag == null && (thisNode.Value as TO).IsYZ())
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.ColumnNo);
						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载墙编号
		public bool AddAllWallNumTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pWallHead == null || m_pWallHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)GraphStateType.WallNo);

			TLinkedListNode<TGraph> thisNode = m_pWallHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					// Walls need IsYZ() on the node cast to TWall.
					if (pTag == null && (thisNode.Value as TWall).IsYZ())
					{
						IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.WallNo);
						if (pIndependentTag != null)
						{
							pTagList.AddLast(pIndependentTag);
						}
						bRes = true;
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载板形心处的标高
		public bool AddAllSlabHeighTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return bRes;
			// Existing centroid-height tags for floors are gathered. Unlike the other tag methods,
			// this loop can both add and remove tags.
			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)GraphStateType.SlabCenterHeigh);
			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					// The centroid height is written to the element for every slab on the level,
					// whether or not a tag is added.
					float fHeigh = thisNode.Value.GetHeighOfCenter();
					WriteCenterHeighToEle(thisNode.Value.m_ele, fHeigh);
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					// For an untagged slab, a tag is added only when |fHeigh| >= 0.001. For
					// example, 0.0005 adds nothing and 0.002 adds a tag.
					if (pTag == null)
					{
						if (Math.Abs(fHeigh) >= 0.001)
						{
							IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.SlabCenterHeigh);
							if (pIndependentTag != null)
							{
								pTagList.AddLast(pIndependentTag);
							}
							bRes = true;
						}
					}
					else if (Math.Abs(fHeigh) < 0.001)
					{
						// A slab whose height is now below 0.001 loses its existing tag. The tag
						// is also removed from pTagList so later lookups no longer find it.
						TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
						pTagList.Remove(pTag);
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载梁形心处的标高
		public bool AddAllBeamHeighTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)GraphStateType.BeamCenterHeigh);
			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					// Beams follow the same write-then-tag-or-delete rule as slabs, using framing
					// tags.
					float fHeigh = thisNode.Value.GetHeighOfCenter();
					WriteCenterHeighToEle(thisNode.Value.m_ele, fHeigh);
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null)
					{
						if (Math.Abs(fHeigh) >= 0.001)
						{
							IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.BeamCenterHeigh);
							if (pIndependentTag != null)
							{
								pTagList.AddLast(pIndependentTag);
							}
							bRes = true;
						}
					}
					else if (Math.Abs(fHeigh) < 0.001)
					{
						TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
						pTagList.Remove(pTag);
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载柱形心处的标高
		public bool AddAllColHeighTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pColHead == null || m_pColHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)GraphStateType.ColumnCenterHeigh);
			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					// Columns follow the same rule, using structural column tags.
					float fHeigh = thisNode.Value.GetHeighOfCenter();
					WriteCenterHeighToEle(thisNode.Value.m_ele, fHeigh);
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null)
					{
						if (Math.Abs(fHeigh) >= 0.001)
						{
							IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.ColumnCenterHeigh);
							if (pIndependentTag != null)
							{
								pTagList.AddLast(pIndependentTag);
							}
							bRes = true;
						}
					}
					else if (Math.Abs(fHeigh) < 0.001)
					{
						TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
						pTagList.Remove(pTag);
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//自动加载墙形心处的标高
		public bool AddAllWallHeighTag(Level uplevel)
		{
			bool bRes = false;
			if (m_pWallHead == null || m_pWallHead.First == null)
				return bRes;

			TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)GraphStateType.WallCenterHeigh);
			TLinkedListNode<TGraph> thisNode = m_pWallHead.First;
			do
			{
				if (thisNode.Value.IsLayerGraph(uplevel))
				{
					// Walls follow the same rule, using wall tags.
					float fHeigh = thisNode.Value.GetHeighOfCenter();
					WriteCenterHeighToEle(thisNode.Value.m_ele, fHeigh);
					IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, thisNode.Value.m_ele, null);
					if (pTag == null)
					{
						if (Math.Abs(fHeigh) >= 0.001)
						{
							IndependentTag pIndependentTag = thisNode.Value.AddLoadTag(null, (int)GraphStateType.WallCenterHeigh);
							if (pIndependentTag != null)
							{
								pTagList.AddLast(pIndependentTag);
							}
							bRes = true;
						}
					}
					else if (Math.Abs(fHeigh) < 0.001)
					{
						TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
						pTagList.Remove(pTag);
					}
				}
				thisNode = thisNode.Next;
			} while (thisNode != null);
			if (pTagList != null) { pTagList.Clear(); pTagList = null; }

			return bRes;
		}

		//将构件形心处的标高写入构件
		public void WriteCenterHeighToEle(Element ele, float fHeigh)
		{
			// One-entry parameter set for ModEleProperty, which writes the "形心处的标高" parameter.
			String[] paramname = { "形心处的标高" };
			String[] paramvalue = new String[1];
			String[] reserve = { "" };
			// A height within 0.001 of zero is stored as an empty string, which clears the
			// displayed value. For example, 0.0004 gives "" and 1.2 gives TGsGlobal.mTomm(1.2) as
			// text.
			if (Math.Abs(fHeigh) < 0.001)
			{
				paramvalue[0] = "";
			}
			else
			{
				paramvalue[0] = TGsGlobal.mTomm(fHeigh).ToString();
			}

			TGsGlobal.States.GraphGroup.ModEleProperty(ele, paramname, paramvalue, reserve);
		}

		/// <summary>
		/// Deletes from the document every beam whose own level has the same id as
		/// pCurrentViewLevel. Elements with no level are kept.
		/// </summary>
		public void DelBeam(Level pCurrentViewLevel)
		{
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				// pCurrentViewLevel is dereferenced here, so it must not be null once any element
				// has a level.
				if (pLevel != null && pLevel.Id == pCurrentViewLevel.Id)
				{
					// Only the Revit element is deleted. The node stays in m_pBeamHead, which is
					// why iterating with Next keeps working.
					m_activeUIDocument.Document.Delete(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);
		}

		/// <summary>
		/// Same rule as DelBeam, applied to m_pColHead.
		/// </summary>
		public void DelCol(Level pCurrentViewLevel)
		{
			if (m_pColHead == null || m_pColHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pCurrentViewLevel.Id)
				{
					m_activeUIDocument.Document.Delete(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);
		}

		/// <summary>
		/// Same rule as DelBeam, applied to m_pWallHead.
		/// </summary>
		public void DelWall(Level pCurrentViewLevel)
		{
			if (m_pWallHead == null || m_pWallHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pWallHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pCurrentViewLevel.Id)
				{
					m_activeUIDocument.Document.Delete(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);
		}

		/// <summary>
		/// Same rule as DelBeam, applied to m_pSlabHead.
		/// </summary>
		public void DelSlab(Level pCurrentViewLevel)
		{
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return;

			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pCurrentViewLevel.Id)
				{
					m_activeUIDocument.Document.Delete(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);
		}

		/// <summary>
		/// Copies every beam on pFromCurrentViewLevel to pCurrentViewLevel. Returns true whenever
		/// there was at least one beam to copy, even if every copy is later deleted.
		/// </summary>
		public bool LayerCopyBeam(Level pFromCurrentViewLevel, Level pCurrentViewLevel)
		{
			bool bRes = false;
			if (m_pBeamHead == null || m_pBeamHead.First == null)
				return bRes;

			// Pass 1 collects the ids of beams whose level matches the source level.
			TLinkedList<ElementId> pElementIds = new TLinkedList<ElementId>();
			TLinkedListNode<TGraph> thisNode = m_pBeamHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pFromCurrentViewLevel.Id)
				{
					pElementIds.AddLast(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pElementIds.Count > 0)
			{
				//拷贝构件到目标层
				XYZ pMove = new XYZ(0, 1000, 0);
				XYZ pMoveBack = new XYZ(0, -1000, 0);
				// Copies are placed 1000 internal units (feet in the Revit API) along Y from the
				// originals. After their level has changed, the move below brings them back to the
				// original plan position.
				ICollection<ElementId> pColE = ElementTransformUtils.CopyElements(m_activeUIDocument.Document, pElementIds, pMove);
				List<ElementId> pDelIds = new List<ElementId>();
				bRes = true;
				foreach (var item in pColE)
				{
					Element pEle = m_activeUIDocument.Document.GetElement(item);
					// END1 elevation is read into pendp and END0 into pstartp. Both are needed
					// together with the reference level.
					Parameter pendp = pEle.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
					Parameter pstartp = pEle.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
					Parameter plevelp = pEle.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
					if (plevelp != null && pendp != null && pstartp != null)
					{
						// The current end offsets are saved. Next, the ends are set to 0 and 10,
						// the level is changed, and the saved offsets are written back in that
						// order.
						double dbleOffEnd = pendp.AsDouble();
						double dbleOffStart = pstartp.AsDouble();
						pendp.Set(0);
						pstartp.Set(10);
						plevelp.Set(pCurrentViewLevel.Id);
						pendp.Set(dbleOffEnd);
						pstartp.Set(dbleOffStart);
					}
					else
					{
						// A copy without both end elevations and a reference level cannot be moved
						// to the target storey, so it is deleted rather than left on the source
						// storey. It is deleted after the move-back below.
						pDelIds.Add(item);
					}
				}
				//将目标层的构件回位
				ElementTransformUtils.MoveElements(m_activeUIDocument.Document, pColE, pMoveBack);
				// Copies without the needed parameters are deleted only after MoveElements, so the
				// move still gets the full collection returned by CopyElements.
				foreach (var id in pDelIds)
					m_activeUIDocument.Document.Delete(id);
			}
			return bRes;
		}

		/// <summary>
		/// Same copy, shift and return pattern as LayerCopyBeam for slabs. Only the slab's
		/// LEVEL_PARAM is changed.
		/// </summary>
		public bool LayerCopySlab(Level pFromCurrentViewLevel, Level pCurrentViewLevel)
		{
			bool bRes = false;
			if (m_pSlabHead == null || m_pSlabHead.First == null)
				return bRes;

			TLinkedList<ElementId> pElementIds = new TLinkedList<ElementId>();
			TLinkedListNode<TGraph> thisNode = m_pSlabHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pFromCurrentViewLevel.Id)
				{
					pElementIds.AddLast(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pElementIds.Count > 0)
			{
				//拷贝构件到目标层
				XYZ pMove = new XYZ(0, 1000, 0);
				XYZ pMoveBack = new XYZ(0, -1000, 0);
				ICollection<ElementId> pColE = ElementTransformUtils.CopyElements(m_activeUIDocument.Document, pElementIds, pMove);
				List<ElementId> pDelIds = new List<ElementId>();
				bRes = true;
				foreach (var item in pColE)
				{
					Element pEle = m_activeUIDocument.Document.GetElement(item);
					// A copied slab without LEVEL_PARAM cannot be moved to the target level, so it
					// is queued for deletion after the move-back.
					Parameter plevelp = pEle.get_Parameter(BuiltInParameter.LEVEL_PARAM);
					if (plevelp != null)
					{
						plevelp.Set(pCurrentViewLevel.Id);
					}
					else
					{
						pDelIds.Add(item);
					}
				}
				//将目标层的构件回位
				ElementTransformUtils.MoveElements(m_activeUIDocument.Document, pColE, pMoveBack);
				foreach (var id in pDelIds)
					m_activeUIDocument.Document.Delete(id);
			}
			return bRes;
		}

		/// <summary>
		/// Columns are selected by pFromCurrentViewLevel. Each copy gets its top level set to
		/// pCurrentViewLevel and its base level set to pDownLevel.
		/// </summary>
		public bool LayerCopyCol(Level pFromDownLevel, Level pFromCurrentViewLevel, Level pDownLevel, Level pCurrentViewLevel)
		{
			bool bRes = false;
			if (m_pColHead == null || m_pColHead.First == null)
				return bRes;

			TLinkedList<ElementId> pElementIds = new TLinkedList<ElementId>();
			TLinkedListNode<TGraph> thisNode = m_pColHead.First;
			do
			{
				Level pLevel = thisNode.Value.GetEleLevel();
				if (pLevel != null && pLevel.Id == pFromCurrentViewLevel.Id)
				{
					pElementIds.AddLast(thisNode.Value.m_ele.Id);
				}

				thisNode = thisNode.Next;
			} while (thisNode != null);

			if (pElementIds.Count > 0)
			{
				//拷贝构件到目标层
				XYZ pMove = new XYZ(0, 1000, 0);
				XYZ pMoveBack = new XYZ(0, -1000, 0);
				ICollection<ElementId> pColE = ElementTransformUtils.CopyElements(m_activeUIDocument.Document, pElementIds, pMove);
				List<ElementId> pDelIds = new List<ElementId>();
				bRes = true;
				foreach (var item in pColE)
				{
					Element pEle = m_activeUIDocument.Document.GetElement(item);
					// Top and base are both family level parameters. A copy lacking either one is
					// queued for deletion after the move-back.
					Parameter plevelp = pEle.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
					Parameter pstartp = pEle.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
					if (plevelp != null && pstartp != null)
					{
						plevelp.Set(pCurrentViewLevel.Id);
						pstartp.Set(pDownLevel.Id);
					}
					else
					{
						pDelIds.Add(item);
					}
				}
				//将目标层的构件回位
				ElementTransformUtils.MoveElements(m_activeUIDocument.Document, pColE, pMoveBack);
				// The incomplete copies are deleted last, after the whole set has been moved back.
				foreach (var id in pDelIds)
					m_activeUIDocument.Document.Delete(id);
			}
			return bRes;
		}
		#endregion

	}
}

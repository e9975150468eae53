/*
 * Runs an interactive Revit command that places a stair in a picked stairwell on the active view's
 * level. When multi-layer mode is on, it repeats the stair on every other storey flagged as the
 * same model. Do first resolves the current level and the level below. It then loops: rebuild the
 * graph list, pick a point, convert it to user coordinates and ask GraphGroup.GetStairInform for
 * the stairwell there. Once one is found, FormStairSlab builds the stair, and each matching storey
 * has its slab at the same point deleted before its own stair is formed with a height ratio; the
 * shared transaction in TGsGlobal.States is committed around each step and reopened at the end.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using PrivoNiaTools;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
	[Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
	internal class TEleMakeStair : TSelectPointElement
	{
		/// <summary>
		/// Sets up the base class for single point picks (no window selection) that read walls,
		/// columns, beams and slabs, but not axes, into the graph list.
		/// </summary>
		public TEleMakeStair()
		{
			m_sCommandName = "输入楼梯";
			m_sPrompts.Add("点选指定要布置楼梯的楼梯间[按ESC键退出]");
			m_bAllWindow = false;
			m_bReadAxis = false;
			m_bReadWall = true;
			m_bReadCol = true;
			m_bReadBeam = true;
			m_bReadSlab = true;
		}

		~TEleMakeStair()
		{
		}

		public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_FloorTags);
			Level level = null;
			Level level2 = null;
			TLayerInform layerInformForLevel = null;
			TLayerInform downLayerInform = null;
			// GenLevel is null for views without an associated level, such as 3D views, so the
			// command stops with a message instead of working on nothing.
			level = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
			if (level == null)
			{
				MessageBox.Show("当前没有视图!");
				return Result.Succeeded;
			}
			layerInformForLevel = TGsGlobal.States.GetLayerInformForLevel(level);
			if (layerInformForLevel == null)
			{
				MessageBox.Show("当前没有楼层可操作!");
				return Result.Succeeded;
			}
			downLayerInform = TGsGlobal.States.GetDownLayerInform(layerInformForLevel);
			if (downLayerInform == null)
			{
				MessageBox.Show("当前楼层没有找到下层楼层!");
				return Result.Succeeded;
			}
			level2 = (Level)downLayerInform.m_ele;
			if (level2 == null)
			{
				MessageBox.Show("当前楼层没有找到下层楼层!");
				return Result.Succeeded;
			}
			UIDocument activeUIDocument = commandData.Application.ActiveUIDocument;
			Selection selection = activeUIDocument.Selection;
			bool flag = true;
			int num = 0;
			int num2 = 0;
			string text = "";
			// num3 and num4 start at 3 and are overwritten through DeviceToUser with converted
			// storey heights. num3 holds the picked storey's height and num4 that of each extra
			// storey; their ratio scales the stair elsewhere.
			float num3 = 3f;
			float num4 = 3f;
			// Any transaction left open by the caller is committed here, so the picking below runs
			// with no transaction open.
			if (TGsGlobal.States.m_ptransAction != null)
			{
				TGsGlobal.States.m_ptransAction.Commit();
			}
			float fX = 0f;
			float fY = 0f;
			while (true)
			{
				if (flag)
				{
					// The graph list is rebuilt for the current level before every pick, including
					// after a pick that found no stairwell.
					DeleteGraphListNode();
					FormGraphListNode(commandData, level);
				}
				flag = true;
				downLayerInform = TGsGlobal.States.GetDownLayerInform(layerInformForLevel);
				level2 = (Level)downLayerInform.m_ele;
				BeforeSelect(level2, level);
				TGsGlobal.States.GraphGroup.DeviceToUser(ref num3, level.Elevation - level2.Elevation);
				XYZ xYZ = null;
				try
				{
					xYZ = selection.PickPoint(m_sPrompts.ElementAt(0));
				}
				catch (Autodesk.Revit.Exceptions.OperationCanceledException)
				{
					if (TGsGlobal.States.m_ptransAction != null && TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
					{
						return Result.Cancelled;
					}
					return Result.Succeeded;
				}
				catch (Exception)
				{
					if (TGsGlobal.States.m_ptransAction != null && TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
					{
						return Result.Cancelled;
					}
					return Result.Succeeded;
				}
				// With no shared transaction holder, the command ends after the pick without
				// building anything.
				if (TGsGlobal.States.m_ptransAction == null)
				{
					return Result.Succeeded;
				}
				fX = 0f;
				fY = 0f;
				TGsGlobal.States.GraphGroup.DeviceToUser(ref fX, ref fY, xYZ.X, xYZ.Y);
				if (TGsGlobal.States.m_ptransAction != null)
				{
					TGsGlobal.States.m_ptransAction.Start("得到楼梯信息");
				}
				// On success the loop exits with the stair-info transaction still open, and it is
				// committed just after the loop. On failure it is committed here and the user
				// picks again.
				if (TGsGlobal.States.GraphGroup.GetStairInform(fX, fY, level, level2))
				{
					break;
				}
				if (TGsGlobal.States.m_ptransAction != null)
				{
					TGsGlobal.States.m_ptransAction.Commit();
				}
			}
			if (TGsGlobal.States.m_ptransAction != null)
			{
				TGsGlobal.States.m_ptransAction.Commit();
			}
			try
			{
				if (TElement.m_bMultiLayer && m_bIsMultiLayerable && layerInformForLevel != null)
				{
					TGsGlobal.States.m_progressBar.Start();
					// num starts at 2 and counts every other same-model storey, skipping the list
					// head and the current storey. Example: 3 such storeys give num 5, so each
					// step is 100/5 = 20 and the first update shows 20. The floor of 1 keeps the
					// step positive past 100 storeys.
					num = 2;
					if (TGsGlobal.States.m_pLayerInformHead.First != null)
					{
						TLinkedListNode<TLayerInform> next = TGsGlobal.States.m_pLayerInformHead.First;
						do
						{
							if (next != TGsGlobal.States.m_pLayerInformHead.First && next.Value != layerInformForLevel && next.Value.m_bSameMod)
							{
								num++;
							}
							next = next.Next;
						}
						while (next != null);
					}
					if (num != 0)
					{
						num = 100 / num;
						if (num < 1)
						{
							num = 1;
						}
					}
					else
					{
						num = 100;
					}
					num2 = 0;
					num2 += num;
					if (num2 > 100)
					{
						num2 = 100;
					}
					text = m_sCommandName + string.Format("---{0}...", layerInformForLevel.m_sJianName);
					TGsGlobal.States.m_progressBar.SetProgress(text, num2);
				}
				// The picked storey itself uses a height ratio of 1.
				float fSlabMidToUp = 1f;
				TGsGlobal.States.GraphGroup.FormStairSlab(fSlabMidToUp, num3, level, level2);
				if (TElement.m_bMultiLayer && m_bIsMultiLayerable && layerInformForLevel != null && TGsGlobal.States.m_pLayerInformHead.First != null)
				{
					TLinkedListNode<TLayerInform> next2 = TGsGlobal.States.m_pLayerInformHead.First;
					do
					{
						if (next2 != TGsGlobal.States.m_pLayerInformHead.First && next2.Value != layerInformForLevel && next2.Value.m_bSameMod)
						{
							if ((num2 += num) > 100)
							{
								num2 = 100;
							}
							text = m_sCommandName + string.Format("---{0}...", next2.Value.m_sJianName);
							TGsGlobal.States.m_progressBar.SetProgress(text, num2);
							Level level3 = (Level)next2.Value.m_ele;
							// The graph list and down storey are switched to this storey first, so
							// DelSlab looks for the slab at the picked fX, fY on level3.
							DeleteGraphListNode();
							FormGraphListNode(commandData, level3);
							downLayerInform = TGsGlobal.States.GetDownLayerInform(next2.Value);
							level2 = (Level)downLayerInform.m_ele;
							BeforeSelect(level2, level3);
							if (TGsGlobal.States.m_ptransAction != null)
							{
								TGsGlobal.States.m_ptransAction.Start();
							}
							TGsGlobal.States.GraphGroup.DelSlab(fX, fY, level3);
							if (TGsGlobal.States.m_ptransAction != null)
							{
								TGsGlobal.States.m_ptransAction.Commit();
							}
							TGsGlobal.States.GraphGroup.DeviceToUser(ref num4, level3.Elevation - level2.Elevation);
							// Example: with num3 converted to 3.0 and this storey's height to 3.6,
							// the ratio is 1.2. num3 stays the picked storey's value for every
							// storey.
							fSlabMidToUp = num4 / num3;
							TGsGlobal.States.GraphGroup.FormStairSlab(fSlabMidToUp, num3, level3, level2);
						}
						next2 = next2.Next;
					}
					while (next2 != null);
				}
				AfterSelect();
			}
			catch (Exception ex)
			{
				// Any exception while forming ends the command as Failed, carrying the exception
				// text in message.
				message = ex.Message;
				return Result.Failed;
			}
			if (TElement.m_bMultiLayer && m_bIsMultiLayerable && layerInformForLevel != null)
			{
				TGsGlobal.States.m_progressBar.SetProgress("正在刷新Revit...", 100);
			}
			// The shared transaction is reopened for the caller; Cancelled is returned if it
			// cannot start.
			if (TGsGlobal.States.m_ptransAction != null && TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
			{
				return Result.Cancelled;
			}
			if (TElement.m_bMultiLayer && m_bIsMultiLayerable && layerInformForLevel != null)
			{
				TGsGlobal.States.m_progressBar.Finish();
			}
			return Result.Succeeded;
		}
	}
}

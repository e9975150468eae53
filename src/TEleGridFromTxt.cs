/*
 * Builds Revit grids from a text file. Do asks for a .txt file, parses each line into a TEdgeAxis
 * holding two end points and a title, and appends it to the WStates graph list. That list is
 * cleared before reading and again after the grids are made. FormRevitAxisNo on GraphGroup runs
 * first. FormRevitAxisLine then walks the list and creates one named grid for each titled axis
 * whose name is not yet used in the active document, building the line through FormALineGrid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;//要加载System.Data.SQLite.dll

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;

namespace PrivoNia
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleGridFromTxt : TElement
    {
        public TEleGridFromTxt()
        {
            m_sCommandName = "根据文件生成轴网";
            m_sPrompts.Add("[按ESC键退出]");
        }
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;//不允许同时选择多个文件
            dlg.Title = "选择要导入的轴号文本文件";
            dlg.Filter = "所有文件(*.txt)|*.txt";
            dlg.InitialDirectory = "";
            System.Windows.Forms.DialogResult ndlgResult = dlg.ShowDialog();
            if (ndlgResult != DialogResult.OK)
            {
                return Result.Cancelled;
            }
            System.IO.StreamReader sr = new System.IO.StreamReader(dlg.FileName, System.Text.Encoding.Default);
            if (sr == null)
            {
                return Result.Cancelled;
            }
            string cLineVal = "";
            // Axes left in the shared list from an earlier run would otherwise become grids again,
            // so the list is emptied before reading.
            if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
            {
                TGsGlobal.WStates.GraphGroup.GraphHead.Clear();
            }
            while ((cLineVal = sr.ReadLine()) != null)
            {
                // Expected line format is x1,y1,x2,y2,title, separated by ASCII or full-width
                // commas. Lines of two characters or fewer after trimming, lines with fewer than
                // five fields, and lines whose first four fields do not parse as floats are
                // skipped silently; fields after the fifth are ignored. For example,
                // "0,0,6000,0,A" gives an axis from (0,0) to (6000,0) titled A.
                cLineVal = cLineVal.Trim();
                if (cLineVal.Length <= 2)
                {
                    continue;
                }
                float x1, y1, x2, y2;
                String[] cSubStr = cLineVal.Split(new Char[] { ',', '，' });
                if (cSubStr.Count() < 5)
                {
                    continue;
                }
                if (!float.TryParse(cSubStr[0], out x1))
                {
                    continue;
                }
                if (!float.TryParse(cSubStr[1], out y1))
                {
                    continue;
                }
                if (!float.TryParse(cSubStr[2], out x2))
                {
                    continue;
                }
                if (!float.TryParse(cSubStr[3], out y2))
                {
                    continue;
                }
                TEdgeAxis pAxis = new TEdgeAxis();
                // The title is stored as split, without trimming, and may be empty;
                // FormRevitAxisLine skips empty titles.
                pAxis.title = cSubStr[4];
                pAxis.x1 = x1;
                pAxis.y1 = y1;
                pAxis.x2 = x2;
                pAxis.y2 = y2;
                TGsGlobal.WStates.GraphGroup.GraphHead.AddLast(pAxis);
            }
            sr.Close();
            // Number handling on GraphGroup runs before the grid lines are created; the list is
            // cleared afterwards so parsed axes do not linger in the shared graph list.
            TGsGlobal.WStates.GraphGroup.FormRevitAxisNo();
            FormRevitAxisLine();
            if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
            {
                TGsGlobal.WStates.GraphGroup.GraphHead.Clear();
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Walks the list from First to the end, casting only entries whose GetGraphType() returns
        /// 13 to TEdgeAxis. A title already used by a grid is skipped, so once a grid is named
        /// after a title, later lines with that title add nothing. The grid runs from (x2,y2) to
        /// (x1,y1), reversed from the file order, with no extension, and is named right after
        /// creation; "0,0,6000,0,A" becomes a grid from (6000,0) to (0,0) named A.
        /// </summary>
        public void FormRevitAxisLine()
        {
            if (TGsGlobal.WStates.GraphGroup.GraphHead != null)
            {
                if (TGsGlobal.WStates.GraphGroup.GraphHead.First != null)
                {
                    TLinkedListNode<TWGraph> node = TGsGlobal.WStates.GraphGroup.GraphHead.First;
                    while (true)
                    {
                        TWGraph pGraph = node.Value;
                        if (pGraph.GetGraphType() == 13)
                        {
                            TEdgeAxis pEdgeAxis = pGraph as TEdgeAxis;
                            if (pEdgeAxis.title.Length > 0)
                            {
                                if (!HasAxisName(pEdgeAxis.title))
                                {
                                    Grid pGrid = FormALineGrid(pEdgeAxis.x2, pEdgeAxis.y2, pEdgeAxis.x1, pEdgeAxis.y1, (float)0.0, (float)0.0, 0);
                                    if (pGrid != null)
                                    {
                                        pGrid.Name = pEdgeAxis.title;
                                    }
                                }
                            }                           
                        }
                        node = node.Next;
                        if (node == null)
                        {
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Linear scan of every Grid in the active document held by TGsGlobal.States, comparing
        /// names exactly and case-sensitively; returns false when there is no active document.
        /// </summary>
        public bool HasAxisName(string cAxisNo)
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(Grid));
                foreach (Element ele in collector.ToElements())
                {
                    if (ele.GetType() == typeof(Grid))
                    {
                        if (((Grid)ele).Name == cAxisNo)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public Grid FormALineGrid(float x1, float y1, float x2, float y2, float fDeltX, float fDeltY, sbyte chFlag)
        {
            // Returns null for a near-zero-length line, where both coordinate differences are
            // under 0.1.
            if (((Math.Abs(x1 - x2) < 0.1f)) && ((Math.Abs(y1 - y2) < 0.1f)))
            {
                return null;
            }
            // chFlag selects extension by (fDeltX, fDeltY): 1 moves the start back and the end
            // forward, 2 only the start, 3 only the end, any other value none. With fDeltX = 100,
            // fDeltY = 0 and chFlag 1, x running 0..6000 becomes -100..6100.
            if (chFlag == 1)
            {
                x1 -= fDeltX; y1 -= fDeltY;
                x2 += fDeltX; y2 += fDeltY;
            }
            else if (chFlag == 2)
            {
                x1 -= fDeltX; y1 -= fDeltY;
            }
            else if (chFlag == 3)
            {
                x2 += fDeltX; y2 += fDeltY;
            }
            double cx1, cy1, cx2, cy2;
            cx1 = cx2 = cy1 = cy2 = 0.0;
            // End points are converted from user to device coordinates and the grid line is laid
            // at z = 0; Maximize3DExtents then extends the new grid's 3D extents to their maximum.
            TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref cx1, ref cy1);
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref cx2, ref cy2);
            XYZ pt1 = new XYZ(cx1, cy1, 0);
            XYZ pt2 = new XYZ(cx2, cy2, 0);
            Line pLine = Line.CreateBound(pt1, pt2);
            Grid aGrid = Grid.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLine);
            aGrid.Maximize3DExtents();
            return aGrid;
        }
    }
}

/*
 * Lets the user pick corner points in a view and creates a floor of the type currently selected in
 * a slab section-size table, or a model line when only two corners are given. BeforeSelect opens
 * the two parameter forms, prepares floor tags and shared parameters, then runs PickCornerPoint;
 * DrawElement turns the picked corners in m_pSelCornerpoint into geometry and sends them to a
 * plan-view path or a 3D path; AfterSelect closes the forms and removes the tags. The steps share
 * inherited state: the picked corners, the normalized list m_pCornerPoints and m_pELeFromSel, the
 * elements drawn so far. Each drawing is committed in the global transaction, which is then
 * restarted under the command name.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using CyriLin;


namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
    class TEleCornerSlab : TPolygonSelElement
    {
        /// <summary>
        /// Floor type read from the section table on each DrawElement call; every slab-forming path
        /// here passes it to FormASlab, so DrawElement must set it before DrawElementForPM,
        /// DrawElementFor3D or DoARealJob run.
        /// </summary>
        private FloorType m_floorType;
        /// <summary>
        /// Corner-slab parameter form, built in BeforeSelect around m_formParamTable, so the table
        /// form must exist first.
        /// </summary>
        private FormParamCornerSlab m_formParam;
        /// <summary>
        /// Section-size table form: created once in BeforeSelect, asked for its record count and
        /// current floor type in DrawElement, then disposed and nulled in AfterSelect; the
        /// finalizer closes it only when it is still set.
        /// </summary>
        private FormParamTable m_formParamTable;

        //
        public TEleCornerSlab()
        {
            m_sCommandName = "布现浇板";
            m_sPrompts.Add("点选要布置现浇板的开间[按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;            //不读取轴网图元
            m_bReadWall = false;            //不读取墙图元
            m_bReadCol = false;             //不读取柱图元
            m_bReadBeam = false;            //不读取梁图元
            m_bReadSlab = true;             //读取板图元

            m_bDelELeFromSel = false;             //选择图元后不删除选中的图元

        }
        //
        ~TEleCornerSlab()
        {
            // Finalizers run on the runtime's finalizer thread, so the forms are handed to
            // TGsGlobal.CloseOnUiThread here instead of being disposed directly.
            if (m_formParamTable != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParamTable);
                m_formParamTable = null;
            }

            //
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        //
        protected override Autodesk.Revit.UI.Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // Created only on the first call for this command instance; later calls reuse the form
            // and just make it visible again.
            if (m_formParamTable == null)
            {
                String sFloorName = "";
                String sFamilyLibDir = TGsGlobal.Application.FamilyLibDir;
                m_formParamTable = new FormParamTable(EParameterTableType.Slab, "板截面尺寸表", sFloorName, sFamilyLibDir, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            if (!m_formParamTable.Visible)
            {
                m_formParamTable.Visible = true;
            }

            //
            if (m_formParam == null)
            {
                // The table form is passed in, which is why the table block above has to run
                // first.
                m_formParam = new FormParamCornerSlab(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }
            //
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // Prepares the floor-tag size symbol and the load shared parameters before any tags
            // are formed below.
            TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_FloorTags);
            TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_FloorTags);

            // Stays null outside plan views, and FormGraphListNode is then called without a level.
            Level uplevel = null;
            if (IsPlanView())
            {
                uplevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            }

            FormGraphListNode(commandData, uplevel);
            // FormSlabSizeTag gets the generating level of the view held in GraphGroup's command
            // data, not uplevel; when it returns true, the open transaction is committed under its
            // own name and a new one is started under the command name, so the added tags are
            // saved before picking begins.
            if (TGsGlobal.States.GraphGroup.FormSlabSizeTag(TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel))
            {
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加板截面名称标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
            // The graph list is torn down and rebuilt around PickCornerPoint and torn down again
            // after it, so the tag step and the picking step each work from a list formed just for
            // them.
            DeleteGraphListNode();

            //
            FormGraphListNode(commandData, uplevel);
            // Call pick point engine
            Autodesk.Revit.UI.Result res = PickCornerPoint(commandData);

            DeleteGraphListNode();
            // Design and material shared parameters are added only after a successful pick;
            // material parameters are added for both indices 1 and 2.
            if (res == Autodesk.Revit.UI.Result.Succeeded)
            {
                TGsGlobal.States.GraphGroup.AddDesignShareParams();
                TGsGlobal.States.GraphGroup.AddMatShareParams(1);
                TGsGlobal.States.GraphGroup.AddMatShareParams(2);
            }
            return res;
        }
        //
        protected override Autodesk.Revit.UI.Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Assumes BeforeSelect created both forms; each is hidden, disposed and nulled, so the
            // finalizer has nothing left to close, and floor tags with code 44, the code
            // DrawElementForPM attaches, are then deleted.
            if (m_formParamTable.Visible)
            {
                m_formParamTable.Visible = false;
            }

            if (m_formParam.Visible)
            {
                m_formParam.Visible = false;
            }
            //
            m_formParamTable.Dispose();
            m_formParamTable = null;

            m_formParam.Dispose();
            m_formParam = null;

            //
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_FloorTags, 44);
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        //
        public override void DrawElement(ExternalCommandData commandData)
        {
            // An empty table stops the call with a message and changes nothing; with no current
            // selection m_floorType becomes null and nothing is drawn.
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return;
            }

            m_floorType = m_formParamTable.GetCurFloorType();
            if (m_floorType == null)
            {
                MessageBox.Show("没有选中截面!");
                return;
            }

            //
            int nCorner = m_pSelCornerpoint.Count;

            //
            if (nCorner <= 2)
            {
                // Up to two picked points are copied as they are; three or more go through
                // Utils.GetCornerFromCoord3d, whose result replaces m_pCornerPoints. A single
                // point gives a count of 1 and the method ends without drawing; two points give a
                // model line.
                m_pCornerPoints = new List<XYZ>();
                foreach (XYZ p in m_pSelCornerpoint)
                {
                    m_pCornerPoints.Add(p);
                }
            }
            else
            {
                List<XYZ> pTemp = new List<XYZ>();
                foreach (XYZ p in m_pSelCornerpoint)
                {
                    pTemp.Add(p);
                }

                if (m_pCornerPoints != null)
                {
                    m_pCornerPoints.Clear();
                    m_pCornerPoints = null;
                }
                m_pCornerPoints = Utils.GetCornerFromCoord3d(pTemp);
            }
            //
            int count = m_pCornerPoints.Count;
            // With two or more corners, every element in m_pELeFromSel is deleted first; the
            // previous call stored its line or slab there, so the new result replaces the old one
            // instead of adding to it.
            if (count > 1)
            {
                //              
                foreach (Element e in m_pELeFromSel)
                {
                    commandData.Application.ActiveUIDocument.Document.Delete(e.Id);
                }
                m_pELeFromSel.Clear();
                if (count == 2)
                {
                    Plane geomPlane;
                    XYZ pn, pPoint;
                    Line geomLine;
                    SketchPlane sketch;

                    // Two corners: a sketch plane is built through the first point with the normal
                    // TGsGlobal.GetANormDir returns for the two points, and a bound line is drawn
                    // on it. NewModelCurve requires the line to lie in that plane, and
                    // Line.CreateBound rejects points that are too close together.
                    pPoint = m_pCornerPoints[0];
                    //法向量
                    pn = TGsGlobal.GetANormDir(pPoint, m_pCornerPoints[1]);

                    geomPlane = Plane.CreateByNormalAndOrigin(pn, pPoint);
                    sketch = SketchPlane.Create(commandData.Application.ActiveUIDocument.Document, geomPlane);

                    geomLine = Line.CreateBound(m_pCornerPoints[0], m_pCornerPoints[1]);
                    ModelLine revitModelline = commandData.Application.ActiveUIDocument.Document.Create.
                        NewModelCurve(geomLine, sketch) as ModelLine;
                    m_pELeFromSel.AddLast(revitModelline);
                }
                else if (IsPlanView())
                {
                    // Plan views use the view's level; other views find a level from the corners
                    // themselves.
                    DrawElementForPM(commandData);
                }
                else
                {
                    // Outside plan views the graph list is built without a level around the 3D
                    // path.
                    FormGraphListNode(commandData, null);
                    DrawElementFor3D(commandData);
                    DeleteGraphListNode();
                }
                ///
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("选择边线");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }

            }
            //
        }
        //
        public void DrawElementForPM(ExternalCommandData commandData)
        {
            // Needs the active view's level, the layer information for it and a layer below it; if
            // any of them is missing, the method shows a message and returns without forming a
            // slab.
            Level levelSel = null;

            TLayerInform layerInform = null;
            TLayerInform downFloorInform = null;

            levelSel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (levelSel == null)
            {
                MessageBox.Show("当前没有视图!");
                return;
            }
            
            layerInform = TGsGlobal.States.GetLayerInformForLevel(levelSel);
            if (layerInform == null)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return;
            }
            downFloorInform = TGsGlobal.States.GetDownLayerInform(layerInform);
            if (downFloorInform == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return;
            }
            if ((Level)downFloorInform.m_ele == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return;
            }

            ///
            DeleteGraphListNode();
            // The graph list is rebuilt for the view's level just before the slab is formed.
            FormGraphListNode(commandData, levelSel);
            /////
            //
            XYZ pCoord;
            List<XYZ> pShapeCurveCoord = new List<XYZ>();
            bool bLineData = false;

            // Corners enclosing an area under 0.1 are treated as line data and reordered below.
            if (TGsGlobal.GetArea(m_pCornerPoints) < 0.1f)
            {
                bLineData = true;
            }
            //
            Floor oFloor;
            if (!bLineData)
            {
                foreach (XYZ p in m_pCornerPoints)
                {
                    // Z is made relative to the level: a corner at Z 12.0 on a level at elevation
                    // 10.0 becomes 2.0.
                    pCoord = new XYZ(p.X, p.Y, p.Z - levelSel.Elevation);
                    pShapeCurveCoord.Add(pCoord);
                }
            }
            else
            {
                //按逆序组合多线段数据
                pCoord = new XYZ(m_pCornerPoints[0].X, m_pCornerPoints[0].Y, m_pCornerPoints[0].Z - levelSel.Elevation);
                // The first point stays first and the rest follow in reverse order: corners A, B,
                // C, D become A, D, C, B.
                pShapeCurveCoord.Add(pCoord);
                for (int n = m_pCornerPoints.Count - 1; n > 0; n--)
                {
                    pCoord = new XYZ(m_pCornerPoints[n].X, m_pCornerPoints[n].Y, m_pCornerPoints[n].Z - levelSel.Elevation);
                    pShapeCurveCoord.Add(pCoord);
                }
            }

            ///
            m_pCornerPoints.Clear();
            // The level-relative list replaces m_pCornerPoints, so FormASlab and the TSlab corners
            // below receive offsets, not absolute heights.
            m_pCornerPoints = pShapeCurveCoord;
            oFloor = TGsGlobal.States.GraphGroup.FormASlab(m_floorType, levelSel, m_pCornerPoints);
            if (oFloor != null)
            {
                // Stored so the next DrawElement call deletes this slab before drawing its
                // replacement.
                m_pELeFromSel.AddLast(oFloor);
                ///
                TSlab oSlab = new TSlab();
                // A temporary TSlab gets the level, the floor and each corner converted from
                // device to user coordinates, so that it can attach a load tag with code 44; it is
                // not kept afterward.
                oSlab.m_pTopLevel = levelSel;
                foreach (XYZ p in m_pCornerPoints)
                {
                    TCoord3D pFirst2 = new TCoord3D();
                    pFirst2.x = pFirst2.y = pFirst2.z = 0.0f;
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref pFirst2.x, ref pFirst2.y, p.X, p.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref pFirst2.z, p.Z);
                    oSlab.m_pCornerpoint.AddLast(pFirst2);
                }
                oSlab.m_ele = oFloor;
                oSlab.AddLoadTag(null, 44);
                oSlab = null;

                ///
                TGsGlobal.States.GraphGroup.ChangeSizeTagType(false, false, true, false, null);
            }
            ///
            AfterDoRealJob();
        }


        //
        protected override void DoARealJob(Level downlevel, Level uplevel)
        {
            // Forms the slab on uplevel from the current corners and m_floorType; downlevel is not
            // used.
            TGsGlobal.States.GraphGroup.FormASlab(m_floorType, uplevel, m_pCornerPoints);
        }
        //
        public void DrawElementFor3D(ExternalCommandData commandData)
        {
            Level uplevel = null;

            // If the corners match no level, the method returns without drawing and without
            // calling AfterDoRealJob.
            uplevel = LookLevelForCorner(m_pCornerPoints);
            if (uplevel == null)
            {
                return;
            }
            //
            XYZ pCoord;
            List<XYZ> pShapeCurveCoord = new List<XYZ>();
            foreach (XYZ p in m_pCornerPoints)
            {
                // Z is made relative to the found level's elevation, as in the plan path.
                pCoord = new XYZ(p.X, p.Y, p.Z - uplevel.Elevation);
                pShapeCurveCoord.Add(pCoord);
            }
            ///
            m_pCornerPoints.Clear();
            m_pCornerPoints = pShapeCurveCoord;
            ///
            Floor oFloor;
            oFloor = TGsGlobal.States.GraphGroup.FormASlab(m_floorType, uplevel, m_pCornerPoints);
            if (oFloor != null)
            {
                m_pELeFromSel.AddLast(oFloor);
            }
            //
            AfterDoRealJob();
        }
        ///
        //
        //
        private Level LookLevelForCorner(List<XYZ> pCornerPoints)
        {
            // Chooses a level for the corner ring. The first loop treats the outline as flat only
            // if every pair of neighbours, with the last point wrapping to the first, differs in Z
            // by at most 0.1.
            Level oNewLevel = null;
            Level oLevel;
            float fOldZCoord = 0.0f;
            bool bAllZCoordSame = true;

            //
            for (int n = 0; n < pCornerPoints.Count; n++)
            {
                int m = n + 1;
                if (n == pCornerPoints.Count - 1)
                {
                    m = 0;
                }
                //
                if (System.Math.Abs(pCornerPoints[n].Z - pCornerPoints[m].Z) > 0.1)
                {
                    bAllZCoordSame = false;
                    break;
                }
            }

            ///
            float zCoord = 0.0f;
            // These three values are reused across iterations as ref targets of DeviceToUser.
            float xCoord, yCoord; xCoord = yCoord = zCoord;
            // Edge midpoints are tried first and corners second. For a flat outline, the first
            // point FindLevelForCoord3D matches is returned at once; otherwise the match with the
            // highest user Z is kept.
            for (int n = 0; n < pCornerPoints.Count; n++)
            {
                int m = n + 1;
                if (n == pCornerPoints.Count - 1)
                {
                    m = 0;
                }
                //
                double dblX, dblY, dblZ;
                dblX = 0.5 * (pCornerPoints[n].X + pCornerPoints[m].X);
                dblY = 0.5 * (pCornerPoints[n].Y + pCornerPoints[m].Y);
                dblZ = 0.5 * (pCornerPoints[n].Z + pCornerPoints[m].Z);
                //
                TGsGlobal.States.GraphGroup.DeviceToUser(ref xCoord, ref yCoord, dblX, dblY);
                TGsGlobal.States.GraphGroup.DeviceToUser(ref zCoord, dblZ);
                //

                //
                oLevel = TGsGlobal.States.GraphGroup.FindLevelForCoord3D(xCoord, yCoord, zCoord);
                if (oLevel != null)
                {
                    if (bAllZCoordSame)
                    {
                        return oLevel;
                    }
                    else
                    {
                        if (oNewLevel == null)
                        {
                            oNewLevel = oLevel;
                            fOldZCoord = zCoord;
                        }
                        else
                        {
                            // A later match replaces the kept level only when it is more than 0.1
                            // higher. For example, midpoints at Z 0, 1.5, 3, 1.5 that all match: 0
                            // is kept, then 1.5 replaces it, then 3, and the last 1.5 does not.
                            if (zCoord > fOldZCoord + 0.1f)
                            {
                                oNewLevel = oLevel;
                                fOldZCoord = zCoord;
                            }
                        }
                    }
                }
            }

            ///
            for (int n = 0; n < pCornerPoints.Count; n++)
            {
                double dblX, dblY, dblZ;
                dblX = pCornerPoints[n].X;
                dblY = pCornerPoints[n].Y;
                dblZ = pCornerPoints[n].Z;
                //
                TGsGlobal.States.GraphGroup.DeviceToUser(ref xCoord, ref yCoord, dblX, dblY);
                TGsGlobal.States.GraphGroup.DeviceToUser(ref zCoord, dblZ);
                //

                //
                oLevel = TGsGlobal.States.GraphGroup.FindLevelForCoord3D(xCoord, yCoord, zCoord);
                if (oLevel != null)
                {
                    if (bAllZCoordSame)
                    {
                        return oLevel;
                    }
                    else
                    {
                        if (oNewLevel == null)
                        {
                            oNewLevel = oLevel;
                            fOldZCoord = zCoord;
                        }
                        else
                        {
                            if (zCoord > fOldZCoord + 0.1f)
                            {
                                oNewLevel = oLevel;
                                fOldZCoord = zCoord;
                            }
                        }
                    }
                }
            }

            // Null when nothing matched, including an empty list, for which neither loop runs.
            return oNewLevel;
        }

    }


}

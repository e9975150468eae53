/*
 * Runs the eccentric-alignment command (偏心对齐), which aligns walls, columns and beams to a chosen
 * reference element. BeforeSelect shows a parameter form, installs the selection filter, clears
 * m_pEle and calls PickAGJ. PickAGJ picks the reference element and, when m_bEdgeJust is set, a
 * side point stored in m_fJustX/m_fJustY. Selections made afterwards reach SingleProcess or
 * RectProcess, which locate the reference's graph node, compute its centre and pass everything to
 * GraphGroup. Do repeats the selection while m_bEdgeToCenter is set, and AfterSelect disposes the
 * form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using PrivoNiaTools;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]	
    class TElePXDQ : TSelectPointElement//偏心对齐
    {
        /// <summary>
        /// Read by Do after each pass; when true it is cleared and PickAGJ runs again before the
        /// next pass.
        /// </summary>
        static public bool m_bEdgeToCenter=false;
        /// <summary>
        /// When true, PickAGJ also asks for a point that decides which edge aligns; the value is
        /// passed to every alignment call.
        /// </summary>
        static public bool m_bEdgeJust = true;
        /// <summary>
        /// Set at each reference-pick attempt and cleared only when that pick is cancelled.
        /// </summary>
        static public bool m_bPickAElement=false;
        /// <summary>
        /// A cancel of the reference pick while this is set repeats the pick instead of ending the
        /// command.
        /// </summary>
        static public bool m_bChangingSelectMethod1=false;
        /// <summary>
        /// The same rule as m_bChangingSelectMethod1, applied to the side-point pick.
        /// </summary>
        static public bool m_bChangingSelectMethod2 = false;
        /// <summary>
        /// The reference element from PickAGJ; BeforeSelect nulls it, and SingleProcess and
        /// RectProcess dereference it, so they depend on PickAGJ having succeeded.
        /// </summary>
        public Element m_pEle;
        /// <summary>
        /// Set to 0 in the constructor and overwritten only by a side-point pick, so with
        /// m_bEdgeJust off they keep whatever value they last held.
        /// </summary>
        public float m_fJustX;
        public float m_fJustY;    
        FormParamJust m_formParam;
        /// <summary>
        /// Prompts at indices 3 and 4 are the ones PickAGJ uses for the reference element and the
        /// side point; slabs are not read.
        /// </summary>
        public TElePXDQ()
        {
            m_sCommandName = "偏心对齐墙、柱和梁";
            m_sPrompts.Add("单选要偏心对齐的墙、柱和梁[按ESC键退出]");
            m_sPrompts.Add("窗选要偏心对齐的墙、柱和梁[按ESC键退出]");
            m_sPrompts.Add("交选要偏心对齐的墙、柱和梁[按ESC键退出]");
            m_sPrompts.Add("单选偏心对齐参考的墙、柱和梁[按ESC键退出]");
            m_sPrompts.Add("指定一点确定哪边对齐[按ESC键退出]");
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = false;
            m_fJustX = m_fJustY = 0;
        }

        ~TElePXDQ()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        /// <summary>
        /// Loops until a pick resolves to an element; only a cancel exits early. When m_bEdgeJust
        /// is set, a second loop then asks for the side point, and any failure there returns
        /// Cancelled.
        /// </summary>
        public Result   PickAGJ(ExternalCommandData commandData)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Selection sel;
            Document doc;
            doc = uidoc.Document;
            sel = uidoc.Selection;
            Reference refer;

            while (true)
            {
                m_bPickAElement = true;
                refer = null;
                try
                {
                    // m_selFilter must be set before this call; BeforeSelect does so just before
                    // calling here.
                    refer = sel.PickObject(ObjectType.Element, m_selFilter, m_sPrompts.ElementAt(3));
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    if (m_bChangingSelectMethod1)
                    {
                        m_bChangingSelectMethod1 = false;                       
                        continue;
                    }
                    m_bPickAElement = false;
                    return Result.Cancelled;
                }
                catch (System.Exception)
                {
                    // Errors other than a cancel leave refer null, so the loop prompts again
                    // rather than aborting.
                    refer = null;
                }
                if (refer != null)
                {
                    Element ele = doc.GetElement(refer);
                    if (ele != null)
                    {
                        m_pEle = ele;
                        break;
                    }
                }                
            }

            if (m_bEdgeJust)
            {               
                XYZ p;
                while (true)
                {
                    p = null;
                    try
                    {
                        p = sel.PickPoint(m_sPrompts.ElementAt(4));
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        if (m_bChangingSelectMethod2)
                        {
                            m_bChangingSelectMethod2 = false;
                            continue;
                        }
                        return Result.Cancelled;
                    }
                    catch (System.Exception)
                    {
                        
                        return Result.Cancelled;
                    }
                    break;
                }
                // p is never null here, because every path without a point returns or continues;
                // only x and y are used.
                TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fJustX, ref m_fJustY, p.X, p.Y);  
            }
            return Result.Succeeded;
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam == null)
            {
                m_formParam = new FormParamJust(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
                    
            // Installs the filter before PickAGJ needs it, and nulls m_pEle so no reference from
            // an earlier run is kept.
            SetSelFilter();
            m_pEle = null;
            return   PickAGJ(commandData);          
        }

        /// <summary>
        /// Assumes BeforeSelect created the form; it is hidden, disposed and nulled so the next run
        /// creates a new one.
        /// </summary>
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam.Visible)
            {
                m_formParam.Visible = false;
            }
            m_formParam.Dispose();
            m_formParam = null;
            return Result.Succeeded;
        }

        /// <summary>
        /// Plan views use DoForPM. Other views build graph nodes for all levels, process in 3D and
        /// delete the nodes. A further pass with a fresh PickAGJ happens only when m_bEdgeToCenter
        /// was set, and the result is Succeeded either way.
        /// </summary>
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {           
            do
            {
                if (TElement.IsPlanView())//平面视图下
                {
                    DoForPM(commandData, ref message, elements);
                }
                else//3d立面
                {
                    FormGraphListNode(commandData, null);
                    DoFor3D(commandData, ref message, elements);
                    DeleteGraphListNode();
                }
                if (!m_bEdgeToCenter)
                {
                    break;
                }
                else
                {
                    m_bEdgeToCenter = false;
                }
            } while (PickAGJ(commandData) != Result.Cancelled);

            return Result.Succeeded;
        }

        /// <summary>
        /// The centre of the reference is the midpoint of a wall's top coordinates or a beam's end
        /// points; a wall from (0,0) to (4,2) gives (2,1). A column uses its m_UpCoord. Then
        /// column, wall and beam are tried in turn until one reports a hit.
        /// </summary>
        protected override Result SingleProcess(float x, float y, Level downlevel, Level  uplevel)
        {
            Result result = Result.Succeeded;

            //找中心线
            TLinkedListNode<TGraph> bpNode = null;
            Element ele = m_pEle;
            float fCenterX, fCenterY;
            fCenterX = fCenterY = 0;           
            // The exact type test means subclasses of Wall or FamilyInstance are not matched, and
            // bpNode stays null.
            if (ele.GetType() == typeof(Wall))
            {
                bpNode = TGsGlobal.States.GraphGroup.GetWallNodeForEle(ele);
                if (bpNode != null)
                {
                    fCenterX = 0.5f * (((TLineWall)bpNode.Value).m_cUpCoord1.x + ((TLineWall)bpNode.Value).m_cUpCoord2.x);
                    fCenterY = 0.5f * (((TLineWall)bpNode.Value).m_cUpCoord1.y + ((TLineWall)bpNode.Value).m_cUpCoord2.y);
                }
            }
            else if (ele.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance pInst = (FamilyInstance)ele;
                if (pInst.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                {
                    bpNode = TGsGlobal.States.GraphGroup.GetBeamNodeForEle(ele);
                    if (bpNode != null)
                    {
                        fCenterX = 0.5f * (((TLineBeam)bpNode.Value).m_End1.x + ((TLineBeam)bpNode.Value).m_End2.x);
                        fCenterY = 0.5f * (((TLineBeam)bpNode.Value).m_End1.y + ((TLineBeam)bpNode.Value).m_End2.y);
                    }
                }
                else if (pInst.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    bpNode = TGsGlobal.States.GraphGroup.GetColNodeForEle(ele);
                    if (bpNode != null)
                    {
                        fCenterX = ((TO)bpNode.Value).m_UpCoord.x;
                        fCenterY = ((TO)bpNode.Value).m_UpCoord.y;
                    }
                }
            }
            // If the reference has no graph node, nothing is aligned and the pick is silently
            // ignored.
            if (bpNode != null)
            {
                //平面上找柱
                if (!TGsGlobal.States.GraphGroup.SinglePXDQPMCol(x, y, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY))
                {
                    //平面上找墙
                    if (!TGsGlobal.States.GraphGroup.SinglePXDQPMWall(x, y, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY))
                    {
                        //平面上找梁
                        TGsGlobal.States.GraphGroup.SinglePXDQPMBeam(x, y, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The centre is computed as in SingleProcess, but all three categories are aligned inside
        /// the rectangle rather than stopping at the first hit.
        /// </summary>
        protected override Result RectProcess(float x1, float y1,
                                            float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            TLinkedListNode<TGraph> bpNode =null;
            Element ele = m_pEle;
            float fCenterX, fCenterY;
            fCenterX = fCenterY = 0;

            if (ele.GetType() == typeof(Wall))
            {
                bpNode = TGsGlobal.States.GraphGroup.GetWallNodeForEle(ele);
                if (bpNode != null)
                {
                    fCenterX = 0.5f * (((TLineWall)bpNode.Value).m_cUpCoord1.x + ((TLineWall)bpNode.Value).m_cUpCoord2.x);
                    fCenterY = 0.5f * (((TLineWall)bpNode.Value).m_cUpCoord1.y + ((TLineWall)bpNode.Value).m_cUpCoord2.y);
                }
            }
            else if (ele.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance pInst = (FamilyInstance)ele;
                if (pInst.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                {
                    bpNode = TGsGlobal.States.GraphGroup.GetBeamNodeForEle(ele);
                    if (bpNode != null)
                    {
                        fCenterX = 0.5f * (((TLineBeam)bpNode.Value).m_End1.x + ((TLineBeam)bpNode.Value).m_End2.x);
                        fCenterY = 0.5f * (((TLineBeam)bpNode.Value).m_End1.y + ((TLineBeam)bpNode.Value).m_End2.y);
                    }
                }
                else if (pInst.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    bpNode = TGsGlobal.States.GraphGroup.GetColNodeForEle(ele);
                    if (bpNode != null)
                    {
                        fCenterX = ((TO)bpNode.Value).m_UpCoord.x;
                        fCenterY = ((TO)bpNode.Value).m_UpCoord.y;
                    }
                }
            }
            if (bpNode != null)
            {
                //平面上找柱
               TGsGlobal.States.GraphGroup.RectPXDQCol(x1, y1, x2, y2, bRectCross, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY);
               //平面上找墙
               TGsGlobal.States.GraphGroup.RectPXDQWall(x1, y1, x2, y2, bRectCross, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY);
               //平面上找梁
               TGsGlobal.States.GraphGroup.RectPXDQBeam(x1, y1, x2, y2, bRectCross, uplevel, m_bEdgeJust, bpNode.Value, fCenterX, fCenterY, m_fJustX, m_fJustY);
            }
            return Result.Succeeded;
        }

        public override void SetSelFilter()
        {
            m_selFilter = new TSelColWallBeamSelectionFilter();
        }

        /// <summary>
        /// Columns are accepted as they are, but walls and beams only when their location curve is
        /// a straight Line, so arc walls and curved beams cannot be picked.
        /// </summary>
        public class TSelColWallBeamSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                //可以选择柱
                if (ele.GetType() == typeof(FamilyInstance) &&
                    ((FamilyInstance)ele).StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    return true;
                }
                //可以选择墙
                if (ele.GetType() == typeof(Wall))
                {
                    Wall boundEle = ((Wall)ele);
                    Location location = ele.Location;
                    LocationCurve lc = (LocationCurve)location;
                    Curve cur = lc.Curve;
                    Line l = cur as Line;
                    if (l != null)
                    {
                        return true;
                    }
                }
                else if (ele.GetType() == typeof(FamilyInstance) &&
                    ((FamilyInstance)ele).StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)//可以选择梁
                {
                    if ((ele.Location as LocationCurve).Curve as Line != null)
                    {
                        return true;
                    }
                }
                return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                // Refusing references limits picking to whole elements.
                return false;
            }
        }
    }
}

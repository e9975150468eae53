/*
 * Opens the layer-information form on the global m_pLayerInformHead. Only when it closes with OK
 * does it build a 3D view and restyle it by category. Columns, walls, structural framing and
 * floors get a fill colour, light-grey lines and a surface transparency, stairs are unhidden and
 * generic models are made partly transparent. The overrides of IsLegalViewForCommand,
 * SwitchToDefaultView and BeforeSelect all return success without doing anything. Each category
 * block reads the view's current overrides, changes them and writes the same settings object back.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
    internal class TEleLayerInform : TElement
    {
        public TEleLayerInform()
        {
            base.m_sCommandName = "各层信息";
            base.m_bAllWindow = true;
            base.m_bReadAxis = false;
            base.m_bReadWall = false;
            base.m_bReadCol = false;
            base.m_bReadBeam = false;
            base.m_bReadSlab = false;
            base.m_bNeedDefaultView = false;
        }

        /// <summary>
        /// Returns true for any document and view, whatever bWarn is, so no warning is ever raised
        /// here.
        /// </summary>
        public override bool IsLegalViewForCommand(Document document, bool bWarn = false)
        {
            return true;
        }

        /// <summary>
        /// Reports success without changing the active view.
        /// </summary>
        public override bool SwitchToDefaultView(UIDocument uiDoc)
        {
            return true;
        }

        /// <summary>
        /// Nothing is prepared before selection; the result is always Succeeded.
        /// </summary>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            return Result.Succeeded;
        }

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FormLayerInform FormLayerInform1 = new FormLayerInform(PrivoNia.TGsGlobal.States.m_pLayerInformHead);
            System.Windows.Forms.DialogResult dialogResult = FormLayerInform1.ShowDialog();
            // A closed modal form is not disposed by Close; disposed here, on this thread, it is not left to its finalizer at exit.
            FormLayerInform1.Dispose();
            // Cancelling the form, or closing it any way other than OK, is not an error: the
            // command ends as Succeeded without creating the view.
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return Result.Succeeded;
            }
            // Every override below is applied to this new view, not to the view that was active.
            var view3d = RENVEVEL.CreateView3D(commandData.Application.ActiveUIDocument.Document, "三维视图");

            var fillerCol = new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document);
            fillerCol.OfClass(typeof(FillPatternElement));
            // First throws InvalidOperationException when the document has no solid fill pattern.
            // The as-cast always succeeds because OfClass limits the collector to
            // FillPatternElement.
            FillPatternElement solidFill = fillerCol.First(m => (m as FillPatternElement).GetFillPattern().IsSolidFill) as FillPatternElement;

            ElementId catStructColumns = new ElementId(BuiltInCategory.OST_StructuralColumns);
            // Starting from the view's current overrides keeps the settings not changed below,
            // because SetCategoryOverrides replaces the whole set for the category.
            OverrideGraphicSettings pOverrideGraphicSettings = view3d.GetCategoryOverrides(catStructColumns);
            // pColor is the light grey used for the cut and projection lines of every styled
            // category; col1 is the fill colour for structural columns.
            Color pColor = new Color(220, 220, 220);
            Color col1 = new Color(0, 210, 210);
            // The solid pattern and the colour go through TGsGlobal helpers that take the settings
            // by ref; the same settings object is what SetCategoryOverrides receives at the end of
            // the block.
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetProjectionFillColor(col1, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillColor(col1, ref pOverrideGraphicSettings);
            pOverrideGraphicSettings.SetCutLineColor(pColor);
            pOverrideGraphicSettings.SetProjectionLineColor(pColor);
            // Revit takes surface transparency from 0 to 100; 20 leaves columns mostly opaque.
            pOverrideGraphicSettings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(catStructColumns, pOverrideGraphicSettings);

            ElementId catWalls = new ElementId(BuiltInCategory.OST_Walls);
            pOverrideGraphicSettings = view3d.GetCategoryOverrides(catWalls);
            Color col2 = new Color(0, 123, 0);
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetProjectionFillColor(col2, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillColor(col2, ref pOverrideGraphicSettings);
            pOverrideGraphicSettings.SetCutLineColor(pColor);
            pOverrideGraphicSettings.SetProjectionLineColor(pColor);
            // Only walls and floors also call the helpers that set both fill patterns visible; the
            // column and framing blocks skip them.
            PrivoNia.TGsGlobal.GS_SetCutFillPatternVisible(true, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternVisible(true, ref pOverrideGraphicSettings);
            pOverrideGraphicSettings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(catWalls, pOverrideGraphicSettings);

            // Structural framing gets col3 fills with the same grey lines and transparency 20 as
            // columns.
            ElementId catStructuralFraming = new ElementId(BuiltInCategory.OST_StructuralFraming);
            pOverrideGraphicSettings = view3d.GetCategoryOverrides(catStructuralFraming);
            Color col3 = new Color(0, 128, 192);
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetProjectionFillColor(col3, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillColor(col3, ref pOverrideGraphicSettings);
            pOverrideGraphicSettings.SetCutLineColor(pColor);
            pOverrideGraphicSettings.SetProjectionLineColor(pColor);
            pOverrideGraphicSettings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(catStructuralFraming, pOverrideGraphicSettings);

            ElementId catFloors = new ElementId(BuiltInCategory.OST_Floors);
            pOverrideGraphicSettings = view3d.GetCategoryOverrides(catFloors);
            Color col4 = new Color(200, 200, 200);
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillPatternId(ref solidFill, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetProjectionFillColor(col4, ref pOverrideGraphicSettings);
            PrivoNia.TGsGlobal.GS_SetCutFillColor(col4, ref pOverrideGraphicSettings);
            pOverrideGraphicSettings.SetCutLineColor(pColor);
            pOverrideGraphicSettings.SetProjectionLineColor(pColor);
            // Floors get 80, far more see-through than the 20 used for the other categories, so
            // elements behind a slab stay visible in the 3D view.
            pOverrideGraphicSettings.SetSurfaceTransparency(80);
            PrivoNia.TGsGlobal.GS_SetCutFillPatternVisible(true, ref pOverrideGraphicSettings);  // make the fill pattern visible
            PrivoNia.TGsGlobal.GS_SetProjectionFillPatternVisible(true, ref pOverrideGraphicSettings);
            view3d.SetCategoryOverrides(catFloors, pOverrideGraphicSettings);

            // The Category object is fetched only for its Id, which SetCategoryHidden needs;
            // passing false makes stairs visible in the new view.
            Category stairsCategory = commandData.Application.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_Stairs];  //set the stairs to show
            view3d.SetCategoryHidden(stairsCategory.Id, false);
            // Generic models only get transparency 20; their fill and line settings stay as read
            // from the view.
            ElementId catGenericModel = new ElementId(BuiltInCategory.OST_GenericModel);
            pOverrideGraphicSettings = view3d.GetCategoryOverrides(catGenericModel);
            pOverrideGraphicSettings.SetSurfaceTransparency(20);
            view3d.SetCategoryOverrides(catGenericModel, pOverrideGraphicSettings);

            return Result.Succeeded;
        }
    }
}

// Stand-in for Revit's API: the contents of a new project (the stand-in's template: levels, plan views, the system types the add-in looks up).
using System.Linq;
using Autodesk.Revit.DB.Structure;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Seeds a new document with the items the add-in looks up by name: view family types, fill
    /// patterns, a concrete material, wall, floor, text, rebar and stair types, two levels each
    /// with a structural plan, and an isometric 3D view. It then makes the first plan view active.
    /// </summary>
    static class Template
    {
        internal static void Seed(Document d)
        {
            var cats = d.Settings.Categories; const double mm = 1 / 304.8;
            T Type<T>(string name, BuiltInCategory? c = null) where T : ElementType, new() => d.Add(new T { Name = name, Category = c == null ? null : cats.get_Item(c.Value) });
            foreach (ViewFamily f in new[] { ViewFamily.FloorPlan, ViewFamily.StructuralPlan, ViewFamily.Section, ViewFamily.ThreeDimensional, ViewFamily.Drafting, ViewFamily.Schedule })
            { var t = Type<ViewFamilyType>(f.ToString()); t.ViewFamily = f; }
            var solid = FillPatternElement.Create(d, new FillPattern("实体填充", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView));
            FillPatternElement.Create(d, new FillPattern("上对角线", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, System.Math.PI / 4, 3 * mm));
            var fr = Type<FilledRegionType>("纯黑色"); fr.FillPatternId = solid.Id;
            var mat = (Material)d.GetElement(Material.Create(d, "混凝土"));
            var wt = Type<WallType>("常规 - 200mm", BuiltInCategory.OST_Walls); wt.m_structure = CompoundStructure.CreateSingleLayerCompoundStructure(MaterialFunctionAssignment.Structure, 200 * mm, mat.Id);
            var ft = Type<FloorType>("常规 - 150mm", BuiltInCategory.OST_Floors); ft.m_structure = CompoundStructure.CreateSingleLayerCompoundStructure(MaterialFunctionAssignment.Structure, 150 * mm, mat.Id);
            var tn = Type<TextNoteType>("3.5mm 仿宋", BuiltInCategory.OST_TextNotes); tn.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(3.5 * mm); tn.get_Parameter(BuiltInParameter.TEXT_FONT).Set("仿宋");
            d.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, tn.Id);
            var ah = Type<ElementType>("对角线 3mm"); ah.m_familyName = "箭头";   // arrowhead, its style (TICK_MARK_STRIKE_THROUGH) shown as text
            ah.get_Parameter(BuiltInParameter.TICK_MARK_STRIKE_THROUGH).Set("对角线");
            d.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, Type<DimensionType>("线性尺寸标注样式").Id);
            foreach (var s in new[] { "8 HPB300", "10 HRB400", "12 HRB400", "14 HRB400", "16 HRB400", "18 HRB400", "20 HRB400", "22 HRB400", "25 HRB400", "6 HRB400", "8 HRB400" })
                Type<RebarBarType>(s, BuiltInCategory.OST_Rebar).BarDiameter = int.Parse(s.Split(' ')[0]) * mm;
            Type<RebarHookType>("标准 - 90 度", BuiltInCategory.OST_Rebar); Type<RebarHookType>("标准 - 135 度", BuiltInCategory.OST_Rebar).HookAngle = System.Math.PI * 0.75;
            Type<RebarCoverType>("内部"); Type<AreaLoadType>("面荷载1");
            var st = Type<Architecture.StairsType>("整体浇筑楼梯", BuiltInCategory.OST_Stairs);
            st.RunType = Type<Architecture.StairsRunType>("150mm 结构深度").Id; st.LandingType = Type<Architecture.StairsLandingType>("300mm 厚度").Id;
            var planType = d.ElementsOf<ViewFamilyType>().First(t => t.ViewFamily == ViewFamily.StructuralPlan);
            for (int i = 0; i < 2; i++) { var l = Level.Create(d, i * 3000 * mm); l.Name = "标高 " + (i + 1); ViewPlan.Create(d, planType.Id, l.Id); }
            View3D.CreateIsometric(d, d.ElementsOf<ViewFamilyType>().First(t => t.ViewFamily == ViewFamily.ThreeDimensional).Id).Name = "{三维}";
            d.ActiveView = d.ElementsOf<ViewPlan>().First();
        }
    }
}

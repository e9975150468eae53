// Stand-in for Revit's API (enumerations of Autodesk.Revit.DB), written from the add-in's callers.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Enumerations of the Revit database API, each holding only the members the add-in uses. The
    /// integers assigned here belong to this stub and need not equal Revit's. Members such as the
    /// wall and floor categories carry different numbers in Revit, so a raw integer saved or
    /// compared against these values will not match the real API.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_DetailComponents = -2000100, OST_FloorTags = -2005026, OST_Floors = -2000102, OST_GenericAnnotation = -2000103,
        OST_GenericModel = -2000200, OST_GenericModelTags = -2000105, OST_IOSCloudCallout = -2000106, OST_IOSDetailGroups = -2000107,
        OST_Levels = -2000108, OST_Lines = -2000109, OST_Materials = -2000110, OST_MultiCategoryTags = -2000111, OST_NormalRebar = -2000112,
        OST_Rebar = -2000113, OST_RebarTags = -2000114, OST_Sections = -2000115, OST_Stairs = -2000116, OST_StructConnectionTags = -2005028,
        OST_StructConnections = -2000118, OST_StructuralColumnTags = -2000119, OST_StructuralColumns = -2000120,
        OST_StructuralFoundationTags = -2000121, OST_StructuralFraming = -2000122, OST_StructuralFramingTags = -2000123, OST_TextNotes = -2000124,
        OST_Viewers = -2000125, OST_WallTags = -2000126, OST_Walls = -2000127, OST_ViewportLabel = -2000128, OST_Viewports = -2000129
       
       
    }
    /// <summary>
    /// Like the categories, this is a small subset with numbers chosen for this stub;
    /// Parameter.BuiltIn reads these members' names, not their values, to decide storage and unit.
    /// </summary>
    public enum BuiltInParameter
    {
        INVALID = -1, ALL_MODEL_MARK = -1001105, WALL_USER_HEIGHT_PARAM = -1001106, FLOOR_ATTR_THICKNESS_PARAM = -1001107, WALL_STRUCTURAL_SIGNIFICANT = -1001108, VIEWPORT_ATTR_LABEL_TAG = -1001100,
        ALL_MODEL_FAMILY_NAME = -1001000, CHAMFER_ANGLE = -1001001, COLUMN_AUTOMATIC_HEIGHT_ABOVE_TOP_LEVEL = -1001002,
        COLUMN_AUTOMATIC_HEIGHT_BASELEVEL = -1001003, COLUMN_AUTOMATIC_HEIGHT_TOPLEVEL = -1001004, DATUM_OFFSET_PARAM = -1001005,
        DIM_BACKGROUND = -1001006, DIM_ELIMINATE_DUP_TICKS_MAT = -1001007, DIM_FORCE_CENTERED_LEADER_CONDITION = -1001008, DIM_LEADER_MODE = -1001009,
        DIM_LEADER_SYMBOL = -1001010, DIM_LEADER_TAIL_TICK = -1001011, DIM_LEADER_TEXT_POSITION = -1001012, DIM_LINE_STYLE = -1001013,
        DIM_LINE_TICK = -1001014, DIM_NOTE_LINE_STYLE = -1001015, DIM_SINGLE_OFFSET_COMMON_MULTICATEGORY = -1001016,
        DIM_TEXT_CRAWL_AMOUNT_BELOW = -1001017, DIM_TEXT_POSITION_MODE = -1001018, DIM_TO_DIM_INTERSECTION_MASK = -1001019,
        ELEM_PARTITION_PARAM = -1001020, FAMILY_BASE_LEVEL_OFFSET_PARAM = -1001021, FAMILY_BASE_LEVEL_PARAM = -1001022,
        FAMILY_LEVEL_OFFSET_PARAM = -1001023, FAMILY_LEVEL_PARAM = -1001024, FAMILY_ROTATION_PARAM = -1001360,
        FAMILY_TOP_LEVEL_OFFSET_PARAM = -1001026, FAMILY_TOP_LEVEL_PARAM = -1001351, FLOOR_HEIGHTABOVELEVEL_PARAM = -1001028,
        HOST_AREA_COMPUTED = -1001029, HOST_VOLUME_COMPUTED = -1001030, INSTANCE_ELEVATION_PARAM = -1001031, INSTANCE_REFERENCE_LEVEL_PARAM = -1001383,
        INSTANCE_STARTJUST_PARAM = -1001033, LEADER_LINE = -1001034, LEVEL_PARAM = -1001952, LINE_PEN = -1001036, MODELPATTERN_COLOR_PARAM = -1001037,
        MODELPATTERN_FOREGROUND_PARAM = -1001038, MODELPATTERN_ID_PARAM = -1001039, MODEL_GRAPHICS_STYLE = -1001040, REBAR_BAR_DIAMETER = -1001041,
        REBAR_COVER_STATE_DECISION_METHOD = -1001042, REBAR_SHAPE_PARAM_OVERALL_LENGTH = -1001043, REFERENCING_SHEET = -1001044,
        SCHEDULE_BASE_LEVEL_PARAM = -1001045, SCHEDULE_LEVEL_PARAM = -1001046, SCHEDULE_TOP_LEVEL_PARAM = -1001047,
        SECTION_PARTIAL_VIEW_BUNDLING_NUMBER = -1001048, STAIRS_BASE_LEVEL_PARAM = -1001049, STAIRS_BASE_OFFSET = -1001050,
        STAIRS_RISER_NUMBER = -1001051, STAIRS_RISER_OFFSET_FROM_FLOOR = -1001052, STAIRS_TOP_OFFSET = -1001053,
        STRUCTURAL_BEAM_END0_ELEVATION = -1001054, STRUCTURAL_BEAM_END1_ELEVATION = -1001055, STRUCTURAL_BEAM_END_EXTENSION_TRIM = -1001056,
        STRUCTURAL_BEAM_END_LEVEL_OFFSET_PARAM = -1001057, STRUCTURAL_BEAM_START_LEVEL_OFFSET_PARAM = -1001058, STRUCTURAL_BEND_DIR_ANGLE = -1001059,
        STRUCTURAL_ELEVATION_AT_BOTTOM = -1001060, STRUCTURAL_ELEVATION_AT_TOP = -1001061, STRUCTURAL_ELEVATION_AT_TOP_OFFSET_VALUE = -1001062,
        STRUCTURAL_FLOOR_CORE_THICKNESS = -1001063, STRUCTURAL_ROLE_PROPERTY = -1001064, STRUCT_BEAM_LOCATION_LINE = -1001065,
        SYMBOL_FAMILY_NAME_PARAM = -1001066, SYMBOL_NAME_PARAM = -1001067, SYSTEM_PANEL_AREA = -1001068, TEXT_BACKGROUND_GAP = -1001069,
        TEXT_COLOR_1 = -1001070, TEXT_FONT = -1001071, TEXT_SIZE = -1001072, TEXT_STYLE_BOLD = -1001073, TEXT_STYLE_ITALIC = -1001074,
        TEXT_STYLE_UNDERLINE = -1001075, TEXT_TAB_SIZE = -1001076, TEXT_WIDTH_SCALE = -1001077, TICK_MARK = -1001078,
        TICK_MARK_DISPLAY_SIZE = -1001079, TICK_MARK_STRIKE_THROUGH = -1001080, VIEWER_BOUND_OFFSET_FAR = -1001081, VIEWER_CROP_REGION = -1001082,
        VIEWER_DETAIL_NUMBER = -1005114, VIEWER_NAME = -1001084, VIEWER_PART_VISIBILITY = -1001085, VIEWER_SHEET_NUMBER = -1001086,
        VIEWER_SUBTITLE_TEXT = -1001087, VIEWER_SUBTYPE = -1001088, VIEWER_TITLE = -1001089, VIEWER_VOLUME_OF_INTEREST_CROP = -1001090,
        VIEWPORT_DETAIL_NUMBER = -1001091, VIEW_DESCRIPTION = -1001092, VIEW_DETAIL_LEVEL = -1001093, VIEW_NAME = -1001094,
        VIEW_REFERENCING_DETAIL = -1001095, VIEW_REFERENCING_SHEET = -1001096, VIEW_SHAPE_TYPE = -1001097, WALL_BASE_CONSTRAINT = -1001098,
        WALL_BASE_OFFSET = -1001099, WALL_HEIGHT_TYPE = -1001103, WALL_KEY_REF_PARAM = -1001101, WALL_TOP_OFFSET = -1001102,
        Z_JUSTIFICATION = -1152364, START_JOIN_CUTBACK = -1152357, END_JOIN_CUTBACK = -1152358, Z_OFFSET_VALUE = -1001104, Y_JUSTIFICATION = -1001109, Y_OFFSET_VALUE = -1001110
    }
    public enum DisplayStyle { Wireframe, HLR, Shading, ShadingWithEdges, Rendering, Realistic, FlatColors, RealisticWithEdges }
    public enum ElementTypeGroup { TextNoteType, DimensionType, LinearDimensionType }
    public enum FailureProcessingResult { Continue, ProceedWithRollBack, ProceedWithCommit }
    public enum FailureSeverity { None, Warning, Error }
    public enum FillPatternHostOrientation { ToView, ToHost }
    public enum FillPatternTarget { Drafting }
    public enum GraphicsStyleType { Projection }
    public enum HorizontalTextAlignment { Left, Center, Right }
    public enum LinePatternSegmentType { Space = 1, Dot = 2 }
    public enum MaterialFunctionAssignment { Structure = 1 }
    public enum PlanViewPlane { CutPlane, BottomClipPlane, ViewDepthPlane, TopClipPlane }
    public enum ScheduleFieldDisplayType { Standard, Totals }
    public enum ScheduleFilterType { Equal, NotEqual, GreaterThan, BeginsWith, NotBeginsWith }
    public enum ScheduleHorizontalAlignment { Left, Center, Right }
    public enum ScheduleSortOrder { Ascending }
    public enum SectionType { Header = 0, Body = 1 }
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY }
    public enum TagOrientation { Horizontal, Vertical }
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Error }
    public enum ViewDetailLevel { Coarse, Medium, Fine }
    public enum ViewDiscipline { Architectural = 1, Structural = 2 }
    public enum ViewDuplicateOption { Duplicate, WithDetailing }
    /// <summary>
    /// Revit's ViewType has many more kinds and starts with an undefined member, so FloorPlan is
    /// not zero there as it is here.
    /// </summary>
    public enum ViewType { FloorPlan, EngineeringPlan, Section, ThreeD, DrawingSheet, DraftingView, Schedule }
    public enum ViewportRotation { None, Clockwise, Counterclockwise }
    public enum Visibility { Invisible = 0, Visible = 1 }
    public enum CompoundStructureError { Invalid = 1 }
    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, Material, YesNo, FamilyType }
    public enum UnitType { UT_Undefined = -2, UT_Custom = -1, UT_Length = 0, UT_Area, UT_Volume, UT_Angle }
    public enum UnitSymbolType { UST_MM, UST_CM, UST_M_SUP_2 }
    public enum DisplayUnitType { DUT_CUSTOM = -1, DUT_DECIMAL_FEET, DUT_METERS, DUT_DECIMETERS, DUT_CENTIMETERS, DUT_MILLIMETERS, DUT_SQUARE_FEET, DUT_SQUARE_METERS, DUT_SQUARE_CENTIMETERS, DUT_SQUARE_MILLIMETERS, DUT_CUBIC_FEET, DUT_CUBIC_METERS, DUT_CUBIC_CENTIMETERS, DUT_CUBIC_MILLIMETERS, DUT_DECIMAL_DEGREES, DUT_NEWTONS, DUT_KILONEWTONS, CalculatedValueInternalUnit, CalculatedValueDisplayUnit }
    public enum BuiltInParameterGroup { INVALID = -1, PG_CONSTRUCTION, PG_GEOMETRY, PG_DATA, PG_TEXT }
}

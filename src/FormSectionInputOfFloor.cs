namespace PrivoNia
{
    /// <summary>
    /// 板截面输入: thickness; OK makes sure the floor type "GS-楼板-120" exists in the "楼板"
    /// family and returns its names.
    /// </summary>
    public class FormSectionInputOfFloor : FormSectionInput
    {
        public string m_retFloorTypeName { get { return m_retTypeName; } }

        public FormSectionInputOfFloor(ParameterTable paramTable, string lastFamilyName, string lastFloorTypeName, bool bModified)
            : base("板", "楼板", "楼板", paramTable, lastFamilyName, lastFloorTypeName, bModified)
        {
            AddThickRow(12, "120");
        }

        protected override string TypeName(string sThick)
        {
            return "GS-楼板-" + sThick;
        }

        protected override object MakeType(string sTypeName, float fThick)
        {
            return TGsGlobal.States.GraphGroup.GetFloorType(TGsGlobal.GetDocument(), "", sTypeName, fThick);
        }
    }
}

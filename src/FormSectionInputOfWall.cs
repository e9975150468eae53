/*
 * A wall section dialog that adds a material choice to the shared thickness form. The material's
 * text forms the type name and its index goes to GetWallType, so the index always matches the
 * material in the name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 墙截面输入: material and thickness; OK makes sure the wall type "GS-混凝土墙-200" (or
    /// "GS-砖墙-...") exists in the "基本墙" family and returns its names.
    /// </summary>
    public class FormSectionInputOfWall : FormSectionInput
    {
        public string m_retWallTypeName { get { return m_retTypeName; } }
        private ComboBox cbxMaterial;

        public FormSectionInputOfWall(ParameterTable paramTable, string lastFamilyName, string lastWallTypeName, bool bModified)
            : base("墙", "墙", "基本墙", paramTable, lastFamilyName, lastWallTypeName, bModified)
        {
            Controls.Add(new Label { Text = "材料", Location = new Point(12, 15), AutoSize = true });
            // DropDownList keeps the text to one of the two items, so the type name never carries
            // free text.
            cbxMaterial = new ComboBox { Location = new Point(90, 12), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            cbxMaterial.Items.AddRange(new object[] { "混凝土墙", "砖墙" });
            // A previous type name containing 砖 starts on 砖墙; a null or any other name starts on
            // 混凝土墙.
            cbxMaterial.SelectedIndex = lastWallTypeName != null && lastWallTypeName.Contains("砖") ? 1 : 0;
            Controls.Add(cbxMaterial);
            AddThickRow(42, "200");
        }

        protected override string TypeName(string sThick)
        {
            return "GS-" + cbxMaterial.Text + "-" + sThick;
        }

        protected override object MakeType(string sTypeName, float fThick)
        {
            return TGsGlobal.States.GraphGroup.GetWallType(TGsGlobal.GetDocument(), "", sTypeName, fThick, cbxMaterial.SelectedIndex);
        }
    }
}

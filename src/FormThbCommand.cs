/*
 * A small information dialog that shows the title of the active document and the name of its
 * active view, with one close button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Form = System.Windows.Forms.Form;
using Point = System.Drawing.Point;

namespace PrivoNia
{
    /// <summary>
    /// THB命令窗口: shows the document and view the command runs on.
    /// </summary>
    public class FormThbCommand : FormDialog
    {
        public FormThbCommand(ExternalCommandData commandData)
            : base("THB")
        {
            StartPosition = FormStartPosition.CenterScreen;
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            // When there is no active UI document, or no active view, the label shows empty text
            // instead.
            string sDocument = uiDoc != null ? uiDoc.Document.Title : "";
            string sView = uiDoc != null && uiDoc.Document.ActiveView != null ? uiDoc.Document.ActiveView.Name : "";
            Controls.Add(new Label { Text = "当前文档: " + sDocument, Location = new Point(12, 12), AutoSize = true });
            Controls.Add(new Label { Text = "当前视图: " + sView, Location = new Point(12, 36), AutoSize = true });
            System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button { Text = "关闭", Location = new Point(185, 66), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Controls.Add(btnOk);
            // One button serves as both Accept and Cancel, so Enter and Esc both close the dialog
            // with OK.
            AcceptButton = CancelButton = btnOk;
            ClientSize = new Size(272, 100);
        }
    }
}

/*
 * Copies the section dimensions entered in dataGridView2 into a new GsSectData and stores it in
 * m_ColGsSectData or m_BeamGsSectData at m_iCurentIndex, with m_iGJType choosing the list. The
 * exact text of sectComboBox decides two things: the numeric chSectType code, and which row labels
 * in column 0 feed which of the six fields fB, fH, fU, fT, fD and fF. treeView1_AfterSelect is the
 * other path. When a family type node is picked, it resolves the FamilySymbol, rebuilds
 * dataGridView3 and dataGridView2 through helper methods, shows the Revit preview image, and
 * points pictureBox2 at a section diagram file chosen by family name. Both methods read shared
 * form state (m_iGJType, m_iCurentIndex, the node collections and the section lists) that is not
 * assigned here.
 */
#region 命名空间
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
#endregion

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : System.Windows.Forms.Form
    {
        #region 截面有关操作

        //将 DataGrid 2的数据写入截面结构体
        public void WriteDataGridSectDataToGSSectData()
        {
            // A new instance is built on every call, so values from an earlier section cannot
            // carry over. Any field that no matching row sets keeps the value the new instance
            // starts with.
            m_currentGsSectData = new GsSectData();

            // One loop counter is reused by every shape branch below.
            int giCount;
            // The shape is chosen by exact, case-sensitive string equality on the combo text. Text
            // with extra spaces or an unlisted label matches no branch, reads no rows and leaves
            // chSectType unset, then still passes through the zero check and the list write at the
            // end.
            if (sectComboBox.Text.ToString() == "未知")
            {
                // "未知" (unknown) maps to type 0 and reads no grid rows at all.
                m_currentGsSectData.chSectType = 0;
            }
            else if (sectComboBox.Text.ToString() == "矩形")
            {
                // Rectangle is type 1. Only the total width B and total height H rows are read,
                // into fB and fH.
                m_currentGsSectData.chSectType = 1;
                // Row 0 is skipped, so parameter rows start at index 1. Column 1 of every row is
                // cast to DataGridViewComboBoxCell, so a row holding any other cell type there
                // throws InvalidCastException. The same loop shape repeats in every branch below.
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    // Each row is matched by its label text in column 0. A null label throws
                    // NullReferenceException on ToString, and a label that matches none of the
                    // branch's names is ignored. If two rows carry the same label, the later row
                    // wins.
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总宽度B")
                    {
                        // float.Parse uses the current culture and throws FormatException on
                        // non-numeric text; a null Value throws on ToString. Either way the method
                        // stops with m_currentGsSectData half filled, and neither section list is
                        // touched.
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "工字形")
            {
                // I-shape is type 2. Web thickness B, total height H, top flange width U and
                // thickness T, and bottom flange width D and thickness F map to fB, fH, fU, fT, fD
                // and fF in that order. The channel (type 5), cross steel (type 6) and cross
                // concrete (type 19) branches use the same six labels and the same mapping.
                m_currentGsSectData.chSectType = 2;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "圆形")
            {
                // Circle is type 3 and only its diameter, labelled B, is read into fB. The other
                // five fields keep their initial values.
                m_currentGsSectData.chSectType = 3;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "圆形直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "正多边形")
            {
                // Regular polygon is type 4. fB takes the circumscribed circle diameter and fH
                // takes the number of sides, so here fH is a count rather than a length, parsed as
                // a float (for example "6" becomes 6.0f).
                m_currentGsSectData.chSectType = 4;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "外接圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "多边形边数H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "槽形")
            {
                // Channel, type 5, reads the same labels as the I-shape branch into the same
                // fields.
                m_currentGsSectData.chSectType = 5;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "十字形钢")
            {
                // Cross steel, type 6, reuses the I-shape labels and field mapping.
                m_currentGsSectData.chSectType = 6;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "箱形")
            {
                // Box is type 7. Besides web thickness B and height H, fU, fT, fD and fF take the
                // top, left, bottom and right edge thicknesses, so these letters no longer mean
                // flange width and thickness as they do for the I-shape.
                m_currentGsSectData.chSectType = 7;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上边缘厚度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "左边缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下边缘厚度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "右边缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "圆管")
            {
                // Round tube is type 8: fB is the outer diameter and fH the inner diameter. The
                // concrete-filled steel tube branch (type 12) reads the same two labels.
                m_currentGsSectData.chSectType = 8;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "外圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "内圆直径H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }

                }
            }
            else if (sectComboBox.Text.ToString() == "双槽")
            {
                // Double channel is type 9. It differs from the I-shape in three rows: T is
                // labelled plain flange thickness, D is read from a row labelled 下翼缘宽厚度D, and fF
                // holds the spacing between the limb tips rather than a thickness.
                m_currentGsSectData.chSectType = 9;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘宽厚度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "肢尖间距F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "十字工")
            {
                // Cross-I is type 10 and combines two I-sections. fB, fH, fT and fF come from the
                // longitudinal I (web thickness, height, flange thickness, flange width). fU and
                // fD come from the transverse I (web thickness and section height).
                m_currentGsSectData.chSectType = 10;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "纵工腹板厚B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "纵工截面高H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "横工腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "纵工翼缘厚T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "横工截面高D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "纵工翼缘宽F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "梯形"){
                // Trapezoid is type 11. It reads bottom width B and height H, and puts the left
                // and right top overhangs into fT and fF. fU and fD are never set here.
                m_currentGsSectData.chSectType = 11;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "底边宽度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "左上边伸出T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "右上边伸出F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "钢管混凝土")
            {
                // Concrete-filled steel tube is type 12, with the same outer and inner diameter
                // rows as the round tube.
                m_currentGsSectData.chSectType = 12;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "外圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "内圆直径H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "工形劲")
            {
                // I-shape with embedded steel is type 13. fB and fH describe the outer section,
                // while fU, fT, fD and fF take the steel web thickness, total height, flange width
                // and flange thickness. The type 15 branch uses identical labels.
                m_currentGsSectData.chSectType = 13;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨翼缘宽D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨翼缘厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "箱形劲")
            {
                // Box with embedded steel is type 14. fU and fT hold the steel's total width and
                // height, fD its top and bottom wall thickness, and fF its left and right wall
                // thickness.
                m_currentGsSectData.chSectType = 14;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨总宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨上下壁厚D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨左右壁厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "十字劲")
            {
                // Cross with embedded steel is type 15, parsed exactly like type 13.
                m_currentGsSectData.chSectType = 15;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨翼缘宽D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨翼缘厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "圆形劲")
            {
                // Circle with embedded steel is type 16. It reads total width B and height H, puts
                // the steel pipe outer diameter into fU and the inner diameter into fT, and leaves
                // fD and fF unset.
                m_currentGsSectData.chSectType = 16;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总宽度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }

                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢管外径U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "钢骨内径T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "L形")
            {
                // L-shape is type 17. It reads web thickness B, height H, flange width D and
                // flange thickness F, with no U or T rows.
                m_currentGsSectData.chSectType = 17;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "T形")
            {
                // T-shape, type 18, reads the same four rows as the L-shape into fB, fH, fD and
                // fF.
                m_currentGsSectData.chSectType = 18;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "十字形砼")
            {
                // Cross concrete is type 19, with the same six labels and mapping as the I-shape.
                m_currentGsSectData.chSectType = 19;
                for (giCount = 1; giCount < dataGridView2.Rows.Count; giCount++)
                {
                    DataGridViewComboBoxCell dgvComcbx = (DataGridViewComboBoxCell)this.dataGridView2.Rows[giCount].Cells[1];
                    if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(dgvComcbx.Value.ToString());
                    }
                    else if (this.dataGridView2.Rows[giCount].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(dgvComcbx.Value.ToString());
                    }
                }
            }


            // This exact-zero test runs after whichever branch was taken. Any shape whose six
            // fields all end up 0 is downgraded to type 0. Example: a rectangle with B = 0 and H =
            // 0, and the other four fields also 0, is stored as type 0, while B = 300 and H = 0
            // keeps type 1.
            if (m_currentGsSectData.fB == 0 && m_currentGsSectData.fH == 0 && m_currentGsSectData.fD == 0 && m_currentGsSectData.fF == 0 && m_currentGsSectData.fT == 0 && m_currentGsSectData.fU == 0)
            {
                // Only chSectType changes here; the dimension fields are already all zero, so the
                // stored entry is an all-zero type 0 section.
                m_currentGsSectData.chSectType = 0;
            }

            // m_iGJType picks the target list: 1 writes m_ColGsSectData and 2 writes
            // m_BeamGsSectData. Any other value leaves both lists untouched, and the result exists
            // only in m_currentGsSectData.
            if (m_iGJType == 1)
            {
                // RemoveAt followed by Insert at the same index replaces one entry while keeping
                // the count and the position of every other entry. m_iCurentIndex must point at an
                // existing entry for this replacement to work.
                m_ColGsSectData.RemoveAt(m_iCurentIndex);
                m_ColGsSectData.Insert(m_iCurentIndex, m_currentGsSectData);
            }
            else if (m_iGJType == 2)
            {
                // Same replace-in-place step for m_BeamGsSectData, using the same m_iCurentIndex.
                m_BeamGsSectData.RemoveAt(m_iCurentIndex);
                m_BeamGsSectData.Insert(m_iCurentIndex, m_currentGsSectData);
            }
        }

        #endregion

        //TreeView 1 事件
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Fills the parameter grids and both picture boxes for the family type picked in the
            // tree. The three early returns and the null symbol check each exit before anything is
            // cleared, so the grids and pictures keep showing the previous selection.
            FamilySymbol familySym;
            string strFamilyName;
            TreeNode currentTn = treeView1.SelectedNode;

            #region 类型区分
            // Nodes held in m_tNColFamily or m_tNBeamFamily are skipped, as are root nodes with no
            // parent. Only other non-root nodes reach the symbol lookup.
            if (m_tNColFamily.Contains(currentTn))
            {
                return;
            }

            if (m_tNBeamFamily.Contains(currentTn))
            {
                return;
            }

            if (currentTn.Parent == null)
            {
                return;
            }
            #endregion 类型区分

            // GetSymByNode maps the node to a FamilySymbol; a null result returns here, still
            // before any clearing.
            familySym = GetSymByNode(currentTn);
            if (familySym == null)
            {
                return;
            }
            // Both grids are cleared before refilling so rows from the previous type do not pile
            // up. Clearing first also means the row count checked below reflects only what
            // SectSetDataGridAddData added.
            dataGridView3.Rows.Clear();
            dataGridView2.Rows.Clear();
            ShowSymParamByFamilySym(familySym);//显示此族类型的参数，参数写 dataGridView3
            // Runs after the clears and after dataGridView3 is filled, so dataGridView2 receives
            // only rows for the newly selected type.
            SectSetDataGridAddData();//截面数据类型初始化
            // The section type selector is added only when SectSetDataGridAddData produced at
            // least one row, so a type with no section rows gets no selector.
            if (dataGridView2.Rows.Count > 0)
            {
                SectSetDataGridAddSectCobx(this.dataGridView2, sectComboBox, 0);//添加截面类型选择框
            }
            // GetPreviewImage asks Revit for a 145 by 145 pixel preview of the selected type.
            // Assigning it to pictureBox1 replaces the previous preview.
            Image image = familySym.GetPreviewImage(new System.Drawing.Size(145, 145));
            pictureBox1.Image = image;

            //截面示意图显示
            string strPathOfImageDlg;
            // Diagram files are looked up in a 截面类型 subfolder of the family library directory,
            // joined with a literal backslash.
            strPathOfImageDlg = TGsGlobal.Application.FamilyLibDir + @"\截面类型";
            // Family.Name, not the type name, drives the diagram choice, so every type within one
            // family shows the same diagram.
            strFamilyName = familySym.Family.Name;
            // The family name must equal one listed string exactly to pick a diagram file. Most
            // shapes list column and frame families in both concrete and steel, while the
            // concrete-filled, stiffened, L and T families list concrete only. A name matching no
            // branch leaves pictureBox2.ImageLocation unchanged, so the previous diagram stays on
            // screen.
            if (strFamilyName == "GS-矩形柱-混凝土" || strFamilyName == "GS-矩形框架-混凝土" || strFamilyName == "GS-矩形柱-钢" || strFamilyName == "GS-矩形框架-钢")
            {
                // Rectangular column and frame families, concrete and steel, all use 矩形.png.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\矩形.png";
            }
            else if (strFamilyName == "GS-工形柱-混凝土" || strFamilyName == "GS-工形框架-混凝土" || strFamilyName == "GS-工形柱-钢" || strFamilyName == "GS-工形框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\工字形.png";
            }
            else if (strFamilyName == "GS-圆形柱-混凝土" || strFamilyName == "GS-圆形框架-混凝土" || strFamilyName == "GS-圆形柱-钢" || strFamilyName == "GS-圆形框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\圆形.png";
            }
            else if (strFamilyName == "GS-槽形柱-混凝土" || strFamilyName == "GS-槽形框架-混凝土" || strFamilyName == "GS-槽形柱-钢" || strFamilyName == "GS-槽形框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\槽形.png";
            }
            else if (strFamilyName == "GS-十字形柱-混凝土" || strFamilyName == "GS-十字形框架-混凝土" || strFamilyName == "GS-十字形柱-钢" || strFamilyName == "GS-十字形框架-钢")
            {
                // Cross-shaped column and frame families use 十字形.png.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\十字形.png";
            }
            else if (strFamilyName == "GS-箱形柱-混凝土" || strFamilyName == "GS-箱形框架-混凝土" || strFamilyName == "GS-箱形柱-钢" || strFamilyName == "GS-箱形框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\箱形.png";
            }
            else if (strFamilyName == "GS-圆管柱-混凝土" || strFamilyName == "GS-圆管框架-混凝土" || strFamilyName == "GS-圆管柱-钢" || strFamilyName == "GS-圆管框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\圆管.png";
            }
            else if (strFamilyName == "GS-双槽形柱-混凝土" || strFamilyName == "GS-双槽框架-混凝土" || strFamilyName == "GS-双槽形柱-钢" || strFamilyName == "GS-双槽形框架-钢")
            {
                // The concrete frame name here is written GS-双槽框架-混凝土, while the other three names
                // use 双槽形. Each string must still equal the family name exactly.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\双槽.png";
            }
            else if (strFamilyName == "GS-十字工柱-混凝土" || strFamilyName == "GS-十字工框架-混凝土" || strFamilyName == "GS-十字工柱-钢" || strFamilyName == "GS-十字工框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\十字工.png";
            }
            else if (strFamilyName == "GS-梯形柱-混凝土" || strFamilyName == "GS-梯形框架-混凝土" || strFamilyName == "GS-梯形柱-钢" || strFamilyName == "GS-梯形框架-钢")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\梯形.png";
            }
            else if (strFamilyName == "GS-钢管混凝土柱-混凝土" || strFamilyName == "GS-钢管混凝土框架-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\钢管混凝土.png";
            }
            else if (strFamilyName == "GS-工形劲柱-混凝土" || strFamilyName == "GS-工形劲框架-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\工形劲.png";
            }
            else if (strFamilyName == "GS-箱形劲柱-混凝土" || strFamilyName == "GS-箱形劲框架-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\箱形劲.png";
            }
            else if (strFamilyName == "GS-对称十字劲框架-混凝土" || strFamilyName == "GS-对称十字劲柱-混凝土")
            {
                // Symmetric and asymmetric cross stiffened families (this branch and the next)
                // share 十字劲.png.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\十字劲.png";
            }
            else if (strFamilyName == "GS-不对称十字劲框架-混凝土" || strFamilyName == "GS-不对称十字劲柱-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\十字劲.png";
            }
            else if (strFamilyName == "GS-矩形柱内圆钢管柱-混凝土" || strFamilyName == "GS-矩形内圆钢管框架-混凝土")
            {
                // The rectangle-with-inner-round-steel-tube column and frame families use 圆形劲.png.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\圆形劲.png";
            }
            else if (strFamilyName == "GS-L形柱-混凝土")
            {
                // The L and T families are matched by a concrete column name only, with no frame
                // or steel variant.
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\L形.png";
            }
            else if (strFamilyName == "GS-T形柱-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\T形.png";
            }
            else if (strFamilyName == "GS-十字形柱-混凝土")
            {
                pictureBox2.ImageLocation = strPathOfImageDlg + @"\十字形.png";
            }
        }
    }
}

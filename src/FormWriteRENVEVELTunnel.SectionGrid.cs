/*
 * Fills and drives the parameter grids of a Revit family-symbol form. GetSymByNode maps a tree
 * node to a column or beam FamilySymbol and loads its section record into m_currentGsSectData.
 * SectSetDataGridAddData turns that record's chSectType into a combo selection plus one
 * dataGridView2 row per dimension. ShowSymParamByFamilySym lists the symbol's parameters in
 * dataGridView3 and collects numeric values into m_ArrComboxItems. Value cells are filled
 * indirectly: a caller sets m_currentArrComboxValue and adds a row, then dataGridView2_RowsAdded
 * fills that row's combo cell, so both fields must be set before each row is added.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using PrivoNia;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        /// <summary>
        /// Rebuilds dataGridView2 from m_currentGsSectData: a first row holds the section-type
        /// label and, for types 1 to 19, further rows each show one of fB, fH, fU, fT, fD or fF as
        /// text. In every branch the combo index equals chSectType, so the combo's item order must
        /// match these type numbers. Type 0 adds no dimension rows, and a type outside 0–19 leaves
        /// the combo unchanged and adds no rows after the clearing.
        /// </summary>
        public void SectSetDataGridAddData()
        {
            //先给datagridview增加一行 添加字段内容
            AddDataGridRow(dataGridView2, "截面类型");
            // Count is read after the label row is appended. With n rows already present, Count is
            // n+1, and n removals at index 1 leave only the original first row, so the new label
            // row survives only when the grid started empty.
            int rowIndex = dataGridView2.Rows.Count;
            //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
            for (int i = 0; i < rowIndex - 1; i++)
            {
                // index stays 1 on every pass, so each RemoveAt takes whichever row has shifted
                // into second place.
                int index = 1;
                dataGridView2.Rows.RemoveAt(index);
            }

            // Each branch selects the matching combo entry first, then clears again before adding
            // its own rows, so any rows present after the selection change are dropped; branch 19
            // does not repeat this clearing.
            if (m_currentGsSectData.chSectType == 0)
            {
                //填入数据
                sectComboBox.SelectedIndex = 0;

            }
            else if (m_currentGsSectData.chSectType == 1)
            {
                //填入数据
                sectComboBox.SelectedIndex = 1;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                // Each value goes into m_currentArrComboxValue before its row is added, because
                // dataGridView2_RowsAdded reads that field when it handles the new row; e.g. fB =
                // 250 makes the next row's combo value "250".
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                // Type 1 adds two rows, total width from fB and total height from fH.
                AddDataGridRow(dataGridView2, "截面总宽度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
            }
            else if (m_currentGsSectData.chSectType == 2)
            {
                //填入数据
                sectComboBox.SelectedIndex = 2;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                // Types 2, 5, 6 and 19 show the same six rows with the same labels (web thickness,
                // total height, upper and lower flange width and thickness), taken from fB, fH,
                // fU, fT, fD and fF in that order.
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");

            }
            else if (m_currentGsSectData.chSectType == 3)
            {
                //填入数据
                sectComboBox.SelectedIndex = 3;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                // Type 3 shows a single diameter row from fB.
                AddDataGridRow(dataGridView2, "圆形直径B");
            }
            else if (m_currentGsSectData.chSectType == 4)
            {
                //填入数据
                sectComboBox.SelectedIndex = 4;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外接圆直径B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                // For type 4, fH holds a polygon side count, but it is shown through ToString just
                // like the lengths.
                AddDataGridRow(dataGridView2, "多边形边数H");

            }
            else if (m_currentGsSectData.chSectType == 5)
            {
                //填入数据
                sectComboBox.SelectedIndex = 5;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 6)
            {
                //填入数据
                sectComboBox.SelectedIndex = 6;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 7)
            {
                //填入数据
                sectComboBox.SelectedIndex = 7;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                // Type 7 uses fU, fT, fD and fF for the top, left, bottom and right edge
                // thicknesses.
                AddDataGridRow(dataGridView2, "上边缘厚度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "左边缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下边缘厚度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右边缘厚度F");

            }
            else if (m_currentGsSectData.chSectType == 8)
            {
                //填入数据
                sectComboBox.SelectedIndex = 8;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                // Types 8 and 12 both show an outer diameter from fB and an inner diameter from
                // fH.
                AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (m_currentGsSectData.chSectType == 9)
            {
                //填入数据
                sectComboBox.SelectedIndex = 9;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽厚度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                // Type 9 labels fF as the spacing between leg tips rather than as a flange value.
                AddDataGridRow(dataGridView2, "肢尖间距F");

            }
            else if (m_currentGsSectData.chSectType == 10)
            {
                //填入数据
                sectComboBox.SelectedIndex = 10;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "纵工腹板厚B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "纵工截面高H");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘厚T");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘宽F");

                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "横工腹板厚U");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "横工截面高D");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                // The transverse rows L and P reread fT and fF, so they always show the same text
                // as the longitudinal rows T and F above.
                AddDataGridRow(dataGridView2, "横工翼缘厚L");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "横工翼缘宽P");
            }
            else if (m_currentGsSectData.chSectType == 11)
            {
                //填入数据
                sectComboBox.SelectedIndex = 11;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "底边宽度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                // Type 11 shows bottom width, height and the left and right top projections from
                // fB, fH, fT and fF; fU and fD are not shown.
                AddDataGridRow(dataGridView2, "左上边伸出T");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右上边伸出F");
            }
            else if (m_currentGsSectData.chSectType == 12)
            {
                //填入数据
                sectComboBox.SelectedIndex = 12;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (m_currentGsSectData.chSectType == 13)
            {
                //填入数据
                sectComboBox.SelectedIndex = 13;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                // Types 13 and 15 share these six rows, where U, T, D and F describe an embedded
                // steel section inside the B×H outline.
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");

            }
            else if (m_currentGsSectData.chSectType == 14)
            {
                //填入数据
                sectComboBox.SelectedIndex = 14;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨总宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨上下壁厚D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨左右壁厚F");
            }
            else if (m_currentGsSectData.chSectType == 15)
            {
                //填入数据
                sectComboBox.SelectedIndex = 15;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                // The extra rows U1, T1, D1 and F1 reread fU, fT, fD and fF, so type 15 shows ten
                // rows with four values repeated.
                AddDataGridRow(dataGridView2, "钢骨腹板厚U1");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚T1");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚D1");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽F1");
            }
            else if (m_currentGsSectData.chSectType == 16)
            {
                //填入数据
                sectComboBox.SelectedIndex = 16;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "截面总宽度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                // Type 16 shows four rows; fD and fF are not shown.
                AddDataGridRow(dataGridView2, "钢管外径U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨内径T");
            }
            else if (m_currentGsSectData.chSectType == 17)
            {
                //填入数据
                sectComboBox.SelectedIndex = 17;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                // Types 17 and 18 show the same four rows from fB, fH, fD and fF, skipping fU and
                // fT.
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 18)
            {
                //填入数据
                sectComboBox.SelectedIndex = 18;
                rowIndex = dataGridView2.Rows.Count;
                //清空Dataframe中的数据 无完整参数来替代 除了头尾外 全部删除 然后重新增加
                for (int i = 0; i < rowIndex - 1; i++)
                {
                    int index = 1;
                    dataGridView2.Rows.RemoveAt(index);
                }
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 19)
            {
                //填入数据
                sectComboBox.SelectedIndex = 19;
                // Rows here are appended to whatever the first clearing left, since this branch
                // does not clear again after setting the combo index.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");

                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");


                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");

                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");

                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");

                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
        }
        //向DataGridView添加行
        public void AddDataGridRow(DataGridView dataGridView, string szValue)
        {
            // Cells are created from dataGridView2's columns even when another grid is passed, so
            // the target grid's columns must match dataGridView2's.
            DataGridViewRow dgwr = new DataGridViewRow();
            dgwr.CreateCells(dataGridView2);
            // Only column 0 gets the label here; column 1 is left for dataGridView2_RowsAdded to
            // fill from m_currentArrComboxValue.
            dgwr.Cells[0].Value = szValue;
            dataGridView.Rows.Add(dgwr);
        }
        /// <summary>
        /// Overlays a standalone ComboBox on the cell in column 1 of row iRowIndex by adding it to
        /// the grid's own Controls and sizing it to the cell's on-screen rectangle. The position is
        /// fixed at call time, so it does not follow the cell after scrolling or resizing, and a
        /// cell that is not displayed yields an empty rectangle.
        /// </summary>
        public static void SectSetDataGridAddSectCobx(DataGridView DataGD, ComboBox Cobx, int iRowIndex)
        {
            try
            {
                DataGD.Controls.Add(Cobx);
                Rectangle rect = DataGD.GetCellDisplayRectangle(1, iRowIndex, false);

                Cobx.Left = rect.Left;
                Cobx.Top = rect.Top;
                Cobx.Width = rect.Width;
                Cobx.Height = rect.Height;
                Cobx.Visible = true;
            }
            catch (Exception Error)
            {
                // The new Exception carries only the message, so the original exception type and
                // stack trace do not reach the caller.
                throw new Exception(Error.Message);
            }
        }
        /// <summary>
        /// Resets m_ArrComboxItems to three fixed entries and then adds one row labelled "b", so
        /// that row's combo cell is filled from those entries when it is not at index 0.
        /// </summary>
        public void GetData()
        {
            DataGridViewColumn column2 = dataGridView2.Columns[1];
            DataGridViewComboBoxCell combo1 = new DataGridViewComboBoxCell();

            // RemoveRange over the whole count empties the list in place, keeping the same
            // instance that dataGridView2_RowsAdded reads.
            m_ArrComboxItems.RemoveRange(0, m_ArrComboxItems.Count);
            m_ArrComboxItems.Add( "封面附件");
            m_ArrComboxItems.Add( "课文附件");
            m_ArrComboxItems.Add( "试题附件");

            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dataGridView2);
            row.Cells[0].Value = "b";

            dataGridView2.Rows.Add(row);
        }

        /// <summary>
        /// Rebuilds m_ComboxData as a two-column table with one row per string, the ID being its
        /// position as text; ["x","y"] gives rows (x,"0") and (y,"1").
        /// </summary>
        public void FormComboxData(string[] strTmp)
        {

            // Reset drops existing columns and rows, so the Columns.Add calls below do not fail on
            // column names left over from a previous call.
            m_ComboxData.Reset();
            DataColumn dc = new DataColumn("Value", typeof(string));
            m_ComboxData.Columns.Add(dc);
            m_ComboxData.Columns.Add(new DataColumn("ID", typeof(string)));

            DataRow dr;
            for (int i = 0; i < strTmp.Length; i++)
            {
                dr = m_ComboxData.NewRow();
                dr["Value"] = strTmp[i];
                dr["ID"] = i;
                m_ComboxData.Rows.Add(dr);
            }


        }
        /// <summary>
        /// Binds a combo cell to a fresh table in which each string is shown as itself and carries
        /// its position as the value; with ["a","b"], choosing "b" gives the value "1".
        /// </summary>
        public void DgvCombobox(ref DataGridViewComboBoxCell column, string[] strTmp)
        {
            DataTable dtSource = new DataTable();
            DataColumn dc = new DataColumn("tmp", typeof(string));
            dtSource.Columns.Add(dc);
            dtSource.Columns.Add(new DataColumn("ID", typeof(string)));

            DataRow dr;
            for (int i = 0; i < strTmp.Length; i++)
            {
                dr = dtSource.NewRow();
                dr["tmp"] = strTmp[i];
                // DataRow lookup by column name is case-insensitive when only one column matches,
                // so "id" reaches the "ID" column.
                dr["id"] = i;
                dtSource.Rows.Add(dr);
            }


            column.DataSource = dtSource;
            column.DisplayMember = "tmp";
            // DataColumn.ToString returns the column name when no expression is set, so
            // ValueMember becomes "ID".
            column.ValueMember = dtSource.Columns[1].ToString();
        }

        /// <summary>
        /// Runs GetData once when the form loads.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            GetData();
        }
        /// <summary>
        /// The grid reuses its editing control across cells, so the handler attached here removes
        /// itself after one run; this keeps each subscription tied to a single selection change.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only cells in the column named "col2" get the handler, and e.Control is cast to
            // ComboBox for them.
            if (dataGridView2.CurrentCell.OwningColumn.Name == "col2")
            {
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Fills the combo cell in column 4 of the current row with twenty entries derived from the
        /// value just selected in the col2 editor.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dataGridView2.CurrentCell.OwningColumn.Name == "col2")
            {
                // SelectedValue comes from the cell's ValueMember binding; a null value would make
                // ToString throw.
                string val = ((ComboBox)sender).SelectedValue.ToString();//取得选择值
                //构建一个DataTable
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("id"));
                dt.Columns.Add(new DataColumn("text"));
                //模拟数据
                for (int i = 0; i < 20; i++)
                {
                    DataRow dr = dt.NewRow();
                    // id and text hold the same string, e.g. a selected value "A" gives "A0"
                    // through "A19".
                    dr[0] = val + i.ToString();
                    dr[1] = val + i.ToString();
                    dt.Rows.Add(dr);
                }

                //第二列的DataSource赋值
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).DataSource = dt;
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).DisplayMember = "text";
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).ValueMember = "id";

                //记得取消事件，否则会死循环
                ((ComboBox)sender).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
            }

        }

        /// <summary>
        /// Finds the symbol whose family name equals the node's parent text and whose own name
        /// equals the node text, searching column symbols before beam symbols, so a name found in
        /// both lists resolves to the column. On a match it loads the section record at the same
        /// index from the parallel list and records the index and kind (1 column, 2 beam). With no
        /// match it returns null after resetting m_currentGsSectData to a new GsSectData, leaving
        /// m_iCurentIndex and m_iGJType unchanged. tNode must have a parent.
        /// </summary>
        private FamilySymbol GetSymByNode(TreeNode tNode)
        {
            m_currentGsSectData = new GsSectData();
            for (int i = 0; i < m_ColFamilySymbolsList.Count(); i++)
            {
                // m_ColGsSectData must be index-aligned with m_ColFamilySymbolsList, since the
                // position i found here selects the record.
                if (tNode.Parent.Text.Equals(m_ColFamilySymbolsList.ElementAt(i).Family.Name)
                    && tNode.Text.Equals(m_ColFamilySymbolsList.ElementAt(i).Name))
                {
                    m_currentGsSectData = m_ColGsSectData[i];
                    m_iCurentIndex = i;
                    m_iGJType = 1;
                    return m_ColFamilySymbolsList.ElementAt(i);
                }
            }
            for (int i = 0; i < m_BeamFamilySymbolsList.Count(); i++)
            {
                if (tNode.Parent.Text.Equals(m_BeamFamilySymbolsList.ElementAt(i).Family.Name)
                    && tNode.Text.Equals(m_BeamFamilySymbolsList.ElementAt(i).Name))
                {

                    m_iCurentIndex = i;
                    m_iGJType = 2;
                    m_currentGsSectData = m_BeamGsSectData[i];
                    return m_BeamFamilySymbolsList.ElementAt(i);
                }
            }
            return null;
        }
        /// <summary>
        /// Appends one dataGridView3 row for each name from GetParamNameFromFamSym that the symbol
        /// actually has. It also refills m_ArrComboxItems with the rounded text of each Double
        /// parameter for combo cells added later.
        /// </summary>
        void ShowSymParamByFamilySym(FamilySymbol familySym)
        {
            Parameter familySymParameter = null;

            m_arrParaName = GetParamNameFromFamSym(familySym);

            m_ArrComboxItems.RemoveRange(0, m_ArrComboxItems.Count);
            foreach (string spara in m_arrParaName)
            {
                familySymParameter = familySym.LookupParameter(spara);
                if (familySymParameter != null)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dataGridView3);
                    row.Cells[0].Value = spara;
                    // The switch compares the enum's name as text, so cases match StorageType
                    // member names exactly.
                    switch (familySymParameter.StorageType.ToString())
                    {
                        case "Double":
                            // Values pass through Utils.FeetTomm, are rounded to one decimal and
                            // narrowed to float, so 1234.56 becomes "1234.6". This text is what
                            // dataGridView2_RowsAdded compares with m_currentArrComboxValue, so a
                            // section value must print identically to be matched rather than
                            // appended as a new item.
                            float fVal = (float)(Math.Round(Utils.FeetTomm(familySymParameter.AsDouble()), 1));
                            row.Cells[1].Value = fVal.ToString();
                            m_ArrComboxItems.Add(row.Cells[1].Value);
                            break;
                        case "ElementId":
                            Element elementTmp = m_Doc.GetElement(familySymParameter.AsElementId());
                            // An id that resolves to no element still leaves the row in the grid,
                            // with an empty value cell.
                            if (elementTmp == null)
                                break;
                            row.Cells[1].Value = elementTmp.Name;
                            break;
                        default:
                            // Other storage types are read with AsDouble and converted without
                            // rounding.
                            row.Cells[1].Value = Utils.FeetTomm(familySymParameter.AsDouble()).ToString();
                            break;
                    }
                    dataGridView3.Rows.Add(row);
                }
            }

            // A "0" entry is appended after the loop, so the list is never empty even when no
            // Double parameter was found.
            m_ArrComboxItems.Add("0");
            // Sorting by column 0 orders the rows by parameter name, not by the order
            // GetParamNameFromFamSym returned.
            dataGridView3.Sort(dataGridView3.Columns[0], System.ComponentModel.ListSortDirection.Ascending);

        }
        /// <summary>
        /// Fills the value combo in column 1 of a newly added row: first the shared
        /// m_ArrComboxItems, then m_currentArrComboxValue if it is not already among them, and
        /// finally selects that value.
        /// </summary>
        private void dataGridView2_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

            // Row 0 is the section-type row and gets no items. Only e.RowIndex is handled, which
            // covers the single-row Rows.Add calls made by the methods above.
            if (e.RowIndex == 0)
            {
                return;
            }
            // The as-cast yields null when column 1 is not a combo-box column, and then the row is
            // left unchanged.
            DataGridViewComboBoxCell cb = dataGridView2.Rows[e.RowIndex].Cells[1] as DataGridViewComboBoxCell;

            if (cb != null)
            {
                for (int i = 0; i < m_ArrComboxItems.Count; i++)
                {
                    cb.Items.Add(m_ArrComboxItems[i]);
                }
                // A combo cell's Value must be one of its Items to display, which is why the
                // current value is added before it is assigned; e.g. items "100", "200" and "0"
                // with the value "150" end with "150" added and selected.
                if (cb.Items.Contains(m_currentArrComboxValue) == false)
                    cb.Items.Add(m_currentArrComboxValue);
            }

            if (cb != null && cb.Items.Contains(m_currentArrComboxValue))
            {
                cb.Value = m_currentArrComboxValue;
            }

        }
    }


}

/*
 * Paints each row header as the standard header, then draws a box in the background colour inset
 * from the cell edges, with the cell value as text inside it. The base paint runs first, so what
 * it draws at the edges stays visible around the box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PrivoNia
{
    public class SimpleDataGridViewRowHeaderCell : DataGridViewRowHeaderCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            if (cellStyle == null)
            {
                throw new ArgumentNullException("cellStyle");
            }

            // 用一个稍小的矩形绘制单元格，使背景区域显示边框
            Rectangle adjustedRect = new Rectangle(cellBounds.X + 3, cellBounds.Y + 2, cellBounds.Width - 6, cellBounds.Height - 4);
            SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
            graphics.FillRectangle(cellBackground, adjustedRect);
            TextRenderer.DrawText(graphics, Convert.ToString(value), cellStyle.Font, adjustedRect, cellStyle.ForeColor);
        }
    }
}

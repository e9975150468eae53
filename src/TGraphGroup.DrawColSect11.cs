/*
 * Builds a cross-section view of a precast column and marks it up. It reads the column's section
 * size and sets up a section box around a point 0.08 along the column's local Z. It then asks the
 * group object to create the view and publishes it through the canvas window's m_pView while
 * marking runs. Reinforcement strings held in TEleSteelCol are parsed by TransDensity and
 * TransSteel, and the resulting counts and diameters are read back from shared parameter state
 * after SizeToStates. Those values place MarkInter segments on the left, top, bottom and right of
 * the section, then an optional tag is added and m_pView is cleared.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制预制柱剖面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawColSect11(Autodesk.Revit.DB.Element pEle)
        {
            // The runtime type is compared exactly, so only an object whose type is FamilyInstance
            // itself gets past this check.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pCol = (FamilyInstance)pEle;
            // All three sizes are filled by GetPreColSize; the method stops if it reports failure.
            float fCWidth = 0, fCHeight = 0, fCDepth = 0;
            //获取预制柱截面尺寸
            if (TGsGlobal.States.GraphGroup.GetPreColSize(pCol, ref fCWidth, ref fCHeight, ref fCDepth) == false)
                return;

            string sViewScale = "";
            // The proportion feeds c1 below, so 20 gives c1 = 0.001 * 20 = 0.02 as the unit
            // spacing for marks.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewScale = "1";

            Autodesk.Revit.DB.BoundingBoxXYZ boundBox = new Autodesk.Revit.DB.BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform elemTransform = pCol.GetTransform();

            // Starts from identity so that only the bases and origin set below differ.
            Autodesk.Revit.DB.Transform tf = Autodesk.Revit.DB.Transform.Identity;

            tf.BasisX = new Autodesk.Revit.DB.XYZ(elemTransform.BasisX.X, elemTransform.BasisX.Y, elemTransform.BasisX.Z);
            // X is kept while Y and Z are negated, so the frame stays right-handed (X × −Y = −Z).
            // This turns the element frame half a turn about its X axis, and the box faces back
            // along the element's Z.
            tf.BasisZ = new Autodesk.Revit.DB.XYZ(-elemTransform.BasisZ.X, -elemTransform.BasisZ.Y, -elemTransform.BasisZ.Z);
            tf.BasisY = new Autodesk.Revit.DB.XYZ(-elemTransform.BasisY.X, -elemTransform.BasisY.Y, -elemTransform.BasisY.Z);

            float x, y;
            x = y = 0;

            //构件截面上的轴线点
            float ex = 0.08f;
            Autodesk.Revit.DB.XYZ point;
            double devicX, devicY, devicZ;
            devicX = devicY = devicZ = 0;
            // Only Z is converted, so the point lies on the column's local axis at ex, with X and
            // Y still 0.
            UserToDevice(ex, ref devicZ);
            point = new Autodesk.Revit.DB.XYZ(devicX, devicY, devicZ);
            // OfPoint maps the local point into model coordinates, and that point becomes the box
            // origin.
            if (elemTransform != null) point = elemTransform.OfPoint(point);

            tf.Origin = point;
            boundBox.Transform = tf;
            float c1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half-extents pad the section by 3*c1 across the width and 5*c1 across the
            // height. With a 0.5 by 0.6 section this gives 0.31 and 0.40 before conversion.
            UserToDevice(0.5f * fCWidth + 3 * c1, 0.5f * fCHeight + 5 * c1, ref devicX, ref devicY);
            UserToDevice(0.05f, ref devicZ);
            // Min and Max are mirror images, so the box is centred on the origin set above.
            boundBox.Min = new Autodesk.Revit.DB.XYZ(-devicX, -devicY, -devicZ);
            boundBox.Max = new Autodesk.Revit.DB.XYZ(devicX, devicY, devicZ);

            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制柱剖面图", sViewScale, boundBox);
            // The new view stays on the canvas window for every MarkInter and AddATag call below
            // and is reset at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // The view name is set only when the parameter is found; otherwise the name from
            // FormPartSectView is kept.
            Autodesk.Revit.DB.Parameter para = pView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_NAME);
            if (para != null) //剖面图名称
            {
                para.Set("1-1");
            }

            //混凝土保护层厚度
            float fDimCover = TEleSteelCol.m_fProtect;
            //全部密箍筋
            sbyte sDiameter = 8;
            //显示的类型
            short sShowType = 2;
            // Both cells are reused as ref outputs by the later TransSteel calls.
            TCell itemCell = null, itemCell2 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelCol.m_sDensitySteel, ref itemCell, ref itemCell2, ref sShowType))
            {
                // The stirrup diameter is taken from shared state only for cell type 9; otherwise
                // it stays at the default of 8.
                if (itemCell != null && itemCell.GetCellType() == 9)
                {
                    itemCell.SizeToStates();
                    sDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                }
                if (itemCell2 != null && itemCell2.GetCellType() == 9)
                {
                    itemCell2.SizeToStates();
                }
            }

            // steelG only shifts the left and top marks off the cover line.
            float steelG = GetSteelDiam(sDiameter, 3);
            //角筋
            sbyte sNUmber = 0;
            sbyte sDiameter1 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sCornerSteel, ref itemCell, true) && itemCell != null)
            {
                itemCell.SizeToStates();
                // Only types 8, 16, 30 and 32 read a count and diameter; any other type keeps 0
                // and 12.
                sbyte sType1 = itemCell.GetCellType();
                if (sType1 == 8) //单选筋
                {
                    sNUmber = TGsGlobal.WStates.Parameter.Steel.number;
                    sDiameter1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (sType1 == 16)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
                else if (sType1 == 30)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                }
                else if (sType1 == 32)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                }
            }

            GetSteelDiam(sDiameter1, 3);
            // barDist is subtracted at half value from the cover in the left and top offsets.
            float barDist = 0.04f;

            float fX1, fY1, fZ1, fX2, fY2, fZ2;
            //左侧
            fX1 = -(0.5f * fCWidth + c1);
            fY1 = -0.5f * fCHeight;
            fZ1 = ex;
            fX2 = fX1;
            // The first segment runs from the bottom edge to just inside the cover. With fCHeight
            // 0.6, cover 0.03 and steelG 8: 0.03 − 0.02 − 0.004 = 0.006, so fY2 = −0.294. The
            // middle segment then ends at 0.294 and the last at 0.3. Each segment is passed again
            // shifted 6*c1 further left.
            fY2 = fY1 + fDimCover - 0.5f * barDist - 0.5f * steelG * 0.001f;
            fZ2 = fZ1;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * c1, fY1, fZ1, fX2 - 6 * c1, fY2, fZ2, null);
            fY1 = fY2;
            fY2 = 0.5f * fCHeight - (fDimCover - 0.5f * barDist - 0.5f * steelG * 0.001f);
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * c1, fY1, fZ1, fX2 - 6 * c1, fY2, fZ2, null);
            fY1 = fY2;
            fY2 = 0.5f * fCHeight;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * c1, fY1, fZ1, fX2 - 6 * c1, fY2, fZ2, null);

            //上侧
            fX1 = -0.5f * fCWidth;
            fY1 = 0.5f * fCHeight + c1;
            fZ1 = ex;
            // The top row mirrors the left-side arithmetic along X and is shifted 6*c1 upward.
            fX2 = -0.5f * fCWidth + fDimCover - 0.5f * barDist - 0.5f * steelG * 0.001f;
            fY2 = fY1;
            fZ2 = fZ1;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * c1, fZ1, fX2, fY2 + 6 * c1, fZ2, null);
            fX1 = fX2;
            fX2 = 0.5f * fCWidth - (fDimCover - 0.5f * barDist - 0.5f * steelG * 0.001f);
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * c1, fZ1, fX2, fY2 + 6 * c1, fZ2, null);
            fX1 = fX2;
            fX2 = 0.5f * fCWidth;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * c1, fZ1, fX2, fY2 + 6 * c1, fZ2, null);

            // The count and diameter are reset so that a failed parse of the next string does not
            // reuse the corner-bar values.
            sNUmber = 0;
            sDiameter1 = 12;
            //长边筋
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sBSteel, ref itemCell, true) && itemCell != null)
            {
                itemCell.SizeToStates();
                sbyte sType1 = itemCell.GetCellType();
                if (sType1 == 8) //单选筋
                {
                    sNUmber = TGsGlobal.WStates.Parameter.Steel.number;
                    sDiameter1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (sType1 == 16)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
                else if (sType1 == 30)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                }
                else if (sType1 == 32)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                }
            }
            //画下侧
            fX1 = -0.5f * fCWidth;
            fY1 = -0.5f * fCHeight - c1;
            fZ1 = ex;
            // The bottom row starts with the cover span at the left end; the next call negates X
            // to mark the same span at the right end.
            fX2 = -0.5f * fCWidth + fDimCover;
            fY2 = fY1;
            fZ2 = fZ1;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * c1, fZ1, fX2, fY2 - 6 * c1, fZ2, null);
            MarkInter(elemTransform, pEle, -fX1, fY1, fZ1, -fX2, fY2, fZ2, -fX1, fY1 - 6 * c1, fZ1, -fX2, fY2 - 6 * c1, fZ2, null);
            if (sNUmber >= 1)
            {
                // The inner width between covers is split into sNUmber + 1 equal gaps. With width
                // 0.5, cover 0.03 and 3 bars: 0.44 / 4 = 0.11, giving points −0.22, −0.11, 0, 0.11
                // and finally 0.22.
                float t_group_width = fCWidth - 2 * fDimCover;
                fX1 = fX2;
                for (int i = 1; i <= sNUmber; i++)
                {
                    // sNUmber + 1 is computed as int, so a count of 127 does not wrap.
                    fX2 = -0.5f * fCWidth + fDimCover + t_group_width / (sNUmber + 1) * i;
                    MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * c1, fZ1, fX2, fY2 - 6 * c1, fZ2, null);
                    fX1 = fX2;
                }
                // The closing segment runs from the last division to the right cover line, so
                // sNUmber bars give sNUmber + 1 segments.
                fX2 = -(-0.5f * fCWidth + fDimCover);
                MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * c1, fZ1, fX2, fY2 - 6 * c1, fZ2, null);
            }
            else
            {
                // With no count, or a count below 1, one segment spans the whole distance between
                // covers.
                fX1 = -0.5f * fCWidth + fDimCover;
                fX2 = -(-0.5f * fCWidth + fDimCover);
                MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * c1, fZ1, fX2, fY2 - 6 * c1, fZ2, null);
            }

            sNUmber = 0;
            sDiameter1 = 12;
            //短边筋
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sHSteel, ref itemCell, true) && itemCell != null)
            {
                itemCell.SizeToStates();
                sbyte sType1 = itemCell.GetCellType();
                if (sType1 == 8) //单选筋
                {
                    sNUmber = TGsGlobal.WStates.Parameter.Steel.number;
                    sDiameter1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (sType1 == 16)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
                else if (sType1 == 30)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                }
                else if (sType1 == 32)
                {
                    sNUmber = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    sDiameter1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                }
            }
            //画右侧
            fX1 = 0.5f * fCWidth + c1;
            // The right column uses the short-side string and the height, and is shifted 6*c1 to
            // the right.
            fY1 = -0.5f * fCHeight;
            fZ1 = ex;
            fX2 = fX1;
            fY2 = -0.5f * fCHeight + fDimCover;
            fZ2 = fZ1;
            MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * c1, fY1, fZ1, fX2 + 6 * c1, fY2, fZ2, null);
            // Negating Y places the matching cover span at the top end.
            MarkInter(elemTransform, pEle, fX1, -fY1, fZ1, fX2, -fY2, fZ2, fX1 + 6 * c1, -fY1, fZ1, fX2 + 6 * c1, -fY2, fZ2, null);
            if (sNUmber >= 1)
            {
                // Same equal division as the bottom row, but across fCHeight − 2 * fDimCover.
                float t_group_width = fCHeight - 2 * fDimCover;
                fY1 = fY2;
                for (int i = 1; i <= sNUmber; i++)
                {
                    fY2 = -0.5f * fCHeight + fDimCover + t_group_width / (sNUmber + 1) * i;
                    MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * c1, fY1, fZ1, fX2 + 6 * c1, fY2, fZ2, null);
                    fY1 = fY2;
                }
                fY2 = -(-0.5f * fCHeight + fDimCover);
                MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * c1, fY1, fZ1, fX2 + 6 * c1, fY2, fZ2, null);
            }
            else
            {
                fY1 = -0.5f * fCHeight + fDimCover;
                fY2 = -(-0.5f * fCHeight + fDimCover);
                MarkInter(elemTransform, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * c1, fY1, fZ1, fX2 + 6 * c1, fY2, fZ2, null);
            }

            // Only the first entry of m_pTTs is checked and tagged. It is placed 3*c1 outside the
            // left edge and 3*c1 above the bottom edge, at depth ex.
            if (TEleSteelCol.m_pTTs[0] != null) //柱标记
            {
                x = -0.5f * fCWidth - 3 * c1;
                y = -0.5f * fCHeight + 3 * c1;
                AddATag(elemTransform, pView, TEleSteelCol.m_pTTs[0], x, y, ex, 800);
            }
            // Clearing the view keeps later drawing from targeting this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}

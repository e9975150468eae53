/*
 * Creates the reinforcement of a wall coupling beam as Revit rebar hosted by a family instance. It
 * works in the instance's local frame, where x runs along the beam from fBeamX1 to fBeamX2 and y
 * is centred across the width. Rebar notation text held in TEleSteelWall fields is parsed by the
 * TGsGlobal.WStates.GraphGroup Trans methods. After cell.SizeToStates the values are read from the
 * shared TGsGlobal.WStates.Parameter block, so each parse must be copied into locals before the
 * next parse overwrites it. Stirrups come first, sized from the bottom notation, and each station
 * also gets inner bars through DrawBeamDensity and a tie; then come the top bars with their
 * side-bar rows, then up to three bottom rows. Chosen bars are kept in TEleSteelWall.m_pBeamSteels
 * slots 0 to 3.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Data;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json.Linq;
using Application = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;
using PrivoNiaTools;
using System.IO.Compression;
using Autodesk.Revit.DB.Architecture;
using Line = Autodesk.Revit.DB.Line;
using BoundingBoxXYZ = Autodesk.Revit.DB.BoundingBoxXYZ;
using Parameter = Autodesk.Revit.DB.Parameter;
using Arc = Autodesk.Revit.DB.Arc;
using DataTable = System.Data.DataTable;
using XYZ = Autodesk.Revit.DB.XYZ;
using GsNetTools;
using Newtonsoft.Json;
using Element = Autodesk.Revit.DB.Element;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 一般正钢筋构件
        /// </summary>
        /// <param name="pEle">父对象(族实例,圈梁)</param>
        /// <param name="fBeamB">梁宽</param>
        /// <param name="fBeamZ1">梁底高</param>
        /// <param name="fBeamZ2">梁顶高</param>
        /// <param name="fBeamX1">起点坐标</param>
        /// <param name="fBeamX2">终点坐标</param>
        /// <param name="fUpLeftLen">左上筋向左延伸的长度</param>
        /// <param name="fUpRightLen">右上筋向右延伸的长度</param>
        /// <param name="fDownLeftLen">左下筋向左延伸的长度</param>
        /// <param name="fDownRightLen">右下筋向右延伸的长度</param>
        /// <param name="fLeftCutLen">左切分长度</param>
        /// <param name="fRightCutLen">右切分长度</param>
        public void SteelLLBeam(Element pEle,
                                float fBeamB,
                                float fBeamZ1,
                                float fBeamZ2,
                                float fBeamX1,
                                float fBeamX2,
                                float fUpLeftLen,
                                float fUpRightLen,
                                float fDownLeftLen,
                                float fDownRightLen,
                                float fLeftCutLen,
                                float fRightCutLen,
                                int iDensityNo = -1)
        {
            // The cast throws when pEle is not a FamilyInstance. The instance's transform, read
            // below, is handed to every draw call so that the local coordinates worked out here
            // are placed in the model.
            FamilyInstance pFT = (FamilyInstance)pEle;

            float fBeamH;
            float fBottomTopLabelGap;       // 底筋起始绘图线、终止绘图线、表述线
            // fleftx, lefty and fp give the start point of each straight bar, and fr, lefty2 and
            // fc give its end point. Every bar sets lefty2 = lefty and fc = fp, so the bars run
            // only along x, from the beam start less an extension to the beam end plus an
            // extension.
            float fleftx, lefty, lefty2, fr, fp, fc, fBeamL;
            float fZX;
            // Set to 0.035 below. It is the offset of the top-bar level under fBeamZ2 and of the
            // first bottom row above the beam bottom, and it also enters the tie height.
            float fPerpendicularity;
            // Running level of the stacked bottom rows. It climbs from the first row by
            // half-diameters and clear gaps, first to row 2 and then to the row drawn from slot 4.
            float fRebarPerpendicularity;
            // Reused twice: first it holds the number of inner stirrup bars, and later the number
            // of side-bar rows under the top bars.
            short iRebarNum;
            // Count of bottom bars between the two corner bars, taken from the bottom notation.
            // Together with iRebarNum it picks the positions of the inner stirrup bars.
            short iRebarLenght;
            // Gap index chosen for one inner bar, from 0 to iRebarLenght + 1 across the stirrup
            // width.
            short iRebarCount;
            int iDensityNum;
            RebarShape pRebarShape;
            RebarBarType pRebarBarType;
            Transform tt;            //　坐标轴加转矩阵

            int i, j, k;
            // Reference point of the current stirrup station. y and z stay fixed for the whole
            // loop while x moves from station to station.
            float fCloseDensityX1;
            float fCloseDensityY1;
            float fCloseDensityZ1;

            // Holds whatever the most recent draw call returned, including null when that call
            // made no bar. A slot record in m_pBeamSteels must read it straight after the call
            // whose bar it wants.
            Autodesk.Revit.DB.Structure.Rebar pReturnBar = null;

            tt = pFT.GetTransform();
            // Length and height come from the coordinate pairs. Example: X1 = 2 and X2 = 4 give
            // fBeamL = 2, and Z1 = 0 and Z2 = 0.8 give fBeamH = 0.8.
            fBeamL = fBeamX2 - fBeamX1;
            fBeamH = fBeamZ2 - fBeamZ1;
            // Stops before anything is created when either size is under 0.1. This also covers
            // reversed pairs such as X2 less than X1, where the length comes out negative.
            if (fBeamH < 0.1f || fBeamL < 0.1f)
            {
                return;
            }
            // The shape is looked up once by name in the active document. The result goes to every
            // Create_reber_Byline call and to the ties; the stirrup draw methods are not given it.
            pRebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            // Beam midpoint along x. Stirrup stations and bar ends are all measured from it, so
            // the layout is symmetric about the middle of the span.
            fZX = 0.5f * (fBeamX1 + fBeamX2);

            fPerpendicularity = 0.035f;

            //钢筋信息
            sbyte iSteelDiam = 16;
  
            // Defaults apply when the density notation is missing or parses to another cell type:
            // diameter 8, interval 100, type 3 and 2 legs. cSteelDensityNo is never reassigned,
            // and that fixes which stirrup kind the loop chooses.
            sbyte cSteelDensityNo = 0;
            Int16 iSteelDensityInterval = 100;
            sbyte iSteelDensityDiam = 8;
            sbyte iSteelDensityType = 3;
            short iSteelDensityNum = 2; //箍筋支数 一般为2支

            // cell is passed by ref to every parse below and replaced each time. cell1 is filled
            // only by the density parse.
            TCell cell;
            TCell cell1 = null;
            cell = null;

            // TransDensity can also set iSteelDensityNum through its ref argument. The leg count
            // that decides the inner bars therefore comes from here, even when no cell is
            // produced.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref cell, ref cell1, ref iSteelDensityNum))
            {
                if (cell != null)
                {
                    // Only a cell of type STEEL_13_ROW_TWO updates the stirrup diameter, interval
                    // and type. Any other type keeps the defaults above.
                    if (cell.GetCellType() == STATUS_TABLE_TYPE.STEEL_13_ROW_TWO)
                    {
                        // SizeToStates loads the cell into TGsGlobal.WStates.Parameter, so it must
                        // run before the Density fields are read on the next lines.
                        cell.SizeToStates();
                        iSteelDensityDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                        iSteelDensityInterval = TGsGlobal.WStates.Parameter.Density.interval;
                        iSteelDensityType = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }

                // The density values were already copied into locals, so sizing cell1 afterwards
                // cannot change them. None of cell1's values are read in this method.
                if (cell1 != null)
                {
                    if (cell1.GetCellType() == STATUS_TABLE_TYPE.STEEL_13_ROW_TWO)
                    {
                        cell1.SizeToStates();
                    }
                }
            }
            // The result of GetSteelDiam is treated as millimetres, which is why a 0.001 factor
            // appears wherever tDensityDia enters a length in metres.
            float tDensityDia = GetSteelDiam(iSteelDensityDiam, 3);

            float fBeamMainBarTopY;
            float fBeamBottomTopY;
            float fBeamMainTopLabelGap;       // 上钢筋起始绘图线、终止绘图线、表述线
            float fBeamMainBottomLabelGap;    // 下钢筋起始绘图线、终止绘图线、表述线
            float fDistToEdgeY;

            sbyte iBeamMainSteelNum1 = 0;
            sbyte iBeamMainSteelNum2 = 0;
            sbyte iBeamMainSteelNum3 = 0;
            sbyte iBeamMainSteelNum4 = 0;
            sbyte iBeamMainSteelType1 = 3;
            sbyte iBeamMainSteelType2 = 3;
            sbyte iBeamMainSteelType3 = 3;
            sbyte iBeamMainSteelType4 = 3;
            sbyte iBeamMainSteelDiam1 = 12;
            sbyte iBeamMainSteelDiam2 = 12;
            sbyte iBeamMainSteelDiam3 = 12;
            sbyte iBeamMainSteelDiam4 = 12;
            
            float tBeamTopDia, tBeamTopDia1, tBeamTopDia2, tBeamTopDia3;

            TCoord[] DD2SSTART;
            TCoord[] DD2SEND;
            
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    // Only a one-row cell replaces the default diameter of 16 for this notation;
                    // any other cell type keeps 16.
                    if(cell.GetCellType()==STATUS_TABLE_TYPE.STEEL_ONE_ROW)
                    {
                        iSteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float TSteelDia = GetSteelDiam(iSteelDiam, 3);

            float tBeamSpace = TEleSteelWall.m_fDistToEdge;

            // The reset also covers a cell type that the switch does not list. Such a type then
            // yields zero bars of type 3 and diameter 12.
            iBeamMainSteelNum1 = iBeamMainSteelNum2 = iBeamMainSteelNum3 = iBeamMainSteelNum4 = 0;
            iBeamMainSteelType1 = iBeamMainSteelType2 = iBeamMainSteelType3 = iBeamMainSteelType4 = 3;
            iBeamMainSteelDiam1 = iBeamMainSteelDiam2 = iBeamMainSteelDiam3 = iBeamMainSteelDiam4 = 12;
            // This first read of the top notation only sizes the tie. Its first-row diameter
            // becomes tBeamTopDia below, and the reset that follows discards every other value.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sUpSteel, ref cell, false))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    switch (cell.GetCellType())
                    {
                        case STATUS_TABLE_TYPE.STEEL_ONE_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.Steel.number;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.Steel.type;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                            }
                            break;

                        // For two rows, the first and second groups fill slots 1 and 2 in order.
                        case STATUS_TABLE_TYPE.STEEL_TWO_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            }
                            break;
                        
                        // In the three-plus-two layout the notation's second group goes to slot 3
                        // and its third group to slot 2. Slot 2 is therefore always the row
                        // stacked next in the bottom section.
                        case STATUS_TABLE_TYPE.STEEL_3_2_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            }
                            break;
                        // The three-plus-three layout fills all four slots. It is the only layout
                        // that sets slot 4, which feeds the third drawn bottom row.
                        case STATUS_TABLE_TYPE.STEEL_3_3_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                                iBeamMainSteelNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                                iBeamMainSteelType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                                iBeamMainSteelDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            }
                            break;
                    }
                }
            }
            // tBeamTopDia keeps the top first-row diameter for the rest of the method. Only the
            // tie uses it, which is lifted and widened by half of it.
            tBeamTopDia = GetSteelDiam(iBeamMainSteelDiam1, 3);

            iBeamMainSteelNum1 = iBeamMainSteelNum2 = iBeamMainSteelNum3 = iBeamMainSteelNum4 = 0;
            iBeamMainSteelType1 = iBeamMainSteelType2 = iBeamMainSteelType3 = iBeamMainSteelType4 = 3;
            iBeamMainSteelDiam1 = iBeamMainSteelDiam2 = iBeamMainSteelDiam3 = iBeamMainSteelDiam4 = 12;
            // The bottom notation is parsed through TransData with the flag true, not through
            // TransSteel. It drives both the stirrup box and the inner bars.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    switch(cell.GetCellType())
                    {
                        case STATUS_TABLE_TYPE.STEEL_ONE_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.Steel.number;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.Steel.type;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_TWO_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_3_2_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            }
                            break;
                        case STATUS_TABLE_TYPE.STEEL_3_3_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                                iBeamMainSteelNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                                iBeamMainSteelType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                                iBeamMainSteelDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            }
                            break;
                    }
                }
            }

            // From this read, the stirrup box uses only the first-row diameter, and the inner bars
            // use only the first and third counts.
            tBeamTopDia1 = GetSteelDiam(iBeamMainSteelDiam1, 3);
            // Kept here because later reads overwrite tBeamTopDia1. The row-width formulas for the
            // top bars and for the second and third bottom rows add this value back.
            fDistToEdgeY = tBeamTopDia1;

            // Sets the stirrup width inside the beam. It takes the beam width less 70 mm total
            // cover, then adds one bottom-bar diameter and one stirrup diameter, in metres,
            // because GetSteelDiam returns millimetres.
            fBeamMainBarTopY = fBeamB - 0.07f + 0.001f * tBeamTopDia1 + 0.001f * tDensityDia;

            // Sets the stirrup height. It adds 110 mm to the beam height, takes off half a stirrup
            // diameter and half a bottom-bar diameter, then adds 35 mm.
            fBeamMainBottomLabelGap = fBeamH + 0.11f - 0.0005f * tDensityDia - 0.5f * tBeamTopDia1 * 0.001f +0.035f;

            // Sets the outer height of the stirrup. It starts from the height above, subtracts 70
            // mm of cover, and adds back a full stirrup diameter and a full bottom-bar diameter.
            fBeamBottomTopY = fBeamMainBottomLabelGap - 0.07f + 0.001f * tDensityDia + tBeamTopDia1 * 0.001f;


            // Fixed at 0.11, so every fBottomTopLabelGap > 0.001 test below passes. Each stirrup
            // therefore always gets its split-line value, and the same value is passed on to
            // DrawBeamDensity.
            fBottomTopLabelGap = 0.11f;

           

            // The count the density notation reports includes the two legs of the outer stirrup.
            // Anything above 2 becomes a special-shaped inner bar. Example: 4 legs gives 2 inner
            // bars, and 2 legs gives none.
            iRebarNum = (short)(iSteelDensityNum - 2);
            // Sums the first and third row counts of the bottom-bar notation and subtracts the two
            // corner bars. This leaves the number of interior main bars between the stirrup legs.
            iRebarLenght = (short)(iBeamMainSteelNum1 + iBeamMainSteelNum3 - 2);

            // Both arrays stay null unless the leg count and the interior bar count are both
            // positive.
            DD2SSTART = null;
            DD2SEND = null;
            //设置异型腰筋的4个关键点
            if (iRebarNum > 0 && iRebarLenght > 0)
            {
                float fRebarCycle;
                // Substituting the stirrup width from above, the two diameters cancel and fOffsetX
                // equals fBeamB - 0.07. That is the same span as the first bottom row; for
                // example, fBeamB = 0.2 gives 0.13.
                float fOffsetX = fBeamMainBarTopY - 0.001f * tBeamTopDia1 - 0.001f * tDensityDia;
                // TCoord elements are set field by field below, so each array slot gets written in
                // place. Both arrays must hold exactly iRebarNum entries, because DrawBeamDensity
                // receives the same count.
                DD2SSTART = new TCoord[iRebarNum];
                DD2SEND = new TCoord[iRebarNum];
                // Always true right after allocation, so the loop runs whenever the arrays were
                // made.
                if ((DD2SSTART != null) && (DD2SEND != null))
                {
                    // Spreads the iRebarNum inner bars at equal fractions over the iRebarLenght +
                    // 1 gaps between bottom bars, then rounds each fraction to a whole gap index.
                    // Example: 2 inner bars and 4 interior bars give 5 gaps. For i = 0 the value
                    // is 5/3 = 1.67, rounded to 2; for i = 1 it is 3.33, rounded to 3. The bars
                    // sit at indices 2 and 3, mirrored about 2.5.
                    for (i = 0; i < iRebarNum; i++)
                    {
                        //先计算商
                        fRebarCycle = (iRebarLenght + 1) * (i + 1) / (iRebarNum + 1f);
                        //再判断是半圈还是整圈
                        if (i >= iRebarNum / 2)
                        {
                            // From index iRebarNum / 2 on, 0.51 is added before truncation, so an
                            // exact half rounds up. Example: 1 inner bar and 2 interior bars give
                            // 3 * 1 / 2 = 1.5. Since i = 0 is not below 1 / 2 = 0 in integer
                            // division, the value becomes 2.
                            iRebarCount = (short)(fRebarCycle + 0.51f);
                        }
                        else
                        {
                            // The cast truncates toward zero, and fRebarCycle is never negative
                            // here. Adding 0.49 first therefore rounds to the nearest index, with
                            // an exact half going down.
                            iRebarCount = (short)(fRebarCycle + 0.49f);
                        }

                        // Turns the gap index into an x offset that runs from -fOffsetX/2 to
                        // +fOffsetX/2. Index 0 and index iRebarLenght+1 would land on the
                        // outermost main bars.
                        DD2SEND[i].x = -0.5f * fOffsetX + fOffsetX / (iRebarLenght + 1) * iRebarCount;
                        // The end point sits at minus half of fBeamBottomTopY and the start point
                        // at plus half, with the same x. Each pair differs only in y and spans the
                        // stirrup's outer height at one position across the width.
                        DD2SEND[i].y = -0.5f * fBeamBottomTopY;
                        
                        DD2SSTART[i].x = DD2SEND[i].x;
                        DD2SSTART[i].y = 0.5f * fBeamBottomTopY;
                    }
                }
            }

            //首先绘制G和N箍筋
            fCloseDensityX1 = fZX - 0.5f * fBeamL + 0.05f;
            // y = 0 puts the stirrups on the beam's centreline across the width. The main bars are
            // also spread symmetrically about it, from minus half to plus half of their row width.
            fCloseDensityY1 = 0.0f;
            // Puts the stirrup reference at the mid-height of the stirrup box, shifted up by the
            // amount the box extends above the beam height.
            fCloseDensityZ1 = fBeamZ2 - 0.5f * fBeamMainBottomLabelGap + (fBeamMainBottomLabelGap - fBeamH);

            // The stirrup bar type comes from the density notation. The ties below always use
            // diameter 8 with the same steel type.
            pRebarBarType = GetRebarBarType(iSteelDensityType, (sbyte)iSteelDensityDiam);
            RebarBarType boundaryStirrupSteelType = GetRebarBarType(iSteelDensityType, (sbyte)8);

            float tempAreaDiam;
            // Tie bar diameter in millimetres. It offsets the tie by half its thickness from the
            // stirrup and from the top bars.
            tempAreaDiam = GetSteelDiam(8, 3);

            //箍筋间距计算
            iDensityNum = (int)(fBeamL / (iSteelDensityInterval * 0.001f) - 0.001f);
            // A beam shorter than one interval still gets a single stirrup.
            if (iDensityNum < 1)
            {
                iDensityNum = 1;
            }

            // The count is the number of whole intervals, with 0.001 subtracted so an exact
            // multiple rounds down. Example: 2.0 m at 100 mm gives about 19.999, truncated to 19
            // stirrups. Those 19 stations run from fZX-0.9 to fZX+0.9, leaving 0.1 m at each end.
            for (i = 0; i < iDensityNum; i++)
            {
                // Centres the run of stirrups on the beam midpoint fZX, so any leftover length is
                // split equally between the two ends. Example: 19 stirrups at 0.1 m run from
                // fZX-0.9 to fZX+0.9.
                fCloseDensityX1 = fZX - 0.5f * (iDensityNum - 1) * (iSteelDensityInterval * 0.001f) + iSteelDensityInterval * 0.001f * i;

                // cSteelDensityNo is fixed at 0 above, so this branch draws closed stirrups. The
                // hooked variants below are only reached if that value changes.
                if (cSteelDensityNo == 0)//闭合箍筋
                {
                    // Draws one closed stirrup at the station point, with width fBeamMainBarTopY
                    // and height fBeamBottomTopY, marked 1G. The split-line value is then written
                    // as text onto its 右分割线 parameter through TGsGlobal.mTomm.
                    pReturnBar = Draw3DCloseDensity(tt, iSteelDensityDiam, fCloseDensityX1, fCloseDensityY1, fCloseDensityZ1, fBeamMainBarTopY, fBeamBottomTopY, 
                                        pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "1G", (int)BarType.StirrupLine);
                    if (pReturnBar != null)
                    {
                        if (fBottomTopLabelGap > 0.001f)
                        {
                            
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                            // LookupParameter returns null when the bar has no parameter of that
                            // name, and the value is then not written.
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fBottomTopLabelGap).ToString());
                            }
                        }
                    }
                }
                else if (cSteelDensityNo == 1)
                {
                    // Double-hook variant with the same box and station. It writes the split line
                    // to 左分割线 rather than 右分割线, and it asks the draw method to add its segment
                    // lines.
                    pReturnBar = Draw3DDoubleHookDensity(tt,//平面旋转矩阵               
                                                iSteelDensityDiam,               //钢筋直径
                                                fCloseDensityX1,           //绘制起点x坐标
                                                fCloseDensityY1,           //绘制起点y坐标
                                                fCloseDensityZ1,           //绘制起点z坐标 梁底偏移
                                                fBeamMainBarTopY,           //多段线第二点x坐标  直钢筋
                                                fBeamBottomTopY,           //多段线第三点z坐标
                                                pEle,           //父对象ID
                                                m_activeUIDocument.Document,//当前小组文档对象
                                                pRebarBarType,//类型ID
                                                "箍筋",//"断面标识",
                                                "箍筋", //"配筋图",
                                                true, //是否添加分段线
                                                (int)BarType.StirrupLine);
                    if (pReturnBar != null)
                    {
                        if (fBottomTopLabelGap > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fBottomTopLabelGap).ToString());
                            }
                        }
                    }
                }
                else
                {
                    // Single-hook variant, used for any cSteelDensityNo other than 0 or 1. Like
                    // the double-hook path, it writes 左分割线.
                    pReturnBar = Draw3DSingleHookDensity(tt,//平面旋转矩阵
                                                iSteelDensityDiam,           //钢筋直径
                                                fCloseDensityX1,           //绘制起点x坐标
                                                fCloseDensityY1,           //绘制起点y坐标
                                                fCloseDensityZ1,           //绘制起点z坐标 梁底偏移
                                                fBeamMainBarTopY,           //多段线第二点x坐标  直钢筋
                                                fBeamBottomTopY,           //多段线第三点z坐标
                                                pEle,           //父对象ID
                                                m_activeUIDocument.Document,//当前小组文档对象
                                                pRebarBarType,//类型ID
                                                "箍筋",//"断面标识",
                                                "箍筋", //"配筋图",
                                                (int)BarType.StirrupLine);
                    if (pReturnBar != null)
                    {
                        if (fBottomTopLabelGap > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fBottomTopLabelGap).ToString());
                            }
                        }
                    }
                }
                // When no index is given, the stirrup at one third of the run is recorded for
                // later use. When an index is given, only that index is recorded. If iDensityNo is
                // out of range, nothing is stored in slot 2.
                if (iDensityNo == -1)
                {
                    // Integer division picks the station at one third of the run. Example: 19
                    // stirrups record index 6, and a single stirrup records index 0.
                    if (i == iDensityNum / 3)
                    {
                        //记录桥撑箍筋
                        TEleSteelWall.m_pBeamSteels[2] = pReturnBar;
                    }
                }
                else if (i == iDensityNo)
                {
                    //记录桥撑箍筋
                    TEleSteelWall.m_pBeamSteels[2] = pReturnBar;
                }

                //加入两根底部圆钢筋
                //绘制连体异型钢筋代替2根直线钢筋
                if (iRebarNum > 0)
                {
                    // The inner bars are placed half a stirrup diameter further along x than the
                    // stirrup, at the same y and z reference. The call uses the two point arrays
                    // filled above, the bottom first-row diameter and the stirrup bar type.
                    DrawBeamDensity(DD2SSTART,
                                    DD2SEND,
                                    iRebarNum,
                                    iBeamMainSteelDiam1,
                                    iSteelDensityDiam,
                                    tt,
                                    fCloseDensityX1 + 0.5f * tDensityDia * 0.001f,
                                    fCloseDensityY1,
                                    fCloseDensityZ1,
                                    pEle,
                                    m_activeUIDocument.Document,
                                    pRebarBarType,
                                    "箍筋",
                                    "箍筋",
                                    fBottomTopLabelGap,
                                    (int)BarType.StirrupLine);
                }
               
                //加入拉筋
                pReturnBar = Draw3DWallPullSteel(tt,
                                                 fCloseDensityX1 - 0.5f * tDensityDia * 0.001f - 0.5f * tempAreaDiam * 0.001f,
                                                 fCloseDensityY1 - 0.5f * fBeamMainBarTopY - 0.5f * tBeamTopDia * 0.001f,
                                                 fBeamZ2 - fPerpendicularity + 0.5f * tBeamTopDia * 0.001f + 0.5f * tempAreaDiam * 0.001f,
                                                 fCloseDensityX1 - 0.5f * tDensityDia * 0.001f - 0.5f * tempAreaDiam * 0.001f,
                                                 fCloseDensityY1 + 0.5f * fBeamMainBarTopY + 0.5f * tBeamTopDia * 0.001f,
                                                 fBeamZ2 - fPerpendicularity + 0.5f * tBeamTopDia * 0.001f + 0.5f * tempAreaDiam * 0.001f,
                                                 pEle,
                                                 tt.BasisX,
                                                 m_activeUIDocument.Document,
                                                     pRebarShape,
                                                     boundaryStirrupSteelType,
                                                     null,
                                                     null,
                                                     "拉筋",
                                                     "1L",
                                                     (int)BarType.StirrupLine);
                // Slot 3 follows the same index rule as slot 2, so the recorded tie and the
                // recorded stirrup come from the same position.
                if (iDensityNo == -1)
                {
                    if (i == iDensityNum / 3)
                    {
                        //记录桥撑箍筋
                        TEleSteelWall.m_pBeamSteels[3] = pReturnBar;
                    }
                }
                else if (i == iDensityNo)
                {
                    //记录桥拉箍筋
                    TEleSteelWall.m_pBeamSteels[3] = pReturnBar;
                }
            }

            // The counts are reset before the top notation is read again. The bottom notation
            // overwrote them for the stirrup layout, and a failed parse would otherwise leave
            // stale values.
            iBeamMainSteelNum1 = 0;
            iBeamMainSteelNum2 = 0;
            iBeamMainSteelNum3 = 0;
            iBeamMainSteelNum4 = 0;
            iBeamMainSteelType1 = 3;
            iBeamMainSteelType2 = 3;
            iBeamMainSteelType3 = 3;
            iBeamMainSteelType4 = 3;
            iBeamMainSteelDiam1 = 12;
            iBeamMainSteelDiam2 = 12;
            iBeamMainSteelDiam3 = 12;
            iBeamMainSteelDiam4 = 12;
            // Third read of the top notation. This read supplies the count, type and diameters
            // that place the top bars and the side bars.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sUpSteel, ref cell, false))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    switch (cell.GetCellType())
                    {
                        case STATUS_TABLE_TYPE.STEEL_ONE_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.Steel.number;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.Steel.type;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_TWO_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_3_2_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            }
                            break;
                        case STATUS_TABLE_TYPE.STEEL_3_3_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                                iBeamMainSteelNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                                iBeamMainSteelType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                                iBeamMainSteelDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            }
                            break;
                    }
                }
            }

            // tBeamTopDia1 now holds the top first-row diameter. It is used only to narrow the
            // top-bar row width.
            tBeamTopDia1 = GetSteelDiam(iBeamMainSteelDiam1, 3);
            tBeamTopDia2 = GetSteelDiam(iBeamMainSteelDiam2, 3);
            tBeamTopDia3 = GetSteelDiam(iBeamMainSteelDiam4, 3);

            //处理上筋

            fBeamMainBottomLabelGap = fBeamZ2 - fPerpendicularity;

            // Bars are spread from one side face to the other using (count-1) gaps, so at least
            // two bars are needed. A count of one would divide by zero in spirit, so it is
            // skipped.
            if (iBeamMainSteelNum1 > 1)
            {
                // The side bars drawn later reuse this bar type, so they match the top first row
                // in steel type and diameter.
                pRebarBarType = GetRebarBarType(iBeamMainSteelType1, (sbyte)iBeamMainSteelDiam1);

                // fDistToEdgeY still holds the bottom first-row diameter from the earlier read,
                // not the top diameter.
                fBeamMainBarTopY = fBeamB - 0.07f + fDistToEdgeY * 0.001f - tBeamTopDia1 * 0.001f;
                // Bars are spaced evenly from minus half to plus half of fBeamMainBarTopY.
                // Example: fBeamB = 0.2 with a bottom first-row diameter of 20 and a top diameter
                // of 16 gives 0.2 - 0.07 + 0.020 - 0.016 = 0.134. Four bars then sit at y =
                // -0.067, -0.022, 0.022 and 0.067.
                for (k = 0; k < iBeamMainSteelNum1; k++)
                {
                    // The bar starts fUpLeftLen before the beam start and ends fUpRightLen past
                    // the beam end. These inputs are extensions beyond the span, not positions.
                    fleftx = fZX - 0.5f * fBeamL- fUpLeftLen;
                    lefty = -0.5f * fBeamMainBarTopY + fBeamMainBarTopY / (iBeamMainSteelNum1 - 1) * k;
                    fp = fBeamMainBottomLabelGap;
                    fr = fZX + 0.5f * fBeamL+ fUpRightLen;
                    lefty2 = lefty;
                    fc = fp;

                    // Creates one straight bar between the two points, with tt.BasisY as the
                    // direction argument. It is labelled 上部筋 with mark 1Zb.
                    pReturnBar = Create_reber_Byline(tt,
                                                fleftx,//平面旋转矩阵
                                                lefty,
                                                fp,
                                                fr,
                                                lefty2,
                                                fc,
                                                pEle,
                                                tt.BasisY,
                                                m_activeUIDocument.Document,
                                                pRebarShape,
                                                pRebarBarType,
                                                null,
                                                null,
                                                "上部筋",
                                                "1Zb"//配筋号
                                                );
                    if (pReturnBar != null)
                    {
                        // Each split-line parameter is written only when its input length is above
                        // 0.001, so the left and right values are set independently. Zero or
                        // negative inputs leave that parameter on the bar untouched.
                        if (fLeftCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fLeftCutLen).ToString());
                            }
                        }
                        if (fRightCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fRightCutLen).ToString());
                            }
                        }

                    }

                    // The first top bar is kept in slot 1 for later reference.
                    if (k == 0)
                    {
                        TEleSteelWall.m_pBeamSteels[1] = pReturnBar;
                    }
                }
                //加腰筋
                if(fBeamH > 0.35f)
                {
                    // Number of pitches: subtracting 0.001 stops an exact multiple from adding an
                    // extra row. Example: a 1.0 m beam has 0.93 m usable depth, and 0.93/0.2 gives
                    // 4 rows.
                    iRebarNum = (short)((fBeamH - fPerpendicularity - fPerpendicularity) / 0.2f - 0.001f);
                    // Slots 0 and iRebarNum hold the two end gaps. Slots 1 to iRebarNum - 1 hold
                    // the 200 mm pitches.
                    float[] fTempValue = new float[iRebarNum + 2];
                    // Any depth left over after the full 200 mm pitches is split into two equal
                    // end gaps. The first gap steps down from the top bar to the first side bar.
                    // Example: 0.93 minus 3*0.2 is 0.33, so each end gap is 0.165.
                    fTempValue[0] = (fBeamH - fPerpendicularity - fPerpendicularity - (iRebarNum - 1) * 0.2f) / 2;
                    fTempValue[iRebarNum] = (fBeamH - fPerpendicularity - fPerpendicularity - (iRebarNum - 1) * 0.2f) / 2;
                    int iTempNum = 1;
                    // Fills iRebarNum - 1 pitches, so with one row the loop does not run. Example:
                    // a 0.4 m beam gives (0.4 - 0.07) / 0.2 = 1.65, which is one row, and both end
                    // gaps are 0.165.
                    for (k = 0; k < iRebarNum - 1; k++)
                    {
                        fTempValue[iTempNum] = 0.2f;
                        iTempNum++;
                    }
                    // Starts again from the top-bar level before stepping down through the rows.
                    fBeamMainBottomLabelGap = fBeamZ2 - fPerpendicularity;
                    // Each side-bar row steps down by the next gap, starting from the top-bar
                    // level. The side bars reuse the top-bar count, spacing and bar type.
                    for (j = 0; j < iRebarNum; j++)
                    {
                        // Worked trace for fBeamH = 1.0: steps of 0.165, 0.2, 0.2 and 0.2 put the
                        // rows 0.2, 0.4, 0.6 and 0.8 below fBeamZ2. The first bottom row sits
                        // 0.965 below fBeamZ2, so the last end gap of 0.165 is the space between
                        // the lowest side row and the bottom bars.
                        fBeamMainBottomLabelGap -= fTempValue[j];

                        // Side bars take the same y positions as the top bars in every row.
                        for (k = 0; k < iBeamMainSteelNum1; k++)
                        {
                            fleftx = fZX - 0.5f * fBeamL - fUpLeftLen;
                            lefty = -0.5f * fBeamMainBarTopY + fBeamMainBarTopY / (iBeamMainSteelNum1 - 1) * k;
                            fp = fBeamMainBottomLabelGap;
                            fr = fZX + 0.5f * fBeamL + fUpRightLen;
                            lefty2 = lefty;
                            fc = fp;

                            pReturnBar = Create_reber_Byline(tt,
                                                        fleftx,//平面旋转矩阵
                                                        lefty,
                                                        fp,
                                                        fr,
                                                        lefty2,
                                                        fc,
                                                        pEle,
                                                        tt.BasisY,
                                                        m_activeUIDocument.Document,
                                                        pRebarShape,
                                                        pRebarBarType,
                                                        null,
                                                        null,
                                                        "上部筋",
                                                        "1Zb"//配筋号
                                                        );
                            // Side bars get the same split-line values as the top bars. They are
                            // not recorded in any m_pBeamSteels slot.
                            if (pReturnBar != null)
                            {
                                if (fLeftCutLen > 0.001f)
                                {
                                    Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                                    if (TstrCutLenParam != null)
                                    {
                                        TstrCutLenParam.Set(TGsGlobal.mTomm(fLeftCutLen).ToString());
                                    }
                                }
                                if (fRightCutLen > 0.001f)
                                {
                                    Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                                    if (TstrCutLenParam != null)
                                    {
                                        TstrCutLenParam.Set(TGsGlobal.mTomm(fRightCutLen).ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The bottom notation is read again, because the top-bar section replaced these
            // values.
            iBeamMainSteelNum1 = 0;
            iBeamMainSteelNum2 = 0;
            iBeamMainSteelNum3 = 0;
            iBeamMainSteelNum4 = 0;
            iBeamMainSteelType1 = 3;
            iBeamMainSteelType2 = 3;
            iBeamMainSteelType3 = 3;
            iBeamMainSteelType4 = 3;
            iBeamMainSteelDiam1 = 12;
            iBeamMainSteelDiam2 = 12;
            iBeamMainSteelDiam3 = 12;
            iBeamMainSteelDiam4 = 12;
            // Third read of the bottom notation, this time for placing the bottom rows themselves.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    switch(cell.GetCellType())
                    {
                        case STATUS_TABLE_TYPE.STEEL_ONE_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.Steel.number;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.Steel.type;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_TWO_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            }
                            break;

                        case STATUS_TABLE_TYPE.STEEL_3_2_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            }
                            break;
                        case STATUS_TABLE_TYPE.STEEL_3_3_ROW:
                            {
                                iBeamMainSteelNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                                iBeamMainSteelNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                                iBeamMainSteelNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                                iBeamMainSteelNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                                iBeamMainSteelType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                                iBeamMainSteelType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                                iBeamMainSteelType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                                iBeamMainSteelType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                                iBeamMainSteelDiam1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                                iBeamMainSteelDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                                iBeamMainSteelDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                                iBeamMainSteelDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            }
                            break;
                    }
                }
            }

            // From here on, tBeamTopDia2 is the slot-2 diameter and tBeamTopDia3 the slot-4
            // diameter, and each narrows its own row.
            tBeamTopDia1 = GetSteelDiam(iBeamMainSteelDiam1, 3);
            tBeamTopDia2 = GetSteelDiam(iBeamMainSteelDiam2, 3);
            tBeamTopDia3 = GetSteelDiam(iBeamMainSteelDiam4, 3);
            //处理下筋

            fBeamMainTopLabelGap = fBeamZ2 - fBeamH + fPerpendicularity;

            // fBeamMainTopLabelGap is 0.035 above the beam bottom, mirroring the top-bar level
            // 0.035 below the top. The first row is drawn only with two or more bars, for the same
            // spacing reason as the top bars.
            if (iBeamMainSteelNum1 > 1)
            {
                // The first bottom row spans the beam width less 70 mm, with no diameter
                // adjustment. This differs from the rows above it.
                fBeamMainBarTopY = fBeamB - 0.07f;
                // Example: fBeamB = 0.2 spreads the first row over 0.13, so 3 bars sit at y =
                // -0.065, 0 and 0.065.
                pRebarBarType = GetRebarBarType(iBeamMainSteelType1, (sbyte)iBeamMainSteelDiam1);
                for (k = 0; k < iBeamMainSteelNum1; k++)
                {
                    // Bottom bars use their own extensions at both ends, fDownLeftLen and
                    // fDownRightLen.
                    fleftx = fZX - 0.5f * fBeamL- fDownLeftLen;
                    lefty = -0.5f * fBeamMainBarTopY + fBeamMainBarTopY / (iBeamMainSteelNum1 - 1) * k;
                    fp = fBeamMainTopLabelGap;
                    fr = fZX + 0.5f * fBeamL+ fDownRightLen;
                    lefty2 = lefty;
                    fc = fp;

                    // Labelled 底筋 with mark 1Za; all three bottom rows share these labels.
                    pReturnBar = Create_reber_Byline(tt,
                                                fleftx,//平面旋转矩阵
                                                lefty,
                                                fp,
                                                fr,
                                                lefty2,
                                                fc,
                                                pEle,
                                                tt.BasisY,
                                                m_activeUIDocument.Document,
                                                pRebarShape,
                                                pRebarBarType,
                                                null,
                                                null,
                                                "底筋",
                                                "1Za"//配筋号
                                                );
                    if (pReturnBar != null)
                    {
                        if (fLeftCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fLeftCutLen).ToString());
                            }
                        }
                        if (fRightCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fRightCutLen).ToString());
                            }
                        }
                    }

                    // The first bottom bar is kept in slot 0.
                    if (k == 0)
                    {
                        TEleSteelWall.m_pBeamSteels[0] = pReturnBar;
                    }
                }
            }

            // Raises the level from the first row's face to the second row's centre. It adds half
            // the first row's diameter, then a clear gap, then half the second row's diameter.
            // Diameters are converted from mm to m.
            fRebarPerpendicularity = fBeamMainTopLabelGap + 0.5f * iBeamMainSteelDiam1 * 0.001f;

            // The clear gap between rows is the larger bar diameter when either bar is over 25 mm,
            // and 25 mm otherwise. Example: rows of 20 and 28 mm give a 28 mm gap, and rows of 20
            // and 22 mm give 25 mm.
            if (iBeamMainSteelDiam2 > 25 || iBeamMainSteelDiam1 > 25)
            {
                if (iBeamMainSteelDiam1 > iBeamMainSteelDiam2)
                {
                    fRebarPerpendicularity = fRebarPerpendicularity + iBeamMainSteelDiam1 * 0.001f;
                }
                else
                {
                    fRebarPerpendicularity = fRebarPerpendicularity + iBeamMainSteelDiam2 * 0.001f;
                }
            }
            else
            {
                fRebarPerpendicularity = fRebarPerpendicularity + 0.025f;
            }
            // The row spacing uses the raw notation diameters, not GetSteelDiam. Example: rows of
            // 20 and 22 put row 2 at 0.010 + 0.025 + 0.011 = 0.046 above the first-row level.
            fRebarPerpendicularity = fRebarPerpendicularity + 0.5f * iBeamMainSteelDiam2 * 0.001f;
            // Row 2 is drawn only when it has at least two bars. The level is still advanced, so
            // row 3 stays above row 2's place whether or not row 2 is drawn.
            if (iBeamMainSteelNum2 > 1)

            {
                // In the one-row layout iBeamMainSteelNum2 stays 0, so this row is skipped. In the
                // three-plus-two layout it holds the notation's third count.
                pRebarBarType = GetRebarBarType(iBeamMainSteelType2, (sbyte)iBeamMainSteelDiam2);

                // The row width adds the bottom first-row diameter and takes off this row's own
                // diameter. Example: fBeamB = 0.2 with diameters 20 and 22 gives 0.13 + 0.020 -
                // 0.022 = 0.128.
                fBeamMainBarTopY = fBeamB - 0.07f + fDistToEdgeY * 0.001f - tBeamTopDia2 * 0.001f;
                for (k = 0; k < iBeamMainSteelNum2; k++)
                {
                    fleftx = fZX - 0.5f * fBeamL- fDownLeftLen;
                    lefty = -0.5f * fBeamMainBarTopY + fBeamMainBarTopY / (iBeamMainSteelNum2 - 1) * k;
                    fp = fRebarPerpendicularity;
                    fr = fZX + 0.5f * fBeamL+ fDownRightLen;
                    lefty2 = lefty;
                    fc = fp;

                    pReturnBar = Create_reber_Byline(tt,
                                                fleftx,//平面旋转矩阵
                                                lefty,
                                                fp,
                                                fr,
                                                lefty2,
                                                fc,
                                                pEle,
                                                tt.BasisY,
                                                m_activeUIDocument.Document,
                                                pRebarShape,
                                                pRebarBarType,
                                                null,
                                                null,
                                                "底筋",
                                                "1Za"//配筋号
                                                );
                    // Same split-line handling as the first row. No bar from row 2 or from the
                    // next row is recorded in a slot.
                    if (pReturnBar != null)
                    {
                        if (fLeftCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fLeftCutLen).ToString());
                            }
                        }
                        if (fRightCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fRightCutLen).ToString());
                            }
                        }
                    }
                }
            }

            // The same stacking steps move from row 2 up to the third drawn row, which uses the
            // diam4 and num4 values from the notation.
            fRebarPerpendicularity = fRebarPerpendicularity + 0.5f * iBeamMainSteelDiam2 * 0.001f;

            // Example: row 2 of 22 and a next row of 25 add 0.011, then 0.025 because neither
            // exceeds 25, then 0.0125. That row therefore sits 0.0485 above row 2.
            if (iBeamMainSteelDiam2 > 25 || iBeamMainSteelDiam4 > 25)
            {
                if (iBeamMainSteelDiam2 > iBeamMainSteelDiam4)
                {
                    fRebarPerpendicularity = fRebarPerpendicularity + iBeamMainSteelDiam2 * 0.001f;
                }
                else
                {
                    fRebarPerpendicularity = fRebarPerpendicularity + iBeamMainSteelDiam4 * 0.001f;
                }
            }
            else
            {
                fRebarPerpendicularity = fRebarPerpendicularity + 0.025f;
            }

            fRebarPerpendicularity = fRebarPerpendicularity + 0.5f * iBeamMainSteelDiam4 * 0.001f;

            // iBeamMainSteelNum4 is set only by the three-plus-three layout, so for every other
            // layout it stays 0 and this row is not drawn. The level was still raised above.
            if (iBeamMainSteelNum4 > 1)
            {
                pRebarBarType = GetRebarBarType(iBeamMainSteelType4, (sbyte)iBeamMainSteelDiam4);

                // tBeamTopDia3 comes from diameter 4, so the width of this row is adjusted by the
                // diameter of its own bars.
                fBeamMainBarTopY = fBeamB - 0.07f + fDistToEdgeY * 0.001f - tBeamTopDia3 * 0.001f;
                // Spreads the bars from minus half to plus half of the row width, like the other
                // rows, using the slot-4 count for the spacing.
                for (k = 0; k < iBeamMainSteelNum4; k++)
                {
                    fleftx = fZX - 0.5f * fBeamL- fDownLeftLen;
                    lefty = -0.5f * fBeamMainBarTopY + fBeamMainBarTopY / (iBeamMainSteelNum4 - 1) * k;
                    fp = fRebarPerpendicularity;
                    fr = fZX + 0.5f * fBeamL+ fDownRightLen;
                    lefty2 = lefty;
                    fc = fp;

                    // Same straight-bar call, ends and labels as the other bottom rows, with the
                    // slot-4 type and diameter chosen above.
                    pReturnBar = Create_reber_Byline(tt,
                                                fleftx,//平面旋转矩阵
                                                lefty,
                                                fp,
                                                fr,
                                                lefty2,
                                                fc,
                                                pEle,
                                                tt.BasisY,
                                                m_activeUIDocument.Document,
                                                pRebarShape,
                                                pRebarBarType,
                                                null,
                                                null,
                                                "底筋",
                                                "1Za"//配筋号
                                                );
                    // The left and right split lines are written on these bars under the same
                    // 0.001 thresholds. None of these bars is recorded in m_pBeamSteels.
                    if (pReturnBar != null)
                    {
                        if (fLeftCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("左分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fLeftCutLen).ToString());
                            }
                        }
                        if (fRightCutLen > 0.001f)
                        {
                            Parameter TstrCutLenParam = ((Element)pReturnBar).LookupParameter("右分割线");
                            if (TstrCutLenParam != null)
                            {
                                TstrCutLenParam.Set(TGsGlobal.mTomm(fRightCutLen).ToString());
                            }
                        }
                    }
                }
            }
        }


    }
}

/*
 * Holds drawing display options as public fields and exchanges them with one ini section by
 * reflection. Every public instance field whose name is not in m_pOtherSections goes to TIniFields
 * together with a key that IniKey derives from the field name. A new public field therefore gets
 * an ini key without further code, and renaming a field changes its key. Key derivation looks only
 * at the name, never at the field type; how each bool, sbyte, short, float, string or array value
 * is converted is left to TIniFields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PrivoNia
{
    /// <summary>
    /// 施工图出图习惯（显示参数），与 splot.ini 的 [WorkDrawCtrl] 节交换
    /// </summary>
    public class TShowParameter
    {
        public bool allslabreinforce = true;
        /// <summary>
        /// A digit after the prefix still counts, so "b" is stripped and the key is 11G101SLAB.
        /// </summary>
        public bool b11G101Slab;
        public bool bAutoMarkColWall;
        /// <summary>
        /// bAutoMergeACol, like the other names in m_pOtherSections, keeps its initialiser default
        /// here, but ReadFromIni and WriteToIni skip it.
        /// </summary>
        public bool bAutoMergeACol = true;
        public bool bAutoMergeBeam = true;
        public bool bAutoMergeCol = true;
        public bool bAutoMergeSlab = true;
        public bool bAutoMergeWall = true;
        public bool bAutoMoveBeamStr;
        public bool bAutoMoveColWallStr;
        public bool bAutoMoveSlabStr;
        public bool bAutoThrough;
        public bool bBeam300Three;
        public bool bColNoOnSlab;
        public bool bColWallActAg;
        public bool bGraphCalcSteel;
        public bool bGraphSteelWorkingDrawing;
        public bool bGraphTemplate;
        /// <summary>
        /// Declared sbyte despite the b prefix; the key is LENFROMEDGE all the same.
        /// </summary>
        public sbyte bLenFromEdge;
        public bool bNoDrawBrein;
        public bool bNoSingleDouble;
        public bool bOnlyReinf;
        /// <summary>
        /// Also sbyte, with key SAMELENTWOSHOW.
        /// </summary>
        public sbyte bSameLenTwoShow;
        public bool bSlabNo1;
        public bool bSlabNoB;
        public bool bSlabNoLB;
        public bool bTypeBeam = true;
        public bool bTypeCol = true;
        public bool bTypeSlab = true;
        /// <summary>
        /// No capital follows the leading "b", so nothing is stripped and the key is BEAMSTEEL. The
        /// same applies to allslabreinforce, simshow, slabdi, slabdil, slabdl and slabinterval.
        /// </summary>
        public bool beamsteel = true;
        public sbyte ch11G101SlabHook;
        public sbyte ch135Hook;
        public sbyte chAColDensityWide;
        public sbyte chAColFHDensity;
        public sbyte chAColNoAddHeng;
        public sbyte chAColNoFor11G101;
        public sbyte chAColNoFromSimple;
        public sbyte chAColNoNoLine;
        public sbyte chAColNoTextStyle;
        public sbyte chAColSteelWide;
        public sbyte chAColTableDrawLc;
        public sbyte chAColTableDrawSteelStr;
        public sbyte chAColTableShadowHasLc;
        public sbyte chAllBeamNoHasLine;
        public sbyte chAllColumnNoHasLine;
        public sbyte chArcHookLen;
        public sbyte chBeamAbutSteelDistToLine;
        public sbyte chBeamBottomCrackForOther;
        public sbyte chBeamBottomSteelDistToLine;
        public sbyte chBeamMajorOrSecond;
        public sbyte chBeamNoAddHeng;
        public sbyte chBeamNoAddLayerNo;
        public sbyte chBeamNoAddxy;
        public sbyte chBeamNoForAxisNo;
        public sbyte chBeamNoLineDot;
        public sbyte chBeamNoLineFromBeamEdge;
        public sbyte chBeamNoOutStraightLine;
        public sbyte chBeamNoSectOneLine;
        public sbyte chBeamNoTextStyle;
        public sbyte chBeamSteelShowMirror;
        public sbyte chBeamXYOverlap;
        public sbyte chBottomCut;
        public sbyte chBottomEveryLine;
        public sbyte chBoundSameDensity;
        public sbyte chBranchNoAddHeng;
        public sbyte chBranchNoNoLine;
        public sbyte chBranchNoParallel;
        public sbyte chBranchNoTextStyle;
        public sbyte chBranchSectMark;
        public sbyte chCJSingleLine;
        public sbyte chColDensityWide;
        public sbyte chColGBInTheLayer;
        public sbyte chColNoAddHeng;
        public sbyte chColNoDownToUpSort;
        public sbyte chColNoLeftToRightSort;
        public sbyte chColNoLineFromCorner;
        public sbyte chColNoTextStyle;
        public sbyte chColProtect;
        public sbyte chColShowInAColTable;
        public sbyte chColSteelInACol;
        public sbyte chColSteelWide;
        public sbyte chColTable;
        public sbyte chCornerSteelDisColor;
        public sbyte chDensityNumDiffLink;
        public sbyte chGZAColFHDensity;
        public sbyte chHollowAColCornerSteel;
        /// <summary>
        /// The "ch" prefix is stripped even though the rest is all capitals, giving KENTG.
        /// </summary>
        public sbyte chKENTG;
        public sbyte chLBeamNoAddHeng;
        public sbyte chLBeamTable;
        public sbyte chLBeamTwoSameDirWall;
        public sbyte chLLBeamFromPKPMHole;
        public sbyte chLLBeamNoCross;
        public sbyte chLLBeamOnColWall;
        public sbyte chLLWaistSameHorn;
        public sbyte chLineForBeamContSize;
        public sbyte chLinkWallIsMajor;
        public sbyte chMJSameBeamNoShow;
        public sbyte chMajorDensityDiam;
        /// <summary>
        /// A short field with a ch prefix; the key is MAJORDENSITYJMINTER. The other short ch
        /// fields are handled the same way.
        /// </summary>
        public short chMajorDensityJMInter;
        public short chMajorDensityNJMInter;
        public sbyte chMarkAColSize;
        public sbyte chMarkBeamEndDensityRange;
        public sbyte chMarkLcLength;
        public sbyte chNoDrawBranchSize;
        public sbyte chNoMarkBranchNoIsQ1;
        public sbyte chNoMarkSymOnWallSteel;
        public sbyte chNoMarkWaist;
        public sbyte chNoMergeSlab;
        public sbyte chNoShowConSameAbutBeamSteel;
        public sbyte chNoShowConSameBeamBottomSteel;
        public sbyte chNoShowConSameBeamSteel;
        public sbyte chNoShowDiscut;
        public sbyte chNoShowJLSteel;
        public sbyte chNoThroughSlabBrein;
        public sbyte chNonShadow;
        public sbyte chOnePerpenBranchIsSecond;
        public sbyte chOneSameBranchAndBeamIsSecond;
        public sbyte chOneSameBranchIsSecond;
        public sbyte chPolyNoWidth;
        public sbyte chProofFill;
        public sbyte chSPullSteel;
        public sbyte chSecondDensityDiam;
        public short chSecondDensityJMInter;
        public short chSecondDensityNJMInter;
        public sbyte chShadowColWall;
        public sbyte chShow65;
        public sbyte chShowRestSteelInAColTable;
        /// <summary>
        /// The initialiser fixes this array at ten slots, and they are zero until assigned.
        /// </summary>
        public sbyte[] chSlabBottomSteelDiams = new sbyte[10];
        public sbyte[] chSlabBottomSteelTypes = new sbyte[10];
        public sbyte chSlabDiamNum;
        /// <summary>
        /// Enumerable.Repeat fills all twenty slots with empty strings rather than the nulls that
        /// new string[20] would hold.
        /// </summary>
        public string[] chSlabDiamStrs = Enumerable.Repeat("", 20).ToArray();
        public sbyte chSlabInterNum;
        public string[] chSlabInterStrs = Enumerable.Repeat("", 20).ToArray();
        public sbyte chSlabSizeHornShow;
        public sbyte chSlabSteelProtect;
        public sbyte chSlabSteelWide;
        public sbyte chSlabThickFrame;
        public sbyte chSteel3Hook;
        public sbyte chStraitDensityForWide300;
        public sbyte chThickAColLine;
        public sbyte chThickAColLineInTable;
        public sbyte chUpDownAColNo;
        public sbyte chWaistInBeamTable;
        public sbyte chWallHornToDensity;
        public sbyte chWallMarkSym;
        public sbyte chWallNoDownToUpSort;
        public sbyte chWallNoLeftToRightSort;
        public sbyte chWallProtect;
        public sbyte chWallSectMark;
        public sbyte chXBLNoFrom1;
        public sbyte chXBLOutShowSteel;
        public sbyte chZXHookLen;
        public float fAbutThroughBeamLength;
        public float fAbutThroughSteelDist;
        public float fBeamNoLineInter;
        /// <summary>
        /// Fields with non-zero initialisers keep those values as defaults; fields without one
        /// start at 0, false or null.
        /// </summary>
        public float fCJRatio = 1.0f;
        public float fGBBeamSpanErr = 0.05f;
        public float fLinkBeamDeltAngle = 5.0f;
        public float fLinkBeamWallMinLen;
        public float fLittleBeam;
        public float fLittleSlabSpan;
        public float fNoDensityMaxDist = 0.3f;
        /// <summary>
        /// The key comes from m_pSpecialKeys (SLABHSFORFILL) rather than the derived SLABHS;
        /// fSlabTs is handled the same way.
        /// </summary>
        public float[] fSlabHs = new float[10];
        public float[] fSlabTs = new float[10];
        public float fStringLineInter = 1.5f;
        public short oAColNotShadowFillScale = 100;
        /// <summary>
        /// Ten slots, each starting at 20.
        /// </summary>
        public short[] oAColPorportions = Enumerable.Repeat((short)20, 10).ToArray();
        public short oAColShadowFillScale = 25;
        public short oAColTableShadowFillScale = 25;
        public short oBranchShadowFillScale = 25;
        public short oColNonJMInteger = 5;
        public short oColumnPorportion = 20;
        public short oGLShadowFillScale = 25;
        public short oIntervalInteger = 50;
        public short oMaxAColNum = 5;
        public short oNoMarkBottomNum;
        public short[] oSlabBottomSteelIntervals = new short[10];
        public sbyte[] oSlabDiam = new sbyte[20];
        /// <summary>
        /// Ten slots, each starting at 25; oSlabTFillsScale matches.
        /// </summary>
        public short[] oSlabFillsScale = Enumerable.Repeat((short)25, 10).ToArray();
        public short oSlabHNum;
        public short[] oSlabInters = new short[20];
        public short[] oSlabTFillsScale = Enumerable.Repeat((short)25, 10).ToArray();
        public short oSlabTNum;
        public short[] oSlabThicks = new short[10];
        /// <summary>
        /// sHabitName is in m_pOtherSections, so this class never reads or writes it.
        /// </summary>
        public string sHabitName = "";
        public bool simshow = true;
        public bool slabdi = true;
        public bool slabdil;
        public bool slabdl;
        public bool slabinterval = true;
        public string szAColNotShadowFill = "AR-CONC";
        public string szAColShadowFill = "SOLID";
        public string szAColTableShadowFill = "SOLID";
        public string szBeamEndDensityBefore = "";
        public string szBeamNoBefore = "";
        public string szBranchShadowFill = "SOLID";
        public string szGLShadowFill = "SOLID";
        /// <summary>
        /// The default is the four-letter text "NULL", not a null reference; szStairShadowFill is
        /// the same.
        /// </summary>
        public string szHoleShadowFill = "NULL";
        public string szMirrorBeamNo = "";
        public string szMirrorBeamNoAfter = "";
        public string[] szSlabFills = Enumerable.Repeat("", 10).ToArray();
        public string[] szSlabTFills = Enumerable.Repeat("", 10).ToArray();
        public string szStairShadowFill = "NULL";
        public string[] szSteelName = Enumerable.Repeat("", 10).ToArray();
        /// <summary>
        /// Ten slots, each starting as "GS_Rein".
        /// </summary>
        public string[] szTextStyleName = Enumerable.Repeat("GS_Rein", 10).ToArray();

        /// <summary>
        /// A const is static, so the instance-only GetFields in IniFields never picks it up as a
        /// key.
        /// </summary>
        public const string INI_SECTION = "WorkDrawCtrl";

        /// <summary>
        /// These names skip the regex in IniKey and use the fixed key given here.
        /// </summary>
        private static readonly Dictionary<string, string> m_pSpecialKeys = new Dictionary<string, string>
        {
            { "fSlabHs", "SLABHSFORFILL" }, { "fSlabTs", "SLABTSFORFILL" },
        };

        /// <summary>
        /// 由施工图命令在 [DWGOUTINFO] 节自行读写的项，及另存于 [施工图习惯] 的习惯名
        /// </summary>
        private static readonly HashSet<string> m_pOtherSections = new HashSet<string>
        {
            "bAutoMergeSlab", "bAutoThrough", "bAutoMoveSlabStr", "bAutoMergeBeam", "bAutoMoveBeamStr", "bAutoMergeCol", "bAutoMergeWall",
            "bAutoMergeACol", "bAutoMarkColWall", "bAutoMoveColWallStr", "bTypeCol", "bTypeBeam", "bTypeSlab", "bGraphTemplate",
            "bGraphSteelWorkingDrawing", "bGraphCalcSteel", "sHabitName",
        };

        /// <summary>
        /// ini 键名：字段名去掉类型前缀（ch、sz、o、f、b、s）后大写，如 szMirrorBeamNo 为 MIRRORBEAMNO
        /// </summary>
        private static string IniKey(string sFieldName)
        {
            string sKey;
            // A special key wins over the derived one.
            if (m_pSpecialKeys.TryGetValue(sFieldName, out sKey)) return sKey;
            // One prefix at the start, followed by a capital or digit. The lookahead checks that
            // character without consuming it, so it stays part of the key. Example: fCJRatio
            // matches "f" and gives CJRATIO.
            Match m = Regex.Match(sFieldName, "^(ch|sz|o|f|b|s)(?=[A-Z0-9])");
            // Without a match the whole name is upper-cased, e.g. chMajorDensityDiam becomes
            // MAJORDENSITYDIAM, while beamsteel becomes BEAMSTEEL unchanged.
            return sFieldName.Substring(m.Success ? m.Length : 0).ToUpper();
        }

        private IEnumerable<FieldInfo> IniFields()
        {
            // GetType() gives the runtime type, so public fields of a derived class would be
            // included too. Names in m_pOtherSections are filtered out.
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(fi => !m_pOtherSections.Contains(fi.Name));
        }

        public void ReadFromIni(string sIniFile)
        {
            // The field list is built anew on each call; TIniFields does the actual file access
            // with the keys IniKey supplies.
            TIniFields.Read(this, INI_SECTION, sIniFile, IniFields(), IniKey);
        }

        public void WriteToIni(string sIniFile)
        {
            // This uses the same field list and keys as ReadFromIni, so a written file reads back
            // into the same fields.
            TIniFields.Write(this, INI_SECTION, sIniFile, IniFields(), IniKey);
        }
    }
}

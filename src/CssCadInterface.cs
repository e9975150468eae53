/*
 * Binds the native GsData64.dll through DllImport declarations and defines the struct layouts
 * those calls exchange. Element data goes in through SetGSData as a CGSIOParam union of element
 * shapes. Loads go through FormAGSLoad as a 5000-byte CGSLoadParam union, accompanied by an LT_
 * load code and a CT_ coordinate code, and standard layers are written or read by layer number.
 * The many Get/Set pairs move general, quake, wind, material and per-element design settings as
 * long lists of ref scalars, one argument per value, into storage this class never holds, since it
 * has no fields. The only managed logic, GetGsJianInfoFromPrjIni, reads two keys from a project
 * .ini file and yields the pair GetJianHeigh takes.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using CyriLin;
using PrivoNiaTools;

namespace PrivoNia
{
	public static class CssCadInterface
	{
		/// <summary>
		/// Load-type codes, grouped by tens: 41–48, 51–53, 61–62 and 71–72. FormAGSLoad receives
		/// such a code as a char that the default ANSI marshaling sends as one byte, so each value
		/// must fit in a single byte.
		/// </summary>
		public const int LT_UNIFORCE = 41;
		public const int LT_CONFORCE = 42;
		public const int LT_LOCTRIFORCE = 43;
		public const int LT_LOCTRAPEFORCE = 44;
		public const int LT_TRAPEFORCE = 45;
		public const int LT_UNIMOMMENT = 46;
		public const int LT_CONMOMENT = 47;
		public const int LT_LINEWINDUNI = 48;
		public const int LT_PLAINUNIFORCE = 51;
		public const int LT_PLAINDISFORCE = 52;
		public const int LT_PLAINWINDUNI = 53;
		public const int LT_CUBEUNIFORCE = 61;
		public const int LT_CUBEDISFORCE = 62;
		public const int LT_POINTFORCE = 71;
		public const int LT_POINTMOMENT = 72;
		/// <summary>
		/// The CT_ coordinate codes run from 1 to 6 and the GSLT_ work-case codes from 1, as in
		/// TConstants, ChCoord and WorkCaseNo.
		/// </summary>
		public const int LT_DELTT = 10;
		/// <summary>
		/// LT_GRADT sits apart at 81 and LT_DELTT at 10, outside the blocks of tens used by the
		/// force and moment codes. Their payload structs TDeltT and TGradT share the same
		/// single-float shape.
		/// </summary>
		public const int LT_GRADT = 81;
		/// <summary>
		/// The first three codes name local member axes and the last three the global X, Y and Z.
		/// They travel as the chCoord char of FormAGSLoad, FormAGSPlainUniForce and
		/// FormAGSPlainDisForce.
		/// </summary>
		public const int CT_LOCAL1 = 1;
		public const int CT_LOCAL2 = 2;
		public const int CT_LOCAL3 = 3;
		public const int CT_GLOBALX = 4;
		public const int CT_GLOBALY = 5;
		public const int CT_GLOBALZ = 6;
		/// <summary>
		/// Work-case numbers that fit both the short oCaseNo of FormAGSLoad and the int oCaseNo of
		/// the plain-force calls.
		/// </summary>
		public const int GSLT_WEIGHTDEAD = 1;
		public const int GSLT_WEIGHTLIVE = 2;
		/// <summary>
		/// Matches the ten separate wave-name buffers taken by GetGsSapDynInform and
		/// SetGsSapDynInform.
		/// </summary>
		private const int MAXWAVENUM = 10;
		/// <summary>
		/// Matches the 30 entries of chWorkCombType in CGSSapGeneralInfrom. The name buffers there
		/// are 600 = 30 × 20 and 300 = 30 × 10 chars long.
		/// </summary>
		private const int MAXWORKNUM = 30;


		#region AllGlobalData
		/// <summary>
		/// Every import here uses the default ANSI character set. String arguments go out as
		/// null-terminated bytes in the system code page, char and ref char arguments shrink to one
		/// byte, and bool results are read as a four-byte Win32 BOOL in which any nonzero value
		/// means true.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "InitRENVEVEL")]
		public static extern void InitRENVEVEL(string pszFileName);

		[DllImport("GsData64.dll", EntryPoint = "OutStructSize")]
		public static extern void OutStructSize();

		/// <summary>
		/// Two overloads bind the same SetGSData entry point. This one hands over a byte array,
		/// which the marshaler pins and passes as a pointer to its first byte. Its bytes must
		/// already follow the native element layout and be long enough, because no length is sent.
		/// The IntPtr result is an opaque native value.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGSData")]
		public static extern IntPtr SetGSData(string pszName, byte[] GSIOParam);

		/// <summary>
		/// Typed overload. CGSIOParam is blittable, so passing it by ref pins the caller's struct
		/// and the native side reads it in place.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGSData")]
		public static extern IntPtr SetGSData(string pszName, ref CGSIOParam GSIOParam);

		/// <summary>
		/// chLoadType and chCoord each go out as one byte, so the int LT_ and CT_ constants must be
		/// cast to char. LoadParam goes by reference, which exposes the full 5000-byte CGSLoadParam
		/// block to the native side. pGraph is an opaque pointer.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAGSLoad")]
		public static extern IntPtr FormAGSLoad(char chLoadType, char chCoord, short oCaseNo, ref CGSLoadParam LoadParam, IntPtr pGraph);

		/// <summary>
		/// Takes a standard-layer number and reports success as a BOOL. WriteGSDataForTunnel below
		/// has the identical signature.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "WriteGSData")]
		public static extern bool WriteGSData(int iStdLayerNo);

		[DllImport("GsData64.dll", EntryPoint = "WriteGSDataForTunnel")]
		public static extern bool WriteGSDataForTunnel(int iStdLayerNo);

		/// <summary>
		/// Returns nothing, so the outcome of the read cannot be checked through this call.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "ReadGSData")]
		public static extern void ReadGSData(int iStdLayerNo);

		[DllImport("GsData64.dll", EntryPoint = "DeleteAllGSData")]
		public static extern void DeleteAllGSData();

		/// <summary>
		/// Name-paired with InitRENVEVEL. Neither takes arguments beyond the file name given to
		/// InitRENVEVEL.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "DeleteRENVEVEL")]
		public static extern void DeleteRENVEVEL();

		[DllImport("GsData64.dll", EntryPoint = "ModAxisLineEndCross")]
		public static extern void ModAxisLineEndCross(float fEndDist);

		/// <summary>
		/// Every argument goes by value, so the BOOL is the only result. The four points arrive as
		/// eight floats in x, y order, and iFormWhichAxis is an int switch whose meaning is decided
		/// natively.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "HasAxis")]
		public static extern bool HasAxis(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float fWidth, int iFormWhichAxis, float fBeamWallMinlen, float fBeamWallMaxOffset);

		/// <summary>
		/// Arc form of HasAxis: two points, two radius/start-angle/end-angle triples, then the same
		/// width and limit arguments, all by value.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "HasArcAxis")]
		public static extern bool HasArcAxis(float p3d1X, float p3d1Y, float p3d2X, float p3d2Y, float fRadius, float fStartangle, float fEndangle, float fRadius2, float fStartangle2, float fEndangle2, float fWidth, int iFormWhichAxis, float fBeamWallMinlen, float fBeamWallMaxOffset);

		[DllImport("GsData64.dll", EntryPoint = "FormAllBeamWallAlongAxis")]
		public static extern void FormAllBeamWallAlongAxis();

		/// <summary>
		/// CGSSapGeneralInfrom holds char fields, so it is not blittable. The ref argument is
		/// copied into a native buffer before the call and copied back after it. Its pointer fields
		/// cross as bare addresses whose targets must stay valid for as long as native code uses
		/// them.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGsSapGeneralInform")]
		public static extern void SetGsSapGeneralInform(ref CGSSapGeneralInfrom Inform);

		/// <summary>
		/// Reading direction of the same struct. Values reach the caller's copy only when the
		/// marshaler copies the native buffer back on return.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapGeneralInform")]
		public static extern void GetGsSapGeneralInform(ref CGSSapGeneralInfrom Inform);

		/// <summary>
		/// A ref sbyte delivers the address of one byte. To exchange a buffer, pass ref to element
		/// 0 of an sbyte array; that array is blittable, so it is pinned rather than copied. The
		/// caller sizes it, since no length crosses the boundary.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetWorkNum")]
		public static extern void GetWorkNum(ref int iWorkNum, ref sbyte chWorkCombType);

		/// <summary>
		/// iWorkNo selects the work case whose full and short names are written into the two sbyte
		/// buffers, which follow the buffer rule of GetWorkNum.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetWorkName")]
		public static extern void GetWorkName(ref int iWorkNo, ref sbyte cWorkName, ref sbyte cSimpleWorkName);

		/// <summary>
		/// The Set counterparts take the same argument lists, so buffers prepared for the Get calls
		/// can be sent back unchanged.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetWorkNum")]
		public static extern void SetWorkNum(ref int iWorkNum, ref sbyte chWorkCombType);

		[DllImport("GsData64.dll", EntryPoint = "SetWorkName")]
		public static extern void SetWorkName(ref int iWorkNo, ref sbyte cWorkName, ref sbyte cSimpleWorkName);

		/// <summary>
		/// The parameter order differs from TGeneralInfo_Quake. chModeMethod comes before numangle
		/// here but after angle in the struct, and iNumVoLayer is sbyte here but int there, so
		/// values must be matched by name and cast rather than copied in field order. angle,
		/// littleatticfloorNo, iVoLayer and fMassOffsets are arrays in the struct, of 8, 15, 10 and
		/// 8 entries, and go as ref to element 0. chAutoNMode, fMassRatio and chMaxNMode have no
		/// struct field.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGsSapQuakeInform")]
		public static extern void SetGsSapQuakeInform(ref sbyte Mear, ref float Naf, ref sbyte Kd, ref sbyte Ner, ref float fHornQuakeMaxValue, ref float fPeriod, ref float Gss, ref sbyte chModeMethod, ref sbyte numangle, ref float angle, ref byte Nmode, ref sbyte TwoEq, ref sbyte Nf, ref sbyte Nw, ref float Tc, ref float Em, ref sbyte littleatticnum, ref short littleatticfloorNo, ref float Rt1, ref sbyte px, ref sbyte iNumVoLayer, ref short iVoLayer, ref sbyte chYield, ref sbyte chQuakeLevel, ref sbyte chVertQuake, ref float fMassOffsets, ref float fGam, ref sbyte chDetailQuake, ref float fMaxV0Mag, ref float fMaxKzColMag, ref sbyte chAutoNMode, ref float fMassRatio, ref byte chMaxNMode);

		/// <summary>
		/// Reads the same list in the same order as SetGsSapQuakeInform. Each ref receives its
		/// value from native storage.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapQuakeInform")]
		public static extern void GetGsSapQuakeInform(ref sbyte Mear, ref float Naf, ref sbyte Kd, ref sbyte Ner, ref float fHornQuakeMaxValue, ref float fPeriod, ref float Gss, ref sbyte chModeMethod, ref sbyte numangle, ref float angle, ref byte Nmode, ref sbyte TwoEq, ref sbyte Nf, ref sbyte Nw, ref float Tc, ref float Em, ref sbyte littleatticnum, ref short littleatticfloorNo, ref float Rt1, ref sbyte px, ref sbyte iNumVoLayer, ref short iVoLayer, ref sbyte chYield, ref sbyte chQuakeLevel, ref sbyte chVertQuake, ref float fMassOffsets, ref float fGam, ref sbyte chDetailQuake, ref float fMaxV0Mag, ref float fMaxKzColMag, ref sbyte chAutoNMode, ref float fMassRatio, ref byte chMaxNMode);

		/// <summary>
		/// poTransLayerNo (8 entries), oWeakNos (10) and oEnhanceNos (10) are arrays in
		/// TGeneralInfo_Gen and go as ref to element 0. The flags that are char in the struct are
		/// sbyte here. Mvec is short here but char there, and chGDTallBuilding and chPrecast have
		/// no struct field.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGsSapGenInform")]
		public static extern void SetGsSapGenInform(ref short Nbase, ref short nfix, ref short oTransLayerNum, ref short poTransLayerNo, ref sbyte St, ref sbyte Msme, ref float Ssaft, ref short Mvec, ref sbyte pdelt, ref sbyte Mbcm, ref sbyte Nstc, ref sbyte chColLength, ref float fVertDivideLen, ref float fHornDivideLen, ref sbyte chYXCol, ref sbyte chAllStiffSlab, ref short oBuildingInMaxNo, ref short oWeakNum, ref short oWeakNos, ref sbyte chFillWall, ref short oEnhanceNum, ref short oEnhanceNos, ref short oAnnexLayerNum, ref sbyte chSlabAffectBeamReinf, ref sbyte chPressAffectBeamReinf, ref sbyte chTallBuilding, ref sbyte chGDTallBuilding, ref sbyte chPrecast);

		[DllImport("GsData64.dll", EntryPoint = "GetGsSapGenInform")]
		public static extern void GetGsSapGenInform(ref short Nbase, ref short nfix, ref short oTransLayerNum, ref short poTransLayerNo, ref sbyte St, ref sbyte Msme, ref float Ssaft, ref short Mvec, ref sbyte pdelt, ref sbyte Mbcm, ref sbyte Nstc, ref sbyte chColLength, ref float fVertDivideLen, ref float fHornDivideLen, ref sbyte chYXCol, ref sbyte chAllStiffSlab, ref short oBuildingInMaxNo, ref short oWeakNum, ref short oWeakNos, ref sbyte chFillWall, ref short oEnhanceNum, ref short oEnhanceNos, ref short oAnnexLayerNum, ref sbyte chSlabAffectBeamReinf, ref sbyte chPressAffectBeamReinf, ref sbyte chTallBuilding, ref sbyte chGDTallBuilding, ref sbyte chPrecast);

		/// <summary>
		/// The order follows TGeneralInfo_Wind field by field. Hf1–Hf3 are short here but int
		/// there. Mbwl, Sc1–Sc3, fT, angle, MbwlConfort and fbBs are eight-entry arrays there and
		/// go as ref to element 0.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapWindInform")]
		public static extern void GetGsSapWindInform(ref sbyte Mwin, ref float Mbwl, ref float fHeigh, ref sbyte Srg, ref sbyte Ndss, ref short Hf1, ref float Sc1, ref short Hf2, ref float Sc2, ref short Hf3, ref float Sc3, ref float fT, ref sbyte numangle, ref float angle, ref float Gss, ref sbyte chCrossWind, ref float fSt, ref float MbwlConfort, ref float GssConfort, ref float fWindMagCoef, ref sbyte chStructSectType, ref float fbBs, ref sbyte chTortWind);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapWindInform")]
		public static extern void SetGsSapWindInform(ref sbyte Mwin, ref float Mbwl, ref float fHeigh, ref sbyte Srg, ref sbyte Ndss, ref short Hf1, ref float Sc1, ref short Hf2, ref float Sc2, ref short Hf3, ref float Sc3, ref float fT, ref sbyte numangle, ref float angle, ref float Gss, ref sbyte chCrossWind, ref float fSt, ref float MbwlConfort, ref float GssConfort, ref float fWindMagCoef, ref sbyte chStructSectType, ref float fbBs, ref sbyte chTortWind);

		/// <summary>
		/// Follows TGeneralInfo_Mod in order. iMaxArange is sbyte here but int there,
		/// fLiveDiscounts is a six-entry array passed as ref to element 0, and fCastColWallMagCoef
		/// has no struct field.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapModInform")]
		public static extern void GetGsSapModInform(ref float Blz, ref float Bk, ref float Bk800, ref float Bt, ref float Bm, ref float Tb, ref float fBeamEqMag, ref sbyte Live, ref sbyte iMaxArange, ref float frG, ref float frWater, ref float frL, ref float fwL, ref float fwLRoof, ref float fQuakeLiveDis, ref float frC, ref float fwC, ref float frEC, ref float frT, ref float fwT, ref float frS, ref float fwS, ref float frW, ref float fwW, ref float frEH, ref float frEV, ref float fQuasiLive, ref float fQuasiLiveRoof, ref float fQuasiCrane, ref float fQuasiSnow, ref float fLiveDiscounts, ref float fLiveMagCoef, ref float fCastColWallMagCoef);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapModInform")]
		public static extern void SetGsSapModInform(ref float Blz, ref float Bk, ref float Bk800, ref float Bt, ref float Bm, ref float Tb, ref float fBeamEqMag, ref sbyte Live, ref sbyte iMaxArange, ref float frG, ref float frWater, ref float frL, ref float fwL, ref float fwLRoof, ref float fQuakeLiveDis, ref float frC, ref float fwC, ref float frEC, ref float frT, ref float fwT, ref float frS, ref float fwS, ref float frW, ref float fwW, ref float frEH, ref float frEV, ref float fQuasiLive, ref float fQuasiLiveRoof, ref float fQuasiCrane, ref float fQuasiSnow, ref float fLiveDiscounts, ref float fLiveMagCoef, ref float fCastColWallMagCoef);

		/// <summary>
		/// Adds wallDensity between fSlabSteel and Gs, which TGeneralInfo_Material lacks. Aca, Bcb,
		/// iWallProtect and iSlabProtect are short here but int in that struct.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapMaterialInform")]
		public static extern void GetGsSapMaterialInform(ref float Gc, ref float FIb, ref float FJb, ref float FIc, ref float FJc, ref float FIw, ref float FJwh, ref float fSlabSteel, ref float wallDensity, ref float Gs, ref sbyte chSteelNo, ref sbyte chSectionSteelNo, ref float Rn, ref short Aca, ref short Bcb, ref short iWallProtect, ref short iSlabProtect, ref float fCNCThermDilatation, ref float fSteelThermDilatation);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapMaterialInform")]
		public static extern void SetGsSapMaterialInform(ref float Gc, ref float FIb, ref float FJb, ref float FIc, ref float FJc, ref float FIw, ref float FJwh, ref float fSlabSteel, ref float wallDensity, ref float Gs, ref sbyte chSteelNo, ref sbyte chSectionSteelNo, ref float Rn, ref short Aca, ref short Bcb, ref short iWallProtect, ref short iSlabProtect, ref float fCNCThermDilatation, ref float fSteelThermDilatation);

		/// <summary>
		/// fMuz has no field in TGeneralInfo_Base, which keeps only fMux and fMuy of these three.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapBaseInform")]
		public static extern void GetGsSapBaseInform(ref float fMux, ref float fMuy, ref float fMuz);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapBaseInform")]
		public static extern void SetGsSapBaseInform(ref float fMux, ref float fMuy, ref float fMuz);

		/// <summary>
		/// Each of the ten wave names is its own sbyte buffer argument, passed as ref to element 0
		/// of a caller-sized array. TGeneralInfo_Quake instead keeps wave names in a single
		/// 640-char buffer.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGsSapDynInform")]
		public static extern void GetGsSapDynInform(ref short iNumWave, ref sbyte szWaveName1, ref sbyte szWaveName2, ref sbyte szWaveName3, ref sbyte szWaveName4, ref sbyte szWaveName5, ref sbyte szWaveName6, ref sbyte szWaveName7, ref sbyte szWaveName8, ref sbyte szWaveName9, ref sbyte szWaveName10, ref float fPeakAccX, ref float fPeakAccY, ref float fPeakAccZ, ref float fWaveVelocity);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapDynInform")]
		public static extern void SetGsSapDynInform(ref short iNumWave, ref sbyte szWaveName1, ref sbyte szWaveName2, ref sbyte szWaveName3, ref sbyte szWaveName4, ref sbyte szWaveName5, ref sbyte szWaveName6, ref sbyte szWaveName7, ref sbyte szWaveName8, ref sbyte szWaveName9, ref sbyte szWaveName10, ref float fPeakAccX, ref float fPeakAccY, ref float fPeakAccZ, ref float fWaveVelocity);

		[DllImport("GsData64.dll", EntryPoint = "GetGsSapBrickInform")]
		public static extern void GetGsSapBrickInform(ref sbyte structtype, ref sbyte numframe, ref sbyte framecomp, ref float splitlevel, ref sbyte floorstifftype, ref float brickweight, ref sbyte brickmaterial, ref sbyte colaffect, ref float xbltoside, ref float xbltocol, ref float beamdis1, ref float beamdis2, ref sbyte conmortar, ref float fHollowRat);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapBrickInform")]
		public static extern void SetGsSapBrickInform(ref sbyte structtype, ref sbyte numframe, ref sbyte framecomp, ref float splitlevel, ref sbyte floorstifftype, ref float brickweight, ref sbyte brickmaterial, ref sbyte colaffect, ref float xbltoside, ref float xbltocol, ref float beamdis1, ref float beamdis2, ref sbyte conmortar, ref float fHollowRat);

		/// <summary>
		/// iGJNo selects the element whose settings are read. The trailing block from
		/// m_chConcreteClass to m_fMu recurs in GetBeamDesign, GetColDesign and GetWallDesign.
		/// szMark is a byte buffer passed as ref to element 0.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetSlabDesign")]
		public static extern void GetSlabDesign(ref int iGJNo, ref sbyte chDesignType, ref sbyte chProof, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref short oConstructOrder, ref sbyte chElasticComp, ref float fEdgeBottomRatio, ref sbyte chLoadConduct, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		/// <summary>
		/// Takes the Get list without iGJNo, so this call names no element itself.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetSlabDesign")]
		public static extern void SetSlabDesign(ref sbyte chDesignType, ref sbyte chProof, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref short oConstructOrder, ref sbyte chElasticComp, ref float fEdgeBottomRatio, ref sbyte chLoadConduct, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		/// <summary>
		/// Beam-only flags (chXBL, chSupportBeam, chSecondClass) and beam factors come first, then
		/// the common design and material block. SetBeamDesign likewise drops iGJNo.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetBeamDesign")]
		public static extern void GetBeamDesign(ref int iGJNo, ref sbyte chDesignType, ref sbyte chXBL, ref sbyte chSupportBeam, ref sbyte chSecondClass, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fEqMag, ref float fStiffDiscount, ref float fStiffMag, ref float fMomentMag, ref float fTortDiscount, ref float fMomentMod, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fDownFillWall, ref float fArcLen, ref sbyte chDensityType, ref sbyte chHornSplitNum, ref float fCond1, ref float fCond2, ref short oConstructOrder, ref float fRigidLen1, ref float fRigidLen2, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		[DllImport("GsData64.dll", EntryPoint = "SetBeamDesign")]
		public static extern void SetBeamDesign(ref sbyte chDesignType, ref sbyte chXBL, ref sbyte chSupportBeam, ref sbyte chSecondClass, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fEqMag, ref float fStiffDiscount, ref float fStiffMag, ref float fMomentMag, ref float fTortDiscount, ref float fMomentMod, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fDownFillWall, ref float fArcLen, ref sbyte chDensityType, ref sbyte chHornSplitNum, ref float fCond1, ref float fCond2, ref short oConstructOrder, ref float fRigidLen1, ref float fRigidLen2, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		/// <summary>
		/// Column list: support and position flags, then the two compression coefficients and
		/// lengths, and finally the shared material block. SetColDesign drops iGJNo.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetColDesign")]
		public static extern void GetColDesign(ref int iGJNo, ref sbyte chDesignType, ref sbyte chSupportCol, ref sbyte chColPos, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fBCompCoef, ref float fHCompCoef, ref float fBLength, ref float fHLength, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fCond1, ref float fCond2, ref short oConstructOrder, ref float fRigidLen1, ref float fRigidLen2, ref sbyte chDownCond, ref float fDownDisp, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		[DllImport("GsData64.dll", EntryPoint = "SetColDesign")]
		public static extern void SetColDesign(ref sbyte chDesignType, ref sbyte chSupportCol, ref sbyte chColPos, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fBCompCoef, ref float fHCompCoef, ref float fBLength, ref float fHLength, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fCond1, ref float fCond2, ref short oConstructOrder, ref float fRigidLen1, ref float fRigidLen2, ref sbyte chDownCond, ref float fDownDisp, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		/// <summary>
		/// Wall list with position, support, ground and short-wall flags, then the shared material
		/// block. SetWallDesign drops iGJNo.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetWallDesign")]
		public static extern void GetWallDesign(ref int iGJNo, ref sbyte chDesignType, ref sbyte chWallPos, ref sbyte chSupportWall, ref sbyte chDownToEarth, ref sbyte chShortWall, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fVertAv, ref short oConstructOrder, ref sbyte chDownCond, ref float fDownDisp, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		[DllImport("GsData64.dll", EntryPoint = "SetWallDesign")]
		public static extern void SetWallDesign(ref sbyte chDesignType, ref sbyte chWallPos, ref sbyte chSupportWall, ref sbyte chDownToEarth, ref sbyte chShortWall, ref sbyte chEarthquakeLevel, ref sbyte chDetailQuake, ref sbyte chFEMType, ref sbyte chDefence, ref float fwL, ref float frL, ref float fQuasiLive, ref float fSsaft, ref float fVertAv, ref short oConstructOrder, ref sbyte chDownCond, ref float fDownDisp, ref sbyte m_chConcreteClass, ref float m_fMainSteel, ref float m_fHoopSteel, ref float m_fProtectThick, ref float m_fConcreteRou, ref float m_fConcreteThermalDilatation, ref sbyte szMark, ref float m_fNetSectionScale, ref float m_fSteelRou, ref float m_fSteelThermalDilatation, ref sbyte m_chBrickType, ref float m_fBrickClass, ref float m_fMortarClass, ref float m_fHollowRat, ref float m_fMu);

		/// <summary>
		/// Takes the element number by reference and returns an int. GetGJHoleParam then reads one
		/// entry of the same element, selected by its first argument iLoadNo, into four floats.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGJHoleNum")]
		public static extern int GetGJHoleNum(ref int iGJNo);

		[DllImport("GsData64.dll", EntryPoint = "GetGJHoleParam")]
		public static extern void GetGJHoleParam(ref int iLoadNo, ref int iGJNo, ref float fX, ref float fY, ref float fB, ref float fH);

		/// <summary>
		/// Writes one hole's position and size. Like the other Set calls, it carries no element
		/// number.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGJHoleParam")]
		public static extern void SetGJHoleParam(ref float fX, ref float fY, ref float fB, ref float fH);

		/// <summary>
		/// Same pattern as the hole calls: an int result for the element, then GetGJLoadParam reads
		/// one entry selected by iLoadNo.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGJLoadNum")]
		public static extern int GetGJLoadNum(ref int iGJNo);

		/// <summary>
		/// chLoadType and chCoord come back as single bytes in the LT_ and CT_ code space. The
		/// payload lands in CGSLoadIOParams, whose 5000-byte union should be read only through the
		/// member that matches chLoadType.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGJLoadParam")]
		public static extern void GetGJLoadParam(ref int iLoadNo, ref int iGJNo, ref sbyte chLoadType, ref short oCaseNo, ref sbyte chCoord, ref float pValues1, ref float pValue2, ref CGSLoadIOParams pGSLoadParams);

		[DllImport("GsData64.dll", EntryPoint = "SetGJLoadParam")]
		public static extern void SetGJLoadParam(ref sbyte chLoadType, ref short oCaseNo, ref sbyte chCoord, ref float pValues1, ref float pValue2, ref CGSLoadIOParams pGSLoadParams);

		/// <summary>
		/// Inform is marshaled as a native array of pointer-sized entries. numLayer tells the
		/// native side how many to read, so it must not exceed Inform.Length, and every pointer
		/// must stay valid during the call.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetLayerInform")]
		public static extern void SetLayerInform(int numLayer, IntPtr[] Inform);

		[DllImport("GsData64.dll", EntryPoint = "ReadGSGenAndLayerInform")]
		public static extern bool ReadGSGenAndLayerInform();

		/// <summary>
		/// Both take a standard-layer number and return an int decided natively. The second limits
		/// the write to columns and beams.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "WriteAStdLayerToParam")]
		public static extern int WriteAStdLayerToParam(int iStdNo);

		[DllImport("GsData64.dll", EntryPoint = "WriteAStdLayerColAndBeamToParam")]
		public static extern int WriteAStdLayerColAndBeamToParam(int iStdNo);

		/// <summary>
		/// pParams is pinned for the call, and native code writes into it in place. It must be
		/// large enough for the element record, because no length is passed.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetAGJParam")]
		public static extern void GetAGJParam(int iGJNo, byte[] pParams);

		/// <summary>
		/// geostdfloor is a single int address. To move a per-floor list, pass ref to element 0 of
		/// an int array, the same geostdfloor/number pairing that TGeneralInfo_Stdfloor stores.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetStdLayerInform")]
		public static extern void GetStdLayerInform(ref int number, ref int geostdfloor);

		/// <summary>
		/// Takes by value the sscad and bheigh pair that GetGsJianInfoFromPrjIni produces, returns
		/// three values by reference, and also returns an int.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetJianHeigh")]
		public static extern int GetJianHeigh(int sscad, float bheigh, ref float bottomh, ref int iJianForEveryLayers, ref float fJianHeight);

		/// <summary>
		/// Reads the SSCAD and BHEIGH keys of section WorkDrawCtrl from the project .ini file. Both
		/// outputs get defaults first, so a missing file or key leaves sscad at 2 and bheigh at 0.
		/// </summary>
		public static void GetGsJianInfoFromPrjIni(string sPrjPath, out int sscad, out float bheigh)
		{
			sscad = 2;
			bheigh = 0.0f;
			string strFileName = sPrjPath;
			// The path is expected without an extension: "proj" becomes "proj.ini", and "proj.ini"
			// would become "proj.ini.ini".
			strFileName += ".ini";
			// The builder's capacity is 256, but each read is given 41 as the size it may use.
			System.Text.StringBuilder chReturnValue = new System.Text.StringBuilder(256);
			// All three strings pass through Utils.ConvertStringEncoding with Encoding.Unicode and
			// Encoding.Default, and no default value is supplied. A zero retVal is treated as
			// nothing read, which keeps the preset value.
			long retVal = OS.SysGSGetPrivateProfileString(Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, "WorkDrawCtrl", System.Text.Encoding.Default), Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, "SSCAD", System.Text.Encoding.Default), null, chReturnValue, 41, Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, strFileName, System.Text.Encoding.Default));
			if(retVal != 0)
			{
				// int.TryParse sets sscad to 0 when the text is not an integer. So "abc" does not
				// keep the default 2: it yields 0, which the final check turns into 1.
				int.TryParse(chReturnValue.ToString(), out sscad);
			}
			// The same StringBuilder is reused, and this read replaces its contents before BHEIGH
			// is parsed.
			retVal = OS.SysGSGetPrivateProfileString(Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, "WorkDrawCtrl", System.Text.Encoding.Default), Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, "BHEIGH", System.Text.Encoding.Default), null, chReturnValue, 41, Utils.ConvertStringEncoding(System.Text.Encoding.Unicode, strFileName, System.Text.Encoding.Default));
			if(retVal != 0)
			{
				// float.TryParse uses the current culture's number format, so whether "2.5" parses
				// depends on the decimal separator. On failure bheigh becomes 0, the same as its
				// default.
				float.TryParse(chReturnValue.ToString(), out bheigh);
			}
			// Zero, whether written in the file or produced by a failed parse, is mapped to 1.
			// Negative values pass through unchanged, so -1 stays -1.
			if(sscad == 0)
			{
				sscad = 1;
			}
		}

		[DllImport("GsData64.dll", EntryPoint = "SetStdLayerInform")]
		public static extern void SetStdLayerInform(ref int number, ref int geostdfloor);

		[DllImport("GsData64.dll", EntryPoint = "SetGsSapGeneralInform2")]
		public static extern void SetGsSapGeneralInform2(ref int iFloorNum);

		/// <summary>
		/// geofloor is a single float address. A list of floor heights goes as ref to element 0 of
		/// a float array.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetLayerHeight")]
		public static extern void SetLayerHeight(ref int iFloorNum, ref float geofloor);

		/// <summary>
		/// The three concrete classes come back as single sbytes, while TGsLayerInfo stores them as
		/// char. The mortar and brick values are floats, and piTowerNo is an int.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetLayerMatInform")]
		public static extern void GetLayerMatInform(ref sbyte pchColConcreteClass, ref sbyte pchBeamConcreteClass, ref sbyte pchSlabConcreteClass, ref float pfMortarIntensityClass, ref float pfBrickIntensityClass, ref int piTowerNo);

		[DllImport("GsData64.dll", EntryPoint = "SetLayerMatInform")]
		public static extern void SetLayerMatInform(ref sbyte pchColConcreteClass, ref sbyte pchBeamConcreteClass, ref sbyte pchSlabConcreteClass, ref float pfMortarIntensityClass, ref float pfBrickIntensityClass, ref int piTowerNo);

		/// <summary>
		/// fXs, fYs and fZs are single float addresses. To pass a polygon, hand ref to element 0 of
		/// three float arrays holding at least iEdgeNum entries each, because the native side gets
		/// no array length.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAPlanSlab")]
		public static extern void FormAPlanSlab(ref int iEdgeNum, ref float fT, ref float fXs, ref float fYs, ref float fZs);

		/// <summary>
		/// Spells out fifteen vertices, with each bound flag and coordinate as its own ref
		/// argument. The native side receives 62 separate addresses, so the values need not be
		/// contiguous, and all fifteen slots must be supplied even when iEdgeNum is smaller.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAPlanSlabWithBound")]
		public static extern void FormAPlanSlabWithBound(ref int iEdgeNum, ref float fT
			, ref int iBound1, ref int iBound2, ref int iBound3, ref int iBound4, ref int iBound5
			, ref int iBound6, ref int iBound7, ref int iBound8, ref int iBound9, ref int iBound10
			, ref int iBound11, ref int iBound12, ref int iBound13, ref int iBound14, ref int iBound15
			, ref float fXs1, ref float fXs2, ref float fXs3, ref float fXs4, ref float fXs5
			, ref float fXs6, ref float fXs7, ref float fXs8, ref float fXs9, ref float fXs10
			, ref float fXs11, ref float fXs12, ref float fXs13, ref float fXs14, ref float fXs15
			, ref float fYs1, ref float fYs2, ref float fYs3, ref float fYs4, ref float fYs5
			, ref float fYs6, ref float fYs7, ref float fYs8, ref float fYs9, ref float fYs10
			, ref float fYs11, ref float fYs12, ref float fYs13, ref float fYs14, ref float fYs15
			, ref float fZs1, ref float fZs2, ref float fZs3, ref float fZs4, ref float fZs5
			, ref float fZs6, ref float fZs7, ref float fZs8, ref float fZs9, ref float fZs10
			, ref float fZs11, ref float fZs12, ref float fZs13, ref float fZs14, ref float fZs15);

		/// <summary>
		/// chLink1 and chLink2 go by value as ints. The four corners follow as twelve ref floats,
		/// then the thickness fT.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAWallWithHeigh")]
		public static extern void FormAWallWithHeigh(int chLink1, int chLink2, ref float fx1, ref float fy1, ref float fz1, ref float fx2, ref float fy2, ref float fz2, ref float fx3, ref float fy3, ref float fz3, ref float fx4, ref float fy4, ref float fz4, ref float fT);

		/// <summary>
		/// Two end points and a thickness, with an int wall type instead of link flags.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAWall")]
		public static extern void FormAWall(int iWallType, ref float fx1, ref float fy1, ref float fz1, ref float fx2, ref float fy2, ref float fz2, ref float fT);

		/// <summary>
		/// CGSIOParamAxisNo carries its name as a managed string, so the marshaler copies the
		/// struct into a native buffer. pszName is cut to 9 characters plus the terminator that
		/// fills the 10-byte slot.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAnAxisNo2")]
		public static extern IntPtr FormAnAxisNo2(ref CGSIOParamAxisNo pGSIOParam);

		/// <summary>
		/// Unlike the other general-info calls, Kd, Ner, Nf, Nw and Mear are ref char here; ANSI
		/// marshaling sends each as one byte and copies it back. Nbase and nfix are int rather than
		/// short.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetGsSapGeneralInformForTunnel")]
		public static extern void SetGsSapGeneralInformForTunnel(
		   ref float x_maxsize,
		   ref float y_maxsize,
		   ref float x_minsize,
		   ref float y_minsize,
		   ref int Nbase,
		   ref int nfix,
		   ref float Naf,
		   ref char Kd,
		   ref char Ner,
		   ref char Nf,
		   ref char Nw,
		   ref float FIb,
		   ref float FJb,
		   ref float FIc,
		   ref float FJc,
		   ref float FIw,
		   ref float FJwh,
		   ref float fSlabSteel,
		   ref float fMux,
		   ref float fMuy,
		   ref float fMuz,
		   ref float fBaseMaxPress,
		   ref float fFloorLoad,
		   ref float fEarthHeight,
		   ref float fWaterHeight,
		   ref char Mear,
		   ref float fLiveLoadOnTunnelBottom,
		   ref float fLiveLoadOnTunnelTop,
		   ref float fSlabGuardLoad,
		   ref float fOutWallFloorLoad,
		   ref float fInnerWallLiveLoad,
		   ref float fWallGuardLoad,
		   ref float fEarthSelfWeight);

		/// <summary>
		/// numlayer is a ref char marshaled as one byte. All fifteen thickness and fifteen modulus
		/// slots must be passed even if fewer layers are used, each as its own address.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetEarthMatData")]
		public static extern void SetEarthMatData(ref float x0, ref float y0, ref char numlayer,
		   ref float thick1, ref float thick2, ref float thick3, ref float thick4, ref float thick5,
		   ref float thick6, ref float thick7, ref float thick8, ref float thick9, ref float thick10,
		   ref float thick11, ref float thick12, ref float thick13, ref float thick14, ref float thick15,
		   ref float Es1, ref float Es2, ref float Es3, ref float Es4, ref float Es5,
		   ref float Es6, ref float Es7, ref float Es8, ref float Es9, ref float Es10,
		   ref float Es11, ref float Es12, ref float Es13, ref float Es14, ref float Es15);

		/// <summary>
		/// oCaseNo is an int here but a short in FormAGSLoad. chCoord is one byte, as elsewhere.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAGSPlainUniForce")]
		public static extern void FormAGSPlainUniForce(char chCoord, int oCaseNo, ref float fF);

		/// <summary>
		/// Four separate float references, the same count as the fF[4] fixed buffer of
		/// TPlainDisForce.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "FormAGSPlainDisForce")]
		public static extern void FormAGSPlainDisForce(char chCoord, int oCaseNo, ref float fF1, ref float fF2, ref float fF3, ref float fF4);

		/// <summary>
		/// szNum is a byte buffer passed as ref to element 0, and chDir is a single byte.
		/// SetGJDHYZNum drops iGJNo like the other Set calls.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "GetGJDHYZNum")]
		public static extern void GetGJDHYZNum(ref int iGJNo, ref sbyte szNum, ref sbyte chDir);

		[DllImport("GsData64.dll", EntryPoint = "SetGJDHYZNum")]
		public static extern void SetGJDHYZNum(ref sbyte szNum, ref sbyte chDir);

		/// <summary>
		/// SColHat and SBJM start with a char field, so each is copied to native memory with that
		/// field shrunk to one byte. The IntPtr result is an opaque native value.
		/// </summary>
		[DllImport("GsData64.dll", EntryPoint = "SetColHat")]
		public static extern IntPtr SetColHat(ref SColHat colHat);

		[DllImport("GsData64.dll", EntryPoint = "SetBJM")]
		public static extern IntPtr SetBJM(ref SBJM bjm);


		#endregion AllGlobalData

		/// <summary>
		/// All members overlay at offset 0, so writing one overwrites the bytes of every other;
		/// fill only the member for the element being sent. The size comes from the largest member,
		/// TSlab, which takes 8 + 3 × 400 = 1208 bytes. Every member holds only numbers, bytes and
		/// fixed buffers, so the union is blittable.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct CGSIOParam
		{
			[FieldOffset(0)]
			public TColumn Column;
			[FieldOffset(0)]
			public TBeam Beam;
			[FieldOffset(0)]
			public TArcBeam ArcBeam;
			[FieldOffset(0)]
			public TWall Wall;
			[FieldOffset(0)]
			public TBrickWall BrickWall;
			[FieldOffset(0)]
			public TArcWall ArcWall;
			[FieldOffset(0)]
			public TSlab Slab;
			[FieldOffset(0)]
			public TLColumn LColumn;
			[FieldOffset(0)]
			public TTColumn TColumn;
			[FieldOffset(0)]
			public TXColumn XColumn;
			[FieldOffset(0)]
			public TLineSeg LineSeg;
			[FieldOffset(0)]
			public TArcLine ArcLine;
			[FieldOffset(0)]
			public TAxisNo AxisNo;
			[FieldOffset(0)]
			public TLineInterval LineInterval;
			[FieldOffset(0)]
			public TArcInterval ArcInterval;
			[FieldOffset(0)]
			public TEarthMat EarthMat;
		};

		/// <summary>
		/// Has the same byte order as TAxisNo, but a ByValTStr string replaces the fixed sbyte
		/// buffer, which makes the struct non-blittable and copied on each call.
		/// </summary>
		public struct CGSIOParamAxisNo
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			public string pszName;
		};
		/// <summary>
		/// Sequential layout: the 12-byte name, the short oLayerNo at offset 12, two padding bytes
		/// so the four-byte-aligned CGSIOParam starts at 16, then oLoadNum after it.
		/// </summary>
		public struct CGSIOParams
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
			public string szName;
			public short oLayerNo;
			public CGSIOParam cGSIOParam;
			public short oLoadNum;
		};
		/// <summary>
		/// Wraps one CGSLoadParam, so it occupies the same 5000 bytes and is the form
		/// Get/SetGJLoadParam exchange.
		/// </summary>
		public struct CGSLoadIOParams
		{
			public CGSLoadParam cGSLoadIOParam;
		}

		/// <summary>
		/// Size = 5000 pads the union to a fixed 5000 bytes whichever member is written. A member
		/// that starts with an sbyte puts its first float at offset 4; TUniForce, for example, is
		/// chEdgeNo at 0 and fF at 4. TBroken and TParabola hold float* fields: only the addresses
		/// sit inside the block, and the arrays they name must stay allocated and unmoved while
		/// native code may read them.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Size = 5000)]
		public struct CGSLoadParam
		{
			[FieldOffset(0)]
			public TUniForce UniForce;
			[FieldOffset(0)]
			public TConForce ConForce;
			[FieldOffset(0)]
			public TLocTriForce LocTriForce;
			[FieldOffset(0)]
			public TLocTrapeForce LocTrapeForce;
			[FieldOffset(0)]
			public TTrapeForce TrapeForce;
			[FieldOffset(0)]
			public TUniMoment UniMoment;
			[FieldOffset(0)]
			public TConMoment ConMoment;
			[FieldOffset(0)]
			public TPlainUniForce PlainUniForce;
			[FieldOffset(0)]
			public TPlainDisForce PlainDisForce;
			[FieldOffset(0)]
			public TCubeUniForce CubeUniForce;
			[FieldOffset(0)]
			public TCubeDisForce CubeDisForce;
			[FieldOffset(0)]
			public TPointForce PointForce;
			[FieldOffset(0)]
			public TPointMoment PointMoment;
			[FieldOffset(0)]
			public TNodeMassZ NodeMassZ;
			[FieldOffset(0)]
			public TDeltT DeltT;
			[FieldOffset(0)]
			public TGradT GradT;
			[FieldOffset(0)]
			public TBroken Broken;
			[FieldOffset(0)]
			public TParabola Parabola;
			[FieldOffset(0)]
			public TLineWindUni LineWindUni;
			[FieldOffset(0)]
			public TPlainWindUni PlainWindUni;
			[FieldOffset(0)]
			public TPlainLineUni PlainLineUni;
		};
		/// <summary>
		/// Each per-floor table (High, the three concrete classes, Mortar, Brick, Slant, Tube,
		/// Stdfloor) is a group of raw pointers plus a number count. The marshaler passes those
		/// pointers as bare addresses and copies no elements, so the lifetime of the arrays rests
		/// with whoever fills them. A raw char* filled from C# points at two-byte UTF-16 units,
		/// unlike a char field, which goes out as one byte.
		/// </summary>
		public unsafe struct CGSSapGeneralInfrom
		{
			public int totalfloornum;
			public float x_maxsize;
			public float y_maxsize;
			public float x_minsize;
			public float y_minsize;

			public short oWorkNum;
			public fixed char szWorkName[600];
			public fixed char szSimpleWorkName[300];
			public fixed char chWorkCombType[30];
			public TGeneralInfo_Gen Gen;
			public TGeneralInfo_Quake Quake;
			public TGeneralInfo_Mod Mod;
			public TGeneralInfo_Material Material;
			public TGeneralInfo_Wind Wind;
			public TGeneralInfo_Base Base;
			public TGeneralInfo_Stdfloor Stdfloor;
			public TGeneralInfo_High High;
			public TGeneralInfo_ColConcreteClass ColConcreteClass;
			public TGeneralInfo_BeamConcreteClass BeamConcreteClass;
			public TGeneralInfo_SlabConcreteClass SlabConcreteClass;
			public TGeneralInfo_Mortar Mortar;
			public TGeneralInfo_Brick Brick;
			public TGeneralInfo_Slant Slant;
			public TGeneralInfo_Tube Tube;
		};

		#region AllStructs

		/// <summary>
		/// m_type is a char that the default ANSI layout marshals as one byte, padded to the first
		/// float. Eight m_fh floats and six m_fa floats follow.
		/// </summary>
		public struct SBJM
		{
			public char m_type;
			public float m_fh1;
			public float m_fh2;
			public float m_fh3;
			public float m_fh4;
			public float m_fh5;
			public float m_fh6;
			public float m_fh7;
			public float m_fh8;
			public float m_fa1;
			public float m_fa2;
			public float m_fa3;
			public float m_fa4;
			public float m_fa5;
			public float m_fa6;
		}

		/// <summary>
		/// Same leading-char layout as SBJM, followed by six floats.
		/// </summary>
		public struct SColHat
		{
			public char m_chHatType;
			public float m_fB1;
			public float m_fH1;
			public float m_fB2;
			public float m_fH2;
			public float m_fH3;
			public float m_fH4;
		}

		/// <summary>
		/// Arc counterpart of TBeam: centre, radius and angle1 to angle2 at height fH, then the
		/// same chSectType byte and ten section sizes. Three padding bytes after chSectType put B
		/// on a four-byte boundary.
		/// </summary>
		public struct TArcBeam
		{
			public float fH;
			public float xcenter;
			public float ycenter;
			public float radius;
			public float angle1;
			public float angle2;
			public byte chSectType;
			public float B;
			public float H;
			public float U;
			public float T;
			public float D;
			public float F;
			public float U1;
			public float T1;
			public float D1;
			public float F1;
		};

		/// <summary>
		/// pszLength is a 10-byte fixed buffer, so a null-terminated text fits at most 9
		/// characters. Fixed buffers are not bounds-checked.
		/// </summary>
		public unsafe struct TArcInterval
		{
			public float fH;
			public float xcenter;
			public float ycenter;
			public float radius;
			public float angle1;
			public float angle2;
			public fixed sbyte pszLength[10];
		};

		/// <summary>
		/// Shares its tail (chGJType, fWidth, fOffset) with TLineSeg; only the geometry differs.
		/// </summary>
		public struct TArcLine
		{
			public float fH;
			public float xcenter;
			public float ycenter;
			public float radius;
			public float angle1;
			public float angle2;
			public byte chGJType;
			public float fWidth;
			public float fOffset;
		};

		public struct TArcWall
		{
			public float fH;
			public float xcenter;
			public float ycenter;
			public float radius;
			public float angle1;
			public float angle2;
			public float fDownH;
			public float T;
		};

		/// <summary>
		/// Same layout as CGSIOParamAxisNo. Because its name is a fixed buffer rather than a
		/// string, it can sit inside the blittable CGSIOParam union.
		/// </summary>
		public unsafe struct TAxisNo
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public fixed sbyte pszName[10];
		};

		/// <summary>
		/// Same fields as TColumn, without the trailing chIsBeam byte.
		/// </summary>
		public struct TBeam
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public float fAngle;
			public byte chSectType;
			public float B;
			public float H;
			public float U;
			public float T;
			public float D;
			public float F;
			public float U1;
			public float T1;
			public float D1;
			public float F1;
		};

		public struct TBrickWall
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public float T;
		};

		/// <summary>
		/// In a 64-bit process fP sits at 0 and oRelativeNum at 4, then padding puts the two
		/// pointers at 8 and 16, for 24 bytes. oRelativeNum is the only count stored beside the
		/// pointers.
		/// </summary>
		public unsafe struct TBroken
		{
			public float fP;
			public short oRelativeNum;
			public float* fRelatives;
			public float* fOffsets;
		};

		/// <summary>
		/// chSectType is followed by three padding bytes. chIsBeam ends the struct, which is padded
		/// out to a multiple of four bytes.
		/// </summary>
		public struct TColumn
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public float fAngle;
			public byte chSectType;
			public float B;
			public float H;
			public float U;
			public float T;
			public float D;
			public float F;
			public float U1;
			public float T1;
			public float D1;
			public float F1;
			public byte chIsBeam;
		};

		/// <summary>
		/// The edge-number byte is padded so fF and fL sit at offsets 4 and 8. TConMoment has the
		/// same shape with fM.
		/// </summary>
		public struct TConForce
		{
			public sbyte chEdgeNo;
			public float fF;
			public float fL;
		};

		public struct TConMoment
		{
			public sbyte chEdgeNo;
			public float fM;
			public float fL;
		};

		/// <summary>
		/// Four floats in a fixed buffer. FormAGSPlainDisForce passes its four values as separate
		/// arguments instead.
		/// </summary>
		public unsafe struct TCubeDisForce
		{
			public fixed float fF[4];
		};

		public struct TCubeUniForce
		{
			public float fF;
		};

		public struct TDeltT
		{
			public float fDeltT;
		};

		/// <summary>
		/// numlayer is a byte here but a ref char in SetEarthMatData. thick1–thick15 and Es1–Es15
		/// follow in the same order as that call's arguments.
		/// </summary>
		public struct TEarthMat
		{
			public float x0;
			public float y0;
			public byte numlayer;
			public float thick1;
			public float thick2;
			public float thick3;
			public float thick4;
			public float thick5;
			public float thick6;
			public float thick7;
			public float thick8;
			public float thick9;
			public float thick10;
			public float thick11;
			public float thick12;
			public float thick13;
			public float thick14;
			public float thick15;
			public float Es1;
			public float Es2;
			public float Es3;
			public float Es4;
			public float Es5;
			public float Es6;
			public float Es7;
			public float Es8;
			public float Es9;
			public float Es10;
			public float Es11;
			public float Es12;
			public float Es13;
			public float Es14;
			public float Es15;
		};

		/// <summary>
		/// Holds fMux and fMuy but no fMuz, so it cannot carry the third value of
		/// Get/SetGsSapBaseInform.
		/// </summary>
		public struct TGeneralInfo_Base
		{
			public float fMux;
			public float fMuy;
			public char chDefenceClass;//设防烈度
			public int iDefenceFloors;
			public float fRigidtyRatio;
			public int iWallProtect;
			public float fWeight;
			public float fOutHeight;
			public float fPressRatio;
			public float fWaterHeight;
			public float fFloorLoad;
			public float fSlabLoad;
			public float fWallLoad;

		}

		/// <summary>
		/// floornum and concreteclass are parallel arrays of number entries each; the struct stores
		/// only their addresses.
		/// </summary>
		public struct TGeneralInfo_BeamConcreteClass
		{
			public unsafe int* floornum;
			public unsafe char* concreteclass;
			public int number;
		}

		public struct TGeneralInfo_Brick
		{
			public unsafe int* floornum;
			public unsafe float* intensityclass;
			public int number;
		}

		public struct TGeneralInfo_ColConcreteClass
		{
			public unsafe int* floornum;
			public unsafe char* concreteclass;
			public int number;
		}

		/// <summary>
		/// Fixed arrays bound the lists at eight transfer-layer numbers and ten each of weak and
		/// enhanced layer numbers. Fixed buffers do no bounds checks, so oTransLayerNum, oWeakNum
		/// and oEnhanceNum must stay within 8, 10 and 10.
		/// </summary>
		public unsafe struct TGeneralInfo_Gen
		{
			public short Nbase;
			public short nfix;
			public short oTransLayerNum;
			public fixed short poTransLayerNo[8];
			public char St;
			public char Msme;
			public float Ssaft;
			public char Mvec;
			public char pdelt;
			public char Mbcm;
			public char Nstc;
			public char chColLength;
			public float fVertDivideLen;
			public float fHornDivideLen;
			public char chYXCol;
			public char chAllStiffSlab;
			public short oBuildingInMaxNo;
			public short oWeakNum;
			public fixed short oWeakNos[10];
			public char chFillWall;
			public short oEnhanceNum;
			public fixed short oEnhanceNos[10];
			public short oAnnexLayerNum;
			public char chSlabAffectBeamReinf;
			public char chPressAffectBeamReinf;
			public char chTallBuilding;
		};

		/// <summary>
		/// Same parallel-array shape as the concrete-class tables, with a float highness per floor.
		/// </summary>
		public struct TGeneralInfo_High
		{
			public unsafe int* floornum;
			public unsafe float* highness;
			public int number;
		}

		/// <summary>
		/// Aca, Bcb, iWallProtect and iSlabProtect are int here but short in
		/// Get/SetGsSapMaterialInform, and that call's wallDensity has no field here.
		/// </summary>
		public struct TGeneralInfo_Material
		{
			public float Gc;
			public float FIb;
			public float FJb;
			public float FIc;
			public float FJc;
			public float FIw;
			public float FJwh;
			public float fSlabSteel;
			public float Gs;
			public char chSteelNo;
			public char chSectionSteelNo;
			public float Rn;
			public int Aca;
			public int Bcb;
			public int iWallProtect;
			public int iSlabProtect;
			public float fCNCThermDilatation;
			public float fSteelThermDilatation;

		}

		/// <summary>
		/// fLiveDiscounts holds six entries. iMaxArange is int here but sbyte in
		/// Get/SetGsSapModInform.
		/// </summary>
		public unsafe struct TGeneralInfo_Mod
		{
			public float Blz;
			public float Bk;
			public float Bk800;
			public float Bt;
			public float Bm;
			public float Tb;
			public float fBeamEqMag;	//梁等效放大系数
			public char Live;
			public int	iMaxArange;

			public float frG;
			public float frWater;
			public float frL;
			public float fwL;
			public float fwLRoof;
			public float fQuakeLiveDis;
			public float frC;
			public float fwC;
			public float frEC;

			public float frT;
			public float fwT;
			public float frS;
			public float fwS;
			public float frW;
			public float fwW;
			public float frEH;
			public float frEV;

			public float fQuasiLive;
			public float fQuasiLiveRoof;
			public float fQuasiCrane;
			public float fQuasiSnow;
			public fixed float fLiveDiscounts[6];
			public float fLiveMagCoef;
		};

		public struct TGeneralInfo_Mortar
		{
			public unsafe int* floornum;
			public unsafe float* intensityclass;
			public int number;
		}
		/// <summary>
		/// Fixed arrays: angle has 8 entries, littleatticfloorNo 15, iVoLayer 10 and fMassOffsets
		/// 8, and szWaveName is 640 chars. Get/SetGsSapDynInform pass wave names as ten separate
		/// buffers instead.
		/// </summary>
		public unsafe struct TGeneralInfo_Quake
		{
			public char Mear;
			public float Naf;		//烈度指标
			public char Kd;
			public char Ner;		//场地设计地震分组
			public float fHornQuakeMaxValue; //小震水平最大地震影响系数
			public float fPeriod;	//场地特征周期
			public float Gss;
			public char numangle;		//输入计算角数
			public fixed float angle[8];
			public char chModeMethod;//振型组合方法选取   0:CQC法；1:SRSS法
			public byte Nmode;			//计算振型数
			public char TwoEq;
			public char Nf;
			public char Nw;
			public float Tc;
			public float Em;
			public char littleatticnum;//小塔楼最高层数
			public fixed short littleatticfloorNo[15];//小塔楼层号
			public float Rt1;
			public char px;
			public int iNumVoLayer;
			public fixed int iVoLayer[10];
			public char chYield;
			public char chQuakeLevel;	//地震等级
			public short iNumWave;	//波型数
			public fixed char szWaveName[640];
			public float fPeakAccX;	//主方向之最大加速度值
			public float fPeakAccY;	//次方向之最大加速度值
			public float fPeakAccZ;	//竖直方向之最大加速度值
			public float fWaveVelocity;	//波速度
			public char chVertQuake;
			public fixed float fMassOffsets[8];
			public float fGam;
			public char chDetailQuake;
			public float fMaxV0Mag;
			public float fMaxKzColMag;
		};

		public struct TGeneralInfo_SlabConcreteClass
		{
			public unsafe int* floornum;
			public unsafe char* concreteclass;
			public int number;
		}

		/// <summary>
		/// Parallel arrays of number entries. TGeneralInfo_Tube has the same shape plus an int*
		/// tensile array.
		/// </summary>
		public struct TGeneralInfo_Slant
		{
			public unsafe int* floornum;
			public unsafe float* elasticity;
			public unsafe float* compress;
			public int number;
		}

		/// <summary>
		/// geostdfloor points to number ints, the same pairing that GetStdLayerInform and
		/// SetStdLayerInform exchange through their two ref ints.
		/// </summary>
		public struct TGeneralInfo_Stdfloor
		{
			public unsafe int* geostdfloor;
			public int number;
		}

		public struct TGeneralInfo_Tube
		{
			public unsafe int* floornum;
			public unsafe float* elasticity;
			public unsafe float* compress;
			public unsafe int* tensile;
			public int number;
		}

		/// <summary>
		/// Mbwl, Sc1–Sc3, fT, angle, MbwlConfort and fbBs are eight-entry fixed arrays. Hf1–Hf3 are
		/// int here but short in the wind calls.
		/// </summary>
		public unsafe struct TGeneralInfo_Wind
		{
			public char Mwin;
			public fixed float Mbwl[8];
			public float fHeigh;
			public char Srg;
			public char Ndss;
			public int Hf1;
			public fixed float Sc1[8];
			public int Hf2;
			public fixed float Sc2[8];
			public int Hf3;
			public fixed float Sc3[8];
			public fixed float fT[8];

			public char numangle;
			public fixed float angle[8];
			public float Gss;
			public char chCrossWind; //1横风向风振计算
			public float fSt;

			public fixed float MbwlConfort[8];
			public float GssConfort;
			public float fWindMagCoef;

			public char chStructSectType;
			public fixed float fbBs[8];
			public char chTortWind;
		};

		/// <summary>
		/// Same single-float shape as TDeltT, down to the field name fDeltT.
		/// </summary>
		public struct TGradT
		{
			public float fDeltT;
		};

		/// <summary>
		/// A flat per-floor record whose fields mirror the per-floor pointer tables of
		/// CGSSapGeneralInfrom (height, three concrete classes, mortar, brick, slant and tube
		/// values), plus Stdfloor, iLowerfloor and iTowerID.
		/// </summary>
		public struct TGsLayerInfo
		{
			public int Stdfloor;
			public int iLowerfloor;
			public float highness;
			public int iTowerID;
			public char ColConcreteClass;
			public char BeamConcreteClass;
			public char SlabConcreteClass;
			public float MortarIntensityclass;
			public float BrickIntensityclass;
			public float SlantElasticity;
			public float Slantcompress;
			public float TubeElasticity;
			public float Tubecompress;
			public float TubeTensile;
		}
		/// <summary>
		/// TLColumn, TTColumn and TXColumn have identical field lists. Which one applies is fixed
		/// by the CGSIOParam member the caller writes.
		/// </summary>
		public struct TLColumn
		{
			public float x;
			public float y;
			public float z;
			public float fAngle;
			public float fDownH;
			public float B;
			public float H;
			public float B1;
			public float H1;
			public float T1;
			public float T2;
		};

		/// <summary>
		/// Straight-line counterpart of TArcInterval, with the same 10-byte pszLength.
		/// </summary>
		public unsafe struct TLineInterval
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public fixed sbyte pszLength[10];
		};

		/// <summary>
		/// Six floats fill offsets 0–24 and chGJType sits at 24, so padding places fWidth at 28 and
		/// fOffset at 32, for 36 bytes.
		/// </summary>
		public struct TLineSeg
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public byte chGJType;
			public float fWidth;
			public float fOffset;
		};

		/// <summary>
		/// An edge-number byte followed by two floats. TPlainWindUni has the same shape with a
		/// plane number and fArea.
		/// </summary>
		public struct TLineWindUni
		{
			public sbyte chEdgeNo;
			public float fTxCoef;
			public float fWidth;
		};

		/// <summary>
		/// Two force values and two positions after the edge number. TTrapeForce has the identical
		/// field list.
		/// </summary>
		public struct TLocTrapeForce
		{
			public sbyte chEdgeNo;
			public float fF1;
			public float fF2;
			public float fL1;
			public float fL2;
		};

		/// <summary>
		/// One force value and three positions after the edge number.
		/// </summary>
		public struct TLocTriForce
		{
			public sbyte chEdgeNo;
			public float fF;
			public float fL1;
			public float fL2;
			public float fL3;
		};

		/// <summary>
		/// Six doubles (fH, xcenter, ycenter, radius, angleX, angleY) repeat with the suffixes
		/// none, 1–8, A, A1–A8, B and B1–B8. That makes 27 groups and 162 doubles, 1296 bytes, all
		/// in double precision, unlike the float-based arc structs.
		/// </summary>
		public unsafe struct TNoFunction
		{
			public double fH;
			public double xcenter;
			public double ycenter;
			public double radius;
			public double angleX;
			public double angleY;
			public double fH1;
			public double xcenter1;
			public double ycenter1;
			public double radius1;
			public double angleX1;
			public double angleY1;
			public double fH2;
			public double xcenter2;
			public double ycenter2;
			public double radius2;
			public double angleX2;
			public double angleY2;
			public double fH3;
			public double xcenter3;
			public double ycenter3;
			public double radius3;
			public double angleX3;
			public double angleY3;
			public double fH4;
			public double xcenter4;
			public double ycenter4;
			public double radius4;
			public double angleX4;
			public double angleY4;
			public double fH5;
			public double xcenter5;
			public double ycenter5;
			public double radius5;
			public double angleX5;
			public double angleY5;
			public double fH6;
			public double xcenter6;
			public double ycenter6;
			public double radius6;
			public double angleX6;
			public double angleY6;
			public double fH7;
			public double xcenter7;
			public double ycenter7;
			public double radius7;
			public double angleX7;
			public double angleY7;
			public double fH8;
			public double xcenter8;
			public double ycenter8;
			public double radius8;
			public double angleX8;
			public double angleY8;

			public double fHA;
			public double xcenterA;
			public double ycenterA;
			public double radiusA;
			public double angleXA;
			public double angleYA;
			public double fHA1;
			public double xcenterA1;
			public double ycenterA1;
			public double radiusA1;
			public double angleXA1;
			public double angleYA1;
			public double fHA2;
			public double xcenterA2;
			public double ycenterA2;
			public double radiusA2;
			public double angleXA2;
			public double angleYA2;
			public double fHA3;
			public double xcenterA3;
			public double ycenterA3;
			public double radiusA3;
			public double angleXA3;
			public double angleYA3;
			public double fHA4;
			public double xcenterA4;
			public double ycenterA4;
			public double radiusA4;
			public double angleXA4;
			public double angleYA4;
			public double fHA5;
			public double xcenterA5;
			public double ycenterA5;
			public double radiusA5;
			public double angleXA5;
			public double angleYA5;
			public double fHA6;
			public double xcenterA6;
			public double ycenterA6;
			public double radiusA6;
			public double angleXA6;
			public double angleYA6;
			public double fHA7;
			public double xcenterA7;
			public double ycenterA7;
			public double radiusA7;
			public double angleXA7;
			public double angleYA7;
			public double fHA8;
			public double xcenterA8;
			public double ycenterA8;
			public double radiusA8;
			public double angleXA8;
			public double angleYA8;

			public double fHB;
			public double xcenterB;
			public double ycenterB;
			public double radiusB;
			public double angleXB;
			public double angleYB;
			public double fHB1;
			public double xcenterB1;
			public double ycenterB1;
			public double radiusB1;
			public double angleXB1;
			public double angleYB1;
			public double fHB2;
			public double xcenterB2;
			public double ycenterB2;
			public double radiusB2;
			public double angleXB2;
			public double angleYB2;
			public double fHB3;
			public double xcenterB3;
			public double ycenterB3;
			public double radiusB3;
			public double angleXB3;
			public double angleYB3;
			public double fHB4;
			public double xcenterB4;
			public double ycenterB4;
			public double radiusB4;
			public double angleXB4;
			public double angleYB4;
			public double fHB5;
			public double xcenterB5;
			public double ycenterB5;
			public double radiusB5;
			public double angleXB5;
			public double angleYB5;
			public double fHB6;
			public double xcenterB6;
			public double ycenterB6;
			public double radiusB6;
			public double angleXB6;
			public double angleYB6;
			public double fHB7;
			public double xcenterB7;
			public double ycenterB7;
			public double radiusB7;
			public double angleXB7;
			public double angleYB7;
			public double fHB8;
			public double xcenterB8;
			public double ycenterB8;
			public double radiusB8;
			public double angleXB8;
			public double angleYB8;
		}
		/// <summary>
		/// A single float. Like the other one-field payloads, it fills only the first four bytes of
		/// the 5000-byte CGSLoadParam.
		/// </summary>
		public struct TNodeMassZ
		{
			public float fMassZ;
		};

		/// <summary>
		/// Like TBroken with fD after oRelativeNum. In a 64-bit process fP is at 0, oRelativeNum at
		/// 4, fD at 8 and the pointers at 16 and 24, for 32 bytes.
		/// </summary>
		public unsafe struct TParabola
		{
			public float fP;
			public short oRelativeNum;
			public float fD;
			public float* fRelatives;
			public float* fOffsets;
		};

		/// <summary>
		/// chPlainNo is at offset 0 and the four floats start at offset 4.
		/// </summary>
		public unsafe struct TPlainDisForce
		{
			public sbyte chPlainNo;
			public fixed float fF[4];
		};

		/// <summary>
		/// After the plane number come the value, a width and two end points, all floats.
		/// </summary>
		public struct TPlainLineUni
		{
			public sbyte chPlainNo;
			public float fF;
			public float fWidth;
			public float x1;
			public float y1;
			public float x2;
			public float y2;
		};

		public struct TPlainUniForce
		{
			public sbyte chPlainNo;
			public float fF;
		};

		public struct TPlainWindUni
		{
			public sbyte chPlainNo;
			public float fTxCoef;
			public float fArea;
		};

		public struct TPointForce
		{
			public float fF;
		};

		public struct TPointMoment
		{
			public float fM;
		};

		/// <summary>
		/// x, y and z hold up to 100 vertices each. iEdgeNum must not exceed 100, because fixed
		/// buffers are not bounds-checked and a larger count would reach past the struct.
		/// </summary>
		public unsafe struct TSlab
		{
			public int iEdgeNum;
			public float T;
			public fixed float x[100];
			public fixed float y[100];
			public fixed float z[100];
		};

		public struct TTColumn
		{
			public float x;
			public float y;
			public float z;
			public float fAngle;
			public float fDownH;
			public float B;
			public float H;
			public float B1;
			public float H1;
			public float T1;
			public float T2;
		};

		public struct TTrapeForce
		{
			public sbyte chEdgeNo;
			public float fF1;
			public float fF2;
			public float fL1;
			public float fL2;
		};

		public struct TUniForce
		{
			public sbyte chEdgeNo;
			public float fF;
		};

		public struct TUniMoment
		{
			public sbyte chEdgeNo;
			public float fM;
		};

		/// <summary>
		/// chLink1 and chLink2 are private and nothing here sets them, so a TWall built in C#
		/// leaves them 0. FormAWallWithHeigh takes link values as its own arguments.
		/// </summary>
		public struct TWall
		{
			public float x1;
			public float y1;
			public float z1;
			public float x2;
			public float y2;
			public float z2;
			public float T;
			public float downz1;
			public float downz2;
			private byte chLink1;
			private byte chLink2;
		};

		public struct TXColumn
		{
			public float x;
			public float y;
			public float z;
			public float fAngle;
			public float fDownH;
			public float B;
			public float H;
			public float B1;
			public float H1;
			public float T1;
			public float T2;
		};

		#endregion  AllStructs
	}
}

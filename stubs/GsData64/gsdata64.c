/* Stand-in for the GS engine's GsData64 library (GsData64.dll), the entry points of CssCadInterface.
 * It keeps what the add-in writes and hands it back: general data, floors and members per standard
 * layer live in memory and in a store file <project path less ".prj">.gsd, written by WriteGSData* and the general Set*. */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "gslists.h"

#define EXPORT __attribute__((visibility("default")))
#define MAXF 500
#define MAXW 30

/* Layouts as Mono marshals them: sequential, natural alignment, C# char fields 1 byte. Fixed char buffers go over as
 * 1-byte chars but keep the room of 2-byte ones (Marshal.SizeOf), which shifts CGSSapGeneralInfrom after them. */
typedef struct { float x1, y1, z1, x2, y2, z2, T, downz1, downz2; uint8_t chLink1, chLink2; } TWall;
typedef struct { float x1, y1, z1, x2, y2, z2, T; } TBrickWall;
typedef struct { float fH, xcenter, ycenter, radius, angle1, angle2, fDownH, T; } TArcWall;
typedef struct { int32_t iEdgeNum; float T, x[100], y[100], z[100]; } TSlab;
typedef struct { float x1, y1, z1, x2, y2, z2, fAngle; uint8_t chSectType; float B, H, U, T, D, F, U1, T1, D1, F1; } TBeam;
typedef struct { float x1, y1, z1, x2, y2, z2; uint8_t chGJType; float fWidth, fOffset; } TLineSeg;
typedef struct { float fH, xcenter, ycenter, radius, angle1, angle2; uint8_t chGJType; float fWidth, fOffset; } TArcLine;
typedef struct { float x1, y1, z1, x2, y2, z2; char pszName[10]; } TAxisNo;
typedef union { TWall Wall; TBrickWall BrickWall; TArcWall ArcWall; TSlab Slab; TBeam Beam; TLineSeg LineSeg; TArcLine ArcLine; TAxisNo AxisNo; } CGSIOParam;
typedef struct { char szName[12]; int16_t oLayerNo; CGSIOParam cGSIOParam; int16_t oLoadNum; } CGSIOParams;
typedef struct { int32_t Stdfloor, iLowerfloor; float highness; int32_t iTowerID; char ColConcreteClass, BeamConcreteClass, SlabConcreteClass;
	float MortarIntensityclass, BrickIntensityclass, SlantElasticity, Slantcompress, TubeElasticity, Tubecompress, TubeTensile; } TGsLayerInfo;
typedef struct { char m_chHatType; float m_fB1, m_fH1, m_fB2, m_fH2, m_fH3, m_fH4; } SColHat;
typedef struct { char m_type; float h[8], a[6]; } SBJM;
typedef struct { uint8_t b[5000]; } CGSLoadParam;
typedef struct { char chPlainNo; float fF; } TPlainUniForce;
typedef struct { char chPlainNo; float fF[4]; } TPlainDisForce;

typedef struct { int16_t Nbase, nfix, oTransLayerNum, poTransLayerNo[8]; char St, Msme; float Ssaft; char Mvec, pdelt, Mbcm, Nstc, chColLength;
	float fVertDivideLen, fHornDivideLen; char chYXCol, chAllStiffSlab; int16_t oBuildingInMaxNo, oWeakNum, oWeakNos[10]; char chFillWall;
	int16_t oEnhanceNum, oEnhanceNos[10], oAnnexLayerNum; char chSlabAffectBeamReinf, chPressAffectBeamReinf, chTallBuilding; } GI_Gen;
typedef struct { char Mear; float Naf; char Kd, Ner; float fHornQuakeMaxValue, fPeriod, Gss; char numangle; float angle[8]; char chModeMethod;
	uint8_t Nmode; char TwoEq, Nf, Nw; float Tc, Em; char littleatticnum; int16_t littleatticfloorNo[15]; float Rt1; char px; int32_t iNumVoLayer,
	iVoLayer[10]; char chYield, chQuakeLevel; int16_t iNumWave; char szWaveName[640]; float fPeakAccX, fPeakAccY, fPeakAccZ, fWaveVelocity;
	char chVertQuake; float fMassOffsets[8], fGam; char chDetailQuake; float fMaxV0Mag, fMaxKzColMag; char room[640]; } GI_Quake;
typedef struct { float Blz, Bk, Bk800, Bt, Bm, Tb, fBeamEqMag; char Live; int32_t iMaxArange; float frG, frWater, frL, fwL, fwLRoof, fQuakeLiveDis,
	frC, fwC, frEC, frT, fwT, frS, fwS, frW, fwW, frEH, frEV, fQuasiLive, fQuasiLiveRoof, fQuasiCrane, fQuasiSnow, fLiveDiscounts[6], fLiveMagCoef; } GI_Mod;
typedef struct { float Gc, FIb, FJb, FIc, FJc, FIw, FJwh, fSlabSteel, Gs; char chSteelNo, chSectionSteelNo; float Rn;
	int32_t Aca, Bcb, iWallProtect, iSlabProtect; float fCNCThermDilatation, fSteelThermDilatation; } GI_Material;
typedef struct { char Mwin; float Mbwl[8], fHeigh; char Srg, Ndss; int32_t Hf1; float Sc1[8]; int32_t Hf2; float Sc2[8]; int32_t Hf3; float Sc3[8], fT[8];
	char numangle; float angle[8], Gss; char chCrossWind; float fSt, MbwlConfort[8], GssConfort, fWindMagCoef; char chStructSectType; float fbBs[8];
	char chTortWind; } GI_Wind;
typedef struct { float fMux, fMuy; char chDefenceClass; int32_t iDefenceFloors; float fRigidtyRatio; int32_t iWallProtect;
	float fWeight, fOutHeight, fPressRatio, fWaterHeight, fFloorLoad, fSlabLoad, fWallLoad; } GI_Base;
typedef struct { int32_t *floornum; char *cls; int32_t number; } GI_Class;
typedef struct { int32_t *floornum; float *val; int32_t number; } GI_Float;
typedef struct __attribute__((packed)) { int32_t totalfloornum; float x_maxsize, y_maxsize, x_minsize, y_minsize; int16_t oWorkNum;
	char szWorkName[600], szSimpleWorkName[300], chWorkCombType[30]; GI_Gen Gen; GI_Quake Quake; GI_Mod Mod; GI_Material Material;
	GI_Wind Wind; GI_Base Base; char pad[4]; struct { int32_t *geostdfloor; int32_t number; } Stdfloor; GI_Float High; GI_Class ColCls, BeamCls, SlabCls;
	GI_Float Mortar, Brick; struct { int32_t *floornum; float *elasticity, *compress; int32_t number; } Slant;
	struct { int32_t *floornum; float *elasticity, *compress; int32_t *tensile; int32_t number; } Tube; } CGSSapGeneralInfrom;

_Static_assert(sizeof(TWall) == 40 && sizeof(TSlab) == 1208 && sizeof(TBeam) == 72 && sizeof(CGSIOParam) == 1208, "member layout");
_Static_assert(sizeof(CGSIOParams) == 1228 && offsetof(CGSIOParams, cGSIOParam) == 16 && offsetof(CGSIOParams, oLoadNum) == 1224, "CGSIOParams");
_Static_assert(sizeof(TGsLayerInfo) == 48 && sizeof(SColHat) == 28 && sizeof(SBJM) == 60 && sizeof(TAxisNo) == 36, "small layouts");
_Static_assert(sizeof(GI_Gen) == 100 && sizeof(GI_Quake) == 1512 && offsetof(GI_Quake, fPeakAccX) == 804 && sizeof(GI_Mod) == 148, "general");
_Static_assert(sizeof(GI_Material) == 68 && sizeof(GI_Wind) == 312 && offsetof(GI_Wind, fT) == 152 && sizeof(GI_Base) == 52, "general");
_Static_assert(offsetof(CGSSapGeneralInfrom, Gen) == 952 && offsetof(CGSSapGeneralInfrom, Mod) == 2564 && offsetof(CGSSapGeneralInfrom, Base) == 3092, "general info");
_Static_assert(offsetof(CGSSapGeneralInfrom, Stdfloor) == 3148 && offsetof(CGSSapGeneralInfrom, Tube) == 3340 && sizeof(CGSSapGeneralInfrom) == 3380, "general info");

/* One record per Set/Get argument list. */
#define F_DECL(t, n, c) t n[c];
#define F_PAR0(t, n, c) t *n
#define F_PAR(t, n, c) , t *n
#define F_IN(t, n, c) memcpy(r->n, n, sizeof(t) * (c));
#define F_OUT(t, n, c) memcpy(n, r->n, sizeof(t) * (c));
#define REC(L) struct { L(F_DECL, F_DECL) }
typedef REC(SLABD) SlabDesignRec;
typedef REC(BEAMD) BeamDesignRec;
typedef REC(COLD) ColDesignRec;
typedef REC(WALLD) WallDesignRec;

typedef struct {
	int32_t nFloor, nStd, std[MAXF], nLayer; float high[MAXF]; TGsLayerInfo layer[MAXF];
	int32_t nWork; int8_t comb[MAXW]; char work[MAXW][20], swork[MAXW][10];
	REC(GEN) gen; REC(QUAKE) quake; REC(WIND) wind; REC(MOD) mod; REC(MAT) mat; REC(BASE) base; REC(DYN) dyn; REC(BRICK) brick;
	REC(TUNNEL) tunnel; REC(EARTH) earth;
} GenState;

typedef struct { int8_t type; int16_t caseNo; int8_t coord; float v1[30], v2[30]; CGSLoadParam p; } Load;
enum { HAS_SLABD = 1, HAS_BEAMD = 2, HAS_COLD = 4, HAS_WALLD = 8, HAS_HAT = 16, HAS_BJM = 32 };
typedef struct {
	char name[64]; int32_t std, has; CGSIOParam io; SlabDesignRec sd; BeamDesignRec bd; ColDesignRec cd; WallDesignRec wd;
	char dh[100]; int8_t dhDir; SColHat hat; SBJM bjm; int32_t nHole, nLoad; float (*hole)[4]; Load *load;
} Mem;

static char g_sPath[1024];
static int g_bLoaded;
static GenState g;
static Mem **g_pMems, *g_pLast;
static int g_nMems, g_nCap;
static Mem **g_pCur;
static int g_nCur;

static void FreeMem(Mem *m) { free(m->hole); free(m->load); free(m); }
static void ClearAll(void)
{
	for (int i = 0; i < g_nMems; i++) FreeMem(g_pMems[i]);
	free(g_pMems); free(g_pCur);
	g_pMems = g_pCur = NULL; g_nMems = g_nCap = g_nCur = 0; g_pLast = NULL; g_bLoaded = 0;
	memset(&g, 0, sizeof g);
}
static Mem *AddMem(const char *name, const void *io, size_t n)
{
	if (g_nMems == g_nCap) { g_nCap = g_nCap ? g_nCap * 2 : 64; g_pMems = realloc(g_pMems, g_nCap * sizeof *g_pMems); }
	Mem *m = calloc(1, sizeof *m);
	size_t l = strlen(name), s = strlen("带下标高");
	/* "柱带下标高" and the like are members of the kind before the suffix, with their lower elevation. */
	if (l > s && !strcmp(name + l - s, "带下标高")) l -= s;
	if (l > sizeof m->name - 1) l = sizeof m->name - 1;
	memcpy(m->name, name, l);
	memcpy(&m->io, io, n);
	return g_pMems[g_nMems++] = g_pLast = m;
}
static Mem *CurMem(int i) { return i >= 0 && i < g_nCur ? g_pCur[i] : NULL; }

static void StorePath(char *p, size_t n)
{
	snprintf(p, n, "%s", g_sPath);
	size_t l = strlen(p);
	if (l > 4 && p[l - 4] == '.' && (p[l - 3] | 32) == 'p' && (p[l - 2] | 32) == 'r' && (p[l - 1] | 32) == 'j') p[l - 4] = 0;
	strncat(p, ".gsd", n - strlen(p) - 1);
}
static const char MAGIC[8] = "GSD64v1";
static int Save(void)
{
	char p[1100]; StorePath(p, sizeof p);
	FILE *f = g_sPath[0] ? fopen(p, "wb") : NULL;
	if (!f) return 0;
	int n = 0;
	for (int i = 0; i < g_nMems; i++) n += g_pMems[i]->std > 0;
	fwrite(MAGIC, 8, 1, f); fwrite(&g, sizeof g, 1, f); fwrite(&n, 4, 1, f);
	for (int i = 0; i < g_nMems; i++) {
		Mem *m = g_pMems[i];
		if (m->std <= 0) continue;
		fwrite(m, sizeof *m, 1, f);
		fwrite(m->hole, sizeof *m->hole, m->nHole, f);
		fwrite(m->load, sizeof *m->load, m->nLoad, f);
	}
	return fclose(f) == 0;
}
static int Load_(void)
{
	char p[1100], mg[8]; StorePath(p, sizeof p);
	FILE *f = fopen(p, "rb");
	int n = 0, ok = f && fread(mg, 8, 1, f) == 1 && !memcmp(mg, MAGIC, 8) && fread(&g, sizeof g, 1, f) == 1 && fread(&n, 4, 1, f) == 1;
	for (int i = 0; ok && i < n; i++) {
		Mem t;
		ok = fread(&t, sizeof t, 1, f) == 1;
		if (!ok) break;
		Mem *m = AddMem("", &t.io, sizeof t.io);
		*m = t;
		m->hole = malloc(sizeof *m->hole * (m->nHole + 1)); m->load = malloc(sizeof *m->load * (m->nLoad + 1));
		ok = fread(m->hole, sizeof *m->hole, m->nHole, f) == (size_t)m->nHole && fread(m->load, sizeof *m->load, m->nLoad, f) == (size_t)m->nLoad;
	}
	if (f) fclose(f);
	if (!ok) memset(&g, 0, sizeof g);
	g_pLast = NULL;
	return ok;
}

EXPORT void InitRENVEVEL(const char *pszFileName)
{
	ClearAll();
	snprintf(g_sPath, sizeof g_sPath, "%s", pszFileName ? pszFileName : "");
	for (char *c = g_sPath; *c; c++) if (*c == '\\') *c = '/';
	g_bLoaded = Load_();
}
EXPORT void DeleteRENVEVEL(void) { ClearAll(); g_sPath[0] = 0; }
EXPORT int ReadGSGenAndLayerInform(void) { return g_bLoaded; }

EXPORT void OutStructSize(void)
{
	printf("CGSIOParam %zu CGSIOParams %zu CGSLoadParam %zu CGSSapGeneralInfrom %zu TGsLayerInfo %zu SColHat %zu SBJM %zu\n", sizeof(CGSIOParam),
		sizeof(CGSIOParams), sizeof(CGSLoadParam), sizeof(CGSSapGeneralInfrom), sizeof(TGsLayerInfo), sizeof(SColHat), sizeof(SBJM));
}

/* Members: the new ones wait (std 0) until WriteGSData* puts them on a standard layer, replacing what it had. */
EXPORT void *SetGSData(const char *pszName, const CGSIOParam *p) { return AddMem(pszName ? pszName : "", p, sizeof *p); }
static int WriteLayer(int iStd)
{
	if (iStd <= 0) return 0;
	int k = 0;
	for (int i = 0; i < g_nMems; i++) {
		Mem *m = g_pMems[i];
		if (m->std == iStd) { if (m == g_pLast) g_pLast = NULL; FreeMem(m); continue; }
		if (m->std == 0) m->std = iStd;
		g_pMems[k++] = m;
	}
	g_nMems = k; g_nCur = 0;
	return Save();
}
EXPORT int WriteGSData(int iStdLayerNo) { return WriteLayer(iStdLayerNo); }
EXPORT int WriteGSDataForTunnel(int iStdLayerNo) { return WriteLayer(iStdLayerNo); }

static int IsColOrBeam(const char *n) { return strstr(n, "柱") || strstr(n, "梁"); }
static int ToParam(int iStd, int bColBeamOnly)
{
	g_pCur = realloc(g_pCur, (g_nMems + 1) * sizeof *g_pCur); g_nCur = 0;
	for (int i = 0; i < g_nMems; i++)
		if (g_pMems[i]->std == iStd && (!bColBeamOnly || IsColOrBeam(g_pMems[i]->name))) g_pCur[g_nCur++] = g_pMems[i];
	return g_nCur;
}
EXPORT int WriteAStdLayerToParam(int iStdNo) { return ToParam(iStdNo, 0); }
EXPORT int WriteAStdLayerColAndBeamToParam(int iStdNo) { return ToParam(iStdNo, 1); }
EXPORT void ReadGSData(int iStdLayerNo) { ToParam(iStdLayerNo, 0); }
/* Drops the converted list and the members not yet written to a layer. */
EXPORT void DeleteAllGSData(void)
{
	int k = 0;
	for (int i = 0; i < g_nMems; i++) if (g_pMems[i]->std > 0) g_pMems[k++] = g_pMems[i]; else FreeMem(g_pMems[i]);
	g_nMems = k; g_nCur = 0; g_pLast = NULL;
}

/* The lowest natural floor of a standard layer: geostdfloor holds the top floor of each. */
static int16_t LayerGeoNo(int iStd)
{
	if (g.nStd <= 0 || iStd > g.nStd) return (int16_t)iStd;
	return (int16_t)(iStd == 1 ? 1 : g.std[iStd - 2] + 1);
}
EXPORT void GetAGJParam(int iGJNo, CGSIOParams *p)
{
	Mem *m = CurMem(iGJNo);
	if (!m) return;
	memset(p, 0, sizeof *p);
	size_t l = strlen(m->name);
	while (l > sizeof p->szName - 1) for (l--; l && ((unsigned char)m->name[l] & 0xC0) == 0x80; l--);
	memcpy(p->szName, m->name, l);
	p->oLayerNo = LayerGeoNo(m->std);
	p->cGSIOParam = m->io;
	p->oLoadNum = (int16_t)m->nLoad;
}

EXPORT void FormAWall(int iWallType, float *x1, float *y1, float *z1, float *x2, float *y2, float *z2, float *T)
{
	CGSIOParam p; memset(&p, 0, sizeof p);
	if (iWallType == 1) { p.BrickWall = (TBrickWall){ *x1, *y1, *z1, *x2, *y2, *z2, *T }; AddMem("砖墙", &p, sizeof p); }
	else if (iWallType == 3) { p.ArcWall = (TArcWall){ *z2, *x1, *y1, *z1, *x2, *y2, 0, *T }; AddMem("圆弧墙", &p, sizeof p); }
	else { p.Wall = (TWall){ *x1, *y1, *z1, *x2, *y2, *z2, *T, *z1, *z1, 0, 0 }; AddMem("墙", &p, sizeof p); }
}
/* Points 1-2 are the top edge, 3-4 the bottom edge; each end's bottom is the bottom point nearer to it. */
EXPORT void FormAWallWithHeigh(int chLink1, int chLink2, float *x1, float *y1, float *z1, float *x2, float *y2, float *z2,
	float *x3, float *y3, float *z3, float *x4, float *y4, float *z4, float *T)
{
	float d3 = hypotf(*x3 - *x1, *y3 - *y1), d4 = hypotf(*x4 - *x1, *y4 - *y1);
	float b1 = d3 <= d4 ? *z3 : *z4, b2 = d3 <= d4 ? *z4 : *z3;
	CGSIOParam p; memset(&p, 0, sizeof p);
	p.Wall = (TWall){ *x1, *y1, fminf(b1, b2), *x2, *y2, fmaxf(*z1, *z2), *T, b1, b2, (uint8_t)chLink1, (uint8_t)chLink2 };
	AddMem("墙", &p, sizeof p);
}
static void FormSlab(int n, float T, float *const *xs, float *const *ys, float *const *zs, int stride)
{
	CGSIOParam p; memset(&p, 0, sizeof p);
	if (n > 100) n = 100;
	p.Slab.iEdgeNum = n; p.Slab.T = T;
	for (int i = 0; i < n; i++) {
		p.Slab.x[i] = stride ? xs[0][i] : *xs[i]; p.Slab.y[i] = stride ? ys[0][i] : *ys[i]; p.Slab.z[i] = stride ? zs[0][i] : *zs[i];
	}
	AddMem("板", &p, sizeof p);
}
EXPORT void FormAPlanSlab(int *n, float *T, float *xs, float *ys, float *zs) { FormSlab(*n, *T, &xs, &ys, &zs, 1); }
/* The boundary numbers say which member bounds each edge; the slab kept here holds only its outline. */
EXPORT void FormAPlanSlabWithBound(int *n, float *T,
	int *b1, int *b2, int *b3, int *b4, int *b5, int *b6, int *b7, int *b8, int *b9, int *b10, int *b11, int *b12, int *b13, int *b14, int *b15,
	float *x1, float *x2, float *x3, float *x4, float *x5, float *x6, float *x7, float *x8, float *x9, float *x10, float *x11, float *x12, float *x13, float *x14, float *x15,
	float *y1, float *y2, float *y3, float *y4, float *y5, float *y6, float *y7, float *y8, float *y9, float *y10, float *y11, float *y12, float *y13, float *y14, float *y15,
	float *z1, float *z2, float *z3, float *z4, float *z5, float *z6, float *z7, float *z8, float *z9, float *z10, float *z11, float *z12, float *z13, float *z14, float *z15)
{
	float *xs[] = { x1, x2, x3, x4, x5, x6, x7, x8, x9, x10, x11, x12, x13, x14, x15 };
	float *ys[] = { y1, y2, y3, y4, y5, y6, y7, y8, y9, y10, y11, y12, y13, y14, y15 };
	float *zs[] = { z1, z2, z3, z4, z5, z6, z7, z8, z9, z10, z11, z12, z13, z14, z15 };
	FormSlab(*n > 15 ? 15 : *n, *T, xs, ys, zs, 0);
}
EXPORT void *FormAnAxisNo2(const TAxisNo *p) { CGSIOParam io; memset(&io, 0, sizeof io); io.AxisNo = *p; return AddMem("轴号", &io, sizeof io); }

/* Axis queries and edits work on the axis lines ("轴线", "圆弧轴线") made so far. */
static float SegDist(const TLineSeg *s, float x, float y)
{
	float dx = s->x2 - s->x1, dy = s->y2 - s->y1, l2 = dx * dx + dy * dy, t = l2 > 0 ? ((x - s->x1) * dx + (y - s->y1) * dy) / l2 : 0;
	t = t < 0 ? 0 : t > 1 ? 1 : t;
	return hypotf(s->x1 + t * dx - x, s->y1 + t * dy - y);
}
EXPORT int HasAxis(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float fWidth, int iFormWhichAxis,
	float fBeamWallMinlen, float fBeamWallMaxOffset)
{
	float ax = iFormWhichAxis == 2 ? x3 : x1, ay = iFormWhichAxis == 2 ? y3 : y1, bx = iFormWhichAxis == 2 ? x4 : x2, by = iFormWhichAxis == 2 ? y4 : y2;
	float tol = fWidth * 0.5f + fBeamWallMaxOffset;
	if (hypotf(bx - ax, by - ay) < fBeamWallMinlen) return 0;
	for (int i = 0; i < g_nMems; i++)
		if (!strcmp(g_pMems[i]->name, "轴线") && SegDist(&g_pMems[i]->io.LineSeg, ax, ay) <= tol && SegDist(&g_pMems[i]->io.LineSeg, bx, by) <= tol) return 1;
	return 0;
}
EXPORT int HasArcAxis(float p3d1X, float p3d1Y, float p3d2X, float p3d2Y, float fRadius, float fStartangle, float fEndangle, float fRadius2,
	float fStartangle2, float fEndangle2, float fWidth, int iFormWhichAxis, float fBeamWallMinlen, float fBeamWallMaxOffset)
{
	float cx = iFormWhichAxis == 2 ? p3d2X : p3d1X, cy = iFormWhichAxis == 2 ? p3d2Y : p3d1Y, r = iFormWhichAxis == 2 ? fRadius2 : fRadius;
	float a = iFormWhichAxis == 2 ? fEndangle2 - fStartangle2 : fEndangle - fStartangle, tol = fWidth * 0.5f + fBeamWallMaxOffset;
	if (fabsf(a) * r < fBeamWallMinlen) return 0;
	for (int i = 0; i < g_nMems; i++) {
		const TArcLine *s = &g_pMems[i]->io.ArcLine;
		if (!strcmp(g_pMems[i]->name, "圆弧轴线") && hypotf(s->xcenter - cx, s->ycenter - cy) <= tol && fabsf(s->radius - r) <= tol) return 1;
	}
	return 0;
}
EXPORT void ModAxisLineEndCross(float fEndDist)
{
	for (int i = 0; i < g_nMems; i++) {
		TLineSeg *s = &g_pMems[i]->io.LineSeg;
		float dx = s->x2 - s->x1, dy = s->y2 - s->y1, l = hypotf(dx, dy);
		if (strcmp(g_pMems[i]->name, "轴线") || l <= 0) continue;
		s->x1 -= dx / l * fEndDist; s->y1 -= dy / l * fEndDist; s->x2 += dx / l * fEndDist; s->y2 += dy / l * fEndDist;
	}
}
/* An axis line of member type 1 becomes a beam, of type 2 a wall, of its width, moved sideways by its offset. */
EXPORT void FormAllBeamWallAlongAxis(void)
{
	for (int i = 0, n = g_nMems; i < n; i++) {
		TLineSeg s = g_pMems[i]->io.LineSeg;
		float dx = s.x2 - s.x1, dy = s.y2 - s.y1, l = hypotf(dx, dy), ox, oy;
		if (strcmp(g_pMems[i]->name, "轴线") || l <= 0 || (s.chGJType != 1 && s.chGJType != 2)) continue;
		ox = -dy / l * s.fOffset; oy = dx / l * s.fOffset;
		CGSIOParam p; memset(&p, 0, sizeof p);
		if (s.chGJType == 1) { p.Beam.x1 = s.x1 + ox; p.Beam.y1 = s.y1 + oy; p.Beam.z1 = s.z1; p.Beam.x2 = s.x2 + ox; p.Beam.y2 = s.y2 + oy; p.Beam.z2 = s.z2;
			p.Beam.chSectType = 1; p.Beam.B = s.fWidth; AddMem("梁", &p, sizeof p); }
		else { p.Wall = (TWall){ s.x1 + ox, s.y1 + oy, s.z1, s.x2 + ox, s.y2 + oy, s.z2, s.fWidth, s.z1, s.z1, 0, 0 }; AddMem("墙", &p, sizeof p); }
	}
}

/* Loads, holes, design data and the like go to the member made last and are read back by number in the converted list. */
static Load *AddLoad(Mem *m)
{
	if (!m) return NULL;
	m->load = realloc(m->load, sizeof *m->load * (m->nLoad + 1));
	Load *l = &m->load[m->nLoad++];
	memset(l, 0, sizeof *l);
	return l;
}
EXPORT void *FormAGSLoad(char chLoadType, char chCoord, int16_t oCaseNo, const CGSLoadParam *p, void *pGraph)
{
	Load *l = AddLoad(pGraph ? (Mem *)pGraph : g_pLast);
	if (l) { l->type = chLoadType; l->coord = chCoord; l->caseNo = oCaseNo; l->p = *p; }
	return l;
}
EXPORT void FormAGSPlainUniForce(char chCoord, int oCaseNo, float *fF)
{
	CGSLoadParam p; memset(&p, 0, sizeof p);
	((TPlainUniForce *)&p)->fF = *fF;
	FormAGSLoad(51, chCoord, (int16_t)oCaseNo, &p, NULL);
}
EXPORT void FormAGSPlainDisForce(char chCoord, int oCaseNo, float *f1, float *f2, float *f3, float *f4)
{
	CGSLoadParam p; memset(&p, 0, sizeof p);
	TPlainDisForce *d = (TPlainDisForce *)&p;
	d->fF[0] = *f1; d->fF[1] = *f2; d->fF[2] = *f3; d->fF[3] = *f4;
	FormAGSLoad(52, chCoord, (int16_t)oCaseNo, &p, NULL);
}
EXPORT void SetGJLoadParam(int8_t *chLoadType, int16_t *oCaseNo, int8_t *chCoord, float *v1, float *v2, const CGSLoadParam *p)
{
	Load *l = AddLoad(g_pLast);
	if (!l) return;
	l->type = *chLoadType; l->caseNo = *oCaseNo; l->coord = *chCoord; l->p = *p;
	memcpy(l->v1, v1, sizeof l->v1); memcpy(l->v2, v2, sizeof l->v2);
}
EXPORT int GetGJLoadNum(int *iGJNo) { Mem *m = CurMem(*iGJNo); return m ? m->nLoad : 0; }
EXPORT void GetGJLoadParam(int *iLoadNo, int *iGJNo, int8_t *chLoadType, int16_t *oCaseNo, int8_t *chCoord, float *v1, float *v2, CGSLoadParam *p)
{
	Mem *m = CurMem(*iGJNo);
	if (!m || *iLoadNo < 0 || *iLoadNo >= m->nLoad) return;
	Load *l = &m->load[*iLoadNo];
	*chLoadType = l->type; *oCaseNo = l->caseNo; *chCoord = l->coord; *p = l->p;
	memcpy(v1, l->v1, sizeof l->v1); memcpy(v2, l->v2, sizeof l->v2);
}
EXPORT void SetGJHoleParam(float *fX, float *fY, float *fB, float *fH)
{
	Mem *m = g_pLast;
	if (!m) return;
	m->hole = realloc(m->hole, sizeof *m->hole * (m->nHole + 1));
	float *h = m->hole[m->nHole++];
	h[0] = *fX; h[1] = *fY; h[2] = *fB; h[3] = *fH;
}
EXPORT int GetGJHoleNum(int *iGJNo) { Mem *m = CurMem(*iGJNo); return m ? m->nHole : 0; }
EXPORT void GetGJHoleParam(int *iLoadNo, int *iGJNo, float *fX, float *fY, float *fB, float *fH)
{
	Mem *m = CurMem(*iGJNo);
	if (!m || *iLoadNo < 0 || *iLoadNo >= m->nHole) return;
	float *h = m->hole[*iLoadNo];
	*fX = h[0]; *fY = h[1]; *fB = h[2]; *fH = h[3];
}
EXPORT void SetGJDHYZNum(int8_t *szNum, int8_t *chDir)
{
	if (!g_pLast) return;
	memset(g_pLast->dh, 0, sizeof g_pLast->dh);
	memcpy(g_pLast->dh, szNum, strnlen((char *)szNum, sizeof g_pLast->dh - 1));
	g_pLast->dhDir = *chDir;
}
EXPORT void GetGJDHYZNum(int *iGJNo, int8_t *szNum, int8_t *chDir)
{
	Mem *m = CurMem(*iGJNo);
	if (!m) { szNum[0] = 0; return; }
	memcpy(szNum, m->dh, sizeof m->dh);
	*chDir = m->dhDir;
}
EXPORT void *SetColHat(const SColHat *p) { if (g_pLast) { g_pLast->hat = *p; g_pLast->has |= HAS_HAT; } return g_pLast; }
EXPORT void *SetBJM(const SBJM *p) { if (g_pLast) { g_pLast->bjm = *p; g_pLast->has |= HAS_BJM; } return g_pLast; }

#define DESIGN(N, L, fld, bit) \
	EXPORT void Set##N(L(F_PAR, F_PAR0)) { if (!g_pLast) return; __typeof__(g_pLast->fld) *r = &g_pLast->fld; L(F_IN, F_IN) g_pLast->has |= bit; } \
	EXPORT void Get##N(int *iGJNo L(F_PAR, F_PAR)) { Mem *m = CurMem(*iGJNo); if (!m || !(m->has & bit)) return; __typeof__(m->fld) *r = &m->fld; L(F_OUT, F_OUT) }
DESIGN(SlabDesign, SLABD, sd, HAS_SLABD)
DESIGN(BeamDesign, BEAMD, bd, HAS_BEAMD)
DESIGN(ColDesign, COLD, cd, HAS_COLD)
DESIGN(WallDesign, WALLD, wd, HAS_WALLD)

/* General data: each Set stores its arguments (kept in the store file at once), each Get gives them back. */
#define GROUP(N, L, rec) \
	EXPORT void Set##N(L(F_PAR, F_PAR0)) { __typeof__(g.rec) *r = &g.rec; L(F_IN, F_IN) Save(); } \
	EXPORT void Get##N(L(F_PAR, F_PAR0)) { __typeof__(g.rec) *r = &g.rec; L(F_OUT, F_OUT) }
GROUP(GsSapGenInform, GEN, gen)
GROUP(GsSapQuakeInform, QUAKE, quake)
GROUP(GsSapWindInform, WIND, wind)
GROUP(GsSapModInform, MOD, mod)
GROUP(GsSapMaterialInform, MAT, mat)
GROUP(GsSapBaseInform, BASE, base)
GROUP(GsSapDynInform, DYN, dyn)
GROUP(GsSapBrickInform, BRICK, brick)
EXPORT void SetGsSapGeneralInformForTunnel(TUNNEL(F_PAR, F_PAR0)) { __typeof__(g.tunnel) *r = &g.tunnel; TUNNEL(F_IN, F_IN) Save(); }
EXPORT void SetEarthMatData(EARTH(F_PAR, F_PAR0)) { __typeof__(g.earth) *r = &g.earth; EARTH(F_IN, F_IN) Save(); }

EXPORT void SetWorkNum(int *n, int8_t *comb) { g.nWork = *n < 0 ? 0 : *n > MAXW ? MAXW : *n; memcpy(g.comb, comb, g.nWork); Save(); }
EXPORT void GetWorkNum(int *n, int8_t *comb) { *n = g.nWork; memcpy(comb, g.comb, g.nWork); }
EXPORT void SetWorkName(int *i, int8_t *name, int8_t *sname)
{
	if (*i < 0 || *i >= MAXW) return;
	memset(g.work[*i], 0, 20); memset(g.swork[*i], 0, 10);
	memcpy(g.work[*i], name, strnlen((char *)name, 19)); memcpy(g.swork[*i], sname, strnlen((char *)sname, 9));
	Save();
}
EXPORT void GetWorkName(int *i, int8_t *name, int8_t *sname)
{
	if (*i < 0 || *i >= MAXW) return;
	memcpy(name, g.work[*i], 20); memcpy(sname, g.swork[*i], 10);
}

/* Floors: count, heights, standard layers (top floor of each) and per-floor data. */
EXPORT void SetGsSapGeneralInform2(int *iFloorNum) { g.nFloor = *iFloorNum < 0 ? 0 : *iFloorNum > MAXF ? MAXF : *iFloorNum; Save(); }
EXPORT void SetLayerHeight(int *n, float *h) { SetGsSapGeneralInform2(n); memcpy(g.high, h, sizeof(float) * g.nFloor); Save(); }
EXPORT void SetStdLayerInform(int *n, int *std) { g.nStd = *n < 0 ? 0 : *n > MAXF ? MAXF : *n; memcpy(g.std, std, sizeof(int) * g.nStd); Save(); }
EXPORT void GetStdLayerInform(int *n, int *std) { *n = g.nStd; memcpy(std, g.std, sizeof(int) * g.nStd); }
EXPORT void SetLayerInform(int numLayer, TGsLayerInfo **p)
{
	g.nLayer = numLayer < 0 ? 0 : numLayer > MAXF ? MAXF : numLayer;
	for (int i = 0; i < g.nLayer; i++) g.layer[i] = *p[i];
	Save();
}
EXPORT void SetLayerMatInform(int8_t *col, int8_t *beam, int8_t *slab, float *mortar, float *brick, int *tower)
{
	for (int i = 0; i < g.nLayer; i++) {
		TGsLayerInfo *l = &g.layer[i];
		l->ColConcreteClass = col[i]; l->BeamConcreteClass = beam[i]; l->SlabConcreteClass = slab[i];
		l->MortarIntensityclass = mortar[i]; l->BrickIntensityclass = brick[i]; l->iTowerID = tower[i];
	}
	Save();
}
EXPORT void GetLayerMatInform(int8_t *col, int8_t *beam, int8_t *slab, float *mortar, float *brick, int *tower)
{
	for (int i = 0; i < g.nLayer; i++) {
		TGsLayerInfo *l = &g.layer[i];
		col[i] = l->ColConcreteClass; beam[i] = l->BeamConcreteClass; slab[i] = l->SlabConcreteClass;
		mortar[i] = l->MortarIntensityclass; brick[i] = l->BrickIntensityclass; tower[i] = l->iTowerID;
	}
}
/* Building floors from the floor heights: sscad - 1 basements below the base elevation bheigh. */
EXPORT int GetJianHeigh(int sscad, float bheigh, float *bottomh, int *iJianForEveryLayers, float *fJianHeight)
{
	float z = bheigh;
	for (int i = 0; i < sscad - 1 && i < g.nFloor; i++) z -= g.high[i];
	*bottomh = z;
	for (int i = 0; i < g.nFloor; i++) { z += g.high[i]; fJianHeight[i] = z; iJianForEveryLayers[i] = i + 1; }
	return g.nFloor;
}

/* The general-information block, built from and stored into the records above. */
#define GI_MAP(S, A) \
	S(Gen.Nbase, gen.Nbase) S(Gen.nfix, gen.nfix) S(Gen.oTransLayerNum, gen.oTransLayerNum) A(Gen.poTransLayerNo, gen.poTransLayerNo, 8) \
	S(Gen.St, gen.St) S(Gen.Msme, gen.Msme) S(Gen.Ssaft, gen.Ssaft) S(Gen.Mvec, gen.Mvec) S(Gen.pdelt, gen.pdelt) S(Gen.Mbcm, gen.Mbcm) \
	S(Gen.Nstc, gen.Nstc) S(Gen.chColLength, gen.chColLength) S(Gen.fVertDivideLen, gen.fVertDivideLen) S(Gen.fHornDivideLen, gen.fHornDivideLen) \
	S(Gen.chYXCol, gen.chYXCol) S(Gen.chAllStiffSlab, gen.chAllStiffSlab) S(Gen.oBuildingInMaxNo, gen.oBuildingInMaxNo) S(Gen.oWeakNum, gen.oWeakNum) \
	A(Gen.oWeakNos, gen.oWeakNos, 10) S(Gen.chFillWall, gen.chFillWall) S(Gen.oEnhanceNum, gen.oEnhanceNum) A(Gen.oEnhanceNos, gen.oEnhanceNos, 10) \
	S(Gen.oAnnexLayerNum, gen.oAnnexLayerNum) S(Gen.chSlabAffectBeamReinf, gen.chSlabAffectBeamReinf) \
	S(Gen.chPressAffectBeamReinf, gen.chPressAffectBeamReinf) S(Gen.chTallBuilding, gen.chTallBuilding) \
	S(Quake.Mear, quake.Mear) S(Quake.Naf, quake.Naf) S(Quake.Kd, quake.Kd) S(Quake.Ner, quake.Ner) S(Quake.fHornQuakeMaxValue, quake.fHornQuakeMaxValue) \
	S(Quake.fPeriod, quake.fPeriod) S(Quake.Gss, quake.Gss) S(Quake.numangle, quake.numangle) A(Quake.angle, quake.angle, 8) \
	S(Quake.chModeMethod, quake.chModeMethod) S(Quake.Nmode, quake.Nmode) S(Quake.TwoEq, quake.TwoEq) S(Quake.Nf, quake.Nf) S(Quake.Nw, quake.Nw) \
	S(Quake.Tc, quake.Tc) S(Quake.Em, quake.Em) S(Quake.littleatticnum, quake.littleatticnum) A(Quake.littleatticfloorNo, quake.littleatticfloorNo, 15) \
	S(Quake.Rt1, quake.Rt1) S(Quake.px, quake.px) S(Quake.iNumVoLayer, quake.iNumVoLayer) A(Quake.iVoLayer, quake.iVoLayer, 10) \
	S(Quake.chYield, quake.chYield) S(Quake.chQuakeLevel, quake.chQuakeLevel) S(Quake.iNumWave, dyn.iNumWave) S(Quake.fPeakAccX, dyn.fPeakAccX) \
	S(Quake.fPeakAccY, dyn.fPeakAccY) S(Quake.fPeakAccZ, dyn.fPeakAccZ) S(Quake.fWaveVelocity, dyn.fWaveVelocity) S(Quake.chVertQuake, quake.chVertQuake) \
	A(Quake.fMassOffsets, quake.fMassOffsets, 8) S(Quake.fGam, quake.fGam) S(Quake.chDetailQuake, quake.chDetailQuake) \
	S(Quake.fMaxV0Mag, quake.fMaxV0Mag) S(Quake.fMaxKzColMag, quake.fMaxKzColMag) \
	S(Mod.Blz, mod.Blz) S(Mod.Bk, mod.Bk) S(Mod.Bk800, mod.Bk800) S(Mod.Bt, mod.Bt) S(Mod.Bm, mod.Bm) S(Mod.Tb, mod.Tb) S(Mod.fBeamEqMag, mod.fBeamEqMag) \
	S(Mod.Live, mod.Live) S(Mod.iMaxArange, mod.iMaxArange) S(Mod.frG, mod.frG) S(Mod.frWater, mod.frWater) S(Mod.frL, mod.frL) S(Mod.fwL, mod.fwL) \
	S(Mod.fwLRoof, mod.fwLRoof) S(Mod.fQuakeLiveDis, mod.fQuakeLiveDis) S(Mod.frC, mod.frC) S(Mod.fwC, mod.fwC) S(Mod.frEC, mod.frEC) S(Mod.frT, mod.frT) \
	S(Mod.fwT, mod.fwT) S(Mod.frS, mod.frS) S(Mod.fwS, mod.fwS) S(Mod.frW, mod.frW) S(Mod.fwW, mod.fwW) S(Mod.frEH, mod.frEH) S(Mod.frEV, mod.frEV) \
	S(Mod.fQuasiLive, mod.fQuasiLive) S(Mod.fQuasiLiveRoof, mod.fQuasiLiveRoof) S(Mod.fQuasiCrane, mod.fQuasiCrane) S(Mod.fQuasiSnow, mod.fQuasiSnow) \
	A(Mod.fLiveDiscounts, mod.fLiveDiscounts, 6) S(Mod.fLiveMagCoef, mod.fLiveMagCoef) \
	S(Material.Gc, mat.Gc) S(Material.FIb, mat.FIb) S(Material.FJb, mat.FJb) S(Material.FIc, mat.FIc) S(Material.FJc, mat.FJc) S(Material.FIw, mat.FIw) \
	S(Material.FJwh, mat.FJwh) S(Material.fSlabSteel, mat.fSlabSteel) S(Material.Gs, mat.Gs) S(Material.chSteelNo, mat.chSteelNo) \
	S(Material.chSectionSteelNo, mat.chSectionSteelNo) S(Material.Rn, mat.Rn) S(Material.Aca, mat.Aca) S(Material.Bcb, mat.Bcb) \
	S(Material.iWallProtect, mat.iWallProtect) S(Material.iSlabProtect, mat.iSlabProtect) S(Material.fCNCThermDilatation, mat.fCNCThermDilatation) \
	S(Material.fSteelThermDilatation, mat.fSteelThermDilatation) \
	S(Wind.Mwin, wind.Mwin) A(Wind.Mbwl, wind.Mbwl, 8) S(Wind.fHeigh, wind.fHeigh) S(Wind.Srg, wind.Srg) S(Wind.Ndss, wind.Ndss) S(Wind.Hf1, wind.Hf1) \
	A(Wind.Sc1, wind.Sc1, 8) S(Wind.Hf2, wind.Hf2) A(Wind.Sc2, wind.Sc2, 8) S(Wind.Hf3, wind.Hf3) A(Wind.Sc3, wind.Sc3, 8) A(Wind.fT, wind.fT, 8) \
	S(Wind.numangle, wind.numangle) A(Wind.angle, wind.angle, 8) S(Wind.Gss, wind.Gss) S(Wind.chCrossWind, wind.chCrossWind) S(Wind.fSt, wind.fSt) \
	A(Wind.MbwlConfort, wind.MbwlConfort, 8) S(Wind.GssConfort, wind.GssConfort) S(Wind.fWindMagCoef, wind.fWindMagCoef) \
	S(Wind.chStructSectType, wind.chStructSectType) A(Wind.fbBs, wind.fbBs, 8) S(Wind.chTortWind, wind.chTortWind) \
	S(Base.fMux, base.fMux) S(Base.fMuy, base.fMuy) S(Base.fWaterHeight, tunnel.fWaterHeight) S(Base.fFloorLoad, tunnel.fFloorLoad) \
	S(x_maxsize, tunnel.x_maxsize) S(y_maxsize, tunnel.y_maxsize) S(x_minsize, tunnel.x_minsize) S(y_minsize, tunnel.y_minsize)
#define M_GET(a, b) p->a = g.b[0];
#define M_GETA(a, b, c) for (int k = 0; k < c; k++) p->a[k] = g.b[k];
#define M_SET(a, b) g.b[0] = p->a;
#define M_SETA(a, b, c) for (int k = 0; k < c; k++) g.b[k] = p->a[k];
static int32_t s_iFloorNo[MAXF], s_iTensile[MAXF];
static char s_chCls[3][MAXF];
static float s_fVal[6][MAXF];
EXPORT void GetGsSapGeneralInform(CGSSapGeneralInfrom *p)
{
	memset(p, 0, sizeof *p);
	GI_MAP(M_GET, M_GETA)
	p->totalfloornum = g.nFloor;
	p->oWorkNum = (int16_t)g.nWork;
	memcpy(p->szWorkName, g.work, sizeof g.work); memcpy(p->szSimpleWorkName, g.swork, sizeof g.swork); memcpy(p->chWorkCombType, g.comb, MAXW);
	memcpy(p->Quake.szWaveName, g.dyn.szWaveName1, 640);
	p->Stdfloor.geostdfloor = g.std; p->Stdfloor.number = g.nStd;
	for (int i = 0; i < MAXF; i++) {
		TGsLayerInfo *l = &g.layer[i];
		s_iFloorNo[i] = i < g.nLayer ? l->Stdfloor : i + 1; s_iTensile[i] = (int32_t)l->TubeTensile;
		s_chCls[0][i] = l->ColConcreteClass; s_chCls[1][i] = l->BeamConcreteClass; s_chCls[2][i] = l->SlabConcreteClass;
		s_fVal[0][i] = l->MortarIntensityclass; s_fVal[1][i] = l->BrickIntensityclass; s_fVal[2][i] = l->SlantElasticity;
		s_fVal[3][i] = l->Slantcompress; s_fVal[4][i] = l->TubeElasticity; s_fVal[5][i] = l->Tubecompress;
	}
	p->High = (GI_Float){ s_iFloorNo, g.high, g.nFloor };
	p->ColCls = (GI_Class){ s_iFloorNo, s_chCls[0], g.nLayer }; p->BeamCls = (GI_Class){ s_iFloorNo, s_chCls[1], g.nLayer };
	p->SlabCls = (GI_Class){ s_iFloorNo, s_chCls[2], g.nLayer };
	p->Mortar = (GI_Float){ s_iFloorNo, s_fVal[0], g.nLayer }; p->Brick = (GI_Float){ s_iFloorNo, s_fVal[1], g.nLayer };
	p->Slant.floornum = s_iFloorNo; p->Slant.elasticity = s_fVal[2]; p->Slant.compress = s_fVal[3]; p->Slant.number = g.nLayer;
	p->Tube.floornum = s_iFloorNo; p->Tube.elasticity = s_fVal[4]; p->Tube.compress = s_fVal[5]; p->Tube.tensile = s_iTensile; p->Tube.number = g.nLayer;
}
EXPORT void SetGsSapGeneralInform(const CGSSapGeneralInfrom *p)
{
	GI_MAP(M_SET, M_SETA)
	int n = p->totalfloornum, ns = p->Stdfloor.number;
	SetGsSapGeneralInform2(&n);
	g.nWork = p->oWorkNum < 0 ? 0 : p->oWorkNum > MAXW ? MAXW : p->oWorkNum;
	memcpy(g.work, p->szWorkName, sizeof g.work); memcpy(g.swork, p->szSimpleWorkName, sizeof g.swork); memcpy(g.comb, p->chWorkCombType, MAXW);
	memcpy(g.dyn.szWaveName1, p->Quake.szWaveName, 640);
	if (p->Stdfloor.geostdfloor) SetStdLayerInform(&ns, p->Stdfloor.geostdfloor);
	for (int i = 0; p->High.floornum && p->High.val && i < p->High.number; i++)
		if (p->High.floornum[i] >= 1 && p->High.floornum[i] <= MAXF) g.high[p->High.floornum[i] - 1] = p->High.val[i];
	Save();
}

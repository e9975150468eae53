/* Stand-in for the GS engine's GsData64 library: argument lists of its Set/Get entry points, in CssCadInterface.cs order: X(type, name, count); Y marks the first. */
#define QUAKE(X,Y) Y(int8_t,Mear,1) X(float,Naf,1) X(int8_t,Kd,1) X(int8_t,Ner,1) X(float,fHornQuakeMaxValue,1) \
	 X(float,fPeriod,1) X(float,Gss,1) X(int8_t,chModeMethod,1) X(int8_t,numangle,1) X(float,angle,8) \
	 X(uint8_t,Nmode,1) X(int8_t,TwoEq,1) X(int8_t,Nf,1) X(int8_t,Nw,1) X(float,Tc,1) X(float,Em,1) \
	 X(int8_t,littleatticnum,1) X(int16_t,littleatticfloorNo,15) X(float,Rt1,1) X(int8_t,px,1) \
	 X(int8_t,iNumVoLayer,1) X(int16_t,iVoLayer,10) X(int8_t,chYield,1) X(int8_t,chQuakeLevel,1) \
	 X(int8_t,chVertQuake,1) X(float,fMassOffsets,8) X(float,fGam,1) X(int8_t,chDetailQuake,1) \
	 X(float,fMaxV0Mag,1) X(float,fMaxKzColMag,1) X(int8_t,chAutoNMode,1) X(float,fMassRatio,1) \
	 X(uint8_t,chMaxNMode,1)
#define GEN(X,Y) Y(int16_t,Nbase,1) X(int16_t,nfix,1) X(int16_t,oTransLayerNum,1) X(int16_t,poTransLayerNo,8) \
	 X(int8_t,St,1) X(int8_t,Msme,1) X(float,Ssaft,1) X(int16_t,Mvec,1) X(int8_t,pdelt,1) X(int8_t,Mbcm,1) \
	 X(int8_t,Nstc,1) X(int8_t,chColLength,1) X(float,fVertDivideLen,1) X(float,fHornDivideLen,1) \
	 X(int8_t,chYXCol,1) X(int8_t,chAllStiffSlab,1) X(int16_t,oBuildingInMaxNo,1) X(int16_t,oWeakNum,1) \
	 X(int16_t,oWeakNos,10) X(int8_t,chFillWall,1) X(int16_t,oEnhanceNum,1) X(int16_t,oEnhanceNos,10) \
	 X(int16_t,oAnnexLayerNum,1) X(int8_t,chSlabAffectBeamReinf,1) X(int8_t,chPressAffectBeamReinf,1) \
	 X(int8_t,chTallBuilding,1) X(int8_t,chGDTallBuilding,1) X(int8_t,chPrecast,1)
#define WIND(X,Y) Y(int8_t,Mwin,1) X(float,Mbwl,8) X(float,fHeigh,1) X(int8_t,Srg,1) X(int8_t,Ndss,1) \
	 X(int16_t,Hf1,1) X(float,Sc1,8) X(int16_t,Hf2,1) X(float,Sc2,8) X(int16_t,Hf3,1) X(float,Sc3,8) X(float,fT,8) \
	 X(int8_t,numangle,1) X(float,angle,8) X(float,Gss,1) X(int8_t,chCrossWind,1) X(float,fSt,1) \
	 X(float,MbwlConfort,8) X(float,GssConfort,1) X(float,fWindMagCoef,1) X(int8_t,chStructSectType,1) \
	 X(float,fbBs,8) X(int8_t,chTortWind,1)
#define MOD(X,Y) Y(float,Blz,1) X(float,Bk,1) X(float,Bk800,1) X(float,Bt,1) X(float,Bm,1) X(float,Tb,1) \
	 X(float,fBeamEqMag,1) X(int8_t,Live,1) X(int8_t,iMaxArange,1) X(float,frG,1) X(float,frWater,1) \
	 X(float,frL,1) X(float,fwL,1) X(float,fwLRoof,1) X(float,fQuakeLiveDis,1) X(float,frC,1) X(float,fwC,1) \
	 X(float,frEC,1) X(float,frT,1) X(float,fwT,1) X(float,frS,1) X(float,fwS,1) X(float,frW,1) X(float,fwW,1) \
	 X(float,frEH,1) X(float,frEV,1) X(float,fQuasiLive,1) X(float,fQuasiLiveRoof,1) X(float,fQuasiCrane,1) \
	 X(float,fQuasiSnow,1) X(float,fLiveDiscounts,6) X(float,fLiveMagCoef,1) X(float,fCastColWallMagCoef,1)
#define MAT(X,Y) Y(float,Gc,1) X(float,FIb,1) X(float,FJb,1) X(float,FIc,1) X(float,FJc,1) X(float,FIw,1) \
	 X(float,FJwh,1) X(float,fSlabSteel,1) X(float,wallDensity,1) X(float,Gs,1) X(int8_t,chSteelNo,1) \
	 X(int8_t,chSectionSteelNo,1) X(float,Rn,1) X(int16_t,Aca,1) X(int16_t,Bcb,1) X(int16_t,iWallProtect,1) \
	 X(int16_t,iSlabProtect,1) X(float,fCNCThermDilatation,1) X(float,fSteelThermDilatation,1)
#define BASE(X,Y) Y(float,fMux,1) X(float,fMuy,1) X(float,fMuz,1)
#define DYN(X,Y) Y(int16_t,iNumWave,1) X(int8_t,szWaveName1,64) X(int8_t,szWaveName2,64) \
	 X(int8_t,szWaveName3,64) X(int8_t,szWaveName4,64) X(int8_t,szWaveName5,64) X(int8_t,szWaveName6,64) \
	 X(int8_t,szWaveName7,64) X(int8_t,szWaveName8,64) X(int8_t,szWaveName9,64) X(int8_t,szWaveName10,64) \
	 X(float,fPeakAccX,1) X(float,fPeakAccY,1) X(float,fPeakAccZ,1) X(float,fWaveVelocity,1)
#define BRICK(X,Y) Y(int8_t,structtype,1) X(int8_t,numframe,1) X(int8_t,framecomp,1) X(float,splitlevel,1) \
	 X(int8_t,floorstifftype,1) X(float,brickweight,1) X(int8_t,brickmaterial,1) X(int8_t,colaffect,1) \
	 X(float,xbltoside,1) X(float,xbltocol,1) X(float,beamdis1,1) X(float,beamdis2,1) X(int8_t,conmortar,1) \
	 X(float,fHollowRat,1)
#define SLABD(X,Y) Y(int8_t,chDesignType,1) X(int8_t,chProof,1) X(int8_t,chEarthquakeLevel,1) \
	 X(int8_t,chDetailQuake,1) X(int8_t,chFEMType,1) X(int8_t,chDefence,1) X(float,fwL,1) X(float,frL,1) \
	 X(float,fQuasiLive,1) X(float,fSsaft,1) X(int16_t,oConstructOrder,1) X(int8_t,chElasticComp,1) \
	 X(float,fEdgeBottomRatio,1) X(int8_t,chLoadConduct,1) X(int8_t,m_chConcreteClass,1) X(float,m_fMainSteel,1) \
	 X(float,m_fHoopSteel,1) X(float,m_fProtectThick,1) X(float,m_fConcreteRou,1) \
	 X(float,m_fConcreteThermalDilatation,1) X(int8_t,szMark,50) X(float,m_fNetSectionScale,1) \
	 X(float,m_fSteelRou,1) X(float,m_fSteelThermalDilatation,1) X(int8_t,m_chBrickType,1) \
	 X(float,m_fBrickClass,1) X(float,m_fMortarClass,1) X(float,m_fHollowRat,1) X(float,m_fMu,1)
#define BEAMD(X,Y) Y(int8_t,chDesignType,1) X(int8_t,chXBL,1) X(int8_t,chSupportBeam,1) \
	 X(int8_t,chSecondClass,1) X(int8_t,chEarthquakeLevel,1) X(int8_t,chDetailQuake,1) X(int8_t,chFEMType,1) \
	 X(int8_t,chDefence,1) X(float,fEqMag,1) X(float,fStiffDiscount,1) X(float,fStiffMag,1) X(float,fMomentMag,1) \
	 X(float,fTortDiscount,1) X(float,fMomentMod,1) X(float,fwL,1) X(float,frL,1) X(float,fQuasiLive,1) \
	 X(float,fSsaft,1) X(float,fDownFillWall,1) X(float,fArcLen,1) X(int8_t,chDensityType,1) \
	 X(int8_t,chHornSplitNum,1) X(float,fCond1,1) X(float,fCond2,1) X(int16_t,oConstructOrder,1) \
	 X(float,fRigidLen1,1) X(float,fRigidLen2,1) X(int8_t,m_chConcreteClass,1) X(float,m_fMainSteel,1) \
	 X(float,m_fHoopSteel,1) X(float,m_fProtectThick,1) X(float,m_fConcreteRou,1) \
	 X(float,m_fConcreteThermalDilatation,1) X(int8_t,szMark,50) X(float,m_fNetSectionScale,1) \
	 X(float,m_fSteelRou,1) X(float,m_fSteelThermalDilatation,1) X(int8_t,m_chBrickType,1) \
	 X(float,m_fBrickClass,1) X(float,m_fMortarClass,1) X(float,m_fHollowRat,1) X(float,m_fMu,1)
#define COLD(X,Y) Y(int8_t,chDesignType,1) X(int8_t,chSupportCol,1) X(int8_t,chColPos,1) \
	 X(int8_t,chEarthquakeLevel,1) X(int8_t,chDetailQuake,1) X(int8_t,chFEMType,1) X(int8_t,chDefence,1) \
	 X(float,fBCompCoef,1) X(float,fHCompCoef,1) X(float,fBLength,1) X(float,fHLength,1) X(float,fwL,1) \
	 X(float,frL,1) X(float,fQuasiLive,1) X(float,fSsaft,1) X(float,fCond1,1) X(float,fCond2,1) \
	 X(int16_t,oConstructOrder,1) X(float,fRigidLen1,1) X(float,fRigidLen2,1) X(int8_t,chDownCond,1) \
	 X(float,fDownDisp,1) X(int8_t,m_chConcreteClass,1) X(float,m_fMainSteel,1) X(float,m_fHoopSteel,1) \
	 X(float,m_fProtectThick,1) X(float,m_fConcreteRou,1) X(float,m_fConcreteThermalDilatation,1) \
	 X(int8_t,szMark,50) X(float,m_fNetSectionScale,1) X(float,m_fSteelRou,1) X(float,m_fSteelThermalDilatation,1) \
	 X(int8_t,m_chBrickType,1) X(float,m_fBrickClass,1) X(float,m_fMortarClass,1) X(float,m_fHollowRat,1) \
	 X(float,m_fMu,1)
#define WALLD(X,Y) Y(int8_t,chDesignType,1) X(int8_t,chWallPos,1) X(int8_t,chSupportWall,1) \
	 X(int8_t,chDownToEarth,1) X(int8_t,chShortWall,1) X(int8_t,chEarthquakeLevel,1) X(int8_t,chDetailQuake,1) \
	 X(int8_t,chFEMType,1) X(int8_t,chDefence,1) X(float,fwL,1) X(float,frL,1) X(float,fQuasiLive,1) \
	 X(float,fSsaft,1) X(float,fVertAv,1) X(int16_t,oConstructOrder,1) X(int8_t,chDownCond,1) X(float,fDownDisp,1) \
	 X(int8_t,m_chConcreteClass,1) X(float,m_fMainSteel,1) X(float,m_fHoopSteel,1) X(float,m_fProtectThick,1) \
	 X(float,m_fConcreteRou,1) X(float,m_fConcreteThermalDilatation,1) X(int8_t,szMark,50) \
	 X(float,m_fNetSectionScale,1) X(float,m_fSteelRou,1) X(float,m_fSteelThermalDilatation,1) \
	 X(int8_t,m_chBrickType,1) X(float,m_fBrickClass,1) X(float,m_fMortarClass,1) X(float,m_fHollowRat,1) \
	 X(float,m_fMu,1)
#define TUNNEL(X,Y) Y(float,x_maxsize,1) X(float,y_maxsize,1) X(float,x_minsize,1) X(float,y_minsize,1) \
	 X(int32_t,Nbase,1) X(int32_t,nfix,1) X(float,Naf,1) X(char,Kd,1) X(char,Ner,1) X(char,Nf,1) X(char,Nw,1) \
	 X(float,FIb,1) X(float,FJb,1) X(float,FIc,1) X(float,FJc,1) X(float,FIw,1) X(float,FJwh,1) \
	 X(float,fSlabSteel,1) X(float,fMux,1) X(float,fMuy,1) X(float,fMuz,1) X(float,fBaseMaxPress,1) \
	 X(float,fFloorLoad,1) X(float,fEarthHeight,1) X(float,fWaterHeight,1) X(char,Mear,1) \
	 X(float,fLiveLoadOnTunnelBottom,1) X(float,fLiveLoadOnTunnelTop,1) X(float,fSlabGuardLoad,1) \
	 X(float,fOutWallFloorLoad,1) X(float,fInnerWallLiveLoad,1) X(float,fWallGuardLoad,1) \
	 X(float,fEarthSelfWeight,1)
#define EARTH(X,Y) Y(float,x0,1) X(float,y0,1) X(char,numlayer,1) X(float,thick1,1) X(float,thick2,1) \
	 X(float,thick3,1) X(float,thick4,1) X(float,thick5,1) X(float,thick6,1) X(float,thick7,1) X(float,thick8,1) \
	 X(float,thick9,1) X(float,thick10,1) X(float,thick11,1) X(float,thick12,1) X(float,thick13,1) \
	 X(float,thick14,1) X(float,thick15,1) X(float,Es1,1) X(float,Es2,1) X(float,Es3,1) X(float,Es4,1) \
	 X(float,Es5,1) X(float,Es6,1) X(float,Es7,1) X(float,Es8,1) X(float,Es9,1) X(float,Es10,1) X(float,Es11,1) \
	 X(float,Es12,1) X(float,Es13,1) X(float,Es14,1) X(float,Es15,1)

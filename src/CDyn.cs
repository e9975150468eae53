/*
 * Holds the dynamic (time-history) inputs: a wave count, ten wave names, three peak accelerations
 * and a shear-wave velocity. It moves them to and from CssCadInterface. RevitToRENVEVEL turns each
 * name into an sbyte buffer and passes every value by reference. RENVEVELToRevit reads the numbers
 * straight back into the same fields and the names into fixed 64-entry buffers, which are then
 * turned back into strings. Both methods use the same positional order.
 */
namespace PrivoNia
{
    public  class CDyn
    {
	    /// <summary>
	    /// The wave count is sent next to all ten name slots and starts at 0. Nothing here ties it
	    /// to how many names are non-empty.
	    /// </summary>
	    private short iNumWave;
	    private float fWaveVelocity;
	    /// <summary>
	    /// The Y and Z defaults are 0.85 and 0.65 of the X default: 35 × 0.85 = 29.75 and 35 × 0.65
	    /// = 22.75.
	    /// </summary>
	    private float fPeakAccX = 35f;
	    private float fPeakAccY = 29.75f;
	    private float fPeakAccZ = 22.75f;
	    /// <summary>
	    /// The array has ten slots because both transfer methods index 0 through 9 directly,
	    /// whatever iNumWave holds.
	    /// </summary>
	    private string[] szWaveName = new string[10];

	    public CDyn()
	    {
		    // Fills every slot so that RevitToRENVEVEL never hands a null name to the conversion.
		    for (int i = 0; i < 10; i++)
				szWaveName[i] = "";
	    }

	    public short NumWave
	    {
		    get
		    {
			    return iNumWave;
		    }
		    set
		    {
			    iNumWave = value;
		    }
	    }

	    /// <summary>
	    /// The getter returns the live array, so editing its elements changes what RevitToRENVEVEL
	    /// sends. A replacement array must have at least ten elements, because index 9 is read.
	    /// </summary>
	    public string[] WaveName
	    {
		    get { return szWaveName; }
		    set { szWaveName = value; }
	    }

	    public float PeakAccX
	    {
		    get { return fPeakAccX; }
		    set { fPeakAccX = value; }
	    }

	    public float PeakAccY
	    {
		    get { return fPeakAccY; }
		    set { fPeakAccY = value; }
	    }

	    public float PeakAccZ
	    {
		    get { return fPeakAccZ; }
		    set { fPeakAccZ = value; }
	    }

	    public float WaveVelocity
	    {
		    get { return fWaveVelocity; }
		    set { fWaveVelocity = value; }
	    }  
   
	    /// <summary>
	    /// 动力信息转换
	    /// </summary>
	    public void RevitToRENVEVEL()
        {
	        // Each name gets its own buffer. Passing ref to element 0 hands the callee the start
	        // of that buffer, so every converted buffer needs at least one element.
	        sbyte[] szWave0 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[0]);
	        sbyte[] szWave1 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[1]);
	        sbyte[] szWave2 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[2]);
	        sbyte[] szWave3 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[3]);
	        sbyte[] szWave4 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[4]);
	        sbyte[] szWave5 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[5]);
	        sbyte[] szWave6 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[6]);
	        sbyte[] szWave7 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[7]);
	        sbyte[] szWave8 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[8]);
	        sbyte[] szWave9 = TGsGlobal.ConvertUnicodeStringToANSIData(szWaveName[9]);
	        CssCadInterface.SetGsSapDynInform(ref iNumWave,// 波数
		        ref szWave0[0], ref szWave1[0], ref szWave2[0], ref szWave3[0], ref szWave4[0], ref szWave5[0], ref szWave6[0], ref szWave7[0], ref szWave8[0], ref szWave9[0],// 波名
		        ref fPeakAccX,// X 向峰值加速度(cm/s^2)
		        ref fPeakAccY,// y 向峰值加速度(cm/s^2)
		        ref fPeakAccZ,// Z 向峰值加速度(cm/s^2)  
		        ref fWaveVelocity);// 剪切波波速(m/s)
		}

	    public void RENVEVELToRevit()
        {
	        // Each buffer starts as 64 zeroed entries. The callee writes into it through the
	        // element-0 reference.
	        sbyte[] szWave0 = new sbyte[64];
	        sbyte[] szWave1 = new sbyte[64];
	        sbyte[] szWave2 = new sbyte[64];
	        sbyte[] szWave3 = new sbyte[64];
	        sbyte[] szWave4 = new sbyte[64];
	        sbyte[] szWave5 = new sbyte[64];
	        sbyte[] szWave6 = new sbyte[64];
	        sbyte[] szWave7 = new sbyte[64];
	        sbyte[] szWave8 = new sbyte[64];
	        sbyte[] szWave9 = new sbyte[64];
	        CssCadInterface.GetGsSapDynInform(ref iNumWave,// 波数
		        ref szWave0[0],
		        ref szWave1[0], ref szWave2[0], ref szWave3[0], ref szWave4[0], ref szWave5[0], ref szWave6[0], ref szWave7[0], ref szWave8[0], ref szWave9[0],// 波名
		        ref fPeakAccX,// X 向峰值加速度(cm/s^2)
		        ref fPeakAccY,// y 向峰值加速度(cm/s^2)
		        ref fPeakAccZ,// Z 向峰值加速度(cm/s^2)  
		        ref fWaveVelocity);// 剪切波波速(m/s)
	        // Names are rebuilt only after the call returns. All ten slots are replaced, including
	        // those past iNumWave.
	        szWaveName[0] = TGsGlobal.ConertANSIDataToUnicodeString(szWave0);
	        szWaveName[1] = TGsGlobal.ConertANSIDataToUnicodeString(szWave1);
	        szWaveName[2] = TGsGlobal.ConertANSIDataToUnicodeString(szWave2);
	        szWaveName[3] = TGsGlobal.ConertANSIDataToUnicodeString(szWave3);
	        szWaveName[4] = TGsGlobal.ConertANSIDataToUnicodeString(szWave4);
	        szWaveName[5] = TGsGlobal.ConertANSIDataToUnicodeString(szWave5);
	        szWaveName[6] = TGsGlobal.ConertANSIDataToUnicodeString(szWave6);
	        szWaveName[7] = TGsGlobal.ConertANSIDataToUnicodeString(szWave7);
	        szWaveName[8] = TGsGlobal.ConertANSIDataToUnicodeString(szWave8);
	        szWaveName[9] = TGsGlobal.ConertANSIDataToUnicodeString(szWave9);
        }
    }
}

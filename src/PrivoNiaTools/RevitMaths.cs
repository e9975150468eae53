namespace PrivoNiaTools
{
    /// <summary>
    /// Revit内部长度单位英尺与米、毫米的换算（1ft = 0.3048m = 304.8mm）
    /// </summary>
    public static class RevitMaths
    {
        public static double FtToM_d(double dFt) { return dFt * 0.3048; }
        public static float FtToM(float fFt) { return fFt * 0.3048f; }
        public static double MMToFt_d(this double dMM) { return dMM / 304.8; }
        public static double mmToFeet(this float fMM) { return fMM / 304.8; }
        /// <summary>判断两坐标（英尺）重合的零容差，同Revit中XYZ.IsAlmostEqualTo的缺省值</summary>
        public static double RevitPrecisionZero() { return 1e-9; }
    }
}

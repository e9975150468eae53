namespace PrivoNia
{
    /// <summary>
    /// Codes precast parameter kinds in spaced blocks so that related members sit next to each
    /// other, and -1 marks an unknown kind.
    /// </summary>
    public enum EGSPrecastParamType
    {
        _UNKNOWN = -1,

        _DBSLAB,

        _PRECOL = 10,

        _PREBEAM = 20,

        _PREWALLNQ = 30,

        /// <summary>
        /// Takes 31, and _PREWALLNQM1 takes 32, by counting on from _PREWALLNQ; _PREWALLWQ restarts
        /// the count at 35.
        /// </summary>
        _PREWALLNQC1,

        _PREWALLNQM1,

        _PREWALLWQ = 35,

        _PREWALLWQC1,

        _PREWALLWQM,

        _PRESTAIR = 40,

        _PREPARAPET = 50,

        _PREBALCONY = 60,

        _PREHOLE = 80,

        _PRECAISSON = 85,

        _PREACSLAB = 90,

        _PREEMBED = 100
    }
}

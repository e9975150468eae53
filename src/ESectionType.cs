/*
 * Assigns integer codes to section shapes in separate numbered runs: 0 to 25, 30 to 48, 71 to 87,
 * 131 to 146 and 161 to 167, plus short runs at 100, 110 and 201 and single codes at 211, 255 and
 * 301. A member with no explicit value takes the previous value plus one. Inserting a member
 * inside a run therefore shifts every later code in that run, while runs that start with an
 * explicit value keep their codes. Codes that fall between runs have no member.
 */
namespace PrivoNia
{
    public enum ESectionType
    {
        /// <summary>
        /// At -1 it lies below every run, so it stays distinct from _CUSTOM, which is 0 and also
        /// the default of an unset ESectionType.
        /// </summary>
        _SECTION = -1,

        _CUSTOM,

        _RECT,

        _I,

        _CIRCLE,

        _POLYGON,

        _TRANSMUTABLE_TROUGH,

        _CROSS,

        _CASED,

        _CIRQUE,

        _TRANSMUTABLE_DOUBLE_TROUGH,

        _PLUSCROSS,

        _TRANSMUTABLE_TRAPEZIA,

        _PIPE_CONCRETE,

        _SHAPED_CONCRETE_I,

        _SHAPED_CONCRETE_CASED,

        _SHAPED_CONCRETE_PLUSCROSS,

        _SHAPED_CONCRETE_CIRQUE,

        _CASED_WELD1,

        _CASED_WELD2,

        _CASED_CONCRETE,

        _NEW_RECT,

        _NEW_I,

        _NEW_TROUGH,

        _CASED_WELD3,

        _NEW_CIRQUE,

        _NEW_PIPE_CONCRETE,

        /// <summary>
        /// Restarts at 30, so codes 26 to 29 after _NEW_PIPE_CONCRETE (25) have no member; the
        /// _SHAPED_HR_ and _SHAPED_CF_ members run to 48.
        /// </summary>
        _SHAPED_HR_CORNER = 30,

        _SHAPED_HR_I,

        _SHAPED_HR_TROUGH,

        _SHAPED_HR_H,

        _SHAPED_HR_T,

        _SHAPED_HFWELD_CURL_THIN_H,

        _SHAPED_CF_CORNER,

        _SHAPED_CF_TROUGH,

        _SHAPED_CF_Z,

        _SHAPED_CF_RECTPIPE,

        _SHAPED_HR_2CORNER_T,

        _SHAPED_HR_2CORNER_CROSS,

        _SHAPED_HR_4CORNER_CROSS,

        _SHAPED_HR_4CORNER_RECT,

        _SHAPED_HR_2TROUGH_I,

        _SHAPED_HR_2TROUGH_RECT,

        _SHAPED_CF_CORNER_T,

        _SHAPED_CF_TROUGH_I,

        _SHAPED_CF_TROUGH_RECT,

        /// <summary>
        /// Starts the run that ends with _SHAPED_2I_A_SL_CASE at 87.
        /// </summary>
        _SHAPED_SF_HR_I_A_SL = 71,

        _SHAPED_SF_HR_2TROUGH_A_SL,

        _SHAPED_SF_HR_TROUGH_HR_I_A_SL,

        _SHAPED_SF_HR_2I_A_SL,

        _SHAPED_SF_HR_2CORNER_SL_A_HR_I_A_SL,

        _SHAPED_SF_HR_2TROUGH_A_HR_I,

        _SHAPED_SF_2WELD_I_A_SL,

        _SHAPED_SF_SL_A_HR_I_A_SL,

        _SHAPED_SF_HR_2CORNER_SL_A_WELD_I_A_SL,

        _SHAPED_SF_SL_A_WELD_I_A_SL,

        _SHAPED_SF_WELD_TROUGH_A_WELD_I_A_SL,

        _SHAPED_SF_SL_A_WELD_CASED_A_SL,

        _SHAPED_SF_SL_A_CIRQUE_A_SL,

        _SHAPED_HR_I_A_SL_CASE,

        _SHAPED_I_A_SL_CASE,

        _SHAPED_2HR_I_A_SL_CASE,

        _SHAPED_2I_A_SL_CASE,

        /// <summary>
        /// _PLAIN is 100 and _CONCRETEHOLLOW is 101; below, __SHAPEDCONCRETEWALL follows
        /// _CONCRETESTEELSLAB as 111.
        /// </summary>
        _PLAIN = 100,

        _CONCRETEHOLLOW,

        _CONCRETESTEELSLAB = 110,

        __SHAPEDCONCRETEWALL,

        /// <summary>
        /// Starts the _SHAPED_GG_ run, which ends with _SHAPED_GG_2WELD_CASED_2 at 146.
        /// </summary>
        _SHAPED_GG_HR_2CORNER_SL_A_HR_I = 131,

        _SHAPED_GG_HR_TROUGH_A_HR_I,

        _SHAPED_GG_HR_2I,

        _SHAPED_GG_HR_2TROUGH_I,

        _SHAPED_GG_HR_2TROUGH_RECT,

        _SHAPED_GG_HR_4CORNER_RECT,

        _SHAPED_GG_CIRQUES,

        _SHAPED_GG_PIPE_CONCRETES,

        _SHAPED_GG_HR_2CORNER_SL_A_WELD_I,

        _SHAPED_GG_HR_TROUGH_A_WELD_I,

        _SHAPED_GG_WELD_TROUGH_A_WELD_I,

        _SHAPED_GG_2WELD_I,

        _SHAPED_GG_WELD_CASED_A_WELD_I_1,

        _SHAPED_GG_WELD_CASED_A_WELD_I_2,

        _SHAPED_GG_2WELD_CASED_1,

        _SHAPED_GG_2WELD_CASED_2,

        /// <summary>
        /// Starts the _SHAPED_CZ_ run, which ends at 167.
        /// </summary>
        _SHAPED_CZ_TRO_A_CURL_TRO = 161,

        _SHAPED_CZ_TRO_A_2CURL_TRO,

        _SHAPED_CZ_2TRO_A_2CURL_TRO,

        _SHAPED_CZ_TRO_A_CURL_TRO_2,

        _SHAPED_CZ_2TRO_A_2CURL_TRO_2,

        _SHAPED_CZ_2TRO_A_3CURL_TRO,

        _SHAPED_CZ_2TRO_A_4CURL_TRO,

        /// <summary>
        /// _YXZ_L, _YXZ_T and _YXZ_CROSS take 201, 202 and 203.
        /// </summary>
        _YXZ_L = 201,

        _YXZ_T,

        _YXZ_CROSS,

        _BEAM_STEEL_CONCRETE = 211,

        /// <summary>
        /// 255 is the largest value a byte can hold; 301 below is the only code here that exceeds
        /// it.
        /// </summary>
        _SELFDRAW = 255,

        _RECT__BJM_LINEAR = 301
    }
}

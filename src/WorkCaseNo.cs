/*
 * Lists four work case codes numbered 1 to 4, so the default value 0 names none.
 */
namespace PrivoNia
{
    public enum WorkCaseNo
    {
        GSLT_WEIGHTDEAD = 1,
        GSLT_WEIGHTLIVE,
        GSLT_SOIL,
        GSLT_WATER
    }
}

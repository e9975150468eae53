/*
 * Lists six coordinate choices numbered 1 to 6, so the default value 0 matches no member.
 */
namespace PrivoNia
{
    public enum ChCoord
    {
        CT_LOCAL1 = 1,

        CT_LOCAL2,

        CT_LOCAL3,

        CT_GLOBALX,

        CT_GLOBALY,

        CT_GLOBALZ
    }
}

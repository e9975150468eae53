/*
 * Names kinds by fixed integer codes; 7, 8, the codes between 9 and 31, and those between 31 and
 * 63 have no member.
 */
namespace PrivoNia
{
    public enum EBjmType
    {
        _NOCHANGE,

        _LINEAR,

        _ARCH,

        _CIRCLE,

        _HALFARCH,

        _BRACKET,

        _SPANNED,

        _BRACKET_EX = 9,

        _NOCHANGEHASLACING = 31,

        _B_TRAPEZIA = 63
    }
}

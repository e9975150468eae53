/*
 * One is an alias of Single, so both equal 0, Rectangle is 1 and Cross is 2.
 */
namespace PrivoNia
{
    public enum TSelectMethod
    {
        Single,

        One = Single,

        Rectangle,

        Cross
    }
}

/*
 * Lists three options numbered 0 to 2, with NoSupport as the zero default.
 */
namespace PrivoNia
{
    public enum SkyLightType
    {
        NoSupport,

        ThreeRigidDisk,

        TwoRigidDisk
    }
}

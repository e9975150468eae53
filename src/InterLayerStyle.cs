namespace PrivoNia
{
    /// <summary>
    /// Lists four styles numbered 0 to 3, with LeftOnly as the zero default.
    /// </summary>
    public enum InterLayerStyle
    {
        LeftOnly,

        RightOnly,

        LeftAndRight,

        Filled
    }
}

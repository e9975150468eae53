namespace PrivoNia
{
    /// <summary>
    /// pBoundCorner holds TGsCorner values through an array, which a struct may contain even though
    /// it cannot contain itself directly.
    /// </summary>
    public struct TGsCorner
    {
        public short oCornerNum;

        public TCoord[] pCorner;

        public bool[] bBound;

        public TGsCorner[] pBoundCorner;

        public float angle;
    }
}

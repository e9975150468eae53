namespace PrivoNia
{
    /// <summary>
    /// Lists parameter table kinds numbered 0 to 13 in declared order, with UnKnown as the zero
    /// default.
    /// </summary>
    public enum EParameterTableType
    {
        UnKnown,

        Column,

        Beam,

        Slab,

        Wall,

        ColumnLoad,

        BeamLoad,

        SlabLoad,

        WallLoad,

        BrickLoad,

        DBSlab,

        PreBeam,

        PreCol,

        PreWall
    }
}

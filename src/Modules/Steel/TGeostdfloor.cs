namespace PrivoNia.Modules.Steel
{
    /// <summary>
    /// 标准层对应的最高自然层号 (TStdfloor.geostdfloor 中的一项)
    /// </summary>
    public struct TGeostdfloor
    {
        public short m_nFloor;

        public static implicit operator TGeostdfloor(short nFloor)
        {
            return new TGeostdfloor { m_nFloor = nFloor };
        }
    }
}

/*
 * Graph-type markers for a block stored after a wall; -1 marks an invalid graph.
 */
namespace PrivoNia
{
    public partial class TBrickWall
    {
        //墙后附带图块的标记: 图块(TWGraphGroup)以自己的graphtype开头
        public enum emGraphType : sbyte
        {
            INVALID_GRAPH = -1,
            WALLBLOCK_GRAPH = 22,
        }
    }
}

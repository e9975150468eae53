/*
 * Base for plate-element loads. It adds only the plate number to CFemEleLoad.
 */
namespace PrivoNia
{
    public class CFemPlainLoad : CFemEleLoad
    {
        public sbyte m_chPlainNo;       // 墙板编号

        public CFemPlainLoad()
        {

        }
    }
}

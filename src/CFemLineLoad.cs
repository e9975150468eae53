/*
 * Adds the edge number shared by the line loads that derive from this class.
 */
namespace PrivoNia
{
	public class CFemLineLoad : CFemEleLoad
	{
		public sbyte m_chEdgeNo;
	}
}

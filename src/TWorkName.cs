/*
 * Holds a load-case name, its short form and a combination-type code, which starts at 0.
 */
namespace PrivoNia
{
    /// <summary>
    ///  不同工况的别名
    /// </summary>
    public class TWorkName
    {
	    public string szWorkName;
	    public string szSimpleWorkName;
	    public sbyte chWorkCombType;
    }
}

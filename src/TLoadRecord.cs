/*
 * Pairs a load-type name with a parameter string. Both fields start as null.
 */
namespace PrivoNia
{
    public class TLoadRecord
    {
	    public string sLoadTypeName;
	    public string sParameter;
    }
}

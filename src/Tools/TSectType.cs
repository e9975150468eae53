namespace PrivoNia.Tools
{
	// Section type codes (TSect.chSectType) of the steel sections; where ESectionType has the
	// same shape the code is the same.
	public enum TSectType
	{
		SectType_Circle = 3,
		SectType_Trapzium = 11,
		SectType_ZAngle = 38,
		SectType_DuoAngle = 40,
		SectType_DuoAngle2 = 49,
		SectType_BevelEqualAngle = 50,
		SectType_Tri1 = 51,
		SectType_Tri2 = 52,
		SectType_Ellipse = 53
	}
}

namespace PrivoNia
{
	/// <summary>
	/// A preset family offered for a kind of precast member.
	/// </summary>
	public class CDefaultPrecastParamFamilyData
	{
		public string m_familyName;
	}
}

namespace PrivoNia
{
	/// <summary>
	/// A member section; the kinds of section derive from it.
	/// </summary>
	public abstract class CSection
	{
		public abstract bool IsEqual(CSection pSect);
	}
}

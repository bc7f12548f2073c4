namespace TRANSLATIONS
{
	/// <summary>
	/// Another name the parts give the translations; the texts themselves come from Trad.
	/// </summary>
	public static class Traduction
	{
	}
}

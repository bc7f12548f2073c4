namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Severity of an object's state, from the quietest to the most severe. ERROR is the same
	/// level as Error under its other spelling.
	/// </summary>
	public enum IOStateLevels
	{
		IDLE,
		Ok,
		Error,
		ERROR = Error
	}
}

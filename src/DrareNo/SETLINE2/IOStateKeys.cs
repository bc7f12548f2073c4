namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Keys of the states an object keeps for itself.
	/// </summary>
	public enum IOStateKeys
	{
		/// <summary>
		/// The outcome of the object's last input or output, such as a report export.
		/// </summary>
		IOState
	}
}

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Keys of a stream's state: the outcome of its last read and its last write.
	/// </summary>
	public enum InteractiveStreamStates
	{
		READ,
		WRITE
	}
}

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A scaled value of an input: its measures and the settings an input carries.
	/// </summary>
	public class ScalableInputValue : ScalableValue
	{
		public ScalableInputValue(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		/// <param name="defaultRawValue">The starting value, in device units.</param>
		/// <param name="minimum">The lowest value an editor offers, in user units.</param>
		/// <param name="maximum">The highest value an editor offers, in user units.</param>
		public ScalableInputValue(object owner, string name, bool isReadOnly, decimal defaultRawValue, decimal minimum, decimal maximum)
			: base(owner, name, isReadOnly)
		{
			RawUpdate(defaultRawValue);
			Minimum = minimum;
			Maximum = maximum;
		}
	}
}

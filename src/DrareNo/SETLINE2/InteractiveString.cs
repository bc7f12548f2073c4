namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A text; null until one is known.
	/// </summary>
	public class InteractiveString : InteractiveProperty
	{
		private string value;

		public InteractiveString(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		public string Value
		{
			get { return value; }
		}

		public void Update(string value)
		{
			Updated(Store(value));
		}

		public void Write(string value)
		{
			Written(Store(value));
		}

		private bool Store(string value)
		{
			bool changed = this.value != value;
			this.value = value;
			return changed;
		}

		public override string ToString()
		{
			return value ?? "";
		}

		/// <summary>
		/// Null (nothing stored) while no text is known.
		/// </summary>
		public override string ToStorageText()
		{
			return value;
		}

		public override void UpdateFromStorageText(string text)
		{
			Update(text);
		}
	}
}

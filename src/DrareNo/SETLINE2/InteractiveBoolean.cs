/*
 * An on/off property: Update and Write both store the value, then pass whether it changed to
 * Updated or to Written.
 */
namespace DrareNo.SETLINE2
{
	/// <summary>
	/// An on/off value.
	/// </summary>
	public class InteractiveBoolean : InteractiveProperty
	{
		private bool value;

		public InteractiveBoolean(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		public bool Value
		{
			get { return value; }
		}

		public void Update(bool value)
		{
			Updated(Store(value));
		}

		public void Write(bool value)
		{
			Written(Store(value));
		}

		private bool Store(bool value)
		{
			// Storing the value it already holds reports no change.
			bool changed = this.value != value;
			this.value = value;
			return changed;
		}

		public override string ToString()
		{
			return value ? "true" : "false";
		}

		public override string ToStorageText()
		{
			return ToString();
		}

		public override void UpdateFromStorageText(string text)
		{
			Update(bool.Parse(text));
		}
	}
}

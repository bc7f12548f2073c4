using System.Globalization;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A number, or the code of a choice the device stores as a number. Minimum and Maximum are the
	/// bounds an editor offers; the value itself is not clamped.
	/// </summary>
	public class InteractiveDecimal : InteractiveProperty
	{
		private decimal value;

		public InteractiveDecimal(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
			Minimum = decimal.MinValue;
			Maximum = decimal.MaxValue;
		}

		public virtual decimal Value
		{
			get { return value; }
		}

		public decimal Minimum { get; set; }

		public decimal Maximum { get; set; }

		public void Update(decimal value)
		{
			Updated(Store(value));
		}

		public void Write(decimal value)
		{
			Written(Store(value));
		}

		/// <summary>
		/// Keeps the value and tells whether it changed.
		/// </summary>
		protected virtual bool Store(decimal value)
		{
			bool changed = this.value != value;
			this.value = value;
			return changed;
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public override string ToStorageText()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public override void UpdateFromStorageText(string text)
		{
			Update(decimal.Parse(text, CultureInfo.InvariantCulture));
		}
	}
}

using System;
using System.Globalization;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A choice among Items, held as the index of the chosen item; -1 when none is chosen.
	/// </summary>
	public class InteractiveList : InteractiveProperty
	{
		private int index;

		public InteractiveList(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		public string[] Items { get; set; }

		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// The index a reset goes back to.
		/// </summary>
		public int DefaultIndex { get; set; }

		/// <summary>
		/// The same as Index; configuration files store it.
		/// </summary>
		public int Value
		{
			get { return index; }
		}

		public void Update(int index)
		{
			Updated(Store(index));
		}

		/// <summary>
		/// Chooses the item with that text; none (-1) when null or not an item.
		/// </summary>
		public void Update(string item)
		{
			Update(Items == null || item == null ? -1 : Array.IndexOf(Items, item));
		}

		public void Write(int index)
		{
			Written(Store(index));
		}

		private bool Store(int index)
		{
			bool changed = this.index != index;
			this.index = index;
			return changed;
		}

		/// <summary>
		/// The chosen item's text, or the index when it names no item.
		/// </summary>
		public override string ToString()
		{
			if (Items != null && index >= 0 && index < Items.Length)
				return Items[index];
			return index.ToString(CultureInfo.InvariantCulture);
		}

		public override string ToStorageText()
		{
			return index.ToString(CultureInfo.InvariantCulture);
		}

		public override void UpdateFromStorageText(string text)
		{
			Update(int.Parse(text, CultureInfo.InvariantCulture));
		}
	}
}

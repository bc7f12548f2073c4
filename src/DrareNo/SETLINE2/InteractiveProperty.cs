using System;
using System.Windows.Forms;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A value of an object that the user sees and may change. Update means the value came from the
	/// device or from internal logic and is never sent; Write means a user change meant for the
	/// device, which whoever talks to the device sends from PropertyWritten. The events may be raised
	/// from a worker thread.
	/// </summary>
	public abstract class InteractiveProperty
	{
		private bool isSupported = true;
		private bool isReadOnly;
		private bool valid = true;

		/// <summary>
		/// Raised by Update when the value changes, and by OnPropertyUpdated.
		/// </summary>
		public event EventHandler PropertyUpdated;

		/// <summary>
		/// Raised by every Write, changed or not, and by OnPropertyWritten.
		/// </summary>
		public event EventHandler PropertyWritten;

		/// <summary>
		/// Raised when the value, Valid, IsReadOnly or IsSupported changes, before PropertyUpdated
		/// or PropertyWritten.
		/// </summary>
		public event EventHandler PropertyChanged;

		/// <param name="owner">The object the value belongs to.</param>
		/// <param name="name">The name shown for the value.</param>
		/// <param name="isReadOnly">True for a value the user cannot change, such as a measure.</param>
		protected InteractiveProperty(object owner, string name, bool isReadOnly)
		{
			Owner = owner;
			Name = name;
			this.isReadOnly = isReadOnly;
		}

		public object Owner { get; private set; }

		public string Name { get; private set; }

		public string Description { get; set; }

		/// <summary>
		/// False when the object has no such setting; it is then neither shown nor saved.
		/// </summary>
		public bool IsSupported
		{
			get { return isSupported; }
			set { if (isSupported != value) { isSupported = value; OnPropertyChanged(); } }
		}

		/// <summary>
		/// True when the user cannot change the value. Update and Write still set it.
		/// </summary>
		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set { if (isReadOnly != value) { isReadOnly = value; OnPropertyChanged(); } }
		}

		/// <summary>
		/// False while the value stands for no real reading (rupture, overrange).
		/// </summary>
		public bool Valid
		{
			get { return valid; }
			set { if (valid != value) { valid = value; OnPropertyChanged(); } }
		}

		public void OnPropertyUpdated()
		{
			Raise(PropertyUpdated);
		}

		public void OnPropertyWritten()
		{
			Raise(PropertyWritten);
		}

		protected void OnPropertyChanged()
		{
			Raise(PropertyChanged);
		}

		/// <summary>
		/// Calls the handlers, but those of a view that has been disposed: a closed view follows
		/// the value no more, though it never unsubscribed.
		/// </summary>
		private void Raise(EventHandler handler)
		{
			if (handler == null)
				return;
			foreach (EventHandler each in handler.GetInvocationList())
			{
				Control view = each.Target as Control;
				if (view == null || !view.IsDisposed)
					each(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises the events of an Update that did or did not change the value.
		/// </summary>
		protected void Updated(bool changed)
		{
			if (changed)
			{
				OnPropertyChanged();
				OnPropertyUpdated();
			}
		}

		/// <summary>
		/// Raises the events of a Write that did or did not change the value.
		/// </summary>
		protected void Written(bool changed)
		{
			if (changed)
				OnPropertyChanged();
			OnPropertyWritten();
		}

		/// <summary>
		/// The value as a configuration file stores it (invariant culture, device units for scaled
		/// values); null when there is nothing to store.
		/// </summary>
		public abstract string ToStorageText();

		/// <summary>
		/// Updates the value from the text ToStorageText gave.
		/// </summary>
		public abstract void UpdateFromStorageText(string text);
	}
}

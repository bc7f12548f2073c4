using System.Drawing;
using System.Windows.Forms;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Anything the program lists and works with: devices, connections and reports. Each holds
	/// its own state, shown beside it in the object list.
	/// </summary>
	public abstract class InteractiveObject
	{
		private readonly InteractiveState state = new InteractiveState();

		public InteractiveState StateProperty
		{
			get { return state; }
		}

		/// <summary>
		/// Opens the object's resource. The state is left to the object itself.
		/// </summary>
		public void Open()
		{
			Connect();
		}

		/// <summary>
		/// Releases the object's resource.
		/// </summary>
		public void Close()
		{
			Disconnect();
		}

		protected virtual void Connect()
		{
		}

		protected virtual void Disconnect()
		{
		}

		public abstract string Manufacturer { get; }

		public abstract string ProductDesignation { get; }

		/// <summary>
		/// Commands of the object's context menu; null for none.
		/// </summary>
		public virtual ToolStripItem[] MenuItems
		{
			get { return null; }
		}

		/// <summary>
		/// The picture of that name ("Icon" in the object list); null when the object has none.
		/// </summary>
		public virtual Image GetPicture(string name)
		{
			return null;
		}
	}
}

// Stand-in for LibUsbDotNet 2.2 (UsbRegistry), only the members LIBUSB1_Device calls.
using TelisSimulation;

namespace LibUsbDotNet.Main
{
	/// <summary>
	/// The registry entry of an attached simulated unit: its USB IDs and names.
	/// </summary>
	public class UsbRegistry
	{
		private readonly TelisUnit unit;

		internal UsbRegistry(TelisUnit unit)
		{
			this.unit = unit;
		}

		public int Vid
		{
			get { return unit.Vid; }
		}

		public int Pid
		{
			get { return unit.Pid; }
		}

		public string Name
		{
			get { return unit.UsbName; }
		}

		public string SymbolicName
		{
			get { return unit.SymbolicName; }
		}

		/// <summary>
		/// Opens the device; false (and null) once it is unplugged.
		/// </summary>
		public bool Open(out UsbDevice usbDevice)
		{
			usbDevice = TelisBus.IsAttached(unit) ? new UsbDevice(this, unit) : null;
			return usbDevice != null;
		}
	}
}

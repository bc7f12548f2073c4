// Stand-in for LibUsbDotNet 2.2 (UsbRegDeviceList), only the members LIBUSB1_Device calls.
using System.Collections.Generic;

namespace LibUsbDotNet.Main
{
	/// <summary>
	/// The registry entries of the devices found on the bus.
	/// </summary>
	public class UsbRegDeviceList
	{
		private readonly List<UsbRegistry> entries;

		internal UsbRegDeviceList(List<UsbRegistry> entries)
		{
			this.entries = entries;
		}

		public IEnumerator<UsbRegistry> GetEnumerator()
		{
			return entries.GetEnumerator();
		}
	}
}

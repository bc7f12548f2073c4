// Stand-in for LibUsbDotNet 2.2 (UsbEndpointWriter), only the members LIBUSB1_Device calls.
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
	/// <summary>
	/// The OUT endpoint of a simulated unit: each write reaches it as one frame.
	/// </summary>
	public class UsbEndpointWriter
	{
		private readonly UsbDevice device;

		internal UsbEndpointWriter(UsbDevice device)
		{
			this.device = device;
		}

		public ErrorCode Write(byte[] buffer, int timeout, out int transferLength)
		{
			transferLength = 0;
			ErrorCode status = device.Status();
			if (status != ErrorCode.None)
				return status;
			device.Transfer(buffer);
			transferLength = buffer.Length;
			return ErrorCode.None;
		}

		/// <summary>
		/// Writes go out at once, so nothing waits to be flushed.
		/// </summary>
		public ErrorCode Flush()
		{
			return device.Status();
		}
	}
}

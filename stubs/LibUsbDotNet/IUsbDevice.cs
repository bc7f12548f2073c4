// Stand-in for LibUsbDotNet 2.2 (IUsbDevice), only the members LIBUSB1_Device calls.
namespace LibUsbDotNet
{
	/// <summary>
	/// A whole USB device, which takes a configuration and interfaces.
	/// </summary>
	public interface IUsbDevice
	{
		bool ResetDevice();

		bool SetConfiguration(byte config);

		bool ClaimInterface(int interfaceID);

		bool ReleaseInterface(int interfaceID);
	}
}

// Stand-in for LibUsbDotNet 2.2 (ReadEndpointID), only the member LIBUSB1_Device uses.
namespace LibUsbDotNet.Main
{
	/// <summary>
	/// IN endpoint addresses.
	/// </summary>
	public enum ReadEndpointID
	{
		Ep01 = 0x81
	}
}

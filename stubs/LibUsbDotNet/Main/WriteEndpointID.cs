// Stand-in for LibUsbDotNet 2.2 (WriteEndpointID), only the member LIBUSB1_Device uses.
namespace LibUsbDotNet.Main
{
	/// <summary>
	/// OUT endpoint addresses.
	/// </summary>
	public enum WriteEndpointID
	{
		Ep01 = 0x01
	}
}

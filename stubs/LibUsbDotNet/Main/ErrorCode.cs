// Stand-in for LibUsbDotNet 2.2 (ErrorCode): None, and the failures the simulated devices report.
namespace LibUsbDotNet.Main
{
	/// <summary>
	/// Outcome of a transfer.
	/// </summary>
	public enum ErrorCode
	{
		None = 0,
		IoTimedOut,
		IoCancelled,
		DeviceNotOpen,
		DeviceNotFound
	}
}

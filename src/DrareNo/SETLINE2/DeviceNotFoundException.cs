using System;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// Thrown by a connect when no attached device matches the identifier.
	/// </summary>
	public class DeviceNotFoundException : Exception
	{
		public DeviceNotFoundException()
			: base("No attached device matches the identifier.")
		{
		}
	}
}

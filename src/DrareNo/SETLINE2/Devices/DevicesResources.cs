using System.Drawing;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// Images of the devices part, embedded in the assembly.
	/// </summary>
	public static class DevicesResources
	{
		/// <summary>
		/// The NullDevice's picture, a blank placeholder.
		/// </summary>
		public static Image Null
		{
			get { return new Bitmap(typeof(DevicesResources).Assembly.GetManifestResourceStream(typeof(DevicesResources), "Null.png")); }
		}
	}
}

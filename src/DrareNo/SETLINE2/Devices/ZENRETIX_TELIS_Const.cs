/*
 * Holds the two fixed colors for this device, the secondary being darker in every channel.
 */
using System.Drawing;

namespace DrareNo.SETLINE2.Devices
{
	public static class ZENRETIX_TELIS_Const
	{
		public static readonly Color PrimaryColor = Color.FromArgb(70, 197, 251);
		public static readonly Color SecondaryColor = Color.FromArgb(42, 139, 182);
	}
}

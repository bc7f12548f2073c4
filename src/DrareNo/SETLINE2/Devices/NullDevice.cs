/*
 * Acts as a placeholder device that starts idle, does nothing on connect or disconnect, offers no
 * menu items and shows one fixed picture.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Devices
{
	public class NullDevice : InteractiveObject
	{
		public NullDevice()
		{
			StateProperty.Set(IOStateLevels.IDLE, this, "NullDevice");
		}

		protected override void Disconnect()
		{
		}

		protected override void Connect()
		{
		}

        // Device properties

		public override string Manufacturer
		{
			get { return "JM Concept"; }
		}

		public override string ProductDesignation
		{
			get { return "NullDevice"; }
		}

		public override ToolStripItem[] MenuItems
		{
			get { return null; }
		}

		public override Image GetPicture(string name)
		{
			switch (name)
			{
				case "Icon":
				// Every picture name, the icon included, falls through to the same resource image.
				default:
					return DevicesResources.Null;
			}
		}
    }
}

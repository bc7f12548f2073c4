/*
 * Adapts the base HMI to this device type: the constructor marks the auto-quit-menus setting
 * unsupported, and the panel list gains one device-specific panel after the base ones. XML tag
 * output and report printing just defer to the base class.
 */
using System.IO;
using System.Collections.Generic;

using DrareNo.SETLINE2;

namespace DrareNo.SETLINE2.Devices
{
	public class ZENRETIX_TELIS_Hmi : ZENRETIX_Hmi
	{
		/// <summary>
		/// Each joystick code is NONE (0x1F) with one bit cleared: ENTER clears 0x10, UP clears
		/// 0x01, LEFT 0x02, DOWN 0x04 and RIGHT 0x08.
		/// </summary>
		public const byte JOYSTICK_ENTER_KEYCODE = 0x0F;
		public const byte JOYSTICK_DOWN_KEYCODE = 0x1B;
		public const byte JOYSTICK_RIGHT_KEYCODE = 0x17;
		public const byte JOYSTICK_LEFT_KEYCODE = 0x1D;
		public const byte JOYSTICK_UP_KEYCODE = 0x1E;
		public const byte JOYSTICK_NONE_KEYCODE = 0x1F;
		
		public ZENRETIX_TELIS_Hmi(ZENRETIX_ModbusBasedDevice parent) : base(parent)
		{
			// Not supported for now
			AutoQuitMenusProperty.IsSupported = false;
		}

		protected override void XMLTags(StreamWriter output)
		{
			base.XMLTags(output);
		}

		/// <summary>
		/// The specific panel is appended after the base panels, so it always comes last in the
		/// list.
		/// </summary>
		public override List<ConfigurationPanel> GetConfigurationPanels()
		{
			// Getting the default panels
			List<ConfigurationPanel> panelList = base.GetConfigurationPanels();
			
			// Adding the specific panel
			panelList.Add(new TelisHmiPanel(this));
			
			return panelList;
		}
		
		protected override void PrintConfig(AbstractReport report)
		{
			base.PrintConfig(report);
		}
	}
}

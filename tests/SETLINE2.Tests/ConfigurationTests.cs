/*
 * Exercises the configuration tab end to end against a simulated TELIS 9000: the test opens the
 * tab for a detected device, finds its settings panel, and checks each edit by reading the unit's
 * registers directly. It also writes a register behind the panel's back to check that a
 * configuration read refreshes the controls. Finally it checks that the tab closes cleanly while
 * it holds the focus.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using TelisSimulation;
using Xunit;

namespace SETLINE2.Tests
{
	public class ConfigurationTests
	{
		/// <summary>
		/// Reads the 20-character tag from the ten registers 6118 to 6127, two characters per
		/// register, high byte first; a register holding 0x4241 gives "BA".
		/// </summary>
		private static string Tag(TelisUnit unit)
		{
			return string.Concat(Enumerable.Range(6118, 10).Select(r => "" + (char)(unit.Registers[r] >> 8) + (char)(unit.Registers[r] & 0xFF)));
		}

		private static TelisHmiPanel Panel(ActivityTab tab)
		{
			// Searches one level of nesting below the activity UI; Single throws if there is no
			// TelisHmiPanel there or more than one.
			return tab.Activity.ActivityUI.Controls.Cast<Control>().SelectMany(box => box.Controls.Cast<Control>()).OfType<TelisHmiPanel>().Single();
		}

		[Fact]
		public void HmiPanelShowsTheUnitsSettingsAndSendsEachEdit()
		{
			TelisUnit unit = Telis9000MappingTests.Unit("TELIS 9000");
			ZENRETIX_ModbusBasedDevice device = Telis9000MappingTests.Detect("TELIS 9000");
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				ActivityTab tab = window.OpenConfigurationActivity(device);
				// Opening the same device a second time must return the existing tab, not a new
				// one.
				Assert.Same(tab, window.OpenConfigurationActivity(device));
				TelisHmiPanel panel = Panel(tab);
				TextBox tag = panel.Controls.OfType<TextBox>().Single();
				CheckBox maintainDisplay = panel.Controls.OfType<CheckBox>().Single();
				NumericUpDown contrast = panel.Controls.OfType<NumericUpDown>().Single();
				Assert.Equal(new object[] { "TANK LEVEL", true, 5m }, new object[] { tag.Text, maintainDisplay.Checked, contrast.Value });

				// Leaving the box sends the tag, cut to the 20 characters the unit keeps.
				tag.Text = "BOILER ROOM 3 NORTH WING";
				panel.ValidateChildren();
				Assert.Equal("BOILER ROOM 3 NORTH ", Tag(unit));
				maintainDisplay.Checked = false;
				// Register 25 holds the display flag in its high byte and the contrast in its low
				// byte, so unchecking the box leaves 0x0005.
				Assert.Equal(0x0005, unit.Registers[25]);
				contrast.Value = 200;
				Assert.Equal(0x00C8, unit.Registers[25]);
				Assert.Equal(255m, contrast.Maximum);

				// 0x0107 is high byte 01 and contrast 7, which the read must show as a checked box
				// and a value of 7.
				unit.Registers[25] = 0x0107;
				MainWindow.ReadConfiguration(device);
				Assert.Equal(new object[] { true, 7m }, new object[] { maintainDisplay.Checked, contrast.Value });

				// The tab closes, by its Close command or as its device leaves, with the focus in it.
				window.Show();
				tag.Focus();
				Assert.True(window.CloseActivity(tab));
				Panel(window.OpenConfigurationActivity(device)).Controls.OfType<TextBox>().Single().Focus();
				window.AddObject(device);
				Assert.True(window.RemoveObject(device));
				Assert.Empty(window.ActivityTabs);
			}
		}
	}
}

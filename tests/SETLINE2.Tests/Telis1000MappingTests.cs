/*
 * Checks a TELIS 1000 against the simulated unit from the units file. It covers detection through
 * the main window, the counts taken from the model register, a configuration write with read-back
 * and restore from a saved file, a single written unit text, and the min/max reset. Unit and
 * Detect come from Telis9000MappingTests: Unit loads the bus and picks the unit, and Detect opens
 * a simulated USB adapter and builds the device. A test that detects twice closes the first
 * connection before the second detection.
 */
using System;
using System.IO;
using System.Linq;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using TelisSimulation;
using Xunit;

namespace SETLINE2.Tests
{
	public class Telis1000MappingTests
	{
		[Fact]
		public void DetectListsTheTelis1000WithItsModelConfigurationAndLiveValues()
		{
			// The units file is loaded into the simulated bus before the window detects devices.
			Telis9000MappingTests.Unit("TELIS 1000");
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.DetectDevices();
				ZENRETIX_TELIS_1000 device = window.Objects.OfType<ZENRETIX_TELIS_1000>().Single();
				Assert.Equal(new[] { "JM Concept", "TELIS 1010T1 AB1003", "Configuration read" }, window.GetObjectRow(device));
				// This model has one input, two alarm relays and one analog output.
				Assert.Equal(new[] { 1, 2, 1 }, new[] { device.AnalogInputsCount, device.AlarmsCount, device.AnalogOutputsCount });
				Assert.Equal(10m, device.AnalogInput.AlimPontJaugeProperty.Value);
				Assert.Equal("kg", device.AnalogInput.FormattedValueCustomUnitProperty.Value);
				Assert.True(device.Alarms[2].TriggerOnGrossValueProperty.Value);
				Assert.Equal(300m, device.Alarms[1].AlarmThreshold1Property.Value);
				Assert.Equal(245.6m, device.AnalogInput.FormattedValueProperty.Value);
				Assert.Equal(12m, device.AnalogOutputs[1].OutputValueProperty.Value);
				// Ten output calibers, as many as their scales: the last is the symmetric -11 to 11 V.
				Assert.Same(ZENRETIX_TELIS_1000_AO.V_pm_11_spec, device.AnalogOutputs[1].AvailableCalibers[9]);

				OdsReport report = new OdsReport();
				// Each row of the configuration table holds component, setting and value, and the
				// setting and value cells are checked here.
				device.PrintConfiguration(report);
				Assert.Contains(report.GetTable(ZENRETIX_Component.PRINT_CONFIG_TABLE_NAME).Rows,
					r => r.Values.ElementAt(1).Title == "AlimPontJauge" && r.Values.ElementAt(2).Title == "10");
				string file = Path.Combine(DrareNoToolkitTests.NewDirectory(), "telis1000.ods");
				// ExportReport returns the path it wrote to.
				Assert.Equal(file, MainWindow.ExportReport(device, file));
			}

			// A model byte without the output bit (0x09): one input, two relays and no output.
			Telis9000MappingTests.Unit("TELIS 1000").Registers[25] = 0x0978;
			ZENRETIX_ModbusBasedDevice bare = Telis9000MappingTests.Detect("TELIS 1000");
			Assert.Equal(new[] { 1, 2, 0 }, new[] { bare.AnalogInputsCount, bare.AlarmsCount, bare.AnalogOutputsCount });
			// Closes the adapter that Detect opened.
			bare.Connection.Close();
		}

		[Fact]
		public void WrittenConfigurationReachesTheRegistersReadsBackAndASavedOneComesBack()
		{
			TelisUnit unit = Telis9000MappingTests.Unit("TELIS 1000");
			ZENRETIX_TELIS_1000 device = (ZENRETIX_TELIS_1000)Telis9000MappingTests.Detect("TELIS 1000");
			string file = Path.GetTempFileName();
			// The configuration is saved before the changes, so the file can restore the original
			// values at the end.
			MainWindow.SaveConfiguration(device, file);
			device.AnalogInput.AlimPontJaugeProperty.Update(5.5m);
			device.AnalogInput.FormattedValueCustomUnitProperty.Update("bar");
			device.AnalogInput.FormattedValueDecimalsProperty.Update(2);
			device.Hmi.TagProperty.Update("HOPPER");
			// After the write, AlimPontJauge 5.5 reaches register 39 as 5500, in thousandths. The
			// saved value 10 later comes back as 10000.
			MainWindow.WriteConfiguration(device);

			// Registers 37 and 39 take coils only: the input block goes around them.
			Assert.Equal(5500, unit.Registers[39]);
			// The high byte of register 37 becomes 2 once a unit text is set, as the next test
			// also shows.
			Assert.Equal(0x0201, unit.Registers[37]);
			Assert.Equal(new ushort[] { 0x0020, 0x2062, 0x6172 }, unit.Registers.Skip(31).Take(3));
			// The decimals value, 2, sits in the low byte of register 41.
			Assert.Equal(2, unit.Registers[41] & 0xFF);
			Assert.Equal(0x484F, unit.Registers[6100]);

			device.Connection.Close();
			// A fresh detection over a new connection reads each changed value back from the
			// registers.
			ZENRETIX_TELIS_1000 read = (ZENRETIX_TELIS_1000)Telis9000MappingTests.Detect("TELIS 1000");
			Assert.Equal(5.5m, read.AnalogInput.AlimPontJaugeProperty.Value);
			Assert.Equal("bar", read.AnalogInput.FormattedValueCustomUnitProperty.Value);
			Assert.Equal(2m, read.AnalogInput.FormattedValueDecimalsProperty.Value);
			Assert.Equal("HOPPER", read.Hmi.TagProperty.Value);

			// Opening the saved file and writing it puts register 39 back to 10000 and register 33
			// back from the written unit text.
			MainWindow.OpenConfiguration(read, file);
			MainWindow.WriteConfiguration(read);
			Assert.Equal(10000, unit.Registers[39]);
			Assert.Equal(0x6B67, unit.Registers[33]);
		}

		[Fact]
		public void AWrittenUnitTextAndTheMinMaxResetReachTheUnit()
		{
			TelisUnit unit = Telis9000MappingTests.Unit("TELIS 1000");
			ZENRETIX_TELIS_1000 device = (ZENRETIX_TELIS_1000)Telis9000MappingTests.Detect("TELIS 1000");
			// Write sends this one property straight to the unit, without WriteConfiguration.
			device.AnalogInput.FormattedValueCustomUnitProperty.Write("t");
			Assert.Equal(new ushort[] { 0x0020, 0x2020, 0x2074 }, unit.Registers.Skip(31).Take(3));
			Assert.Equal(2, unit.Registers[37] >> 8);
			// An empty text clears the high byte of register 37 to 0, and the input's TypeUnite
			// follows.
			device.AnalogInput.FormattedValueCustomUnitProperty.Write("");
			Assert.Equal(0, unit.Registers[37] >> 8);
			Assert.Equal(0, device.AnalogInput.TypeUnite);

			// Resetting input 1 puts 5 in the high byte of register 20. The device has one input,
			// so index 2 throws.
			device.Mapping.ResetInputMinMax(1);
			Assert.Equal(5, unit.Registers[20] >> 8);
			Assert.Throws<IndexOutOfRangeException>(() => device.Mapping.ResetInputMinMax(2));
		}
	}
}

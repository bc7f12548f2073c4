/*
 * Runs the TELIS 9000 device against the simulated unit loaded from stubs/units.txt. It covers
 * detection, configuration write and read-back, single property writes, address and speed changes,
 * restore from a saved file, retries, refused identity flags and NaN readings. Unit reloads the
 * bus and returns the unit by its description, Detect opens a ZENRETIX_TELIS_USB for it and lets
 * MainWindow.CreateDevice build the device, and Float reads a float the unit keeps in two
 * registers. Written values are checked in raw registers, and read-back through a second Detect
 * after the first connection is closed.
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
	public class Telis9000MappingTests
	{
		/// <summary>
		/// The path is resolved against the test assembly's base directory, so the file must sit in
		/// a stubs folder there.
		/// </summary>
		internal static readonly string UnitsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "units.txt");

		/// <summary>
		/// Loads the README's units and returns the one of that description.
		/// </summary>
		internal static TelisUnit Unit(string description)
		{
			// The file is loaded on each call before the lookup, and Single throws unless exactly
			// one unit has the description.
			TelisBus.Load(UnitsFile);
			return TelisBus.Units.Single(u => u.Description == description);
		}

		/// <summary>
		/// The device the program makes for the unit behind a fast adapter.
		/// </summary>
		internal static ZENRETIX_ModbusBasedDevice Detect(string description)
		{
			// The adapter is opened before CreateDevice reads the unit through it.
			ZENRETIX_TELIS_USB usb = new ZENRETIX_TELIS_USB { DeviceIdentifier = description, InterFrameDelay = 5, ReadTimeout = 300 };
			usb.Open();
			return MainWindow.CreateDevice(usb);
		}

		internal static float Float(TelisUnit unit, int register)
		{
			// The register at the given index holds the high 16 bits and the next one the low 16.
			// Low register first, the bytes are laid out in the order BitConverter.ToSingle
			// expects on a little-endian machine; for example, Float(unit, 65) reads registers 65
			// and 66.
			byte[] bytes = { (byte)unit.Registers[register + 1], (byte)(unit.Registers[register + 1] >> 8), (byte)unit.Registers[register], (byte)(unit.Registers[register] >> 8) };
			return BitConverter.ToSingle(bytes, 0);
		}

		[Fact]
		public void DetectListsTheTelis9000WithItsModelSerialAndConfiguration()
		{
			TelisUnit unit = Unit("TELIS 9000");
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.DetectDevices();
				ZENRETIX_TELIS_9000_A device = window.Objects.OfType<ZENRETIX_TELIS_9000_A>().Single();
				// The row shows model 9000T2 with its serial, and states that the configuration
				// has been read.
				Assert.Equal(new[] { "JM Concept", "TELIS 9000T2 AB1001", "Configuration read" }, window.GetObjectRow(device));

				OdsReport report = new OdsReport();
				device.PrintConfiguration(report);
				ReportGroup[] rows = report.GetTable(ZENRETIX_Component.PRINT_CONFIG_TABLE_NAME).Rows.ToArray();
				// Finds the value cell of the row with that component and setting; Single fails if
				// the row is missing or doubled.
				Func<string, string, string> value = (component, setting) => rows.Single(r => r.Values.ElementAt(0).Title == component && r.Values.ElementAt(1).Title == setting).Values.ElementAt(2).Title;
				Assert.Equal("TANK LEVEL", value("HMI", "Tag"));
				Assert.Equal(2m, device.AnalogInputsCount);
				Assert.Equal(2m, device.AnalogInput.FormattedValueDecimalsProperty.Value);
				Assert.Equal(4m, device.AnalogInput.LowerCaliber);
				// Input 2's calibers are scaled as input 1's are for the same 4-20 mA caliber.
				Assert.Equal(new[] { "4", "20" }, new[] { value("Input 2", "MeasuredValueLowerCaliber"), value("Input 2", "MeasuredValueHigherCaliber") });
				// The scalars come from registers 65 and 67, where they are written.
				Assert.Equal(new[] { 1m, 2m }, new[] { device.AnalogInput3.Scalar1, device.AnalogInput3.Scalar2 });
				// The last step of the configuration read says it is done.
				Assert.Equal(-1, device.Mapping.ReadEntireConfiguration(10));

				string file = Path.Combine(DrareNoToolkitTests.NewDirectory(), "telis.ods");
				Assert.Equal(file, MainWindow.ExportReport(device, file));
			}
		}

		[Fact]
		public void WrittenConfigurationReachesTheRegistersAndReadsBack()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			device.AnalogInput.FormattedValueDecimalsProperty.Update(3);
			device.AnalogInput.CurrentCaliberProperty.Update(0);
			device.Hmi.TagProperty.Update("BOILER");
			// RawUpdate stores 1500 as it is, and this reads back below as Scalar1 1.5.
			device.AnalogInput3.CalculationScalar1Property.RawUpdate(1500);
			MainWindow.WriteConfiguration(device);

			// Register 27 takes coils only: the input block goes around it.
			Assert.Equal(0x0100, unit.Registers[27]);
			Assert.Equal(0x0000, unit.Registers[28]);
			// The decimals value sits in the low byte of register 31.
			Assert.Equal(3, unit.Registers[31] & 0xFF);
			// Registers 65 and 66 hold the raw scalar as a float.
			Assert.Equal(1500f, Float(unit, 65));
			Assert.Equal(0x424F, unit.Registers[6118]);

			device.Connection.Close();
			// A second detection over a new connection reads the written values back.
			ZENRETIX_TELIS_9000_A read = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			Assert.Equal(3m, read.AnalogInput.FormattedValueDecimalsProperty.Value);
			Assert.Equal(0, read.AnalogInput.CaliberIndex);
			Assert.Equal("BOILER", read.Hmi.TagProperty.Value);
			Assert.Equal(1.5m, read.AnalogInput3.Scalar1);
		}

		[Fact]
		public void AWrittenPropertyReachesItsRegister()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			// Write sends only this property. Scalar 2 set to 3 is stored as 3000 in registers 67
			// and 68.
			device.AnalogInput.FormattedValueDecimalsProperty.Write(1);
			Assert.Equal(1, unit.Registers[31] & 0xFF);
			device.AnalogInput3.CalculationScalar2Property.Write(3m);
			Assert.Equal(3000f, Float(unit, 67));
			// Resetting input 2's min/max puts 6 in the high byte of register 82.
			device.Mapping.ResetInputMinMax(2);
			Assert.Equal(6, unit.Registers[82] >> 8);
		}

		[Fact]
		public void ANewAddressAndSpeedReachTheUnitAndTheDeviceFollows()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			// After both writes the unit answers at address 7 and 19200 baud, and register 23
			// holds 7 and speed code 4 in its two bytes. The connection has also moved to 19200,
			// so a full read still ends Ok.
			device.ModbusAddressProperty.Write(7);
			device.ModbusBaudrateProperty.Write(4);
			Assert.Equal(new object[] { (byte)7, 19200u }, new object[] { unit.Address, unit.Baudrate });
			Assert.Equal(0x0704, unit.Registers[23]);
			Assert.Equal(19200u, ((ZENRETIX_TELIS_USB)device.Connection).BaudRate);
			MainWindow.ReadConfiguration(device);
			Assert.Equal(IOStateLevels.Ok, device.StateProperty.Level);
		}

		[Fact]
		public void OpeningASavedConfigurationAndWritingItRestoresTheUnit()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			string file = Path.GetTempFileName();
			// The configuration is saved before decimals 0 and contrast 9 are written straight to
			// the unit.
			MainWindow.SaveConfiguration(device, file);
			device.AnalogInput.FormattedValueDecimalsProperty.Write(0);
			device.Hmi.DisplayContrastProperty.Write(9);
			Assert.Equal(0, unit.Registers[31] & 0xFF);

			MainWindow.OpenConfiguration(device, file);
			// Writing the reopened file puts back decimals 2 and the saved value of register 25.
			MainWindow.WriteConfiguration(device);
			Assert.Equal(2, unit.Registers[31] & 0xFF);
			Assert.Equal(0x0105, unit.Registers[25]);
		}

		[Fact]
		public void FailuresAreRetriedThenLeftInTheState()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			// With one ignored request the read still ends Ok. With 1000 the IOException escapes
			// and the state is Error.
			unit.IgnoredRequests = 1;
			MainWindow.ReadConfiguration(device);
			Assert.Equal(IOStateLevels.Ok, device.StateProperty.Level);

			unit.IgnoredRequests = 1000;
			Assert.Throws<IOException>(() => MainWindow.ReadConfiguration(device));
			Assert.Equal(IOStateLevels.Error, device.StateProperty.Level);
		}

		[Fact]
		public void UnsupportedIdentityFlagsAreRefused()
		{
			// Register 22 set to 1 makes detection throw, with the translated IXL_NOT_SUPPORTED
			// text as its message.
			Unit("TELIS 9000").Registers[22] = 0x0001;
			UnsupportedFeatureException refused = Assert.Throws<UnsupportedFeatureException>(() => Detect("TELIS 9000"));
			Assert.Equal(TRANSLATIONS.Trad.GetString("IXL_NOT_SUPPORTED"), refused.Message);
		}

		[Fact]
		public void ANaNReadingMarksTheValueNotValid()
		{
			TelisUnit unit = Unit("TELIS 9000");
			ZENRETIX_TELIS_9000_A device = (ZENRETIX_TELIS_9000_A)Detect("TELIS 9000");
			// The first read takes 12.34. After NaN is put in register 0 the value keeps 12.34 but
			// is marked not valid, and a later 10 makes it valid again.
			device.Mapping.ReadAllVariables();
			unit.SetFloat(0, float.NaN);
			device.Mapping.ReadAllVariables();
			Assert.False(device.AnalogInput.FormattedValueProperty.Valid);
			Assert.Equal(12.34m, device.AnalogInput.FormattedValueProperty.Value);
			unit.SetFloat(0, 10);
			device.Mapping.ReadAllVariables();
			Assert.True(device.AnalogInput.FormattedValueProperty.Valid);
			Assert.Equal(10m, device.AnalogInput.FormattedValueProperty.Value);
		}
	}
}

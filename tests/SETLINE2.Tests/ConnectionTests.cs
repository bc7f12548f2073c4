/*
 * Checks how the program finds and talks to simulated TELIS units, both through the FTDI-based
 * adapter and through LibUsb. Each test first reloads the shared units file into TelisBus, so the
 * units plugged in by one test never leak into the next. The tests cover detection, a register
 * read over each transport, recovery after shutdown, and the error state left after a timeout or
 * an unplugged unit.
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
	public class ConnectionTests
	{
		/// <summary>
		/// Uses the same units file as the mapping tests, so the identities and reply bytes
		/// asserted here depend on its contents.
		/// </summary>
		static readonly string UnitsFile = Telis9000MappingTests.UnitsFile;
		// Read holding registers 18-22 (the 9000 identity block) of slave 1.
		static readonly byte[] ReadIdentity = { 0x01, 0x03, 0x00, 0x12, 0x00, 0x05, 0x25, 0xCC };

		[Fact]
		public void DetectListsOneOpenedAdapterPerUnit()
		{
			TelisBus.Load(UnitsFile);
			ZENRETIX_TELIS_USB busy = new ZENRETIX_TELIS_USB { DeviceIdentifier = "TELIS 1000" };
			// This adapter is opened before detection so that the TELIS 1000 is busy; detection
			// must still list it, but in the Error state with the driver's message.
			busy.Open();
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.DetectDevices();
				Assert.Equal(new[] { "TELIS 9000", "TELIS 9000 PHO", "TELIS 1000" }, window.Objects.OfType<ZENRETIX_TELIS_USB>().Select(a => a.DeviceIdentifier));
				ZENRETIX_TELIS_USB[] adapters = window.Objects.OfType<ZENRETIX_TELIS_USB>().ToArray();
				Assert.Equal(new[] { IOStateLevels.IDLE, IOStateLevels.IDLE, IOStateLevels.Error }, adapters.Select(o => o.StateProperty.Level).ToArray());
				Assert.Equal(new[] { "JM Concept", "TELIS USB", "FTDI driver: FT_DEVICE_NOT_OPENED" }, window.GetObjectRow(adapters[2]));

				// Detecting again closes the first adapters, so every unit opens this time.
				busy.Close();
				// Snapshot of the first objects; after the second detection none of them may
				// remain.
				InteractiveObject[] first = window.Objects.ToArray();
				window.DetectDevices();
				Assert.Equal(3, window.Objects.OfType<ZENRETIX_TELIS_USB>().Count());
				Assert.Empty(window.Objects.Intersect(first));
				Assert.All(window.Objects.OfType<ZENRETIX_TELIS_USB>(), o => Assert.Equal(IOStateLevels.IDLE, o.StateProperty.Level));
			}

			// An empty temporary file means no unit is attached, so detection must leave the
			// window's single starting object in place.
			TelisBus.Load(Path.GetTempFileName());
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				InteractiveObject nullDevice = window.Objects.Single();
				window.DetectDevices();
				Assert.Same(nullDevice, window.Objects.Single());
			}
		}

		[Fact]
		public void ReadHoldingRegistersThroughTheTelisUsbAdapter()
		{
			TelisBus.Load(UnitsFile);
			ZENRETIX_TELIS_USB usb = new ZENRETIX_TELIS_USB { DeviceIdentifier = "TELIS 9000", InterFrameDelay = 10 };
			usb.Open();
			Assert.True(usb.SendBytes(ReadIdentity, 0, ReadIdentity.Length));
			// "AB", 1001, family 9000, option 0x22 and firmware 120, flags 0.
			Assert.Equal(new byte[] { 0x01, 0x03, 0x0A, 0x41, 0x42, 0x03, 0xE9, 0x23, 0x28, 0x22, 0x78, 0x00, 0x00, 0x8A, 0xEB }, usb.RecvBytes());
			usb.Close();
		}

		[Fact]
		public void ReadHoldingRegistersThroughLibUsbAcrossRecoveryAndOneShutdown()
		{
			TelisBus.Load(UnitsFile);
			// No unit is expected to have product ID 0x6010. The "PHO" filter must then narrow
			// product 0x6001 down to exactly one identifier.
			Assert.Empty(LIBUSB1_Device.ListDevices(0x0403, 0x6010, null));
			LIBUSB1_Device usb = new LIBUSB1_Device { DeviceIdentifier = LIBUSB1_Device.ListDevices(0x0403, 0x6001, "PHO").Single(), RecoveryTime = 0 };
			// "AB", 1002, family 9000, option 0x22 and firmware 120, flags 0x02 (PHO).
			byte[] reply = { 0x01, 0x03, 0x0A, 0x41, 0x42, 0x03, 0xEA, 0x23, 0x28, 0x22, 0x78, 0x00, 0x02, 0x38, 0x2A };
			usb.Open();
			Assert.True(usb.SendBytes(ReadIdentity, 0, ReadIdentity.Length));
			Assert.Equal(reply, usb.RecvBytes());

			// After FinalizeMaster the handle is expected to give no reply at all. Recover must
			// restore it, and a FinalizeMaster on a second, never-opened instance must not break
			// it again.
			usb.FinalizeMaster();
			Assert.Null(usb.RecvBytes());
			usb.Recover();
			new LIBUSB1_Device().FinalizeMaster();
			Assert.True(usb.SendBytes(ReadIdentity, 0, ReadIdentity.Length));
			Assert.Equal(reply, usb.RecvBytes());
			usb.Close();
		}

		[Fact]
		public void ConnectToAnIdentifierThatMatchesNothingThrows()
		{
			TelisBus.Load(UnitsFile);
			Assert.Throws<DeviceNotFoundException>(() => new ZENRETIX_TELIS_USB { DeviceIdentifier = "TELIS 9999" }.Open());
			// LIBUSB1_Device is matched by symbolic name, as the next test shows, so an FTDI
			// description finds nothing.
			Assert.Throws<DeviceNotFoundException>(() => new LIBUSB1_Device { DeviceIdentifier = "TELIS 9000" }.Open());
		}

		[Fact]
		public void ReadErrorsSetTheReadStateToError()
		{
			TelisBus.Load(UnitsFile);
			TelisUnit unit = TelisBus.Units[0];
			ZENRETIX_TELIS_USB usb = new ZENRETIX_TELIS_USB { DeviceIdentifier = unit.Description, ReadTimeout = 50, InterFrameDelay = 10 };
			LIBUSB1_Device lib = new LIBUSB1_Device { DeviceIdentifier = unit.SymbolicName };
			usb.Open();
			lib.Open();
			// Nothing was asked, so nothing comes within the read timeout.
			Assert.Null(usb.RecvBytes());
			Assert.Equal(IOStateLevels.Error, usb.StateProperty.Level);
			usb.SendBytes(ReadIdentity, 0, ReadIdentity.Length);
			Assert.NotNull(usb.RecvBytes());
			Assert.Equal(IOStateLevels.IDLE, usb.StateProperty.Level);

			// Unplugging the unit makes every handle still open on it fail. The state message must
			// then equal LastError.
			TelisBus.Remove(unit);
			foreach (InteractiveStream stream in new InteractiveStream[] { usb, lib })
			{
				Assert.Null(stream.RecvBytes());
				Assert.Equal(IOStateLevels.Error, stream.StateProperty.Level);
				Assert.Equal(stream.LastError, stream.StateProperty.Message);
			}
			usb.Close();
			lib.Close();
		}
	}
}

// Stand-in for LibUsbDotNet 2.2 (UsbDevice), only the members LIBUSB1_Device calls. The devices
// are the simulated TELIS units of TelisSimulation.TelisBus seen through LibUsb: a request written
// to the OUT endpoint reaches the unit as one Modbus RTU frame, its reply waits on the IN endpoint.
using System.Collections.Generic;
using System.Threading;
using LibUsbDotNet.Main;
using TelisSimulation;

namespace LibUsbDotNet
{
	/// <summary>
	/// An open USB device, a whole device as libusb-1.0 gives it (so also an IUsbDevice).
	/// </summary>
	public class UsbDevice : IUsbDevice
	{
		private static readonly List<UsbDevice> openDevices = new List<UsbDevice>();

		private readonly UsbRegistry registry;
		private readonly TelisUnit unit;
		private bool open = true;
		internal readonly object Sync = new object();
		internal readonly List<byte> Received = new List<byte>();
		internal int AbortCount;

		internal UsbDevice(UsbRegistry registry, TelisUnit unit)
		{
			this.registry = registry;
			this.unit = unit;
			lock (openDevices)
				openDevices.Add(this);
		}

		/// <summary>
		/// The devices of the bus, each listed by its registry entry.
		/// </summary>
		public static UsbRegDeviceList AllLibUsbDevices
		{
			get
			{
				List<UsbRegistry> list = new List<UsbRegistry>();
				foreach (TelisUnit unit in TelisBus.Units)
					list.Add(new UsbRegistry(unit));
				return new UsbRegDeviceList(list);
			}
		}

		/// <summary>
		/// Frees the library: every device still open is closed.
		/// </summary>
		public static void Exit()
		{
			List<UsbDevice> devices;
			lock (openDevices)
				devices = new List<UsbDevice>(openDevices);
			foreach (UsbDevice device in devices)
				device.Close();
		}

		public UsbRegistry UsbRegistryInfo
		{
			get { return registry; }
		}

		public bool IsOpen
		{
			get { return open; }
		}

		public bool Close()
		{
			lock (Sync)
			{
				if (!open)
					return false;
				open = false;
				Monitor.PulseAll(Sync);
			}
			lock (openDevices)
				openDevices.Remove(this);
			return true;
		}

		public UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID)
		{
			return new UsbEndpointReader(this);
		}

		public UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID)
		{
			return new UsbEndpointWriter(this);
		}

		/// <summary>
		/// Resets the device; it then enumerates again, so this handle closes.
		/// </summary>
		public bool ResetDevice()
		{
			return Status() == ErrorCode.None && Close();
		}

		/// <summary>
		/// The unit has configuration 1 only.
		/// </summary>
		public bool SetConfiguration(byte config)
		{
			return Status() == ErrorCode.None && config == 1;
		}

		/// <summary>
		/// The unit has interface 0 only.
		/// </summary>
		public bool ClaimInterface(int interfaceID)
		{
			return Status() == ErrorCode.None && interfaceID == 0;
		}

		public bool ReleaseInterface(int interfaceID)
		{
			return open && interfaceID == 0;
		}

		/// <summary>
		/// DeviceNotOpen once closed, DeviceNotFound once the unit is unplugged.
		/// </summary>
		internal ErrorCode Status()
		{
			if (!open)
				return ErrorCode.DeviceNotOpen;
			return TelisBus.IsAttached(unit) ? ErrorCode.None : ErrorCode.DeviceNotFound;
		}

		/// <summary>
		/// Hands a frame written to the OUT endpoint to the unit; its reply waits for the reader.
		/// </summary>
		internal void Transfer(byte[] frame)
		{
			byte[] reply = unit.Answer(frame);
			if (reply == null)
				return;
			lock (Sync)
			{
				Received.AddRange(reply);
				Monitor.PulseAll(Sync);
			}
		}
	}
}

// Stand-in for FTDI's D2XX managed driver wrapper (FTD2XX_NET), only the members FTDI_FTD2XX
// calls. Each attached FTDI device is a simulated TELIS unit of TelisSimulation.TelisBus, listed
// under its description; what is written reaches the unit as one Modbus RTU frame, and its reply
// waits in the receive queue.
using System;
using System.Collections.Generic;
using TelisSimulation;

namespace FTD2XX_NET
{
	/// <summary>
	/// A handle on one FTDI device.
	/// </summary>
	public class FTDI
	{
		/// <summary>
		/// Status of a driver call.
		/// </summary>
		public enum FT_STATUS
		{
			FT_OK = 0,
			FT_INVALID_HANDLE = 1,
			FT_DEVICE_NOT_FOUND = 2,
			FT_DEVICE_NOT_OPENED = 3,
			FT_IO_ERROR = 4
		}

		/// <summary>
		/// One entry of the device list.
		/// </summary>
		public class FT_DEVICE_INFO_NODE
		{
			public string Description;
		}

		public class FT_DATA_BITS
		{
			public const byte FT_BITS_8 = 0x08;
		}

		public class FT_STOP_BITS
		{
			public const byte FT_STOP_BITS_1 = 0x00;
		}

		public class FT_PARITY
		{
			public const byte FT_PARITY_NONE = 0x00;
		}

		public class FT_PURGE
		{
			public const byte FT_PURGE_RX = 0x01;
			public const byte FT_PURGE_TX = 0x02;
		}

		// Units held open by some handle: a device opens on one handle at a time.
		private static readonly HashSet<TelisUnit> openUnits = new HashSet<TelisUnit>();

		private TelisUnit unit;
		private uint baudRate;
		private readonly List<byte> received = new List<byte>();

		public bool IsOpen
		{
			get { return unit != null; }
		}

		public FT_STATUS GetNumberOfDevices(ref uint devcount)
		{
			devcount = (uint)TelisBus.Units.Count;
			return FT_STATUS.FT_OK;
		}

		/// <summary>
		/// Fills the list with the attached devices, as many as it holds.
		/// </summary>
		public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
		{
			List<TelisUnit> units = TelisBus.Units;
			for (int i = 0; i < devicelist.Length && i < units.Count; i++)
				devicelist[i] = new FT_DEVICE_INFO_NODE { Description = units[i].Description };
			return FT_STATUS.FT_OK;
		}

		/// <summary>
		/// Opens the first attached device of that description, at 9600 baud.
		/// </summary>
		public FT_STATUS OpenByDescription(string description)
		{
			TelisUnit found = TelisBus.Units.Find(u => u.Description == description);
			if (found == null)
				return FT_STATUS.FT_DEVICE_NOT_FOUND;
			lock (openUnits)
			{
				if (IsOpen || !openUnits.Add(found))
					return FT_STATUS.FT_DEVICE_NOT_OPENED;
			}
			unit = found;
			baudRate = 9600;
			received.Clear();
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS Close()
		{
			if (!IsOpen)
				return FT_STATUS.FT_INVALID_HANDLE;
			lock (openUnits)
				openUnits.Remove(unit);
			unit = null;
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS SetBaudRate(uint BaudRate)
		{
			FT_STATUS status = Check();
			if (status == FT_STATUS.FT_OK)
				baudRate = BaudRate;
			return status;
		}

		/// <summary>
		/// The simulated line carries bytes whatever their framing; only the speed matters.
		/// </summary>
		public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
		{
			return Check();
		}

		/// <summary>
		/// Replies arrive whole when the request is written, so a read has nothing to wait for.
		/// </summary>
		public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
		{
			return Check();
		}

		/// <summary>
		/// The unit does not watch DTR.
		/// </summary>
		public FT_STATUS SetDTR(bool Enable)
		{
			return Check();
		}

		public FT_STATUS Purge(uint purgemask)
		{
			FT_STATUS status = Check();
			if (status == FT_STATUS.FT_OK && (purgemask & FT_PURGE.FT_PURGE_RX) != 0)
				received.Clear();
			return status;
		}

		public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
		{
			FT_STATUS status = Check();
			RxQueue = status == FT_STATUS.FT_OK ? (uint)received.Count : 0;
			return status;
		}

		/// <summary>
		/// Takes up to numBytesToRead bytes of the receive queue.
		/// </summary>
		public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
		{
			numBytesRead = 0;
			FT_STATUS status = Check();
			if (status != FT_STATUS.FT_OK)
				return status;
			int count = Math.Min((int)numBytesToRead, Math.Min(received.Count, dataBuffer.Length));
			received.CopyTo(0, dataBuffer, 0, count);
			received.RemoveRange(0, count);
			numBytesRead = (uint)count;
			return status;
		}

		/// <summary>
		/// Sends the bytes to the unit as one frame. At a speed other than the unit's, it reads
		/// noise and stays silent; otherwise its reply, if any, joins the receive queue.
		/// </summary>
		public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
		{
			numBytesWritten = 0;
			FT_STATUS status = Check();
			if (status != FT_STATUS.FT_OK)
				return status;
			byte[] frame = new byte[numBytesToWrite];
			Array.Copy(dataBuffer, frame, numBytesToWrite);
			numBytesWritten = (uint)numBytesToWrite;
			byte[] reply = baudRate == unit.Baudrate ? unit.Answer(frame) : null;
			if (reply != null)
				received.AddRange(reply);
			return status;
		}

		/// <summary>
		/// FT_INVALID_HANDLE when closed, FT_IO_ERROR once the unit is unplugged.
		/// </summary>
		private FT_STATUS Check()
		{
			if (!IsOpen)
				return FT_STATUS.FT_INVALID_HANDLE;
			return TelisBus.IsAttached(unit) ? FT_STATUS.FT_OK : FT_STATUS.FT_IO_ERROR;
		}
	}
}

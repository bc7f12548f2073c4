// Stand-in for LibUsbDotNet 2.2 (UsbEndpointReader), only the members LIBUSB1_Device calls.
using System;
using System.Threading;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
	/// <summary>
	/// The IN endpoint of a simulated unit: the unit's replies, in order.
	/// </summary>
	public class UsbEndpointReader
	{
		private readonly UsbDevice device;

		internal UsbEndpointReader(UsbDevice device)
		{
			this.device = device;
		}

		/// <summary>
		/// Waits up to timeout milliseconds for reply bytes and takes as many as the buffer holds.
		/// </summary>
		public ErrorCode Read(byte[] buffer, int timeout, out int transferLength)
		{
			transferLength = 0;
			DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
			lock (device.Sync)
			{
				int aborts = device.AbortCount;
				while (true)
				{
					ErrorCode status = device.Status();
					if (status != ErrorCode.None)
						return status;
					if (device.AbortCount != aborts)
						return ErrorCode.IoCancelled;
					if (device.Received.Count > 0)
						break;
					int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0)
						return ErrorCode.IoTimedOut;
					Monitor.Wait(device.Sync, left);
				}
				transferLength = Math.Min(buffer.Length, device.Received.Count);
				device.Received.CopyTo(0, buffer, 0, transferLength);
				device.Received.RemoveRange(0, transferLength);
				return ErrorCode.None;
			}
		}

		/// <summary>
		/// Drops the reply bytes not yet read.
		/// </summary>
		public ErrorCode ReadFlush()
		{
			lock (device.Sync)
				device.Received.Clear();
			return device.Status();
		}

		/// <summary>
		/// Cancels a read that is waiting.
		/// </summary>
		public bool Abort()
		{
			lock (device.Sync)
			{
				device.AbortCount++;
				Monitor.PulseAll(device.Sync);
			}
			return true;
		}
	}
}

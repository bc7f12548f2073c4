using System.Threading;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A connection devices talk through: bytes out, bytes in, within timeouts given in
	/// milliseconds. The READ and WRITE entries of its state tell of the last transfer's failure.
	/// </summary>
	public abstract class InteractiveStream : InteractiveObject
	{
		private uint readTimeout = 1000;
		private uint writeTimeout = 1000;
		private uint recoveryTime = 1000;

		protected InteractiveStream()
		{
		}

		/// <summary>
		/// Which physical device Connect opens, in the form the stream's own listing gives.
		/// </summary>
		public string DeviceIdentifier { get; set; }

		/// <summary>
		/// How long a read waits for data, in milliseconds.
		/// </summary>
		public uint ReadTimeout
		{
			get { return readTimeout; }
			set { readTimeout = value; }
		}

		/// <summary>
		/// How long a write may take, in milliseconds.
		/// </summary>
		public uint WriteTimeout
		{
			get { return writeTimeout; }
			set { writeTimeout = value; }
		}

		/// <summary>
		/// How long Recover waits before it connects again, in milliseconds.
		/// </summary>
		public uint RecoveryTime
		{
			get { return recoveryTime; }
			set { recoveryTime = value; }
		}

		/// <summary>
		/// The driver's text for the outcome of the last operation.
		/// </summary>
		public abstract string LastError { get; }

		/// <summary>
		/// Drops pending input and output.
		/// </summary>
		public abstract void Flush();

		/// <summary>
		/// Writes length bytes of array from offset; false when the driver reports a failure.
		/// </summary>
		public abstract bool SendBytes(byte[] array, int offset, int length);

		/// <summary>
		/// One read: the bytes received, or null when the read failed (the READ state then holds
		/// the error).
		/// </summary>
		public abstract byte[] RecvBytes();

		/// <summary>
		/// The largest packet the stream carries well, in bytes. 256 lets a Modbus reply hold 125
		/// registers.
		/// </summary>
		public virtual int PreferredPacketSize
		{
			get { return 256; }
		}

		/// <summary>
		/// After a communication failure: closes the device, waits RecoveryTime and opens it
		/// again.
		/// </summary>
		public virtual void Recover()
		{
			Disconnect();
			Thread.Sleep((int)RecoveryTime);
			Connect();
		}

		/// <summary>
		/// Shuts the driver down for the whole process, once, at program exit. Nothing to do by
		/// default.
		/// </summary>
		public virtual void FinalizeMaster()
		{
		}

		/// <summary>
		/// Whether several devices may share the stream.
		/// </summary>
		public virtual bool SupportsMultipleDevices
		{
			get { return false; }
		}
	}
}

// Stand-in for a TELIS instrument (9000, 9000 PHO or 1000) on its USB cable: a Modbus RTU slave
// over a plain register bank. It stores what is written and answers what is stored; it computes
// no measurements. The FTD2XX_NET and LibUsbDotNet stand-ins carry the bytes to it.
using System;
using System.Collections.Generic;

namespace TelisSimulation
{
	/// <summary>
	/// One simulated unit: how it shows on USB (FTDI description; VID, PID, name and symbolic name
	/// for LibUsb), its Modbus slave address and speed, and its registers.
	/// </summary>
	public class TelisUnit
	{
		/// <summary>
		/// Registers in the bank, 0 to BankSize - 1. The instruments' maps end below 7100.
		/// </summary>
		public const int BankSize = 8192;

		private readonly ushort[] registers = new ushort[BankSize];

		/// <summary>
		/// The FTDI device description, the adapter's identifier.
		/// </summary>
		public string Description { get; set; }

		public int Vid { get; set; }

		public int Pid { get; set; }

		/// <summary>
		/// The USB device name LibUsb lists.
		/// </summary>
		public string UsbName { get; set; }

		/// <summary>
		/// The USB symbolic name, the LibUsb identifier.
		/// </summary>
		public string SymbolicName { get; set; }

		public byte Address { get; set; }

		/// <summary>
		/// The serial speed the unit listens at; bytes sent at another speed reach it as noise.
		/// </summary>
		public uint Baudrate { get; set; }

		/// <summary>
		/// The register bank, read and written in place.
		/// </summary>
		public ushort[] Registers
		{
			get { return registers; }
		}

		/// <summary>
		/// Stores an IEEE-754 single in two registers, high word first (big-endian bytes).
		/// </summary>
		public void SetFloat(int register, float value)
		{
			uint bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
			registers[register] = (ushort)(bits >> 16);
			registers[register + 1] = (ushort)bits;
		}

		/// <summary>
		/// Handles one received frame; returns the reply frame, or null when the unit stays silent
		/// (bad CRC, another slave address).
		/// </summary>
		public byte[] Answer(byte[] frame)
		{
			if (frame.Length < 4 || Crc(frame, frame.Length - 2) != (frame[frame.Length - 2] | frame[frame.Length - 1] << 8))
				return null;
			if (frame[0] == 0 && frame[1] == 0x41 && frame.Length == 10)
			{
				ConfigureBySerialNumber(frame);
				return null;
			}
			if (frame[0] != Address)
				return null;
			if (IgnoredRequests > 0)
			{
				IgnoredRequests--;
				return null;
			}
			lock (registers)
			{
				switch (frame[1])
				{
					case 0x03:
						return ReadHoldingRegisters(frame);
					case 0x10:
						return WriteMultipleRegisters(frame);
					case 0x0F:
						return WriteMultipleCoils(frame);
					default:
						return ExceptionReply(frame[1], 0x01);
				}
			}
		}

		/// <summary>
		/// The speeds of the baud rate codes the serial-number request carries.
		/// </summary>
		public static readonly uint[] Baudrates = { 1200, 2400, 4800, 9600, 19200, 38400 };

		/// <summary>
		/// Registers a register write may not cover: the unit takes them by coils only.
		/// </summary>
		public readonly HashSet<int> CoilOnlyRegisters = new HashSet<int>();

		/// <summary>
		/// The number of coming requests to this unit it leaves unanswered, as a unit that misses
		/// frames on a noisy line.
		/// </summary>
		public int IgnoredRequests { get; set; }

		/// <summary>
		/// The serial-number request, broadcast to slave 0 with function 0x41: [00, 41, two serial
		/// letters, serial number (high byte first), new address, baud rate code, crc]. The unit
		/// whose identity block (registers 18 or 22 on) holds that serial takes the new address and
		/// speed, stores them in the register after the block, and answers nothing.
		/// </summary>
		private void ConfigureBySerialNumber(byte[] frame)
		{
			foreach (int identity in new int[] { 18, 22 })
			{
				if (registers[identity] == Word(frame, 2) && registers[identity + 1] == Word(frame, 4) && frame[7] < Baudrates.Length)
				{
					Address = frame[6];
					Baudrate = Baudrates[frame[7]];
					registers[identity + 5] = (ushort)Word(frame, 6);
					return;
				}
			}
		}

		/// <summary>
		/// FC03: [addr, 03, start, count, crc] → [addr, 03, 2·count, registers high byte first, crc].
		/// </summary>
		private byte[] ReadHoldingRegisters(byte[] frame)
		{
			if (frame.Length != 8)
				return ExceptionReply(0x03, 0x03);
			int start = Word(frame, 2), count = Word(frame, 4);
			if (count < 1 || count > 125)
				return ExceptionReply(0x03, 0x03);
			if (start + count > BankSize)
				return ExceptionReply(0x03, 0x02);
			byte[] reply = new byte[3 + 2 * count + 2];
			reply[2] = (byte)(2 * count);
			for (int i = 0; i < count; i++)
			{
				reply[3 + 2 * i] = (byte)(registers[start + i] >> 8);
				reply[4 + 2 * i] = (byte)registers[start + i];
			}
			return Reply(0x03, reply);
		}

		/// <summary>
		/// FC16: [addr, 10, start, count, 2·count, words, crc] → [addr, 10, start, count, crc].
		/// </summary>
		private byte[] WriteMultipleRegisters(byte[] frame)
		{
			if (frame.Length < 9)
				return ExceptionReply(0x10, 0x03);
			int start = Word(frame, 2), count = Word(frame, 4);
			if (count < 1 || count > 123 || frame[6] != 2 * count || frame.Length != 9 + 2 * count)
				return ExceptionReply(0x10, 0x03);
			if (start + count > BankSize)
				return ExceptionReply(0x10, 0x02);
			for (int i = 0; i < count; i++)
				if (CoilOnlyRegisters.Contains(start + i))
					return ExceptionReply(0x10, 0x02);
			for (int i = 0; i < count; i++)
				registers[start + i] = (ushort)Word(frame, 7 + 2 * i);
			return Reply(0x10, Echo(frame));
		}

		/// <summary>
		/// FC15: [addr, 0F, first coil, count, bytes, coil bits, crc] → [addr, 0F, first coil, count,
		/// crc]. Coil c is bit c%8 of the high byte of register c/16 when c%16 &lt; 8, else of its low
		/// byte; in the data, coil first+j is bit j%8 of byte j/8.
		/// </summary>
		private byte[] WriteMultipleCoils(byte[] frame)
		{
			if (frame.Length < 9)
				return ExceptionReply(0x0F, 0x03);
			int first = Word(frame, 2), count = Word(frame, 4);
			if (count < 1 || count > 1968 || frame[6] != (count + 7) / 8 || frame.Length != 9 + frame[6])
				return ExceptionReply(0x0F, 0x03);
			if ((first + count - 1) / 16 >= BankSize)
				return ExceptionReply(0x0F, 0x02);
			for (int j = 0; j < count; j++)
			{
				int coil = first + j;
				int mask = 1 << (coil % 8 + (coil % 16 < 8 ? 8 : 0));
				if ((frame[7 + j / 8] >> (j % 8) & 1) != 0)
					registers[coil / 16] |= (ushort)mask;
				else
					registers[coil / 16] &= (ushort)~mask;
			}
			return Reply(0x0F, Echo(frame));
		}

		/// <summary>
		/// A reply of six bytes before the CRC: address, function, and the request's start and count.
		/// </summary>
		private static byte[] Echo(byte[] frame)
		{
			byte[] reply = new byte[8];
			Array.Copy(frame, 2, reply, 2, 4);
			return reply;
		}

		/// <summary>
		/// Modbus exception reply: code 01 unknown function, 02 address outside the bank, 03 bad
		/// quantity or length.
		/// </summary>
		private byte[] ExceptionReply(byte function, byte code)
		{
			return Reply((byte)(function | 0x80), new byte[] { 0, 0, code, 0, 0 });
		}

		/// <summary>
		/// Fills in address and function and appends the CRC in the last two bytes of reply.
		/// </summary>
		private byte[] Reply(byte function, byte[] reply)
		{
			reply[0] = Address;
			reply[1] = function;
			int crc = Crc(reply, reply.Length - 2);
			reply[reply.Length - 2] = (byte)crc;
			reply[reply.Length - 1] = (byte)(crc >> 8);
			return reply;
		}

		private static int Word(byte[] frame, int offset)
		{
			return frame[offset] << 8 | frame[offset + 1];
		}

		/// <summary>
		/// CRC-16/MODBUS (polynomial 0xA001 reflected, start 0xFFFF) of the first length bytes; sent
		/// low byte first.
		/// </summary>
		private static int Crc(byte[] data, int length)
		{
			int crc = 0xFFFF;
			for (int i = 0; i < length; i++)
			{
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1;
			}
			return crc;
		}
	}
}

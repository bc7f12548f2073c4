using System;
using System.Collections.Generic;
using System.IO;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A mapping over Modbus RTU: requests framed with the device's slave address and a CRC-16,
    /// sent through the device's connection. Three address units are used: registers, coils (a
    /// register's high byte holds coils register*16 to +7, its low byte +8 to +15) and bytes
    /// (register*2, +1 for the low byte). Large requests are split; a request that gets no valid
    /// reply is tried up to three times in all.
    /// </summary>
    public abstract class ZENRETIX_ModbusMapping : ZENRETIX_Mapping
    {
        private const int Trials = 3;

        private readonly ZENRETIX_ModbusBasedDevice device;

        protected ZENRETIX_ModbusMapping(ZENRETIX_ModbusBasedDevice device)
        {
            this.device = device;
        }

        #region Limits
        /// <summary>
        /// The most registers one read request asks for (the Modbus limit).
        /// </summary>
        public virtual int MaxRegistersToReadAtOnce
        {
            get { return 125; }
        }

        /// <summary>
        /// The most registers one write request carries (the Modbus limit).
        /// </summary>
        public virtual int MaxRegistersToWriteAtOnce
        {
            get { return 123; }
        }
        #endregion

        #region Registers
        protected byte[] ReadRegisters(int address, int quantity)
        {
            return ReadRegisters(address, quantity, true);
        }

        /// <summary>
        /// Reads holding registers, two bytes each, high byte first.
        /// </summary>
        /// <param name="retry">false: one try only, as used while preparing a retry.</param>
        protected byte[] ReadRegisters(int address, int quantity, bool retry)
        {
            byte[] data = new byte[2 * quantity];
            for (int done = 0; done < quantity; )
            {
                int count = Math.Min(MaxRegistersToReadAtOnce, quantity - done);
                byte[] reply = Request(new byte[] { 0x03, (byte)((address + done) >> 8), (byte)(address + done), (byte)(count >> 8), (byte)count }, 5 + 2 * count, retry);
                Array.Copy(reply, 3, data, 2 * done, 2 * count);
                done += count;
            }
            return data;
        }

        public bool WriteRegisters(int address, int quantity, byte[] data)
        {
            return WriteRegisters(address, quantity, data, 0);
        }

        /// <summary>
        /// Writes holding registers from data, two bytes each, high byte first; a quantity of 0
        /// writes nothing.
        /// </summary>
        public virtual bool WriteRegisters(int address, int quantity, byte[] data, int dataOffset)
        {
            for (int done = 0; done < quantity; )
            {
                int count = Math.Min(MaxRegistersToWriteAtOnce, quantity - done);
                byte[] pdu = new byte[6 + 2 * count];
                pdu[0] = 0x10;
                ModbusToolkit.UShortToBytes((ushort)(address + done), pdu, 1);
                ModbusToolkit.UShortToBytes((ushort)count, pdu, 3);
                pdu[5] = (byte)(2 * count);
                Array.Copy(data, dataOffset + 2 * done, pdu, 6, 2 * count);
                Request(pdu, 8, true);
                done += count;
            }
            return true;
        }

        protected void WriteOneWord(ushort value, int address)
        {
            byte[] data = new byte[2];
            ModbusToolkit.UShortToBytes(value, data, 0);
            WriteRegisters(address, 1, data);
        }

        protected void WriteOneFloat(float value, int address)
        {
            byte[] data = new byte[4];
            ModbusToolkit.FloatToBytes(value, data, 0);
            WriteRegisters(address, 2, data);
        }
        #endregion

        #region Coils
        /// <summary>
        /// Whether the byte at that byte address may be written by coils; the live values and the
        /// identity may not.
        /// </summary>
        protected abstract bool CheckWriteByteAllowed(int byteAddress);

        protected void WriteCoils(int address, int quantity, byte[] data)
        {
            WriteCoils(address, quantity, data, 0);
        }

        /// <summary>
        /// Writes coils: coil address+j is bit j%8 of data[dataOffset + j/8]. A byte the device
        /// does not let be written is refused before anything is sent.
        /// </summary>
        protected void WriteCoils(int address, int quantity, byte[] data, int dataOffset)
        {
            for (int b = address / 8; b <= (address + quantity - 1) / 8; b++)
                if (!CheckWriteByteAllowed(b))
                    throw new InvalidOperationException(string.Format("Byte {0} of the device cannot be written.", b));
            int bytes = (quantity + 7) / 8;
            byte[] pdu = new byte[6 + bytes];
            pdu[0] = 0x0F;
            ModbusToolkit.UShortToBytes((ushort)address, pdu, 1);
            ModbusToolkit.UShortToBytes((ushort)quantity, pdu, 3);
            pdu[5] = (byte)bytes;
            Array.Copy(data, dataOffset, pdu, 6, bytes);
            Request(pdu, 8, true);
        }

        /// <summary>
        /// Writes one byte, the eight coils from address (register*16 for a high byte, +8 for a
        /// low byte).
        /// </summary>
        protected void WriteEightBits(byte value, int address)
        {
            WriteCoils(address, 8, new byte[] { value }, 0);
        }
        #endregion

        #region Tables
        /// <summary>
        /// Reads a linearisation table: the number of points in the first register, the second
        /// unused, then the points as pairs of floats x, y.
        /// </summary>
        protected void ReadProcessInputSegments(ZENRETIX_InputTable table, int address, int quantity)
        {
            byte[] data = ReadRegisters(address, quantity);
            int count = Math.Min(ModbusToolkit.BytesToUShort(data, 0), (quantity - 2) / 4);
            decimal[] x = new decimal[count];
            decimal[] y = new decimal[count];
            for (int i = 0; i < count; i++)
            {
                x[i] = ToDecimal(ModbusToolkit.BytesToFloat(data, 4 + 8 * i));
                y[i] = ToDecimal(ModbusToolkit.BytesToFloat(data, 8 + 8 * i));
            }
            table.Update(x, y);
        }

        protected void WriteProcessInputSegments(ZENRETIX_InputTable table, int address, int quantity)
        {
            byte[] data = new byte[2 * quantity];
            decimal[] x = table.X;
            decimal[] y = table.Y;
            int count = Math.Min(x.Length, (quantity - 2) / 4);
            ModbusToolkit.UShortToBytes((ushort)count, data, 0);
            for (int i = 0; i < count; i++)
            {
                ModbusToolkit.FloatToBytes((float)x[i], data, 4 + 8 * i);
                ModbusToolkit.FloatToBytes((float)y[i], data, 8 + 8 * i);
            }
            WriteRegisters(address, quantity, data);
        }

        /// <summary>
        /// Reads the two-point resistance table: the corrected values of its two points, as floats
        /// at the two addresses. The points themselves are the caliber's bounds the table holds.
        /// </summary>
        protected void ReadResistanceInputSegments(ZENRETIX_InputTable table, int address1, int address2)
        {
            decimal[] y = new decimal[] { ToDecimal(ModbusToolkit.BytesToFloat(ReadRegisters(address1, 2), 0)), ToDecimal(ModbusToolkit.BytesToFloat(ReadRegisters(address2, 2), 0)) };
            table.Update(table.Size == 2 ? table.X : y, y);
        }

        protected void WriteResistanceInputSegments(ZENRETIX_InputTable table, int address1, int address2)
        {
            WriteOneFloat((float)table.GetY(0), address1);
            WriteOneFloat((float)table.GetY(1), address2);
        }

        /// <summary>
        /// The remapping area holds one entry per register, a byte in its low half.
        /// </summary>
        protected byte[] ReadRemappingRegisters(int address, int quantity)
        {
            byte[] data = ReadRegisters(address, quantity);
            byte[] entries = new byte[quantity];
            for (int i = 0; i < quantity; i++)
                entries[i] = data[2 * i + 1];
            return entries;
        }

        /// <summary>
        /// Writes the first quantity entries, one register each.
        /// </summary>
        protected void WriteRemappingRegisters(int address, int quantity, byte[] entries)
        {
            byte[] data = new byte[2 * quantity];
            for (int i = 0; i < quantity; i++)
                data[2 * i + 1] = entries[i];
            WriteRegisters(address, quantity, data);
        }

        private static decimal ToDecimal(float value)
        {
            return float.IsNaN(value) || float.IsInfinity(value) ? 0 : (decimal)value;
        }
        #endregion

        #region Requests
        /// <summary>
        /// Called before each new try of a failed request; the base drops what the link still
        /// holds.
        /// </summary>
        protected virtual void PrepareToRetryRequest(int currentTrial)
        {
            device.Connection.Flush();
        }

        /// <summary>
        /// Whether a failure goes straight to the caller instead of being tried again; only
        /// communication failures are tried again.
        /// </summary>
        protected virtual bool DontCatch(Exception e)
        {
            return !(e is IOException || e is TimeoutException);
        }

        private byte[] Request(byte[] pdu, int replyLength, bool retry)
        {
            for (int trial = 1; ; trial++)
            {
                try
                {
                    return Transact(device.Connection, (byte)device.ModbusAddressProperty.Value, pdu, replyLength);
                }
                catch (Exception e)
                {
                    if (!retry || trial >= Trials || DontCatch(e))
                        throw;
                }
                PrepareToRetryRequest(trial);
            }
        }

        /// <summary>
        /// Reads holding registers of the slave at that address, one try, without a device: what
        /// detection uses to read an identity block.
        /// </summary>
        public static byte[] ReadHoldingRegisters(InteractiveStream connection, byte address, int register, int quantity)
        {
            byte[] reply = Transact(connection, address, new byte[] { 0x03, (byte)(register >> 8), (byte)register, (byte)(quantity >> 8), (byte)quantity }, 5 + 2 * quantity);
            byte[] data = new byte[2 * quantity];
            Array.Copy(reply, 3, data, 0, data.Length);
            return data;
        }

        /// <summary>
        /// Sends one request and returns the reply of replyLength bytes. No reply, a bad CRC or a
        /// reply from elsewhere is an IOException, as is an exception reply of the device.
        /// </summary>
        private static byte[] Transact(InteractiveStream connection, byte address, byte[] pdu, int replyLength)
        {
            byte[] frame = Frame(address, pdu);
            lock (connection)
            {
                if (!connection.SendBytes(frame, 0, frame.Length))
                    throw new IOException("Modbus request not sent: " + connection.LastError);
                List<byte> reply = new List<byte>();
                while (reply.Count < (reply.Count >= 2 && (reply[1] & 0x80) != 0 ? 5 : replyLength))
                {
                    byte[] part = connection.RecvBytes();
                    if (part == null || part.Length == 0)
                        throw new IOException("No Modbus reply: " + connection.LastError);
                    reply.AddRange(part);
                }
                byte[] bytes = reply.ToArray();
                if (Crc16(bytes, bytes.Length - 2) != (bytes[bytes.Length - 2] | bytes[bytes.Length - 1] << 8) || bytes[0] != address || (bytes[1] & 0x7F) != pdu[0])
                    throw new IOException("Bad Modbus reply");
                if ((bytes[1] & 0x80) != 0)
                    throw new IOException("Modbus exception " + bytes[2]);
                return bytes;
            }
        }

        /// <summary>
        /// The RTU frame: slave address, the request, and the CRC-16 low byte first.
        /// </summary>
        internal static byte[] Frame(byte address, byte[] pdu)
        {
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = address;
            Array.Copy(pdu, 0, frame, 1, pdu.Length);
            int crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }

        /// <summary>
        /// CRC-16/MODBUS: reflected polynomial 0xA001, starting from 0xFFFF.
        /// </summary>
        private static int Crc16(byte[] data, int length)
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
        #endregion
    }
}

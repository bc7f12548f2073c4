using System;
using System.Text;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Conversions between Modbus register bytes and values. Registers carry their high byte
    /// first, and a float spans two registers, high word first.
    /// </summary>
    public static class ModbusToolkit
    {
        public static float BytesToFloat(byte[] data, int offset)
        {
            byte[] bytes = new byte[] { data[offset + 3], data[offset + 2], data[offset + 1], data[offset] };
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToSingle(bytes, 0);
        }

        public static void FloatToBytes(float value, byte[] data, int offset)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            Array.Copy(bytes, 0, data, offset, 4);
        }

        public static ushort BytesToUShort(byte[] data, int offset)
        {
            return (ushort)(data[offset] << 8 | data[offset + 1]);
        }

        public static void UShortToBytes(ushort value, byte[] data, int offset)
        {
            data[offset] = (byte)(value >> 8);
            data[offset + 1] = (byte)value;
        }

        /// <summary>
        /// The ASCII text of a fixed-length field; NUL bytes read as spaces, so an unwritten field
        /// trims to an empty string.
        /// </summary>
        public static string BytesToString(byte[] data, int offset, int length)
        {
            return Encoding.ASCII.GetString(data, offset, length).Replace('\0', ' ');
        }
    }
}

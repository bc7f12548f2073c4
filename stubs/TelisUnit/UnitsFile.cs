// Stand-in helper: reads the plain text file that describes the simulated TELIS units (see
// stubs/units.txt for an example).
//
// Format, one statement per line; blank lines and lines starting with '#' are ignored:
//   unit <description>           starts a unit; the rest of the line is its FTDI description,
//                                which must contain "TELIS"
//   usb <vid> <pid>              USB vendor and product IDs
//   name <text>                  USB device name (rest of the line)
//   symbolic <text>              USB symbolic name (rest of the line)
//   address <n>                  Modbus slave address (default 1)
//   baud <n>                     serial speed (default 9600)
//   reg <register> <w> <w> ...   words stored from that register on
//   float <register> <value>     an IEEE-754 single in two registers, high word first
//   coilonly <register> ...      registers the unit takes by coils only, not by a register write
// Numbers are decimal, or hexadecimal with 0x; float values use a '.' decimal point.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TelisSimulation
{
	/// <summary>
	/// Parser of the units file.
	/// </summary>
	public static class UnitsFile
	{
		/// <summary>
		/// The units the file describes; a malformed line throws a FormatException naming it.
		/// </summary>
		public static List<TelisUnit> Read(string file)
		{
			List<TelisUnit> units = new List<TelisUnit>();
			TelisUnit unit = null;
			string[] lines = File.ReadAllLines(file);
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				int space = line.IndexOfAny(new char[] { ' ', '\t' });
				string key = space < 0 ? line : line.Substring(0, space);
				string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
				string[] words = rest.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				try
				{
					if (key == "unit")
					{
						if (rest.IndexOf("TELIS", StringComparison.Ordinal) < 0)
							throw new FormatException("the description must contain TELIS");
						unit = new TelisUnit { Description = rest, Address = 1, Baudrate = 9600 };
						units.Add(unit);
						continue;
					}
					if (unit == null)
						throw new FormatException("'" + key + "' before the first unit");
					switch (key)
					{
						case "usb":
							unit.Vid = Number(words[0]);
							unit.Pid = Number(words[1]);
							break;
						case "name":
							unit.UsbName = rest;
							break;
						case "symbolic":
							unit.SymbolicName = rest;
							break;
						case "address":
							unit.Address = checked((byte)Number(words[0]));
							break;
						case "baud":
							unit.Baudrate = checked((uint)Number(words[0]));
							break;
						case "reg":
							for (int i = 1; i < words.Length; i++)
								unit.Registers[Number(words[0]) + i - 1] = checked((ushort)Number(words[i]));
							break;
						case "float":
							unit.SetFloat(Number(words[0]), float.Parse(words[1], CultureInfo.InvariantCulture));
							break;
						case "coilonly":
							foreach (string word in words)
								unit.CoilOnlyRegisters.Add(Number(word));
							break;
						default:
							throw new FormatException("unknown statement '" + key + "'");
					}
				}
				catch (Exception x) when (x is FormatException || x is IndexOutOfRangeException || x is OverflowException)
				{
					throw new FormatException(file + ":" + (n + 1) + ": " + x.Message, x);
				}
			}
			return units;
		}

		private static int Number(string text)
		{
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return int.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}

// Stand-in for the USB bus the TELIS units are plugged into: the list of attached simulated
// units both driver stand-ins (FTD2XX_NET, LibUsbDotNet) enumerate. No unit is built in: they come
// from the units file named by the environment variable TELIS_UNITS, or from a test.
using System;
using System.Collections.Generic;

namespace TelisSimulation
{
	/// <summary>
	/// The attached units. The file named by TELIS_UNITS is read at the first use; Load, Add,
	/// Remove and Clear change the set afterwards.
	/// </summary>
	public static class TelisBus
	{
		private static List<TelisUnit> units;
		private static readonly object sync = new object();

		/// <summary>
		/// A copy of the attached units, in plug-in order.
		/// </summary>
		public static List<TelisUnit> Units
		{
			get
			{
				lock (sync)
					return new List<TelisUnit>(Attached);
			}
		}

		public static bool IsAttached(TelisUnit unit)
		{
			lock (sync)
				return Attached.Contains(unit);
		}

		/// <summary>
		/// Plugs in a unit.
		/// </summary>
		public static void Add(TelisUnit unit)
		{
			lock (sync)
				Attached.Add(unit);
		}

		/// <summary>
		/// Unplugs a unit: handles still open on it fail from then on.
		/// </summary>
		public static void Remove(TelisUnit unit)
		{
			lock (sync)
				Attached.Remove(unit);
		}

		public static void Clear()
		{
			lock (sync)
				units = new List<TelisUnit>();
		}

		/// <summary>
		/// Replaces the attached units with those of a units file.
		/// </summary>
		public static void Load(string file)
		{
			List<TelisUnit> read = UnitsFile.Read(file);
			lock (sync)
				units = read;
		}

		private static List<TelisUnit> Attached
		{
			get
			{
				if (units == null)
				{
					string file = Environment.GetEnvironmentVariable("TELIS_UNITS");
					units = String.IsNullOrEmpty(file) ? new List<TelisUnit>() : UnitsFile.Read(file);
				}
				return units;
			}
		}
	}
}

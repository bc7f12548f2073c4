using System.Globalization;
using System.Linq;
using System.Text;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A table of points: X[i] gives Y[i]. Segment tables and the Modbus remapping are tables.
	/// </summary>
	public class InteractiveTable : InteractiveProperty
	{
		private decimal[] x = new decimal[0];
		private decimal[] y = new decimal[0];

		public InteractiveTable(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		public decimal[] X
		{
			get { return (decimal[])x.Clone(); }
		}

		public decimal[] Y
		{
			get { return (decimal[])y.Clone(); }
		}

		/// <summary>
		/// The number of points.
		/// </summary>
		public int Size
		{
			get { return x.Length; }
		}

		public decimal GetY(int index)
		{
			return y[index];
		}

		/// <summary>
		/// Takes copies of both arrays, which must be as long as each other.
		/// </summary>
		public void Update(decimal[] x, decimal[] y)
		{
			Updated(Store(x, y));
		}

		public void Write(decimal[] x, decimal[] y)
		{
			Written(Store(x, y));
		}

		private bool Store(decimal[] x, decimal[] y)
		{
			bool changed = !this.x.SequenceEqual(x) || !this.y.SequenceEqual(y);
			this.x = (decimal[])x.Clone();
			this.y = (decimal[])y.Clone();
			return changed;
		}

		/// <summary>
		/// The points as "x:y" separated by ";".
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < x.Length; i++)
			{
				if (i > 0)
					text.Append(';');
				text.Append(x[i].ToString(CultureInfo.InvariantCulture)).Append(':').Append(y[i].ToString(CultureInfo.InvariantCulture));
			}
			return text.ToString();
		}

		public override string ToStorageText()
		{
			return ToString();
		}

		public override void UpdateFromStorageText(string text)
		{
			string[] points = text.Length == 0 ? new string[0] : text.Split(';');
			decimal[] px = new decimal[points.Length];
			decimal[] py = new decimal[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				string[] xy = points[i].Split(':');
				px[i] = decimal.Parse(xy[0], CultureInfo.InvariantCulture);
				py[i] = decimal.Parse(xy[1], CultureInfo.InvariantCulture);
			}
			Update(px, py);
		}
	}
}

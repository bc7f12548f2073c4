using System;
using System.Globalization;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A number the device stores in its own units (RawValue, the stored truth) and the user sees
	/// divided by a scale: Value = RawValue / Scale. The scale comes from FixedScale, else from
	/// OutputScales[column], else from ScalesGrid[row, column], else 1, and is multiplied by
	/// 10^decimals when DecimalsSensitive. Row, column and decimals come from the callbacks the
	/// owning component sets; a cell out of range gives 1. When they change, Value follows RawValue.
	/// </summary>
	public class ScalableValue : InteractiveDecimal
	{
		private decimal rawValue;

		public ScalableValue(object owner, string name, bool isReadOnly)
			: base(owner, name, isReadOnly)
		{
		}

		/// <summary>
		/// Factors by [input type row, caliber index of the input that drives this value].
		/// </summary>
		public decimal[,] ScalesGrid { get; set; }

		/// <summary>
		/// Factors of an output's value drawn from an input: the same [type row, caliber index]
		/// grid as ScalesGrid.
		/// </summary>
		public decimal[,] InputScales
		{
			set { ScalesGrid = value; }
		}

		/// <summary>
		/// Factors by caliber index of the output that owns this value.
		/// </summary>
		public decimal[] OutputScales { get; set; }

		/// <summary>
		/// A scale that does not depend on any caliber; 0 for none.
		/// </summary>
		public decimal FixedScale { get; set; }

		/// <summary>
		/// When true, the scale also holds 10^(decimals of the driving input).
		/// </summary>
		public bool DecimalsSensitive { get; set; }

		/// <summary>
		/// Gives the grid row: the type code of the driving input.
		/// </summary>
		public Func<int> ScaleRow { get; set; }

		/// <summary>
		/// Gives the grid column or OutputScales index: the caliber index of the driving input or
		/// of the owning output.
		/// </summary>
		public Func<int> ScaleColumn { get; set; }

		/// <summary>
		/// Gives the decimals of the driving input.
		/// </summary>
		public Func<int> ScaleDecimals { get; set; }

		public decimal RawValue
		{
			get { return rawValue; }
		}

		public override decimal Value
		{
			get { return rawValue / Scale; }
		}

		public decimal Scale
		{
			get
			{
				decimal scale = 1;
				int column = ScaleColumn == null ? -1 : ScaleColumn();
				if (FixedScale != 0)
					scale = FixedScale;
				else if (OutputScales != null)
				{
					if (column >= 0 && column < OutputScales.Length)
						scale = OutputScales[column];
				}
				else if (ScalesGrid != null)
				{
					int row = ScaleRow == null ? -1 : ScaleRow();
					if (row >= 0 && row < ScalesGrid.GetLength(0) && column >= 0 && column < ScalesGrid.GetLength(1))
						scale = ScalesGrid[row, column];
				}
				if (DecimalsSensitive && ScaleDecimals != null)
					for (int i = ScaleDecimals(); i > 0; i--)
						scale *= 10;
				return scale;
			}
		}

		/// <summary>
		/// Updates from device units. A value no decimal can hold (NaN, infinity) keeps the last
		/// value and marks it invalid; a finite value leaves Valid as it is.
		/// </summary>
		public void RawUpdate(float rawValue)
		{
			if (float.IsNaN(rawValue) || float.IsInfinity(rawValue) || Math.Abs(rawValue) > 7.9e28f)
				Valid = false;
			else
				RawUpdate((decimal)rawValue);
		}

		public void RawUpdate(int rawValue)
		{
			RawUpdate((decimal)rawValue);
		}

		public void RawUpdate(decimal rawValue)
		{
			bool changed = this.rawValue != rawValue;
			this.rawValue = rawValue;
			Updated(changed);
		}

		public void Write(float value)
		{
			Write((decimal)value);
		}

		/// <summary>
		/// Tells the listeners that Value moved because the scale changed.
		/// </summary>
		public void Rescale()
		{
			OnPropertyChanged();
		}

		protected override bool Store(decimal value)
		{
			decimal raw = value * Scale;
			bool changed = rawValue != raw;
			rawValue = raw;
			return changed;
		}

		public override string ToStorageText()
		{
			return rawValue.ToString(CultureInfo.InvariantCulture);
		}

		public override void UpdateFromStorageText(string text)
		{
			RawUpdate(decimal.Parse(text, CultureInfo.InvariantCulture));
		}
	}
}

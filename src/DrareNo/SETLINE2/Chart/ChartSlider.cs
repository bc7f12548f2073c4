using System.Drawing;

namespace DrareNo.SETLINE2.Chart
{
	/// <summary>
	/// A horizontal line across a chart at a value, such as the minimum or maximum reached.
	/// </summary>
	public class ChartSlider
	{
		private decimal? value;

		/// <summary>
		/// The chart drawing this slider, set by ChartView.Add.
		/// </summary>
		internal ChartView View { get; set; }

		/// <summary>
		/// The pen the line is drawn with; no line is drawn without one.
		/// </summary>
		public Pen LinePen { get; set; }

		/// <summary>
		/// The value the line stands at, in the chart's unit; null hides the line.
		/// </summary>
		public decimal? Value
		{
			get { return value; }
			set
			{
				this.value = value;
				if (View != null)
					View.Invalidate();
			}
		}
	}
}

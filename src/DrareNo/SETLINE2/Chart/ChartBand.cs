using System.Drawing;

namespace DrareNo.SETLINE2.Chart
{
	/// <summary>
	/// The area between two sliders, filled behind the curve.
	/// </summary>
	public class ChartBand
	{
		public ChartBand(ChartSlider lower, ChartSlider upper)
		{
			Lower = lower;
			Upper = upper;
		}

		public ChartSlider Lower { get; private set; }

		public ChartSlider Upper { get; private set; }

		/// <summary>
		/// The brush the band is filled with; nothing is filled without one.
		/// </summary>
		public Brush Brush { get; set; }
	}
}

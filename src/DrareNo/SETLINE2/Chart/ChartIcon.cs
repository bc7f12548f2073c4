using System.Drawing;

namespace DrareNo.SETLINE2.Chart
{
	/// <summary>
	/// An image drawn at the right end of a slider, naming what the slider shows.
	/// </summary>
	public class ChartIcon
	{
		public ChartIcon(ChartSlider slider)
		{
			Slider = slider;
		}

		public ChartSlider Slider { get; private set; }

		/// <summary>
		/// The image; nothing is drawn without one.
		/// </summary>
		public Image Icon { get; set; }
	}
}

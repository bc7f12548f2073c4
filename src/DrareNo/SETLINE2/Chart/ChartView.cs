using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Chart
{
	/// <summary>
	/// Draws recorded values against time, x being seconds since the start. An entry without a value
	/// is a break: the line stops there and starts again at the next value. Sliders (horizontal lines),
	/// icons at their right ends and bands between two sliders are drawn with the curve. Only the last
	/// Window seconds are shown; every entry stays recorded.
	/// </summary>
	public class ChartView : Control
	{
		private const int Gap = 4;
		private const int IconSize = 16;

		private readonly List<decimal> times = new List<decimal>();
		private readonly List<decimal?> values = new List<decimal?>();
		private readonly List<ChartSlider> sliders = new List<ChartSlider>();
		private readonly List<ChartIcon> icons = new List<ChartIcon>();
		private readonly List<ChartBand> bands = new List<ChartBand>();
		private string title = "";
		private string xTitle = "";
		private string unit = "";
		private decimal window;

		public ChartView()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			ForeColor = Color.Black;
			Size = new Size(400, 200);
		}

		#region Texts and window

		/// <summary>
		/// The text above the chart.
		/// </summary>
		public string Title
		{
			get { return title; }
			set { title = value ?? ""; Invalidate(); }
		}

		/// <summary>
		/// The text under the time axis.
		/// </summary>
		public string XTitle
		{
			get { return xTitle; }
			set { xTitle = value ?? ""; Invalidate(); }
		}

		/// <summary>
		/// The unit of the values, written above the value axis.
		/// </summary>
		public string Unit
		{
			get { return unit; }
			set { unit = value ?? ""; Invalidate(); }
		}

		/// <summary>
		/// Seconds shown, ending at the last entry (from 0 until that much time is recorded);
		/// 0 shows every entry.
		/// </summary>
		public decimal Window
		{
			get { return window; }
			set { window = value; Invalidate(); }
		}

		#endregion

		#region Recorded entries

		/// <summary>
		/// Records a value at t seconds.
		/// </summary>
		public void AddPoint(decimal t, decimal value)
		{
			times.Add(t);
			values.Add(value);
			Invalidate();
		}

		/// <summary>
		/// Records a break at t seconds: an entry without a value, where the line stops.
		/// </summary>
		public void AddBreak(decimal t)
		{
			times.Add(t);
			values.Add(null);
			Invalidate();
		}

		/// <summary>
		/// Drops every recorded entry.
		/// </summary>
		public void Clear()
		{
			times.Clear();
			values.Clear();
			Invalidate();
		}

		/// <summary>
		/// The number of recorded entries, breaks included.
		/// </summary>
		public int PointsCount
		{
			get { return times.Count; }
		}

		/// <summary>
		/// The time in seconds of the entry at index.
		/// </summary>
		public decimal GetTimestamp(int index)
		{
			return times[index];
		}

		/// <summary>
		/// The value of the entry at index, null for a break.
		/// </summary>
		public decimal? GetValue(int index)
		{
			return values[index];
		}

		#endregion

		#region Parts

		/// <summary>
		/// Draws the slider's line; the chart repaints when its value changes.
		/// </summary>
		public void Add(ChartSlider slider)
		{
			slider.View = this;
			sliders.Add(slider);
			Invalidate();
		}

		/// <summary>
		/// Draws the icon right of the plot, level with its slider.
		/// </summary>
		public void Add(ChartIcon icon)
		{
			icons.Add(icon);
			Invalidate();
		}

		/// <summary>
		/// Fills the band between its two sliders, behind the sliders and the curve.
		/// </summary>
		public void Add(ChartBand band)
		{
			bands.Add(band);
			Invalidate();
		}

		#endregion

		#region Drawing

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);

			// Time range: the window ending at the last entry, or every entry.
			double xMax = times.Count > 0 ? (double)times[times.Count - 1] : 0;
			double xMin;
			if (window > 0)
			{
				double first = times.Count > 0 ? (double)times[0] : 0;
				xMax = Math.Max(xMax, first + (double)window);
				xMin = xMax - (double)window;
			}
			else
			{
				xMin = times.Count > 0 ? (double)times[0] : 0;
				xMax = Math.Max(xMax, xMin + 1);
			}

			// Value range: the shown values and the sliders, widened to whole steps.
			double yMin = double.MaxValue, yMax = double.MinValue;
			for (int i = 0; i < times.Count; i++)
				if (values[i].HasValue && (double)times[i] >= xMin)
					Extend(ref yMin, ref yMax, (double)values[i].Value);
			foreach (ChartSlider s in sliders)
				if (s.Value.HasValue)
					Extend(ref yMin, ref yMax, (double)s.Value.Value);
			if (yMin > yMax)
			{
				yMin = 0;
				yMax = 1;
			}
			else if (yMin == yMax)
			{
				double d = Math.Abs(yMin) > 1 ? Math.Abs(yMin) / 10 : 1;
				yMin -= d;
				yMax += d;
			}
			// A margin of a tenth of the span keeps the extreme values and lines off the frame.
			double margin = (yMax - yMin) / 10;
			yMin -= margin;
			yMax += margin;
			double yStep = NiceStep(yMax - yMin);
			yMin = Math.Floor(yMin / yStep) * yStep;
			yMax = Math.Ceiling(yMax / yStep) * yStep;
			double xStep = NiceStep(xMax - xMin);
			string yFormat = "F" + Math.Max(0, -(int)Math.Floor(Math.Log10(yStep)));

			using (Font bold = new Font(Font, FontStyle.Bold))
			using (Brush text = new SolidBrush(ForeColor))
			using (Pen axis = new Pen(ForeColor))
			using (Pen grid = new Pen(Color.Gainsboro))
			using (Pen curve = new Pen(ForeColor, 1.5f))
			using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center })
			{
				int lineHeight = Font.Height;
				float yLabelWidth = Math.Max(g.MeasureString(yMin.ToString(yFormat), Font).Width,
					g.MeasureString(yMax.ToString(yFormat), Font).Width);
				Rectangle plot = Rectangle.FromLTRB((int)yLabelWidth + 2 * Gap, bold.Height + lineHeight + 2 * Gap,
					Width - IconSize - 2 * Gap, Height - 2 * lineHeight - 2 * Gap);
				if (plot.Width <= 0 || plot.Height <= 0)
					return;

				// Texts: title centred on top, unit top left over the value axis, time title under the axis.
				g.DrawString(title, bold, text, new RectangleF(0, Gap, Width, bold.Height), centred);
				g.DrawString(unit, Font, text, Gap, Gap);
				g.DrawString(xTitle, Font, text, new RectangleF(0, Height - lineHeight - Gap, Width, lineHeight), centred);

				Func<double, float> X = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
				Func<double, float> Y = y => plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);

				// Grid and tick labels.
				for (double y = yMin; y <= yMax + yStep / 2; y += yStep)
				{
					g.DrawLine(grid, plot.Left, Y(y), plot.Right, Y(y));
					string s = y.ToString(yFormat);
					g.DrawString(s, Font, text, plot.Left - Gap - g.MeasureString(s, Font).Width, Y(y) - lineHeight / 2);
				}
				for (double x = Math.Ceiling(xMin / xStep) * xStep; x <= xMax + xStep / 1000; x += xStep)
				{
					g.DrawLine(grid, X(x), plot.Top, X(x), plot.Bottom);
					g.DrawString(x.ToString("0.###"), Font, text, new RectangleF(X(x) - 40, plot.Bottom + Gap / 2, 80, lineHeight), centred);
				}

				// Bands, sliders and the curve, clipped to the plot.
				g.SetClip(plot);
				foreach (ChartBand b in bands)
					if (b.Brush != null && b.Lower.Value.HasValue && b.Upper.Value.HasValue)
					{
						float top = Y((double)Math.Max(b.Lower.Value.Value, b.Upper.Value.Value));
						float bottom = Y((double)Math.Min(b.Lower.Value.Value, b.Upper.Value.Value));
						g.FillRectangle(b.Brush, plot.Left, top, plot.Width, Math.Max(1, bottom - top));
					}
				foreach (ChartSlider s in sliders)
					if (s.LinePen != null && s.Value.HasValue)
						g.DrawLine(s.LinePen, plot.Left, Y((double)s.Value.Value), plot.Right, Y((double)s.Value.Value));

				// One polyline per run of values between breaks; the entry before the window is
				// kept so the line enters from the left edge.
				List<PointF> run = new List<PointF>();
				int start = 0;
				while (start + 1 < times.Count && (double)times[start + 1] < xMin)
					start++;
				for (int i = start; i <= times.Count; i++)
				{
					if (i < times.Count && values[i].HasValue)
					{
						run.Add(new PointF(X((double)times[i]), Y((double)values[i].Value)));
						continue;
					}
					if (run.Count > 1)
						g.DrawLines(curve, run.ToArray());
					else if (run.Count == 1)
						g.FillRectangle(text, run[0].X - 1.5f, run[0].Y - 1.5f, 3, 3);
					run.Clear();
				}
				g.ResetClip();

				g.DrawRectangle(axis, plot);
				foreach (ChartIcon icon in icons)
					if (icon.Icon != null && icon.Slider.Value.HasValue)
						g.DrawImage(icon.Icon, plot.Right + Gap / 2, Y((double)icon.Slider.Value.Value) - IconSize / 2, IconSize, IconSize);
			}
		}

		private static void Extend(ref double min, ref double max, double v)
		{
			min = Math.Min(min, v);
			max = Math.Max(max, v);
		}

		/// <summary>
		/// A step of 1, 2 or 5 times a power of ten giving about five divisions of range.
		/// </summary>
		private static double NiceStep(double range)
		{
			double raw = range / 5;
			double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double n = raw / magnitude;
			return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * magnitude;
		}

		#endregion
	}
}

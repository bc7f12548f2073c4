using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DrareNo.SETLINE2.Chart;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// One chart of a supervision panel: records the sampled value at each UpdateChart, a gap at
    /// each BreakChart, and writes its entries to the report's charts table under ReportKey. Built
    /// with a minimum and a maximum, it also draws them as two lines with icons and a band, and
    /// records them beside each entry (ReportKey_min, ReportKey_max).
    /// Every call to UpdateChart or BreakChart records exactly one entry, so entry i of every chart
    /// of a panel belongs to the same sample.
    /// </summary>
    public abstract class SupervInputPrototype
    {
        private readonly ScalableValue value;
        private readonly ScalableValue minimum;
        private readonly ScalableValue maximum;
        private readonly List<decimal?> minimums = new List<decimal?>();
        private readonly List<decimal?> maximums = new List<decimal?>();

        protected ChartView supervChartView;
        protected ChartSlider minimumSlider;
        protected ChartSlider maximumSlider;
        protected ChartIcon minIcon;
        protected ChartIcon maxIcon;
        protected ChartBand minMaxBand;

        /// <param name="value">The value sampled unless InputValueProperty says otherwise.</param>
        public SupervInputPrototype(ScalableValue value)
        {
            this.value = value;
            CreateView();
        }

        public SupervInputPrototype(ScalableValue value, ScalableValue minimum, ScalableValue maximum)
            : this(value)
        {
            this.minimum = minimum;
            this.maximum = maximum;
            CreateMinMax();
        }

        /// <summary>
        /// The value each sample reads. Read at sampling only: overrides may use fields their
        /// constructor sets after this one's.
        /// </summary>
        protected virtual ScalableValue InputValueProperty
        {
            get { return value; }
        }

        /// <summary>
        /// The column of the report's charts table this chart fills.
        /// </summary>
        protected abstract string ReportKey { get; }

        public ChartView ChartView
        {
            get { return supervChartView; }
        }

        /// <summary>
        /// Creates the chart; overrides give it its titles.
        /// </summary>
        protected virtual void CreateView()
        {
            supervChartView = new ChartView();
        }

        /// <summary>
        /// Creates the minimum and maximum lines, their icons and the band between them; overrides
        /// give them pens, images and a brush.
        /// </summary>
        protected virtual void CreateMinMax()
        {
            minimumSlider = new ChartSlider();
            maximumSlider = new ChartSlider();
            minIcon = new ChartIcon(minimumSlider);
            maxIcon = new ChartIcon(maximumSlider);
            minMaxBand = new ChartBand(minimumSlider, maximumSlider);
            supervChartView.Add(minMaxBand);
            supervChartView.Add(minimumSlider);
            supervChartView.Add(maximumSlider);
            supervChartView.Add(minIcon);
            supervChartView.Add(maxIcon);
        }

        public virtual void UpdateUnit(string unit)
        {
            supervChartView.Unit = unit;
        }

        /// <summary>
        /// Drops every recorded entry and shows the last window seconds from now on.
        /// </summary>
        public void Start(decimal period_s, decimal window)
        {
            Clear();
            supervChartView.Window = window;
        }

        public void Clear()
        {
            supervChartView.Clear();
            minimums.Clear();
            maximums.Clear();
        }

        /// <summary>
        /// Records the sampled value at t seconds; an invalid value is recorded as a gap.
        /// </summary>
        public void UpdateChart(decimal t)
        {
            ScalableValue v = InputValueProperty;
            if (v.Valid)
                supervChartView.AddPoint(t, v.Value);
            else
                supervChartView.AddBreak(t);
            if (minimum != null)
            {
                minimumSlider.Value = ValueOf(minimum);
                maximumSlider.Value = ValueOf(maximum);
                minimums.Add(minimumSlider.Value);
                maximums.Add(maximumSlider.Value);
            }
        }

        /// <summary>
        /// Records a gap at t seconds, when the device did not answer.
        /// </summary>
        public void BreakChart(decimal t)
        {
            supervChartView.AddBreak(t);
            if (minimum != null)
            {
                minimums.Add(null);
                maximums.Add(null);
            }
        }

        /// <summary>
        /// The number of recorded entries, gaps included.
        /// </summary>
        public int PointsCount
        {
            get { return supervChartView.PointsCount; }
        }

        /// <summary>
        /// The time of entry index, in seconds since the start.
        /// </summary>
        public decimal GetTimestamp(int index)
        {
            return supervChartView.GetTimestamp(index);
        }

        /// <summary>
        /// Writes entry index into the row as invariant-culture numbers, empty for a gap.
        /// </summary>
        public void UpdateReport(ReportGroup row, int index)
        {
            row.SetValue(ReportKey, Text(supervChartView.GetValue(index)));
            if (minimum != null)
            {
                row.SetValue(ReportKey + "_min", Text(minimums[index]));
                row.SetValue(ReportKey + "_max", Text(maximums[index]));
            }
        }

        /// <summary>
        /// Shows the current value; empty while it is invalid.
        /// </summary>
        public void UpdateValue(TextBox value)
        {
            value.Text = Display(InputValueProperty);
        }

        public void UpdateValue(TextBox value, TextBox minimum, TextBox maximum)
        {
            UpdateValue(value);
            minimum.Text = Display(this.minimum);
            maximum.Text = Display(this.maximum);
        }

        public void Dispose()
        {
            supervChartView.Dispose();
        }

        private static decimal? ValueOf(ScalableValue v)
        {
            return v.Valid ? v.Value : (decimal?)null;
        }

        private static string Text(decimal? v)
        {
            return v.HasValue ? v.Value.ToString(CultureInfo.InvariantCulture) : "";
        }

        private static string Display(ScalableValue v)
        {
            return v.Valid ? v.Value.ToString(CultureInfo.CurrentCulture) : "";
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DrareNo.SETLINE2.Chart;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Base of the supervision panels. Once started, it polls its device at a period: the live
    /// values are read off the UI thread, then shown (UpdateCurrentValues) and sampled into the
    /// charts (UpdateCharts) on the UI thread, or a gap is marked (Break) when the device did not
    /// answer. A poll still waiting for the device makes the next ones wait. The charts
    /// GetChartViews gives are laid out below the panel's other controls, as many side by side as
    /// the width holds. The panel hooks itself to the device (RegisterEvents, InputsCount_SYNC,
    /// OnLoad) once its window exists, since the subclasses' handlers post to it.
    /// </summary>
    public class ZENRETIX_SupervisionPanel : UserControl
    {
        private const int ChartHeight = 220;
        private const int ChartMinimumWidth = 320;
        private const int ChartMargin = 3;

        private readonly ZENRETIX_ModbusBasedDevice device;
        private List<ChartView> charts = new List<ChartView>();
        private System.Windows.Forms.Timer timer;
        private bool registered;
        private bool polling;

        /// <summary>
        /// For the designer: a panel without a device.
        /// </summary>
        public ZENRETIX_SupervisionPanel()
        {
        }

        public ZENRETIX_SupervisionPanel(ZENRETIX_ModbusBasedDevice device)
        {
            this.device = device;
        }

        /// <summary>
        /// When the last Start or Clear happened: the charts' time 0.
        /// </summary>
        public DateTime StartTime { get; private set; }

        #region Hooks of the subclasses
        /// <summary>
        /// Subscribes to the device's events; overrides call this first.
        /// </summary>
        protected virtual void RegisterEvents()
        {
        }

        /// <summary>
        /// Unsubscribes what RegisterEvents subscribed, when the panel is disposed, so the device
        /// keeps no closed panel; overrides call this first.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
        }

        /// <summary>
        /// Shows the sections of the inputs the device has now; runs on the UI thread.
        /// </summary>
        protected virtual void InputsCount_SYNC(object sender)
        {
        }

        /// <summary>
        /// Runs once the panel is hooked to the device; overrides call this first.
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        /// <summary>
        /// The charts to lay out, for the inputs the device has now.
        /// </summary>
        [Obsolete]
        protected virtual List<ChartView> GetChartViews()
        {
            return new List<ChartView>();
        }

        /// <summary>
        /// Shows the values the last poll read; runs on the UI thread.
        /// </summary>
        protected virtual void UpdateCurrentValues()
        {
        }

        /// <summary>
        /// Samples the values the last poll read into every chart; runs on the UI thread.
        /// </summary>
        protected virtual void UpdateCharts(DateTime startTime)
        {
        }

        /// <summary>
        /// Marks a gap in every chart, the device having not answered; runs on the UI thread.
        /// </summary>
        protected virtual void Break(DateTime startTime)
        {
        }

        /// <summary>
        /// Writes the recorded samples and the device's configuration into the report.
        /// </summary>
        public virtual void GenerateReport(AbstractFileReport report, DateTime startTime)
        {
        }
        #endregion

        #region Polling
        /// <summary>
        /// Starts polling every period_s seconds, the charts showing the last window seconds, time
        /// 0 being now; overrides start their charts after this.
        /// </summary>
        public virtual void Start(decimal period_s, decimal window)
        {
            Stop();
            StartTime = DateTime.Now;
            timer = new System.Windows.Forms.Timer();
            timer.Interval = Math.Max(1, (int)(period_s * 1000));
            timer.Tick += timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Stops polling; a poll under way is not shown.
        /// </summary>
        public void Stop()
        {
            if (timer == null)
                return;
            timer.Dispose();
            timer = null;
        }

        /// <summary>
        /// Restarts the time at 0; overrides drop their charts' samples after this.
        /// </summary>
        public virtual void Clear()
        {
            StartTime = DateTime.Now;
        }

        /// <summary>
        /// One poll as the timer makes them, but on the calling (UI) thread: reads the device's live
        /// values and shows and samples them, or marks a gap when the device does not answer.
        /// Does nothing visible unless started.
        /// </summary>
        public void Poll()
        {
            ShowPoll(ReadDevice());
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (polling)
                return;
            polling = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                bool answered = ReadDevice();
                if (BeginInvoke((MethodInvoker)delegate { polling = false; ShowPoll(answered); }) == null)
                    polling = false;
            });
        }

        private bool ReadDevice()
        {
            try
            {
                device.Mapping.ReadAllVariables();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        private void ShowPoll(bool answered)
        {
            if (timer == null)
                return;
            if (answered)
            {
                UpdateCurrentValues();
                UpdateCharts(StartTime);
            }
            else
                Break(StartTime);
        }

        /// <summary>
        /// Posts the call to the UI thread; dropped (null) when the panel has no window, as once
        /// it is disposed: a poll may end after it.
        /// </summary>
        public new IAsyncResult BeginInvoke(Delegate method)
        {
            try
            {
                return base.BeginInvoke(method);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Hooks the panel to the device, once: its events, the input sections, the charts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (device == null || registered)
                return;
            registered = true;
            RegisterEvents();
            device.Identity.AnalogInputsCountProperty.PropertyUpdated += AnalogInputsCount_PropertyUpdated;
            InputsCount_SYNC(this);
            ShowCharts();
            OnLoad();
        }

        void AnalogInputsCount_PropertyUpdated(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { AnalogInputsCount_PropertyUpdated(sender, e); });
                return;
            }
            InputsCount_SYNC(sender);
            ShowCharts();
        }

        private void ShowCharts()
        {
            foreach (ChartView chart in charts)
                Controls.Remove(chart);
            charts = GetChartViews();
            foreach (ChartView chart in charts)
                Controls.Add(chart);
            PerformLayout();
        }

        /// <summary>
        /// Fits the flow panel's height to its visible controls; the charts below follow it.
        /// </summary>
        protected void FixPanelHeight(FlowLayoutPanel panel)
        {
            int height = panel.Padding.Vertical;
            foreach (Control control in panel.Controls)
                if (control.Visible)
                    height += control.Height + control.Margin.Vertical;
            panel.Height = height;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            LayoutCharts();
            base.OnLayout(e);
        }

        /// <summary>
        /// Places the charts in rows below the other controls, each at least ChartMinimumWidth
        /// wide, together filling the width.
        /// </summary>
        private void LayoutCharts()
        {
            int top = DisplayRectangle.Top;
            foreach (Control control in Controls)
                if (!(control is ChartView && charts.Contains((ChartView)control)))
                    top = Math.Max(top, control.Bottom);
            // The room of a vertical scroll bar is kept free, so that the charts never call for a
            // horizontal one.
            int room = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            int columns = Math.Max(1, room / ChartMinimumWidth);
            int width = Math.Max(ChartMinimumWidth, room / columns);
            for (int i = 0; i < charts.Count; i++)
                charts[i].SetBounds(DisplayRectangle.Left + i % columns * width + ChartMargin, top + i / columns * ChartHeight + ChartMargin,
                    width - 2 * ChartMargin, ChartHeight - 2 * ChartMargin);
        }
        #endregion

        /// <summary>
        /// Drops the charts; overrides release their own first.
        /// </summary>
        protected virtual void DisposeCharts()
        {
            foreach (ChartView chart in charts)
            {
                Controls.Remove(chart);
                chart.Dispose();
            }
            charts.Clear();
        }

        /// <summary>
        /// Stops polling, lets go of the device and drops the charts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && device != null)
            {
                Stop();
                if (registered)
                {
                    UnregisterEvents();
                    device.Identity.AnalogInputsCountProperty.PropertyUpdated -= AnalogInputsCount_PropertyUpdated;
                }
                registered = false;
                DisposeCharts();
            }
            base.Dispose(disposing);
        }
    }
}

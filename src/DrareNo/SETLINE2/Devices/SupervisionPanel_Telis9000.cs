/*
 * Shows one device's measured inputs, calculated channel, alarm relays and analog outputs as live
 * charts, text boxes and alarm links, and writes the sampled history to a report. InitializeCharts
 * builds one chart prototype per channel the device reports. Start, Clear, Break, UpdateCharts,
 * GenerateReport and DisposeCharts then walk that same set under the same count guards. Each chart
 * therefore holds the same number of points, and a report row can read point i from every chart.
 * RegisterEvents subscribes to device value, offset, caliber, alarm and output-caliber changes and
 * calls most handlers once at once to fill the UI. Handlers that may run off the UI thread go
 * through BeginInvoke before touching controls. Separator controls open and close the channel
 * panels and refit the flow layout's height.
 */
using DrareNo.SETLINE2.Chart;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Supervision panel for the TELIS 9000: two measured inputs, one calculated channel, up to
    /// four alarm relays and two analog outputs, each plotted by a prototype that also writes its
    /// report column.
    /// </summary>
    public class SupervisionPanel_Telis9000 : ZENRETIX_SupervisionPanel
    {
        /// <summary>
        /// The device this panel shows. It is set once in the device constructor, and every
        /// handler, chart and report step reads its counts and channels through this field.
        /// </summary>
        readonly ZENRETIX_TELIS_9000_A telis;

        /// <summary>
        /// Shared by all instances and built with the UI culture of the thread that first touches
        /// this type. Later culture changes do not affect it.
        /// </summary>
        protected static readonly TRANSLATIONS.Trad m_traduction = new TRANSLATIONS.Trad(System.Threading.Thread.CurrentThread.CurrentUICulture);

        /// <summary>
        /// The base receives the device first. The field, designer controls and chart prototypes
        /// are set up after the base constructor returns.
        /// </summary>
        public SupervisionPanel_Telis9000(ZENRETIX_TELIS_9000_A device) :

            base(device)
        {
            // Stored before InitializeCharts, which reads every count and channel through this
            // field.
            this.telis = device;
            // InitializeComponent must run before InitializeCharts, because InitializeCharts sets
            // Visible on designer-created controls such as alarme12Panel and the output
            // separators.
            InitializeComponent();
            InitializeCharts();
        }

        /// <summary>
        /// Register control related events
        /// </summary>
        protected override void RegisterEvents()
        {
            // The base subscriptions are made first, and the channel subscriptions below are added
            // after them.
            base.RegisterEvents();
            // The input guards match the ones in InitializeCharts. The immediate caliber call
            // below writes to input1Measure, input1Display and the alarms array, so those must
            // already exist when RegisterEvents runs.
            if(this.telis.MaxAnalogInputs >= 1)
            {
                // A value change and an offset change both lead to update_taring_button_1, because
                // either can change whether taring is possible.
                this.telis.AnalogInputs[1].FormattedValueOffsetProperty.PropertyChanged += ch1_FormattedValueOffsetProperty_PropertyChanged;
                this.telis.AnalogInputs[1].FormattedValueProperty.PropertyChanged += ch1_FormattedValueProperty_PropertyChanged;
               
                // Caliber changes refresh the unit labels, the two channel 1 charts and the alarms
                // assigned to input 1.
                this.telis.AnalogInputs[1].CaliberChanged += AnalogInput1_CaliberChanged;
                // The handler is called once right after subscribing, so the unit labels and chart
                // units show the current caliber before any change event arrives.
                this.AnalogInput1_CaliberChanged(this, new ZENRETIX_Input.CaliberEventArgs(this.telis.AnalogInputs[1].Type, this.telis.AnalogInputs[1].Caliber));
            }

            // Channel 2 is wired the same way as channel 1. The calculated channel at index 3 gets
            // no value, offset or caliber handlers in this class.
            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.telis.AnalogInputs[2].FormattedValueOffsetProperty.PropertyChanged += ch2_FormattedValueOffsetProperty_PropertyChanged;
                this.telis.AnalogInputs[2].FormattedValueProperty.PropertyChanged += ch2_FormattedValueProperty_PropertyChanged;
                
                this.telis.AnalogInputs[2].CaliberChanged += AnalogInput2_CaliberChanged;
                this.AnalogInput2_CaliberChanged(this, new ZENRETIX_Input.CaliberEventArgs(this.telis.AnalogInputs[2].Type, this.telis.AnalogInputs[2].Caliber));
            }


            // Subscribed whatever the alarm count. UpdateAlarms hides every link whose index is
            // above AlarmsCount, including all four when the count is 0.
            this.telis.AlarmsChanged += telis_AlarmsChanged;
            // Run once immediately so the alarm links match the device state at registration time,
            // not only after the next change.
            this.telis_AlarmsChanged(this, System.EventArgs.Empty);

            // Output guards use AnalogOutputsCount, the same count InitializeCharts uses to size
            // the outputs array. This way outputs[0] and outputs[1] exist whenever their handler
            // can run.
            if(this.telis.AnalogOutputsCount >= 1)
            {
                // PropertyUpdated on the output caliber drives both the unit label and the output
                // chart's unit.
                this.telis.AnalogOutputs[1].OutputCaliberProperty.PropertyUpdated += Output1CaliberProperty_PropertyUpdated;
                // Initial call so the output unit label is filled before the first
                // PropertyUpdated.
                this.Output1CaliberProperty_PropertyUpdated(this, System.EventArgs.Empty);
            }
            // Output 2 is wired only for a two-output device, so the handler's outputs[1] access
            // is covered by the same condition.
            if(this.telis.AnalogOutputsCount >= 2)
            {
                this.telis.AnalogOutputs[2].OutputCaliberProperty.PropertyUpdated += Output2CaliberProperty_PropertyUpdated;
                this.Output2CaliberProperty_PropertyUpdated(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Undoes RegisterEvents. The outputs are guarded by the most the device can have, as their
        /// count may have changed since.
        /// </summary>
        protected override void UnregisterEvents()
        {
            // The base handlers are removed first, in the same order as RegisterEvents added them.
            base.UnregisterEvents();
            if(this.telis.MaxAnalogInputs >= 1)
            {
                // The input guards are the same MaxAnalogInputs checks used when subscribing, so
                // each removal pairs with an earlier addition.
                this.telis.AnalogInputs[1].FormattedValueOffsetProperty.PropertyChanged -= ch1_FormattedValueOffsetProperty_PropertyChanged;
                this.telis.AnalogInputs[1].FormattedValueProperty.PropertyChanged -= ch1_FormattedValueProperty_PropertyChanged;
                this.telis.AnalogInputs[1].CaliberChanged -= AnalogInput1_CaliberChanged;
            }
            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.telis.AnalogInputs[2].FormattedValueOffsetProperty.PropertyChanged -= ch2_FormattedValueOffsetProperty_PropertyChanged;
                this.telis.AnalogInputs[2].FormattedValueProperty.PropertyChanged -= ch2_FormattedValueProperty_PropertyChanged;
                this.telis.AnalogInputs[2].CaliberChanged -= AnalogInput2_CaliberChanged;
            }
            // Removed without a guard, matching its unguarded subscription in RegisterEvents.
            this.telis.AlarmsChanged -= telis_AlarmsChanged;
            if(this.telis.MaxAnalogOutputs >= 1)
                this.telis.AnalogOutputs[1].OutputCaliberProperty.PropertyUpdated -= Output1CaliberProperty_PropertyUpdated;
            if(this.telis.MaxAnalogOutputs >= 2)
                this.telis.AnalogOutputs[2].OutputCaliberProperty.PropertyUpdated -= Output2CaliberProperty_PropertyUpdated;
        }

        /// <summary>
        /// A new value can change its validity, which decides whether taring is allowed.
        /// </summary>
        void ch1_FormattedValueProperty_PropertyChanged(object sender, System.EventArgs e)
        {
            this.update_taring_button_1();
        }
        /// <summary>
        /// Same as the channel 1 value handler, for input 2 and its taring button.
        /// </summary>
        void ch2_FormattedValueProperty_PropertyChanged(object sender, System.EventArgs e)
        {
            this.update_taring_button_2();
        }

        /// <summary>
        /// The offset's support and read-only state set the taring button's visibility and enabled
        /// state.
        /// </summary>
        void ch1_FormattedValueOffsetProperty_PropertyChanged(object sender, System.EventArgs e)
        {
            this.update_taring_button_1();
        }
        /// <summary>
        /// Same as the channel 1 offset handler, for input 2.
        /// </summary>
        void ch2_FormattedValueOffsetProperty_PropertyChanged(object sender, System.EventArgs e)
        {
            this.update_taring_button_2();
        }

        /// <summary>
        /// Update the display of input with regards to new inputs structure
        /// </summary>
        protected override void InputsCount_SYNC(object sender)
        {
            // Counts other than 1, 2 or 3 fall through and leave the separators' visibility as it
            // was.
            switch(this.telis.AnalogInputsCount)
            {
                // A single input keeps only the first separator. The separators' VisibleChanged is
                // wired to their _Changed handlers, which tie each panel's visibility to its
                // separator.
                case 1:
                    // input1
                    this.input1Separator.Visible = true;
                    // input2
                    this.input2Separator.Visible = false;
                    // input3
                    this.input3Separator.Visible = false;
                    break;
                // Two inputs show the first two separators and hide the one for the calculated
                // channel.
                case 2:
                    // input1
                    this.input1Separator.Visible = true;
                    // input2
                    this.input2Separator.Visible = true;
                    // input3
                    this.input3Separator.Visible = false;
                    break;
                // Three counts the calculated channel as the third input, so all three separators
                // are shown.
                case 3:
                    // input1
                    this.input1Separator.Visible = true;
                    // input2
                    this.input2Separator.Visible = true;
                    // input3
                    this.input3Separator.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Runs on each PropertyUpdated of output 1's caliber and once from RegisterEvents. It
        /// updates both the unit label and the chart unit for output 1.
        /// </summary>
        void Output1CaliberProperty_PropertyUpdated(object sender, System.EventArgs e)
        {
            // For example, if CaliberUnit is "mA", both the label and the output 1 chart receive
            // "mA".
            string unit = this.telis.AnalogOutputs[1].CaliberUnit;

            // BeginInvoke is used even when already on the UI thread, so the label changes after
            // this method returns. The unit is read first, so the queued delegate does not query
            // the device again.
            this.output1UnitLabel.BeginInvoke
                (new System.Windows.Forms.MethodInvoker(() =>
                    {
                        // Runs later on the label's UI thread and writes the unit captured above.
                        this.output1UnitLabel.Text = unit;
                    }
                ));
            // outputs is zero-based while AnalogOutputs is one-based, so output 1 is outputs[0].
            this.outputs[0].UpdateUnit(unit);
        }

        /// <summary>
        /// Output 2 counterpart of Output1CaliberProperty_PropertyUpdated.
        /// </summary>
        void Output2CaliberProperty_PropertyUpdated(object sender, System.EventArgs e)
        {
            string unit = this.telis.AnalogOutputs[2].CaliberUnit;

            this.output2UnitLabel.BeginInvoke
                (new System.Windows.Forms.MethodInvoker(() =>
                    {
                        this.output2UnitLabel.Text = unit;
                    }
                ));
            // The chart update runs on the calling thread, unlike the label update queued above.
            this.outputs[1].UpdateUnit(unit);
        }

        /// <summary>
        /// Writes the two channel 1 unit labels. It touches controls, so callers run it on the UI
        /// thread directly or through BeginInvoke.
        /// </summary>
        void UpdateUnitLabels_ch1(string measured, string displayed)
        {
            this.measureUnitLabel.Text = measured;
            this.displayUnitLabel.Text = displayed;
        }
        /// <summary>
        /// Channel 2 counterpart of UpdateUnitLabels_ch1, writing the _ch2 labels.
        /// </summary>
        void UpdateUnitLabels_ch2(string measured, string displayed)
        {
            this.measureUnitLabel_ch2.Text = measured;
            this.displayUnitLabel_ch2.Text = displayed;
        }

        /// <summary>
        /// Only args.Type is read. Both unit strings come from the device channel, so the result is
        /// the same whether this runs from the event or from the first call in RegisterEvents.
        /// </summary>
        void AnalogInput1_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs args)
        {
            // Read before the switch so the switch can replace it. For example, a PT100 caliber
            // turns this into "Ω" however the device reports it.
            string measuredUnit = this.telis.AnalogInputs[1].MeasuredUnit;
            string displayUnit = this.telis.AnalogInputs[1].DisplayUnitString;
            // Types other than PT100 and TC match no case and keep the device's MeasuredUnit.
            switch(args.Type)
            {
                case ZENRETIX_Input.Types.PT100:
                    // For PT100 and TC inputs the measured unit is forced to ohms or millivolts,
                    // whatever MeasuredUnit reports. Only channel 1 applies this override; channel
                    // 2 always uses MeasuredUnit.
                    measuredUnit = "Ω";
                    break;
                case ZENRETIX_Input.Types.TC:
                    measuredUnit = "mV";
                    break;
            }
            // The caliber event may be raised off the UI thread, so the labels are updated through
            // BeginInvoke in that case. The chart and alarm unit updates below still run on the
            // calling thread.
            if(this.InvokeRequired)
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => { this.UpdateUnitLabels_ch1(measuredUnit, displayUnit); }));
            else
                this.UpdateUnitLabels_ch1(measuredUnit, displayUnit);
            // The measured chart takes the measured unit and the display chart takes the display
            // unit. Input1DisplayPrototype swaps an empty display unit for translated text.
            this.input1Measure.UpdateUnit(measuredUnit);
            this.input1Display.UpdateUnit(displayUnit);

            // Alarms assigned to input 1 are plotted in that channel's display unit, so they
            // follow its caliber changes.
            foreach(var alarm in this.alarms)
                if(alarm.Alarm.AssignedAnalogInput == 1)
                    alarm.UpdateUnit(displayUnit);
        }
        /// <summary>
        /// Channel 2 version. It has no switch on args.Type, so the measured unit is always the
        /// device's MeasuredUnit.
        /// </summary>
        void AnalogInput2_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs args)
        {
            string measuredUnit = this.telis.AnalogInputs[2].MeasuredUnit;
            string displayUnit = this.telis.AnalogInputs[2].DisplayUnitString;
            if(this.InvokeRequired)
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => { this.UpdateUnitLabels_ch2(measuredUnit, displayUnit); }));
            else
                this.UpdateUnitLabels_ch2(measuredUnit, displayUnit);
            // Chart units change at once on the calling thread, while the labels may be updated
            // later on the UI thread.
            this.input2Measure.UpdateUnit(measuredUnit);
            this.input2Display.UpdateUnit(displayUnit);

            // Only alarm prototypes whose relay is assigned to input 2 take its display unit.
            foreach(var alarm in this.alarms)
                if(alarm.Alarm.AssignedAnalogInput == 2)
                    alarm.UpdateUnit(displayUnit);
        }

        /// <summary>
        /// Constructeur sans paramètres nécessaire pour le designer.
        /// </summary>
        public SupervisionPanel_Telis9000()
        {
            // This path leaves telis null and does not call InitializeCharts, so no prototypes,
            // alarm array or output array exist on it.
            InitializeComponent();
        }

        /// <summary>
        /// Chart for the raw measured value of channel 1.
        /// </summary>
        public class Input1MeasurePrototype : SupervInputPrototype
        {
            /// <summary>
            /// Plots the ScalableInputValue passed in, which InitializeCharts takes from channel
            /// 1's MeasuredValueProperty.
            /// </summary>
            public Input1MeasurePrototype(DrareNo.SETLINE2.ScalableInputValue siv) :
                base(siv)
            {
                // Each prototype constructor ends with Clear, so every chart starts with no
                // points.
                this.Clear();
            }

            /// <summary>
            /// The titles are set after base.CreateView, so they replace any title the base
            /// assigns.
            /// </summary>
            protected override void CreateView()
            {
                base.CreateView();
                // m_traduction is the static translator shared by every panel instance and nested
                // prototype.
                this.supervChartView.Title = m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            /// <summary>
            /// Report keys must match the column keys declared in GenerateReport. A key with no
            /// matching column has no place in the charts table.
            /// </summary>
            protected override string ReportKey { get { return "measured_value"; } }
        }

        /// <summary>
        /// Chart for the displayed value of channel 1, with a min/max band. The base takes the
        /// formatted value and its minimum and maximum properties.
        /// </summary>
        public class Input1DisplayPrototype : SupervInputPrototype
        {
            /// <summary>
            /// Kept so InputValueProperty can check the channel's simulation flag each time it is
            /// read.
            /// </summary>
            ZENRETIX_TELIS_9000_AI telisInput1;

            public Input1DisplayPrototype(ZENRETIX_TELIS_9000_AI ai1) :
                base(ai1.FormattedValueProperty, ai1.FormattedValueMinimumProperty, ai1.FormattedValueMaximumProperty)
            {
                // Stored after the base constructor runs, so the field is still null while that
                // constructor executes.
                this.telisInput1 = ai1;
                this.Clear();
            }

            /// <summary>
            /// While simulation is enabled, the chart samples the simulated value instead of the
            /// formatted device value.
            /// </summary>
            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    // The flag is checked on every read of the property, so turning simulation on
                    // or off changes the source without rebuilding the chart.
                    if(this.telisInput1.SimulationEnabled)
                    {
                        return this.telisInput1.SimulatedValueProperty;
                    }
                    else return this.telisInput1.FormattedValueProperty;
                }
            }

            protected override void CreateView()
            {
                base.CreateView();
                this.supervChartView.Title = m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            /// <summary>
            /// The base creates the sliders, icons and band first. Their pens, icons and brush are
            /// then replaced with the TELIS colors and icons, which is the same code in every
            /// display prototype.
            /// </summary>
            protected override void CreateMinMax()
            {
                base.CreateMinMax();
                this.minimumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.maximumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.minIcon.Icon = TelisResources.MinIcon;
                this.maxIcon.Icon = TelisResources.MaxIcon;
                this.minMaxBand.Brush = new System.Drawing.SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
            }

            /// <summary>
            /// A null or empty unit is replaced with the translated generic display text, so the
            /// chart axis never shows a blank unit.
            /// </summary>
            public override void UpdateUnit(string unit)
            {
                // For example, a caliber with no display unit makes the axis show the translated
                // "ZENRETIX_DISPLAY" text instead of "".
                if(string.IsNullOrEmpty(unit))
                {
                    unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
                }
                base.UpdateUnit(unit);
            }

            /// <summary>
            /// GenerateReport declares formatted_value together with formatted_value_min and
            /// formatted_value_max for this chart.
            /// </summary>
            protected override string ReportKey { get { return "formatted_value"; } }
        }

        /// <summary>
        /// Chart for the raw measured value of channel 2, built from its MeasuredValueProperty.
        /// </summary>
        public class Input2MeasurePrototype : SupervInputPrototype
        {
            public Input2MeasurePrototype(DrareNo.SETLINE2.ScalableInputValue siv) :
                base(siv)
            {
                this.Clear();
            }

            protected override void CreateView()
            {
                base.CreateView();
                // The translated measured_value_ch text takes the channel number as its format
                // argument, here 2.
                this.supervChartView.Title = string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value_ch), 2);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            protected override string ReportKey { get { return "measured_value_ch2"; } }
        }

        /// <summary>
        /// Displayed value of channel 2, with its min/max band and the same simulation switch as
        /// channel 1.
        /// </summary>
        public class Input2DisplayPrototype : SupervInputPrototype
        {
            /// <summary>
            /// Typed as the channel 2 device class, matching the cast in InitializeCharts.
            /// </summary>
            ZENRETIX_TELIS_9000_AI2 telisInput2;

            public Input2DisplayPrototype(ZENRETIX_TELIS_9000_AI2 ai2) :
                base(ai2.FormattedValueProperty, ai2.FormattedValueMinimumProperty, ai2.FormattedValueMaximumProperty)
            {
                this.telisInput2 = ai2;
                this.Clear();
            }

            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    if(this.telisInput2.SimulationEnabled)
                    {
                        return this.telisInput2.SimulatedValueProperty;
                    }
                    else return this.telisInput2.FormattedValueProperty;
                }
            }

            protected override void CreateView()
            {
                base.CreateView();
                // The displayed_value_ch text is formatted with 2 to name the channel.
                this.supervChartView.Title = string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value_ch), 2);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            protected override void CreateMinMax()
            {
                base.CreateMinMax();
                this.minimumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.maximumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.minIcon.Icon = TelisResources.MinIcon;
                this.maxIcon.Icon = TelisResources.MaxIcon;
                this.minMaxBand.Brush = new System.Drawing.SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
            }

            /// <summary>
            /// A null or empty unit becomes the translated generic display text, as for channel 1.
            /// </summary>
            public override void UpdateUnit(string unit)
            {
                if(string.IsNullOrEmpty(unit))
                {
                    unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
                }
                base.UpdateUnit(unit);
            }

            /// <summary>
            /// Declared in GenerateReport together with formatted_value_ch2_min and
            /// formatted_value_ch2_max.
            /// </summary>
            protected override string ReportKey { get { return "formatted_value_ch2"; } }
        }


        /// <summary>
        /// Chart for the measured value of the calculated channel (index 3).
        /// </summary>
        public class Input3MeasurePrototype : SupervInputPrototype
        {
            /// <summary>
            /// Built from the calculated channel's MeasuredValueProperty.
            /// </summary>
            public Input3MeasurePrototype(DrareNo.SETLINE2.ScalableInputValue siv) :
                base(siv)
            {
                this.Clear();
            }

            protected override void CreateView()
            {
                base.CreateView();
                // The measured_value_ch text is formatted with 3, the index of the calculated
                // channel.
                this.supervChartView.Title = string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value_ch), 3);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            /// <summary>
            /// Matches the measured_value_ch3 column declared in GenerateReport.
            /// </summary>
            protected override string ReportKey { get { return "measured_value_ch3"; } }
        }

        /// <summary>
        /// Displayed value of the calculated channel, with its min/max band.
        /// </summary>
        public class Input3DisplayPrototype : SupervInputPrototype
        {
            /// <summary>
            /// Built from three separate values rather than a channel object. It has no
            /// InputValueProperty override, so it always plots the formatted value.
            /// </summary>
            public Input3DisplayPrototype(DrareNo.SETLINE2.ScalableInputValue input, DrareNo.SETLINE2.ScalableInputValue min, DrareNo.SETLINE2.ScalableInputValue max) :
                base(input, min, max)
            {
                this.Clear();
            }

            protected override void CreateView()
            {
                base.CreateView();
                this.supervChartView.Title = m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value_ch1);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            protected override void CreateMinMax()
            {
                base.CreateMinMax();
                this.minimumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.maximumSlider.LinePen = new System.Drawing.Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1);
                this.minIcon.Icon = TelisResources.MinIcon;
                this.maxIcon.Icon = TelisResources.MaxIcon;
                this.minMaxBand.Brush = new System.Drawing.SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
            }

            /// <summary>
            /// A null or empty unit is replaced with the translated generic display text.
            /// </summary>
            public override void UpdateUnit(string unit)
            {
                if(string.IsNullOrEmpty(unit))
                {
                    unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
                }
                base.UpdateUnit(unit);
            }

            /// <summary>
            /// Declared in GenerateReport with calculated_value_min and calculated_value_max.
            /// </summary>
            protected override string ReportKey { get { return "calculated_value"; } }
        }

        /// <summary>
        /// Chart for alarm relay 1. The base is given the relay, and AnalogInput comes from the
        /// base.
        /// </summary>
        public class Alarm1Prototype : SupervAlarmPrototype
        {
            public Alarm1Prototype(ZENRETIX_AlarmRelay ar) :
                base(ar)
            {
                this.Clear();
            }

            /// <summary>
            /// Alarm charts follow the value of the alarm's analog input, switching to the
            /// simulated value while that input is in simulation.
            /// </summary>
            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    // The simulation flag of the relay's input is read each time the property is
                    // accessed.
                    if(this.AnalogInput.SimulationEnabled)
                    {
                        return this.AnalogInput.SimulatedValueProperty;
                    }
                    else return this.AnalogInput.FormattedValueProperty;
                }
            }

            /// <summary>
            /// The alarm index in this key matches the "alarm{0}" columns created in
            /// GenerateReport.
            /// </summary>
            protected override string ReportKey { get { return "alarm1"; } }

            protected override void CreateView()
            {
                base.CreateView();
                // The ZENRETIX_ALARM_ID text takes the alarm number as its format argument; the
                // same text names the alarm columns in the report.
                string s = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
                this.supervChartView.Title = string.Format(s, 1);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }
        }

        /// <summary>
        /// Same as Alarm1Prototype for relay 2: the title and report key use index 2.
        /// </summary>
        public class Alarm2Prototype : SupervAlarmPrototype
        {
            public Alarm2Prototype(ZENRETIX_AlarmRelay ar) :
                base(ar)
            {
                this.Clear();
            }

            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    if(this.AnalogInput.SimulationEnabled)
                    {
                        return this.AnalogInput.SimulatedValueProperty;
                    }
                    else return this.AnalogInput.FormattedValueProperty;
                }
            }

            protected override string ReportKey { get { return "alarm2"; } }

            protected override void CreateView()
            {
                base.CreateView();
                string s = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
                this.supervChartView.Title = string.Format(s, 2);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }
        }

        /// <summary>
        /// Same as Alarm1Prototype for relay 3. InitializeCharts creates it only when the device
        /// has four alarms.
        /// </summary>
        public class Alarm3Prototype : SupervAlarmPrototype
        {
            public Alarm3Prototype(ZENRETIX_AlarmRelay ar) :
                base(ar)
            {
                this.Clear();
            }

            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    if(this.AnalogInput.SimulationEnabled)
                    {
                        return this.AnalogInput.SimulatedValueProperty;
                    }
                    else return this.AnalogInput.FormattedValueProperty;
                }
            }

            protected override string ReportKey { get { return "alarm3"; } }

            protected override void CreateView()
            {
                base.CreateView();
                string s = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
                this.supervChartView.Title = string.Format(s, 3);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }
        }

        /// <summary>
        /// Same as Alarm1Prototype for relay 4. It is created only in the four-alarm case of
        /// InitializeCharts.
        /// </summary>
        public class Alarm4Prototype : SupervAlarmPrototype
        {
            public Alarm4Prototype(ZENRETIX_AlarmRelay ar) :
                base(ar)
            {
                this.Clear();
            }

            protected override DrareNo.SETLINE2.ScalableValue InputValueProperty
            {
                get
                {
                    if(this.AnalogInput.SimulationEnabled)
                    {
                        return this.AnalogInput.SimulatedValueProperty;
                    }
                    else return this.AnalogInput.FormattedValueProperty;
                }
            }

            protected override string ReportKey { get { return "alarm4"; } }

            protected override void CreateView()
            {
                base.CreateView();
                string s = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
                this.supervChartView.Title = string.Format(s, 4);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }
        }

        /// <summary>
        /// Chart for analog output 1. Its unit is set from Output1CaliberProperty_PropertyUpdated
        /// through outputs[0].
        /// </summary>
        public class Output1Prototype : SupervOutputPrototype
        {
            public Output1Prototype(ZENRETIX_AnalogOutput ao) :
                base(ao)
            {
                this.Clear();
            }

            protected override void CreateView()
            {
                base.CreateView();
                // The analog_output text takes the output number as its format argument.
                string s = m_traduction.outputs(TRANSLATIONS.Trad.output.analog_output);
                this.supervChartView.Title = string.Format(s, 1);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            /// <summary>
            /// Must match the "output{0}" column names generated in GenerateReport.
            /// </summary>
            protected override string ReportKey { get { return "output1"; } }
        }

        /// <summary>
        /// Same as Output1Prototype for output 2, reached through outputs[1].
        /// </summary>
        public class Output2Prototype : SupervOutputPrototype
        {
            public Output2Prototype(ZENRETIX_AnalogOutput ao) :
                base(ao)
            {
                this.Clear();
            }

            protected override void CreateView()
            {
                base.CreateView();
                string s = m_traduction.outputs(TRANSLATIONS.Trad.output.analog_output);
                this.supervChartView.Title = string.Format(s, 2);
                this.supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
            }

            protected override string ReportKey { get { return "output2"; } }
        }

        /// <summary>
        /// Each input prototype stays null when MaxAnalogInputs is below its channel number. The
        /// other methods guard every use with the same MaxAnalogInputs check.
        /// </summary>
        SupervInputPrototype input1Measure;
        SupervInputPrototype input1Display;
        SupervInputPrototype input2Measure;
        SupervInputPrototype input2Display;
        SupervInputPrototype input3Measure;
        SupervInputPrototype input3Display;
        /// <summary>
        /// Zero-based copy of the device's one-based Alarms. InitializeCharts gives it a length of
        /// 0, 1, 2 or 4.
        /// </summary>
        SupervAlarmPrototype[] alarms;
        /// <summary>
        /// Zero-based copy of the device's one-based AnalogOutputs, with a length of 0, 1 or 2.
        /// </summary>
        SupervOutputPrototype[] outputs;

        /// <summary>
        /// Initializes all charts in the panel
        /// </summary>
        private void InitializeCharts()
        {
            // Each input block is built only when MaxAnalogInputs reaches its index, so the fields
            // above can remain null.
            if(this.telis.MaxAnalogInputs >= 1)
            {
                // If the instance at index 1 is not an ZENRETIX_TELIS_9000_AI, this throws
                // InvalidCastException.
                var ai = (ZENRETIX_TELIS_9000_AI)this.telis.AnalogInputs[1];
                // The measure chart follows the raw measured value, and the display chart below
                // follows the formatted value, minimum and maximum.
                this.input1Measure = new Input1MeasurePrototype(ai.MeasuredValueProperty);
                this.input1Display = new Input1DisplayPrototype(ai);
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                // Channel 2 is cast to its own device class. A channel of another type throws
                // InvalidCastException here.
                var ai2 = (ZENRETIX_TELIS_9000_AI2)this.telis.AnalogInputs[2];
                this.input2Measure = new Input2MeasurePrototype(ai2.MeasuredValueProperty);
                this.input2Display = new Input2DisplayPrototype(ai2);
            }
            

            if(this.telis.MaxAnalogInputs >= 3)
            {
                // Index 3 holds the calculated channel, not a third physical input, so it is cast
                // to the CALC interface. Its display chart is built from the three formatted
                // properties rather than from the channel object.
                var calc = (ZENRETIX_TELIS_9000_CALC)this.telis.AnalogInputs[3];
                this.input3Measure = new Input3MeasurePrototype(calc.MeasuredValueProperty);
                this.input3Display = new Input3DisplayPrototype(calc.FormattedValueProperty, calc.FormattedValueMinimumProperty, calc.FormattedValueMaximumProperty);
            }

            // Alarm prototypes are built only for counts of 1, 2 and 4. Any other count, including
            // 3, hides the alarm panel and leaves the array empty. Alarms is indexed from 1, so
            // Alarms[1] becomes alarms[0].
            if(this.telis.AlarmsCount == 1)
            {
                // One alarm shows the alarm panel. UpdateAlarms then hides links 2 to 4 because
                // the count is below their index.
                this.alarme12Panel.Visible = true;
                this.alarms = new SupervAlarmPrototype[] { new Alarm1Prototype(this.telis.Alarms[1]) };
            }
            else if(this.telis.AlarmsCount == 2)
            {
                this.alarme12Panel.Visible = true;
                this.alarms = new SupervAlarmPrototype[] { new Alarm1Prototype(this.telis.Alarms[1]), new Alarm2Prototype(this.telis.Alarms[2]) };
            }
            else if(this.telis.AlarmsCount == 4)
            {
                this.alarme12Panel.Visible = true;
                this.alarms = new SupervAlarmPrototype[] { new Alarm1Prototype(this.telis.Alarms[1]), new Alarm2Prototype(this.telis.Alarms[2]), new Alarm3Prototype(this.telis.Alarms[3]), new Alarm4Prototype(this.telis.Alarms[4]) };
            }
            else
            {
                this.alarme12Panel.Visible = false;
                // Both arrays get a value in every branch, so the loops in Start, Clear,
                // UpdateCharts, the report and DisposeCharts need no null check once this method
                // has run.
                this.alarms = new SupervAlarmPrototype[] { };
            }

            // The output separators drive the output panels through their _Changed handlers. One
            // output shows only the first separator; a count other than 1 or 2 hides both and
            // leaves outputs empty.
            if(this.telis.AnalogOutputsCount == 1)
            {
                this.output1Separator.Visible = true;
                this.output2Separator.Visible = false;
                this.outputs = new SupervOutputPrototype[] { new Output1Prototype(this.telis.AnalogOutputs[1]) };
            }
            else if(this.telis.AnalogOutputsCount == 2)
            {
                this.output1Separator.Visible = true;
                this.output2Separator.Visible = true;
                this.outputs = new SupervOutputPrototype[] { new Output1Prototype(this.telis.AnalogOutputs[1]), new Output2Prototype(this.telis.AnalogOutputs[2]) };
            }
            else
            {
                this.output1Separator.Visible = false;
                this.output2Separator.Visible = false;
                this.outputs = new SupervOutputPrototype[] { };
            }
        }

        /// <summary>
        /// Overriden from ZENRETIX_SupervisionPanel. Retrieve all chart views in legacy mode.
        /// </summary>
        [System.Obsolete]
        protected override System.Collections.Generic.List<ChartView> GetChartViews()
        {
            // Gated by AnalogInputsCount, the number of inputs currently shown, whereas the other
            // methods use MaxAnalogInputs, the number for which prototypes were created.
            System.Collections.Generic.List<ChartView> list = new System.Collections.Generic.List<ChartView>();
            // Chart views are listed as measure then display for each input, then alarms, then
            // outputs.
            if(this.telis.AnalogInputsCount >= 1)
            {
                list.Add(this.input1Measure.ChartView);
                list.Add(this.input1Display.ChartView);
            }

            if(this.telis.AnalogInputsCount >= 2)
            {
                list.Add(this.input2Measure.ChartView);
                list.Add(this.input2Display.ChartView);
            }

            if(this.telis.AnalogInputsCount >= 3)
            {
                list.Add(this.input3Measure.ChartView);
                list.Add(this.input3Display.ChartView);
            }

            foreach(var ch in this.alarms)
            {
                list.Add(ch.ChartView);
            }

            foreach(var ch in this.outputs)
            {
                list.Add(ch.ChartView);
            }
            // The returned list is a new list each call, and the views in it belong to the
            // prototypes.
            return list;
        }

        /// <summary>
        /// Overriden from ZENRETIX_SupervisionPanel. Update current values text boxes.
        /// </summary>
        protected override void UpdateCurrentValues()
        {
            // The measure prototype fills one text box. The display prototype fills the value,
            // minimum and maximum boxes in that order.
            if(this.telis.MaxAnalogInputs >= 1)
            {
                // The channel 1 text boxes are filled only when its prototypes exist, using the
                // same guard as InitializeCharts.
                this.input1Measure.UpdateValue(this.mesurePhysiqueTextBox);
                this.input1Display.UpdateValue(this.valeurAffichageTextBox, this.minAffichageTextBox, this.maxAffichageTextBox);
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.input2Measure.UpdateValue(this.mesurePhysiqueTextBox_ch2);
                this.input2Display.UpdateValue(this.valeurAffichageTextBox_ch2, this.minAffichageTextBox_ch2, this.maxAffichageTextBox_ch2);
            }

            if(this.telis.MaxAnalogInputs >= 3)
            {
                this.input3Measure.UpdateValue(this.mesurePhysiqueTextBox_ch3);
                this.input3Display.UpdateValue(this.valeurAffichageTextBox_ch3, this.minAffichageTextBox_ch3, this.maxAffichageTextBox_ch3);
            }

            // outputs[0] exists only when AnalogOutputsCount >= 1, matching how InitializeCharts
            // built the array.
            if(this.telis.AnalogOutputsCount >= 1)
            {
                // Reading outputs[0] under this count is valid because InitializeCharts sized the
                // array from the same AnalogOutputsCount.
                this.outputs[0].UpdateValue(this.output1TextBox);
            }

            if(this.telis.AnalogOutputsCount >= 2)
            {
                this.outputs[1].UpdateValue(this.output2TextBox);
            }
        }

        /// <summary>
        /// Starts every chart with the same period and window after the base starts.
        /// </summary>
        public override void Start(decimal period_s, decimal window)
        {
            // The base starts first; each prototype then gets the same sampling period and window
            // so their point indices stay aligned.
            base.Start(period_s, window);

            // Inputs follow the MaxAnalogInputs guard, while alarms and outputs are covered by
            // iterating their arrays, which may be empty.
            if(this.telis.MaxAnalogInputs >= 1)
            {
                this.input1Measure.Start(period_s, window);
                this.input1Display.Start(period_s, window);
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.input2Measure.Start(period_s, window);
                this.input2Display.Start(period_s, window);
            }

            if(this.telis.MaxAnalogInputs >= 3)
            {
                this.input3Measure.Start(period_s, window);
                this.input3Display.Start(period_s, window);
            }

            foreach(var ch in this.alarms)
            {
                ch.Start(period_s, window);
            }
            foreach(var ch in this.outputs)
            {
                ch.Start(period_s, window);
            }
        }

        /// <summary>
        /// Clears the base and then each prototype that InitializeCharts built.
        /// </summary>
        public override void Clear()
        {
            // Every chart is cleared together, keeping the point counts equal for the report rows.
            base.Clear();
            if(this.telis.MaxAnalogInputs >= 1)
            {
                this.input1Measure.Clear();
                this.input1Display.Clear();
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.input2Measure.Clear();
                this.input2Display.Clear();
            }

            if(this.telis.MaxAnalogInputs >= 3)
            {
                this.input3Measure.Clear();
                this.input3Display.Clear();
            }

            foreach(var ch in this.alarms)
                ch.Clear();
            foreach(var ch in this.outputs)
                ch.Clear();
        }

        /// <summary>
        /// Each chart receives a break at the same rounded time, so the gap lines up across all
        /// charts.
        /// </summary>
        protected override void Break(System.DateTime startTime)
        {
            // Local wall-clock time is taken once, so every chart in this break receives the same
            // t.
            System.DateTime now = System.DateTime.Now;
            System.TimeSpan ts = now - startTime;
            // Elapsed time is rounded to whole seconds before being used as the x value.
            // Math.Round rounds halves to even, so 12.6 s gives 13, 12.5 s gives 12 and 13.5 s
            // gives 14. Two ticks inside the same second share one timestamp.
            decimal t = (decimal)System.Math.Round(ts.TotalSeconds);

            // The inputs, alarms and outputs get the break in the same order as in UpdateCharts.
            if(this.telis.MaxAnalogInputs >= 1)
            {
                this.input1Measure.BreakChart(t);
                this.input1Display.BreakChart(t);
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.input2Measure.BreakChart(t);
                this.input2Display.BreakChart(t);
            }

            if(this.telis.MaxAnalogInputs >= 3)
            {
                this.input3Measure.BreakChart(t);
                this.input3Display.BreakChart(t);
            }

            foreach(var ch in this.alarms)
                ch.BreakChart(t);

            foreach(var ch in this.outputs)
                ch.BreakChart(t);
        }

        /// <summary>
        /// Adds one sample to every chart at the same t. For example, a start at 10:00:00 and a
        /// tick at 10:00:07.4 give t = 7 for all of them.
        /// </summary>
        protected override void UpdateCharts(System.DateTime startTime)
        {
            System.DateTime now = System.DateTime.Now;
            System.TimeSpan ts = now - startTime;
            // Same rounding as Break, so a break and a sample taken within the same second get the
            // same t.
            decimal t = (decimal)System.Math.Round(ts.TotalSeconds);

            if(this.telis.MaxAnalogInputs >= 1)
            {
                this.input1Measure.UpdateChart(t);
                this.input1Display.UpdateChart(t);
            }

            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.input2Measure.UpdateChart(t);
                this.input2Display.UpdateChart(t);
            }

            if(this.telis.MaxAnalogInputs >= 3)
            {
                this.input3Measure.UpdateChart(t);
                this.input3Display.UpdateChart(t);
            }

            foreach(var ch in this.alarms)
                ch.UpdateChart(t);

            foreach(var ch in this.outputs)
                ch.UpdateChart(t);
        }

        /// <summary>
        /// Reset measured and displayed Min/Max values of chart 1
        /// </summary>
        void resetMinMax_ch1_Button_Click(object sender, System.EventArgs e)
        {
            // Channel numbers are one-based; 3 resets the calculated channel's min and max.
            this.telis.Mapping.ResetInputMinMax(1);
        }

        /// <summary>
        /// Resets the min and max of channel 2.
        /// </summary>
        void resetMinMax_ch2_Button_Click(object sender, System.EventArgs e)
        {
            this.telis.Mapping.ResetInputMinMax(2);
        }

        /// <summary>
        /// Resets the min and max of the calculated channel.
        /// </summary>
        void resetMinMax_ch3_Button_Click(object sender, System.EventArgs e)
        {
            this.telis.Mapping.ResetInputMinMax(3);
        }

        /// <summary>
        /// The link is not refreshed here. It changes when AlarmsChanged next runs UpdateAlarms.
        /// </summary>
        void alarme1LinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Clearing the memorized state acknowledges alarm 1. The link stays visible while the
            // alarm itself is still active.
            this.telis.Alarms[1].MemorizedAlarmState = false;
        }

        /// <summary>
        /// Acknowledges alarm 2 by clearing its memorized state.
        /// </summary>
        void alarme2LinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.telis.Alarms[2].MemorizedAlarmState = false;
        }

        /// <summary>
        /// Acknowledges alarm 3.
        /// </summary>
        void alarme3LinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.telis.Alarms[3].MemorizedAlarmState = false;
        }

        /// <summary>
        /// Acknowledges alarm 4.
        /// </summary>
        void alarme4LinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.telis.Alarms[4].MemorizedAlarmState = false;
        }

        /// <summary>
        /// Also called directly from RegisterEvents with EventArgs.Empty to set the first state.
        /// </summary>
        void telis_AlarmsChanged(object sender, System.EventArgs e)
        {
            // AlarmsChanged may come from a device thread, so the controls are updated through the
            // UI thread when needed.
            if(this.InvokeRequired)
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    this.UpdateAlarms();
                }));
            else
                this.UpdateAlarms();
        }

        /// <summary>
        /// Each link n is updated only when the device has at least n alarms; otherwise it is
        /// hidden. For example, AlarmsCount 2 hides links 3 and 4.
        /// </summary>
        void UpdateAlarms()
        {
            if(this.telis.AlarmsCount >= 1)
            {
                // The link is shown while the alarm is active or still memorized, and it is
                // clickable only while memorized, meaning only then is there something to
                // acknowledge. Both operands are evaluated because | does not short-circuit.
                this.alarme1LinkLabel.Visible = this.telis.Alarms[1].AlarmState | this.telis.Alarms[1].MemorizedAlarmState;
                this.alarme1LinkLabel.Enabled = this.telis.Alarms[1].MemorizedAlarmState;
            }
            else
                this.alarme1LinkLabel.Visible = false;
            if(this.telis.AlarmsCount >= 2)
            {
                // For example, an active alarm that is not memorized shows a disabled link. A
                // cleared but memorized alarm shows an enabled link, and when both are false the
                // link is hidden.
                this.alarme2LinkLabel.Visible = this.telis.Alarms[2].AlarmState | this.telis.Alarms[2].MemorizedAlarmState;
                this.alarme2LinkLabel.Enabled = this.telis.Alarms[2].MemorizedAlarmState;
            }
            else
                this.alarme2LinkLabel.Visible = false;
            if(this.telis.AlarmsCount >= 3)
            {
                this.alarme3LinkLabel.Visible = this.telis.Alarms[3].AlarmState | this.telis.Alarms[3].MemorizedAlarmState;
                this.alarme3LinkLabel.Enabled = this.telis.Alarms[3].MemorizedAlarmState;
            }
            else
                this.alarme3LinkLabel.Visible = false;
            if(this.telis.AlarmsCount >= 4)
            {
                this.alarme4LinkLabel.Visible = this.telis.Alarms[4].AlarmState | this.telis.Alarms[4].MemorizedAlarmState;
                this.alarme4LinkLabel.Enabled = this.telis.Alarms[4].MemorizedAlarmState;
            }
            else
                this.alarme4LinkLabel.Visible = false;
        }

        /// <summary>
        /// Generates a report with everything visible on the supervision panel
        /// </summary>
        public override void GenerateReport(AbstractFileReport report, System.DateTime startTime)
        {
            // historic tables
            ReportTable historicTable = report.CreateTable("charts", "Charts");
            // The two time columns are declared first and filled from each point's timestamp in
            // the row loop below.
            historicTable.AddColumn("abs_time", m_traduction.diverse(TRANSLATIONS.Trad.miscellaneous.date_time));
            historicTable.AddColumn("rel_time", m_traduction.diverse(TRANSLATIONS.Trad.miscellaneous.time_in_s));

            // historic chart #1
            historicTable.AddColumn("measured_value", m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value));
            // All input and calculated columns are declared whatever the channel count. Cells stay
            // empty for channels whose prototypes are not created.
            historicTable.AddColumn("measured_value_ch2", string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value_ch), 2));
            // The minimum and maximum columns follow the displayed value of channel 1.
            historicTable.AddColumn("formatted_value", m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value));
            historicTable.AddColumn("formatted_value_min", m_traduction.inputs(TRANSLATIONS.Trad.input.min));
            historicTable.AddColumn("formatted_value_max", m_traduction.inputs(TRANSLATIONS.Trad.input.max));

            // historic chart #2
            historicTable.AddColumn("formatted_value_ch2", string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value_ch), 2));
            historicTable.AddColumn("formatted_value_ch2_min", string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.min_ch), 2));
            historicTable.AddColumn("formatted_value_ch2_max", string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.max_ch), 2));

            // historic chart #3
            historicTable.AddColumn("measured_value_ch3", string.Format(m_traduction.inputs(TRANSLATIONS.Trad.input.measured_value_ch), 3));
            // The calculated channel's displayed value and its min and max use the
            // calculated_value keys that Input3DisplayPrototype writes to.
            historicTable.AddColumn("calculated_value", m_traduction.inputs(TRANSLATIONS.Trad.input.displayed_value_ch1));
            historicTable.AddColumn("calculated_value_min", m_traduction.inputs(TRANSLATIONS.Trad.input.min_ch1));
            historicTable.AddColumn("calculated_value_max", m_traduction.inputs(TRANSLATIONS.Trad.input.max_ch1));

            // alarm charts
            for(int i = 1; i <= this.telis.AlarmsCount; ++i)
            {
                // Alarm columns are created for every alarm the device reports. Only those with a
                // prototype get cells filled, so a count without a prototype leaves these columns
                // empty.
                string s = string.Format("alarm{0}", i);
                // The same ZENRETIX_ALARM_ID text used for the chart titles names the column. For
                // example, i = 2 gives key "alarm2".
                string f = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
                historicTable.AddColumn(s, string.Format(f, i));
            }

            // analog outputs charts
            for(int i = 1; i <= this.telis.AnalogOutputsCount; ++i)
            {
                // For example, two outputs give the columns "output1" and "output2", matching
                // Output1Prototype and Output2Prototype.
                string s = string.Format("output{0}", i);
                string f = m_traduction.outputs(TRANSLATIONS.Trad.output.analog_output);
                historicTable.AddColumn(s, string.Format(f, i));
            }

            // The row count comes from the channel 1 measure chart alone, so input1Measure must
            // exist, which requires MaxAnalogInputs >= 1. Row i of every other prototype is read
            // with the same index. This relies on all charts being started, cleared, broken and
            // sampled together with the same t.
            for(int i = 0; i < this.input1Measure.PointsCount; ++i)
            {
                // One row is added per sampled point, and its cells are filled by each prototype's
                // UpdateReport using its ReportKey.
                ReportGroup historicRow = historicTable.CreateRow();
                // Timestamps are decimal seconds since start, as produced by UpdateCharts.
                decimal t = this.input1Measure.GetTimestamp(i);
                // The invariant culture writes the decimal point as "." whatever the user's
                // culture.
                historicRow.SetValue("rel_time", t.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Rebuilding from Ticks gives a DateTime with Unspecified kind. The absolute time
                // is the start plus the relative seconds; for example, a start of 10:00:00 with t
                // = 90 gives 10:01:30. It is written in the current culture, while rel_time uses
                // the invariant culture.
                System.DateTime absoluteTime = new System.DateTime(startTime.Ticks);
                absoluteTime = absoluteTime.AddSeconds((double)t);
                historicRow.SetValue("abs_time", absoluteTime.ToString());
                // These guards match InitializeCharts, so only prototypes that exist write their
                // cells.
                if(this.telis.MaxAnalogInputs >= 1)
                {
                    this.input1Measure.UpdateReport(historicRow, i);
                    this.input1Display.UpdateReport(historicRow, i);
                }
                if(this.telis.MaxAnalogInputs >= 2)
                {
                    this.input2Measure.UpdateReport(historicRow, i);
                    this.input2Display.UpdateReport(historicRow, i);
                }
                if(this.telis.MaxAnalogInputs >= 3)
                {
                    this.input3Measure.UpdateReport(historicRow, i);
                    this.input3Display.UpdateReport(historicRow, i);
                }
                // Alarm and output prototypes write their cells at the same index i.
                foreach(var ch in this.alarms)
                {
                    ch.UpdateReport(historicRow, i);
                }
                foreach(var ch in this.outputs)
                {
                    ch.UpdateReport(historicRow, i);
                }
            }

            // dump effective configuration in the report
            this.telis.PrintConfiguration(report);
        }

        /// <summary>
        /// Update panel height when output 1 open/close
        /// </summary>
        void output1Separator_Changed(object sender, System.EventArgs e)
        {
            // The panel shows only when its separator is both visible and checked. This handler is
            // wired to VisibleChanged and CheckedChanged, so hiding the separator also hides the
            // panel.
            this.output1Panel.Visible = this.output1Separator.Visible && this.output1Separator.Checked;
            // The flow layout height is recomputed after each open or close so the panel fits its
            // visible content.
            this.FixPanelHeight(this.mainFlowLayoutPanel);
        }

        /// <summary>
        /// Update panel height when output 2 open/close
        /// </summary>
        void output2Separator_Changed(object sender, System.EventArgs e)
        {
            // Output 2 counterpart of output1Separator_Changed.
            this.output2Panel.Visible = this.output2Separator.Visible && this.output2Separator.Checked;
            this.FixPanelHeight(this.mainFlowLayoutPanel);
        }

        /// <summary>
        /// Update panel height when input 1 open/close
        /// </summary>
        void input1Separator_Changed(object sender, System.EventArgs e)
        {
            // Input 1 panel follows its separator's visibility and checked state, then the layout
            // height is refitted.
            this.input1Panel.Visible = this.input1Separator.Visible && this.input1Separator.Checked;
            this.FixPanelHeight(this.mainFlowLayoutPanel);
        }

        /// <summary>
        /// Update panel height when input 2 open/close
        /// </summary>
        void input2Separator_Changed(object sender, System.EventArgs e)
        {
            // Input 2 counterpart of input1Separator_Changed.
            this.input2Panel.Visible = this.input2Separator.Visible && this.input2Separator.Checked;
            this.FixPanelHeight(this.mainFlowLayoutPanel);
        }

        /// <summary>
        /// Update panel height when input 3 open/close
        /// </summary>
        void input3Separator_Changed(object sender, System.EventArgs e)
        {
            // Calculated channel counterpart of input1Separator_Changed.
            this.input3Panel.Visible = this.input3Separator.Visible && this.input3Separator.Checked;
            this.FixPanelHeight(this.mainFlowLayoutPanel);
        }

        /// <summary>
        /// Taring on channel 1
        /// </summary>
        void taring_ch1_button_Click(object sender, System.EventArgs e)
        {
            // Taring subtracts the currently displayed value from the offset. For example, with
            // Offset 2 and a displayed value of 12.5, Offset becomes -10.5. Pressing it again
            // after the display has settled repeats the subtraction against the new value, so each
            // press is relative, not absolute.
            this.telis.AnalogInputs[1].Offset -= this.telis.AnalogInputs[1].FormattedValueProperty.Value;
        }

        /// <summary>
        /// Tares channel 2 the same way as channel 1: its displayed value is subtracted from its
        /// offset.
        /// </summary>
        void taring_ch2_button_Click(object sender, System.EventArgs e)
        {
            this.telis.AnalogInputs[2].Offset -= this.telis.AnalogInputs[2].FormattedValueProperty.Value;
        }

        /// <summary>
        /// After the base load, the taring buttons are refreshed once for each existing input,
        /// since no property change may have fired yet.
        /// </summary>
        protected override void OnLoad()
        {
            // The base load runs before the taring buttons are refreshed.
            base.OnLoad();
            if(this.telis.MaxAnalogInputs >= 1)
            {
                this.update_taring_button_1();
            }
            if(this.telis.MaxAnalogInputs >= 2)
            {
                this.update_taring_button_2();
            }
        }

        private void update_taring_button_1()
        {
            // Always queued, because the calls come both from property-change events on any thread
            // and from OnLoad. The button is visible when the device supports an offset. It is
            // enabled only if the offset is writable and the current value is valid, so taring
            // never subtracts an invalid reading.
            this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() =>
            {
                // The device properties are read when the queued delegate runs on the UI thread,
                // not when it is queued.
                this.taring_ch1_button.Visible = this.telis.AnalogInputs[1].FormattedValueOffsetProperty.IsSupported;
                this.taring_ch1_button.Enabled = !this.telis.AnalogInputs[1].FormattedValueOffsetProperty.IsReadOnly
                    && this.telis.AnalogInputs[1].FormattedValueProperty.Valid;
            }));
        }
        /// <summary>
        /// Channel 2 counterpart of update_taring_button_1, also always queued through BeginInvoke.
        /// </summary>
        private void update_taring_button_2()
        {
            this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() =>
            {
                this.taring_ch2_button.Visible = this.telis.AnalogInputs[2].FormattedValueOffsetProperty.IsSupported;
                this.taring_ch2_button.Enabled = !this.telis.AnalogInputs[2].FormattedValueOffsetProperty.IsReadOnly
                    && this.telis.AnalogInputs[2].FormattedValueProperty.Valid;
            }));
        }

        protected override void DisposeCharts()
        {
            // Input prototypes exist only for channels the device has, so each one is checked for
            // null. The arrays themselves are set by InitializeCharts.
            if(this.input1Measure != null)
                this.input1Measure.Dispose();
            // Each input field is null when its channel was not built, so each one is checked on
            // its own.
            if(this.input1Display != null)
                this.input1Display.Dispose();
            if(this.input2Measure != null)
                this.input2Measure.Dispose();
            if(this.input2Display != null)
                this.input2Display.Dispose();
            if(this.input3Measure != null)
                this.input3Measure.Dispose();
            if(this.input3Display != null)
                this.input3Display.Dispose();

            // Array entries are checked for null as well. The arrays themselves must have been set
            // by InitializeCharts.
            foreach(var ch in this.alarms)
                if(ch != null)
                    ch.Dispose();
            foreach(var ch in this.outputs)
                if(ch != null)
                    ch.Dispose();

            // The prototypes are released before the base disposes its own charts.
            base.DisposeCharts();
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components created by the designer are released only on an explicit dispose, not
            // from a finalizer.
            if(disposing && (this.components != null))
            {
                // The designer container disposes the components added to it.
                this.components.Dispose();
            }
            // The base dispose runs whether disposing is true or false.
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupervisionPanel_Telis9000));
            this.displayUnitLabel = new System.Windows.Forms.Label();
            this.resetMinMax_ch1_Button = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.maxAffichageTextBox = new System.Windows.Forms.TextBox();
            this.minAffichageTextBox = new System.Windows.Forms.TextBox();
            this.valeurAffichageTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.measureUnitLabel = new System.Windows.Forms.Label();
            this.mesurePhysiqueTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.output2Panel = new System.Windows.Forms.Panel();
            this.output2UnitLabel = new System.Windows.Forms.Label();
            this.output2TextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.output1Panel = new System.Windows.Forms.Panel();
            this.output1UnitLabel = new System.Windows.Forms.Label();
            this.output1TextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.alarme12Panel = new System.Windows.Forms.Panel();
            this.alarme4LinkLabel = new System.Windows.Forms.LinkLabel();
            this.alarme2LinkLabel = new System.Windows.Forms.LinkLabel();
            this.alarme3LinkLabel = new System.Windows.Forms.LinkLabel();
            this.alarme1LinkLabel = new System.Windows.Forms.LinkLabel();
            this.mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.input1Separator = new DrareNo.Separator();
            this.input1Panel = new System.Windows.Forms.Panel();
            this.taring_ch1_button = new System.Windows.Forms.Button();
            this.input2Separator = new DrareNo.Separator();
            this.input2Panel = new System.Windows.Forms.Panel();
            this.taring_ch2_button = new System.Windows.Forms.Button();
            this.displayUnitLabel_ch2 = new System.Windows.Forms.Label();
            this.measureUnitLabel_ch2 = new System.Windows.Forms.Label();
            this.resetMinMax_ch2_Button = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.mesurePhysiqueTextBox_ch2 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.maxAffichageTextBox_ch2 = new System.Windows.Forms.TextBox();
            this.valeurAffichageTextBox_ch2 = new System.Windows.Forms.TextBox();
            this.minAffichageTextBox_ch2 = new System.Windows.Forms.TextBox();
            this.input3Separator = new DrareNo.Separator();
            this.input3Panel = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.resetMinMax_ch3_Button = new System.Windows.Forms.Button();
            this.valeurAffichageTextBox_ch3 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.minAffichageTextBox_ch3 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.maxAffichageTextBox_ch3 = new System.Windows.Forms.TextBox();
            this.output1Separator = new DrareNo.Separator();
            this.output2Separator = new DrareNo.Separator();
            this.label6 = new System.Windows.Forms.Label();
            this.mesurePhysiqueTextBox_ch3 = new System.Windows.Forms.TextBox();
            this.output2Panel.SuspendLayout();
            this.output1Panel.SuspendLayout();
            this.alarme12Panel.SuspendLayout();
            this.mainFlowLayoutPanel.SuspendLayout();
            this.input1Panel.SuspendLayout();
            this.input2Panel.SuspendLayout();
            this.input3Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // displayUnitLabel
            // 
            resources.ApplyResources(this.displayUnitLabel, "displayUnitLabel");
            this.displayUnitLabel.Name = "displayUnitLabel";
            // 
            // resetMinMax_ch1_Button
            // 
            resources.ApplyResources(this.resetMinMax_ch1_Button, "resetMinMax_ch1_Button");
            this.resetMinMax_ch1_Button.Name = "resetMinMax_ch1_Button";
            this.resetMinMax_ch1_Button.UseVisualStyleBackColor = true;
            this.resetMinMax_ch1_Button.Click += new System.EventHandler(this.resetMinMax_ch1_Button_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // maxAffichageTextBox
            // 
            resources.ApplyResources(this.maxAffichageTextBox, "maxAffichageTextBox");
            this.maxAffichageTextBox.Name = "maxAffichageTextBox";
            this.maxAffichageTextBox.ReadOnly = true;
            // 
            // minAffichageTextBox
            // 
            resources.ApplyResources(this.minAffichageTextBox, "minAffichageTextBox");
            this.minAffichageTextBox.Name = "minAffichageTextBox";
            this.minAffichageTextBox.ReadOnly = true;
            // 
            // valeurAffichageTextBox
            // 
            resources.ApplyResources(this.valeurAffichageTextBox, "valeurAffichageTextBox");
            this.valeurAffichageTextBox.Name = "valeurAffichageTextBox";
            this.valeurAffichageTextBox.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // measureUnitLabel
            // 
            resources.ApplyResources(this.measureUnitLabel, "measureUnitLabel");
            this.measureUnitLabel.Name = "measureUnitLabel";
            // 
            // mesurePhysiqueTextBox
            // 
            resources.ApplyResources(this.mesurePhysiqueTextBox, "mesurePhysiqueTextBox");
            this.mesurePhysiqueTextBox.Name = "mesurePhysiqueTextBox";
            this.mesurePhysiqueTextBox.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // output2Panel
            // 
            this.output2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.output2Panel.Controls.Add(this.output2UnitLabel);
            this.output2Panel.Controls.Add(this.output2TextBox);
            this.output2Panel.Controls.Add(this.label7);
            resources.ApplyResources(this.output2Panel, "output2Panel");
            this.output2Panel.Name = "output2Panel";
            // 
            // output2UnitLabel
            // 
            resources.ApplyResources(this.output2UnitLabel, "output2UnitLabel");
            this.output2UnitLabel.Name = "output2UnitLabel";
            // 
            // output2TextBox
            // 
            resources.ApplyResources(this.output2TextBox, "output2TextBox");
            this.output2TextBox.Name = "output2TextBox";
            this.output2TextBox.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // output1Panel
            // 
            this.output1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.output1Panel.Controls.Add(this.output1UnitLabel);
            this.output1Panel.Controls.Add(this.output1TextBox);
            this.output1Panel.Controls.Add(this.label5);
            resources.ApplyResources(this.output1Panel, "output1Panel");
            this.output1Panel.Name = "output1Panel";
            // 
            // output1UnitLabel
            // 
            resources.ApplyResources(this.output1UnitLabel, "output1UnitLabel");
            this.output1UnitLabel.Name = "output1UnitLabel";
            // 
            // output1TextBox
            // 
            resources.ApplyResources(this.output1TextBox, "output1TextBox");
            this.output1TextBox.Name = "output1TextBox";
            this.output1TextBox.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // alarme12Panel
            // 
            this.alarme12Panel.Controls.Add(this.alarme4LinkLabel);
            this.alarme12Panel.Controls.Add(this.alarme2LinkLabel);
            this.alarme12Panel.Controls.Add(this.alarme3LinkLabel);
            this.alarme12Panel.Controls.Add(this.alarme1LinkLabel);
            resources.ApplyResources(this.alarme12Panel, "alarme12Panel");
            this.alarme12Panel.Name = "alarme12Panel";
            // 
            // alarme4LinkLabel
            // 
            this.alarme4LinkLabel.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.alarme4LinkLabel, "alarme4LinkLabel");
            this.alarme4LinkLabel.Name = "alarme4LinkLabel";
            this.alarme4LinkLabel.TabStop = true;
            this.alarme4LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarme4LinkLabel_LinkClicked);
            // 
            // alarme2LinkLabel
            // 
            this.alarme2LinkLabel.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.alarme2LinkLabel, "alarme2LinkLabel");
            this.alarme2LinkLabel.Name = "alarme2LinkLabel";
            this.alarme2LinkLabel.TabStop = true;
            this.alarme2LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarme2LinkLabel_LinkClicked);
            // 
            // alarme3LinkLabel
            // 
            this.alarme3LinkLabel.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.alarme3LinkLabel, "alarme3LinkLabel");
            this.alarme3LinkLabel.Name = "alarme3LinkLabel";
            this.alarme3LinkLabel.TabStop = true;
            this.alarme3LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarme3LinkLabel_LinkClicked);
            // 
            // alarme1LinkLabel
            // 
            this.alarme1LinkLabel.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.alarme1LinkLabel, "alarme1LinkLabel");
            this.alarme1LinkLabel.Name = "alarme1LinkLabel";
            this.alarme1LinkLabel.TabStop = true;
            this.alarme1LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarme1LinkLabel_LinkClicked);
            // 
            // mainFlowLayoutPanel
            // 
            this.mainFlowLayoutPanel.Controls.Add(this.alarme12Panel);
            this.mainFlowLayoutPanel.Controls.Add(this.input1Separator);
            this.mainFlowLayoutPanel.Controls.Add(this.input1Panel);
            this.mainFlowLayoutPanel.Controls.Add(this.input2Separator);
            this.mainFlowLayoutPanel.Controls.Add(this.input2Panel);
            this.mainFlowLayoutPanel.Controls.Add(this.input3Separator);
            this.mainFlowLayoutPanel.Controls.Add(this.input3Panel);
            this.mainFlowLayoutPanel.Controls.Add(this.output1Separator);
            this.mainFlowLayoutPanel.Controls.Add(this.output1Panel);
            this.mainFlowLayoutPanel.Controls.Add(this.output2Separator);
            this.mainFlowLayoutPanel.Controls.Add(this.output2Panel);
            resources.ApplyResources(this.mainFlowLayoutPanel, "mainFlowLayoutPanel");
            this.mainFlowLayoutPanel.Name = "mainFlowLayoutPanel";
            // 
            // input1Separator
            // 
            resources.ApplyResources(this.input1Separator, "input1Separator");
            this.input1Separator.Checked = true;
            this.input1Separator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.input1Separator.FlatAppearance.BorderSize = 0;
            this.input1Separator.Name = "input1Separator";
            this.input1Separator.UseVisualStyleBackColor = true;
            this.input1Separator.VisibleChanged += new System.EventHandler(this.input1Separator_Changed);
            this.input1Separator.CheckedChanged += new System.EventHandler(this.input1Separator_Changed);
            // 
            // input1Panel
            // 
            this.input1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.input1Panel.Controls.Add(this.taring_ch1_button);
            this.input1Panel.Controls.Add(this.displayUnitLabel);
            this.input1Panel.Controls.Add(this.measureUnitLabel);
            this.input1Panel.Controls.Add(this.resetMinMax_ch1_Button);
            this.input1Panel.Controls.Add(this.label1);
            this.input1Panel.Controls.Add(this.label4);
            this.input1Panel.Controls.Add(this.mesurePhysiqueTextBox);
            this.input1Panel.Controls.Add(this.label3);
            this.input1Panel.Controls.Add(this.label2);
            this.input1Panel.Controls.Add(this.maxAffichageTextBox);
            this.input1Panel.Controls.Add(this.valeurAffichageTextBox);
            this.input1Panel.Controls.Add(this.minAffichageTextBox);
            resources.ApplyResources(this.input1Panel, "input1Panel");
            this.input1Panel.Name = "input1Panel";
            // 
            // taring_ch1_button
            // 
            resources.ApplyResources(this.taring_ch1_button, "taring_ch1_button");
            this.taring_ch1_button.Name = "taring_ch1_button";
            this.taring_ch1_button.UseVisualStyleBackColor = true;
            this.taring_ch1_button.Click += new System.EventHandler(this.taring_ch1_button_Click);
            // 
            // input2Separator
            // 
            resources.ApplyResources(this.input2Separator, "input2Separator");
            this.input2Separator.Checked = true;
            this.input2Separator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.input2Separator.FlatAppearance.BorderSize = 0;
            this.input2Separator.Name = "input2Separator";
            this.input2Separator.UseVisualStyleBackColor = true;
            this.input2Separator.VisibleChanged += new System.EventHandler(this.input2Separator_Changed);
            this.input2Separator.CheckedChanged += new System.EventHandler(this.input2Separator_Changed);
            // 
            // input2Panel
            // 
            this.input2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.input2Panel.Controls.Add(this.taring_ch2_button);
            this.input2Panel.Controls.Add(this.displayUnitLabel_ch2);
            this.input2Panel.Controls.Add(this.measureUnitLabel_ch2);
            this.input2Panel.Controls.Add(this.resetMinMax_ch2_Button);
            this.input2Panel.Controls.Add(this.label12);
            this.input2Panel.Controls.Add(this.label14);
            this.input2Panel.Controls.Add(this.mesurePhysiqueTextBox_ch2);
            this.input2Panel.Controls.Add(this.label15);
            this.input2Panel.Controls.Add(this.label16);
            this.input2Panel.Controls.Add(this.maxAffichageTextBox_ch2);
            this.input2Panel.Controls.Add(this.valeurAffichageTextBox_ch2);
            this.input2Panel.Controls.Add(this.minAffichageTextBox_ch2);
            resources.ApplyResources(this.input2Panel, "input2Panel");
            this.input2Panel.Name = "input2Panel";
            // 
            // taring_ch2_button
            // 
            resources.ApplyResources(this.taring_ch2_button, "taring_ch2_button");
            this.taring_ch2_button.Name = "taring_ch2_button";
            this.taring_ch2_button.UseVisualStyleBackColor = true;
            this.taring_ch2_button.Click += new System.EventHandler(this.taring_ch2_button_Click);
            // 
            // displayUnitLabel_ch2
            // 
            resources.ApplyResources(this.displayUnitLabel_ch2, "displayUnitLabel_ch2");
            this.displayUnitLabel_ch2.Name = "displayUnitLabel_ch2";
            // 
            // measureUnitLabel_ch2
            // 
            resources.ApplyResources(this.measureUnitLabel_ch2, "measureUnitLabel_ch2");
            this.measureUnitLabel_ch2.Name = "measureUnitLabel_ch2";
            // 
            // resetMinMax_ch2_Button
            // 
            resources.ApplyResources(this.resetMinMax_ch2_Button, "resetMinMax_ch2_Button");
            this.resetMinMax_ch2_Button.Name = "resetMinMax_ch2_Button";
            this.resetMinMax_ch2_Button.UseVisualStyleBackColor = true;
            this.resetMinMax_ch2_Button.Click += new System.EventHandler(this.resetMinMax_ch2_Button_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // mesurePhysiqueTextBox_ch2
            // 
            resources.ApplyResources(this.mesurePhysiqueTextBox_ch2, "mesurePhysiqueTextBox_ch2");
            this.mesurePhysiqueTextBox_ch2.Name = "mesurePhysiqueTextBox_ch2";
            this.mesurePhysiqueTextBox_ch2.ReadOnly = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // maxAffichageTextBox_ch2
            // 
            resources.ApplyResources(this.maxAffichageTextBox_ch2, "maxAffichageTextBox_ch2");
            this.maxAffichageTextBox_ch2.Name = "maxAffichageTextBox_ch2";
            this.maxAffichageTextBox_ch2.ReadOnly = true;
            // 
            // valeurAffichageTextBox_ch2
            // 
            resources.ApplyResources(this.valeurAffichageTextBox_ch2, "valeurAffichageTextBox_ch2");
            this.valeurAffichageTextBox_ch2.Name = "valeurAffichageTextBox_ch2";
            this.valeurAffichageTextBox_ch2.ReadOnly = true;
            // 
            // minAffichageTextBox_ch2
            // 
            resources.ApplyResources(this.minAffichageTextBox_ch2, "minAffichageTextBox_ch2");
            this.minAffichageTextBox_ch2.Name = "minAffichageTextBox_ch2";
            this.minAffichageTextBox_ch2.ReadOnly = true;
            // 
            // input3Separator
            // 
            resources.ApplyResources(this.input3Separator, "input3Separator");
            this.input3Separator.Checked = true;
            this.input3Separator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.input3Separator.FlatAppearance.BorderSize = 0;
            this.input3Separator.Name = "input3Separator";
            this.input3Separator.UseVisualStyleBackColor = true;
            this.input3Separator.VisibleChanged += new System.EventHandler(this.input3Separator_Changed);
            this.input3Separator.CheckedChanged += new System.EventHandler(this.input3Separator_Changed);
            // 
            // input3Panel
            // 
            this.input3Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.input3Panel.Controls.Add(this.label6);
            this.input3Panel.Controls.Add(this.mesurePhysiqueTextBox_ch3);
            this.input3Panel.Controls.Add(this.label18);
            this.input3Panel.Controls.Add(this.resetMinMax_ch3_Button);
            this.input3Panel.Controls.Add(this.valeurAffichageTextBox_ch3);
            this.input3Panel.Controls.Add(this.label13);
            this.input3Panel.Controls.Add(this.minAffichageTextBox_ch3);
            this.input3Panel.Controls.Add(this.label17);
            this.input3Panel.Controls.Add(this.maxAffichageTextBox_ch3);
            resources.ApplyResources(this.input3Panel, "input3Panel");
            this.input3Panel.Name = "input3Panel";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // resetMinMax_ch3_Button
            // 
            resources.ApplyResources(this.resetMinMax_ch3_Button, "resetMinMax_ch3_Button");
            this.resetMinMax_ch3_Button.Name = "resetMinMax_ch3_Button";
            this.resetMinMax_ch3_Button.UseVisualStyleBackColor = true;
            this.resetMinMax_ch3_Button.Click += new System.EventHandler(this.resetMinMax_ch3_Button_Click);
            // 
            // valeurAffichageTextBox_ch3
            // 
            resources.ApplyResources(this.valeurAffichageTextBox_ch3, "valeurAffichageTextBox_ch3");
            this.valeurAffichageTextBox_ch3.Name = "valeurAffichageTextBox_ch3";
            this.valeurAffichageTextBox_ch3.ReadOnly = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // minAffichageTextBox_ch3
            // 
            resources.ApplyResources(this.minAffichageTextBox_ch3, "minAffichageTextBox_ch3");
            this.minAffichageTextBox_ch3.Name = "minAffichageTextBox_ch3";
            this.minAffichageTextBox_ch3.ReadOnly = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // maxAffichageTextBox_ch3
            // 
            resources.ApplyResources(this.maxAffichageTextBox_ch3, "maxAffichageTextBox_ch3");
            this.maxAffichageTextBox_ch3.Name = "maxAffichageTextBox_ch3";
            this.maxAffichageTextBox_ch3.ReadOnly = true;
            // 
            // output1Separator
            // 
            resources.ApplyResources(this.output1Separator, "output1Separator");
            this.output1Separator.Checked = true;
            this.output1Separator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.output1Separator.FlatAppearance.BorderSize = 0;
            this.output1Separator.Name = "output1Separator";
            this.output1Separator.UseVisualStyleBackColor = true;
            this.output1Separator.VisibleChanged += new System.EventHandler(this.output1Separator_Changed);
            this.output1Separator.CheckedChanged += new System.EventHandler(this.output1Separator_Changed);
            // 
            // output2Separator
            // 
            resources.ApplyResources(this.output2Separator, "output2Separator");
            this.output2Separator.Checked = true;
            this.output2Separator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.output2Separator.FlatAppearance.BorderSize = 0;
            this.output2Separator.Name = "output2Separator";
            this.output2Separator.UseVisualStyleBackColor = true;
            this.output2Separator.VisibleChanged += new System.EventHandler(this.output2Separator_Changed);
            this.output2Separator.CheckedChanged += new System.EventHandler(this.output2Separator_Changed);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // mesurePhysiqueTextBox_ch3
            // 
            resources.ApplyResources(this.mesurePhysiqueTextBox_ch3, "mesurePhysiqueTextBox_ch3");
            this.mesurePhysiqueTextBox_ch3.Name = "mesurePhysiqueTextBox_ch3";
            this.mesurePhysiqueTextBox_ch3.ReadOnly = true;
            // 
            // SupervisionPanel_Telis9000
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainFlowLayoutPanel);
            this.Name = "SupervisionPanel_Telis9000";
            this.output2Panel.ResumeLayout(false);
            this.output2Panel.PerformLayout();
            this.output1Panel.ResumeLayout(false);
            this.output1Panel.PerformLayout();
            this.alarme12Panel.ResumeLayout(false);
            this.mainFlowLayoutPanel.ResumeLayout(false);
            this.input1Panel.ResumeLayout(false);
            this.input1Panel.PerformLayout();
            this.input2Panel.ResumeLayout(false);
            this.input2Panel.PerformLayout();
            this.input3Panel.ResumeLayout(false);
            this.input3Panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Read-only box for channel 1's measured value, written by input1Measure in
        /// UpdateCurrentValues.
        /// </summary>
        private System.Windows.Forms.TextBox mesurePhysiqueTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox valeurAffichageTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox maxAffichageTextBox;
        private System.Windows.Forms.TextBox minAffichageTextBox;
        private System.Windows.Forms.Button resetMinMax_ch1_Button;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Written by UpdateUnitLabels_ch1 with channel 1's display unit.
        /// </summary>
        private System.Windows.Forms.Label displayUnitLabel;
        private System.Windows.Forms.Label measureUnitLabel;
        /// <summary>
        /// Holds all four alarm links. InitializeCharts shows it only for alarm counts of 1, 2 or
        /// 4.
        /// </summary>
        private System.Windows.Forms.Panel alarme12Panel;
        private System.Windows.Forms.LinkLabel alarme2LinkLabel;
        private System.Windows.Forms.LinkLabel alarme1LinkLabel;
        private System.Windows.Forms.Panel output1Panel;
        private System.Windows.Forms.TextBox output1TextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label output1UnitLabel;
        private System.Windows.Forms.Panel output2Panel;
        private System.Windows.Forms.Label output2UnitLabel;
        private System.Windows.Forms.TextBox output2TextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel alarme4LinkLabel;
        private System.Windows.Forms.LinkLabel alarme3LinkLabel;
        /// <summary>
        /// Holds the alarm panel and then each separator followed by its panel. The separator
        /// handlers pass it to FixPanelHeight after each open or close.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel mainFlowLayoutPanel;
        private System.Windows.Forms.Label displayUnitLabel_ch2;
        private System.Windows.Forms.Button resetMinMax_ch2_Button;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox maxAffichageTextBox_ch2;
        private System.Windows.Forms.TextBox minAffichageTextBox_ch2;
        private System.Windows.Forms.TextBox valeurAffichageTextBox_ch2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label measureUnitLabel_ch2;
        private System.Windows.Forms.TextBox mesurePhysiqueTextBox_ch2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button resetMinMax_ch3_Button;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox maxAffichageTextBox_ch3;
        private System.Windows.Forms.TextBox minAffichageTextBox_ch3;
        private System.Windows.Forms.TextBox valeurAffichageTextBox_ch3;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Each separator's VisibleChanged and CheckedChanged are wired in InitializeComponent to
        /// its _Changed handler, which sets the matching panel's visibility.
        /// </summary>
        private Separator output2Separator;
        private Separator output1Separator;
        private Separator input1Separator;
        private System.Windows.Forms.Panel input1Panel;
        private Separator input2Separator;
        private System.Windows.Forms.Panel input2Panel;
        private Separator input3Separator;
        private System.Windows.Forms.Panel input3Panel;
        /// <summary>
        /// Visibility and enabled state are set only by update_taring_button_1; clicks subtract the
        /// displayed value from channel 1's offset.
        /// </summary>
        private System.Windows.Forms.Button taring_ch1_button;
        private System.Windows.Forms.Button taring_ch2_button;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox mesurePhysiqueTextBox_ch3;
        /// <summary>
        /// Stays null unless the designer adds components, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}

/*
 * Presents a live supervision screen for one transmitter that has up to three input channels, a
 * set of alarm relays and one or two analog outputs. The device constructor stores the device,
 * builds the WinForms controls and then calls InitializeCharts, which creates chart views sized by
 * the device's counts and shows or hides the matching panels. The Start, Clear, Break,
 * UpdateCharts, UpdateCurrentValues, GenerateReport and DisposeCharts overrides pass each call on
 * to every view that was created, using the same count checks so that views which do not exist are
 * skipped. Device events for calibers, offsets, formatted values and alarms update the unit
 * labels, the chart units, the alarm labels and the taring buttons, and they post control updates
 * to the UI thread where needed. Each view's ReportKey links its samples to a column that
 * GenerateReport adds, and the rows of the report follow the channel 1 measure view.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DrareNo.SETLINE2.Devices
{
	using TRANSLATIONS;

	/// <summary>
	/// Supervision panel for one transmitter. It holds one chart view per measured value, display
	/// value, alarm and output, and drives them together.
	/// </summary>
	public class SupervisionPanel_Telis9000_PHO :
		ZENRETIX_SupervisionPanel
	{
		/// <summary>
		/// The translator is created once from the current UI culture of the thread that first uses
		/// this class. All nested views share it.
		/// </summary>
		protected static readonly Trad m_traduction = new Trad(System.Threading.Thread.CurrentThread.CurrentUICulture);

		/// <summary>
		/// The device this panel supervises. Every guard, handler and report loop reads its counts
		/// and channels through this field. Only the device constructor sets it, and it must be set
		/// before InitializeCharts runs.
		/// </summary>
		private readonly ZENRETIX_TELIS_9000_PHO_A telis;

		/// <summary>
		/// The six input views are created only for channels up to MaxAnalogInputs and stay null
		/// above that. Start, Clear, Break, UpdateCharts, UpdateCurrentValues and GenerateReport
		/// guard them with the same MaxAnalogInputs test that created them. DisposeCharts checks
		/// for null instead.
		/// </summary>
		private SupervInputPrototype input1Measure;
		private SupervInputPrototype input1Display;
		private SupervInputPrototype input2Measure;
		private SupervInputPrototype input2Display;
		private SupervInputPrototype input3Measure;
		private SupervInputPrototype input3Display;
		/// <summary>
		/// One view per alarm, ordered from alarm 1 upward, or an empty array. InitializeCharts
		/// never leaves it null. The unit handlers match each entry to a channel through
		/// Alarm.AssignedAnalogInput.
		/// </summary>
		private SupervAlarmPrototype[] alarms;
		/// <summary>
		/// Index 0 is output 1 and index 1 is output 2. The caliber handlers and
		/// UpdateCurrentValues use these indexes directly, so the array length must match the
		/// AnalogOutputsCount that InitializeCharts used to build it.
		/// </summary>
		private SupervOutputPrototype[] outputs;

		#region Inputs

		/// <summary>
		/// Chart view for channel 1's measured value. It takes the scalable input as it is and adds
		/// only a title, an axis title and a report key.
		/// </summary>
		public class Input1MeasurePrototype :
			SupervInputPrototype
		{
			/// <summary>
			/// Clear runs right after the base constructor, so every new view starts in its cleared
			/// state. The other view types do the same.
			/// </summary>
			public Input1MeasurePrototype(ScalableInputValue siv)
				: base(siv)
			{
				Clear();
			}

			/// <summary>
			/// The base view is created first, and its chart then gets its titles. The chart title
			/// comes from the shared translator, and the time axis title comes from the static
			/// GetString.
			/// </summary>
			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// This key matches the "measured_value" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "measured_value";
				}
			}
		}

		/// <summary>
		/// Chart view for channel 1's displayed value, with a minimum and maximum band. It keeps
		/// the channel object so the sampled value can switch to the simulated value.
		/// </summary>
		public class Input1DisplayPrototype :
			SupervInputPrototype
		{
			/// <summary>
			/// Kept only so InputValueProperty can check SimulationEnabled each time it is read.
			/// </summary>
			private ZENRETIX_TELIS_9000_PHO_AI telisInput1;

			/// <summary>
			/// The base receives the formatted value together with its minimum and maximum
			/// properties. The minimum and maximum properties feed the band drawn by CreateMinMax.
			/// </summary>
			public Input1DisplayPrototype(ZENRETIX_TELIS_9000_PHO_AI ai1)
				: base(ai1.FormattedValueProperty,
				ai1.FormattedValueMinimumProperty, ai1.FormattedValueMaximumProperty)
			{
				this.telisInput1 = ai1;

				Clear();
			}

			/// <summary>
			/// The simulation flag is read on every access. Switching simulation on or off
			/// therefore changes the sampled value without rebuilding the view.
			/// </summary>
			protected override ScalableValue InputValueProperty
			{
				get
				{
					// While simulation is enabled, the chart samples the simulated value in place
					// of the formatted value passed to the base constructor.
					if (telisInput1.SimulationEnabled)
					{
						return telisInput1.SimulatedValueProperty;
					}

					return telisInput1.FormattedValueProperty;
				}
			}

			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_AFFICHAGE);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// The base call comes first. Its sliders, icons and band are then restyled with new
			/// pens and a new brush each time this method runs.
			/// </summary>
			protected override void CreateMinMax()
			{
				base.CreateMinMax();

				// Min and max sliders and the band between them use the shared colours, so all
				// display charts look alike.
				minimumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				maximumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				minIcon.Icon = TelisResources.MinIcon;
				maxIcon.Icon = TelisResources.MaxIcon;

				this.minMaxBand.Brush = new SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
			}

			/// <summary>
			/// For example, an empty unit string shows the translated display text as the chart
			/// unit, while a unit such as "bar" passes through to the base unchanged.
			/// </summary>
			public override void UpdateUnit(string unit)
			{
				// An empty or null unit falls back to the translated ZENRETIX_DISPLAY text, so the
				// chart never gets an empty unit.
				if (String.IsNullOrEmpty(unit))
				{
					unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
				}

				base.UpdateUnit(unit);
			}

			/// <summary>
			/// This key matches the "formatted_value" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "formatted_value";
				}
			}
		}

		/// <summary>
		/// Same as the channel 1 measure view except for its title and report key. The _ID
		/// translation is used as a format pattern, and String.Format inserts the channel number 2
		/// into it.
		/// </summary>
		public class Input2MeasurePrototype :
			SupervInputPrototype
		{
			public Input2MeasurePrototype(ScalableInputValue siv)
				: base(siv)
			{
				Clear();
			}

			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = string.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE_ID), 2);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// This key matches the "measured_value_ch2" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "measured_value_ch2";
				}
			}
		}

		/// <summary>
		/// Channel 2 counterpart of Input1DisplayPrototype. It is typed to
		/// ZENRETIX_TELIS_9000_PHO_AI2 and follows the same simulation, styling and unit rules.
		/// </summary>
		public class Input2DisplayPrototype :
			SupervInputPrototype
		{
			private ZENRETIX_TELIS_9000_PHO_AI2 telisInput2;
			
			public Input2DisplayPrototype(ZENRETIX_TELIS_9000_PHO_AI2 ai2)
				: base(ai2.FormattedValueProperty, 
					ai2.FormattedValueMinimumProperty, ai2.FormattedValueMaximumProperty)
			{
				this.telisInput2 = ai2;
				Clear();
			}

			/// <summary>
			/// Uses the same choice as channel 1: the simulated value while simulation is enabled,
			/// otherwise the formatted value.
			/// </summary>
			protected override ScalableValue InputValueProperty
			{
				get
				{
					if (telisInput2.SimulationEnabled)
					{
						return telisInput2.SimulatedValueProperty;
					}

					return telisInput2.FormattedValueProperty;
				}
			}

			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = string.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_AFFICHAGE_ID), 2);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// Uses the same shared colours and icons as the channel 1 display view, so both charts
			/// look the same.
			/// </summary>
			protected override void CreateMinMax()
			{
				base.CreateMinMax();

				minimumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				maximumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				minIcon.Icon = TelisResources.MinIcon;
				maxIcon.Icon = TelisResources.MaxIcon;

				this.minMaxBand.Brush = new SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
			}

			/// <summary>
			/// Uses the same fallback as channel 1: an empty or null unit becomes the translated
			/// display text.
			/// </summary>
			public override void UpdateUnit(string unit)
			{
				if (String.IsNullOrEmpty(unit))
				{
					unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
				}

				base.UpdateUnit(unit);
			}

			/// <summary>
			/// This key matches the "formatted_value_ch2" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "formatted_value_ch2";
				}
			}
		}

		/// <summary>
		/// Channel 3 measure view. Its title is the _ID measure translation formatted with 3.
		/// </summary>
		public class Input3MeasurePrototype :
			SupervInputPrototype
		{
			public Input3MeasurePrototype(ScalableInputValue siv)
				: base(siv)
			{
				Clear();
			}

			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = string.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE_ID), 3);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// This key matches the "measured_value_ch3" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "measured_value_ch3";
				}
			}
		}

		/// <summary>
		/// Channel 3 display view, titled with the VIRTUELLE translation. It does not override
		/// InputValueProperty, so no simulation switch is made here.
		/// </summary>
		public class Input3DisplayPrototype :
			SupervInputPrototype
		{
			/// <summary>
			/// The channel 3 display view takes value, minimum and maximum directly and has no
			/// simulation switch.
			/// </summary>
			public Input3DisplayPrototype(ScalableInputValue input, ScalableInputValue min, ScalableInputValue max)
				: base(input, min, max)
			{
				Clear();
			}

			protected override void CreateView()
			{
				base.CreateView();

				supervChartView.Title = m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VIRTUELLE);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// Uses the same min and max styling as the channel 1 and 2 display views.
			/// </summary>
			protected override void CreateMinMax()
			{
				base.CreateMinMax();

				minimumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				maximumSlider.LinePen = new Pen(ZENRETIX_TELIS_Const.PrimaryColor, 1f);
				minIcon.Icon = TelisResources.MinIcon;
				maxIcon.Icon = TelisResources.MaxIcon;

				this.minMaxBand.Brush = new SolidBrush(ZENRETIX_TELIS_Const.SecondaryColor);
			}

			/// <summary>
			/// Uses the same empty-unit fallback as the other display views.
			/// </summary>
			public override void UpdateUnit(string unit)
			{
				if (String.IsNullOrEmpty(unit))
				{
					unit = TRANSLATIONS.Trad.GetString("ZENRETIX_DISPLAY");
				}

				base.UpdateUnit(unit);
			}

			/// <summary>
			/// This key matches the "calculated_value" column added in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get
				{
					return "calculated_value";
				}
			}
		}

		#endregion

		#region Alarms

		/// <summary>
		/// Chart view for alarm relay 1. AnalogInput comes from the base, and the alarm's chart
		/// plots that input's value rather than a relay state.
		/// </summary>
		public class Alarm1Prototype :
			SupervAlarmPrototype
		{
			/// <summary>
			/// The relay passed in is the device's Alarms[1]. The unit handlers later read its
			/// assigned input to choose the chart unit.
			/// </summary>
			public Alarm1Prototype(ZENRETIX_AlarmRelay ar)
				: base(ar)
			{
				Clear();
			}

			protected override ScalableValue InputValueProperty
			{
				get
				{
					// Alarm charts follow the assigned input: its simulated value while simulation
					// is enabled, otherwise its formatted value.
					if (AnalogInput.SimulationEnabled)
					{
						return AnalogInput.SimulatedValueProperty;
					}

					return AnalogInput.FormattedValueProperty;
				}
			}

			/// <summary>
			/// This key matches the "alarm1" column built by the alarm loop in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get { return "alarm1"; }
			}

			/// <summary>
			/// The title uses the same ZENRETIX_ALARM_ID pattern and number as this alarm's report
			/// column, so the chart and the report header read alike.
			/// </summary>
			protected override void CreateView()
			{
				base.CreateView();

				String traduction = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");

				supervChartView.Title = String.Format(traduction, 1);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}
		}

		/// <summary>
		/// Same as Alarm1Prototype, apart from the number 2 used in the title and report key.
		/// </summary>
		public class Alarm2Prototype :
			SupervAlarmPrototype
		{
			public Alarm2Prototype(ZENRETIX_AlarmRelay ar)
				: base(ar)
			{
				Clear();
			}

			protected override ScalableValue InputValueProperty
			{
				get
				{
					if (AnalogInput.SimulationEnabled)
					{
						return AnalogInput.SimulatedValueProperty;
					}

					return AnalogInput.FormattedValueProperty;
				}
			}

			/// <summary>
			/// This key matches the "alarm2" column built when the alarm loop in GenerateReport
			/// reaches i = 2.
			/// </summary>
			protected override string ReportKey
			{
				get { return "alarm2"; }
			}

			protected override void CreateView()
			{
				base.CreateView();

				String traduction = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");

				supervChartView.Title = String.Format(traduction, 2);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}
		}
		/// <summary>
		/// Same as Alarm1Prototype, apart from the number 3. It is built only when AlarmsCount is
		/// 4.
		/// </summary>
		public class Alarm3Prototype :
			SupervAlarmPrototype
		{
			public Alarm3Prototype(ZENRETIX_AlarmRelay ar)
				: base(ar)
			{
				Clear();
			}

			protected override ScalableValue InputValueProperty
			{
				get
				{
					if (AnalogInput.SimulationEnabled)
					{
						return AnalogInput.SimulatedValueProperty;
					}

					return AnalogInput.FormattedValueProperty;
				}
			}

			protected override string ReportKey
			{
				get { return "alarm3"; }
			}

			protected override void CreateView()
			{
				base.CreateView();

				String traduction = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");

				supervChartView.Title = String.Format(traduction, 3);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}
		}

		/// <summary>
		/// Same as Alarm1Prototype, apart from the number 4. Like alarm 3, it is built only when
		/// AlarmsCount is 4.
		/// </summary>
		public class Alarm4Prototype :
			SupervAlarmPrototype
		{
			public Alarm4Prototype(ZENRETIX_AlarmRelay ar)
				: base(ar)
			{
				Clear();
			}

			protected override ScalableValue InputValueProperty
			{
				get
				{
					if (AnalogInput.SimulationEnabled)
					{
						return AnalogInput.SimulatedValueProperty;
					}

					return AnalogInput.FormattedValueProperty;
				}
			}

			protected override string ReportKey
			{
				get { return "alarm4"; }
			}

			protected override void CreateView()
			{
				base.CreateView();

				String traduction = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");

				supervChartView.Title = String.Format(traduction, 4);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}
		}

		#endregion

		#region Outputs

		/// <summary>
		/// Chart view for analog output 1. The base samples the output, and this class adds its
		/// title and report key.
		/// </summary>
		public class Output1Prototype :
			SupervOutputPrototype
		{
			public Output1Prototype(ZENRETIX_AnalogOutput ao)
				: base(ao)
			{
				Clear();
			}

			/// <summary>
			/// The title uses the same output ID pattern, formatted with 1, that GenerateReport
			/// uses for the "output1" column header.
			/// </summary>
			protected override void CreateView()
			{
				base.CreateView();

				String traduction = m_traduction.outputs(Trad.output.ZENRETIX_OUTPUT_ID);

				supervChartView.Title = String.Format(traduction, 1);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			/// <summary>
			/// This key matches the "output1" column built by the output loop in GenerateReport.
			/// </summary>
			protected override string ReportKey
			{
				get { return "output1"; }
			}
		}

		/// <summary>
		/// Same as Output1Prototype, apart from the number 2 used in the title and the report key
		/// "output2".
		/// </summary>
		public class Output2Prototype :
			SupervOutputPrototype
		{
			public Output2Prototype(ZENRETIX_AnalogOutput ao)
				: base(ao)
			{
				Clear();
			}

			protected override void CreateView()
			{
				base.CreateView();

				String traduction = m_traduction.outputs(Trad.output.ZENRETIX_OUTPUT_ID);

				supervChartView.Title = String.Format(traduction, 2);
				supervChartView.XTitle = TRANSLATIONS.Trad.GetString("APP_TIME");
			}

			protected override string ReportKey
			{
				get { return "output2"; }
			}
		}

		#endregion

		/// <summary>
		/// The base constructor receives the device first. This panel then keeps its own typed
		/// reference in telis.
		/// </summary>
		public SupervisionPanel_Telis9000_PHO(ZENRETIX_TELIS_9000_PHO_A device) : base(device)
		{
			// InitializeCharts reads telis, so it is assigned first.
			telis = device;
			// Controls must exist before InitializeCharts, which sets panel and separator
			// visibility.
			InitializeComponent();
			InitializeCharts();
		}
		
		/// <summary>
		/// Channels 1 and 2 get value, offset and caliber subscriptions. Channel 3 gets none here,
		/// so its unit labels and taring are not driven from this method.
		/// </summary>
		protected override void RegisterEvents()
		{
			base.RegisterEvents();

			// AnalogInputs is indexed from 1, and each block is guarded by the device's channel
			// count.
			if (telis.MaxAnalogInputs >= 1)
			{
				telis.AnalogInputs[1].FormattedValueOffsetProperty.PropertyChanged += ch1_FormattedValueOffsetProperty_PropertyChanged;
				telis.AnalogInputs[1].FormattedValueProperty.PropertyChanged += ch1_FormattedValueProperty_PropertyChanged;
				telis.AnalogInputs[1].CaliberChanged += AnalogInput1_CaliberChanged;
				// The handler is called once at registration so units show the current caliber
				// before any change event arrives.
				AnalogInput1_CaliberChanged(this, new ZENRETIX_Input.CaliberEventArgs(telis.AnalogInputs[1].Type, telis.AnalogInputs[1].Caliber));
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				telis.AnalogInputs[2].FormattedValueOffsetProperty.PropertyChanged += ch2_FormattedValueOffsetProperty_PropertyChanged;
				telis.AnalogInputs[2].FormattedValueProperty.PropertyChanged += ch2_FormattedValueProperty_PropertyChanged;
				telis.AnalogInputs[2].CaliberChanged += AnalogInput2_CaliberChanged;
				AnalogInput2_CaliberChanged(this, new ZENRETIX_Input.CaliberEventArgs(telis.AnalogInputs[2].Type, telis.AnalogInputs[2].Caliber));
			}

			telis.AlarmsChanged += telis_AlarmsChanged;
			// The handler is called once so alarm labels reflect the current states at
			// registration.
			telis_AlarmsChanged(this, EventArgs.Empty);

			// The output subscriptions use AnalogOutputsCount, the same count that sized outputs.
			// The handlers' outputs[0] and outputs[1] therefore exist when these calls run.
			if (telis.AnalogOutputsCount >= 1)
			{
				telis.AnalogOutputs[1].OutputCaliberProperty.PropertyUpdated += new EventHandler(Output1CaliberProperty_PropertyUpdated);
				// The handler is called once so output 1's unit is shown before any caliber
				// update.
				Output1CaliberProperty_PropertyUpdated(this, EventArgs.Empty);
			}

			if (telis.AnalogOutputsCount >= 2)
			{
				telis.AnalogOutputs[2].OutputCaliberProperty.PropertyUpdated += new EventHandler(Output2CaliberProperty_PropertyUpdated);
				// The handler is called once so output 2's unit is shown before any caliber
				// update.
				Output2CaliberProperty_PropertyUpdated(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Undoes RegisterEvents. The outputs are guarded by the most the device can have, as their
		/// count may have changed since.
		/// </summary>
		protected override void UnregisterEvents()
		{
			// The base unregisters first. This panel then removes the same handlers it added,
			// using the same channel guards.
			base.UnregisterEvents();

			if (telis.MaxAnalogInputs >= 1)
			{
				telis.AnalogInputs[1].FormattedValueOffsetProperty.PropertyChanged -= ch1_FormattedValueOffsetProperty_PropertyChanged;
				telis.AnalogInputs[1].FormattedValueProperty.PropertyChanged -= ch1_FormattedValueProperty_PropertyChanged;
				telis.AnalogInputs[1].CaliberChanged -= AnalogInput1_CaliberChanged;
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				telis.AnalogInputs[2].FormattedValueOffsetProperty.PropertyChanged -= ch2_FormattedValueOffsetProperty_PropertyChanged;
				telis.AnalogInputs[2].FormattedValueProperty.PropertyChanged -= ch2_FormattedValueProperty_PropertyChanged;
				telis.AnalogInputs[2].CaliberChanged -= AnalogInput2_CaliberChanged;
			}

			// The alarm handler is removed without a guard, matching the unconditional add in
			// RegisterEvents.
			telis.AlarmsChanged -= telis_AlarmsChanged;

			if (telis.MaxAnalogOutputs >= 1)
				telis.AnalogOutputs[1].OutputCaliberProperty.PropertyUpdated -= Output1CaliberProperty_PropertyUpdated;
			if (telis.MaxAnalogOutputs >= 2)
				telis.AnalogOutputs[2].OutputCaliberProperty.PropertyUpdated -= Output2CaliberProperty_PropertyUpdated;
		}

		/// <summary>
		/// A change to either the value or the offset of a channel refreshes that channel's taring
		/// button. The button's enabled state depends on the value's Valid flag and the offset's
		/// IsReadOnly flag.
		/// </summary>
		private void ch1_FormattedValueProperty_PropertyChanged(object sender, EventArgs e)
		{
			update_taring_button_1();
		}

		private void ch2_FormattedValueProperty_PropertyChanged(object sender, EventArgs e)
		{
			update_taring_button_2();
		}

		private void ch1_FormattedValueOffsetProperty_PropertyChanged(object sender, EventArgs e)
		{
			update_taring_button_1();
		}

		private void ch2_FormattedValueOffsetProperty_PropertyChanged(object sender, EventArgs e)
		{
			update_taring_button_2();
		}

		/// <summary>
		/// For example, with a count of 2 the input 1 and input 2 separators show and input 3's is
		/// hidden. The separator handler then hides input3Panel.
		/// </summary>
		protected override void InputsCount_SYNC(object sender)
		{
			// Counts outside 1 to 3 leave separator visibility as it was.
			switch (telis.AnalogInputsCount)
			{
				case 1:
					input1Separator.Visible = true;
					input2Separator.Visible = false;
					input3Separator.Visible = false;
					break;
				case 2:
					input1Separator.Visible = true;
					input2Separator.Visible = true;
					input3Separator.Visible = false;
					break;
				case 3:
					input1Separator.Visible = true;
					input2Separator.Visible = true;
					input3Separator.Visible = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs on every caliber update of output 1 and once from RegisterEvents. Each run gives
		/// the label and the chart view the unit read below.
		/// </summary>
		private void Output1CaliberProperty_PropertyUpdated(Object sender, EventArgs e)
		{
			// The unit is read once, so the label set later and the chart unit set now show the
			// same string.
			string unit = telis.AnalogOutputs[1].CaliberUnit;

			// Label text is posted to the UI thread. The chart unit below is updated
			// synchronously.
			output1UnitLabel.BeginInvoke((MethodInvoker)delegate
			{
				output1UnitLabel.Text = unit;
			});

			outputs[0].UpdateUnit(unit);
		}

		/// <summary>
		/// Output 2 counterpart of Output1CaliberProperty_PropertyUpdated. It writes to
		/// output2UnitLabel and to outputs[1].
		/// </summary>
		private void Output2CaliberProperty_PropertyUpdated(Object sender, EventArgs e)
		{
			string unit = telis.AnalogOutputs[2].CaliberUnit;

			output2UnitLabel.BeginInvoke((MethodInvoker)delegate
			{
				output2UnitLabel.Text = unit;
			});

			outputs[1].UpdateUnit(unit);
		}

		/// <summary>
		/// Sets the label text directly, so it must run on the UI thread.
		/// AnalogInput1_CaliberChanged makes sure of this by posting the call when InvokeRequired
		/// is true.
		/// </summary>
		private void UpdateUnitLabels_ch1(string measured, string displayed)
		{
			measureUnitLabel.Text = measured;
			displayUnitLabel.Text = displayed;
		}

		/// <summary>
		/// Channel 2 version. AnalogInput2_CaliberChanged uses the same posting rule before calling
		/// it.
		/// </summary>
		private void UpdateUnitLabels_ch2(string measured, string displayed)
		{
			measureUnitLabel_ch2.Text = measured;
			displayUnitLabel_ch2.Text = displayed;
		}

		private void AnalogInput1_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs args)
		{
			// Both units are read from the device rather than from args. Only args.Type is used,
			// and only to choose the replacement. For example, an Ohm caliber shows "Ω" whatever
			// MeasuredUnit holds.
			string measuredUnit = telis.AnalogInputs[1].MeasuredUnit;
			string displayUnit = telis.AnalogInputs[1].DisplayUnitString;

			switch (args.Type)
			{
				// For resistance and thermocouple calibers, the channel 1 measured unit shown is
				// replaced by "Ω" or "mV" in place of MeasuredUnit.
				case ZENRETIX_Input.Types.Ohm:
					measuredUnit = "Ω";
					break;
				case ZENRETIX_Input.Types.TC:
					measuredUnit = "mV";
					break;
				default:
					break;
			}

			// Caliber events may arrive off the UI thread. The labels are then updated by posting,
			// while the chart units below are set on the calling thread.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate
				{
					UpdateUnitLabels_ch1(measuredUnit, displayUnit);
				});
			}
			else
			{
				UpdateUnitLabels_ch1(measuredUnit, displayUnit);
			}

			// The chart units get the same strings as the labels, including the Ω or mV
			// replacement on the measure chart.
			input1Measure.UpdateUnit(measuredUnit);
			input1Display.UpdateUnit(displayUnit);

			// Alarm charts plot an input's displayed or simulated value, so alarms assigned to
			// this channel take the display unit. With no alarms the loop does nothing.
			foreach (SupervAlarmPrototype alarmView in alarms)
			{
				if (alarmView.Alarm.AssignedAnalogInput == 1)
				{
					alarmView.UpdateUnit(displayUnit);
				}
			}
		}

		/// <summary>
		/// Channel 2 takes MeasuredUnit as it is, with no per-type replacement.
		/// </summary>
		private void AnalogInput2_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs args)
		{
			string measuredUnit = telis.AnalogInputs[2].MeasuredUnit;
			string displayUnit = telis.AnalogInputs[2].DisplayUnitString;

			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate
				{
					UpdateUnitLabels_ch2(measuredUnit, displayUnit);
				});
			}
			else
			{
				UpdateUnitLabels_ch2(measuredUnit, displayUnit);
			}

			input2Measure.UpdateUnit(measuredUnit);
			input2Display.UpdateUnit(displayUnit);

			// Alarms assigned to channel 2 take its display unit. Alarms on other channels keep
			// their units.
			foreach (SupervAlarmPrototype alarmView in alarms)
			{
				if (alarmView.Alarm.AssignedAnalogInput == 2)
				{
					alarmView.UpdateUnit(displayUnit);
				}
			}
		}

		/// <summary>
		/// This builds only the controls. telis stays null and no chart views exist, so members
		/// that read telis cannot be used on an instance made this way.
		/// </summary>
		public SupervisionPanel_Telis9000_PHO()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates the views according to the device counts and sets panel and separator visibility
		/// to match. For example, a device with three inputs, two alarms and one output gets six
		/// input views, an alarms array of length 2, an outputs array of length 1 and a hidden
		/// output 2 separator.
		/// </summary>
		private void InitializeCharts()
		{
			if (telis.MaxAnalogInputs >= 1)
			{
				// The casts require channels 1 to 3 to be these concrete types. Any other type
				// throws InvalidCastException.
				ZENRETIX_TELIS_9000_PHO_AI ai1 = (ZENRETIX_TELIS_9000_PHO_AI)telis.AnalogInputs[1];
				input1Measure = new Input1MeasurePrototype(ai1.MeasuredValueProperty);
				input1Display = new Input1DisplayPrototype(ai1);
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				ZENRETIX_TELIS_9000_PHO_AI2 ai2 = (ZENRETIX_TELIS_9000_PHO_AI2)telis.AnalogInputs[2];
				input2Measure = new Input2MeasurePrototype(ai2.MeasuredValueProperty);
				input2Display = new Input2DisplayPrototype(ai2);
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				ZENRETIX_TELIS_9000_PHO_CALC ai3 = (ZENRETIX_TELIS_9000_PHO_CALC)telis.AnalogInputs[3];
				input3Measure = new Input3MeasurePrototype(ai3.MeasuredValueProperty);
				// The channel 3 display view receives the three properties directly rather than
				// the channel object.
				input3Display = new Input3DisplayPrototype(
					ai3.FormattedValueProperty,
					ai3.FormattedValueMinimumProperty,
					ai3.FormattedValueMaximumProperty);
			}

			// Only alarm counts of 1, 2 and 4 get alarm views. Any other count, 3 included, leaves
			// the array empty and hides the alarm panel.
			if (telis.AlarmsCount == 1)
			{
				alarme12Panel.Visible = true;
				alarms = new SupervAlarmPrototype[]
				{
					new Alarm1Prototype(telis.Alarms[1])
				};
			}
			else if (telis.AlarmsCount == 2)
			{
				alarme12Panel.Visible = true;
				alarms = new SupervAlarmPrototype[]
				{
					new Alarm1Prototype(telis.Alarms[1]),
					new Alarm2Prototype(telis.Alarms[2])
				};
			}
			else if (telis.AlarmsCount == 4)
			{
				alarme12Panel.Visible = true;
				alarms = new SupervAlarmPrototype[]
				{
					new Alarm1Prototype(telis.Alarms[1]),
					new Alarm2Prototype(telis.Alarms[2]),
					new Alarm3Prototype(telis.Alarms[3]),
					new Alarm4Prototype(telis.Alarms[4])
				};
			}
			else
			{
				alarme12Panel.Visible = false;
				// An empty array rather than null lets the loops in Start, Clear, Break,
				// UpdateCharts, GenerateReport and DisposeCharts run zero times.
				alarms = new SupervAlarmPrototype[] { };
			}

			// Only one or two outputs get views. Any other count hides both separators, which
			// hides their panels through the separator handlers.
			if (telis.AnalogOutputsCount == 1)
			{
				output1Separator.Visible = true;
				output2Separator.Visible = false;
				outputs = new SupervOutputPrototype[]
						{
							new Output1Prototype(telis.AnalogOutputs[1])
						};
			}
			else
				if (telis.AnalogOutputsCount == 2)
				{
					output1Separator.Visible = true;
					output2Separator.Visible = true;
					outputs = new SupervOutputPrototype[]
							{
								new Output1Prototype(telis.AnalogOutputs[1]),
								new Output2Prototype(telis.AnalogOutputs[2])
							};
				}
				else
				{
					output1Separator.Visible = false;
					output2Separator.Visible = false;
					outputs = new SupervOutputPrototype[] { };
				}
		}

		/// <summary>
		/// Views are listed as inputs (measure then display per channel), then alarms, then
		/// outputs.
		/// </summary>
		[Obsolete]
		protected override System.Collections.Generic.List<SETLINE2.Chart.ChartView> GetChartViews()
		{
			// Input views are selected here by AnalogInputsCount. For example, two inputs, two
			// alarms and one output give 4 + 2 + 1 = 7 chart views.
			System.Collections.Generic.List<SETLINE2.Chart.ChartView> chartViews = new System.Collections.Generic.List<SETLINE2.Chart.ChartView>();

			if (telis.AnalogInputsCount >= 1)
			{
				chartViews.Add(this.input1Measure.ChartView);
				chartViews.Add(this.input1Display.ChartView);
			}

			if (telis.AnalogInputsCount >= 2)
			{
				chartViews.Add(this.input2Measure.ChartView);
				chartViews.Add(this.input2Display.ChartView);
			}

			if (telis.AnalogInputsCount >= 3)
			{
				chartViews.Add(this.input3Measure.ChartView);
				chartViews.Add(this.input3Display.ChartView);
			}

			foreach (SupervAlarmPrototype view in alarms)
			{
				chartViews.Add(view.ChartView);
			}

			foreach (SupervOutputPrototype view in outputs)
			{
				chartViews.Add(view.ChartView);
			}

			return chartViews;
		}

		/// <summary>
		/// Copies the current values of each existing view into its text boxes. Alarms have no text
		/// box here. Outputs are reached by array index under the AnalogOutputsCount guards.
		/// </summary>
		protected override void UpdateCurrentValues()
		{
			if (telis.MaxAnalogInputs >= 1)
			{
				input1Measure.UpdateValue(mesurePhysiqueTextBox);
				// The display view fills the value, minimum and maximum boxes from one update.
				input1Display.UpdateValue(valeurAffichageTextBox, minAffichageTextBox, maxAffichageTextBox);
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				input2Measure.UpdateValue(mesurePhysiqueTextBox_ch2);
				input2Display.UpdateValue(valeurAffichageTextBox_ch2, minAffichageTextBox_ch2, maxAffichageTextBox_ch2);
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				// Channel 3 fills its own measure, value, minimum and maximum boxes in the same
				// way as channels 1 and 2.
				input3Measure.UpdateValue(mesurePhysiqueTextBox_ch3);
				input3Display.UpdateValue(valeurAffichageTextBox_ch3, minAffichageTextBox_ch3, maxAffichageTextBox_ch3);
			}

			if (telis.AnalogOutputsCount >= 1)
			{
				outputs[0].UpdateValue(output1TextBox);
			}

			if (telis.AnalogOutputsCount >= 2)
			{
				outputs[1].UpdateValue(output2TextBox);
			}
		}

		public override void Start(decimal period_s, decimal window)
		{
			// The base starts first, then every view gets the same period and window, so their
			// samples share timing.
			base.Start(period_s, window);

			if (telis.MaxAnalogInputs >= 1)
			{
				input1Measure.Start(period_s, window);
				input1Display.Start(period_s, window);
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				input2Measure.Start(period_s, window);
				input2Display.Start(period_s, window);
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				input3Measure.Start(period_s, window);
				input3Display.Start(period_s, window);
			}

			foreach (SupervAlarmPrototype view in alarms)
			{
				view.Start(period_s, window);
			}

			foreach (SupervOutputPrototype view in outputs)
			{
				view.Start(period_s, window);
			}
		}

		public override void Clear()
		{
			// The base clears first, then each existing view clears its recorded samples.
			base.Clear();

			if (telis.MaxAnalogInputs >= 1)
			{
				input1Measure.Clear();
				input1Display.Clear();
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				input2Measure.Clear();
				input2Display.Clear();
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				input3Measure.Clear();
				input3Display.Clear();
			}

			foreach (SupervAlarmPrototype view in alarms)
			{
				view.Clear();
			}

			foreach (SupervOutputPrototype view in outputs)
			{
				view.Clear();
			}
		}

		/// <summary>
		/// Marks a break in every view at the elapsed time since startTime. It covers the same set
		/// of views as UpdateCharts, so all charts break at the same point.
		/// </summary>
		protected override void Break(DateTime startTime)
		{
			// DateTime subtraction ignores Kind, so startTime is expected to be local time, like
			// DateTime.Now.
			DateTime now = DateTime.Now;
			TimeSpan timespan = now - startTime;

			// Elapsed time is rounded to whole seconds, so 12.6 s becomes 13. Math.Round rounds
			// halves to even, so 2.5 s gives 2 and 3.5 s gives 4. Break and UpdateCharts use the
			// same rounding, so their timestamps line up.
			decimal ts = (decimal)Math.Round(timespan.TotalSeconds);

			if (telis.MaxAnalogInputs >= 1)
			{
				input1Measure.BreakChart(ts);
				input1Display.BreakChart(ts);
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				input2Measure.BreakChart(ts);
				input2Display.BreakChart(ts);
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				input3Measure.BreakChart(ts);
				input3Display.BreakChart(ts);
			}

			foreach (SupervAlarmPrototype alarmView in alarms)
			{
				alarmView.BreakChart(ts);	
			}

			foreach (SupervOutputPrototype outputView in outputs)
			{
				outputView.BreakChart(ts);
			}
		}

		/// <summary>
		/// Adds one sample to every view at the rounded elapsed second. For example, with startTime
		/// 10.4 s ago every view gets timestamp 10. Two calls within the same rounded second give
		/// the same timestamp.
		/// </summary>
		protected override void UpdateCharts(DateTime startTime)
		{
			DateTime now = DateTime.Now;
			TimeSpan timespan = now - startTime;

			// Uses the same rounding as Break: Math.Round to the nearest second, with halves going
			// to the even value.
			decimal ts = (decimal)Math.Round(timespan.TotalSeconds);

			if (telis.MaxAnalogInputs >= 1)
			{
				input1Measure.UpdateChart(ts);
				input1Display.UpdateChart(ts);
			}

			if (telis.MaxAnalogInputs >= 2)
			{
				input2Measure.UpdateChart(ts);
				input2Display.UpdateChart(ts);
			}

			if (telis.MaxAnalogInputs >= 3)
			{
				input3Measure.UpdateChart(ts);
				input3Display.UpdateChart(ts);
			}

			foreach (SupervAlarmPrototype alarmView in alarms)
			{
				alarmView.UpdateChart(ts);
			}

			foreach (SupervOutputPrototype outputView in outputs)
			{
				outputView.UpdateChart(ts);
			}
		}

		private void resetMinMax_ch1_Button_Click(object sender, EventArgs e)
		{
			// The reset is sent for channel 1. The min and max boxes refresh from the device
			// values on the next update.
			telis.Mapping.ResetInputMinMax(1);
		}

		/// <summary>
		/// Same as the channel 1 reset, for channel 2.
		/// </summary>
		private void resetMinMax_ch2_Button_Click(object sender, EventArgs e)
		{
			telis.Mapping.ResetInputMinMax(2);
		}

		/// <summary>
		/// Same reset for channel 3, the only channel 3 control that writes to the device.
		/// </summary>
		private void resetMinMax_ch3_Button_Click(object sender, EventArgs e)
		{
			telis.Mapping.ResetInputMinMax(3);
		}

		private void alarme1LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Clicking acknowledges the alarm by clearing its latched state. If AlarmState is
			// still set, the label stays visible but disabled.
			telis.Alarms[1].MemorizedAlarmState = false;
		}

		/// <summary>
		/// Clears alarm 2's latched state. UpdateAlarms then decides the label's visibility once
		/// AlarmsChanged reports the change.
		/// </summary>
		private void alarme2LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			telis.Alarms[2].MemorizedAlarmState = false;
		}

		/// <summary>
		/// Same acknowledgement for alarm 3.
		/// </summary>
		private void alarme3LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			telis.Alarms[3].MemorizedAlarmState = false;
		}

		/// <summary>
		/// Same acknowledgement for alarm 4.
		/// </summary>
		private void alarme4LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			telis.Alarms[4].MemorizedAlarmState = false;
		}

		void telis_AlarmsChanged(object sender, EventArgs e)
		{
			// AlarmsChanged may be raised off the UI thread, so the update is posted when needed.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate
				{
					UpdateAlarms();
				});
			}
			else
			{
				UpdateAlarms();
			}
		}

		/// <summary>
		/// Touches the controls directly, so it must run on the UI thread, which
		/// telis_AlarmsChanged arranges. Labels above AlarmsCount are hidden. For example, a count
		/// of 2 hides labels 3 and 4.
		/// </summary>
		void UpdateAlarms()
		{
			if (telis.AlarmsCount >= 1)
			{
				// The label shows while the alarm is active or still latched. It can be clicked
				// only while latched. The non-short-circuit | reads both states.
				alarme1LinkLabel.Visible = telis.Alarms[1].AlarmState | telis.Alarms[1].MemorizedAlarmState;
				// For example, an alarm that is no longer active but still latched is visible and
				// clickable. An alarm that is active but not latched is visible and disabled.
				alarme1LinkLabel.Enabled = telis.Alarms[1].MemorizedAlarmState;
			}
			else
			{
				alarme1LinkLabel.Visible = false;
			}

			if (telis.AlarmsCount >= 2)
			{
				alarme2LinkLabel.Visible = telis.Alarms[2].AlarmState | telis.Alarms[2].MemorizedAlarmState;
				alarme2LinkLabel.Enabled = telis.Alarms[2].MemorizedAlarmState;
			}
			else
			{
				alarme2LinkLabel.Visible = false;
			}

			if (telis.AlarmsCount >= 3)
			{
				alarme3LinkLabel.Visible = telis.Alarms[3].AlarmState | telis.Alarms[3].MemorizedAlarmState;
				alarme3LinkLabel.Enabled = telis.Alarms[3].MemorizedAlarmState;
			}
			else
			{
				alarme3LinkLabel.Visible = false;
			}

			if (telis.AlarmsCount >= 4)
			{
				alarme4LinkLabel.Visible = telis.Alarms[4].AlarmState | telis.Alarms[4].MemorizedAlarmState;
				alarme4LinkLabel.Enabled = telis.Alarms[4].MemorizedAlarmState;
			}
			else
			{
				alarme4LinkLabel.Visible = false;
			}
		}

		/// <summary>
		/// Builds a "charts" table with time columns, input columns, alarm columns and output
		/// columns. It then fills one row per recorded sample, with each view writing its own
		/// cells.
		/// </summary>
		public override void GenerateReport(AbstractFileReport report, DateTime startTime)
		{
			DrareNo.SETLINE2.ReportTable charts_table = report.CreateTable("charts", "Charts");

			// Time columns come first, so each row starts with absolute and relative time.
			charts_table.AddColumn("abs_time", m_traduction.diverse(Trad.miscellaneous.ZENRETIX_SCREEN_ABSOLUTE_TIME));
			charts_table.AddColumn("rel_time", m_traduction.diverse(Trad.miscellaneous.ZENRETIX_SCREEN_RELATIVE_TIME));

			// Input columns are added for every channel whatever the device reports. Alarm and
			// output columns follow the device counts. Each key matches a view's ReportKey. The
			// _min and _max columns carry that key with a suffix.
			charts_table.AddColumn("measured_value", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE));
			charts_table.AddColumn("measured_value_ch2", String.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE_ID), 2));

			charts_table.AddColumn("formatted_value", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_AFFICHAGE));
			charts_table.AddColumn("formatted_value_min", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VALEUR_MINIMALE));
			charts_table.AddColumn("formatted_value_max", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VALEUR_MAXIMALE));

			charts_table.AddColumn("formatted_value_ch2", String.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_AFFICHAGE_ID), 2));
			charts_table.AddColumn("formatted_value_ch2_min", String.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VALEUR_MINIMALE_ID), 2));
			charts_table.AddColumn("formatted_value_ch2_max", String.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VALEUR_MAXIMALE_ID), 2));

			charts_table.AddColumn("measured_value_ch3", String.Format(m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_MESURE_ID), 3));
			charts_table.AddColumn("calculated_value", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VIRTUELLE));
			charts_table.AddColumn("calculated_value_min", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VIRTUELLE_MIN));
			charts_table.AddColumn("calculated_value_max", m_traduction.inputs(Trad.input.ZENRETIX_INPUT_PROPERTY_VIRTUELLE_MAX));

			// Alarm column keys are alarm1, alarm2 and so on, matching the alarm views' ReportKey
			// values.
			for (int i = 1; i <= telis.AlarmsCount; i++)
			{
				// For example, i = 3 gives the key "alarm3" and a header made from the
				// ZENRETIX_ALARM_ID pattern formatted with 3.
				String alm_name = String.Format("alarm{0}", i);
				String alm_title = TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID");
				charts_table.AddColumn(alm_name, String.Format(alm_title, i));
			}
			for (int i = 1; i <= telis.AnalogOutputsCount; i++)
			{
				// Output keys follow the same scheme. For example, i = 2 gives "output2", which
				// matches Output2Prototype's ReportKey.
				String out_name = String.Format("output{0}", i);
				String out_title = m_traduction.outputs(Trad.output.ZENRETIX_OUTPUT_ID);
				charts_table.AddColumn(out_name, String.Format(out_title, i));
			}

			// Rows follow the sample count and timestamps of the channel 1 measure view. Every
			// other view is read at the same index i.
			for (int i = 0; i < input1Measure.PointsCount; i++)
			{
				// A new row is created for each sample index. The time cells are set first, then
				// the view values.
				DrareNo.SETLINE2.ReportGroup values = charts_table.CreateRow();

				decimal relativeTime = input1Measure.GetTimestamp(i);
				// Invariant culture keeps '.' as the decimal separator in relative time whatever
				// the locale. The absolute time below uses the current culture's format.
				values.SetValue("rel_time", relativeTime.ToString(System.Globalization.CultureInfo.InvariantCulture));

				// Absolute time is the start time plus the relative seconds. A relative time of 75
				// gives a time 1 min 15 s after the start.
				DateTime absoluteTime = new DateTime(startTime.Ticks);
				absoluteTime = absoluteTime.AddSeconds((double)relativeTime);
				values.SetValue("abs_time", absoluteTime.ToString());

				if (telis.MaxAnalogInputs >= 1)
				{
					// Each view writes its sample i under its ReportKey. The display views also
					// fill the _min and _max columns.
					input1Measure.UpdateReport(values, i);
					input1Display.UpdateReport(values, i);
				}

				if (telis.MaxAnalogInputs >= 2)
				{
					input2Measure.UpdateReport(values, i);
					input2Display.UpdateReport(values, i);
				}

				if (telis.MaxAnalogInputs >= 3)
				{
					input3Measure.UpdateReport(values, i);
					input3Display.UpdateReport(values, i);
				}

				// Alarm and output views write at the same index i as the channel 1 measure view.
				foreach (SupervAlarmPrototype alarmView in alarms)
				{
					alarmView.UpdateReport(values, i);
				}

				foreach (SupervOutputPrototype outputView in outputs)
				{
					outputView.UpdateReport(values, i);
				}
			}

			// The device configuration is written after the sample table.
			telis.PrintConfiguration(report);
		}

		private void output1Separator_Changed(object sender, EventArgs e)
		{
			// The panel is shown only when its separator is both visible and checked. Either
			// change runs this handler, so hiding a separator in code also hides its panel.
			// FixPanelHeight then recomputes the layout height.
			output1Panel.Visible = output1Separator.Visible && output1Separator.Checked;
			base.FixPanelHeight(mainFlowLayoutPanel);
		}

		/// <summary>
		/// Same rule for output 2: its panel shows only while output2Separator is both visible and
		/// checked.
		/// </summary>
		private void output2Separator_Changed(object sender, EventArgs e)
		{
			output2Panel.Visible = output2Separator.Visible && output2Separator.Checked;
			base.FixPanelHeight(mainFlowLayoutPanel);
		}

		/// <summary>
		/// Same rule for input 1. InputsCount_SYNC and the separator's check box both lead here.
		/// </summary>
		private void input1Separator_Changed(object sender, EventArgs e)
		{
			input1Panel.Visible = input1Separator.Visible && input1Separator.Checked;
			base.FixPanelHeight(mainFlowLayoutPanel);
		}

		/// <summary>
		/// Same rule for input 2.
		/// </summary>
		private void input2Separator_Changed(object sender, EventArgs e)
		{
			input2Panel.Visible = input2Separator.Visible && input2Separator.Checked;
			base.FixPanelHeight(mainFlowLayoutPanel);
		}

		/// <summary>
		/// Same rule for input 3.
		/// </summary>
		private void input3Separator_Changed(object sender, EventArgs e)
		{
			input3Panel.Visible = input3Separator.Visible && input3Separator.Checked;
			base.FixPanelHeight(mainFlowLayoutPanel);
		}

		private void taring_ch1_button_Click(object sender, EventArgs e)
		{
			// Taring subtracts the current displayed value from the offset. For example, a display
			// of 12.5 with an offset of 2 writes an offset of -10.5.
			telis.AnalogInputs[1].Offset -= telis.AnalogInputs[1].FormattedValueProperty.Value;
		}

		/// <summary>
		/// Channel 2 taring works the same way: the offset is reduced by the current displayed
		/// value.
		/// </summary>
		private void taring_ch2_button_Click(object sender, EventArgs e)
		{
			telis.AnalogInputs[2].Offset -= telis.AnalogInputs[2].FormattedValueProperty.Value;
		}

		/// <summary>
		/// Gives the channel 1 and 2 taring buttons their first state after base.OnLoad. Later
		/// changes arrive through the value and offset handlers.
		/// </summary>
		protected override void OnLoad()
		{
			base.OnLoad();

			if (telis.MaxAnalogInputs >= 1)
			{
				update_taring_button_1();
			}
			if (telis.MaxAnalogInputs >= 2)
			{
				update_taring_button_2();
			}
		}

		private void update_taring_button_1()
		{
			// This is always posted with BeginInvoke, so callers on any thread may use it, but
			// only once the control's handle exists. The properties are read when the delegate
			// runs, not when it is queued.
			BeginInvoke((MethodInvoker)delegate
			{
				// For example, an offset that is supported but read-only leaves the button visible
				// but disabled. An unsupported offset hides the button.
				taring_ch1_button.Visible = telis.AnalogInputs[1].FormattedValueOffsetProperty.IsSupported;
				// Taring is allowed only when the offset can be written and the current displayed
				// value is valid. An invalid reading would otherwise be folded into the offset.
				taring_ch1_button.Enabled = (false == telis.AnalogInputs[1].FormattedValueOffsetProperty.IsReadOnly) && telis.AnalogInputs[1].FormattedValueProperty.Valid;
			});
		}

		/// <summary>
		/// Channel 2 version of update_taring_button_1, with the same posting and enabling rules.
		/// </summary>
		private void update_taring_button_2()
		{
			BeginInvoke((MethodInvoker)delegate
			{
				taring_ch2_button.Visible = telis.AnalogInputs[2].FormattedValueOffsetProperty.IsSupported;
				taring_ch2_button.Enabled = (false == telis.AnalogInputs[2].FormattedValueOffsetProperty.IsReadOnly) && telis.AnalogInputs[2].FormattedValueProperty.Valid;
			});
		}

		protected override void DisposeCharts()
		{
			// Input views exist only for channels up to MaxAnalogInputs, so each one is checked
			// for null.
			if(input1Measure != null) input1Measure.Dispose();
			if(input1Display != null) input1Display.Dispose();
			if(input2Measure != null) input2Measure.Dispose();
			if(input2Display != null) input2Display.Dispose();
			if(input3Measure != null) input3Measure.Dispose();
			if(input3Display != null) input3Display.Dispose();

			// Array entries are also checked for null before they are disposed.
			foreach(SupervAlarmPrototype alarmView in alarms)
				if(alarmView != null) alarmView.Dispose();

			foreach(SupervOutputPrototype outputView in outputs)
				if(outputView != null) outputView.Dispose();

			// The base charts are disposed after this panel's own views.
			base.DisposeCharts();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called with disposing true. The base
			// dispose always runs afterwards.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the control tree. Text and layout for each control come from resources under the
		/// control's name. The main flow panel lists the alarm panel first, then each input
		/// separator and panel, then each output separator and panel. Each separator's
		/// VisibleChanged and CheckedChanged events are wired to the same handler.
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

		/// <summary>
		/// These controls are created by InitializeComponent. Any field read before it runs is
		/// still null.
		/// </summary>
		private Label displayUnitLabel;
		private Button resetMinMax_ch1_Button;
		private Label label4;
		private Label label3;
		private TextBox maxAffichageTextBox;
		private TextBox minAffichageTextBox;
		private TextBox valeurAffichageTextBox;
		private Label label2;
		private Label measureUnitLabel;
		private TextBox mesurePhysiqueTextBox;
		private Label label1;
		/// <summary>
		/// Holds all four alarm link labels. InitializeCharts hides it when no alarm views are
		/// built.
		/// </summary>
		private Panel alarme12Panel;
		private LinkLabel alarme2LinkLabel;
		private LinkLabel alarme1LinkLabel;
		private Panel output2Panel;
		private TextBox output2TextBox;
		private Label label7;
		private Panel output1Panel;
		private TextBox output1TextBox;
		private Label label5;
		private Label output1UnitLabel;
		private Label output2UnitLabel;
		private LinkLabel alarme4LinkLabel;
		private LinkLabel alarme3LinkLabel;
		private FlowLayoutPanel mainFlowLayoutPanel;
		private Label displayUnitLabel_ch2;
		private Button resetMinMax_ch2_Button;
		private Label label14;
		private Label label15;
		private TextBox maxAffichageTextBox_ch2;
		private TextBox minAffichageTextBox_ch2;
		private TextBox valeurAffichageTextBox_ch2;
		private Label label16;
		private Label measureUnitLabel_ch2;
		private TextBox mesurePhysiqueTextBox_ch2;
		private Label label12;
		/// <summary>
		/// A separator's Visible and Checked state decide whether its panel shows, through the
		/// _Changed handlers.
		/// </summary>
		private Separator output2Separator;
		private Separator output1Separator;
		private Button resetMinMax_ch3_Button;
		private Label label13;
		private Label label17;
		private TextBox maxAffichageTextBox_ch3;
		private TextBox minAffichageTextBox_ch3;
		private TextBox valeurAffichageTextBox_ch3;
		private Label label18;
		private Separator input1Separator;
		private Panel input1Panel;
		private Separator input2Separator;
		private Panel input2Panel;
		private Separator input3Separator;
		private Panel input3Panel;
		/// <summary>
		/// Visibility and enabled state are set only through update_taring_button_1 and
		/// update_taring_button_2.
		/// </summary>
		private Button taring_ch1_button;
		private Button taring_ch2_button;
		private Label label6;
		private TextBox mesurePhysiqueTextBox_ch3;

		#endregion
	}
}

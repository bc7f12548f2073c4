/*
 * Configures an alarm relay tied to input 1. Thresholds and hysteresis use unit scale grids, and
 * their decimal sensitivity switches with the input's process mode each time CaliberChanged runs.
 * The relay also narrows the offered triggers and hysteresis types to fixed lists and supplies a
 * default trigger mode and threshold.
 */
namespace DrareNo.SETLINE2.Devices
{
    public class ZENRETIX_TELIS_9000_PHO_AR : ZENRETIX_AlarmRelay
    {
        public ZENRETIX_TELIS_9000_PHO_AR(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id)
        {
            InputAssignmentProperty.Update(1);
            // Each grid is one row of 29 ones, the width of the SA1 caliber list in the output
            // class, so every caliber gets a factor of 1.
            AlarmThreshold1Property.ScalesGrid = new decimal[,] {{1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1}};
            AlarmThreshold2Property.ScalesGrid = new decimal[,] {{ 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }};
            HysteresisAmplitudeProperty.ScalesGrid = new decimal[,] { { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 } };
            AlarmThreshold1Property.DecimalsSensitive = true;
            AlarmThreshold2Property.DecimalsSensitive = true;
            HysteresisAmplitudeProperty.DecimalsSensitive = true;
        }

        public override HysteresisTypes[] AvailableHysteresisTypes { get { return SupportedHysteresisTypes; } }
        /// <summary>
        /// All three flags follow AnalogInput.ProcessInput and are set before the base handling
        /// runs, so it sees them already updated.
        /// </summary>
        protected override void CaliberChanged()
        {
            if (AnalogInput.ProcessInput)
            {
                AlarmThreshold1Property.DecimalsSensitive = true;
                AlarmThreshold2Property.DecimalsSensitive = true;
                HysteresisAmplitudeProperty.DecimalsSensitive = true;
            }
            else
            {
                AlarmThreshold1Property.DecimalsSensitive = false;
                AlarmThreshold2Property.DecimalsSensitive = false;
                HysteresisAmplitudeProperty.DecimalsSensitive = false;
            }
            base.CaliberChanged();
        }
        public override Triggers[] AvailableTriggers { get { return SupportedTriggers; } }

        protected override decimal DefaultTriggerMode { get { return 1; } }
        protected override decimal DefaultThreshold { get { return 5000; } }
        private static readonly Triggers[] SupportedTriggers = { Triggers.None, Triggers.High, Triggers.Low, Triggers.Window };
        private static readonly HysteresisTypes[] SupportedHysteresisTypes = { HysteresisTypes.Hysteresis, HysteresisTypes.None};
    }
}

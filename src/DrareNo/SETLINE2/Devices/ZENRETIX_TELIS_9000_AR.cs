/*
 * Configures an alarm relay whose constructor sets the input assignment, installs identical scale
 * grids on both alarm thresholds and the hysteresis amplitude, and marks those three properties as
 * decimal-sensitive. It narrows the base relay's choices to four trigger modes and two hysteresis
 * types, and supplies its own default trigger mode and threshold. Whenever the caliber changes,
 * the decimal sensitivity of the same three properties is switched to follow the analog input's
 * ProcessInput flag, and only then does the base caliber handling run.
 */
using DrareNo.SETLINE2;

namespace DrareNo.SETLINE2.Devices
{
    public class ZENRETIX_TELIS_9000_AR : ZENRETIX_AlarmRelay
    {
        public ZENRETIX_TELIS_9000_AR(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id) 
        {
#pragma warning disable
            // Input assignment is set to 1 first, before any grid or flag is installed on the
            // threshold properties.
            InputAssignmentProperty.Update(1);
            // Each grid has 6 rows of 24 factors: the first three rows are all 1, and the last
            // three start with a run of 10s that grows from 8 to 18 to all 24 entries. The three
            // grids are entry-for-entry the same, so editing one leaves the others out of step
            // unless they are edited too.
            AlarmThreshold1Property.ScalesGrid = new decimal[,]
            {
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10
                }
            };
            AlarmThreshold2Property.ScalesGrid = new decimal[,]
            {
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10
                }
            };
            HysteresisAmplitudeProperty.ScalesGrid = new decimal[,]
            {
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1,1,1,1,1,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,1,1,
                    1,1,1,1
                },
                {
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10,10,10,10,10,10,10,
                    10,10,10,10
                }
            };
            // These start as decimal-sensitive; CaliberChanged later resets all three from the
            // analog input's ProcessInput value.
            AlarmThreshold1Property.DecimalsSensitive = true;
            AlarmThreshold2Property.DecimalsSensitive = true;
            HysteresisAmplitudeProperty.DecimalsSensitive = true;
#pragma warning restore
		}

        /// <summary>
        /// Static and shared by every instance; AvailableTriggers returns this same array object to
        /// each caller.
        /// </summary>
        private static readonly Triggers[] SupportedTriggers = new Triggers[]{ Triggers.NO, Triggers.LL, Triggers.HL,Triggers.WIN };

        public override Triggers[] AvailableTriggers
        {
            get
            {
                return SupportedTriggers;
            }
        }
        /// <summary>
        /// Only these two hysteresis types are offered, also from one static array shared by all
        /// instances.
        /// </summary>
        private static readonly HysteresisTypes[] SupportedHysteresisTypes = new HysteresisTypes[] { HysteresisTypes.ADR, HysteresisTypes.RDA };

        public override HysteresisTypes[] AvailableHysteresisTypes
        {
            get
            {
                return SupportedHysteresisTypes;
            }
        }

        /// <summary>
        /// A process input keeps decimal-sensitive thresholds and hysteresis, any other input turns
        /// it off for all three. The flags are set before base.CaliberChanged, so the base handling
        /// already sees the new values.
        /// </summary>
        protected override void CaliberChanged()
        {
#pragma warning disable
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
#pragma warning restore
            base.CaliberChanged();
        }

        /// <summary>
        /// The trigger mode 1 and threshold 5000 are fixed per class, returned to the base relay
        /// through these overrides.
        /// </summary>
        protected override decimal DefaultTriggerMode
        {
            get { return 1; }
        }

        protected override decimal DefaultThreshold
        {
            get { return 5000; }
        }
    }
}

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The chart of an alarm relay: the value of the input the alarm watches, in that input's
    /// display unit, recorded like any supervision chart.
    /// </summary>
    public abstract class SupervAlarmPrototype : SupervInputPrototype
    {
        public SupervAlarmPrototype(ZENRETIX_AlarmRelay alarm)
            : base(null)
        {
            Alarm = alarm;
        }

        public ZENRETIX_AlarmRelay Alarm { get; private set; }

        /// <summary>
        /// The input the alarm watches; null while its assignment names none.
        /// </summary>
        protected ZENRETIX_Input AnalogInput
        {
            get { return Alarm.AnalogInput; }
        }

        /// <summary>
        /// The watched input's value, as each panel picks it (formatted or simulated).
        /// </summary>
        protected abstract override ScalableValue InputValueProperty { get; }
    }
}

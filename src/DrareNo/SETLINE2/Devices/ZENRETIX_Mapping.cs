using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// What a device's mapping does, whatever the protocol: the live values, the whole
    /// configuration read in steps or written at once, and the min/max reset of an input.
    /// </summary>
    public abstract class ZENRETIX_Mapping : IDisposable
    {
        /// <summary>
        /// Reads the live values: measures, alarm states, output values.
        /// </summary>
        public abstract void ReadAllVariables();

        /// <summary>
        /// Reads one group of the configuration. Start with step 0 and call again with the result
        /// while it is above 0.
        /// </summary>
        public abstract int ReadEntireConfiguration(int step);

        public abstract void WriteEntireConfiguration();

        public abstract void ResetInputMinMax(int inputId);

        /// <summary>
        /// Detaches the mapping from the device's properties.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// A device reports a broken sensor or an overrange as NaN or infinity: such a reading marks
        /// the value not valid, and a real reading marks it valid again.
        /// </summary>
        public static void AlignInputConditions(ZENRETIX_Input input, ref float formattedValue, ref float measuredValue)
        {
            input.FormattedValueProperty.Valid = !float.IsNaN(formattedValue) && !float.IsInfinity(formattedValue);
            input.MeasuredValueProperty.Valid = !float.IsNaN(measuredValue) && !float.IsInfinity(measuredValue);
        }
    }
}

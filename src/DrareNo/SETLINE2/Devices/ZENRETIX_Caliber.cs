using System.Globalization;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A measuring or output range: its unit, its nominal bounds and the absolute bounds a value
    /// may reach. Special calibers are the extended or table-driven ones. Calibers are told apart
    /// by reference.
    /// </summary>
    public class ZENRETIX_Caliber
    {
        public ZENRETIX_Caliber(string unit, decimal minimum, decimal maximum)
            : this(null, unit, minimum, maximum, minimum, maximum, false)
        {
        }

        public ZENRETIX_Caliber(string unit, decimal minimum, decimal maximum, bool isSpecial)
            : this(null, unit, minimum, maximum, minimum, maximum, isSpecial)
        {
        }

        public ZENRETIX_Caliber(string name, string unit, decimal minimum, decimal maximum, bool isSpecial)
            : this(name, unit, minimum, maximum, minimum, maximum, isSpecial)
        {
        }

        /// <summary>
        /// Nominal low and high, then the low and high bounds a value may reach.
        /// </summary>
        public ZENRETIX_Caliber(string unit, decimal minimum, decimal maximum, decimal absoluteMinimum, decimal absoluteMaximum)
            : this(null, unit, minimum, maximum, absoluteMinimum, absoluteMaximum, false)
        {
        }

        public ZENRETIX_Caliber(string unit, decimal minimum, decimal maximum, decimal absoluteMinimum, decimal absoluteMaximum, bool isSpecial)
            : this(null, unit, minimum, maximum, absoluteMinimum, absoluteMaximum, isSpecial)
        {
        }

        /// <param name="name">The name shown; null names the caliber by its range, such as "0 .. 100 mV".</param>
        public ZENRETIX_Caliber(string name, string unit, decimal minimum, decimal maximum, decimal absoluteMinimum, decimal absoluteMaximum, bool isSpecial)
        {
            Unit = unit;
            Minimum = minimum;
            Maximum = maximum;
            AbsoluteMinimum = absoluteMinimum;
            AbsoluteMaximum = absoluteMaximum;
            IsSpecial = isSpecial;
            Name = name ?? string.Format(CultureInfo.InvariantCulture, "{0} .. {1} {2}{3}", minimum, maximum, unit, isSpecial ? "  [Spec]" : "");
        }

        public string Name { get; private set; }

        public string Unit { get; private set; }

        public decimal Minimum { get; private set; }

        public decimal Maximum { get; private set; }

        public decimal AbsoluteMinimum { get; private set; }

        public decimal AbsoluteMaximum { get; private set; }

        public bool IsSpecial { get; private set; }

        /// <summary>
        /// The segment table a table-driven caliber converts with; null for the others.
        /// </summary>
        public ZENRETIX_InputTable Table { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

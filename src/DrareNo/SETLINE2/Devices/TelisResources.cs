using System.Drawing;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Images of the TELIS supervision panels, embedded in the assembly.
    /// </summary>
    public static class TelisResources
    {
        /// <summary>
        /// Marks the minimum line of a display chart; a blank placeholder.
        /// </summary>
        public static Image MinIcon
        {
            get { return new Bitmap(typeof(TelisResources).Assembly.GetManifestResourceStream(typeof(TelisResources), "MinIcon.png")); }
        }

        /// <summary>
        /// Marks the maximum line of a display chart; a blank placeholder.
        /// </summary>
        public static Image MaxIcon
        {
            get { return new Bitmap(typeof(TelisResources).Assembly.GetManifestResourceStream(typeof(TelisResources), "MaxIcon.png")); }
        }
    }
}

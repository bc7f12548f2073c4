using System.Drawing;
using System.IO;

namespace Generic.Report
{
    /// <summary>
    /// Resources of the reports, embedded in the assembly.
    /// </summary>
    public static class ReportResources
    {
        /// <summary>
        /// An empty spreadsheet: mimetype, manifest and a content.xml holding one
        /// office:spreadsheet and the automatic styles ta1, co1, ro1 and ce1 the export uses.
        /// </summary>
        public static byte[] OdsTemplate
        {
            get
            {
                using (Stream stream = typeof(ReportResources).Assembly.GetManifestResourceStream(typeof(ReportResources), "OdsTemplate.ods"))
                using (MemoryStream bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }

        /// <summary>
        /// The report's picture, a blank placeholder.
        /// </summary>
        public static Image HtmlReportIcon
        {
            get { return new Bitmap(typeof(ReportResources).Assembly.GetManifestResourceStream(typeof(ReportResources), "HtmlReportIcon.png")); }
        }
    }
}

/*
 * Supplies an AbstractFileReport subclass whose identity properties report the extension null, the
 * manufacturer Generic and the designation Null file report.
 */
using System;

namespace DrareNo.SETLINE2.Devices
{
    public class NullFileReport : AbstractFileReport
    {
        /// <summary>
        /// Like the ods of OdsReport, the extension is given without a leading dot.
        /// </summary>
        public override string FileExtension
        {
            get { return "null"; }
        }

        protected override string ExportToFileImpl(string dir, string file)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void ExportToPrinterImpl(bool showOptions)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string Manufacturer
        {
            get { return "Generic"; }
        }

        public override string ProductDesignation
        {
            get { return "Null file report"; }
        }
    }
}

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A report written to a file of its own format, or printed.
	/// </summary>
	public abstract class AbstractFileReport : AbstractReport
	{
		/// <summary>
		/// The extension of the files this report writes, without the dot.
		/// </summary>
		public abstract string FileExtension { get; }

		/// <summary>
		/// Writes the report as the file in the directory and returns its path.
		/// </summary>
		public string ExportToFile(string dir, string file)
		{
			return ExportToFileImpl(dir, file);
		}

		public void ExportToPrinter(bool showOptions)
		{
			ExportToPrinterImpl(showOptions);
		}

		protected abstract string ExportToFileImpl(string dir, string file);

		protected abstract void ExportToPrinterImpl(bool showOptions);
	}
}

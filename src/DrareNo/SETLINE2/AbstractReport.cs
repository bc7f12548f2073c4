using System.Collections.Generic;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A report made of named tables, kept in the order they were created. Reports are objects of
	/// the program, so they carry a state.
	/// </summary>
	public abstract class AbstractReport : InteractiveObject
	{
		private readonly List<ReportTable> tables = new List<ReportTable>();

		public ReportTable CreateTable(string name, string title)
		{
			ReportTable table = new ReportTable(name, title);
			tables.Add(table);
			return table;
		}

		/// <summary>
		/// The table created under that name, or null.
		/// </summary>
		public ReportTable GetTable(string name)
		{
			return tables.Find(t => t.Name == name);
		}

		public IEnumerable<ReportTable> ReportTables
		{
			get { return tables; }
		}
	}
}

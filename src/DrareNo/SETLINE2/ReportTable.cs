using System.Collections.Generic;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// One table of a report: a header row of columns and the rows under it.
	/// </summary>
	public class ReportTable
	{
		private readonly List<ReportValue> columns = new List<ReportValue>();
		private readonly List<ReportGroup> rows = new List<ReportGroup>();

		public ReportTable(string name, string title)
		{
			Name = name;
			Title = title;
		}

		public string Name { get; private set; }

		public string Title { get; private set; }

		public void AddColumn(string nickname, string title)
		{
			columns.Add(new ReportValue(nickname, title));
		}

		/// <summary>
		/// Adds a row that holds one empty value per column, to be filled by nickname.
		/// </summary>
		public ReportGroup CreateRow()
		{
			ReportGroup row = new ReportGroup();
			foreach (ReportValue column in columns)
				row.Values.Add(new ReportValue(column.Nickname, ""));
			rows.Add(row);
			return row;
		}

		public IEnumerable<ReportGroup> Rows
		{
			get { return rows; }
		}

		/// <summary>
		/// The header rows; a null entry is spanned by the cell on its left.
		/// </summary>
		public ReportValue[][] GetColumnHeaders()
		{
			return new ReportValue[][] { columns.ToArray() };
		}
	}
}

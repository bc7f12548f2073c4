using System.Collections.Generic;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// One row of a report table, its values keyed by their column's nickname.
	/// </summary>
	public class ReportGroup
	{
		private readonly List<ReportValue> values = new List<ReportValue>();

		public ICollection<ReportValue> Values
		{
			get { return values; }
		}

		public void SetValue(string nickname, string text)
		{
			values.Find(v => v.Nickname == nickname).Title = text;
		}
	}
}

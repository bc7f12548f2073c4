namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A cell of a report: the nickname of its column and the text shown.
	/// </summary>
	public class ReportValue
	{
		public ReportValue(string nickname, string title)
		{
			Nickname = nickname;
			Title = title;
		}

		public string Nickname { get; private set; }

		public string Title { get; set; }
	}
}

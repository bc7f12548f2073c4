using System.Windows.Forms;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A tab of the main window showing one activity; it is what DraggableTabControl drags.
	/// </summary>
	public class ActivityTab : TabPage
	{
		private readonly Activity activity;

		public ActivityTab(Activity activity)
		{
			this.activity = activity;
			Text = activity.Title;
			Control ui = activity.ActivityUI;
			ui.Dock = DockStyle.Fill;
			Controls.Add(ui);
		}

		public Activity Activity
		{
			get { return activity; }
		}
	}
}

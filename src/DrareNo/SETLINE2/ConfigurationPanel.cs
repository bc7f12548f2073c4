using System.Windows.Forms;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// A view for editing the settings of one configurable part of an object.
	/// </summary>
	public class ConfigurationPanel : UserControl
	{
		/// <summary>
		/// The caption the configuration activity shows above the panel.
		/// </summary>
		public string Title { get; protected set; }
	}
}

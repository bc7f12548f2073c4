using System;
using System.Windows.Forms;
using DrareNo.SETLINE2.Devices;

namespace DrareNo.SETLINE2
{
	public static class Program
	{
		/// <summary>
		/// Opens the main window, with the console taking the program's standard output.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			ScriptConsole console = new ScriptConsole();
			console.Attach();
			Application.Run(new MainWindow(console));
		}
	}
}

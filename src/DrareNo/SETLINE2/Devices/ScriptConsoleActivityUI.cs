using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// Shows what the program writes to its console, kept up to date as it is written.
	/// </summary>
	public class ScriptConsoleActivityUI : UserControl
	{
		private readonly ScriptConsole console;
		private readonly TextBox outputTextBox = new TextBox();

		public ScriptConsoleActivityUI(ScriptConsole console)
		{
			this.console = console;
			outputTextBox.Multiline = true;
			outputTextBox.ReadOnly = true;
			outputTextBox.ScrollBars = ScrollBars.Both;
			outputTextBox.WordWrap = false;
			outputTextBox.Font = new Font(FontFamily.GenericMonospace, 9);
			outputTextBox.Dock = DockStyle.Fill;
			outputTextBox.Text = console.Text;
			Controls.Add(outputTextBox);
			console.TextWritten += console_TextWritten;
		}

		/// <summary>
		/// The text shown, as the user reads it.
		/// </summary>
		public string OutputText
		{
			get { return outputTextBox.Text; }
		}

		void console_TextWritten(string value)
		{
			// Text written from a worker thread reaches the box on its own thread; before the
			// handle exists there is nothing to invoke on, and the box is written directly.
			if (InvokeRequired)
				BeginInvoke(new Action<string>(outputTextBox.AppendText), value);
			else
				outputTextBox.AppendText(value);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				console.TextWritten -= console_TextWritten;
			base.Dispose(disposing);
		}
	}
}

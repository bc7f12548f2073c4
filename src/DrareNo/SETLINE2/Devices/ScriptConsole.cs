using System;
using System.IO;
using System.Text;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// The program's console: once attached, everything written to the standard output still
	/// reaches it and is also kept here for the console view.
	/// </summary>
	public class ScriptConsole : TextWriter
	{
		private readonly TextWriter output;
		private readonly StringBuilder text = new StringBuilder();

		/// <summary>
		/// Raised with each piece of text written, possibly from a worker thread.
		/// </summary>
		public event Action<string> TextWritten;

		public ScriptConsole() : this(Console.Out)
		{
		}

		public ScriptConsole(TextWriter output)
		{
			this.output = output;
		}

		/// <summary>
		/// Makes this console the standard output of the program.
		/// </summary>
		public void Attach()
		{
			Console.SetOut(TextWriter.Synchronized(this));
		}

		/// <summary>
		/// Everything written so far.
		/// </summary>
		public string Text
		{
			get { lock (text) return text.ToString(); }
		}

		public override Encoding Encoding
		{
			get { return output.Encoding; }
		}

		public override void Write(char value)
		{
			Write(value.ToString());
		}

		public override void Write(char[] buffer, int index, int count)
		{
			Write(new string(buffer, index, count));
		}

		public override void Write(string value)
		{
			if (string.IsNullOrEmpty(value))
				return;
			output.Write(value);
			lock (text)
				text.Append(value);
			Action<string> handler = TextWritten;
			if (handler != null)
				handler(value);
		}

		public override void Flush()
		{
			output.Flush();
		}
	}
}

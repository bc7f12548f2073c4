/*
 * Wraps a script console as an activity whose user interface is built from the console given to
 * the constructor. It writes and reads no XML, allows a single instance, and always reports that
 * closing, switching or removing objects is fine.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Resources;

namespace DrareNo.SETLINE2.Devices
{
	public class ScriptConsoleActivity : Activity
	{
		/// <summary>
		/// Serves as both the XML tag name and the base title.
		/// </summary>
		public static readonly string ACTIVITY_TITLE = "script_console";
        
		public ScriptConsoleActivity(ScriptConsole console)
		{
			this.console = console;
		}
		protected override void WriteXML(string dstFile, System.IO.StreamWriter output)
		{
		}

		protected override void ReadXML(string srcFile, XmlReader input)
		{
		}

		protected override string XmlTagName
		{
			get { return ACTIVITY_TITLE; }
		}

        private readonly ScriptConsole console;
        private ScriptConsoleActivityUI consoleUI;

		public override System.Windows.Forms.Control ActivityUI
		{
			get
			{
                // The UI is created on first access and reused afterwards, so every caller gets
                // the same control.
                if (consoleUI == null)
                {
                    consoleUI = new ScriptConsoleActivityUI(console);

                }
			    return consoleUI;
			}
		}

		public override String BaseTitle
		{
			get { return ACTIVITY_TITLE; }
		}

		public override String ActivityContext
		{
			get { return null; }
		}

		public override bool MultipleInstancesAllowed
		{
			get { return false; }
		}

		public override bool TiedToAnObject
		{
			get { return true; }
		}

		public override bool IsActivitySafeToClose
		{
			get { return true; }
		}

		public override void Dispose()
		{
		}

		public override bool IsActivitySafeToSwitch { get { return true; } }

        /// <summary>
        /// Returns true whatever the objects or the vetoable flag.
        /// </summary>
        public override bool RemoveFromActivity(object[] objects, bool vetoable)
		{
			return true;
		}
	}
}

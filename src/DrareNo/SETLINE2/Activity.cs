using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// One job shown in a tab of the main window, saved in the workspace under its tag name.
	/// </summary>
	public abstract class Activity : IDisposable
	{
		protected abstract void WriteXML(string dstFile, StreamWriter output);

		protected abstract void ReadXML(string srcFile, XmlReader input);

		protected abstract string XmlTagName { get; }

		public abstract Control ActivityUI { get; }

		public abstract string BaseTitle { get; }

		/// <summary>
		/// Added to the title to tell apart activities of one kind; null for none.
		/// </summary>
		public abstract string ActivityContext { get; }

		public abstract bool MultipleInstancesAllowed { get; }

		public abstract bool TiedToAnObject { get; }

		public abstract bool IsActivitySafeToClose { get; }

		public abstract bool IsActivitySafeToSwitch { get; }

		public abstract void Dispose();

		/// <summary>
		/// The objects are leaving the program; false refuses when the removal is vetoable.
		/// </summary>
		public abstract bool RemoveFromActivity(object[] objects, bool vetoable);

		public string Title
		{
			get { return ActivityContext == null ? BaseTitle : BaseTitle + " - " + ActivityContext; }
		}

		public string WorkspaceTag
		{
			get { return XmlTagName; }
		}

		/// <summary>
		/// Writes the activity as one element named by its tag, filled by WriteXML.
		/// </summary>
		public void SaveToWorkspace(string dstFile, StreamWriter output)
		{
			output.WriteLine("<{0}>", XmlTagName);
			WriteXML(dstFile, output);
			output.WriteLine("</{0}>", XmlTagName);
		}

		/// <summary>
		/// Reads the activity back from its element, where the reader stands.
		/// </summary>
		public void LoadFromWorkspace(string srcFile, XmlReader input)
		{
			ReadXML(srcFile, input);
		}
	}
}

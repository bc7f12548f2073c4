using System;
using System.Collections.Generic;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// The state of one object: one level and message per key. The object shows its most severe
	/// entry, the latest one among equals.
	/// </summary>
	public class InteractiveState
	{
		private readonly List<object> keys = new List<object>();
		private readonly Dictionary<object, IOStateLevels> levels = new Dictionary<object, IOStateLevels>();
		private readonly Dictionary<object, string> messages = new Dictionary<object, string>();

		/// <summary>
		/// Raised after every Set and every Reset that removed an entry, possibly from a worker
		/// thread.
		/// </summary>
		public event EventHandler Changed;

		public void Set(IOStateLevels level, object key, string message)
		{
			lock (keys)
			{
				keys.Remove(key);
				keys.Add(key);
				levels[key] = level;
				messages[key] = message;
			}
			OnChanged();
		}

		public void Reset(object key)
		{
			bool removed;
			lock (keys)
			{
				removed = keys.Remove(key);
				levels.Remove(key);
				messages.Remove(key);
			}
			if (removed)
				OnChanged();
		}

		/// <summary>
		/// The most severe level held, IDLE when nothing is held.
		/// </summary>
		public IOStateLevels Level
		{
			get
			{
				object key = MostSevereKey();
				return key == null ? IOStateLevels.IDLE : levels[key];
			}
		}

		/// <summary>
		/// The message that goes with Level, empty when nothing is held.
		/// </summary>
		public string Message
		{
			get
			{
				object key = MostSevereKey();
				return key == null ? "" : messages[key];
			}
		}

		private object MostSevereKey()
		{
			lock (keys)
			{
				object found = null;
				foreach (object key in keys)
					if (found == null || levels[key] >= levels[found])
						found = key;
				return found;
			}
		}

		private void OnChanged()
		{
			EventHandler handler = Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}

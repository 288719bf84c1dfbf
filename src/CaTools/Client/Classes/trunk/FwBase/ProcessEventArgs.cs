using System;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Represents the event data of process
	/// </summary>
	public class ProcessEventArgs : EventArgs
	{
		#region
		private string name = string.Empty;
		private string filename = string.Empty;
		private string argument = string.Empty;
		/// <summary>
		/// Defaults to construction time, but the only constructor overwrites it with the caller's
		/// value.
		/// </summary>
		private DateTime time = DateTime.Now;
		#endregion

		#region Properties

		/// <summary>
		/// Get process name
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Get filename
		/// </summary>
		public string Filename
		{
			get { return filename; }
		}

		/// <summary>
		/// Get argumenets
		/// </summary>
		public string Argument
		{
			get { return argument; }
		}

		/// <summary>
		/// Get happen time
		/// </summary>
		public DateTime Time
		{
			get { return time; }
		}
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="filename">File name</param>
		/// <param name="argument">Argument</param>
		/// <param name="time">Time</param>
		internal ProcessEventArgs( string name, string filename, string argument, DateTime time )
		{
			// The constructor is internal, so only this assembly creates these arguments; values
			// are stored as given, null included.
			this.name = name;
			this.filename = filename;
			this.argument = argument;
			this.time = time;
		}
	}
}

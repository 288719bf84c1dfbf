using System;
using System.Diagnostics;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Executer class of exe file
	/// </summary>
	public sealed class ProcessExecuter : IDisposable
	{
		public event ProcessEventHandler ProcessStarted;
		public event ProcessEventHandler ProcessExited;

		private Process process = null;
		private bool isRunning = false;
		private string name = string.Empty;
		private string filename = string.Empty;
		private string argument = string.Empty;

		#region

		/// <summary>
		/// Get process object
		/// </summary>
		public Process Process
		{
			get { return process; }
		}

		/// <summary>
		/// The process's name
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Indicate whether the process is running
		/// </summary>
		public bool IsRunning
		{
			get { return isRunning; }
		}

		/// <summary>
		/// True if has exited normally; else false
		/// </summary>
		public bool HasExited
		{
			get
			{
				if ( process != null )
					return process.HasExited;
				else
					return false;
			}
		}

		/// <summary>
		/// Exe file name
		/// </summary>
		public string Filename
		{
			get { return filename; }
		}

		/// <summary>
		/// Exe file parameters
		/// </summary>
		public string Argument
		{
			get { return argument; }
		}
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">exe file to be processed</param>
		/// <param name="argument">parameters</param>
		public ProcessExecuter( string filename, string argument )
		{
			this.filename = filename;
			this.argument = argument;
			// Path and extension are stripped, e.g. "C:\\Apps\\tool.exe" gives the name "tool".
			this.name = System.IO.Path.GetFileNameWithoutExtension( filename );
		}

		/// <summary>
		/// Run process
		/// </summary>
		/// <returns>True if started successfully </returns>
		public bool Run()
		{
			// Any earlier process of this executer is killed and disposed first, so one executer
			// drives only one process at a time.
			createProcess();

			bool started = process.Start();
			// The start event fires even when Start returned false, and fires before the wait
			// below.
			raiseStartEvent();

			// Blocks the caller until exit; ProcessExited may already have been raised before this
			// returns.
			process.WaitForExit();

			return started;
		}

		/// <summary>
		/// Run process without waiting for it to exit
		/// </summary>
		public bool RunAsync()
		{
			createProcess();

			bool started = process.Start();
			raiseStartEvent();

			return started;
		}

		/// <summary>
		/// Terminate a process
		/// </summary>
		public void Terminate()
		{
			// Requires Run or RunAsync to have been called first; process is null until then.
			process.Kill();
		}

		#region Internal methods

		private void createProcess()
		{
			//Previous process has exited
			if ( process != null )
			{
				if ( !process.HasExited )
					process.Kill();

				process.Dispose();
			}

			//Create new process
			process = new Process();
			// Without this flag Process never raises Exited, and ProcessExited would never fire.
			process.EnableRaisingEvents = true;
			process.Exited += new EventHandler( onProcessExited );

			ProcessStartInfo info = new ProcessStartInfo( filename, argument );
			process.StartInfo = info;
		}

		/// <summary>
		/// Raise starting event
		/// </summary>
		private void raiseStartEvent()
		{
			if ( ProcessStarted != null )
			{
				ProcessStarted( this, new ProcessEventArgs( name, filename, argument, DateTime.Now ) );
			}
		}

		/// <summary>
		/// Process is exited fine
		/// </summary>
		private void onProcessExited( object sender, EventArgs e )
		{
			if ( ProcessExited != null)
			{
				ProcessExited( this, new ProcessEventArgs( name, filename, argument, DateTime.Now ) );
			}
		}

		#endregion
		#region IDisposable Members

		/// <summary>
		/// Disposing a Process does not end it, so a running process is killed first.
		/// </summary>
		public void Dispose()
		{
			if ( process != null )
			{
				if ( !process.HasExited )
				{
					process.Kill();
				}

				process.Dispose();
			}
		}

		#endregion
	}
}

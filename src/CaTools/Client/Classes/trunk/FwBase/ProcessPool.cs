using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Singleton class managing all the running processes
	/// </summary>
	public sealed class ProcessPool : IDisposable
	{
		public event ProcessEventHandler ProcessAdded;
		public event ProcessEventHandler ProcessRemoved;

		#region
		[DllImport( "User32.dll" )]
		private static extern bool ShowWindowAsync( IntPtr hWnd, int cmdShow );

		[DllImport( "User32.dll" )]
		private static extern bool SetForegroundWindow( IntPtr hWnd );

		[DllImport( "User32.dll" )]
		private static extern bool AllowSetForegroundWindow( int processid );
		#endregion


		private const int SW_SHOWNORMAL = 1;

		private static object syncObj = new object();
		/// <summary>
		/// Created when the type initializes, so Instance always returns this one object; the
		/// public constructor can still make separate pools.
		/// </summary>
		private static ProcessPool instance = new ProcessPool();

		/// <summary>
		/// Allow to get ProcessExecuter object in process pool
		/// </summary>
		private IList<ProcessExecuter> list = null;

		/// <summary>
		/// Get singleton object
		/// </summary>
		public static ProcessPool Instance
		{
			get { lock (syncObj) { return instance; } }
		}

		/// <summary>
		/// Get the current term of the process
		/// </summary>
		public int ProcessCount
		{
			get { return list.Count; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ProcessPool()
		{
			list = new List<ProcessExecuter>();
		}

		/// <summary>
		/// Get the whole running process
		/// </summary>
		public IList<ProcessExecuter> GetAllRunningProcess()
		{
			// A copy is returned so callers can iterate while exit handlers remove entries from
			// the list.
			lock ( list )
			{
				return new List<ProcessExecuter>( list );
			}
		}

		/// <summary>
		/// Start exe file
		/// </summary>
		/// <param name="filename">File name to be started</param>
		/// <param name="argument">Peramaters string</param>
		/// <returns>The object of ProcessExcuter</returns>
		public ProcessExecuter StartProcess( string filename, string argument )
		{
			ProcessExecuter executer = null;

			if ( !hasProcessStarted( filename ) )
			{
				executer = createExecuter( filename, argument );
				
				// The executer joins the list in onProcessStarted, raised from RunAsync; the bool
				// from RunAsync is ignored.
				executer.RunAsync();
				return executer;
			}
			else
			{
				//Get object of ProcessExecuter
				executer = findExecuter( filename );
				
				//Must set try catch, or else may cause exception (will inform carer)
				try
				{
					//Set Carer window to show normal mode
					ShowWindowAsync( executer.Process.MainWindowHandle, SW_SHOWNORMAL );
					// A second copy is not started; the running one's main window is restored and
					// brought forward.
					SetForegroundWindow( executer.Process.MainWindowHandle );
				}
				catch { }

				// Null tells the caller the file was already running.
				return null;
			}
		}

		public void TerminateProcess( string filename )
		{
			ProcessExecuter executer = findExecuter( filename );
			// The filename must currently be in the pool; findExecuter returns null otherwise.
			executer.Terminate();
		}

		#region Internal methods

		/// <summary>
		/// Find whether the specified process has been started
		/// </summary>
		/// <param name="filename">Process to find</param>
		private bool hasProcessStarted( string filename )
		{
			bool started = false;

			lock ( list )
			{
				foreach ( ProcessExecuter cur in list )
				{
					// Exact, case-sensitive string comparison, so two spellings of one path count
					// as different processes.
					if ( filename == cur.Filename )
					{
						started = true;
						break;
					}
				}
			}

			return started;
		}

		/// <summary>
		/// Create exceter
		/// </summary>
		/// <param name="filename">Exce filename</param>
		/// <param name="argument">parameters</param>
		/// <returns>Process executer</returns>
		private ProcessExecuter createExecuter( string filename, string argument )
		{
			ProcessExecuter executer = new ProcessExecuter( filename, argument );
			executer.ProcessStarted += new ProcessEventHandler( onProcessStarted );
			executer.ProcessExited += new ProcessEventHandler( onProcessExited );

			return executer;
		}

		/// <summary>
		/// Find the specified executer object
		/// </summary>
		/// <param name="filename">exe filename</param>
		private ProcessExecuter findExecuter( string filename )
		{
			ProcessExecuter executer = null;

			lock ( list )
			{
				if ( list.Count > 0 )
				{
					foreach ( ProcessExecuter cur in list )
					{
						if ( cur.Filename == filename )
						{
							executer = cur;
							break;
						}
					}
				}
			}

			return executer;
		}
			
		/// <summary>
		/// Starting event handler
		/// </summary>
		/// <param name="sender">Process executer object</param>
		/// <param name="e">Event data</param>
		private void onProcessStarted( object sender, ProcessEventArgs e )
		{
			ProcessExecuter executer = (ProcessExecuter)sender;
			lock ( list )
			{
				// Added only after Start, so hasProcessStarted sees the process from this point.
				list.Add( executer );
			}

			// ProcessAdded subscribers run before the log row is written. The logged end time is
			// taken now, at start, not at exit.
			if ( ProcessAdded != null )
			{
				ProcessAdded( this, e );
			}

			//Add to process log table
			ProcessLogInfo.Add( new ProcessLogInfo( e.Name, e.Filename, e.Argument, e.Time, DateTime.Now ) );
		}

		/// <summary>
		/// Exiting event handler
		/// </summary>
		/// <param name="sender">Process executer object</param>
		/// <param name="e">Event data</param>
		private void onProcessExited( object sender, ProcessEventArgs e )
		{
			ProcessExecuter executer = (ProcessExecuter)sender;
			lock ( list )
			{
				// Exited comes from Process on a thread-pool thread, hence the lock around the
				// shared list.
				list.Remove( executer );
			}

			if ( ProcessRemoved != null )
			{
				ProcessRemoved( this, e );
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Iterates a copy because killing a process raises Exited, which removes its executer
			// from the list.
			foreach ( ProcessExecuter executer in GetAllRunningProcess() )
			{
				executer.Dispose();
			}
		}

		#endregion
	}
}

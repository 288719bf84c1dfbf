/*
 * Prints the software RegSoftReader finds, then starts the program named by the first argument,
 * with the optional second argument as its argument. It waits until the process pool reports a
 * removal and then prints the process log. A missing software list is printed as empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Evvitor.PCCarer.Client.Framework;

namespace FwBaseExample
{
	/// <summary>
	/// Uses FwBase as a PCCarer client would: lists the registered software, starts a program and prints the process log
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Usage: FwBaseExample.exe program [argument]
		/// </summary>
		public static int Main( string[] args )
		{
			if ( args.Length < 1 )
			{
				Console.WriteLine( "Usage: FwBaseExample.exe program [argument]" );
				return 1;
			}

			IList<RegisteredSoftware> softList = new RegSoftReader().GetRegSoftList();
			Console.WriteLine( "Registered software:" );
			foreach ( RegisteredSoftware soft in softList ?? new List<RegisteredSoftware>() )
			{
				Console.WriteLine( "  {0} {1}: {2} (available: {3})", soft.DisplayName, soft.DisplayVersion, soft.SoftwareApp, soft.IsAvailable );
			}

			using ( ManualResetEvent exited = new ManualResetEvent( false ) )
			{
				// Subscribed before the start, so a program that ends at once still releases the
				// wait.
				ProcessPool.Instance.ProcessRemoved += delegate( object sender, ProcessEventArgs e ) { exited.Set(); };
				// A null result means nothing was started, so the wait is skipped instead of
				// blocking forever.
				if ( ProcessPool.Instance.StartProcess( args[0], args.Length > 1 ? args[1] : string.Empty ) != null )
				{
					exited.WaitOne();
				}
			}

			Console.WriteLine( "Process log:" );
			foreach ( ProcessLogInfo log in ProcessLogInfo.GetLogList() )
			{
				Console.WriteLine( "  {0} {1} {2}: {3} - {4}", log.ProcessName, log.AppFile, log.AppArg, log.StartTime, log.EndTime );
			}

			return 0;
		}
	}
}

/*
 * Exercises ProcessExecuter and the shared ProcessPool with real sleep processes: a blocking run
 * with its two events, one start per file, termination, a burst of overlapping starts, disposal
 * and the start log. Pool tests record ProcessCount first and compare against it, and they detach
 * their handlers afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Xunit;

// The pool and the process log are shared by the whole process
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Evvitor.PCCarer.Client.Framework.Tests
{
	public class ProcessTests
	{
		[Fact]
		public void RunWaitsForTheProgramAndRaisesBothEvents()
		{
			List<string> events = new List<string>();
			ProcessExecuter executer = new ProcessExecuter( "sleep", "1" );
			executer.ProcessStarted += delegate( object sender, ProcessEventArgs e ) { events.Add( "started " + e.Name ); };
			executer.ProcessExited += delegate( object sender, ProcessEventArgs e ) { events.Add( "exited " + e.Name ); };

			// Run is expected to return only after the program has ended, so HasExited is already
			// true and both events have fired in order.
			Assert.True( executer.Run() );

			Assert.True( executer.HasExited );
			Assert.Equal( new[] { "started sleep", "exited sleep" }, events );
		}

		[Fact]
		public void PoolStartsAFileOnceAndTerminatesIt()
		{
			ProcessPool pool = ProcessPool.Instance;
			int count = pool.ProcessCount;
			List<string> added = new List<string>();
			using ( ManualResetEvent removed = new ManualResetEvent( false ) )
			{
				ProcessEventHandler onAdded = delegate( object sender, ProcessEventArgs e ) { added.Add( e.Filename ); };
				ProcessEventHandler onRemoved = delegate( object sender, ProcessEventArgs e ) { removed.Set(); };
				pool.ProcessAdded += onAdded;
				pool.ProcessRemoved += onRemoved;
				try
				{
					ProcessExecuter executer = pool.StartProcess( "sleep", "30" );

					Assert.False( executer.HasExited );
					Assert.Equal( new[] { "sleep" }, added );
					Assert.Equal( count + 1, pool.ProcessCount );
					// A second start of a file already in the pool yields null and adds nothing.
					Assert.Null( pool.StartProcess( "sleep", "30" ) );
					Assert.Equal( count + 1, pool.ProcessCount );

					pool.TerminateProcess( "sleep" );

					// Removal is reported asynchronously after the termination, so the test waits
					// up to ten seconds.
					Assert.True( removed.WaitOne( 10000 ) );
					Assert.Equal( count, pool.ProcessCount );
				}
				finally
				{
					pool.ProcessAdded -= onAdded;
					pool.ProcessRemoved -= onRemoved;
				}
			}
		}

		[Fact]
		public void PoolKeepsItsListWhileStartedProgramsExit()
		{
			ProcessPool pool = ProcessPool.Instance;
			int count = pool.ProcessCount;
			string dir = "/bin";
			for ( int i = 0; i < 400; i++ )
			{
				// Each extra "/." gives a new path text for the same sleep binary, so every
				// iteration adds its own entry while earlier 0.2-second sleeps are exiting and
				// being removed.
				dir += "/.";
				ProcessExecuter executer = pool.StartProcess( dir + "/sleep", "0.2" );
				Assert.Single( pool.GetAllRunningProcess(), executer );
			}

			Assert.True( SpinWait.SpinUntil( () => pool.ProcessCount == count, 10000 ) );
		}

		[Fact]
		public void DisposeEndsTheRunningPrograms()
		{
			// The id is read before Dispose, which is expected to end the program.
			int id = ProcessPool.Instance.StartProcess( "/usr/bin/sleep", "30" ).Process.Id;

			ProcessPool.Instance.Dispose();

			Assert.True( SpinWait.SpinUntil( () => hasExited( id ), 10000 ) );
		}

		[Fact]
		public void EachStartIsLoggedAndClearLogsEmptiesTheLog()
		{
			// Clearing first leaves only this start in the log.
			ProcessLogInfo.ClearLogs();
			using ( ManualResetEvent removed = new ManualResetEvent( false ) )
			{
				ProcessEventHandler onRemoved = delegate( object sender, ProcessEventArgs e ) { removed.Set(); };
				ProcessPool.Instance.ProcessRemoved += onRemoved;
				ProcessPool.Instance.StartProcess( "/bin/sleep", "1" );
				Assert.True( removed.WaitOne( 10000 ) );
				ProcessPool.Instance.ProcessRemoved -= onRemoved;
			}

			IList<ProcessLogInfo> logs = ProcessLogInfo.GetLogList();

			ProcessLogInfo log = Assert.Single( logs );
			// ProcessName is the bare file name, while AppFile keeps the path as given.
			Assert.Equal( "sleep", log.ProcessName );
			Assert.Equal( "/bin/sleep", log.AppFile );
			Assert.Equal( "1", log.AppArg );
			ProcessLogInfo.ClearLogs();
			Assert.Empty( ProcessLogInfo.GetLogList() );
		}

		private static bool hasExited( int id )
		{
			try
			{
				return Process.GetProcessById( id ).HasExited;
			}
			catch ( ArgumentException )
			{
				return true;
			}
		}
	}
}

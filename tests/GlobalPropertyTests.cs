using System;
using System.IO;
using Xunit;

namespace Evvitor.PCCarer.Client.Framework.Tests
{
	public class GlobalPropertyTests
	{
		[Fact]
		public void SavedSettingsAreLoadedAgainInAFreshStart()
		{
			// Mono takes the local application data from XDG_DATA_HOME; the settings folder, whose name holds
			// backslashes there, is made beside it, so both go into one new folder
			string oldDataHome = Environment.GetEnvironmentVariable( "XDG_DATA_HOME" );
			string folder = Path.Combine( Path.GetTempPath(), "FwBaseTests." + Guid.NewGuid() );
			Directory.CreateDirectory( folder );
			Environment.SetEnvironmentVariable( "XDG_DATA_HOME", Path.Combine( folder, "data" ) );
			try
			{
				// Each step gets its own domain, so the read sees only what Save wrote to disk and
				// not the instance of the first step.
				object[] saved = runInNewDomain( saveSettings );
				object[] loaded = runInNewDomain( readSettings );

				// The database file exists once Instance has been taken, and the fresh folder
				// holds only the one log added here.
				Assert.Equal( new object[] { true, 1 }, saved );
				Assert.Equal( new object[] { 77, "PSN1" }, loaded );
			}
			finally
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", oldDataHome );
				// Removes the database and settings written under the new folder.
				Directory.Delete( folder, true );
			}
		}

		/// <summary>
		/// Run the callback in a new AppDomain, where GlobalProperty starts afresh, and return what it stored as "result"
		/// </summary>
		private static object[] runInNewDomain( CrossAppDomainDelegate callback )
		{
			// The current setup lets the new domain find the same test and framework assemblies.
			AppDomain domain = AppDomain.CreateDomain( "FwBaseTests", null, AppDomain.CurrentDomain.SetupInformation );
			try
			{
				domain.DoCallBack( callback );
				// Read before the finally unloads the domain and its data with it.
				return (object[])domain.GetData( "result" );
			}
			finally
			{
				AppDomain.Unload( domain );
			}
		}

		private static void saveSettings()
		{
			GlobalProperty settings = GlobalProperty.Instance;
			bool dbCreated = File.Exists( settings.DbFile );
			ProcessLogInfo.Add( new ProcessLogInfo( "notes", "notes.exe", "-run", DateTime.Now, DateTime.Now ) );
			AppDomain.CurrentDomain.SetData( "result", new object[] { dbCreated, ProcessLogInfo.GetLogList().Count } );
			settings.ExamTime = 77;
			settings.Save( "PSN1" );
		}

		private static void readSettings()
		{
			GlobalProperty settings = GlobalProperty.Instance;
			AppDomain.CurrentDomain.SetData( "result", new object[] { settings.ExamTime, settings.LocalPsn } );
		}
	}
}

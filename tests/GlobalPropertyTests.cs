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
			// Mono takes the local application data from XDG_DATA_HOME: each AppDomain below starts in a new one
			string oldDataHome = Environment.GetEnvironmentVariable( "XDG_DATA_HOME" );
			string dataHome = Path.Combine( Path.GetTempPath(), "FwBaseTests." + Guid.NewGuid() );
			Directory.CreateDirectory( dataHome );
			Environment.SetEnvironmentVariable( "XDG_DATA_HOME", dataHome );
			try
			{
				AppDomain first = runInNewDomain( saveSettings );
				AppDomain second = runInNewDomain( readSettings );

				Assert.Equal( true, first.GetData( "dbCreated" ) );
				Assert.Equal( 1, first.GetData( "logCount" ) );
				Assert.Equal( 77, second.GetData( "examTime" ) );
				Assert.Equal( "PSN1", second.GetData( "localPsn" ) );
			}
			finally
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", oldDataHome );
				Directory.Delete( dataHome, true );
			}
		}

		private static AppDomain runInNewDomain( CrossAppDomainDelegate callback )
		{
			AppDomain domain = AppDomain.CreateDomain( "FwBaseTests", null, AppDomain.CurrentDomain.SetupInformation );
			domain.DoCallBack( callback );
			return domain;
		}

		private static void saveSettings()
		{
			GlobalProperty settings = GlobalProperty.Instance;
			AppDomain.CurrentDomain.SetData( "dbCreated", File.Exists( settings.DbFile ) );
			ProcessLogInfo.Add( new ProcessLogInfo( "notes", "notes.exe", "-run", DateTime.Now, DateTime.Now ) );
			AppDomain.CurrentDomain.SetData( "logCount", ProcessLogInfo.GetLogList().Count );
			settings.ExamTime = 77;
			settings.Save( "PSN1" );
		}

		private static void readSettings()
		{
			AppDomain.CurrentDomain.SetData( "examTime", GlobalProperty.Instance.ExamTime );
			AppDomain.CurrentDomain.SetData( "localPsn", GlobalProperty.Instance.LocalPsn );
		}
	}
}

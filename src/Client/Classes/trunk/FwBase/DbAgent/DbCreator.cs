using Mono.Data.Sqlite;

namespace Evvitor.PCCarer.Client.Framework.DbAgent
{
	/// <summary>
	/// Creates the client's database file
	/// </summary>
	public static class DbCreator
	{
		/// <summary>
		/// Create the database file with its tables
		/// </summary>
		/// <param name="dbFile">Database file to be created</param>
		public static void CreateDbFile( string dbFile )
		{
			// The empty file is made first. The table is then added through a connection of its
			// own, which is closed before returning.
			SqliteConnection.CreateFile( dbFile );

			using ( SqliteConnection conn = new SqliteConnection( "Data Source=" + dbFile ) )
			{
				conn.Open();
				using ( SqliteCommand command = conn.CreateCommand() )
				{
					//Times are stored as the text of DateTime.ToString()
					command.CommandText = "create table ProcessExeLog(name text, file_name text, argument text, "
						+ "start_time text, end_time text)";
					command.ExecuteNonQuery();
				}
			}
		}
	}
}

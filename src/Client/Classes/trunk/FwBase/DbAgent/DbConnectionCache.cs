using System.Data;
using Mono.Data.Sqlite;

namespace Evvitor.PCCarer.Client.Framework.DbAgent
{
	/// <summary>
	/// Keeps the one connection to the client's database
	/// </summary>
	public static class DbConnectionCache
	{
		private static object syncObj = new object();
		private static IDbConnection conn = null;

		/// <summary>
		/// Get the open connection to the database file, opened on first use
		/// </summary>
		public static IDbConnection Conn
		{
			get
			{
				// The lock makes concurrent first callers share one opened connection.
				lock ( syncObj )
				{
					if ( conn == null )
					{
						// The file name is read from GlobalProperty only at first use.
						conn = new SqliteConnection( "Data Source=" + GlobalProperty.Instance.DbFile );
						conn.Open();
					}

					return conn;
				}
			}
		}
	}
}

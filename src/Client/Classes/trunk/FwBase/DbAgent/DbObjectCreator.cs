using System.Data;
using Mono.Data.Sqlite;

namespace Evvitor.PCCarer.Client.Framework.DbAgent
{
	/// <summary>
	/// Creates the database objects of the provider
	/// </summary>
	public static class DbObjectCreator
	{
		/// <summary>
		/// Create a data adapter
		/// </summary>
		/// <returns>Data adapter</returns>
		public static IDbDataAdapter CreateAdapter()
		{
			// Callers only see the interface, so this is the one line that names the provider.
			return new SqliteDataAdapter();
		}
	}
}

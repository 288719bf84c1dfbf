/*
 * Holds one record of a launched program (name, executable, argument, start and end time) and
 * keeps such records in the ProcessExeLog table on the connection from DbConnectionCache.Conn.
 * GetLogList reads every row back into instances, ClearLogs deletes all rows, and Add inserts one
 * row through parameters built by addParameter. Each of the three catches every exception and
 * drops it, so a failed read yields an empty or partial list and a failed write leaves no trace.
 */
using System;
using System.Collections.Generic;
using Evvitor.PCCarer.Client.Framework.DbAgent;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Running process information
	/// </summary>
	public class ProcessLogInfo
	{
		private string processName = string.Empty;
		private string appFile = string.Empty;
		private string appArg = string.Empty;
		private DateTime startTime = DateTime.MinValue; 
		private DateTime endTime = DateTime.MinValue;

		#region
		public string ProcessName
		{
			get { return processName; }
		}

		public string AppFile
		{
			get { return appFile; }
		}

		public string AppArg
		{
			get { return appArg; }
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		public DateTime EndTime
		{
			get { return endTime; }
		}
		#endregion

		public ProcessLogInfo( string processName, string appFile, string appArg, DateTime startTime, DateTime endTime )
		{
			this.processName = processName;
			this.appFile = appFile;
			this.appArg = appArg;
			this.startTime = startTime;
			this.endTime = endTime;
		}

		/// <summary>
		/// Return date log list
		/// </summary>
		public static IList<ProcessLogInfo> GetLogList()
		{
			// Returned as is even when the query fails, so callers get an empty list rather than
			// null.
			IList<ProcessLogInfo> resList = new List<ProcessLogInfo>();

			System.Data.IDbConnection conn = DbConnectionCache.Conn;
			try
			{
				System.Data.IDbCommand command = conn.CreateCommand();
				command.CommandText = "select name, file_name, argument, start_time, end_time from ProcessExeLog";

				using ( System.Data.DataSet ds = new System.Data.DataSet() )
				{
					System.Data.IDbDataAdapter adapter = DbObjectCreator.CreateAdapter();
					adapter.SelectCommand = command;
					adapter.Fill( ds );

					if ( ds.Tables[0].Rows.Count > 0 )
					{
						foreach ( System.Data.DataRow row in ds.Tables[0].Rows )
						{
							// A DBNull column makes the cast throw; the catch below then ends the
							// loop and the rows read so far are returned.
							string name = (string)row[0];
							string filename = (string)row[1];
							string argument = (string)row[2];
							// The times come back as text written by Add with DateTime.ToString(),
							// so Convert.ToDateTime parses them under the current culture.
							DateTime startTime = Convert.ToDateTime( row[3] );
							DateTime endTime = Convert.ToDateTime( row[4] );
							resList.Add( new ProcessLogInfo( name, filename, argument, startTime, endTime ) );
						}
					}
				}
			}
			catch ( Exception )
			{
			}

			return resList;
		}

		/// <summary>
		/// Clear logs
		/// </summary>
		public static void ClearLogs()
		{
			System.Data.IDbConnection conn = DbConnectionCache.Conn;
			try
			{
				System.Data.IDbCommand command = conn.CreateCommand();
				// Removes every logged row, with no filter.
				command.CommandText = "delete from ProcessExeLog";
				command.ExecuteNonQuery();
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Record log
		/// </summary>
		/// <param name="logInfo">Process log info</param>
		public static void Add( ProcessLogInfo logInfo )
		{
			System.Data.IDbConnection conn = DbConnectionCache.Conn;
			try
			{
				System.Data.IDbCommand command = conn.CreateCommand();
				command.CommandText = "insert into ProcessExeLog(name, file_name, argument, start_time, end_time) "
					+ "values(@name, @file_name, @argument, @start_time, @end_time)";
				addParameter( command, "@name", logInfo.processName );
				addParameter( command, "@file_name", logInfo.appFile );
				addParameter( command, "@argument", logInfo.appArg );
				// Both times are stored as strings in the current culture's format, which
				// GetLogList parses back the same way.
				addParameter( command, "@start_time", logInfo.startTime.ToString() );
				addParameter( command, "@end_time", logInfo.endTime.ToString() );
                command.ExecuteNonQuery();
			}
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Add a string parameter to the command
		/// </summary>
		private static void addParameter( System.Data.IDbCommand command, string name, string value )
		{
			System.Data.IDbDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			// A null value becomes an empty string, so every inserted column gets text.
			parameter.Value = value ?? string.Empty;
			command.Parameters.Add( parameter );
		}
	}
}

using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Represents a class with global properties, including settings and persisted data
	/// </summary>
	[Serializable]
	public sealed class GlobalProperty
	{
		/// <summary>
		/// Created lazily on first Instance access, with a double-checked lock.
		/// </summary>
		private static GlobalProperty instance = null;
		private static object syncObj = new object();

		private string applicationName = "PCCarer";
		private bool firstTimeStarted = true;
        private string startupDir = string.Empty;
		private string appDir = string.Empty;
        private string dbFile = string.Empty;
        private string userInfoFile = string.Empty;
		private int messageSearchMinute = 30;
		private int commMessageMinute = 10;
		private int examTime = 60;
		private bool popupMessage = true;
		private string messageURL = string.Empty;
		private string evritraServerURL = string.Empty;
		private string nspServerURL = string.Empty;
		private string nspClientType = string.Empty;
		private string nspClientVersion = string.Empty;
		private string localPsn = string.Empty;
		private string updateURL = string.Empty;

		#region

		/// <summary>
		/// Unit of second
		/// </summary>
		public int ExamTime
		{
			get { return examTime; }
			set { examTime = value; }
		}


		/// <summary>
		/// Get application name
		/// </summary>
		public string ApplicationName
		{
			// Read-only, so XmlSerializer neither saves nor restores it; it keeps the field
			// default.
			get { return applicationName; }
		}

		/// <summary>
		/// Get startup directory
		/// </summary>
		[XmlIgnore]
        public string StartupDir
        {
            // XmlIgnore'd, so this path and the other file paths are set by the constructor on
            // every load and never come from the settings file.
            get { return startupDir; }
        }

        /// <summary>
        /// Get database file
        /// </summary>
		[XmlIgnore]
        public string DbFile
        {
            get { return dbFile; }
        }

        /// <summary>
        /// Get Xml file with user information
        /// </summary>
        [XmlIgnore]
        public string UserInfoFile
        {
            get { return userInfoFile; }
        }

		/// <summary>
		/// Unit of minute
		/// </summary>
		public int MessageSearchTime
		{
			get { return messageSearchMinute; }
            set { messageSearchMinute = value; }
		}

		/// <summary>
		/// Unit of minute
		/// </summary>
		public int CommMessageMinute
		{
			get { return commMessageMinute; }
			set { commMessageMinute = value; }
		}


		/// <summary>
		/// Indicate whether popup message window
		/// </summary>
		public bool PopupMessage
		{
			get { return popupMessage; }
			set { popupMessage = value; }
		}

		/// <summary>
		/// Message URL
		/// </summary>
		public string MessageURL
		{
			get { return messageURL; }
			set { messageURL = value; }
		}

		/// <summary>
		/// Evritra server URL
		/// </summary>
		public string EvritraServerURL
		{
			get { return evritraServerURL; }
			set { evritraServerURL = value; }
		}

		/// <summary>
		/// NSP server URL
		/// </summary>
		public string NspServerURL
		{
			get { return nspServerURL; }
			set { nspServerURL = value; }
		}

		/// <summary>
		/// Nsp client type
		/// </summary>
		public string NspClientType
		{
			get { return nspClientType; }
			set { nspClientType = value; }
		}

		/// <summary>
		/// Nsp client version
		/// </summary>
		public string NspClientVersion
		{
			get { return nspClientVersion; }
			set { nspClientVersion = value; }
		}

        /// <summary>
        /// Indicate whether the startup page need be shown
        /// </summary>
        public bool IsFirstTimeStarted
        {
            get { return firstTimeStarted; }
            set { firstTimeStarted = value; }
        }

		/// <summary>
		/// Local machine PSN
		/// </summary>
		public string LocalPsn
		{
			get { return localPsn; }
			set { localPsn = value; }
		}

		/// <summary>
		/// Update URL
		/// </summary>
		public string UpdateURL
		{
			get { return updateURL; }
		}

		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		private GlobalProperty()
		{
            startupDir = Application.StartupPath;
			// appDir ends with a backslash, so the file paths below get a doubled separator, e.g.
			// "...\\PCCarer\\\\data.db"; Windows accepts this.
			appDir = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) + "\\Evritra\\PCCarer\\";
			try
			{
				if ( !Directory.Exists( appDir ) )
					Directory.CreateDirectory( appDir );
			}
			catch
			{
			}

            dbFile = appDir + "\\data.db";
            userInfoFile = appDir + "\\userinfo.xml";
            // The database file is created only when missing, on the first construction that finds
            // it absent.
            if ( !File.Exists( dbFile ) )
            {
				DbAgent.DbCreator.CreateDbFile( dbFile );
            }
		}

		/// <summary>
		/// Get singleton object
		/// </summary>
		/// <returns>singleton</returns>
		public static GlobalProperty Instance
		{
			get
			{
				if ( instance == null )
				{
					lock ( syncObj )
					{
						if ( instance == null )
						{
							// createInstance reads the settings file, so the first access does
							// file I/O while holding the lock.
							instance = createInstance();
						}
					}
				}

				return instance;
			}
		}

		/// <summary>
		/// Create instance
		/// </summary>
		private static GlobalProperty createInstance()
		{
			return Get();
		}

		/// <summary>
		/// Save settings
		/// </summary>
		public void Save( string psn )
		{
			// Set before writing, so LocalPsn changes even when the save fails.
			localPsn = psn;

			if ( !Directory.Exists( appDir ) )
			{
				Directory.CreateDirectory( appDir );
			}
			// appDir already ends with a separator here. Get builds its own path without one and
			// adds "\\" itself; both give the same file.
			string filename = appDir + "pccarer_setting.xml";
			try
			{
				// FileMode.Create overwrites any existing settings file; write errors are
				// swallowed.
				using ( FileStream fs = new FileStream( filename, FileMode.Create ) )
				{
					XmlSerializer serializer = new XmlSerializer( typeof( GlobalProperty ) );
					serializer.Serialize( fs, this );
					fs.Close();
				}
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Get global global paramters
		/// </summary>
		private static GlobalProperty Get()
		{
			string appDir = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) + "\\Evritra\\PCCarer";
			// Unlike in the constructor, a failure to create the directory is not caught and
			// reaches the first Instance caller.
			if ( !Directory.Exists( appDir ) )
			{
				Directory.CreateDirectory( appDir );
			}
			string filename = appDir + "\\pccarer_setting.xml";

			// Defaults come from a fresh instance, so a missing or unreadable file leaves them in
			// place.
			GlobalProperty globalProp = new GlobalProperty();
			try
			{
				// FileMode.Open throws when the file does not exist; the empty catch turns that
				// into defaults.
				using ( FileStream fs = new FileStream( filename, FileMode.Open ) )
				{
					XmlSerializer serializer = new XmlSerializer( typeof( GlobalProperty ) );
					globalProp = (GlobalProperty) serializer.Deserialize( fs );
					fs.Close();
				}
			}
			catch ( Exception )
			{
			}

			return globalProp;
		}
	}
}

using System;
using System.Drawing;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Class contains software's registered information
	/// </summary>
	[Serializable]
	public class RegisteredSoftware : IDisposable
	{
		/// <summary>
		/// All fields are set once by the constructor and have no setters.
		/// </summary>
		private string displayName = string.Empty;
		private string chnName = string.Empty;
		private string displayVersion = string.Empty;
		private string installDir = string.Empty;
		private string softwareApp = string.Empty;
		private string startupArgument = string.Empty;
		private bool pccarerVisible = false;
		private Image icon = null;
		private int sortKey = 0;

		#region

		/// <summary>
		/// Software is available
		/// </summary>
		public bool IsAvailable
		{
			get
			{
				// All three strings must be non-empty. An entry with an app path but an empty
				// startup argument counts as unavailable; version, install directory and icon do
				// not matter.
				return !String.IsNullOrEmpty( displayName ) 
					&& !String.IsNullOrEmpty( softwareApp ) 
					&& !String.IsNullOrEmpty( startupArgument );
			}
		}

		/// <summary>
		/// Get the software's english name
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
		}

		/// <summary>
		/// Get the software's chinese name
		/// </summary>
		public string ChnName
		{
			get { return chnName; }
		}

		/// <summary>
		/// Get the software's version
		/// </summary>
		public string DisplayVersion
		{
			get { return displayVersion; }
		}

		/// <summary>
		/// Get the software's install directory
		/// </summary>
		public string InstallDir
		{
			get { return installDir; }
		}

		/// <summary>
		/// Get the software app path
		/// </summary>
		public string SoftwareApp
		{
			get { return softwareApp; }
		}

		/// <summary>
		/// Get the software's startup parameters
		/// </summary>
		public string StartupArgument
		{
			get { return startupArgument; }
		}

		/// <summary>
		/// Indicate whether the software will show in carer or not
		/// </summary>
		public bool PccarerVisible
		{
			get { return pccarerVisible; }
		}

		/// <summary>
		/// Get the software icon
		/// </summary>
		public Image Icon
		{
			get { return icon; }
		}

		/// <summary>
		/// Get the show order in PCCarer A/B
		/// </summary>
		public int SortKey
		{
			get { return sortKey; }
		}

		#endregion

		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="displayName">Display name</param>
		/// <param name="chnName">Chinese name</param>
		/// <param name="displayVersion">Version</param>
		/// <param name="installDir">Install dir</param>
		/// <param name="softwareApp">Software app</param>
		/// <param name="startupArgument">startup parameter</param>
		/// <param name="pccarerVisible">whether visible in main window</param>
		/// <param name="icon">Icon</param>
		/// <param name="sortKey">Show order</param>
		public RegisteredSoftware( string displayName, string chnName, string displayVersion, 
			string installDir, string softwareApp, string startupArgument, bool pccarerVisible, Image icon, 
			int sortKey )
		{
			// The parameter order puts icon before sortKey, while the RegisteredSoftware_V15
			// constructor takes sortKey before icon.
			this.displayName = displayName;
			this.chnName = chnName;
			this.displayVersion = displayVersion;
			this.installDir = installDir;
			this.softwareApp = softwareApp;
			this.startupArgument = startupArgument;
			this.pccarerVisible = pccarerVisible;
			// This object takes ownership of the icon, which Dispose releases.
			this.icon = icon;
			this.sortKey = sortKey;
		}

		#region IDisposable Members

		/// <summary>
		/// Only the icon is released here; a derived class must dispose any images of its own.
		/// </summary>
		public void Dispose()
		{
			if ( icon != null )
				icon.Dispose();
		}

		#endregion
	}
}

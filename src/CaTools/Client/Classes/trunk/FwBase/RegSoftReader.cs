/*
 * Builds the list of installed programs from the subkeys of HKEY_LOCAL_MACHINE\Software\Evritra.
 * Each subkey becomes a RegisteredSoftware_V15, with a default for any absent value and its image
 * files loaded through getImage. The entry whose DisplayName equals
 * GlobalProperty.Instance.ApplicationName is left out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Get registered software list from registry
	/// </summary>
	public class RegSoftReader : IRegSoftReader
	{
		/// <summary>
		/// Get registered software list
		/// </summary>
		/// <returns>Registered software list</returns>
		public IList<RegisteredSoftware> GetRegSoftList()
		{
			IList<RegisteredSoftware> regSoftList = new List<RegisteredSoftware>();

			RegistryKey rootKey = Registry.LocalMachine.OpenSubKey( "Software\\Evritra" );
			// A missing root key yields null, whereas a root key without subkeys yields an empty
			// list.
			if ( rootKey == null )
				return null;

			string[] subKeys = rootKey.GetSubKeyNames();
			foreach ( string subKey in subKeys )
			{
				RegistryKey key = rootKey.OpenSubKey( subKey );
				if ( key != null )
				{
					string displayName = (string)key.GetValue( "DisplayName", string.Empty );
					string chnName = (string)key.GetValue( "ChnName", string.Empty );
					string displayVersion = (string)key.GetValue( "DisplayVersion", "1.0.0.0" );
					string installDir = (string)key.GetValue( "InstallDir", string.Empty );
					string softwareApp = (string)key.GetValue( "SoftwareApplication", string.Empty );
					string startupArgument = (string)key.GetValue( "StartupAgrument", string.Empty );
					// True only when the value is exactly the string "1"; an absent value or any
					// other text gives false.
					bool pccarerVisible = ( (string)key.GetValue( "PCCarerVisible", string.Empty ) == "1" );
					Image icon = getImage( (string)key.GetValue( "Icon", string.Empty ) );
					// Defaults to -1 when absent; Convert.ToInt32 accepts either a DWORD or a
					// numeric string.
					int sortKey = Convert.ToInt32( key.GetValue( "SortKey", -1 ) );

					Image mouseHoverImage = getImage( (string)key.GetValue( "HoverImage", string.Empty ) );
					Image clickedImage = getImage( (string)key.GetValue( "ClickedImage", string.Empty ) );

					if ( displayName != GlobalProperty.Instance.ApplicationName )
					{
						regSoftList.Add( new RegisteredSoftware_V15( 
							displayName, chnName, displayVersion, installDir, softwareApp, startupArgument, pccarerVisible, sortKey, 
							icon, mouseHoverImage, clickedImage ) );
					}
				}
			}

			return regSoftList;
		}

		private Image getImage( string imgPath )
		{
			// Returns null for an empty path or a missing file; other load failures, such as a
			// file that is not an image, still throw.
			if ( string.IsNullOrEmpty( imgPath ) )
				return null;

			Image img = null;
			try
			{
				img = Image.FromFile( imgPath );
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			return img;
		}
	}
}

/*
 * Writes three entries under HKLM\Software\Evritra, reads them back through RegSoftReader and
 * checks how the values map onto RegisteredSoftware. The checks cover copied strings and numbers,
 * PCCarerVisible "1" read as true, a loaded icon, a missing hover image, a default version and the
 * PCCarer entry being left out. The finally block removes the entries, removes the root key only
 * if the test made it, and deletes the icon file.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Evvitor.PCCarer.Client.Framework.Tests
{
	public class RegSoftReaderTests
	{
		[Fact]
		public void ReadsTheSoftwareRegisteredUnderEvritra()
		{
			// A 2x2 PNG lets the test check that the Icon value is loaded as an image of that
			// width.
			string iconFile = Path.Combine( Path.GetTempPath(), "FwBaseTests.icon.png" );
			using ( Bitmap bitmap = new Bitmap( 2, 2 ) )
				bitmap.Save( iconFile, ImageFormat.Png );
			// Recorded before CreateSubKey, which opens an existing key as well as making a new
			// one.
			bool rootExisted = Registry.LocalMachine.OpenSubKey( "Software\\Evritra" ) != null;
			RegistryKey root = Registry.LocalMachine.CreateSubKey( "Software\\Evritra" );
			try
			{
				using ( RegistryKey key = root.CreateSubKey( "FwBaseTests.Notes" ) )
				{
					key.SetValue( "DisplayName", "FwBaseTests.Notes" );
					key.SetValue( "DisplayVersion", "2.1.0.0" );
					key.SetValue( "SoftwareApplication", "notes.exe" );
					key.SetValue( "StartupAgrument", "-run" );
					key.SetValue( "PCCarerVisible", "1" );
					key.SetValue( "SortKey", 3 );
					key.SetValue( "Icon", iconFile );
					// Points at a file that does not exist, so MouseHoverImage is expected to be
					// null.
					key.SetValue( "HoverImage", iconFile + ".missing" );
				}
				using ( RegistryKey key = root.CreateSubKey( "FwBaseTests.Draw" ) )
				{
					key.SetValue( "DisplayName", "FwBaseTests.Draw" );
					key.SetValue( "SoftwareApplication", "draw.exe" );
				}
				using ( RegistryKey key = root.CreateSubKey( "FwBaseTests.Carer" ) )
					key.SetValue( "DisplayName", "PCCarer" );

				IList<RegisteredSoftware> list = new RegSoftReader().GetRegSoftList();

				RegisteredSoftware_V15 notes = (RegisteredSoftware_V15)list.Single( s => s.DisplayName == "FwBaseTests.Notes" );
				Assert.Equal( new object[] { "2.1.0.0", "notes.exe", "-run", true, 3, true },
					new object[] { notes.DisplayVersion, notes.SoftwareApp, notes.StartupArgument, notes.PccarerVisible, notes.SortKey, notes.IsAvailable } );
				Assert.Equal( 2, notes.Icon.Width );
				Assert.Null( notes.MouseHoverImage );
				RegisteredSoftware draw = list.Single( s => s.DisplayName == "FwBaseTests.Draw" );
				Assert.Equal( "1.0.0.0", draw.DisplayVersion );
				Assert.False( draw.IsAvailable );
				Assert.DoesNotContain( list, s => s.DisplayName == "PCCarer" );
			}
			finally
			{
				foreach ( string name in new[] { "FwBaseTests.Notes", "FwBaseTests.Draw", "FwBaseTests.Carer" } )
					root.DeleteSubKeyTree( name );
				root.Close();
				if ( !rootExisted )
					Registry.LocalMachine.DeleteSubKeyTree( "Software\\Evritra" );
				File.Delete( iconFile );
			}
		}
	}
}

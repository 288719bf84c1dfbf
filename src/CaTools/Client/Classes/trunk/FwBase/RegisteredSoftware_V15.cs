using System;
using System.Drawing;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Registered software object
	/// </summary>
	public class RegisteredSoftware_V15 : RegisteredSoftware, IDisposable
	{
		private Image mouseHoverImage = null;
		private Image clickedImage = null;

		#region

		/// <summary>
		/// Get the mouse hover image
		/// </summary>
		public Image MouseHoverImage
		{
			get { return mouseHoverImage; }
		}

		/// <summary>
		/// Get the clicked image
		/// </summary>
		public Image ClickedImage
		{
			get { return clickedImage; }
		}
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="displayName">English display name</param>
		/// <param name="chnName">Chinese name</param>
		/// <param name="displayVersion">Version No.</param>
		/// <param name="installDir">Install directory</param>
		/// <param name="softwareApp">Software app</param>
		/// <param name="startupArgument">Startup parameters</param>
		/// <param name="pccarerVisible">Show in carer visible</param>
		/// <param name="sortKey">The order of process</param>
		/// <param name="icon">Icon image</param>
		/// <param name="mouseHoverImage">Mouse hover image</param>
		/// <param name="clickedImage">Clicked image</param>
		public RegisteredSoftware_V15( string displayName, string chnName, string displayVersion, 
			string installDir, string softwareApp, string startupArgument, bool pccarerVisible, int sortKey, 
			Image icon, Image mouseHoverImage, Image clickedImage  )
			: base( displayName, chnName, displayVersion, installDir, softwareApp, startupArgument, pccarerVisible, icon, sortKey )
		{
			// Both images are owned by this object and are released only through
			// IDisposable.Dispose.
			this.mouseHoverImage = mouseHoverImage;
			this.clickedImage = clickedImage;
		}

		#region IDisposable Members

		/// <summary>
		/// Explicit implementation: it runs only through an IDisposable reference, such as a using
		/// block. Calling Dispose on a typed variable reaches the base method and releases the icon
		/// alone.
		/// </summary>
		void IDisposable.Dispose()
		{
			if ( mouseHoverImage != null )
				mouseHoverImage.Dispose();
			if ( clickedImage != null )
				clickedImage.Dispose();

			// Releases the base icon after the hover and clicked images.
			this.Dispose();
		}

		#endregion
	}
}

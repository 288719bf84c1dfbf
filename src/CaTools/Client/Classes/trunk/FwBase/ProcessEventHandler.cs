namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// When process is raising process
	/// </summary>
	public delegate void ProcessEventHandler( object sender, ProcessEventArgs e );
}

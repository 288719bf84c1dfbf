namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Framework error type
	/// </summary>
	public enum FwErrorType
	{
		/// <summary>
		/// No error
		/// </summary>
		NoError = 0,

		/// <summary>
		/// All error
		/// </summary>
		FatalError,

		/// <summary>
		/// Some indispensable configurations or resources are lost
		/// </summary>
		ResourceMissing,
		
		/// <summary>
		/// Using unsupported data format
		/// </summary>
		BadDataFormat,

		/// <summary>
		/// HttpClient error
		/// </summary>
		CommunicationError,

		/// <summary>
		/// Nsp error type
		/// </summary>
		NspError,

		/// <summary>
		/// Process is started repeatedly
		/// </summary>
		SameProcessStarted,

		/// <summary>
		/// Unknown error
		/// </summary>
		Unknown = 99
	}
}

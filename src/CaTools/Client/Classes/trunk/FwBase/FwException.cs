using System;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Evvitor framework exception
	/// </summary>
	public class FwException : Exception
	{
		/// <summary>
		/// Stays Unknown unless the four-argument constructor sets it, so ErrorType is Unknown for
		/// every other constructor.
		/// </summary>
		private FwErrorType fwErrorType = FwErrorType.Unknown;

		#region

		/// <summary>
		/// Framework error type
		/// </summary>
		public FwErrorType ErrorType
		{
			get { return fwErrorType; }
		}

		#endregion
	
		/// <summary>
		/// Constructor
		/// </summary>
		public FwException()
		{	
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		public FwException( string message )
			: base(message)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception</param>
		public FwException( string message, Exception innerException )
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception</param>
		/// <param name="fwErrorType">Framework error type</param>
		public FwException( string message, Exception innerException, FwErrorType fwErrorType )
			: this(message, innerException)
		{
			// This is the only place the error type changes; the message and inner exception are
			// set by the two-argument constructor first.
			this.fwErrorType = fwErrorType;
		}
	}
}

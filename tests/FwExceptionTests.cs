/*
 * Checks that FwException keeps the given error type and inner exception, and that the
 * message-only constructor reports FwErrorType.Unknown.
 */
using System;
using Xunit;

namespace Evvitor.PCCarer.Client.Framework.Tests
{
	public class FwExceptionTests
	{
		[Fact]
		public void CarriesItsErrorTypeElseUnknown()
		{
			Exception inner = new InvalidOperationException();

			FwException typed = new FwException( "again", inner, FwErrorType.SameProcessStarted );

			Assert.Equal( FwErrorType.SameProcessStarted, typed.ErrorType );
			Assert.Same( inner, typed.InnerException );
			Assert.Equal( FwErrorType.Unknown, new FwException( "plain" ).ErrorType );
		}
	}
}

using System.Collections.Generic;

namespace Evvitor.PCCarer.Client.Framework
{
	/// <summary>
	/// Registered software reader
	/// </summary>
	public interface IRegSoftReader
	{
		/// <summary>
		/// Get the registerd software list
		/// </summary>
		/// <returns>Software list</returns>
		IList<RegisteredSoftware> GetRegSoftList();
	}
}

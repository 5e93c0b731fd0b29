using System;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// An expected data error of the data layer (duplicate name, unknown object, database not
	/// connected). An empty Message means "no specific message".
	/// </summary>
	public class GatewayException : Exception
	{
		public GatewayException(string message) : base(message)
		{
		}

		public GatewayException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

// Stand-in for the IPC framework's exceptions (IpcServiceFramework.Data.Exceptions).
using System;
using IpcServiceFramework.Data.Dto;

namespace IpcServiceFramework.Data.Exceptions
{
	public class IpcCommunicationException : Exception
	{
		public IpcCommunicationException(string message) : base(message) { }
		public IpcCommunicationException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class IpcFaultException : Exception
	{
		public IpcFaultException(IpcStatus status, string message) : base(message) { Status = status; }
		public IpcStatus Status { get; }
	}

	public class IpcSerializationException : Exception
	{
		public IpcSerializationException(string message) : base(message) { }
	}
}

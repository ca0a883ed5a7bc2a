// Stand-in for the IPC framework's message records (IpcServiceFramework.Data.Dto).
using System;
using System.Collections.Generic;

namespace IpcServiceFramework.Data.Dto
{
	public enum IpcStatus
	{
		Unknown = 0,
		Ok = 200,
		BadRequest = 400,
		InternalServerError = 500,
	}

	public class IpcRecord
	{
		public Guid Id { get; set; }
	}

	public class IpcRequest : IpcRecord
	{
		public string ServiceName { get; set; }
		public string MethodName { get; set; }
		public IList<object> Arguments { get; set; } = new List<object>();
		public IList<Type> ParameterTypes { get; set; } = new List<Type>();
	}

	public class IpcResponse : IpcRecord
	{
		public IpcStatus Status { get; set; }
		public object Data { get; set; }
		public Type DataType { get; set; }
	}
}

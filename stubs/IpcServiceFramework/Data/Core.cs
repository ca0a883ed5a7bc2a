// Stand-in for the IPC framework's core types: the service marker, the communicator base and the response extensions.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.Data.Exceptions;
using IpcServiceFramework.Serializer;

namespace IpcServiceFramework.Interfaces
{
	/// <summary>Marker of IPC services.</summary>
	public interface IIpcService { }
}

namespace IpcServiceFramework
{
	/// <summary>Base of both ends: responses parked by request id, the run loop and the method lookup.</summary>
	public abstract class IpcCommunicator<TService>
	{
		protected readonly ConcurrentDictionary<Guid, IpcResponse> responseDict = new ConcurrentDictionary<Guid, IpcResponse>();

		public abstract Task ExecuteAsync(CancellationToken stoppingToken);

		protected abstract MethodInfo GetUnambiguousMethod(IpcRequest request, object service);
	}
}

namespace IpcServiceFramework.Extensions
{
	public static class IpcResponseExtensions
	{
		public static bool Succeed(this IpcResponse response) => response != null && response.Status == IpcStatus.Ok;

		/// <summary>The fault a failed (or missing) response stands for; a fault's Data carries the server's message.</summary>
		public static Exception CreateFaultException(this IpcResponse response, IValueConverter valueConverter)
		{
			if (response == null)
				return new IpcCommunicationException("No response.");
			valueConverter.TryConvert(response.Data, typeof(string), out var message);
			return new IpcFaultException(response.Status, message as string ?? $"Request failed with status {response.Status}.");
		}
	}
}

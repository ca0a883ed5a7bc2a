using IpcServiceFramework.Data.Exceptions;
using System;
using System.Reflection;
using System.Threading;

namespace IpcServiceFramework.Client
{
	/// <inheritdoc />
	/// <summary>
	/// A dispatch proxy class, used to decorate and expose an existing class with proper <see cref="M:System.IDisposable.Dispose()" /> behavior.
	/// </summary>
	/// <typeparam name="T">Return type, specified service contract type is preferred.</typeparam>
	public class IpcClientProxy<T> : DispatchProxy where T : class
	{
		private IIpcClient IpcClient { get; set; }
		private bool InvokeImmediate { get; set; }
		private bool DisposeClient { get; set; }
		private int? ConnectionTimeout { get; set; }
		private CancellationToken StoppingToken { get; set; }

		/// <summary>
		/// Creates a new proxy that decorates a given instance of <see cref="T"/>.
		/// </summary>
		/// <param name="client">existing client instance.</param>
		/// <param name="invokeImmediate">Invoke immediate.</param>
		/// <param name="disposeClient">Dispose client.</param>
		/// <param name="connectionTimeout">Connection timeout.</param>
		/// <param name="stoppingToken">Stopping token.</param>
		/// <returns>New instance which will have a <see cref="M:System.IDisposable.Dispose()" /> method invoked before returning.</returns>
		public static T Decorate(IIpcClient client, bool invokeImmediate, bool disposeClient, int? connectionTimeout = null, CancellationToken stoppingToken = default)
		{
			// DispatchProxy needs a parameterless constructor, so state is set through properties
			// after creation.
			var ipcClientProxy = Create<T, IpcClientProxy<T>>() as IpcClientProxy<T>;
			ipcClientProxy.IpcClient = client;
			ipcClientProxy.InvokeImmediate = invokeImmediate;
			ipcClientProxy.DisposeClient = disposeClient;
			ipcClientProxy.ConnectionTimeout = connectionTimeout;
			ipcClientProxy.StoppingToken = stoppingToken;
			return ipcClientProxy as T;
		}

		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			try
			{
				// using on null is a no-op. With disposeClient set, the client is disposed after
				// every call, not when the proxy is dropped.
				using (DisposeClient ? IpcClient : null)
				{
					var request = targetMethod.ToIpcRequest(typeof(T).Name, args);
					// Blocks the calling thread on the async call, because proxied methods are
					// invoked synchronously. Both paths name the service by typeof(T).Name.
					var result = InvokeImmediate ? IpcClient.InvokeImmediateAsync<T, object>(request, ConnectionTimeout, StoppingToken).GetAwaiter().GetResult() :
						IpcClient.InvokeAsync<T, object>(request, ConnectionTimeout, StoppingToken).GetAwaiter().GetResult();
					return result;
				}
			}
			catch (TargetInvocationException e)
			{
				// Unwrapped so callers see the original exception.
				throw e.InnerException;
			}
			catch (Exception e)
			{
				// Every other failure, including server faults, reaches callers as
				// IpcCommunicationException with the original exception as the inner one.
				throw new IpcCommunicationException(e.Message, e);
			}
		}
	}
}

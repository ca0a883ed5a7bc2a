using System;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// IPC client as the proxy and the background service use it.
	/// </summary>
	public interface IIpcClient : IDisposable
	{
		/// <summary>Opens the shared connection.</summary>
		Task Init(CancellationToken stoppingToken);

		/// <summary>Read loop of the shared connection.</summary>
		Task ExecuteAsync(CancellationToken stoppingToken);

		Task<TResult> InvokeAsync<TInterface, TResult>(IpcRequest request, int? connectionTimeoutMilliseconds, CancellationToken stoppingToken = default);

		Task<TResult> InvokeImmediateAsync<TInterface, TResult>(IpcRequest request, int? connectionTimeoutMilliseconds, CancellationToken stoppingToken = default);
	}
}

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IpcServiceFramework.Data.Dto;

namespace IpcServiceFramework.Client
{
	public static class IpcRequestExtensions
	{
		/// <summary>
		/// Request for a call of <paramref name="method"/> on the service named <paramref name="serviceName"/>.
		/// </summary>
		public static IpcRequest ToIpcRequest(this MethodInfo method, string serviceName, object[] args)
		{
			return new IpcRequest
			{
				Id = Guid.NewGuid(),
				ServiceName = serviceName,
				MethodName = method.Name,
				Arguments = (args ?? new object[0]).ToList(),
				ParameterTypes = method.GetParameters().Select(p => p.ParameterType).ToList()
			};
		}

		/// <summary>
		/// Runs the expression on the recording proxy and turns the call it recorded into a request.
		/// </summary>
		public static IpcRequest GetRequest<TInterface>(this LambdaExpression exp, TInterface proxy)
		{
			exp.Compile().DynamicInvoke(proxy);
			var invocation = ((IpcClient.IpcProxy<TInterface>)(object)proxy).LastInvocation;
			return invocation.Method.ToIpcRequest(invocation.ServiceName, invocation.Arguments);
		}
	}
}

// Stand-in for the product's server client layer: the client factory, the service method call with CallSync,
// the service exception and the courier-assignment service contract. Nothing here talks to a server: a caller
// (a test) sets the service objects the factory hands out.
using System;
using System.Threading.Tasks;
using Brarovo.Framework.Operations.Request;

namespace Brarovo.Framework.Operations.Request
{
    public class ServiceMethodCall<T>
    {
        private readonly Func<T> call;

        public ServiceMethodCall(Func<T> call)
        {
            this.call = call;
        }

        public T CallSync() => call();

        /// <summary>Runs the call and waits at most <paramref name="timeout"/> for its result.</summary>
        public T CallSync(TimeSpan timeout)
        {
            var task = Task.Run(call);
            try
            {
                if (!task.Wait(timeout))
                    throw new Brarovo.Data.BrarovoServiceException("The service call timed out.");
            }
            catch (AggregateException e) when (e.InnerException is Brarovo.Data.BrarovoServiceException inner)
            {
                throw inner;
            }
            return task.Result;
        }
    }
}

namespace Brarovo.Data
{
    public class BrarovoServiceException : Exception
    {
        public BrarovoServiceException(string message, string additionalMesssage = null) : base(message)
        {
            AdditionalMesssage = additionalMesssage;
        }

        public string AdditionalMesssage { get; }
    }

    public interface IDeliveryExternalAssignationServiceClient
    {
        ServiceMethodCall<bool> IsEnabled();
        ServiceMethodCall<V3.AssignationResponse> AssignDeliveryToTerminal(V3.AssignationRequest request);
    }

    public static partial class ServiceClientFactory
    {
        public static IDeliveryExternalAssignationServiceClient DeliveryExternalAssignationService { get; set; }
    }
}

namespace Brarovo.Data.V3
{
    public class AssignationRequest
    {
    }

    public class AssignationResponse
    {
        public AssignationResponse(bool success, string errorMessage, long orderNumber, Guid? terminalGroupId,
            Guid? courierId, DateTime? expectedDeliveryTime, string externalNumber)
        {
            Success = success;
            ErrorMessage = errorMessage;
        }

        public bool Success { get; }
        public string ErrorMessage { get; }
    }
}

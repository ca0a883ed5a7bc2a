// Stand-in for the Front plugin API: typed access to what a submitted edit session created.
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.Extensions
{
    public static class SubmitChangesResultExtensions
    {
        public static IOrder Get(this SubmitChangesResult result, INewOrderStub stub) => (IOrder)result.GetEntity(stub.Id);
        public static IDeliveryOrder Get(this SubmitChangesResult result, INewDeliveryOrderStub stub) => (IDeliveryOrder)result.GetEntity(stub.Id);
        public static IClient Get(this SubmitChangesResult result, INewClientStub stub) => (IClient)result.GetEntity(stub.Id);
        public static IReserve Get(this SubmitChangesResult result, INewReserveStub stub) => (IReserve)result.GetEntity(stub.Id);
    }
}

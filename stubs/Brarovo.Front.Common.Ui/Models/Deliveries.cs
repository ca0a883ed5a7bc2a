// Stand-in for the product's models library (Brarovo.Front.Model).
using System;

namespace Brarovo.Front.Model.Deliveries
{
    public class DeliveryZoneSearchModel { }
}

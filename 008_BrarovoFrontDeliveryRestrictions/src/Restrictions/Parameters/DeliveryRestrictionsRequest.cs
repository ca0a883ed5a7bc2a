using System;
using System.Collections.Generic;
using Brarovo.Common.Services.DeliveryServices.Restrictions;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions.Parameters
{
    /// <summary>
    /// A delivery to check: the restriction settings, the zones of its address, its date, sum and kind.
    /// </summary>
    public class DeliveryRestrictionsRequest
    {
        public IDeliveryRestrictions Restrictions { get; set; }

        public ICollection<string> Zones { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public decimal? OrderSum { get; set; }

        public bool IsCourierDelivery { get; set; }

        public long DeliveryDurationInMinutes { get; set; }
    }

    public class DeliveryRestrictionsResponse
    {
        public DeliveryRestrictionsResponse(IDeliveryRestrictionItem[] allowedItems)
        {
            AllowedItems = allowedItems;
        }

        /// <summary>The restriction items of the request's zones that allow its date.</summary>
        public IDeliveryRestrictionItem[] AllowedItems { get; }
    }
}

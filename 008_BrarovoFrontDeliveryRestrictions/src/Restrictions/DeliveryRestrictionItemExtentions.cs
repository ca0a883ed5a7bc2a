/*
 * Decides whether a restriction item applies to a department and an optional delivery terminal.
 */
using System;
using System.Collections.Generic;
using Brarovo.Common.Services.DeliveryServices.Restrictions;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions
{
    public static class DeliveryRestrictionItemExtentions {

        /// <summary>
        /// A null item department counts as Guid.Empty. Without a requested terminal, only
        /// departments are compared. With one, the department must match, and an item without a
        /// terminal matches any terminal.
        /// </summary>
        public static bool Restrict(this IDeliveryRestrictionItem item, Guid departmentId, Guid? deliveryTerminalId) {
            if (item == null)
                throw new ArgumentNullException("item");
            if (deliveryTerminalId == null)
            {
               return  item.DepartmentId.GetValueOrDefault().Equals(departmentId);
            }

            if (item.DepartmentId.GetValueOrDefault() == departmentId)
            {
                if (item.DeliveryTerminalId != null)
                {
                    return item.DeliveryTerminalId.Value.Equals(deliveryTerminalId);
                }
                return true;
            }
            return false;
        }
	}
}

/*
 * Offers FitToDate and CheckMinSum as extension methods on IDeliveryRestrictions that forward to
 * one shared validator instance.
 */
using System;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions {

	public static class DeliveryRestrictionsExtentions {

		private static readonly DeliveryRestrictionsValidator Validator = new DeliveryRestrictionsValidator();

		/// <summary>
		/// The date always has a value here, so the validator's no-date shortcut never applies; the
		/// same holds for the sum passed by CheckMinSum.
		/// </summary>
		[NotNull]
		public static CheckConditionResult FitToDate(this IDeliveryRestrictions restrictions, [CanBeNull] IDeliveryRestrictionItem item, DateTime checkedDate, long deliveryDurationInMinutes) {
			return Validator.FitToDate(restrictions, item, checkedDate, deliveryDurationInMinutes);
		}

		[NotNull]
		public static CheckConditionResult CheckMinSum([NotNull] this IDeliveryRestrictions restrictions, [CanBeNull] IDeliveryRestrictionItem item, decimal checkedSum, bool isCourierDelivery, long deliveryDurationInMinutes) {
			return Validator.CheckMinSum(restrictions, item, checkedSum, isCourierDelivery, deliveryDurationInMinutes);
		}
	}
}

/*
 * Checks a delivery against configured restrictions: which restriction items cover given zones,
 * whether a delivery time falls on allowed week days and within allowed hours, and whether an
 * order sum meets a minimum. FitToDate runs the week-day check first, and only when restrictions
 * differ by day. It then runs one time-window check, against either the shared default hours or
 * the chosen item's hours. Each check tests both the delivery moment and the cooking start, which
 * is the delivery moment minus the delivery duration. Failures become localized rejection messages
 * wrapped in CheckConditionResult, and a null message means the check passed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Common;
using Brarovo.Common.Localization;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.DeliveryRestrictions {
	/// <summary>
	/// Holds no fields, so one instance can be shared by every caller.
	/// </summary>
	internal class DeliveryRestrictionsValidator {

		/// <summary>
		/// Keeps the order of restrictions.Restrictions and returns every item whose Zone appears
		/// in zonesNames; an empty zone collection yields an empty array.
		/// </summary>
		[NotNull]
		internal IDeliveryRestrictionItem[] FindItemsByZones([NotNull] IDeliveryRestrictions restrictions, [NotNull] ICollection<string> zonesNames) {
			if (restrictions == null) throw new ArgumentNullException("restrictions");
			return restrictions.Restrictions.Where(r => zonesNames.Contains(r.Zone)).ToArray();
		}

		/// <summary>
		/// Without a date nothing is checked. With a null item the week-day and per-item hour
		/// checks both pass, so only the shared default hours can reject, and only when
		/// UseSameWorkTimeInterval is set.
		/// </summary>
		[NotNull]
		internal CheckConditionResult FitToDate([NotNull] IDeliveryRestrictions restrictions, [CanBeNull] IDeliveryRestrictionItem item, DateTime? checkedDate, long deliveryDurationInMinutes) {
			if (restrictions == null) throw new ArgumentNullException("restrictions");

			if (!checkedDate.HasValue) {
				return CheckConditionResult.CreateAllow();
			}

			string rejection;
			// The week-day check runs before the hour check, so a delivery on a wrong day is
			// reported ahead of a wrong hour.
			if (!restrictions.UseSameRestrictionsOnAllWeek) {
				rejection = CheckDayOfWeek(checkedDate.Value, item, deliveryDurationInMinutes);
				if (rejection != null) {
					return CheckConditionResult.Reject(rejection, deliveryDurationInMinutes);
				}
			}
			if (restrictions.UseSameWorkTimeInterval) {
				rejection = CheckDateForAllRestrictions(checkedDate.Value, restrictions, deliveryDurationInMinutes);
			}
			else {
				rejection = CheckDateForItem(checkedDate.Value, item, deliveryDurationInMinutes);
			}
			return rejection == null ? CheckConditionResult.CreateAllow() : CheckConditionResult.Reject(rejection, deliveryDurationInMinutes);
		}

		/// <summary>
		/// Tests the bit at the day's number in item.WeekMap, first for the delivery day and then
		/// for the cooking-start day. Example: delivery on a Tuesday at 00:30 with a 60-minute
		/// duration starts cooking on Monday at 23:30, so Monday's bit must also be set.
		/// </summary>
		private string CheckDayOfWeek(DateTime checkedDate, [CanBeNull] IDeliveryRestrictionItem item, long deliveryDurationInMinutes) {
			if (item == null) return null;

			string dayAsString = GetWeekMapAsStr(item.WeekMap);
			if (((1 << DateTimeUtils.GetDayOfWeekNumber(checkedDate.DayOfWeek)) & item.WeekMap) == 0) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryTimeDayOfWeekUnacceptable, GetDayOfWeekName(checkedDate), dayAsString);
			}
			var startCookingTime = checkedDate.AddMinutes(-deliveryDurationInMinutes);
			if (((1 << DateTimeUtils.GetDayOfWeekNumber(startCookingTime.DayOfWeek)) & item.WeekMap) == 0) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryStartCookingTimeDayOfWeekUnacceptable, GetDayOfWeekName(startCookingTime), ConvertToHours(deliveryDurationInMinutes), dayAsString);
			}
			return null;
		}

		/// <summary>
		/// Uses the shared DefaultFrom/DefaultTo window whatever the item; the delivery time is
		/// tested first, then the cooking start, and the first failure is returned.
		/// </summary>
		private string CheckDateForAllRestrictions(DateTime checkedDate, IDeliveryRestrictions restrictions, long deliveryDurationInMinutes) {
			//check for checkedTime
			if (!CheckTimeInInterval(restrictions.DefaultFrom, restrictions.DefaultTo, checkedDate)) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryTimeUnacceptableForRestrictionItem, checkedDate.ToShortTimeString(), restrictions.DefaultFrom, restrictions.DefaultTo);
			}

			//check for checkedTime - deliveryDuration
			var startCookingTime = checkedDate.AddMinutes(-deliveryDurationInMinutes);
			if (!CheckTimeInInterval(restrictions.DefaultFrom, restrictions.DefaultTo, startCookingTime)) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryStartCookingTimeUnacceptableForRestrictionItem, startCookingTime.ToShortTimeString(), ConvertToHours(deliveryDurationInMinutes), restrictions.DefaultFrom, restrictions.DefaultTo);
			}
			return null;
		}

		/// <summary>
		/// Runs the same two tests as CheckDateForAllRestrictions but against the item's own
		/// From/To; a null item passes.
		/// </summary>
		private string CheckDateForItem(DateTime checkedDate, [CanBeNull] IDeliveryRestrictionItem item, long deliveryDurationInMinutes) {
			if (item == null) return null;

			//check for checkedTime
			if (!CheckTimeInInterval(item.From, item.To, checkedDate)) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryTimeUnacceptableForRestrictionItem, checkedDate.ToShortTimeString(), item.From, item.To);
			}

			//check for checkedTime - deliveryDuration
			var startCookingTime = checkedDate.AddMinutes(-deliveryDurationInMinutes);
			if (!CheckTimeInInterval(item.From, item.To, startCookingTime)) {
				return string.Format(DeliveryRestrictionsLocalResources.DeliveryStartCookingTimeUnacceptableForRestrictionItem, startCookingTime.ToShortTimeString(), ConvertToHours(deliveryDurationInMinutes), item.From, item.To);
			}
			return null;
		}

		private static string GetDayOfWeekName(DateTime day) {
			return CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(day.DayOfWeek);
		}

		/// <summary>
		/// Formats the duration as hours and minutes, so 90 minutes gives "01:30".
		/// </summary>
		private static string ConvertToHours(long deliveryDurationInMinutes) {
			return TimeSpan.FromMinutes(deliveryDurationInMinutes).ToString(@"hh\:mm");
		}

		/// <summary>
		/// Lists, in bit order and joined with commas, the localized short names of the days whose
		/// bits 0 to 6 are set in weekMap; higher bits are ignored.
		/// </summary>
		private static string GetWeekMapAsStr(int weekMap) {
			var res = new List<string>();
			for (int i = 0; i < 7; i++) {
				if ((0x0001 << i & weekMap) > 0) {
					res.Add(WeekDays.FromDayOfWeek(DateTimeUtils.GetDayOfWeek(i)).GetLocalShortName());
				}
			}
			return string.Join(", ", res);
		}

		/// <summary>
		/// DayTime.Minutes is compared with minutes since midnight, and a null or 0 bound means no
		/// bound, so midnight cannot act as a bound. With both bounds set and to not above from,
		/// the window wraps past midnight: from 22:00 (1320) to 02:00 (120) accepts 23:30 (1410)
		/// and 01:00 (60) but rejects 03:00 (180).
		/// </summary>
		internal static bool CheckTimeInInterval(DayTime from, DayTime to, DateTime checkedDate) {
			if ((from == null || from.Minutes == 0) && (to == null || to.Minutes == 0))
				return true;
			// Seconds are dropped, so 10:15:59 counts as minute 615.
			var checkedTimeSpan = Math.Truncate(checkedDate.TimeOfDay.TotalMinutes);
			if (to == null || to.Minutes == 0)
				return checkedTimeSpan >= from.Minutes;
			else if (from == null || from.Minutes == 0)
				return checkedTimeSpan <= to.Minutes;
			else if (to.Minutes > from.Minutes)
				return checkedTimeSpan >= from.Minutes && checkedTimeSpan <= to.Minutes;
			else
				return (checkedTimeSpan >= from.Minutes || checkedTimeSpan <= to.Minutes);
		}

		/// <summary>
		/// The shared default minimum applies when UseSameMinSum is set, otherwise the item's own
		/// minimum.
		/// </summary>
		[NotNull]
		internal CheckConditionResult CheckMinSum([NotNull] IDeliveryRestrictions restrictions, [CanBeNull] IDeliveryRestrictionItem item, decimal? checkedSum, bool isCouriorDelivery, long deliveryDurationInMinutes) {
			if (!checkedSum.HasValue || !isCouriorDelivery) return CheckConditionResult.CreateAllow();

			if (restrictions.UseSameMinSum) {
				// A null DefaultMinSum counts as a minimum of 0, matching the 0 shown in the
				// message.
				if (checkedSum >= (restrictions.DefaultMinSum ?? 0))
					return CheckConditionResult.CreateAllow();
				else
					return CheckConditionResult.Reject(string.Format(DeliveryRestrictionsLocalResources.SumIsLessThenMinimum, checkedSum, restrictions.DefaultMinSum ?? 0), deliveryDurationInMinutes);
			}
			// Without an item there is no minimum; an item whose MinSum is null counts as a
			// minimum of 0.
			if (item != null && checkedSum >= (item.MinSum ?? 0) || item == null)
				return CheckConditionResult.CreateAllow();
			// Reached only with a non-null item whose minimum is above the sum.
			return CheckConditionResult.Reject(string.Format(DeliveryRestrictionsLocalResources.SumIsLessThenMinimumRestrictionItem, checkedSum, item.MinSum ?? 0), deliveryDurationInMinutes);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data.V3;
using Brarovo.Front.DeliveryRestrictions.Restrictions.Parameters;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions {
    public interface IDeliveryExternalAssignationService {
        bool IsEnabled();

        AssignationResponse AssignDeliveryToTerminal(AssignationRequest request);
    }

    /// <summary>
    /// Geocodes delivery orders through the server; no job here calls it beyond its construction.
    /// </summary>
    public class DeliveryRestrictionsOrderGeocodeService {
        public DeliveryRestrictionsOrderGeocodeService(TimeSpan geocodingTimeout, [NotNull] Func<bool> isServerAvailable) {
        }
    }

    /// <summary>
    /// Checks a delivery against the restrictions of its zones: the department and terminal filter, then the
    /// date check, then the sum check.
    /// </summary>
    internal class DeliveryRestrictionService {
        private readonly DeliveryRestrictionsValidator validator = new DeliveryRestrictionsValidator();
        private readonly IDeliveryExternalAssignationService externalAssignationService;

        public DeliveryRestrictionService([NotNull] IDeliveryExternalAssignationService externalAssignationService, [NotNull] DeliveryRestrictionsOrderGeocodeService orderGeocodeService) {
            this.externalAssignationService = externalAssignationService;
        }

        public bool IsExternalAssignationEnabled() {
            return externalAssignationService.IsEnabled();
        }

        [NotNull]
        public CheckConditionResult CheckIfDeliveryAllowed([NotNull] DeliveryCheckRestrictionsRequest request) {
            if (request.DisableCheckRestrictions)
                return CheckConditionResult.CreateAllow();

            var items = request.Restrict(validator.FindItemsByZones(request.Restrictions, request.Zones)).ToArray();
            var item = items.FirstOrDefault(i => validator.FitToDate(request.Restrictions, i, request.DeliveryDate, request.DeliveryDurationInMinutes).Allowed) ?? items.FirstOrDefault();
            var result = validator.FitToDate(request.Restrictions, item, request.DeliveryDate, request.DeliveryDurationInMinutes);
            return result.Allowed
                ? validator.CheckMinSum(request.Restrictions, item, request.OrderSum, request.IsCourierDelivery, request.DeliveryDurationInMinutes)
                : result;
        }

        [NotNull]
        public DeliveryRestrictionsResponse GetAllowedRestrictions([NotNull] DeliveryRestrictionsRequest request) {
            var allowed = validator.FindItemsByZones(request.Restrictions, request.Zones)
                .Where(item => validator.FitToDate(request.Restrictions, item, request.DeliveryDate, request.DeliveryDurationInMinutes).Allowed)
                .ToArray();
            return new DeliveryRestrictionsResponse(allowed);
        }

        /// <summary>
        /// Specific ranges list their houses; the others start at <paramref name="startingNumber"/>, end at
        /// <paramref name="maxNumber"/> unless unlimited, and Odd/Even keep that parity of the house's number.
        /// </summary>
        public bool HousesRangeIncludes(HousesRangeType type, IEnumerable<string> specificNumbers, bool isUnlimitedRange, int startingNumber, int maxNumber, string houseNumber) {
            if (type == HousesRangeType.Specific)
                return specificNumbers != null && specificNumbers.Any(n => string.Equals(n?.Trim(), houseNumber?.Trim(), StringComparison.OrdinalIgnoreCase));

            var digits = new string((houseNumber ?? string.Empty).Trim().TakeWhile(char.IsDigit).ToArray());
            if (!int.TryParse(digits, out var number))
                return false;
            if (number < startingNumber || !isUnlimitedRange && number > maxNumber)
                return false;
            switch (type) {
                case HousesRangeType.Odd:
                    return number % 2 == 1;
                case HousesRangeType.Even:
                    return number % 2 == 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Fills the geocoding format ({0} city, {1} street, {2} house, {3} building, {4} index); without a format
        /// the parts that are set are joined by commas.
        /// </summary>
        [NotNull]
        public string GetAddressForGeocoding([NotNull] string cityName, [NotNull] string streetName, [NotNull] string house, [CanBeNull] string building, [NotNull] string index, [CanBeNull] string geocodeFormat) {
            if (!string.IsNullOrWhiteSpace(geocodeFormat))
                return string.Format(geocodeFormat, cityName, streetName, house, building, index);
            return string.Join(", ", new[] { index, cityName, streetName, house, building }.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}

/*
 * Exposes one lazily built DeliveryRestrictionService through static methods that each forward to
 * it. The service is assembled on first use from an external assignation service and an order
 * geocode service. Both get the same ten-second timeout and the same server-availability
 * predicate. The static constructor installs a predicate that always reports the server as
 * available. InitializeCustom swaps in a new Lazy, so its predicate takes effect only for an
 * instance built after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data;
using Brarovo.Front.DeliveryRestrictions.Restrictions.Parameters;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions {
    public static class CommonDeliveryRestrictionService {
        public static readonly TimeSpan GeocodingTimeout = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Replaced wholesale by InitializeCustom; once replaced, an instance built from the old
        /// Lazy is no longer reached through Instance.
        /// </summary>
        private static Lazy<DeliveryRestrictionService> deliveryRestrictionServiceInstance;

        static CommonDeliveryRestrictionService() {
            InitializeCustom(null);
        }

        private static DeliveryRestrictionService Instance => deliveryRestrictionServiceInstance.Value;

        /// <param name="isServerAvailable">Признак, что сервер доступен. Если признак не задан, то по умолчанию возвращает true.</param>
        public static void InitializeCustom([CanBeNull] Func<bool> isServerAvailable) {
            // A null predicate falls back to one that always returns true, and the Lazy defers
            // CreateInstance until Instance is first read.
            deliveryRestrictionServiceInstance = new Lazy<DeliveryRestrictionService>(() => CreateInstance(isServerAvailable ?? (() => true)));
        }

        [NotNull]
        public static string GetAddressForGeocoding([NotNull] string cityName, [NotNull] string streetName, [NotNull] string house, [CanBeNull] string building, [NotNull] string index, [CanBeNull] string geocodeFormat) {
            return Instance.GetAddressForGeocoding(cityName: cityName, streetName: streetName, house: house, building: building, index: index, geocodeFormat: geocodeFormat);
        }

        public static bool IsExternalAssignationEnabled() {
            return Instance.IsExternalAssignationEnabled();
        }

        public static CheckConditionResult CheckIfDeliveryAllowed(DeliveryCheckRestrictionsRequest request) {
            return Instance.CheckIfDeliveryAllowed(request);
        }

        public static DeliveryRestrictionsResponse GetAllowedRestrictions(DeliveryRestrictionsRequest request) {
            return Instance.GetAllowedRestrictions(request);
        }

        public static bool HousesRangeIncludes(HousesRangeType type, IEnumerable<string> specificNumbers, bool isUnlimitedRange, int startingNumber, int maxNumber, string houseNumber) {
            return Instance.HousesRangeIncludes(type, specificNumbers, isUnlimitedRange, startingNumber, maxNumber, houseNumber);
        }

        private static DeliveryRestrictionService CreateInstance(Func<bool> isServerAvailable) {
            var externalAssignationService = new DeliveryRestrictionsExternalAssignationService(GeocodingTimeout, isServerAvailable);
            var orderGeocodeService = new DeliveryRestrictionsOrderGeocodeService(GeocodingTimeout, isServerAvailable);
            return new DeliveryRestrictionService(externalAssignationService, orderGeocodeService);
        }
    }

    /// <summary>
    /// Adds the caller's department and optional terminal to a restrictions request so that items
    /// can be filtered to them.
    /// </summary>
    public class DeliveryCheckRestrictionsRequest : DeliveryRestrictionsRequest
    {
        public bool IsCallCenter { get; set; }

        public Guid DepartmentId { get; set; }

        public Guid? DeliveryTerminalId { get; set; }

        public bool DisableCheckRestrictions { get; set; }

        /// <summary>
        /// The filter is deferred: Where is evaluated each time the result is enumerated, using the
        /// DepartmentId and DeliveryTerminalId current at that moment.
        /// </summary>
        public IEnumerable<IDeliveryRestrictionItem> Restrict([NotNull] IEnumerable<IDeliveryRestrictionItem> items)
        {
            return items.Where(i => i.Restrict(DepartmentId, DeliveryTerminalId));
        }
    }
}

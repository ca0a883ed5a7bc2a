// Stand-in for the product's localized delivery restriction texts (Brarovo.Front.Localization.Resources).
namespace Brarovo.Front.Localization.Resources
{
    public static class DeliveryRestrictionsLocalResources
    {
        public static string DeliveryTimeDayOfWeekUnacceptable => "Delivery on {0} is not allowed (allowed: {1})";
        public static string DeliveryStartCookingTimeDayOfWeekUnacceptable => "Cooking would start on {0} ({1} before delivery), which is not allowed (allowed: {2})";
        public static string DeliveryTimeUnacceptableForRestrictionItem => "Delivery time {0} is outside {1}-{2}";
        public static string DeliveryStartCookingTimeUnacceptableForRestrictionItem => "Cooking start {0} ({1} before delivery) is outside {2}-{3}";
        public static string SumIsLessThenMinimum => "Sum {0} is less than minimum {1}";
        public static string SumIsLessThenMinimumRestrictionItem => "Sum {0} is less than zone minimum {1}";
        public static string DeliveryExternalAssignationServiceError => "External assignation service is not available";
    }
}

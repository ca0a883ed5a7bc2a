// Stand-in for the product's data entities library (Brarovo.Data*): namespace Brarovo.Data, only the members the front-end calls.
using System;

namespace Brarovo.Data
{
    public class CashRegister
    {
    }

    public class EgaisMarkConfirm
    {
    }

    public class Permission
    {
    }

    public class PermissionsCheckMode
    {
    }

    public class PersonalDataProcessingSettings
    {
    }

    public enum PredefinedGuids
    {
        EMPTY_STREET_ID,
    }

    public enum RegionalFeatureId
    {
        ENFORCE_BELARUS_FISCALIZATION,
        ENFORCE_UKRAINE_FISCALIZATION,
        UAE_ADDRESSING_SYSTEM,
    }

    public enum UserType
    {
        Employee,
        None,
    }
}

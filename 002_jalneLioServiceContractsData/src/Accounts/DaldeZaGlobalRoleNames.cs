namespace jalneLio.Service.Contracts.Data.Accounts
{
    /// <summary>
    /// Role name strings; the property name BraratroOperator maps to the plural "BraratroOperators",
    /// so compare by value.
    /// </summary>
    public static class DaldeZaGlobalRoleNames
    {
        public static string BraratroAdmins => "BraratroAdmins";
        public static string BraratroSupport => "BraratroSupport";
        public static string BraratroOperator => "BraratroOperators";
    }
}

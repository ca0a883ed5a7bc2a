/*
 * Serves as the base for export contracts that expose their properties by name, so callers can
 * list the names, types, values and database column names. The base itself knows only Id and
 * Revision. Derived classes extend it by overriding GetPropertyNames, GetPropertyTypes,
 * GetPropertyValue and PropertyDbColumnNames. ToString walks the names from GetPropertyNames,
 * reads each value through GetPropertyValue and masks the names that look sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Базовый контейнер свойств различных сущностей, используемый для экспорта из БО.
    /// 
    /// В наследниках данного контракта следует запрещать каскадную сериализацию их кросс-ссылок (зацикливание, иначе StackOverflowException).
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class CompanyExportDataContract : ICompanyExportDataContract
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public long Revision { get; set; }

        /// <summary>
        /// The map is empty by default, so GetPropertyDbColumnName returns each property name
        /// unchanged until an override supplies a map from property to column.
        /// </summary>
        protected virtual IReadOnlyDictionary<string, string> PropertyDbColumnNames => PropertyDbColumnNamesInner;
        private static readonly string[] PropertyNames = { nameof(Id), nameof(Revision) };
        private static readonly IReadOnlyDictionary<string, Type> PropertyTypes = new Dictionary<string, Type>
        {
            [nameof(Id)] = typeof(Guid),
            [nameof(Revision)] = typeof(long),
        };

        private static readonly IReadOnlyDictionary<string, string> PropertyDbColumnNamesInner =
            new Dictionary<string, string>();

        /// <summary>
        /// This switch throws ArgumentOutOfRangeException for any name it does not match, so an
        /// override that adds properties must handle them before it falls back to base.
        /// </summary>
        public virtual object GetPropertyValue(string propName)
        {
            switch (propName)
            {
                case nameof(Id):
                    return Id;
                case nameof(Revision):
                    return Revision;
                default:
                    throw new ArgumentOutOfRangeException(nameof(propName), propName,
                        $@"Unknown property {propName} for {GetType().Name} contract.");
            }
        }

        public virtual string[] GetPropertyNames()
        {
            return PropertyNames;
        }

        public virtual IReadOnlyDictionary<string, Type> GetPropertyTypes()
        {
            return PropertyTypes;
        }

        /// <summary>
        /// A name missing from the map also comes back unchanged. For example, with the map
        /// {Revision: rev}, "Id" returns "Id" and "Revision" returns "rev".
        /// </summary>
        public string GetPropertyDbColumnName(string propertyName)
        {
            if (PropertyDbColumnNames.Count == 0)
            {
                return propertyName;
            }

            return PropertyDbColumnNames.TryGetValue(propertyName, out var dbColumnName)
                ? dbColumnName
                : propertyName;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(GetType().Name).Append(": ");
            foreach (var propName in GetPropertyNames())
            {
                sb.Append(propName).Append(": '");
                string propNameLowerCase = propName.ToLowerInvariant();
                // A name containing password, hash, key or json in any case prints as **** and
                // GetPropertyValue is never called for it, so its value stays out of the string.
                if (propNameLowerCase.Contains("password") || propNameLowerCase.Contains("hash") ||
                    propNameLowerCase.Contains("key") ||
                    propNameLowerCase.Contains("json"))
                {
                    sb.Append("****");
                }
                else
                {
                    sb.Append(GetPropertyValue(propName));
                }

                sb.Append("', ");
            }

            // Removes the trailing ", " and adds a period, giving for example "X: Id: '…',
            // Revision: '5'.". The length tested here belongs to the base's own two-name array.
            if (PropertyNames.Length > 0)
                sb.Remove(sb.Length - 2, 2).Append(".");
            return sb.ToString();
        }
    }
}

/*
 * Holds one editable marketing campaign setting for the UI: name, editor type, key, value, and
 * optional description, limits, read-only flag and extra options. The value is kept as an object
 * for the data contract. Because protobuf is not given that object, each constructor and the Value
 * setter also copy the value into one typed field and record its kind in valueDataType. After a
 * protobuf read the object is empty until RestoreValueAfterGrpcDeserialization rebuilds it from
 * that kind and field, so that call must follow every protobuf read before Value is used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Data.Editors;
using JetBrains.Annotations;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
    [DataContract]
    [ProtoContract]
    public class MarketingCampaignSetting
    {

        /// <summary>
        /// Kinds of value that can travel over protobuf. Unknown marks a value whose runtime type
        /// none of the typed fields accept. The numeric values are sent as tag 200, so reordering
        /// the members changes how stored or in-flight data is read.
        /// </summary>
        public enum McsValueType
        {
            Unknown,
            String,
            Bool,
            Int,
            NullableInt,
            NullableDecimal,
            Double,
            NullableGuid
        }

        public const string MaxLengthName = "MaxLength";
        public const string MaxRowsName = "MaxRows";
        public const string RowsName = "Rows";
        public const string ParentKeyName = "ParentKey";
        public const string ParentsKeysName = "ParentsKey";
        public const string ParentIsTrueMeansEnabledName = "ParentTrueMeansEnabled";
        public const string SourceFieldsKeysName = "SourceFieldsKeys";
        public const string ButtonActionTypeName = "ButtonActionType";
        public const string SecondButtonActionTypeName = "SecondButtonActionType";
        public const string SecondButtonKeyName = "SecondButtonKey";
        public const string SecondButtonTitleName = "SecondButtonTitle";
        public const string ShowHelpForLabelName = "ShowHelpForLabel";

        #region Private properties for internal use antserializable to DTO

        /// <summary>
        /// Backing store for Value. Protobuf skips it, so it has to be rebuilt from the typed
        /// fields below.
        /// </summary>
        [IgnoreDataMember] [ProtoIgnore] private object internalValue;
        /// <summary>
        /// Only the field selected by valueDataType is meaningful. The other fields keep their
        /// defaults or values left over from an earlier assignment.
        /// </summary>
        [IgnoreDataMember] [ProtoMember(100, IsRequired = true)] private string stringValue;
        [IgnoreDataMember] [ProtoMember(110, IsRequired = true)] private bool boolValue;
        /// <summary>
        /// Shared by the Int and NullableInt kinds. The kind decides whether a missing value is
        /// accepted on restore.
        /// </summary>
        [IgnoreDataMember] [ProtoMember(120, IsRequired = true)] private int? nullableIntValue;
        [IgnoreDataMember] [ProtoMember(130, IsRequired = true)] private decimal? nullableDecimalValue;
        [IgnoreDataMember] [ProtoMember(140, IsRequired = true)] private double doubleValue;
        [IgnoreDataMember] [ProtoMember(150, IsRequired = true)] private Guid? nullableGuidValue;
        /// <summary>
        /// Tells RestoreValueAfterGrpcDeserialization which typed field to read back. It defaults
        /// to Unknown, which makes that restore throw.
        /// </summary>
        [IgnoreDataMember] [ProtoMember(200, IsRequired = true)] private McsValueType valueDataType;

        #endregion

        /// <summary>
        /// Конструктор только для десериализации
        /// </summary>
        [Obsolete("Constructor with direct passing of all parameters should be used instead. For UI only.")]
        public MarketingCampaignSetting() {}

        /// <summary>
        /// Sets only the object value and the descriptors. Nothing here calls SetGrpcValue, so each
        /// public constructor must fill the matching typed field and kind itself.
        /// </summary>
        private MarketingCampaignSetting([CanBeNull]object value, string name, EditorType type, [CanBeNull]string key)
        {
            internalValue = value;

            Name = name;
            TypeName = type;
            Key = key;
        }

        /// <summary>
        /// This overload leaves Name and Key null.
        /// </summary>
        public MarketingCampaignSetting(EditorType type, string value)
            :this(value, null, type, null)
        {
            stringValue = value;
            valueDataType = McsValueType.String;
        }

        public MarketingCampaignSetting(string name, EditorType type, string value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            stringValue = value;
            valueDataType = McsValueType.String;
        }

        public MarketingCampaignSetting(string name, EditorType type, bool value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            boolValue = value;
            valueDataType = McsValueType.Bool;
        }

        /// <summary>
        /// Records the Int kind, so the restore throws if the int field arrives empty. The int?
        /// overload records NullableInt and accepts null.
        /// </summary>
        public MarketingCampaignSetting(string name, EditorType type, int value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            nullableIntValue = value;
            valueDataType = McsValueType.Int;
        }

        public MarketingCampaignSetting(string name, EditorType type, int? value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            nullableIntValue = value;
            valueDataType = McsValueType.NullableInt;
        }

        /// <summary>
        /// Unlike the string, bool and int overloads, this one also assigns Value, which runs
        /// SetGrpcValue. For a null value that call records a null string, and the next two lines
        /// then replace the kind, so the setting ends as NullableDecimal holding null.
        /// </summary>
        public MarketingCampaignSetting(string name, EditorType type, decimal? value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            Value = value;
            nullableDecimalValue = value;
            valueDataType = McsValueType.NullableDecimal;
        }

        /// <summary>
        /// Like the decimal overload: a null Guid is first recorded as a null string through Value,
        /// then ends as NullableGuid holding null.
        /// </summary>
        public MarketingCampaignSetting(string name, EditorType type, Guid? value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            Value = value;
            nullableGuidValue = value;
            valueDataType = McsValueType.NullableGuid;
        }

        /// <summary>
        /// For Double only
        /// </summary>
        public MarketingCampaignSetting(string name, EditorType type, double value, [CanBeNull]string key)
            : this(value, name, type, key)
        {
            // Assigning Value already sets doubleValue and the Double kind, and the next two lines
            // set the same again.
            Value = value;
            doubleValue = value;
            valueDataType = McsValueType.Double;
        }

        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
        public EditorType TypeName { get; set; }

        /// <summary>
        /// Assigning through this setter keeps the object and the protobuf fields in step. Writing
        /// internalValue directly would leave the typed field and kind stale.
        /// </summary>
        [ProtoIgnore, DataMember(IsRequired = true)]
        public object Value
        {
            get { return internalValue; }
            set
            {
                internalValue = value;
                SetGrpcValue(value);
            }
        }

        /// <summary>
        /// Used to send new value to server
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
        public string Key { get; set; }

        [DataMember(IsRequired = false), ProtoMember(4, IsRequired = false)]
        public string Description { get; set; }

        [DataMember(IsRequired = false), ProtoMember(5, IsRequired = false)]
        public string MinValue { get; set; }

        [DataMember(IsRequired = false), ProtoMember(6, IsRequired = false)]
        public string MaxValue { get; set; }

        [DataMember(IsRequired = false), ProtoMember(7, IsRequired = false)]
        public bool Readonly { get; set; }

        /// <summary>
        /// Можно добавить сюда лимиты для числа, составных ключей и т. д.
        /// </summary>
        [DataMember(IsRequired = false), ProtoMember(8, IsRequired = false)]
        public Dictionary<string, string> AdditionalOptions { get; set; }

        /// <summary>
        /// Восстанавливает значение <see cref="Value"/> после процедуры gRPC десериализации
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Данные в объекте были десериализованы неверно
        /// </exception>
        public void RestoreValueAfterGrpcDeserialization()
        {
            object valueObject;
            // Returns the typed field named by the recorded kind. For example, Int with field 7
            // gives a boxed 7, Int with an empty field throws InvalidOperationException, and
            // NullableInt with an empty field gives null.
            switch (valueDataType)
            {
                case McsValueType.String: valueObject = stringValue; break;
                case McsValueType.Bool: valueObject = boolValue; break;
                case McsValueType.Int:
                    if (!nullableIntValue.HasValue)
                    {
                        throw new InvalidOperationException("Int value is missing");
                    }
                    valueObject = nullableIntValue.Value; break;

                // Boxing a nullable gives either null or the plain value, so Value ends up null or
                // a boxed decimal, Guid or int, never a Nullable wrapper.
                case McsValueType.NullableInt: valueObject = nullableIntValue; break;
                case McsValueType.NullableDecimal: valueObject = nullableDecimalValue; break;
                case McsValueType.Double: valueObject = doubleValue; break;
                case McsValueType.NullableGuid: valueObject = nullableGuidValue; break;
                // Covers Unknown as well, which is what an unmatched type produces before sending.
                default:
                    throw new ArgumentOutOfRangeException(nameof(valueDataType), "Unknown value type for GRPC");
            }

            // Writes the backing field directly rather than through Value, so the typed fields and
            // the kind stay as received.
            internalValue = valueObject;
        }

        /// <summary>
        /// Chooses the typed field by the exact runtime type of the value. Other types, such as
        /// long, float or an enum, fall through to Unknown, which the restore later rejects.
        /// </summary>
        private void SetGrpcValue(object value)
        {
            // A null value is sent as a null string, so it restores as null whatever the editor
            // type.
            if (value == null)
            {
                stringValue = null;
                valueDataType = McsValueType.String;
                return;
            }

            var type = value.GetType();
            if (type == typeof(string))
            {
                stringValue = (string)value;
                valueDataType = McsValueType.String;
                return;
            }
            if (type == typeof(bool))
            {
                boolValue = (bool)value;
                valueDataType = McsValueType.Bool;
                return;
            }
            if (type == typeof(int?))
            {
                nullableIntValue = (int?)value;
                valueDataType = McsValueType.NullableInt;
                return;
            }
            if (type == typeof(int))
            {
                nullableIntValue = (int)value;
                valueDataType = McsValueType.Int;
                return;
            }
            // A decimal lands here, and so does a non-null decimal? once boxed by the caller.
            // Either is recorded as NullableDecimal, the only decimal kind.
            if (type == typeof(decimal))
            {
                nullableDecimalValue = (decimal?)value;
                valueDataType = McsValueType.NullableDecimal;
                return;
            }
            if (type == typeof(double))
            {
                doubleValue = (double)value;
                valueDataType = McsValueType.Double;
                return;
            }
            // A Guid, or a non-null Guid? once boxed, is recorded as NullableGuid, the only Guid
            // kind.
            if (type == typeof(Guid))
            {
                nullableGuidValue = (Guid?)value;
                valueDataType = McsValueType.NullableGuid;
                return;
            }

            // Changes only the kind. Every typed field keeps its earlier content, and restoring
            // this object throws ArgumentOutOfRangeException.
            valueDataType = McsValueType.Unknown;
        }
    }
}

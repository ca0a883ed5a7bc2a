/*
 * Checks logic that lives in data contracts. This covers permission flags versus boolean
 * properties, and access scopes merged and indexed by organization. It also covers the settings
 * catalog with its JSON examples, and parsing of batch windows and work-time strings. The rest
 * checks masking in export contracts and nomenclature display names, equality and stored
 * modifiers. Each test builds its objects directly and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.Api.Data.Nomenclature;
using jalneLio.Service.Contracts.Data.Accounts;
using jalneLio.Service.Contracts.Data.BizSettings;
using jalneLio.Service.Contracts.Data.BizSettings.CompanyExport;
using jalneLio.Service.Contracts.Data.Extensions;
using jalneLio.Service.Contracts.Data.Nomenclature;
using jalneLio.Service.Contracts.Data.SMS;
using NUnit.Framework;
using Stored = jalneLio.Service.Contracts.Data.Nomenclature.ProductWithModifiersPlain;

namespace jalneLio.Service.Contracts.Data.Tests
{
    public class ContractLogicTests
    {
        [Test]
        public void Permissions_MapBetweenFlagsAndProperties()
        {
            // The constructor ORs every flags value in the array, so the properties and
            // GetPermissions both reflect the union.
            var merged = new DaldeZaUserSiteLevelPermissions(new[] { DaldeZaPermissions.Guests, DaldeZaPermissions.EditSettings | DaldeZaPermissions.ViewAndEditApiLogins });
            Assert.That(merged.GetPermissions(), Is.EqualTo(DaldeZaPermissions.Guests | DaldeZaPermissions.EditSettings | DaldeZaPermissions.ViewAndEditApiLogins));
            Assert.That(merged.ViewReports, Is.False);

            // SetFlagsFromPermissions replaces rather than adds: Guests is cleared and only
            // ViewReports remains.
            merged.SetFlagsFromPermissions(DaldeZaPermissions.ViewReports);
            Assert.That(merged.Guests, Is.False);
            Assert.That(merged.GetPermissions(), Is.EqualTo(DaldeZaPermissions.ViewReports));
        }

        [Test]
        public void AccessInfo_CombinesScopesAndIndexesThemByOrganization()
        {
            var organizationId = Guid.NewGuid();
            var scopes = new List<AccessScopeInfo>
            {
                new AccessScopeInfo { OrganizationId = organizationId, SitePermissions = DaldeZaPermissions.Guests },
                new AccessScopeInfo { OrganizationId = Guid.Empty, SitePermissions = DaldeZaPermissions.ViewReports },
            };
            var info = new DaldeZaAccessInfo(Guid.NewGuid(), "user", "User", "ru-RU", false, scopes, DaldeZaGlobalRoles.None, 1, null);
            // The permissions of every scope are ORed, including the scope whose OrganizationId is
            // Guid.Empty, but only the non-empty id appears as a dictionary key.
            Assert.That(info.GlobalSitePermissions, Is.EqualTo(DaldeZaPermissions.Guests | DaldeZaPermissions.ViewReports));
            Assert.That(info.AccessScopeByOrganizationIds.Keys, Is.EqualTo(new[] { organizationId }));

            scopes.Add(new AccessScopeInfo { OrganizationId = organizationId });
            var duplicated = new DaldeZaAccessInfo(info, scopes);
            // The copy with a second scope for the same organization is expected to throw
            // ArgumentException only when the dictionary is read, as a duplicate key.
            Assert.Throws<ArgumentException>(() => _ = duplicated.AccessScopeByOrganizationIds);
        }

        [Test]
        public void SettingsCatalog_MapsKeysAndBuildsJsonExamples()
        {
            Assert.That(BizSettingTypeMapper.SettingsTypes["CompanyExport.SpecificBatchSizes"], Is.EqualTo(BizSettingType.CompanyExportBatchSizes));
            Assert.That(BizSettingTypeMapper.SettingsTypes["Certificates.AllowImport"], Is.EqualTo(BizSettingType.Bool));

            StringAssert.Contains("[{\"CompanyId\":123,\"BatchSize\":1000,\"PrefetchPacketsCount\":3,\"LongLockWindow\":\"22:00-01:00;04:00-09:00\"},{\"CompanyId\":5678,\"BatchSize\":20}]",
                BizSettingDescriptions.CompanyExport.SpecificBatchSizes);
            StringAssert.Contains("\"LimitsByOrganizationId\":{\"1461d752-1703-11ec-9538-00155d02c50d\":{\"WebSocket\":{\"WarmupPeriod\":60,\"RateLimit\":360}}",
                BizSettingDescriptions.TransportApi.RateLimitsSettings);
            StringAssert.Contains("5678", BizSettingDescriptions.CompanyImport.CompaniesToLogPacketDataByDataType);
            StringAssert.Contains("Example: [{", BizSettingDescriptions.Encryption.DescriptionForLegalEntitySmsProviderConfiguration);
        }

        [Test]
        public void BatchWindows_SkipEmptyAndMalformedSegments()
        {
            // Trace: "09:00-10:00" and "12:00 - 13:00" parse with spaces allowed, while the empty
            // segment and "bad" are skipped. "22:00-02:00" is kept as a window past midnight, and
            // the zero-length "05:00-05:00" is dropped. Both ';' and ',' separate segments.
            var windows = SpecificBatchSizesSetting.ParseWindows("09:00-10:00;;12:00 - 13:00,bad,22:00-02:00,05:00-05:00");
            Assert.That(windows, Is.EqualTo(new[]
            {
                (TimeSpan.FromHours(9), TimeSpan.FromHours(10)),
                (TimeSpan.FromHours(12), TimeSpan.FromHours(13)),
                (TimeSpan.FromHours(22), TimeSpan.FromHours(2)),
            }));
            Assert.That(SpecificBatchSizesSetting.ParseWindows(" "), Is.Empty);
        }

        [Test]
        public void WorkTime_ParsesAndFormatsEachDay()
        {
            // Six segments give six days: a blank or malformed segment still yields an empty day
            // that prints as "", so positions keep matching days. "00:00-00:00" is a day off and
            // "00:00-24:00" is all day.
            var days = OrganizationWorkTime.ConvertWorkTime("09:00-18:30;00:00-00:00;00:00-24:00;;09:00-bad;9-18-20");
            Assert.That(days.Select(d => d.ToString()), Is.EqualTo(new[] { "09:00-18:30", "00:00-00:00", "00:00-24:00", "", "", "" }));
            Assert.That(days[0].To, Is.EqualTo(new TimeSpan(18, 30, 0)));
            Assert.That(days[1].DayOff && days[2].AllDay, Is.True);
            Assert.That(days[4].From, Is.Null);
            // Null input gives an empty result rather than an exception.
            Assert.That(OrganizationWorkTime.ConvertWorkTime(null), Is.Empty);
        }

        /// <summary>
        /// Adds one property through the two overrides, as a derived export contract would, to see
        /// how ToString treats it.
        /// </summary>
        private sealed class UserExport : CompanyExportDataContract
        {
            public string PasswordHash { get; set; }

            public override string[] GetPropertyNames() => base.GetPropertyNames().Concat(new[] { nameof(PasswordHash) }).ToArray();

            public override object GetPropertyValue(string propName) =>
                propName == nameof(PasswordHash) ? PasswordHash : base.GetPropertyValue(propName);
        }

        [Test]
        public void ExportContract_MasksSecretsAndRejectsUnknownProperties()
        {
            var export = new UserExport { Id = Guid.Empty, Revision = 4, PasswordHash = "secret" };
            // ToString is expected to list Id, Revision and then the added PasswordHash, whose
            // value is printed as four asterisks instead of its text.
            Assert.That(export.ToString(), Is.EqualTo("UserExport: Id: '00000000-0000-0000-0000-000000000000', Revision: '4', PasswordHash: '****'."));
            Assert.That(export.GetPropertyDbColumnName("Revision"), Is.EqualTo("Revision"));
            // An unknown name is expected to throw ArgumentOutOfRangeException rather than return
            // null.
            Assert.Throws<ArgumentOutOfRangeException>(() => export.GetPropertyValue("Missing"));
        }

        [Test]
        public void Nomenclature_DisplaysByTypeAndStoresModifiersCompactly()
        {
            var id = Guid.NewGuid();
            // A product shows its code in brackets after the name; a category shows the name
            // alone.
            Assert.That(new NomenclatureInfo("Tea", "12", NomenclatureInfoType.Product, NomenclatureWarningType.None, id, null, null, false).DisplayName, Is.EqualTo("Tea (12)"));
            Assert.That(new NomenclatureInfo("Drinks", "3", NomenclatureInfoType.Category, NomenclatureWarningType.None, id, null, null, false).DisplayName, Is.EqualTo("Drinks"));
            var set = new HashSet<NomenclatureInfo>
            {
                new NomenclatureInfo("Tea", "12", NomenclatureInfoType.Product, NomenclatureWarningType.None, id, null, null, false),
                new NomenclatureInfo("Tea", "12", NomenclatureInfoType.Product, NomenclatureWarningType.None, id, null, null, false),
                new NomenclatureInfo("Tea", "12", NomenclatureInfoType.Product, NomenclatureWarningType.None, id, null, null, true),
            };
            // The first two items are equal and collapse in the set, while the third differs only
            // in its last argument, so two remain.
            Assert.That(set, Has.Count.EqualTo(2));

            var empty = Stored.GroupModifierInfoStored.FromDto(new GroupModifierInfoDto { ChildModifiers = new List<ChildModifierInfoDto>(), MinAmount = 1 });
            // An empty child list is stored as null, keeping the stored form compact.
            Assert.That(empty.ChildModifiers, Is.Null);
            var child = new ChildModifierInfoDto { ModifierId = id, HideIfDefaultAmount = true, DefaultAmount = 2, MaxAmount = 3 };
            var group = Stored.GroupModifierInfoStored.FromDto(new GroupModifierInfoDto { ChildModifiers = new List<ChildModifierInfoDto> { child } });
            Assert.That(group.ChildModifiers.Single(), Is.EqualTo(Stored.ChildModifierInfoStored.FromDto(child)));
            var back = Stored.ChildModifierInfoStored.ToDto(group.ChildModifiers.Single());
            // ToDto brings back the same values, with the two optional ones as nullable.
            Assert.That((back.ModifierId, back.HideIfDefaultAmount, back.DefaultAmount, back.MaxAmount), Is.EqualTo((id, (bool?)true, (int?)2, 3)));
        }
    }
}

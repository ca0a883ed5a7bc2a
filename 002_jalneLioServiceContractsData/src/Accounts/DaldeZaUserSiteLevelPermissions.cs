/*
 * Converts between DaldeZaPermissions flag values and twelve serializable booleans, one per flag.
 * The enumerable constructor and SetFlagsFromPermissions read flags into the booleans, and
 * GetPermissions packs the booleans back into one value. Only these twelve flags survive a round
 * trip, because any other bits in the input are never stored.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;

namespace jalneLio.Service.Contracts.Data.Accounts
{

    /// <summary>
    /// Boolean view of the DaldeZaPermissions flags, one property per flag; keep all three
    /// conversion methods in step when a flag is added.
    /// </summary>
    [DataContract]
    public sealed class DaldeZaUserSiteLevelPermissions
    {
        /// <summary>
        /// The DataMembers carry no IsRequired, so a property missing from a payload stays false.
        /// </summary>
        [DataMember]
        public bool ViewReports { get; set; }
        [DataMember]
        public bool Guests { get; set; }
        [DataMember]
        public bool CreateAndEditUsers { get; set; }
        [DataMember]
        public bool PerformManualGuestsOperations { get; set; }
        [DataMember]
        public bool EditSettings { get; set; }
        [DataMember]
        public bool WorkWithSubscriptions { get; set; }
        [DataMember]
        public bool WorkWithMarketingCampaigns { get; set; }
        [DataMember]
        public bool GetEffectivenessSubscription { get; set; }
        [DataMember]
        public bool WorkWithApplicationMarket { get; set; }
        [DataMember]
        public bool ManageApplicationList { get; set; }
        [DataMember]
        public bool EditSmsProviderSettingsAsPartner { get; set; }
        [DataMember]
        public bool ViewAndEditApiLogins { get; set; }

        /// <summary>
        /// Starts with every permission false, which GetPermissions turns into
        /// DaldeZaPermissions.None.
        /// </summary>
        public DaldeZaUserSiteLevelPermissions()
        { }

        /// <summary>
        /// Unions all the given values by only ever setting properties to true. For example,
        /// [ViewReports, Guests|EditSettings] sets three properties. An empty sequence leaves
        /// everything false, duplicates change nothing, and a null sequence throws when foreach
        /// starts.
        /// </summary>
        public DaldeZaUserSiteLevelPermissions(IEnumerable<DaldeZaPermissions> permissions)
        {
            foreach (var p in permissions)
            {
                // A flag counts as present when the masked value is above zero. Any value that
                // contains the flag sets the property, even alongside other bits.
                if ((p & DaldeZaPermissions.ViewReports) > 0)
                    ViewReports = true;
                if ((p & DaldeZaPermissions.Guests) > 0)
                    Guests = true;
                if ((p & DaldeZaPermissions.CreateAndEditUsers) > 0)
                    CreateAndEditUsers = true;
                if ((p & DaldeZaPermissions.PerformManualGuestsOperations) > 0)
                    PerformManualGuestsOperations = true;
                if ((p & DaldeZaPermissions.EditSettings) > 0)
                    EditSettings = true;
                if ((p & DaldeZaPermissions.WorkWithSubscriptions) > 0)
                    WorkWithSubscriptions = true;
                if ((p & DaldeZaPermissions.WorkWithMarketingCampaigns) > 0)
                    WorkWithMarketingCampaigns = true;
                if ((p & DaldeZaPermissions.GetEffectivenessSubscription) > 0)
                    GetEffectivenessSubscription = true;
                if ((p & DaldeZaPermissions.WorkWithApplicationMarket) > 0)
                    WorkWithApplicationMarket = true;
                if ((p & DaldeZaPermissions.ManageApplicationList) > 0)
                    ManageApplicationList = true;
                if ((p & DaldeZaPermissions.EditSmsProviderSettingsAsPartner) > 0)
                    EditSmsProviderSettingsAsPartner = true;
                if ((p & DaldeZaPermissions.ViewAndEditApiLogins) > 0)
                    ViewAndEditApiLogins = true;
            }
        }

        /// <summary>
        /// Unlike the enumerable constructor, this overwrites all twelve properties from one value,
        /// so it can also clear permissions set earlier. Passing None turns everything off.
        /// </summary>
        public void SetFlagsFromPermissions(DaldeZaPermissions permissions)
        {
            ViewReports = (permissions & DaldeZaPermissions.ViewReports) > 0;
            Guests = (permissions & DaldeZaPermissions.Guests) > 0;
            CreateAndEditUsers = (permissions & DaldeZaPermissions.CreateAndEditUsers) > 0;
            PerformManualGuestsOperations = (permissions & DaldeZaPermissions.PerformManualGuestsOperations) > 0;
            EditSettings = (permissions & DaldeZaPermissions.EditSettings) > 0;
            WorkWithSubscriptions = (permissions & DaldeZaPermissions.WorkWithSubscriptions) > 0;
            WorkWithMarketingCampaigns = (permissions & DaldeZaPermissions.WorkWithMarketingCampaigns) > 0;
            GetEffectivenessSubscription = (permissions & DaldeZaPermissions.GetEffectivenessSubscription) > 0;
            WorkWithApplicationMarket = (permissions & DaldeZaPermissions.WorkWithApplicationMarket) > 0;
            ManageApplicationList = (permissions & DaldeZaPermissions.ManageApplicationList) > 0;
            EditSmsProviderSettingsAsPartner = (permissions & DaldeZaPermissions.EditSmsProviderSettingsAsPartner) > 0;
            ViewAndEditApiLogins = (permissions & DaldeZaPermissions.ViewAndEditApiLogins) > 0;
        }

        /// <summary>
        /// Builds the result from None and ORs in one flag per true property. For example,
        /// ViewReports and Guests set gives ViewReports|Guests. After SetFlagsFromPermissions(p),
        /// this returns p limited to these twelve flags.
        /// </summary>
        public DaldeZaPermissions GetPermissions()
        {
            var result = DaldeZaPermissions.None;
            if (ViewReports) result |= DaldeZaPermissions.ViewReports;
            if (Guests) result |= DaldeZaPermissions.Guests;
            if (CreateAndEditUsers) result |= DaldeZaPermissions.CreateAndEditUsers;
            if (PerformManualGuestsOperations) result |= DaldeZaPermissions.PerformManualGuestsOperations;
            if (EditSettings) result |= DaldeZaPermissions.EditSettings;
            if (WorkWithSubscriptions) result |= DaldeZaPermissions.WorkWithSubscriptions;
            if (WorkWithMarketingCampaigns) result |= DaldeZaPermissions.WorkWithMarketingCampaigns;
            if (GetEffectivenessSubscription) result |= DaldeZaPermissions.GetEffectivenessSubscription;
            if (WorkWithApplicationMarket) result |= DaldeZaPermissions.WorkWithApplicationMarket;
            if (ManageApplicationList) result |= DaldeZaPermissions.ManageApplicationList;
            if (EditSmsProviderSettingsAsPartner) result |= DaldeZaPermissions.EditSmsProviderSettingsAsPartner;
            if (ViewAndEditApiLogins) result |= DaldeZaPermissions.ViewAndEditApiLogins;
            return result;
        }
    }
}

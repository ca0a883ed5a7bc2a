/*
 * Provides the address-picking search popup over IAddressModel items, choosing between two model
 * variants and two custom-button variants from the factories. The isSearchLineHidden flag decides
 * both choices, so CreateSearchModel and GetSearchCustomButtonController always pick matching
 * variants. CreateSearchResult turns each match into a result item that shows the address's
 * StringView. The short constructor leaves every flag false and the strings and customer null, so
 * it always takes the plain string-search path.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Search;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal class AddressModelSearchState: SearchState<IAddressModel, StringSearchModel<IAddressModel>>
    {
        /// <summary>
        /// Number of result columns, passed to both factory variants so the layout does not depend
        /// on which path is taken.
        /// </summary>
        private const int AddressSearchColumnsCount = 2;

        private readonly string title;
        private readonly ICustomerModel customer;
        private readonly string customButtonTitle;
        private readonly bool isVisibleEditButton;
        private readonly bool isSearchLineHidden;
        private readonly bool isVisibleItemEditButton;
        /// <summary>
        /// Read only on the hidden-search-line path; the plain string-search path ignores it.
        /// </summary>
        private readonly bool isManuallySearch;

        /// <summary>
        /// Sets only the base. Title, customer and customButtonTitle stay null and all flags stay
        /// false, so the plain path with localized captions is used.
        /// </summary>
        public AddressModelSearchState(IEnumerable<IAddressModel> addressesSource, 
            SearchAlgorithm<IAddressModel> searchAlgorithmFreezed,
            Func<StringSearchModel<IAddressModel>, string> getStringSearchDetailedView) :
             base(addressesSource, searchAlgorithmFreezed, getStringSearchDetailedView, false, string.Empty, SearchCustomersType.All)
        {
        }

        /// <summary>
        /// Forwards isAsyncExternalAddressSearch to the base and keeps the remaining settings for
        /// CreateSearchModel and GetSearchCustomButtonController.
        /// </summary>
        public AddressModelSearchState(IEnumerable<IAddressModel> addresses, SearchAlgorithm<IAddressModel> searchAlgorithmFreezed,
            string title, ICustomerModel customer, string customButtonTitle, Func<StringSearchModel<IAddressModel>, string> getStringSearchDetailedView, 
            bool isVisibleEditButton, bool isSearchLineHidden, bool isVisibleItemEditButton, bool isManuallySearch, bool isAsyncExternalAddressSearch)
            : base(addresses, searchAlgorithmFreezed, getStringSearchDetailedView, "", isAsyncExternalAddressSearch)
        {
            this.title = title;
            this.customer = customer;
            this.isVisibleEditButton = isVisibleEditButton;
            this.isVisibleItemEditButton = isVisibleItemEditButton;
            this.isSearchLineHidden = isSearchLineHidden;
            this.isManuallySearch = isManuallySearch;
            this.customButtonTitle = customButtonTitle;
        }

        protected override IStringSearchModel<IAddressModel, StringSearchModel<IAddressModel>> CreateSearchModel(IEnumerable<IAddressModel> itemsSource,
            SearchAlgorithm<IAddressModel> algorithm, Func<StringSearchModel<IAddressModel>, string> getStringSearchDetailedInfo)
        {
            // With the search line hidden, the caller's title, customer, button caption and item
            // flags are used. Otherwise they are all ignored in favour of the localized choose and
            // create-new captions.
            if (isSearchLineHidden)
            {
                return ModelFactory.GetAddressSearchRuDaData(itemsSource, algorithm, true, true, getStringSearchDetailedInfo,
                    CreateSearchResult, title, customer, customButtonTitle, AddressSearchColumnsCount, 
                    null, isVisibleEditButton, false, false, false, isSearchLineHidden, 
                    isVisibleItemEditButton, isManuallySearch);
            }
            return ModelFactory.GetStringSearch(itemsSource, algorithm, true, true, getStringSearchDetailedInfo, CreateSearchResult,
                Localization.Resources.BrdLocalResources.ChooseAddress, Localization.Resources.BrdLocalResources.CreateNewAddress, AddressSearchColumnsCount, null, false, false, false, true, true);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IAddressModel, StringSearchModel<IAddressModel>> model, IUpdatableSearchController updatableController)
        {
            if (isSearchLineHidden)
                return ControllerFactory.GetAddressesSearchCustomButtonRuDaData(popup, model);

            return ControllerFactory.GetAddressesSearchCustomButton(popup, model);
        }

        private static StringSearchModel<IAddressModel> CreateSearchResult(SearchMatches<IAddressModel> matches)
        {
            return ModelFactory.GetSearchResultItem(matches, address => address.StringView, false);
        }
    }
}

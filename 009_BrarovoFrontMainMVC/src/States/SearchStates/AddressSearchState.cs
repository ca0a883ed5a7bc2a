/*
 * Provides the search popup for picking an IAddress, always building the model through
 * GetAddressSearchRuDaData and the custom button through
 * GetAddressesSearchCustomButtonNewRuDaData. Unlike the model-based address search,
 * isSearchLineHidden does not switch variants here; it is only passed into the model factory.
 * Matches become AddressSearchModel instances rather than generic result items.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Search;
using Brarovo.Data;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class AddressSearchState : SearchState<IAddress, StringSearchModel<IAddress>>
    {
        private const int AddressSearchColumnsCount = 2;

        private readonly string title;
        private readonly ICustomerModel customer;
        private readonly string customButtonTitle;
        private readonly bool isVisibleEditButton;
        private readonly bool isSearchLineHidden;
        private readonly bool isVisibleItemEditButton;

        /// <summary>
        /// Always passes true as the last base argument. The other constructor arguments are only
        /// stored for CreateSearchModel.
        /// </summary>
        public AddressSearchState(IEnumerable<IAddress> addresses, SearchAlgorithm<IAddress> searchAlgorithmFreezed,
            string title, ICustomerModel customer, string customButtonTitle, 
            System.Func<StringSearchModel<IAddress>, string> getStringSearchDetailedView, bool isVisibleEditButton, 
            bool isSearchLineHidden, bool isVisibleItemEditButton)
            : base(addresses, searchAlgorithmFreezed, getStringSearchDetailedView, "", true)
        {
            this.title = title;
            this.customer = customer;
            this.isVisibleEditButton = isVisibleEditButton;
            this.isVisibleItemEditButton = isVisibleItemEditButton;
            this.isSearchLineHidden = isSearchLineHidden;
            this.customButtonTitle = customButtonTitle;
        }

        /// <summary>
        /// One factory call serves both hidden and visible search lines. isSearchLineHidden and the
        /// edit-button flags travel as arguments, and the column count of two fixes the layout.
        /// </summary>
        protected override IStringSearchModel<IAddress, StringSearchModel<IAddress>> CreateSearchModel(IEnumerable<IAddress> itemsSource, SearchAlgorithm<IAddress> searchAlgorithm,
            System.Func<StringSearchModel<IAddress>, string> getStringSearchDetailedInfo)
        {
            return ModelFactory.GetAddressSearchRuDaData(itemsSource, searchAlgorithm, true, true, 
                getStringSearchDetailedInfo, CreateSearchResult, 
                title, customer, this.customButtonTitle, AddressSearchColumnsCount, null, isVisibleEditButton, false, false, 
                false, isSearchLineHidden, isVisibleItemEditButton);
        }

        protected override System.IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IAddress, StringSearchModel<IAddress>> model, IUpdatableSearchController updatableController)
        {
            return ControllerFactory.GetAddressesSearchCustomButtonNewRuDaData(popup, model);
        }

        /// <summary>
        /// Used as the result factory, so every match set is wrapped in an AddressSearchModel,
        /// which must therefore be a StringSearchModel&lt;IAddress&gt;.
        /// </summary>
        private static AddressSearchModel CreateSearchResult(SearchMatches<IAddress> matches)
        {
            return new AddressSearchModel(matches);
        }
    }
}

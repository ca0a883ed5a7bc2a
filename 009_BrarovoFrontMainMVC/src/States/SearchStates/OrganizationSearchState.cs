/*
 * Searches organizations asynchronously in a popup, starting from a search string the caller
 * supplies, and flags rows whose customer id is in a given set. The constructor gives the base an
 * empty item list, turns async search on and sets the Organizations customer type, so the base
 * picks the async string search controller. CreateSearchModel passes the skip button visibility,
 * an offline button, an add-with-dialog button and an optional row filter into the model.
 * CreateSearchResult checks the highlight set to mark each row.
 */
namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brarovo.CashServer.Services.Data;
    using Brarovo.Data;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search.Generic;
    using Brarovo.Front.Controllers.Core.Interfaces;
    using Brarovo.Front.Controllers.Interfaces;
    using Brarovo.Front.Localization.Resources;
    using Brarovo.Framework.Common.Search;
    using Brarovo.CashServer.Services.Search;
    using Brarovo.Data.Properties;

    internal sealed class OrganizationSearchState : SearchState<Brarovo.CashServer.Services.Data.ICustomerEntity, Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search.StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>>
    {
        /// <summary>
        /// Ids of customers to show highlighted. It is required because CreateSearchResult calls
        /// Contains on it for every match.
        /// </summary>
        private readonly ISet<Guid> highlightedCustomerIds;
        private readonly bool isVisibleSkipButton;

        /// <summary>
        /// Optional row filter that is forwarded to the model factory; it is not null-checked here.
        /// </summary>
        private readonly Func<StringSearchModel<ICustomerEntity>, bool> whereFunc;

        public OrganizationSearchState(
            SearchAlgorithm<Brarovo.CashServer.Services.Data.ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>, string> getStringSearchDetailedInfo,
            string searchString, 
            ISet<Guid> highlightedCustomerIds,
            bool isVisibleSkipButton,
            Func<StringSearchModel<ICustomerEntity>, bool> whereFunc)
            : base(Enumerable.Empty<ICustomerEntity>(), searchAlgorithmFreezed, getStringSearchDetailedInfo, true, searchString, SearchCustomersType.Organizations)
        {
            if (highlightedCustomerIds == null)
            {
                throw new ArgumentNullException("highlightedCustomerIds");
            }

            this.highlightedCustomerIds = highlightedCustomerIds;
            this.isVisibleSkipButton = isVisibleSkipButton;

            this.whereFunc = whereFunc;
        }

        protected override IStringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity, StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>> CreateSearchModel(IEnumerable<Brarovo.CashServer.Services.Data.ICustomerEntity> itemsSource, SearchAlgorithm<Brarovo.CashServer.Services.Data.ICustomerEntity> searchAlgorithm, Func<StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>, string> getStringSearchDetailedInfo)
        {
            // Named arguments set the button flags explicitly. The two leading booleans are true
            // then false, the reverse of the choice-list states, which pass false then true.
            return ViewState.ModelFactory.GetStringSearch(
                itemsSource
                , searchAlgorithm
                , true
                , false
                , getStringSearchDetailedInfo
                , this.CreateSearchResult
                , BrdLocalResources.Organizations
                , BrdLocalResources.NewOrganization
                , isVisibleSkipButton: this.isVisibleSkipButton
                , isVisibleOfflineButton: true
                , isAddButtonWithDialog: true
                , whereFunc: whereFunc);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity, StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>> model, IUpdatableSearchController updatableController)
        {
            // Uses the customer search button controller; the updatable controller is not passed
            // on.
            return ViewState.ControllerFactory.GetCustomerSearchCustomButton(popup, model);
        }

        private StringSearchModel<ICustomerEntity> CreateSearchResult(SearchMatches<ICustomerEntity> matches)
        {
            // This is an instance method, unlike its static counterparts, because it reads the
            // highlight set. For example, if the set holds the id of a matched customer, that row
            // is built with isHighlighted true; any other id gives false.
            bool isHighlighted = this.highlightedCustomerIds.Contains(matches.Object.Id);
            return ViewState.ModelFactory.GetSearchResultItem(matches, customer => customer.Name, isHighlighted);
        }
    }
}

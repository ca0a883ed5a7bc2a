/*
 * Searches organizations asynchronously like the plain organization search, but without
 * highlighting. Its custom button controller also receives the updatable search controller. The
 * base gets an empty item list, async search, the caller's initial string and the Organizations
 * customer type. CreateSearchModel passes a longer positional argument list that ends with the
 * optional row filter.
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

    internal sealed class OrganizationSearchWithEditState : SearchState<Brarovo.CashServer.Services.Data.ICustomerEntity, Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search.StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>>
    {
        /// <summary>
        /// Optional row filter, passed as the last positional argument to the model factory; it is
        /// not null-checked.
        /// </summary>
        private readonly Func<StringSearchModel<ICustomerEntity>, bool> whereFunc;

        public OrganizationSearchWithEditState(
            SearchAlgorithm<Brarovo.CashServer.Services.Data.ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>, string> getStringSearchDetailedInfo,
            string searchString,
            Func<StringSearchModel<ICustomerEntity>, bool> whereFunc)
            : base(Enumerable.Empty<ICustomerEntity>(), searchAlgorithmFreezed, getStringSearchDetailedInfo, true, searchString, SearchCustomersType.Organizations)
        {
            this.whereFunc = whereFunc;
        }

        protected override IStringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity, StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>> CreateSearchModel(IEnumerable<Brarovo.CashServer.Services.Data.ICustomerEntity> itemsSource, SearchAlgorithm<Brarovo.CashServer.Services.Data.ICustomerEntity> searchAlgorithm, Func<StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>, string> getStringSearchDetailedInfo)
        {
            // The arguments after the title and the add label are positional, so their order must
            // match the factory overload exactly. Inserting or moving one shifts every later flag
            // onto the wrong parameter.
            return ViewState.ModelFactory.GetStringSearch(
                itemsSource
                , searchAlgorithm
                , true
                , false
                , getStringSearchDetailedInfo
                , CreateSearchResult
                , BrdLocalResources.Organizations
                , BrdLocalResources.NewOrganization
                , null
                , true
                , false
                , true
                , true
                , false
                , whereFunc);

        }

        protected override IDisposable GetSearchCustomButtonController(IPopup loopItemControl, IStringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity, StringSearchModel<Brarovo.CashServer.Services.Data.ICustomerEntity>> model, IUpdatableSearchController updatableController)
        {
            // This is the only state in this set that hands updatableController to its button
            // controller. The base passes in the search controller it has just created and
            // initialized.
            return ViewState.ControllerFactory.GetOrganizationSearchWithEditCustomButton(loopItemControl, model, updatableController);
        }

        private static StringSearchModel<ICustomerEntity> CreateSearchResult(SearchMatches<ICustomerEntity> matches)
        {
            // Rows show the customer Name and are never highlighted.
            return ViewState.ModelFactory.GetSearchResultItem(matches, customer => customer.Name, false);
        }
    }
}

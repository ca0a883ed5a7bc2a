/*
 * Shows a synchronous pick-list of marketing sources in a popup and marks an already chosen source
 * once the list is open. The base search state builds the model through CreateSearchModel and gets
 * the button controller from GetSearchCustomButtonController. Enter then adds the preselection on
 * top of the base setup.
 */
namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    using System;
    using System.Collections.Generic;

    using Brarovo.CashServer.Services.Data;
    using Brarovo.Data;
    using Brarovo.Data.Properties;
    using Brarovo.Framework.Common.Search;
    using Brarovo.Front.Common.Ui.MvcFramework;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
    using Brarovo.Front.Controllers.Core.Interfaces;
    using Brarovo.Front.Controllers.Interfaces;
    using Brarovo.Front.Localization.Resources;
    using Brarovo.CashServer.Services.Search;

    using IMarketingSource = Brarovo.CashServer.Services.Data.IMarketingSource;

    internal sealed class MarketingSourceSearchState : SearchState<IMarketingSource, StringSearchModel<IMarketingSource>>
    {
        /// <summary>
        /// Source to preselect when the popup opens; null means nothing is preselected.
        /// </summary>
        private readonly IMarketingSource selectedSource;

        /// <summary>
        /// Passing false for isAsyncSearch, an empty initial search string and NoCustomers makes
        /// the base pick the synchronous string search controller over the given list.
        /// </summary>
        public MarketingSourceSearchState(IEnumerable<IMarketingSource> itemsSource, SearchAlgorithm<IMarketingSource> searchAlgorithmFreezed, Func<StringSearchModel<IMarketingSource>, string> getStringSearchDetailedInfo, IMarketingSource selectedSource)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false, string.Empty, SearchCustomersType.NoCustomers)
        {
            this.selectedSource = selectedSource;
        }

        protected override IStringSearchModel<IMarketingSource, StringSearchModel<IMarketingSource>> CreateSearchModel(IEnumerable<IMarketingSource> itemsSource, SearchAlgorithm<IMarketingSource> searchAlgorithm, Func<StringSearchModel<IMarketingSource>, string> getStringSearchDetailedInfo)
        {
            // The title and the unset label come from localized resources, and CreateSearchResult
            // turns each match into a list row.
            return ViewState.ModelFactory.GetStringSearch(itemsSource
                    , searchAlgorithm
                    , false
                    , true
                    , getStringSearchDetailedInfo
                    , CreateSearchResult
                    , Resources.ChooseMarketingSource
                    , CommonUILocalResources.UnsetU);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IMarketingSource, StringSearchModel<IMarketingSource>> model, IUpdatableSearchController updatableController)
        {
            return ViewState.ControllerFactory.GetMarketingSourceSearchCustomButton(popup, model);
        }

        private static StringSearchModel<IMarketingSource> CreateSearchResult(SearchMatches<IMarketingSource> matches)
        {
            // Each match is shown by its Name and is never highlighted.
            return ViewState.ModelFactory.GetSearchResultItem(matches, ms => ms.Name, false);
        }

        public override View Enter(IPopup popup)
        {
            // The base call must run first because it creates and assigns Model; until it returns,
            // Model is still null and SelectIfMatched could not be called on it.
            var result = base.Enter(popup);
            if (this.selectedSource is not null)
            {
                this.Model.SelectIfMatched(this.selectedSource);
            }

            return result;
        }
    }
}

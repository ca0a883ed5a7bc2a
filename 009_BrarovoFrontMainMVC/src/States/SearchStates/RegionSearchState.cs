/*
 * Lets the user pick a region from a given list in a popup using synchronous search, and can
 * preselect a region when the popup opens. The base builds the model through CreateSearchModel and
 * the buttons through GetSearchCustomButtonController. Enter then applies the preselection.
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

    internal sealed class RegionSearchState : SearchState<IRegion, StringSearchModel<IRegion>>
    {
        /// <summary>
        /// Region to select on entry; null means no preselection.
        /// </summary>
        private readonly IRegion initiallySelectedRegion;

        /// <summary>
        /// An empty initial search, no async search and NoCustomers make the base use the
        /// synchronous controller over itemsSource, which must be non-null.
        /// </summary>
        public RegionSearchState(IEnumerable<IRegion> itemsSource, SearchAlgorithm<IRegion> searchAlgorithmFreezed, Func<StringSearchModel<IRegion>, string> getStringSearchDetailedInfo, IRegion initiallySelectedRegion)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false, string.Empty, SearchCustomersType.NoCustomers)
        {
            this.initiallySelectedRegion = initiallySelectedRegion;
        }

        protected override IStringSearchModel<IRegion, StringSearchModel<IRegion>> CreateSearchModel(IEnumerable<IRegion> itemsSource, SearchAlgorithm<IRegion> searchAlgorithm, Func<StringSearchModel<IRegion>, string> getStringSearchDetailedInfo)
        {
            return ViewState.ModelFactory.GetStringSearch(itemsSource
                    , searchAlgorithm
                    , false
                    , true
                    , getStringSearchDetailedInfo
                    , CreateSearchResult
                    , BrdLocalResources.ChooseRegion
                    , CommonUILocalResources.UnsetU);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IRegion, StringSearchModel<IRegion>> model, IUpdatableSearchController updatableController)
        {
            return ViewState.ControllerFactory.GetRegionsSearchCustomButton(popup, model);
        }

        private static StringSearchModel<IRegion> CreateSearchResult(SearchMatches<IRegion> matches)
        {
            // Rows are labeled by the region Name, and none is highlighted.
            return ViewState.ModelFactory.GetSearchResultItem(matches, region => region.Name, false);
        }

        public override View Enter(IPopup popup)
        {
            // This must run before the selection step: base Enter assigns Model and sets its
            // search string, so Model is null until it returns.
            var result = base.Enter(popup);
            if (this.initiallySelectedRegion is not null)
            {
                // The selection happens after the view has been built but before it is returned to
                // the caller.
                this.Model.SelectIfMatched(this.initiallySelectedRegion);
            }

            return result;
        }
    }
}

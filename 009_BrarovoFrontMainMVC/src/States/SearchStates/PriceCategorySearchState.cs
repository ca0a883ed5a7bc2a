/*
 * Offers a synchronous choice of client price categories in a popup, with an empty starting search
 * and no preselection. The base search state calls CreateSearchModel to build the model over the
 * supplied categories and uses CreateSearchResult to turn each match into a row. It takes the
 * button controller from GetSearchCustomButtonController.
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

    internal sealed class PriceCategorySearchState : SearchState<IClientPriceCategory, StringSearchModel<IClientPriceCategory>>
    {
        /// <summary>
        /// False for isAsyncSearch and NoCustomers make the base use the synchronous string search
        /// controller. The categories must be non-null, or the base constructor throws.
        /// </summary>
        public PriceCategorySearchState(IEnumerable<IClientPriceCategory> itemsSource, SearchAlgorithm<IClientPriceCategory> searchAlgorithmFreezed, Func<StringSearchModel<IClientPriceCategory>, string> getStringSearchDetailedInfo)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false, string.Empty, SearchCustomersType.NoCustomers)
        {
        }

        private static StringSearchModel<IClientPriceCategory> CreateSearchResult(SearchMatches<IClientPriceCategory> matches)
        {
            // Each match is labeled with its Name and is never highlighted.
            return ViewState.ModelFactory.GetSearchResultItem(matches, customerDiscountCard => customerDiscountCard.Name, false);
        }

        protected override IStringSearchModel<IClientPriceCategory, StringSearchModel<IClientPriceCategory>> CreateSearchModel(IEnumerable<IClientPriceCategory> itemsSource, SearchAlgorithm<IClientPriceCategory> searchAlgorithm, Func<StringSearchModel<IClientPriceCategory>, string> getStringSearchDetailedInfo)
        {
            // The title asks for a price category, and the last label is the localized unset text,
            // as in the other choice-list states.
            return ViewState.ModelFactory.GetStringSearch(itemsSource
                    , searchAlgorithm
                    , false
                    , true
                    , getStringSearchDetailedInfo
                    , CreateSearchResult
                    , BrdLocalResources.ChoosePriceCategory
                    , CommonUILocalResources.UnsetU);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup loopItemControl, IStringSearchModel<IClientPriceCategory, StringSearchModel<IClientPriceCategory>> model, IUpdatableSearchController updatableController)
        {
            // Returns a price category button controller; the base falls back to its default
            // button only if this returns null.
            return ViewState.ControllerFactory.GetPriceCategorysSearchCustomButton(loopItemControl, model);
        }
    }
}

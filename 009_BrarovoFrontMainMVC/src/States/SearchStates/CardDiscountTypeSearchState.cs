/*
 * Provides a popup for choosing a card discount type from a list. The work is split between the
 * SearchState base class and three hooks: CreateSearchModel builds the string search model,
 * CreateSearchResult turns each match into a row labelled with the type's Name, and
 * GetSearchCustomButtonController supplies the controller for the custom button.
 */
using System;
using System.Collections.Generic;

using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class CardDiscountTypeSearchState : SearchState<ICardDiscountType, StringSearchModel<ICardDiscountType>>
    {
        #region State implementation

        /// <summary>
        /// All arguments go straight to the base constructor, with false as its fourth argument;
        /// nothing is checked here.
        /// </summary>
        public CardDiscountTypeSearchState(IEnumerable<ICardDiscountType> itemsSource, SearchAlgorithm<ICardDiscountType> searchAlgorithmFreezed, Func<StringSearchModel<ICardDiscountType>, string> getStringSearchDetailedInfo)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false)
        {
        }

        #region Overrides of SearchState<ICardDiscountType, StringSearchModel<ICardDiscountType>>

        /// <summary>
        /// Static because it needs only the match; the displayed text is the discount type's Name.
        /// </summary>
        private static StringSearchModel<ICardDiscountType> CreateSearchResult(SearchMatches<ICardDiscountType> matches)
        {
            return ViewState.ModelFactory.GetSearchResultItem(matches, customerDiscountCard => customerDiscountCard.Name, false);
        }

        /// <summary>
        /// Beyond the base inputs, this adds the choose-type title, CommonUILocalResources.UnsetU
        /// as an extra label and needAlwaysShowSearchDetailedInfo set to true.
        /// </summary>
        protected override IStringSearchModel<ICardDiscountType, StringSearchModel<ICardDiscountType>> CreateSearchModel(IEnumerable<ICardDiscountType> itemsSource, SearchAlgorithm<ICardDiscountType> searchAlgorithm, Func<StringSearchModel<ICardDiscountType>, string> getStringSearchDetailedInfo)
        {
            return ViewState.ModelFactory.GetStringSearch(itemsSource, searchAlgorithm, false, true, getStringSearchDetailedInfo, CreateSearchResult,
                BrdLocalResources.ChooseCardDiscountType,
                CommonUILocalResources.UnsetU,
                needAlwaysShowSearchDetailedInfo: true);
        }

        /// <summary>
        /// The updatableController argument is ignored; only the popup and model are used to build
        /// the button controller.
        /// </summary>
        protected override IDisposable GetSearchCustomButtonController(IPopup loopItemControl, IStringSearchModel<ICardDiscountType, StringSearchModel<ICardDiscountType>> model, IUpdatableSearchController updatableController)
        {
            return ViewState.ControllerFactory.GetCardDiscountTypeSearchCustomButton(loopItemControl, model);
        }

        #endregion

        #endregion
    }
}

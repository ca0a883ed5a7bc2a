/*
 * Provides a city chooser popup built on SearchState. CreateSearchModel and CreateSearchResult
 * produce a search over the city list, with each row labelled by the city's Name.
 * GetSearchCustomButtonController supplies the custom button's controller. When a city is passed
 * to the constructor, Enter adds a step after the base setup, handing that city to the model to be
 * selected.
 */
using System;
using System.Collections.Generic;

using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class CitySearchState : SearchState<ICity, StringSearchModel<ICity>>
    {
        /// <summary>
        /// May be null, in which case Enter makes no selection.
        /// </summary>
        private readonly ICity selectedCity;

        #region State implementation

        /// <summary>
        /// Apart from selectedCity, all arguments go to the base constructor unchanged, with false
        /// as the fourth argument.
        /// </summary>
        public CitySearchState(IEnumerable<ICity> itemsSource, SearchAlgorithm<ICity> searchAlgorithmFreezed, Func<StringSearchModel<ICity>, string> getStringSearchDetailedInfo, ICity selectedCity)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false)
        {
            this.selectedCity = selectedCity;
        }

        #region Overrides of SearchState<ICity, StringSearchModel<ICity>>

        /// <summary>
        /// Unlike the card discount type search, no extra label is passed here; only the title and
        /// needAlwaysShowSearchDetailedInfo set to true are added.
        /// </summary>
        protected override IStringSearchModel<ICity, StringSearchModel<ICity>> CreateSearchModel(IEnumerable<ICity> itemsSource, SearchAlgorithm<ICity> searchAlgorithm, Func<StringSearchModel<ICity>, string> getStringSearchDetailedInfo)
        {
            return ViewState.ModelFactory.GetStringSearch(itemsSource, searchAlgorithm, false, true, getStringSearchDetailedInfo, CreateSearchResult,
                BrdLocalResources.ChooseCity,
                needAlwaysShowSearchDetailedInfo: true);
        }

        /// <summary>
        /// Only the popup and model are used; updatableController is ignored.
        /// </summary>
        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<ICity, StringSearchModel<ICity>> model, IUpdatableSearchController updatableController)
        {
            return ViewState.ControllerFactory.GetCitiesSearchCustomButton(popup, model);
        }

        private static StringSearchModel<ICity> CreateSearchResult(SearchMatches<ICity> matches)
        {
            return ViewState.ModelFactory.GetSearchResultItem(matches, city => city.Name, false);
        }

        #endregion

        #region Overrides of PopupState

        public override View Enter(IPopup popup)
        {
            // The base setup runs first, and its view is returned unchanged; the selection below
            // is applied to Model afterwards.
            var view = base.Enter(popup);

            if (selectedCity != null)
            {
                Model.SelectIfMatched(selectedCity);
            }

            return view;
        }

        #endregion

        #endregion
    }
}

/*
 * Searches delivery-zone address bindings taken from a caller-supplied source and an initial
 * search string. It shows only the first result and shows the search string. Each match becomes a
 * DeliveryZoneSearchModel, wrapped directly with no hiding or filtering. The title depends on
 * whether the license allows the UAE addressing system regional feature. No custom-button
 * controller is made.
 */
using System;
using System.Collections.Generic;
using Brarovo.Data;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Model.Deliveries;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
	internal sealed class DeliveryZoneSearchState : SearchState<IDeliveryZoneAddressBindingModel, DeliveryZoneSearchModel>
	{
		public DeliveryZoneSearchState(IEnumerable<IDeliveryZoneAddressBindingModel> itemsSource,
			SearchAlgorithm<IDeliveryZoneAddressBindingModel> searchAlgorithmFreezed,
			Func<StringSearchModel<IDeliveryZoneAddressBindingModel>, string> getStringSearchDetailedInfo,
			string initialSearchString) :
			base(itemsSource, searchAlgorithmFreezed, to => getStringSearchDetailedInfo(to), false, initialSearchString)
		{
		}

		protected override IStringSearchModel<IDeliveryZoneAddressBindingModel, DeliveryZoneSearchModel> CreateSearchModel(
			IEnumerable<IDeliveryZoneAddressBindingModel> itemsSource, SearchAlgorithm<IDeliveryZoneAddressBindingModel> searchAlgorithm,
			Func<DeliveryZoneSearchModel, string> getStringSearchDetailedInfo)
		{
			// When the UAE addressing regional feature is allowed, the title is the UAE street
			// choice. Otherwise it is the index-and-street choice. The check runs each time a
			// model is created.
			var title = ViewState.Services.License.IsRegionalFeatureAllowed(RegionalFeatureId.UAE_ADDRESSING_SYSTEM) ? Localization.Resources.BrdLocalResources.ChooseUaeStreet : Localization.Resources.BrdLocalResources.ChooseIndexAndStreet;

			// The card-number filter is off and there is no new-customer button title. Match words
			// are not highlighted.
			return ViewState.ModelFactory.GetStringSearch(itemsSource, searchAlgorithm, useCreditCardNumbersFilter: false, showOnlyFirstSearchResult: true, getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: title,
				newCustomerButtonTitle: null,
				loopItemsSource: null,
				isVisibleSkipButton: false,
				reloadButtonVisible: false,
				highlightMatchFirstWord: false,
				showSearchString: true);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IDeliveryZoneAddressBindingModel, DeliveryZoneSearchModel> model, IUpdatableSearchController updatableController)
		{
			// Every call returns null, so this search has no custom-button controller.
			return null;
		}

		private DeliveryZoneSearchModel CreateSearchResult(SearchMatches<IDeliveryZoneAddressBindingModel> matches)
		{
			// Each match is wrapped as it is, so every item the factory builds carries the full
			// match data.
			return new DeliveryZoneSearchModel(matches);
		}
	}
}

/*
 * Sets up a search over customer discount cards that filters by card numbers, shows only the first
 * result and refuses cards owned by listed customers. The constructor hands the source, algorithm
 * and detail formatter to the base state and keeps the excluded ids. CreateSearchModel gives the
 * model factory CreateSearchResult as the builder for each match, plus a tail filter on the card's
 * counteragent name. CreateSearchResult returns null for cards whose customer is excluded, and
 * otherwise returns an item labelled with the card's name and surname.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Entities;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Search;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
	internal sealed class CustomerDiscountCardSearchState :
		SearchState<CustomerDiscountCard,
			StringSearchModel<CustomerDiscountCard>>
	{
		/// <summary>
		/// Ids of customers whose cards get no result item. CreateSearchResult calls Contains on
		/// this array with no null check, so it must be non-null whenever a matched card has a
		/// customer. An empty array excludes nothing.
		/// </summary>
		private readonly Guid[] excludeCustomerIds;

		public CustomerDiscountCardSearchState(IEnumerable<CustomerDiscountCard> itemsSource,
										SearchAlgorithm<CustomerDiscountCard> searchAlgorithmFreezed,
										Func<StringSearchModel<CustomerDiscountCard>, string> getStringSearchDetailedInfo,
										Guid[] excludeCustomerIds)
			: base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, true)
		{
			this.excludeCustomerIds = excludeCustomerIds;
		}

		protected override IStringSearchModel<CustomerDiscountCard, StringSearchModel<CustomerDiscountCard>> CreateSearchModel(IEnumerable<CustomerDiscountCard> itemsSource,
			SearchAlgorithm<CustomerDiscountCard> searchAlgorithm, Func<StringSearchModel<CustomerDiscountCard>, string> getStringSearchDetailedInfo)
		{
			// Keeps only results whose card has no counteragent name. For example, a card with
			// CounteragentName null passes this filter, and a card with any name set fails it.
			Func<StringSearchModel<CustomerDiscountCard>, bool> whereFunc = c => c.Matches.Object.CounteragentName == null;

			// Only the first result is shown. The skip and reload buttons are hidden, and no loop
			// items or query filter are given.
			return ViewState.ModelFactory.GetStringSearch<CustomerDiscountCard, StringSearchModel<CustomerDiscountCard>>(itemsSource, searchAlgorithm, useCreditCardNumbersFilter: true, showOnlyFirstSearchResult: true, getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: Localization.Resources.BrdLocalResources.Customers,
				newCustomerButtonTitle: Localization.Resources.BrdLocalResources.NewCustomer,
				loopItemsSource: null, isVisibleSkipButton: false, reloadButtonVisible: false, highlightMatchFirstWord: true, whereTailFilter: whereFunc, searchQueryFilter: null, loopItemTag: null);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup loopItemControl, IStringSearchModel<CustomerDiscountCard, StringSearchModel<CustomerDiscountCard>> model, IUpdatableSearchController updatableController)
		{
			return ViewState.ControllerFactory.GetCustomerDiscountCardSearchCustomButton(loopItemControl, model);
		}

		private StringSearchModel<CustomerDiscountCard> CreateSearchResult(SearchMatches<CustomerDiscountCard> matches)
		{
			// Customer is checked first, so a card without a customer is never excluded. For
			// example, a card whose Customer.Id is in excludeCustomerIds yields null instead of an
			// item.
			if (matches.Object.Customer != null && excludeCustomerIds.Contains(matches.Object.Customer.Id))
			{
				return null;
			}

			// The Name and Surname matches are hidden before the item is built. The label below
			// shows the card's name and surname through NameSurname instead.
			matches.HideMatch("Name");
			matches.HideMatch("Surname");

			// Highlight is false, so no card item is highlighted.
			return ViewState.ModelFactory.GetSearchResultItem(
				matches: matches, 
				getName: customerDiscountCard => customerDiscountCard.Name.NameSurname(customerDiscountCard.Surname),
				highlight: false);
		}
	}
}

/*
 * Runs a customer search with an optional starting search string. The kind of customers searched
 * comes from searchCustomersType, which defaults to all customers. The constructor stores the
 * title, button title, skip-button visibility, tail filter and the set of highlighted ids.
 * CreateSearchModel passes these to the model factory together with CreateSearchResult.
 * CreateSearchResult turns each match into an item named by NameSurname, and highlights the item
 * when its id is in that set. The controller factory builds custom buttons for the popup and the
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Entities;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Search;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
	/// <summary>
	/// Класс, инкапсулирующий состояние поиска по покупателям
	/// Предоставляет возможность выбрать покупателя из имеющихся
	/// Также поддерживает режим выбора покупателя из уже обслуживаемых
	/// </summary>
	internal sealed class CustomerSearchState : SearchState<ICustomerEntity, StringSearchModel<ICustomerEntity>>
	{
		/// <summary>
		/// Ids of customers whose result items are highlighted. It is required to be non-null,
		/// because CreateSearchResult calls Contains on it for every match. An empty set highlights
		/// nothing.
		/// </summary>
		private readonly ISet<Guid> highlightedCustomerIds;
		private readonly bool isVisibleSkipButton;
		/// <summary>
		/// Passed unchanged to the factory as the tail filter. No null check is made here.
		/// </summary>
		private readonly Func<StringSearchModel<ICustomerEntity>, bool> whereFunc;
		private readonly string title;
		private readonly string newCustomerButtonTitle;

		public CustomerSearchState(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed, Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString, ISet<Guid> highlightedCustomerIds, bool isVisibleSkipButton, Func<StringSearchModel<ICustomerEntity>, bool> whereFunc, string title, string newCustomerButtonTitle, SearchCustomersType searchCustomersType = SearchCustomersType.AllCustomers)
			: base(Enumerable.Empty<ICustomerEntity>(), searchAlgorithmFreezed, getStringSearchDetailedInfo, true, searchString, searchCustomersType: searchCustomersType)
		{
			// Only the highlighted set is checked. A null set fails here, at construction, instead
			// of on the first match.
			if (highlightedCustomerIds == null)
			{
				throw new ArgumentNullException(nameof(highlightedCustomerIds));
			}
			
			this.highlightedCustomerIds = highlightedCustomerIds;
			this.isVisibleSkipButton = isVisibleSkipButton;
			this.whereFunc = whereFunc;
			this.title = title;
			this.newCustomerButtonTitle = newCustomerButtonTitle;
		}

		protected override IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> CreateSearchModel(IEnumerable<ICustomerEntity> itemsSource, SearchAlgorithm<ICustomerEntity> searchAlgorithm, Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo)
		{
			// All results are shown, not only the first. The caller decides whether the skip
			// button is visible, and the reload button stays hidden.
			return ViewState.ModelFactory.GetStringSearch<ICustomerEntity, StringSearchModel<ICustomerEntity>>(itemsSource, searchAlgorithm, useCreditCardNumbersFilter: true, showOnlyFirstSearchResult: false, getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: title,
				newCustomerButtonTitle: newCustomerButtonTitle,
				loopItemsSource: null,
				isVisibleSkipButton: isVisibleSkipButton,
				reloadButtonVisible: false,
				highlightMatchFirstWord: true,
				whereTailFilter: whereFunc);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> model, IUpdatableSearchController updatableController)
		{
			return ViewState.ControllerFactory.GetCustomerSearchCustomButton(popup, model);
		}

		private StringSearchModel<ICustomerEntity> CreateSearchResult(SearchMatches<ICustomerEntity> matches)
		{
			// The Name and Surname matches are hidden. The item label shows them through
			// NameSurname instead.
			matches.HideMatch("Name");
			matches.HideMatch("Surname");

			// For example, when highlightedCustomerIds contains id X and the matched customer's Id
			// is X, the item is built with highlight true. Every other customer gets false.
			return ViewState.ModelFactory.GetSearchResultItem(
				matches: matches,
				getName: customer => customer.NameSurname(),
				highlight: highlightedCustomerIds.Contains(matches.Object.Id));
		}
	}
}

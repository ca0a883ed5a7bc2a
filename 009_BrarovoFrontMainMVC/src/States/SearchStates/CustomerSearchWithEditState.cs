/*
 * Runs a search over all customers, with a reload button and without showing the search string.
 * Its custom-button controller receives the updatable search controller as well as the popup and
 * the model. The caller supplies the title, the new-customer button title and the tail filter, and
 * the constructor stores them for CreateSearchModel. Every match becomes an item named by
 * NameSurname, with the Name and Surname matches hidden. The customer kind is fixed to all
 * customers and cannot be chosen here.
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
	/// Предоставляет возможность редактирования информации об уже зарегистрированном покупателе
	/// </summary>
	internal sealed class CustomerSearchWithEditState : SearchState<ICustomerEntity, StringSearchModel<ICustomerEntity>>
	{
		/// <summary>
		/// Given to the factory unchanged as the tail filter. No null check is made here.
		/// </summary>
		private readonly Func<StringSearchModel<ICustomerEntity>, bool> whereFunc;
		private readonly string title;
		private readonly string newCustomerButtonTitle;

		public CustomerSearchWithEditState(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed, Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString, Func<StringSearchModel<ICustomerEntity>, bool> whereFunc, string title, string newCustomerButtonTitle)
			: base(Enumerable.Empty<ICustomerEntity>(), searchAlgorithmFreezed, getStringSearchDetailedInfo, true, searchString, searchCustomersType: SearchCustomersType.AllCustomers)
		{
			this.whereFunc = whereFunc;
			this.title = title;
			this.newCustomerButtonTitle = newCustomerButtonTitle;
		}

		protected override IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> CreateSearchModel(IEnumerable<ICustomerEntity> itemsSource, SearchAlgorithm<ICustomerEntity> searchAlgorithm, Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo)
		{
			// All results are shown. Reload is visible, and the skip button and search string are
			// hidden. The type arguments are inferred from itemsSource and CreateSearchResult.
			return ViewState.ModelFactory.GetStringSearch(itemsSource, searchAlgorithm, useCreditCardNumbersFilter: true, showOnlyFirstSearchResult: false, getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: title,
				newCustomerButtonTitle: newCustomerButtonTitle,
				loopItemsSource: null, isVisibleSkipButton: false, reloadButtonVisible: true, highlightMatchFirstWord: true, showSearchString: false, whereTailFilter: whereFunc);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup loopItemControl, IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> model, IUpdatableSearchController updatableController)
		{
			// Unlike the other customer searches, this one also hands the updatable controller to
			// the custom-button factory.
			return ViewState.ControllerFactory.GetCustomerSearchWithEditCustomButton(loopItemControl, model, updatableController);
		}

		/// <summary>
		/// Static, because it reads no instance state. No highlight argument is passed to
		/// GetSearchResultItem.
		/// </summary>
		private static StringSearchModel<ICustomerEntity> CreateSearchResult(SearchMatches<ICustomerEntity> matches)
		{
			matches.HideMatch("Name");
			matches.HideMatch("Surname");

			return ViewState.ModelFactory.GetSearchResultItem(
				matches: matches,
				getName: customer => customer.NameSurname());
		}
	}
}

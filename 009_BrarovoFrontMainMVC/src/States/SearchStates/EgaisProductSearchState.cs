/*
 * Searches EGAIS product infos from a caller-supplied source, showing every result, each labelled
 * by its FullName. When entered, it can also preselect a product that the caller passed in. Enter
 * first runs the base Enter and keeps its view. If an initial product exists, it then asks the
 * model to select that product if it is among the matches. Custom buttons come from the controller
 * factory.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Search;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
	internal sealed class EgaisProductSearchState : SearchState<IEgaisProductInfo, StringSearchModel<IEgaisProductInfo>>
	{
		/// <summary>
		/// May be null. In that case Enter selects nothing.
		/// </summary>
		private readonly IEgaisProductInfo initiallySelectedProduct;

		public EgaisProductSearchState(IEnumerable<IEgaisProductInfo> itemsSource, SearchAlgorithm<IEgaisProductInfo> searchAlgorithmFreezed,
			Func<StringSearchModel<IEgaisProductInfo>, string> getStringSearchDetailedInfo, IEgaisProductInfo initiallySelectedProduct)
			: base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, false)
		{
			this.initiallySelectedProduct = initiallySelectedProduct;
		}

		protected override IStringSearchModel<IEgaisProductInfo, StringSearchModel<IEgaisProductInfo>> CreateSearchModel(IEnumerable<IEgaisProductInfo> itemsSource, SearchAlgorithm<IEgaisProductInfo> searchAlgorithm, Func<StringSearchModel<IEgaisProductInfo>, string> getStringSearchDetailedInfo)
		{
			// The card-number filter is on and all results are shown. The button-title slot is
			// given the common "unset" text.
			return ViewState.ModelFactory.GetStringSearch<IEgaisProductInfo, StringSearchModel<IEgaisProductInfo>>(itemsSource, searchAlgorithm, useCreditCardNumbersFilter: true, showOnlyFirstSearchResult: false, getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: Localization.Resources.ProductSearchResources.ProductEgaisSearching,
				loopItemsSource: null,
				isVisibleSkipButton: false,
				reloadButtonVisible: false,
				highlightMatchFirstWord: false,
				newCustomerButtonTitle: Localization.Resources.CommonUILocalResources.UnsetU);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IEgaisProductInfo, StringSearchModel<IEgaisProductInfo>> model, IUpdatableSearchController updatableController)
		{
			return ViewState.ControllerFactory.GetEgaisProductSearchCustomButton(popup, model);
		}

		/// <summary>
		/// Static, because it uses no instance state. Items are labelled by FullName, and none is
		/// highlighted.
		/// </summary>
		private static StringSearchModel<IEgaisProductInfo> CreateSearchResult(SearchMatches<IEgaisProductInfo> matches)
		{
			return ViewState.ModelFactory.GetSearchResultItem(matches, egaisProduct => egaisProduct.FullName, false);
		}

		public override View Enter(IPopup popup)
		{
			// The base Enter runs before the selection, and its view is returned unchanged.
			var v = base.Enter(popup);
			if (initiallySelectedProduct != null)
			{
				// Selects the product only if it matches a current result. Otherwise the selection
				// is left as it is.
				Model.SelectIfMatched(initiallySelectedProduct);
			}

			return v;
		}
	}
}

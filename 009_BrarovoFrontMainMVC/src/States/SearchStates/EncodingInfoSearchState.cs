/*
 * Searches encoding metadata lookups under a title chosen by the caller. It shows the search
 * string and only the first result, laid out in four columns. Each match is wrapped in an
 * EncodingInfoSearchModel, which must convert to the StringSearchModel result type. No
 * custom-button controller is created. The class is not sealed.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Model.Hardware;
using Brarovo.Framework.Common.Search;
using Brarovo.Framework.Common.Text;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
	internal class EncodingInfoSearchState : SearchState<EncodingMetadataLookup, StringSearchModel<EncodingMetadataLookup>>
	{
		/// <summary>
		/// Passed to the factory as columnsCount, which sets the four-column layout.
		/// </summary>
		private const int ColumnsCount = 4;
		private readonly string title;

		public EncodingInfoSearchState(IEnumerable<EncodingMetadataLookup> encodingsInfoSource, SearchAlgorithm<EncodingMetadataLookup> searchAlgorithmFreezed,
			Func<StringSearchModel<EncodingMetadataLookup>, string> getStringSearchDetailedView, string title) :
			base(encodingsInfoSource, searchAlgorithmFreezed, getStringSearchDetailedView, false)
		{
			this.title = title;
		}

		protected override IStringSearchModel<EncodingMetadataLookup, StringSearchModel<EncodingMetadataLookup>> CreateSearchModel(
			IEnumerable<EncodingMetadataLookup> itemsSource, SearchAlgorithm<EncodingMetadataLookup> algorithm,
			Func<StringSearchModel<EncodingMetadataLookup>, string> getStringSearchDetailedInfo)
		{
			// The card-number filter is off and the new-customer button title is empty. No
			// cannot-be-empty validator is given. Change-on-text-changed is off, and the skip and
			// reload buttons are hidden.
			return ViewState.ModelFactory.GetStringSearch(itemsSource, algorithm,
				useCreditCardNumbersFilter: false,
				showOnlyFirstSearchResult: true,
				getStringSearchDetailedInfo: getStringSearchDetailedInfo,
				getSearchResult: CreateSearchResult,
				title: title,
				newCustomerButtonTitle: string.Empty,
				loopItemsSource: null,
				columnsCount: ColumnsCount,
				cannotBeEmptyValidator: null,
				changeOnTextChanged: false,
				isVisibleSkipButton: false,
				reloadButtonVisible: false,
				showSearchString: true);
		}

		protected override IDisposable GetSearchCustomButtonController(IPopup popup,
			IStringSearchModel<EncodingMetadataLookup, StringSearchModel<EncodingMetadataLookup>> model,
			IUpdatableSearchController updatableController)
		{
			// Every call returns null, so there are no custom buttons.
			return null;
		}

		private static StringSearchModel<EncodingMetadataLookup> CreateSearchResult(SearchMatches<EncodingMetadataLookup> matches)
		{
			// The EncodingInfoSearchModel is returned through the StringSearchModel return type.
			return new EncodingInfoSearchModel(matches);
		}
	}
}

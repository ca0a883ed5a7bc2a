/*
 * Three popup search states built on SearchState: one for streets, one for users and one for
 * waiters. Each constructor passes its items, frozen search algorithm and detail-text callback to
 * the base. Each state overrides CreateSearchModel to configure the model factory's string search
 * with its own flags and title. It also supplies a CreateSearchResult callback that gives the
 * display text for each match. GetSearchCustomButtonController supplies an optional extra
 * controller. The waiter state also adds card search on Enter and accepts a bare waiter object as
 * a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.CashServer.Services.Search;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    /// <summary>
    ///     Состояние поиска улиц по введенной строке.
    /// </summary>
    internal sealed class StreetSearchState : SearchState<IStreet, StringSearchModel<IStreet>>
    {
        /// <summary>
        /// Нужно ли отображать город вместе с названием улиц.
        /// </summary>
        private readonly bool showCity;

        /// <inheritdoc />
        public StreetSearchState(SearchAlgorithm<IStreet> searchAlgorithmFreezed, Func<StringSearchModel<IStreet>, string> getStringSearchDetailedInfo, string initialSearchString, bool showCity)
            : base(Enumerable.Empty<IStreet>(), searchAlgorithmFreezed, getStringSearchDetailedInfo, isAsyncSearch: true, initialSearchString: initialSearchString, searchCustomersType: SearchCustomersType.ByPhoneOrName)
        {
            // The base receives an empty item list, asynchronous search and the caller's initial
            // search string. showCity only affects how each result is labelled.
            this.showCity = showCity;
        }

        /// <summary>
        /// Builds the street search model. The title and the create-new text switch to their UAE
        /// variants when DeliveryAddressHelper reports the UAE addressing system.
        /// </summary>
        protected override IStringSearchModel<IStreet, StringSearchModel<IStreet>> CreateSearchModel(
            IEnumerable<IStreet> itemsSource, 
            SearchAlgorithm<IStreet> searchAlgorithm, 
            Func<StringSearchModel<IStreet>, string> getStringSearchDetailedInfo)
        {
            // The addressing system is read each time a model is created and is not cached in the
            // state.
            bool uaeSystem = DeliveryAddressHelper.IsUaeAddressingSystem();
            var title = uaeSystem ? BrdLocalResources.ChooseUaeStreet : BrdLocalResources.ChooseStreet;
            var createNewStreet = uaeSystem ? BrdLocalResources.CreateNewUaeStreet : BrdLocalResources.CreateNewStreet;

            // This model searches anywhere in the name, not only by prefix; an empty search
            // string is allowed and filtering is case sensitive.
            return ViewState.ModelFactory.GetStringSearch<IStreet, StringSearchModel<IStreet>>(
                itemsSource,
                searchAlgorithm,
                isSearchOnlyByStartsWith: false,
                isAllowEmptySearchString: true,
                getStringSearchDetailedInfo: getStringSearchDetailedInfo,
                createSearchResultItem: CreateSearchResult,
                title: title,
                createNewFormat: createNewStreet,
                allowCreate: false,
                isAllowExactMatch: false,
                useCaseSensitiveFiltering: true,
                isResultListVisible: true,
                showSearchResultHints: true);
        }

        protected IStringSearchModel<IAddress, StringSearchModel<IAddress>> CreateSearchModel(
            IEnumerable<IAddress> itemsSource,
            SearchAlgorithm<IAddress> algorithm,
            Func<StringSearchModel<IAddress>, string> getStringSearchDetailedInfo)
        {
            bool uaeSystem = DeliveryAddressHelper.IsUaeAddressingSystem();
            var title = uaeSystem ? BrdLocalResources.ChooseUaeStreet : BrdLocalResources.ChooseStreet;
            var createNewStreet = uaeSystem ? BrdLocalResources.CreateNewUaeStreet : BrdLocalResources.CreateNewStreet;

            return ViewState.ModelFactory.GetStringSearch<IAddress, StringSearchModel<IAddress>>(
                itemsSource,
                algorithm,
                isSearchOnlyByStartsWith: false,
                isAllowEmptySearchString: true,
                getStringSearchDetailedInfo: getStringSearchDetailedInfo,
                createSearchResultItem: CreateSearchResult,
                title: title,
                createNewFormat: createNewStreet,
                allowCreate: false,
                isAllowExactMatch: false,
                useCaseSensitiveFiltering: true,
                isResultListVisible: true,
                showSearchResultHints: true);
        }

        /// <inheritdoc />
        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IStreet, StringSearchModel<IStreet>> model, IUpdatableSearchController updatableController)
        {
            // Only the popup and the model reach the street custom-button controller;
            // updatableController is not used.
            return ViewState.ControllerFactory.GetStreetSearchCustomButton(popup, model);
        }

        /// <summary>
        /// Создает модель результата поиска по информации о совпадениях.
        /// </summary>
        /// <param name="matches">Совпадения полей.</param>
        /// <returns>Модель результата поиска.</returns>
        private StringSearchModel<IStreet> CreateSearchResult(SearchMatches<IStreet> matches)
        {
            // With showCity, the localized StreetFormat gets the street name as argument 0 and the
            // city name as argument 1, so street.City must be non-null. Without showCity, the bare
            // street name is used.
            return ViewState.ModelFactory.GetSearchResultItem(matches,
                street => showCity 
                    ? string.Format(BrdLocalResources.StreetFormat, street.Name, street.City.Name)
                    : street.Name, false);
        }

        /// <summary>
        /// Создает модель результата поиска по информации о совпадениях.
        /// </summary>
        /// <param name="matches">Совпадения полей.</param>
        /// <returns>Модель результата поиска.</returns>
        private StringSearchModel<IAddress> CreateSearchResult(SearchMatches<IAddress> matches)
        {
            return ViewState.ModelFactory.GetSearchResultItem(matches, address => address.Line1, false);
        }
    }

    /// <summary>
    /// Searches a caller-supplied list of user selection results. The caller also provides the
    /// title and a validation callback, and the callback goes to the custom-button controller.
    /// </summary>
    internal sealed class UserSearchState : SearchState<UserSelectionResult, StringSearchModel<UserSelectionResult>>
    {
        private readonly string title;
        /// <summary>
        /// Handed unchanged to the custom-button controller and not checked for null here.
        /// </summary>
        private readonly Func<UserSelectionResult, ValidationResult> validationCallback;

        /// <inheritdoc />
        public UserSearchState(IEnumerable<UserSelectionResult> usersSource,
                               SearchAlgorithm<UserSelectionResult> searchAlgorithmFreezed,
                               Func<StringSearchModel<UserSelectionResult>, string> getStringSearchDetailedInfo,
                               string title,
                               Func<UserSelectionResult, ValidationResult> validationCallback)
            : base(usersSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, isAsyncSearch: true, initialSearchString: string.Empty, searchCustomersType: SearchCustomersType.ByPhoneOrName)
        {
            // Only title is required; a null validationCallback is accepted.
            if (title == null) throw new ArgumentNullException("title");
            this.title = title;
            this.validationCallback = validationCallback;
        }

        protected override IStringSearchModel<UserSelectionResult, StringSearchModel<UserSelectionResult>> CreateSearchModel(
            IEnumerable<UserSelectionResult> itemsSource,
            SearchAlgorithm<UserSelectionResult> searchAlgorithm,
            Func<StringSearchModel<UserSelectionResult>, string> getStringSearchDetailedInfo)
        {
            // Unlike the street and waiter models, this one matches by prefix only and rejects an
            // empty search string. Case is ignored, as it is for waiters.
            return ViewState.ModelFactory.GetStringSearch<UserSelectionResult, StringSearchModel<UserSelectionResult>>(
                itemsSource,
                searchAlgorithm,
                isSearchOnlyByStartsWith: true,
                isAllowEmptySearchString: false,
                getStringSearchDetailedInfo: getStringSearchDetailedInfo,
                createSearchResultItem: CreateSearchResult,
                title: title,
                createNewFormat: null,
                allowCreate: false,
                isAllowExactMatch: false,
                useCaseSensitiveFiltering: false,
                isResultListVisible: true,
                showSearchResultHints: true);
        }

        /// <inheritdoc />
        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<UserSelectionResult, StringSearchModel<UserSelectionResult>> model, IUpdatableSearchController updatableController)
        {
            // Besides the popup and the model, the controller receives the state's InputEvents and
            // the caller's validation callback. updatableController is unused.
            return ViewState.ControllerFactory.GetUserSearchCustomButton(popup, model, InputEvents, this.validationCallback);
        }

        /// <summary>
        /// Создает модель результата поиска по информации о совпадениях.
        /// </summary>
        /// <param name="matches">Совпадения полей.</param>
        /// <returns>Модель результата поиска.</returns>
        private StringSearchModel<UserSelectionResult> CreateSearchResult(SearchMatches<UserSelectionResult> matches)
        {
            // HideMatch changes matches before they go to the factory, so the result item is built
            // from the altered match set. Its label still comes from User.Name.
            matches.HideMatch("Name"); //Скрываем совпадения по имени

            return ViewState.ModelFactory.GetSearchResultItem(matches, result => result.User.Name, false);
        }
    }

    /// <summary>
    /// Состояние поиска официантов по введенной строке или по карте.
    /// </summary>
    internal sealed class WaiterSearchState : SearchState<IWaiterModel, StringSearchModel<IWaiterModel>>
    {
        /// <summary>
        /// A materialized copy of the items, handed to the card search controller.
        /// </summary>
        private readonly ICollection<IWaiterModel> waiters;

        /// <inheritdoc />
        public WaiterSearchState(IEnumerable<IWaiterModel> itemsSource,
                                 SearchAlgorithm<IWaiterModel> searchAlgorithmFreezed,
                                 Func<StringSearchModel<IWaiterModel>, string> getStringSearchDetailedInfo)
            : base(itemsSource, searchAlgorithmFreezed, getStringSearchDetailedInfo, isAsyncSearch: false, initialSearchString: string.Empty, searchCustomersType: SearchCustomersType.ByPhoneOrName)
        {
            // ToList enumerates itemsSource once here, so the card controller gets a fixed
            // collection even if the source is lazy or changes later.
            waiters = itemsSource.ToList();
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The card search controller is created and added to the state's disposables before
            // base.Enter builds the string search. It receives the popup and InputEvents.
            AddDisposable(ViewState.ControllerFactory.GetWaiterSearchByCard(waiters, popup, InputEvents));
            return base.Enter(popup);
        }

        protected override IStringSearchModel<IWaiterModel, StringSearchModel<IWaiterModel>> CreateSearchModel(
            IEnumerable<IWaiterModel> itemsSource,
            SearchAlgorithm<IWaiterModel> searchAlgorithm,
            Func<StringSearchModel<IWaiterModel>, string> getStringSearchDetailedInfo)
        {
            // Waiter names are searched anywhere in the string and case-insensitively, an empty
            // search string is allowed, and the title is the fixed SelectWaiter text.
            return ViewState.ModelFactory.GetStringSearch<IWaiterModel, StringSearchModel<IWaiterModel>>(
                itemsSource,
                searchAlgorithm,
                isSearchOnlyByStartsWith: false,
                isAllowEmptySearchString: true,
                getStringSearchDetailedInfo: getStringSearchDetailedInfo,
                createSearchResultItem: CreateSearchResult,
                title: TableViewsLocalResources.SelectWaiter,
                createNewFormat: null,
                allowCreate: false,
                isAllowExactMatch: false,
                useCaseSensitiveFiltering: false,
                isResultListVisible: true,
                showSearchResultHints: true);
        }

        /// <inheritdoc />
        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<IWaiterModel, StringSearchModel<IWaiterModel>> model, IUpdatableSearchController updatableController)
        {
            // Returning null means no custom-button controller is supplied for the waiter search.
            return null;
        }

        /// <summary>
        /// Создает модель результата поиска по информации о совпадениях.
        /// </summary>
        /// <param name="matches">Совпадения полей.</param>
        /// <returns>Модель результата поиска.</returns>
        private static StringSearchModel<IWaiterModel> CreateSearchResult(SearchMatches<IWaiterModel> matches)
        {
            // This method is static, unlike the other CreateSearchResult methods, since it reads
            // no instance field. The label is the waiter's Name.
            return ViewState.ModelFactory.GetSearchResultItem(matches, waiter => waiter.Name, false);
        }

        protected override Maybe<SearchMatches<IWaiterModel>> ConvertResult(object result)
        {
            // A bare IWaiterModel result is wrapped into SearchMatches, which the return converts
            // to Maybe. Anything else, including null, goes to the base conversion. For example,
            // an IWaiterModel instance yields matches for that one waiter.
            var waiter = result as IWaiterModel;
            if (waiter == null)
                return base.ConvertResult(result);

            return new SearchMatches<IWaiterModel>(waiter);
        }
    }
}
